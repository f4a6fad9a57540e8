/*
 * Builds the cloud folder tree and the file list of the main form. View_TreeCloud has two modes.
 * It either moves one node under a destination, merging it into a same-named child or adding a
 * clone, or it rebuilds the whole tree from the server tree plus the folder paths held in
 * noneFolder_lst and noneFolderListDelivery. Either way it then restores the earlier selection
 * through ReSelect_TreeCloud. View_List clears the list view and both image lists, then adds rows
 * in a fixed order: subfolders, server files, local-only files and pending files. Trash shows only
 * trash entries. Row image indexes depend on the order in which images are appended, so folder
 * icons must be added before file thumbnails. Two locks awaited with WaitAsync keep tree and list
 * rebuilds from overlapping; both entry methods are async void, so callers cannot await their
 * completion.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WebAPI;
using BMPCanvas;
using System.Runtime.CompilerServices;

using CloudClass;

namespace DalroVik
{
    public partial class Form_main : Form
    {
        /// <summary>
        /// サーバー上のファイルツリーを描画する
        /// スレッドを待機させて描画する
        /// </summary>
        /// <param name="srcNode">移動ノード</param>
        /// <param name="destNode">移動先ノード</param>
        private async void View_TreeCloud(TreeNode srcNode = null, TreeNode destNode = null, CloudClass.OrverWrite orverwrite = CloudClass.OrverWrite.NONE)
        {
            try
            {
                // Only one tree rebuild or move runs at a time; the finally block releases the
                // lock on every exit, including exceptions thrown while nodes are being changed.
                await View_TreeCloudLock.WaitAsync();

                // Repainting is suspended until the EndUpdate after Sort, so the clear, add and
                // move steps below are drawn once instead of node by node.
                treeView_cloud.BeginUpdate();//仮置きしてサイクルを分ける

                // The selected path is read before any node is cleared or moved, so the same
                // folder can be found again by full path afterwards; an empty value makes
                // ReSelect_TreeCloud fall back to the root node.
                string selectPath = "";

                //スレッドのアクセス違反回避
                if (treeView_cloud.SelectedNode != null)
                {
                    // FullPath joins node texts with the tree's path separator, for example
                    // "Proj\A\B" for folder B under A under root Proj.
                    selectPath = treeView_cloud.SelectedNode.FullPath;
                }

                // The preview is cleared because the selected node is about to change or be
                // rebuilt.
                pdfView1.Clear();

                //ノードを渡さない場合は、ツリー全体を更新する
                if (srcNode != null && destNode != null)
                {
                    // SetNode is the node selected after the move: destNode itself when merging or
                    // when an overwrite or rename mode adds nothing, otherwise the clone added
                    // under destNode.
                    TreeNode SetNode = destNode;
                    //追加する親フォルダ直下の同名配置を探す
                    TreeNode IndexNode = Class_fuc.get_allNode(destNode.Nodes).FindAll(x => x.Parent.Name == destNode.Name).Find(y => y.Text == srcNode.Text);

                    // A same-named child exists, so the moved subtree is merged into it and no new
                    // node is created; the selection then stays on destNode.
                    if (IndexNode != null)
                    {
                        //上書き確認で上書きと判断されたので統合
                        treeNodeMerge(srcNode, IndexNode);
                    }
                    else
                    {
                        //何もないので新規所持する
                        if (orverwrite == CloudClass.OrverWrite.RENAME ||
                            orverwrite == CloudClass.OrverWrite.ALL_RENAME ||
                            orverwrite == CloudClass.OrverWrite.ORVERW ||
                            orverwrite == CloudClass.OrverWrite.ALL_ORVERW)
                        {
                            //追加処理を行わなず元のツリーのノードと置き替える
                        }
                        else
                        {
                            // A clone is added instead of srcNode itself, because srcNode still
                            // sits in the tree at this point and is removed only after the new
                            // node is in place.
                            SetNode = (TreeNode)srcNode.Clone();
                            destNode.Nodes.Add(SetNode);
                        }
                    }
                    // The destination is expanded so the moved or merged node is visible when it
                    // is selected on the next line.
                    destNode.Expand();
                    treeView_cloud.SelectedNode = SetNode;
                    // The source node is dropped after its copy or merge, so in the overwrite and
                    // rename modes, where nothing was added, the move only removes it from the
                    // tree.
                    treeView_cloud.Nodes.Remove(srcNode);

                }
                else
                {
                    // Full rebuild: every node is discarded and the tree is rebuilt from the
                    // server tree returned by Get_TreeNode_Cloud.
                    treeView_cloud.Nodes.Clear();

                    TreeNode treeNode = Class_fuc.Get_TreeNode_Cloud();
                    // The root is added only when it has a Name; otherwise the tree stays empty,
                    // and every later block that needs Nodes[0] is skipped through its Nodes.Count
                    // check.
                    if (!string.IsNullOrEmpty(treeNode.Name)) treeView_cloud.Nodes.Add(treeNode);

                    //サーバーツリーにリネームして見つからないノードを追加
                    if (noneFolder_lst.Count > 0 && treeView_cloud.Nodes.Count > 0)
                    {
                        // The extra paths are merged into a clone of the root, passed by ref, and
                        // the clone's children then replace the real root's children, so the live
                        // tree is changed in one pass.
                        TreeNode tempTree = (TreeNode)treeView_cloud.Nodes[0].Clone();
                        foreach (string strP in noneFolder_lst)
                        {
                            // Each string in noneFolder_lst is a folder path that
                            // Get_subTreeNode_Cloud_none inserts into the cloned tree.
                            Class_fuc.Get_subTreeNode_Cloud_none(strP, ref tempTree);
                        }
                        treeView_cloud.Nodes[0].Nodes.Clear();
                        for (int i = 0; i < tempTree.Nodes.Count; i++)
                        {
                            TreeNode tn = tempTree.Nodes[i];
                            treeView_cloud.Nodes[0].Nodes.Add(tn);
                        }
                    }

                    //納品ファイル系のフォルダを追加
                    if (noneFolderListDelivery.Count > 0 && treeView_cloud.Nodes.Count > 0)
                    {
                        // Delivery folders are merged second, into a clone of the tree that
                        // already holds the folders from noneFolder_lst.
                        TreeNode tempTree = (TreeNode)treeView_cloud.Nodes[0].Clone();
                        foreach (string strP in noneFolderListDelivery)
                        {
                            Class_fuc.Get_subTreeNode_Cloud_none(strP, ref tempTree);
                        }
                        treeView_cloud.Nodes[0].Nodes.Clear();
                        for (int i = 0; i < tempTree.Nodes.Count; i++)
                        {
                            TreeNode tn = tempTree.Nodes[i];
                            treeView_cloud.Nodes[0].Nodes.Add(tn);
                        }

                    }

                    //マウスオーバー時の色
                    foreach (TreeNode node in Class_fuc.get_allNode(treeView_cloud.Nodes))
                    {
                        // Nodes whose text is red keep their colors; every other node is reset to
                        // the colors used when the mouse is not over it.
                        if (node.ForeColor != System.Drawing.Color.Red)
                        {
                            node.BackColor = Class_MSG.msgLst.hoverOutColor();
                            node.ForeColor = Class_MSG.msgLst.hoverOutForeColor();
                        }
                    }

                }
                // Sorting runs in both modes, so a moved or cloned node ends up in sorted position
                // among its siblings.
                treeView_cloud.Sort();
                // Painting resumes only after sorting, so the unsorted order is never drawn.
                treeView_cloud.EndUpdate();
                treeView_cloud.Refresh();

                // Reselection needs at least one node; only the saved path is passed, with no
                // expand path or ID.
                if (0 < treeView_cloud.Nodes.Count)
                {
                    ReSelect_TreeCloud(selectPath, "", "");
                }
            }
            finally
            {
                // Released in finally so a failed rebuild does not block the next View_TreeCloud
                // call forever.
                View_TreeCloudLock.Release();
            }
        }

        /// <summary>
        /// サーバー上のツリー選択時にパスがある場合は選択する
        /// イベントから呼ばれる間はスレッドの待機はさせない
        /// </summary>
        /// <param name="selectPath">選択用フルパス</param>
        /// <param name="expandPath">展開用フルパス</param>
        private void ReSelect_TreeCloud(string selectPath, string expandPath, string expandID, bool afterSync = false)
        {
            // Called from event handlers without the lock; any failure is swallowed in catch so a
            // lookup error never breaks the calling event.
            // 展開はまとめて描画する（Mono の TreeView は展開時に画面をスクロールコピーし、その完了を X の
            // イベントで待つため、進捗ダイアログのスレッドが同時にイベントを読むと待ち続ける）
            treeView_cloud.BeginUpdate();
            // BeginUpdate is placed before the try, so the finally always pairs it with EndUpdate,
            // even when a lookup throws.
            try
            {
                // The selection is cleared first, so the root fallback at the end can tell whether
                // any lookup found a node.
                treeView_cloud.SelectedNode = null;

                // One flattened node list is built up front and reused for all three lookups.
                List<TreeNode> allNode = Class_fuc.get_allNode(treeView_cloud.Nodes);

                // Callers may pass paths with forward slashes; they are turned into backslashes to
                // match FullPath, so "Proj/A/B" matches the node whose FullPath is "Proj\A\B". A
                // null path throws here and is swallowed by the catch, leaving nothing selected.
                selectPath = selectPath.Replace('/', '\\');
                expandPath = expandPath.Replace('/', '\\');

                if (!string.IsNullOrEmpty(selectPath))
                {
                    // Exact, case-sensitive match on the full path; the first matching node wins.
                    TreeNode hitNode = allNode.Find(x => x.FullPath == selectPath);
                    if (hitNode != null)
                    {
                        treeView_cloud.SelectedNode = hitNode;
                        //ファイル新規追加時にツリーを展開するため
                        treeView_cloud.SelectedNode.Expand();
                    }
                }
                if (!string.IsNullOrEmpty(expandPath))
                {
                    // The expand path only expands its node and never changes the selection.
                    TreeNode hitNode = allNode.Find(x => x.FullPath == expandPath);
                    if (hitNode != null)
                    {
                        hitNode.Expand();
                    }
                }
                if (!string.IsNullOrEmpty(expandID))
                {
                    // expandID is compared with the node Name (the key), not with the display
                    // text, so it still finds a node after its text changes.
                    TreeNode hitNode = allNode.Find(x => x.Name == expandID);
                    if (hitNode != null)
                    {
                        // After a sync the node found by ID also takes the selection, replacing
                        // any node selected by path above.
                        if (afterSync) treeView_cloud.SelectedNode = hitNode;
                        hitNode.Expand();
                    }
                }


                //mousedownイベント等でも使用される為
                if (treeView_cloud.SelectedNode == null && treeView_cloud.Nodes.Count >= 1 && treeView_cloud.Nodes[0] != null)
                {
                    // When nothing was matched, the root node is selected, so the tree always has
                    // a selection whenever it has a root.
                    treeView_cloud.SelectedNode = treeView_cloud.Nodes[0];
                    //ファイル新規追加時にツリーを展開するため
                    if (treeView_cloud.SelectedNode != null) treeView_cloud.SelectedNode.Expand();
                }
            }
            catch
            {
                // Pending window messages are processed before the finally block resumes painting.
                Application.DoEvents();
            }
            finally
            {
                treeView_cloud.EndUpdate();
            }
        }

        /// <summary>
        /// リストビューにファイルを描画する
        /// </summary>
        private async void View_List()
        {
            try
            {
                // Only one list rebuild runs at a time; the finally block resets the status text
                // and releases the lock, even on the early return taken for the trash folder.
                await View_ListLock.WaitAsync();

                // Outside full-viewer mode, the preview is cleared and the viewer is pointed at no
                // file, because the row it showed is about to disappear.
                if (_viewerViewMode != BMPCanvas.ViewerMode.Full)
                {
                    pdfView1.Clear();
                    Viewer_SelectFile("");
                }

                toolStripStatusLabel_state.Text = DalroVik.Properties.Resources.msg_FileListUpdate;
                // Refresh forces a repaint now, so the status text is visible while the rest of
                // the rebuild runs synchronously on the UI thread.
                this.Refresh();

                // Download and view actions are disabled, because no row is selected once the list
                // has been cleared.
                toolStripMenuItem_list_serverDownload.Enabled = false;
                toolStripMenuItem_list_viewer.Enabled = false;
                button_serverDownload.Enabled = false;
                upButtonEnabled();

                // Items and both image lists are cleared together, so image indexes restart at 0;
                // Add_ListFolder depends on this when it fills slots 0 to 4.
                listView_cloud.Items.Clear();

                imageList_cloudFile_large.Images.Clear();
                imageList_cloudFile_small.Images.Clear();


                bool isRoot = true;
                string rootPath = "";
                string thisProjectID = Class_fuc.GetProjectID();
                // GetSelectFolderID returns the ID of the selected folder and also fills isRoot
                // and rootPath through ref.
                string selPath = GetSelectFolderID(ref isRoot, ref rootPath);
                string syncPath = Class_info.fileSynchronism(_AcountID);

                // Server items for the selected folder are fetched first; for the trash folder
                // this result is replaced by the trash API list.
                List<Class_cls.Val_LViewFile> viewFileList = Class_fuc.Get_ListItem_Cloud(selPath, syncPath);

                // "TRASH_BOX" is the folder ID that switches the list to trash contents.
                if (selPath == "TRASH_BOX")
                {
                    viewFileList = new List<Class_cls.Val_LViewFile>();
                    // The trash entries for the current project are loaded into the fresh list
                    // through ref.
                    Class_fuc.GetAPI_TrashList(thisProjectID, ref viewFileList);

                    //ソートをキャンセル
                    ListViewItemComparer testComparer = (ListViewItemComparer)this.listView_cloud.ListViewItemSorter;
                    // The sorter's order is set to None, so trash entries keep the order returned
                    // by the API; the cast assumes the sorter is a ListViewItemComparer.
                    testComparer.Order = SortOrder.None;
                    this.listView_cloud.ListViewItemSorter = testComparer;

                    //カラム名の不要なマークを排除
                    for (int ct1 = 0; ct1 < listView_cloud.Columns.Count; ct1++)
                    {
                        string colTxt = listView_cloud.Columns[ct1].Text;
                        // Sort arrows are removed from every header, because no column is sorted
                        // in the trash view; for example "Name▲" becomes "Name".
                        colTxt = colTxt.TrimEnd('▲').TrimEnd('▼');
                        listView_cloud.Columns[ct1].Text = colTxt;
                    }

                    //ゴミ箱内のアイテム表示
                    Add_TrashListFile(viewFileList, CloudClass.ListViewFileState.NEW);
                    // The trash view lists only trash entries; folders and local files are not
                    // added.
                    return;
                }

                // The order matters: folder rows first, then server files, then local-only files,
                // then pending files. The last two remove rows with the same name before adding
                // their own.
                Add_ListFolder();


                Add_ListFile(viewFileList, CloudClass.ListViewFileState.NEW);
                Add_ListFile_none();
                Add_ListFile_notup();

            }
            finally
            {
                toolStripStatusLabel_state.Text = "";
                View_ListLock.Release();
            }
        }

        private void Add_ListFolder()
        {
            // The flag is reset on each rebuild and set whenever an icon could not be added and a
            // blank placeholder was used instead.
            CreateFaileListImageFail = false;

            #region "フォルダのアイコンを登録"
            // Icons and folder rows are added only when a folder is selected; otherwise both image
            // lists stay empty and the file thumbnails start at index 0.
            if (treeView_cloud.SelectedNode != null)
            {
                // Small list slot order is 0 folder, 1 private, 2 public, 3 folder with plus, 4
                // delivery folder. These slots match the imgMode values given to folder rows
                // below.
                using (Icon icon = new Icon(DalroVik.Properties.Resources.Folder16, 16, 16))
                using (Bitmap bmp = icon.ToBitmap())
                {
                    try
                    {
                        imageList_cloudFile_small.Images.Add(bmp);
                    }
                    catch
                    {
                        // A failed add is replaced by a blank 16x16 image, so the slot count stays
                        // at five and later indexes do not shift.
                        CreateFaileListImageFail = true;
                        using (Bitmap nullIMG = new Bitmap(16, 16))
                        {
                            imageList_cloudFile_small.Images.Add(nullIMG);
                        }
                    }
                }

                // Slot 1: private folder icon.
                using (Icon icon = new Icon(DalroVik.Properties.Resources.private16, 16, 16))
                using (Bitmap bmp = icon.ToBitmap())
                {
                    try
                    {
                        imageList_cloudFile_small.Images.Add(bmp);
                    }
                    catch
                    {
                        CreateFaileListImageFail = true;
                        using (Bitmap nullIMG = new Bitmap(16, 16))
                            try
                            {
                                imageList_cloudFile_small.Images.Add(nullIMG);
                            }
                            catch
                            {
                                // ignored
                            }
                    }
                }

                // Slot 2: public (common) folder icon.
                using (Icon icon = new Icon(DalroVik.Properties.Resources.public16, 16, 16))
                using (Bitmap bmp = icon.ToBitmap())
                {
                    try
                    {
                        imageList_cloudFile_small.Images.Add(bmp);
                    }
                    catch
                    {
                        CreateFaileListImageFail = true;
                        using (Bitmap nullIMG = new Bitmap(16, 16))
                            try
                            {
                                imageList_cloudFile_small.Images.Add(nullIMG);
                            }
                            catch
                            {
                                // ignored
                            }
                    }
                }

                // Slot 3: folder-with-plus icon, used for optional top folders.
                using (Icon icon = new Icon(DalroVik.Properties.Resources.Folder16_Plus, 16, 16))
                using (Bitmap bmp = icon.ToBitmap())
                {
                    try
                    {
                        imageList_cloudFile_small.Images.Add(bmp);
                    }
                    catch
                    {
                        CreateFaileListImageFail = true;
                        using (Bitmap nullIMG = new Bitmap(16, 16))
                            try
                            {
                                imageList_cloudFile_small.Images.Add(nullIMG);
                            }
                            catch
                            {
                                // ignored
                            }
                    }
                }

                // Slot 4: delivery folder icon.
                using (Icon icon = new Icon(DalroVik.Properties.Resources.DeliveryFolder16, 16, 16))
                using (Bitmap bmp = icon.ToBitmap())
                {
                    try
                    {
                        imageList_cloudFile_small.Images.Add(bmp);
                    }
                    catch
                    {
                        CreateFaileListImageFail = true;
                        using (Bitmap nullIMG = new Bitmap(16, 16))
                            try
                            {
                                imageList_cloudFile_small.Images.Add(nullIMG);
                            }
                            catch
                            {
                                // ignored
                            }
                    }
                }

                // Large icons follow the same order; the delivery slot is built from the delivery
                // icon resource so imgMode 4 has a matching slot in the large list.
                using (Bitmap clone = new Bitmap(DalroVik.Properties.Resources.Folder256))
                {
                    try
                    {
                        // Large list slot 0, matching small slot 0; a failure is again replaced by
                        // a blank 256x256 image to keep the slots aligned.
                        imageList_cloudFile_large.Images.Add(clone);
                    }
                    catch
                    {
                        CreateFaileListImageFail = true;
                        using (Bitmap nullIMG = new Bitmap(256, 256))
                            try
                            {
                                imageList_cloudFile_large.Images.Add(nullIMG);
                            }
                            catch
                            {
                                // ignored
                            }

                    }
                }

                // Large slot 1: private folder.
                using (Bitmap clone = new Bitmap(DalroVik.Properties.Resources.private256))
                {
                    try
                    {
                        imageList_cloudFile_large.Images.Add(clone);
                    }
                    catch
                    {
                        CreateFaileListImageFail = true;
                        using (Bitmap nullIMG = new Bitmap(256, 256))
                            try
                            {
                                imageList_cloudFile_large.Images.Add(nullIMG);
                            }
                            catch
                            {
                                // ignored
                            }

                    }
                }

                // Large slot 2: public folder.
                using (Bitmap clone = new Bitmap(DalroVik.Properties.Resources.public256))
                {
                    try
                    {
                        imageList_cloudFile_large.Images.Add(clone);
                    }
                    catch
                    {
                        CreateFaileListImageFail = true;
                        using (Bitmap nullIMG = new Bitmap(256, 256))
                            try
                            {
                                imageList_cloudFile_large.Images.Add(nullIMG);
                            }
                            catch
                            {
                                // ignored
                            }

                    }
                }

                // Large slot 3: folder with plus.
                using (Bitmap clone = new Bitmap(DalroVik.Properties.Resources.Folder256_Plus))
                {
                    try
                    {
                        imageList_cloudFile_large.Images.Add(clone);
                    }
                    catch
                    {
                        CreateFaileListImageFail = true;
                        using (Bitmap nullIMG = new Bitmap(256, 256))
                            try
                            {
                                imageList_cloudFile_large.Images.Add(nullIMG);
                            }
                            catch
                            {
                                // ignored
                            }

                    }
                }

                // Large slot 4: the delivery icon resource, requested at 256x256.
                using (Icon icon = new Icon(DalroVik.Properties.Resources.DeliveryFolder16, 256, 256))
                using (Bitmap bmp = icon.ToBitmap())
                {
                    try
                    {
                        imageList_cloudFile_large.Images.Add(bmp);
                    }
                    catch
                    {
                        CreateFaileListImageFail = true;
                        using (Bitmap nullIMG = new Bitmap(256, 256))
                            try
                            {
                                imageList_cloudFile_large.Images.Add(nullIMG);
                            }
                            catch
                            {
                                // ignored
                            }

                    }
                }

                #region ファイラの描画
                // Folder rows come from the child nodes of the selected tree node, not from the
                // server list.
                if (treeView_cloud.SelectedNode.Nodes.Count > 0)
                {
                    // Folder metadata, matched to each child node by Id equal to the node Name,
                    // supplies the date and the private, common, optional and delivery flags.
                    var list = Class_fuc.GetFolder_lst();

                    List<string[]> FileList_o = new List<string[]>();

                    listView_cloud.BeginUpdate();


                    #region ファイナの描画処理

                    for (int i = 0; i < treeView_cloud.SelectedNode.Nodes.Count; i++)
                    {
                        TreeNode tn = treeView_cloud.SelectedNode.Nodes[i];
                        // -1 means no metadata was found; such a row gets an empty date and image
                        // slot 0.
                        int FL_index = -1;

                        var FSta = "";
                        var FSta_flg = CloudClass.ListViewFileState.NEW;


                        if (string.IsNullOrEmpty(tn.Name))
                        {
                            //フォルダがリネームされた場合、一覧が表示されないから
                            FSta_flg = CloudClass.ListViewFileState.NONE;
                        }
                        else
                        {
                            //個人用共用情報の取得
                            FL_index = list.FindIndex(x => x.Id == tn.Name);
                        }
                        // The status text shown in the row is derived from the state flag: NEW by
                        // default, or NONE for unnamed nodes.
                        FSta = Class_MSG.msgLst.StateFile(FSta_flg);
                        Class_cls.Val_LViewFile lvf = new Class_cls.Val_LViewFile();

                        var selPath2 = (treeView_cloud.Nodes[0].Text) + "/";
                        // The selected folder's path relative to the root. For root "Proj" and
                        // selection "Proj\A\B", the path "Proj/A/B" loses the "Proj/" prefix and
                        // becomes "A/B". Selecting the root itself is shorter than the prefix, so
                        // the result is "".
                        var FilePath = treeView_cloud.SelectedNode.FullPath.Replace("\\", "/");

                        if (FilePath.Length >= selPath2.Length)
                        {
                            FilePath = FilePath.Remove(0, selPath2.Length);
                        }
                        else
                        {
                            FilePath = "";
                        }

                        #region Treeview内のTreenodeを履歴の辺りから退避させる
                        string Fdate = "";

                        if (FL_index >= 0)
                        {
                            DateTime tempDT = DateTime.Now;
                            try
                            {
                                // date_extraction turns the stored UpDate value into parseable
                                // text; when parsing fails the date column stays empty.
                                if (DateTime.TryParse(Class_fuc.date_extraction(list[FL_index].UpDate), out tempDT))
                                {
                                    Fdate = tempDT.ToString("yyyy/MM/dd HH:mm:ss");
                                }
                                else
                                {
                                    Fdate = "";
                                }
                            }
                            catch
                            {
                                //納品ファイルでエラー
                                if (list[FL_index].Type != WebAPI.TerioFolder.FolderType.Delivery)
                                {
                                    // For folders that are not delivery folders, an exception is
                                    // handled by overwriting UpDate in the cached list with the
                                    // current time in yyyyMMddHHmmss form, then trying the parse
                                    // again. Delivery folders keep an empty date.
                                    list[FL_index].UpDate = DateTime.Now.ToString("yyyyMMddHHmmss");
                                    if (DateTime.TryParse(Class_fuc.date_extraction(list[FL_index].UpDate), out tempDT))
                                    {
                                        Fdate = tempDT.ToString("yyyy/MM/dd HH:mm:ss");
                                    }
                                    else
                                    {
                                        Fdate = "";
                                    }
                                }
                            }
                        }

                        lvf.FoldeID = tn.Name;
                        lvf.DispFileNM = tn.Text;
                        lvf.OrgFileNM = tn.Text;
                        lvf.FSiz = "";
                        lvf.FDate = Fdate;
                        lvf.FState = FSta;
                        lvf.FState_flg = FSta_flg;
                        lvf.FolderPath = FilePath;
                        // LstClass "1" marks a folder row; Add_TrashListFile checks the same value
                        // to give rows the folder icon.
                        lvf.LstClass = "1";
                        if (FilePath != "")
                        {
                            // The child's own path is built by appending its text, for example
                            // "A/B" plus "C" gives "A/B/C"; directly under the root it is just
                            // "C".
                            FilePath = FilePath + "/" + tn.Text;
                        }
                        else
                        {
                            FilePath = tn.Text;
                        }
                        lvf.FilePath = FilePath;


                        // A row counts as raw data when the folder being listed (the child's
                        // parent) has a TerioFolder tag of Delivery type.
                        if (tn.Parent.Tag is WebAPI.TerioFolder)
                        {
                            lvf.IsRawData =
                                ((WebAPI.TerioFolder)tn.Parent.Tag).Type == WebAPI.TerioFolder.FolderType.Delivery;
                        }


                        // Priority is private, then common, then optional top, then delivery top,
                        // so a folder with several flags gets the first match; the value is used
                        // directly as the image-list slot.
                        int imgMode = 0;
                        if (FL_index > -1)
                        {
                            if (list[FL_index].IsPrivate)
                            {
                                imgMode = 1;
                            }
                            else if (list[FL_index].IsCommon)
                            {
                                imgMode = 2;
                            }
                            else if (list[FL_index].IsOptionalTop)
                            {
                                imgMode = 3;
                            }
                            else if (list[FL_index].IsDeliveryTop)
                            {
                                imgMode = 4;
                            }

                        }

                        // The image index passed to the constructor is replaced by imgMode a few
                        // lines below.
                        ListViewItem tem = new ListViewItem(Class_fuc.Set_ListView_FileList(lvf), listView_cloud.Items.Count)
                        {
                            Tag = lvf
                        };


                        // The row color follows the same state flag as the status text.
                        Color fcCol = Class_MSG.msgLst.StateColor(FSta_flg);
                        tem.ForeColor = fcCol;


                        tem.ImageIndex = imgMode;
                        tem.StateImageIndex = imgMode;

                        listView_cloud.Items.Add(tem);

                        #endregion
                    }
                    listView_cloud.EndUpdate();
                    #endregion

                }
                #endregion

            }
            #endregion
        }

        private void Add_ListFile(List<Class_cls.Val_LViewFile> viewFileList, CloudClass.ListViewFileState state)
        {
            string thisProjectID = Class_fuc.GetProjectID();
            List<string> someItemExistsName = new List<string>();
            // Thumbnails are appended after whatever the image list already holds, so the first
            // file's index follows the folder icons. For example, with five folder slots the first
            // file gets index 5.
            int imgCount = imageList_cloudFile_large.Images.Count;

            listView_cloud.BeginUpdate();
            int itmCount = 0;
            // The array has exactly one slot per entry and every entry fills one slot, so AddRange
            // inserts the rows in one call.
            ListViewItem[] itms = new ListViewItem[viewFileList.Count];

            foreach (Class_cls.Val_LViewFile vlf in viewFileList)
            {
                ListViewItem itm = new ListViewItem(Class_fuc.Set_ListView_FileList(vlf));
                itm.Tag = vlf;
                Color color = Class_MSG.msgLst.StateColor(state);
                itm.ForeColor = color;
                // The server path is converted to backslashes, for example "A/B/doc.pdf" to
                // "A\B\doc.pdf".
                string existsFullName = vlf.FilePath.Replace('/', '\\');

                someItemExistsName.Add(existsFullName);

                // Both thumbnail paths use only the file name without its extension: "doc.pdf"
                // looks for "doc.jpg" in the sync folder and "doc.bmp" in the project's thumbnail
                // folder.
                string LargePath = Class_info.fileSynchronism(_AcountID) + "\\" + Path.GetFileNameWithoutExtension(existsFullName) + ".jpg";
                string SmallPath = Class_info.fileThumbnail_out(_AcountID, thisProjectID) + "\\" + Path.GetFileNameWithoutExtension(existsFullName) + ".bmp";
                //LargePathのIMGでtry-catchではエラーを取れないからロックが発生する
                if (_listviewMode != FileListViewMode.icon)
                {
                    //表示モードを大きなサムネイルにした時作動する
                    #region 拡張子ごとのアイコンを登録する
                    if (File.Exists(LargePath) || File.Exists(SmallPath))
                    {
                        // The small .bmp is preferred over the .jpg. It is read through a stream (GDI+
                        // takes the backslash path as a file name under Mono), and the image read is
                        // passed on and not disposed here.
                        using (Image thumbnail = Class_fuc.createThumbnail(Image.FromStream(new MemoryStream(File.ReadAllBytes(File.Exists(SmallPath) ? SmallPath : LargePath))), 256, 256))
                        {
                            try
                            {
                                // The thumbnail is scaled to 256x256 by createThumbnail before it
                                // is copied into the image list; a failed add is ignored.
                                imageList_cloudFile_large.Images.Add(thumbnail);
                            }
                            catch
                            {
                                // ignored
                            }
                        }
                    }
                    else
                    {
                        using (Bitmap bmp = new Bitmap(256, 256))
                        {
                            try
                            {
                                // With no thumbnail file, a blank 256x256 image keyed by FileId
                                // fills the slot, so the next file's index still lines up.
                                imageList_cloudFile_large.Images.Add(vlf.FileId, bmp);
                            }
                            catch
                            {
                                // ignored
                            }
                        }
                    }

                    // The row's index is the slot this file was given, and the counter advances by
                    // one per file.
                    itm.ImageIndex = imgCount;
                    imgCount++;
                    #endregion
                }
                itms[itmCount] = itm;
                itmCount++;
            }
            listView_cloud.Items.AddRange(itms);
            listView_cloud.EndUpdate();
        }

        private void Add_TrashListFile(List<Class_cls.Val_LViewFile> viewFileList, CloudClass.ListViewFileState state)
        {
            string thisProjectID = Class_fuc.GetProjectID();
            List<string> someItemExistsName = new List<string>();

            //サムネイルをロード
            using (Bitmap bmp = new Icon(DalroVik.Properties.Resources.Folder16, 16, 16).ToBitmap())
            {
                try
                {
                    imageList_cloudFile_small.Images.Add(bmp);
                }
                catch
                {
                    // A failed small icon add sets the failure flag and inserts a blank 16x16
                    // image in its place.
                    CreateFaileListImageFail = true;
                    using (Bitmap nullIMG = new Bitmap(16, 16))
                    {
                        imageList_cloudFile_small.Images.Add(nullIMG);
                    }
                }
            }
            using (Bitmap clone = new Bitmap(DalroVik.Properties.Resources.Folder256))
            {
                try
                {
                    imageList_cloudFile_large.Images.Add(clone);
                }
                catch
                {
                    CreateFaileListImageFail = true;
                    using (Bitmap nullIMG = new Bitmap(256, 256))
                        try
                        {
                            imageList_cloudFile_large.Images.Add(nullIMG);
                        }
                        catch
                        {
                            // ignored
                        }
                }
            }

            //以下元の処理

            listView_cloud.BeginUpdate();

            int imgCount = imageList_cloudFile_small.Images.Count;
            int itmCount = 0;
            ListViewItem[] itms = new ListViewItem[viewFileList.Count];

            foreach (Class_cls.Val_LViewFile vlf in viewFileList)
            {
                ListViewItem itm = new ListViewItem(Class_fuc.Set_ListView_FileList(vlf));
                itm.Tag = vlf;
                Color color = Class_MSG.msgLst.StateColor(state);
                itm.ForeColor = color;
                string existsFullName = vlf.FilePath.Replace('/', '\\');

                someItemExistsName.Add(existsFullName);

                // Only folder rows (LstClass "1") get slot 0, the folder icon; file rows in the
                // trash get no image.
                if (vlf.LstClass == "1")
                {
                    itm.ImageIndex = 0;
                    itm.StateImageIndex = 0;
                }


                itms[itmCount] = itm;
                itmCount++;
            }
            // All trash rows are inserted at once, between BeginUpdate and EndUpdate.
            listView_cloud.Items.AddRange(itms);
            listView_cloud.EndUpdate();
        }

        /// <summary>
        /// Completes an asynchronous delegate call; the state object given to BeginInvoke must be
        /// the delegate_set_thums instance itself, or the cast fails.
        /// </summary>
        private void SetThumsEndInvoke(IAsyncResult ar)
        {
            ((delegate_set_thums)ar.AsyncState).EndInvoke(ar);
        }

        /// <summary>
        /// Adds rows built from raw string arrays: the first element is the display name and the
        /// last element is the path. Each row gets one icon per list, at an index equal to its
        /// position in the list view.
        /// </summary>
        private void xxxAdd_ListFile_add(List<string[]> FileList, CloudClass.ListViewFileState FSta)
        {
            string thisProjectID = Class_fuc.GetProjectID();
            List<string> someItemExistsName = new List<string>();

            for (int i = 0; i < listView_cloud.Items.Count; i++)
            {
                someItemExistsName.Add("");
            }
            // Indexing starts at the current item count, which assumes the image lists hold
            // exactly one image per existing row.
            int itmCount = listView_cloud.Items.Count;

            foreach (string[] loadfile in FileList)
            {
                ListViewItem itm = new ListViewItem(loadfile);

                Color color = Class_MSG.msgLst.StateColor(FSta);
                itm.ForeColor = color;
                string existsFullName = loadfile[loadfile.Length - 1].Replace('/', '\\');
                string fileNM = loadfile[0].Replace('/', '\\');

                someItemExistsName.Add(existsFullName);

                // The icon key is the lowercase extension without its dot, for example
                // "Report.PDF" gives "pdf". A result of 0 or less (including -1 for no match) uses
                // the first file icon.
                int LoadIndex = imageList_fileIcon.Images.IndexOfKey((Path.GetExtension(fileNM).ToLower().TrimStart('.')));
                if (LoadIndex > 0)
                {
                    imageList_cloudFile_small.Images.Add(imageList_fileIcon.Images[LoadIndex]);
                }
                else
                {
                    imageList_cloudFile_small.Images.Add(imageList_fileIcon.Images[0]);
                }

                using (Bitmap bmp = new Bitmap(100, 100))
                {
                    try
                    {
                        // The large list gets a blank 100x100 image keyed "nothing" for each row,
                        // only to keep the index positions aligned.
                        imageList_cloudFile_large.Images.Add("nothing", bmp);
                    }
                    catch
                    {
                        // ignored
                    }
                }

                itm.ImageIndex = itmCount;
                itmCount++;
                listView_cloud.Items.Add(itm);
            }
        }

        /// <summary>
        /// リスト上に存在するファイル群を除いて、ローカルでは存在するファイルを抽出
        /// </summary>
        private void Add_ListFile_none()
        {
            // Skipped when nothing is selected or the root is selected; local-only files are
            // listed only inside subfolders.
            if (treeView_cloud.SelectedNode != null &&
                treeView_cloud.Nodes[0] != treeView_cloud.SelectedNode)
            {
                // The root text is removed, then leading separators are trimmed. For example,
                // "Proj\A\B" becomes "\A\B" and then "A\B".
                string cloudPath = (treeView_cloud.SelectedNode.FullPath).Remove(0, (treeView_cloud.Nodes[0].Text).Length);
                cloudPath = cloudPath.TrimStart('\\', '/');
                cloudPath = cloudPath.Replace("/", @"\");


                // Entries match when the directory of their tree path, with backslashes, equals
                // the selected folder; a null directory never matches.
                List<CloudClass.nonefile> somefile = noneFile_lst.FindAll(x => Path.GetDirectoryName(x.treeFilePath)?.Replace("/", @"\") == cloudPath);
                List<CloudClass.localfile> somelocalfile = new List<CloudClass.localfile>();

                for (int i = 0; i < somefile.Count(); i++)
                {
                    CloudClass.localfile addItem = new CloudClass.localfile();
                    addItem.LocalFilePath = somefile[i].ExistsFilePath;
                    addItem.ServerSideName = somefile[i].ServerSideName;
                    addItem.FileState = somefile[i].FileState;
                    addItem.IsRawData = false;
                    somelocalfile.Add(addItem);
                }


                // Entries from noneFileListRawData are added with IsRawData true; entries from
                // noneFile_lst get false.
                var somefileRaw = noneFileListRawData.FindAll(x => Path.GetDirectoryName(x.treeFilePath)?.Replace("/", @"\") == cloudPath);
                for (int i = 0; i < somefileRaw.Count(); i++)
                {
                    CloudClass.localfile addItem = new CloudClass.localfile();
                    addItem.LocalFilePath = somefileRaw[i].ExistsFilePath;
                    addItem.ServerSideName = somefileRaw[i].ServerSideName;
                    addItem.FileState = somefileRaw[i].FileState;
                    addItem.IsRawData = true;
                    somelocalfile.Add(addItem);
                }

                if (somelocalfile.Count > 0)
                {
                    // Local entries are turned into list rows with state NONE.
                    List<Class_cls.Val_LViewFile> viewFileList = Class_fuc.Get_ListItem_Local(somelocalfile, "",
                        cloudPath, CloudClass.ListViewFileState.NONE);

                    //上書きチェック
                    foreach (Class_cls.Val_LViewFile lwf in viewFileList)
                    {
                        int delIndex = -1;
                        foreach (ListViewItem itm in listView_cloud.Items)
                        {
                            // The name comparison ignores case; if several rows match, only the
                            // last one is removed.
                            if (itm.Text.ToLower() == lwf.DispFileNM.ToLower())
                            {
                                delIndex = itm.Index;
                            }
                        }
                        if (delIndex > -1)
                        {
                            //サーバー上にもローカルにもある場合はローカルを削除
                            listView_cloud.Items[delIndex].Remove();
                        }
                    }
                    // The local rows are added through Add_ListFile, so they get thumbnails and
                    // image indexes after the rows already listed.
                    Add_ListFile(viewFileList, CloudClass.ListViewFileState.NONE);
                }

            }
        }

        /// <summary>
        /// サーバーに送信その他の理由でサーバーリストには表示されていないが
        /// ローカルにある事が分かっているファイルを追加取得する
        /// </summary>
        private void Add_ListFile_notup()
        {
            if (treeView_cloud.SelectedNode != null &&
                treeView_cloud.Nodes[0] != treeView_cloud.SelectedNode)
            {
                // The same relative path as in Add_ListFile_none, but the root's FullPath is
                // removed instead of its Text; for a root node the two are the same.
                string cloudPath = (treeView_cloud.SelectedNode.FullPath).Remove(0, (treeView_cloud.Nodes[0].FullPath).Length);
                cloudPath = cloudPath.TrimStart('\\', '/');
                cloudPath = cloudPath.Replace("/", @"\");

                // Pending entries under the selected folder are collected once, and the status
                // passes below then take entries out of this list.
                List<CloudClass.waitfile> somefile = waitFile_lst.FindAll(x => Path.GetDirectoryName(x.treeFilePath)?.Replace("/", @"\") == cloudPath);

                //反映される順番が大事この順番で処理する
                string[] listFilesStatusArr = new string[] { "1", "2", "3", "-1", "", "11", "12", "13", "14", "100" };
                for (int i = 0; i < listFilesStatusArr.Length; i++)
                {
                    string strSta = listFilesStatusArr[i];

                    List<CloudClass.waitfile> somefile_1 = new List<CloudClass.waitfile>();

                    // Each named status takes its entries and removes them from the list. The
                    // empty entry takes everything still left without removing it, so statuses 11
                    // to 14 and 100 are still present for their own passes. Rows from a later pass
                    // replace same-named rows from an earlier one.
                    if (!string.IsNullOrEmpty(strSta))
                    {
                        somefile_1 = somefile.FindAll(x => x.staus == strSta);
                        somefile.RemoveAll(x => x.staus == strSta);
                    }
                    else
                    {
                        somefile_1 = somefile;
                    }


                    if (somefile_1.Count() > 0)
                    {
                        List<CloudClass.localfile> somelocalfile = new List<CloudClass.localfile>();
                        for (int i2 = 0; i2 < somefile_1.Count(); i2++)
                        {
                            CloudClass.localfile addItem = new CloudClass.localfile();
                            addItem.FileID = somefile_1[i2].FilID;
                            addItem.FolderID = somefile_1[i2].FolID;
                            addItem.LocalFilePath = somefile_1[i2].ExistsFilePath;
                            // The server-side name is just the file name from the tree path, for
                            // example "doc.pdf" from "A/B/doc.pdf".
                            addItem.ServerSideName = System.IO.Path.GetFileName(somefile_1[i2].treeFilePath);
                            addItem.IsRawData = somefile_1[i2].IsRawData;
                            somelocalfile.Add(addItem);
                        }

                        if (somelocalfile.Count > 0)
                        {
                            CloudClass.ListViewFileState FSta = CloudClass.ListViewFileState.NotUP;
                            // Statuses 1 and 11 to 14 map to CONVERT, 2 to NEW, 3 to ERROR and -1
                            // to NotFind; 100, the empty entry and anything else map to NotUP.
                            switch (strSta)
                            {
                                case "1":
                                    FSta = CloudClass.ListViewFileState.CONVERT;
                                    break;
                                case "2":
                                    FSta = CloudClass.ListViewFileState.NEW;
                                    break;
                                case "3":
                                    FSta = CloudClass.ListViewFileState.ERROR;
                                    break;
                                case "-1":
                                    FSta = CloudClass.ListViewFileState.NotFind;
                                    break;
                                case "11":
                                    FSta = CloudClass.ListViewFileState.CONVERT;
                                    break;
                                case "12":
                                    FSta = CloudClass.ListViewFileState.CONVERT;
                                    break;
                                case "13":
                                    FSta = CloudClass.ListViewFileState.CONVERT;
                                    break;

                                case "14":
                                    FSta = CloudClass.ListViewFileState.CONVERT;
                                    break;

                                case "100":
                                    FSta = CloudClass.ListViewFileState.NotUP;
                                    break;
                                default:
                                    FSta = CloudClass.ListViewFileState.NotUP;
                                    break;
                            }

                            //上書きチェック
                            List<Class_cls.Val_LViewFile> viewFileSomeList = Class_fuc.Get_ListItem_Local(somelocalfile, "",
                                cloudPath, FSta);

                            foreach (Class_cls.Val_LViewFile lwf in viewFileSomeList)
                            {
                                int delIndex = -1;
                                foreach (ListViewItem itm in listView_cloud.Items)
                                {
                                    // Unlike Add_ListFile_none, this comparison is case sensitive;
                                    // if several rows match, the last one is removed.
                                    if (itm.Text == lwf.DispFileNM)
                                    {
                                        delIndex = itm.Index;
                                    }
                                }
                                if (delIndex > -1)
                                {
                                    listView_cloud.Items[delIndex].Remove();
                                }
                            }

                            // Each status pass adds its rows in turn, so rows appear grouped by
                            // status in the order given by the status array.
                            Add_ListFile(viewFileSomeList, FSta);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the search result list from the given entries; these rows get no image index and
        /// no state color.
        /// </summary>
        private void Add_ListFile_search(List<Class_cls.Val_LViewFile> ViewFile_lst)
        {
            string thisProjectID = Class_fuc.GetProjectID();

            foreach (Class_cls.Val_LViewFile vlf in ViewFile_lst)
            {
                ListViewItem itm = new ListViewItem(Class_fuc.Set_ListView_FileList(vlf));
                itm.Tag = vlf;
                listView_info_searchResult.Items.Add(itm);
            }
        }

    }
}
