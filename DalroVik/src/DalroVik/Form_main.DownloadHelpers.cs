/*
 * Downloads the cloud files and folders chosen in the tree into a local temporary folder and hands
 * the results to a drag-and-drop, so they can be dropped elsewhere. DownloadFileRawData resolves
 * the selected items to sync-file entries from ApplicationData, downloads them through Class_fuc,
 * renames each downloaded file from its file id to its original name and returns the paths to hand
 * over. CheckPointCost resolves the same selection and asks the server whether a prepaid user's
 * download points cover it. SetDwnFile calls DownloadFile and starts the drag with whatever paths
 * come back. The remaining helpers strip the project segment from tree paths, choose a new-file
 * routine by destination folder type, and check the trash box, clearing the drag state when that
 * check reports an error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace DalroVik
{
    /// <summary>
    /// テリオクラウド メイン画面
    /// </summary>
    public partial class Form_main : Form
    {
        /// <summary>
        /// 選択したファイル・フォルダをダウンロードする
        /// </summary>
        /// <param name="tempPath_">テンポラリーフォルダパス</param>
        private List<string> DownloadFileRawData(string tempPath_
                                                , List<string> selectFileList_
                                                , List<string> selectFolderList)
        {
            // Paths collected for the drop; it stays empty, and is returned as such, when both
            // selection lists are null or empty.
            List<string> rtLst = new List<string>();
            if ((null != selectFileList_ && selectFileList_.Count > 0) ||
                 null != selectFolderList && selectFolderList.Count > 0)
            {
                // テンポラリフォルダパスを構築
                string projectId = Class_fuc.GetProjectID();
                // The document list is built before GetRawDataList(null) is fetched;
                // alravioFileLst is used later to map each downloaded file id back to its original
                // file name and timestamp.
                ApplicationData.Instance.CreateDocumentList(projectId);
                List<TCWebAPI.TerioUserFile> alravioFileLst = Class_fuc.GetRawDataList(null);
                try
                {
                    // Creation errors are swallowed, so the download below still runs and simply
                    // gets whatever folder state exists.
                    if (!System.IO.Directory.Exists(tempPath_))
                    {
                        // テンポラリフォルダーなければ作成する。
                        System.IO.Directory.CreateDirectory(tempPath_);
                    }
                }
                catch
                {

                }
                // ファイル選択された場合
                if (null != selectFileList_ && selectFileList_.Count > 0)
                {
                    Boolean rt_ = true;
                    string errmsg_ = "";
                    // The selected files all belong to the currently selected folder, so one
                    // folder id is enough; if rt_ comes back false the whole file branch is
                    // skipped.
                    string fid = this.GetSelectFolderID(ref rt_, ref errmsg_);
                    if (rt_)
                    {
                        // 選択フォルダ　同期リストを取得する
                        List<TCWebAPI.SyncFile> syncFileList = ApplicationData.Instance.CloneSyncFileList().FindAll(sf => sf.FolderId == fid);
                        // ダウンロード対象となるリスト
                        List<TCWebAPI.SyncFile> targetFileList = new List<TCWebAPI.SyncFile>();
                        // 選択ファイルループ
                        foreach (string items in selectFileList_)
                        {
                            // The tree entry's name without extension is the sync file id, so
                            // "abc123.pdf" is matched against sf.Id == "abc123".
                            string fileId = System.IO.Path.GetFileNameWithoutExtension(items);
                            foreach (TCWebAPI.SyncFile sf in syncFileList.FindAll(sf => sf.Id == fileId))
                            {
                                targetFileList.Add(sf);
                            }
                        }
                        // errList and retMsg receive the download call's outputs but are not read
                        // afterwards.
                        List<TCWebAPI.TerioFile> errList = new List<TCWebAPI.TerioFile>();
                        string retMsg = "";
                        // 複数ファイルラウンドを実行し、ダウンロード対象リストに含まれるファイルをダウンロードした。
                        int iRet = Class_fuc.ApiDownloadFileRawData(tempPath_
                                                                    , projectId                                                      
                                                                    , targetFileList
                                                                    , ref errList
                                                                    , ref retMsg);
                        // Only return codes 0 and -2011 lead to renaming; on any other code the
                        // files stay under their id names and nothing from this branch is
                        // returned.
                        if (0 == iRet || -2011 == iRet)
                        {
                            //  ダウンロードしたファイルパスリストを取得
                            string[] dlFiles = System.IO.Directory.GetFiles(tempPath_);
                            // ダウンロードしたファイル数分ループ
                            foreach (string downloadFile in dlFiles)
                            {
                                // ファイル名-STG0001なのでFILE_IDだけを取得 ファイル名を再設定
                                TCWebAPI.TerioUserFile selModel = alravioFileLst.Find(x => x.FileId == System.IO.Path.GetFileNameWithoutExtension(downloadFile));
                                // Files whose id matches no entry in alravioFileLst are left
                                // untouched and are not added to the result.
                                if (null != selModel)
                                {
                                    string reFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(downloadFile)
                                                    , System.IO.Path.GetFileName(selModel.OrgFileName));
                                    // File.Move throws an IOException if a file with the original
                                    // name is already in the folder.
                                    System.IO.File.Move(downloadFile, reFilePath);
                                    //　ファイルのタイムスタンプを更新する。
                                    System.IO.File.SetLastWriteTime(reFilePath, DateTime.Parse(selModel.AnnotTimestamp));
                                    // DateTime.Parse throws on an AnnotTimestamp it cannot read,
                                    // which ends the whole method before this Add.
                                    rtLst.Add(reFilePath);
                                }
                            }
                        }
                    }
                }
                // フォルダー選択された場合
                if (null != selectFolderList && selectFolderList.Count > 0)
                {
                    //全ツリー取得
                    List<TreeNode> allnodeltree = Class_fuc.get_allNode(this.treeView_cloud.Nodes);
                    // Collects each selected folder node plus every node below it; the same node
                    // can appear more than once if overlapping folders are selected.
                    List<TreeNode> allChildFolderLst = new List<TreeNode>();
                    foreach (string items in selectFolderList)
                    {
                        // 選択したフォルダの全人フォルダを取得
                        string treepath = this.treeView_cloud.Nodes[0].Text + '/' + items.Replace("\\", "/");
                        // The trailing '/' makes the substring test below match only descendants
                        // such as "Proj/A/B/C", not a sibling like "Proj/A/BC".
                        string treepathsub = this.treeView_cloud.Nodes[0].Text + '/' + items.Replace("\\", "/") + '/';
                        // Backslashes in FullPath are turned into '/' so both sides compare in the
                        // same form.
                        List<TreeNode> childFolderList1 = allnodeltree.FindAll(tn => { return (tn.FullPath.Replace("\\", "/") == treepath); });
                        List<TreeNode> childFolderList2 = allnodeltree.FindAll(tn => { return (tn.FullPath.Replace("\\", "/").IndexOf(treepathsub) != -1); });
                        foreach (TreeNode item1 in childFolderList1)
                        {
                            allChildFolderLst.Add(item1);
                        }
                        foreach (TreeNode item2 in childFolderList2)
                        {
                            allChildFolderLst.Add(item2);
                        }
                    }
                    // 選択のフォルダのパス
                    string selectFolderPath = this.treeView_cloud.SelectedNode.FullPath.Replace("\\", "/") + "/";
                    {
                        // 全フォルダループ
                        foreach (TreeNode items in allChildFolderLst)
                        {
                            string fpstr = items.FullPath.Replace("\\", "/");
                            // When the selected node itself is being downloaded, the prefix moves
                            // up to its parent so the folder's own name is kept: with "Proj/A/"
                            // the node "Proj/A" becomes "A" and its child "Proj/A/C" becomes
                            // "A/C". The new prefix stays in effect for the following nodes.
                            if (selectFolderPath == fpstr + "/")
                            {
                                // ルート自身を考慮する。
                                selectFolderPath = this.treeView_cloud.SelectedNode.Parent.FullPath.Replace("\\", "/") + "/";
                            }
                            // フォルダパスを生成
                            fpstr = fpstr.Remove(0, selectFolderPath.Length);
                            // The relative path is placed under the temporary folder, e.g.
                            // "tmp/A/C".
                            fpstr = tempPath_.Replace("\\", "/") + "/" + fpstr;
                            try
                            {
                                // 存在ない場合、生成する。
                                System.IO.Directory.CreateDirectory(fpstr);
                            }
                            catch
                            {

                            }
                            // Folders that could not be created are skipped, along with their
                            // files.
                            if (System.IO.Directory.Exists(fpstr))
                            {
                                // フォルダ選択のフォルダ以下持っている同期ファイルリストを取得する。
                                string targetFolderId_ = items.Name;
                                // Each folder's own sync files are downloaded straight into its
                                // matching local folder, so the local layout mirrors the tree.
                                List<TCWebAPI.SyncFile> syncFileList = ApplicationData.Instance
                                                .CloneSyncFileList().FindAll(sf => sf.FolderId == targetFolderId_);
                                // ダウンロード対象となるリスト
                                List<TCWebAPI.TerioFile> errList = new List<TCWebAPI.TerioFile>();
                                string retMsg = "";                                
                                // 複数ファイルラウンドを実行し、ダウンロード対象リストに含まれるファイルをダウンロードした。
                                int iRet = Class_fuc.ApiDownloadFileRawData(fpstr
                                                                            , projectId                                                                                                                            
                                                                            , syncFileList
                                                                            , ref errList
                                                                            , ref retMsg);
                                // Same accepted return codes and same id-to-original-name renaming
                                // as in the file branch, applied per folder.
                                if (0 == iRet || -2011 == iRet)
                                {
                                    //  ダウンロードしたファイルパスリストを取得
                                    string[] dlFiles = System.IO.Directory.GetFiles(fpstr);
                                    // ダウンロードしたファイル数分ループ
                                    foreach (string downloadFile in dlFiles)
                                    {
                                        // ファイル名-STG0001なのでFILE_IDだけを取得 ファイル名を再設定
                                        TCWebAPI.TerioUserFile selModel = alravioFileLst.Find(x => x.FileId == System.IO.Path.GetFileNameWithoutExtension(downloadFile));
                                        if (null != selModel)
                                        {
                                            string reFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(downloadFile)
                                                            , System.IO.Path.GetFileName(selModel.OrgFileName));
                                            System.IO.File.Move(downloadFile, reFilePath);
                                            //　ファイルのタイムスタンプを更新する。
                                            System.IO.File.SetLastWriteTime(reFilePath, DateTime.Parse(selModel.AnnotTimestamp));
                                            // フォルダ配下のファイルはフォルダとして渡すため、テンポラリ直下のみ追加する。
                                            if (string.Equals(System.IO.Path.GetFullPath(fpstr).TrimEnd('\\', '/')
                                                            , System.IO.Path.GetFullPath(tempPath_).TrimEnd('\\', '/')
                                                            , StringComparison.OrdinalIgnoreCase))
                                            {
                                                rtLst.Add(reFilePath);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #region "ダウンロード対象の空フォルダーが正常にダウンロードされない不具合を解消した。"
                        // Every top-level folder under the temporary folder is returned, including
                        // empty ones, so empty selected folders are still dropped.
                        foreach (string items in System.IO.Directory.GetDirectories(tempPath_))
                        {
                            rtLst.Add(items);
                        }
                        #endregion
                    }
                }
            }
            return rtLst;
        }
        /// <summary>
        /// ポイントチェック
        /// </summary>
        /// <param name="treeFiles">ファイルリスト</param>
        /// <param name="treeFolders">フォルダーリスト</param>
        /// <returns>
        /// true: ダウンロードOK
        /// false: ポイント不足のためダウンロードNG
        /// </returns>
        private bool CheckPointCost(List<string> treeFiles, List<string> treeFolders)
        {
            // Users who are not prepaid are never charged points, so the download is allowed at
            // once.
            if (!Class_fuc._WebApi.Domain.IsPripaidUser())
            {
                return true;
            }
            bool isOk = false;
            string projectId = Class_fuc.GetProjectID();
            // Gathers the same sync files that DownloadFileRawData would download, so the cost is
            // quoted for exactly that set.
            List<TCWebAPI.SyncFile> syncFileList = new List<TCWebAPI.SyncFile>();
            if (treeFiles.Count > 0)
            {
                Boolean rt_ = true;
                string errmsg_ = "";
                string fid = this.GetSelectFolderID(ref rt_, ref errmsg_);
                if (rt_)
                {
                    // 選択フォルダ　同期リストを取得する
                    List<TCWebAPI.SyncFile> folderSyncFiles = ApplicationData.Instance.CloneSyncFileList().FindAll(sf2 => sf2.FolderId == fid);
                    foreach (string path in treeFiles)
                    {
                        string fileId = System.IO.Path.GetFileNameWithoutExtension(path);
                        foreach (TCWebAPI.SyncFile sf in folderSyncFiles.FindAll(sf => sf.Id == fileId))
                        {
                            syncFileList.Add(sf);
                        }
                    }
                }
            }
            if (treeFolders.Count > 0)
            {
                //全ツリー取得
                List<TreeNode> allnodeltree = Class_fuc.get_allNode(this.treeView_cloud.Nodes);
                // Folder expansion uses the same root-prefixed path matching as the download,
                // covering each selected folder and all its descendants.
                List<TreeNode> allChildFolderLst = new List<TreeNode>();
                foreach (string items in treeFolders)
                {
                    // 選択したフォルダの全人フォルダを取得
                    string treepath = this.treeView_cloud.Nodes[0].Text + '/' + items.Replace("\\", "/");
                    string treepathsub = this.treeView_cloud.Nodes[0].Text + '/' + items.Replace("\\", "/") + '/';
                    List<TreeNode> childFolderList1 = allnodeltree.FindAll(tn => { return (tn.FullPath.Replace("\\", "/") == treepath); });
                    List<TreeNode> childFolderList2 = allnodeltree.FindAll(tn => { return (tn.FullPath.Replace("\\", "/").IndexOf(treepathsub) != -1); });
                    foreach (TreeNode item1 in childFolderList1)
                    {
                        allChildFolderLst.Add(item1);
                    }
                    foreach (TreeNode item2 in childFolderList2)
                    {
                        allChildFolderLst.Add(item2);
                    }
                }
                // 全フォルダループ
                {
                    // ダウンロード対象となるリスト
                    List<TCWebAPI.SyncFile> folderSyncFiles = ApplicationData.Instance.CloneSyncFileList();
                    foreach (TreeNode items in allChildFolderLst)
                    {
                        // フォルダ選択のフォルダ以下持っている同期ファイルリストを取得する。
                        List<TCWebAPI.SyncFile> folderCopyFiles = folderSyncFiles.FindAll(sf2 => sf2.FolderId == items.Name);
                        if (null != folderCopyFiles)
                        {
                            syncFileList.AddRange(folderCopyFiles);
                        }
                    }
                }
            }
            // Starts as allowed, so an empty selection, or three failed cost requests, leave the
            // result true.
            isOk = true;
            if (syncFileList.Count > 0)
            {
                // The cost request is tried up to three times; the first request with no error
                // decides the result.
                for (int i = 0; i < 3; i++)
                {
                    TCWebAPI.DomainInfo domain = new TCWebAPI.DomainInfo();
                    if (Class_fuc._WebApi.GetTakeOutCost(projectId, syncFileList, domain).NoError())
                    {
                        // Allowed only if the points already used plus this cost stay within the
                        // limit, e.g. 80 + 30 <= 100 is false, so the download is refused.
                        isOk = domain.DownloadPointPresent + domain.DownloadPointCost <= domain.DownloadPointLimit;
                        // A zero cost always allows the download, whatever the current balance.
                        if (0 != domain.DownloadPointCost)
                        {
                            break;
                        }
                        isOk = true;
                        break;
                    }
                }                
            }
            return isOk;
        }
        /// <summary>
        /// ダウンロード対象ファイルをドロップ先に渡す
        /// </summary>
        private void SetDwnFile()
        {
            // The memo filter is stored before downloading, in shared application data.
            ApplicationData.Instance.memoFilter = GetMemoFilter();
            // Each account gets its own subfolder under the temporary root, so downloads of
            // different accounts stay apart.
            string tempPath = Class_info.TreioCloud_tmp() + '\\' + this._AcountID;
            List<string> _rtn = DownloadFile(tempPath, this.Drop_File_lst, this.Drop_Folder_lst);

            // Copies the returned paths into the array form that a FileDrop DataObject takes.
            string[] filelist = new string[_rtn.Count];
            for (int i = 0; i < _rtn.Count; i++)
            {
                filelist[i] = _rtn[i];
            }

            // With nothing downloaded, no drag is started.
            if (filelist.Length > 0)
            {
                DataObject filedata = new DataObject(DataFormats.FileDrop, filelist);
                // DoDragDrop blocks until the drop completes or is cancelled.
                this.DoDragDrop(filedata, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// プロジェクト名を除く
        /// </summary>
        /// <param name="treeFullPath">TREE-FULL名</param>
        /// <returns>削除した文字列</returns>
        private string RemoveProjectName(string treeFullPath)
        {
            // Empty when the path has no '\', i.e. it is the project node alone.
            string rt_stg = "";
            // With "Proj\A\B", IndexOf gives 4 so ii is 5 and the result is "A\B"; with no '\'
            // IndexOf gives -1, ii is 0 and the removal is skipped.
            int ii = treeFullPath.IndexOf('\\') + 1;
            if (0 < ii)
            {
                rt_stg = treeFullPath.Remove(0, ii);
            }
            return rt_stg;
        }
        /// <summary>
        /// フォルダー情報を取得する。
        /// </summary>
        /// <param name="path">パス名</param>
        /// <returns>存在すればTerioFolder</returns>
        private WebAPI.TerioFolder GetAlravioFolder(string path)
        {
            // Stays null for the project node itself or when no folder has the converted name.
            WebAPI.TerioFolder alravioFolder = null;

            string folderPath = "";
            // The first segment of the tree path is the project name. It is dropped, and the rest
            // is converted to '/' so it can be compared with TerioFolder.Name.
            int ii = path.IndexOf('\\') + 1;
            if (0 < ii)
            {
                folderPath = path.Remove(0, ii);
            }
            if (!string.IsNullOrEmpty(folderPath))
            {
                folderPath = folderPath.Replace("\\", "/");

                // TerioFolder names use '/' separators, so "Proj\A\B" is looked up as "A/B".
                alravioFolder = Class_fuc.GetFolder_lst().Find(x => { return x.Name == folderPath; });
            }
            return alravioFolder;
        }
        /// <summary>
        /// ファイル新規作成
        /// </summary>
        /// <param name="dstPath">移動先</param>
        /// <param name="files">ドロップされたファイル</param>
        private void NewFile(string dstPath, string[] files)
        {
            // 移動先パスのフォルダーが納品用の場合、納品用ファイルのチェック
            WebAPI.TerioFolder alravioFolder = GetAlravioFolder(dstPath);
            // When the destination is not a known folder, nothing is created.
            if (null != alravioFolder)
            {
                // Delivery folders take their own creation path; every other folder type is
                // created as a document.
                if (alravioFolder.Type == WebAPI.TerioFolder.FolderType.Delivery)
                {
                    NewFileDelivery(dstPath, files);
                }
                else
                {
                    NewFileDocument(dstPath, files);
                }
            }
        }
        /// <summary>
        /// ゴミ箱のファイルか
        /// </summary>
        /// <param name="val">対象ファイル</param>
        /// <returns>
        /// true:ゴミ箱のファイルの場合
        /// false:違う場合
        /// </returns>
        private bool IsTrashBoxFile(Class_cls.Val_LViewFile val)
        {
            bool rt_bl = false;

            // ファイルが存在しているかチェック
            List<Class_cls.Val_LViewFile> tagVfileList = new List<Class_cls.Val_LViewFile>();
            // The trash check takes a list, so the single file is wrapped in one.
            tagVfileList.Add(val);
            TCWebAPI.WebApiRetern retModel = Class_fuc.IsExistsFileInTrashBox(Class_fuc.GetProjectID()
                                                                                , tagVfileList);
            // The result is true exactly when the check returns an error; the error message is
            // shown to the user before returning.
            if (!retModel.NoError())
            {
                MessageBox.Show(this
                                , retModel.CustomErrorMessage
                                , this.Text
                                , MessageBoxButtons.OK
                                , MessageBoxIcon.Exclamation);
                // The cursor is reset and DoEvents pumps pending messages so the form repaints
                // after the message box.
                this.Cursor = Cursors.Default;
                System.Windows.Forms.Application.DoEvents();

                // ドラッグ状態を解除する。
                DS = CloudClass.DragState.NoneItem;
                DB = CloudClass.DragSource.NoneItem;

                // The drag state has been cleared above, so a caller that gets true can simply
                // stop.
                rt_bl = true;
            }
            return rt_bl;
        }
        /// <summary>
        /// ゴミ箱のフォルダか
        /// </summary>
        /// <param name="folderPath">対象フォルダパス</param>
        /// <returns>
        /// true:ゴミ箱のフォルダ
        /// false:違う場合
        /// </returns>
        private bool IsTrashBoxFolder(string folderPath)
        {
            // Same behaviour as IsTrashBoxFile, but the check is made by folder path instead of a
            // file list.
            bool rt_bl = false;

            // フォルダが存在しているかチェック
            TCWebAPI.WebApiRetern retModel = Class_fuc.IsExistsFolderInTrashBox(Class_fuc.GetProjectID()
                                                                        , folderPath);
            // Any error from the folder check shows its message, resets the cursor and drag state,
            // and returns true.
            if (!retModel.NoError())
            {
                MessageBox.Show(this
                                , retModel.CustomErrorMessage
                                , this.Text
                                , MessageBoxButtons.OK
                                , MessageBoxIcon.Exclamation);
                this.Cursor = Cursors.Default;
                System.Windows.Forms.Application.DoEvents();

                // ドラッグ状態を解除する。
                DS = CloudClass.DragState.NoneItem;
                DB = CloudClass.DragSource.NoneItem;

                rt_bl = true;
            }
            return rt_bl;
        }
    }
}
