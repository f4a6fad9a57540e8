/*
 * Keeps shared static state and helpers for a desktop client of a document web service:
 * registry-backed settings, log writing, sign-in and sign-out, and loading a project's folders and
 * files into an in-memory project model. WebApi_Load has to run first. It reads the document root
 * URL and the ID value from the registry, sets up logging and creates the shared _WebApi that the
 * later calls use. SignIn then fills the authority flags. SET_SelectProject and SET_SelectDocument
 * fill the shared localProject through GetAPI_Folder and GetAPI_FileInfo. Project, document and
 * file loading serialize on one static lock, which a thread can re-enter because Monitor is
 * re-entrant.
 */
using CloudClass;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using TCWebAPI;
using DalroVik;
using WebAPI;

/// <summary>
///   プロジェクト、ドキュメント、認証情報を保持するクラスです。
/// </summary>
partial class Class_fuc
{
    /// <summary>Teriocloudクライアントのレジストリキー</summary>
    public const string RegKey = @"HKEY_LOCAL_MACHINE\Software\TerioCloud\TerioCloudClient";

    /// <summary>Teriocloudクライアントのレジストリキー</summary>
    public const string RegKeyCurrentUser = @"HKEY_CURRENT_USER\Software\TerioCloud\TerioCloudClient";

    /// <summary>Teriocloudクライアントのレジストリキー</summary>
    public const string RegKeyTerioCloudClient = @"Software\TerioCloud\TerioCloudClient";

    /// <summary>
    /// Subkey and value names under the machine-wide or current-user client key; WebApi_Load reads
    /// the Path and Config subkeys.
    /// </summary>
    public const string RegKeyConfig = "Config";
    public const string RegKeyPath = "Path";
    public const string RegNameDocumentRoot = "DocumentRoot";
    public const string RegNameDocSavePath = "DocSavePath";
    public const string RegNameParallel = "Parallel";
    public const string RegNameTSID = "TSID";
    public const string RegNameVisibleSettings = "VisibleSettings";
    public const string RegNameAutoCadCompatible = "AutoCadCompatible";
    public const string RegNameAllPhotoDownload = "AllPhotoDownload";
    public const string RegNameChangeDomainOwnerExpirationDate = "ChangeDomainOwnerExpirationDate";

    /// <summary>
    /// Subkey and value name under the current-user key where SetStatisticsDeemedTime writes the
    /// deemed time and GetStatisticsDeemdTime reads it back.
    /// </summary>
    public const string RegKeyStatisticsConfig = @"StatisticsConfig";
    public const string RegNameStatisticsDeemedTime = "StatisticsDeemedTime";

    /// <summary>コマンドライン引数でTerioCloudのURLを起動する場合のURLScheme</summary>
    public const string UrlSchemeTop = "teriocloudmobile://teriocloud.jp/";

    /// <summary>コマンドライン引数でTerioCloudのURLを起動する場合のURLScheme</summary>
    public const string UrlSchemeProject = "?project=";

    /// <summary>コマンドライン引数でTerioCloudのURLを起動する場合のURLScheme</summary>
    public const string UrlSchemeFolder = "&folder=";

    /// <summary>コマンドライン引数でTerioCloudのURLを起動する場合のURLScheme</summary>
    public const string UrlSchemeDocment = "&document=";

    /// <summary>コマンドライン引数でTerioCloudのURLを起動する場合のURLScheme</summary>
    public const string UrlSchemeOpen = "&type=open";

    /// <summary>
    /// Subkey under the current-user key that holds chunked-transfer tuning values; each chunk
    /// getter below falls back to the matching default constant.
    /// </summary>
    public const string RegKeyChunkFile = @"ChunkFile";
    public const string RegNameChunkFileUploadSize = @"UploadSize";
    public const string RegNameChunkFileUploadRetryCount = @"UploadRetryCount";
    public const string RegNameChunkFileDownloadSize = @"DownloadSize";
    public const string RegNameChunkFileDownloadRetryCount = @"DownloadRetryCount";
    /// <summary>
    /// 1048576 is 1024 × 1024, so both directions default to that chunk size and to 10 retries.
    /// </summary>
    public const int DefaultChunkFileDownloadSize = 1048576;
    public const int DefaultChunkFileDownloadRetryCount = 10;
    public const int DefaultChunkFileUploadSize = 1048576;
    public const int DefaultChunkFileUploadRetryCount = 10;

    /// <summary>DWGtoPDFの初期化ファイル名</summary>
    public const string DWGtoPDFSettingFileName = @"DWGPDF.TXT";

    /// <summary>DWGtoPDFの初期化ファイル名</summary>
    public const string DWGtoPDFDefaultSettingFileName = @"DWGPDF.txt.default";

    /// <summary>JWWtoPDFの初期化ファイル名</summary>
    public const string JwtoPDFSettingFileName = @"JWPDF.TXT";

    /// <summary>JWWtoPDFの初期化ファイル名</summary>
    public const string JwtoPDFDefaultSettingFileName = @"JWPDF.txt.default";

    public const string TrashBoxId = "TRASH_BOX";

    /// <summary>文字列置換し、見かけるフォルダを表示する用の定数</summary>
    public const string ReplaceStringForSharedFolder = "共有フォルダー";

    /// <summary>
    /// DocumentUrl and Uuid are filled from the registry by WebApi_Load and passed to every WebApi
    /// created here; _WebApi is assigned there and replaced by SignOut.
    /// </summary>
    public static string DocumentUrl;
    public static string Uuid;
    public static WebApi _WebApi;

    /// <summary>プロジェクト・ドキュメント取得の排他用</summary>
    private static readonly object selectDataLock = new object();

    /// <summary>チャンクファイル転送時のUploadサイズ</summary>
    public static int GetChunkUploadSize()
    {
        // Registry.GetValue returns the given default when the value name is missing and null when
        // the key itself is missing. In the null case the int cast throws, the catch swallows it,
        // and the -1 sentinel then selects the default. A value stored as a non-integer type fails
        // the cast the same way, and a stored -1 also ends up as 1048576.
        var path = Class_fuc.RegKeyCurrentUser + @"\" + Class_fuc.RegKeyChunkFile;
        var size = -1;
        try { size = (int)Registry.GetValue(path, Class_fuc.RegNameChunkFileUploadSize, Class_fuc.DefaultChunkFileUploadSize); }
        catch (Exception) { }
        if (size == -1) { size = Class_fuc.DefaultChunkFileUploadSize; }
        return size;
    }

    /// <summary>チャンクファイル転送時のリトライ回数</summary>
    public static int GetChunkUploadRetryCount()
    {
        // Same pattern as GetChunkUploadSize: a missing key, a non-integer value or a stored -1
        // all yield the default of 10.
        var path = Class_fuc.RegKeyCurrentUser + @"\" + Class_fuc.RegKeyChunkFile;
        var retryCount = -1;
        try { retryCount = (int)Registry.GetValue(path, Class_fuc.RegNameChunkFileUploadRetryCount, Class_fuc.DefaultChunkFileUploadRetryCount); }
        catch (Exception) { }
        if (retryCount == -1) { retryCount = Class_fuc.DefaultChunkFileUploadRetryCount; }
        return retryCount;
    }

    /// <summary>チャンクファイル転送時のダウンロードサイズ</summary>
    public static int GetChunkDownloadSize()
    {
        // Same fallback rules as the upload getters, with DefaultChunkFileDownloadSize as the
        // default.
        var path = Class_fuc.RegKeyCurrentUser + @"\" + Class_fuc.RegKeyChunkFile;
        var size = -1;
        try { size = (int)Registry.GetValue(path, Class_fuc.RegNameChunkFileDownloadSize, Class_fuc.DefaultChunkFileDownloadSize); }
        catch (Exception) { }
        if (size == -1) { size = Class_fuc.DefaultChunkFileDownloadSize; }
        return size;
    }

    /// <summary>チャンクファイル転送時のリトライ回数</summary>
    public static int GetChunkDownloadRetryCount()
    {
        // Same fallback rules; a missing key or a stored -1 gives the default of 10 retries.
        var path = Class_fuc.RegKeyCurrentUser + @"\" + Class_fuc.RegKeyChunkFile;
        var retryCount = -1;
        try { retryCount = (int)Registry.GetValue(path, Class_fuc.RegNameChunkFileDownloadRetryCount, Class_fuc.DefaultChunkFileDownloadRetryCount); }
        catch (Exception) { }
        if (retryCount == -1) { retryCount = Class_fuc.DefaultChunkFileDownloadRetryCount; }
        return retryCount;
    }

    /// <summary>見積利用統計のみなし時間（日間応答無)を保存する</summary>
    public static void SetStatisticsDeemedTime(int time)
    {
        //設定保存先
        var regKeyName = Class_fuc.RegKeyTerioCloudClient + @"\" + Class_fuc.RegKeyStatisticsConfig;
        //アクセス権取得
        var regKeyDest = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(regKeyName);
        // CreateSubKey opens the key if it exists and creates it otherwise; a null result is
        // turned into an exception so the caller sees the failure.
        if (regKeyDest == null)
        {
            throw new Exception("CreateSubKey() Error");
        }
        // Written as a DWORD so the getter can unbox it straight to int.
        regKeyDest.SetValue(Class_fuc.RegNameStatisticsDeemedTime, time, Microsoft.Win32.RegistryValueKind.DWord);
    }

    /// <summary>見積利用統計のみなし時間（日間応答無)を取得する</summary>
    public static int GetStatisticsDeemdTime()
    {
        //デフォルト値
        int ret = 1;
        //設定取得先
        var regKeyName = Class_fuc.RegKeyTerioCloudClient + @"\" + Class_fuc.RegKeyStatisticsConfig;
        //アクセス権取得
        var regKeyDest = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(regKeyName);
        //データ取得
        if (regKeyDest != null)
        {
            // Only reached when the subkey exists, and the stored object is unboxed directly to
            // int, so it has to be the DWORD that SetStatisticsDeemedTime writes; when the subkey
            // is absent the default of 1 is returned.
            ret = (int)regKeyDest.GetValue(Class_fuc.RegNameStatisticsDeemedTime);
        }
        return ret;
    }

    /// <summary>
    /// macアドレス取得
    /// </summary>
    public static string _MacAddress()
    {
        // Walks every network adapter configuration returned by the WMI query and keeps the MAC of
        // the last IP-enabled one in enumeration order. With several enabled adapters the result
        // follows that order, and with none it stays empty.
        string macAddress = "";
        System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapterConfiguration");
        foreach (System.Management.ManagementObject mo in searcher.Get())
        {
            if ((bool)mo["IPEnabled"] == true)
            {
                macAddress = mo["MacAddress"].ToString();
            }
        }

        return (macAddress);
    }

    /// <summary>
    /// Makes sure the per-user env.txt named by GetReferenceEnvName exists. If it is missing, the
    /// env.txt beside the executing assembly is copied there, and if that source is also missing an
    /// exception is thrown. An existing destination is left untouched.
    /// </summary>
    public static void CheckGetReferenceEnvFile()
    {
        //70001対応
        //system/env.txtをユーザフォルダーにコピーする
        string destfile = GetReferenceEnvName();
        if (!File.Exists(destfile))
        {
            string exepath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            string exe_dir = Path.GetDirectoryName(exepath);
            string srcfile = Path.Combine(exe_dir, "env.txt");

            if (!File.Exists(srcfile))
            {
                throw new Exception("Env.txt dose not exists.");
            }

            // Overwrite is false; the earlier existence check is what keeps this from colliding
            // with a file already at the destination.
            File.Copy(srcfile, destfile, false);
        }
    }


    public static string GetReferenceEnvName()
    {
        // The file sits in the folder returned by Class_info, the same folder WebApi_Load uses for
        // its default log file.
        return Path.Combine(Class_info.TerioCloudFolder(), "env.txt");
    }

    /// <summary>
    /// md5関数
    /// </summary>
    public static string strMD5(string source)
    {
        // The text is encoded as Shift_JIS before hashing, so the digest depends on those bytes
        // and not on a UTF-8 or UTF-16 form of the same string.
        byte[] bs = Encoding.GetEncoding("SHIFT_JIS").GetBytes(source);

        var md5 = new MD5CryptoServiceProvider();
        byte[] result = md5.ComputeHash(bs);

        // Each of the 16 MD5 bytes becomes two lowercase hex digits, giving a 32-character string;
        // for example, byte 0x0A becomes "0a".
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < result.Length; i++)
        {
            sb.Append(result[i].ToString("x2"));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Deletes depth-first: first the files, then each subdirectory recursively, then the directory
    /// itself. Read-only files are reset to Normal so Delete is allowed, and a file that still
    /// fails to delete is skipped silently. Exceptions from Directory.Delete are not caught here
    /// and reach the caller.
    /// </summary>
    public static void DeleteFolderAndFile(System.IO.DirectoryInfo hDirectoryInfo)
    {
        foreach (FileInfo fileInfo in hDirectoryInfo.GetFiles())
        {
            if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)

                fileInfo.Attributes = FileAttributes.Normal;

            if (File.Exists(fileInfo.FullName))
            {
                try
                {
                File.Delete(fileInfo.FullName);
            }
                catch { }

            }

        }

        foreach (DirectoryInfo directoryInfo in hDirectoryInfo.GetDirectories())
        {
            DeleteFolderAndFile(directoryInfo);
        }

        // A read-only directory has its attributes replaced by plain Directory so the final
        // Directory.Delete is not refused.
        if ((hDirectoryInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)

            hDirectoryInfo.Attributes = FileAttributes.Directory;

        System.IO.Directory.Delete(hDirectoryInfo.FullName);

    }

    /// <summary>
    /// Path-based entry point that ignores a null or empty path and a directory that does not
    /// exist. An exception from the recursive pass propagates, while the follow-up recursive
    /// di.Delete is wrapped so that its failure, including the directory already being gone, is
    /// ignored.
    /// </summary>
    public static void DeleteFolderAndFile(string path)
    {
        if (string.IsNullOrEmpty(path)) return;

        var di = new DirectoryInfo(path);
        if (di.Exists)
        {
            DeleteFolderAndFile(di);
            try
            {
                di.Delete(true);
            }
            catch { }
        }
    }

    public static string GET_UUID()
    {
        // The ID is the MD5 hex of the MAC from _MacAddress with a fixed suffix appended. It stays
        // stable on a machine as long as the same adapter is picked; when no adapter is
        // IP-enabled, only the suffix is hashed.
        string uuid = strMD5(_MacAddress() + "example.vendor");


        return (uuid);
    }


    /// <summary>
    /// WriteLog のログモード（1 エラー 2 警告・通信ログ 3 デバッグログ）
    /// </summary>
    public static class log_lvl
    {
        /// <summary>
        /// WriteLog compares these levels with IniSettings.UseLog using &gt;=, so a UseLog of 2
        /// writes Error and Warn entries but skips Debug, and 0 writes nothing.
        /// </summary>
        public const int Error = 1;
        public const int Warn = 2;
        public const int Debug = 3;
    }

    /// <summary>
    /// ログ出力
    /// </summary>
    /// <param name="logMode">ログモード</param>
    /// <param name="list">出力文字列</param>
    public static void WriteLog(int logMode, params string[] list)
    {
        //ログ出力はシングルスレッドで実行
        Log.LogManager.Instance.semaphoreWriteLog.Wait();
        // The shared semaphore is taken before try, so Release in finally runs only after Wait has
        // succeeded. Every log writer in this file uses it, so entries from different threads do
        // not interleave.
        try
        {

        //2 通信ログ 3 デバッグログ
        if (IniSettings.UseLog >= logMode)
        {
            // The file is opened in append mode with Shift_JIS on each call. Each entry is a block
            // separated by blank lines: a timestamp, then one line per string in list. An empty
            // list writes only the timestamp block.
            using (StreamWriter writer = new StreamWriter(IniSettings.LogPath, true, Encoding.GetEncoding("Shift_JIS")))
            {
                writer.Write("\r\n");
                writer.Write("\r\n");
                writer.Write(System.DateTime.Now);
                writer.Write("\r\n");
                for (int i = 0; i < list.Length; i++)
                {
                    writer.Write(list[i]);
                    writer.Write("\r\n");
                }
                writer.Write("\r\n");
                writer.Write("\r\n");                
                writer.Close();
            }
        }
        }
        finally
        {
        //ログ出力はシングルスレッドで実行
        Log.LogManager.Instance.semaphoreWriteLog.Release();
        }
    }

    /// <summary>
    /// Has to run before anything that uses _WebApi. It returns false, without creating a WebApi
    /// and without reading any log settings, when either the document root or the ID value is
    /// missing or empty.
    /// </summary>
    public static bool WebApi_Load()
    {
        // A missing key yields null and a missing value yields the "" default; IsNullOrEmpty
        // treats both as absent.
        DocumentUrl = (string)Registry.GetValue(RegKey + @"\" + RegKeyPath, RegNameDocumentRoot, "");
        if (string.IsNullOrEmpty(DocumentUrl))
        {
            return false;
        }

        Uuid = (string)Registry.GetValue(RegKey + @"\" + RegKeyConfig, RegNameTSID, "");
        if (string.IsNullOrEmpty(Uuid))
        {
            return false;
        }

        //ログ出力の設定（とりあえず環境設定で読む）
        IniSettings.UseLog = (int)Registry.GetValue(RegKey + @"\" + RegKeyConfig, "LogOut", 0);
        // Any nonzero LogOut value turns logging on. The file name log_yyyyMMdd.txt is built once
        // from the current date here, so the whole session keeps writing to that file even after
        // the date changes.
        if (IniSettings.UseLog != 0)
        {
            //ログ出力先パスを取得（環境設定で設定された値）
            IniSettings.LogPath = (string)Registry.GetValue(RegKey + @"\" + RegKeyPath, "LogPath", "");

            //環境設定値から取得に失敗した場合、TerioCloudフォルダーにログファイルを作る
            if (IniSettings.LogPath == "")
            {
                // With no configured folder, the daily log goes into the folder returned by
                // Class_info.
                IniSettings.LogPath = Path.Combine(Class_info.TerioCloudFolder(), "log_" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt");
            }
            //環境設定値から取得できた場合、取得フォルダにログファイルを作る
            else
            {
                IniSettings.LogPath = Path.Combine(IniSettings.LogPath, "log_" + System.DateTime.Now.ToString("yyyyMMdd") + ".txt");

                //環境設定値から取得できたパスになぜかフォルダがない場合（例：フォルダが消されている、ネットワーク上のフォルダパスだが繋がらない、等）
                //環境設定値の取得に失敗したことにし、ログ出力の設定を"無効"にする
                if (!Directory.Exists(Path.GetDirectoryName(IniSettings.LogPath)))
                {
                    // A configured folder that does not exist disables logging after a warning
                    // dialog, so later WriteLog calls write nothing instead of failing on the
                    // path.
                    MessageBox.Show(DalroVik.Properties.Resources.msg_LogOutputFolderNotFound, DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    IniSettings.UseLog = 0;
                    IniSettings.LogPath = "";
                }

            }

        }

        // The value is unboxed to int, so when present it has to be stored as an integer (DWORD)
        // value.
        IniSettings.AllPhotoDownload = (int)Registry.GetValue(RegKey + @"\" + RegKeyConfig, RegNameAllPhotoDownload, 0);

        //環境設定読込成功ログ出力
        Log.LogManager.Instance.semaphoreWriteLog.Wait();
        try
        {
        // Only at debug level (3 or higher) are the loaded URL and ID appended to the log, under
        // the same semaphore as WriteLog; if logging was just disabled above, this is skipped.
        if (IniSettings.UseLog >= 3)
        {
            using (var writer = new StreamWriter(IniSettings.LogPath, true, Encoding.GetEncoding("Shift_JIS")))
            {
                writer.Write(System.DateTime.Now);
                writer.Write("\r\n");
                writer.Write(DalroVik.Properties.Resources.registryInfoGet);
                writer.Write("\r\n");
                writer.Write("URL = " + DocumentUrl);
                writer.Write("\r\n");
                writer.Write(DalroVik.Properties.Resources.identificationNumber2 + " " + Uuid.ToString());
                writer.Write("\r\n");
                writer.Close();
            }
        }
        }
        finally
        {
        Log.LogManager.Instance.semaphoreWriteLog.Release();
        }

        // The shared instance is built from the loaded URL, the ID and a temp folder from
        // Class_info, and later calls use it until SignOut disposes and replaces it.
        _WebApi = new WebApi(Class_fuc.DocumentUrl, Class_fuc.Uuid, Class_info.GetTerioTempFolder());

        return true;
    }

    /// <summary>
    /// Only an ID or password that is exactly empty is rejected up front; other values are trimmed
    /// before being sent. Success also needs at least one of the TS0, TS1 or TS0P authorities.
    /// Without one, the no-authority message is set and false is returned even though the server
    /// accepted the sign-in.
    /// </summary>
    public static bool SignIn(string acountID_, string password_, ref string errorMsg_, ref bool limitOver_)
    {
        bool ret = false;

        if (acountID_ != "" && password_ != "")
        {
            var result = _WebApi.SignIn(acountID_.Trim(), password_.Trim(), false);
            if (result.NoError())
            {
                ret = true;

                // Authority strings are mapped onto a fresh Auth_flg by exact match. Any
                // unrecognised code sets OTH, and a repeated code just sets the same flag again.
                var __Authoritys = _WebApi.Authoritys;
                _Auth_flg = new Auth_flg();
                foreach (var auth in __Authoritys)
                {
                    switch (auth)
                    {
                        case "TS0":
                            _Auth_flg.TS0 = true;
                            break;
                        case "TS0P":
                            _Auth_flg.TS0P = true;
                            break;
                        case "TS1":
                            _Auth_flg.TS1 = true;
                            break;
                        case "TS6":
                            _Auth_flg.TS6 = true;
                            break;
                        case "TS0E":
                            _Auth_flg.TS0E = true;
                            break;
                        default:
                            _Auth_flg.OTH = true;
                            break;
                    }
                }
                if (!_Auth_flg.TS0 && !_Auth_flg.TS1 && !_Auth_flg.TS0P)
                {
                    errorMsg_ = Class_MSG.msgLst.err_NoAuthority;
                    ret = false;
                }
            }
            else
            {
                // The message starts as ErrorStr and is then adjusted by ErrorCode. A code of 0
                // replaces it with a message chosen from RetCode, -2002 appends the server's
                // custom message, -2003 appends the HTTP status number, and -2998 or -2999 append
                // the error code itself.
                errorMsg_ = result.ErrorStr;
                if (result.ErrorCode == 0)
                {
                    errorMsg_ = Class_MSG.SigninMSG(result.RetCode);
                }
                else if (result.ErrorCode == -2002)
                {
                    errorMsg_ = errorMsg_ + result.CustomErrorMessage;
                }
                else if (result.ErrorCode == -2003)
                {
                    errorMsg_ = errorMsg_ + string.Format(DalroVik.Properties.Resources.err_Popup_MessageCode, (int)result.StatusCode);
                }
                else if (result.ErrorCode == -2998 || result.ErrorCode == -2999)
                {
                    errorMsg_ = errorMsg_ + string.Format(DalroVik.Properties.Resources.err_Popup_MessageCode, result.ErrorCode);
                }

                // RetCode 904 replaces whatever was built above with the no-authority message.
                // RetCode 927 is reported through limitOver_, which is written only on this
                // failure path.
                if (result.RetCode == 904)
                {
                    errorMsg_ = Class_MSG.msgLst.err_NoAuthority;
                }
                limitOver_ = result.RetCode == 927;
            }
        }
        else
        {
            errorMsg_ = Class_MSG.msgLst.SignIn_Failure(Class_MSG.msgLst.SignIn_Failure_emptyIdPass);
        }

        return ret;
    }

    /// <summary>
    /// エラー発生時に再ログインを試みる
    /// </summary>
    public static bool ReSignIn(ref string errorMsg)
    {
        // Signs in again through the WebApi overload that takes only a flag and rebuilds Auth_flg
        // with the same mapping as SignIn. Unlike SignIn, it does not require any particular
        // authority, so true only means the server accepted the request.
        bool ret = false;

        var result = _WebApi.SignIn(true);
        if (result.NoError())
        {
            ret = true;

            var __Authoritys = _WebApi.Authoritys;
            _Auth_flg = new Auth_flg();
            foreach (var auth in __Authoritys)
            {
                switch (auth)
                {
                    case "TS0":
                        _Auth_flg.TS0 = true;
                        break;
                    case "TS0P":
                        _Auth_flg.TS0P = true;
                        break;
                    case "TS1":
                        _Auth_flg.TS1 = true;
                        break;
                    case "TS6":
                        _Auth_flg.TS6 = true;
                        break;
                    case "TS0E":
                        _Auth_flg.TS0E = true;
                        break;
                    default:
                        _Auth_flg.OTH = true;
                        break;
                }
            }
        }
        else
        {
            // Only the raw ErrorStr is reported; none of SignIn's error-code handling applies
            // here.
            errorMsg = result.ErrorStr;
            ret = false;
        }

        return ret;
    }

    /// <summary>
    /// ログアウトを行います。
    /// </summary>
    /// <returns></returns>
    public static bool SignOut()
    {
        // The order matters. The server session ends first, then the DWG logs are removed unless
        // the setting says to keep them. The upload termination flag is then copied out of the old
        // WebApi before it is disposed, so its value survives the replacement.
        _WebApi.SignOut();

        //259 DWGログ削除
        if (DalroVik.Properties.Settings.Default.Env_DwgLog_NotDeleteLog == false)
        {
            DeleteDwgLog(DalroVik.Properties.Settings.Default.Env_DwgLog_LogFolder, "");
        }

        //2014.03.15 チェックセット内アップロード中断フラグを退避し、WebApiのインスタンスを作り直す
        TerminateUpload = _WebApi.TerminateUpload;
        _WebApi.Dispose();
        _WebApi = new WebApi(Class_fuc.DocumentUrl, Class_fuc.Uuid, Class_info.GetTerioTempFolder());

        // The authority flags and the cached project are reset so that nothing from the previous
        // session stays in memory. The method returns true on every path that completes, and
        // exceptions from the calls propagate.
        _Auth_flg = new Auth_flg();
        localProject = new LocalProjects();

        return true;
    }

    /// <summary>
    ///   認証処理を行います。
    /// </summary>
    public static bool Authentication(string authCode)
    {
        // Reduces the API result to a bool and drops the error details.
        var result = _WebApi.Authentication(authCode);

        if (result.NoError())
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    ///   プロジェクトの中身を確認します。
    /// </summary>
    public static void SET_SelectProject(string projectID, ref string errorMessage, bool getDocument)
    {
        // Loads into the shared localProject and discards the returned WebApiRetern, so callers
        // learn of failure only through errorMessage. An unknown or blank project ID leaves both
        // localProject and errorMessage unchanged.
        GetAPI_SelectProject(projectID, ref localProject, ref errorMessage, getDocument);
    }


    /// <summary>
    /// プロジェクト中身を取得
    /// </summary>
    /// <param name="projectID"></param>
    /// <param name="project"></param>
    /// <param name="errorMessage"></param>
    /// <returns></returns>
    public static TCWebAPI.WebApiRetern GetAPI_SelectProject(string projectID, ref LocalProjects project, ref string errorMessage, bool getDocument)
    {
        //030.TerioCloud連携版の機能追加に伴うプロジェクトの表示設定に対応
        WebApiRetern gWebRetern = null;
        // For a blank ID, and below for an ID not found in _WebApi.ProjectList, this returns null
        // rather than an error result, so callers have to check for null before calling NoError.
        // projectID cannot be null because Trim is called on it.
        if (string.IsNullOrEmpty((projectID.Trim())))
        {
            return gWebRetern;
        }

        // Monitor is re-entrant, so GetAPI_FileInfo can take the same lock again on this thread
        // while it is held here; a project or document load on another thread waits.
        bool gotLock = false;
        object str = selectDataLock;
        System.Threading.Monitor.Enter(str, ref gotLock);

        try
        {
            TerioUserProject pjct = _WebApi.ProjectList.Find((TerioUserProject x) => x.Id == projectID);
            if (pjct == null)
            {
                return gWebRetern;
            }
            // The data is built into a new LocalProjects, which is assigned to project only after
            // the folder fetch succeeds, so a failed fetch leaves the caller's project as it was.
            // The assignment comes before the files are added, so the caller's object also
            // receives the file lists, even if the file fetch fails afterwards.
            var prj = new LocalProjects();
            prj.ProID = pjct.Id;
            prj.ProNM = pjct.Name;

            string _errorMessage = "";

            //フォルダ一覧を取得する
            gWebRetern = GetAPI_Folder(pjct.Id, prj.TFolder_lst, prj.TGroup_lst, ref _errorMessage);

            if (gWebRetern.NoError())
            {
                project = prj;
            }

            //LocalProjects従来通りの実装
            if (gWebRetern.NoError())
            {
                //フォルダ情報を格納する
                foreach (TerioFolder folder in prj.TFolder_lst)
                {
                    // FolNM is the last path segment of folder.Name and FolPath keeps the full
                    // name; for example, "Docs/Plans/A" gives FolNM "A". The list is then sorted
                    // by that short name.
                    FolTUFile folTUFile = new FolTUFile();
                    folTUFile.FolID = folder.Id;
                    folTUFile.FolNM = Path.GetFileName(folder.Name);
                    folTUFile.FolPath = folder.Name;
                    folTUFile.TUFile_lst = new List<TerioUserFile>();
                    prj.FolTUFile_lst.Add(folTUFile);
                }
                //フォルダ情報格納
                prj.FolTUFile_lst.Sort((FolTUFile x, FolTUFile y) => x.FolNM.CompareTo(y.FolNM));
                //ドキュメント情報を格納する時だけファイルリストの読み込み
                if (getDocument)
                {
                    //2014/1/28 現在のフォルダ内のファイル情報が必要ないのでプロジェクト内の全情報を取得する。
                    string _fileErrorMessage = "";
                    // Passing null as the folder ID fetches the documents of the whole project in
                    // one call, and each file is then placed under the folder whose FolID equals
                    // its FolderId.
                    var TUFile_lst = new List<TerioUserFile>();
                    gWebRetern = GetAPI_FileInfo(pjct.Id, null, TUFile_lst, ref _fileErrorMessage);
                    if (gWebRetern.NoError())
                    {
                        //ファイルリストへ格納するファイルがプロジェクトに存在するフォルダに含まれているか
                        //prjFolder_lst からファイルをリストに保存
                        foreach (var fol in prj.FolTUFile_lst)
                        {
                            // A fileNum of -1 marks a folder with no files. The first file added
                            // moves it to 0 and then 1, so a folder with three files ends at 3 and
                            // an empty folder stays at -1.
                            fol.TUFile_lst.Clear();
                            fol.fileNum = -1;
                        }
                        foreach (TerioUserFile userFile in TUFile_lst)
                        {
                            int indx = prj.FolTUFile_lst.FindIndex(x => x.FolID == userFile.FolderId);

                            // Files whose FolderId matches no listed folder are dropped. A FileId
                            // already present in that folder is skipped, so a file appearing twice
                            // in the combined document and raw-data list is counted once.
                            if (indx >= 0)
                            {
                                //同じフォルダに同じIDのファイルがある場合は、追加しない。
                                if (prj.FolTUFile_lst[indx].TUFile_lst.Find(x => x.FileId == userFile.FileId) == null)
                                {
                                    prj.FolTUFile_lst[indx].TUFile_lst.Add(userFile);
                                    if (-1 == prj.FolTUFile_lst[indx].fileNum)
                                    {
                                        prj.FolTUFile_lst[indx].fileNum = 0;
                                    }
                                    prj.FolTUFile_lst[indx].fileNum++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Only the file error is reported, and gWebRetern now carries that failure
                        // even though the folders loaded.
                        errorMessage = _fileErrorMessage;
                    }
                }
            }
            else
            {
                errorMessage = _errorMessage;
            }

            // Checked after both fetches, so an empty project ID replaces any message set above.
            if (string.IsNullOrEmpty(prj.ProID))
            {
                errorMessage = Class_MSG.msgLst.err_emptyProject;
            }
        }
        finally
        {
            if (gotLock)
            {
                System.Threading.Monitor.Exit(str);
            }
        }

        return gWebRetern;
    }

    /// <summary>
    /// ドキュメント中身を取得
    /// </summary>
    /// <param name="projectID"></param>
    /// <param name="folderID"></param>
    /// <param name="errorMessage"></param>
    public static void SET_SelectDocument(string projectID, string folderID, ref string errorMessage)
    {
        // Refreshes one folder of the shared localProject and discards the result code. The folder
        // entries have to exist already, as loaded by SET_SelectProject.
        GetAPI_SelectDocument(projectID, folderID, ref localProject, ref errorMessage);
    }

    /// <summary>
    /// ドキュメント中身を取得
    /// </summary>
    /// <param name="projectID"></param>
    /// <param name="folderID"></param>
    /// <param name="project"></param>
    /// <param name="errorMessage"></param>
    /// <returns></returns>
    public static TCWebAPI.WebApiRetern GetAPI_SelectDocument(string projectID, string folderID, ref LocalProjects project, ref string errorMessage)
    {
        WebApiRetern gWebRetern = null;
        // Returns null in the same cases as GetAPI_SelectProject: a blank ID or a project missing
        // from ProjectList.
        if (string.IsNullOrEmpty(projectID.Trim()))
        {
            return gWebRetern;
        }

        bool gotLock = false;
        object str = selectDataLock;
        System.Threading.Monitor.Enter(str, ref gotLock);

        try
        {
            //プロジェクトが見つからない場合はリターン
            TerioUserProject pjct = _WebApi.ProjectList.Find((TerioUserProject x) => x.Id == projectID);
            if (pjct == null)
            {
                return gWebRetern;
            }

            //フォルダ内のファイル情報を取得する
            string _errorMessage = "";
            var TUFile_lst = new List<TerioUserFile>();
            //現在の所属フォルダ・文書情報を取得する
            gWebRetern = GetAPI_FileInfo(pjct.Id, folderID, TUFile_lst, ref _errorMessage);

            if (gWebRetern.NoError())
            {
                //ファイルリストへ格納するファイルがプロジェクトに存在するフォルダに含まれているか
                //prjFolder_lst からファイルをリストに保存
                FolTUFile folTUFile = project.FolTUFile_lst.Find(x => x.FolID == folderID);
                // Only the requested folder is cleared and reset to -1. Files are then routed by
                // their own FolderId, so a file belonging to another loaded folder is appended
                // there without clearing it. Unlike GetAPI_SelectProject, no FileId duplicate
                // check is made.
                if (folTUFile != null)
                {
                    folTUFile.TUFile_lst.Clear();
                    folTUFile.fileNum = -1;
                }
                foreach (TerioUserFile userFile in TUFile_lst)
                {
                    int indx = project.FolTUFile_lst.FindIndex(delegate(FolTUFile x)
                    {
                        return x.FolID == userFile.FolderId;
                    });

                    if (indx >= 0)
                    {
                        project.FolTUFile_lst[indx].TUFile_lst.Add(userFile);
                        if (-1 == project.FolTUFile_lst[indx].fileNum)
                        {
                            project.FolTUFile_lst[indx].fileNum = 0;
                        }
                        project.FolTUFile_lst[indx].fileNum++;
                    }
                } //文書情報格納
            }
            else
            {
                errorMessage = _errorMessage;
            }
        }
        finally
        {
            if (gotLock)
            {
                System.Threading.Monitor.Exit(str);
            }
        }
        return gWebRetern;
    }

    /// <summary>
    /// Merges two server listings into folderList and groupList, which the caller supplies and
    /// which are appended to, not cleared. An error from the user listing returns at once;
    /// otherwise the group-folder call's result is what the method returns.
    /// </summary>
    public static WebApiRetern GetAPI_Folder(string projectID, List<TerioFolder> folderList, List<TerioGroup> groupList, ref string errorMessage)
    {
        //利用可能なグループ、フォルダ一覧を取得する
        WebApiRetern gWebRetern = _WebApi.GetUserList(projectID, folderList, groupList);
        if (gWebRetern.IsError())
        {
            return gWebRetern;
        }

        //グループフォルダを取得する
        List<TerioFolder> groupFolderList = new List<TerioFolder>();
        List<TerioGroup> groupGroupList = new List<TerioGroup>();
        gWebRetern = _WebApi.GetGroupFolderList(projectID, TerioFolder.WithRawData.ON, groupFolderList, groupGroupList);

        //まず、グループフォルダから、共有フォルダとマイフォルダを取得
        //GetGroupFolderListで取れたグループフォルダのうち、GetUserListで取れたフォルダを取得（共有フォルダとマイフォルダ）
        var foundGroupFolderList = groupFolderList.FindAll(x => folderList.Any(y => y.Id == x.Id));

        var foundGroupGroupList = groupGroupList.FindAll(x => groupList.Any(y => y.Id == x.Id));

        //UserListで取得した共有フォルダとマイフォルダについて、GetGroupFolderで取得した情報（Type）をセットする
        foreach (var folder in foundGroupFolderList)
        {
            TerioFolder tgtFolder = folderList.Find(x => x.Id == folder.Id);
            if (tgtFolder != null)
            {
                tgtFolder.Type = folder.Type;
            }
        }

        //GetGroupFolderで取得したフォルダ・グループから、すでにGetUserListで取得しているフォルダ・グループを取り除く（マイフォルダと共有フォルダを取り除く）
        groupFolderList.RemoveAll(foundGroupFolderList.Contains);
        groupGroupList.RemoveAll(foundGroupGroupList.Contains);
        //明示的に見える場所へ見えるようになった最上位のマイフォルダ以外の特殊フォルダは、ここで登録される
        folderList.AddRange(groupFolderList);
        groupList.AddRange(groupGroupList);

        //2登録
        foreach (TerioFolder fol in folderList)
        {
            //ユーザリソースからの再設定
            DalroVik.EnvLang cls_TerioFolders_lang = new DalroVik.EnvLang();
            cls_TerioFolders_lang.getLang();
            String commonFolder = DalroVik.Properties.Resources.commonFolder;
            // Only a name that starts with the fixed shared-folder text has that prefix replaced
            // by the localized resource text; for example, "共有フォルダー/Sub" becomes the localized
            // name plus "/Sub".
            fol.Name =  Regex.Replace(fol.Name, "^" + Class_fuc.ReplaceStringForSharedFolder, commonFolder);
            // A name without '/' is top-level. Each top-level folder gets IsCommon, IsPrivate,
            // IsOptionalTop or IsDeliveryTop according to its Type, and this loop sets none of
            // these flags for nested folders.
            if (fol.Type == TerioFolder.FolderType.Common && fol.Name.IndexOf("/") < 0)
            {
                fol.IsCommon = true;
            }
            if (fol.Type == TerioFolder.FolderType.Personal && fol.Name.IndexOf("/") < 0)
            {
                fol.IsPrivate = true;
            }
            if (fol.Type == TerioFolder.FolderType.Any && fol.Name.IndexOf("/") < 0)
            {
                fol.IsOptionalTop = true;
            }
            if (fol.Type == TerioFolder.FolderType.Delivery && fol.Name.IndexOf("/") < 0)
            {
                fol.IsDeliveryTop = true;
            }
        }
        // Sorted by the possibly renamed Name using culture-sensitive CompareTo, so a child such
        // as "A/B" sorts after its parent "A".
        folderList.Sort((TerioFolder x, TerioFolder y) => x.Name.CompareTo(y.Name));

        return gWebRetern;

    }

    /// <summary>
    ///   グループに属するフォルダー情報の取得
    /// </summary>
    public static List<TerioFolder> TFolderFilter(string ProjectID, List<TerioFolder> refTFolder_lst, List<TerioGroup> TGroup_lst, ref TCWebAPI.WebApiRetern gret)
    {
        // Builds the result in two passes. For each group in TGroup_lst, it takes the common
        // folder whose name equals the group name, then the common folders beneath it. If the
        // project's groups load, it then appends every folder left in refTFolder_lst after all
        // group folders are removed.
        List<TerioFolder> retFolder_lst = new List<TerioFolder>();

        if (TGroup_lst.Count > 0)
        {
            foreach (TerioGroup grp in TGroup_lst)
            {
                string G_NM = grp.Name;
                // String.Compare without options is culture-sensitive and case-sensitive. Group
                // "A" matches the Common folder "A", and the following FindAll picks up "A/x" and
                // "A/x/y" but not "AB".
                TerioFolder item = refTFolder_lst.Find(p => System.String.Compare(p.Name, G_NM) == 0
                                                        && p.Type == TerioFolder.FolderType.Common);      //第１共有フォルダ
                if (item != null)  //第１フォルダ有り
                {
                    retFolder_lst.Add(item);
                }

                //第２～第ｎ共有フォルダ　存在する間繰り返し        //第２フォルダ以降を検索
                List<TerioFolder> items = refTFolder_lst.FindAll(delegate(TerioFolder p)
                                                                 {
                                                                     // This takes every Common folder whose name starts
                                                                     // with the group name plus "/".
                                                                     return p.Name.StartsWith(G_NM + "/", StringComparison.Ordinal)
                                                                     && p.Type == TerioFolder.FolderType.Common;
                                                                 });

                foreach (TerioFolder itm in items)
                {
                    retFolder_lst.Add(itm);
                }
            }
        }

        List<TerioGroup> lstGroup = new List<TerioGroup>();

        // gret is overwritten with this call's result; if it fails, only the group folders
        // collected above are returned.
        gret = _WebApi.GetGroupInProject(ProjectID, lstGroup);

        if (gret.NoError())
        {
            lstGroup.Sort((TerioGroup x, TerioGroup y) => x.Name.CompareTo(y.Name));
            // This sorts the caller's list in place, so refTFolder_lst stays reordered by Name
            // after the method returns.
            refTFolder_lst.Sort((TerioFolder x, TerioFolder y) =>
            {
                 return comTerioFolder(x, y);
            });

            // tFodLeft is the same list object as refTFolder_lst, not a copy, so the removals
            // below shrink the caller's list to the folders outside every project group.
            List<TerioFolder> tFodLeft = refTFolder_lst;

            foreach (TerioGroup grp in lstGroup)
            {
                // 跨って使用しているファイルの取消し　条件は顧客名が一緒であること
                string G_NM = grp.Name;

                int ndx = tFodLeft.FindIndex(delegate(TerioFolder p)
                {
                    return System.String.Compare(p.Name, G_NM) == 0
                     && p.Type == TerioFolder.FolderType.Common;      //第１しか見てない
                });

                if (0 <= ndx)
                {
                    tFodLeft.RemoveAt(ndx);
                }

                // Setting ndx to 0 only starts the loop. Each pass removes the first remaining
                // sub-folder of the group until FindIndex returns -1.
                ndx = 0;
                while (0 <= ndx)
                {
                    ndx = tFodLeft.FindIndex(delegate(TerioFolder p)
                    {
                        return p.Name.StartsWith(G_NM + "/", StringComparison.Ordinal)
                         && p.Type == TerioFolder.FolderType.Common;
                    }); //第２つまり第ｎまで見ている

                    if (0 <= ndx)
                    {
                        tFodLeft.RemoveAt(ndx);                             //当該フォルダの配下をすべて排除
                    }
                }
            }

            // The remaining folders are appended after the group folders, in the Name order from
            // the earlier sort.
            if (0 < tFodLeft.Count)
            {
                retFolder_lst.AddRange(tFodLeft);              //残りの個人用フォルダを結果にAddする
            }
        }

        //結果返却
        return retFolder_lst;
    }

    /// <summary>
    /// フォルダ名（パス）順の比較
    /// </summary>
    private static int comTerioFolder(TerioFolder x, TerioFolder y)
    {
        // String.CompareTo uses the current culture, matching the Name ordering used in
        // GetAPI_Folder.
        return x.Name.CompareTo(y.Name);
    }


    /// <summary>
    ///   ファイルの情報を取得する。
    /// </summary>
    public static WebApiRetern GetAPI_FileInfo(string ProjectID, string FolderID, List<TerioUserFile> TUFile_lst, ref string E_MSG)
    {
        // Shares selectDataLock with the project and document loaders; when they call in on the
        // same thread, the lock is re-entered rather than blocked.
        bool gotLock = false;
        object str = selectDataLock;
        System.Threading.Monitor.Enter(str, ref gotLock);

        try
        {
            WebApiRetern webRet = _WebApi.GetUserDocumentList(ProjectID, FolderID, TUFile_lst);

            //015.チェックアウトﾚﾎﾟｰﾄ対応
            if (webRet.NoError())
            {
                //指定したプロジェクトでの図面台帳連携運用区分を取得する
                List<TerioProject> prjlst = new List<TerioProject>();
                // Raw-data entries are added only when the project appears in the list of projects
                // that use the delivery folder type; otherwise the document list alone is returned
                // with the successful result.
                webRet = _WebApi.GetProjectNameList(TerioProject.IsEnableDeliveryFolderType.Use, prjlst);
                if (webRet.NoError())
                {
                    //図面台帳連携運用が"する"となっている場合に、以下の処理を行う
                    if (prjlst.Find(x => x.Id == ProjectID) == null)
                    {
                        return webRet;
                    }

                    List<TerioRawData> tRawUFile_lst = new List<TerioRawData>();
                    // Raw data is fetched for the whole project with null filters, whatever
                    // FolderID was requested. Each entry is wrapped as a TerioUserFile flagged
                    // IsRawData and appended after the documents, and callers then route it by
                    // FolderId like any other file.
                    webRet = _WebApi.GetRawData(ProjectID, null, null, null, TerioRawData.ManageMode.None, tRawUFile_lst);
                    if (webRet.NoError())
                    {
                        foreach (var raw in tRawUFile_lst)
                        {
                            TerioUserFile tFile = new TerioUserFile(raw);
                            tFile.IsRawData = true;
                            TUFile_lst.Add(tFile);
                        }
                    }
                }
            }

            // The result is from the last call made, so a failure in the project-name or raw-data
            // step is returned even though TUFile_lst already holds the documents.
            return webRet;

        }
        finally
        {
            if (gotLock)
            {
                System.Threading.Monitor.Exit(str);
            }
        }
    }

    /// <summary>
    ///   ファイルのダウンロード
    /// </summary>
    public static int ApiDownloadFile(string rootDir, string ProjectID, List<SyncFile> SFile_lst, ref List<TerioFile> retTFile_lst, ref string E_MSG, bool takeCost = false)
    {
        // Only the ErrorCode of the GetFile result is returned. Details of the downloaded files
        // come back through retTFile_lst, and E_MSG is not written here.
        bool gotLock = false;
        object str = new object();
        System.Threading.Monitor.Enter(str, ref gotLock);

        WebApiRetern webRet;

        try
        {
            // takeCost is passed unchanged to GetFile, along with the root directory and the files
            // to fetch.
            webRet = _WebApi.GetFile(rootDir, ProjectID, SFile_lst, retTFile_lst, takeCost);
        }
        finally
        {
            if (gotLock)
            {
                System.Threading.Monitor.Exit(str);
            }
        }
        return webRet.ErrorCode;
    }
}
