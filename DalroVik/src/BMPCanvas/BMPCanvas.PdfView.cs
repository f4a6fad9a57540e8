/*
 * Implements the thumbnail and balloon lists of the PdfView control. The two filter dialogs edit
 * this control's filter data, and the matching Apply methods then walk every list item and set its
 * Checked state. The tests cover photographer, date, pin colour and comment text, plus image type
 * for photos only. ShowBalloon rebuilds the balloon list for one page from PdfViewData.Instance
 * according to the layer display mode, and the checked balloons are what the standard report
 * exports along with a capture of the visible drawing area. The remaining handlers open comment
 * viewer and editor dialogs, cancel check toggles caused by double clicks, owner-draw the tab
 * headers and send a PDF to Acrobat for printing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DalroVik;
using DalroVik.fol_preview;
using DalroVik.Properties;
using Properties = DalroVik.Properties;
using BelvoZo;

namespace BMPCanvas
{
    /// <summary>
    /// PdfViewページで使用する機能群
    /// </summary>
    public partial class PdfView : UserControl
    {
        /// <summary>
        /// このBMPCanvasを識別するための名前を付けておく
        /// </summary>
        private static string PdfViewName = "";


        /// <summary>
        /// 画像一覧の[フィルター]ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonPhotoFilter_Click(object sender, EventArgs e)
        {
            // The dialog is given this control's photo filter data, and ApplyPhotoFilter reads
            // that same field after the dialog closes. The user list and section list are set on
            // it each time before the dialog is shown.
            using (var dlg = new PhotoAlbumPhotoFilter())
            {
                dlg.photoAlbumPhotoFilterData = this.photoAlbumPhotoFilterData;
                photoAlbumPhotoFilterData.userList = PdfViewData.Instance.userList;

                // 工事情報が未取得の場合は、工事情報を取得する
                if (ApplicationData.Instance.CloneSectionList().Count == 0)
                {
                    // The section list is built only when the cached one is empty, so the dialog
                    // gets a populated list without rebuilding it on every opening.
                    ApplicationData.Instance.CreateSectionList();
                }
                // CloneSectionList is read again after the possible build, so the dialog sees the
                // freshly created entries rather than the empty result checked just above.
                photoAlbumPhotoFilterData.sectionList = ApplicationData.Instance.CloneSectionList();

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // Filtering runs only on OK; cancelling leaves every thumbnail's check state
                    // as it was.
                    ApplyPhotoFilter();
                }
            }
        }


        /// <summary>
        /// [フィルター]－画像一覧の絞込み設定処理
        /// </summary>
        private void ApplyPhotoFilter()
        {
            // The filter works through check boxes, not visibility: passing items are checked and
            // failing ones unchecked. The enable flags are copied into locals because
            // PhotographerFilterEnable can be switched off inside the loop below.
            bool PhotographerFilterEnable = this.photoAlbumPhotoFilterData.PhotographerFilterEnable;
            bool PhotoDateFilterEnable = this.photoAlbumPhotoFilterData.PhotoDateFilterEnable;
            bool PhotoTypeFilterEnable = this.photoAlbumPhotoFilterData.PhotoTypeFilterEnable;
            int colorFilterCount = this.photoAlbumPhotoFilterData.photoColorList.Count();
            int commentFilterCount = this.photoAlbumPhotoFilterData.commentFilterList.Count();
            bool colorFilterCheck = true;
            bool commentFilterCheck = true;
            bool PhotoShowTypeCheck = true;

            // With nothing active the method returns at once, so every item keeps its current
            // check state, including any manual checks the user made.
            if (!PhotographerFilterEnable && !PhotoDateFilterEnable
                && colorFilterCount == 0 && commentFilterCount == 0
                && !PhotoTypeFilterEnable)
            {
                return;
            }

            // Each thumbnail's Tag holds the PhotoImage whose author, time, pin colour, comments
            // and extension are tested.
            foreach (ListViewItem listViewItem in listViewJpegThumb.Items)
            {
                // 各サムネイルについて、表示するかの判定を行う

                var photoImage = listViewItem.Tag as PhotoImage;
                // Every per-item result starts as true, so a filter that is off never rejects an
                // item when the results are combined later.
                bool PhotographerFilterCheck = true;
                bool PhotoDateFilterCheck = true;
                colorFilterCheck = true;
                commentFilterCheck = true;
                PhotoShowTypeCheck = true;

                // 写真対象者のチェック
                if (this.photoAlbumPhotoFilterData.PhotographerFilterEnable)
                {
                    // Oneself mode keeps only photos whose Author equals the Id of
                    // Class_fuc._WebApi.ThisUser.
                    if (this.photoAlbumPhotoFilterData.FilterMode == PhotographerFilterMode.Oneself)
                    {
                        // 自分の撮影した写真のみ
                        if (Class_fuc._WebApi.ThisUser.Id != photoImage.Author)
                        {
                            PhotographerFilterCheck = false;
                        }
                    }

                    // UserSelect keeps photos whose Author is a key in FilterUser.
                    if (this.photoAlbumPhotoFilterData.FilterMode == PhotographerFilterMode.UserSelect)
                    {
                        // 指定したユーザの撮影した写真のみ
                        if (this.photoAlbumPhotoFilterData.FilterUser.Count() > 0)
                        {
                            // Author is looked up as a dictionary key, so the match is exact on
                            // the stored author value.
                            if (!this.photoAlbumPhotoFilterData.FilterUser.ContainsKey(photoImage.Author))
                            {
                                PhotographerFilterCheck = false;
                            }
                        }
                        else
                        {
                            // An empty FilterUser turns the local photographer flag off, and it
                            // stays off for every later item in this run. The combining step below
                            // then treats the photographer filter as inactive and ignores
                            // PhotographerFilterCheck.
                            PhotographerFilterEnable = false;
                        }
                    }
                }

                // 写真日付のチェック
                if (this.photoAlbumPhotoFilterData.PhotoDateFilterEnable)
                {
                    try
                    {
                        // Time is parsed with the current culture and cut to its date, as are the
                        // start and end values. Comparison is by whole days with both ends
                        // inclusive, so a photo taken late on the end day still passes.
                        DateTime photoDate = DateTime.Parse(photoImage.Time);
                        DateTime judgeDay = new DateTime(photoDate.Year, photoDate.Month, photoDate.Day);

                        DateTime startDay = new DateTime(this.photoAlbumPhotoFilterData.PhotoDateStart.Year,
                            this.photoAlbumPhotoFilterData.PhotoDateStart.Month,
                            this.photoAlbumPhotoFilterData.PhotoDateStart.Day);
                        DateTime endDay = new DateTime(this.photoAlbumPhotoFilterData.PhotoDateEnd.Year,
                            this.photoAlbumPhotoFilterData.PhotoDateEnd.Month,
                            this.photoAlbumPhotoFilterData.PhotoDateEnd.Day);

                        // Exactly one of the three range cases applies to each enable combination.
                        // With neither start nor end enabled none applies, and every photo passes
                        // the date test.
                        if (photoAlbumPhotoFilterData.PhotoDateStartEnable
                            && photoAlbumPhotoFilterData.PhotoDateEndEnable)
                        {
                            // 開始、終了日付ともに指定されている場合
                            if ((judgeDay < startDay) || (endDay < judgeDay))
                            {
                                PhotoDateFilterCheck = false;
                            }
                        }

                        if (photoAlbumPhotoFilterData.PhotoDateStartEnable
                            && !photoAlbumPhotoFilterData.PhotoDateEndEnable)
                        {
                            // 開始日付のみ指定されている場合
                            if (judgeDay < startDay)
                            {
                                PhotoDateFilterCheck = false;
                            }
                        }

                        if (!photoAlbumPhotoFilterData.PhotoDateStartEnable
                            && photoAlbumPhotoFilterData.PhotoDateEndEnable)
                        {
                            // 終了日付のみ指定されている場合
                            if (endDay < judgeDay)
                            {
                                PhotoDateFilterCheck = false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An unparsable Time, or any other failure while building the dates,
                        // rejects the photo under the date filter instead of aborting the whole
                        // loop.
                        PhotoDateFilterCheck = false;
                    }
                }

                // 吹き出し色のチェック
                if (0 < colorFilterCount)
                {
                    // colorShowCheck stays true until some listed colour matches, and true at the
                    // end means reject. One match among the listed colours is therefore enough to
                    // pass.
                    bool colorShowCheck = true;
                    Color color = photoImage.GetPinColor();
                    // The pin colour becomes "#AARRGGBB" in upper-case hex; opaque red gives
                    // "#FFFF0000". List entries are upper-cased before comparing, so "#ffff0000"
                    // in the filter matches too.
                    string photoPinColorString = "#" + color.A.ToString("X2") + color.R.ToString("X2")
                        + color.G.ToString("X2") + color.B.ToString("X2");

                    foreach (var s in this.photoAlbumPhotoFilterData.photoColorList)
                    {

                        // A block with PhotoPaste 1 and no PhotoRect is never compared by colour.
                        // It passes only when the list contains the entry named by
                        // msg_Filter_Color_NoColor.
                        if (photoImage.ParentBlock.PhotoPaste == 1 && photoImage.ParentBlock.PhotoRect == null)
                        {
                            // 本体なし、吹き出しのみの場合は色なしと扱う
                            if (s.name == Properties.Resources.msg_Filter_Color_NoColor)
                            {
                                colorShowCheck = false;
                            }
                            continue;
                        }

                        string colorString = s.color.ToUpper();

                        if (photoPinColorString == colorString)
                        {
                            colorShowCheck = false;
                        }
                    }

                    if (colorShowCheck)
                    {
                        colorFilterCheck = false;
                    }
                }


                // コメントのチェック
                if (0 < commentFilterCount)
                {
                    // Titles and line comments are joined with a space after each and upper-cased,
                    // which makes the keyword test below case-insensitive.
                    var stringBuilder = new StringBuilder();

                    foreach (var tittleString in photoImage.CommentTitle)
                    {
                        stringBuilder.Append(tittleString);
                        stringBuilder.Append(" ");
                    }

                    foreach (var lineString in photoImage.LineComment)
                    {
                        stringBuilder.Append(lineString);
                        stringBuilder.Append(" ");
                    }

                    string comment = stringBuilder.ToString();
                    comment = comment.ToUpper();

                    bool commentShow = false;

                    // Every keyword must appear as a substring, and the first missing one rejects
                    // the item. With keywords "pipe" and "a1", the comment "Pipe check A1" passes
                    // and "Pipe check" fails.
                    foreach (var s in this.photoAlbumPhotoFilterData.commentFilterList)
                    {
                        string commentKey = s.ToUpper();
                        if (!comment.Contains(commentKey))
                        {
                            commentShow = true;
                            break;
                        }
                    }

                    if (commentShow)
                    {
                        commentFilterCheck = false;
                    }
                }

                // 画像の種類のチェック
                if (PhotoTypeFilterEnable)
                {
                    // Extension is compared case-sensitively with "SI". SphereImage keeps only
                    // those photos, OtherImage keeps all the rest, and any other mode leaves
                    // PhotoShowTypeCheck true.
                    switch (photoAlbumPhotoFilterData.PhotoTypeFilterMode)
                    {
                        case PhotoTypeFilterMode.SphereImage:
                            if (!photoImage.Extension.Equals("SI"))
                                PhotoShowTypeCheck = false;
                            break;
                        case PhotoTypeFilterMode.OtherImage:
                            if (photoImage.Extension.Equals("SI"))
                                PhotoShowTypeCheck = false;
                            break;
                        default:
                            break;
                    }
                }




                // 各チェックに満たないサムネイルは表示をさせないためにチェックを外す
                if (PhotographerFilterEnable && !PhotoDateFilterEnable)
                {
                    // With the photographer filter on and the date filter off, the photographer,
                    // colour and comment results are combined. A colour or comment check that is
                    // off still holds true, so it does not change the result.
                    listViewItem.Checked = PhotographerFilterCheck && (colorFilterCheck && commentFilterCheck);
                }
                else
                {
                    // With only the date filter on, the date result is used; with both on, both
                    // results are used. When neither is on, nothing is assigned here and the block
                    // below decides.
                    if (!PhotographerFilterEnable)
                    {
                        if (PhotoDateFilterEnable)
                        {
                            listViewItem.Checked = PhotoDateFilterCheck && (colorFilterCheck && commentFilterCheck);
                        }
                    }
                    else
                    {
                        if (PhotoDateFilterEnable)
                        {
                            listViewItem.Checked = PhotographerFilterCheck && PhotoDateFilterCheck
                                && (colorFilterCheck && commentFilterCheck);
                        }
                    }
                }

                // Only colour and comment filters active: combine just those. Both empty is
                // reached here when the type filter is on or the photographer condition was
                // dropped; every item then passes, and the type block below may overwrite this.
                if (!PhotographerFilterEnable && !PhotoDateFilterEnable)
                {
                    if (colorFilterCount == 0 && commentFilterCount == 0)
                    {
                        listViewItem.Checked = true;
                    }
                    else
                    {
                        // Example: with colours listed and no keywords, an item whose pin colour
                        // matches is checked whatever its comment says.
                        if (0 < colorFilterCount && 0 < commentFilterCount)
                        {
                            listViewItem.Checked = colorFilterCheck && commentFilterCheck;
                        }
                        else
                        {
                            if (colorFilterCount == 0)
                            {
                                listViewItem.Checked = commentFilterCheck;
                            }
                            else
                            {
                                if (commentFilterCount == 0)
                                {
                                    listViewItem.Checked = colorFilterCheck;
                                }
                            }
                        }
                    }
                }



                // 画像の種類のチェック
                if (PhotoTypeFilterEnable)
                {
                    // With the type filter on, this assignment replaces every earlier one and ANDs
                    // all results together. Results of filters that are off stay true and so do
                    // not affect it.
                    listViewItem.Checked = PhotographerFilterCheck &&
                        PhotoDateFilterCheck &&
                        (colorFilterCheck && commentFilterCheck) &&
                        PhotoShowTypeCheck;
                }
            }
        }

        /// <summary>
        /// 吹き出し一覧の表示処理
        /// </summary>
        /// <param name="pageNo_"></param>
        public void ShowBalloon(int pageNo_)
        {
            // 吹き出し情報更新、表示
            this.listViewBalloon.BeginUpdate();
            // The list items and the shared BalloonImageList are cleared together. Each item's
            // ImageIndex is taken as the image count minus one right after its image is added, so
            // the two must stay in step.
            this.listViewBalloon.Items.Clear();
            PdfViewData.Instance.BalloonImageList.Images.Clear();

            // A page's balloon data is built once and cached in balloonDict. Code that changes a
            // page's balloons must call CreateBalloonDict itself before calling this method, as
            // ShowComment does.
            if (!PdfViewData.Instance.balloonDict.ContainsKey(pageNo_))
            {
                PdfViewData.Instance.CreateBalloonDict(pageNo_);
            }

            foreach (BalloonInfo balloonInfo in PdfViewData.Instance.balloonDict[pageNo_])
            {
                string editor = balloonInfo.photoImage.ParentBlock.Author;
                string layer = balloonInfo.photoImage.ParentBlock.Layer;
                bool isSharedLayer = balloonInfo.photoImage.ParentBlock.IsSharedLayer;
                string layerID = balloonInfo.photoImage.ParentBlock.LayerID;

                // In Layer0 mode only balloons whose block has no layer name pass this test; every
                // other mode lets each balloon through to the checks below.
                if ((PdfViewData.Instance.DispLayerMode != LayerMode.Layer0)
                    || (string.IsNullOrEmpty(layer)))
                {
                    // SelectLayer keeps only non-shared balloons whose block author and layer name
                    // both equal the selected ones.
                    if (PdfViewData.Instance.DispLayerMode == LayerMode.SelectLayer)
                    {
                        if ((PdfViewData.Instance.SelectedLayerAuthor != editor)
                            || (PdfViewData.Instance.SelectedLayer != layer)
                            || (isSharedLayer))
                        {
                            continue;
                        }
                    }

                    // SharedLayer mode keeps only shared-layer blocks whose LayerID equals
                    // SelectedLayerID. In every other mode, whatever reached this point is added.
                    if ((PdfViewData.Instance.DispLayerMode != LayerMode.SharedLayer)
                        || (balloonInfo.photoImage.ParentBlock.IsSharedLayer
                            && (PdfViewData.Instance.SelectedLayerID == layerID)))
                    {
                        PdfViewData.Instance.BalloonImageList.Images.Add(balloonInfo.Image);
                        // The item text is the photo title followed by its flag number in
                        // brackets. The Tag holds the BalloonInfo that the filters, the report and
                        // the comment dialogs read back.
                        ListViewItem item = listViewBalloon.Items.Add(
                            balloonInfo.photoImage.Title + " (" + balloonInfo.photoImage.GetFlagNo() + ")");
                        item.Tag = balloonInfo;

                        item.ImageIndex = PdfViewData.Instance.BalloonImageList.Images.Count - 1;
                    }
                }
            }
            // EndUpdate pairs with the BeginUpdate at the top, so the list repaints once after all
            // items are added.
            listViewBalloon.EndUpdate();
        }


        /// <summary>
        /// 吹き出し一覧の[フィルター]ボタン押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBalloonFilter_Click(object sender, EventArgs e)
        {
            // As with the photo filter, the dialog is given this control's balloon filter data,
            // with fresh user and section lists set on it before showing.
            using (var dlg = new BalloonFilter())
            {
                // データの作成
                dlg.photoAlbumPhotoFilterData = this.balloonFilterData;
                balloonFilterData.userList = PdfViewData.Instance.userList;

                // 工事情報が未取得の場合は、工事情報を取得する
                if (ApplicationData.Instance.CloneSectionList().Count == 0)
                {
                    // The section list is built only when the cached one is empty.
                    ApplicationData.Instance.CreateSectionList();
                }
                balloonFilterData.sectionList = ApplicationData.Instance.CloneSectionList();

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // フィルターの適用
                    ApplyBalloonFilter();
                }
            }
        }


        /// <summary>
        /// [フィルター]－吹き出し一覧の絞込み設定処理
        /// </summary>
        private void ApplyBalloonFilter()
        {
            // Mirrors ApplyPhotoFilter, with two differences. It has no image-type test, and it
            // gives pin-only blocks no colourless treatment, so every balloon's pin colour is
            // compared directly.
            bool PhotographerFilterEnable = this.balloonFilterData.PhotographerFilterEnable;
            bool PhotoDateFilterEnable = this.balloonFilterData.PhotoDateFilterEnable;
            int colorFilterCount = this.balloonFilterData.photoColorList.Count();
            int commentFilterCount = this.balloonFilterData.commentFilterList.Count();
            bool colorFilterCheck = true;
            bool commentFilterCheck = true;

            // With no filter active the method returns and leaves all balloon check states
            // unchanged.
            if (!PhotographerFilterEnable && !PhotoDateFilterEnable
                && colorFilterCount == 0 && commentFilterCount == 0)
            {
                return;
            }

            foreach (ListViewItem listViewItem in this.listViewBalloon.Items)
            {
                // The Tag holds the BalloonInfo set by ShowBalloon; the checks below read its
                // photoImage.
                var balloonInfo = listViewItem.Tag as BalloonInfo;
                bool PhotographerFilterCheck = true;
                bool PhotoDateFilterCheck = true;
                colorFilterCheck = true;
                commentFilterCheck = true;


                // 写真対象者のチェック
                if (this.balloonFilterData.PhotographerFilterEnable)
                {
                    if (this.balloonFilterData.FilterMode == PhotographerFilterMode.Oneself)
                    {
                        // 自分の撮影した写真のみ
                        if (Class_fuc._WebApi.ThisUser.Id != balloonInfo.photoImage.Author)
                        {
                            PhotographerFilterCheck = false;
                        }
                    }

                    if (this.balloonFilterData.FilterMode == PhotographerFilterMode.UserSelect)
                    {
                        // 指定したユーザの撮影した写真のみ
                        if (this.balloonFilterData.FilterUser.Count() > 0)
                        {
                            if (!this.balloonFilterData.FilterUser.ContainsKey(balloonInfo.photoImage.Author))
                            {
                                PhotographerFilterCheck = false;
                            }
                        }
                        else
                        {
                            // An empty FilterUser turns the local photographer flag off for the
                            // rest of this loop, just as in ApplyPhotoFilter.
                            PhotographerFilterEnable = false;
                        }
                    }
                }

                // 写真日付のチェック
                if (this.balloonFilterData.PhotoDateFilterEnable)
                {
                    try
                    {
                        // The dates are cut to whole days, so the start and end bounds are both
                        // inclusive.
                        DateTime photoDate = DateTime.Parse(balloonInfo.photoImage.Time);
                        DateTime judgeDay = new DateTime(photoDate.Year, photoDate.Month, photoDate.Day);

                        DateTime startDay = new DateTime(this.balloonFilterData.PhotoDateStart.Year,
                            this.balloonFilterData.PhotoDateStart.Month, this.balloonFilterData.PhotoDateStart.Day);
                        DateTime endDay = new DateTime(this.balloonFilterData.PhotoDateEnd.Year,
                            this.balloonFilterData.PhotoDateEnd.Month, this.balloonFilterData.PhotoDateEnd.Day);

                        if (this.balloonFilterData.PhotoDateStartEnable &&
                            this.balloonFilterData.PhotoDateEndEnable)
                        {
                            // 開始、終了日付ともに指定されている場合
                            if ((judgeDay < startDay) || (endDay < judgeDay))
                            {
                                PhotoDateFilterCheck = false;
                            }
                        }

                        if (this.balloonFilterData.PhotoDateStartEnable && !this.balloonFilterData.PhotoDateEndEnable)
                        {
                            // 開始日付のみ指定されている場合
                            if (judgeDay < startDay)
                            {
                                PhotoDateFilterCheck = false;
                            }
                        }

                        if (!this.balloonFilterData.PhotoDateStartEnable && this.balloonFilterData.PhotoDateEndEnable)
                        {
                            // 終了日付のみ指定されている場合
                            if (endDay < judgeDay)
                            {
                                PhotoDateFilterCheck = false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An unparsable time rejects the balloon under the date filter instead of
                        // stopping the loop.
                        PhotoDateFilterCheck = false;
                    }
                }

                // 吹き出し色のチェック
                if (0 < colorFilterCount)
                {
                    bool colorShowCheck = true;

                    foreach (var s in this.balloonFilterData.photoColorList)
                    {
                        string colorString = s.color.ToUpper();
                        // The pin colour is rebuilt as "#AARRGGBB" for each listed colour.
                        // Matching any entry, compared upper-cased, lets the balloon pass.
                        Color color = balloonInfo.photoImage.GetPinColor();
                        string photoPinColorString = "#" + color.A.ToString("X2") + color.R.ToString("X2")
                            + color.G.ToString("X2") + color.B.ToString("X2");

                        if (photoPinColorString == colorString)
                        {
                            colorShowCheck = false;
                        }
                    }

                    if (colorShowCheck)
                    {
                        colorFilterCheck = false;
                    }
                }


                // コメントのチェック
                if (0 < commentFilterCount)
                {
                    var stringBuilder = new StringBuilder();

                    foreach (var tittleString in balloonInfo.photoImage.CommentTitle)
                    {
                        stringBuilder.Append(tittleString);
                        stringBuilder.Append(" ");
                    }

                    foreach (var lineString in balloonInfo.photoImage.LineComment)
                    {
                        stringBuilder.Append(lineString);
                        stringBuilder.Append(" ");
                    }

                    // Titles and line comments are joined with spaces and upper-cased; every
                    // keyword must then be contained in the result.
                    string comment = stringBuilder.ToString();
                    comment = comment.ToUpper();

                    bool commentShow = false;

                    foreach (var s in this.balloonFilterData.commentFilterList)
                    {
                        string commentKey = s.ToUpper();
                        if (!comment.Contains(commentKey))
                        {
                            commentShow = true;
                            break;
                        }
                    }

                    if (commentShow)
                    {
                        commentFilterCheck = false;
                    }
                }

                // 各チェックに満たないサムネイルは表示をさせないためにチェックを外す
                if (PhotographerFilterEnable && !PhotoDateFilterEnable)
                {
                    // The results are combined the same way as for photos: only the enabled
                    // photographer and date results count, together with colour and comment.
                    listViewItem.Checked = PhotographerFilterCheck && (colorFilterCheck && commentFilterCheck);
                }
                else
                {
                    if (!PhotographerFilterEnable)
                    {
                        if (PhotoDateFilterEnable)
                        {
                            listViewItem.Checked = PhotoDateFilterCheck && (colorFilterCheck && commentFilterCheck);
                        }
                    }
                    else
                    {
                        if (PhotoDateFilterEnable)
                        {
                            listViewItem.Checked = PhotographerFilterCheck && PhotoDateFilterCheck
                                && (colorFilterCheck && commentFilterCheck);
                        }
                    }
                }

                // When neither photographer nor date is active, only the active colour and comment
                // results decide, and everything passes if neither is active.
                if (!PhotographerFilterEnable && !PhotoDateFilterEnable)
                {
                    if (colorFilterCount == 0 && commentFilterCount == 0)
                    {
                        listViewItem.Checked = true;
                    }
                    else
                    {
                        if (0 < colorFilterCount && 0 < commentFilterCount)
                        {
                            listViewItem.Checked = colorFilterCheck && commentFilterCheck;
                        }
                        else
                        {
                            if (colorFilterCount == 0)
                            {
                                listViewItem.Checked = commentFilterCheck;
                            }
                            else
                            {
                                if (commentFilterCount == 0)
                                {
                                    listViewItem.Checked = colorFilterCheck;
                                }
                            }
                        }
                    }
                }
            }
        }


        #region/*フィルター */

        /// <summary>
        /// 吹き出し一覧タブの[フィルタ]－[全選択]処理 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemBalloonSelectAll_Click(object sender, EventArgs e)
        {
            // Checks every balloon regardless of any filter. The standard report exports exactly
            // the checked items.
            foreach (ListViewItem itm in listViewBalloon.Items)
            {
                itm.Checked = true;
            }
        }

        /// <summary>
        /// 吹き出し一覧タブの[フィルタ]－[すべて解除]処理 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItemBalloonUnselectAll_Click(object sender, EventArgs e)
        {
            // Unchecking all balloons makes the standard report refuse to run until at least one
            // is checked again.
            foreach (ListViewItem itm in listViewBalloon.Items)
            {
                itm.Checked = false;
            }
        }

        #endregion

        #region/*レポート出力 */


        /// <summary>
        /// カスタムレポートの出力処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonReportCustom_Click(object sender, EventArgs e)
        {
            // Export is refused with a warning when CompareFile returns false for the XML file and
            // the same path with the XMLORIGINALEXTENSION extension. The same guard comes before
            // the standard report and before printing.
            if (!CompareFile(this.PdfFileList[PdfFileListIndex].XmlName,
                Path.ChangeExtension(this.PdfFileList[PdfFileListIndex].XmlName, XMLORIGINALEXTENSION)))
            {
                System.Windows.Forms.MessageBox.Show(this, Resources.msg_Popup_DownloadFromServer,
                    Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            OutputReportCustom();
        }

        /// <summary>
        /// カスタムレポートの出力処理
        /// </summary>
        private void OutputReportCustom()
        {
            // The OldPhotoAlbumTypeUse setting chooses between two dialogs. Each one gets a fresh
            // model that carries only the current file's ViewName and does the rest of the output
            // itself.
            if (Properties.Settings.Default.OldPhotoAlbumTypeUse)
            {
                // Excelタイプ
                using (var dlg = new ReportOutput())
                {
                    var model = new ReportOutputModel();
                    model.FileName = this.PdfFileList[PdfFileListIndex].ViewName;
                    dlg.photoAlbumOutputData = model;
                    dlg.ShowDialog(this);
                }
            }
            else
            {
                using (var dlg = new ReportOutputBook())
                {
                    var model = new ReportOutputBookModel();
                    model.FileName = this.PdfFileList[PdfFileListIndex].ViewName;
                    dlg.model = model;
                    dlg.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// 標準レポートの出力処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonReportOriginal_Click(object sender, EventArgs e)
        {
            if (!CompareFile(this.PdfFileList[PdfFileListIndex].XmlName,
                Path.ChangeExtension(this.PdfFileList[PdfFileListIndex].XmlName, XMLORIGINALEXTENSION)))
            {
                System.Windows.Forms.MessageBox.Show(this, Resources.msg_Popup_DownloadFromServer,
                    Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            OutputReportNomal();
        }

        /// <summary>
        /// 標準レポートの出力処理
        /// </summary>
        private void OutputReportNomal()
        {
            // No export happens without at least one checked balloon, so the filters and
            // select-all menus determine the report's content.
            if (this.listViewBalloon.CheckedItems.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(
                    this, Resources.SelectedBalloonNotExists, Resources.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using (SaveFileDialog sfd = new SaveFileDialog())
            {
                //ファイル名指定
                sfd.FileName = System.IO.Path.GetFileNameWithoutExtension(PdfFileList[PdfFileListIndex].ViewName)
                    + "_" + Resources.reportJ;

                //はじめのファイル名を指定する
                sfd.Filter = Resources.ExtFilterXlsx;

                sfd.FilterIndex = 0;
                sfd.Title = Resources.msg_SelectSaveFile;
                // The proposed name is ViewName without its extension plus "_" and the reportJ
                // text, and the dialog's starting folder is restored after it closes.
                sfd.RestoreDirectory = true;

                // Graphics from this control supplies DpiY to the report drawer. It is disposed at
                // the end of the using block whether or not the user saves.
                System.Drawing.Graphics g = this.CreateGraphics();

                PhotoAlbum.PhotoAlbumBase report = null;

                // The sheet-name setting picks the left or right drawing layout, and any value
                // other than the two known names falls back to the left layout.
                switch (Settings.Default.ReportSheetNameReportBook)
                {
                    case "標準フォーム１":
                        report = new Report.ReportDrawingLeft(Report.ReportModel.Instance.Template, g.DpiY);
                        break;
                    case "標準フォーム２":
                        report = new Report.ReportDrawingRight(Report.ReportModel.Instance.Template, g.DpiY);
                        break;
                    default:
                        report = new Report.ReportDrawingLeft(Report.ReportModel.Instance.Template, g.DpiY);
                        break;
                }


                // The report is filled and written only after the user confirms a save path.
                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    // 差込むファイルの指定（ドラフト）
                    foreach (var checkedItem in listViewBalloon.CheckedItems)
                    {
                        // Items whose Tag is not a BalloonInfo are skipped, and photos are added
                        // in CheckedItems order.
                        var balloonInfo = (checkedItem as ListViewItem).Tag as BalloonInfo;
                        if (balloonInfo != null)
                        {
                            report.AddPhotoImage(balloonInfo.photoImage);
                        }
                    }

                    // 描画範囲画像の追加
                    Bitmap drawingArea = null;

                    // The capture is the intersection of the visible drawing area with the drawn
                    // image rectangle. For an 800x600 area and an image at (100,50) sized
                    // 1000x400, the result is (100,50,700,400), which is copied into a 700x400
                    // bitmap.
                    System.Drawing.Rectangle drawingAreaRect = new System.Drawing.Rectangle(0, 0,
                        PdfViewData.Instance.DrawAreaSize.Width, PdfViewData.Instance.DrawAreaSize.Height);

                    System.Drawing.Rectangle drawImageRect = new System.Drawing.Rectangle(
                        PdfViewData.Instance.DrawImagePos.X, PdfViewData.Instance.DrawImagePos.Y,
                        PdfViewData.Instance.DrawImageSize.Width, PdfViewData.Instance.DrawImageSize.Height);

                    if (ApplicationData.Instance.preViewPanel.IsHScrollBarVisible())
                    {
                        // 垂直スクロールバー幅
                        drawingAreaRect.Width -= SystemInformation.VerticalScrollBarWidth;
                    }

                    if (ApplicationData.Instance.preViewPanel.IsVScrollBarVisible())
                    {
                        // 水平スクロールバー高さ
                        drawingAreaRect.Height -= SystemInformation.HorizontalScrollBarHeight;
                    }

                    Rectangle intersectRect = Rectangle.Intersect(drawingAreaRect, drawImageRect);
                    // With no overlap drawingArea stays null, and that null is what
                    // AddDrawingCapture receives.
                    if (!intersectRect.IsEmpty)
                    {
                        // 書き出す領域が確保できる場合

                        // 出力先画像の作成
                        drawingArea = new Bitmap(intersectRect.Width, intersectRect.Height);
                        // The panel capture is copied from the intersection's position to the
                        // origin of the new bitmap, so only the overlapping pixels end up in the
                        // report.
                        Graphics outputGraphics = Graphics.FromImage(drawingArea);

                        // 描画領域のキャプチャ取得
                        Bitmap captureGraphics = Utility.ControlUtility.CaptureControl(ApplicationData.Instance.preViewPanel);

                        // 元画像の範囲を作成
                        var sourceRectangle = new Rectangle(intersectRect.Left, intersectRect.Top, intersectRect.Width, intersectRect.Height);

                        // 書き出し先画像の範囲を作成
                        var destRectangle = new Rectangle(0, 0, intersectRect.Width, intersectRect.Height);

                        // 指定した大きさで指定した位置・大きさで描画
                        outputGraphics.DrawImage(captureGraphics, destRectangle, sourceRectangle, GraphicsUnit.Pixel);
                        outputGraphics.Dispose();
                    }
                    report.AddDrawingCapture(drawingArea);

                    // 差込むファイルの指定（ファイル名）
                    report.AddFileName(PdfViewData.Instance.PdfViewName);

                    // 出力処理
                    string tempFullpath = Path.Combine(PhotoAlbum.PhotoAlbumData.Instance.GetTempReportFolder(),
                        Path.GetRandomFileName());
                    // The report is first written to a random .xlsx name in the temporary report
                    // folder. It is copied over the chosen file only on success, so a failed run
                    // leaves an existing target unchanged.
                    tempFullpath = Path.ChangeExtension(tempFullpath, "xlsx");

                    try
                    {
                        // When MakeReport returns false, the message shows ErrNo; an exception
                        // shows the same message without a number. In every case the finally block
                        // removes the temporary file.
                        if (report.MakeReport(tempFullpath, Class_fuc._WebApi.ThisUser.Name))
                        {
                            // 保存成功
                            if (File.Exists(tempFullpath))
                            {
                                File.Copy(tempFullpath, sfd.FileName, true);
                                System.Windows.Forms.MessageBox.Show(this, Resources.FinishSaveReport,
                                    Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                        else
                        {
                            // 処理失敗
                            string message = Resources.err_FailSavePhotoAlbum + "ErrNo:" + report.ErrNo.ToString();
                            System.Windows.Forms.MessageBox.Show(this, message,
                                Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show(this, Resources.err_FailSavePhotoAlbum,
                            Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    finally
                    {
                        if (File.Exists(tempFullpath))
                        {
                            File.Delete(tempFullpath);
                        }
                    }

                    // The report is disposed once the temporary file has been handled, and before
                    // the Graphics object it was built from.
                    report.Dispose();
                }
                g.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// 吹き出し一覧リストビューの[拡大表示]押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 別ウィンドウで表示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // RightSelectItemBallon is set by listViewBalloon_MouseDown on a right click. It is
            // null when that click hit no item, in which case the menu does nothing.
            if (this.RightSelectItemBallon == null)
            {
                return;
            }
            else
            {
                // 吹き出し情報表示(選択した吹き出しを表示)
                BalloonInfo balloonInfo = RightSelectItemBallon.Tag as BalloonInfo;

                // ShowComment opens the read-only viewer here because enable defaults to false.
                ShowComment(balloonInfo.photoImage);
            }
        }


        /// <summary>
        /// 吹き出し一覧リストビューのダブルクリック押下処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewBalloon_DoubleClick(object sender, EventArgs e)
        {
            // A double click opens the viewer for the first selected balloon; with no selection
            // nothing happens.
            if (listViewBalloon.SelectedItems.Count > 0)
            {
                ListViewItem itm = listViewBalloon.SelectedItems[0];
                BalloonInfo balloonInfo = itm.Tag as BalloonInfo;
                ShowComment(balloonInfo.photoImage);
            }
        }

        /// <summary>
        /// 吹き出し/コメントの編集画面処理
        /// </summary>
        /// <param name="photoImage"></param>
        private void ShowComment(PhotoImage photoImage, bool enable = false, PdfViewData.EditStateNum select = PdfViewData.EditStateNum.Camera_FirstPin)
        {
            //--enable＝true（編集モード）---//
            if (enable)
            {
                // Edit mode: the dialog is filled from the photo and, on OK, its result is written
                // back into the XML document.
                using (var dlg = new CommentEditView())
                {
                    // The wait cursor plus DoEvents let the cursor change appear before
                    // SetViewData fills the dialog.
                    this.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();

                    dlg.SetViewData(photoImage.Title, photoImage.GetFlagNo(), photoImage.CommentTitle, photoImage.LineComment);

                    this.Cursor = Cursors.Default;

                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE updateNode;

                        // select decides which XML node kind is updated: Camera_FirstPin, the
                        // default, maps to CAMERA_FIRSTPIN and any other value to
                        // MEMO_MOJI_BALLOON.
                        if (select == PdfViewData.EditStateNum.Camera_FirstPin)
                        {
                            updateNode = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                        }
                        else
                        {
                            updateNode = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
                        }

                        // 画面からデータを受け取りXMLのコメントノードを更新する
                        var commentData = new BelvoZoDocument.XmlNode_Update_Comment();

                        // The dialog writes the edited title and detail straight into the update
                        // object through ref parameters.
                        dlg.GetListViewData(ref commentData.title, ref commentData.detail);

                        // XML更新
                        xmlDocument.UpdateNodeFromBlockId(PdfViewData.Instance.DeleteSelectBlockId,
                            PdfViewData.Instance.PageNo, updateNode,
                            BelvoZoDocument.XMLNODE_UPDATE_TAG.COMMENT, commentData);

                        // The update targets the block whose id is in DeleteSelectBlockId on the
                        // current PageNo. ReDraw then repaints from the changed document.
                        ReDraw();

                        // Only string-balloon edits rebuild the page's balloon cache, because
                        // ShowBalloon on its own reuses an existing entry.
                        if (select == PdfViewData.EditStateNum.Memo_StringBalloon)
                        {
                            // 吹き出し内容を更新して表示
                            PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
                            this.ShowBalloon(PdfViewData.Instance.PageNo);
                        }
                    }
                }
            }
            //--enable＝false（閲覧モード）---//
            else
            {
                // Viewer mode only copies the title, flag number and comment lists into a new
                // model and shows it modally; nothing is written back.
                using (var dlg = new CommentViewer())
                {
                    this.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();

                    CommentViewModel model = new CommentViewModel();
                    dlg.commentViewModel = model;

                    model.Title = photoImage.Title;
                    model.PinName = photoImage.GetFlagNo();
                    model.lineComment = photoImage.LineComment;
                    model.commentTitle = photoImage.CommentTitle;

                    this.Cursor = Cursors.Default;
                    dlg.ShowDialog(this);
                }
            }
        }


        /// <summary>
        /// 吹き出し一覧リストビューのマウスダウン処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewBalloon_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The item under the pointer is remembered for the context menu; GetItemAt gives
                // null when the click lands on empty space.
                RightSelectItemBallon = listViewBalloon.GetItemAt(e.X, e.Y);
            }

            // Two or more clicks mark a double click, so the ItemCheck event raised by that same
            // click can be cancelled; any single click clears the flag.
            if (2 <= e.Clicks)
            {
                this.doubleClickFlagBalloon = true;
                return;
            }
            this.doubleClickFlagBalloon = false;
        }

        /// <summary>
        /// 吹き出し一覧リストビューの選択変更処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewBalloon_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Restoring CurrentValue cancels the toggle. This happens after a double click, where
            // clearing the flag lets only one toggle be swallowed, and whenever two or more items
            // are selected.
            if (doubleClickFlagBalloon || this.listViewBalloon.SelectedIndices.Count >= 2)
            {
                e.NewValue = e.CurrentValue;
                doubleClickFlagBalloon = false;
            }
        }

        /// <summary>
        /// タブのOwnerDrawFixedイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControlThumb_DrawItem(object sender, DrawItemEventArgs e)
        {
            // ヘッダテキストを取得
            string text = ((System.Windows.Forms.TabControl)sender).TabPages[e.Index].Text;

            // 選択されているタブ有無を取得
            bool isSelected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);

            // ブラシを作成
            Brush foreBrush;
            Brush backBrush;
            // The selected tab gets a white background and the others the system control colour.
            if (isSelected == true)
            {
                foreBrush = SystemBrushes.ControlText;
                backBrush = Brushes.White;
            }
            else
            {
                foreBrush = SystemBrushes.ControlText;
                backBrush = SystemBrushes.Control;
            }
            // A tab whose text equals the Editor resource always gets red text, whether or not it
            // is selected.
            if (text == Resources.Editor)
            {
                foreBrush = Brushes.Red;
            }

            // ヘッダテキストの描画位置を取得（中央揃え）
            StringFormat stringFormat = new StringFormat();
            // Both alignments are centred, so the text sits in the middle of e.Bounds.
            stringFormat.Alignment = StringAlignment.Center;
            stringFormat.LineAlignment = StringAlignment.Center;

            // ヘッダの背景を描画
            e.Graphics.FillRectangle(backBrush, e.Bounds);

            // ヘッダテキストを描画
            e.Graphics.DrawString(text, e.Font, foreBrush, e.Bounds, stringFormat);
        }

        /// <summary>
        /// 印刷プレビュー押下時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void buttonPrint_Click(object sender, EventArgs e)
        {
            // Printing uses the same CompareFile guard and warning as the report buttons.
            if (!CompareFile(this.PdfFileList[PdfFileListIndex].XmlName,
                Path.ChangeExtension(this.PdfFileList[PdfFileListIndex].XmlName, XMLORIGINALEXTENSION)))
            {
                System.Windows.Forms.MessageBox.Show(this, Resources.msg_Popup_DownloadFromServer,
                    Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            //一時保存ファイルを作成・取得し、その名称を仮印刷ファイルとして使用する       
            string pdf = SaveFile();

            // The extension of the path SaveFile returns decides the route: a TIFF file, when the
            // entry-person filter is Hidden, is first exported to a separate PDF.
            string extention = Path.GetExtension(pdf);
            //アプリケーション一時ファイル格納パス+ユーザー名
            string outputpath = "";
            string templatepath = "";
            if (extention.ToLower() == ".tiff" || extention.ToLower() == ".tif")
            {
                if (PdfViewData.Instance.EntryPersonFilter == FilterType.Hidden)
                {
                    // The PDF goes to a per-login folder under the temporary path with a random
                    // name; that folder is deleted recursively after printing.
                    templatepath = Class_info.TreioCloud_tmp() + "\\" + Class_fuc._WebApi.LoginId;
                    if (!Directory.Exists(templatepath))
                    {
                        Directory.CreateDirectory(templatepath);
                    }
                    outputpath = Path.ChangeExtension(Path.Combine(templatepath, Path.GetRandomFileName()), "pdf");

                    // While SavePdfFilter runs, the filter is set to ShowAll with an empty editor
                    // selection, and it is set back to Hidden afterwards.
                    PdfViewData.Instance.selectedEditerUserList.Clear();
                    PdfViewData.Instance.EntryPersonFilter = FilterType.ShowAll;
                    SavePdfFilter(PdfFileList[PdfFileListIndex].FileName,
                                    Path.ChangeExtension(this.PdfFileList[PdfFileListIndex].XmlName, XMLORIGINALEXTENSION),
                                    outputpath);
                    PdfViewData.Instance.EntryPersonFilter = FilterType.Hidden;

                    pdf = outputpath;
                }
            }

            // An empty path from SaveFile skips printing entirely.
            if (!string.IsNullOrEmpty(pdf))
            {
                // 印刷に使用するアプリケーションのパス
                string printExePath = ApplicationData.Instance.AdobeAcrobatPath;
                // The Acrobat path is preferred, and the Reader path is used when it is empty.
                if (string.IsNullOrEmpty(printExePath))
                {
                    printExePath = ApplicationData.Instance.AdobeAcrobatReaderPath;
                }

                // A result of -1 from Print invokes PrintCancel and any other value PrintEnd. Both
                // delegates are invoked directly, so each must have a handler attached.
                if (await DalroVik.fol_preview.AdobeAcrobatReaderPrint.Instance.Print(printExePath, pdf) == -1)
                {
                    PdfViewData.Instance.PrintCancel.Invoke();
                }
                else
                {
                    PdfViewData.Instance.PrintEnd.Invoke();
                }

                // templatepath stays empty unless the TIFF route ran, and Directory.Exists returns
                // false for an empty path, so only that temporary folder is removed. A failed
                // delete is written to the console and otherwise ignored.
                if (System.IO.Directory.Exists(templatepath))
                {
                    try
                    {
                        System.IO.Directory.Delete(templatepath, true);
                    }
                    catch (Exception ex)
                    {
                        System.Console.WriteLine(ex.Message);
                    }
                }
            }
        }
    }
}
