/*
 * NativeWin: a plain stand-in for the parts of Windows' user32, kernel32 and shlwapi that
 * Utility.NativeMethods (DalroVik) calls. It is not Windows: on Linux there are no Win32
 * windows, hooks or message queues, so those functions do the least that lets the client run
 * (no hook ever fires, no foreign window exists, the "don't show again" box answers its
 * default). The INI file functions do the real work on plain text files.
 * DalroVik.exe.config maps user32.dll, kernel32.dll and shlwapi.dll here (Mono dllmap).
 * Strings arrive as UTF-8 (Mono marshals CharSet.Auto/Ansi so on Linux).
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

typedef struct { int x, y; } POINT;
typedef void *(*HOOKPROC)(int, unsigned int, void *);
typedef int (*WNDENUMPROC)(void *, void *);

/* ---- user32 / kernel32: windows, hooks, messages, cursors ---- */

void *SetWindowsHookEx(int id, HOOKPROC proc, void *mod, unsigned int thread) { return (void *)1; }
int UnhookWindowsHookEx(void *hook) { return 1; }
void *CallNextHookEx(void *hook, int code, unsigned int wparam, void *lparam) { return 0; }
void *GetModuleHandle(const char *name) { return (void *)1; }
void *WindowFromPoint(POINT pt) { return 0; }

/* Every window is this process's own: there are no other programs' windows to drop on. */
unsigned int GetWindowThreadProcessId(void *hwnd, unsigned int *pid)
{
    if (pid) *pid = (unsigned int)getpid();
    return 1;
}

void *OpenProcess(unsigned int access, int inherit, unsigned int pid) { return (void *)1; }
void *SendMessage(void *hwnd, int msg, int wparam, int lparam) { return 0; }
int PeekMessage(void *msg, int hwnd, int min, int max, unsigned int remove) { return 0; }
void *DispatchMessage(void *msg) { return 0; }
void *SetCursor(void *cursor) { return 0; }
void *LoadCursor(void *instance, unsigned int id) { return (void *)(size_t)id; }
void *LoadCursorFromFile(const char *file) { return 0; }
void *CopyIcon(void *icon) { return icon; }
int ShowWindow(void *hwnd, int cmd) { return 0; }
int EnumWindows(WNDENUMPROC proc, void *lparam) { return 1; }
int GetWindowTextLength(void *hwnd) { return 0; }

int GetWindowText(void *hwnd, char *buf, int max)
{
    if (buf && max > 0) buf[0] = 0;
    return 0;
}

/* shlwapi: answers as if "don't show again" had been ticked. */
int SHMessageBoxCheck(void *hwnd, const char *text, const char *title, int type, int def, const char *reg)
{
    return def;
}

/* ---- kernel32: INI files ---- */

typedef struct { char **lines; int count; int crlf; } IniFile;

static char *path_of(const char *file)
{
    char *p = strdup(file), *c;
    for (c = p; *c; c++) if (*c == '\\') *c = '/';
    return p;
}

static void ini_load(const char *file, IniFile *ini)
{
    char *path = path_of(file), buf[4096];
    FILE *f = fopen(path, "rb");
    ini->lines = NULL; ini->count = 0; ini->crlf = 1;
    free(path);
    if (!f) return;
    ini->crlf = 0;
    while (fgets(buf, sizeof buf, f)) {
        size_t n = strlen(buf);
        if (n && buf[n - 1] == '\n') buf[--n] = 0;
        if (n && buf[n - 1] == '\r') { buf[--n] = 0; ini->crlf = 1; }
        ini->lines = realloc(ini->lines, sizeof(char *) * (ini->count + 1));
        ini->lines[ini->count++] = strdup(buf);
    }
    fclose(f);
}

static int ini_save(const char *file, IniFile *ini)
{
    char *path = path_of(file);
    FILE *f = fopen(path, "wb");
    int i;
    free(path);
    if (!f) return 0;
    for (i = 0; i < ini->count; i++) fprintf(f, "%s%s", ini->lines[i], ini->crlf ? "\r\n" : "\n");
    fclose(f);
    return 1;
}

static void ini_free(IniFile *ini)
{
    int i;
    for (i = 0; i < ini->count; i++) free(ini->lines[i]);
    free(ini->lines);
}

/* Trims s in place and returns its first non-blank character. */
static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* The section name of a "[name]" line, or NULL. Works on a copy held in buf. */
static char *section_of(const char *line, char *buf, size_t size)
{
    char *s, *e;
    snprintf(buf, size, "%s", line);
    s = trim(buf);
    if (*s != '[' || !(e = strchr(s, ']'))) return NULL;
    *e = 0;
    return trim(s + 1);
}

/* Splits "key=value" into trimmed parts held in buf; returns the key or NULL. */
static char *key_of(const char *line, char *buf, size_t size, char **value)
{
    char *eq, *k;
    snprintf(buf, size, "%s", line);
    k = trim(buf);
    if (*k == ';' || *k == '[' || !(eq = strchr(k, '='))) return NULL;
    *eq = 0;
    if (value) *value = trim(eq + 1);
    return trim(k);
}

/* Index of the first line of the section (after its header), or -1; *end gets its end. */
static int find_section(IniFile *ini, const char *section, int *end)
{
    char buf[4096], *name;
    int i, start = -1;
    for (i = 0; i < ini->count; i++) {
        if (!(name = section_of(ini->lines[i], buf, sizeof buf))) continue;
        if (start >= 0) break;
        if (strcasecmp(name, section) == 0) start = i + 1;
    }
    if (end) *end = start >= 0 ? i : -1;
    return start;
}

/* Copies the NUL-separated list (len bytes, ending with its own NUL) as Windows does, cut to size. */
static unsigned int put_list(char *out, unsigned int size, const char *list, unsigned int len)
{
    if (size < 2) { if (size) out[0] = 0; return 0; }
    if (len + 1 > size) {
        memcpy(out, list, size - 2);
        out[size - 2] = 0; out[size - 1] = 0;
        return size - 2;
    }
    memcpy(out, list, len);
    out[len] = 0;
    return len;
}

unsigned int GetPrivateProfileString(const char *section, const char *key, const char *def,
                                     char *out, unsigned int size, const char *file)
{
    IniFile ini;
    char buf[4096], *name, *value, *list = NULL;
    unsigned int len = 0, n;
    int i, start, end, found = 0;

    if (!out || size == 0) return 0;
    ini_load(file, &ini);
    if (!section || !key) {
        /* All section names, or all key names of one section. */
        start = section ? find_section(&ini, section, &end) : 0;
        end = section ? end : ini.count;
        for (i = start; start >= 0 && i < end; i++) {
            name = section ? key_of(ini.lines[i], buf, sizeof buf, NULL) : section_of(ini.lines[i], buf, sizeof buf);
            if (!name) continue;
            n = strlen(name) + 1;
            list = realloc(list, len + n);
            memcpy(list + len, name, n);
            len += n;
        }
        n = put_list(out, size, list ? list : "", len);
        free(list);
        ini_free(&ini);
        return n;
    }
    start = find_section(&ini, section, &end);
    for (i = start; start >= 0 && i < end; i++) {
        name = key_of(ini.lines[i], buf, sizeof buf, &value);
        if (name && strcasecmp(name, key) == 0) { found = 1; break; }
    }
    if (!found) {
        snprintf(buf, sizeof buf, "%s", def ? def : "");
        value = buf;
        n = strlen(value);
        while (n && value[n - 1] == ' ') value[--n] = 0;
    } else {
        n = strlen(value);
        if (n >= 2 && (value[0] == '"' || value[0] == '\'') && value[n - 1] == value[0]) {
            value[n - 1] = 0;
            value++;
        }
    }
    snprintf(out, size, "%s", value);
    ini_free(&ini);
    return strlen(out);
}

unsigned int GetPrivateProfileStringA(const char *section, const char *key, const char *def,
                                      char *out, unsigned int size, const char *file)
{
    return GetPrivateProfileString(section, key, def, out, size, file);
}

/* A NULL key removes the section, a NULL value removes the key; otherwise the key is set. */
int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    IniFile ini;
    char buf[4096], *name, *line;
    int i, start, end, at = -1, ok;

    if (!section) return 0;
    ini_load(file, &ini);
    start = find_section(&ini, section, &end);
    if (!key) {
        if (start >= 0) {
            for (i = start - 1; i < end; i++) free(ini.lines[i]);
            memmove(ini.lines + start - 1, ini.lines + end, sizeof(char *) * (ini.count - end));
            ini.count -= end - start + 1;
        }
    } else {
        for (i = start; start >= 0 && i < end; i++) {
            name = key_of(ini.lines[i], buf, sizeof buf, NULL);
            if (name && strcasecmp(name, key) == 0) { at = i; break; }
        }
        if (!value) {
            if (at >= 0) {
                free(ini.lines[at]);
                memmove(ini.lines + at, ini.lines + at + 1, sizeof(char *) * (ini.count - at - 1));
                ini.count--;
            }
        } else {
            line = malloc(strlen(key) + strlen(value) + 2);
            sprintf(line, "%s=%s", key, value);
            if (at >= 0) {
                free(ini.lines[at]);
                ini.lines[at] = line;
            } else {
                ini.lines = realloc(ini.lines, sizeof(char *) * (ini.count + 2));
                if (start < 0) {
                    ini.lines[ini.count] = malloc(strlen(section) + 3);
                    sprintf(ini.lines[ini.count++], "[%s]", section);
                    end = ini.count;
                }
                while (end > start && end > 0 && *trim(strcpy(buf, ini.lines[end - 1])) == 0) end--;
                memmove(ini.lines + end + 1, ini.lines + end, sizeof(char *) * (ini.count - end));
                ini.lines[end] = line;
                ini.count++;
            }
        }
    }
    ok = ini_save(file, &ini);
    ini_free(&ini);
    return ok;
}
