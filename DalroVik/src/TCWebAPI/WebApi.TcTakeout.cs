/*
 * Handles server-side folder copies and the "takeout" download of a file.
 * ServiceProjectFolderNormal asks for a copy and returns the wait handle from the
 * X-Teriocloud-WaitHandle header. GetTcTakeoutFile runs three steps on api/api_tctakeout.php:
 * tcTakeoutPrepare, then tcTakeoutDownload in byte ranges written to dstFilePath, then
 * tcTakeoutFinish. Finish is sent after a full download and also on an abort. One retry counter
 * covers the prepare step and every chunk, so failures add up across the whole download. When the
 * final ErrorCode is nonzero, the destination file is deleted.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Specialized;
using System.Net;
using System.Threading;
using System.IO;
using DalroVik;

namespace TCWebAPI
{
    using _TCWA = TCWebAPI.WebApi;

    //--------------------------------------------------------
    //プロジェクト情報関係
    //--------------------------------------------------------
    public partial class WebApi
    {
        ///////////////////////////////////////////////////////////////////
        ///
        ///		サービスプロジェクトフォルダ退避（通常コピー）
        ///
        ///////////////////////////////////////////////////////////////////
        public WebApiRetern ServiceProjectFolderNormal(string srcProjectId_, string srcCategoryId_, string destProjectId_, string destCategoryId_, ref int handle_)
        {
            NameValueCollection ret = new NameValueCollection();
            ret.Add("method", "copy");
            ret.Add("project_cd", srcProjectId_);
            ret.Add("category_cd", srcCategoryId_);
            ret.Add("dest_project_cd", destProjectId_);
            ret.Add("dest_category_cd", destCategoryId_);

            string respStr = null;

            WebHeaderCollection resHeader = null;
            // 退避
            WebApiRetern result = AdminApiCall(ret, "service/service_project_folder_normal.php", ref respStr, ref resHeader, false);

            // handle_ is set to 0 for both a failed call and an unreadable handle, so callers
            // cannot tell these cases apart from the handle alone.
            if (result.NoError())
            {
                // ハンドル取得
                string waithandle = resHeader.Get("X-Teriocloud-WaitHandle");

                try
                {
                    // A GetHandle exception is caught just below and also gives 0.
                    handle_ = this.GetHandle(waithandle);
                }
                catch
                {
                    handle_ = 0;
                }
            }
            else
            {
                handle_ = 0;
            }

            return result;
        }
                
        ///////////////////////////////////////////////////////////////////
        ///
        ///		GetTcTakeoutFile()
        ///
        ///////////////////////////////////////////////////////////////////
        public WebApiRetern GetTcTakeoutFile(
            string projectId,
            string folderId,
            string fileId,
            string dstFilePath
        )
        {
            int iRetryMax = Class_fuc.GetChunkDownloadRetryCount();
            WebApiRetern result = new WebApiRetern();

            int i;

            #region TCTakeoutPrepare

            // i is not reset after this loop. Retries spent here reduce the budget left for the
            // chunk downloads.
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
                    result.CustomErrorMessage = DalroVik.Properties.Resources.msg_tcTakeout_takeoutErrorStatusCrErr;
                    // Only the prepare step failed at this point, so no finish request is sent.
                    return result;
                }
                // 送信データをセットする
                param.Clear();
                param.Add("p", "pc");
                param.Add("method", "tcTakeoutPrepare");

                param.Add("project_cd", projectId);
                param.Add("category_cd", folderId);
                param.Add("fileId", fileId);

                resHeader = new WebHeaderCollection();
                result = AdminApiCall(param, "api/api_tctakeout.php", ref respStr, ref resHeader, true);
                // ログ書き出し

                if (CloudClass.IniSettings.UseLog >= 5)
                {
                    result.XML = respStr;
                    result.WriteLog("");
                }

                // The loop ends on the first RetCode 0. Any other code waits one second and tries
                // again.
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
                i++;
            }
            #endregion

            if (resHeader == null)
            {
                result.ErrorCode = -2999;
                result.CustomErrorMessage = DalroVik.Properties.Resources.msg_tcTakeout_takeoutErrorStatusCrErr;
                return result;
            }

            #region TCTakeoutDownload

            string tcTakeoutId = null;
            string fileSizeStr = null;
            string rangeStr = null;

            tcTakeoutId = resHeader["X-Teriocloud-TcTakeoutId"];
            // The extracted ID is used for every download and finish request that follows.
            string strTcTakeoutId = GetHederStrValue(tcTakeoutId, "tcTakeoutId");

            // This folder is removed with Directory.Delete in the finally block.
            string tempFolder = GetTerioRandomFolderName();
            string tempFile = Path.Combine(tempFolder, strTcTakeoutId);

            fileSizeStr = resHeader["X-Teriocloud-FileSize"];
            string strFileSize = GetHederStrValue(fileSizeStr, "fileSize");
            // ファイルサイズの取得に失敗したら空ファイルを作る

            long iFileSize;
            // A missing or non-numeric size becomes 0. The chunk loop is then skipped, leaving an
            // empty destination file, and finish is still sent.
            if (!long.TryParse(strFileSize, out iFileSize))
            {
                iFileSize = 0;
            }

            long iChunkDownloadSize = Class_fuc.GetChunkDownloadSize();

            long iChunkedFrom;
            long iChunkedTo;

            // 初期化
            iChunkedFrom = 0;
            iChunkedTo = 0;

            FileStream fw = null;
            try
            {
                fw = new FileStream(dstFilePath, FileMode.Create, FileAccess.Write);
                // Ranges are inclusive on the server side, hence the -1 below. For example, size
                // 2500 with chunk size 1000 asks for 0–999, 1000–1999 and 2000–2499.
                while (iChunkedFrom < iFileSize)
                {
                    iChunkedTo = iChunkedFrom + iChunkDownloadSize;
                    if (iChunkedTo > iFileSize)
                    {
                        iChunkedTo = iFileSize;
                    }
                    HttpWebResponse resp = null;

                    while (true)
                    {
                        // This check uses the shared counter, so a download may give up on its
                        // first chunk if the prepare step already used most of the retries.
                        if (i > iRetryMax)
                        {
                            if (resp != null)
                            {
                                resp.Close();
                            }
                            // リトライ回数を超えた場合
                            // サーバーのデッドロック・過負荷状態・ダウンロード回数不足を想定
                            result.ErrorCode = -2017;

                            // ファイルダウンロードの完了OR中も通信結果を取得し、サーバー側とプロトコル接続のクローズ処理を行う必要がある。
                        	// 中断も完了と同じコマンドを送る必要がある（サーバーでダウンロードクレジットの解放をしているため）
                            GetTcTakeoutFileFinish(strTcTakeoutId);

                            // カスタムメッセージに結果を格納する（呼び出し元で利用）
                            result.CustomErrorMessage = DalroVik.Properties.Resources.msg_tcTakeout_takeoutErrorStatusDlErr;
                            // The finally block still runs after this return. Since ErrorCode is
                            // -2017, the partly written destination file is deleted.
                            return result;
                        }
                        param.Clear();
                        param.Add("p", "pc");
                        param.Add("method", "tcTakeoutDownload");

                        param.Add("tcTakeoutId", strTcTakeoutId);
                        param.Add("rangeFrom", iChunkedFrom.ToString());
                        param.Add("rangeTo", (iChunkedTo - 1).ToString());

                        // A false return closes any response, waits one second and spends one
                        // retry.
                        bool ret = AccesPage(param, "api/api_tctakeout.php", result, ref resp, true);
                        // ログ書き出し
                        if (CloudClass.IniSettings.UseLog >= 5)
                        {
                            result.WriteLog("");
                        }
                        if (!ret)
                        {
                            if (resp != null)
                            {
                                resp.Close();
                            }
                            // ダウンロード回数が不足している場合
                            Thread.Sleep(1000);
                            i++;
                            continue;
                        }
                        resHeader = new WebHeaderCollection();
                        // The variable is reused to hold the result header of this chunk request.
                        tcTakeoutId = resp.Headers["X-Teriocloud-Result"];
                        result.RetCode = this.GetRetcode(tcTakeoutId);
                        // A chunk whose result code counts as an error is also retried after one
                        // second.
                        if (!result.IsError())
                        {
                            break;
                        }
                        else
                        {
                            if (resp != null)
                            {
                                resp.Close();
                            }
                            Thread.Sleep(1000);
                            i++;
                            continue;
                        }
                    }

                    // ヘッダーの読み出し（文字列の解析）
                    resHeader = resp.Headers;
                    tcTakeoutId = resHeader["X-Teriocloud-TcTakeoutId"];
                    GetHederStrValue(tcTakeoutId, "tcTakeoutId");
                    fileSizeStr = resHeader["X-Teriocloud-FileSize"];
                    GetHederStrValue(fileSizeStr, "fileSize");
                    rangeStr = resHeader["X-Teriocloud-Range"];
                    GetHederStrValue(rangeStr, "range");

                    Stream st = resp.GetResponseStream();
                    int i_len = 0;
                    // The body is copied in 1024-byte blocks straight into the destination file.
                    byte[] buff = new byte[1024];
                    int iRead = 0;
                    int cnt = 0;

                    while ((iRead = st.Read(buff, 0, buff.Length)) != 0)
                    {
                        fw.Write(buff, 0, iRead);
                        cnt++;
                        i_len += iRead;
                    }
                    st.Close();
                    resp.Close();

                    // The position advances by the bytes actually read, so a short chunk makes the
                    // next request start at the first missing byte.
                    if (i_len == 0)
                    {
                        // An empty body also uses up one retry. A server that keeps sending
                        // nothing therefore ends in -2017 instead of looping forever.
                        i++;
                    }
                    iChunkedFrom = iChunkedFrom + i_len;
                }
                // The finish step's result replaces result. If finish runs out of retries, its
                // -2017 causes the completed file to be deleted.
                result = GetTcTakeoutFileFinish(strTcTakeoutId);
            }
            catch
            {
                // This covers failures such as being unable to create dstFilePath and errors while
                // reading a stream. Finish is still sent.
                result.ErrorCode = -2999;

                // ファイルダウンロードの完了OR中も通信結果を取得し、サーバー側とプロトコル接続のクローズ処理を行う必要がある。
                // 中断も完了と同じコマンドを送る必要がある（サーバーでダウンロードクレジットの解放をしているため）
                GetTcTakeoutFileFinish(strTcTakeoutId);

                // カスタムメッセージに結果を格納する（呼び出し元で利用）
                result.CustomErrorMessage = DalroVik.Properties.Resources.msg_tcTakeout_takeoutErrorStatusDlErr;
            }
            finally
            {
                if (fw != null)
                {
                    // The stream is closed before the delete below, so the file is no longer held
                    // open.
                    fw.Dispose();
                }

                // 念のためダウンロードフォルダを削除しておく
                Directory.Delete(tempFolder);

                // 正常でない場合はファイルを削除しておく
                if (result.ErrorCode != 0)
                {
                    // Every nonzero ErrorCode removes the destination, including -2017 from the
                    // finish step.
                    File.Delete(dstFilePath);        // 書き込み個々のファイルを削除
                }
            }
            #endregion
            return result;
        }

        ///////////////////////////////////////////////////////////////////
        ///
        ///		GetTcTakeoutFileFinish()
        ///
        ///////////////////////////////////////////////////////////////////
        public WebApiRetern GetTcTakeoutFileFinish(string tcTakeoutId)
        {
            // Uses the same retry pattern as the other steps: up to iRetryMax + 1 calls with one
            // second between them. It returns the last server result or -2017.
            WebApiRetern result = new WebApiRetern();

            #region 終了ステータスの取得
            int i = 0;

            WebHeaderCollection resHeader = null;
            NameValueCollection ret = new NameValueCollection();
            string respStr = null;
            int iRetryMax = Class_fuc.GetChunkDownloadRetryCount();

            i = 0;
            while (true)
            {
                if (i > iRetryMax)
                {
                    // リトライ回数を超えた場合
                    // サーバーのデッドロック・過負荷状態・ダウンロード回数不足を想定
                    result.ErrorCode = -2017;

                    // カスタムメッセージに結果を格納する（呼び出し元で利用）
                    result.CustomErrorMessage = DalroVik.Properties.Resources.error_DownloadingRetrying;
                    return result;
                }
                ret.Clear();
                ret.Add("p", "pc");
                ret.Add("method", "tcTakeoutFinish");

                // サーバーから戻ってきたtcTakeoutIdの指定
                ret.Add("tcTakeoutId", tcTakeoutId);

                // Cleared before each attempt, so a logged response never carries text from a
                // previous attempt.
                respStr = null;
                resHeader = new WebHeaderCollection();
                result = AdminApiCall(ret, "api/api_tctakeout.php", ref respStr, ref resHeader, true);
                // ログ書き出し
                if (CloudClass.IniSettings.UseLog >= 5)
                {
                    result.XML = respStr;
                    result.WriteLog("");
                }
                // Only RetCode 0 ends the loop. Every other code, including a non-error warning,
                // is retried.
                if (result.RetCode == 0)
                {
                    // 終了したのでループを抜ける
                    break;
                }
                else
                {
                    Thread.Sleep(1000);
                }
                i++;
            }
            #endregion

            return result;
        }

    }
}
