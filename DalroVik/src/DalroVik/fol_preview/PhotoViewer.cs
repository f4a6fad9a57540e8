/*
 * Shows a list of photos with previous and next navigation in one of two modes: a single large
 * preview, or a split view with the photo beside eight comment rows where one row can be ticked.
 * OnLoad restores the saved window bounds, splitter position and mode, lays the preview picture
 * over the split view and applies the mode. OnShown then draws the first photo and its rows and
 * sets the navigation buttons. All state lives in the PhotoViewerModel assigned before the form is
 * shown. The ticked row is written to selectDetailItem, and closing sets DialogResult from the
 * Next button and saves the window settings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DalroVik.Properties;

using BelvoZo;
using Point = System.Drawing.Point;

namespace DalroVik.fol_preview
{
    /// <summary>
    /// 写真詳細画面
    /// </summary>
    public partial class PhotoViewer : Form
    {
        /// <summary>
        /// Must be assigned before the form loads: OnLoad, the event handlers and every drawing
        /// method read it without a null check.
        /// </summary>
        public PhotoViewerModel photoViewerModel
        {
            get;
            set;
        }

        /// <summary>
        /// ボタン押し位置フラグ
        /// </summary>
        private bool ok { get; set; }

        /// <summary>
        /// 写真詳細
        /// </summary>
        public PhotoViewer()
        {
            // Runs first so the resource strings below replace the designer's fixed texts. The
            // eight sample rows it adds are cleared by ShowDetail before anything is shown.
            InitializeComponent();

            // Column headers, button captions and help labels come from resources, so the
            // designer's Japanese literals never appear at run time.
            columnHeaderSelect.Text = Resources.choice;
            columnHeaderItem.Text = Resources.item;
            columnHeaderContent.Text = Resources.contentFolderName;

            buttonNext.Text = Resources.next;
            buttonPrevPhoto.Text = Resources.symbol_LessThan;
            buttonNextPhoto.Text = Resources.symbol_GreaterThan;

            labelCommentFolderMsg.Text = Resources.msg_separateStorageDestination;
            labelPreviewMsg.Text = Resources.msg_CheckSavePhoto;

            buttonCommentFolder.Text = Resources.CommentFolder;
            buttonPhotoPreview.Text = Resources.PhotoPreview;

            // Only an initial title: ChageMode overwrites it to match the mode when the form loads
            // and again when it is shown.
            this.Text = Resources.PhotoPreview;
        }

        /// <summary>
        /// [OK]イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Only comment-folder mode asks about a chosen row. In photo-preview mode the form
            // closes with OK straight away.
            if (photoViewerModel.ProcMode == PhotoViewerModel.Mode.CommentFolder)
            {
                // Reset first so that, with no row ticked, a value left from an earlier tick
                // cannot survive into the result.
                photoViewerModel.selectDetailItem = PhotoViewerModel.DetailItem.None;

                if (listViewDetail.CheckedItems.Count > 0)
                {
                    // The Tag holds the DetailItem stored by ShowDetail. listViewDetail_ItemCheck
                    // allows only one ticked row, so index 0 is the choice.
                    photoViewerModel.selectDetailItem = (PhotoViewerModel.DetailItem)listViewDetail.CheckedItems[0].Tag;
                }

                // With nothing ticked the confirmation is skipped and the form still closes with
                // OK and selectDetailItem set to None.
                if (photoViewerModel.selectDetailItem != PhotoViewerModel.DetailItem.None)
                {
                    // The label comes from the fixed resource name, not from the per-photo
                    // CommentTitle shown in the list. For example, Comment3 gives "[" +
                    // Resources.Comment3 + "]" followed by the folder-creation message.
                    string msg = "[" + PhotoViewerModel.GetDetailItemString(photoViewerModel.selectDetailItem)
                        + "]" + Resources.msg_CreatePictureFolder;

                    // Answering No returns before ok is set, so the form stays open and nothing is
                    // confirmed.
                    if (MessageBox.Show(this, msg, Resources.ApplicationTitle, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }
                }
            }

            // OnFormClosing reads this flag. Any other way of closing, such as the window's close
            // box, leaves it false and yields Cancel.
            ok = true;
            Close();
        }

        /// <summary>
        /// [まえの写真へ]イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonPrevPhoto_Click(object sender, EventArgs e)
        {
            // No range check here. PrevNextEnable disables this button at index 0, and
            // ShowPhotoImage and ShowDetail ignore an index outside the list.
            photoViewerModel.selectPhotoIndex--;
            ShowPhotoImage();
            ShowDetail();
            PrevNextEnable();
        }

        /// <summary>
        /// [つぎの写真へ]イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonNextPhoto_Click(object sender, EventArgs e)
        {
            // Mirrors the previous button. PrevNextEnable disables this one on the last photo, so
            // the index stays inside the list during normal use.
            photoViewerModel.selectPhotoIndex++;
            ShowPhotoImage();
            ShowDetail();
            PrevNextEnable();
        }

        /// <summary>
        /// まえ＞＞つぎボタン有効化
        /// </summary>
        private void PrevNextEnable()
        {
            // Both buttons are enabled first and then disabled at the ends. With three photos,
            // index 0 disables previous, index 2 disables next, and index 1 leaves both on. A
            // single photo disables both.
            buttonPrevPhoto.Enabled = true;
            buttonNextPhoto.Enabled = true;

            if (photoViewerModel.selectPhotoIndex == 0)
            {
                buttonPrevPhoto.Enabled = false;
            }
            if (photoViewerModel.selectPhotoIndex == (photoViewerModel.photoImageList.Count - 1))
            {
                buttonNextPhoto.Enabled = false;
            }
        }

        /// <summary>
        /// 画面ロード
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLoad(EventArgs e)
        {
            // In the designer the model is never assigned. Returning before base.OnLoad also skips
            // Load handlers, so none of the model access below runs there.
            if (DesignMode)
            {
                return;
            }

            // Load handlers run before the saved settings are applied.
            base.OnLoad(e);

            // アプリケーション設定（Settings）からパラメータ取得
            ApplySettings();

            // Each time the form opens, viewing starts at the first photo, whatever index the
            // model held before.
            photoViewerModel.selectPhotoIndex = 0;

            // The designer places the preview picture as a small box. Copying the split
            // container's location, size and anchors makes it cover the same area and resize with
            // the form, so each mode fills the same region.
            pictureBoxPhotoOnly.Location = splitContainerPhoto.Location;
            pictureBoxPhotoOnly.Size = splitContainerPhoto.Size;
            pictureBoxPhotoOnly.Anchor = splitContainerPhoto.Anchor;

            // Sets control visibility before the form is first painted. OnShown calls it again
            // before drawing the photo.
            ChageMode();
        }

        /// <summary>
        /// アプリケーション設定（Settings）からパラメータ取得
        /// </summary>
        protected virtual void ApplySettings()
        {
            // 元の位置を記憶しておく
            Point currentLocation = Location;

            // Restores the size and position that SaveSettings stored when the form last closed.
            // The location captured just above is kept in case this rectangle is off-screen.
            Bounds = Settings.Default.PhotoViewerBounds;
            // The setter throws when the stored distance does not fit the current width or panel
            // minimums. The exception is swallowed, so the designer's 290 stays in effect.
            try
            {
                splitContainerPhoto.SplitterDistance = Settings.Default.PhotoViewerSplitDistance;
            }
            catch
            {
            }
            // Forces a normal window so the restored Bounds are what the user sees, never a
            // minimized or maximized state.
            WindowState = FormWindowState.Normal;

            // 画面外に出てしまっている場合は、元の位置にもどす
            if (!Screen.GetWorkingArea(this).IntersectsWith(Bounds))
            {
                // When the restored rectangle misses the working area of the form's screen
                // entirely, only the location is put back; the restored size is kept.
                Location = currentLocation;
            }

            // The setting is an int written by SaveSettings, where 0 maps to PhotoPreview and 1 to
            // CommentFolder, following the enum's declaration order.
            photoViewerModel.ProcMode = (PhotoViewerModel.Mode)Enum.ToObject(typeof(PhotoViewerModel.Mode), Settings.Default.PhotoViewerMode);
        }

        /// <summary>
        /// 写真の表示
        /// </summary>
        private void ShowPhotoImage()
        {
            // An index outside the list leaves whatever image is already displayed.
            if (photoViewerModel.selectPhotoIndex >= 0 && photoViewerModel.selectPhotoIndex < photoViewerModel.photoImageList.Count)
            {
                // By default the photo is loaded from its original JPEG path.
                string SelectPhotoFullPath = photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].JpegFullPath;

                // 保存先を指定している場合は、フォルダ配下の画像を取得
                if (photoViewerModel.PhotoDispMode == PhotoMode.SavePath)
                {
                    // In save-path mode the file name is kept and the folder is swapped. For
                    // example, JpegFullPath "src\IMG1.jpg" with photoPasteDir "out" gives
                    // "out\IMG1.jpg".
                    SelectPhotoFullPath = Path.Combine(photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].photoPasteDir, Path.GetFileName(photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].JpegFullPath));
                }

                // A missing file shows the NoImage resource instead of throwing.
                if (File.Exists(SelectPhotoFullPath))
                {
                    // A GDI+ image read from a stream needs that stream for its whole lifetime.
                    // Copying it into a new Bitmap lets both the stream and the decoded image be
                    // disposed, which also releases the file.
                    using (var fs = new System.IO.FileStream(SelectPhotoFullPath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        using (var img = (System.Drawing.Bitmap)System.Drawing.Image.FromStream(fs, false, false))
                        {
                            System.Drawing.Bitmap newImg = new System.Drawing.Bitmap(img);
                            // Both picture boxes share one Bitmap, so switching modes needs no
                            // reload.
                            pictureBoxPhoto.Image = newImg;
                            pictureBoxPhotoOnly.Image = newImg;
                        }
                    }
                }
                else
                {
                    // The placeholder is copied in the same way, so each display gets its own
                    // Bitmap.
                    using (var img = new System.Drawing.Bitmap(Resources.NoImage))
                    {
                        System.Drawing.Bitmap newImg = new System.Drawing.Bitmap(img);
                        pictureBoxPhoto.Image = newImg;
                        pictureBoxPhotoOnly.Image = newImg;
                    }
                }
            }
        }

        /// <summary>
        /// コメント情報の表示
        /// </summary>
        private void ShowDetail()
        {
            // Uses the same index guard as ShowPhotoImage. Out of range, the old rows stay and the
            // tick is not restored.
            if (photoViewerModel.selectPhotoIndex >= 0 && photoViewerModel.selectPhotoIndex < photoViewerModel.photoImageList.Count)
            {
                // コメント項目
                string contentsTitle = "";

                // コメント内容
                string contentsValue = "";

                // display表示内容
                PhotoViewerModel.DetailItem detailItem = PhotoViewerModel.DetailItem.None;

                // コンテナクリア
                listViewDetail.Items.Clear();

                // 情報リスト設定
                listViewDetail.BeginUpdate();
                // Always builds exactly eight rows, one per DetailItem from Comment1 to Comment8,
                // however many comments the photo has.
                for (int i = 0; i < 8; i++)
                {
                    switch (i)
                    {
                        // Each case takes the photo's own title at the same position, if one
                        // exists and is non-empty, otherwise the default resource name. For
                        // example, CommentTitle ["A", ""] gives "A" on row 0, the Comment2
                        // resource on row 1, and defaults on rows 2 to 7.
                        case 0:
                            contentsTitle = "";
                            if (i < photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle.Count)
                            {
                                contentsTitle = photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle[i];
                            }
                            if (String.IsNullOrEmpty(contentsTitle)) contentsTitle = Resources.Comment1;

                            detailItem = PhotoViewerModel.DetailItem.Comment1;
                            break;
                        case 1:
                            contentsTitle = "";
                            if (i < photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle.Count)
                            {
                                contentsTitle = photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle[i];
                            }
                            if (String.IsNullOrEmpty(contentsTitle)) contentsTitle = Resources.Comment2;

                            detailItem = PhotoViewerModel.DetailItem.Comment2;
                            break;
                        case 2:
                            contentsTitle = "";
                            if (i < photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle.Count)
                            {
                                contentsTitle = photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle[i];
                            }
                            if (String.IsNullOrEmpty(contentsTitle)) contentsTitle = Resources.Comment3;

                            detailItem = PhotoViewerModel.DetailItem.Comment3;
                            break;
                        case 3:
                            contentsTitle = "";
                            if (i < photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle.Count)
                            {
                                contentsTitle = photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle[i];
                            }
                            if (String.IsNullOrEmpty(contentsTitle)) contentsTitle = Resources.Comment4;

                            detailItem = PhotoViewerModel.DetailItem.Comment4;
                            break;
                        case 4:
                            contentsTitle = "";
                            if (i < photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle.Count)
                            {
                                contentsTitle = photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle[i];
                            }
                            if (String.IsNullOrEmpty(contentsTitle)) contentsTitle = Resources.Comment5;

                            detailItem = PhotoViewerModel.DetailItem.Comment5;
                            break;
                        case 5:
                            contentsTitle = "";
                            if (i < photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle.Count)
                            {
                                contentsTitle = photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle[i];
                            }
                            if (String.IsNullOrEmpty(contentsTitle)) contentsTitle = Resources.Comment6;

                            detailItem = PhotoViewerModel.DetailItem.Comment6;
                            break;
                        case 6:
                            contentsTitle = "";
                            if (i < photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle.Count)
                            {
                                contentsTitle = photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle[i];
                            }
                            if (String.IsNullOrEmpty(contentsTitle)) contentsTitle = Resources.Comment7;

                            detailItem = PhotoViewerModel.DetailItem.Comment7;
                            break;
                        case 7:
                            contentsTitle = "";
                            if (i < photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle.Count)
                            {
                                contentsTitle = photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].CommentTitle[i];
                            }
                            if (String.IsNullOrEmpty(contentsTitle)) contentsTitle = Resources.Comment8;

                            detailItem = PhotoViewerModel.DetailItem.Comment8;
                            break;

                    }

                    // The content column is empty when LineComment has fewer entries than this
                    // row's position.
                    contentsValue = "";
                    if (i < photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].LineComment.Count)
                    {
                        contentsValue = photoViewerModel.photoImageList[photoViewerModel.selectPhotoIndex].LineComment[i];
                    }

                    // The first, empty cell is the checkbox column. The second argument is the
                    // image index, set to the row's position from 0 to 7.
                    System.Windows.Forms.ListViewItem newItem = new System.Windows.Forms.ListViewItem(new string[]{"",
                                                            contentsTitle, 
                                                            contentsValue
                    }, listViewDetail.Items.Count);

                    // The DetailItem stored here is cast back by buttonNext_Click,
                    // listViewDetail_ItemCheck and CheckDetail.
                    newItem.Tag = detailItem;

                    listViewDetail.Items.Add(newItem);
                }
                // Ends the batch update opened before the loop.
                listViewDetail.EndUpdate();

                // Re-ticks the remembered choice so it carries over when paging between photos.
                // Setting Checked raises ItemCheck, which writes the same value back. None matches
                // no row, so nothing is ticked.
                CheckDetail(photoViewerModel.selectDetailItem);
            }
        }

        /// <summary>
        /// ディテール行指定
        /// </summary>
        /// <param name="detailItem"></param>
        private void CheckDetail(PhotoViewerModel.DetailItem detailItem)
        {
            // チェックボックスのチェック
            foreach (System.Windows.Forms.ListViewItem li in listViewDetail.Items)
            {
                // Tags are only Comment1 to Comment8, so at most one row matches and the loop
                // stops at it.
                if (detailItem == (PhotoViewerModel.DetailItem)li.Tag)
                {
                    li.Checked = true;
                    break;
                }
            }
        }

        /// <summary>
        /// 画面描画イベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnShown(EventArgs e)
        {
            // Visibility is set first, then the photo, its rows and the button states, and
            // base.OnShown raises Shown last, once the screen is filled.
            ChageMode();
            ShowPhotoImage();
            ShowDetail();
            PrevNextEnable();
            base.OnShown(e);
        }

        /// <summary>
        /// フォームクローズイベント
        /// </summary>
        /// <param name="e"></param>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {   
            // Only the Next button sets ok, so every other close reports Cancel to the caller of
            // ShowDialog.
            if (ok)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
            // Settings are saved on every close, whether the result is OK or Cancel.
            SaveSettings();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// 最終画面情報を保存
        /// </summary>
        protected virtual void SaveSettings()
        {
            // Writes back exactly what ApplySettings reads: splitter distance, bounds, and the
            // mode as an int.
            Settings.Default.PhotoViewerSplitDistance = splitContainerPhoto.SplitterDistance;
            Settings.Default.PhotoViewerBounds = Bounds;
            Settings.Default.PhotoViewerMode = (int)photoViewerModel.ProcMode;

            // Without Save the values would last only for this run of the application.
            Settings.Default.Save();
        }

        /// <summary>
        /// 情報リスト選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewDetail_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // チェック行の振る舞い（１行のみチェック）
            if (e.NewValue == CheckState.Checked && listViewDetail.CheckedItems.Count > 0)
            {
                listViewDetail.CheckedItems[0].Checked = false;
            }

            // 選択肢の内容を決定
            if (e.NewValue == CheckState.Checked)
            {
                // e.Index is the row being ticked. It is not yet in CheckedItems.
                photoViewerModel.selectDetailItem = (PhotoViewerModel.DetailItem)listViewDetail.Items[e.Index].Tag;
            }
            if (e.NewValue == CheckState.Unchecked)
            {
                // Unticking the only ticked row clears the choice, so Next then skips the
                // confirmation.
                photoViewerModel.selectDetailItem = PhotoViewerModel.DetailItem.None;
            }
        }

        /// <summary>
        /// 画面の表示モードを変更
        /// </summary>
        private void ChageMode()
        {
            // The two modes show complementary sets of controls. buttonPhotoPreview and
            // buttonCommentFolder share one position, so only the switch to the other mode is
            // visible.
            if (photoViewerModel.ProcMode == PhotoViewerModel.Mode.CommentFolder)
            {
                this.Text = Resources.CommentFolder;

                buttonPhotoPreview.Visible = true;
                labelCommentFolderMsg.Visible = true;
                splitContainerPhoto.Visible = true;

                buttonCommentFolder.Visible = false;
                labelPreviewMsg.Visible = false;
                pictureBoxPhotoOnly.Visible = false;
            }
            if (photoViewerModel.ProcMode == PhotoViewerModel.Mode.PhotoPreview)
            {
                this.Text = Resources.PhotoPreview;

                buttonPhotoPreview.Visible = false;
                labelCommentFolderMsg.Visible = false;
                splitContainerPhoto.Visible = false;

                buttonCommentFolder.Visible = true;
                labelPreviewMsg.Visible = true;
                pictureBoxPhotoOnly.Visible = true;
            }
        }

        /// <summary>
        /// 写真プレビューボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonPhotoPreview_Click(object sender, EventArgs e)
        {
            // Only visibility changes. The shared Bitmap already sits in the preview box, and the
            // ticked row is kept.
            photoViewerModel.ProcMode = PhotoViewerModel.Mode.PhotoPreview;
            ChageMode();
        }

        /// <summary>
        /// コメントフォルダボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCommentFolder_Click(object sender, EventArgs e)
        {
            // Brings back the split view with its rows as last built. The mode is saved on close
            // and restored next time.
            photoViewerModel.ProcMode = PhotoViewerModel.Mode.CommentFolder;
            ChageMode();
        }

    }

    /// <summary>
    /// コメントフォルダ選択情報クラス
    /// </summary>
    public class PhotoViewerModel
    {
        /// <summary>
        /// コメントフォルダ選択情報の詳細を取得
        /// </summary>
        /// <param name="detailItem"></param>
        /// <returns></returns>
        public static string GetDetailItemText(PhotoImage photoImage, DetailItem detailItem)
        {
            // Maps Comment1 to LineComment[0] and so on up to Comment8 and LineComment[7]. It
            // returns an empty string for None or when the list is too short.
            string detailText = "";

            switch (detailItem)
            {
                case DetailItem.Comment1:
                    if (photoImage.LineComment.Count > 0)
                    {
                        detailText = photoImage.LineComment[0];
                    }
                    break;
                case DetailItem.Comment2:
                    if (photoImage.LineComment.Count > 1)
                    {
                        detailText = photoImage.LineComment[1];
                    }
                    break;
                case DetailItem.Comment3:
                    if (photoImage.LineComment.Count > 2)
                    {
                        detailText = photoImage.LineComment[2];
                    }
                    break;
                case DetailItem.Comment4:
                    if (photoImage.LineComment.Count > 3)
                    {
                        detailText = photoImage.LineComment[3];
                    }
                    break;
                case DetailItem.Comment5:
                    if (photoImage.LineComment.Count > 4)
                    {
                        detailText = photoImage.LineComment[4];
                    }
                    break;
                case DetailItem.Comment6:
                    if (photoImage.LineComment.Count > 5)
                    {
                        detailText = photoImage.LineComment[5];
                    }
                    break;
                case DetailItem.Comment7:
                    if (photoImage.LineComment.Count > 6)
                    {
                        detailText = photoImage.LineComment[6];
                    }
                    break;
                case DetailItem.Comment8:
                    if (photoImage.LineComment.Count > 7)
                    {
                        detailText = photoImage.LineComment[7];
                    }
                    break;
                default:
                    break;
            }

            return detailText;
        }

        /// <summary>
        /// 指定項目(detailItem)のプロパティ名を取得します
        /// </summary>
        /// <param name="detailItem"></param>
        /// <returns></returns>
        public static string GetDetailItemString(DetailItem detailItem)
        {
            // Returns the fixed resource name for the item, and an empty string for None.
            // buttonNext_Click uses it in the confirmation text.
            string detailText = "";

            switch (detailItem)
            {
                case DetailItem.Comment1:
                    detailText = Resources.Comment1;
                    break;
                case DetailItem.Comment2:
                    detailText = Resources.Comment2;
                    break;
                case DetailItem.Comment3:
                    detailText = Resources.Comment3;
                    break;
                case DetailItem.Comment4:
                    detailText = Resources.Comment4;
                    break;
                case DetailItem.Comment5:
                    detailText = Resources.Comment5;
                    break;
                case DetailItem.Comment6:
                    detailText = Resources.Comment6;
                    break;
                case DetailItem.Comment7:
                    detailText = Resources.Comment7;
                    break;
                case DetailItem.Comment8:
                    detailText = Resources.Comment8;
                    break;
                default:
                    break;
            }

            return detailText;
        }

        // コメントフォルダ選択の項目
        public enum DetailItem
        {
            /// <summary>
            /// None is 0, the default value of selectDetailItem. Comment1 to Comment8 take 1 to 8,
            /// so item n matches comment position n-1.
            /// </summary>
            None = 0,
            Comment1,
            Comment2,
            Comment3,
            Comment4,
            Comment5,
            Comment6,
            Comment7,
            Comment8
        }

        /// <summary>
        /// 写真詳細パネルモード
        /// </summary>
        /// <remarks>
        /// 0:写真プレビュー 1:コメントフォルダ
        /// 前回操作した内容を引き継ぐために記憶しておく。
        /// </remarks>
        public enum Mode
        {
            /// <summary>
            /// Saved as an int, PhotoPreview is 0 and CommentFolder is 1. Reordering these would
            /// change how stored settings are read back.
            /// </summary>
            PhotoPreview,
            CommentFolder
        }

        /// <summary>
        /// フォルダ格納する写真情報リストを保持
        /// </summary>
        public List<PhotoImage> photoImageList { get; set; }

        /// <summary>
        /// 選択中の写真インデックス
        /// </summary>
        public int selectPhotoIndex { get; set; }

        /// <summary>
        /// 写真の表示パターン
        /// </summary>
        public PhotoMode PhotoDispMode { get; set; }

        /// <summary>
        /// 処理モード（写真プレビュー/コメントフォルダ）
        /// </summary>
        public Mode ProcMode { get; set; }

        /// <summary>
        /// フォルダ選択情報
        /// </summary>
        public DetailItem selectDetailItem { get; set; }
    }
}
