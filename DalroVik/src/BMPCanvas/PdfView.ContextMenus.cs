/*
 * Context-menu handlers for the PdfView control write the chosen pen size, pen color, memo drawing
 * mode and pin or balloon numbers into the shared PdfViewData.Instance singleton. Click and
 * drop-down-opening handlers read that state back to give the current choice a light gray
 * background and to refresh the text of the "other" and number items. Choosing a memo drawing tool
 * calls setOnlyEditMode, which locks the form and disables navigation, zoom, print and thumbnail
 * tabs while the edit state is a pen-only state. It restores them afterwards, with tmpMax and
 * tmpMin carrying the saved form sizes from the locking call to the unlocking call. Closing the
 * memo menu, except on a focus change, and closing the camera menu without clicking an item both
 * click PanRadioButton to return to pan mode. The helpers at the end build the editor filter lists
 * and report whether the current XML file differs byte by byte from its saved original copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Security.Cryptography;
using System.IO;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;
using DalroVik;
using BelvoZo;
using Image = System.Drawing.Image;
using System.Security.AccessControl;
using DalroVik.fol_preview;
using System.Net.Sockets;
using System.Diagnostics.Eventing.Reader;
using Properties = DalroVik.Properties;

namespace BMPCanvas
{
    public partial class PdfView : UserControl
    {
        #region "メニューイベント"
        #region カラー&大きさ
        #region サイズ
        /// <summary>
        /// Each fixed-size handler only stores an EditSize member. SetSizeContextMenuBackColor
        /// later casts EDIT_Size to int to index contextMenuColorSizeSize_Tbl, so the enum order
        /// and that table's order must line up.
        /// </summary>
        private void contextMenuColorSizeSize_16_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_Size = PdfViewData.EditSize.Size16;
        }

        private void contextMenuColorSizeSize_20_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_Size = PdfViewData.EditSize.Size20;
        }

        private void contextMenuColorSizeSize_26_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_Size = PdfViewData.EditSize.Size26;
        }

        private void contextMenuColorSizeSize_34_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_Size = PdfViewData.EditSize.Size34;
        }

        /// <summary>
        /// Prompts for a custom pen size. Only values from 3.0 up to, but not including, 100.0 are
        /// accepted. A parse failure, an out-of-range value or a cancel shows an error box and
        /// leaves EDIT_Size and EDIT_SizeUser unchanged.
        /// </summary>
        private void contextMenuColorSizeSize_Other_Click(object sender, EventArgs e)
        {
            // The FillLineSizeDic entry under key "0" only seeds strFillLineSizeNum. On OK the
            // typed text replaces it, and on any other path it is never read.
            int sizeNumber = 0;
            string strFillLineSize = sizeNumber.ToString();
            string strFillLineSizeNum = FillLineSizeDic[strFillLineSize];

            string msg = null;
            SimpleInputBox inputBox = new SimpleInputBox();
            inputBox.SetTitle(Properties.Resources.msg_Popup_Size_Title);
            inputBox.StartPosition = FormStartPosition.CenterParent;
            // The box is prefilled only when a custom size is already active, formatted to one
            // decimal; 12.5 shows as "12.5".
            if (PdfViewData.Instance.EDIT_Size == PdfViewData.EditSize.Other)
            {
                inputBox.SetText(PdfViewData.Instance.EDIT_SizeUser.ToString("0.0"));
            }
            if (inputBox.ShowDialog(this) == DialogResult.OK)
            {
                strFillLineSizeNum = inputBox.GetText();
                double editSizeUser;
                if (double.TryParse(strFillLineSizeNum, out editSizeUser))
                {
                    // Range check traced: 2.9 is rejected, 3.0 passes, 99.9 passes and 100.0 is
                    // rejected by the next test.
                    if (3.0 > editSizeUser)
                    {
                        msg = Properties.Resources.msg_Popup_Size_Error_Value;
                    }
                    else if (100.0 <= editSizeUser)
                    {
                        msg = Properties.Resources.msg_Popup_Size_Error_Value;
                    }
                }
                else
                {
                    msg = Properties.Resources.msg_Popup_Size_Error_Value;
                }
            }
            else
            {
                msg = Properties.Resources.msg_Popup_Size_Cancel;
            }
            // A form shown with ShowDialog is only hidden when it closes, so it is disposed here
            // before the result message is shown.
            inputBox.Dispose();
            if (null != msg)
            {
                MessageBox.Show(msg, Properties.Resources.msg_Popup_Size_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // The text was already checked by TryParse, so Parse cannot fail here. The value
                // is then truncated toward zero at one decimal: 45.99 becomes 459.9, then 459,
                // then 45.9, not 46.0.
                PdfViewData.Instance.EDIT_Size = PdfViewData.EditSize.Other;
                PdfViewData.Instance.EDIT_SizeUser = Double.Parse(strFillLineSizeNum);
                PdfViewData.Instance.EDIT_SizeUser = Math.Truncate(PdfViewData.Instance.EDIT_SizeUser * 10) / 10;
                MessageBox.Show(string.Format(Properties.Resources.msg_Popup_Size_Set, PdfViewData.Instance.EDIT_SizeUser), Properties.Resources.msg_Popup_Size_Title, MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }
        #endregion

        #region カラー
        /// <summary>
        /// Each fixed-color handler only stores an EditColor member. SetColorContextMenuBackColor
        /// casts EDIT_Color to int to pick the item name from contextMenuColorSizeColor_Tbl.
        /// </summary>
        private void contextMenuColorSizeColor_Black_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_Color = PdfViewData.EditColor.Black;
        }

        private void contextMenuColorSizeColor_Red_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_Color = PdfViewData.EditColor.Red;
        }

        private void contextMenuColorSizeColor_Green_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_Color = PdfViewData.EditColor.Green;
        }

        private void contextMenuColorSizeColor_Blue_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_Color = PdfViewData.EditColor.Blue;
        }

        private void contextMenuColorSizeColor_Yellow_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_Color = PdfViewData.EditColor.Yellow;
        }

        private void contextMenuColorSizeColor_Purple_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_Color = PdfViewData.EditColor.Purple;
        }

        private void contextMenuColorSizeColor_SkyBlue_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_Color = PdfViewData.EditColor.SkyBlue;
        }

        private void contextMenuColorSizeColor_White_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_Color = PdfViewData.EditColor.White;
        }

        /// <summary>
        /// Nothing changes if the color dialog is cancelled.
        /// </summary>
        private void contextMenuColorSizeColor_Other_Click(object sender, EventArgs e)
        {
            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                // Color.Name gives a known-color name such as Red, or an eight-digit ARGB hex
                // string otherwise. The "#" is added only for the confirmation message.
                string editColorUserHtml = "#" + colorDialog1.Color.Name;
                PdfViewData.Instance.EDIT_Color = PdfViewData.EditColor.Other;
                // Rebuilding from ToArgb keeps only the ARGB value, not the known-color identity
                // of the dialog's color.
                PdfViewData.Instance.EDIT_ColorUser = Color.FromArgb(colorDialog1.Color.ToArgb());
                MessageBox.Show(string.Format(Properties.Resources.msg_Popup_Color_Set, editColorUserHtml), Properties.Resources.msg_Popup_Color_Title, MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        /// <summary>
        /// Both the click and the drop-down-opening events refresh the highlight, so the current
        /// color is marked however the submenu is opened.
        /// </summary>
        private void contextMenuColorSizeColor_Click(object sender, EventArgs e)
        {
            SetColorContextMenuBackColor(sender);
        }

        private void contextMenuColorSizeColor_DropDownOpening(object sender, EventArgs e)
        {
            SetColorContextMenuBackColor(sender);
        }

        /// <summary>
        /// Resets every item to SystemColors.Control and then marks exactly one item LightGray, or
        /// none if no match is found. When a custom color is active, the Other item also gets
        /// iconBackImage as its icon, painted in the user's color. The same method serves two
        /// menus, told apart by the parent's text. The selection-edit menu matches
        /// EDIT_ContextMenuSelectEditColor against ColorAttr. The normal menu uses the EDIT_Color
        /// enum value directly.
        /// </summary>
        private void SetColorContextMenuBackColor(object sender)
        {
            int sizeMenuIndex = (int)PdfViewData.Instance.EDIT_Color;

            ToolStripDropDownItem parent = (ToolStripDropDownItem)sender;
            ToolStripItemCollection itemList = parent.DropDownItems;

            foreach (ToolStripItem item in itemList)
            {
                item.BackColor = SystemColors.Control;
                if ("contextMenuColorSizeColor_Other" == item.Name)
                {
                    if (PdfViewData.EditColor.Other == PdfViewData.Instance.EDIT_Color)
                    {
                        item.BackColor = SystemColors.Control;
                        // The icon is attached only on the first call with a custom color. Later
                        // calls only repaint a 32 by 32 square through iconBackGraphics.
                        if (null == item.Image)
                        {
                            item.Image = iconBackImage;
                        }
                        SolidBrush myBrush = new SolidBrush(PdfViewData.Instance.EDIT_ColorUser);
                        iconBackGraphics.FillRectangle(myBrush, 0, 0, 32, 32);
                    }
                }
            }

            // Compares against the resource text, so this branch depends on the menu caption
            // matching msg_ContextMenu_ItemSelect_Edit_Color exactly.
            if (parent.Text == Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Color)
            {
                int foundIndex = -1;
                // Compares only R, G and B, so alpha is ignored. The first matching ColorAttr
                // entry wins, and its index also selects the name in
                // editColorToolStripMenuItem1_Tbl.
                for (int i = 0; i < ColorAttr.Length; i++)
                {
                    // 配列に一致
                    if ((ColorAttr[i].R == PdfViewData.Instance.EDIT_ContextMenuSelectEditColor.R) &&
                        (ColorAttr[i].B == PdfViewData.Instance.EDIT_ContextMenuSelectEditColor.B) &&
                        (ColorAttr[i].G == PdfViewData.Instance.EDIT_ContextMenuSelectEditColor.G))
                    {
                        foundIndex = i;
                        sizeMenuIndex = i;
                        break;
                    }
                }

                // If the selection color is not in ColorAttr, no item is highlighted and every
                // item keeps the Control background.
                if (0 > foundIndex) { return; }

                // メニュー選択編集時の編集色に合致するメニュー項目を探し
                ToolStripItem[] findItems = itemList.Find(editColorToolStripMenuItem1_Tbl[sizeMenuIndex], true);

                if (1 == findItems.Length)
                {
                    findItems[0].BackColor = Color.LightGray;
                }
            }
            else
            {
                // For the normal menu the index is the raw EDIT_Color value, so Other maps to
                // whichever entry of contextMenuColorSizeColor_Tbl sits at that position.
                ToolStripItem[] findItems = itemList.Find(contextMenuColorSizeColor_Tbl[sizeMenuIndex], true);
                if (1 == findItems.Length)
                {
                    findItems[0].BackColor = Color.LightGray;
                }
            }
        }

        #endregion

        #region サイズ
        /// <summary>
        /// As with color, both click and drop-down opening refresh the size highlight.
        /// </summary>
        private void contextMenuColorSizeSize_Click(object sender, EventArgs e)
        {
            SetSizeContextMenuBackColor(sender);
        }

        private void contextMenuColorSizeSize_DropDownOpening(object sender, EventArgs e)
        {
            SetSizeContextMenuBackColor(sender);
        }

        /// <summary>
        /// Resets all items and then highlights one. In the normal menu the index comes from
        /// EDIT_Size. In the selection-edit menu the index comes from parsing
        /// EDIT_IconSelectMenuEdit_Size and finding an exactly equal value in
        /// contextMenuColorSizeSizeReal_Tbl. The Other item's name differs between the two menus,
        /// so it is chosen first from the submenu text.
        /// </summary>
        private void SetSizeContextMenuBackColor(object sender)
        {
            int sizeMenuIndex = (int)PdfViewData.Instance.EDIT_Size;

            ToolStripDropDownItem submenu = (ToolStripDropDownItem)sender;
            ToolStripItemCollection items = submenu.DropDownItems;
            string contextMenuColorSizeSize_OtherName = "";
            if (submenu.Text == Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Size)
            {
                contextMenuColorSizeSize_OtherName = editSizeToolStripMenuItem1_Other.Name;
            }
            else
            {
                contextMenuColorSizeSize_OtherName = contextMenuColorSizeSize_Other.Name;
            }

            foreach (ToolStripItem item in items)
            {
                item.BackColor = SystemColors.Control;
                if (item.Name == contextMenuColorSizeSize_OtherName)
                {
                    // When a custom size is active, the Other item's caption shows EDIT_SizeUser
                    // through the msg_ContextMenu_ColorSize_Other format.
                    if (PdfViewData.EditSize.Other == PdfViewData.Instance.EDIT_Size)
                    {
                        item.BackColor = SystemColors.Control;
                        item.Text = string.Format(Properties.Resources.msg_ContextMenu_ColorSize_Other, PdfViewData.Instance.EDIT_SizeUser);
                    }
                }
            }

            if (submenu.Text == Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Size)
            {
                int i;

                // -1 marks "not found yet". After the loop, a value still at -1 is replaced by the
                // table length.
                sizeMenuIndex = -1;

                // メニュー選択編集時の編集色に合致するメニュー項目を探し
                for (i = 0; i < contextMenuColorSizeSizeReal_Tbl.Length; i++)
                {
                    try
                    {
                        // Exact double equality is used. A text such as "26" parses to 26.0 and
                        // matches an entry of 26.0 exactly.
                        if (contextMenuColorSizeSizeReal_Tbl[i] == (Double.Parse(PdfViewData.Instance.EDIT_IconSelectMenuEdit_Size)))
                        {
                            sizeMenuIndex = i;
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        // An unparseable size throws on every pass, so the index ends at 0 and the
                        // first entry is highlighted.
                        sizeMenuIndex = 0;
                    }
                }

                if (-1 == sizeMenuIndex)
                {
                    // With no match, i equals the table length, so editSizeToolStripMenuItem1_Tbl
                    // needs one more entry than the real-size table, used for a non-standard size.
                    sizeMenuIndex = i;
                }


                ToolStripItem[] findItems = items.Find(editSizeToolStripMenuItem1_Tbl[sizeMenuIndex], true);

                if (sizeMenuIndex >= contextMenuColorSizeSizeReal_Tbl.Length)
                {
                    // The ninth item of this drop-down is addressed by position. It shows the raw
                    // size text when no table entry matched, and an empty argument otherwise.
                    items[8].Text = string.Format(Properties.Resources.msg_ContextMenu_ColorSize_Other, PdfViewData.Instance.EDIT_IconSelectMenuEdit_Size);
                }
                else
                {
                    items[8].Text = string.Format(Properties.Resources.msg_ContextMenu_ColorSize_Other, "");
                }

                if (1 == findItems.Length)
                {
                    findItems[0].BackColor = Color.LightGray;
                }
            }
            else
            {
                // For the normal menu, EDIT_Size is cast straight to an index into
                // contextMenuColorSizeSize_Tbl.
                ToolStripItem[] findItems = items.Find(contextMenuColorSizeSize_Tbl[sizeMenuIndex], true);
                if (1 == findItems.Length)
                {
                    findItems[0].BackColor = Color.LightGray;
                }
            }
        }

        #endregion

        #endregion

        #region ペンのみ操作モード制御
        /// <summary>
        /// サムネイルの選択情報を制御
        /// </summary>
        private void tabControlThumb_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Cancelling the Selecting event keeps the current thumbnail tab while the pen-only
            // lock is on.
            if (OnlyEditModeFlg)
            {
                //ペンのみ操作モード時は切り替えを行わせない
                e.Cancel = true;
            }
        }
        /// <summary>
        /// ペンのみ操作モード制御
        /// </summary>
        public void setOnlyEditMode()
        {
            //描画系の切り替えをされた場合、描画待機モードにする
            if (PdfViewData.Instance.IsOnlyEditState())
            {
                // The flag check means OnlyEditMode runs only when the state actually changes. A
                // second locking call would otherwise overwrite tmpMax and tmpMin with the
                // already-locked size.
                if (!OnlyEditModeFlg)
                {
                    OnlyEditMode(true);
                }
            }
            else
            {
                if (OnlyEditModeFlg)
                {
                    OnlyEditMode(false);
                }
            }
            return;
        }
        /// <summary>
        /// true saves the form's maximum and minimum sizes and pins both to the current size, so
        /// the window cannot be resized. It also fixes the splitter, removes three thumbnail tabs
        /// and disables every control listed except the memo, color/size and edit-end buttons.
        /// false restores the saved sizes and sets every listed control back to enabled, rather
        /// than to its earlier Enabled value; edit-end is the only one disabled again.
        /// </summary>
        private void OnlyEditMode(bool mode)
        {
            if (mode)
            {
                FormMain.MaximizeBox = false;
                // The saved sizes must be read before MaximumSize and MinimumSize are overwritten
                // two lines below, or the restore would bring back the locked size.
                tmpMax = FormMain.MaximumSize;
                tmpMin = FormMain.MinimumSize;
                FormMain.MaximumSize = FormMain.Size;
                FormMain.MinimumSize = FormMain.Size;
                splitContainer1.IsSplitterFixed = true;
                //サムネイル非表示にする（全ページ、履歴のときはツールボタンが画面表示認識がないのでロジック側でリターン）
                //PdfView_MouseDoubleClick予防
                tabControlThumb.TabPages.Remove(tabPageBalloon);
                tabControlThumb.TabPages.Remove(tabPageJpeg);
                tabControlThumb.TabPages.Remove(tabPagePdf);
                ThumbOpenButton.Enabled = false;
                //PgUP、PgDn、Home、Last、直接入力
                TopPageButton.Enabled = false;
                PageUpButton.Enabled = false;
                PageDownButton.Enabled = false;
                LastPageButton.Enabled = false;
                PageBox1.Enabled      = false;
                //統合・カスタムボタン
                ZoomOutButton.Enabled = false;
                ZoomInButtun.Enabled = false;
                ZoomComboBox.Enabled = false;
                HorizontalFitButton.Enabled = false;
                ScreenSizeFitButton.Enabled = false;
                //拡張ボタン押下時とアップデート時操作禁止
                ExtendDrawButon.Enabled = false;
                //印刷
                savePdfButton.Enabled = false;
                buttonPrint.Enabled = false;
                //右回転、左回転
                RightTurnButton.Enabled = false;
                LeftTurnButton.Enabled = false;
                //前頁次頁ページ
                PrevFileButton.Enabled = false;
                NextFileButton.Enabled = false;
                //手書き以外のツール操作
                PanRadioButton.Enabled = false;
                LimitZoomRadioButton.Enabled = false;
                EditMemoButton.Enabled = true;
                EditCameraButton.Enabled = false;
                EditSelectButton.Enabled = false;
                ColorSizeButton.Enabled = true;
                //連動ボタン
                SyncButton.Enabled = false;
                //スクロールバー操作制限
                PreViewPanel.SetEnableScrollBar(false);
                EditEndButton.Enabled = true;
                OnlyEditModeFlg = true;
            }
            else
            {
                FormMain.MaximizeBox = true;
                FormMain.MaximumSize = tmpMax;
                FormMain.MinimumSize = tmpMin;
                splitContainer1.IsSplitterFixed = false;
                //元のタブに戻す
                tabControlThumb.TabPages.Add(tabPagePdf);
                tabControlThumb.TabPages.Add(tabPageJpeg);
                tabControlThumb.TabPages.Add(tabPageBalloon);
                ThumbOpenButton.Enabled = true;
                //PgUP、PgDn、Home、Last、直接入力
                TopPageButton.Enabled = true;
                PageUpButton.Enabled = true;
                PageDownButton.Enabled = true;
                LastPageButton.Enabled = true;
                PageBox1.Enabled = true;
                //統合・カスタムボタン
                ZoomOutButton.Enabled = true;
                ZoomInButtun.Enabled = true;
                ZoomComboBox.Enabled = true;
                HorizontalFitButton.Enabled = true;
                ScreenSizeFitButton.Enabled = true;
                //拡張ボタン押下時とアップデート時操作禁止
                ExtendDrawButon.Enabled = true;
                //印刷
                savePdfButton.Enabled = true;
                buttonPrint.Enabled = true;
                //右回転、左回転
                RightTurnButton.Enabled = true;
                LeftTurnButton.Enabled = true;
                //前頁次頁ページ
                PrevFileButton.Enabled = true;
                NextFileButton.Enabled = true;
                //手書き以外のツール操作
                PanRadioButton.Enabled = true;
                LimitZoomRadioButton.Enabled = true;
                EditMemoButton.Enabled = true;
                EditCameraButton.Enabled = true;
                EditSelectButton.Enabled = true;
                ColorSizeButton.Enabled = true;
                //連動ボタン
                SyncButton.Enabled = true;
                //スクロールバー操作不可制限解除
                PreViewPanel.SetEnableScrollBar(true);
                EditEndButton.Enabled = false;
                OnlyEditModeFlg = false;
            }
        }
        #endregion

        #region メモ

        /// <summary>
        /// The memo shape handlers share one sequence. Set EditState first, because setOnlyEditMode
        /// reads it. Turn pan off and reset the cursor, focus this control, and clear
        /// EditClickPointList so a new shape does not start with points left from a previous one.
        /// </summary>
        private void contextMenuMemoLineLine_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EditState = PdfViewData.EditStateNum.Memo_LineLine;
            PreViewPanel.Pan = false;
            PreViewPanel.Cursor = Cursors.Default;
            this.Focus();
            PdfViewData.Instance.EditClickPointList.Clear();
            setOnlyEditMode();
        }

        private void contextMenuMemoLineArrow_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EditState = PdfViewData.EditStateNum.Memo_LineArrow;
            PreViewPanel.Pan = false;
            PreViewPanel.Cursor = Cursors.Default;
            this.Focus();
            PdfViewData.Instance.EditClickPointList.Clear();
            setOnlyEditMode();
        }

        private void contextMenuMemoShapeSquare_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EditState = PdfViewData.EditStateNum.Memo_ShapeSquare;
            PreViewPanel.Pan = false;
            PreViewPanel.Cursor = Cursors.Default;
            this.Focus();
            PdfViewData.Instance.EditClickPointList.Clear();
            setOnlyEditMode();
        }

        /// <summary>
        /// Refreshes the balloon-number item text on both drop-down opening and click.
        /// </summary>
        private void contextMenuMemoString_DropDownOpening(object sender, EventArgs e)
        {
            contextMenuMemoStringBalloon_No(sender);
        }

        private void contextMenuMemoString_Click(object sender, EventArgs e)
        {
            contextMenuMemoStringBalloon_No(sender);
        }

        /// <summary>
        /// Updates the caption of the item named contextMenuMemoStringBalloonSetNo. A positive
        /// EDIT_CommentNo2 is shown as stored. Otherwise the balloon dictionary for the current
        /// page is rebuilt and GetPinBalloonMaxNo supplies the second number.
        /// </summary>
        private void contextMenuMemoStringBalloon_No(object sender)
        {
            ToolStripItemCollection items = ((ToolStripDropDownItem)sender).DropDownItems;
            foreach (ToolStripItem item in items)
            {
                if (item.Name == "contextMenuMemoStringBalloonSetNo")
                {
                    // The set-number dialog stores EDIT_CommentNo2 only when its value is above
                    // zero, so a positive value here means a user-chosen number.
                    if (0 < PdfViewData.Instance.EDIT_CommentNo2)
                    {
                        item.Text = string.Format(Properties.Resources.msg_ContextMenu_Memo_StringBalloon_SetNo, PdfViewData.Instance.EDIT_CommentNo1, PdfViewData.Instance.EDIT_CommentNo2);
                    }
                    else
                    {
                        // 吹き出し番号リスト再作成
                        PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);

                        // ピン番号及び吹き出し番号最大値取得
                        string strMaxPinNo1 = "";
                        string strMaxPinNo2 = "";
                        string strMaxBalloonNo1 = "";
                        string strMaxBalloonNo2 = "";
                        GetPinBalloonMaxNo(BlockKind.BALLOON, xmlDocument.PdfPages[PdfViewData.Instance.PageNo], ref strMaxPinNo1, ref strMaxPinNo2, ref strMaxBalloonNo1, ref strMaxBalloonNo2);
                        // The second number shown is whatever GetPinBalloonMaxNo wrote into its
                        // second ref argument.
                        item.Text = string.Format(Properties.Resources.msg_ContextMenu_Memo_StringBalloon_SetNo, PdfViewData.Instance.EDIT_CommentNo1, strMaxPinNo2);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the line and square tools, the text tools focus PreViewPanel and leave
        /// EditClickPointList as it is.
        /// </summary>
        private void contextMenuMemoStringString_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EditState = PdfViewData.EditStateNum.Memo_String;
            PreViewPanel.Pan = false;
            PreViewPanel.Cursor = Cursors.Default;
            PreViewPanel.Focus();
            setOnlyEditMode();
        }

        private void contextMenuMemoStringBalloon_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EditState = PdfViewData.EditStateNum.Memo_StringBalloon;
            PreViewPanel.Pan = false;
            PreViewPanel.Cursor = Cursors.Default;
            PreViewPanel.Focus();
            setOnlyEditMode();
        }

        /// <summary>
        /// Asks for a balloon number as a prefix string and an integer. The integer must parse and
        /// be above zero. "0" or "-3" gives the value error, a non-number gives the value error, a
        /// result without exactly two fields gives the "none" error, and cancel gives the cancel
        /// message. EDIT_CommentNo1 and EDIT_CommentNo2 change only on success. Every path ends by
        /// clicking PanRadioButton.
        /// </summary>
        private void contextMenuMemoStringBalloonSetNo_Click(object sender, EventArgs e)
        {
            SimpleInputBoxForPinNo inputBox = new SimpleInputBoxForPinNo();
            inputBox.SetTitle(Properties.Resources.msg_Popup_BalloonNo_Title);
            inputBox.StartPosition = FormStartPosition.CenterParent;
            string[] strPinNo = new string[2];
            strPinNo[0] = PdfViewData.Instance.EDIT_CommentNo1;
            strPinNo[1] = "";
            if (0 > PdfViewData.Instance.EDIT_CommentNo2)
            {
                string dummyPinNo1 = "";
                string dummyBalloonNo1 = "";
                string dummyBalloonNo2 = "";
                // Passing strPinNo[1] by ref lets GetPinBalloonMaxNo write the suggested number
                // straight into the array sent to the dialog. The other ref arguments are
                // discarded.
                GetPinBalloonMaxNo(BlockKind.BALLOON, xmlDocument.PdfPages[PdfViewData.Instance.PageNo], ref dummyPinNo1, ref strPinNo[1], ref dummyBalloonNo1, ref dummyBalloonNo2);
            }
            else
            {
                strPinNo[1] = PdfViewData.Instance.EDIT_CommentNo2.ToString();
            }
            inputBox.SetText(strPinNo);
            string OUT_strPinNo1 = "";
            int OUT_strPinNo2 = -1;
            string msg = null;
            String[] pinInfo = null;
            /* ポップアップ起動(結果が必要) */
            if (inputBox.ShowDialog(this) == DialogResult.OK)
            {
                pinInfo = inputBox.GetText();
                if (2 == pinInfo.Length)
                {
                    int pinNo;
                    if (int.TryParse(pinInfo[1], out pinNo))
                    {
                        if (0 >= pinNo)
                        {
                            msg = Properties.Resources.msg_Popup_PinNo_Error_Value;
                        }
                        else
                        {
                            OUT_strPinNo2 = int.Parse(pinInfo[1]);
                            // A null prefix leaves OUT_strPinNo1 as an empty string.
                            if (null != pinInfo[0])
                            {
                                OUT_strPinNo1 = pinInfo[0];
                            }
                        }
                    }
                    else
                    {
                        msg = Properties.Resources.msg_Popup_PinNo_Error_Value;
                    }
                }
                else
                {
                    msg = Properties.Resources.msg_Popup_PinNo_Error_None;
                }
            }
            else
            {
                msg = Properties.Resources.msg_Popup_PinNo_Cancel;
            }
            inputBox.Dispose();
            if (null != msg)
            {
                MessageBox.Show(msg, Properties.Resources.msg_Popup_PinNo_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(string.Format(Properties.Resources.msg_Popup_BalloonnNo_Set, pinInfo[0], pinInfo[1]), Properties.Resources.msg_Popup_BalloonNo_Title, MessageBoxButtons.OK, MessageBoxIcon.None);
                PdfViewData.Instance.EDIT_CommentNo1 = OUT_strPinNo1;
                PdfViewData.Instance.EDIT_CommentNo2 = OUT_strPinNo2;
            }
            PanRadioButton.PerformClick();
        }

        /// <summary>
        /// Before the camera menu shows, the set-pin-number item's caption is refreshed. A negative
        /// EDIT_PinNo2 means no number has been set, so the suggestion comes from
        /// GetPinBalloonMaxNo with FIRSTPIN for the current page.
        /// </summary>
        private void contextMenuCamera_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ToolStripItemCollection items = contextMenuCamera.Items;
            foreach (ToolStripItem item in items)
            {
                if (item.Name == "contextMenuCameraSetPinNo")
                {
                    string strMaxPinNo2 = "";
                    if (0 > PdfViewData.Instance.EDIT_PinNo2)
                    {
                        // ピン番号最大値取得
                        Page targetPage = xmlDocument.PdfPages[PdfViewData.Instance.PageNo];
                        string strMaxPinNo1 = "";
                        string strMaxBalloonNo1 = "";
                        string strMaxBalloonNo2 = "";
                        GetPinBalloonMaxNo(BlockKind.FIRSTPIN, targetPage, ref strMaxPinNo1, ref strMaxPinNo2, ref strMaxBalloonNo1, ref strMaxBalloonNo2);
                    }
                    else
                    {
                        strMaxPinNo2 = PdfViewData.Instance.EDIT_PinNo2.ToString();
                    }
                    item.Text = string.Format(Properties.Resources.msg_ContextMenu_PinNoSet, PdfViewData.Instance.EDIT_PinNo1, strMaxPinNo2);
                }
            }
        }

        #endregion

        #region カメラ

        #region カメラ開始地点追加処理

        /// <summary>
        /// カメラ開始地点追加
        /// </summary>
        private void contextMenuCameraFirstPin_Click(object sender, EventArgs e)
        {
            // 編集モード設定
            PdfViewData.Instance.EditState = PdfViewData.EditStateNum.Camera_FirstPin;

            // マウスポインタ変更
            PreViewPanel.Pan = false;
            // Unlike the memo handlers, this neither clears EditClickPointList nor calls
            // setOnlyEditMode, so the pen-only lock is not applied for the first-pin tool.
            PreViewPanel.Cursor = Cursors.Default;
            PreViewPanel.Focus();
        }
        #endregion

        /// <summary>
        /// Same dialog flow and validation as the balloon-number handler, but the values are stored
        /// in EDIT_PinNo1 and EDIT_PinNo2 and the messages use the pin-number texts.
        /// </summary>
        private void contextMenuCameraSetPinNo_Click(object sender, EventArgs e)
        {
            SimpleInputBoxForPinNo inputBox = new SimpleInputBoxForPinNo();
            inputBox.SetTitle(Properties.Resources.msg_Popup_PinNo_Title);
            inputBox.StartPosition = FormStartPosition.CenterParent;
            string[] strPinNo = new string[2];
            strPinNo[0] = PdfViewData.Instance.EDIT_PinNo1;
            strPinNo[1] = "";
            if (0 > PdfViewData.Instance.EDIT_PinNo2)
            {
                Page targetPage = xmlDocument.PdfPages[PdfViewData.Instance.PageNo];
                string dummyPinNo1 = "";
                string dummyBalloonNo1 = "";
                string dummyBalloonNo2 = "";
                GetPinBalloonMaxNo(BlockKind.FIRSTPIN, targetPage, ref dummyPinNo1, ref strPinNo[1], ref dummyBalloonNo1, ref dummyBalloonNo2);
            }
            else
            {
                strPinNo[1] = PdfViewData.Instance.EDIT_PinNo2.ToString();
            }
            inputBox.SetText(strPinNo);
            string OUT_strPinNo1 = "";
            int OUT_strPinNo2 = -1;
            string msg = null;
            String[] pinInfo = null;
            /* ポップアップ起動(結果が必要) */
            if (inputBox.ShowDialog(this) == DialogResult.OK)
            {
                pinInfo = inputBox.GetText();
                if (2 == pinInfo.Length)
                {
                    int pinNo;
                    if (int.TryParse(pinInfo[1], out pinNo))
                    {
                        if (0 >= pinNo)
                        {
                            msg = Properties.Resources.msg_Popup_PinNo_Error_Value;
                        }
                        else
                        {
                            OUT_strPinNo2 = int.Parse(pinInfo[1]);
                            if (null != pinInfo[0])
                            {
                                OUT_strPinNo1 = pinInfo[0];
                            }
                        }
                    }
                    else
                    {
                        msg = Properties.Resources.msg_Popup_PinNo_Error_Value;
                    }
                }
                else
                {
                    msg = Properties.Resources.msg_Popup_PinNo_Error_None;
                }
            }
            else
            {
                msg = Properties.Resources.msg_Popup_PinNo_Cancel;
            }
            inputBox.Dispose();
            if (null != msg)
            {
                MessageBox.Show(msg, Properties.Resources.msg_Popup_PinNo_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(string.Format(Properties.Resources.msg_Popup_PinNo_Set, pinInfo[0], pinInfo[1]), Properties.Resources.msg_Popup_PinNo_Title, MessageBoxButtons.OK, MessageBoxIcon.None);
                PdfViewData.Instance.EDIT_PinNo1 = OUT_strPinNo1;
                PdfViewData.Instance.EDIT_PinNo2 = OUT_strPinNo2;
            }
            PanRadioButton.PerformClick();
        }

        #endregion

        #region 選択

        #region 文字編集
        private void contextMojiSelectMenuEdit_Click(object sender, EventArgs e)
        {
        }
        #endregion
        #endregion

        /// <summary>
        /// Any close other than a focus change returns to pan mode, including a close caused by
        /// clicking an item.
        /// </summary>
        private void contextMenuMemo_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (ToolStripDropDownCloseReason.AppFocusChange != e.CloseReason)
            {
                PanRadioButton.PerformClick();
            }
        }

        /// <summary>
        /// Clicking an item keeps the tool that item chose. Escape or a click outside the menu
        /// returns to pan mode.
        /// </summary>
        private void contextMenuCamera_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (
                (ToolStripDropDownCloseReason.ItemClicked != e.CloseReason) &&
                (ToolStripDropDownCloseReason.AppFocusChange != e.CloseReason)
                )
            {
                PanRadioButton.PerformClick();
            }
        }
        #endregion


        /// <summary>
        /// 編集者を絞り込みリストに追加（ログインユーザ以外）
        /// </summary>
        private void SetEditorList(XmlDocument doc = null)
        {
            // 編集者リスト作成
            PdfViewData.Instance.CreateEditerList(addXmlDoc);

            // 絞り込み
            FilterType type = PdfViewData.Instance.EntryPersonFilter;
            // Rebuilds the editor list from addXmlDoc, not from the doc parameter. Only the
            // ShowAll and UserSelect filters go on to add the login user to the selected list and
            // to editFilter, and only when FindIndex finds that user missing, so the user is never
            // added twice.
            if (type != FilterType.ShowAll && type != FilterType.UserSelect)
            {
                return;
            }

            // 絞り込みリストにログイン・ユーザがない場合
            if (0 > PdfViewData.Instance.selectedEditerUserList.FindIndex(x => x == Class_fuc._WebApi.LoginId))
            {
                // 絞り込みリストにログイン・ユーザを追加
                PdfViewData.Instance.selectedEditerUserList.Add(Class_fuc._WebApi.LoginId);
                // 表示対象になるように編集者リストに入れる
                PreViewPanel.editFilter.Add(Class_fuc._WebApi.LoginId);
            }
        }

        /// <summary>
        /// 全編集者を絞り込みリストに追加
        /// </summary>
        private void DeleteEditorList()
        {
            // 編集者リスト作成
            PdfViewData.Instance.CreateEditerList(null);

            // 絞りこみリストに全編集者を追加
            foreach (EditerInfo info in PdfViewData.Instance.editerList)
            {
                // Neither list is cleared first. Every editor's AccountId is appended to
                // selectedEditerUserList, and then the whole selected list, including any entries
                // it already held, is appended to editFilter.
                PdfViewData.Instance.selectedEditerUserList.Add(info.AccountId);
            }
            // 編集者フィルターに追加
            PreViewPanel.editFilter.AddRange(PdfViewData.Instance.selectedEditerUserList);
        }

        /// <summary>
        /// ファイルを比較する。
        /// </summary>
        /// <param name="file1">ファイル1名</param>
        /// <param name="file2">ファイル2名</param>
        /// <returns>true:同じ、false:異なる</returns>
        private bool CompareFile(string file1, string file2)
        {
            // 同じファイルなら同一内容
            if (file1 == file2)
            {
                // Identical path strings count as equal without opening either file. The
                // comparison is an ordinary case-sensitive string check.
                return true;
            }

            // Both streams start as null so the finally block can close whichever ones were
            // actually opened.
            FileStream fs1 = null;
            FileStream fs2 = null;
            bool ret = false;

            try
            {
                // ファイルを開く
                fs1 = new System.IO.FileStream(file1, System.IO.FileMode.Open);
                // If either file cannot be opened, the exception goes to the caller. The finally
                // block still closes any stream already opened.
                fs2 = new System.IO.FileStream(file2, System.IO.FileMode.Open);

                // ファイルサイズが同じ場合のみ内容を比較する
                if (fs1.Length == fs2.Length)
                {
                    // 1バイトずつ読み込んで内容を確認
                    int b1, b2;
                    // Different lengths skip this block and return false without reading. With
                    // equal lengths both streams reach -1 on the same read, so the loop stops at
                    // the first differing byte or at the end of the files.
                    do
                    {
                        b1 = fs1.ReadByte();
                        b2 = fs2.ReadByte();
                    }
                    while (b1 == b2 && b1 != -1);

                    // Traced: for "ABC" against "ABD" the loop stops at 67 against 68 and returns
                    // false. For two identical files it stops at -1 against -1 and returns true.
                    if (b1 == b2)
                    {
                        ret = true;
                    }
                }
            }
            catch (Exception exp)
            {
                throw exp;
            }
            finally
            {
                if (fs1 != null) fs1.Close();
                if (fs2 != null) fs2.Close();
            }

            return ret;
        }


        /// <summary>
        /// カメラ取り消し中の確認。
        /// </summary>
        /// <returns>true:カメラを取消し中/false:取消し中ではない</returns>
        public bool CheckAdditionDiscarded()
        {
            // 配列が添え字以上保持していないならスルー
            if (PdfFileListIndex < 0)
            {
                // A negative index means no file is current.
                return false;
            }

            // 保持するアイテムが0ならスルー
            if (PdfFileList.Count == 0)
            {
                // An empty file list also reports false.
                return false;
            }

            // カレントのXMLのファイル名を取得する。
            string currentFilePath = PdfFileList[PdfFileListIndex].XmlName;

            // カレントのXML名をオリジナル名につける。
            string originalFile = Path.ChangeExtension(PdfFileList[PdfFileListIndex].XmlName, XMLORIGINALEXTENSION);

            // xmlのファイル比較し、違っていたら、追加かカメラを取り消している場合がある。
            if (CompareFile(currentFilePath, originalFile) == false) 
            {
                // The original copy is the current XML path with its extension replaced by
                // XMLORIGINALEXTENSION. Any byte difference from it is treated as a discarded
                // addition or camera cancel in progress. If the copy is missing, CompareFile's
                // exception reaches the caller.
                return true;
            }

            return false;

        }

    }
}
