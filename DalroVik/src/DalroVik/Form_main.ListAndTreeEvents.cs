/*
 * Handles the main form's events for the project selector, the cloud folder tree, the cloud file
 * list and the viewer layout buttons, and keeps menus and buttons enabled to match the current
 * selection. Choosing a project resets the per-project lists and rebuilds the tree. Selecting a
 * tree node reloads the file list and starts a background thumbnail download, which runs in
 * batches on a worker thread and can be cancelled by the next selection. Several form fields link
 * the handlers: mouse-down handlers record the drag state, button and process ID that later click
 * handlers read, and the flags _viewerViewMode, notSynchronism_flg and startDownload decide which
 * actions are allowed. List rows are read by counting columns from the end: the last holds the
 * file ID, the second-to-last is "1" for child-folder rows, and the fourth-from-last holds the
 * state text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DalroVik
{
    public partial class Form_main : Form
    {
        /// <summary>
        /// Toggles between the two viewer layouts. Full switches to Split, and any other current
        /// mode, not only Split, switches to Full.
        /// </summary>
        private void button_fullViewer_Click(object sender, EventArgs e)
        {
            switch (_viewerViewMode)
            {
                case BMPCanvas.ViewerMode.Full:
                    view_viewer(BMPCanvas.ViewerMode.Split);
                    break;
                default:
                    view_viewer(BMPCanvas.ViewerMode.Full);
                    break;
            }
        }
        private void button_viewHV_Click(object sender, EventArgs e)
        {
            ViewHV();
        }
        /// <summary>
        /// When the viewer is enabled (Class_info.viewer_flg), each call flips the
        /// tree/list-versus-viewer splitter between horizontal and vertical. When the viewer is
        /// disabled, it always forces vertical. Only the switch to vertical changes the PDF page
        /// layout; switching back to horizontal leaves the layout as it was.
        /// </summary>
        private void ViewHV()
        {
            if (Class_info.viewer_flg)
            {
                if (splitContainer_treelistAndViewer.Orientation == Orientation.Horizontal)
                {
                    splitContainer_treelistAndViewer.Orientation = Orientation.Vertical;
                    // The outer splitter must leave room for both inner panes plus a 10-pixel
                    // margin. For example, minimum sizes of 100 and 150 give 260, so a splitter
                    // distance of 200 is raised to 260 and one of 300 is kept.
                    int treelistandviewerminSIZE = splitContainer_treeAndList.Panel1MinSize + splitContainer_treeAndList.Panel2MinSize + 10;
                    if (splitContainer_treelistAndViewer.SplitterDistance < treelistandviewerminSIZE)
                    {
                        splitContainer_treelistAndViewer.SplitterDistance = treelistandviewerminSIZE;
                    }

                    pdfView1.SetOrientation(BMPCanvas.PdfView.PageLayoutType.Horizontal);
                }
                else
                {
                    splitContainer_treelistAndViewer.Orientation = Orientation.Horizontal;
                }
            }
            else
            {
                splitContainer_treelistAndViewer.Orientation = Orientation.Vertical;
                int treelistandviewerminSIZE = splitContainer_treeAndList.Panel1MinSize + splitContainer_treeAndList.Panel2MinSize + 10;
                if (splitContainer_treelistAndViewer.SplitterDistance < treelistandviewerminSIZE)
                {
                    splitContainer_treelistAndViewer.SplitterDistance = treelistandviewerminSIZE;
                }

                pdfView1.SetOrientation(BMPCanvas.PdfView.PageLayoutType.Horizontal);
            }
        }

        /// <summary>
        /// In Split mode the user is first asked to confirm discarding unsaved additions in the
        /// viewer, and Cancel aborts the whole sign-out. In Full mode this check is skipped.
        /// Sign-out, main_save and the settings save then run in that order.
        /// </summary>
        private void ToolStripMenuItem_file_signout_Click(object sender, EventArgs e)
        {
            if(_viewerViewMode != BMPCanvas.ViewerMode.Full)
            {
                if (pdfView1.CheckAdditionDiscarded())
                {
                    if (MessageBox.Show(this, Properties.Resources.msg_Popup_AdditionDiscarded, this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }
            SignOut(true);
            main_save();
            Properties.Settings.Default.Save();
        }
        private void ToolStripMenuItem_file_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// async void, so exceptions from the awaited fetch are not returned to any caller. While
        /// event_flg is set, the form's per-project state is reset and the tree is rebuilt for the
        /// new project. The document list is then fetched whether or not event_flg is set.
        /// </summary>
        private async void comboBox_projectSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (event_flg)
            {
                // Auto-update stays paused for the whole reset and is resumed at the end of the
                // block. If any call inside throws, the flag is left set.
                pauseAutoUpdate_flg = true;

                pdfView1.Clear();
                listBox_info_infomation.Items.Clear();
                listView_info_searchResult.Items.Clear();
                // All five per-project tracking lists are replaced with new empty lists rather
                // than cleared, so nothing from the previous project survives.
                noneFile_lst = new List<CloudClass.nonefile>();
                noneFolder_lst = new List<string>();
                waitFile_lst = new List<CloudClass.waitfile>();
                noneFileListRawData = new List<CloudClass.nonefile>();
                noneFolderListDelivery = new List<string>();
                // The selection is cleared before UpdateProject, so the check that follows only
                // sees a node that UpdateProject itself selected.
                treeView_cloud.SelectedNode = null;
                UpdateProject(false);
                if (treeView_cloud.SelectedNode != null)
                {
                    // The path is captured before View_TreeCloud rebuilds the tree. Afterwards the
                    // same folder is found again by that path, because the old node objects belong
                    // to the previous tree.
                    string tempFolderPath = treeView_cloud.SelectedNode.FullPath;
                    View_TreeCloud(null, null, CloudClass.OrverWrite.NONE);
                    if (!string.IsNullOrEmpty(tempFolderPath))
                    {
                        ReSelect_TreeCloud(tempFolderPath, "", "", false);
                    }
                }

                AttachThumbnail(false);
                bool true_flg = true;
                string E_MSG = "";
                // If no project is selected, Get_ProjectID returns an empty string. That empty
                // value is stored and persisted, and the error flag and message are ignored here.
                ApplicationData.Instance.SelectProjectID = Get_ProjectID(ref true_flg, ref E_MSG);
                Properties.Settings.Default.ProjectID = ApplicationData.Instance.SelectProjectID;

                pauseAutoUpdate_flg = false;
            }

            // The start and end callbacks are registered just before the fetch and cleared after
            // the await returns, so they are not left registered for later fetches.
            DocumentListStartCallBack documentListStart = new DocumentListStartCallBack(GetDocumentListStart);
            ApplicationData.Instance.AddDocumentListStartCallBack(documentListStart);
            DocumentListEndCallBack documentListEnd = new DocumentListEndCallBack(GetDocumentListEnd);
            ApplicationData.Instance.AddDocumentListEndCallBack(documentListEnd);

            // GetDocumentListCompletion stays false for as long as the fetch is in flight.
            ApplicationData.Instance.GetDocumentListCompletion = false;
            await ApplicationData.Instance.GetDocumentListAsync();
            ApplicationData.Instance.GetDocumentListCompletion = true;

            ApplicationData.Instance.ClearDocumentListStartCallBack();
            ApplicationData.Instance.ClearDocumentListEndCallBack();
        }

        /// <summary>
        /// Runs after each tree selection. It changes the context menus for the trash folder, saves
        /// the selected folder, refreshes the conversion state and the file list, and then starts a
        /// thumbnail download.
        /// </summary>
        private void treeView_cloud_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //コンテキストメニューの切り替え
            WebAPI.TerioFolder nodeTagFolder = treeView_cloud.SelectedNode.Tag as WebAPI.TerioFolder;
            // In the trash folder, the recover and delete-from-trash items start disabled.
            // listView_cloud_SelectedIndexChanged enables them once items are selected.
            if (nodeTagFolder != null && nodeTagFolder.Type == WebAPI.TerioFolder.FolderType.Trash)
            {
                Change_contextMenuStrip_tree(ContextMenuStrip_tree_Mode.TrashBox);
                Change_contextMenuStrip_list(ContextMenuStrip_list_Mode.TrashBox);
                toolStripMenuItem_list_fileRecover.Enabled = false;
                toolStripMenuItem_list_fileDelTrash.Enabled = false;
            }
            else
            {
                Change_contextMenuStrip_tree(ContextMenuStrip_tree_Mode.Normal);
                Change_contextMenuStrip_list(ContextMenuStrip_list_Mode.Normal);
            }
            // The node's Name holds the folder ID (see toolStripMenuItem_tree_folderAdd_Click). It
            // is saved to settings so the same folder can be restored later.
            DalroVik.Properties.Settings.Default.FolderID = treeView_cloud.SelectedNode.Name;
            // Folder names in Class_fuc's list use "/" as the separator. The project prefix is
            // removed and the Windows "\" separators are converted, so "A\B" becomes "A/B" before
            // the lookup. If no folder matches, folderID stays empty.
            string folderPath = RemoveProjectName(treeView_cloud.SelectedNode.FullPath).Replace(Path.DirectorySeparatorChar.ToString(), "/");
            string folderID = "";
            WebAPI.TerioFolder folder = Class_fuc.GetFolder_lst().Find(x => x.Name == folderPath);
            if (folder != null)
            {
                folderID = folder.Id;
            }
            Class_fuc.Set_ConvertStaut(folderID, ref waitFile_lst);
            // If UpdateDocument reports failure, the handler stops here. The list, thumbnails,
            // status label and buttons are then not refreshed for the new node.
            if (!UpdateDocument())
            {
                return;
            }
            View_List();
            // ThumbnailDownload is async void and is not awaited, so this handler returns while
            // the download continues in the background.
            ThumbnailDownload();
            labelStatus.Text = e.Node.Name;
            EnableAddBtn(true);

            if (treeView_cloud.SelectedNode != null)
            {
                pdfView1.PreViewPanel.ClearDraw();
            }
        }

        /// <summary>
        /// Downloads thumbnails that are missing on disk for the selected folder. Any running
        /// download is cancelled first. Nothing is downloaded in plain list mode, when no folder is
        /// selected, or when the root node is selected, because GetSelectFolderID reports failure
        /// for both of those.
        /// </summary>
        private async void ThumbnailDownload()
        {
            ApplicationData.Instance.CancelThumbnailDownload();

            if (_listviewMode != FileListViewMode.list)
            {
                string projectID = Class_fuc.GetProjectID();
                bool true_flg = true;
                string E_MSG = "";
                string rootFolderID = GetSelectFolderID(ref true_flg, ref E_MSG);
                if (true_flg)
                {
                    //未同期のサムネイルをダウンロード
                    string rootFolder = Class_info.fileSynchronism(_AcountID);

                    List<Class_cls.Val_LViewFile> vlv_lst = Class_fuc.Get_ListItem_Cloud(rootFolderID, rootFolder);

                    // The callback mode depends on the size of the whole folder listing, not on
                    // how many thumbnails are missing. With 1200 entries, no per-batch end
                    // callback fires and the completion callbacks are cleared at the end. With 50
                    // entries, the end callback fires after each batch.
                    bool doEndCallback = true, doCompleteCallback = true;
                    if (vlv_lst.Count >= 1000)
                    {
                        doEndCallback = false;
                        doCompleteCallback = true;
                    }
                    else
                    {
                        doEndCallback = true;
                        doCompleteCallback = false;
                    }

                    List<Class_cls.Val_LViewFile> willDownloadList = new List<Class_cls.Val_LViewFile>();
                    foreach (Class_cls.Val_LViewFile tempList in vlv_lst)
                    {
                        string thumbFilePath = tempList.FilePath.Replace('/', '\\');
                        // A thumbnail counts as present when a .jpg with the same base name sits
                        // in the same directory. For example, "dir/plan.dwg" is checked as
                        // "dir\plan.jpg".
                        if (!File.Exists(Path.GetDirectoryName(thumbFilePath) + "\\" + Path.GetFileNameWithoutExtension(thumbFilePath) + ".jpg"))
                        {
                            willDownloadList.Add(tempList);
                        }
                    }

                    //未同期のものがあればダウンロード
                    if (willDownloadList.Count > 0)
                    {
                        try
                        {
                            // The task and its token source are handed to ApplicationData
                            // together, which links this download to the CancelThumbnailDownload
                            // call made at the start of the next run.
                            CancellationTokenSource tokenSource = new CancellationTokenSource();
                            Task thumbnailDLTask = ThumbnailDownloadAsync(rootFolder, projectID, rootFolderID, willDownloadList, doEndCallback, doCompleteCallback, tokenSource);
                            ApplicationData.Instance.AddThumbnailDownloadTask(thumbnailDLTask, tokenSource);
                            await thumbnailDLTask;
                            ApplicationData.Instance.RemoveThumbnailDLTask(thumbnailDLTask);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e.Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a worker thread through Task.Factory.StartNew, which is tied to the token. It
        /// requests thumbnails from the server five files at a time, then requests any remainder.
        /// Each successful batch goes to set_thums with a progress value that starts at 4 and grows
        /// by the number of files the server returned. The start callback fires once before the
        /// first batch.
        /// </summary>
        private async Task ThumbnailDownloadAsync(string rootFolder, string projectID, string folderID, List<Class_cls.Val_LViewFile> fileList, bool doEndCallback, bool doCompleteCallback, CancellationTokenSource tokenSource)
        {
            await Task.Factory.StartNew(() =>
            {
                List<string> thumbRootFilePaths = new List<string>();
                List<string> fileIDs = new List<string>();

                int percentStep = 4;
                ApplicationData.Instance.CallThumbnailDLStartCallBack();
                foreach (Class_cls.Val_LViewFile tempList in fileList)
                {
                    // Cancellation is checked once per file, before the file is queued. A batch
                    // that is already being requested still runs to completion.
                    if (tokenSource.IsCancellationRequested)
                    {
                        Console.WriteLine(Properties.Resources.cancel);
                        break;
                    }
                    thumbRootFilePaths.Add(tempList.FilePath.Replace('/', '\\'));
                    fileIDs.Add(tempList.FileId);
                    // Files are sent in groups of five. For example, 12 missing thumbnails give
                    // two full batches of 5 inside the loop and a remainder of 2 after it.
                    if (fileIDs.Count >= 5)
                    {
                        List<string> outPutFiles = new List<string>();
                        if (Class_fuc.GetAPI_ThumbFiles(rootFolder, projectID, folderID, fileIDs, ref outPutFiles).NoError())
                        {
                            set_thums(thumbRootFilePaths, folderID, percentStep);
                            percentStep += outPutFiles.Count;
                            if (doEndCallback)
                            {
                                ApplicationData.Instance.CallThumbnailDLEndCallBack();
                            }
                        }
                        // Both lists are reset after every batch whether or not the request
                        // succeeded. A failed batch is therefore not retried, and its files simply
                        // stay without thumbnails.
                        thumbRootFilePaths = new List<string>();
                        fileIDs = new List<string>();
                    }
                }

                //余りのサムネイルをダウンロード
                if (tokenSource.IsCancellationRequested == false && thumbRootFilePaths.Count > 0)
                {
                    List<string> outPutFiles = new List<string>();
                    if (Class_fuc.GetAPI_ThumbFiles(rootFolder, projectID, folderID, fileIDs, ref outPutFiles).NoError())
                    {
                        set_thums(thumbRootFilePaths, folderID, percentStep);
                        percentStep += outPutFiles.Count;
                        if (doEndCallback)
                        {
                            ApplicationData.Instance.CallThumbnailDLEndCallBack();
                        }
                    }
                }
                // In large-folder mode the completion callbacks are cleared at the end of the run,
                // including after a cancelled run.
                if (doCompleteCallback)
                {
                    ApplicationData.Instance.ClearThumbnailDLCompleteCallBack();
                }
            }
            , tokenSource.Token);
        }

        /// <summary>
        /// Records the drag context for the tree. A right button means copy/move and any other
        /// button means a plain drag. The button pressed is also stored, and listView_cloud_Click
        /// later checks it.
        /// </summary>
        private void treeView_cloud_MouseDown(object sender, MouseEventArgs e)
        {
            treeView_cloud.LabelEdit = true;
            DS = e.Button == MouseButtons.Right ? CloudClass.DragState.CopyMoveItem : CloudClass.DragState.DownItem;
            DB = CloudClass.DragSource.TreeItem;
            DragButton = e.Button;
            // Looks up the window under the cursor and stores the ID of its owning process in
            // mypid.
            IntPtr targetWnd = Utility.NativeMethods.WindowFromPoint(Cursor.Position);
            mypid = 0;
            Utility.NativeMethods.GetWindowThreadProcessId(targetWnd, out mypid);
            Utility.NativeMethods.OpenProcess(Utility.NativeMethods.PROCESS_QUERY_INFORMATION | Utility.NativeMethods.PROCESS_VM_READ, 0, mypid);

            // A right click moves the selection to the node under the pointer, so the context menu
            // acts on that node. Clicking empty space sets the selection to null.
            if (e.Button == MouseButtons.Right)
            {
                treeView_cloud.SelectedNode = treeView_cloud.GetNodeAt(e.X, e.Y);
            }

            // With no node selected, the list is still refreshed, and any error is only logged.
            // Application.DoEvents then processes pending messages so the list repaints before
            // EnableAddBtn runs.
            if (treeView_cloud.SelectedNode == null)
            {
                try
                {
                    View_List();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                Application.DoEvents();
            }
            EnableAddBtn(true);
        }

        private void comboBox_viewMode_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void button_listviewMode_Click(object sender, EventArgs e)
        {
            // Places the menu just under the button with its right edge aligned to the button's
            // right edge. For example, a button at screen x 500 that is 30 wide, with a menu 120
            // wide, puts the menu at x 410.
            Point pos = button_listviewMode.Parent.PointToScreen(new Point(button_listviewMode.Left, button_listviewMode.Bottom));
            contextMenuStrip_listmode.Show(pos.X - contextMenuStrip_listmode.Width + button_listviewMode.Width, pos.Y);
        }
        private void toolStripMenuItem_listmode_Click(object sender, EventArgs e)
        {
            // WM_SETREDRAW turns off painting of the form while the list view is switched to the
            // new mode. It is turned back on afterwards and RedrawControl repaints, because
            // invalidations were suppressed in the meantime.
            Utility.NativeMethods.SendMessage(this.Handle, Utility.NativeMethods.WM_SETREDRAW, (int)Utility.NativeMethods.NativeBool.FALSE, 0);
            // The sender decides the mode. Any sender that is not one of the four named items
            // falls through to details mode.
            if (sender == toolStripMenuItem_listmode_list)
            {
                SetListMode(FileListViewMode.list);
            }
            else if(sender == toolStripMenuItem_listmode_icon)
            {
                SetListMode(FileListViewMode.icon);
            }
            else if (sender == toolStripMenuItem_listmode_thumbnail)
            {
                SetListMode(FileListViewMode.thumbnail);
            }
            else if (sender == toolStripMenuItem_listmode_contents)
            {
                SetListMode(FileListViewMode.contents);
            }
            else
            {
                SetListMode(FileListViewMode.details);
            }
            Utility.NativeMethods.SendMessage(this.Handle, Utility.NativeMethods.WM_SETREDRAW, (int)Utility.NativeMethods.NativeBool.TRUE, 0);
            RedrawControl(this);
        }

        /// <summary>
        /// Each click clears the viewer. A new preview is loaded only for a left-button click in
        /// Split mode with at least one item selected. The file used is the first selected row.
        /// </summary>
        private void listView_cloud_Click(object sender, EventArgs e)
        {
            pdfView1.Clear();

            if (DragButton == MouseButtons.Left
                && listView_cloud.SelectedItems.Count >= 1
                && _viewerViewMode == BMPCanvas.ViewerMode.Split
                )
            {
                // A second-to-last column of "1" marks a child-folder row. Such a row switches the
                // preview panel off, and a file row is previewed only if its state column shows
                // the NEW state. File rows in any other state leave the viewer empty.
                if (listView_cloud.SelectedItems[0].SubItems[listView_cloud.SelectedItems[0].SubItems.Count - 2].Text != "1")
                {
                    if (listView_cloud.SelectedItems[0].SubItems[listView_cloud.SelectedItems[0].SubItems.Count - 4].Text == Class_MSG.msgLst.StateFile(CloudClass.ListViewFileState.NEW))
                    {
                        // ファイルIDを取る
                        string fileID = listView_cloud.SelectedItems[0].SubItems[listView_cloud.SelectedItems[0].SubItems.Count - 1].Text;
                        Viewer_SelectFile(fileID);
                    }
                }
                else
                {
                    pdfView1.PreViewPanel.ViewOn = false;
                    pdfView1.PreViewPanel.PdfRasterLoaded = false;
                    pdfView1.PreViewPanel.ClearDraw();
                }
            }
        }

        /// <summary>
        /// Acts only when exactly one row is selected. A file row is opened in the viewer, and a
        /// child-folder row moves the tree selection into that folder.
        /// </summary>
        private void listView_cloud_DoubleClick(object sender, EventArgs e)
        {
            pdfView1.Clear();
            if (listView_cloud.SelectedItems.Count == 1)
            {
                if (listView_cloud.SelectedItems[0].SubItems[listView_cloud.SelectedItems[0].SubItems.Count - 2].Text != "1")
                {
                    WebAPI.TerioFolder selectFolder = treeView_cloud.SelectedNode.Tag as WebAPI.TerioFolder;
                    // Files in Delivery and Trash folders cannot be opened from the list. If the
                    // node has no folder tag, this check is skipped.
                    if (selectFolder != null)
                    {
                        if (selectFolder.Type == WebAPI.TerioFolder.FolderType.Delivery
                            || selectFolder.Type == WebAPI.TerioFolder.FolderType.Trash)
                        {
                            return;
                        }
                    }
                    if (listView_cloud.SelectedItems[0].SubItems[listView_cloud.SelectedItems[0].SubItems.Count - 4].Text == Class_MSG.msgLst.StateFile(CloudClass.ListViewFileState.NEW))
                    {
                        // A user setting decides whether a double-click opens the full viewer or
                        // the split view.
                        if (Class_info.list_DoubleClickFullviewer())
                        {
                            view_viewer(BMPCanvas.ViewerMode.Full);
                        }
                        else
                        {
                            view_viewer(BMPCanvas.ViewerMode.Split);
                        }
                        // ファイルIDを取る
                        string fileID = listView_cloud.SelectedItems[0].SubItems[listView_cloud.SelectedItems[0].SubItems.Count - 1].Text;
                        pdfView1.PreViewPanel.ViewOn = true;
                        pdfView1.PreViewPanel.PdfRasterLoaded = false;
                        if (selectFolder != null)
                        {
                            // The folder's ReadOnly value is a string compared to "True" while
                            // ignoring case, so "true" and "TRUE" both make the viewer read-only.
                            // A missing folder tag means read/write.
                            if (string.Compare(selectFolder.ReadOnly, bool.TrueString, true) == 0)
                            {
                                BMPCanvas.PdfView.SetReadOnlyFlg("1");
                            }
                            else
                            {
                                BMPCanvas.PdfView.SetReadOnlyFlg("0");
                            }
                        }
                        else
                        {
                            BMPCanvas.PdfView.SetReadOnlyFlg("0");
                        }
                        Viewer_SelectFile(fileID);
                    }
                }
                else
                {
                    // The child node is matched by its display text against the row's first
                    // column, and the first match wins. Changing SelectedNode raises
                    // treeView_cloud_AfterSelect, which reloads the list for that folder.
                    string folderName = listView_cloud.SelectedItems[0].SubItems[0].Text;
                    for (int i = 0; i < treeView_cloud.SelectedNode.Nodes.Count; i++)
                    {
                        if (folderName == treeView_cloud.SelectedNode.Nodes[i].Text)
                        {
                            treeView_cloud.SelectedNode = treeView_cloud.SelectedNode.Nodes[i];
                            break;
                        }
                    }
                }
            }
        }

        private void listView_cloud_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Recomputes the download, viewer, recover and delete-from-trash actions from the current
        /// list selection.
        /// </summary>
        private void listView_cloud_SelectedIndexChanged(object sender, EventArgs e)
        {
            //ゴミ箱の時にコンテキストメニューを切り替える
            WebAPI.TerioFolder nodeTagFolder = treeView_cloud.SelectedNode?.Tag as WebAPI.TerioFolder;
            // In the trash folder, server download is always disabled, and recover and
            // delete-from-trash are enabled only while something is selected. The method then
            // returns early, so none of the checks below run.
            if (nodeTagFolder != null && nodeTagFolder.Type == WebAPI.TerioFolder.FolderType.Trash)
            {
                toolStripMenuItem_list_serverDownload.Enabled = false;
                button_serverDownload.Enabled = false;
                if (listView_cloud.SelectedItems.Count > 0)
                {
                    toolStripMenuItem_list_fileRecover.Enabled = true;
                    toolStripMenuItem_list_fileDelTrash.Enabled = true;
                }
                else
                {
                    toolStripMenuItem_list_fileRecover.Enabled = false;
                    toolStripMenuItem_list_fileDelTrash.Enabled = false;
                }
                return;
            }

            // Download is allowed only when notSynchronism_flg is set, at least one row is
            // selected, and every selected row shows the NEW state in column 3. A single non-NEW
            // row disables it.
            bool ServerDownload_flg = false;
            if (listView_cloud.SelectedIndices.Count > 0)
            {
                if (notSynchronism_flg)
                {
                    bool savedOK_flg = true;
                    foreach (int lidx in listView_cloud.SelectedIndices)
                    {
                        if (listView_cloud.Items[lidx].SubItems[3].Text != Class_MSG.msgLst.StateFile(CloudClass.ListViewFileState.NEW))
                        {
                            savedOK_flg = false;
                        }
                    }
                    if (savedOK_flg)
                    {
                        ServerDownload_flg = true;
                    }
                }
                else
                {
                    ServerDownload_flg = false;
                }
            }
            else
            {
                ServerDownload_flg = false;
            }
            if (notSynchronism_flg)
            {
                // While a download is running (startDownload), the toolbar button stays disabled,
                // but the menu item still follows ServerDownload_flg.
                if (startDownload)
                {
                    button_serverDownload.Enabled = false;
                }
                else
                {
                    button_serverDownload.Enabled = ServerDownload_flg;
                }
                toolStripMenuItem_list_serverDownload.Enabled = ServerDownload_flg;

                // The viewer menu additionally requires that no selected row is a folder. This
                // section runs only when notSynchronism_flg is set, so the viewer item is not
                // changed here otherwise.
                foreach (int lidx in listView_cloud.SelectedIndices)
                {
                    if (((Class_cls.Val_LViewFile)listView_cloud.Items[lidx].Tag).LstClass == CloudClass.FLDFILE.FLD)
                    {
                        ServerDownload_flg = false;
                    }
                }
                toolStripMenuItem_list_viewer.Enabled = ServerDownload_flg;
            }

            bool isRawdata_flg = false;
            foreach (int lidx in listView_cloud.SelectedIndices)
            {
                if (listView_cloud.Items[lidx].Tag != null)
                {
                    if (((Class_cls.Val_LViewFile)listView_cloud.Items[lidx].Tag).IsRawData)
                    {
                        isRawdata_flg = true;
                        break;
                    }
                }
            }
            // A raw-data entry anywhere in the selection disables the viewer, whatever was decided
            // above.
            if (isRawdata_flg)
            {
                toolStripMenuItem_list_viewer.Enabled = false;
            }
        }

        /// <summary>
        /// Records the drag context for the list, in the same way as the tree handler but with the
        /// list as the source. All item-specific actions are disabled first, and then re-enabled
        /// only for the row under the pointer when notSynchronism_flg is set.
        /// </summary>
        private void listView_cloud_MouseDown(object sender, MouseEventArgs e)
        {
            DS = e.Button == MouseButtons.Right ? CloudClass.DragState.CopyMoveItem : CloudClass.DragState.DownItem;
            DB = CloudClass.DragSource.ListItem;
            DragButton = e.Button;
            IntPtr targetWnd = Utility.NativeMethods.WindowFromPoint(Cursor.Position);
            mypid = 0;
            Utility.NativeMethods.GetWindowThreadProcessId(targetWnd, out mypid);
            Utility.NativeMethods.OpenProcess(Utility.NativeMethods.PROCESS_QUERY_INFORMATION | Utility.NativeMethods.PROCESS_VM_READ, 0, mypid);
            EnableAddBtn(true);
            toolStripMenuItem_list_serverDownload.Enabled = false;
            button_serverDownload.Enabled = false;
            toolStripMenuItem_list_viewer.Enabled = false;
            変換ログToolStripMenuItem.Enabled = false;

            ListViewItem listItem = listView_cloud.GetItemAt(e.X, e.Y);
            if (listItem != null && notSynchronism_flg)
            {
                // A row without a tag is treated as a default entry, so its state and type checks
                // use the default values of Val_LViewFile.
                Class_cls.Val_LViewFile V_LViewFile = listItem.Tag == null ? new Class_cls.Val_LViewFile() : (Class_cls.Val_LViewFile)listItem.Tag;

                // Download is offered only for NEW rows, and not while a download is running or in
                // the trash folder. The viewer is offered only for NEW entries that are files and
                // not raw data.
                if (V_LViewFile.FState_flg == CloudClass.ListViewFileState.NEW)
                {
                    WebAPI.TerioFolder folder = treeView_cloud.SelectedNode.Tag as WebAPI.TerioFolder;

                    if (startDownload)
                    {
                        toolStripMenuItem_list_serverDownload.Enabled = false;
                        button_serverDownload.Enabled = false;
                    }
                    else if (folder != null && folder.Type == WebAPI.TerioFolder.FolderType.Trash)
                    {
                        toolStripMenuItem_list_serverDownload.Enabled = false;
                        button_serverDownload.Enabled = false;
                    }
                    else
                    {
                        toolStripMenuItem_list_serverDownload.Enabled = true;
                        button_serverDownload.Enabled = true;
                    }

                    if (V_LViewFile.LstClass == CloudClass.FLDFILE.FILE && !V_LViewFile.IsRawData)
                    {
                        toolStripMenuItem_list_viewer.Enabled = true;
                    }
                }

                // The conversion-log item applies only to DWG and JW files, and only in the NEW or
                // ERROR state. It depends on the original file name's extension.
                if (CloudClass.FileType.DWG == Class_fuc.PermitFILETYPE(System.IO.Path.GetExtension(V_LViewFile.OrgFileNM))
                    || CloudClass.FileType.JW == Class_fuc.PermitFILETYPE(System.IO.Path.GetExtension(V_LViewFile.OrgFileNM))
                    )
                {
                    if (V_LViewFile.FState_flg == CloudClass.ListViewFileState.NEW
                        || V_LViewFile.FState_flg == CloudClass.ListViewFileState.ERROR
                        )
                    {
                        変換ログToolStripMenuItem.Enabled = true;
                    }
                }
            }
        }

        private void toolStripMenuItem_list_fileAdd_Click(object sender, EventArgs e)
        {
            // A Delivery folder opens its own upload dialog. Any other folder, or a node without a
            // folder tag, uses the normal dialog.
            WebAPI.TerioFolder folder = treeView_cloud.SelectedNode.Tag as WebAPI.TerioFolder;
            if (folder != null && folder.Type == WebAPI.TerioFolder.FolderType.Delivery)
            {
                ShowDialog_cloudFileDelivery();
                return;
            }
            ShowDialog_cloudFile();
        }
        private void toolStripMenuItem_list_viewer_Click(object sender, EventArgs e)
        {
            // Reuses the double-click logic, so the same single-selection, folder-type and
            // NEW-state checks apply.
            listView_cloud_DoubleClick(sender, e);
        }
        private void viewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This is the list view's own context menu version of the mode switch. Unlike
            // toolStripMenuItem_listmode_Click, it does not suspend redraw, and any other sender
            // falls through to details mode.
            if (sender == ToolStripMenuItem_list_listMode_list)
            {
                SetListMode(FileListViewMode.list);
            }
            else if (sender == ToolStripMenuItem_list_listMode_icon)
            {
                SetListMode(FileListViewMode.icon);
            }
            else if (sender == ToolStripMenuItem_list_listMode_thumbnail)
            {
                SetListMode(FileListViewMode.thumbnail);
            }
            else if (sender == ToolStripMenuItem_list_listMode_contents)
            {
                SetListMode(FileListViewMode.contents);
            }
            else
            {
                SetListMode(FileListViewMode.details);
            }
        }

        /// <summary>
        /// onclick_CreateFolder（フォルダ追加）
        /// </summary>
        private void toolStripMenuItem_tree_folderAdd_Click(object sender, EventArgs e)
        {
            // Creates a folder with the default name under the selected node, then adds the
            // returned folder as a child node without reloading the tree.
            if (treeView_cloud.SelectedNode != null)
            {
                bool true_flg = true;
                string E_MSG = "";
                string projectID = Get_ProjectID(ref true_flg, ref E_MSG);
                if (true_flg)
                {
                    // This gives the selected node's path relative to the root node. For the root
                    // node itself the result is empty, so no separator is appended and the folder
                    // is created at the top level.
                    string dirNM = treeView_cloud.SelectedNode.FullPath.TrimStart(treeView_cloud.Nodes[0].FullPath.ToCharArray()).TrimStart('\\');
                    if (!string.IsNullOrEmpty(dirNM))
                    {
                        dirNM += "\\";
                    }
                    string outputFileName = Class_MSG.msgLst.addFolder;
                    List<string> s_lst = new List<string>();
                    s_lst.Add(dirNM + outputFileName);
                    E_MSG = "";
                    List<WebAPI.TerioFolder> returnCreateObj = new List<WebAPI.TerioFolder>();
                    WebAPI.TerioFolder folder = treeView_cloud.SelectedNode.Tag as WebAPI.TerioFolder;
                    // The last argument is true when the parent is a Delivery folder. A failed
                    // creation shows the error message and adds no node.
                    if (!Class_fuc.Set_NewFolder(projectID, s_lst, ref returnCreateObj, false, ref E_MSG, (folder.Type == WebAPI.TerioFolder.FolderType.Delivery)))
                    {
                        MessageBox.Show(this, E_MSG, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    if (returnCreateObj.Count > 0)
                    {
                        //追加を表示
                        TreeNode returnTreeNode = new TreeNode();
                        // The server's "/"-separated name is turned into a tree path, and the
                        // selected node's path is cut off it. For example, with root "Proj",
                        // selected node "Proj\A" and name "A/New", this gives "Proj\A\New", then
                        // "\New", and finally the node text "New".
                        string fullPath = returnCreateObj[0].Name;
                        fullPath = treeView_cloud.Nodes[0].FullPath + "\\" + fullPath.Replace("/", treeView_cloud.PathSeparator);
                        fullPath = fullPath.Remove(0, treeView_cloud.SelectedNode.FullPath.Length).TrimStart('\\');
                        returnTreeNode.Text = fullPath;
                        // The node's Name holds the folder ID, which treeView_cloud_AfterSelect
                        // and GetSelectFolderID read back. The Tag keeps the folder object for the
                        // type checks.
                        returnTreeNode.Name = returnCreateObj[0].Id;
                        returnTreeNode.Tag = returnCreateObj[0];
                        treeView_cloud.SelectedNode.Nodes.Add(returnTreeNode);
                        treeView_cloud.SelectedNode.Expand();
                        View_List();
                    }
                }
                else
                {
                    MessageBox.Show(this, E_MSG, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        ///  SELECTED PROJECT GET=====
        /// </summary>
        private string Get_ProjectID(ref bool returnFlag, ref string errorMessage)
        {
            string projectID = "";
            try
            {
                if (returnFlag)
                {
                    if (comboBox_projectSelect.SelectedIndex >= 0)
                    {
                        // A null SelectedValue throws on ToString(). The catch turns that, like
                        // any other exception, into returnFlag = false with the exception's
                        // message.
                        projectID = comboBox_projectSelect.SelectedValue.ToString();
                        if (string.IsNullOrEmpty(projectID))
                        {
                            returnFlag = false;
                            errorMessage = Class_MSG.msgLst.err_getProject;
                        }
                    }
                    else
                    {
                        returnFlag = false;
                        errorMessage = Class_MSG.msgLst.err_selectProject;
                    }
                }
            }
            catch (Exception E)
            {
                returnFlag = false;
                errorMessage = E.Message;
            }

            return projectID;
        }
        /// <summary>
        /// Follows the same shared-flag pattern as Get_ProjectID. The folder ID is the selected
        /// node's Name. No selection, or the root node, fails with err_selectFolder, and an empty
        /// Name fails with err_getFolder.
        /// </summary>
        private string GetSelectFolderID(ref bool returnFlag, ref string errorMessage)
        {
            string folderID = "";
            if (returnFlag)
            {
                if (treeView_cloud.SelectedNode != null && treeView_cloud.SelectedNode != treeView_cloud.Nodes[0])
                {
                    folderID = treeView_cloud.SelectedNode.Name;
                    if (string.IsNullOrEmpty(folderID))
                    {
                        returnFlag = false;
                        errorMessage = Class_MSG.msgLst.err_getFolder;
                    }
                }
                else
                {
                    returnFlag = false;
                    errorMessage = Class_MSG.msgLst.err_selectFolder;
                }
            }
            return folderID;
        }

        /// <summary>
        /// Collects the tags of all list rows, files and folders alike, optionally keeping only NEW
        /// entries. Rows without a tag are skipped, and an empty list view returns an empty list.
        /// </summary>
        private List<Class_cls.Val_LViewFile> Get_ListFiles_all(bool newFileOnly)
        {
            List<Class_cls.Val_LViewFile> vlv_lst = new List<Class_cls.Val_LViewFile>();
            if (listView_cloud.Items.Count > 0)
            {
                foreach (ListViewItem liv_item in listView_cloud.Items)
                {
                    if (liv_item.Tag != null)
                    {
                        Class_cls.Val_LViewFile tempV_LViewFile = (Class_cls.Val_LViewFile)liv_item.Tag;
                        if (newFileOnly)
                        {
                            if (tempV_LViewFile.FState_flg == CloudClass.ListViewFileState.NEW)
                            {
                                vlv_lst.Add(tempV_LViewFile);
                            }
                        }
                        else
                        {
                            vlv_lst.Add(tempV_LViewFile);
                        }
                    }
                }
            }
            return (vlv_lst);
        }

        /// <summary>
        /// Like Get_ListFiles_all, but keeps only file entries.
        /// </summary>
        private List<Class_cls.Val_LViewFile> Get_ListFiles_allFile(bool newFileOnly)
        {
            List<Class_cls.Val_LViewFile> vlv_lst = new List<Class_cls.Val_LViewFile>();
            if (listView_cloud.Items.Count > 0)
            {
                foreach (ListViewItem liv_item in listView_cloud.Items)
                {
                    if (liv_item.Tag != null)
                    {
                        Class_cls.Val_LViewFile tempV_LViewFile = (Class_cls.Val_LViewFile)liv_item.Tag;
                        if (tempV_LViewFile.LstClass == CloudClass.FLDFILE.FILE)
                        {
                            if (newFileOnly)
                            {
                                if (tempV_LViewFile.FState_flg == CloudClass.ListViewFileState.NEW)
                                {
                                    vlv_lst.Add(tempV_LViewFile);
                                }
                            }
                            else
                            {
                                vlv_lst.Add(tempV_LViewFile);
                            }
                        }
                    }
                }
            }
            return vlv_lst;
        }
        /// <summary>
        /// Like Get_ListFiles_all, but keeps only folder entries.
        /// </summary>
        private List<Class_cls.Val_LViewFile> Get_ListFiles_allFolder(bool newFileOnly)
        {
            List<Class_cls.Val_LViewFile> vlv_lst = new List<Class_cls.Val_LViewFile>();
            if (listView_cloud.Items.Count > 0)
            {
                foreach (ListViewItem liv_item in listView_cloud.Items)
                {
                    if (liv_item.Tag != null)
                    {
                        Class_cls.Val_LViewFile tempV_LViewFile = (Class_cls.Val_LViewFile)liv_item.Tag;
                        if (tempV_LViewFile.LstClass == CloudClass.FLDFILE.FLD)
                        {
                            if (newFileOnly)
                            {
                                if (tempV_LViewFile.FState_flg == CloudClass.ListViewFileState.NEW)
                                {
                                    vlv_lst.Add(tempV_LViewFile);
                                }
                            }
                            else
                            {
                                vlv_lst.Add(tempV_LViewFile);
                            }
                        }
                    }
                }
            }
            return vlv_lst;
        }

        /// <summary>
        /// Considers only selected rows and returns their file entries, optionally only those in
        /// the NEW state.
        /// </summary>
        private List<Class_cls.Val_LViewFile> Get_ListFiles_selectFile(bool newFileOnly)
        {
            List<Class_cls.Val_LViewFile> vlv_lst = new List<Class_cls.Val_LViewFile>();
            if (listView_cloud.Items.Count > 0)
            {
                foreach (ListViewItem liv_item in listView_cloud.Items)
                {
                    if (liv_item.Selected && liv_item.Tag != null)
                    {
                        Class_cls.Val_LViewFile tempV_LViewFile = (Class_cls.Val_LViewFile)liv_item.Tag;
                        if (tempV_LViewFile.LstClass == CloudClass.FLDFILE.FILE)
                        {
                            if (newFileOnly)
                            {
                                if (tempV_LViewFile.FState_flg == CloudClass.ListViewFileState.NEW)
                                {
                                    vlv_lst.Add(tempV_LViewFile);
                                }
                            }
                            else
                            {
                                vlv_lst.Add(tempV_LViewFile);
                            }
                        }
                    }
                }
            }
            return vlv_lst;
        }
        /// <summary>
        /// Considers only selected rows and returns their folder entries, optionally only those in
        /// the NEW state.
        /// </summary>
        private List<Class_cls.Val_LViewFile> Get_ListFiles_selectFolder(bool newFileOnly)
        {
            List<Class_cls.Val_LViewFile> vlv_lst = new List<Class_cls.Val_LViewFile>();
            if (listView_cloud.Items.Count > 0)
            {
                foreach (ListViewItem liv_item in listView_cloud.Items)
                {
                    if (liv_item.Selected && liv_item.Tag != null)
                    {
                        Class_cls.Val_LViewFile tempV_LViewFile = (Class_cls.Val_LViewFile)liv_item.Tag;
                        if (tempV_LViewFile.LstClass == CloudClass.FLDFILE.FLD)
                        {
                            if (newFileOnly)
                            {
                                if (tempV_LViewFile.FState_flg == CloudClass.ListViewFileState.NEW)
                                {
                                    vlv_lst.Add(tempV_LViewFile);
                                }
                            }
                            else
                            {
                                vlv_lst.Add(tempV_LViewFile);
                            }
                        }
                    }
                }
            }
            return vlv_lst;
        }
        /// <summary>
        /// Copies every row's column texts into a string array, one array per row. Rows whose
        /// second-to-last column is "1" are left out.
        /// </summary>
        private List<string[]> xxxGet_ListFiles()
        {
            List<string[]> gt_list = new List<string[]>();
            if (listView_cloud.Items.Count > 0)
            {
                foreach (ListViewItem liv_item in listView_cloud.Items)
                {
                    string[] gt_s_list = new string[liv_item.SubItems.Count];
                    for (int ii = 0; ii < liv_item.SubItems.Count; ii++)
                    {
                        gt_s_list[ii] = liv_item.SubItems[ii].Text;
                    }
                    if (gt_s_list[(gt_s_list.Length - 2)] != "1")
                    {
                        gt_list.Add(gt_s_list);
                    }
                }
            }
            return (gt_list);
        }

        /// <summary>
        /// Copies the column texts of the selected non-folder rows. Only an empty selection sets
        /// true_flg to false with err_selectFile. If only folder rows are selected, the flag stays
        /// true and the list is empty. An empty list view leaves the flag unchanged.
        /// </summary>
        private List<string[]> xxxGet_selectListFiles(ref bool true_flg, ref string E_MSG)
        {
            List<string[]> gt_list = new List<string[]>();
            if (true_flg)
            {
                if (listView_cloud.Items.Count > 0)
                {
                    bool falseFlg = false;
                    foreach (ListViewItem liv_item in listView_cloud.Items)
                    {
                        if (liv_item.Selected)
                        {
                            falseFlg = true;

                            string[] gt_s_list = new string[liv_item.SubItems.Count];
                            for (int ii = 0; ii < liv_item.SubItems.Count; ii++)
                            {
                                gt_s_list[ii] = liv_item.SubItems[ii].Text;
                            }
                            if (gt_s_list[(gt_s_list.Length - 2)] != "1")
                            {
                                gt_list.Add(gt_s_list);
                            }
                        }
                    }
                    // falseFlg is set by any selected row, including folder rows that were not
                    // added, so it records whether anything was selected rather than whether
                    // anything was returned.
                    if (!falseFlg)
                    {
                        true_flg = false;
                        E_MSG = Class_MSG.msgLst.err_selectFile;
                    }
                }
            }
            return (gt_list);
        }
    }
}
