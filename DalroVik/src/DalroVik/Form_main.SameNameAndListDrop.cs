/*
 * Partial Form_main code for three jobs in the cloud file window: handling name clashes for items
 * added to the tree, the preview viewer, and drawing, sorting and drag-and-drop in the file list.
 * The clash helpers compare slash-normalised, lower-cased tree paths against the pending lists and
 * the tree nodes. The Replace helpers then append "(n)" until no clash remains, and each has a
 * Delivery twin that swaps in the delivery lists. The drag events share DS, DDEffects and
 * focusedFolderID: DragEnter clears the focus, DragOver picks the target folder and the allowed
 * effect, and DragDrop hands the files to NewFile or SetDragCopyToMove_FolFile. Viewer_SelectFile
 * downloads files that are not yet local and draws them through pdfView1, with GetViewInfo filling
 * in folder details from the current file list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Drawing;

using WebAPI;
using CloudClass;
using Ionic.Zip;
using TCWebAPI;

using BMPCanvas;
using Ionic.Zlib;


namespace DalroVik
{
    public partial class Form_main : Form
    {
        /// <summary>
        /// Returns copies of the selected list rows that are folder rows, each as the texts of all
        /// its sub-items. A row counts as a folder when its second-to-last sub-item reads "1", so
        /// every selected row needs at least two sub-items. When true_flg is already false or the
        /// list is empty, it returns an empty list and leaves both ref values unchanged.
        /// </summary>
        private List<string[]> xxxGet_selectListFolders(ref bool true_flg, ref string E_MSG)
        {
            List<string[]> returnParam = new List<string[]>();
            if (true_flg && listView_cloud.Items.Count > 0)
            {
                bool flg = false;
                foreach (ListViewItem i in listView_cloud.Items)
                {
                    if (i.Selected)
                    {
                        flg = true;
                        string[] info = new string[i.SubItems.Count];
                        for (int j = 0; j < i.SubItems.Count; j++)
                        {
                            info[j] = i.SubItems[j].Text;
                        }
                        if (info[info.Length - 2] == "1")
                        {
                            returnParam.Add(info);
                        }
                    }
                }
                // flg tracks whether any row is selected, not whether any folder is, so selecting
                // only files returns an empty list while true_flg stays true.
                if (!flg)
                {
                    true_flg = false;
                    E_MSG = Class_MSG.msgLst.err_selectFile;
                }
            }
            return returnParam;
        }

        #region Desktopへのドロップ

        /// <summary>
        /// Reports whether treeFilePath is already taken by an entry waiting in noneFile_lst or
        /// waitFile_lst. Both sides have backslashes turned into slashes and are lower-cased, so
        /// "A\\b.PDF" and "a/B.pdf" count as the same path.
        /// </summary>
        private bool Check_sameFileNM(string treeFilePath, string localFileName)
        {
            bool result_flg = false;

            treeFilePath = treeFilePath.Replace("\\", "/");

            int nMatchFileTreeNmCnt = noneFile_lst.FindIndex(x=>x.treeFilePath.Replace("\\", "/").ToLower() == treeFilePath.ToLower());
            if(nMatchFileTreeNmCnt > -1)
            {
                result_flg = true;
            }

            int nMatchWaitTreeNmCnt = waitFile_lst.FindIndex(x=>x.treeFilePath.Replace("\\", "/").ToLower() == treeFilePath.ToLower());
            if(nMatchWaitTreeNmCnt > -1)
            {
                result_flg = true;
            }

            return result_flg;
        }

        /// <summary>
        /// Same check as Check_sameFileNM, but it looks in noneFileListRawData instead of
        /// noneFile_lst, alongside waitFile_lst.
        /// </summary>
        private bool Check_sameFileNMDelivery(string treeFilePath, string localFileName)
        {
            bool result_flg = false;
            treeFilePath = treeFilePath.Replace("\\", "/");

            int noneListTreeFilePath = noneFileListRawData.FindIndex(x=>x.treeFilePath.Replace("\\", "/").ToLower() == treeFilePath.ToLower());
            if (noneListTreeFilePath > -1)
            {
                result_flg = true;
            }

            int waitListTreeFilePath = waitFile_lst.FindIndex(x=>x.treeFilePath.Replace("\\", "/").ToLower() == treeFilePath.ToLower());
            if (waitListTreeFilePath > -1)
            {
                result_flg = true;
            }

            return result_flg;
        }

        /// <summary>
        /// Returns a file name, without path, that does not clash in noneFile_lst or waitFile_lst
        /// under enterTreePath. For "a.pdf" under "Top\\Sub" it tests "Top/Sub/a.pdf", then
        /// "Top/Sub/a(1).pdf", "a(2).pdf" and so on, and returns the first free one. A name that
        /// already ends in "(1)" gets a second suffix, as "a(1)(1).pdf".
        /// </summary>
        private string ReplaceSameFileName(string fileName, string enterTreePath)
        {
            string addTreeFile;

            string extension = Path.GetExtension(fileName);
            string fileWithotEx = Path.GetFileNameWithoutExtension(fileName);
            string filenameAdd = fileWithotEx;
            int i = 1;

            // The loop ends only when both lists miss the candidate. Each pass rebuilds the
            // candidate from the original stem, so suffixes never pile up.
            while (true)
            {
                addTreeFile = enterTreePath + "\\" + filenameAdd + extension;
                addTreeFile = addTreeFile.Replace("\\", "/");

                bool nmFlg = false;

                int noneFileListCnt = noneFile_lst.FindIndex(x=>x.treeFilePath.Replace("\\", "/").ToLower() == addTreeFile.ToLower());
                if (noneFileListCnt > -1)
                {
                    nmFlg = true;
                }
                int waitFileListCnt = waitFile_lst.FindIndex(x=>x.treeFilePath.Replace("\\", "/").ToLower() == addTreeFile.ToLower());
                if (waitFileListCnt > -1)
                {
                    nmFlg = true;
                }


                if (!nmFlg)
                {
                    break;
                }
                // Numbering starts at 1 because the unsuffixed name was the first candidate.
                filenameAdd = fileWithotEx + "(" + i.ToString() + ")";
                i++;
            }
            return filenameAdd + extension;
        }

        /// <summary>
        /// Delivery twin of ReplaceSameFileName with the same numbering, checking
        /// noneFileListRawData in place of noneFile_lst.
        /// </summary>
        private string ReplaceSameFileNameDelivery(string fileName, string enterTreePath)
        {
            string addTreeFile;

            string extension = Path.GetExtension(fileName);
            string fileWithotEx = Path.GetFileNameWithoutExtension(fileName);
            string filenameAdd = fileWithotEx;
            int i = 1;

            while (true)
            {
                addTreeFile = enterTreePath + "\\" + filenameAdd + extension;
                addTreeFile = addTreeFile.Replace("\\", "/");

                bool nmFlg = false;

                if(noneFileListRawData.FindIndex(x=>x.treeFilePath.Replace("\\", "/").ToLower() == addTreeFile.ToLower()) > -1)
                {
                    nmFlg = true;
                }
                if(waitFile_lst.FindIndex(x=>x.treeFilePath.Replace("\\", "/").ToLower() == addTreeFile.ToLower()) > -1)
                {
                    nmFlg = true;
                }

                if (!nmFlg)
                {
                    break;
                }
                filenameAdd = fileWithotEx + "(" + i.ToString() + ")";
                i++;
            }
            return filenameAdd + extension;
        }

        /// <summary>
        /// Returns folderName, or folderName + "(n)" when the path clashes with a tree node or with
        /// noneFolder_lst. n starts at 1 and is raised until the name no longer clashes.
        /// </summary>
        private string ReplaceSameFolderName(string folderName, string enterTreePath)
        {
            bool flg = false;
            int i = 1;
            string addTreePath = enterTreePath.Replace("\\", "/") + "/" + folderName;
            string addFolder = folderName;

            // A tree node's FullPath includes the root's text, so the candidate is prefixed with
            // Nodes[0].Text before comparing. With root "Cloud", enterTreePath "A\\B" and
            // folderName "New", the compared path is "Cloud/A/B/New". The tree needs at least one
            // root node.
            List<TreeNode> allNodes = Class_fuc.get_allNode(treeView_cloud.Nodes);
            string FullTreeFolPath = treeView_cloud.Nodes[0].Text + "/" + addTreePath;
            if( allNodes.FindIndex(x=>x.FullPath.Replace("\\", "/").ToLower() == FullTreeFolPath.ToLower()) > -1)
            {
                flg = true;
            }

            // noneFolder_lst holds paths without the root prefix, so it is compared against
            // addTreePath.
            if(noneFolder_lst.FindIndex(x=>x.Replace("\\","/").ToLower() == addTreePath.ToLower()) > -1)
            {
                flg = true;
            }

            if (flg)
            {
                // Starting at 1, i is raised while "name(i)" still clashes in the tree or in
                // noneFolder_lst; with "New" and "New(1)" both taken, "New(2)" is returned. Only
                // the folder name is returned, not the path.
                while (Check_sameFolder(enterTreePath.Replace("\\", "/") + "/" + folderName + "(" + i.ToString() + ")"))
                {
                    i++;
                }
                addFolder = addFolder + "(" + i.ToString() + ")";
                i++;
            }

            return addFolder;
        }

        /// <summary>
        /// Delivery variant of ReplaceSameFolderName that checks noneFolderListDelivery, with the
        /// same "(n)" numbering.
        /// </summary>
        private string ReplaceSameFolderNameDelivery(string folderName, string enterTreePath)
        {
            bool flg = false;
            int i = 1;
            string addTreePath = enterTreePath.Replace("\\", "/") + "/" + folderName;
            string addFolder = folderName;

            // Same root-prefixed comparison as in ReplaceSameFolderName.
            List<TreeNode> allNodes = Class_fuc.get_allNode(treeView_cloud.Nodes);
            string FullTreeFolPath = treeView_cloud.Nodes[0].Text + "/" + addTreePath;

            if( allNodes.FindIndex(x=>x.FullPath.Replace("\\", "/").ToLower() == FullTreeFolPath.ToLower()) > -1)
            {
                flg = true;
            }
            // Pending delivery folders are kept in noneFolderListDelivery rather than
            // noneFolder_lst.
            if(noneFolderListDelivery.FindIndex(x=>x.Replace("\\", "/").ToLower() == addTreePath.ToLower()) > -1)
            {
                flg = true;
            }

            if (flg)
            {
                while (Check_sameFolderDelivery(enterTreePath.Replace("\\", "/") + "/" + folderName + "(" + i.ToString() + ")"))
                {
                    i++;
                }
                addFolder = addFolder + "(" + i.ToString() + ")";
                i++;
            }

            return addFolder;
        }

        /// <summary>
        /// Tells whether a folder path, given relative to the root, matches an existing tree node
        /// or a pending path in noneFolder_lst. ReplaceSameFolderName calls it for each "(n)"
        /// candidate, and the node list is rebuilt on each call.
        /// </summary>
        private bool Check_sameFolder(string TreeFolPath)
        {
            bool result_flg = false;
            TreeFolPath = TreeFolPath.Replace("\\", "/");

            List<TreeNode> allNodes = Class_fuc.get_allNode(treeView_cloud.Nodes);
            string FullTreeFolPath = treeView_cloud.Nodes[0].Text + "/" + TreeFolPath;
            if( allNodes.FindIndex(x=>x.FullPath.Replace("\\", "/").ToLower() == FullTreeFolPath.ToLower()) > -1)
            {
                result_flg = true;
            }

            if(noneFolder_lst.FindIndex(x=>x.Replace("\\", "/").ToLower() == TreeFolPath.ToLower()) > -1)
            {
                result_flg = true;
            }

            return result_flg;
        }

        /// <summary>
        /// Delivery twin of Check_sameFolder, checking noneFolderListDelivery;
        /// ReplaceSameFolderNameDelivery uses it for its candidates.
        /// </summary>
        private bool Check_sameFolderDelivery(string TreeFolPath)
        {
            bool result_flg = false;
            TreeFolPath = TreeFolPath.Replace("\\", "/");

            List<TreeNode> allNodes = Class_fuc.get_allNode(treeView_cloud.Nodes);
            string FullTreeFolPath = treeView_cloud.Nodes[0].Text + "/" + TreeFolPath;
            if(allNodes.FindIndex(x=>x.FullPath.Replace("\\", "/").ToLower() == FullTreeFolPath.ToLower()) > -1)
            {
                result_flg = true;
            }

            if(noneFolderListDelivery.FindIndex(x=>x.Replace("\\", "/").ToLower() == TreeFolPath.ToLower()) > -1)
            {
                result_flg = true;
            }

            return result_flg;
        }
        #endregion

        /// <summary>
        /// Shows the file at viewFilePath in pdfView1. In full viewer mode it keeps only list
        /// entries with that exact path that are PDF or TIF, downloads them, attaches folder
        /// details and starts drawing. In other modes it previews a PDF, downloading it only when
        /// neither a thumbnail nor the local file exists. The viewer is cleared and put in wait
        /// mode before the empty-path check, so an empty path leaves it blank.
        /// </summary>
        private void Viewer_SelectFile(string viewFilePath)
        {
            toolStripStatusLabel_state.Text = "";
            pdfView1.Clear();
            pdfView1.WaitMode();
            if (string.IsNullOrEmpty(viewFilePath)) return;

            if (!Directory.Exists(Class_info.xpdfDir))
            {
                MessageBox.Show(this, Class_MSG.msgLst.err_notfind_xpdf, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.None);
                return;
            }

            // The progress dialog is a shared instance. It is closed on the missing-sync-entry
            // return below and at the end outside full mode; in full mode it stays open for the
            // page render.
            Utility.ProgressDialogWithCancel prog = Utility.ProgressDialogWithCancel.Instance;
            prog.Show(this);
            prog.Title = "";
            prog.Message = Properties.Resources.msg_FilePreparation;
            prog.ProgressMin = 0;
            prog.ProgressValue = 0;
            prog.ProgressMax = 100;
            prog.CancelVisible = false;
            prog.ProgressDisp = Utility.PercentageProgressBar.DispType.PercentOnly;
            prog.ProgressText = Properties.Resources.msg_Processing;


            // Rebuilds the document list for the selected project, after which the bar shows 50%.
            ApplicationData.Instance.CreateDocumentList(ApplicationData.Instance.SelectProjectID);
            prog.ProgressValue = 50;

            bool selected_flg = true;
            string _E_MSG = "";
            // folderID restricts the sync entries that are matched in full mode.
            var folderID = GetSelectFolderID(ref selected_flg, ref _E_MSG);

            // 指定ファイルからファイル一覧を取得
            // ファイルはダウンした状態
            // 今開いている有効になっているフォルダにあるファイルのみを対象とする
            List<Class_cls.Val_LViewFile> vFile = Get_ListFiles_allFile(true);
            // groupID and projectId are the keys passed to ApiDownloadFile in both branches.
            string groupID = Class_info.fileSynchronism(_AcountID);
            string projectId = Class_fuc.GetProjectID();


            bool downloadSuccess = true;
            if (this._viewerViewMode == BMPCanvas.ViewerMode.Full)
            {        //フルビュースタイル
                // ビューワでファイルをロードして表示する
                List<BMPCanvas.FileInfo> fileinfo = new List<BMPCanvas.FileInfo>();

                int viewfileindex = -1;    //指定ファイルの位置
                int len = 0;
                int enableFileCnt = 0;
                // Every entry whose path differs from viewFilePath only raises enableFileCnt, so
                // fileinfo holds only entries with that exact path, and viewfileindex becomes 0
                // when the first of them is a PDF or TIF.
                for (int i = 0; i < vFile.Count; i++)
                {
                    var f_info = vFile[i];
                    string filepath = f_info.FilePath;

                    if (filepath != viewFilePath)
                    {
                        enableFileCnt++;
                        continue;
                    }

                    string viewname = f_info.DispFileNM;

                    // PDFファイルかつ、あればスキャン
                    if (FileType.PDF ==
                        Class_fuc.PermitFILETYPE(Path.GetExtension(filepath))
                     || (FileType.TIF ==
                        Class_fuc.PermitFILETYPE(Path.GetExtension(filepath))))
                    {
                        BMPCanvas.FileInfo tmp = new BMPCanvas.FileInfo();
                        tmp.FileName = filepath;
                        tmp.ViewName = viewname;
                        tmp.XmlName = Path.ChangeExtension(filepath, ".xml");

                        fileinfo.Add(tmp);

                        if (filepath == viewFilePath) viewfileindex = len;
                        len++;
                    }

                }

                #region NotFoundSyncFile_ERROR_すべてのファイルを除外した場合
                // Throws when no entry matched viewFilePath: with 12 entries and no match,
                // enableFileCnt reaches 12, and an empty list also throws since 0 equals 0. A
                // matching entry that is not PDF or TIF does not throw and leaves fileinfo empty.
                if (enableFileCnt == vFile.Count)
                {
                    throw new Exception(Properties.Resources.err_ApiError_GetDBInfo_File);
                }
                #endregion

                pdfView1.ClearCache();

                // Keeps the sync entries of the current folder that are not waiting, not
                // non-target and not deleted online. Each viewer file's name without extension is
                // compared with their WebFileID.
                List<SyncFile> s_File = ApplicationData.Instance.CloneSyncFileList().FindAll(x => x.BoxFolderID == folderID && x.State != (int)CloudClass.FileState.Waiting && x.State != (int)CloudClass.FileState.NonTarget && x.OnlineStatus != (int)CloudClass.FileStatus.Delete);
                List<SyncFile> s_FinIdFile = new List<SyncFile>();

                foreach (BMPCanvas.FileInfo i in fileinfo)
                {
                    string fileId = Path.GetFileNameWithoutExtension(i.FileName);
                    int findIndex = s_File.FindIndex(x => x.WebFileID == fileId);
                    if (findIndex >= 0)
                    {
                        s_FinIdFile.Add(s_File[findIndex]);
                    }
                    else
                    {
                        // Without a sync entry the viewer is switched off and the method returns,
                        // so the panel and menu changes at the end do not run.
                        this.view_viewer(BMPCanvas.ViewerMode.Off);
                        openPreviePanel = false;
                        prog.Close();
                        MessageBox.Show(this, Class_MSG.msgLst.err_file_ext);
                        return;
                    }
                }

                if(s_FinIdFile.Count > 0)
                {
                    #region api異変変更処理_20170926
                    List<TerioFile> returnParam = new List<TerioFile>();
                    _E_MSG = "";
                    // A return value of 0 from ApiDownloadFile is treated as success; any other
                    // value shows the error and skips drawing.
                    if (Class_fuc.ApiDownloadFile(groupID, projectId, s_FinIdFile, ref returnParam, ref _E_MSG, false) == 0)
                    {
                        downloadSuccess = true;
                    }
                    else
                    {
                        downloadSuccess = false;
                        MessageBox.Show(this, Class_MSG.msgLst.err_file_ext);
                    }
                    #endregion
                }

                if (downloadSuccess)
                {
                    if (fileinfo.Count > 0)
                    {
                        // info describes the selected file, and each FileInfo also gets its folder
                        // ID and name through GetViewInfo, which reads the current file list on
                        // every call.
                        viewFile_info info = GetViewInfo(viewFilePath);

                        //リストにフォルダ情報を追加
                        foreach (BMPCanvas.FileInfo i in fileinfo)
                        {
                            viewFile_info info1 = GetViewInfo(i.FileName);
                            i.FolderId = info1.FolderID;
                            i.FolderName = info1.FolderName;
                        }
                        // PdfViewSelectFile and PdfViewSelectFileInfo are set only when drawing
                        // starts, so they keep their old values after a failed download.
                        PdfViewSelectFile = viewFilePath;

                        PdfViewSelectFileInfo = info;
                        pdfView1.StartDraw(fileinfo, info, viewfileindex,
                            Class_info.previewThumbnail_out(), Class_info.previewThumbnail_maxwidth());
                    }
                }
            }
            else if (FileType.PDF ==
               Class_fuc.PermitFILETYPE(Path.GetExtension(viewFilePath)))
            {
                BMPCanvas.FileInfo tmp = new BMPCanvas.FileInfo();
                tmp.FileName = viewFilePath;
                // GetThumbnailExists returns the FileInfo with Exists set when a thumbnail is
                // cached; a download happens only when both the thumbnail and the local file are
                // absent.
                tmp = pdfView1.GetThumbnailExists(tmp);

                if (!tmp.Exists && !File.Exists(viewFilePath))
                {
                    string filefileId = Path.GetFileNameWithoutExtension(viewFilePath);
                    // This lookup matches by WebFileID across all folders, unlike the
                    // folder-filtered lookup in full mode.
                    List<SyncFile> s_File = ApplicationData.Instance.CloneSyncFileList().FindAll(x => x.State != (int)CloudClass.FileState.Waiting && x.State != (int)CloudClass.FileState.NonTarget && x.OnlineStatus != (int)CloudClass.FileStatus.Delete);
                    List<SyncFile> s_FinIdFile = new List<SyncFile>();
                    foreach (SyncFile sFile in s_File.FindAll(x => (x.WebFileID == filefileId)))
                    {
                        s_FinIdFile.Add(sFile);
                    }

                    #region api異変変更処理_20170926
                    List<TerioFile> returnParam = new List<TerioFile>();
                    _E_MSG = "";
                    if (Class_fuc.ApiDownloadFile(groupID, projectId, s_FinIdFile, ref returnParam, ref _E_MSG, false) != 0)
                    {
                        downloadSuccess = false;
                        MessageBox.Show(this, Class_MSG.msgLst.err_file_ext);
                    }
                    #endregion
                }

                if (downloadSuccess)
                {
                    viewFile_info pdfInfo = GetViewInfo(viewFilePath);

                    pdfView1.PdfLoadThumbnail(viewFilePath,
                        Class_info.previewThumbnail_out(), Class_info.previewThumbnail_maxwidth());

                    pdfView1.PreViewPanel.ViewOn = true;

                }
            }

            // These run even when the download failed or the file type was not handled, so the
            // panel shows and both settings menus are disabled after every non-empty call that
            // passes the xpdf check.
            // Only the full viewer's page render closes the progress window; the split preview is drawn by now.
            if (this._viewerViewMode != BMPCanvas.ViewerMode.Full) prog.Close();
            pdfView1.PreViewPanel.Visible = true;
            ToolStripMenuItem_setting_managementProject.Enabled = false;
            ToolStripMenuItem_setting_managementUser.Enabled = false;
        }

        /// <summary>
        /// Builds folder, group, name and ID details for FilePath from the first entry of
        /// Get_ListFiles_allFile(true) with that exact path. It returns an empty viewFile_info when
        /// the path is empty, no tree node is selected or no entry matches. FileId is the file name
        /// without extension, and GroupID comes from the selected node's name.
        /// </summary>
        viewFile_info GetViewInfo(string FilePath)
        {
            viewFile_info info = new viewFile_info();

            if (!string.IsNullOrEmpty(FilePath) && treeView_cloud.SelectedNode != null)
            {
                string groupID = Class_fuc.Get_GroupID_id(treeView_cloud.SelectedNode.Name);
                string projectId = Class_fuc.GetProjectID();

                foreach (var f in Get_ListFiles_allFile(true))
                {
                    if (FilePath == f.FilePath)
                    {
                        info.FolderID = f.FoldeID;
                        info.FolderName = Path.GetFileName(f.FolderPath);
                        info.FolderPath = f.FolderPath;
                        info.GroupID = groupID;
                        info.DispFileName = f.DispFileNM;
                        info.OrgFileName = f.OrgFileNM;
                        info.ProjectId = projectId;
                        info.FileId = Path.GetFileNameWithoutExtension(FilePath);

                        break;
                    }
                }
            }
            return info;
        }

        /// <summary>
        /// Keeps tiles 25 pixels narrower than the list and 100 high, so a 400-pixel-wide list gets
        /// 375×100 tiles. Nothing changes while the width or the tile height is 0.
        /// </summary>
        private void listView_cloud_SizeChanged(object sender, EventArgs e)
        {
            if (listView_cloud.Size.Width > 0)
            {
                if (listView_cloud.TileSize.Height > 0)
                {
                    listView_cloud.TileSize = new System.Drawing.Size(listView_cloud.Size.Width - 25, 100);
                }
            }
        }

        /// <summary>
        /// Owner-draws one list row: the background, an AliceBlue fill when selected, a 70×70
        /// thumbnail, the name from sub-item 0 and the size from sub-item 1, then a gray rule 5
        /// pixels above the row's bottom.
        /// </summary>
        private void listView_cloud_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // The tile size is re-applied while drawing so that it stays in step with the current
            // width, only when the width changed: Mono redraws the list on every set of TileSize.
            if (listView_cloud.Size.Width > 0)
            {
                if (listView_cloud.TileSize.Height > 0 && listView_cloud.TileSize.Width != listView_cloud.Size.Width - 25)
                {
                    listView_cloud.TileSize = new System.Drawing.Size(listView_cloud.Size.Width - 25, 100);
                }
            }

            //背景を描く
            e.DrawBackground();


            //選択されているかどうか調べる
            if ((e.State & ListViewItemStates.Selected) == ListViewItemStates.Selected)
            {
                Brush selectBack = Brushes.AliceBlue;
                e.Graphics.FillRectangle(selectBack, e.Bounds);

            }
            // Sub-items are read by ItemIndex from the sender, so this handler must be attached to
            // a ListView.
            ListViewItem.ListViewSubItemCollection items = ((ListView)sender).Items[e.ItemIndex].SubItems;

            SolidBrush b = new SolidBrush(e.Item.ForeColor);
            Font font = new System.Drawing.Font(e.Item.Font.FontFamily, 15);
            Rectangle r = e.Bounds;

            Rectangle img_r = new System.Drawing.Rectangle(r.X + 5, r.Y + 10, 70, 70);



            if (items.Count > 0)
            {
                // The item's ImageIndex must be a valid index into listView_cloud.LargeImageList.
                // The scaled copy from createThumbnail is disposed right after drawing.
                int imageIndexNum = ((ListView)sender).Items[e.ItemIndex].ImageIndex;
                System.Drawing.Image Iload = Class_fuc.createThumbnail(listView_cloud.LargeImageList.Images[imageIndexNum], 70, 70);
                e.Graphics.DrawImage(Iload, img_r);
                Iload.Dispose();
            }


            // The name starts 120 pixels right of the row's left edge and 15 down, clear of the
            // 70-pixel thumbnail drawn at x+5.
            Rectangle file_r = new Rectangle(r.X + 120, r.Y + 15, r.Width, r.Height);
            if (items.Count > 0)
            {
                string file_name = items[0].Text;
                e.Graphics.DrawString(file_name, font, b, file_r);
            }
            //ファイルサイズ　表示座標変更
            Rectangle size_r = new Rectangle(290, r.Y + r.Height / 2, r.Width, r.Height);
            // The size label's x of 290 is absolute rather than offset by r.X, and its top is the
            // row's vertical middle. An empty size text draws nothing, so such rows show only the
            // name.
            if (items.Count > 1)
            {
                string file_size = items[1].Text;
                if (!string.IsNullOrEmpty(file_size))
                {
                    file_size = Class_MSG.msgLst.size + file_size;
                    e.Graphics.DrawString(file_size, font, b, size_r);
                }
            }


            // The separator runs from x 0 to the row width at 5 pixels above the row's bottom,
            // marking each row boundary.
            e.Graphics.DrawLine(Pens.Gray, 0, r.Y + r.Height - 5, r.Width, r.Y + r.Height - 5);



            b.Dispose();

            e.DrawFocusRectangle();
        }

        /// <summary>
        /// A header click sorts by that column through list_sort, which also moves the arrow marks.
        /// </summary>
        private void listView_cloud_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            list_sort(e.Column);
        }

        /// <summary>
        /// Maps the sort menu entries to columns: size 1, update 2, state 3, folder name 4. The
        /// file name entry and any other sender fall through to column 0.
        /// </summary>
        private void toolStripMenuItem_list_sort_Click(object sender, EventArgs e)
        {
            int int_colum = 0;
            if ((ToolStripMenuItem)sender == toolStripMenuItem_list_sort_size)
            {
                int_colum = 1;
            }
            else if ((ToolStripMenuItem)sender == toolStripMenuItem_list_sort_update)
            {
                int_colum = 2;
            }
            else if ((ToolStripMenuItem)sender == toolStripMenuItem_list_sort_state)
            {
                int_colum = 3;
            }
            else if ((ToolStripMenuItem)sender == toolStripMenuItem_list_sort_forderNM)
            {
                int_colum = 4;
            }
            list_sort(int_colum);
        }

        /// <summary>
        /// Sorts listView_cloud by the given column using its ListViewItemComparer, then moves the
        /// ▲/▼ mark to that column's header and to the matching sort menu entry. ListViewItemSorter
        /// must be a ListViewItemComparer, or the cast throws.
        /// </summary>
        private void list_sort(int int_colum)
        {
            ((ListViewItemComparer)listView_cloud.ListViewItemSorter).Column = int_colum;
            listView_cloud.Sort();
            // The order is read after Sort, so the mark shows the order the comparer used: ▼ for
            // Descending, and ▲ for Ascending and also for None.
            SortOrder sortOrder = ((ListViewItemComparer)listView_cloud.ListViewItemSorter).Order;

            for (int i = 0; i < listView_cloud.Columns.Count; i++)
            {
                string headerText = listView_cloud.Columns[i].Text;
                // Trimming both marks from every header first leaves at most one mark across all
                // headers.
                headerText = headerText.TrimEnd('▲').TrimEnd('▼');
                if (int_colum == i)
                {
                    headerText += sortOrder == SortOrder.Descending ? "▼" : "▲";
                }
                listView_cloud.Columns[i].Text = headerText;
            }

            toolStripMenuItem_list_sort_fileNM.Text = toolStripMenuItem_list_sort_fileNM.Text.TrimEnd('▲').TrimEnd('▼');
            toolStripMenuItem_list_sort_size.Text = toolStripMenuItem_list_sort_size.Text.TrimEnd('▲').TrimEnd('▼');
            toolStripMenuItem_list_sort_update.Text = toolStripMenuItem_list_sort_update.Text.TrimEnd('▲').TrimEnd('▼');
            toolStripMenuItem_list_sort_state.Text = toolStripMenuItem_list_sort_state.Text.TrimEnd('▲').TrimEnd('▼');
            toolStripMenuItem_list_sort_forderNM.Text = toolStripMenuItem_list_sort_forderNM.Text.TrimEnd('▲').TrimEnd('▼');
            // Column numbers above 4 get no menu mark, since no case matches.
            switch (int_colum)
            {
                case 0:
                    toolStripMenuItem_list_sort_fileNM.Text += sortOrder == SortOrder.Descending ? "▼" : "▲";
                    break;
                case 1:
                    toolStripMenuItem_list_sort_size.Text += sortOrder == SortOrder.Descending ? "▼" : "▲";
                    break;
                case 2:
                    toolStripMenuItem_list_sort_update.Text += sortOrder == SortOrder.Descending ? "▼" : "▲";
                    break;
                case 3:
                    toolStripMenuItem_list_sort_state.Text += sortOrder == SortOrder.Descending ? "▼" : "▲";
                    break;
                case 4:
                    toolStripMenuItem_list_sort_forderNM.Text += sortOrder == SortOrder.Descending ? "▼" : "▲";
                    break;
            }
        }

        #region ファイル・フォルダリストへのDrop

        /// <summary>
        /// Handles a drop onto the file list. Files from outside go to NewFile under the target
        /// folder, and internal copy, move or download drags go to SetDragCopyToMove_FolFile. Drops
        /// are ignored while notSynchronism_flg is false or startDownload is set.
        /// </summary>
        private void listView_cloud_DragDrop(object sender, DragEventArgs e)
        {

            //同期処理中の場合は無視
            if (!notSynchronism_flg)
            {
                return;
            }



            //タスクトレイポップアップ中はスルー
            if (startDownload)
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;

            // An external drop needs DS NoneItem with DB not NoneItem. DS NoneItem with DB
            // NoneItem falls to the second branch along with the internal drag states.
            if (DS == DragState.NoneItem && DB != DragSource.NoneItem)
            {
                //ドロップエフェクトボタンが有効か無効かを調べる
                if (!Class_info.enterFile_off &&
                    treeView_cloud.SelectedNode != null)
                {
                    #region Desktopへのドロップ制御

                    string enterFullPath = treeView_cloud.SelectedNode.FullPath;

                    // focusedFolderID is set by DragOver. When it names a direct child of the
                    // selected node the drop goes into that child, otherwise into the selected
                    // node itself.
                    if (!string.IsNullOrEmpty(focusedFolderID))
                    {
                        if (treeView_cloud.SelectedNode.Name != focusedFolderID)
                        {
                            foreach (TreeNode T_node in treeView_cloud.SelectedNode.Nodes)
                            {
                                if (T_node.Name == focusedFolderID)
                                {
                                    enterFullPath = T_node.FullPath;
                                    break;
                                }
                            }
                        }
                    }
                    #endregion
                    // FileDrop data is an array of full local paths; autoConvert false means only
                    // data stored in exactly that format is read.
                    string[] s_file = (string[])e.Data.GetData(DataFormats.FileDrop, false);

                    this.NewFile(enterFullPath, s_file);
                }
            }
            else if (DS == DragState.CopyMoveItem || DS == DragState.DownItem || DS == DragState.NoneItem)
            {
                //ドロップエフェクトボタンが有効か無効かを調べる
                if (!Class_info.cpype_off &&
                    treeView_cloud.SelectedNode != null)
                {
                    SetDragCopyToMove_FolFile(e, null, null);
                }
            }
            this.Cursor = Cursors.Default;

            // DoEvents lets pending messages, such as repaints from the work above, run before the
            // handler returns.
            Application.DoEvents();
        }

        /// <summary>
        /// Starts a drag over the list by clearing focusedFolderID. For file data the effect
        /// becomes Copy and DS moves from NoneItem to EnterItem. DDEffects copies e.Effect, so
        /// without file data it records whatever effect the event arrived with.
        /// </summary>
        private void listView_cloud_DragEnter(object sender, DragEventArgs e)
        {
            //タスクトレイ動作中の場合は無視
            if (startDownload)
            {
                return;
            }
            #region Desktopへのドロップ
            focusedFolderID = "";
            #endregion


            if (e.Data.GetDataPresent(DataFormats.FileDrop, true))      //ドラッグオンドロップがファイルの場合
            {
                e.Effect = DragDropEffects.Copy;                        //これでドロップ可能状態
                if (DS == DragState.NoneItem)
                {
                    DS = DragState.EnterItem;
                }
            }
            DDEffects = e.Effect;
        }

        /// <summary>
        /// Clears the hover marks on every list item and every tree node when the drag leaves. The
        /// fore colour is reset only where it is the hover-in colour, so other custom colours stay.
        /// </summary>
        private void listView_cloud_DragLeave(object sender, EventArgs e)
        {
            #region Desktopへのドロップ

            foreach (ListViewItem i in listView_cloud.Items)
            {
                i.BackColor = Class_MSG.msgLst.hoverOutColor();
                if (i.ForeColor == Class_MSG.msgLst.hoverInForeColor())
                {
                    i.ForeColor = Class_MSG.msgLst.hoverOutForeColor();
                }
            }
            List<TreeNode> allNodes = Class_fuc.get_allNode(treeView_cloud.Nodes);

            for (int i = 0; i < allNodes.Count; i++)
            {
                allNodes[i].BackColor = Class_MSG.msgLst.hoverOutColor();
                if (allNodes[i].ForeColor == Class_MSG.msgLst.hoverInForeColor())
                {
                    allNodes[i].ForeColor = Class_MSG.msgLst.hoverOutForeColor();
                }
            }

            #endregion
        }


        #endregion

        /// <summary>
        /// Decides on each mouse move whether the drop is allowed and into which folder, and keeps
        /// focusedFolderID and DDEffects for DragDrop. The effect starts as None and all list
        /// highlights are cleared every time, so only the folder row under the pointer stays
        /// highlighted and any early return refuses the drop.
        /// </summary>
        private void listView_cloud_DragOver(object sender, DragEventArgs e)
        {
            //タスクトレイポップアップ中はスルー
            if (startDownload)
            {
                return;
            }

            e.Effect = DragDropEffects.None;
            DDEffects = DragDropEffects.None;

            foreach (ListViewItem i in listView_cloud.Items)
            {
                i.BackColor = Class_MSG.msgLst.hoverOutColor();
                if (i.ForeColor == Class_MSG.msgLst.hoverInForeColor())
                {
                    i.ForeColor = Class_MSG.msgLst.hoverOutForeColor();
                }
            }

            if (!notSynchronism_flg)
            {
                return;
            }

            if (DS == DragState.NoneItem)
            {
                #region Desktopへのドロップ
                // With a non-root node selected, the target defaults to that node; with the root
                // selected it stays empty unless a folder row is hovered.
                focusedFolderID = "";

                WebAPI.TerioFolder state_Dic_X = null;

                if (treeView_cloud.SelectedNode != null
                    && (treeView_cloud.SelectedNode != treeView_cloud.Nodes[0]))
                {
                    focusedFolderID = treeView_cloud.SelectedNode.Name;
                    state_Dic_X = treeView_cloud.SelectedNode.Tag as WebAPI.TerioFolder;
                }

                // The test is against the node Name, so only a node whose Name is exactly
                // "TRASH_BOX" refuses drops here.
                if (focusedFolderID == "TRASH_BOX")    // ゴミ箱ならドラッグオンドロップ使用禁止
                {
                    return;
                }
                #endregion


                #region Desktopへのドロップ

                //ドロップエフェクトボタンが有効か無効かを調べる
                if (!Class_info.enterFile_off)
                {
                    //ドロップされたファイル名をチェック
                    bool exist_flg = true;
                    if (!Class_info.dragEffect_off)
                    {
                        string[] s_file = (string[])e.Data.GetData(DataFormats.FileDrop, false);

                        // 通常 允許的檔案
                        if (null != state_Dic_X)
                        {
                            // Delivery folders check extensions with Check_PermitExtensionRawData
                            // and other folders with Check_PermitExtension. exist_flg stays true
                            // when the root is selected or dragEffect_off is set.
                            if (state_Dic_X.Type == WebAPI.TerioFolder.FolderType.Delivery)
                            {
                                exist_flg = Class_fuc.Check_PermitExtensionRawData(s_file);
                            }
                            else
                            {
                                exist_flg = Class_fuc.Check_PermitExtension(s_file);
                            }
                        }
                    }

                    //DsagDropのデータがファイルかつ、ドロップされたファイルが対応しているものだけ
                    if (exist_flg && e.Data.GetDataPresent(DataFormats.FileDrop))/* Formats.FileDrop - ドラッグドロップ。メモリストリーム*/
                    {
                        //マウスポインタの座標
                        Point p = listView_cloud.PointToClient(new Point(e.X, e.Y));
                        // GetItemAt takes client coordinates, so the screen point from the event
                        // is converted first.
                        ListViewItem item = listView_cloud.GetItemAt(p.X, p.Y);


                        if (null != item)
                        {
                            if (null != item.Tag)
                            {
                                Class_cls.Val_LViewFile cur_item_dir_info = (Class_cls.Val_LViewFile)item.Tag;
                                // A hovered row whose Tag folder ID is "TRASH_BOX" refuses the
                                // drop.
                                if ("TRASH_BOX" == cur_item_dir_info.FoldeID)//リストビューからドロップ不可能
                                {
                                    return;
                                }
                            }

                            //フォルダならドラッグオンドロ可
                            if (item.SubItems[item.SubItems.Count - 2].Text == "1")
                            {
                                // A row is a folder when its second-to-last sub-item reads "1".
                                // The target then becomes the child of the selected node whose
                                // Text equals the row's first sub-item, and if no child matches,
                                // focusedFolderID stays empty. Hovering a file row keeps the
                                // selected node as the target.
                                item.BackColor = Class_MSG.msgLst.hoverInColor();
                                if (item.ForeColor == Class_MSG.msgLst.hoverOutForeColor())
                                {
                                    item.ForeColor = Class_MSG.msgLst.hoverInForeColor();
                                }
                                focusedFolderID = "";
                                if (treeView_cloud.SelectedNode != null)
                                {
                                    //選択フォルダに子ノードがあるとき
                                    string ChildName = item.SubItems[0].Text;                                   //ドラム先のフォルダ
                                    for (int i = 0; i < treeView_cloud.SelectedNode.Nodes.Count; i++)       //選択フォルダに子ノードがあるとき
                                    {
                                        if (ChildName == treeView_cloud.SelectedNode.Nodes[i].Text)             //ドラッグ先あり
                                        {
                                            focusedFolderID = treeView_cloud.SelectedNode.Nodes[i].Name;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    #region Desktopへのドロップの色分け
                    // Any non-empty focusedFolderID allows Copy; otherwise the effect stays None,
                    // as set at the start of the handler.
                    if (!String.IsNullOrEmpty(focusedFolderID))
                    {
                        e.Effect = DragDropEffects.Copy;
                        DDEffects = DragDropEffects.Copy;
                        return;
                    }
                    #endregion
                }

                #endregion
            }
            else if (DS == DragState.CopyMoveItem || DS == DragState.DownItem)
            {
                //ドロップエフェクトボタンが有効か無効かを調べる
                if (!Class_info.cpype_off)
                {
                    if (null != treeView_cloud.SelectedNode)
                    {
                        // For internal drags the selected node's Tag is read as a TerioFolder.
                        // Trash folders refuse, and delivery folders skip the block below, so the
                        // effect stays None.
                        WebAPI.TerioFolder state_Dic_X = treeView_cloud.SelectedNode.Tag as WebAPI.TerioFolder;
                        if (state_Dic_X.Type == WebAPI.TerioFolder.FolderType.Trash)
                        {
                            return;
                        }

                        if (state_Dic_X.Type != WebAPI.TerioFolder.FolderType.Delivery)
                        {
                            //マウスポインタの座標
                            Point p = listView_cloud.PointToClient(new Point(e.X, e.Y));
                            ListViewItem item = listView_cloud.GetItemAt(p.X, p.Y);


                            //フォルダならドラッグオンドロ可
                            if (item != null && item.SubItems[item.SubItems.Count - 2].Text == "1")
                            {
                                // Only a hovered folder row whose name matches a child node
                                // enables Copy; unlike the external case, the selected folder
                                // itself is never the Copy target here.
                                item.BackColor = Class_MSG.msgLst.hoverInColor();
                                if (item.ForeColor == Class_MSG.msgLst.hoverOutForeColor())
                                {
                                    item.ForeColor = Class_MSG.msgLst.hoverInForeColor();
                                }
                                focusedFolderID = "";
                                if (treeView_cloud.SelectedNode != null)
                                {
                                    //選択フォルダに子ノードがあるとき
                                    string ChildName = item.SubItems[0].Text;                                   //ドラム先のフォルダ

                                    for (int i = 0; i < treeView_cloud.SelectedNode.Nodes.Count; i++)       //選択フォルダに子ノードがあるとき
                                    {
                                        if (ChildName == treeView_cloud.SelectedNode.Nodes[i].Text)             //ドラッグ先あり
                                        {
                                            focusedFolderID = treeView_cloud.SelectedNode.Nodes[i].Name;
                                            break;
                                        }
                                    }
                                }

                                if (!String.IsNullOrEmpty(focusedFolderID))
                                {
                                    e.Effect = DragDropEffects.Copy;
                                    DDEffects = DragDropEffects.Copy;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
