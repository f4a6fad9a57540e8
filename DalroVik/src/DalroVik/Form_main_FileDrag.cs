/*
 * Handles drag-and-drop between the cloud views and the desktop, and downloads selected cloud
 * items into a local folder. When a drag starts from the ListView or the TreeView, the ItemDrag
 * handlers check the form's guard flags and install a low-level mouse hook whose callback depends
 * on the folder type. They also fill Drop_File_lst and Drop_Folder_lst, then run a blocking
 * DoDragDrop with file paths under a per-account temporary folder and delete that folder
 * afterwards. For drops onto the tree, DragEnter marks outside files by setting DS to EnterItem,
 * DragOver picks the effect and highlights the target, DragDrop hands the drop to NewFile or
 * SetDragCopyToMove_FolFile, and DragLeave resets colours. DS, DB, DDEffects, focusedFolderID,
 * startDownload and notSynchronism_flg are shared by all of these handlers. DownloadFile fetches
 * the selected files and folders through Class_fuc.ApiDownloadFile and copies them to their
 * original names, returning the local paths it produced.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CloudClass;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Utility;
using System.Xml.Serialization;
using System.Drawing.Imaging;

namespace DalroVik
{
    partial class Form_main
    {
        #region ListView ドラッグ＆ドロップ

        /// <summary>
        /// ------------------------------
        /// ListView アイテム移動
        /// ------------------------------
        /// </summary>
        private void listView_cloud_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // EditDownload is recalculated at the start of every list drag, before any guard runs,
            // so the flag read by the later branches and by DownloadFile matches the current
            // settings even when this drag is refused.
            ApplicationData.Instance.EditDownload = setEditDownload();

            // The drag is refused while the document list is still loading, while a download is
            // running, when the INI setting UseDragDropMove is 0, or when notSynchronism_flg is
            // false.
            if (!ApplicationData.Instance.GetDocumentListCompletion)
                return;

            // ダウンロード開始済？
            if (startDownload)
                return; // ダウンロード開始済

            if (IniSettings.UseDragDropMove == 0)
                return; // サーバドラッグドラップ無効

            if (!notSynchronism_flg)
                return;

            // Only internal drags (DownItem or CopyMoveItem) start an outbound drag; in any other
            // DS state the handler does nothing.
            if (DS == DragState.DownItem || DS == DragState.CopyMoveItem)
            {
                //ファイル枠の判定（ドロップ禁止）
                if (!Class_info.dropFile_off && treeView_cloud.SelectedNode != null)
                {
                    // The folder shown in the tree decides which hook callback is used; if the
                    // selected node's Tag is not a TerioFolder, no drag is started.
                    WebAPI.TerioFolder terioFolderX = treeView_cloud.SelectedNode.Tag as WebAPI.TerioFolder;
                    //ここのロジック変えないでね！

                    if (terioFolderX != null)
                    {
                        // Delivery folders use the RawData hook callback and keep the selected
                        // names as they are; every other folder type goes to the else branch,
                        // which can give the names a .pdf extension.
                        if (terioFolderX.Type == WebAPI.TerioFolder.FolderType.Delivery)
                        {
                            // フォック起動
                            hookProc = MouseProcFileDropRawData;
                            // The low-level mouse hook is installed for all threads (thread id 0)
                            // before DoDragDrop starts. The delegate is kept in the hookProc field
                            // so it stays referenced for as long as native code may call it.
                            hook = NativeMethods.SetWindowsHookEx(NativeMethods.WH_MOUSE_LL, hookProc, NativeMethods.GetModuleHandle(null), 0);

                            // 変数
                            Drop_File_lst = new List<string>();
                            // Both lists are replaced on every drag, so entries from an earlier
                            // drag never carry over. They are the state this drag shares with the
                            // rest of the form.
                            Drop_Folder_lst = new List<string>();

                            // ListViewFile情報
                            // ファイル
                            List<Class_cls.Val_LViewFile> lstSelectFile = this.Get_ListFiles_selectFile(true);
                            // Selected files and selected folders are collected separately because
                            // they feed different lists.
                            List<Class_cls.Val_LViewFile> lstSelectFolder = this.Get_ListFiles_selectFolder(true);

                            // 一時ファイル保存場所
                            String tempPath = Class_info.TreioCloud_tmp() + "\\" + _AcountID;
                            List<String> dragFileList = new List<string>();

                            for (int i = 0; i < lstSelectFile.Count; i++)
                            {
                                Drop_File_lst.Add(lstSelectFile[i].FilePath);
                                // Drop_File_lst receives the server FilePath, while the data
                                // object receives the display name under tempPath. For files, both
                                // lists share the same index.
                                dragFileList.Add(tempPath + "\\" + lstSelectFile[i].DispFileNM);
                            }

                            foreach (Class_cls.Val_LViewFile vlvf in lstSelectFolder)
                            {
                                Drop_Folder_lst.Add(vlvf.FilePath);
                                dragFileList.Add(tempPath + "\\" + vlvf.DispFileNM);
                            }

                            String[] vData = dragFileList.ToArray();
                            // With nothing selected the array is empty, so no drag starts and the
                            // temporary folder is left alone.
                            if (vData.Length > 0)
                            {
                                // Only Copy is offered, so the drop target can never treat the
                                // drop as a move.
                                DataObject doData = new DataObject(DataFormats.FileDrop, vData);
                                DragDropEffects dde1 = DragDropEffects.Copy;
                                // DoDragDrop blocks until the drop finishes or is cancelled, so
                                // the deletion below runs only after the whole drag operation is
                                // over.
                                listView_cloud.DoDragDrop(doData, dde1);

                                // ファイルを削除する
                                try
                                {
                                    // The whole per-account temporary folder is deleted
                                    // recursively. Any failure, for example a file still in use,
                                    // is swallowed so the drag handler never throws.
                                    if (Directory.Exists(tempPath)) Directory.Delete(tempPath, true);
                                }
                                catch
                                {
                                    // なにもしない
                                }

                                // ステータスバー
                                this.toolStripStatusLabel_state.Text = "";
                            }
                        }
                        else
                        {
                            // フォック起動
                            hookProc = MouseProcFileDrop;
                            // Same hook setup as the Delivery branch, but with the ordinary
                            // file-drop callback.
                            hook = NativeMethods.SetWindowsHookEx(NativeMethods.WH_MOUSE_LL, hookProc, NativeMethods.GetModuleHandle(null), 0);

                            // 変数
                            Drop_File_lst = new List<string>();
                            Drop_Folder_lst = new List<string>();

                            // ListViewFile情報
                            // ファイル
                            List<Class_cls.Val_LViewFile> lstSelectFile = this.Get_ListFiles_selectFile(true);
                            List<Class_cls.Val_LViewFile> lstSelectFolder = this.Get_ListFiles_selectFolder(true);

                            // 一時ファイル保存場所
                            String tempPath = Class_info.TreioCloud_tmp() + "\\" + _AcountID;
                            List<String> dragFileList = new List<string>();

                            for (int i = 0; i < lstSelectFile.Count; i++)
                            {
                                // With EditDownload on, each display name is given a pdf extension
                                // through ChangeExtension (for example plan.docx becomes
                                // plan.pdf), and the file's FilePath is not added to
                                // Drop_File_lst.
                                if (ApplicationData.Instance.EditDownload)
                                {
                                    if (System.IO.Path.GetExtension(lstSelectFile[i].FilePath).ToUpper() != "PDF")
                                    {
                                        // The entry is read into a local, its DispFileNM is
                                        // replaced, and the local is stored back at index i, so
                                        // the list holds the new name used for the drop path
                                        // below.
                                        Class_cls.Val_LViewFile vlvf = lstSelectFile[i];
                                        vlvf.DispFileNM = System.IO.Path.ChangeExtension(lstSelectFile[i].DispFileNM, "pdf");
                                        lstSelectFile[i] = vlvf;
                                    }
                                }
                                else
                                {
                                    // File paths reach Drop_File_lst only when EditDownload is
                                    // off. With it on, only folders are recorded for this drag.
                                    Drop_File_lst.Add(lstSelectFile[i].FilePath);
                                }

                                // The drop path always uses the current display name, which is the
                                // renamed one in edit mode.
                                dragFileList.Add(tempPath + "\\" + lstSelectFile[i].DispFileNM);
                            }

                            // Folders are recorded the same way whether or not EditDownload is on.
                            foreach (Class_cls.Val_LViewFile vlvf in lstSelectFolder)
                            {
                                Drop_Folder_lst.Add(vlvf.FilePath);
                                dragFileList.Add(tempPath + "\\" + vlvf.DispFileNM);
                            }

                            String[] vData = dragFileList.ToArray();
                            if (vData.Length > 0)
                            {
                                DataObject doData = new DataObject(DataFormats.FileDrop, vData);

                                DragDropEffects dde1 = DragDropEffects.Copy;
                                // Blocks until the drop ends, as in the Delivery branch, before
                                // the temporary folder is removed.
                                listView_cloud.DoDragDrop(doData, dde1);

                                // ファイルを削除する
                                try
                                {
                                    if (Directory.Exists(tempPath)) Directory.Delete(tempPath, true);
                                }
                                catch
                                {
                                    // なにもしない
                                }

                                // ステータスバー
                                this.toolStripStatusLabel_state.Text = "";
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// ------------------------------
        /// TreeView ドラッグ＆ドロップ
        /// ------------------------------
        /// </summary>
        private void treeView_cloud_DragDrop(object sender, DragEventArgs e)
        {
            // ドロップカーソルを設定
            this.Cursor = Cursors.WaitCursor;

            // ヒットテスト
            Point p = this.treeView_cloud.PointToClient(new Point(e.X, e.Y));
            // Screen coordinates from the event are converted to tree client coordinates. A drop
            // on empty space (null) or on the root node Nodes[0] only resets the cursor.
            TreeNode n = this.treeView_cloud.GetNodeAt(p);

            //TreeNodeがnullではない、かつドロップ先がルートノードではない場合
            if (n != null && n != this.treeView_cloud.Nodes[0])
            {
                // When notSynchronism_flg is false, drops are ignored; the highlight on the node
                // under the pointer is still cleared below.
                if (notSynchronism_flg)
                {
                    // EnterItem means files coming from outside the application; DragEnter sets
                    // this state.
                    if (DS == DragState.EnterItem)
                    {
                        if (!Class_info.enterFile_off)
                        {
                            // ファイルドロップの場合
                            String[] vFileList = (String[])e.Data.GetData(DataFormats.FileDrop, false);
                            // The dropped paths are sorted with the default string comparer before
                            // upload, for example C:\b.txt and C:\a.txt reach NewFile as a then b.
                            // The target is n.FullPath.
                            Array.Sort(vFileList);
                            this.NewFile(n.FullPath, vFileList);
                        }
                    }
                    else if (DS == DragState.CopyMoveItem || DS == DragState.DownItem)
                    {
                        // An internal copy or move needs a selected source node other than the
                        // root. SelectedNode is the source and n is the destination.
                        if (!Class_info.cpype_off && this.treeView_cloud.SelectedNode != null && this.treeView_cloud.SelectedNode != this.treeView_cloud.Nodes[0])
                        {
                            SetDragCopyToMove_FolFile(e, treeView_cloud.SelectedNode, n);
                        }
                    }
                }

                // The same point is hit-tested again to remove the highlight that DragOver put on
                // the target node.
                TreeNode n2 = this.treeView_cloud.GetNodeAt(p);
                if (n2 != null)
                {
                    // The background always returns to the hover-out colour. The foreground is
                    // switched back only if it currently shows the hover-in colour, so other
                    // foreground colours are kept.
                    n2.BackColor = Class_MSG.msgLst.hoverOutColor();
                    if (n2.ForeColor == Class_MSG.msgLst.hoverInForeColor())
                        n2.ForeColor = Class_MSG.msgLst.hoverOutForeColor();
                }
            }

            // ドロップカーソルを設定
            this.Cursor = Cursors.Default;

            // Pending messages are processed so the cursor and colour changes repaint before the
            // handler returns.
            Application.DoEvents();
        }

        /// <summary>
        /// アイテムがドロップエリアに入ったタイミング
        /// </summary>
        private void treeView_cloud_DragEnter(object sender, DragEventArgs e)
        {
            // While a download is running, the handler returns without touching DS,
            // focusedFolderID or DDEffects.
            if (this.startDownload)
                return;

            // The remembered target folder is cleared whenever a drag enters the tree.
            this.focusedFolderID = "";

            // ファイルがドラッグされている場合
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Only FileDrop data is accepted as Copy. DS changes to EnterItem only from
                // NoneItem, so an internal drag already in progress keeps its DownItem or
                // CopyMoveItem state.
                e.Effect = DragDropEffects.Copy;// 入ってきたファイルのタイプを確認
                if (DS == DragState.NoneItem)
                    DS = DragState.EnterItem;
            }

            // DDEffects mirrors the effect chosen here, so other handlers can read it without the
            // event arguments.
            DDEffects = e.Effect;
        }

        /// <summary>
        /// アイテムがドロップエリアから出了タイミング
        /// </summary>
        private void treeView_cloud_DragLeave(object sender, EventArgs e)
        {
            // ListView についてドラッグされたもののリセット
            for (int i = 0; i < this.listView_cloud.Items.Count; i++)
            {
                // Every list item gets its hover-out background back; the foreground is reset only
                // where it equals the hover-in colour.
                this.listView_cloud.Items[i].BackColor = Class_MSG.msgLst.hoverOutColor();
                if (this.listView_cloud.Items[i].ForeColor == Class_MSG.msgLst.hoverInForeColor())
                    this.listView_cloud.Items[i].ForeColor = Class_MSG.msgLst.hoverOutForeColor();
            }

            // TreeNode内の全ノードについてドラッグされたもののリセット
            List<TreeNode> all = Class_fuc.get_allNode(this.treeView_cloud.Nodes);
            // The same reset is applied to every node returned by Class_fuc.get_allNode.
            for (int i = 0; i < all.Count; i++)
            {
                all[i].BackColor = Class_MSG.msgLst.hoverOutColor();
                if (all[i].ForeColor == Class_MSG.msgLst.hoverInForeColor())
                    all[i].ForeColor = Class_MSG.msgLst.hoverOutForeColor();
            }
        }

        /// <summary>
        /// ツリーにドラッグした時
        /// </summary>
        private void treeView_cloud_DragOver(object sender, DragEventArgs e)
        {
            // The effect starts as None on every call, so each early return below refuses the drop
            // at this position.
            e.Effect = DragDropEffects.None;
            this.DDEffects = DragDropEffects.None;

            // ヒットテスト
            WebAPI.TerioFolder terioFolderX = this.treeView_cloud.SelectedNode != null ? this.treeView_cloud.SelectedNode.Tag as WebAPI.TerioFolder : null;
            // Hit test on the point under the pointer. terioFolderX is the folder of the selected
            // (source) node and terioFolderX2 is the folder of the node being hovered.
            System.Drawing.Point p = this.treeView_cloud.PointToClient(new System.Drawing.Point(e.X, e.Y));
            TreeNode n = this.treeView_cloud.GetNodeAt(p);

            //ドロップ先がnullだった場合
            if (n == null) return;
            // Drops are refused when the source or the target is a Delivery folder or the target
            // is a top-level node (no Parent). Outside files cannot go into Trash, and internal
            // items cannot come from Trash.
            WebAPI.TerioFolder terioFolderX2 = n.Tag as WebAPI.TerioFolder;

            //ドロップする側がDeliveryだったら
            if (terioFolderX != null && terioFolderX.Type == WebAPI.TerioFolder.FolderType.Delivery) return;
            //ドロップして来た先がDeliveryだったら
            if (terioFolderX2 != null && terioFolderX2.Type == WebAPI.TerioFolder.FolderType.Delivery) return;
            //ドロップ後がRootだったら
            if (n != null && n.Parent == null) return;

            //ドロップしてきた物が外部ファイルだったら
            if (this.DS == DragState.EnterItem)
            {
                //ドロップしてきた先がTrashだったら
                if (terioFolderX2 != null && terioFolderX2.Type == WebAPI.TerioFolder.FolderType.Trash) return;
            }

            //ドロップしてきた物が内部ファイルだったら
            else
            {
                //ドロップする側がTrashだったら
                if (terioFolderX != null && terioFolderX.Type == WebAPI.TerioFolder.FolderType.Trash) return;
            }

            // ハイライト
            List<TreeNode> all = Class_fuc.get_allNode(this.treeView_cloud.Nodes);
            // Highlights are cleared from every node before a new one is applied, so only the
            // current target stays coloured.
            foreach (TreeNode tree_node in all)
            {
                tree_node.BackColor = Class_MSG.msgLst.hoverOutColor();
                if (tree_node.ForeColor == Class_MSG.msgLst.hoverInForeColor())
                    tree_node.ForeColor = Class_MSG.msgLst.hoverOutForeColor();
            }

            //リモートフォルダ機能が使えない場合
            if (notSynchronism_flg == false) return;

            // ドラックした時
            if (this.DS == DragState.EnterItem)//ファイルの取り込み
            {
                // Outside files never set a focused folder id; only internal drags record one.
                this.focusedFolderID = "";

                // ツリー枠
                if (!Class_info.enterFile_off)
                {
                    // check stays true unless extension checking is enabled (dragEffect_off false)
                    // and the target has a TerioFolder Tag.
                    bool check = true;

                    //Treioサーバ追加時
                    if (!Class_info.dragEffect_off)
                    {
                        // ファイルドロップの場合
                        String[] vData = (String[])e.Data.GetData(DataFormats.FileDrop, false);

                        if (terioFolderX2 != null)
                        {
                            if (terioFolderX2.Type == WebAPI.TerioFolder.FolderType.Delivery)
                            {

                                // Delivery targets use the RawData extension check; every other
                                // folder type uses the normal extension check on the dropped
                                // paths.
                                check = Class_fuc.Check_PermitExtensionRawData(vData);
                            }
                            else
                            {
                                check = Class_fuc.Check_PermitExtension(vData);
                            }
                        }
                    }
                    if (check)
                    {
                        if (e.Data.GetDataPresent(DataFormats.FileDrop))
                        {
                            // 次のdragoverが起動した際の色変更に失敗するため最後のみ着色する
                            TreeNode hitNode = this.treeView_cloud.GetNodeAt(p);
                            // The root node is excluded again before colouring, and Copy is
                            // offered only when a non-root node is under the pointer.
                            if (hitNode != null && hitNode != this.treeView_cloud.Nodes[0])
                            {
                                hitNode.BackColor = Class_MSG.msgLst.hoverInColor();
                                if (hitNode.ForeColor == Class_MSG.msgLst.hoverOutForeColor())
                                    hitNode.ForeColor = Class_MSG.msgLst.hoverInForeColor();

                                e.Effect = DragDropEffects.Copy;
                                this.DDEffects = DragDropEffects.Copy;
                            }
                        }
                    }
                }
            }//↓（[サーバ枠→サーバ枠]の時）
            else if (this.DS == DragState.CopyMoveItem || this.DS == DragState.DownItem)
            {
                // Any exception in this block, for example from a null SelectedNode, is swallowed.
                // The effect then keeps the None value set at the start.
                try
                {
                    this.focusedFolderID = "";

                    // ツリー枠
                    if (!Class_info.cpype_off)
                    {
                        // pp and nn come from the same coordinates as p and n, so nn is the node
                        // already checked above.
                        Point pp = this.treeView_cloud.PointToClient(new Point(e.X, e.Y));
                        TreeNode nn = this.treeView_cloud.GetNodeAt(pp);

                        // For a folder dragged inside the tree, every target except the folder's
                        // current parent is accepted. The parent is found with
                        // Get_parentFolderID_id from SelectedNode.Name and compared with the
                        // target node's Name.
                        if (this.DB == DragSource.TreeItem
                            //FolderIDとParentFolderを比較でFormatで抜くと値が代わってバグる
                            && Class_fuc.Get_parentFolderID_id(this.treeView_cloud.SelectedNode.Name) != nn.Name)
                        {
                            // focusedFolderID records the hovered folder id so later code can see
                            // which folder the drag is over.
                            this.focusedFolderID = nn.Name;
                            nn.BackColor = Class_MSG.msgLst.hoverInColor();
                            if (nn.ForeColor == Class_MSG.msgLst.hoverOutForeColor())
                                nn.ForeColor = Class_MSG.msgLst.hoverInForeColor();
                            e.Effect = DragDropEffects.Copy;
                            this.DDEffects = DragDropEffects.Copy;
                        }

                        // [サーバ枠→サーバ枠]の時
                        if (this.DB == DragSource.ListItem
                            && this.treeView_cloud.SelectedNode != null
                            && this.treeView_cloud.SelectedNode != this.treeView_cloud.Nodes[0]
                            && nn != null
                            && nn != this.treeView_cloud.Nodes[0]
                            && nn != this.treeView_cloud.SelectedNode)
                        {
                            this.focusedFolderID = nn.Name;
                            // ★ファイル枠表示中の場合のみ、ファイル枠内にフォルダを戻せるようにする

                            // フォルダ
                            if (!string.IsNullOrEmpty(this.focusedFolderID))
                            {
                                // ファイル枠のルートフォルダに戻せないが原因
                                bool zx = true;
                                // The drop is refused when the target folder id matches a folder
                                // selected in the list, so a folder cannot be dropped into itself.
                                List<Class_cls.Val_LViewFile> lsinit = this.Get_ListFiles_selectFolder(true);
                                if (lsinit.Count > 0 && lsinit.Find(v => (v.FoldeID == focusedFolderID)).FoldeID == focusedFolderID)
                                {
                                    zx = false;//入ったらダメロジック
                                }

                                // Only an accepted target is coloured and offered Copy; otherwise
                                // the effect stays None.
                                if (zx)
                                {
                                    nn.BackColor = Class_MSG.msgLst.hoverInColor();
                                    if (nn.ForeColor == Class_MSG.msgLst.hoverOutForeColor())
                                        nn.ForeColor = Class_MSG.msgLst.hoverInForeColor();
                                    e.Effect = DragDropEffects.Copy;
                                    this.DDEffects = DragDropEffects.Copy;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // なにもしない
                }
            }

        }

        /// <summary>
        /// ツリーアイテムドラッグ
        /// </summary>
        private void treeView_cloud_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // ダウンロード開始済？
            if (this.startDownload)
                return; // ダウンロード開始済

            // The same download and notSynchronism_flg guards as the list drag apply, but there is
            // no document-list or INI check here.
            if (!notSynchronism_flg)
                return;

            if (DS == DragState.DownItem || DS == DragState.CopyMoveItem)
            {
                //ツリー枠の判定（ドロップ禁止）
                if (!Class_info.dropFile_off)
                {
                    // 選択項目
                    this.treeView_cloud.SelectedNode = (TreeNode)e.Item;
                    this.treeView_cloud.Focus();
                    // The root node cannot be dragged out.
                    if (treeView_cloud.SelectedNode != null && treeView_cloud.SelectedNode != treeView_cloud.Nodes[0])
                    {
                        WebAPI.TerioFolder terioFolderX = treeView_cloud.SelectedNode.Tag as WebAPI.TerioFolder;

                        //ここのロジック変えないでね！
                        if (terioFolderX != null)
                        {
                            // Trash folders are never dragged out of the tree.
                            if (terioFolderX.Type == WebAPI.TerioFolder.FolderType.Trash) return;

                            // Delivery folders use MouseProcFolderDropDelivery and other folders
                            // use MouseProcFolderDrop. Apart from that, both branches build the
                            // same data object.
                            if (terioFolderX.Type == WebAPI.TerioFolder.FolderType.Delivery)
                            {
                                // フォック起動
                                hookProc = MouseProcFolderDropDelivery;
                                hook = NativeMethods.SetWindowsHookEx(NativeMethods.WH_MOUSE_LL, hookProc, NativeMethods.GetModuleHandle(null), 0);

                                // 変数
                                Drop_File_lst = new List<string>();
                                Drop_Folder_lst = new List<string>();

                                // 一時ファイル保存場所
                                String tempPath = Class_info.TreioCloud_tmp() + "\\" + _AcountID;
                                List<String> dragFileList = new List<string>();

                                // フォルダパス
                                String folder_path = treeView_cloud.SelectedNode.FullPath.Remove(0, treeView_cloud.Nodes[0].FullPath.Length);
                                folder_path = folder_path.TrimStart(new char[] { '\\', '/' });
                                Drop_Folder_lst.Add(folder_path);
                                dragFileList.Add(tempPath + "\\" + Path.GetFileName(folder_path));

                                String[] vData = dragFileList.ToArray();
                                // A single folder path is always added, so exactly one entry is
                                // offered to the drop target.
                                if (vData.Length > 0)
                                {
                                    DataObject doData = new DataObject(DataFormats.FileDrop, vData);
                                    DragDropEffects dde1 = DragDropEffects.Copy;
                                    listView_cloud.DoDragDrop(doData, dde1);

                                    // ファイルを削除する
                                    try
                                    {
                                        if (Directory.Exists(tempPath)) Directory.Delete(tempPath, true);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            else
                            {
                                // フォック起動
                                hookProc = MouseProcFolderDrop;
                                // Ordinary folders use MouseProcFolderDrop; the rest of this
                                // branch matches the Delivery branch.
                                hook = NativeMethods.SetWindowsHookEx(NativeMethods.WH_MOUSE_LL, hookProc, NativeMethods.GetModuleHandle(null), 0);

                                // 変数
                                Drop_File_lst = new List<string>();
                                Drop_Folder_lst = new List<string>();

                                // 一時ファイル保存場所
                                String tempPath = Class_info.TreioCloud_tmp() + "\\" + _AcountID;
                                List<String> dragFileList = new List<string>();

                                // フォルダパス
                                String folder_path = treeView_cloud.SelectedNode.FullPath.Remove(0, treeView_cloud.Nodes[0].FullPath.Length);
                                folder_path = folder_path.TrimStart(new char[] { '\\', '/' });
                                Drop_Folder_lst.Add(folder_path);
                                dragFileList.Add(tempPath + "\\" + Path.GetFileName(folder_path));

                                String[] vData = dragFileList.ToArray();
                                if (vData.Length > 0)
                                {
                                    DataObject doData = new DataObject(DataFormats.FileDrop, vData);
                                    DragDropEffects dde1 = DragDropEffects.Copy;
                                    // Blocks until the drop ends; the temporary folder is then
                                    // removed and any failure ignored.
                                    listView_cloud.DoDragDrop(doData, dde1);

                                    // ファイルを削除する
                                    try
                                    {
                                        if (Directory.Exists(tempPath)) Directory.Delete(tempPath, true);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }

        #region ここに取り出しToolStripMenuItem_Click
        private void ここに取り出しToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This handler only stores the current memo filter in the shared application data.
            ApplicationData.Instance.memoFilter = GetMemoFilter();
        }

        /// <summary>
        /// ファイルダウンロード処理の共通処理として抜き出したもの
        /// </summary>
        /// <param name="tempPath_"></param>
        /// <param name="selectFileList_"></param>
        /// <param name="selectFolderList"></param>
        /// <returns></returns>
        private List<string> DownloadFile(String tempPath_, List<String> selectFileList_, List<String> selectFolderList)
        {
            // An empty list is returned when both the file list and the folder list are null or
            // empty.
            List<string> result = new List<string>();
            // フォルダ、ファイルがあるかのチェック
            if (
                (null != selectFileList_ && 0 < selectFileList_.Count)
             || (null != selectFolderList && 0 < selectFolderList.Count))
            {
                // ユーザーのプロジェクトIDを取得
                String pId = Class_fuc.GetProjectID();
                // The document list is rebuilt for the user's project before the download, because
                // its entries are used to map downloaded file ids back to their original names.
                ApplicationData.Instance.CreateDocumentList(pId);
                List<TCWebAPI.TerioUserFile> documentList = Class_fuc.GetDocumentList(null);
                // 出力先の指定
                try
                {
                    // A failure to create the output folder is ignored here.
                    if (!Directory.Exists(tempPath_)) Directory.CreateDirectory(tempPath_);
                }
                catch { }

                // ファイル
                if (null != selectFileList_
                 && 0 < selectFileList_.Count)
                {
                    int errorCode;
                    String selectFolderId;
                    bool selectFolderCheck = true;
                    String errMsg = "";

                    // フォルダーIDの取得
                    selectFolderId = GetSelectFolderID(ref selectFolderCheck, ref errMsg);

                    if (selectFolderCheck)
                    {

                        // 同期ファイルリスト
                        List<TCWebAPI.SyncFile> syncFileAll = ApplicationData.Instance.CloneSyncFileList().FindAll(v => v.FolderId == selectFolderId);
                        List<TCWebAPI.SyncFile> syncFiles = new List<TCWebAPI.SyncFile>();
                        foreach (String sfi in selectFileList_)
                        {
                            String fileId = Path.GetFileNameWithoutExtension(sfi);
                            foreach (TCWebAPI.SyncFile sfx in syncFileAll.FindAll(v => v.FileId == fileId))
                                syncFiles.Add(sfx);
                        }

                        // ダウンロード
                        List<TCWebAPI.TerioFile> lstTerioFile = new List<TCWebAPI.TerioFile>();
                        String statusMessage = "";
                        // A return code of 0 means success. Any other code skips the copy step for
                        // the whole file part.
                        errorCode = Class_fuc.ApiDownloadFile(tempPath_, pId, syncFiles, ref lstTerioFile, ref statusMessage, true);
                        if (errorCode == 0)
                        {
                            // ユーザーファイル情報検索
                            foreach (String fileName in Directory.GetFiles(tempPath_))
                            {
                                // Downloaded .jpg and .xml files are not copied but are still
                                // deleted at the end of the loop.
                                if (Path.GetExtension(fileName).ToLower() != ".jpg"
                                && Path.GetExtension(fileName).ToLower() != ".xml")
                                {
                                    // ユーザーファイルが見つかればファイル名をもらう
                                    string F_ID = Path.GetFileNameWithoutExtension(fileName);
                                    // A file is copied only when its id is both in the downloaded
                                    // list and in the document list; otherwise it is just deleted.
                                    if (0 <= lstTerioFile.FindIndex(v => v.F_ID == F_ID))
                                    {
                                        TCWebAPI.TerioUserFile userFile = documentList.Find(v => v.FileId == F_ID);
                                        if (userFile != null)
                                        {

                                            // The output name is the original file name. If
                                            // PermitFILETYPE finds neither PDF nor TIF, .pdf is
                                            // appended, so report.docx becomes report.docx.pdf and
                                            // scan.tif stays as it is.
                                            String tempPath = tempPath_ + "\\" + Path.GetFileName(userFile.OrgFileName);
                                            if (FileType.PDF != Class_fuc.PermitFILETYPE(System.IO.Path.GetExtension(tempPath))
                                                && FileType.TIF != Class_fuc.PermitFILETYPE(System.IO.Path.GetExtension(tempPath)))
                                            {
                                                tempPath += ".pdf";
                                            }

                                            try
                                            {
                                                // In edit mode the extension is replaced with pdf,
                                                // and CopyFileWithAdditional writes the output.
                                                // Return codes 0 and 255 count as success.
                                                if (ApplicationData.Instance.EditDownload)
                                                {
                                                    if (System.IO.Path.GetExtension(tempPath).ToUpper() != "PDF")
                                                        tempPath = System.IO.Path.ChangeExtension(tempPath, "pdf");
                                                    // 検出PDFを置き換え
                                                    int ErCode = this.CopyFileWithAdditional(fileName, tempPath, Class_info.GetTerioTempFolder(), pId, userFile.FileId);
                                                    switch (ErCode)
                                                    {
                                                        case 0:
                                                        case 255:
                                                            break;
                                                        default:
                                                            MessageBox.Show(this,
                                                                                          string.Format(Properties.Resources.err_Takuout, userFile.OrgFileName, ErCode),
                                                                                              Properties.Resources.ApplicationTitle,
                                                                                              MessageBoxButtons.OK,
                                                                                              MessageBoxIcon.Error);
                                                            // Any other return code shows an error and skips to
                                                            // the next file. This skips both adding to the
                                                            // result and deleting the downloaded file.
                                                            continue;
                                                    }
                                                }
                                                else
                                                {
                                                    // In plain mode the downloaded file is copied to its
                                                    // original name, overwriting any existing file.
                                                    File.Copy(fileName, tempPath, true);
                                                }

                                                // A path is added only after a successful copy. An
                                                // exception skips it silently, and the source file
                                                // is still deleted.
                                                result.Add(tempPath);
                                            }
                                            catch { }
                                        }
                                    }
                                }
                                // Each handled file is removed from the output folder, so only the
                                // renamed copies remain.
                                File.Delete(fileName);
                            }
                        }

                    }
                }

                // 配下フォルダ
                if (null != selectFolderList
                 && 0 < selectFolderList.Count)
                {
                    // 引き継ぐパス
                    List<TreeNode> treeNodes = Class_fuc.get_allNode(this.treeView_cloud.Nodes);
                    List<TreeNode> selectNodes = new List<TreeNode>();
                    foreach (String sfi in selectFolderList)
                    {
                        // Cloud paths are rebuilt as root text plus the stored path with /
                        // separators. Matching uses the exact path and the path plus /, so A/B
                        // matches its own subfolders but not A/BC.
                        String treePath = this.treeView_cloud.Nodes[0].Text + "/" + sfi.Replace("\\", "/");
                        String treePathSub = this.treeView_cloud.Nodes[0].Text + "/" + sfi.Replace("\\", "/") + "/";
                        List<TreeNode> selectNodes2 = treeNodes.FindAll(v => (v.FullPath.Replace("\\", "/") == treePath));
                        List<TreeNode> selectNodes3 = treeNodes.FindAll(v => (v.FullPath.Replace("\\", "/").StartsWith(treePathSub)));
                        foreach (TreeNode tn in selectNodes2)
                            selectNodes.Add(tn);
                        foreach (TreeNode tn in selectNodes3)
                            selectNodes.Add(tn);
                    }

                    // ダウンロード
                    String treePathActual = this.treeView_cloud.SelectedNode.FullPath.Replace("\\", "/") + "/";
                    foreach (TreeNode tn in selectNodes)
                    {
                        // 保存場所
                        String tempPathPre = tn.FullPath.Replace("\\", "/");
                        if (treePathActual == tempPathPre + "/")
                            treePathActual = this.treeView_cloud.SelectedNode.Parent.FullPath.Replace("\\", "/") + "/";
                        tempPathPre = tempPathPre.Remove(0, treePathActual.Length);
                        // The relative path is joined to the output folder, with backslashes
                        // replaced by /.
                        tempPathPre = tempPath_.Replace("\\", "/") + "/" + tempPathPre;
                        try
                        {
                            // CreateDirectory builds the whole chain. A failure is ignored, and
                            // the Exists check then skips that folder.
                            Directory.CreateDirectory(tempPathPre);
                        }
                        catch { }
                        if (Directory.Exists(tempPathPre))
                        {
                            // 同期ファイルリスト
                            List<TCWebAPI.SyncFile> syncFile = ApplicationData.Instance.CloneSyncFileList().FindAll(v => v.FolderId == tn.Name);

                            // ダウンロード
                            List<TCWebAPI.TerioFile> lstTerioFile = new List<TCWebAPI.TerioFile>();
                            string statusMessage = "";
                            // Folder contents go through the same download, rename, copy and
                            // delete steps as the file part, but the copied file paths are not
                            // added to the result.
                            if (Class_fuc.ApiDownloadFile(tempPathPre, pId, syncFile, ref lstTerioFile, ref statusMessage, true) == 0)
                            {
                                // ユーザーファイル情報検索
                                foreach (String fileName in Directory.GetFiles(tempPathPre))
                                {
                                    if (Path.GetExtension(fileName).ToLower() != ".jpg"
                                    && Path.GetExtension(fileName).ToLower() != ".xml")
                                    {
                                        // ユーザーファイルが見つかればファイル名をもらう
                                        string F_ID = Path.GetFileNameWithoutExtension(fileName);
                                        if (0 <= lstTerioFile.FindIndex(v => v.F_ID == F_ID))
                                        {
                                            // ユーザーファイル
                                            TCWebAPI.TerioUserFile userFile = documentList.Find(v => v.FileId == F_ID);
                                            if (userFile != null)
                                            {

                                                String tempPath = tempPathPre + "\\" + Path.GetFileName(userFile.OrgFileName);
                                                if (FileType.PDF != Class_fuc.PermitFILETYPE(System.IO.Path.GetExtension(tempPath))
                                                    && FileType.TIF != Class_fuc.PermitFILETYPE(System.IO.Path.GetExtension(tempPath)))
                                                {
                                                    tempPath += ".pdf";
                                                }

                                                try
                                                {
                                                    if (ApplicationData.Instance.EditDownload)
                                                    {
                                                        if (System.IO.Path.GetExtension(tempPath).ToUpper() != "PDF")
                                                            tempPath = System.IO.Path.ChangeExtension(tempPath, "pdf");
                                                        // 検出PDFを置き換え
                                                        int ErCode = this.CopyFileWithAdditional(fileName, tempPath, Class_info.GetTerioTempFolder(), pId, userFile.FileId);
                                                        switch (ErCode)
                                                        {
                                                            case 0:
                                                            case 255:
                                                                break;
                                                            default:
                                                                MessageBox.Show(this,
                                                                                              string.Format(Properties.Resources.err_Takuout, userFile.OrgFileName, ErCode),
                                                                                                  Properties.Resources.ApplicationTitle,
                                                                                                  MessageBoxButtons.OK,
                                                                                                  MessageBoxIcon.Error);
                                                                continue;
                                                        }

                                                    }
                                                    else
                                                    {
                                                        File.Copy(fileName, tempPath, true);
                                                    }
                                                }
                                                catch { }

                                            }
                                        }
                                    }
                                    File.Delete(fileName);
                                }
                            }
                        }
                    }

                    // For folders, the result receives every top-level directory found in the
                    // output folder, including any that were already there.
                    foreach (String fo in Directory.GetDirectories(tempPath_))
                    {
                        result.Add(fo);
                    }
                }
            }

            // The result holds the copied file paths from the file part, followed by the top-level
            // folder paths.
            return result;
        }
        #endregion ここに取り出しToolStripMenuItem_Click
    }
}
