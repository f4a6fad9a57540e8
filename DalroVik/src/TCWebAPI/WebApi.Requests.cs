/*
 * Sends POST requests to the server through one shared cookie container (_cc) and the
 * _documentRoot URL prefix. PostRequest, PostRequestMultiPart and PostRequestWithFile build and
 * send the request body. AccesPage and AccesPageWithUpload then read the response and turn network
 * state, HTTP errors, proxy-authentication challenges and the server's result header into codes on
 * a WebApiRetern. CheckUser and GetUserList are built on these calls: the first makes sure the
 * logged-in user has a personal folder and group in each project and drops group ids no project
 * returns, and the second downloads a zipped XML list and parses it into folder and group lists.
 * Helpers parse 'key=value;' header text, split and join files in chunks, and make random temp
 * names that are recorded in tempFileList and tempPathList.
 */
namespace TCWebAPI
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Xml.Linq;
    using Ionic.Zip;
    using DalroVik.Properties;
    using Utility;
    using WebAPI;

    #endregion

    /// <summary>
    /// WebAPI class for TerioManager.
    /// </summary>
    public partial class WebApi : IDisposable
    {
        #region publicメソッド

        /// <summary>
        /// ユーザ確認
        /// </summary>
        /// <param name="level">指定レベル</param>
        /// <returns>処理結果</returns>
        public WebApiRetern CheckUser(int level)
        {
            // レベル 0 はこの処理をしない
            if (level == 0)
            {
                // A fresh result marked no-error is returned, so callers can test it exactly as
                // they test the result of a real server call.
                WebApiRetern no_error = new WebApiRetern();
                no_error.SetNoError();
                return no_error;
            }

            // result の確認は各APIの処理の中で行なっている
            WebApiRetern result = null;

            // 取得に使用する変数
            List<TerioFolder> getFolders = new List<TerioFolder>();
            List<TerioGroup> getGroups = new List<TerioGroup>();
            // These output lists collect what the create and modify calls return. They are
            // declared once for all projects rather than per project, and only createdGroups[0] is
            // ever read back.
            List<TerioFolder> adminFolders = new List<TerioFolder>();
            List<TerioGroup> createdGroups = new List<TerioGroup>();

            // ログインIDの取得からフォルダ、グループの作成、ユーザ更新
            // ログインIDの取得
            List<TerioUser> lstUser = new List<TerioUser>();
            // An error, or a lookup that finds no user, returns the lookup's own result as is. A
            // successful lookup that matches nobody therefore comes back as no-error, with nothing
            // created or updated.
            result = GetUserByLoginId(this.LoginId, lstUser);
            if (!result.NoError() || lstUser.Count() == 0)
            {
                return result;
            }

            // Only the first matching user is used. Its GroupId list is edited in place below and,
            // if changed, sent back through ModifyUser at the end.
            TerioUser user = lstUser[0];

            // 配属グループの確認用
            List<string> groupIds = new List<string>();
            // groupIds is a working copy. Ids found in any project's group list are set to null,
            // so after the loop the non-null entries are ids no project returned. Copying also
            // lets new group ids be added to user.GroupId during the loop without them being
            // checked or removed.
            foreach (string s in user.GroupId)
            {
                groupIds.Add(s);
            }

            // ユーザの配属グループに更新が必要になったかフラグ
            // （自分のフォルダがなくてグループに自分のフォルダを作ることになった場合など）
            bool updateUserInfo = false;

            // フォルダ、グループの作成
            // 所属プロジェクト毎にループ
            foreach (TerioUserProject prj in this._PrjList)
            {
                // Folders are fetched only from level 2 up. At level 1 only the group list is
                // read, and the folder, group and membership checks below are skipped.
                if (level >= 2)
                {
                    // フォルダ一覧取得
                    getFolders.Clear();
                    result = this.GetFolderInProject(prj.Id, getFolders);
                }

                // グループ一覧取得
                getGroups.Clear();
                // A failed group fetch ends the whole check at once with that result. Folders or
                // groups already created for earlier projects stay in place, and the user record
                // is not updated.
                result = this.GetGroupInProject(prj.Id, getGroups);
                if (!result.NoError())
                {
                    return result;
                }

                if (level >= 2)
                {
                    // 自分のフォルダの確認
                    TerioFolder tFolder = getFolders.Find(
                        x => { return x.Name == this.LoginId; });
                    // A personal folder is matched by its name being equal to LoginId. When none
                    // exists in this project, one is created through CreateAdminFolder with
                    // LoginId passed as both name and user.
                    if (tFolder == null)
                    {
                        // 新規作成
                        result = this.CreateAdminFolder(
                            prj.Id, this.LoginId, null, null, 1, this.LoginId, adminFolders);
                        if (!result.NoError())
                        {
                            return result;
                        }
                    }
                    else if (tFolder.IsPersonal != 1 || tFolder.UserID != this.LoginId)
                    {
                        // A folder with the user's name whose IsPersonal is not 1, or whose UserID
                        // is another user, is changed to IsPersonal 1 and this user's id, then
                        // saved through ModifyAdminFolder.
                        tFolder.IsPersonal = 1;
                        tFolder.UserID = this.LoginId;
                        result = this.ModifyAdminFolder(tFolder, adminFolders);
                        if (!result.NoError())
                        {
                            return result;
                        }
                    }

                    // 自分のグループの確認
                    TerioGroup tGroup = getGroups.Find(
                        x => { return x.Name == this.LoginId; });
                    if (tGroup == null)
                    {
                        // 新規作成
                        result = this.CreateGroup(prj.Id, this.LoginId, createdGroups);
                        // A group named after LoginId is created when missing. Its id is taken
                        // from createdGroups[0] and added to the user's GroupId, which flags the
                        // user for a ModifyUser call at the end. An error or an empty output list
                        // stops the check with the current result.
                        if (!result.NoError() || createdGroups.Count() == 0)
                        {
                            return result;
                        }

                        user.GroupId.Add(createdGroups[0].Id);
                        updateUserInfo = true;
                    }

                    // 所属グループ確認
                    for (int i = 0; i < groupIds.Count(); i++)
                    {
                        // Ids already nulled by an earlier project, or blank in the user record,
                        // need no further lookup.
                        if (string.IsNullOrEmpty(groupIds[i]))
                        {
                            continue;
                        }

                        // Find runs the lambda right away, so i still holds this iteration's index
                        // when groupIds[i] is read.
                        TerioGroup getGroup = getGroups.Find(
                            x => { return x.Id == groupIds[i]; });

                        // プロジェクトのグループ一覧から取得する
                        if (getGroup != null)
                        {
                            // 取得したIDは null にしておいて最後に削除
                            groupIds[i] = null;
                        }
                    }
                }
            }

            // 取得に失敗したID
            // 他のプロジェクトに所属してるなど
            foreach (string s in groupIds)
            {
                // Every id still non-null here belonged to no project's group list and is removed
                // from the user. For example, GroupId [a, b] where the projects only list group a
                // leaves b, so b is dropped and the user is updated. At level 1 nothing was
                // nulled, so the level test keeps every id.
                if (level < 2 || string.IsNullOrEmpty(s))
                {
                    continue;
                }

                user.GroupId.Remove(s);
                updateUserInfo = true;
            }

            // ユーザの情報が更新してあるはずなので更新
            if (updateUserInfo)
            {
                // ModifyUser's result replaces the last group fetch's result. When no update is
                // needed, the result of the last call made above is returned.
                result = this.ModifyUser(user, null);
            }

            // Falls back to a fresh no-error result if no call above left one.
            if (result == null)
            {
                result = new WebApiRetern();
                result.SetNoError();
            }

            return result;
        }
        #endregion

        #region privateメソッド
        /// <summary>
        /// 返却値のリトライコードから該当する整数に変換します。(api_check_log.php以外で使用。)
        /// </summary>
        /// <param name="value">XTerioResult</param>
        /// <returns>リトライ値</returns>
        private int GetRetcode(string value)
        {
            // Parses header text such as 'retcode=0;'. Semicolons are trimmed from both ends, the
            // text is split on '=', and the part after the first '=' is parsed when the key is
            // exactly 'retcode'. Another key or a non-integer gives -1. For example, 'retcode=12;'
            // gives 12, while 'retcode=1;x=2' gives -1 because '1;x' does not parse. A null value,
            // or 'retcode' with no '=', throws.
            value = value.Trim(new char[] { ';' });
            string[] ary1 = value.Split(new char[] { '=' });
            int num = -1;
            if (ary1[0] == "retcode")
            {
                //整数への変換に失敗した場合は、-1を返します。
                if (!int.TryParse(ary1[1], out num))
                {
                    num = -1;
                }
            }

            return num;
        }
       
        private int GetHederValue(string header, string key)
        {
            // Parses the same way as GetRetcode, with the expected key passed in. 'handle=5;' with
            // key 'handle' gives 5, and with any other key gives -1.
            header = header.Trim(new char[] { ';' });
            string[] ary1 = header.Split(new char[] { '=' });
            int num = -1;
            if (ary1[0] == key)
            {
                //整数への変換に失敗した場合は、-1を返します。
                if (!int.TryParse(ary1[1], out num))
                {
                    num = -1;
                }
            }
            return num;
        }

        private string GetHederStrValue(string header, string key)
        {
            // String version of GetHederValue: returns the text between the first and second '='
            // when the key matches, so 'k=a=b' yields 'a'. Any other key yields an empty string,
            // not null.
            header = header.Trim(new char[] { ';' });
            string[] ary1 = header.Split(new char[] { '=' });
            string ret = "";
            if (ary1[0] == key)
            {
                ret = ary1[1];
            }
            return ret;
        }
        /// <summary>
        /// Handle番号を該当する整数に変換します。
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>Handle番号</returns>
        private int GetHandle(string value)
        {
            // Same parsing with the key fixed to 'handle', including the -1 result for a wrong key
            // or a non-integer value.
            value = value.Trim(new char[] { ';' });
            string[] ary1 = value.Split(new char[] { '=' });
            int num = -1;
            if (ary1[0] == "handle")
            {
                //整数への変換に失敗した場合は、-1を返します。
                if (!int.TryParse(ary1[1], out num))
                {
                    num = -1;
                }
            }

            return num;
        }

        /// <summary>
        /// ZIPファイル名を抽出します。
        /// </summary>
        /// <param name="value">attachment; filename="FolderAdd_2013-03-25_10_07_14.zip"</param>
        /// <returns>ファイル名</returns>
        private string AttachFileName(string value)
        {
            // Splits the value on ';' and, when the first part is 'attachment' in any letter case,
            // returns the text after the first '=' of the second part. Only whitespace is trimmed,
            // so for 'attachment; filename="a.zip"' the result keeps its quote marks. Any other
            // first part, a missing second part or a null value returns null, because exceptions
            // are swallowed.
            string strAttach = null;

            try
            {
                string[] deh = value.Split(new char[] { ';' });
                if (deh[0].Trim().ToLower() == "attachment")
                {
                    string[] fln = deh[1].Split(new char[] { '=' });
                    return fln[1].Trim();
                }
            }
            catch
            {
            }

            return strAttach;
        }

        /// <summary>
        /// Stream から第3引数で指定されたサイズのファイルを作る。
        /// </summary>
        /// <param name="fsSrc">Stream</param>
        /// <param name="outName">作成するファイル名</param>
        /// <param name="divSize">分割サイズ</param>
        /// <returns>処理結果</returns>
        public long DivFile(FileStream fsSrc, string outName, long divSize)
        {
            // Copies from fsSrc's current position into a new file until at least divSize bytes
            // are written or the source ends. The source is left after the copied bytes, so
            // repeated calls move through one stream. Whole buffers are written, so a chunk can
            // pass divSize: with divSize 1,500,000 it reads 1,048,576 twice and writes 2,097,152
            // bytes. Returns the bytes written, 0 when the source was already at its end, or -1 if
            // a read or write throws.
            int rdSize = 0;
            long rdTotal = 0;
            // 1,048,576 bytes, one MiB per read.
            byte[] buffer = new byte[1048576];

            using (FileStream fsDest = new FileStream(outName, FileMode.Create, FileAccess.Write))
            {
                try
                {
                    do
                    {
                        rdSize = fsSrc.Read(buffer, 0, buffer.Length);
                        if (rdSize == 0)
                        {
                            break;
                        }

                        rdTotal += rdSize;
                        fsDest.Write(buffer, 0, rdSize);
                    }
                    while (rdTotal < divSize);
                }
                catch
                {
                    return -1;
                }
                finally
                {
                    fsDest.Close();
                }
            }

            return rdTotal;
        }

        /// <summary>
        /// 第1引数のファイルを分割し、生成した分割ファイル名を返します。
        /// </summary>
        /// <param name="srcName">分割するファイル名</param>
        /// <param name="divSize">分割サイズ</param>
        /// <returns>生成した分割ファイル名リスト</returns>
        public List<string> DivFile(string srcName, long divSize)
        {
            List<string> divFileNames = new List<string>();
            FileInfo info = new FileInfo(srcName);
            // The part count is rounded up. For example, a 10,000-byte file with divSize 4,096
            // gives 2, and the remainder of 1,808 raises it to 3. A divSize of 0 throws
            // DivideByZeroException here.
            long divCount = info.Length / divSize;
            
            // 剰余計算して残りがある場合は、カウントを調整する
            if (info.Length % divSize != 0)
            {
                divCount++;
            }

            //分割サイズ以下だったら分割しない
            if ((divCount == 1))
            {
                // A file that fits in one part returns an empty list rather than a list holding
                // the file itself, so an empty list means no split was made. A zero-byte file
                // gives a count of 0 and goes on to the split path.
                return divFileNames;
            }

            FileStream fs = new FileStream(srcName, FileMode.Open);
            int rdSize = 0;
            byte[] buffer = new byte[4096];

            try
            {
                // Parts are named srcName.1, srcName.2 and so on in file order. Each part reads
                // 4,096-byte blocks until at least divSize bytes are written, so a divSize that is
                // not a multiple of 4,096 makes parts up to 4,095 bytes larger. The outer loop
                // keeps opening parts until a read reaches the end of the source.
                long count = 1;
                do
                {
                    string _tempStr = srcName + "." + count.ToString();
                    count++;
                    int rdTotal = 0;

                    // 指定サイズ分をファイルに書き出し
                    using (FileStream outputStream = new FileStream(_tempStr, FileMode.Create))
                    {
                        try
                        {
                            do
                            {
                                rdSize = fs.Read(buffer, 0, buffer.Length);
                                if (rdSize == 0)
                                {
                                    break;
                                }

                                rdTotal += rdSize;
                                outputStream.Write(buffer, 0, rdSize);
                            }
                            while (rdTotal < divSize);
                        }
                        catch
                        {
                            // Any exception while copying a part returns null instead of a partial
                            // list. Parts already written stay on disk.
                            return null;
                        }
                        finally
                        {
                            divFileNames.Add(_tempStr);
                            outputStream.Close();
                        }
                    }
                }
                while (rdSize != 0);
            }
            catch
            {
                return null;
            }
            finally
            {
                fs.Close();
            }

            return divFileNames;
        }

        /// <summary>
        /// 第1引数のファイルリストを結合して、第2引数のファイルを作成します。
        /// </summary>
        /// <param name="files">結合するファイルリスト</param>
        /// <param name="outName">生成するファイル名</param>
        /// <returns>処理結果</returns>
        public bool ConcatFile(List<string> files, string outName)
        {
            // Creates or truncates outName, then appends each listed file in list order in
            // 4,096-byte blocks. Given DivFile's part names in order, this rebuilds the original
            // bytes. An empty list yields an empty file and true. The first exception returns
            // false and leaves outName partly written.
            FileStream fsDest = new FileStream(outName, FileMode.Create);
            int rdSize = 0;
            byte[] buffer = new byte[4096];

            try
            {
                foreach (string fl in files)
                {
                    FileStream fs = new FileStream(fl, FileMode.Open);

                    try
                    {
                        do
                        {
                            rdSize = fs.Read(buffer, 0, buffer.Length);
                            if (rdSize == 0)
                            {
                                break;
                            }

                            fsDest.Write(buffer, 0, rdSize);
                        }
                        while (rdSize != 0);
                    }
                    catch
                    {
                        return false;
                    }
                    finally
                    {
                        fs.Close();
                    }
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                fsDest.Close();
            }

            return true;
        }

        /// <summary>
        /// 返却値の ContentLength を数値に変換します。戻り値は、エラーの場合には -1 を返却します。
        /// </summary>
        /// <param name="value"> Content-Length </param>
        /// <returns> コンテンツレングス </returns>
        private int ContentLength(string value)
        {
            // Expects text shaped like 'content-length; size=42' and returns the integer after '='
            // in the second ';' part, here 42. The first part is compared trimmed and in lower
            // case. Any other first part, missing parts or non-numeric text gives -1.
            int res = -1;

            try
            {
                string[] ary1 = value.Split(new char[] { ';' });
                if (ary1[0].Trim().ToLower() == "content-length")
                {
                    string[] ary2 = ary1[1].Split(new char[] { '=' });
                    try
                    {
                        res = int.Parse(ary2[1].Trim());
                    }
                    catch
                    {
                        res = -1;
                    }
                }
            }
            catch
            {
            }

            return res;
        }
        #region 一時フォルダ

        /// <summary>
        /// ランダムな一時ファイル名を取得する。 作業完了したら、DeleteTemporaryPath で全部削除のこと。
        /// </summary>
        /// <returns>ファイルのフルパスを返す。c:/temp/？？？</returns>
        private string GetTempFileName()
        {
            // Uses _tempPath as the folder.
            return this.GetTempFileName(_tempPath);
        }

        /// <summary>
        /// ランダムな一時ファイル名を取得する。 作業完了したら、DeleteTemporaryPath で全部削除のこと。
        /// </summary>
        /// <param name="folderName">作成するフォルダ名のフルパス</param>
        /// <returns>ファイルのフルパスを返す。folderName/？？？</returns>
        private string GetTempFileName(string folderName)
        {
            // Only a path is made here, and no file is created. The path is added to tempFileList.
            string fp = System.IO.Path.Combine(folderName, System.IO.Path.GetRandomFileName());
            tempFileList.Add(fp);
            return fp;
        }

        /// <summary>
        /// ランダムな名前の一時フォルダを作成する。
        /// 作業完了したら、DeleteTemporaryPath で全部削除のこと。
        /// </summary>
        /// <returns>フォルダのフルパスを返す。c:/temp/？？？</returns>
        private string GetTerioRandomFolderName()
        {
            // A random name gets a numeric suffix starting at 0, increased until no folder with
            // that name exists. For example, if 'abc.def0' exists, 'abc.def1' is created. The
            // created path is added to tempPathList and returned.
            string fp = System.IO.Path.Combine(_tempPath, System.IO.Path.GetRandomFileName());

            int count = 0;
            while (true)
            {
                // フォルダがない場合、作成してループを抜ける
                if (!System.IO.Directory.Exists(fp + count.ToString()))
                {
                    System.IO.Directory.CreateDirectory(fp + count.ToString());
                    break;
                }

                // フォルダがある場合、ループの続行
                count++;
            }

            // 一時フォルダのパスを格納
            tempPathList.Add(fp + count.ToString());
            return fp + count.ToString();
        }

        /// <summary>
        /// 指定ディレクトリの指定ファイル、指定ディレクトリを削除する
        /// </summary>
        /// <param name="hDirectoryInfo">指定ディレクトリ情報</param>
        public static void DeleteFolderAndFile(DirectoryInfo hDirectoryInfo)
        {
            // Read-only is cleared on every file first, because DirectoryInfo.Delete(true) fails
            // on read-only files. Subfolders are then handled by recursion, each deleting itself,
            // before this folder is deleted.
            foreach (FileInfo hFileInfo in hDirectoryInfo.GetFiles())
            {
                if ((hFileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    hFileInfo.Attributes = FileAttributes.Normal;
                }
            }

            foreach (DirectoryInfo hDirectInfo in hDirectoryInfo.GetDirectories())
            {
                DeleteFolderAndFile(hDirectInfo);
            }

            if ((hDirectoryInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // A read-only folder has its attributes reset to a plain Directory so the delete
                // below can remove it.
                hDirectoryInfo.Attributes = FileAttributes.Directory;
            }

            // A failed delete, for example on a locked file, is swallowed, and the folder may then
            // stay on disk without any error reported.
            try
            {
                hDirectoryInfo.Delete(true);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 指定ディレクトリの指定ファイル、指定ディレクトリを削除する
        /// </summary>
        /// <param name="path">指定ディレクトリパス</param>
        public static void DeleteFolderAndFile(string path)
        {
            // A null or empty path does nothing. A path that does not exist throws from GetFiles,
            // which is outside the try.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            DeleteFolderAndFile(new DirectoryInfo(path));
        }

        #endregion

        /// <summary>
        /// ネットワークの接続情報を取得する。
        /// </summary>
        /// <returns> true : 利用可能 / false : 利用不可 </returns>
        private bool CheckNetworkAvailable()
        {
            // Only reports whether some local network interface is up. It says nothing about
            // whether the server can be reached.
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// WebException の内容を確認する。
        /// </summary>
        /// <param name="ex"> WebException </param>
        /// <param name="result"> エラー値格納用 </param>
        private void CheckRequestException(WebException ex, WebApiRetern result)
        {
            // When the exception carries an HTTP response, its status code is copied, the response
            // is closed and the error is -2003. Without one, as with a timeout or a name that does
            // not resolve, the error is -2002 and the WebExceptionStatus number is formatted into
            // the custom message.
            HttpWebResponse webErrorResponse = (HttpWebResponse)ex.Response;
            if (webErrorResponse != null)
            {
                result.StatusCode = webErrorResponse.StatusCode;
                webErrorResponse.Close();
                result.ErrorCode = -2003;
            }
            else
            {
                result.ErrorCode = -2002;
                result.CustomErrorMessage = string.Format(Resources.err_Popup_MessageCode, (int)ex.Status);
            }
        }

        /// <summary>
        /// HTML の POST リクエスト用のデータを設定する。
        /// </summary>
        /// <param name="url"> URL </param>
        /// <param name="sendData"> データ </param>
        /// <param name="textEncoding"> エンコード </param>
        /// <param name="result"> エラー値格納用 </param>
        /// <returns> HttpWebRequest オブジェクト </returns>
        private WebRequest PostRequest(string url, NameValueCollection sendData, System.Text.Encoding textEncoding, WebApiRetern result)
        {
            // The full URL is _documentRoot plus the relative page, and it is stored in result.url
            // before anything is sent.
            HttpWebRequest res = (HttpWebRequest)HttpWebRequest.Create(this._documentRoot + url);
            result.url = res.RequestUri.ToString();
            res.Timeout = 1800000;   //タイムアウト時間を30分に設定
            // With UseProxy off the request goes direct. With it on, the request keeps its default
            // proxy, and entered credentials are set on the process-wide
            // WebRequest.DefaultWebProxy instance that HttpWebRequest uses by default.
            if (!Settings.Default.UseProxy)
            {
                res.Proxy = null;
            }
            else
            {
                if (!string.IsNullOrEmpty(this.ProxyCredentialUser))
                {
                    System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                    hch.Proxy = System.Net.WebRequest.DefaultWebProxy;
                    hch.Proxy.Credentials = new System.Net.NetworkCredential(this.ProxyCredentialUser, this.ProxyCredentialPassword);
                }
            }

            res.Method = "POST";
            res.ContentType = "application/x-www-form-urlencoded";
            // Sharing _cc across calls carries the server's session cookies from one request to
            // the next.
            res.CookieContainer = _cc;

            //文字列に変換
            string postData = "";
            // Keys and values are URL-encoded in the given encoding and joined as k1=v1&k2=v2, so
            // a space becomes '+'. A key added twice appears once, with its values joined by
            // commas, because sendData[i] returns them combined.
            for (int i = 0; i < sendData.Count; i++)
            {
                if (i != 0)
                {
                    //引数を連結するために、'&'を追加
                    postData += "&";
                }
                postData += System.Web.HttpUtility.UrlEncode(sendData.Keys[i], textEncoding) + "=" + System.Web.HttpUtility.UrlEncode(sendData[i], textEncoding);
            }

            //データストリーム
            StreamWriter ds = new StreamWriter(res.GetRequestStream(), textEncoding);
            ds.Write(postData);
            ds.Close();
            // result.Post keeps the encoded form text on the result object.
            result.Post = postData;

            return res;
        }

        /// <summary>
        /// HTML の POST リクエスト用のデータを設定する。(Multipart 用)
        /// </summary>
        /// <param name="url"> URL </param>
        /// <param name="sendData"> データ </param>
        /// <param name="textEncoding"> エンコード </param>
        /// <param name="result"> エラー値格納用 </param>
        /// <returns> HttpWebRequest オブジェクト </returns>
        private WebRequest PostRequestMultiPart(string url, NameValueCollection sendData, System.Text.Encoding textEncoding, WebApiRetern result)
        {
            // The boundary is Environment.TickCount as decimal text.
            string boundary = System.Environment.TickCount.ToString();
            HttpWebRequest res = (HttpWebRequest)HttpWebRequest.Create(this._documentRoot + url);
            res.Timeout = 1800000;   //タイムアウト時間を30分に設定

            if (!Settings.Default.UseProxy)
            {
                res.Proxy = null;
            }
            else
            {
                if (!string.IsNullOrEmpty(this.ProxyCredentialUser))
                {
                    System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                    hch.Proxy = System.Net.WebRequest.DefaultWebProxy;
                    hch.Proxy.Credentials = new System.Net.NetworkCredential(this.ProxyCredentialUser, this.ProxyCredentialPassword);
                }
            }

            res.Method = "POST";
            res.ContentType = "multipart/form-data; boundary=" + boundary + "\r\n";
            res.CookieContainer = _cc;

            //文字列に変換
            string postData = "";
            for (int i = 0; i < sendData.Count; i++)
            {
                // Each field becomes a '--boundary' line, a Content-Disposition line naming the
                // key, a blank line, the raw value and CRLF. Names and values are not escaped.
                postData = postData + "--" + boundary + "\r\n" + 
                    "Content-Disposition: form-data; name=\"" + sendData.Keys[i] + "\"\r\n\r\n" + 
                    sendData[i] + "\r\n";
            }

            postData += "--" + boundary + "\r\n";
            byte[] sendHeaderData = textEncoding.GetBytes(postData);
            result.Post = postData;

            postData = "\r\n--" + boundary + "--\r\n";
            // The body is the encoded field parts, one more '--boundary' line, then the closing
            // delimiter. ContentLength is the sum of the two encoded byte arrays, so it counts
            // bytes in textEncoding, not characters.
            byte[] sendPostData = textEncoding.GetBytes(postData);
            result.url = this._documentRoot + url;

            // content-length
            res.ContentLength = sendHeaderData.Length + sendPostData.Length;

            //データストリーム
            Stream ds = res.GetRequestStream();
            // The bytes written must add up exactly to ContentLength, or HttpWebRequest rejects
            // the request.
            ds.Write(sendHeaderData, 0, sendHeaderData.Length);
            ds.Write(sendPostData, 0, sendPostData.Length);
            ds.Close();

            return res;
        }

        /// <summary>
        /// HTML の POST リクエスト用のデータを設定する。
        /// </summary>
        /// <param name="url"> URL </param>
        /// <param name="sendData"> データ </param>
        /// <param name="sendFileName"> 送付するファイルのパス </param>
        /// <param name="textEncoding"> エンコード </param>
        /// <param name="result"> エラー値格納用 </param>
        /// <param name="formFileName">フォームにファイルのパスを登録した時のキー</param>
        /// <returns> HttpWebRequest オブジェクト </returns>
        private WebRequest PostRequestWithFile(string url, NameValueCollection sendData, string sendFileName, System.Text.Encoding textEncoding, WebApiRetern result, string formFileName)
        {
            string boundary = System.Environment.TickCount.ToString();
            HttpWebRequest res = (HttpWebRequest)HttpWebRequest.Create(this._documentRoot + url);
            res.Timeout = 1800000;   //タイムアウト時間を30分に設定

            if (!Settings.Default.UseProxy)
            {
                res.Proxy = null;
            }
            else
            {
                if (!string.IsNullOrEmpty(this.ProxyCredentialUser))
                {
                    System.Net.Http.HttpClientHandler hch = new System.Net.Http.HttpClientHandler();
                    hch.Proxy = System.Net.WebRequest.DefaultWebProxy;
                    hch.Proxy.Credentials = new System.Net.NetworkCredential(this.ProxyCredentialUser, this.ProxyCredentialPassword);
                }
            }

            res.Method = "POST";
            res.ContentType = "multipart/form-data; boundary=" + boundary + "\r\n";
            res.CookieContainer = _cc;

            //文字列に変換
            string postData = "";
            for (int i = 0; i < sendData.Count; i++)
            {
                postData = postData + "--" + boundary + "\r\n" + 
                    "Content-Disposition: form-data; name=\"" + sendData.Keys[i] + "\"\r\n\r\n" + 
                    sendData[i] + "\r\n";
            }

            postData += "--" + boundary + "\r\n";
            // After the form fields, the file part's header names the form key formFileName and
            // the file's name without its folder, marked as binary application/octet-stream. The
            // file's raw bytes follow right after this header.
            postData = postData + "Content-Disposition: form-data; name=\"" + formFileName + "\"; filename=\"" + 
                Path.GetFileName(sendFileName) + 
                "\"\r\nContent-Type: application/octet-stream\r\nContent-Transfer-Encoding: binary\r\n\r\n";
            byte[] sendHeaderData = textEncoding.GetBytes(postData);
            result.Post = postData;

            postData = "\r\n--" + boundary + "--\r\n";
            byte[] sendPostData = textEncoding.GetBytes(postData);
            result.url = this._documentRoot + url;

            // ファイルを読み込む
            FileStream fsSendFile = new FileStream(sendFileName, FileMode.Open, FileAccess.Read);

            // content-length
            res.ContentLength = sendHeaderData.Length + sendPostData.Length + fsSendFile.Length;

            //データストリーム
            Stream ds = res.GetRequestStream();
            // ContentLength covers both text pieces plus the file's length at open time, so the
            // file's size must not change while it is being sent.
            ds.Write(sendHeaderData, 0, sendHeaderData.Length);
            byte[] bin = new byte[4096];
            int rdSize = 0;
            int rdTotal = 0;
            do
            {
                // Each 4,096-byte read is reported to NoticeUpload before the end-of-file test, so
                // the handler also receives a final 0.
                rdSize = fsSendFile.Read(bin, 0, bin.Length);
                if (NoticeUpload != null)
                {
                    this.NoticeUpload(rdSize);
                    // The cancel flag is read from Class_fuc._WebApi, not from this instance, and
                    // only when a NoticeUpload handler is attached.
                    if (Class_fuc._WebApi.CancelDownload)
                    {
                        break;
                    }
                }

                if (rdSize == 0)
                {
                    break;
                }

                rdTotal += rdSize;

                ds.Write(bin, 0, rdSize);
                // DoEvents runs the Windows Forms message loop after each block, so the UI keeps
                // responding during this synchronous upload. The loop also ends once
                // TerminateUpload becomes true.
                System.Windows.Forms.Application.DoEvents();
            }
            while (!TerminateUpload);

            fsSendFile.Close();

            // The closing delimiter goes after the file bytes, which ends the multipart body.
            ds.Write(sendPostData, 0, sendPostData.Length);
            ds.Close();

            return res;
        }

        /// <summary>
        /// Web Access
        /// </summary>
        /// <param name="param">送信データ</param>
        /// <param name="url">送信先URL</param>
        /// <param name="result">戻りデータ</param>
        /// <param name="res">レスポンス</param>
        /// <returns>処理結果</returns>
        /// <param name="multipart">true:multipart</param>
        /// <param name="retry">再送カウント</param>
        public bool AccesPage(
            NameValueCollection param, string url, WebApiRetern result, 
            ref HttpWebResponse res, bool multipart = false, int retry = 0)
        {
            // Resets result, then fails at once with -2001 when no network interface is up,
            // without building a request.
            result.Init();

            // ネットワークの接続情報を取得する
            if (!this.CheckNetworkAvailable())
            {
                result.ErrorCode = -2001;
                return false;
            }

            System.Net.HttpWebRequest req = null;
            try
            {
                // Both builders encode the form in Shift_JIS and send the body before returning,
                // so an exception while writing is caught by the handlers below.
                if (!multipart)
                {
                    // リクエスト直前のデータの設定
                    req = (System.Net.HttpWebRequest)this.PostRequest(url, param, System.Text.Encoding.GetEncoding("Shift_JIS"), result);
                }
                else
                {
                    req = (System.Net.HttpWebRequest)this.PostRequestMultiPart(url, param, System.Text.Encoding.GetEncoding("Shift_JIS"), result);
                }

                // レスポンス情報の取得
                res = (HttpWebResponse)req.GetResponse();
                // result.url is replaced with the final response URI, which differs from the
                // request URL when a redirect was followed.
                result.url = res.ResponseUri.ToString();
            }
            catch (System.Net.WebException ex)
            {
                // The message and status, plus the inner exception if there is one, go to the
                // console and to Class_fuc.WriteLog with 3.
                Console.WriteLine("AccesPage: " + ex.Message);

                List<string> str = new List<string>();
                str.Add("AccesPage");
                str.Add("ErrMessage: " + ex.Message);
                str.Add("Status: " + ex.Status.ToString());
                Class_fuc.WriteLog(3, str.ToArray());
                if(ex.InnerException != null)
                {
                    Console.WriteLine("AccesPage InnerException: " + ex.InnerException.Message);
                    str.Clear();
                    str.Add("AccesPage InnerException");
                    str.Add("ErrMessage: " + ex.InnerException.Message);
                    str.Add("Status: " + ex.Status.ToString());
                    Class_fuc.WriteLog(3, str.ToArray());
                }

                // ステータス情報の取得
                if (res != null)
                {
                    // res still holds whatever the caller passed in, because GetResponse threw
                    // before assigning it.
                    result.StatusCode = res.StatusCode;
                }

                // エラー応答の取得
                HttpWebResponse errorRes = (HttpWebResponse)ex.Response;
                if (errorRes != null)
                {
                    // プロキシ認証エラー
                    if (errorRes.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                    {
                        // On a 407 the stored proxy password is cleared and a dialog asks for
                        // proxy credentials. On OK the request is aborted and the whole call runs
                        // again by recursion, with the retry count reset to 0.
                        Settings.Default.ProxyCredentialPassword = "";
                        CredentialPicker picker = new CredentialPicker(Settings.Default.ProxyCredentialUser, Settings.Default.ProxyCredentialPassword);
                        picker.Title = Resources.ApplicationTitle;

                        if (picker.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            //成功の場合は入力情報を保存する。
                            if (picker.IsSaveChecked())
                            {
                                Settings.Default.ProxyCredentialUser = picker.User;
                                // With the save box checked, the user name and the password
                                // encrypted with Resources.AesPassword are written to settings and
                                // saved. The password is held unencrypted only in this instance's
                                // fields.
                                Settings.Default.ProxyCredentialPassword = Utility.Aes.EncryptString(picker.Password, Resources.AesPassword);
                                Settings.Default.Save();
                            }

                            this.ProxyCredentialUser = picker.User;
                            this.ProxyCredentialPassword = picker.Password;

                            if (req != null)
                            {
                                req.Abort();
                                req = null;
                                Console.WriteLine("HttpWebRequest Abort");
                                str.Clear();
                                str.Add("HttpWebRequest Abort");
                                Class_fuc.WriteLog(3, str.ToArray());
                            }
                            // Each further 407 shows the dialog again, so the recursion ends only
                            // when the proxy accepts the credentials or the user cancels.
                            return this.AccesPage(param, url, result, ref res, multipart, 0);
                        }
                        else
                        {
                            //キャンセルの場合も終了する。
                            if (res != null)
                            {
                                res.Close();
                                res = null;
                            }

                            // Cancel closes any response and returns false with -3000, without
                            // calling CheckRequestException.
                            result.ErrorCode = -3000;
                            return false;
                        }
                    }
                    else if (errorRes.StatusCode == HttpStatusCode.ServiceUnavailable)
                    {
                        // A 503 is logged and the request aborted. While retry is below
                        // ACCESPAGE_RETRYMAX_503, the same call repeats after a one-second pause,
                        // so with a maximum of 3 the page is tried 4 times in all. After that it
                        // falls through to the general error handling.
                        result.WriteLog(Resources.error_Http503);

                        if (req != null)
                        {
                            req.Abort();
                            req = null;
                            Console.WriteLine("HttpWebRequest Abort");
                            str.Clear();
                            str.Add("HttpWebRequest Abort");
                            Class_fuc.WriteLog(3, str.ToArray());
                        }

                        if (retry < WebApi.ACCESPAGE_RETRYMAX_503)
                        {
                            System.Threading.Thread.Sleep(1000);
                            retry++;
                            return this.AccesPage(param, url, result, ref res, multipart, retry);
                        }
                    }
                }

                // WebApi 用の応答文字列
                this.CheckRequestException(ex, result);

                // CheckRequestException above has set -2003 or -2002. Any response the caller held
                // is then closed and set to null, so callers see null in res after a failure.
                if (res != null)
                {
                    res.Close();
                    res = null;
                }

                if (req != null)
                {
                    req.Abort();
                    req = null;
                    Console.WriteLine("HttpWebRequest Abort");
                    str.Clear();
                    str.Add("HttpWebRequest Abort");
                    Class_fuc.WriteLog(3, str.ToArray());
                }
                return false;
            }
            catch
            {
                // ステータス情報の取得
                if (res != null)
                {
                    // Any exception other than WebException, including one thrown while building
                    // the request, ends in -2999 after the request is aborted.
                    result.StatusCode = res.StatusCode;
                }

                if (req != null)
                {
                    req.Abort();
                    req = null;

                    Console.WriteLine("HttpWebRequest Abort");
                    List<string> str = new List<string>();
                    str.Add("HttpWebRequest Abort");
                    Class_fuc.WriteLog(3, str.ToArray());
                }
                result.ErrorCode = -2999;
                return false;
            }

            // ステータス情報の取得
            result.StatusCode = res.StatusCode;

            // レスポンスの HTTP 返却値確認
            if ((int)result.StatusCode >= 400)
            {
                // A response with status 400 or above that did not throw gives -2004, and the
                // response is closed and set to null.
                result.ErrorCode = -2004;
                if (res != null)
                {
                    res.Close();
                    res = null;
                }
                return false;
            }
            else if (res == null)
            {
                result.ErrorCode = -2005;
                return false;
            }

            #region Header情報を取得
            // The retcode in the result header is checked here only for
            // api/api_get_statistics_usetime.php. On a nonzero value it returns false with RetCode
            // set and the response still open. Other callers read the header themselves, as
            // GetUserList does.
            if (url == "api/api_get_statistics_usetime.php")
            {
                string headerTerioResultValue;
                headerTerioResultValue = res.Headers["X-Teriocloud-Result"];
                result.RetCode = GetRetcode(headerTerioResultValue);
                if (result.RetCode != 0)
                {
                    return false;
                }
            }
            #endregion

            // On success ErrorCode is 0 and res stays open for the caller to read and close.
            result.ErrorCode = 0;
            return true;
        }

        #region ZIP Upload

        /// <summary>
        /// ファイルアップロードを伴うアクセスページの処理
        /// </summary>
        /// <param name="param">Web要求のパラメータ</param>
        /// <param name="url">対象ページ</param>
        /// <param name="zipPath">送信するZIPファイル</param>
        /// <param name="result">Web要求コード格納用オブジェクト</param>
        /// <param name="res">応答HTTP</param>
        /// <param name="formFileName">フォーム上のファイルのキー</param>
        /// <returns> 処理結果 </returns>
        private bool AccesPageWithUpload(NameValueCollection param, string url, string zipPath, WebApiRetern result, ref HttpWebResponse res, string formFileName)
        {
            // Follows AccesPage, but the body is a multipart form carrying the file at zipPath
            // under formFileName. There is no 503 retry, and exceptions other than WebException
            // are not caught here, so they reach the caller.
            result.Init();

            // ネットワークの接続情報を取得する
            if (!this.CheckNetworkAvailable())
            {
                result.ErrorCode = -2001;
                return false;
            }

            try
            {
                // リクエスト直前のデータの設定
                System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)this.PostRequestWithFile(url, param, zipPath, System.Text.Encoding.GetEncoding("Shift_JIS"), result, formFileName);

                // レスポンス情報の取得
                res = (HttpWebResponse)req.GetResponse();
            }
            catch (System.Net.WebException ex)
            {
                HttpWebResponse errorRes = (HttpWebResponse)ex.Response;
                if (errorRes != null)
                {
                    // プロキシ認証エラー
                    if (errorRes.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                    {
                        // Unlike AccesPage, the dialog is pre-filled with the saved password after
                        // decrypting it. On OK the whole file is uploaded again by recursion.
                        CredentialPicker picker = new CredentialPicker(Settings.Default.ProxyCredentialUser, Utility.Aes.DecryptString(Settings.Default.ProxyCredentialPassword, Resources.AesPassword));
                        picker.Title = Resources.ApplicationTitle;

                        if (picker.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            //成功の場合は入力情報を保存する。
                            if (picker.IsSaveChecked())
                            {
                                Settings.Default.ProxyCredentialUser = picker.User;
                                Settings.Default.ProxyCredentialPassword = Utility.Aes.EncryptString(picker.Password, Resources.AesPassword);
                                Settings.Default.Save();
                            }

                            this.ProxyCredentialUser = picker.User;
                            this.ProxyCredentialPassword = picker.Password;
                            return this.AccesPageWithUpload(param, url, zipPath, result, ref res, formFileName);
                        }
                        else
                        {
                            //キャンセルの場合も終了する。
                            if (res != null)
                            {
                                res.Close();
                                res = null;
                            }

                            // Cancel returns false with -3000, as AccesPage does.
                            result.ErrorCode = -3000;
                            return false;
                        }
                    }
                }

                // WebApi 用の応答文字列
                this.CheckRequestException(ex, result);

                if (res != null)
                {
                    res.Close();
                    res = null;
                }

                return false;
            }

            // ステータス情報の取得
            result.StatusCode = res.StatusCode;

            // レスポンスの HTTP 返却値確認
            if ((int)result.StatusCode >= 400)
            {
                result.ErrorCode = -2004;
                if (res != null)
                {
                    res.Close();
                    res = null;
                }
                return false;
            }
            else if (res == null)
            {
                result.ErrorCode = -2005;
                return false;
            }

            // For operation/operation_mobile_synchronize.php, retcodes from 800 to 899 are
            // accepted and the call succeeds with RetCode kept, so 850 goes on. Any other nonzero
            // value fails with the code appended to the message, for example ' [701]'. Other pages
            // skip this header check.
            switch (url)
            {
                case "operation/operation_mobile_synchronize.php":
                    #region Header情報を取得
                    string headerTerioResultValue;
                    headerTerioResultValue = res.Headers["X-Teriocloud-Result"];
                    result.RetCode = GetRetcode(headerTerioResultValue);
                    if (result.RetCode != 0)
                    {
                        if (result.RetCode >= 800 && result.RetCode <= 899)
                        {
                            // 処理を継続
                            break;
                        }
                        else // 700番の場合とその他一律はエラー
                        {
                            result.CustomErrorMessage = Resources.err_ApiError_GetDBInfo_File + " [" + result.RetCode + "]";
                            return false;
                        }
                    }
                    #endregion

                    break;
            }

            result.ErrorCode = 0;
            return true;
        }

        #region リファクタリング不可

        /// <summary>
        /// ユーザーリストの取得
        /// </summary>
        /// <param name="prjId_">プロジェクト</param>
        /// <param name="folders"> フォルダ情報 </param>
        /// <param name="groups"> グループ情報 </param>
        /// <returns> 処理結果 </returns>
        public WebApiRetern GetUserList(string prjId_, List<TerioFolder> folders, List<TerioGroup> groups)
        {
            // The output lists are cleared first, so after an error they are empty or only partly
            // filled. An empty project id returns no-error without contacting the server.
            folders.Clear();
            groups.Clear();

            WebApiRetern result = new WebApiRetern();
            if (string.IsNullOrEmpty(prjId_))
            {
                result.SetNoError();
                return result;
            }

            HttpWebResponse res = null;

            ZipInfo zipInfo = null;
            try
            {
                NameValueCollection nvc = new NameValueCollection();
                nvc.Add("project_cd", prjId_);

                // AccesPage has already filled result on failure, so it is returned as is. The
                // finally below still runs.
                if (!this.AccesPage(nvc, "api/api_get_userList.php", result, ref res))
                {
                    return result;
                }

                #region Header情報を取得
                string headerTerioResultValue;
                headerTerioResultValue = res.Headers["X-Teriocloud-Result"];
                // A nonzero retcode is returned with ErrorCode still 0 from AccesPage, so callers
                // have to check RetCode as well as ErrorCode.
                result.RetCode = GetRetcode(headerTerioResultValue);
                result.retHeader = headerTerioResultValue;
                if (result.RetCode != 0)
                {
                    return result;
                }
                #endregion

                // 解凍処理
                zipInfo = new ZipInfo();
                // ExtractZip unpacks the response body into the folder recorded in zipInfo. A
                // nonzero code from it becomes the error.
                result.ErrorCode = this.ExtractZip(res, zipInfo);
                if (result.ErrorCode != 0)
                {
                    return result;
                }

                // Only the first entry is checked, and it must be named userList.xml or the result
                // is -2009. Other entries are ignored. An archive with no entries throws here and
                // ends in -2999 through the outer catch.
                if (zipInfo.EntryNames[0] != "userList.xml")
                {
                    result.ErrorCode = -2009;
                    return result;
                }

                string xml;
                // The extracted XML is read as UTF-8, unlike the Shift_JIS request body.
                using (StreamReader sr = new StreamReader(Path.Combine(zipInfo.ExtractFolder, zipInfo.EntryNames[0]), System.Text.Encoding.GetEncoding("utf-8")))
                {
                    xml = sr.ReadToEnd();
                }

                try
                {
                    XElement xmlRoot = XElement.Parse(xml);
                    result.XML = xml;

                    // The list is logged only when the UseLog setting is 3 or higher.
                    if (CloudClass.IniSettings.UseLog >= 3)
                    {
                        result.WriteLog(Resources.userListGet);
                    }

                    // A missing cd attribute makes Attribute return null, so .Value throws and the
                    // inner catch gives -2006. A cd that differs from prjId_ gives -2007.
                    string projectID = xmlRoot.Attribute("cd").Value;

                    if (projectID == null)
                    {
                        result.ErrorCode = -2007;
                        return result;
                    }
                    else if (projectID != prjId_)
                    {
                        result.ErrorCode = -2007;
                        return result;
                    }

                    // グループノードの要素 group をループ
                    foreach (var ele in from q in xmlRoot.Elements("groups").Elements("group")
                                        select new
                                        {
                                            id = q.Attribute("cd"),
                                            name = q.Element("group_nm")
                                        })
                    {
                        // Each groups/group element becomes a group tagged with prjId_. A missing
                        // cd attribute or group_nm element gives an empty string rather than null.
                        TerioGroup grp = new TerioGroup();
                        groups.Add(grp);

                        grp.Id = ele.id == null ? "" : (string)ele.id;
                        grp.Name = ele.name == null ? "" : (string)ele.name;
                        grp.ProjectID = prjId_;
                    }

                    // フォルダノードの要素 folder をループ
                    foreach (var ele in from q in xmlRoot.Elements("folders").Elements("folder")
                                        select new
                                        {
                                            id = q.Attribute("cd"),
                                            update = q.Attribute("update"),
                                            readOnly = q.Attribute("read_only"),
                                            name = q.Element("folder_nm")
                                        })
                    {
                        // Each folders/folder element becomes a folder tagged with prjId_. The
                        // update and read_only attributes are copied as raw strings, with an empty
                        // string when absent.
                        TerioFolder fld = new TerioFolder();
                        folders.Add(fld);

                        fld.Id = ele.id == null ? "" : (string)ele.id;
                        fld.Name = ele.name == null ? "" : (string)ele.name;
                        fld.UpDate = ele.update == null ? "" : (string)ele.update;
                        fld.ReadOnly = ele.readOnly == null ? "" : (string)ele.readOnly;
                        fld.ProjectId = prjId_;
                    }
                }
                catch
                {
                    // Any parse or mapping failure keeps the raw XML on the result and returns
                    // -2006. Lists filled before the failure are not cleared.
                    result.XML = xml;
                    result.ErrorCode = -2006;
                    return result;
                }

                result.ErrorCode = 0;
            }
            catch
            {
                // Every other exception, including a failure reading the extracted file, gives
                // -2999.
                result.ErrorCode = -2999;
                return result;
            }
            finally
            {
                // The finally runs on every return above. It closes the response, deletes the
                // extract folder with its files, and removes that folder from tempPathList.
                if (res != null)
                {
                    res.Close();
                }

                if (zipInfo != null)
                {
                    // 一時フォルダがあれば削除
                    DeleteFolderAndFile(zipInfo.ExtractFolder);
                    tempPathList.Remove(zipInfo.ExtractFolder);
                }
            }

            return result;
        }
        #endregion
        #endregion
        #endregion //privateメソッド
    }
}
