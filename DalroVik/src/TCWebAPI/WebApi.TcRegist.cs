/*
 * Registers a file with the server through the tcRegist method on api/api_tcregist.php. The call
 * is repeated once per second until RetCode is 0 or the retry budget is used up. The folder path
 * is sent with forward slashes and only the file name of the local path is sent. The server's
 * response is logged when the log level is 5 or higher.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Threading;
using DalroVik;

namespace TCWebAPI
{
    using _TCWA = TCWebAPI.WebApi;

    public partial class WebApi
    {

        ///////////////////////////////////////////////////////////////////
        ///
        ///		SetTcRegistFile()
        ///
        ///////////////////////////////////////////////////////////////////
        public WebApiRetern SetTcRegistFile(
            string tcRegistId,
            Form_main.TcRegistListInfo registDoc)
        {
            // This uses the chunk-download retry setting. Because i runs from 0 while i <=
            // iRetryMax, up to iRetryMax + 1 calls are made, e.g. a setting of 3 allows 4
            // attempts.
            int iRetryMax = Class_fuc.GetChunkDownloadRetryCount();
            WebApiRetern result = new WebApiRetern();

            int i;

            #region TCRegist

            i = 0;
            WebHeaderCollection resHeader = null;
            NameValueCollection param = new NameValueCollection();
            string respStr = null;
            while (true)
            {
                if (i > iRetryMax)
                {
                    // リトライ回数を超えた場合
                    // サーバーのデッドロック・過負荷状態・ダウンロード回数不足を想定
                    result.ErrorCode = -2017;

                    // カスタムメッセージに結果を格納する（呼び出し元で利用）
                    result.CustomErrorMessage = DalroVik.Properties.Resources.error_DownloadPreparation + "(" + result.RetCode.ToString() + ")";
                    // The message includes the RetCode of the last attempt, e.g. "(500)" if the
                    // last call returned 500.
                    return result;
                }
                // 送信データをセットする
                param.Clear();
                param.Add("p", "pc");
                param.Add("method", "tcRegist");
                param.Add("tcRegistId", tcRegistId);
                param.Add("project_cd", registDoc.projectId);
                param.Add("category_cd", registDoc.folderId);
                // Windows separators are turned into forward slashes, e.g. "a\b" becomes "a/b".
                param.Add("path", registDoc.relativeFolderPath.Replace("\\", "/"));
                param.Add("file_name", System.IO.Path.GetFileName(registDoc.filePath));
                resHeader = new WebHeaderCollection();
                // result is replaced by each attempt, so the value returned is always from the
                // latest call.
                result = AdminApiCall(param, "api/api_tcregist.php", ref respStr, ref resHeader, true);
                // ログ書き出し
                if (CloudClass.IniSettings.UseLog >= 5)
                {
                    result.XML = respStr;
                    result.WriteLog("");
                }
                if (result.RetCode == 0)
                {
                    // 成功したのでループを抜ける
                    break;
                }
                else
                {
                    // ダウンロード回数が不足している場合
                    Thread.Sleep(1000);
                }
                // The counter grows only after a failed attempt, following the one-second pause.
                i++;
            }
            #endregion

            // resHeader gets a new collection before every call, so this branch is reached only if
            // AdminApiCall sets it to null.
            if (resHeader == null)
            {
                result.ErrorCode = -2999;
                return result;
            }

            return result;
        }

    }
}
