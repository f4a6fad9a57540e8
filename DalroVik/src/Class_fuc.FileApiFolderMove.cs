/*
 * Wraps calls on the shared _WebApi client for DWG, raw-data and drag-and-drop uploads, file
 * search, delete, copy, move, lock and status queries, and folder create, delete and move. Each
 * wrapper turns the client's WebApiRetern into a bool or UploadResult and, in most cases, copies
 * ErrorStr into a ref message string only on failure. The folder-level methods (Set_NewFolder,
 * Set_DeleteFolder, Set_MoveFolder) build on these wrappers and on helpers such as
 * GetAPI_SearchFolder and Set_FolderOrverwrite. After the server call succeeds, they also update
 * the in-memory caches localProject.TFolder_lst and localProject.FolTUFile_lst, so the folder tree
 * stays in step with the server without a reload. The Begin* wrappers hand back an int handle
 * through a ref parameter, and the handle-taking wrappers pass such a handle on to the client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Win32;
using WebAPI;
using TCAPI = WebAPI;
using TCWebAPI;
using DalroVik;
using DalroVik.fol_kanri;
using Properties = DalroVik.Properties;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;

/// <summary>
/// TerioCloudClient 関連の業務クラス
/// </summary>

partial class Class_fuc
{
    #region 変数・プロパティー

    #endregion

    #region UploadObject
    /// <summary>
    /// DWGファイル登録
    /// </summary>
    public static CloudClass.UploadResult GetAPI_FileUpload_dwg(string ProjectID, List<UploadFile> uploadFile_lst, List<string> UP_LST,ref string E_MSG,string dwgLogName,string group_ident_str,bool last_upd)
    {
        CloudClass.UploadResult upRet;
                
        // DWG information is read once from the list as the caller passed it, before any file is
        // renamed below, and the same reader object is later handed to DwgUpload.
        DwgTool.DwgInfoReader dwgInfo = _WebApi.GetDwgInfo(uploadFile_lst);

        // The log is written before the warning dialog, so it exists even when the user cancels
        // the upload.
        dwgInfo.OutputLog(dwgLogName);

        // The warning appears only when the reader reports a missing file and the user setting for
        // the error dialog is on; in every other case the upload goes ahead despite missing files.
        if (dwgInfo.IsNotFoundFile &&
            Properties.Settings.Default.Env_DwgLog_UserErrorDialog)
        {
            DwgWarning dw = new DwgWarning();
            dw.DwgInfo = dwgInfo;

            // Modal, so the upload waits until the user closes the warning.
            dw.ShowDialog();

            dw.Dispose();

            // Cancel returns before anything is sent to the server and leaves E_MSG untouched; any
            // other result carries on with the upload.
            if (dw.DialogResult == DialogResult.Cancel)
            {
                //送信取消
                return CloudClass.UploadResult.Cancel;
            }
        }


        // Processes pending window messages, such as the repaint after the dialog closes, before
        // the blocking upload call holds the UI thread.
        System.Windows.Forms.Application.DoEvents();

        // Replaces each file's FileName with the UP_LST entry at the same index. If UP_LST is
        // shorter, the remaining files keep their names and extra entries are ignored; for
        // example, 3 files with 2 names rename files 0 and 1 and leave file 2 as it was.
        for (int i = 0; i < uploadFile_lst.Count; i++)
        {
            UploadFile upFile = uploadFile_lst[i];

            if (i < UP_LST.Count)
            {
                upFile.FileName = UP_LST[i];
            }
            
            // Writing the item back makes the rename stick even if UploadFile is a value type,
            // where changing the local copy alone would not reach the list.
            uploadFile_lst[i] = upFile;
        }       

        // The renamed list is sent together with DWG info gathered from the names before the
        // rename; last_upd and group_ident_str are passed through unchanged.
        WebApiRetern _r_ = _WebApi.DwgUpload(ProjectID, dwgInfo, uploadFile_lst, group_ident_str,last_upd);
        if (_r_.NoError())
        {
            upRet = CloudClass.UploadResult.Success;
        }
        else
        {
            upRet = CloudClass.UploadResult.Fail;
            // E_MSG is written only on failure, so on success it keeps whatever the caller passed
            // in.
            E_MSG = _r_.ErrorStr;
        }

        return upRet;
    }

    /// <summary>
    /// 生データファイル登録
    /// </summary>
    public static bool GetAPI_FileUploadRawData(string ProjectID, List<RawDataUpload.TerioRawDataUploadFile> uploadFile_lst,ref string errorMessage_)
    {
        bool ret = false;

        // Same pattern as the other wrappers: false plus the client's ErrorStr on failure, true
        // with errorMessage_ left unchanged on success.
        WebApiRetern _r_ = _WebApi.FileUploadRawData(ProjectID, uploadFile_lst);
        if (_r_.NoError())
        {
            ret = true;
        }
        else
        {
            errorMessage_ = _r_.ErrorStr;
        }

        return ret;
    }

    /// <summary>
    /// ドラッグアンドドロップファイル登録　台帳生データ登録後の情報を返す
    /// </summary>
    public static bool GetAPI_FileUpload_TcRegist(Form_main.TcRegistListInfo upFile, ref string errorMessage, ref string tcRegistId)
    {
        bool ret = false;
        // tcRegistId is passed by ref to the client call, which may set it; only the returned bool
        // says whether the call reported no error.
        WebApiRetern _r_ = _WebApi.FileUploadChunk_TcRegist(upFile, ref tcRegistId);
        if (_r_.NoError())
        {
            ret = true;
        }
        else
        {
            errorMessage = _r_.ErrorStr;
        }

        return ret;
    }

    #endregion

    /// <summary>
    /// フォルダ情報取得
    /// </summary>
    public static bool GetAPI_FindFile(string ProjectID, string FolderID, ref List<TCWebAPI.TerioServiceFile> retTSFile_lst,ref string E_MSG)
    {
        bool ret = false;

        // The client fills the caller's retTSFile_lst; Set_DeleteFolder and Set_MoveFolder pass a
        // fresh list each time they call this.
        WebApiRetern _r_ = _WebApi.FindFolderFile(ProjectID, FolderID, retTSFile_lst);
        if (_r_.NoError())
        {
            ret = true;
        }
        else
        {
            E_MSG = _r_.ErrorStr;
        }

        return ret;
    }

    /// <summary>
    /// 生データファイル情報取得
    /// </summary>
    public static bool GetAPI_FindRawData(string ProjectID, string groupId, string FolderID, ref List<TCWebAPI.TerioServiceFile> retTSFile_lst, ref string E_MSG)
    {
        bool ret = false;

        List<TerioRawData> rawDataList = new List<TerioRawData>();
        // Raw data is first collected into a local list with ManageMode.OFF and no filter value,
        // then converted below.
        WebApiRetern _r_ = _WebApi.GetRawData(ProjectID, groupId, FolderID, null, TerioRawData.ManageMode.OFF, rawDataList);
        if (_r_.NoError())
        {
            // Each raw-data record becomes a TerioServiceFile appended to the caller's list, which
            // is not cleared here. On failure nothing is appended.
            foreach (TerioRawData rawData in rawDataList)
            {
                retTSFile_lst.Add(new TerioServiceFile(rawData));
            }

            ret = true;
        }
        else
        {
            E_MSG = _r_.ErrorStr;
        }

        return ret;
    }

    /// <summary>
    /// ファイル削除
    /// </summary>
    public static bool GetAPI_DeleteFile(string ProjectID, List<string> DelFileID_lst, List<string> FolderID_lst,
            ref List<TCWebAPI.TerioServiceFile> retTSFile_lst, ref string E_MSG, bool delFlg)
    {
        bool ret = false;

        WebApiRetern _r_ = _WebApi.DeleteFile(ProjectID, DelFileID_lst, FolderID_lst, delFlg, retTSFile_lst);
        if (_r_.NoError())
        {
            ret = true;
        }
        else
        {
            // Return codes 908 and 909 are shown with the resource texts msg_MovedTrash and
            // msg_FileDeleted instead of the server's error string; every other code uses
            // ErrorStr.
            switch (_r_.RetCode)
            {
                case 908:
                    E_MSG = Properties.Resources.msg_MovedTrash;
                    break;
                case 909:
                    E_MSG = Properties.Resources.msg_FileDeleted;
                    break;
                default:
                    E_MSG = _r_.ErrorStr;
                    break;
            }
        }

        return ret;
    }

    /// <summary>
    /// ファイル移動
    /// </summary>
    public static bool GetAPI_BeginMoveFile(string ProjectID, List<TCWebAPI.TerioServiceFile> MoveTSFile_lst,
                ref int handle, ref List<TCWebAPI.TerioServiceFile> retTSFile_lst, ref string E_MSG)
    {
        bool ret = false;

        // The client sets handle by ref and may add entries to retTSFile_lst; this wrapper only
        // reports success and copies the error text.
        WebApiRetern _r_ = _WebApi.BeginMoveFile(ProjectID, MoveTSFile_lst, ref handle, retTSFile_lst);
        if (_r_.NoError())
        {
            ret = true;
        }
        else
        {
            E_MSG = _r_.ErrorStr;
        }

        return ret;
    }

    /// <summary>
    /// ファイルコピー
    /// </summary>
    public static bool GetAPI_BeginCopyFile(string ProjectID, List<TCWebAPI.TerioServiceFile> CopyTSFile_lst,
            ref int handle, ref List<TCWebAPI.TerioServiceFile> retTSFile_lst, ref string E_MSG)
    {
        bool ret = false;

        WebApiRetern _r_ = _WebApi.BeginCopyFile(ProjectID, CopyTSFile_lst, ref handle, retTSFile_lst);
        if (_r_.NoError())
        {
            ret = true;
        }
        else
        {
            E_MSG = _r_.ErrorStr;
        }

        return ret;
    }

    /// <summary>
    /// ファイルロック
    /// </summary>
    public static bool GetAPI_LockFile(string ProjectID, List<TCWebAPI.TerioServiceFile> LockTSFile_lst,
              ref List<TCWebAPI.TerioServiceFile> retTSFile_lst, ref string E_MSG)
    {
        bool ret = false;

        WebApiRetern _r_ = _WebApi.LockFile(ProjectID, LockTSFile_lst, retTSFile_lst);
        if (_r_.NoError())
        {
            ret = true;
        }
        else
        {
            E_MSG = _r_.ErrorStr;
        }
        return ret;
    }

    /// <summary>
    /// ファイルアンロック
    /// </summary>
    public static bool GetAPI_UnLockFile(string ProjectID, List<TCWebAPI.TerioServiceFile> unLockTSFile_lst,
                  ref List<TCWebAPI.TerioServiceFile> retTSFile_lst, ref string E_MSG)
    {
        bool ret = false;

        WebApiRetern _r_ = _WebApi.UnLockFile(ProjectID, unLockTSFile_lst, retTSFile_lst);
        if (_r_.NoError())
        {
            ret = true;
        }
        else
        {
            E_MSG = _r_.ErrorStr;
        }

        return ret;
    }

    /// <summary>
    /// ファイル変換状態取得
    /// </summary>
    public static bool GetAPI_ConvertStaut(int uploadid, ref List<TCWebAPI.ConvertStatus> retCStatus_lst, ref string E_MSG)
    {
        bool ret = false;
        // E_MSG is never assigned in this method, so on failure the caller sees only false.
        WebApiRetern _r_ = _WebApi.GetConvertStaut(uploadid, retCStatus_lst);
        if (_r_.NoError())
        {
            ret = true;
        }

        return ret;

    }

    /// <summary>
    /// サーバ処理中のファイル情報を取得
    /// </summary>
    public static bool GetAPI_AsyncFile(int handle, ref List<TCWebAPI.TerioServiceFile> retTSFile_lst, ref string E_MSG)
    {
        bool ret = false;
        // As with the conversion status query, the only failure signal is the false return; E_MSG
        // is not written.
        WebApiRetern _r_ = _WebApi.GetAsyncFileResult(handle, retTSFile_lst);
        if (_r_.NoError())
        {
            ret = true;
        }

        return ret;
    }

    /// <summary>
    /// サーバ処理中のステータス取得
    /// </summary>
    public static bool GetAPI_CompleteFile(int handle, ref int compCnt, ref int allCnt, ref string E_MSG)
    {
        bool ret = false;
        // The client writes the completed and total counts into compCnt and allCnt; E_MSG is not
        // written.
        WebApiRetern _r_ = _WebApi.GetCompleteFile(handle, ref compCnt, ref allCnt);
        if (_r_.NoError())
        {
            ret = true;
        }

        return ret;
    }

    /// <summary>
    /// サーバで新規フォルダ作成。作成したフォルダをプロジェクトフォルダリストに追加
    /// </summary>
    public static bool Set_NewFolder(string ProjectID, List<string> add_name_lst, ref List<TerioFolder> folderList,
                                     bool Overwrite_flg, ref string E_MSG,bool isDeliveryFolder = false)
    {
        bool ret = false;

        object syncObj_FolTUFile = new object();

        lock (syncObj_FolTUFile)
        {
            // These five lists are parallel. Index i in _name, _detail, _delivery, myFol and
            // _owner describes the same new folder, so they must always be added to together
            // because CreateFolder receives them side by side.
            List<string> _name = new List<string>();       // 新規FOLNM
            List<string> _detail = new List<string>();      // 新規FOLDETAIL
            List<string> _delivery = new List<string>();    // 新規FOLDELIVERY
            List<int> myFol = new List<int>();              // マイフォルダ
            List<string> _owner = new List<string>();       // マイフォルダ ログインユーザ
            List<string> mkForderFailed_Pathlist = new List<string>();       // 作成失敗したフォルダ名

            for (int i = 0; i < add_name_lst.Count; i++)
            {
                // localName is passed by ref to Set_FolderOrverwrite below, which may rewrite it
                // before it is queued for creation.
                string localName = add_name_lst[i];                           // 作成するディレクトリ名

                // ルートフォルダ取得
                string rootFolderID = Get_rootFolderID_name(localName); 
                string rootFol_MSG = "";

                List<TCWebAPI.TerioServiceFolder> retTSFol_lst = new List<TerioServiceFolder>();

                // ルートフォルダを取得でき、リストに存在しているかを判定
                if (GetAPI_SearchFolder(ProjectID, rootFolderID, TerioFolder.WithRawData.ON, ref retTSFol_lst, ref rootFol_MSG))
                {
                    // The root folder must appear in its own search result by Id; otherwise the
                    // name is put on the failure list and no server folder is created for it.
                    if (retTSFol_lst.Find(x => x.Id == rootFolderID) != null)
                    {
                        string edd_MSG="";

                        // 更新フォルダか同期リストへの追加可否の判定
                        if (Set_FolderOrverwrite(ProjectID, retTSFol_lst, ref localName, Overwrite_flg, ref edd_MSG))
                        {
                             // Server paths use '/', so Windows separators are converted; for
                             // example "A\B\C" is queued as "A/B/C".
                             _name.Add(localName.Replace("\\", "/"));
                            // Detail and delivery are always empty for folders created here.
                            _detail.Add("");
                            _delivery.Add("");

                            // マイフォルダ判定
                            if (Get_rootFolderNM_name(localName) == _WebApi.LoginId)
                            {
                                // A folder whose root folder name equals the login id is flagged
                                // as a my-folder (1) and owned by the login user; all others get 0
                                // and an empty owner.
                                myFol.Add(1);
                                _owner.Add(_WebApi.LoginId);
                            }

                            else
                            {
                                myFol.Add(0);
                                _owner.Add("");
                            }
                        }
                        else
                        {
                            mkForderFailed_Pathlist.Add(localName);
                        }
                    }
                    else
                    {
                        mkForderFailed_Pathlist.Add(localName);
                    }
                }
                else
                {
                    mkForderFailed_Pathlist.Add(localName);

                    // Only a failed root-folder search writes E_MSG, and later failures overwrite
                    // earlier ones, so the last search error wins. Names rejected by the Id check
                    // or by Set_FolderOrverwrite add no message.
                    E_MSG = rootFol_MSG;
                }
            }

            // サーバに新規フォルダを作成
            if (_name.Count > 0)
            {
                // The delivery variant receives only the names; the detail, delivery, my-folder
                // and owner lists are used only by CreateFolder. Both variants fill folderList.
                WebApiRetern _r_ = isDeliveryFolder ?
                                   _WebApi.CreateDeliveryFolder(ProjectID, _name,folderList) :
                                   _WebApi.CreateFolder(ProjectID, _name, _detail, _delivery, myFol, _owner, folderList);
                
                if (_r_.NoError())
                {
                    ret = true;

                    // Every folder in folderList after the call is added to both caches: to
                    // TFolder_lst as-is, and to FolTUFile_lst as a tree entry built from its id
                    // and path.
                    if (folderList.Count > 0)
                    {
                        // プロジェクトフォルダリストを更新
                        foreach (TerioFolder _fol in folderList)
                        {
                            // プロジェクトフォルダリストに追加
                            Class_fuc.localProject.TFolder_lst.Add(_fol);
                            
                            // フォルダツリー更新用に追加
                            FolTUFile _upfile = new FolTUFile();
                            _upfile.FolID = _fol.Id;
                            // FolNM is the last path segment; for example "P/A/B" gives "B",
                            // because Path.GetFileName on Windows treats '/' as a separator.
                            _upfile.FolNM = Path.GetFileName(_fol.Name);
                            _upfile.FolPath = _fol.Name;
                            localProject.FolTUFile_lst.Add(_upfile);
                        }
                    }
                }
                else
                {
                    E_MSG = _r_.ErrorStr;
                }
            }
        }
        // True only if at least one name passed the checks and the server creation succeeded. If
        // every name is rejected, no server call is made and the result is false.
        return ret;
    }

    /// <summary>
    /// 生データファイル名を更新する
    /// </summary>
    public static bool GetAPI_RenameRawData(List<string> rawDataIdList, List<string> nameFromList, List<string> nameToList, List<TCAPI.TerioRawData> retRawDataList, ref string E_MSG)
    {
        bool ret = false;

        WebApiRetern _r_ = _WebApi.RenameRawData(rawDataIdList, nameFromList, nameToList, retRawDataList);
        if (_r_.NoError())
        {
            ret = true;
        }
        else
        {
            E_MSG = _r_.ErrorStr;
        }

        return ret;
    }

    /// <summary>
    /// サーバでフォルダ削除
    /// </summary>
    public static bool Set_DeleteFolder(string ProjectID, List<string> DelFolderID_lst, 
                                        ref string strMSG,bool delFlg)
    {
        bool ret = false;

        ret = true;

        // Folders are processed in list order, and the loop stops at the first failure with strMSG
        // set. Folders deleted before that failure stay deleted.
        foreach (string delFol in DelFolderID_lst)
        {
            List<TCWebAPI.TerioServiceFolder> retTSFol_lst = new List<TerioServiceFolder>();
            string fol_MSG="";

            // Files are gathered from every folder the search returns for this id, and only then
            // is the folder itself deleted.
            if (GetAPI_SearchFolder(ProjectID, delFol,WebAPI.TerioFolder.WithRawData.ON, ref retTSFol_lst, ref fol_MSG))
            {
                // フォルダ配下のファイルを削除
                List<string> folID = new List<string>();
                List<string> filID = new List<string>();
                string fil_MSG="";
                bool fil_flg = true;

                foreach (TCWebAPI.TerioServiceFolder retTSFol in retTSFol_lst)
                {
                    List<TCWebAPI.TerioServiceFile> retTSFile_lst = new List<TerioServiceFile>();

                    if (GetAPI_FindFile(ProjectID, retTSFol.Id, ref retTSFile_lst,ref fil_MSG))
                    {
                        foreach (TCWebAPI.TerioServiceFile retTSFile in retTSFile_lst)
                        {
                            // folID and filID are parallel, with one folder id per file id. For
                            // example, folder F holding files 10 and 11 gives folID [F, F] and
                            // filID ["10", "11"].
                            folID.Add(retTSFol.Id);
                            filID.Add(retTSFile.ID.ToString());
                        }
                    }
                    else
                    {
                        // A single failed listing stops collection for this folder, and no file or
                        // folder in it is deleted.
                        fil_flg = false;
                        break;
                    }
                }

                if (fil_flg)
                {
                    // When the folders hold no files, the file delete is skipped and the method
                    // goes straight to deleting the folder.
                    if ((folID.Count > 0) && (filID.Count > 0))
                    {
                        string syn_MSG = "";
                        if (!Set_DeleteFile(ProjectID, filID, folID, ref syn_MSG,delFlg))
                        {
                            strMSG = syn_MSG;
                            ret = false;
                            break;
                        }
                    }
                }
                else
                {
                    strMSG = fil_MSG;
                    ret = false;
                    break;
                }

                string fol_MSG1 = "";
                List<TCWebAPI.TerioServiceFolder> retDelFolder_lst = new List<TerioServiceFolder>();

                // The folder delete returns the folders it removed, and those entries are then
                // pruned from the local caches.
                if (GetAPI_DeleteFolder(ProjectID, delFol, ref retDelFolder_lst, ref fol_MSG1,delFlg))
                {
                    // strMSG is overwritten with the completion text after each folder, so a fully
                    // successful run returns true with DeleteComplete in strMSG.
                    strMSG = Properties.Resources.DeleteComplete;

                    object syncObj_FolTUFile = new object();

                    lock (syncObj_FolTUFile)
                    {
                        foreach (TerioServiceFolder retTSFolder in retDelFolder_lst)
                        {
                            // プロジェクトフォルダリストから削除
                            int tfol_ind = localProject.TFolder_lst.FindIndex(x => x.Id == retTSFolder.Id);
                            // FindIndex removes only the first entry with the id from each list;
                            // TFolder_lst is matched on Id and FolTUFile_lst on FolID.
                            if (tfol_ind >= 0) localProject.TFolder_lst.RemoveAt(tfol_ind);

                            // フォルダツリー更新用削除
                            int filfol_ind = localProject.FolTUFile_lst.FindIndex(x => x.FolID == retTSFolder.Id);
                            if (filfol_ind >= 0) localProject.FolTUFile_lst.RemoveAt(filfol_ind);
                        }
                    }
                }
                else
                {
                    strMSG = fol_MSG1;
                    ret = false;
                    break;
                }
            }
            else
            {
                strMSG = fol_MSG;
                ret = false;
                break;
            }
        }

        return ret;
    }


    /// <summary>
    /// サーバ/ローカルフォルダ移動
    /// </summary>
    public static bool Set_MoveFolder(string ProjectID, List<string> fromFolderID_lst, 
                                      string destFolderID, ref List<CloudClass.waitfile> waitfile_lst, ref List<int> handle_lst,
                                      bool Orverwrite_flg, ref string strMSG, ref string trashMSG)
    {
        bool ret = false;
        object syncObj_FolTUFile = new object();

        lock (syncObj_FolTUFile)
        {
            // 移動先を取得
            TCWebAPI.TerioServiceFolder destTSFol = null;
            List<TCWebAPI.TerioServiceFolder> destFID_lst = new List<TerioServiceFolder>();
            string destFID_MSG = "";
            // The bool result is not used; a failed search shows up as an empty or non-matching
            // destFID_lst, and destFID_MSG is reported further down. destFID_lst is also reused as
            // the set of existing destination folders for the name-clash checks.
            GetAPI_SearchFolder(ProjectID, destFolderID,WebAPI.TerioFolder.WithRawData.ON, ref destFID_lst, ref destFID_MSG);

            if (destFID_lst.Count > 0)
            {
                destTSFol = destFID_lst.Find(x => x.Id == destFolderID);
            }

            if (destTSFol != null)
            {
                // Set optimistically, then cleared by treeNG, by fromFolder_flg going false, or by
                // a missing destination.
                ret = true;

                // 移動先フォルダ名
                string destFolderName = destTSFol.Name;

                // Once this flag is false, the remaining source folders are skipped and the method
                // returns false, even if earlier sources were already moved.
                bool fromFolder_flg = true;

                // 移動リストループ
                foreach (string fromFolID in fromFolderID_lst)
                {
                    if (fromFolder_flg)
                    {
                        // After the search, the source subtree is sorted by Name so that parents
                        // come before their children; for example, "P/S" sorts ahead of "P/S/X".
                        List<string> chngFolPath_lst = new List<string>();
                        List<List<TCWebAPI.TerioServiceFile>> treeFile_list = new List<List<TerioServiceFile>>();
                        List<TCWebAPI.TerioServiceFolder> upFol_lst = new List<TerioServiceFolder>();
                        string fromFID_MSG = "";

                        // 移動するフォルダ配下情報取得
                        bool fromFID_flg = GetAPI_SearchFolder(ProjectID, fromFolID, 
                                                               WebAPI.TerioFolder.WithRawData.ON,
                                                               ref upFol_lst, ref fromFID_MSG);

                        // フォルダ名順に並べ替え
                        upFol_lst.Sort((a, b) => string.Compare(a.Name, b.Name));

                        if (fromFID_flg)
                        {
                            // The source folder itself is looked up inside its own subtree result;
                            // if it is missing, the move fails with an empty message.
                            TCWebAPI.TerioServiceFolder nowFol = upFol_lst.Find(x => x.Id == fromFolID);

                            if (nowFol != null)
                            {
                                string from_parentPath = nowFol.Name;

                                string from_parentFolderName = Path.GetFileName(nowFol.Name);

                                string kana = nowFol.Kana;

                                // A path with no directory part is a top-level folder; for
                                // example, "user01" gives an empty directory name. In that case
                                // the whole method returns false at once and leaves strMSG
                                // unchanged.
                                if (string.IsNullOrEmpty(Path.GetDirectoryName(from_parentPath).Replace("\\","/")))
                                {
                                    //移動対象がマイフォルダの場合はスキップ
                                    return false;
                                }

                                List<CloudClass.waitfile> upWFile_lst = new List<CloudClass.waitfile>();

                                // 移動先リストに同じパスがあれば、移動リストから外す
                                string resizeDir = "";
                                bool treeNG = false;
                                foreach (TCWebAPI.TerioServiceFolder upFol in upFol_lst)
                                {
                                    if (fromFolder_flg)
                                    {
                                        string upFolderName = Path.GetFileName(upFol.Name);

                                        // Each subtree entry's Name is overwritten with its new
                                        // parent path, which mutates upFol_lst for the checks that
                                        // follow. resizeDir holds one segment and changes only
                                        // when a same-named destination folder is found.
                                        string new_treePath = destFolderName + resizeDir;

                                        upFol.Name = new_treePath;

                                        chngFolPath_lst.Add(new_treePath);

                                        string existsPath = upFol.Name + @"/" + upFolderName;

                                        // Trace for destination "P/D" and source "P/S" with child
                                        // "P/S/X". The first entry gets "P/D" and looks up
                                        // "P/D/S". If that folder exists with another id,
                                        // resizeDir becomes "/S", and the child then gets "P/D/S"
                                        // and looks up "P/D/S/X".
                                        TCWebAPI.TerioServiceFolder trgTSFol = destFID_lst.Find(x => x.Name == existsPath);

                                        if (trgTSFol != null)
                                        {
                                            // A match that is the source folder itself means the
                                            // source already sits at that destination path, for
                                            // example when it is moved into its current parent.
                                            // The move is cancelled with msg_Sync2Server.
                                            if (trgTSFol.Id == fromFolID)
                                            {
                                                treeNG = true;

                                                // ツリー入れ替えが行われたら、移動を取りやめる
                                                chngFolPath_lst.Remove(new_treePath);
                                                break;
                                            }
                                            else
                                            {
                                                List<TCWebAPI.TerioServiceFile> retTSFile_lst = new List<TerioServiceFile>();
                                                string fol_MSG = "";

                                                // Files already in the same-named destination folder
                                                // are recorded as waitfile entries whose paths are
                                                // built as existsPath/OrgName, with FolID set to the
                                                // source subtree folder's id.
                                                if (GetAPI_FindFile(ProjectID, upFol.Id, ref retTSFile_lst,ref fol_MSG))
                                                {
                                                    retTSFile_lst = Set_FindFileFilter(retTSFile_lst);

                                                    treeFile_list.Add(retTSFile_lst);

                                                    // 先方のサーバフォルダー配下に存在するファイルのため、移動リストから外す
                                                    foreach (TCWebAPI.TerioServiceFile retTSFile in retTSFile_lst)
                                                    {
                                                        CloudClass.waitfile waitFile = new CloudClass.waitfile();
                                                        waitFile.FolID = upFol.Id;
                                                        waitFile.ExistsFilePath = existsPath + @"/" + retTSFile.OrgName;
                                                        waitFile.treeFilePath = existsPath + @"/" + retTSFile.OrgName;
                                                        upWFile_lst.Add(waitFile);
                                                    }
                                                }
                                                else
                                                {
                                                    // A failed listing stops this source. strMSG is not
                                                    // set here, because fol_MSG is local to this block,
                                                    // so the caller gets false with its message
                                                    // unchanged.
                                                    chngFolPath_lst.Clear();
                                                    treeFile_list.Clear();
                                                    fromFolder_flg = false;
                                                }
                                            }

                                            resizeDir = @"/" + upFolderName;
                                        }
                                    }
                                }

                                if (treeNG)
                                {
                                    strMSG = Properties.Resources.msg_Sync2Server;

                                    ret = false;

                                    break;
                                }

                                if (fromFolder_flg)
                                {
                                    

                                    // フォルダ名が移動先にあったら対処法を問い合わせる
                                    string dirName = Path.GetFileName(from_parentPath);

                                    // The default target is destination + "/" + last segment; for
                                    // example, "P/D" and "P/S" give "P/D/S".
                                    string dirTreeName = destFolderName + @"/" + dirName;

                                    string up_treeName = dirTreeName;
                                    string chkOrg_MSG = "";
                                    // Overwrite is forced to true here, and Set_FolderOrverwrite
                                    // may rewrite dirTreeName by ref. A false result stops this
                                    // source with chkOrg_MSG as the message.
                                    if (Set_FolderOrverwrite(ProjectID, destFID_lst, ref dirTreeName, true,ref chkOrg_MSG))
                                    {
                                        // OverWriteが発行された場合ツリー更新
                                        if(up_treeName != dirTreeName)
                                        {
                                            foreach(CloudClass.waitfile wFile in upWFile_lst)
                                            {
                                                // Recorded paths are re-prefixed onto the rewritten
                                                // name by dropping the first up_treeName.Length
                                                // characters. This assumes every path starts with
                                                // up_treeName; for example, "P/D/S/a.dwg" becomes N
                                                // + "/a.dwg" when the name is rewritten to N.
                                                wFile.ExistsFilePath = dirTreeName + wFile.ExistsFilePath.Remove(0, up_treeName.Length);
                                                wFile.treeFilePath = dirTreeName + wFile.treeFilePath.Remove(0, up_treeName.Length);
                                            }
                                        }

                                        // コピー先にディレクトリがあるのかチェック
                                        bool dirName_flg = false;
                                        string targFol_ID = "";

                                        // The existence check ignores case, unlike the exact-match
                                        // lookup after the move.
                                        TCWebAPI.TerioServiceFolder targTSFol = destFID_lst.Find(x => x.Name.ToLower() == dirTreeName.ToLower());

                                        if (targTSFol != null)
                                        {
                                            dirName_flg = true;
                                            targFol_ID = targTSFol.Id;

                                            // 移動対象であり、配下にも存在しない移動先ディレクトリ名
                                            List<string> remDirName_lst = new List<string>();
                                            foreach (TCWebAPI.TerioServiceFolder fTSFol in upFol_lst)
                                            {
                                                if (destFID_lst.Find(x => x.Name.ToLower() == fTSFol.Name.ToLower()) == null)
                                                {
                                                    remDirName_lst.Add(fTSFol.Name);
                                                }
                                            }

                                            if (remDirName_lst.Count > 0)
                                            {
                                                List<TerioFolder> folderList = new List<TerioFolder>();
                                            }
                                        }

                                        // 移動/コピーしたフォルダの詳細情報
                                        List<TCWebAPI.TerioServiceFolder> newUPFol_lst = new List<TCWebAPI.TerioServiceFolder>();
                                        String grp_MSG = "";
                                        String fol_MSG = "";
                                        bool up_flg = false;
                                        if (dirName_flg)
                                        {
                                            // When the target name already exists, the source is
                                            // copied into the destination and then deleted with
                                            // delFlg true. The target folder's subtree is then
                                            // searched again to get its current state.
                                            List<CloudClass.waitfile> cpWFile_lst = new List<CloudClass.waitfile>();

                                            // コピー先にディレクトリがあったら、ディレクトリ配下にコピー
                                            Set_CopyFolder(ProjectID, new List<string> { fromFolID }, destFolderID,
                                                                ref cpWFile_lst, ref handle_lst,
                                                                Orverwrite_flg,
                                                                ref fol_MSG, ref trashMSG);

                                            // A non-empty trash message or copy message ends the
                                            // whole method with false, without setting strMSG.
                                            // Both are checked before the source is deleted, so a
                                            // failed copy leaves the source in place.
                                            if (!string.IsNullOrEmpty(trashMSG))
                                            {
                                                return false;
                                            }

                                            if (!string.IsNullOrEmpty(fol_MSG))
                                            {
                                                return false;
                                            }

                                            // コピー先にディレクトリがあったら、コピー元は削除
                                            Set_DeleteFolder(ProjectID, new List<string> { fromFolID }, ref fol_MSG, true);
                                            
                                            // The Set_DeleteFolder result is not checked. This
                                            // search result alone decides up_flg, and it may
                                            // overwrite fol_MSG.
                                            up_flg = GetAPI_SearchFolder(ProjectID, targFol_ID,
                                                                         WebAPI.TerioFolder.WithRawData.ON,
                                                                         ref newUPFol_lst, ref fol_MSG);                                        
                                        }
                                        else
                                        {
                                            // コピー先に名前が存在していなかったらディレクトリの移動
                                            up_flg = GetAPI_MoveFolder(ProjectID, fromFolID, dirTreeName,
                                                                       ref newUPFol_lst, ref fol_MSG,
                                                                       from_parentPath, kana);
                                        }
                                        
                                        if (up_flg)
                                        {
                                            // The target must be returned under exactly
                                            // dirTreeName. If it is not, the source fails, and
                                            // strMSG gets grp_MSG, which is still empty at this
                                            // point.
                                            TCWebAPI.TerioServiceFolder newDestFol = newUPFol_lst.Find(x => x.Name == dirTreeName);

                                            if (newDestFol != null)
                                            {
                                                // Files found in existing destination folders are
                                                // passed to the caller only after the move or copy
                                                // has succeeded.
                                                if (upWFile_lst.Count > 0)
                                                {
                                                    // 移動先にファイルが存在している場合は、リストに追加
                                                    waitfile_lst.AddRange(upWFile_lst);
                                                }

                                                List<WebAPI.TerioFolder> rem_fol_list = new List<WebAPI.TerioFolder>();
                                                List<WebAPI.TerioGroup> grp_list = new List<WebAPI.TerioGroup>();
                                                // The whole project folder list is reloaded to
                                                // refresh the caches. If the reload fails, the
                                                // caches are left as they were, but the source still
                                                // counts as moved.
                                                if (GetAPI_Folder(ProjectID, rem_fol_list, grp_list, ref grp_MSG).NoError())
                                                {
                                                    // 移動/移動先の配下にあるフォルダ情報を更新
                                                    List<WebAPI.TerioFolder> conFol_list = rem_fol_list.FindAll(x => x.Name == newDestFol.Name || x.Name.StartsWith(newDestFol.Name + "/"));

                                                    // 移動元の配下にあったフォルダ情報を削除
                                                    localProject.TFolder_lst.RemoveAll(x => x.Name == from_parentPath.Replace("\\", "/"));
                                                    // Both the old source subtree and the target subtree
                                                    // are removed before the fresh entries are added,
                                                    // which keeps AddRange from creating duplicates.
                                                    // Appending "/" to the prefix keeps "P/D/S2" from
                                                    // matching "P/D/S".
                                                    localProject.TFolder_lst.RemoveAll(x => x.Name.StartsWith(from_parentPath.Replace("\\", "/") + "/"));

                                                    // 移動先の配下にあったフォルダ情報を削除
                                                    localProject.TFolder_lst.RemoveAll(x => x.Name == newDestFol.Name);
                                                    // The target subtree includes the target itself and
                                                    // every descendant by path; for example, target
                                                    // "P/D/S" covers "P/D/S" and "P/D/S/X".
                                                    localProject.TFolder_lst.RemoveAll(x => x.Name.StartsWith((newDestFol.Name) + "/"));

                                                    // 移動先の配下にあるフォルダ情報を追加
                                                    localProject.TFolder_lst.AddRange(conFol_list);

                                                    // フォルダツリー更新用TUFileデータ
                                                    List<FolTUFile> conFol_upfiles = new List<FolTUFile>();
                                                    foreach (WebAPI.TerioFolder con_fol in conFol_list)
                                                    {
                                                        FolTUFile _upfile = new FolTUFile();
                                                        _upfile.FolID = con_fol.Id;
                                                        _upfile.FolNM = Path.GetFileName(con_fol.Name);
                                                        _upfile.FolPath = con_fol.Name;
                                                        // Tree entries built here start with an empty
                                                        // TUFile_lst.
                                                        _upfile.TUFile_lst = new List<TCWebAPI.TerioUserFile>();
                                                        conFol_upfiles.Add(_upfile);
                                                    }

                                                    // 移動元の配下にあったフォルダ情報を削除
                                                    localProject.FolTUFile_lst.RemoveAll(x => x.FolPath == from_parentPath.Replace("\\", "/"));
                                                    // FolTUFile_lst is pruned by FolPath using the same
                                                    // source and target rules as TFolder_lst above.
                                                    localProject.FolTUFile_lst.RemoveAll(x => x.FolPath.StartsWith(from_parentPath.Replace("\\", "/") + "/"));

                                                    // 移動先の配下にあるフォルダ情報を削除
                                                    localProject.FolTUFile_lst.RemoveAll(x => x.FolPath == newDestFol.Name);
                                                    localProject.FolTUFile_lst.RemoveAll(x => x.FolPath.StartsWith((newDestFol.Name) + "/"));

                                                    // 移動先の配下にあるフォルダ情報を追加
                                                    localProject.FolTUFile_lst.AddRange(conFol_upfiles);
                                                }
                                            }
                                            else
                                            {
                                                fromFolder_flg = false;
                                                strMSG = grp_MSG;
                                            }
                                        }
                                        else
                                        {
                                            fromFolder_flg = false;
                                            strMSG = fol_MSG;
                                        }
                                    }
                                    else
                                    {
                                        fromFolder_flg = false;
                                        strMSG = chkOrg_MSG;
                                    }
                                }
                            }
                            else
                            {
                                strMSG = "";
                                chngFolPath_lst.Clear();
                                treeFile_list.Clear();
                                fromFolder_flg = false;
                            }
                        }
                        else
                        {
                            strMSG = fromFID_MSG;
                            chngFolPath_lst.Clear();
                            treeFile_list.Clear();
                            fromFolder_flg = false;
                        }
                    }
                }

                // 移動に失敗したら false を返す
                if (!fromFolder_flg)
                {
                    // Any failed source turns the whole result false, but earlier sources are not
                    // rolled back.
                    ret = false;
                }
            }
            else
            {
                // This branch also covers a destination search that succeeded but did not return
                // the destination id, in which case the message may be empty.
                strMSG = destFID_MSG;
                ret = false;
            }
        }

        return ret;
    }


    /// <summary>
    /// サーバ/ローカルフォルダ移動(納品)
    /// </summary>
    public static bool Set_MoveFolderDelivery(string ProjectID, List<string> fromFolderID_lst,
                                              string destFolderID, 
                                              bool Orverwrite_flg, ref string strMSG)
    {
        bool ret = false;
        object syncObj_FolTUFile = new object();

        lock (syncObj_FolTUFile)
        {
            // Copy and delete in that order: the source folders are deleted only when the copy
            // call reports success for the list.
            ret = Set_CopyFolderDelivery(ProjectID, fromFolderID_lst, destFolderID, 
                                         Orverwrite_flg,
                                         ref strMSG);

            if (ret)
            {
                // The deletion result becomes the return value, so a failed delete reports the
                // move as failed even though the copy exists.
                // Its success text ("deleted") is no message for the caller, who shows any as a failure.
                string delMSG = "";
                ret = DeleteDeliveryFolder(ProjectID, fromFolderID_lst, TerioRawData.ManageMode.OFF, ref delMSG);
                if (!ret)
                {
                    // strMSG is replaced only when the delete fails; after a successful delete it
                    // keeps whatever the copy wrote.
                    strMSG = delMSG;
                }
            }
        }
        return ret;
    }
}
