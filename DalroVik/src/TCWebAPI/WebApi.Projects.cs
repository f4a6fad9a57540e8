/*
 * Wraps the server's project and folder administration calls. Each request method here builds a
 * NameValueCollection form starting with p=pc and a method key, and posts it through AdminApiCall
 * to a PHP endpoint. When the header-derived RetCode is 0, a private parser turns the
 * Shift_JIS-decoded XML reply into entries in the caller's list, one TerioServiceFolder or
 * TerioProject per <row>. Batch methods use indexed keys such as method[0] and project_cd[0] so
 * one request carries several rows. The parsers store the raw XML on the shared WebApiRetern,
 * count rows with a nonzero errorCode in WarningCount, and set ErrorCode to -2006 if parsing
 * throws. When _useException is true, a nonzero ErrorCode or RetCode becomes a WebApiException
 * after parsing.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Xml.Linq;
using reqFunc = System.Action<System.Net.HttpWebRequest>;

namespace TCWebAPI
{
    /// <summary>
    /// プロジェクトや、フォルダやユーザ管理
    /// </summary>
    public partial class WebApi : IDisposable
    {
        /// <summary>
        /// 例外を有効にするか決めます。
        /// 有効にした場合はリターンのエラーコードが 0以上になってる時に、例外をThrowします。
        /// 
        ///  サンプル
        ///  try
        /// {
        ///     web.DeleteFolder( "a", "b", ref retList, true);
        /// }
        /// catch(WebApiException ex)
        /// {
        ///     MessageBox.Show(ex.Message + ":" + ex.RetCode.ToString() + ":" + ex.ErrorInfo.ErrorCode);
        /// }
        /// </summary>
        private bool _useException = false;

        /// <summary>
        /// プロジェクトのフォルダ削除をします。
        ///  
        /// 戻り値の 0が成功です。
        /// フォルダ削除には削除権限が必要です。
        /// </summary>
        /// <param name="projectId_">プロジェクトID</param>
        /// <param name="folderIds_">フォルダID</param>
        /// <param name="delFlg">true:フォルダ削除 false:ゴミ箱削除</param>
        /// <param name="retList_">削除したフォルダ情報が返されます。</param>
        /// <returns>通信処理は成功してるかどうか</returns>
        public WebApiRetern DeleteFolder(string projectId_, List<string> folderIds_, bool delFlg, List<TerioServiceFolder> retList_ = null)
        {
            // An empty id list returns a success result with both codes 0 without contacting the
            // server, and leaves retList_ untouched.
            if (folderIds_.Count() == 0)
            {
                var retErr = new WebApiRetern();
                retErr.ErrorCode = 0;
                retErr.RetCode = 0;
                return retErr;
            }
            // The form always begins with p=pc, and the per-folder keys follow it.
            var param = new System.Collections.Specialized.NameValueCollection();
            param.Add("p", "pc");
            // Each folder becomes one indexed row of three keys. For two folders the form holds
            // method[0], project_cd[0], category_cd[0], then method[1], project_cd[1],
            // category_cd[1], all sharing the same projectId_.
            for (int i = 0; i < folderIds_.Count(); i++)
            {
                // delFlg picks the server method per row: true sends delete and false sends
                // deleteTrash. Every row in one call uses the same choice.
                if (delFlg)
                {
                    param.Add("method[" + i.ToString() + "]", "delete");
                }
                else
                {
                    param.Add("method[" + i.ToString() + "]", "deleteTrash");
                }
                param.Add("project_cd[" + i.ToString() + "]", projectId_);
                param.Add("category_cd[" + i.ToString() + "]", folderIds_[i]);

            }
            string ret = null;
            // The reply body comes back through ret. RetCode is taken from the response header, so
            // it can be nonzero even when a body was read.
            WebApiRetern retErr1 = AdminApiCall(param, "service/service_folder.php", ref ret);
            // The reply is parsed only when RetCode is 0. Otherwise retList_ keeps whatever it
            // held before the call, and XML is not set on the result.
            if (retErr1.RetCode == 0)
            {
                GetUserServiceFolderInfo(ret, retErr1, retList_);
            }

            // The check runs after parsing, so a parse failure (ErrorCode -2006) also throws.
            // Without exceptions, the caller must inspect both ErrorCode and RetCode on the
            // returned object.
            if (_useException)
            {
                if (retErr1.ErrorCode != 0 || retErr1.RetCode != 0)
                {
                    throw new WebApiException(retErr1.ErrorStr, retErr1);
                }
            }

            return retErr1;
        }



        /// <summary>
        /// 情報を取得し、分析してClassで返してくれる関数
        /// DeleteFolderからの呼び出しです。
        /// </summary>
        /// <param name="res">サーバーからの戻り値</param>
        /// <param name="result">WebApiの呼び出しで返される情報</param>
        /// <param name="retList">フォルダ情報へのポインタ</param>
        private void GetUserServiceFolderInfo(string res, WebApiRetern result, List<TerioServiceFolder> retList)
        {
            // XML and the optional log entry are written before the null-list check, so the raw
            // reply is kept on the result even when the caller asked for no list.
            result.XML = res;
            if (CloudClass.IniSettings.UseLog >= 4)
            {
                result.WriteLog("");
            }

            // With no list supplied, nothing is parsed and WarningCount is not reset.
            if (retList == null) return;
            try
            {
                // The caller's list is cleared first. If parsing throws partway, the list keeps
                // only the rows added before the failure.
                retList.Clear();
                // Only direct <row> children of the root element are read. A missing child element
                // or attribute gives null here rather than throwing, and each field below handles
                // that null.
                var w = from folder in XElement.Parse(res).Elements("row")
                        select new
                        {
                            line_no_ = folder.Attribute("line_no"),
                            errorCode_ = folder.Attribute("errorCode"),
                            errorDetail_ = folder.Element("errorDetail"),
                            project_cd_ = folder.Element("project_cd"),
                            category_cd_ = folder.Element("category_cd"),
                            category_nm_ = folder.Element("category_nm"),
                            category_kn_ = folder.Element("category_kn"),
                            description_ = folder.Element("category_description"),
                            folderLevel_ = folder.Element("folderLevel"),
                            hasDocument_ = folder.Element("hasDocument"),
                            hasFolder_ = folder.Element("hasFolder"),
                            hasChild_ = folder.Element("hasChild"),
                            hasLock_ = folder.Element("hasLock"),
                            hasNotPermission_ = folder.Element("hasNotPermission"),
                            dist_category_nm_ = folder.Element("dest_category_nm"),
                            dist_category_kn_ = folder.Element("dest_category_kn"),
                            folder_type_ = folder.Element("folder_type"),
                        };
                // WarningCount restarts at 0 for this reply, then counts only the rows that carry
                // their own error code.
                result.WarningCount = 0;

                foreach (var folder in w)
                {
                    var f = new TerioServiceFolder();
                    // The folder is added to the list before its fields are filled, so it is
                    // already in the list even if a later line throws.
                    retList.Add(f);
                    // A missing element becomes an empty string, never null. The same rule holds
                    // for every text field up to ErrorDetail.
                    f.Id = folder.category_cd_ == null ? "" : (string)folder.category_cd_;
                    f.ProjectId = folder.project_cd_ == null ? "" : (string)folder.project_cd_;
                    f.Name = folder.category_nm_ == null ? "" : (string)folder.category_nm_;
                    f.Kana = folder.category_kn_ == null ? "" : (string)folder.category_kn_;
                    f.Description = folder.description_ == null ? "" : (string)folder.description_;
                    f.DestName = folder.dist_category_nm_ == null ? "" : (string)folder.dist_category_nm_;
                    f.DestKana = folder.dist_category_kn_ == null ? "" : (string)folder.dist_category_kn_;
                    f.ErrorDetail = folder.errorDetail_ == null ? "" : (string)folder.errorDetail_;
                    // Casting a null XElement to string gives null, and TryParse then fails and
                    // writes 0. A missing or non-numeric folderLevel or errorCode therefore reads
                    // as 0, and an errorCode of 0 means the row is not counted as a warning.
                    int.TryParse((string)folder.folderLevel_, out f.FolderLevel);
                    int.TryParse((string)folder.errorCode_, out f.ErrorCode);
                    // A flag is true only when its element exists and its text is "true" in any
                    // letter case. A missing element or any other text, such as "1", gives false.
                    f.HasDocument = (folder.hasDocument_ != null && folder.hasDocument_.Value.ToLower() == "true");
                    f.HasFolder = (folder.hasFolder_ != null && folder.hasFolder_.Value.ToLower() == "true");
                    f.HasChild = (folder.hasChild_ != null && folder.hasChild_.Value.ToLower() == "true");
                    f.HasLock = (folder.hasLock_ != null && folder.hasLock_.Value.ToLower() == "true");
                    f.hasNotPermission = (folder.hasNotPermission_ != null && folder.hasNotPermission_.Value.ToLower() == "true");

                    int fd;

                    // フォルダタイプ
                    if (!int.TryParse((string)folder.folder_type_, out fd))
                    {
                        // A missing or non-numeric folder_type falls back to 0 before conversion.
                        fd = 0;
                    }
                    // Enum.ToObject does not check the value against the defined members, so an
                    // unknown number from the server is kept as that raw value of FolderType.
                    f.Type = (WebAPI.TerioFolder.FolderType)Enum.ToObject(typeof(WebAPI.TerioFolder.FolderType), fd);

                    // A row-level error does not change RetCode or ErrorCode. The caller sees it
                    // only through WarningCount and the folder's own ErrorCode and ErrorDetail.
                    if (f.ErrorCode != 0)
                    {
                        result.WarningCount++;
                    }
                }
            }
            catch
            {
                // Any exception while parsing, including malformed XML from XElement.Parse, is
                // reduced to ErrorCode -2006, and the exception itself is discarded.
                result.ErrorCode = -2006;
            }
        }

        /// <summary>
        /// 管理APIのサーバー通信部分。
        /// </summary>
        /// <param name="param">送信データ</param>
        /// <param name="url">サーバーのurl</param>
        /// <param name="retString">戻り値</param>
        /// <returns>通信処理は成功してるかどうか</returns>
        public WebApiRetern AdminApiCall(System.Collections.Specialized.NameValueCollection param, string url, ref string retString)
        {
            // Convenience overload for callers that do not need the response headers. It passes a
            // local that is thrown away, and always uses a non-multipart request.
            System.Net.WebHeaderCollection headers = null;
            return AdminApiCall(param, url, ref retString, ref headers);
        }


        /// <summary>
        /// 管理APIのサーバー通信部分。
        /// </summary>
        /// <param name="param">送信データ</param>
        /// <param name="url">サーバーのurl</param>
        /// <param name="retString">戻り値</param>
        /// <param name="headers">戻りのhttpヘッダ</param>
        /// <returns>通信処理は成功してるかどうか</returns>
        public WebApiRetern AdminApiCall(
            System.Collections.Specialized.NameValueCollection param,
            string url, ref string retString, ref System.Net.WebHeaderCollection headers, bool multipart = false)
        {
            // Every call starts from a fresh result object, so no codes carry over from an earlier
            // call.
            var retErr = new WebApiRetern();
            System.Net.HttpWebResponse webres = null;
            try
            {
                // サーバアクセス
                if (!AccesPage(param, url, retErr, ref webres, multipart, 0))
                {
                    return retErr;
                }
                // 戻り
                try
                {
                    // The whole body is read as Shift_JIS text. A reply in another encoding would
                    // be decoded into wrong characters, not rejected.
                    using (var stream = new StreamReader(webres.GetResponseStream(), Encoding.GetEncoding("Shift_JIS")))
                    {
                        retString = stream.ReadToEnd();
                        // Every occurrence of the fixed Japanese folder label in the reply is
                        // replaced with the commonFolder resource text before any parser sees it.
                        retString = retString.Replace("共有フォルダー", DalroVik.Properties.Resources.commonFolder);
                    }

                    // The result code comes from the X-Teriocloud-Result response header through
                    // GetRetcode, not from the body. The raw header text is also kept on the
                    // result.
                    string retHeader = webres.Headers["X-Teriocloud-Result"];
                    retErr.RetCode = GetRetcode(retHeader);
                    retErr.retHeader = retHeader;
                    // headers is assigned only on this success path. After a failed access or
                    // read, the caller's variable keeps its earlier value.
                    headers = webres.Headers;
                }
                catch
                {
                    // A failure while reading the body or headers gives ErrorCode -2006 and
                    // returns at once. retString is assigned only after ReadToEnd completes.
                    retErr.ErrorCode = -2006;
                    return retErr;
                }
            }
            finally
            {
                // The response is closed in finally, so it is released on the early returns as
                // well as on the normal path.
                if (webres != null)
                {
                    webres.Close();
                }
            }



            return retErr;
        }

        /// <summary>
        /// プロジェクトを作成します。
        /// 戻り値が 0以外はエラーです。
        /// </summary>
        /// <param name="prjNames_">プロジェクト名</param>
        /// <param name="prjKanas_">プロジェクトカナ　必須ではない</param>
        /// <param name="maxStrageMs_">ストレージのMサイズ</param>
        /// <param name="maxUserNumbers_">IDの最大数</param>
        /// <param name="retList_">結果返却先</param>
        /// <returns></returns>
        public WebApiRetern CreateProject(List<string> prjNames_, List<string> prjKanas_, List<int> maxStrageMs_, List<int> maxUserNumbers_, List<WebAPI.TerioProject.IsEnableDeliveryFolderType> isEnableDeliveryFolders, List<int> deliveryFolderMaxSizes, List<WebAPI.TerioProject> retList_ = null)
        {
            // One request creates every project in prjNames_. Each supplied option list is read at
            // the same index i, so a non-null list must have at least as many entries as
            // prjNames_.
            var param = new System.Collections.Specialized.NameValueCollection();
            param.Add("p", "pc");
            int i = 0;
            foreach (var prjName in prjNames_)
            {
                param.Add("method[" + i.ToString() + "]", "add");
                param.Add("project_nm[" + i.ToString() + "]", prjName);
                // The kana is sent whenever the list exists, even when the entry is an empty
                // string. A null list omits project_kn for every row.
                if (prjKanas_ != null)
                {
                    param.Add("project_kn[" + i.ToString() + "]", prjKanas_[i]);
                }
                // A negative number omits the key for that row only. For example, maxStrageMs_ =
                // {500, -1} sends maxStorageM[0]=500 and no maxStorageM[1].
                if (maxStrageMs_ != null && maxStrageMs_[i] >= 0)
                {
                    param.Add("maxStorageM[" + i.ToString() + "]", maxStrageMs_[i].ToString());
                }
                if (maxUserNumbers_ != null && maxUserNumbers_[i] >= 0)
                {
                    param.Add("maxUserNumber[" + i.ToString() + "]", maxUserNumbers_[i].ToString());
                }
                // None omits the key. Any other member is sent as its integer value.
                if (isEnableDeliveryFolders != null
                    && isEnableDeliveryFolders[i] != WebAPI.TerioProject.IsEnableDeliveryFolderType.None)
                {
                    param.Add("is_enable_delivery_folder[" + i.ToString() + "]", ((int)(isEnableDeliveryFolders[i])).ToString());
                }
                if (deliveryFolderMaxSizes != null && deliveryFolderMaxSizes[i] >= 0)
                {
                    param.Add("delivery_folder_max_size[" + i.ToString() + "]", deliveryFolderMaxSizes[i].ToString());
                }
                // i advances once per name, which keeps all the indexed keys of one project on the
                // same number.
                i++;
            }
            string ret = null;
            // Create, modify and both delete methods post to the same endpoint and are told apart
            // only by the method value in the form.
            WebApiRetern result = AdminApiCall(param, "api/api_set_project.php", ref ret);

            if (result.RetCode == 0)
            {
                // The reply rows are parsed into TerioProject entries. A row with its own
                // errorCode is counted in WarningCount rather than failing the whole call.
                GetProjectInfo(ret, result, retList_);
            }

            if (_useException)
            {
                if (result.ErrorCode != 0 || result.RetCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;

        }


        /// <summary>
        /// プロジェクトを作成します。
        /// 戻り値が 0以外はエラーです。
        /// </summary>
        /// <param name="prjName_">プロジェクト名</param>
        /// <param name="prjKana_">プロジェクトカナ　必須ではない</param>
        /// <param name="maxStrage_M">ストレージのMサイズ</param>
        /// <param name="maxUserNumber">IDの最大数</param>
        /// <param name="retList_">結果返却先</param>
        /// <returns>通信処理は成功してるかどうか</returns>
        public WebApiRetern CreateProject(string prjName_, string prjKana_, int maxStrage_M, int maxUserNumber, WebAPI.TerioProject.IsEnableDeliveryFolderType isEnableDeliveryFolder, int deliveryFolderMaxSize, List<WebAPI.TerioProject> retList_ = null)
        {
            // Each argument is wrapped in a one-element list so the batch overload sends index 0
            // for everything. Because every list is non-null, kana is always sent, and the -1 and
            // None rules still decide which option keys appear.
            var lst1 = new List<string>();
            lst1.Add(prjName_);
            var lst2 = new List<string>();
            lst2.Add(prjKana_);
            var lst3 = new List<int>();
            lst3.Add(maxStrage_M);
            var lst4 = new List<int>();
            lst4.Add(maxUserNumber);

            var lst5 = new List<WebAPI.TerioProject.IsEnableDeliveryFolderType>();
            lst5.Add(isEnableDeliveryFolder);
            var lst6 = new List<int>();
            lst6.Add(deliveryFolderMaxSize);

            return CreateProject(lst1, lst2, lst3, lst4, lst5, lst6, retList_);
        }

        /// <summary>
        /// プロジェクトの変更をします。
        /// 戻り値が0以外はエラーです。
        /// </summary>
        /// <param name="prjId_">プロジェクトのID</param>
        /// <param name="prjName_">プロジェクト名変更情報ない場合nullで</param>
        /// <param name="prjKana_">プロジェクトカナ変更情報ない場合nullで</param>
        /// <param name="maxStrageM_">ストレージ変更情報ない場合-1で。</param>
        /// <param name="maxUserNumber_">ID数変更情報ない場合-1で。</param>
        /// <param name="retList_">結果返却</param>
        /// <returns>通信処理は成功してるかどうか</returns>
        public WebApiRetern ModifyProject(string prjId_, string prjName_, string prjKana_, int maxStrageM_, int maxUserNumber_, WebAPI.TerioProject.IsEnableDeliveryFolderType isEnableDeliveryFolder, int deliveryFolderMaxSize, List<WebAPI.TerioProject> retList_ = null)
        {
            // Modify works on a single project with unindexed keys (method, project_cd, and the
            // rest) instead of the indexed batch form.
            var param = new System.Collections.Specialized.NameValueCollection();
            param.Add("p", "pc");
            param.Add("method", "modify");
            param.Add("project_cd", prjId_);
            // Name and kana are added whether or not they are null. The summary above asks for
            // null to mean no change.
            param.Add("project_nm", prjName_);
            param.Add("project_kn", prjKana_);
            // Any negative value, such as -1, leaves the key out. The same rule holds for
            // maxUserNumber and delivery_folder_max_size, and None for the delivery flag.
            if (maxStrageM_ >= 0)
            {
                param.Add("maxStorageM", maxStrageM_.ToString());
            }
            if (maxUserNumber_ >= 0)
            {
                param.Add("maxUserNumber", maxUserNumber_.ToString());
            }
            if (isEnableDeliveryFolder != WebAPI.TerioProject.IsEnableDeliveryFolderType.None)
            {
                param.Add("is_enable_delivery_folder", ((int)isEnableDeliveryFolder).ToString());
            }
            if (deliveryFolderMaxSize >= 0)
            {
                param.Add("delivery_folder_max_size", deliveryFolderMaxSize.ToString());
            }

            string ret = null;
            WebApiRetern result = AdminApiCall(param, "api/api_set_project.php", ref ret);

            if (result.RetCode == 0)
            {
                GetProjectInfo(ret, result, retList_);
            }

            if (_useException)
            {
                if (result.ErrorCode != 0 || result.RetCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;

        }

        /// <summary>
        /// プロジェクトを削除します。
        /// 戻り値が 0以外はエラーです。
        /// </summary>
        /// <param name="prjIds_">削除するプロジェクトID</param>
        /// <param name="retList_">結果返却</param>
        /// <returns>通信処理は成功してるかどうか</returns>
        public WebApiRetern DeleteProject(List<string> prjIds_, List<WebAPI.TerioProject> retList_ = null)
        {
            // As with DeleteFolder, an empty list returns success without a request and leaves
            // retList_ unchanged.
            if (prjIds_.Count() == 0)
            {
                var retErr = new WebApiRetern();
                retErr.ErrorCode = 0;
                retErr.RetCode = 0;
                return retErr;
            }
            var param = new System.Collections.Specialized.NameValueCollection();
            param.Add("p", "pc");
            // One indexed pair per project, method[i]=delete and project_cd[i]. For example,
            // {"a","b"} sends method[0], project_cd[0], method[1], project_cd[1].
            for (int i = 0; i < prjIds_.Count(); i++)
            {
                param.Add("method[" + i.ToString() + "]", "delete");
                param.Add("project_cd[" + i.ToString() + "]", prjIds_[i]);
            }
            string ret = null;
            WebApiRetern result = AdminApiCall(param, "api/api_set_project.php", ref ret);

            if (result.RetCode == 0)
            {
                GetProjectInfo(ret, result, retList_);
            }

            if (_useException)
            {
                if (result.ErrorCode != 0 || result.RetCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;
        }
        /// <summary>
        /// プロジェクトを削除します。
        /// 戻り値が 0以外はエラーです。
        /// </summary>
        /// <param name="prjId_">削除するプロジェクトID</param>
        /// <param name="retList_">結果返却</param>
        /// <returns>通信処理は成功してるかどうか</returns>
        public WebApiRetern DeleteProject(string prjId_, List<WebAPI.TerioProject> retList_ = null)
        {
            // The single-id form uses unindexed keys. It has no empty check, so it always sends a
            // request.
            var param = new System.Collections.Specialized.NameValueCollection();
            param.Add("p", "pc");
            param.Add("method", "delete");
            param.Add("project_cd", prjId_);
            string ret = null;
            WebApiRetern result = AdminApiCall(param, "api/api_set_project.php", ref ret);

            if (result.RetCode == 0)
            {
                GetProjectInfo(ret, result, retList_);
            }

            if (_useException)
            {
                if (result.ErrorCode != 0 || result.RetCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;

        }

        /// <summary>
        /// プロジェクトを取得します。
        /// 戻り値が 0以外はエラーです。
        /// </summary>
        /// <param name="retList_">結果返却</param>
        /// <returns>通信処理は成功してるかどうか</returns>
        public WebApiRetern GetProject(List<WebAPI.TerioProject> retList_)
        {
            // Empty strings are passed for id, name and kana, so every filter key is sent empty.
            return GetProject("", "", "", retList_);
        }
        /// <summary>
        /// プロジェクトを取得します。
        /// 戻り値が 0以外はエラーです。
        /// </summary>
        /// <param name="prjId_">プロジェクトのID</param>
        /// <param name="prjName_">プロジェクトの名称</param>
        /// <param name="prjKana_">プロジェクトカナ</param>
        /// <param name="retList_">結果返却</param>
        /// <returns></returns>
        public WebApiRetern GetProject(string prjId_, string prjName_, string prjKana_, List<WebAPI.TerioProject> retList_ = null)
        {
            var param = new System.Collections.Specialized.NameValueCollection();
            param.Add("p", "pc");
            // The list method returns rows that the loop below filters again on the client.
            param.Add("method", "list");
            param.Add("project_cd", prjId_);
            param.Add("project_nm", prjName_);
            param.Add("project_kn", prjKana_);

            string ret = null;
            WebApiRetern result = AdminApiCall(param, "api/api_get_project.php", ref ret);

            if (result.RetCode == 0)
            {
                GetProjectInfo(ret, result, retList_);

                if (retList_ != null)
                {
                    // Rows with DelFlag 1 are removed after parsing. The loop runs backwards so
                    // removing item i never shifts an item not yet visited. For example, [A(0),
                    // B(1), C(0)] checks C, removes B, checks A, and leaves [A, C].
                    for (int i = retList_.Count() - 1; i >= 0; i--)
                    {
                        if (retList_[i].DelFlag == 1)
                        {
                            retList_.Remove(retList_[i]);
                        }
                    }
                }
            }

            if (_useException)
            {
                if (result.ErrorCode != 0 || result.RetCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;

        }


        /// <summary>
        /// プロジェクトを取得します。
        /// 戻り値が 0以外はエラーです。
        /// </summary>
        /// <param name="retList_">結果返却</param>
        /// <returns>通信処理は成功してるかどうか</returns>
        public WebApiRetern GetProjectListAll(List<WebAPI.TerioProject> retList_)
        {
            // Same as GetProject except that the server method is listAll.
            return GetProjectListAll("", "", "", retList_);
        }
        /// <summary>
        /// プロジェクトを取得します。
        /// 戻り値が 0以外はエラーです。
        /// </summary>
        /// <param name="prjId_">プロジェクトのID</param>
        /// <param name="prjName_">プロジェクトの名称</param>
        /// <param name="prjKana_">プロジェクトカナ</param>
        /// <param name="retList_">結果返却</param>
        /// <returns></returns>
        public WebApiRetern GetProjectListAll(string prjId_, string prjName_, string prjKana_, List<WebAPI.TerioProject> retList_ = null)
        {
            var param = new System.Collections.Specialized.NameValueCollection();
            param.Add("p", "pc");
            // Only the method value differs from GetProject. The request, the parsing and the
            // DelFlag filter below are the same.
            param.Add("method", "listAll");
            param.Add("project_cd", prjId_);
            param.Add("project_nm", prjName_);
            param.Add("project_kn", prjKana_);

            string ret = null;
            WebApiRetern result = AdminApiCall(param, "api/api_get_project.php", ref ret);

            if (result.RetCode == 0)
            {
                GetProjectInfo(ret, result, retList_);

                if (retList_ != null)
                {
                    for (int i = retList_.Count() - 1; i >= 0; i--)
                    {
                        if (retList_[i].DelFlag == 1)
                        {
                            retList_.Remove(retList_[i]);
                        }
                    }
                }
            }

            if (_useException)
            {
                if (result.ErrorCode != 0 || result.RetCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;

        }

        /// <summary>
        /// 情報を取得し、分析してClassで返してくれる関数
        /// プロジェクトの作成・変更・削除・取得からの呼び出しです。
        /// </summary>
        /// <param name="res">サーバーからの戻り値</param>
        /// <param name="result">WebApiの呼び出しで返される情報</param>
        /// <param name="prjList_">プロジェクト情報へのポインタ</param>
        private void GetProjectInfo(string res, WebApiRetern result, List<WebAPI.TerioProject> prjList_)
        {
            // Same pattern as the folder parser: the raw XML and the log entry are written first,
            // then a null list stops any parsing.
            result.XML = res;
            if (CloudClass.IniSettings.UseLog >= 4)
            {
                result.WriteLog("");
            }

            if (prjList_ == null) return;
            try
            {
                // Clearing first means a failed parse can leave a partly filled list alongside
                // ErrorCode -2006.
                prjList_.Clear();
                var w = from prj in XElement.Parse(res).Elements("row")
                        select new
                        {
                            errorCode_ = prj.Attribute("errorCode"), // エラー
                            errorDetail_ = prj.Element("errorDetail"), // エラー
                            id_ = prj.Element("project_cd"),
                            name_ = prj.Element("project_nm"),
                            kana_ = prj.Element("project_kn"),
                            delflg_ = prj.Element("project_del_flg"),
                            regdata_ = prj.Element("mpr_regdt"),
                            updata_ = prj.Element("mpr_upddt"),
                            maxUserNumber_ = prj.Element("maxUserNumber"),
                            userCount = prj.Element("userCount"),
                            maxStorage_M_ = prj.Element("maxStorageM"),
                            usedStorageM = prj.Element("usedStorageM"),
                            lastDocumentRegistration = prj.Element("lastDocumentRegistration"),
                            isEnableDeliveryFolder = prj.Element("is_enable_delivery_folder"),
                            deliveryFolderMaxSize = prj.Element("delivery_folder_max_size"),
                            deliveryFolderUsedSize = prj.Element("delivery_folder_used_size"),
                        };
                // Warnings are counted afresh for each reply.
                result.WarningCount = 0;
                foreach (var prj in w)
                {
                    var info = new WebAPI.TerioProject();
                    prjList_.Add(info);
                    int.TryParse((string)prj.errorCode_, out info.ErrorCode);
                    // A missing project_del_flg parses as 0, so such rows are not removed by the
                    // DelFlag filters in GetProject and GetProjectListAll.
                    int.TryParse((string)prj.delflg_, out info.DelFlag);
                    info.Id = prj.id_ == null ? "" : (string)prj.id_;
                    info.ErrorDetail = prj.errorDetail_ == null ? "" : (string)prj.errorDetail_;
                    info.Name = prj.name_ == null ? "" : (string)prj.name_;
                    info.Kana = prj.kana_ == null ? "" : (string)prj.kana_;
                    info.RegsitDate = prj.regdata_ == null ? "" : (string)prj.regdata_;
                    info.UpDate = prj.updata_ == null ? "" : (string)prj.updata_;

                    int newVal;
                    if (!int.TryParse((string)prj.maxUserNumber_, out newVal))
                    {
                        newVal = -1;
                    }
                    // A missing or non-numeric userCount gives 0.
                    if (!int.TryParse((string)prj.userCount, out newVal))
                    {
                        newVal = 0;
                    }
                    info.UserCount = newVal;
                    // A missing or non-numeric maxUserNumber gives -1. This matches the -1 that
                    // callers pass to mean no value.
                    if (!int.TryParse((string)prj.maxUserNumber_, out newVal))
                    {
                        newVal = -1;
                    }
                    info.MaxUserNumber = newVal;
                    // Maximum storage falls back to -1 and used storage to 0, so an unset limit
                    // can be told apart from an empty project.
                    if (!int.TryParse((string)prj.maxStorage_M_, out newVal))
                    {
                        newVal = -1;
                    }
                    info.MaxStorageM = newVal;
                    if (!int.TryParse((string)prj.usedStorageM, out newVal))
                    {
                        newVal = 0;
                    }
                    info.UsedStorageM = newVal;
                    info.LastDocumentRegistration = prj.lastDocumentRegistration == null ? "" : (string)prj.lastDocumentRegistration;

                    // 社内共有プロジェクトであるか
                    if (!int.TryParse((string)prj.isEnableDeliveryFolder, out newVal))
                    {
                        newVal = 0;
                    }

                    // A missing flag gives 0 before conversion. As with folder types,
                    // Enum.ToObject keeps any number the server sends, even one with no named
                    // member.
                    info.IsEnableDeliveryFolder = (WebAPI.TerioProject.IsEnableDeliveryFolderType)Enum.ToObject(typeof(WebAPI.TerioProject.IsEnableDeliveryFolderType), newVal);

                    // 社内共有プロジェクトのストレージ
                    if (!int.TryParse((string)prj.deliveryFolderMaxSize, out newVal))
                    {
                        newVal = -1; // システム管理者の情報ないときは、-1が来る。
                    }
                    info.DeliveryFolderMaxSize = newVal;

                    // 社内共有プロジェクトの送信済容量
                    if (!int.TryParse((string)prj.deliveryFolderUsedSize, out newVal))
                    {
                        newVal = 0;
                    }
                    // Used delivery size falls back to 0 when the element is missing or not
                    // numeric.
                    info.DeliveryFolderUsedSize = newVal;

                    // As in the folder parser, a per-row error code only raises WarningCount.
                    if (info.ErrorCode != 0)
                    {
                        result.WarningCount++;
                    }
                }
            }
            catch
            {
                result.ErrorCode = -2006;
            }
        }

        /// <summary>
        /// プロジェクトの名称リストを取得します。
        /// 戻り値が 0以外はエラーです。
        /// </summary>
        /// <param name="isEnableDeliveryFolder">社内共有プロジェクト取得設定</param>
        /// <param name="retList_">結果返却</param>
        /// <returns>通信処理は成功してるかどうか</returns>
        public WebApiRetern GetProjectNameList(WebAPI.TerioProject.IsEnableDeliveryFolderType isEnableDeliveryFolder, List<WebAPI.TerioProject> retList_)
        {
            // An empty id list means no project_cd keys are sent, so the request carries only p,
            // method and the optional delivery flag.
            List<string> prjIds = new List<string>();
            return GetProjectNameList(prjIds, isEnableDeliveryFolder, retList_);
        }

        /// <summary>
        /// プロジェクトの名称リストを取得します。
        /// 戻り値が 0以外はエラーです。
        /// </summary>
        /// <param name="prjIds_">プロジェクトIDリスト</param>
        /// <param name="isEnableDeliveryFolder">社内共有プロジェクト取得設定</param>
        /// <param name="retList_">結果返却</param>
        /// <returns></returns>
        public WebApiRetern GetProjectNameList(List<string> prjIds_, WebAPI.TerioProject.IsEnableDeliveryFolderType isEnableDeliveryFolder, List<WebAPI.TerioProject> retList_ = null)
        {
            var param = new System.Collections.Specialized.NameValueCollection();
            param.Add("p", "pc");
            param.Add("method", "nameList");

            // Each id becomes project_cd[i]. prjIds_ must not be null, because Count() is called
            // on it.
            for (int i = 0; i < prjIds_.Count(); i++)
            {
                param.Add("project_cd[" + i.ToString() + "]", prjIds_[i]);
            }

            // None leaves the flag out. Any other member is sent as its integer value.
            if (isEnableDeliveryFolder != WebAPI.TerioProject.IsEnableDeliveryFolderType.None)
            {
                param.Add("is_enable_delivery_folder", ((int)isEnableDeliveryFolder).ToString());
            }

            string ret = null;
            WebApiRetern result = AdminApiCall(param, "api/api_get_project.php", ref ret);

            if (result.RetCode == 0)
            {
                // The lighter GetProjectName parser is used, so only the id, name, kana and error
                // code of each project are filled.
                GetProjectName(ret, result, retList_);
            }

            if (_useException)
            {
                if (result.ErrorCode != 0 || result.RetCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
            }

            return result;

        }

        /// <summary>
        /// 情報を取得し、分析してClassで返してくれる関数
        /// GetProjectNameListからの呼び出しです。
        /// </summary>
        /// <param name="res">サーバーからの戻り値</param>
        /// <param name="result">WebApiの呼び出しで返される情報</param>
        /// <param name="prjList_">プロジェクト情報へのポインタ</param>
        private void GetProjectName(string res, WebApiRetern result, List<WebAPI.TerioProject> prjList_)
        {
            // Same start as the other parsers: raw XML and the log entry first, then return early
            // if no list was given.
            result.XML = res;
            if (CloudClass.IniSettings.UseLog >= 4)
            {
                result.WriteLog("");
            }

            if (prjList_ == null) return;
            try
            {
                // Only five columns are read. The other TerioProject fields keep the values a new
                // TerioProject has.
                prjList_.Clear();
                var w = from prj in XElement.Parse(res).Elements("row")
                        select new
                        {
                            errorCode_ = prj.Attribute("errorCode"), // エラー
                            errorDetail_ = prj.Element("errorDetail"), // エラー
                            id_ = prj.Element("project_cd"),
                            name_ = prj.Element("project_nm"),
                            kana_ = prj.Element("project_kn"),
                        };
                // WarningCount is reset here and raised once for each row that carries an error
                // code.
                result.WarningCount = 0;
                foreach (var prj in w)
                {
                    var info = new WebAPI.TerioProject();
                    prjList_.Add(info);
                    int.TryParse((string)prj.errorCode_, out info.ErrorCode);
                    // Missing id, name or kana becomes an empty string. A missing errorCode parses
                    // as 0, and ErrorDetail is not read.
                    info.Id = prj.id_ == null ? "" : (string)prj.id_;
                    info.Name = prj.name_ == null ? "" : (string)prj.name_;
                    info.Kana = prj.kana_ == null ? "" : (string)prj.kana_;
                    if (info.ErrorCode != 0)
                    {
                        result.WarningCount++;
                    }
                }
            }
            catch
            {
                // Any parsing exception is reduced to ErrorCode -2006, as in the other parsers.
                result.ErrorCode = -2006;
            }
        }

        /// <summary>
        /// グループの作成を行います。
        /// </summary>
        /// <param name="prjId_">プロジェクトID</param>
        /// <param name="groupName_">グループ名</param>
        /// <param name="groupList_">作成グループリターン</param>
        /// <returns>通信処理は成功してるかどうか</returns>
        public WebApiRetern CreateGroup(string prjId_, string groupName_, List<WebAPI.TerioGroup> groupList_)
        {
            // Delegates to the five-argument CreateGroup overload, passing empty strings for its
            // two extra arguments.
            return CreateGroup(prjId_, groupName_, "", "", groupList_);
        }

    }
}
