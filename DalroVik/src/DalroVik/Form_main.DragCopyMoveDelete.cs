/*
 * Copies or moves cloud folders and files into the folder in focusedFolderID, downloads items
 * dropped outside the window, warns about the point balance, and deletes list-view entries.
 * SetDragCopyToMove handles the pending folder batch first and the file batch second, and
 * refreshes either the tree or the delivery document list. The mouse-hook callbacks remove the
 * hook on button release, fill Drop_File_lst and Drop_Folder_lst, and pass them to
 * DragDropDownload or DragDropDownloadRawData, which download only when the cursor is over another
 * process's window. Drag_FolderID_lst, Drag_FileID_lst, focusedFolderID, waitFile_lst and the
 * noneFile lists are form fields shared with the menu handlers and delete methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


using CloudClass;

using WebAPI;

using System.Security.Cryptography.X509Certificates;
using System.Resources;

using System.Xml.Serialization;
using System.Windows.Forms.DataVisualization.Charting;

using static Class_cls;
using System.Reflection.Emit;

using Color = System.Drawing.Color;

namespace DalroVik
{
    /// <summary>
    /// メインフォームクラス
    /// </summary>
    public partial class Form_main : Form
    {
        //Ctrl + X
        private void SetDragCopyToMove(bool copys, TreeNode srcNode = null, TreeNode destNode = null)
        {

            //プロジェクトID
            string ProjectID = Class_fuc.GetProjectID();
            // SrcID is the selected tree node, used as the source folder of the dragged files, and
            // destID is read from focusedFolderID, which the menu handlers clear only after this
            // method returns; selectPath is reselected at the end so the tree keeps its place
            // after the redraw.
            string SrcID = treeView_cloud.SelectedNode.Name;
            string destID = focusedFolderID;
            string selectPath = treeView_cloud.SelectedNode.FullPath;

            // データレイク保存フォルダかどうか
            bool isDeliveryFolder = false;

            // 移動先フォルダタイプ取得
            TerioFolder destfolder = Class_fuc.GetTerioFolder(destID);
            // If the destination ID does not resolve to a folder, nothing is copied or moved,
            // nothing is redrawn and no message is shown.
            if (destfolder == null)
            {
                return;
            }

            //フォルダ
            string err_str = "";
            string warn_str = "";
            // Folders are handled as their own batch before files, each batch with its own
            // same-name check and its own overwrite dialog, so the user can be asked twice in one
            // operation.
            if (Drag_FolderID_lst.Count > 0)
            {
                //同名チェック
                bool same_flg = Class_fuc.Check_SameNMFolder(destID, Drag_FolderID_lst);
                // chnage_flg starts true and becomes false only when the user picks RENAME or
                // ALL_RENAME; for example choosing RENAME gives ow_flg RENAME and chnage_flg
                // false, which is passed to every Set_* call below.
                bool chnage_flg = true;
                OrverWrite ow_flg = OrverWrite.NONE;
                // The dialog appears only when at least one dragged folder shares a name with a
                // folder in the destination; otherwise ow_flg stays NONE and the operation runs
                // without asking.
                if (same_flg)
                {
                    UP_CP_MV ud_flg = copys ? UP_CP_MV.COPY : UP_CP_MV.MOVE;
                    ow_flg = show_diarog_orverwrite("", ud_flg);
                    if (ow_flg == OrverWrite.ALL_RENAME || ow_flg == OrverWrite.RENAME)
                    {
                        chnage_flg = false;
                    }
                }

                //キャンセルのみ実行しない
                if (ow_flg != OrverWrite.CANCEL && ow_flg != OrverWrite.ALL_CANCEL)
                {
                    //レバー
                    if (destfolder.Type == TerioFolder.FolderType.Delivery)
                    {
                        // データレイク保存フォルダ
                        isDeliveryFolder = true;

                        // Delivery destinations use the Delivery variants, which take neither the
                        // wait and handle lists nor a warning string.
                        if (copys == true)
                        {
                            Class_fuc.Set_CopyFolderDelivery(ProjectID, Drag_FolderID_lst, destID, chnage_flg, ref err_str);
                        }
                        else
                        {
                            Class_fuc.Set_MoveFolderDelivery(ProjectID, Drag_FolderID_lst, destID, chnage_flg, ref err_str);
                        }
                    }
                    else
                    {
                        if (copys == true)
                        {
                            // The regular variants receive waitFile_lst and handle_lst by
                            // reference and may fill warn_str as well as err_str.
                            Class_fuc.Set_CopyFolder(ProjectID, Drag_FolderID_lst, destID, ref waitFile_lst, ref handle_lst, chnage_flg, ref err_str, ref warn_str);
                        }
                        else
                        {
                            Class_fuc.Set_MoveFolder(ProjectID, Drag_FolderID_lst, destID, ref waitFile_lst, ref handle_lst, chnage_flg, ref err_str, ref warn_str);
                        }

                    }

                    // For a copy, the project-size, upload-limit, available-capacity and
                    // already-updated errors get only the failure prefix and a newline, while any
                    // other error also gets the try-again text; already-updated is matched with
                    // StartsWith, so any text after the resource prefix still counts.
                    if (!string.IsNullOrEmpty(err_str))
                    {
                        String err_mes = "";

                        if (copys == true)
                        {
                            if (err_str == DalroVik.Properties.Resources.err_ProjectSizeOver || err_str == DalroVik.Properties.Resources.LimitUploadSize || err_str == DalroVik.Properties.Resources.err_AvailableCapacitySizeOver || err_str.StartsWith(Properties.Resources.err_IF_Already_UpdateInfo))
                            {
                                err_mes += DalroVik.Properties.Resources.msg_FaliedCopy + err_str + "\n";

                            }
                            else
                            {
                                err_mes += DalroVik.Properties.Resources.msg_FaliedCopy + err_str + "\n" + DalroVik.Properties.Resources.msg_TryAgain;

                            }
                        }
                        else
                        {
                            // A move leaves out the try-again text only for the already-updated
                            // error; every other move error asks the user to retry.
                            if (err_str.StartsWith(Properties.Resources.err_IF_Already_UpdateInfo))
                            {
                                err_mes += DalroVik.Properties.Resources.msg_FaliedMove + err_str;
                            }
                            else
                            {
                                err_mes += DalroVik.Properties.Resources.msg_FaliedMove + err_str + "\n" + DalroVik.Properties.Resources.msg_TryAgain;
                            }
                        }

                        // The error box carries the application title and no icon, while the
                        // warning box below uses the form caption and an exclamation icon.
                        MessageBox.Show(this, err_mes, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.None);
                    }

                    if (!string.IsNullOrEmpty(warn_str))
                    {
                        MessageBox.Show(this, warn_str, this.Text, MessageBoxButtons.OK
                            , MessageBoxIcon.Exclamation);
                    }

                }

                // A delivery destination refreshes the file list and the document list instead of
                // the tree; the flag is set only when the batch was not cancelled.
                if (isDeliveryFolder)
                {
                    // データレイク保存フォルダの場合、ファイル一覧更新して
                    // ビューワパネルの更新も行う
                    Sync_Files();
                    ApplicationData.Instance.CreateDocumentList(ApplicationData.Instance.SelectProjectID);
                }
                else if ((string.IsNullOrEmpty(err_str))
                    && string.IsNullOrEmpty(warn_str)
                    && ow_flg != OrverWrite.CANCEL
                    && ow_flg != OrverWrite.ALL_CANCEL
                    && !copys
                    && this.DB == DragSource.TreeItem)
                {
                    //　ツリー上でのドラッグ＆ドロップの場合、最小限の描画しか行わないように変更
                    selectPath = srcNode.Parent.FullPath.ToString();
                    View_TreeCloud(srcNode, destNode, ow_flg);
                }
                else
                {
                    // Copies, errors, warnings, cancels and drags from sources other than the tree
                    // all redraw the whole tree.
                    View_TreeCloud(null, null, OrverWrite.NONE);
                }

                // The reselect runs after every folder batch, including a cancelled one.
                ReSelect_TreeCloud(selectPath, "", destID, false);
            }

            // Project-size and upload-limit errors from the folder batch end the method before any
            // file is handled; other folder errors, including available-capacity-over, still let
            // the file batch run.
            if (err_str == DalroVik.Properties.Resources.err_ProjectSizeOver
                || err_str == DalroVik.Properties.Resources.LimitUploadSize)
            {
                return;
            }

            //ファイル
            string err_str2 = "";
            // The file batch mirrors the folder batch, except that the same-name check also gets
            // the source folder ID.
            if (Drag_FileID_lst.Count > 0)
            {
                //同名チェック(ファイル)
                bool same_flg = Class_fuc.Check_SameNMFile(destID, SrcID, Drag_FileID_lst);
                OrverWrite ow_flg = OrverWrite.NONE;
                bool chnage_flg = true;
                if (same_flg)
                {
                    UP_CP_MV ud_flg = copys ? UP_CP_MV.COPY : UP_CP_MV.MOVE;
                    ow_flg = show_diarog_orverwrite("", ud_flg);
                    if (ow_flg == OrverWrite.ALL_RENAME || ow_flg == OrverWrite.RENAME)
                    {
                        chnage_flg = false;
                    }
                }

                //キャンセルのみ実行しない
                if (ow_flg != OrverWrite.CANCEL && ow_flg != OrverWrite.ALL_CANCEL)
                {
                    //レバー
                    if (destfolder.Type == TerioFolder.FolderType.Delivery)
                    {
                        // データレイク保存フォルダ
                        isDeliveryFolder = true;

                        // データレイク保存フォルダの場合
                        List<string> SourceFilePath = new List<string>(); ;
                        // The raw-data calls take parallel lists with one entry per file ID; for
                        // three dragged files SourceFilePath becomes [SrcID, SrcID, SrcID] and
                        // FolderID becomes [destID, destID, destID].
                        List<string> FolderID = new List<string>(); ;
                        for (int i = 0; i < Drag_FileID_lst.Count; i++)
                        {
                            SourceFilePath.Add(SrcID);
                            FolderID.Add(destID);
                        }
                        // The raw-data list is handed in empty to the copy or move call.
                        List<TerioRawData> AlravioRawData_lst = new List<TerioRawData>();

                        if (copys)
                        {
                            Class_fuc.Set_CopyRawData(Drag_FileID_lst, SourceFilePath, FolderID, AlravioRawData_lst, ref err_str2);
                        }
                        else
                        {
                            Class_fuc.Set_MoveRawData(Drag_FileID_lst, SourceFilePath, FolderID, AlravioRawData_lst, ref err_str2);
                        }
                    }
                    else
                    {
                        if (copys)
                        {
                            // The overwrite choice from this batch's own dialog reaches the file
                            // call through chnage_flg.
                            Class_fuc.Set_CopyFile(ProjectID, SrcID, Drag_FileID_lst, destID, ref waitFile_lst, ref handle_lst, chnage_flg, ref err_str2, ref warn_str);
                        }
                        else
                        {
                            Class_fuc.Set_MoveFile(ProjectID, SrcID, Drag_FileID_lst, destID, ref waitFile_lst, ref handle_lst, chnage_flg, ref err_str2, ref warn_str);
                        }
                    }

                    // Error text follows the same rules as the folder batch, but uses err_str2, so
                    // a folder error and a file error can each produce their own box.
                    if (!string.IsNullOrEmpty(err_str2))
                    {
                        string err_message = "";
                        if (copys)
                        {
                            if (err_str2 == DalroVik.Properties.Resources.err_ProjectSizeOver || err_str2 == DalroVik.Properties.Resources.LimitUploadSize || err_str2 == DalroVik.Properties.Resources.err_AvailableCapacitySizeOver || err_str2.StartsWith(Properties.Resources.err_IF_Already_UpdateInfo))
                            {
                                err_message += DalroVik.Properties.Resources.msg_FaliedCopy + err_str2 + "\n";
                            }
                            else
                            {
                                err_message += DalroVik.Properties.Resources.msg_FaliedCopy + err_str2 + "\n" + DalroVik.Properties.Resources.msg_TryAgain;
                            }
                        }
                        else
                        {
                            if (err_str2.StartsWith(Properties.Resources.err_IF_Already_UpdateInfo))
                            {
                                err_message += DalroVik.Properties.Resources.msg_FaliedMove + err_str2 + "\n";
                            }
                            else
                            {
                                err_message += DalroVik.Properties.Resources.msg_FaliedMove + err_str2 + "\n" + DalroVik.Properties.Resources.msg_TryAgain;
                            }
                        }

                        MessageBox.Show(this, err_message, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.None);
                    }

                    if (!string.IsNullOrEmpty(warn_str))
                    {
                        MessageBox.Show(this, warn_str, this.Text, MessageBoxButtons.OK
                            , MessageBoxIcon.Exclamation);
                    }

                }

                // The file batch has no minimal-redraw path: a non-delivery destination always
                // redraws the full tree; isDeliveryFolder may already be true from the folder
                // batch, since both batches share one destination.
                if (isDeliveryFolder)
                {
                    // データレイク保存フォルダの場合、ファイル一覧更新して
                    // ビューワパネルの更新も行う
                    Sync_Files();
                    ApplicationData.Instance.CreateDocumentList(ApplicationData.Instance.SelectProjectID);
                }
                else
                {
                    View_TreeCloud(null, null, OrverWrite.NONE);
                }
            }
        }

        /// <summary>
        /// ドロップしたときのフック
        /// </summary>
        /// <param name="nCode"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        private IntPtr MouseProcFileDrop(int nCode, uint wParam, IntPtr lParam)
        {
            // Either button's release ends the drag; the hook is removed right away, so this
            // handler acts only once per drag.
            if (wParam == (uint)Utility.NativeMethods.WindowsMessage.WM_LBUTTONUP || wParam == (uint)Utility.NativeMethods.WindowsMessage.WM_RBUTTONUP)
            {
                //フックを解除
                Utility.NativeMethods.UnhookWindowsHookEx(hook);
                // Fresh lists are created on every drop so paths from an earlier drag cannot carry
                // over.
                Drop_File_lst = new List<string>();
                Drop_Folder_lst = new List<string>();

                // The dropped items are the list-view selection at release time, read again here
                // rather than passed in from the drag start.
                List<Val_LViewFile> fileList_lst = Get_ListFiles_selectFile(true);
                List<Val_LViewFile> folderList_lst = Get_ListFiles_selectFolder(true);

                //ドロップ先の取得
                foreach (Val_LViewFile val in fileList_lst)
                    Drop_File_lst.Add(val.FilePath);
                foreach (Val_LViewFile val in folderList_lst)
                    Drop_Folder_lst.Add(val.FilePath);

                // DragDropDownload decides from the cursor position whether the drop landed
                // outside this process.
                DragDropDownload(Drop_File_lst, Drop_Folder_lst);

            }
            // Every mouse message is passed to the next hook, whether or not it was a button
            // release.
            return Utility.NativeMethods.CallNextHookEx(hook, nCode, wParam, lParam);
        }

        /// <summary>
        /// ドロップしたときのフック
        /// </summary>
        /// <param name="nCode"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        private IntPtr MouseProcFileDropRawData(int nCode, uint wParam, IntPtr lParam)
        {
            // Same sequence as the regular file drop, but the selection goes to the raw-data
            // download.
            if (wParam == (uint)Utility.NativeMethods.WindowsMessage.WM_LBUTTONUP || wParam == (uint)Utility.NativeMethods.WindowsMessage.WM_RBUTTONUP)
            {
                //フックを解除
                Utility.NativeMethods.UnhookWindowsHookEx(hook);
                Drop_File_lst = new List<string>();
                Drop_Folder_lst = new List<string>();

                List<Val_LViewFile> fileList_lst = Get_ListFiles_selectFile(true);
                List<Val_LViewFile> folderList_lst = Get_ListFiles_selectFolder(true);

                //ドロップ先の取得
                foreach (Val_LViewFile val in fileList_lst)
                    Drop_File_lst.Add(val.FilePath);
                foreach (Val_LViewFile val in folderList_lst)
                    Drop_Folder_lst.Add(val.FilePath);

                // The raw-data download checks neither trash nor point balance.
                DragDropDownloadRawData(Drop_File_lst, Drop_Folder_lst);
            }
            return Utility.NativeMethods.CallNextHookEx(hook, nCode, wParam, lParam);
        }


        /// <summary>
        /// フォルダエリアにドロップしたときのフック
        /// </summary>
        /// <param name="nCode"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        private IntPtr MouseProcFolderDrop(int nCode, uint wParam, IntPtr lParam)
        {
            // Only the left button release counts here; a right-button release is passed on and
            // the hook stays installed.
            if (wParam == (uint)Utility.NativeMethods.WindowsMessage.WM_LBUTTONUP)
            {
                //フックを解除
                Utility.NativeMethods.UnhookWindowsHookEx(hook);
                Drop_File_lst = new List<string>();
                Drop_Folder_lst = new List<string>();

                // The root node's path is cut off to give a path relative to the root; with root
                // "Cloud" and selection "Cloud\A\B", removing five characters gives "\A\B" and the
                // trim gives "A\B".
                string selectFolder = treeView_cloud.SelectedNode.FullPath.Remove(0,
                                      this.treeView_cloud.Nodes[0].FullPath.Length);
                selectFolder = selectFolder.TrimStart(new char[] { '\\', '/' });

                // Drop_File_lst stays empty, so the whole selected tree folder is what gets
                // downloaded.
                Drop_Folder_lst.Add(selectFolder);//ドロップ先の取得

                // Dropping while the trash node is selected removes the hook but downloads
                // nothing.
                if (treeView_cloud.SelectedNode.Name != "TRASH_BOX")
                {
                    DragDropDownload(Drop_File_lst, Drop_Folder_lst);
                }
            }
            return Utility.NativeMethods.CallNextHookEx(hook, nCode, wParam, lParam);
        }

        /// <summary>
        /// フォルダエリアにドロップしたときのフック（データレイク保存フォルダ用）
        /// </summary>
        /// <param name="nCode"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        private IntPtr MouseProcFolderDropDelivery(int nCode, uint wParam, IntPtr lParam)
        {
            // The delivery variant has no trash check and hands the folder path to the raw-data
            // download.
            if (wParam == (uint)Utility.NativeMethods.WindowsMessage.WM_LBUTTONUP)
            {
                //フックを解除
                Utility.NativeMethods.UnhookWindowsHookEx(hook);
                Drop_File_lst = new List<string>();
                Drop_Folder_lst = new List<string>();

                string selectFolder = treeView_cloud.SelectedNode.FullPath.Remove(0,
                                      this.treeView_cloud.Nodes[0].FullPath.Length);
                selectFolder = selectFolder.TrimStart(new char[] { '\\', '/' });

                Drop_Folder_lst.Add(selectFolder);//ドロップ先の取得

                DragDropDownloadRawData(Drop_File_lst, Drop_Folder_lst);
            }
            return Utility.NativeMethods.CallNextHookEx(hook, nCode, wParam, lParam);
        }

        /// <summary>
        /// ドラッグ＆ドロップ処理
        /// </summary>
        private void DragDropDownload(List<string> fileList, List<string> folderList)
        {
            // This assumes the selected node's Tag is always an TerioFolder. A node with any
            // other Tag would make folder null.
            var folder = treeView_cloud.SelectedNode.Tag as TerioFolder;
            // A trash folder returns before the memo filter is set or the cursor changes.
            if (folder.Type == TerioFolder.FolderType.Trash)
            {
                return;
            }

            // The memo filter is captured before the download starts.
            ApplicationData.Instance.memoFilter = GetMemoFilter();

            //ドラッグ&ドロップのプロセスID取得
            IntPtr hWnd = Utility.NativeMethods.WindowFromPoint(System.Windows.Forms.Cursor.Position);
            uint processID = 0;
            Utility.NativeMethods.GetWindowThreadProcessId(hWnd, out processID);

            //自プロセスならドロップ動作をしない
            if (processID == mypid || CloudClass.IniSettings.UseDownload != 0)
            {
                if (processID != mypid)
                {
                    //カーソル変更
                    IntPtr hcur = Class_fuc.SetCousorWait();

                    //ポイント残高チェック
                    checkInHookMsg = false;
                    checkInHookWarnMsg = false;
                    // CheckPointCost receives the Drop_* fields filled by the hook callback; on a
                    // shortage the flag and timer hand the prepaid-point message to
                    // timerCheckInHookMsg_Tick, and the download is skipped.
                    if (!CheckPointCost(Drop_File_lst, Drop_Folder_lst))
                    {
                        checkInHookMsg = true;
                        timerCheckInHookMsg.Enabled = true;
                        InvokeCheckPoint100Under();
                        return;
                    }

                    toolStripStatusLabel_state.Text = Class_MSG.msgLst.MakeDownload;
                    try
                    {
                        Application.DoEvents();
                        // Files go to a subfolder named by the account ID under the application's
                        // temporary folder, for a temp root T that is T\ followed by the account
                        // ID.
                        string path = Class_info.TreioCloud_tmp() + "\\" + _AcountID;//ドロップ先

                        //合計サイズ取得
                        List<Val_LViewFile> fileList_lst = Get_ListFiles_selectFile(true);
                        List<Val_LViewFile> folderList_lst = Get_ListFiles_selectFolder(true);
                        Class_fuc.DownloadTotalSize = 0;

                        totalDownloadSize = 0;

                        foreach (Val_LViewFile val in fileList_lst)
                            totalDownloadSize += val.FileSize;
                        foreach (Val_LViewFile val in folderList_lst)
                            GetFolderFileSize(val.FoldeID, ref totalDownloadSize);
                        // For a drop from the folder area, Drop_Folder_lst[0] holds the trimmed
                        // tree path and its contents are added to the total as well.
                        if (Drop_Folder_lst.Count > 0)//親フォルダの取得
                            GetFolderFileSize(Drop_Folder_lst[0], ref totalDownloadSize);

                        // The bar is hidden and switched to marquee, and the download button and
                        // both context menus stay disabled until FinishDownload; DoEvents lets the
                        // label repaint before the blocking download begins.
                        progressBar.Visible = false;
                        progressBar.Value = 0;
                        progressBar.Style = ProgressBarStyle.Marquee;
                        labelUpload.Text = Properties.Resources.msg_Downloading2;
                        labelUpload.Visible = true;
                        button_serverDownload.Enabled = false;
                        contextMenuStrip_list.Enabled = false;
                        contextMenuStrip_tree.Enabled = false;

                        Application.DoEvents();

                        // Counters are reset and the cancel flag cleared before showProgress is
                        // registered as the progress callback, so nothing from a previous download
                        // leaks into this one.
                        Class_fuc.DownloadSize = 0;
                        startDownload = true;
                        DownloadSize = 0;

                        Class_fuc._WebApi.CancelDownload = false;
                        Class_fuc._WebApi.NoticeDownload = new TCWebAPI.WebApi.NotifyDownloadFunc(this.showProgress);

                        // DownloadFile runs synchronously on this thread; FinishDownload restores
                        // the UI once it returns.
                        DownloadFile(path, fileList, folderList);

                        FinishDownload();
                        EndViewerSavePdf();
                    }
                    catch (Exception ex)
                    {
                        // A failure still runs FinishDownload to restore the UI and then shows the
                        // exception text with the try-again message; EndViewerSavePdf runs only
                        // after success.
                        FinishDownload();
                        MessageBox.Show(this, ex.Message + "\n" + Properties.Resources.msg_TryAgain, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    finally
                    {
                        //カーソル元に戻す
                        Utility.NativeMethods.SetCursor(hcur);
                    }
                    // The low-balance check runs after both success and failure, and may replace
                    // the info list contents.
                    InvokeCheckPoint100Under();
                }
            }
        }

        /// <summary>
        /// ドラッグ＆ドロップ処理
        /// </summary>
        private void DragDropDownloadRawData(List<string> fileList, List<string> folderList)
        {
            // Compared with DragDropDownload, this version skips the trash check, the UseDownload
            // setting, the point-cost check and the final low-balance check.
            ApplicationData.Instance.memoFilter = GetMemoFilter();

            //ドラッグ&ドロップのプロセスID取得
            IntPtr hWnd = Utility.NativeMethods.WindowFromPoint(System.Windows.Forms.Cursor.Position);
            uint processID = 0;
            // processID stays 0 if the call finds no process, and the drop is then treated as
            // going to another process.
            Utility.NativeMethods.GetWindowThreadProcessId(hWnd, out processID);

            //自プロセスならドロップ動作をしない
            if (processID != mypid)
            {
                //カーソル変更
                IntPtr hcur = Class_fuc.SetCousorWait();

                toolStripStatusLabel_state.Text = Class_MSG.msgLst.MakeDownload;
                try
                {
                    Application.DoEvents();
                    string path = Class_info.TreioCloud_tmp() + "\\" + _AcountID;//ドロップ先

                    //合計サイズ取得
                    List<Val_LViewFile> fileList_lst = Get_ListFiles_selectFile(true);
                    List<Val_LViewFile> folderList_lst = Get_ListFiles_selectFolder(true);
                    Class_fuc.DownloadTotalSize = 0;

                    totalDownloadSize = 0;

                    foreach (Val_LViewFile val in fileList_lst)
                        totalDownloadSize += val.FileSize;
                    foreach (Val_LViewFile val in folderList_lst)
                        GetFolderFileSize(val.FoldeID, ref totalDownloadSize);
                    if (Drop_Folder_lst.Count > 0)//親フォルダの取得
                        GetFolderFileSize(Drop_Folder_lst[0], ref totalDownloadSize);

                    progressBar.Visible = false;
                    progressBar.Value = 0;
                    progressBar.Style = ProgressBarStyle.Marquee;
                    labelUpload.Text = Properties.Resources.msg_Downloading2;
                    labelUpload.Visible = true;
                    button_serverDownload.Enabled = false;
                    contextMenuStrip_list.Enabled = false;
                    contextMenuStrip_tree.Enabled = false;

                    Application.DoEvents();

                    Class_fuc.DownloadSize = 0;
                    startDownload = true;
                    DownloadSize = 0;

                    Class_fuc._WebApi.CancelDownload = false;
                    Class_fuc._WebApi.NoticeDownload = new TCWebAPI.WebApi.NotifyDownloadFunc(this.showProgress);

                    DownloadFileRawData(path, fileList, folderList);

                    FinishDownload();
                    EndViewerSavePdf();
                }
                catch (Exception ex)
                {
                    FinishDownload();
                    MessageBox.Show(this, ex.Message + "\n" + Properties.Resources.msg_TryAgain, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                finally
                {
                    //カーソル元に戻す
                    Utility.NativeMethods.SetCursor(hcur);
                }
            }
        }

        private void InvokeCheckPoint100Under()
        {
            // Off the UI thread the check is marshalled with Invoke, which waits until it finishes
            // on the UI thread.
            if (this.InvokeRequired)
            {
                var d = new CheckPoint100UnderDelegate(CheckPoint100Under);
                this.Invoke(d);
                return;
            }
            CheckPoint100Under();
        }

        private void CheckPoint100Under()
        {
            //ポイント100以下になったかチェック
            if (Class_fuc.CheckPoint100Under())
            {
                listBox_info_infomation.Items.Clear();
                listBox_info_infomation.Items.Add(Properties.Resources.RemainingPointWarning + " " + Class_fuc._WebApi.Domain.RemainingPoint().ToString());
            }
        }

        /// <summary>
        /// 表示用変数表示タイマー
        /// </summary>
        private void timerCheckInHookMsg_Tick(object sender, EventArgs e)
        {
            // The shortage flag takes priority: it is cleared, the timer is stopped and the
            // message is shown; a warning flag set at the same time stays set until the timer is
            // enabled again.
            if (checkInHookMsg)
            {
                checkInHookMsg = false;
                timerCheckInHookMsg.Enabled = false;
                MessageBox.Show(this, Properties.Resources.PripaidPointOver, this.Text, MessageBoxButtons.OK,                   MessageBoxIcon.Exclamation);
                return;
            }
            // The remaining-points warning is shown once per flag and skipped entirely when the
            // DontShowRemaining setting is on.
            if (checkInHookWarnMsg)
            {
                checkInHookWarnMsg = false;
                timerCheckInHookMsg.Enabled = false;
                if (!Properties.Settings.Default.DontShowRemaining)
                {
                    //「今後このメッセージを表示しない」メッセージボックス
                    Utility.NativeMethods.SHMessageBoxCheck(
                        this.Handle,                //親ウィンドウのハンドルを指定する
                        Properties.Resources.RemainingPointWarning + " " + Class_fuc._WebApi.Domain.RemainingPoint().ToString(),
                        this.Text,
                        Utility.NativeMethods.MB_OK | Utility.NativeMethods.MB_ICONWARNING,
                        Utility.NativeMethods.IDOK,
                        "{F73FA197-1CF4-4003-8C4B-6FD646900D53}");
                }
                return;
            }
        }

        /// <summary>
        /// ファイルコピー
        /// </summary>
        private void toolStripMenuItem_fileCopy_Click(object sender, EventArgs e)
        {
            // The copy runs first, while focusedFolderID and the drag lists still hold the pending
            // selection; they are cleared only after it returns, so each pending selection is used
            // once.
            SetDragCopyToMove(true);

            this.focusedFolderID = "";
            Drag_FileID_lst = new List<string>();
            Drag_FolderID_lst = new List<string>();

            //フォルダ一覧
            for (int i = 0; i < listView_cloud.Items.Count; i++)
            {
                // Every list item's background goes back to the normal colour, but the text colour
                // is reset only when it still has the hover colour, so other text colours stay.
                listView_cloud.Items[i].BackColor = Class_MSG.msgLst.hoverOutColor();
                if (listView_cloud.Items[i].ForeColor == Class_MSG.msgLst.hoverInForeColor())
                    listView_cloud.Items[i].ForeColor = Class_MSG.msgLst.hoverOutForeColor();
            }

            // ツリー上の背景色も戻す
            List<TreeNode> nodes = Class_fuc.get_allNode(treeView_cloud.Nodes);
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].BackColor = Class_MSG.msgLst.hoverOutColor();
                if (nodes[i].ForeColor == Class_MSG.msgLst.hoverInForeColor())
                    nodes[i].ForeColor = Class_MSG.msgLst.hoverOutForeColor();
            }
        }

        /// <summary>
        /// ファイル移動
        /// </summary>
        private void toolStripMenuItem_fileMove_Click(object sender, EventArgs e)
        {
            // Same order as the copy handler: the move runs before the pending selection is
            // cleared.
            SetDragCopyToMove(false);

            this.focusedFolderID = "";
            Drag_FileID_lst = new List<string>();
            Drag_FolderID_lst = new List<string>();

            //フォルダ一覧
            for (int i = 0; i < listView_cloud.Items.Count; i++)
            {
                listView_cloud.Items[i].BackColor = Class_MSG.msgLst.hoverOutColor();
                if (listView_cloud.Items[i].ForeColor == Class_MSG.msgLst.hoverInForeColor())
                    listView_cloud.Items[i].ForeColor = Class_MSG.msgLst.hoverOutForeColor();
            }

            // ツリー上の背景色も戻す
            List<TreeNode> nodes = Class_fuc.get_allNode(treeView_cloud.Nodes);
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].BackColor = Class_MSG.msgLst.hoverOutColor();
                if (nodes[i].ForeColor == Class_MSG.msgLst.hoverInForeColor())
                    nodes[i].ForeColor = Class_MSG.msgLst.hoverOutForeColor();
            }
        }

        /// <summary>
        /// ファイルコピー・移動取り消し
        /// </summary>
        private void toolStripMenuItem_fileCancel_Click(object sender, EventArgs e)
        {
            // Cancel clears the pending selection and highlight without calling SetDragCopyToMove,
            // so nothing reaches the server.
            this.focusedFolderID = "";
            Drag_FileID_lst = new List<string>();
            Drag_FolderID_lst = new List<string>();

            //フォルダ一覧
            for (int i = 0; i < listView_cloud.Items.Count; i++)
            {
                listView_cloud.Items[i].BackColor = Class_MSG.msgLst.hoverOutColor();
                if (listView_cloud.Items[i].ForeColor == Class_MSG.msgLst.hoverInForeColor())
                    listView_cloud.Items[i].ForeColor = Class_MSG.msgLst.hoverOutForeColor();
            }

            // ツリー上の背景色も戻す
            List<TreeNode> nodes = Class_fuc.get_allNode(treeView_cloud.Nodes);
            for (int i = 0; i < nodes.Count; i++)
            {
                nodes[i].BackColor = Class_MSG.msgLst.hoverOutColor();
                if (nodes[i].ForeColor == Class_MSG.msgLst.hoverInForeColor())
                    nodes[i].ForeColor = Class_MSG.msgLst.hoverOutForeColor();
            }
        }

        /// <summary>
        /// ファイル・フォルダ削除
        /// </summary>
        private void DeleteFile(bool dispConfMessage
            , List<Val_LViewFile> listfile_lst)
        {
            //プロジェクトID
            string ProjectID = Class_fuc.GetProjectID();

            // With no selected node the ?. and ?? give an empty string and the else branch warns
            // that no folder is selected.
            string selectPath = treeView_cloud.SelectedNode?.FullPath ?? "";

            //ファイル
            if (!string.IsNullOrEmpty(selectPath))
            {
                bool folderType = true;
                string treeType = "";
                //ツリー上で選択しているフォルダIDの取得

                string folder_ID = GetSelectFolderID(ref folderType, ref treeType);

                if (folderType)
                {
                    //情報表示用
                    List<string> fNMLst = new List<string>();//ファイル名
                    List<string> fIDLst = new List<string>();//フォルダID

                    foreach (Val_LViewFile val in listfile_lst)
                    {
                        string tmpPath = val.FilePath;
                        // Only NEW entries go to the server, by file name without extension paired
                        // with the folder ID; "C:\work\plan.docx" becomes "plan".
                        if (val.FState_flg == ListViewFileState.NEW)
                        {
                            string fileName = Path.GetFileNameWithoutExtension(tmpPath);
                            fNMLst.Add(fileName);
                            fIDLst.Add(folder_ID);
                        }
                        else if (val.FState_flg == ListViewFileState.ERROR)
                        {
                            // ERROR entries are removed from the local wait list by their existing
                            // path and never sent to the server delete.
                            fIDLst.Add(folder_ID);
                            int find_idx = waitFile_lst.FindIndex(x => x.ExistsFilePath == tmpPath);
                            if (find_idx >= 0)
                            {
                                waitFile_lst.RemoveAt(find_idx);
                            }
                        }
                        else if (val.FState_flg == ListViewFileState.NONE || val.FState_flg == ListViewFileState.JPEGERROR ||
                            val.FState_flg == ListViewFileState.EXCELERROR || val.FState_flg == ListViewFileState.WORDERROR || val.FState_flg == ListViewFileState.POWERPOINTERROR)
                        {
                            // NONE and the conversion-error states are removed from noneFile_lst
                            // by matching ExistsFilePath to the list item's path.
                            int find_idx = noneFile_lst.FindIndex(x => x.ExistsFilePath == tmpPath);
                            if (find_idx >= 0)
                            {
                                noneFile_lst.RemoveAt(find_idx);
                            }
                        }
                        else if (val.FState_flg == ListViewFileState.NotFind)
                        {
                            int find_idx = waitFile_lst.FindIndex(x => x.ExistsFilePath == tmpPath);
                            if (find_idx >= 0)
                            {
                                waitFile_lst.RemoveAt(find_idx);
                            }
                        }
                    }

                    //キャンセルのみ実行しない
                    if (fNMLst.Count > 0)
                    {
                        string err_str = "";
                        DialogResult result;
                        // Passing false skips the confirmation and deletes as if the user had
                        // answered Yes.
                        if (dispConfMessage)
                        {
                            result = MessageBox.Show(this, Properties.Resources.msg_delete_file,
                                this.Text, MessageBoxButtons.YesNo);
                        }
                        else
                        {
                            result = DialogResult.Yes;
                        }
                        if (result == DialogResult.Yes)
                        {
                            //DBのファイル削除
                            bool DB_flg = Class_fuc.Set_DeleteFile(ProjectID, fNMLst, fIDLst, ref err_str);
                            ApplicationData.Instance.CreateDocumentList(ApplicationData.Instance.SelectProjectID);
                            string err_mess = err_str;
                            if (!DB_flg)
                                err_mess = Properties.Resources.msg_FaliedDelete + err_str;
                            // The result box appears only when confirmation was requested, while a
                            // failure always also shows the exclamation box.
                            if (dispConfMessage)
                            {
                                MessageBox.Show(this, err_mess, this.Text, MessageBoxButtons.OK, MessageBoxIcon.None);
                            }
                            if (!DB_flg)
                            {
                                MessageBox.Show(this, err_mess, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                    }
                }
                else
                {
                    foreach (Val_LViewFile listfile in listfile_lst)
                    {
                        if (listfile.FState_flg == ListViewFileState.NONE || listfile.FState_flg == ListViewFileState.JPEGERROR ||
                            listfile.FState_flg == ListViewFileState.EXCELERROR || listfile.FState_flg == ListViewFileState.WORDERROR || listfile.FState_flg == ListViewFileState.POWERPOINTERROR)
                        {
                            // In this branch list entries are matched on UpFilePath rather than
                            // ExistsFilePath.
                            int find_idx = noneFile_lst.FindIndex(x => x.UpFilePath == listfile.FilePath);
                            if (find_idx >= 0)
                            {
                                noneFile_lst.RemoveAt(find_idx);
                            }
                        }
                    }
                }
            }
            else
            {
                string warn_str;

                warn_str = Class_MSG.msgLst.err_selectFolder;
                MessageBox.Show(this, warn_str);
            }
        }

        /// <summary>
        /// ファイル・フォルダ削除（ビューワパネル）
        /// </summary>
        private void DeleteFileDelivery()
        {
            //プロジェクトID
            string ProjectID = Class_fuc.GetProjectID();

            string selectPath = treeView_cloud.SelectedNode?.FullPath ?? "";

            //ファイル
            if (!string.IsNullOrEmpty(selectPath))
            {
                // Unlike DeleteFile, the selection is read here rather than passed in, and the
                // confirmation is always shown.
                var listfiles = Get_ListFiles_selectFile(false);

                bool folderType = true;
                string treeType = "";
                //ツリー上で選択しているフォルダIDの取得

                string folder_ID = GetSelectFolderID(ref folderType, ref treeType);

                if (folderType)
                {
                    //情報表示用
                    List<string> fileIdList = new List<string>();//ファイルID
                    List<string> folderIdList = new List<string>();//フォルダID

                    foreach (Val_LViewFile val in listfiles)
                    {
                        var tmpPath = val.FilePath;
                        // Delivery deletes identify NEW files by FileId, paired with the selected
                        // folder ID.
                        if (val.FState_flg == ListViewFileState.NEW)
                        {
                            folderIdList.Add(folder_ID);
                            fileIdList.Add(val.FileId);
                        }
                        else if (val.FState_flg == ListViewFileState.ERROR)
                        {
                            int find_idx = waitFile_lst.FindIndex(x => x.ExistsFilePath == tmpPath);
                            if (find_idx >= 0)
                            {
                                waitFile_lst.RemoveAt(find_idx);
                            }
                        }
                        else if (val.FState_flg == ListViewFileState.NONE)
                        {
                            // NONE entries are removed from the raw-data pending list, not from
                            // noneFile_lst; the conversion-error states are not handled here.
                            int find_idx = noneFileListRawData.FindIndex(x => x.ExistsFilePath == tmpPath);
                            if (find_idx >= 0)
                            {
                                noneFileListRawData.RemoveAt(find_idx);
                            }
                        }
                        else if (val.FState_flg == ListViewFileState.NotFind)
                        {
                            int find_idx = waitFile_lst.FindIndex(x => x.ExistsFilePath == tmpPath);
                            if (find_idx >= 0)
                            {
                                waitFile_lst.RemoveAt(find_idx);
                            }
                        }
                    }

                    // Without a NEW file nothing is sent and no dialog is shown.
                    if (fileIdList.Count > 0)
                    {
                        string err_str = "";
                        if (MessageBox.Show(this, Properties.Resources.msg_delete_file,
                            this.Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            //DBのファイル削除
                            bool DB_flg = Class_fuc.Set_DeleteFileDelivery(fileIdList, folderIdList, TerioRawData.ManageMode.None, ref err_str);
                            ApplicationData.Instance.CreateDocumentList(ApplicationData.Instance.SelectProjectID);
                            string err_mess = err_str;
                            // After a confirmed delete a box is always shown; on failure it
                            // carries the failure prefix, the error and the try-again text, and on
                            // success the error string as returned.
                            if (!DB_flg)
                                err_mess = Properties.Resources.msg_FaliedDelete + err_str + "\n" + Properties.Resources.msg_TryAgain;
                            MessageBox.Show(this, err_mess, this.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.None);
                        }
                    }
                }
                else
                {
                    foreach (Val_LViewFile listfile in listfiles)
                    {
                        if (listfile.FState_flg == ListViewFileState.NONE)
                        {
                            int find_idx = noneFileListRawData.FindIndex(x => x.UpFilePath == listfile.FilePath);
                            if (find_idx >= 0)
                            {
                                noneFileListRawData.RemoveAt(find_idx);
                            }
                        }
                    }
                }
            }
            else
            {
                string warn_str;

                // No node is selected, so the user is told to select a folder and nothing is
                // deleted.
                warn_str = Class_MSG.msgLst.err_selectFolder;
                MessageBox.Show(this, warn_str);
            }
        }
    }
}
