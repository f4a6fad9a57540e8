/*
 * Handles the main window's list and viewer layouts, adding files to the selected cloud folder,
 * and saving selected cloud files and folders to a local folder. For a save, ShowDialog_saveFile
 * sums the expected size, shows the progress UI and starts BackgroudDownload on a thread-pool
 * thread through BeginInvoke. The web API reports progress through showProgress, which marshals
 * each amount to the UI thread, where ProgressDownload turns the running total into a percentage.
 * When the worker returns, FinishDownload(IAsyncResult) reads its error code and routes to
 * EndDownload, DownloadError or DownloadFailed, each of which ends in the parameterless
 * FinishDownload UI reset. Downloads pass through a per-account temporary folder, which
 * BackgroudDownload deletes afterwards.
 */
using SpreadsheetLight;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Linq.Expressions;
using System.Management;
using System.Runtime.CompilerServices;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Web;
using System.Runtime;
using Microsoft.VisualBasic;
using TCWebAPI;
using BMPCanvas;

namespace DalroVik
{
	public partial class Form_main : Form
	{
		/// <summary>
		/// Applies a list mode to the combo box, the mode button, the ListView and two parallel
		/// menu sets. In each set the active item is marked Indeterminate and every other item is
		/// Unchecked. Any mode besides list, icon, thumbnail and contents falls to the default
		/// branch and is stored as details.
		/// </summary>
		private void SetListMode(FileListViewMode listViewMode_)
		{
			switch (listViewMode_)
			{
				case FileListViewMode.list:
				comboBox_listviewMode.SelectedIndex = 1;
				button_listviewMode.ImageIndex = 1;
				listView_cloud.View = System.Windows.Forms.View.List;
				listView_cloud.OwnerDraw = false;
				toolStripMenuItem_listmode_detailed.CheckState = System.Windows.Forms.CheckState.Unchecked;
				toolStripMenuItem_listmode_list.CheckState = System.Windows.Forms.CheckState.Indeterminate;
				toolStripMenuItem_listmode_icon.CheckState = System.Windows.Forms.CheckState.Unchecked;
				toolStripMenuItem_listmode_thumbnail.CheckState = System.Windows.Forms.CheckState.Unchecked;
				toolStripMenuItem_listmode_contents.CheckState = System.Windows.Forms.CheckState.Unchecked;

				ToolStripMenuItem_list_listMode_details.CheckState = System.Windows.Forms.CheckState.Unchecked;
				ToolStripMenuItem_list_listMode_list.CheckState = System.Windows.Forms.CheckState.Indeterminate;
				ToolStripMenuItem_list_listMode_icon.CheckState = System.Windows.Forms.CheckState.Unchecked;
				ToolStripMenuItem_list_listMode_thumbnail.CheckState = System.Windows.Forms.CheckState.Unchecked;
				ToolStripMenuItem_list_listMode_contents.CheckState = System.Windows.Forms.CheckState.Unchecked;
				break;
				case FileListViewMode.icon:
				// Thumbnail shares the icon branch: the ListView shows LargeIcon, and the icon
				// menu items are marked rather than the thumbnail ones.
				case FileListViewMode.thumbnail:
				comboBox_listviewMode.SelectedIndex = 3;
				button_listviewMode.ImageIndex = 2;
				listView_cloud.View = System.Windows.Forms.View.LargeIcon;
				listView_cloud.OwnerDraw = false;
				toolStripMenuItem_listmode_detailed.CheckState = System.Windows.Forms.CheckState.Unchecked;
				toolStripMenuItem_listmode_list.CheckState = System.Windows.Forms.CheckState.Unchecked;
				toolStripMenuItem_listmode_icon.CheckState = System.Windows.Forms.CheckState.Indeterminate;
				toolStripMenuItem_listmode_thumbnail.CheckState = System.Windows.Forms.CheckState.Unchecked;
				toolStripMenuItem_listmode_contents.CheckState = System.Windows.Forms.CheckState.Unchecked;

				ToolStripMenuItem_list_listMode_details.CheckState = System.Windows.Forms.CheckState.Unchecked;
				ToolStripMenuItem_list_listMode_list.CheckState = System.Windows.Forms.CheckState.Unchecked;
				ToolStripMenuItem_list_listMode_icon.CheckState = System.Windows.Forms.CheckState.Indeterminate;
				ToolStripMenuItem_list_listMode_thumbnail.CheckState = System.Windows.Forms.CheckState.Unchecked;
				ToolStripMenuItem_list_listMode_contents.CheckState = System.Windows.Forms.CheckState.Unchecked;
				break;
				case FileListViewMode.contents:
				comboBox_listviewMode.SelectedIndex = 4;
				button_listviewMode.ImageIndex = 4;
				// Contents mode is drawn by the form's own handlers, so OwnerDraw is turned on
				// before the view switches to Tile.
				listView_cloud.OwnerDraw = true;					// ownerを有効
				listView_cloud.TileSize = new Size(listView_cloud.Size.Width - 25, 100);
				listView_cloud.View = System.Windows.Forms.View.Tile;	// view切り替え
				// TileSize is assigned both before and after the switch to Tile, so the tile is 25
				// pixels narrower than the ListView and 100 high; a 625-wide list gives 600 by 100
				// tiles.
				listView_cloud.TileSize = new Size(listView_cloud.Size.Width - 25, 100);
				toolStripMenuItem_listmode_detailed.CheckState = System.Windows.Forms.CheckState.Unchecked;
				toolStripMenuItem_listmode_list.CheckState = System.Windows.Forms.CheckState.Unchecked;
				toolStripMenuItem_listmode_icon.CheckState = System.Windows.Forms.CheckState.Unchecked;
				toolStripMenuItem_listmode_thumbnail.CheckState = System.Windows.Forms.CheckState.Unchecked;
				toolStripMenuItem_listmode_contents.CheckState = System.Windows.Forms.CheckState.Indeterminate;

				ToolStripMenuItem_list_listMode_details.CheckState = System.Windows.Forms.CheckState.Unchecked;
				ToolStripMenuItem_list_listMode_list.CheckState = System.Windows.Forms.CheckState.Unchecked;
				ToolStripMenuItem_list_listMode_icon.CheckState = System.Windows.Forms.CheckState.Unchecked;
				ToolStripMenuItem_list_listMode_thumbnail.CheckState = System.Windows.Forms.CheckState.Unchecked;
				ToolStripMenuItem_list_listMode_contents.CheckState = System.Windows.Forms.CheckState.Indeterminate;
				break;
				default:
				// The parameter is rewritten so that _listviewMode below stores details for any
				// unmatched value.
				listViewMode_ = FileListViewMode.details;
				comboBox_listviewMode.SelectedIndex = 0;
				button_listviewMode.ImageIndex = 0;
				listView_cloud.View = System.Windows.Forms.View.Details;
				listView_cloud.OwnerDraw = false;
				toolStripMenuItem_listmode_detailed.CheckState = System.Windows.Forms.CheckState.Indeterminate;
				toolStripMenuItem_listmode_list.CheckState = System.Windows.Forms.CheckState.Unchecked;
				toolStripMenuItem_listmode_icon.CheckState = System.Windows.Forms.CheckState.Unchecked;
				toolStripMenuItem_listmode_thumbnail.CheckState = System.Windows.Forms.CheckState.Unchecked;
				toolStripMenuItem_listmode_contents.CheckState = System.Windows.Forms.CheckState.Unchecked;
				ToolStripMenuItem_list_listMode_details.CheckState = System.Windows.Forms.CheckState.Indeterminate;
				ToolStripMenuItem_list_listMode_list.CheckState = System.Windows.Forms.CheckState.Unchecked;
				ToolStripMenuItem_list_listMode_icon.CheckState = System.Windows.Forms.CheckState.Unchecked;
				ToolStripMenuItem_list_listMode_thumbnail.CheckState = System.Windows.Forms.CheckState.Unchecked;
				ToolStripMenuItem_list_listMode_contents.CheckState = System.Windows.Forms.CheckState.Unchecked;
				break;
			}
			_listviewMode = listViewMode_;

			// Every mode except details reloads the list for the selected tree node by its full
			// path and then attaches thumbnails; details only switches the view.
			if (_listviewMode != FileListViewMode.details)
			{
				if (treeView_cloud.SelectedNode != null)
				{
					string selectTreeNodePath = this.treeView_cloud.SelectedNode.FullPath;

					if (!string.IsNullOrEmpty(selectTreeNodePath))
					{
						this.ReSelect_TreeCloud(selectTreeNodePath, "", "", false);
					}
				}
				this.AttachThumbnail(false);
			}
		}
		/// <summary>
		/// Switches between the split, full-viewer and closed layouts by collapsing panels of the
		/// two split containers. Painting is suspended during the change so the intermediate
		/// layouts are not drawn.
		/// </summary>
		private void view_viewer(ViewerMode viewMode)
		{
			const int WM_SETREDRAW = 11;
			// WM_SETREDRAW with wParam 0 stops the window from painting until the matching call
			// with 1 at the end of this method.
			Utility.NativeMethods.SendMessage(this.Handle, WM_SETREDRAW, 0, 0);
			Application.DoEvents();
			switch (viewMode)
			{
                case ViewerMode.Split:
					panel_main_top.Visible = true;
					panel_main_top2.Visible = true;
					if (Class_info.viewer_flg)
					{
						panel_main_bottom_viewer_top.Visible = true;
					}
					else
					{
						panel_main_bottom_viewer_top.Visible = false;
					}
					button_viewOPCL.ImageIndex = 7;
					splitContainer_topAndButtom.Panel1Collapsed = false;
					splitContainer_topAndButtom.Panel2Collapsed = false;
					splitContainer_treelistAndViewer.Panel1Collapsed = false;
					splitContainer_treelistAndViewer.Panel2Collapsed = false;
					(this.button_fullViewer).Text = Class_MSG.msgLst.ButtonTxt_FullViewer;
					if (Class_info.viewer_flg)
					{
						button_viewHV.Visible = true;
					}
					pdfView1.SetScreenAll(false);
					break;
                // The full viewer hides the top panels, the lower half of the outer splitter and
                // the tree/list half, leaving only the viewer. button_viewOPCL keeps the image it
                // had.
                case ViewerMode.Full:
					panel_main_top.Visible = false;
					panel_main_top2.Visible = false;
					panel_main_bottom_viewer_top.Visible = true;
					splitContainer_topAndButtom.Panel1Collapsed = false;
					splitContainer_topAndButtom.Panel2Collapsed = true;
					splitContainer_treelistAndViewer.Panel1Collapsed = true;
					splitContainer_treelistAndViewer.Panel2Collapsed = false;
					(this.button_fullViewer).Text = Class_MSG.msgLst.ButtonTxt_FullViewer_return;
					button_viewHV.Visible = false;
					break;
				// Any value besides Split and Full closes the viewer: the PDF view is cleared, the
				// viewer half collapses, and Off is stored in _viewerViewMode.
				default:
					viewMode = ViewerMode.Off;
					this.pdfView1.Clear();
					panel_main_top.Visible = true;
					panel_main_top2.Visible = true;
					button_viewOPCL.ImageIndex = 6;
					splitContainer_treelistAndViewer.Panel1Collapsed = false;
					splitContainer_treelistAndViewer.Panel2Collapsed = true;
					splitContainer_topAndButtom.Panel1Collapsed = false;
					splitContainer_topAndButtom.Panel2Collapsed = false;
					(this.button_fullViewer).Text = Class_MSG.msgLst.ButtonTxt_FullViewer;
					if (Class_info.viewer_flg)
					{
						button_viewHV.Visible = true;
					}
					pdfView1.SetScreenAll(false);
					break;
			}
			_viewerViewMode = viewMode;
			// Painting is re-enabled, but nothing repainted while it was off, so every child
			// control is refreshed explicitly.
			Utility.NativeMethods.SendMessage(this.Handle, WM_SETREDRAW, 1, 0);
			RedrawControl(this);
		}
        /// <summary>
        /// Refreshes each descendant of top depth-first, parent before its children. top itself is
        /// not refreshed.
        /// </summary>
        private void RedrawControl(Control top)
        {
            foreach (Control control in top.Controls)
            {
                control.Refresh();
                RedrawControl(control);
            }
        }
		/// <summary>
		/// Lets the user pick one or more local files and adds them under the selected tree node.
		/// GetSelectFolderID decides through its ref flag whether adding is allowed here and
		/// supplies the refusal message.
		/// </summary>
		protected void ShowDialog_cloudFile()
		{
			bool canActionflg = true;
			string actionMsg = "";
			//ファイルの追加メソッドの実行ができるか
			string addRoot = this.GetSelectFolderID(ref canActionflg, ref actionMsg);
			if (canActionflg)
			{
				OpenFileDialog Dialog1 = new OpenFileDialog();
				Dialog1.Filter = Class_MSG.msgLst.Dialog_FileAdd_Filtter();
				Dialog1.Title = Class_MSG.msgLst.Dialog_FileAdd_Title;
				Dialog1.Multiselect = true;
				if (Dialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					// The files go to the selected node's full tree path. The list is then rebuilt
					// and the button states recomputed so that the new files appear.
					this.NewFile(treeView_cloud.SelectedNode.FullPath, Dialog1.FileNames.ToArray());
					View_List();
					this.upButtonEnabled();
				}
			}
			else
			{
				MessageBox.Show(this, actionMsg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Same flow as ShowDialog_cloudFile; only the dialog's file filter comes from a different
		/// resource.
		/// </summary>
		protected void ShowDialog_cloudFileDelivery()
		{
			bool canActionflg = true;
			string actionMsg = "";
			//ファイルの追加メソッドの実行ができるか
			string addRoot = this.GetSelectFolderID(ref canActionflg, ref actionMsg);
			if (canActionflg)
			{
				OpenFileDialog Dialog1 = new OpenFileDialog();
				Dialog1.Filter = DalroVik.Properties.Resources.DialogFileAddFiltterDelivery;
				Dialog1.Title = Class_MSG.msgLst.Dialog_FileAdd_Title;
				Dialog1.Multiselect = true;
				if (Dialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					this.NewFile(treeView_cloud.SelectedNode.FullPath, Dialog1.FileNames.ToArray());
					View_List();
					this.upButtonEnabled();
				}
			}
			else
			{
				MessageBox.Show(this, actionMsg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Adds to totalSize_ the sizes of files in the local project entries whose folder path is
		/// empty or equals folderPath_. The total is not reset, so the caller can accumulate over
		/// several folders.
		/// </summary>
		private void GetFolderFileSize(string folderPath_, ref long totalSize_)
		{
			// Entries store paths with forward slashes, so "a\\b" is compared as "a/b". Only that
			// exact folder matches, not its subfolders.
			string drillDownFolderPath = folderPath_.Replace("\\", "/");
			List<Class_fuc.FolTUFile> localFolderList = new List<Class_fuc.FolTUFile>();

			foreach (Class_fuc.FolTUFile localFolder in Class_fuc.localProject.FolTUFile_lst.FindAll(
						s => string.IsNullOrEmpty(s.FolPath) || // ルートフォルダ(FolPath=="")又はフォルダとドキュメントが存在する
						s.FolPath == drillDownFolderPath
			))
			{
				foreach (TCWebAPI.TerioUserFile alravioUserFile in localFolder.TUFile_lst)
				{
					long dwFileSize;
					// BaseSize is text. A value such as "1024" adds 1024, and anything that does
					// not parse as a long is skipped.
					if (long.TryParse(alravioUserFile.BaseSize, out dwFileSize))
					{
						totalSize_ += dwFileSize;
					}
				}
			}
		}
		/// <summary>
		/// Checks the point cost of the selected items, asks for a destination folder, sums the
		/// expected byte count and starts the download on a background thread. The method returns
		/// as soon as the download has started.
		/// </summary>
		public void ShowDialog_saveFile()
		{
            List<string> fileIdlist = new List<string>();
            List<string> folderIdlist = new List<string>();
            // Both selections are gathered before the dialog. Their FilePath values go to the
            // point check and to the worker, and their sizes feed the progress total below.
            List<Class_cls.Val_LViewFile> fileList = Get_ListFiles_selectFile(true);
            List<Class_cls.Val_LViewFile> folderList = Get_ListFiles_selectFolder(true);
            foreach (Class_cls.Val_LViewFile checkFile in fileList)
            {
                fileIdlist.Add(checkFile.FilePath);
			}
            foreach (Class_cls.Val_LViewFile checkFolder in folderList)
            {
                folderIdlist.Add(checkFolder.FilePath);
			}
            // If the point check fails, a warning is shown and nothing is downloaded.
            if (!CheckPointCost(fileIdlist, folderIdlist))
            {
                MessageBox.Show(this, Properties.Resources.PripaidPointOver, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

			using (var dlg = new FolderBrowserDialog())
			{
				dlg.Description = Class_MSG.msgLst.Dialog_FileDown_Title;
				dlg.RootFolder = System.Environment.SpecialFolder.Desktop;
				//新しいフォルダを作成するか
				dlg.ShowNewFolderButton = true;
				if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
				{
					// totalDownloadSize becomes the denominator of the percentage in
					// ProgressDownload, so it is rebuilt from scratch for each download: file
					// sizes directly, and folders through GetFolderFileSize.
					Class_fuc.DownloadTotalSize = 0;
					totalDownloadSize = 0;
					foreach (Class_cls.Val_LViewFile FileItem in fileList)
					{
						totalDownloadSize += FileItem.FileSize;
					}
					foreach (Class_cls.Val_LViewFile folderItem in folderList)
					{
						GetFolderFileSize(folderItem.FolderPath, ref totalDownloadSize);
					}

					// The progress controls are shown, and the download button and both context
					// menus are disabled. FinishDownload shows the menus again, but does not
					// re-enable the button.
					progressBar.Visible = true;
					progressBar.Value = 0;
					progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
					labelUpload.Text = Properties.Resources.msg_Downloading2;
					labelUpload.Visible = true;
					buttonStop.Visible = true;
					button_serverDownload.Enabled = false;
					contextMenuStrip_list.Enabled = false;
					contextMenuStrip_tree.Enabled = false;
					StartViewerSavePdf();
					Application.DoEvents();
					Class_fuc.DownloadSize = 0;

					// ダウンロードを非同期的に実行するデリゲートを作成
					bool canActionflg = true;
					string actionMsg = "";
					var selectFolderID = GetSelectFolderID(ref canActionflg, ref actionMsg);
					startDownload = true;
					DownloadSize = 0;
					// CancelDownload is cleared first so that a cancel left over from an earlier
					// run does not stop this one. NoticeDownload is the callback through which the
					// web API reports downloaded amounts.
					Class_fuc._WebApi.CancelDownload = false;
					Class_fuc._WebApi.NoticeDownload = showProgress;
					// BeginInvoke runs BackgroudDownload on a thread-pool thread and calls
					// FinishDownload(IAsyncResult) on that thread when it returns or throws.
					var task = new DownloadFileDelegate(this.BackgroudDownload);
					AsyncCallback callBack = new AsyncCallback(FinishDownload);
					var asyncResult = task.BeginInvoke(this.treeView_cloud.SelectedNode, selectFolderID, dlg.SelectedPath, fileIdlist, folderIdlist, callBack, null);
				}
			}
		}

		private void showProgress(long downSize)
		{
		   // Called from the download thread. Invoke blocks that thread until the UI thread has
		   // applied the amount, so updates arrive in order.
		   this.Invoke(new ProgressDownloadDelegete(ProgressDownload), downSize);
		}

		/// <summary>
		/// Adds a downloaded amount to the running total and shows the percentage of
		/// totalDownloadSize, capped at 100.
		/// </summary>
		private void ProgressDownload(long downSize_)
		{
			DownloadSize += downSize_;
			// For example, 500,000 of 2,000,000 bytes gives 25, shown as "25%". If the expected
			// total is 0, any positive amount divides to infinity, which the cap turns into 100.
			double progress_ = (double)DownloadSize / (double)totalDownloadSize * 100;
			if (progress_ > 100)
			{
				progress_ = 100;
			}
			// The "###.#" format drops leading zeros and keeps one decimal, so 12.34 shows as
			// "12.3" and 0 shows as an empty number.
			labelUpload.Text = Properties.Resources.msg_Downloading2 + progress_.ToString("###.#") + "%";
            labelUpload.Refresh();
			progressBar.Refresh();

			// 溜まった描画メッセージを処理する
			Utility.NativeMethods.MSG paintMsg = default(Utility.NativeMethods.MSG);
			// At most one pending WM_PAINT is taken from the queue and dispatched per call, so the
			// label can repaint while the handler is still running.
			if (Utility.NativeMethods.PeekMessage(ref paintMsg, 0, Utility.NativeMethods.WM_PAINT, Utility.NativeMethods.WM_PAINT, Utility.NativeMethods.PeekMsgOption.PM_REMOVE))
			{
				Utility.NativeMethods.DispatchMessage(ref paintMsg);
			}
        }

		// 非同期コールバック
		private void FinishDownload(IAsyncResult ar)
		{
			// コントロールはUIスレッドから操作する
			int result;
			try
			{
				// EndInvoke returns BackgroudDownload's error code, or rethrows any exception the
				// worker raised.
				result = ((DownloadFileDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate).EndInvoke(ar);
			}
			catch (Exception)
			{
				// On an exception, DownloadFailed releases the viewer itself, and the point check
				// below is skipped.
				DownloadFailed();
				return;
			}
            // This code runs on the worker thread, so both outcomes are marshalled to the UI
            // thread. Zero means success and any other value is an error code.
            if (result != 0)
            {
                //エラー時
                this.Invoke(new DownloadErrorDelegete(this.DownloadError), result);
            }
            else
            {
                //処理完了時
                this.Invoke(new EndDownloadDelegete(this.EndDownload), result);
            }
			// ビューワーの開放
			EndViewerSavePdf();
			//利用可能ポイント残量メッセージ表示
			InvokeCheckPoint100Under();
        }

        // 終了
		private void EndDownload(int errorCode_) {
			labelUpload.Text = Properties.Resources.downloadEnd;
			this.toolStripStatusLabel_state.Text = Properties.Resources.msg_DownloadEnd;
			this.FinishDownload();
		}

        // エラー時
		private void DownloadError(int errorCode_)
		{
			// CancelDownload is read before FinishDownload clears it, which separates a user
			// cancel from a failure.
			if (Class_fuc._WebApi.CancelDownload)
			{
				this.toolStripStatusLabel_state.Text = Properties.Resources.msg_DownloadDiscontinued;// "ダウンロードを中断しました";
			}
			else
			{
				// A failure shows its code in brackets, for example "(5)" for a return value of 5.
				this.toolStripStatusLabel_state.Text = Properties.Resources.error_Downloading + "(" + errorCode_.ToString() + ")";
			}
			FinishDownload();
		}

        // 終了
		/// <summary>
		/// A download that ended in an exception: the progress dialog, which the download closes only
		/// when it ends normally, is closed, the window restored and a system error shown.
		/// </summary>
		private void DownloadFailed()
		{
			Utility.ProgressDialog.Instance.Close();
			// This runs on the worker thread, so the UI reset, the re-enabled download button and
			// the error box are marshalled to the UI thread.
			this.Invoke(new MethodInvoker(delegate
			{
				FinishDownload();
				button_serverDownload.Enabled = true;
				MessageBox.Show(this, Properties.Resources.MsgSystemError, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}));
			EndViewerSavePdf();
		}

		/// <summary>
		/// Returns the progress controls, context menus, cursor and download flags to idle. Callers
		/// run it on the UI thread. Clearing CancelDownload keeps the next download from starting
		/// already cancelled.
		/// </summary>
		private void FinishDownload()
		{
			labelUpload.Text = "";
			buttonStop.Visible = false;
			startDownload = false;
			progressBar.Visible = false;
			labelUpload.Visible = false;
			Class_fuc._WebApi.CancelDownload = false;
			contextMenuStrip_list.Enabled = true;
			contextMenuStrip_tree.Enabled = true;
			Cursor = Cursors.Default;
		}

		/// <summary>
		/// ドキュメントダウンロード非同期メソッド
		/// 一時フォルダにダウンロードしてから保存先へコピー
		/// </summary>
		/// <param name="selectNode_">選択中のツリーノード</param>
		/// <param name="selectFolderId_">選択中のフォルダID</param>
		/// <param name="selectPath_">ダウンロード先</param>
		/// <param name="selectFileList_">ダウンロードファイルリスト</param>
		/// <param name="selectFolderList_">ダウンロードフォルダリスト</param>
		/// <returns>エラーコード</returns>
		int BackgroudDownload(TreeNode selectNode_, string selectFolderId_, string selectPath_, List<string> selectFileList_, List<string> selectFolderList_)
		{
			int errorCode = 0;
			int errorCode2 = 0;
            // Downloads pass through a folder named after the account under the application's temp
            // root. The finally block below removes it whatever the outcome.
            string tempPath_ = Class_info.TreioCloud_tmp() + "\\" + _AcountID;
			EnvLang langData = new EnvLang();
			langData.getLang();

			// The progress dialog is a shared instance. It is closed here only when no exception
			// occurs; otherwise DownloadFailed closes it.
			Utility.ProgressDialog pDlg = Utility.ProgressDialog.Instance;
			pDlg.Show(this);
			pDlg.Title = Properties.Resources.ApplicationTitle;
			pDlg.Message = Properties.Resources.DuringDownload;

			try
			{
				// The document list is rebuilt for the current project before either pass runs.
				// The file pass comes first, then the folder pass.
				ApplicationData.Instance.CreateDocumentList(Class_fuc.GetProjectID());
				this.DownloadFileBackground(selectPath_, selectFolderId_, tempPath_, selectFileList_, ref errorCode);
				this.DownloadFolderBackground(selectPath_, selectNode_, tempPath_, selectFolderList_, ref errorCode2);

				// One code is returned: the file pass's code, or the folder pass's code when the
				// file pass reported 0.
				if (errorCode != 0 || errorCode2 != 0)
				{
					string errMsg = Class_MSG.msgLst.err_file_download;

					if (errorCode == 0)
					{
						errorCode = errorCode2;
					}
				}
				else
				{
					this.Invoke((MethodInvoker)delegate
					{
						labelUpload.Text = Properties.Resources.msg_DownloadingEnd;
					});
				}

				//プログレスバーを終了状態にして閉じる
				pDlg.Close();
			}
			finally
			{
				try
				{
					// The recursive delete also removes the per-folder subdirectories made by
					// DownloadFolderBackground. A failure here is ignored, so the result code
					// stays the same.
					if (System.IO.Directory.Exists(tempPath_))
					{
						System.IO.Directory.Delete(tempPath_, true);
					}
				}
				catch
				{
					// 一時フォルダ削除エラー禁則
				}
			}
			return errorCode;
		}
		/// <summary>
		/// ファイルをダウンロードして保存フォルダにファイルコピー
		/// </summary>
		/// <param name="selectPath_">保存パス</param>
		/// <param name="selectFolderId_">ダウンロード元フォルダID</param>
		/// <param name="tempPath_">一時フォルダ</param>
		/// <param name="selectFileList_">ダウンロードファイルリスト</param>
		List<string> DownloadFileBackground(string selectPath_, string selectFolderId_, string tempPath_, List<string> selectFileList_, ref int errorCode)
		{
			// Downloads each selected file into tempPath_, renames it to its original document
			// name and copies it to selectPath_. Returns the temp names it handled, and returns an
			// empty list when nothing is selected.
			List<string> createFolder = new List<string>();
			string projectId = Class_fuc.GetProjectID();

			//ファイルのダウンロード
			if (selectFileList_.Count > 0)
			{
				// The full document list maps a downloaded file ID to its original file name.
				List<TerioUserFile> documentLst = Class_fuc.GetDocumentList(null);
				try
				{
					if (!System.IO.Directory.Exists(tempPath_))
					{
						System.IO.Directory.CreateDirectory(tempPath_);
					}
				}
				catch
				{
					// 一時フォルダ作成エラー禁則
				}

				//TUserに紐づくSyncFileリストを取得
				List<SyncFile> sflst = ApplicationData.Instance.CloneSyncFileList().FindAll(s => s.TUserID == ApplicationData.Instance.TUser.TUserID && s.FolderId == selectFolderId_);
				// Only sync records of the current user in the selected folder are used, so a file
				// outside that folder finds no record and is not downloaded.
				foreach (string fileName in selectFileList_)
				{
					List<SyncFile> fileIdsyncLst = new List<SyncFile>();
                    // Each entry's name without its extension is the file ID, so "abc123.pdf" is
                    // matched as "abc123".
                    var fileId_ = Path.GetFileNameWithoutExtension(fileName);
					foreach (SyncFile SF in sflst.FindAll(s => s.Files.FileId == fileId_))
					{
						fileIdsyncLst.Add(SF);
					}

					List<TerioFile> _downstat = new List<TerioFile>();
                    string downPath = "";
                    int apiResult = Class_fuc.ApiDownloadFile(tempPath_, projectId, fileIdsyncLst, ref _downstat, ref downPath, true);
					// errorCode keeps the first failure. -2011 is handled the same way as success
					// here, and the downloaded files are still processed.
					if (errorCode == 0)
					{
						errorCode = apiResult;
					}
					// The whole temp folder is scanned after each download. Files whose name is
					// not in _downstat or not in the document list are deleted without being
					// copied.
					if (apiResult == 0 || apiResult == -2011)
					{
						foreach (string srcFileName in System.IO.Directory.GetFiles(tempPath_))
						{
                            // 対象のファイルの場合
							if (Path.GetExtension(srcFileName).ToLower() != ".jpg" &&
                                Path.GetExtension(srcFileName).ToLower() != ".xml")
                            {
								// .jpg and .xml files are never copied to the destination, but
								// they are still deleted below.
								var alravioFileId = System.IO.Path.GetFileNameWithoutExtension(srcFileName);
								if (_downstat.FindIndex(s => s.FileId == alravioFileId) >= 0)
								{
									//原寸 orgFileName
									TerioUserFile docData = documentLst.Find(s => s.FileId == alravioFileId);

									if (docData != null)
									{
										string fullbmpFileName = tempPath_ + "\\" + System.IO.Path.GetFileName(docData.OrgFileName);
										//FileIDのファイルをrenameする
										if (CloudClass.FileType.PDF != Class_fuc.PermitFILETYPE(System.IO.Path.GetExtension(fullbmpFileName)))
										{
											// Types other than PDF and TIF get ".pdf" appended, so
											// "report.docx" becomes "report.docx.pdf".
											if (CloudClass.FileType.TIF != Class_fuc.PermitFILETYPE(System.IO.Path.GetExtension(fullbmpFileName)))
											{
												fullbmpFileName = fullbmpFileName + ".pdf";
											}
										}
										try
										{
														string destFileName;
											//ファイルの新規作成
											if(ApplicationData.Instance.EditDownload){
												int res;
												// In edit-download mode every target name ends in
												// .pdf, so "scan.tif" becomes "scan.pdf".
												// CopyFileWithAdditional then writes that file from
												// the download.
												if (System.IO.Path.GetExtension(fullbmpFileName).ToUpper() != ".PDF") {
													fullbmpFileName= System.IO.Path.ChangeExtension(fullbmpFileName,"pdf");
												}
												res=CopyFileWithAdditional(srcFileName,fullbmpFileName , Class_info.GetTerioTempFolder(), projectId, docData.FileId);
												// Results 0 and 255 both proceed to the copy. Any
												// other result becomes errorCode, and continue moves
												// to the next temp file, skipping both the copy to
												// the destination and the deletion of this download.
												switch(res){
													case 0 :
			 		 							case 255  :
													break;
													default:
													errorCode = res;
														continue;
												}
											}else{
												System.IO.File.Copy(srcFileName, fullbmpFileName, true);
											}
										
											//上書き保存確認メッセージ
											destFileName = System.IO.Path.Combine(selectPath_, System.IO.Path.GetFileName(fullbmpFileName));
											if (System.IO.File.Exists(fullbmpFileName))
											{
												// The Visual Basic copy shows the Windows progress
												// and overwrite dialogs. With DoNothing, a user
												// cancel does not throw, and the renamed temp file
												// is still deleted.
												Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(fullbmpFileName, destFileName, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);
											}
											//原寸ダウンロード ファイル削除（これを削除しないとゴミが残る）
											System.IO.File.Delete(fullbmpFileName);
											// 戻るリストに保存
											createFolder.Add(fullbmpFileName);
										}
										catch
										{
											// コピーできなかった場合は処理続行
										}
									}
								}
							}
							// Each scanned file is removed after handling, so the next selected
							// file's scan does not see it again.
							try
							{
								System.IO.File.Delete(srcFileName);
							}
							catch
							{
								// 処理続行
							}
						}
					}
				}
			}
			return createFolder;
		}
		/// <summary>
		/// フォルダをダウンロードして保存
		/// </summary>
		/// <param name="selectPath_">保存パス</param>
		/// <param name="selectNode">選択中のツリーノード</param>
		/// <param name="tempPath_">一時フォルダ</param>
		/// <param name="selectFolderList_">フォルダパスリスト</param>
		List<string> DownloadFolderBackground(string selectPath_, TreeNode selectNode, string tempPath_, List<string> selectFolderList_, ref int errorCode)
		{
			// Downloads every selected folder and all of its descendant tree nodes, recreating
			// their layout under selectPath_ with one temp subfolder per node. Returns the
			// top-level temp folders it created.
			List<string> createFolder = new List<string>();

			//フォルダのダウンロード
            if (selectFolderList_.Count > 0)
			{
				string projectId = Class_fuc.GetProjectID();

				List<TerioUserFile> documentLst = Class_fuc.GetDocumentList(null);
				try
				{
					if (!System.IO.Directory.Exists(tempPath_))
					{
						System.IO.Directory.CreateDirectory(tempPath_);
					}
				}
				catch
				{
					// 一時フォルダ作成エラー禁則
				}

				if (selectFolderList_ != null && selectFolderList_.Count > 0)
				{
					List<TreeNode> treeNodeLst = Class_fuc.get_allNode(this.treeView_cloud.Nodes);
					List<TreeNode> downTargetLst = new List<TreeNode>();

					// Folder entries are relative to the tree root. Root "Cloud" with entry "A\\B"
					// matches the node "Cloud/A/B" exactly, and every node whose path begins with
					// "Cloud/A/B/".
					foreach (string selectTreePath in selectFolderList_)
					{
						//選択フォルダとそのサブフォルダを対象とする
						string tempPath = this.treeView_cloud.Nodes[0].Text + "/" + selectTreePath.Replace("\\", "/");
						foreach (TreeNode t in treeNodeLst.FindAll(s => s.FullPath.Replace("\\", "/") == tempPath))
						{
							downTargetLst.Add(t);
						}
						// The trailing slash keeps "Cloud/A/B" from also matching a sibling such
						// as "Cloud/A/BC".
						string treePath_ = this.treeView_cloud.Nodes[0].Text + "/" + selectTreePath.Replace("\\", "/")+"/";
						foreach (TreeNode t in treeNodeLst.FindAll(s => s.FullPath.Replace("\\", "/").IndexOf(treePath_) == 0))
						{
							downTargetLst.Add(t);
						}
					}

                    //選択フォルダパス内に含まれるサブフォルダもダウンロードの対象とする
                    {
                        // Each target's save path is its tree path minus the selected node's path.
                        // With selected "Cloud/A", the node "Cloud/A/B/C" is saved under
                        // selectPath_\B\C.
                        string selected = selectNode.FullPath.Replace("\\", "/" ) + "/";
                        foreach (TreeNode t in downTargetLst)
                        {
                            string temp = t.FullPath.Replace("\\", "/");
                            if (selected == temp+"/")
                            {
                               // If a target is the selected node itself, the base moves up to its
                               // parent, so "Cloud/A" is saved as folder "A". The rebased value
                               // stays in effect for the remaining targets.
                               selected = selectNode.Parent.FullPath.Replace("\\", "/") + "/";
                            }
							temp = temp.Remove(0, selected.Length);

							// The destination folder is created even if nothing in it is
							// downloaded later.
							string savePath = System.IO.Path.Combine(
									selectPath_.Replace("/", "\\"),
									temp.Replace("/", "\\"));
							if (!System.IO.Directory.Exists(savePath))
							{
								System.IO.Directory.CreateDirectory(savePath);
							}

							// A matching temp subfolder keeps each node's downloads apart. If it
							// cannot be created, that node is skipped.
							temp = tempPath_.Replace("\\", "/") + "/" + temp;
                            try
							{
								System.IO.Directory.CreateDirectory(temp);
							}
							catch
							{
								//TEMP領域が不正であればスルー
							}

							if(System.IO.Directory.Exists(temp)) {

								//TUserに紐づくSyncFileリストを取得
								List<SyncFile> sflst = ApplicationData.Instance.CloneSyncFileList().FindAll(s => s.TUserID == ApplicationData.Instance.TUser.TUserID && s.FolderId == t.Name);
								// A node's Name is used as its folder ID to select this user's
								// sync records. _downstat is shared by every file downloaded for
								// the node.
								List<TerioFile> _downstat = new List<TerioFile>();
								string downPath = "";
								foreach (SyncFile sf in sflst)
								{
									//サブフォルダのSyncFileリストの各ファイル単位でダウンロードする
									List<SyncFile> sfdownlst = new List<SyncFile>();
									sfdownlst.Add(sf);
									// ダウンロードは単体でおこなう
									int apiResult = Class_fuc.ApiDownloadFile(temp, projectId, sfdownlst ,ref _downstat ,ref downPath,true);
									if (errorCode == 0) {
										errorCode = apiResult;
									}
									if (apiResult == 0  || apiResult == -2011  ) {
										//返される実体から、ダウンロードしたファイル名のみを抽出
										string[] fileName = System.IO.Directory.GetFiles(temp);
										// Each file found is deleted after handling, including
										// .jpg and .xml. This delete is not in a try, so a failure
										// ends the whole download with an exception that reaches
										// DownloadFailed.
										foreach (string filename in fileName) {
											if (Path.GetExtension(filename).ToLower() != ".jpg" &&
												Path.GetExtension(filename).ToLower() != ".xml")
											{
												var alravioFileId = System.IO.Path.GetFileNameWithoutExtension(filename);
												if (_downstat.FindIndex(s => s.FileId == alravioFileId) >= 0)
												{
													TerioUserFile docData = documentLst.Find(s => s.FileId == alravioFileId);
													if (docData != null)
													{
														//原寸	
														string fullbmpFileName = temp + "\\" + System.IO.Path.GetFileName(docData.OrgFileName);
														//FileNameのファイルをrenameする
														if (CloudClass.FileType.PDF != Class_fuc.PermitFILETYPE(System.IO.Path.GetExtension(fullbmpFileName)))
														{
															if (CloudClass.FileType.TIF != Class_fuc.PermitFILETYPE(System.IO.Path.GetExtension(fullbmpFileName)))
															{
																fullbmpFileName = fullbmpFileName + ".pdf";
															}
														}
														try
														{
															// 保存名
															string destFileName;

															if(ApplicationData.Instance.EditDownload){
																int res;
																// The extension is compared with "PDF" without a
																// dot, so ChangeExtension runs on every name here.
																if (System.IO.Path.GetExtension(fullbmpFileName).ToUpper() != "PDF") 
																{
																	fullbmpFileName = System.IO.Path.ChangeExtension(fullbmpFileName, "pdf");
																}
																res=CopyFileWithAdditional(filename,fullbmpFileName , Class_info.GetTerioTempFolder(), projectId, docData.FileId);
																switch(res){
																	case 0 :
																	case 255  :
																		break;
																	default:
																	errorCode = res;
																		// Any result other than 0 or 255 overwrites
																		// errorCode. The continue skips the copy and this
																		// file's deletion, leaving the file for the finally
																		// block in BackgroudDownload.
																		continue;
																}
																
															}else{
																System.IO.File.Copy(filename, fullbmpFileName, true);
															}
															// Files are saved in the mirrored destination folder
															// of their own tree node.
															destFileName = System.IO.Path.Combine(savePath,
																System.IO.Path.GetFileName(fullbmpFileName));
															//上書き保存確認メッセージ
															//必ずフォルダ選択時指定したパスにダウンロードする
															// コピー
															if (System.IO.File.Exists(fullbmpFileName))
															{
																Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(fullbmpFileName, destFileName, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);
															}
															//原寸ダウンロード ファイル削除（これを削除しないとゴミが残る）
															System.IO.File.Delete(fullbmpFileName);

														}
														catch
														{
															// コピーできなかった場合は処理続行
														}
													}
												}
											}
											// ファイルの削除
											System.IO.File.Delete(filename);
										}
									}
								}
							}
                        }
                    }
                    
					//サブフォルダも含め削除するために一度取得する
					string[] directories = System.IO.Directory.GetDirectories(tempPath_);
					// The top-level temp folders are listed before BackgroudDownload deletes the
					// temp root.
					foreach (string directory in directories)
					{
						createFolder.Add(directory);
					}
				}
			}

            return createFolder;
		}
	}
}
