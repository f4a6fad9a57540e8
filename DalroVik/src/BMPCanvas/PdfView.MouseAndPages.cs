/*
 * Wires the drawing viewer's mouse, toolbar, page and thumbnail controls to the preview panel and
 * the shared edit state. A left click on the drawing is routed by PdfViewData.Instance.EditState:
 * line and square tools gather points in EditClickPointList, and text, balloon and first-pin tools
 * build block XML. That XML is loaded into addXmlDoc, merged into xmlDocument with ScanXmlPb,
 * registered with SetEditorList and then redrawn. Page buttons only move PageBox1.SelectedIndex
 * within its range. Thumbnail-tab refreshes pass a one-based page number, which is
 * PageBox1.SelectedIndex + 1. FirstPinClick fills and shows the context menu, recording the chosen
 * pin in PdfViewData for later menu actions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Linq;
using DalroVik.fol_preview;

using BelvoZo;
using Point = System.Drawing.Point;
using static Class_fuc;
using Properties = DalroVik.Properties;

namespace BMPCanvas
{
    /// <summary>
    /// 図面表示イメージ画面
    /// </summary>
    public partial class PdfView : UserControl
    {
        /// <summary>
        /// サムネイルパネルのクリックした時のイベント
        /// </summary>
        private void thumbnailPanel_MouseUp(object sender, MouseEventArgs e)
        {
            // The thumbnail panel's index is one higher than the page box's index, so thumbnail 1
            // selects page box entry 0. Any exception from setting an out-of-range index is
            // swallowed, leaving the current page unchanged.
            try
            {
                this.PageBox1.SelectedIndex = this.thumbnailPanel.SelectedIndex - 1;
            }
            catch
            {
            }
        }

        /// <summary>
        /// HorizontalFitButtonクリック時のイベント
        /// </summary>
        private void HorizontalFitButton_Click(object sender, EventArgs e)
        {
            // The two fit buttons work as a toggle: the active layout's button is disabled and the
            // other is enabled.
            this.HorizontalFitButton.Enabled = false;
            this.ScreenSizeFitButton.Enabled = true;

            this.PreViewPanel.PdfLayout = PreView.LayoutType.Horizontal;
            // The layout is changed before ReDraw so the zoom text read afterwards reflects the
            // new fit.
            this.PreViewPanel.ReDraw();

            // The combo shows the zoom the panel computed for the fit, not a value the user typed.
            ZoomComboBox.Text = PreViewPanel.GetZoomSize();
        }

        /// <summary>
        /// ScreenSizeFitButtonクリック時のイベント
        /// </summary>
        private void ScreenSizeFitButton_Click(object sender, EventArgs e)
        {
            this.ScreenSizeFitButton.Enabled = false;
            this.HorizontalFitButton.Enabled = true;

            this.PreViewPanel.PdfLayout = PreView.LayoutType.ScreenFit;
            this.PreViewPanel.ReDraw();

            this.ZoomComboBox.Text = this.PreViewPanel.GetZoomSize();
            PreViewPanel.Focus();
        }

        /// <summary>
        /// 図面部分のズーム制御
        /// </summary>
        private void limitZoomButton_Click(object sender, EventArgs e)
        {
            // Turning Pan off puts the panel in area-zoom mode; a left drag then defines the zoom
            // rectangle that panel1_MouseUp checks.
            this.PreViewPanel.Pan = false;
            this.PreViewPanel.Cursor = Cursors.Cross;
            PreViewPanel.Focus();
        }

        /// <summary>
        /// 図面部分の移動
        /// </summary>
        private void PanButton_Click(object sender, EventArgs e)
        {
            // Leaving any edit tool first stops later clicks from being treated as drawing input
            // while the panel is panning.
            PdfViewData.Instance.EditState = PdfViewData.EditStateNum.None;
            this.PreViewPanel.Cursor = Cursors.Hand;
            this.PreViewPanel.Pan = true;
            PreViewPanel.Focus();
        }

        /// <summary>
        /// 図面部分の機能変更
        /// </summary>
        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            // Mouse input is ignored while the background worker is running.
            if (backgroundWorker1.IsBusy)
                return;

            if (e.Button == MouseButtons.Left)
            {
                // WheelFlag is raised only while the zoom text is written back, so code reading
                // the flag can tell this update apart from typed input.
                this.WheelFlag = true;
                this.ZoomComboBox.Text = this.PreViewPanel.GetZoomSize();
                this.WheelFlag = false;

                if (this.PreViewPanel.Pan == false)
                {
                    // In zoom mode sRect is the rectangle the user dragged.
                    Rectangle sRect = this.PreViewPanel.sRect;

                    // A drag smaller than 40 pixels in either direction is not treated as a zoom.
                    // For example, 30×100 is ignored and 40×40 is accepted.
                    if ((sRect.Width < 40) || (sRect.Height < 40))
                        return;

                    // After an area zoom the layout becomes Free, so both fit buttons are
                    // re-enabled to allow returning to a fit.
                    this.PreViewPanel.PdfLayout = PreView.LayoutType.Free;

                    this.LimitZoomRadioButton.Enabled = true;

                    this.HorizontalFitButton.Enabled = true;
                    this.ScreenSizeFitButton.Enabled = true;
                }
                else
                {
                    // In pan mode the pan radio button is kept checked so the toolbar matches the
                    // panel state.
                    this.PanRadioButton.Checked = true;
                }

                PreViewPanel.Focus();
            }
        }

        /// <summary>
        /// 書き込みやラインを引くイベント制御
        /// </summary>
        private void PreViewPanel_MouseClick(object sender, MouseEventArgs e)
        {
            // Same worker guard as panel1_MouseUp: clicks are ignored while background work runs.
            if (backgroundWorker1.IsBusy)
                return;

            if (e.Button == MouseButtons.Left)
            {
                this.WheelFlag = true;
                // The zoom text is refreshed under WheelFlag, as in panel1_MouseUp.
                this.ZoomComboBox.Text = this.PreViewPanel.GetZoomSize();
                this.WheelFlag = false;

                if (this.PreViewPanel.Pan == false)
                {
                    Rectangle sRect = this.PreViewPanel.sRect;
                    // A click is distinguished from a drag by sRect. If either side exceeds 1
                    // pixel, the gesture was a drag handled elsewhere, so no point is placed.
                    if ((sRect.Width > 1) || (sRect.Height > 1))
                        return;

                    string xml;
                    // The current edit tool decides what the click does. The tools grouped first
                    // take no action on a click here.
                    switch (PdfViewData.Instance.EditState)
                    {
                        case PdfViewData.EditStateNum.Memo_Line:
                        case PdfViewData.EditStateNum.Memo_Shape:
                        case PdfViewData.EditStateNum.Check_Check:
                        case PdfViewData.EditStateNum.Check_ReverseCheck:
                        case PdfViewData.EditStateNum.Check_Circle:
                        case PdfViewData.EditStateNum.Check_Cross:
                        case PdfViewData.EditStateNum.Check_Triangle:
                        case PdfViewData.EditStateNum.Check_String:
                        case PdfViewData.EditStateNum.Camera_Pin:
                        case PdfViewData.EditStateNum.Camera_Paste:
                        case PdfViewData.EditStateNum.Camera_PasteLine:
                            break;

                        // 直線・矢印
                        case PdfViewData.EditStateNum.Memo_LineLine:
                        case PdfViewData.EditStateNum.Memo_LineArrow:
                            // An arrow cursor means the tool is not armed, so the click is
                            // skipped. Points stop being collected once the list holds 1000
                            // entries.
                            if ((this.PreViewPanel.Cursor == Cursors.Arrow) || (PdfViewData.Instance.EditClickPointList.Count >= 1000))
                                break;

                            // 選択された場所を追加する
                            PdfViewData.Instance.EditClickPointList.Add(new System.Windows.Point(sRect.X, sRect.Y));
                            // When the list reaches 1000 points, the collected points are turned
                            // into a line or an arrow depending on which of the two tools is
                            // active.
                            if (PdfViewData.Instance.EditClickPointList.Count >= 1000)
                            {
                                if (PdfViewData.Instance.EditState == PdfViewData.EditStateNum.Memo_LineLine)
                                {
                                    MakeDrawLine(BlockKind.LINE);
                                }
                                else
                                {
                                    MakeDrawLine(BlockKind.ARROW);
                                }
                            }
                            break;

                        // Rectangle tool: the first click stores the start corner and the second
                        // click stores the opposite corner.
                        case PdfViewData.EditStateNum.Memo_ShapeSquare:
                            if (this.PreViewPanel.Cursor == Cursors.Arrow)
                                break;

                            // With an empty list this click is the start corner; nothing is drawn
                            // until the next click.
                            if (PdfViewData.Instance.EditClickPointList.Count == 0)
                            {
                                // 起点指定
                                PdfViewData.Instance.EditClickPointList.Add(new System.Windows.Point(sRect.X, sRect.Y));
                                break;
                            }
                            else if (PdfViewData.Instance.EditClickPointList.Count != 1)
                                break;

                            // 終点を追加する。
                            PdfViewData.Instance.EditClickPointList.Add(new System.Windows.Point(sRect.X, sRect.Y));
                            // The square block XML is built after the end corner is added, from
                            // the two stored points. The Point argument is unused here and passed
                            // as 0,0.
                            xml = makeAddBlockXml(BlockKind.SQUARE, new Point(0, 0), "");
                            // This load, scan, register and redraw sequence is the same for every
                            // block type: parse into addXmlDoc, merge into xmlDocument, update the
                            // editor list, then repaint.
                            addXmlDoc.LoadXml(xml);
                            xmlDocument.ScanXmlPb(addXmlDoc);
                            SetEditorList(addXmlDoc);
                            this.ReDraw();
                            // Clearing the list lets the next click start a new rectangle.
                            PdfViewData.Instance.EditClickPointList.Clear();
                            break;

                        case PdfViewData.EditStateNum.Memo_String:
                            if (this.PreViewPanel.Cursor == Cursors.Arrow)
                                break;

                            string strSize;
                            // Sizes below 8 are preset entries looked up in FillLineSizeDic by
                            // their numeric key. Size 8 or above means the user-entered
                            // EDIT_SizeUser value is used instead.
                            if(8 > (int)PdfViewData.Instance.EDIT_Size)
                                strSize = FillLineSizeDic[((int)PdfViewData.Instance.EDIT_Size).ToString()];
                            else
                                strSize = PdfViewData.Instance.EDIT_SizeUser.ToString();

                            Color cl = Color.Black;

                            // The input dialog is placed at the clicked point and uses the chosen
                            // font size, drawn in black.
                            SimpleInputBox dlg = new SimpleInputBox();
                            dlg.SetFontProperties(strSize, cl);
                            dlg.SetNoControlMode();

                            dlg.SetLocation(new Point(sRect.X, sRect.Y));
                            DialogResult dlgret = dlg.ShowDialog(this.PreViewPanel);

                            // Only confirmed input adds a block; a cancelled dialog is disposed
                            // without changing the document.
                            if (dlgret == DialogResult.OK)
                            {
                                // The block size comes from the entered text: height from the
                                // dialog's text box and width from the measured width of the text
                                // in the dialog's font.
                                Point p = new Point();
                                p.Y = dlg.GetTextBoxSize().Y;
                                p.X = this.GetStringWidth(dlg.GetRealFont(), dlg.GetText());

                                xml = makeAddBlockXml(BlockKind.TEXT, p, dlg.GetText());
                                addXmlDoc.LoadXml(xml);
                                xmlDocument.ScanXmlPb(addXmlDoc);
                                SetEditorList(addXmlDoc);
                                this.ReDraw();
                            }
                            dlg.Dispose();
                            break;

                        case PdfViewData.EditStateNum.Memo_StringBalloon:
                            if (this.PreViewPanel.Cursor == Cursors.Arrow)
                                break;

                            // Balloon font size is chosen by the same rule as text: preset below
                            // 8, user value otherwise.
                            string strBalloonSize;
                            if (8 > (int)PdfViewData.Instance.EDIT_Size)
                                strBalloonSize = FillLineSizeDic[((int)PdfViewData.Instance.EDIT_Size).ToString()];
                            else
                                strBalloonSize = PdfViewData.Instance.EDIT_SizeUser.ToString();

                            // フォントの設定
                            System.Drawing.Font mFont = new System.Drawing.Font(
                                Control.DefaultFont.FontFamily,
                                float.Parse(strBalloonSize));

                            // バルーンタイトルの位置の表示文字の奥に入力ボックスの初期位置を設定する。
                            Point ptBalloon = new Point();
                            ptBalloon.Y = 0;

                            // バルーンコメントダイアログの初期か
                            PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);

                            // バルーンテキスト最大取得
                            string strNum = "";
                            string prePinNo1 = "";
                            string prePinNo2 = "";
                            string newBlockId = "";

                            // 現行で一番番号の大きい物を取得する処理
                            GetPinBalloonMaxNo(
                                BlockKind.BALLOON,
                                xmlDocument.PdfPages[PdfViewData.Instance.PageNo],
                                ref strNum,
                                ref prePinNo1,
                                ref prePinNo2,
                                ref newBlockId);

                            double txtx = double.Parse(strNum);
                            string strTitle = "";
                            // A negative EDIT_CommentNo2 means automatic numbering, so the number
                            // from GetPinBalloonMaxNo becomes the title. Otherwise the user prefix
                            // is joined with the number; for example "A" and 3 give "A3".
                            if (0 > PdfViewData.Instance.EDIT_CommentNo2)
                            {
                                // 取得した番号をタイトルにする
                                strTitle = prePinNo1;
                            }
                            else
                            {
                                // ユーザー指定をタイトルにする
                                strTitle = PdfViewData.Instance.EDIT_CommentNo1 +
                                        PdfViewData.Instance.EDIT_CommentNo2.ToString();
                            }

                            // 2： バルーンテキストの大きさから計算する座標
                            int ww;
                            // The balloon width is the size-derived offset from
                            // GetRectPosXSZFBalloon, plus 3 pixels, plus the measured width of the
                            // title. For example, an offset of 20 and a 30-pixel title give X =
                            // 53.
                            ww = (int)double.Parse(this.GetRectPosXSZFBalloon(strBalloonSize));
                            ptBalloon.X = ww + 3 + this.GetStringWidth(mFont, strTitle);

                            // The comment key combines the page number and the new block id, for
                            // example "comment_2_15" for block 15 on page 2.
                            string pi = "comment_" +
                                PdfViewData.Instance.PageNo.ToString() + "_" + newBlockId;

                            CommentEditView commentEditView = new CommentEditView();
                            // The dialog opens with one entry: a fixed title resource paired with
                            // the current local time.
                            List<string> titleList = new List<string>() { Properties.Resources.Comment1_Half };
                            List<string> commentList = new List<string>() { DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
                            commentEditView.SetViewData(pi, strTitle, titleList, commentList);
                            // Cancelling the comment dialog abandons the balloon before any XML is
                            // built.
                            if (commentEditView.ShowDialog(this) != DialogResult.OK)
                                break;

                            // The shared title and comment lists are emptied and refilled from the
                            // dialog before the balloon XML is built, so no entries from an
                            // earlier balloon remain.
                            this.GetTitleListForXml.Clear();
                            this.GetCommentListForXml.Clear();
                            commentEditView.GetListViewData(ref this.GetTitleListForXml, ref this.GetCommentListForXml);

                            // バルーンxmlを作成する
                            xml = makeAddBlockXml(BlockKind.BALLOON, ptBalloon, "");
                            addXmlDoc.LoadXml(xml);
                            xmlDocument.ScanXmlPb(addXmlDoc);
                            SetEditorList(addXmlDoc);

                            // 再描画
                            this.ReDraw();

                            // バルーン更新
                            PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
                            ShowBalloon(PdfViewData.Instance.PageNo);

                            break;

                        case PdfViewData.EditStateNum.Camera_FirstPin:
                            if (this.PreViewPanel.Cursor == Cursors.Arrow)
                                break;

                            // First-pin size is picked with the same preset-or-user rule as the
                            // text tools.
                            string strPinSize;
                            if (8 > (int)PdfViewData.Instance.EDIT_Size)
                                strPinSize = FillLineSizeDic[((int)PdfViewData.Instance.EDIT_Size).ToString()];
                            else
                                strPinSize = PdfViewData.Instance.EDIT_SizeUser.ToString();

                            // フォントの設定
                            new System.Drawing.Font(
                                Control.DefaultFont.FontFamily,
                                float.Parse(strPinSize));

                            // 要素の初期位置を設定する。
                            Point p3 = new Point();
                            p3.Y = 0;

                            // テキスト最大取得（１枚目のピンの次の番号)
                            Page page3 = xmlDocument.PdfPages[PdfViewData.Instance.PageNo];
                            string strNum3 = "";
                            string prePinNo3 = "";
                            string prePinNo4 = "";
                            string newBlockId3 = "";

                            // 現行の最大ピン番号を取得する処理
                            GetPinBalloonMaxNo(
                                BlockKind.FIRSTPIN,
                                page3,
                                ref strNum3,
                                ref prePinNo3,
                                ref prePinNo4,
                                ref newBlockId3);

                            // 9->10表示方法
                            if (0 <= PdfViewData.Instance.EDIT_PinNo2)
                                string.Concat(
                                    PdfViewData.Instance.EDIT_PinNo1,
                                    PdfViewData.Instance.EDIT_PinNo2.ToString());

                            // pinの貼り付けのxmlを作る
                            xml = makeAddBlockXml(BlockKind.FIRSTPIN, p3, "");
                            addXmlDoc.LoadXml(xml);
                            xmlDocument.ScanXmlPb(addXmlDoc);
                            SetEditorList(addXmlDoc);
                            this.ReDraw();
                            break;

                        // Any other edit state, including None, treats the click like a finished
                        // zoom: Free layout with both fit buttons enabled.
                        default:
                            this.PreViewPanel.PdfLayout = PreView.LayoutType.Free;
                            this.LimitZoomRadioButton.Enabled = true;
                            this.HorizontalFitButton.Enabled = true;
                            this.ScreenSizeFitButton.Enabled = true;
                            break;
                    }
                }
                else
                {
                    // In pan mode the click only keeps the pan radio button checked.
                    PanRadioButton.Checked = true;
                }
                PreViewPanel.Focus();
            }
        }

        #region ZoomComboBox for smartbrads
        private void ZoomComboBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Key value 13 is Enter, so the zoom is applied only when typing is confirmed.
            if (e.KeyValue == 13)
            {
                // Only digits and dots pass. Text such as "1.2.3" still matches but fails in
                // double.Parse, and the catch then returns without moving focus.
                Regex re = new Regex(@"^[0-9\.]+$");
                if (re.IsMatch(this.ZoomComboBox.Text))
                {
                    try
                    {
                        double zoomDouble10;
                        // The combo holds a percentage, so "250" becomes a factor of 2.5. The
                        // factor is clamped to 0.1–10: "5" gives 0.1 and "2000" gives 10.
                        zoomDouble10 = double.Parse(this.ZoomComboBox.Text) / 100;
                        if (zoomDouble10 > 10) zoomDouble10 = 10;
                        if (zoomDouble10 < 0.1f) zoomDouble10 = 0.1f;

                        PreViewPanel.Zooming(zoomDouble10);

                        // The text is rewritten from the panel so a clamped value shows what was
                        // actually applied.
                        this.ZoomComboBox.Text = this.PreViewPanel.GetZoomSize();
                    }
                    catch
                    {
                        return;
                    }
                    PreViewPanel.Focus();
                }
                PreViewPanel.Focus();
            }
        }
        #endregion


        #region PageButtons

        /// <summary>
        /// Sets the enabled state and image of the four page buttons from the page count and the
        /// selected index.
        /// </summary>
        private void CnangeButtonStatus()
        {
            // With several pages, both step buttons start disabled and are enabled only when a
            // move in that direction is possible. Top and Last stay enabled in every branch.
            if (this.PageBox1.Items.Count > 1)
            {
                this.PageDownButton.ImageIndex = 11;
                this.PageDownButton.Enabled = false;

                this.PageUpButton.ImageIndex = 14;
                this.PageUpButton.Enabled = false;

                this.TopPageButton.ImageIndex = 12;
                this.TopPageButton.Enabled = true;

                this.LastPageButton.ImageIndex = 13;
                this.LastPageButton.Enabled = true;

                // Not on the last page: Down and Last get their active images. On page 1 of 3
                // (index 0 < 2), Down is enabled.
                if (this.PageBox1.SelectedIndex < this.PageBox1.Items.Count - 1)
                {
                    this.PageDownButton.ImageIndex = 2;
                    this.PageDownButton.Enabled = true;

                    this.LastPageButton.ImageIndex = 7;
                    this.LastPageButton.Enabled = true;
                }

                // Not on the first page: Up and Top get their active images.
                if (this.PageBox1.SelectedIndex > 0)
                {
                    this.PageUpButton.ImageIndex = 19;
                    this.PageUpButton.Enabled = true;

                    this.TopPageButton.ImageIndex = 4;
                    this.TopPageButton.Enabled = true;
                }
            }
            else
            {
                // With one page or none, stepping is disabled in both directions.
                this.PageDownButton.ImageIndex = 11;
                this.PageDownButton.Enabled = false;

                this.PageUpButton.ImageIndex = 14;
                this.PageUpButton.Enabled = false;

                this.TopPageButton.ImageIndex = 12;
                this.TopPageButton.Enabled = true;

                this.LastPageButton.ImageIndex = 13;
                this.LastPageButton.Enabled = true;
            }
        }

        /// <summary>
        /// PageUpButton_Click
        /// </summary>
        private void PageUpButton_Click(object sender, EventArgs e)
        {
            // Stops at index 0 so the page box never gets a negative index.
            if (this.PageBox1.SelectedIndex <= 0)
                return;

            this.PageBox1.SelectedIndex--;
            PreViewPanel.Focus();
        }

        /// <summary>
        /// PageDownButton_Click
        /// </summary>
        private void PageDownButton_Click(object sender, EventArgs e)
        {
            // Stops at the last entry, Count - 1, so stepping never runs past the end of the list.
            if (this.PageBox1.SelectedIndex >= this.PageBox1.Items.Count - 1)
                return;

            this.PageBox1.SelectedIndex++;
            PreViewPanel.Focus();
        }

        /// <summary>
        /// TopPageButton_Click
        /// </summary>
        private void TopPageButton_Click(object sender, EventArgs e)
        {
            // When the first page is already selected, nothing changes and focus is not moved.
            if (this.PageBox1.SelectedIndex <= 0)
                return;

            this.PageBox1.SelectedIndex = 0;
            PreViewPanel.Focus();
        }

        /// <summary>
        /// LastPageButton_Click
        /// </summary>
        private void LastPageButton_Click(object sender, EventArgs e)
        {
            // When the last page is already selected, nothing changes and focus is not moved.
            if (this.PageBox1.SelectedIndex >= this.PageBox1.Items.Count - 1)
                return;

            this.PageBox1.SelectedIndex = this.PageBox1.Items.Count - 1;
            PreViewPanel.Focus();
        }
        #endregion //PageButtons

        #region サムネイル制御部分
        /// <summary>
        /// リサイズサイズ制御
        /// </summary>
        private void splitContainer1_Resize(object sender, EventArgs e)
        {
            // The preview width follows Panel2's client width so the drawing fills the space left
            // beside the thumbnails.
            this.PreViewPanel.Width = this.splitContainer1.Panel2.ClientSize.Width;
            this.PreViewPanel.Focus();
        }

        private void splitContainer1_Panel2_Resize(object sender, EventArgs e)
        {
            // Same width sync for resizes of the drawing pane itself, such as when the splitter
            // moves.
            this.PreViewPanel.Width = this.splitContainer1.Panel2.ClientSize.Width;
            this.PreViewPanel.Focus();
        }

        /// <summary>
        /// サムネイル表示ボタン制御
        /// </summary>
        private void ThumbOpenButton_Click(object sender, EventArgs e)
        {
            // Drawing is suspended while the thumbnail pane collapses or expands, and restored
            // afterwards, so the panel does not repaint during the layout change.
            PreViewPanel.canDraw = false;
            PreViewPanel.ViewOn = false;
            // The button image is switched along with the pane state so it reflects whether the
            // pane is open or closed.
            if (this.splitContainer1.Panel1Collapsed == true)
            {
                this.splitContainer1.Panel1Collapsed = false;
                this.ThumbOpenButton.ImageIndex = 26;
            }
            else
            {
                this.splitContainer1.Panel1Collapsed = true;
                this.ThumbOpenButton.ImageIndex = 25;
            }
            PreViewPanel.canDraw = true;
            PreViewPanel.ViewOn = true;

            PreViewPanel.Focus();
        }
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
        }

        /// <summary>
        /// サムネイルズームボタン部分制御
        /// </summary>
        private void zoomInToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Thumbnails grow in steps of 10 while below 200. From a multiple of 10, 190 becomes
            // 200 and then growth stops.
            int size = thumbnailPanel.GetThumbnailSize();
            if (size < 200)
            {
                size += 10;
                SetThumbnailSize(size);
            }
            PreViewPanel.Focus();
        }

        /// <summary>
        /// サムネイルズームボタン部分制御
        /// </summary>
        private void zoomOutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Thumbnails shrink in steps of 10 while above 50; for example 60 becomes 50 and then
            // shrinking stops.
            int size = thumbnailPanel.GetThumbnailSize();
            if (size > 50)
            {
                size -= 10;
                SetThumbnailSize(size);
            }
            PreViewPanel.Focus();
        }
        #endregion //サムネイル制御部分

        #region  ExtendDraw
        /// <summary>
        /// 下位層表示設定
        /// </summary>
        public void SetExtendDraw(bool onoff)
        {
            // The button image is chosen from the flag after it is stored, so the image always
            // matches the panel's setting.
            PreViewPanel.ExtendViewFlag = onoff;


            if (PreViewPanel.ExtendViewFlag == true)
                this.ExtendDrawButon.ImageIndex = 24;
            else
                this.ExtendDrawButon.ImageIndex = 23;
        }

        /// <summary>
        /// 下位層表示ボタン
        /// </summary>
        private void ExtendDrawButon_Click(object sender, EventArgs e)
        {
            // The filter dialog is modal. The visible thumbnail tab is refreshed only after it
            // closes, so any filter change shows in the list.
            using (DalroVik.fol_preview.PreviewFilter frm = new PreviewFilter())
            {
                frm.ShowDialog(this);

                // Tab 1 holds the photo thumbnails and tab 2 the balloons. Both take a one-based
                // page number, so page box index 0 means page 1.
                if (tabControlThumb.SelectedIndex == 1)
                {
                    // Pending window messages are processed first so the closed dialog and tab
                    // repaint before the list is rebuilt.
                    System.Windows.Forms.Application.DoEvents();
                    this._photoControl.ShowThumbnail(this.PageBox1.SelectedIndex + 1);
                    UpdateTargetText();
                }

                if (tabControlThumb.SelectedIndex == 2)
                {
                    System.Windows.Forms.Application.DoEvents();
                    ShowBalloon(this.PageBox1.SelectedIndex + 1);
                    UpdateTargetText();
                }
            }
        }
        #endregion //ExtendDraw


        #region 図面の最大化
        private void ToolBarPanel_Resize(object sender, EventArgs e)
        {
            // A toolbar resize changes the space left for the drawing, so the whole view is
            // redrawn.
            ReDraw();
            PreViewPanel.Focus();
        }

        private void LimitZoomRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Choosing area zoom leaves any edit tool and turns off panning, so the next drag is
            // read as a zoom rectangle.
            PdfViewData.Instance.EditState = PdfViewData.EditStateNum.None;
            PreViewPanel.Pan = false;
            PreViewPanel.Focus();
        }

        private void PanRadioButton_CheckedChanged(object sender, EventArgs e)
        {

        }
        #endregion

        #region Backwardground

        /// <summary>
        /// サムネイル表示切り替え
        /// </summary>
        private void tabControlThumb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching tabs reloads the newly shown list for the current page (one-based) and
            // refreshes its caption. Tab 0 needs no reload here.
            if (tabControlThumb.SelectedIndex == 1)
            {
                System.Windows.Forms.Application.DoEvents();
                _photoControl.ShowThumbnail(this.PageBox1.SelectedIndex + 1);
                UpdateTargetText();
            }
            if (tabControlThumb.SelectedIndex == 2)
            {
                System.Windows.Forms.Application.DoEvents();
                ShowBalloon(this.PageBox1.SelectedIndex + 1);
                UpdateTargetText();
            }
        }

        /// <summary>
        /// コメントである説明文を下位層表示で切り替える
        /// </summary>
        private void UpdateTargetText()
        {
            // Layer0 labels both lists with the Editor caption; the select and shared layers use
            // the Sheet caption. Any other mode leaves the captions as they are.
            if (PdfViewData.Instance.DispLayerMode == LayerMode.Layer0)
            {
                this.labelTargetPhoto.Text = Properties.Resources.Editor;
                this.labelTargetBalloon.Text = Properties.Resources.Editor;
            }
            if ((PdfViewData.Instance.DispLayerMode == LayerMode.SelectLayer) ||
                (PdfViewData.Instance.DispLayerMode == LayerMode.SharedLayer))
            {
                this.labelTargetPhoto.Text = Properties.Resources.Sheet;
                this.labelTargetBalloon.Text = Properties.Resources.Sheet;
            }
        }
        #endregion //Backwardground

        #region ContextMenu

        /// <summary>
        /// 第1ピンのコンテキストメニュー表示
        /// </summary>
        private void FirstPinClick(object sender, PhotoClickArgs e)
        {
            // Each photo image of the clicked pin is checked. Any image that fails the author
            // filter, or belongs to a stamp, stops the method before the menu is shown.
            foreach (PhotoImage pi in e.PhotoInfo.PhotoImageList.Keys)
            {
                // Editorだから、自分がAuthor
                if (PdfViewData.Instance.EDIT_Filter == PdfViewData.EditFilter.Myself)
                {
                    if (pi.Author != _WebApi.ThisUser.Id)
                    {
                        // an othre author don't allow edit.
                        return;
                    }
                }
                else
                {
                    // ThisFilterだから、自分がAuthor以外表示
                    if (pi.Author == _WebApi.ThisUser.Id)
                    {
                        // must be othre author
                        return;
                    }
                }

                // A non-zero stamp or custom-stamp flag marks a stamp block, which gets no pin
                // menu.
                if (pi.ParentBlock.StampFlg != 0 || pi.ParentBlock.CustomStampFlg != 0)
                {// stampsはだめよ
                    return;
                }

                FillLine fillLine = null;
                Text text = null;
                // Finds the block's Text (the pin number) and FillLine (the pin colour). GetType
                // is compared exactly, so subclasses are not matched, and if several vectors of
                // one type exist the last one wins.
                foreach (Vector vec in pi.ParentBlock.Vectors)
                {
                    if (typeof(Text) == vec.GetType())
                    {
                        text = (Text)vec;
                    }
                    else if (typeof(FillLine) == vec.GetType())
                    {
                        fillLine = (FillLine)vec;
                    }
                }

                foreach (ToolStripItem item in this.contextSelectMenu.Items)
                {
                    // The first menu item shows a 16×16 swatch in the pin's line colour. The same
                    // colour is stored as the starting colour for the colour editor.
                    if (item.Name == "stringToolStripMenuItem1") //ピンの色代表その１
                    {
                        if (item.Image == null)
                            item.Image = icon16BackImage;

                        SolidBrush sb = new SolidBrush(fillLine.LineColor);
                        this.icon16BackGraphics.FillRectangle(sb, 0, 0, 16, 16);
                        PdfViewData.Instance.EDIT_ContextMenuSelectEditColor = fillLine.LineColor;
                    }
                }

                // The first item's text shows the pin number taken from the Text vector.
                this.contextSelectMenu.Items["stringToolStripMenuItem1"].Text
                    = string.Format(Properties.Resources.msg_ContextMenu_ItemSelect_FirstPin_PinNo, text.Value);
                this.contextSelectMenu.Items["stringToolStripMenuItem1"].Visible = true;

                this.contextSelectMenu.Items["editColorToolStripMenuItem1"].Text = Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Color;
                this.contextSelectMenu.Items["editColorToolStripMenuItem1"].Visible = true;

                this.contextSelectMenu.Items["editThicknessToolStripMenuItem1"].Text = Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Thickness;
                // Thickness is hidden for first pins; colour, size, comment, direction and delete
                // are shown.
                this.contextSelectMenu.Items["editThicknessToolStripMenuItem1"].Visible = false;

                this.contextSelectMenu.Items["editSizeToolStripMenuItem1"].Text = Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Size;
                this.contextSelectMenu.Items["editSizeToolStripMenuItem1"].Visible = true;

                this.contextSelectMenu.Items["editCommentToolStripMenuItem1"].Text = Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Comment;
                this.contextSelectMenu.Items["editCommentToolStripMenuItem1"].Visible = true;

                this.contextSelectMenu.Items["editDirectionToolStripMenuItem1"].Text = Properties.Resources.msg_ContextMenu_ItemSelect_Edit_PinDirection;
                this.contextSelectMenu.Items["editDirectionToolStripMenuItem1"].Visible = true;

                this.contextSelectMenu.Items["deleteToolStripMenuItem1"].Text = Properties.Resources.msg_ContextMenu_ItemSelect_Delete;
                this.contextSelectMenu.Items["deleteToolStripMenuItem1"].Image = DalroVik.Properties.Resources.icon_dustbox16;
                this.contextSelectMenu.Items["deleteToolStripMenuItem1"].Visible = true;
                this.contextSelectMenu.Items["deleteToolStripMenuItem1"].Enabled = true;
                // Delete is disabled unless the Myself filter is active.
                if (PdfViewData.Instance.EDIT_Filter != PdfViewData.EditFilter.Myself)
                {
                    // generally, this must not affective.
                    this.contextSelectMenu.Items["deleteToolStripMenuItem1"].Enabled = false;
                }

                // The menu opens where the panel recorded the pin click.
                int x = this.PreViewPanel.FirstPinClickPosX;
                int y = this.PreViewPanel.FirstPinClickPosY;

                // 表示位置
                var pos = new System.Drawing.Point(x, y);

                // 操作用の記録は初期化する
                PdfViewData.Instance.DeleteSelectBlockId = e.PhotoInfo.BlockId;
                PdfViewData.Instance.EDIT_IconSelectMenuEdit = PdfViewData.EditStateNum.Camera_FirstPin;
                PdfViewData.Instance.EDIT_IconSelectMenuEdit_Photo = e;
                PdfViewData.Instance.EDIT_IconSelectMenuEdit_Size = text.Size.ToString();

                // The pin's block is looked up on the current page by the stored id to read its
                // stored direction.
                var blkInfo = xmlDocument.PdfPages[PdfViewData.Instance.PageNo].BlockList.Find(blk => blk.Id == PdfViewData.Instance.DeleteSelectBlockId);
                BelvoZoDocument.PinDirectionNum pdn;
                try
                {
                    // A reverse lookup in PinDirectionDic turns the stored direction value back
                    // into its enum key. If nothing matches, First throws; if the block is
                    // missing, blkInfo is null and also throws. Either way the default
                    // PinDirectionM45 is used.
                    pdn = BelvoZoDocument.PinDirectionDic.Where(kv => kv.Value == blkInfo.Direction).First().Key;
                }
                catch(Exception)
                {
                    pdn = BelvoZoDocument.PinDirectionNum.PinDirectionM45;
                }
                PdfViewData.Instance.EDIT_IconSelectMenuPinDirection = pdn;
                contextSelectMenu.Show((PreView)sender, pos);
            }
        }
        #endregion //ContextMenu
    }
}
