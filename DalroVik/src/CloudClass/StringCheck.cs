/*
 * Validates and rewrites names typed by users, such as project, folder, file and user names,
 * against tables of banned substrings, banned first and last characters, control characters,
 * half-width katakana and characters outside JIS X 0208. Every public Check method forwards to
 * CheckProhibitedChar with its own flags, which returns false at the first rule broken and puts a
 * resource message in mes. ReplaceSubFolderName and ReplaceFileName forward to
 * ReplaceProhibitedChar, which rewrites the text instead of rejecting it. Both paths read the
 * settings on the single shared Instance, so changing OptionEnableSpace or a replacement option
 * there affects every later check and rewrite.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using DalroVik.Properties;

namespace CloudClass
{
    /// <summary>
    /// ユーザ名、フォルダ名、ファイル名の使用禁止文字判定
    /// </summary>
    public class StringCheck
    {
        /// <summary>
        /// Created on first read of Instance and then shared by every caller, so the settings
        /// properties act as process-wide options.
        /// </summary>
        private static StringCheck instance;

        /// <summary>
        /// Substrings rejected anywhere in a name; each key maps to a message built by putting the
        /// character between the two resource fragments. The key ".." bans two periods in a row
        /// while a single period stays allowed, and the 0xA5 entry is built at run time with
        /// CodeToString. CheckProhibitedChar reports the first key it finds in enumeration order,
        /// and ReplaceProhibitedChar replaces every key it finds.
        /// </summary>
        private Dictionary<string, string> prohibitedCharTerio = new Dictionary<string, string>()
        {
            { "\"", Resources.msg_ProhibitedCharactersA + "\"" + Resources.msg_ProhibitedCharactersB },
            { "#", Resources.msg_ProhibitedCharactersA + "#" + Resources.msg_ProhibitedCharactersB },
            { "&", Resources.msg_ProhibitedCharactersA + "&" + Resources.msg_ProhibitedCharactersB },
            { "'", Resources.msg_ProhibitedCharactersA + "'" + Resources.msg_ProhibitedCharactersB },
            { "*", Resources.msg_ProhibitedCharactersA + "*" + Resources.msg_ProhibitedCharactersB },
            { ",", Resources.msg_ProhibitedCharactersA + "," + Resources.msg_ProhibitedCharactersB },
            { "/", Resources.msg_ProhibitedCharactersA + "/" + Resources.msg_ProhibitedCharactersB },
            { ":", Resources.msg_ProhibitedCharactersA + ":" + Resources.msg_ProhibitedCharactersB },
            { ";", Resources.msg_ProhibitedCharactersA + ";" + Resources.msg_ProhibitedCharactersB },
            { "<", Resources.msg_ProhibitedCharactersA + "<" + Resources.msg_ProhibitedCharactersB },
            { ">", Resources.msg_ProhibitedCharactersA + ">" + Resources.msg_ProhibitedCharactersB },
            { "?", Resources.msg_ProhibitedCharactersA + "?" + Resources.msg_ProhibitedCharactersB },
            { "\\", Resources.msg_ProhibitedCharactersA + "\\" + Resources.msg_ProhibitedCharactersB },
            { "|", Resources.msg_ProhibitedCharactersA + "|" + Resources.msg_ProhibitedCharactersB },
            { "..", Resources.msg_ProhibitedCharactersA + ".." + Resources.msg_ProhibitedCharactersB },
            { CodeToString(0xA5), Resources.msg_ProhibitedCharactersA + CodeToString(0xA5) + Resources.msg_ProhibitedCharactersB },
            { "%", Resources.msg_ProhibitedCharactersA + "%" + Resources.msg_ProhibitedCharactersB },
            { "$", Resources.msg_ProhibitedCharactersA + "$" + Resources.msg_ProhibitedCharactersB }
        };

        /// <summary>
        /// First characters rejected by CheckProhibitedChar; ReplaceProhibitedChar drops or
        /// replaces them depending on UserReplaceReplaceTop.
        /// </summary>
        private Dictionary<string, string> prohibitedCharTop = new Dictionary<string, string>()
        {
            { ".", Resources.msg_StartCanotUsePeriod },
            { "-", Resources.msg_StartCanotUseHyphen },
            { "#", Resources.msg_StartCanotUseSharp }
        };

        /// <summary>
        /// Last characters rejected when the last flag is set, and replaced at the end of
        /// ReplaceProhibitedChar with UserReplaceReplaceTopChar.
        /// </summary>
        private Dictionary<string, string> prohibitedCharEnd = new Dictionary<string, string>()
        {
            { ".", Resources.msg_CanotUsePeriod },
            { "-", Resources.msg_CanotUseHyphen }
        };

        /// <summary>
        /// A leading half-width or full-width space is rejected whatever OptionEnableSpace says;
        /// the end table below works the same way for a trailing space.
        /// </summary>
        private Dictionary<string, string> prohibitedCharTopSpace = new Dictionary<string, string>()
        {
            { " ", Resources.msg_StartCanotUseHalfSpace },
            { "　", Resources.msg_StartCanotUseFullSpace }
        };

        private Dictionary<string, string> prohibitedCharEndSpace = new Dictionary<string, string>()
        {
            { " ", Resources.msg_CanotUseHalfSpace },
            { "　", Resources.msg_CanotUseFullSpace }
        };

        /// <summary>
        /// Defaults: half-width katakana is widened, dependent and banned characters are replaced,
        /// a banned first character is usually dropped rather than replaced, and every replacement
        /// is an underscore. OptionEnableSpace stays false, so half-width spaces count as banned
        /// until it is set.
        /// </summary>
        private StringCheck()
        {
            this.UserReplaceKatakana = true;
            this.UserReplaceDepend = true;
            this.UserReplaceProhibition = true;
            this.UserReplaceReplaceTop = false;
            this.UserReplaceDependChar = "_";
            this.UserReplaceProhibitionChar = "_";
            this.UserReplaceReplaceTopChar = "_";
        }

        public static StringCheck Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StringCheck();
                }

                return instance;
            }
        }

        /// <summary>
        /// ユーザー名置き換え時に半角カナを全角に置き換えるかどうか
        /// </summary>
        public bool UserReplaceKatakana { get; set; }

        /// <summary>
        /// ユーザー名置き換え時に依存文字を置き換えるかどうか
        /// </summary>
        public bool UserReplaceDepend { get; set; }

        /// <summary>
        /// ユーザー名置き換え時に使用禁止文字を置き換えるかどうか
        /// </summary>
        public bool UserReplaceProhibition { get; set; }

        /// <summary>
        /// ユーザー名置き換え時に先頭文字が「.」、「-」、「#」だった場合に置き換えるかどうか
        /// </summary>
        public bool UserReplaceReplaceTop { get; set; }

        /// <summary>
        /// ユーザー名置き換え時の依存文字の置き換え文字
        /// </summary>
        public string UserReplaceDependChar { get; set; }

        /// <summary>
        /// ユーザー名置き換え時の使用禁止文字の置き換え文字
        /// </summary>
        public string UserReplaceProhibitionChar { get; set; }

        /// <summary>
        /// ユーザー名置き換え時の先頭文字が「.」、「-」、「#」だった場合の置き換え文字
        /// </summary>
        public string UserReplaceReplaceTopChar { get; set; }

        /// <summary>
        /// プロジェクトの「スペースの使用可能」オプション
        /// </summary>
        public bool OptionEnableSpace { get; set; }

        /// <summary>
        /// 数値をchar型文字に変換し文字列にして返す
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private static string CodeToString(int code)
        {
            // Convert.ToChar throws for codes outside the char range; the only codes passed in are
            // 0x7F and 0xA5.
            return Convert.ToChar(code).ToString();
        }

        /// <summary>
        /// 制御文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        private bool CheckControlChar(string str, ref string mes)
        {
            // Covers U+0000 to U+001F; DEL (0x7F) is checked separately below, and both give the
            // same message.
            const string CTRL_CHAR = @"[\u0000-\u001F]";
            if (Regex.IsMatch(str, CTRL_CHAR))
            {
                mes = Resources.msg_ControlCharacterNotUse;
                return false;
            }
            if (str.IndexOf(CodeToString(0x7F)) >= 0)
            {
                mes = Resources.msg_ControlCharacterNotUse;
                return false;
            }

            return true;
        }

        /// <summary>
        /// 使用禁止文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <param name="atSign">「@」が使用可能かどうかのフラグ</param>
        /// <param name="space">スペースが使用可能かどうかのフラグ</param>
        /// <param name="last">最終文字が使用禁止かどうかのフラグ</param>
        /// <returns>true 問題なし false 使用禁止文字あり</returns>
        private bool CheckProhibitedChar(string str, ref string mes, bool atSign, bool space, bool last)
        {
            // An empty string skips every rule and passes; a null string throws on Length before
            // any rule runs.
            if (str.Length > 0)
            {
                if (!CheckControlChar(str, ref mes))
                {
                    mes = Resources.msg_ControlCharacterNotUse;
                    return false;
                }

                // The first table entry found in the string decides the message, so a name holding
                // several banned characters reports only one of them.
                foreach (KeyValuePair<string, string> key in this.prohibitedCharTerio)
                {
                    if (str.IndexOf(key.Key) >= 0)
                    {
                        mes = key.Value;
                        return false;
                    }
                }

                // Here space set to true means half-width spaces are banned inside the name;
                // callers pass !OptionEnableSpace for names that follow the project option and
                // true for the rest. Full-width spaces inside the name are not checked here.
                if (space && str.IndexOf(" ") >= 0)
                {
                    mes = Resources.msg_ProhibitedCharactersHalfSpace;
                    return false;
                }

                // Only CheckUserID passes false here, so '@' is allowed in user IDs and rejected
                // in every other field.
                if (atSign && str.IndexOf("@") >= 0)
                {
                    mes = Resources.msg_ProhibitedCharactersAtSign;
                    return false;
                }

                // Any character that IsJisX0208 rejects fails the whole name with one generic
                // message.
                if (IsJisX0208(str) == false)
                {
                    mes = Resources.canotUseDependentCharacters;
                    return false;
                }

                // These space checks run whatever the space flag is, so with spaces enabled "a b"
                // passes but " ab" and "ab " still fail.
                if (prohibitedCharTopSpace.ContainsKey(str.Substring(0, 1)))
                {
                    mes = prohibitedCharTopSpace[str.Substring(0, 1)];
                    return false;
                }

                if (prohibitedCharEndSpace.ContainsKey(str.Substring(str.Length - 1)))
                {
                    mes = prohibitedCharEndSpace[str.Substring(str.Length - 1)];
                    return false;
                }

                // Order decides the message: a name starting with a space has already failed on
                // the space rule above. Example: ".abc" fails here with the period message.
                if (this.prohibitedCharTop.ContainsKey(str.Substring(0, 1)))
                {
                    mes = this.prohibitedCharTop[str.Substring(0, 1)];
                    return false;
                }

                // Every caller passes true for last, so a trailing period or hyphen is rejected,
                // as in "abc." or "abc-".
                if (last && this.prohibitedCharEnd.ContainsKey(str.Substring(str.Length - 1)))
                {
                    mes = this.prohibitedCharEnd[str.Substring(str.Length - 1)];
                    return false;
                }

                // U+FF61 to U+FF9F is the half-width katakana block, the same range
                // ReplaceHankakuKatakanaToZenkaku rewrites; "ｶﾅ" would fail here.
                if (Regex.IsMatch(str, @"[\uFF61-\uFF9F]"))
                {
                    mes = Resources.msg_CanotHalfKatakana;
                    return false;
                }

                // The set comes from Path.GetInvalidPathChars for the running platform, so it can
                // overlap with the control-character check above.
                char[] invalidChars = Path.GetInvalidPathChars();
                if (str.IndexOfAny(invalidChars) > 0)
                {
                    mes = Resources.msg_TccProhibitedCharacters;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// プロジェクト名の禁止文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckProjectName(string str, ref string mes)
        {
            // Project names follow OptionEnableSpace for inner half-width spaces and always ban
            // '@'.
            return CheckProhibitedChar(str, ref mes, true, !OptionEnableSpace, true);
        }

        /// <summary>
        /// プロジェクト名カナの禁止文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckProjectKana(string str, ref string mes)
        {
            // Kana, description, user, replacement-character and domain fields pass true for
            // space, so inner half-width spaces and '@' are banned whatever OptionEnableSpace
            // says.
            return CheckProhibitedChar(str, ref mes, true, true, true);
        }

        /// <summary>
        /// フォルダ名の禁止文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckAnyFolderName(string str, ref string mes)
        {
            return CheckProhibitedChar(str, ref mes, true, !OptionEnableSpace, true);
        }

        /// <summary>
        /// フォルダ名カナの禁止文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckAnyFolderKana(string str, ref string mes)
        {
            return CheckProhibitedChar(str, ref mes, true, true, true);
        }

        /// <summary>
        /// フォルダ名備考の禁止文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckAnyFolderDesc(string str, ref string mes)
        {
            return CheckProhibitedChar(str, ref mes, true, true, true);
        }

        /// <summary>
        /// フォルダオブジェクト名の禁止文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckSubFolderName(string str, ref string mes)
        {
            return CheckProhibitedChar(str, ref mes, true, !OptionEnableSpace, true);
        }

        /// <summary>
        /// ファイル名の禁止文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckFileName(string str, ref string mes)
        {
            return CheckProhibitedChar(str, ref mes, true, !OptionEnableSpace, true);
        }

        /// <summary>
        /// ユーザーIDの禁止文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckUserID(string str, ref string mes)
        {
            // The only check that lets '@' through; half-width spaces stay banned.
            return CheckProhibitedChar(str, ref mes, false, true, true);
        }

        /// <summary>
        /// ユーザー名の禁止文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckUserName(string str, ref string mes)
        {
            return CheckProhibitedChar(str, ref mes, true, true, true);
        }

        /// <summary>
        /// ユーザーカナの禁止文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckUserKana(string str, ref string mes)
        {
            return CheckProhibitedChar(str, ref mes, true, true, true);
        }

        /// <summary>
        /// ユーザー役職の禁止文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckUserPost(string str, ref string mes)
        {
            return CheckProhibitedChar(str, ref mes, true, true, true);
        }

        /// <summary>
        /// 依存文字置き換えの禁止文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckDependChar(string str, ref string mes)
        {
            return CheckProhibitedChar(str, ref mes, true, true, true);
        }

        /// <summary>
        /// 使用禁止文字置き換えの禁止文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckProhibitionChar(string str, ref string mes)
        {
            return CheckProhibitedChar(str, ref mes, true, true, true);
        }

        /// <summary>
        /// 置き換えチェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckReplaceTopChar(string str, ref string mes)
        {
            return CheckProhibitedChar(str, ref mes, true, true, true);
        }

        /// <summary>
        /// ユーザー所属部署名の禁止文字チェック
        /// </summary>
        /// <param name="str"></param>
        /// <param name="mes"></param>
        /// <returns></returns>
        public bool CheckUserSectionName(string str, ref string mes)
        {
            return CheckProhibitedChar(str, ref mes, true, true, true);
        }

        public bool CheckBlackListDomain(string str, ref string mes)
        {
            return CheckProhibitedChar(str, ref mes, true, true, true);
        }

        /// <summary>
        /// プロジェクト名、フォルダ名～ファイル名まで使用できない文字の置換
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string ReplaceControlChar(string str)
        {
            // Builds the result one character at a time, replacing U+0000–U+001F and U+007F with
            // the first character of UserReplaceProhibitionChar, so a longer replacement setting
            // is cut to its first character here. Example with "_": a tab between "a" and "b"
            // gives "a_b".
            string rep = "";
            // Throws IndexOutOfRangeException if UserReplaceProhibitionChar is empty; in
            // ReplaceProhibitedChar the catch then returns the text unchanged.
            char replace = this.UserReplaceProhibitionChar[0];

            for (int i = 0; i < str.Length; ++i)
            {
                if ('\x00' <= str[i] && str[i] <= '\x1f' || str[i] == '\x7f')
                {
                    rep += replace;
                }
                else
                {
                    rep += str[i];
                }
            }

            return rep;
        }

        /// <summary>
        /// フォルダ名、ファイル名の使用禁止文字を置換
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        private string ReplaceProhibitedChar(string src, bool space)
        {
            // rep carries the text through every step in turn; if a step throws, the catch writes
            // the message to the console and returns rep as rewritten so far. An empty src
            // therefore comes back empty, because rep[0] or Substring(0, 1) throws.
            string rep = src;
            string replace = "";

            try
            {
                // Control characters, table entries, spaces, '@', edge spaces and invalid path
                // characters are replaced only while UserReplaceProhibition is on; the katakana,
                // dependent-character and first/last-character steps below run either way.
                if (this.UserReplaceProhibition)
                {
                    replace = this.UserReplaceProhibitionChar;
                    char replaceChar = this.UserReplaceProhibitionChar[0];
                    // 制御文字を置き換える
                    rep = ReplaceControlChar(rep);

                    // 使用禁止文字を置き換える
                    foreach (KeyValuePair<string, string> key in this.prohibitedCharTerio)
                    {
                        if (rep.IndexOf(key.Key) >= 0)
                        {
                            // String.Replace puts the whole replacement string in place of each
                            // occurrence, so a multi-character setting such as "__" makes the name
                            // longer; the char-based steps below use only its first character.
                            rep = rep.Replace(key.Key, replace);

                            if (key.Key == CodeToString(0xA5))
                            {
                                // 複数ある場合を網羅する
                                while (true)
                                {
                                    int no = rep.IndexOf(CodeToString(0xA5));

                                    // なかった場合を確認する
                                    if (no < 0)
                                    {
                                        break;
                                    }

                                    string strWork1 = rep.Substring(0, no);
                                    string strWork2 = rep.Substring(no + 1, rep.Length - (no + 1));
                                    rep = strWork1 + replace + strWork2;
                                }
                            }
                        }
                    }

                    // With spaces banned (OptionEnableSpace false) every half-width space becomes
                    // the replacement character, e.g. "my file" becomes "my_file".
                    if (space && rep.IndexOf(' ') >= 0)
                    {
                        rep = rep.Replace(' ', replaceChar);
                    }

                    // '@' is replaced whatever the space flag is.
                    if (rep.IndexOf('@') >= 0)
                    {
                        rep = rep.Replace('@', replaceChar);
                    }

                    // Only the first and last character are tested here, so one leading and one
                    // trailing space, half- or full-width, is replaced, while inner full-width
                    // spaces stay.
                    if (rep[0] == ' ' || rep[0] == '　')
                    {
                        rep = replace + rep.Substring(1);
                    }

                    if (rep[rep.Length - 1] == ' ' || rep[rep.Length - 1] == '　')
                    {
                        rep = rep.Substring(0, rep.Length - 1) + replace;
                    }

                    char[] invalidChars = Path.GetInvalidPathChars();
                    if (rep.IndexOfAny(invalidChars) > 0)
                    {
                        for (int i = 0; i < invalidChars.Length; i++)
                        {
                            rep = rep.Replace(invalidChars[i], replaceChar);
                        }
                    }
                }

                // 半角カナを全角カナに置き換える
                if (this.UserReplaceKatakana)
                {
                    // Runs before the dependent-character pass, so that pass sees the widened
                    // text.
                    rep = ReplaceHankakuKatakanaToZenkaku(rep);
                }

                // 依存文字も置き換える
                if (IsJisX0208(rep) == false && this.UserReplaceDepend)
                {
                    // Each character IsJisX0208 rejects becomes the whole UserReplaceDependChar
                    // string; accepted characters, '?' included, are copied as they are.
                    string dst = "";
                    foreach (char ch in rep)
                    {
                        if (IsJisX0208(ch))
                        {
                            dst += ch;
                        }
                        else
                        {
                            dst += this.UserReplaceDependChar;
                        }
                    }

                    rep = dst;
                }

                // 先頭1文字がTErioの禁止文字なら差し替える
                if (this.prohibitedCharTop.ContainsKey(rep.Substring(0, 1)))
                {
                    // With UserReplaceReplaceTop off, the banned first character is dropped, so
                    // ".txt" becomes "txt"; when the name without its extension is one character
                    // long it is replaced instead, so "-" becomes "_" rather than an empty name.
                    // With the option on, the character is always replaced, and ".txt" becomes
                    // "_txt".
                    if (this.UserReplaceReplaceTop == false && Path.GetFileNameWithoutExtension(rep).Length != 1)
                    {
                        rep = rep.Substring(1);
                    }
                    else
                    {
                        rep = this.UserReplaceReplaceTopChar + rep.Substring(1);
                    }
                }

                // 末尾文字がTErioの禁止文字なら差し替える
                if (this.prohibitedCharEnd.ContainsKey(rep.Substring(rep.Length - 1)))
                {
                    // Remove drops the last character, and Insert, given the old length minus one,
                    // appends at the new end; with the default setting "abc." becomes "abc_".
                    rep = rep.Remove(rep.Length - 1, 1).Insert(rep.Length - 1, this.UserReplaceReplaceTopChar);
                }
            }

            catch (Exception m)
            {
                Console.WriteLine(m.Message);
            }

            return rep;
        }

        /// <summary>
        /// フォルダ名を置換
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public string ReplaceSubFolderName(string src)
        {
            // Both Replace methods pass !OptionEnableSpace, so inner half-width spaces are kept
            // only while the project option enables them.
            return ReplaceProhibitedChar(src, !OptionEnableSpace);
        }

        /// <summary>
        /// ファイル名を置換
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public string ReplaceFileName(string src)
        {
            return ReplaceProhibitedChar(src, !OptionEnableSpace);
        }

        /// <summary>
        /// 半角カタカナを全角カタカナに変換(濁点付き文字は2文字で1文字に置き換え)
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ReplaceHankakuKatakanaToZenkaku(string str)
        {
            string dst = "";

            // Walks the string once; each character in the half-width range is widened with
            // StrConv, together with a following voiced or semi-voiced mark if there is one, and
            // every other character is copied unchanged.
            for (int i = 0; i < str.Length; ++i)
            {
                if ('｡' <= str[i] && str[i] <= 'ﾟ')
                {
                    // 濁点付きの可能性があるので1文字後もチェック
                    if (i < str.Length - 1)
                    {
                        // 濁点付きなら2文字で1文字に変換する
                        // 最初の文字がチェック対象なので次の文字が「ﾞ」か「ﾟ」をチェック
                        if (str[i + 1] == 'ﾞ' || str[i + 1] == 'ﾟ')
                        {
                            // Passing the pair together lets StrConv fold the mark into one wide
                            // character, e.g. "ｶﾞ" gives "ガ" instead of a kana followed by a
                            // separate mark.
                            dst += Strings.StrConv(str[i] + "" + str[i + 1], VbStrConv.Wide, 0);

                            // 次の文字も処理済みにする
                            i++;
                            continue;
                        }
                    }

                    dst += Strings.StrConv(str[i].ToString(), VbStrConv.Wide, 0);
                }
                else
                {
                    dst += str[i];
                }
            }

            return dst;
        }

        /// <summary>
        /// 文字列がすべてJIS X 0208で表せるかどうかを判定する
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsJisX0208(string str)
        {
            // Stops at the first character that fails; an empty string counts as representable.
            bool ret = true;

            foreach (char ch in str)
            {
                if (IsJisX0208(ch) == false)
                {
                    ret = false;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// 文字がJIS X 0208で表せるかどうかを判定する
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        public static bool IsJisX0208(char ch)
        {
            if (ch == '?')
            {
                // 変換できない文字も「?」になるため、「?」そのものは使用可能とする
                return true;
            }

            // Converts the single character from UTF-16 to ISO-2022-JP and judges it by the length
            // of the bytes that come out.
            Encoding ucsEncoding = Encoding.GetEncoding("UNICODE");
            Encoding jisEncoding = Encoding.GetEncoding("ISO-2022-JP");
            byte[] utfBytes = ucsEncoding.GetBytes(ch.ToString());
            byte[] jisBytes = Encoding.Convert(ucsEncoding, jisEncoding, utfBytes);

            // A one-byte result is a character in the ASCII range; a lone 0x3F means the encoder
            // put '?' in place of something it could not map, which is why a real '?' is accepted
            // before this test.
            if (jisBytes.Length == 1)
            {
                if (jisBytes[0] == 0x3f)
                {
                    return false;
                }

                return true;
            }
            else if (jisBytes.Length == 8)
            {
                // Eight bytes are a three-byte escape into the two-byte set, two code bytes, and a
                // three-byte escape back. jisBytes[3] is the first code byte, and subtracting 0x20
                // gives its row in the 94-row table. Rows 1–8 and 16–83 are accepted, row 84 only
                // for cells 1–6 taken from the second byte, and every other row, 9–15 included, is
                // rejected. Example: code bytes 0x30 0x21 give row 16, which is accepted.
                int code = jisBytes[3] - 0x20;
                if ((1 <= code && code <= 8)
                        || (16 <= code && code <= 47)
                        || (48 <= code && code <= 83))
                {
                    return true;
                }
                else if (code == 84)
                {
                    int code1 = jisBytes[4] - 0x20;
                    return 1 <= code1 && code1 <= 6;
                }
                else
                {
                    return false;
                }
            }

            // Any other output length is treated as not representable.
            return false;
        }
    }
}
