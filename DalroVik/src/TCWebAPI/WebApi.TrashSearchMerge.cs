/*
 * Talks to the trash box and mobile sync parts of the server. CleanUpTrashBox,
 * SearchFolderTrashBox and SearchFileTrashBox post to api/api_trash_box.php and, on failure, set
 * CustomErrorMessage from the RetCode. When _useException is set, each throws WebApiException
 * unless ErrorCode is 0 and RetCode is 0 or 800. The two message builders fill the ■name■ and
 * ■object■ placeholders of one resource string. SyncMobileDocument_XMLMerge checks that the file
 * exists and is not in the trash, zips the upload and posts a merge request.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Security.Cryptography;

using Ionic.Zip;
using Ionic.Zlib;


namespace TCWebAPI
{
    using _TCWA = TCWebAPI.WebApi;

    //--------------------------------------------------------
    //ゴミ箱関係
    //--------------------------------------------------------
    public partial class WebApi
    {
        ///////////////////////////////////////////////////////////////////
        ///
        ///		CleanUpTrashBox      (ゴミ箱整理処理）
        ///
        ///////////////////////////////////////////////////////////////////
        internal WebApiRetern CleanUpTrashBox(string projectID, ref List<Class_cls.Val_LViewFile> retList) {

            string respStr = null;

            NameValueCollection ret = new NameValueCollection();
            ret.Add("p", "pc");
            ret.Add("method", "cleanUpTrashBox");

            ret.Add("project_cd", projectID);

            WebApiRetern result = AdminApiCall(ret, "api/api_trash_box.php", ref respStr);

            // The returned list is parsed for RetCode 0, 800 and 810, so callers get the affected
            // entries on these codes too.
            if ((result.RetCode == 0) || (result.RetCode == 800) || (result.RetCode == 810))
            {
                GetApiTrashListPhp(respStr, result, ref retList);
            }

            if (result == null || !result.NoError())
            {
                // A 504 Gateway Timeout gets its own message. Every other failure is looked up by
                // RetCode.
                if (result.StatusCode == System.Net.HttpStatusCode.GatewayTimeout)
                {
                    // タイムアウト（504）はタイムアウト用のエラーメッセージ
                    result.CustomErrorMessage = DalroVik.Properties.Resources.msg_TrashBox_Timeout;
                }
                else
                {
                    result.CustomErrorMessage = GetCustomErrorMessageTrash(result.RetCode);
                }
            }

            // RetCode 810 still fills the list but throws when exceptions are on, because only 0
            // and 800 pass. For example, ErrorCode 0 with RetCode 810 throws, while RetCode 800
            // returns normally.
            if (_useException)
            {
                if (result.ErrorCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
                else
                {
                    if (result.RetCode != 0 && result.RetCode != 800)
                    {
                        throw new WebApiException(result.ErrorStr, result);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// ゴミ箱に同名のフォルダが存在していた場合
        /// </summary>
        /// <param name="objectName"></param>
        private string CreateTrashFolderMessage(string objectName)
        {
            // 存在しているゴミ箱の情報を取得して、再度表示する
            string message = null;

            // Both placeholders are replaced, and the object is always the folder label.
            message = DalroVik.Properties.Resources.msg_warning_ExistsInTrashBox.Replace("■name■", objectName);
            message = message.Replace("■object■", DalroVik.Properties.Resources.folder2);

            return message;
        }

        /// <summary>
        /// ゴミ箱に同名のファイルが存在していた場合
        /// </summary>
        /// <param name="lvFileList"></param>
        private string CreateTrashFileMessage(List<Class_cls.Val_LViewFile> lvFileList)
        {
            // 存在しているゴミ箱の情報を取得して、再度表示する
            string message = DalroVik.Properties.Resources.msg_warning_ExistsInTrashBox;

            // 今の処理では一つの親ファイルしか上がってこない。
            // ほかのエラーメッセージのフォーマットと合わせるためforeachにしています。
            foreach (Class_cls.Val_LViewFile lv in lvFileList)
            {
                message = message.Replace("■name■", lv.FilePath);
                // LstClass "0" picks the file label and any other value the folder label. Only the
                // first list entry is used because of the break. An empty list leaves both
                // placeholders in the message.
                message = message.Replace("■object■", (lv.LstClass == "0" ? DalroVik.Properties.Resources.file : DalroVik.Properties.Resources.folder2));

                break;
            }

            return message;
        }

        ///////////////////////////////////////////////////////////////////
        ///
        ///		SearchFolderTrashBox      (ゴミ箱フォルダ検索）
        ///
        ///////////////////////////////////////////////////////////////////
        public WebApiRetern SearchFolderTrashBox(
            string projectID,       /* (I) プロジェクトID */
            string folderPath      /* (I) フォルダのパス */
        ) {

            string respStr = null;

            NameValueCollection ret = new NameValueCollection();
            ret.Add("p", "pc");
            ret.Add("method", "SearchFolderFromTrashBox");

            ret.Add("project_cd", projectID);
            // The folder is sent by path (category_nm), not by ID.
            ret.Add("category_nm", folderPath);

            WebApiRetern result = AdminApiCall(ret, "api/api_trash_box.php", ref respStr);

            if (result == null || !result.NoError())
            {
                // 906 means the folder already exists in the trash and gets the specific message.
                // Other codes use the generic trash lookup.
                if (result.RetCode == 906)
                {
                    // ゴミ箱に同じファイル、フォルダがあったメッセージに変換する。
                    result.CustomErrorMessage = CreateTrashFolderMessage(folderPath);
                }
                else
                {
                    result.CustomErrorMessage = GetCustomErrorMessageTrash(result.RetCode);
                }
            }

            if (_useException)
            {
                if (result.ErrorCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
                else
                {
                    if (result.RetCode != 0 && result.RetCode != 800)
                    {
                        throw new WebApiException(result.ErrorStr, result);
                    }
                }
            }
            return result;
        }

        ///////////////////////////////////////////////////////////////////
        ///
        ///		SearchFileTrashBox      (ゴミ箱ファイル検索）
        ///
        ///////////////////////////////////////////////////////////////////
        internal WebApiRetern SearchFileTrashBox(
            string projectID,       /* (I) プロジェクトID */
            List<Class_cls.Val_LViewFile> listViewList) /* (I) 削除するファイルのパス */ 
        {

            string respStr = null;

            NameValueCollection ret = new NameValueCollection();
            ret.Add("p", "pc");
            ret.Add("method", "SearchFileFromTrashBox");

            ret.Add("project_cd", projectID);
            
            // 削除するファイルのパスをコレクションに設定する
            for(int i = 0; i < listViewList.Count; i++)
            {
                // Each file sends a pair of parameters with the same index, e.g. category_cd[0]
                // with org_nm[0]. An empty list sends only the project.
                ret.Add("category_cd[" + i.ToString() + "]", listViewList[i].FoldeID);
                ret.Add("org_nm[" + i.ToString() + "]", listViewList[i].OrgFileNM);
            }

            WebApiRetern result = AdminApiCall(ret, "api/api_trash_box.php", ref respStr);

            if (result == null || !result.NoError())
            {
                // 907 is the file counterpart of 906 and builds the message from the first list
                // entry.
                if (result.RetCode == 907)
                {
                    result.CustomErrorMessage = CreateTrashFileMessage(listViewList);
                }
                else
                {
                    result.CustomErrorMessage = GetCustomErrorMessageTrash(result.RetCode);
                }
            }

            if (_useException)
            {
                if (result.ErrorCode != 0)
                {
                    throw new WebApiException(result.ErrorStr, result);
                }
                else
                {
                    if (result.RetCode != 0 && result.RetCode != 800)
                    {
                        throw new WebApiException(result.ErrorStr, result);
                    }
                }
            }
            return result;
        }

        ///////////////////////////////////////////////////////////////////
        ///
        ///		SyncMobileDocument_XMLMerge()
        ///
        ///////////////////////////////////////////////////////////////////
        public WebApiRetern SyncMobileDocument_XMLMerge(
            string projectId,
            string fileId,
            UploadFile file,
            ref TerioAdminFile syncFile
        )
        {
            List<TerioAdminFile> files = new List<TerioAdminFile>();

            //TCC/TCMドキュメント情報取得
            var result = GetAdminFile(projectId, null, files);

            // Failures from the file list are returned as they are, before any sync work starts.
            if (!result.NoError()) return result;

            WebApiRetern apiResult = new WebApiRetern();


            //同期ファイル情報検索
            syncFile = files.Find(x => x.ID.ToString() == fileId);

            //存在しなければ特定のエラーを返す
            if (syncFile == null)
            {
                // syncFile is matched by comparing each file's ID as a string to fileId. When
                // nothing matches, the method returns ErrorCode 0 with RetCode 9500, so callers
                // must check RetCode, not just ErrorCode.
                apiResult.ErrorCode = 0;
                apiResult.RetCode = 9500;
                return apiResult;
            }

            //ゴミ箱リスト取得
            List<Class_cls.Val_LViewFile> trashList = new List<Class_cls.Val_LViewFile>();
            result = GetTrashList(projectId, ref trashList);

            if (!result.NoError()) return result;

            //ゴミ箱にあるか
            if (0 <= trashList.FindIndex(x => x.FileId == fileId))
            {
                //存在する場合は特定のエラーを返す
                apiResult.ErrorCode = 0;
                // The file is in the trash. This is reported the same way as above, with ErrorCode
                // 0 and RetCode 9080.
                apiResult.RetCode = 9080;
                return apiResult;
            }


            //送信ファイルにサーバー側のフォルダ情報などを設定する
            file.FolderId = syncFile.FolderId;
            // This changes the caller's UploadFile. The server name gets an xml extension, e.g.
            // "report.tcm" becomes "report.xml".
            file.ServerSideName = Path.ChangeExtension(syncFile.Name, "xml");



            //送信ファイル情報をzip圧縮する
            List<UploadFile> uploadFiles = new List<UploadFile>();

            uploadFiles.Add(file);

            string zipPath = "";

            // Any nonzero return from the zip builder stops the method with -2999 before a request
            // is sent.
            if (MakeUploadZip(uploadFiles, ref zipPath) != 0)
            {
                //zip圧縮に失敗したら特定のエラーを返す
                apiResult.ErrorCode = -2999;
                apiResult.CustomErrorMessage = DalroVik.Properties.Resources.err_Sync_ZipCompression;

                return apiResult;
            }


            //TCM同期ファイルへのマージリクエストを送信する
            HttpWebResponse resp = null;

            string uri = "operation/operation_mobile_synchronize.php";

            NameValueCollection pra = new NameValueCollection();

            pra.Add("p", "pc");
            pra.Add("method", "merge");
            pra.Add("project_cd", projectId);
            // These two values come from the syncFile lookup assigned to file above.
            pra.Add("category_cd", file.FolderId);      //サーバー側フォルダIDは先の戻り値から設定されます
            pra.Add("fil_nm", file.ServerSideName);     //サーバー側ファイル名は先の戻り値から設定されます

            // The zip is sent as the form field "upload_file". RetCode is forced to 0 on a true
            // return. On false, apiResult is returned as AccesPageWithUpload left it.
            if (AccesPageWithUpload(pra, uri, zipPath, apiResult, ref resp, "upload_file"))
            {
                apiResult.RetCode = 0;
            }

            return apiResult;
        }
    }
}
