/*
 * Saves photos from the thumbnail list: to a chosen folder, by dragging them out, or as an xlsx
 * photo album. It also saves the current drawing as a PDF or TIFF, after a prepaid-point check.
 * Every save path reads the PhotoImage objects stored in the Tag of each item in
 * listViewJpegThumb. In photo-and-drawing mode, any photo with a non-empty BlockList is rendered
 * with its drawing through SaveJpegWithDraw instead of being copied. State is shared through the
 * PdfViewData and ApplicationData singletons and through Settings.Default. jpegList/jpegListOrg
 * link the drag start to the mouse hook, and doubleClickFlag links MouseDown to ItemCheck.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Microsoft.VisualBasic.Devices;
using Microsoft.VisualBasic.FileIO;
using Utility;
using DalroVik;
using System.Runtime.InteropServices;
using System.Drawing;
using fol_preview = DalroVik.fol_preview;
using Properties = DalroVik.Properties;


namespace BMPCanvas
{
    public partial class PdfView : UserControl
    {
        /// <summary>
        /// 写真取出し時の保存処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSaveJpeg_Click(object sender, EventArgs e)
        {
            // Becomes true only when the PhotoViewer dialog closes with OK; only then are the
            // folder dialog and CopyJpeg reached.
            bool bExec = false;


            // Returning here skips the Settings.Save call at the end of the handler.
            if (listViewJpegThumb.CheckedItems.Count == 0)
            {
                MessageBox.Show(this, Properties.Resources.SelectedPhotoNotExists, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                return;
            }

            // Set when a checked photo carries drawing blocks and the user accepted the warning.
            // It is used at the end to mark the warning as shown for the session.
            bool isTamperDetection = false;
            // The tamper question is asked only in photo-and-drawing mode and only while the
            // session flag is false; once it is set to true at the end of a save, later
            // extractions skip it.
            if ((PhotoAndDrawing.Checked)
             && (fol_preview.PdfViewData.Instance.OutputTamperDetectionMessage == false))
            {
                foreach (var item in listViewJpegThumb.CheckedItems)
                {
                    BelvoZo.PhotoImage photoImg = (item as ListViewItem).Tag as BelvoZo.PhotoImage;
                    if (photoImg != null)
                    {
                        // The first checked photo with drawing blocks triggers the question. No
                        // cancels the whole extraction; Yes breaks out, so the question is asked
                        // at most once per click.
                        if (photoImg.BlockList.Count > 0)
                        {
                            isTamperDetection = true;

                            //改ざん検知エラーメッセージ表示
                            if (MessageBox.Show(this, Properties.Resources.msg_ConfPhotoTamperingDetection
                                , Properties.Resources.ApplicationTitle     //メッセージボックスタイトル
                                , MessageBoxButtons.YesNo) != DialogResult.Yes)     // YesNoの選択は Yesを標準にしてある.
                            {
                                return;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }


            //選択された写真の取出し方法
            using (var photoViewer = new fol_preview.PhotoViewer())
            {
                // Built from the checked items in list-view order; it becomes the viewer model's
                // photo list.
                List<BelvoZo.PhotoImage> photoList = new List<BelvoZo.PhotoImage>();
                foreach (ListViewItem item in listViewJpegThumb.CheckedItems)
                {
                    photoList.Add(item.Tag as BelvoZo.PhotoImage);
                }

                if (photoList.Count > 0)
                {
                    fol_preview.PhotoViewerModel model = new fol_preview.PhotoViewerModel();
                    model.photoImageList = photoList;
                    try
                    {
                        // The last allocation item is stored by name and parsed
                        // case-insensitively, so "none" parses to None. An empty or unknown name
                        // throws and falls back to None.
                        model.selectDetailItem = (fol_preview.PhotoViewerModel.DetailItem)Enum.Parse(typeof(fol_preview.PhotoViewerModel.DetailItem), Properties.Settings.Default.PhotoAllocationItem, true);
                    }
                    catch
                    {
                        model.selectDetailItem = fol_preview.PhotoViewerModel.DetailItem.None;
                    }
                    // The current display mode from PdfViewData is carried into the viewer model.
                    model.PhotoDispMode = fol_preview.PdfViewData.Instance.PhotoDispMode;

                    photoViewer.photoViewerModel = model;
                    if (photoViewer.ShowDialog(this) == DialogResult.OK)
                    {
                        bExec = true;

                        // The choice is written back by name before CopyJpeg runs, because
                        // CopyJpeg reads PhotoAllocationItem from the settings again for each
                        // photo.
                        Properties.Settings.Default.PhotoAllocationItem = Enum.GetName(typeof(fol_preview.PhotoViewerModel.DetailItem), model.selectDetailItem);
                    }
                }
            }

            if (bExec == true)
            {
                // Not in a using block, so it is disposed explicitly after use.
                FolderBrowserDialog dialog = new FolderBrowserDialog();
                dialog.Description = Class_MSG.msgLst.Dialog_FileDown_Title;
                dialog.RootFolder = Environment.SpecialFolder.Desktop;
                dialog.ShowNewFolderButton = true;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // A false result only shows a failure message; the session tamper flag below
                    // is still set.
                    if (CopyJpeg(dialog.SelectedPath) == false)
                    {
                        MessageBox.Show(this, Properties.Resources.msg_FailPhotoTakuout, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                    }


                    // Reached only after a destination folder was chosen, whether or not the copy
                    // succeeded.
                    if (isTamperDetection == true)
                    {
                        fol_preview.PdfViewData.Instance.OutputTamperDetectionMessage = true;   //一度メッセージを出力したら、セッション中は非表示
                    }
                }

                dialog.Dispose();
                dialog = null;
            }



            // Runs on every path except the empty-selection return, so a changed
            // PhotoAllocationItem is persisted even when the folder dialog is cancelled.
            Properties.Settings.Default.Save();
        }


        /// <summary>
        /// Stages each checked photo in a fixed temp folder, optionally in subfolders named by the
        /// selected detail item, with duplicate names numbered. It then copies the whole staging
        /// tree into a folder named after the drawing and page, and deletes the staging folder. It
        /// returns false if any step throws, and it also deletes the staging folder on failure.
        /// </summary>
        private bool CopyJpeg(string toFilder)
        {
            bool isSuccess = true;

            try
            {

                string destName;
                // Used to replace characters that are not valid in file names with '_' in folder
                // and file names below.
                char[] invalidFileName = Path.GetInvalidFileNameChars();
                string fromName;

                //作業フォルダに作成したファイルをコピー
                List<string> destNameList = new List<string>();
                // One fixed staging path under the user temp folder; the catch block rebuilds the
                // same path because this variable is scoped to the try.
                string photoTempFolder = Path.Combine(Path.GetTempPath(), @"TerioGUI\workPhoto\");
                if (!Directory.Exists(photoTempFolder))
                {
                    Directory.CreateDirectory(photoTempFolder);
                }

                //作業フォルダを作る
                string parentFolder = Path.Combine(toFilder, Path.GetFileNameWithoutExtension(fol_preview.PdfViewData.Instance.PdfViewName) + "_P" + fol_preview.PdfViewData.Instance.PageNo);

                // The destination is the view name without its extension, plus "_P" and the page
                // number, under the chosen folder; for example, "plan.pdf" on page 3 gives
                // "plan_P3".
                if (!Directory.Exists(parentFolder))
                {
                    Directory.CreateDirectory(parentFolder);
                }


                //写真取出し処理
                {
                    ListViewItem nowView;

                    foreach (var item in listViewJpegThumb.CheckedItems)
                    {
                        nowView = item as ListViewItem;

                        BelvoZo.PhotoImage t = nowView.Tag as BelvoZo.PhotoImage;
                        // Items whose Tag is not a PhotoImage are skipped.
                        if (t == null) continue;



                        fromName = (nowView.Tag as BelvoZo.PhotoImage).JpegFullPath;
                        destName = (nowView.Tag as BelvoZo.PhotoImage).PhtoName;


                        // No fallback here: a name that fails to parse throws to the outer catch,
                        // and the method returns false. It relies on the valid enum name written
                        // just before the call.
                        fol_preview.PhotoViewerModel.DetailItem detailItem = (fol_preview.PhotoViewerModel.DetailItem)Enum.Parse(typeof(fol_preview.PhotoViewerModel.DetailItem), Properties.Settings.Default.PhotoAllocationItem, true);


                        string subFullName = "";
                        // Subfolder grouping applies only when PhotoViewerMode is 1. Otherwise
                        // subFullName stays empty and the photo goes straight into the staging
                        // folder.
                        if (Properties.Settings.Default.PhotoViewerMode == 1)
                        {
                            subFullName = fol_preview.PhotoViewerModel.GetDetailItemText(t, detailItem);
                        }

                        string photoWorkFolder = photoTempFolder;
                        if (!string.IsNullOrEmpty(subFullName))
                        {
                            // The yen sign (U+00A5) is replaced first, then every invalid
                            // file-name character; for example, a detail text "A/B" becomes the
                            // folder "A_B".
                            subFullName = new string(subFullName.Select(c => c == '\u00A5' ? '_' : c).ToArray());                   //'99/5/7 第１写真コード変換不具合修正(定義データが壊れる原因となる為,\は使用させない)
                            subFullName = new string(subFullName.Select(c => (invalidFileName.Contains(c) ? '_' : c)).ToArray()); //ファイル名に使用できない文字確認

                            // Photos with the same detail text share one subfolder, created by the
                            // first of them.
                            photoWorkFolder = System.IO.Path.Combine(photoTempFolder, subFullName);
                            if (!Directory.Exists(photoWorkFolder))
                            {
                                Directory.CreateDirectory(photoWorkFolder);
                            }
                        }



                        //全天球画像の場合、ファイル名に指定文字列を付加する
                        if ((Properties.Settings.Default.SphereImageAddEnable) && (t.Extension.Equals("SI")))
                        {
                            // For sphere images (extension "SI"), the configured suffix goes
                            // before the extension; for example, "IMG1.jpg" with suffix "_360"
                            // becomes "IMG1_360.jpg".
                            destName = Path.GetFileNameWithoutExtension(destName) + Properties.Settings.Default.SphereImageAddString + Path.GetExtension(destName);
                        }

                        // Sanitized after the suffix is added, so characters in the suffix are
                        // also replaced.
                        destName = new string(destName.Select(c => (invalidFileName.Contains(c) ? '_' : c)).ToArray()); //ファイル名に使用できない文字確認
                        destName = Path.Combine(photoWorkFolder, destName);



                        //もし上書きされそうなら名前を帰る
                        int count = 2;
                        // The unnumbered path is kept so each retry builds "name (n)" from it, not
                        // from the previous retry.
                        string baseName = destName;
                        // Names are compared case-insensitively against the paths already used in
                        // this call, not against files on disk. Three photos named "a.jpg" in one
                        // folder become "a.jpg", "a (2).jpg" and "a (3).jpg". Equal names in
                        // different subfolders differ by path and do not collide.
                        while (true)
                        {
                            //リスト確認
                            if (destNameList.Find(x => x.ToLower() == destName.ToLower()) == null)
                            {
                                destNameList.Add(destName);
                                break;
                            }


                            // The counter is inserted before the extension and re-rooted in the
                            // same work folder.
                            destName = Path.GetFileNameWithoutExtension(baseName) + " (" + count.ToString() + ")" + Path.GetExtension(baseName);
                            destName = Path.Combine(photoWorkFolder, destName);
                            count++;
                        }



                        //一時フォルダにコピーして、フォルダの最後にまとめて移動する
                        if ((PhotoAndDrawing.Checked) && (t.BlockList.Count > 0))
                        {
                            //図化情報ありで写真出力する場合、赤枠などが付いた写真の保存をする必要がある
                            fol_preview.PdfViewData.Instance.SaveJpegWithDraw(fromName, destName, 80L);
                        }
                        else
                        {
                            // Photos with drawing blocks in photo-and-drawing mode are written by
                            // SaveJpegWithDraw above, with the value 80L. All others are copied
                            // unchanged, overwriting any staged file with the same name.
                            File.Copy(fromName, destName, true);
                        }
                    }

                }


                //一時フォルダから保存先に移す
                try
                {
                    // The Visual Basic FileSystem.CopyDirectory merges the staging tree into the
                    // destination and shows the Windows progress and overwrite dialogs. With
                    // DoNothing, a user cancel does not throw.
                    Computer computer = new Computer();
                    computer.FileSystem.CopyDirectory(photoTempFolder, parentFolder, UIOption.AllDialogs, UICancelOption.DoNothing);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    // A failed final copy only marks failure; the staging folder is still deleted
                    // below.
                    isSuccess = false;
                }
                // Removes the staging folder so that the next call starts from an empty one.
                if (Directory.Exists(photoTempFolder))
                {
                    Directory.Delete(photoTempFolder, true);
                }

            }
            catch (Exception ex)
            {
                // Any earlier exception ends here. The staging folder is removed, and errors
                // during deletion are only written to the console.
                Console.WriteLine(ex.Message);
                isSuccess = false;
                try
                {
                    string workFolder = Path.Combine(Path.GetTempPath(), @"TerioGUI\workPhoto\");
                    if (Directory.Exists(workFolder))
                    {
                        Directory.Delete(workFolder, true);
                    }
                }
                catch (Exception exDel)
                {
                    Console.WriteLine(exDel.Message);
                }
            }


            return isSuccess;
        }


        /// <summary>
        /// Low-level mouse hook callback installed when a drag starts. The FileDrop data names
        /// files in each photo's folder under its photo name, and on the left-button release this
        /// callback writes those files from the originals. It unhooks itself first, so it runs at
        /// most once per drag.
        /// </summary>
        private IntPtr MouseProcPhotoDrop(int nCode, uint wParam, IntPtr lParam)
        {
            // All other mouse messages pass through untouched.
            if (wParam == NativeMethods.WM_LBUTTONUP)
            {
                // フックを削除
                NativeMethods.UnhookWindowsHookEx(hook);

                // The wait cursor is set and DoEvents lets it paint before the copies start.
                IntPtr nowCursor = Class_fuc.SetCousorWait();
                Application.DoEvents();

                //ドロップ処理
                try
                {
                    // jpegList and jpegListOrg are parallel lists filled together at drag start:
                    // index i pairs a destination path with its source JPEG.
                    for (int i = 0; i < jpegList.Count(); i++)
                    {
                        BelvoZo.PhotoImage photoImg = null;
                        // 図形描画情報の取得
                        foreach (var listItem in listViewJpegThumb.Items)
                        {
                            // The thumbnail whose source path matches is found to learn whether it
                            // has drawing blocks; the first match wins.
                            BelvoZo.PhotoImage p = (listItem as ListViewItem).Tag as BelvoZo.PhotoImage;
                            if (p != null)
                            {
                                if (p.JpegFullPath == jpegListOrg[i])
                                {
                                    photoImg = p;
                                    break;
                                }
                            }
                        }


                        //図化情報ありで写真出力する場合、赤枠などが付いた写真の保存をする必要がある
                        if ((PhotoAndDrawing.Checked) && (photoImg != null) && (photoImg.BlockList.Count > 0))
                        {
                            // Same rendering rule as in CopyJpeg: photo-and-drawing mode plus a
                            // non-empty BlockList means the marked-up image is written.
                            fol_preview.PdfViewData.Instance.SaveJpegWithDraw(jpegListOrg[i], jpegList[i], 80L);
                        }
                        else
                        {
                            // Otherwise the source file is copied, overwriting any file already at
                            // the destination.
                            File.Copy(jpegListOrg[i], jpegList[i], true);
                        }
                    }
                    this.Cursor = Cursors.Default;
                }
                catch
                {
                }
                finally
                {
                    // The previous cursor is restored even when a copy throws. An exception stops
                    // the remaining copies and is not reported.
                    NativeMethods.SetCursor(nowCursor);
                }
            }

            // Every message, including the handled release, is passed on to the next hook.
            return NativeMethods.CallNextHookEx(IntPtr.Zero, nCode, wParam, lParam);
        }


        /// <summary>
        /// Starts a file drag of the selected thumbnails. A global mouse hook is installed first so
        /// that the files can be written when the button is released.
        /// </summary>
        private void listViewJpegThumb_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // A setting of 0 disables dragging photos out.
            if (CloudClass.IniSettings.UseDragDropMove == 0)
                return;

            // フックをセット
            hookProc = new NativeMethods.HookProc(this.MouseProcPhotoDrop);
            // Keeping the delegate in the hookProc field stops it from being garbage collected
            // while Windows holds the low-level hook; thread id 0 makes the hook global.
            hook = NativeMethods.SetWindowsHookEx(NativeMethods.WH_MOUSE_LL,
                hookProc,
                NativeMethods.GetModuleHandle(null),
                0);

            // Both lists are rebuilt for each drag so their indexes stay paired.
            jpegList.Clear();
            jpegListOrg.Clear();
            foreach (var item in listViewJpegThumb.Items)
            {
                ListViewItem myView = item as ListViewItem;
                // The drag uses the selected items, not the checked ones used by the save buttons.
                if (myView.Selected == true)
                {
                    //次の手順としてMouseUpで写真の書出しを試みる
                    string jpegFullPath = (myView.Tag as BelvoZo.PhotoImage).JpegFullPath;
                    string fileName = (myView.Tag as BelvoZo.PhotoImage).PhtoName;
                    char[] invalidChars = Path.GetInvalidFileNameChars();
                    fileName = new string(fileName.Select(c => (invalidChars.Contains(c) ? '_' : c)).ToArray()); //ファイル名に使用できない文字確認
                    // The destination is the source JPEG's own folder plus the sanitized photo
                    // name; for example, source "C:\w\0001.jpg" with the name "Entrance:1.jpg"
                    // gives "C:\w\Entrance_1.jpg".
                    fileName = Path.Combine(Path.GetDirectoryName(jpegFullPath), fileName);

                    if (string.IsNullOrEmpty(fileName) == false)
                    {
                        jpegList.Add(fileName);
                        jpegListOrg.Add(jpegFullPath);
                    }
                }
            }

            string[] info = new string[jpegList.Count()];
            int count = 0;
            foreach (var item in jpegList)
            {
                info[count] = item;
                count++;
            }

            // The paths are offered as a FileDrop, allowing only a move effect.
            DataObject data = new DataObject(DataFormats.FileDrop, info);
            DragDropEffects move = DragDropEffects.Move;
            // DoDragDrop blocks until the drag ends, and the hook fires during it.
            listViewJpegThumb.DoDragDrop(data, move);
            // The drag has ended: a hook that no left-button release took off (a right-button or
            // cancelled drag) is removed here, so it writes nothing later and no hook is left over.
            NativeMethods.UnhookWindowsHookEx(hook);
        }

        private void PreViewPanel_Click(object sender, EventArgs e)
        {
            PreViewPanel.Focus();
        }

        private void listViewJpegThumb_DoubleClick(object sender, EventArgs e)
        {
            if (listViewJpegThumb.SelectedItems.Count > 0)
            {
                // Only the first selected item is opened.
                ListViewItem nowView = listViewJpegThumb.SelectedItems[0];

                ShowJpeg(nowView);
            }
        }

        private void MenuShowJpage_Click(object sender, EventArgs e)
        {
            // RightSelectItem comes from the last right-click in MouseDown and is null if that
            // click hit no item; ShowJpeg ignores null.
            ShowJpeg(RightSelectItem);
        }

        private void ShowJpeg(ListViewItem item)
        {
            if (item != null)
            {
                BelvoZo.PhotoImage photoImage = item.Tag as BelvoZo.PhotoImage;
                // Opens a modal viewer for the photo; the constructor gets two empty strings.
                fol_preview.FormJpegViewr fjv = new fol_preview.FormJpegViewr("", "");
                fjv.LoadJpeg(photoImage);
                fjv.ShowDialog(this);

            }
        }

        private void listViewJpegThumb_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Stores the item under the right-click for the context-menu command.
                RightSelectItem = listViewJpegThumb.GetItemAt(e.X, e.Y);
            }

            // Clicks of 2 or more mark a double-click so that ItemCheck can undo the check toggle
            // that the double-click would cause.
            if (2 <= e.Clicks)
            {
                doubleClickFlag = true;
            }
            else
            {
                doubleClickFlag = false;
            }
        }
        /// <summary>
        /// サムネイルにマウスを乗せたときにサムネイルにフォーカスを持っていく。
        /// 写真帳作成中ならサムネイルをドロップ可能にするため。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewJpegThumb_MouseEnter(object sender, EventArgs e)
        {
            listViewJpegThumb.Focus();
        }
        /// <summary>
        /// サムネイルからマウスが離れたときに図面画像部分にフォーカスを戻す
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewJpegThumb_MouseLeave(object sender, EventArgs e)
        {
            PreViewPanel.Focus();
        }
        private void tabControlThumb_MouseLeave(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// タブをクリックしたときに図面画像部分にフォーカスを戻す
        /// 2014/1/22 タブをクリック→マウスが移動でフォーカス戻す動作がどうも遅い為、タブクリックでもフォーカス戻す。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControlThumb_Click(object sender, EventArgs e)
        {
            PreViewPanel.Focus();
        }



        private void listViewJpegThumb_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // On a double-click, or with two or more items selected, the check state is restored.
            // The flag is cleared, so only one toggle is suppressed per double-click.
            if (true == doubleClickFlag || 2 <= listViewJpegThumb.SelectedIndices.Count)
            {
                //ダブルクリック時、複数選択時はチェック状態を変えない
                e.NewValue = e.CurrentValue;
                doubleClickFlag = false;
            }

            //存在しない場合チェックを入れない
            if (!System.IO.File.Exists((listViewJpegThumb.Items[e.Index].Tag as BelvoZo.PhotoImage).JpegFullPath))
            {
                // Applied after the restore above, so a photo whose JPEG file is missing can never
                // end up checked.
                e.NewValue = CheckState.Unchecked;
            }
        }


        private void listViewJpegThumb_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
        }

        private void buttonSaveReport_Click(object sender, EventArgs e)
        {
            // Counts the checked sphere images ("SI"); they get a warning and are left out of the
            // album.
            int count = 0;
            foreach (var item in listViewJpegThumb.CheckedItems)
            {
                if (((item as ListViewItem).Tag as BelvoZo.PhotoImage).Extension.Equals("SI"))
                {
                    count++;
                }
            }

            if (0 < count)
            {
                MessageBox.Show(this, Properties.Resources.msgSphereImageCannotOutput, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }




            // Stops when nothing usable is checked; for example, with 3 checked items that are all
            // "SI", count is 3 and the handler returns, while 3 checked with 1 "SI" goes on with 2
            // photos.
            if ((listViewJpegThumb.CheckedItems.Count == 0)
                || (listViewJpegThumb.CheckedItems.Count == count))
            {
                MessageBox.Show(this, Properties.Resources.SelectedPhotoNotExists, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            using (var dialog = new System.Windows.Forms.SaveFileDialog())
            {
                // The default name is the view name without its extension plus "_" and the
                // photoBook resource text.
                dialog.FileName = Path.GetFileNameWithoutExtension(PdfFileList[PdfFileListIndex].ViewName) + "_" + Properties.Resources.photoBook;
                dialog.Filter = Properties.Resources.ExtFilterXlsx;
                dialog.FilterIndex = 0;
                dialog.Title = Properties.Resources.msg_SelectSaveFile;
                dialog.RestoreDirectory = true;


                // Graphics for this control supplies the vertical DPI passed to the album
                // constructors; it is disposed at the end.
                Graphics g = this.CreateGraphics();


                PhotoAlbum.PhotoAlbumBase album = null;
                // The setting selects the album layout by form name; forms 3 and 4 also get
                // TargetBuilding from the view name, and any unrecognised name uses the same
                // layout as form 1.
                switch (Properties.Settings.Default.ReportSheetNameBook)
                {
                    case "標準フォーム１":
                        {
                            album = new PhotoAlbum.PhotoAlbumVertial3Left(PhotoAlbum.PhotoAlbumData.Instance.Template, g.DpiY);
                        }
                        break;
                    case "標準フォーム２":
                        {
                            album = new PhotoAlbum.PhotoAlbumVertial3Right(PhotoAlbum.PhotoAlbumData.Instance.Template, g.DpiY);
                        }
                        break;
                    case "標準フォーム３":
                        {
                            album = new PhotoAlbum.PhotoAlbumVertial6Up(PhotoAlbum.PhotoAlbumData.Instance.Template, g.DpiY);
                            album.TargetBuilding = Path.GetFileNameWithoutExtension(PdfFileList[PdfFileListIndex].ViewName);
                        }
                        break;
                    case "標準フォーム４":
                        {
                            album = new PhotoAlbum.PhotoAlbumHorizontal8Up(PhotoAlbum.PhotoAlbumData.Instance.Template, g.DpiY);
                            album.TargetBuilding = Path.GetFileNameWithoutExtension(PdfFileList[PdfFileListIndex].ViewName);
                        }
                        break;
                    default:
                        {
                            album = new PhotoAlbum.PhotoAlbumVertial3Left(PhotoAlbum.PhotoAlbumData.Instance.Template, g.DpiY);
                        }
                        break;
                }



                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    if (PhotoAndDrawing.Checked)
                    {
                        // Edition follows the photo-and-drawing option.
                        album.Edition = true;
                    }
                    else
                    {
                        album.Edition = false;
                    }


                    foreach (var item in listViewJpegThumb.CheckedItems)
                    {
                        // Same "SI" test as in the count above.
                        if (((item as ListViewItem).Tag as BelvoZo.PhotoImage).Extension.Equals("SI"))
                        {
                            continue;
                        }

                        album.AddPhotoImage((item as ListViewItem).Tag as BelvoZo.PhotoImage);
                    }

                    //一時領域に保存し、上書き確認が出たら、指定先の場所にコピーする。
                    string strTempOutput = Path.Combine(PhotoAlbum.PhotoAlbumData.Instance.GetTempReportFolder(), Path.GetRandomFileName());
                    // The report is written to a random name in the temp report folder and copied
                    // to the chosen file only after MakeReport succeeds, so only a finished report
                    // reaches the destination.
                    strTempOutput = Path.ChangeExtension(strTempOutput, "xlsx");
                    try
                    {
                        // The web API user's name is passed to MakeReport; on false, the album's
                        // ErrNo is appended to the failure message.
                        if (album.MakeReport(strTempOutput, Class_fuc._WebApi.ThisUser.Name))
                        {
                            if (File.Exists(strTempOutput))
                            {
                                // Overwrite is true because SaveFileDialog has already asked the
                                // user about replacing an existing file.
                                File.Copy(strTempOutput, dialog.FileName, true);

                                MessageBox.Show(this, Properties.Resources.FinishSavePhotoAlbum, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        else
                        {
                            string msg = Properties.Resources.err_FailSavePhotoAlbum + "ErrNo:" + album.ErrNo.ToString();
                            MessageBox.Show(this, msg, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    catch
                    {
                        MessageBox.Show(this, Properties.Resources.err_FailSavePhotoAlbum, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    finally
                    {
                        // The temp report is deleted whatever the outcome.
                        if (File.Exists(strTempOutput))
                        {
                            File.Delete(strTempOutput);
                        }
                    }

                    album.Dispose();
                    album = null;
                }

                g.Dispose();
                g = null;
            }
        }


        private void contextMenuStrip2_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {


        }

        private void contextMenuStripJpegThumb_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The show command is enabled only when at least one thumbnail is selected.
            MenuShowJpage.Enabled = (listViewJpegThumb.SelectedItems.Count == 0) ? false : true;
        }

        /// <summary>
        /// Lets the user save the current drawing and returns the chosen path, or an empty string
        /// when the point check fails or the dialog is cancelled. With the entry-person filter
        /// hidden, the source file is copied unchanged; otherwise a filtered PDF is built in a temp
        /// folder and copied.
        /// </summary>
        private string SaveFile()
        {
            // Prepaid users whose download points would exceed the limit are stopped before any
            // dialog opens.
            if (!CheckPointCost(PdfFileList[PdfFileListIndex]))
            {
                MessageBox.Show(this, Properties.Resources.PripaidPointOver, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return "";
            }

            string path = "";

            // Hidden means the stored file is copied as it is; any other filter state regenerates
            // the PDF.
            bool isEntryPerson = (fol_preview.PdfViewData.Instance.EntryPersonFilter == fol_preview.FilterType.Hidden);
            using (var dialog = new System.Windows.Forms.SaveFileDialog())
            {
                string fileName = Path.GetFileName(PdfFileList[PdfFileListIndex].ViewName);
                string extension = Path.GetExtension(PdfFileList[PdfFileListIndex].ViewName);
                // A TIF/TIFF extension is kept only when the filter is hidden; everything else
                // becomes ".pdf". For example, "plan.tif" stays "plan.tif" when hidden and becomes
                // "plan.pdf" otherwise, and "plan.png" always becomes "plan.pdf".
                if ((extension.ToLower() == ".tiff") || (extension.ToLower() == ".tif"))
                {
                    if (fol_preview.PdfViewData.Instance.EntryPersonFilter != fol_preview.FilterType.Hidden)
                    {
                        extension = ".pdf";
                    }
                }
                else
                {
                    extension = ".pdf";
                }
                fileName = System.IO.Path.ChangeExtension(fileName, extension);
                if ((fol_preview.PdfViewData.Instance.DispLayerMode == fol_preview.LayerMode.SelectLayer)
                    || (fol_preview.PdfViewData.Instance.DispLayerMode == fol_preview.LayerMode.SharedLayer))
                {
                    // In select-layer or shared-layer mode the layer name is appended; for
                    // example, "plan.pdf" with layer "B" gives "plan_B.pdf".
                    fileName = Path.GetFileNameWithoutExtension(PdfFileList[PdfFileListIndex].ViewName) + "_" + fol_preview.PdfViewData.Instance.SelectedLayer + extension;
                }
                //ファイル名として使用しないキャラクター排除
                char[] invalidChars = Path.GetInvalidFileNameChars();
                fileName = new string(fileName.Select(c => (invalidChars.Contains(c) ? '_' : c)).ToArray()); //ファイル名に使用できない文字確認


                dialog.FileName = Path.GetFileName(fileName);

                if ((extension.ToLower() == ".tiff") || (extension.ToLower() == ".tif"))
                {
                    if (fol_preview.PdfViewData.Instance.EntryPersonFilter == fol_preview.FilterType.Hidden)
                    {
                        // The dialog filter follows the extension chosen above.
                        dialog.Filter = Properties.Resources.ExtFilterTiff;
                    }
                    else
                    {
                        dialog.Filter = Properties.Resources.ExtFilterPdf;
                    }
                }
                else
                {
                    dialog.Filter = Properties.Resources.ExtFilterPdf;
                }
                dialog.FilterIndex = 0;
                dialog.Title = Properties.Resources.msg_DestinationFile;
                dialog.RestoreDirectory = true;
                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    path = dialog.FileName;
                }
            }

            if (string.IsNullOrEmpty(path) == false)
            {
                this.Cursor = Cursors.WaitCursor;

                if (isEntryPerson)
                {
                    // The copy sits between StartSavePdf and EndSavePdf, and the finally block
                    // ensures that EndSavePdf runs and the cursor is reset even if the copy
                    // throws.
                    fol_preview.PdfViewData.Instance.StartSavePdf();
                    try
                    {
                        File.Copy(PdfFileList[PdfFileListIndex].FileName, path, true);
                    }
                    finally
                    {
                        fol_preview.PdfViewData.Instance.EndSavePdf();
                        this.Cursor = Cursors.Default;
                    }
                }
                else
                {
                    fol_preview.PdfViewData.Instance.StartSavePdf();

                    //フィルター状態によって保存先ファイルを変更する
                    if (fol_preview.PdfViewData.Instance.DispLayerMode == fol_preview.LayerMode.Layer0)
                    {
                        //過去ユーザｰ選択状態を記憶しておくことで、ダウンロード遅延時の発生を抑止
                        ApplicationData.Instance.memoFilter = fol_preview.PdfViewData.Instance.selectedEditerUserList;
                        // In Layer0 mode the editor user selection is remembered and
                        // IsLayerDownload is cleared; select-layer and shared-layer modes set it
                        // instead.
                        ApplicationData.Instance.IsLayerDownload = false;                                               //自身の図層を表示することで、属性編集が可能になる
                    }
                    if ((fol_preview.PdfViewData.Instance.DispLayerMode == fol_preview.LayerMode.SelectLayer)
                        || (fol_preview.PdfViewData.Instance.DispLayerMode == fol_preview.LayerMode.SharedLayer))
                    {
                        ApplicationData.Instance.IsLayerDownload = true;
                    }

                    //PDFファイルの保存 複数同時をしないため、固定名でOK
                    string tempSavePdfFolder = Class_info.TreioCloud_tmp() + "\\" + Class_fuc._WebApi.LoginId;
                    // A temp folder per login id; each save uses a random file name inside it.
                    if (!Directory.Exists(tempSavePdfFolder))
                    {
                        Directory.CreateDirectory(tempSavePdfFolder);
                    }
                    string w_savefilename = Path.ChangeExtension(Path.Combine(tempSavePdfFolder, Path.GetRandomFileName()), "pdf");

                    // The XML with the original extension is passed, together with the source
                    // file, to build the filtered PDF in temp. The web API's SetUpdTakeoutFlg is
                    // then called with the file ID before the PDF is copied.
                    SavePdfFilter(PdfFileList[PdfFileListIndex].FileName, Path.ChangeExtension(PdfFileList[PdfFileListIndex].XmlName, XMLORIGINALEXTENSION), w_savefilename); //変更前のXMLFile情報を使用,2014/06/02
                    Class_fuc._WebApi.SetUpdTakeoutFlg(fol_preview.PdfViewData.Instance.FileID);
                    try
                    {
                        if (File.Exists(w_savefilename))
                        {
                            // The PDF is copied only if SavePdfFilter produced it; the chosen path
                            // is returned either way.
                            File.Copy(w_savefilename, path, true);
                        }
                    }
                    finally
                    {
                        fol_preview.PdfViewData.Instance.EndSavePdf();
                        this.Cursor = Cursors.Default;
                    }

                    // The per-login temp folder is removed afterwards; deletion errors are only
                    // written to the console.
                    if (Directory.Exists(tempSavePdfFolder))
                    {
                        try
                        {
                            Directory.Delete(tempSavePdfFolder, true);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                    }
                }
                this.Cursor = Cursors.Default;
            }
            return path;
        }

        private void savePdfButton_Click(object sender, EventArgs e)
        {
            // When CompareFile reports that the current XML and its original-extension copy
            // differ, the user is told to download from the server, and nothing is saved.
            if (CompareFile(PdfFileList[PdfFileListIndex].XmlName, System.IO.Path.ChangeExtension(PdfFileList[PdfFileListIndex].XmlName, XMLORIGINALEXTENSION)) == false)
            {
                MessageBox.Show(this, Properties.Resources.msg_Popup_DownloadFromServer, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            SaveFile();
        }

        private bool CheckPointCost(FileInfo file)
        {
            bool status;
            // Users who are not prepaid always pass.
            if (!Class_fuc._WebApi.Domain.IsPripaidUser()) { return true; }

            string common_project_id = Class_fuc.GetProjectID();
            List<TCWebAPI.SyncFile> targetFileList = new List<TCWebAPI.SyncFile>();
            // Sync files are narrowed to the drawing's folder, and the file id is the file name
            // without its extension.
            List<TCWebAPI.SyncFile> workList = ApplicationData.Instance.CloneSyncFileList().FindAll(x => x.FolderId == file.FolderId);
            string f_id = System.IO.Path.GetFileNameWithoutExtension(file.FileName);
            targetFileList.Add(workList.Find(x => x.FileId == f_id));

            status = true;
            if (targetFileList.Count > 0)
            {
                // Up to three attempts; a call is repeated only when GetTakeOutCost reports an
                // error, and status stays true if all three fail.
                for (int retry = 0; retry < 3; retry++)
                {
                    TCWebAPI.DomainInfo domainInfo = new TCWebAPI.DomainInfo();
                    if (Class_fuc._WebApi.GetTakeOutCost(common_project_id, targetFileList, domainInfo).NoError())
                    {
                        // Points already used plus this cost must not exceed the limit; for
                        // example, 90 + 20 against a limit of 100 gives false, but a cost of 0
                        // always gives true.
                        status = (domainInfo.DownloadPointPresent + domainInfo.DownloadPointCost) <= domainInfo.DownloadPointLimit;

                        //有料の場合はリトライ終了とする
                        if (domainInfo.DownloadPointCost != 0) break;

                        //無料の場合は取り出し可能とする
                        status = true;
                        break;
                    }
                }
            }

            return status;
        }

        private void buttonPhotoAlbum_Click(object sender, EventArgs e)
        {
            // 変更がある場合はダウンロードが必要
            if (CompareFile(PdfFileList[PdfFileListIndex].XmlName, System.IO.Path.ChangeExtension(PdfFileList[PdfFileListIndex].XmlName, XMLORIGINALEXTENSION)) == false)
            {
                MessageBox.Show(this, Properties.Resources.msg_Popup_DownloadFromServer, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The older setting opens the PhotoAlbumOutput dialog; otherwise the book dialog is
            // used.
            if (Properties.Settings.Default.OldPhotoAlbumTypeUse)
            {
                //=============================
                // 写真帳出力
                //=============================
                using (var dialog = new fol_preview.PhotoAlbumOutput())
                {
                    fol_preview.PhotoAlbumOutputData data = new fol_preview.PhotoAlbumOutputData();

                    data.FileName = PdfFileList[PdfFileListIndex].ViewName;
                    dialog.photoAlbumOutputData = data;

                    dialog.ShowDialog(this);
                }
            }
            else
            {
                // Checks all thumbnails, not only checked ones, and warns at most once when any is
                // a sphere image.
                foreach (var item in listViewJpegThumb.Items)
                {
                    if (((item as ListViewItem).Tag as BelvoZo.PhotoImage).Extension.Equals("SI"))
                    {
                        MessageBox.Show(this, Properties.Resources.msgSphereImageCannotOutput, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        break;
                    }
                }

                //=============================
                // 写真帳出力
                //=============================
                using (var dialog = new fol_preview.PhotoAlbumOutputBook())
                {
                    fol_preview.PhotoAlbumOutputBookModel model = new fol_preview.PhotoAlbumOutputBookModel();

                    model.FileName = PdfFileList[PdfFileListIndex].ViewName;
                    dialog.model = model;

                    // An Abort result from the book dialog closes the main form.
                    if (dialog.ShowDialog(this) == DialogResult.Abort)
                    {
                        FormMain.Close();
                    }
                }
            }
        }

        /// <summary>
        /// PhotoAndDrawing.CheckedChanged : 写真
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PhotoAndDrawing_CheckedChanged(object sender, EventArgs e)
        {
            // PhotoAndDrawing and PurePhoto each set the mode only when they become checked, so
            // the unchecking event does nothing and PhotoDispMode follows whichever option is
            // checked.
            if (PhotoAndDrawing.Checked)
            {
                fol_preview.PdfViewData.Instance.PhotoDispMode = fol_preview.PhotoMode.PhotoAndDrawing;
            }
        }

        /// <summary>
        /// PurePhoto.CheckedChanged : 純粋写真
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PurePhoto_CheckedChanged(object sender, EventArgs e)
        {
            if (PurePhoto.Checked)
            {
                fol_preview.PdfViewData.Instance.PhotoDispMode = fol_preview.PhotoMode.PurePhoto;
            }
        }
    }
}
