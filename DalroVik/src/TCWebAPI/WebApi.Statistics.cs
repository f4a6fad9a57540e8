/*
 * Fetches usage-time statistics and also holds shared static settings for the WebApi class.
 * GetUseTimeList posts the filter values to api/api_get_statistics_usetime.php and reads the
 * result code from the X-Teriocloud-Result header. It then unzips the response into a folder,
 * reads useTime.xml from it and turns each usetime element into an ApiGetStatisticsUseTime with
 * localized labels. The response and the extraction folder are released in a finally block, so
 * cleanup runs on every exit path.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Net;

using Ionic.Zip;
using System.Security.Cryptography;

namespace TCWebAPI
{
    using _TCWA=TCWebAPI.WebApi;

    public partial class WebApi
    {
        /// <summary>
        /// Read from the application resources once, when the type is initialized, and shared by
        /// every instance.
        /// </summary>
        public static readonly string CommonFolder = DalroVik.Properties.Resources.commonFolder;

        /// <summary>
        /// A static delegate slot that starts as null and is shared by all WebApi instances.
        /// </summary>
        public static WebApi.NotifyDownloadSizeFunc NotifydownloadSize = null;

        public class ApiGetStatisticsNum
        {
            public string unit;
            public string num;
            public string registDay;
        }

        ///////////////////////////////////////////////////////////////////
        ///      GetUseTimeList      
        ///
        //////////////////////////////////////////////////////////////////
        public class ApiGetStatisticsUseTime
        {
            /// <summary>
            /// Not every field holds the raw server value. GetUseTimeList puts the login ID into
            /// unit and a localized label into mobile_flg.
            /// </summary>
            public string unit;
            public string time;
            public string inout;
            public string mobile_flg;
            public string login_id;
            public string mgp_nm;
        }

        /// <summary>
        /// The list is cleared before the try block, so it ends up empty on any early failure. A
        /// null list throws straight to the caller.
        /// </summary>
        public WebApiRetern GetUseTimeList(
            string mcpCd,                       // TCM契約CD
            string method,                      // 実行メソッド
            string ctrCd,                       // TCCアカウント契約CD
            string fromDate,                    // 抽出開始日付
            string toDate,                      // 抽出終了日付
            ref List<ApiGetStatisticsUseTime> useTimeList    // リスト

        ) {
            WebApiRetern result = new WebApiRetern();
            HttpWebResponse resp = null;

            ZipInfo zipInfo = null;

            // メモリを開放
            useTimeList.Clear();

            result.RetCode = 0;

            try
            {
                NameValueCollection param = new NameValueCollection();

                // POSTするパラメータ情報を作成
                param.Clear();

                param.Add("method", method);
                param.Add("ctr_cd", ctrCd);
                param.Add("mcp_cd", mcpCd);
                param.Add("fromDate", fromDate);
                param.Add("toDate", toDate);

                // On a false return the method exits with the same result object it passed in. The
                // finally block still closes resp.
                if (!AccesPage(param, "api/api_get_statistics_usetime.php", result, ref resp))
                {
                    return result;
                }

                // レスポンスからガジェットのリターンコードを取得
                string retheader = resp.Headers["X-Teriocloud-Result"];
                // The server's own status comes from a response header rather than the body. Any
                // nonzero code returns before the zip is extracted.
                result.RetCode = this.GetRetcode(retheader);
                result.retHeader = retheader;

                if (result.RetCode != 0)
                {
                    return result;
                }

                // まずフォルダをさくせいしてその下に解凍する
                zipInfo = new ZipInfo();
                // ExtractZip's return value becomes the error code directly, with 0 meaning
                // success.
                result.ErrorCode = this.ExtractZip(resp, zipInfo);
                if (result.ErrorCode != 0)
                {
                    return result;
                }

                // デフォルトファイル名
                if (zipInfo.EntryNames[0] != "useTime.xml")
                {
                    // Only the first zip entry is checked and it must be named exactly
                    // useTime.xml. An empty entry list throws instead and becomes -2999 in the
                    // outer catch.
                    result.ErrorCode = -2009;
                    return result;
                }

                string xmlStr;

                // XMLファイル取得
                using (StreamReader sr = new StreamReader(
                    Path.Combine(zipInfo.ExtractFolder, zipInfo.EntryNames[0]),
                    Encoding.GetEncoding("utf-8")))
                {
                    xmlStr = sr.ReadToEnd();

                }
                // 取得したXMLファイルの値を取得
                try
                {
                    // The raw XML is kept on result before parsing, so it is still there when
                    // parsing fails.
                    result.XML = xmlStr;

                    XElement xml = XElement.Parse(xmlStr);

                    result.WarningCount = 0;
                    // The query is deferred. A usetime element missing any of these five children
                    // throws during the foreach below, which goes to the -2006 catch with the list
                    // partly filled.
                    var data = from usetime in xml.Elements("usetime")
                               select new
                               {
                                   mobile_flg = usetime.Element("mobile_flg").Value,
                                   login_id = usetime.Element("login_id").Value,
                                   mgp_nm = usetime.Element("mgp_nm").Value,
                                   inst_date = usetime.Element("inst_date").Value,
                                   access_result = usetime.Element("access_result").Value
                               };

                    result.WarningCount = 0;

                    foreach (var usetime in data)
                    {
                        ApiGetStatisticsUseTime apiRet = new ApiGetStatisticsUseTime();
                        
                        #region 所属情報（アプリ種別）

                        // "TCC", "TCM" and an empty value map to localized labels. Any other value
                        // leaves mobile_flg null.
                        if (usetime.mobile_flg == "TCC")
                        {
                            // TCC
                            apiRet.mobile_flg = DalroVik.Properties.Resources.msg_Statistics_SearchTerminal_tcc;
                        }
                        else if (usetime.mobile_flg == "TCM")
                        {
                            // TCM
                            apiRet.mobile_flg = DalroVik.Properties.Resources.msg_Statistics_SearchTerminal_tcm;
                        }
                        else if (usetime.mobile_flg == "")
                        {
                            apiRet.mobile_flg = DalroVik.Properties.Resources.msg_Statistics_SearchTerminal_none;
                        }

                        #endregion

                        #region 所属情報（ユーザ名）

                        apiRet.login_id = usetime.login_id;

                        #endregion

                        #region 所属情報（グループ）

                        // unit is filled with the login ID, the same value as login_id.
                        apiRet.unit = usetime.login_id;

                        #endregion

                        #region 所属情報（グループ）

                        // An empty group name is shown as the localized "none" label.
                        if (usetime.mgp_nm == "")
                        {
                            apiRet.mgp_nm = DalroVik.Properties.Resources.msg_StatisticsGraph_none;
                        }
                        else
                        {
                            apiRet.mgp_nm = usetime.mgp_nm;
                        }

                        #endregion

                        #region 所属情報（時間）

                        // The timestamp is copied as the server's string, with no date parsing.
                        apiRet.time = usetime.inst_date;

                        #endregion

                        #region 所属情報（時間）
                        // access_result is copied unchanged into inout.
                        apiRet.inout = usetime.access_result;
                        #endregion

                        useTimeList.Add(apiRet);
                    }
                }
                catch
                {
                    // Covers XML parse errors and missing child elements. The file read above is
                    // outside this try and falls to the outer catch.
                    result.ErrorCode = -2006;
                    return result;
                }

                result.ErrorCode = 0;
            }
            catch
            {
                // Any other failure, such as reading the extracted file, reports -2999.
                result.ErrorCode = -2999;
                return result;
            }
            finally
            {
                // The finally block runs on every return above, including the early ones.
                if (resp != null)
                {
                    resp.Close();
                }
                // zipInfo is set only once extraction starts, so the folder is deleted and removed
                // from tempFileList only when it may exist.
                if (zipInfo != null)
                {
                    DeleteFolderAndFile(zipInfo.ExtractFolder);
                    this.tempFileList.Remove(zipInfo.ExtractFolder);
                }
            }
            return result;
        }
    }
}
