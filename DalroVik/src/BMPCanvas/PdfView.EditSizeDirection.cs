/*
 * Carries out the context-menu commands that resize or re-point the selected annotation block on
 * the PdfView canvas. The size handlers, both fixed and typed-in, pick an update type and a size
 * parameter from the edit mode in PdfViewData.Instance.EDIT_IconSelectMenuEdit. They write the
 * change into xmlDocument for DeleteSelectBlockId on the current PageNo, then call ReDraw; for
 * string balloons they also rebuild the balloon dictionary and call ShowBalloon. The direction
 * items follow the same path through one shared method. ChangePinBalloonSize returns new geometry
 * through ref parameters, and the drop-down opening handlers highlight the direction currently
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BelvoZo;
using DalroVik.fol_preview;

namespace BMPCanvas
{
    /// <summary>
    /// 指定したファイルのページをキャンパスに表示し、描画を行うコントロールクラスです。
    /// </summary>
    public partial class PdfView : UserControl
    {
        #region メンバ変数

        /// <summary>
        /// Declared static, so one value is shared by every PdfView instance in the process.
        /// </summary>
        private static bool Drawing = false;

        /// <summary>
        /// Static and shared by all PdfView instances; it starts as "0" and changes only through
        /// SetReadOnlyFlg.
        /// </summary>
        private static string UserReadOnly = "0";

        #endregion

        #region コンテキストメニューイベント

        // サイズ変更 コンテキストメニュー
        #region サイズ変更コンテキストメニュー・フォントサイズ指定変更

        /// <summary>
        /// 16ポイント指定変更 クリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editSizeToolStripMenuItem1_16_Click(object sender, System.EventArgs e)
        {
            // サイズ変更？
            BelvoZoDocument.XMLNODE_UPDATE_TYPE nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            // Left unassigned here on purpose: every case that reaches the update assigns it and
            // every other case returns, which satisfies C# definite assignment.
            BelvoZoDocument.XmlNode_Update_Size changeParameter;
            // The edit mode of the selected block decides both the node type and which helper
            // builds the size parameter; modes not listed return without changing anything.
            switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case PdfViewData.EditStateNum.Memo_String: // 文言
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
                    // Only plain memo text uses the string-size helper; balloons and all camera
                    // pin kinds use the first-pin helper with the same size text.
                    changeParameter = GetChangeStringSizeParameter("16");
                    break;

                case PdfViewData.EditStateNum.Memo_StringBalloon: // 文言フキダシ
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
                    // The string balloon takes the first-pin parameter, not the string one, so its
                    // size is stored the way pins store it.
                    changeParameter = GetChangeFirstPinSizeParameter("16");
                    break;

                case PdfViewData.EditStateNum.Camera_FirstPin:// 始点(1点目)
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                    changeParameter = GetChangeFirstPinSizeParameter("16");
                    break;

                case PdfViewData.EditStateNum.Camera_Pin:// 終点(2点目以降)
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
                    changeParameter = GetChangeFirstPinSizeParameter("16");
                    break;

                case PdfViewData.EditStateNum.Camera_PasteLine:// 貼付リード線
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    changeParameter = GetChangeFirstPinSizeParameter("16");
                    break;

                // A pasted image has no size setting, so the method returns before any document
                // update or redraw.
                case PdfViewData.EditStateNum.Camera_Paste:// 貼付画像
                    // サイズ変更対象でない
                    return;

                // Any other edit mode, including no selection, is silently ignored.
                default:
                    return;
            }

            // ブロック情報を更新(サイズ)
            xmlDocument.UpdateNodeFromBlockId(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo, nodeType, BelvoZoDocument.XMLNODE_UPDATE_TAG.SIZE, changeParameter);
            // The document update has to come first, because ReDraw paints from the updated
            // document; in the reverse order the canvas would show the old size.
            ReDraw();

            // Balloons get an extra refresh after the redraw: the balloon dictionary for the
            // current page is rebuilt from the updated document, then ShowBalloon displays it
            // again at the new size.
            if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Memo_StringBalloon)
            {
                PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
                ShowBalloon(PdfViewData.Instance.PageNo);
            }
        }

        /// <summary>
        /// 20ポイント指定変更 クリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editSizeToolStripMenuItem1_20_Click(object sender, System.EventArgs e)
        {
            // サイズ変更？
            BelvoZoDocument.XMLNODE_UPDATE_TYPE nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            BelvoZoDocument.XmlNode_Update_Size changeParameter;
            // Same flow as the 16-point handler, with the size text "20" passed to whichever
            // helper the mode selects.
            switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case PdfViewData.EditStateNum.Memo_String: // 文言
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
                    changeParameter = GetChangeStringSizeParameter("20");
                    break;

                case PdfViewData.EditStateNum.Memo_StringBalloon: // 文言フキダシ
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
                    changeParameter = GetChangeFirstPinSizeParameter("20");
                    break;

                case PdfViewData.EditStateNum.Camera_FirstPin:// 始点(1点目)
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                    changeParameter = GetChangeFirstPinSizeParameter("20");
                    break;

                case PdfViewData.EditStateNum.Camera_Pin:// 終点(2点目以降)
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
                    changeParameter = GetChangeFirstPinSizeParameter("20");
                    break;

                case PdfViewData.EditStateNum.Camera_PasteLine:// 貼付リード線
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    changeParameter = GetChangeFirstPinSizeParameter("20");
                    break;

                // A pasted image is not resizable, so nothing is written.
                case PdfViewData.EditStateNum.Camera_Paste:// 貼付画像
                    // サイズ変更対象でない
                    return;

                default:
                    return;
            }

            // ブロック情報を更新(サイズ)
            xmlDocument.UpdateNodeFromBlockId(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo, nodeType, BelvoZoDocument.XMLNODE_UPDATE_TAG.SIZE, changeParameter);
            // Redraw after the update so the 20-point size shows at once.
            ReDraw();

            // Balloon overlays are built separately from the canvas drawing, so they are rebuilt
            // and shown again after the change.
            if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Memo_StringBalloon)
            {
                PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
                ShowBalloon(PdfViewData.Instance.PageNo);
            }
        }

        /// <summary>
        /// 26ポイント指定変更 クリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editSizeToolStripMenuItem1_26_Click(object sender, System.EventArgs e)
        {
            // サイズ変更？
            BelvoZoDocument.XMLNODE_UPDATE_TYPE nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            BelvoZoDocument.XmlNode_Update_Size changeParameter;
            // Same flow as the other fixed sizes, with size text "26".
            switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case PdfViewData.EditStateNum.Memo_String: // 文言
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
                    changeParameter = GetChangeStringSizeParameter("26");
                    break;

                case PdfViewData.EditStateNum.Memo_StringBalloon: // 文言フキダシ
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
                    changeParameter = GetChangeFirstPinSizeParameter("26");
                    break;

                case PdfViewData.EditStateNum.Camera_FirstPin:// 始点(1点目)
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                    changeParameter = GetChangeFirstPinSizeParameter("26");
                    break;

                case PdfViewData.EditStateNum.Camera_Pin:// 終点(2点目以降)
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
                    changeParameter = GetChangeFirstPinSizeParameter("26");
                    break;

                case PdfViewData.EditStateNum.Camera_PasteLine:// 貼付リード線
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    changeParameter = GetChangeFirstPinSizeParameter("26");
                    break;

                case PdfViewData.EditStateNum.Camera_Paste:// 貼付画像
                    // サイズ変更対象でない
                    return;

                default:
                    return;
            }

            // ブロック情報を更新(サイズ)
            xmlDocument.UpdateNodeFromBlockId(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo, nodeType, BelvoZoDocument.XMLNODE_UPDATE_TAG.SIZE, changeParameter);
            // Redraw after the update so the new size is painted.
            ReDraw();

            // The balloon dictionary is rebuilt for the current page only.
            if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Memo_StringBalloon)
            {
                PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
                ShowBalloon(PdfViewData.Instance.PageNo);
            }
        }

        /// <summary>
        /// 34ポイント指定変更 クリック時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editSizeToolStripMenuItem1_34_Click(object sender, System.EventArgs e)
        {
            // サイズ変更？
            BelvoZoDocument.XMLNODE_UPDATE_TYPE nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            BelvoZoDocument.XmlNode_Update_Size changeParameter;
            // Same flow as the other fixed sizes, with size text "34".
            switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case PdfViewData.EditStateNum.Memo_String: // 文言
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
                    changeParameter = GetChangeStringSizeParameter("34");
                    break;

                case PdfViewData.EditStateNum.Memo_StringBalloon: // 文言フキダシ
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
                    changeParameter = GetChangeFirstPinSizeParameter("34");
                    break;

                case PdfViewData.EditStateNum.Camera_FirstPin:// 始点(1点目)
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                    changeParameter = GetChangeFirstPinSizeParameter("34");
                    break;

                case PdfViewData.EditStateNum.Camera_Pin:// 終点(2点目以降)
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
                    changeParameter = GetChangeFirstPinSizeParameter("34");
                    break;

                case PdfViewData.EditStateNum.Camera_PasteLine:// 貼付リード線
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    changeParameter = GetChangeFirstPinSizeParameter("34");
                    break;

                case PdfViewData.EditStateNum.Camera_Paste:// 貼付画像
                    // サイズ変更対象でない
                    return;

                default:
                    return;
            }

            // ブロック情報を更新(サイズ)
            xmlDocument.UpdateNodeFromBlockId(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo, nodeType, BelvoZoDocument.XMLNODE_UPDATE_TAG.SIZE, changeParameter);
            // Redraw after the document update.
            ReDraw();

            // Balloons are refreshed last, after the canvas has been redrawn.
            if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Memo_StringBalloon)
            {
                PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
                ShowBalloon(PdfViewData.Instance.PageNo);
            }
        }

        #endregion

        /// <summary>
        /// サイズ変更 その他(数値を入力)押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editSizeToolStripMenuItem1_Other_Click(object sender, System.EventArgs e)
        {
            //元のサイズ
            int pageNo = 0;
            // The key is built from a fixed 0, so the lookup always uses key "0", whatever page is
            // shown.
            string key = pageNo.ToString();
            // Read before the dialog opens; it is replaced by the typed text when OK is pressed,
            // and on cancel the method returns before the value is used.
            string before = FillLineSizeDic[key];

            // Null means the input was accepted; any message set below makes the method show it
            // and return without editing anything.
            string errormaesege = null;

            // The dialog is prefilled with the current size kept in EDIT_IconSelectMenuEdit_Size
            // and centered on its parent.
            SimpleInputBox inputBox = new SimpleInputBox();
            inputBox.SetTitle(DalroVik.Properties.Resources.msg_Popup_Size_Title);
            inputBox.StartPosition = FormStartPosition.CenterParent;
            inputBox.SetText(PdfViewData.Instance.EDIT_IconSelectMenuEdit_Size);
            // Shown modally with this control as owner, so the rest of the method waits for the
            // user to close it.
            if (inputBox.ShowDialog(this) == DialogResult.OK)
            {
                before = inputBox.GetText();

                double val = 0;
                // Parsed with the current culture, so the decimal separator follows the user's
                // regional settings.
                if (double.TryParse(before, out val))
                {
                    //ｻｲｽﾞ制限範囲
                    if (3 > val)
                    {
                        // The accepted range is 3 or more and below 100: "2.9" is rejected here,
                        // while "3" and "99.99" pass.
                        errormaesege = DalroVik.Properties.Resources.msg_Popup_Size_Error_Value;
                    }
                    else if (100 <= val)
                    {
                        // "100" and anything larger land here, so 100 itself is out of range.
                        errormaesege = DalroVik.Properties.Resources.msg_Popup_Size_Error_Value;
                    }
                }
                else
                {
                    // Text that does not parse as a number, such as "abc" or an empty box, gives
                    // the same range error message.
                    errormaesege = DalroVik.Properties.Resources.msg_Popup_Size_Error_Value;
                }
            }
            else
            {
                // Cancel is handled like an error: a cancel message is shown with the error icon,
                // and the method returns.
                errormaesege = DalroVik.Properties.Resources.msg_Popup_Size_Cancel;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // once its text has been read.
            inputBox.Dispose();

            if(errormaesege != null)
            {
                // One error box covers all three rejection cases; only the message text differs.
                MessageBox.Show(errormaesege, DalroVik.Properties.Resources.msg_Popup_Size_Title,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // サイズ変更？
            BelvoZoDocument.XMLNODE_UPDATE_TYPE nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            BelvoZoDocument.XmlNode_Update_Size changeParameter;
            // Holds the validated size once it has been truncated to one decimal place.
            double val2 = 0;
            switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case PdfViewData.EditStateNum.Memo_String: // 文言
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
                    // Parse cannot fail here, because the same text already passed TryParse above
                    // in the same culture.
                    val2 = double.Parse(before);
                    // Truncates toward zero to one decimal: 12.37 becomes 123.7, then 123, then
                    // 12.3; it does not round up.
                    val2 = Math.Truncate(val2 * 10) / 10;
                    // The value is then written with two decimals, so 12.3 becomes "12.30" and 16
                    // becomes "16.00".
                    changeParameter = GetChangeStringSizeParameter(val2.ToString("0.00"));
                    break;

                case PdfViewData.EditStateNum.Memo_StringBalloon: // 文言フキダシ
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
                    val2 = double.Parse(before);
                    val2 = Math.Truncate(val2 * 10) / 10;
                    // Balloons use the first-pin helper here too, matching the fixed-size
                    // handlers.
                    changeParameter = GetChangeFirstPinSizeParameter(val2.ToString("0.00"));
                    break;

                case PdfViewData.EditStateNum.Camera_FirstPin:// 始点(1点目)
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                    val2 = double.Parse(before);
                    val2 = Math.Truncate(val2 * 10) / 10;
                    changeParameter = GetChangeFirstPinSizeParameter(val2.ToString("0.00"));
                    break;

                case PdfViewData.EditStateNum.Camera_Pin:// 終点(2点目以降)
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
                    val2 = double.Parse(before);
                    val2 = Math.Truncate(val2 * 10) / 10;
                    changeParameter = GetChangeFirstPinSizeParameter(val2.ToString("0.00"));
                    break;

                case PdfViewData.EditStateNum.Camera_PasteLine:// 貼付リード線
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    val2 = double.Parse(before);
                    val2 = Math.Truncate(val2 * 10) / 10;
                    changeParameter = GetChangeFirstPinSizeParameter(val2.ToString("0.00"));
                    break;

                // For a pasted image the input has already been accepted, yet it is dropped
                // without a message.
                case PdfViewData.EditStateNum.Camera_Paste:// 貼付画像
                    // サイズ変更対象でない
                    return;

                default:
                    return;
            }

            // ブロック情報を更新(サイズ)
            xmlDocument.UpdateNodeFromBlockId(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo, nodeType, BelvoZoDocument.XMLNODE_UPDATE_TAG.SIZE, changeParameter);
            // Redraw after the update, as in the fixed-size handlers.
            ReDraw();

            // Balloon overlays are rebuilt for the current page after a typed-in size change as
            // well.
            if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Memo_StringBalloon)
            {
                PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
                ShowBalloon(PdfViewData.Instance.PageNo);
            }
        }

        /// <summary>
        /// ピンリードのサイズ変更
        /// </summary>
        /// <param name="orgRect">矩形</param>
        /// <param name="orgOrigin">テキスト矩形の座標</param>
        /// <param name="changeSize">変更する文言サイズ</param>
        /// <param name="textValue">変更するテキスト</param>
        /// <param name="blockRectXml">変更する矩形</param>
        /// <param name="fillLineValueXml">変更する点</param>
        /// <param name="textOriginXml">変更するテキスト矩形の座標</param>
        /// <param name="rotate">回転方向</param>
        /// <param name="rotationOrigin">回転点</param>
        /// <param name="phRect">回転貼付画像の矩形</param>
        /// <param name="ldLinePoints">回転貼付のリード線</param>
        /// <param name="photoPasteBlock">ヘッダやフッタ登録を行う場合の画像ブロック</param>
        private void ChangePinBalloonSize(BelvoZo.Rect orgRect, BelvoZo.Point orgOrigin, string changeSize, string textValue,
            ref BelvoZo.Rect blockRectXml, ref List<BelvoZo.Point> fillLineValueXml, ref BelvoZo.Point textOriginXml, BelvoZoDocument.PinDirectionNum rotate, BelvoZo.Point rotationOrigin,
            ref BelvoZo.Rect phRect, ref List<BelvoZo.Point> ldLinePoints, BelvoZo.Block photoPasteBlock = null)
        {
            // The ref outputs may come in null; each is created here so the code below can set its
            // properties without a null check.
            if (blockRectXml == null)
            {
                blockRectXml = new BelvoZo.Rect();
            }
            if (fillLineValueXml == null)
            {
                fillLineValueXml = new List<BelvoZo.Point>();
            }
            if (textOriginXml == null)
            {
                textOriginXml = new BelvoZo.Point();
            }

            //ロード情報取得
            BelvoZo.Page page = this.xmlDocument.PdfPages[PdfViewData.Instance.PageNo];

            // The branch depends on the shared edit mode, not on a parameter, so the caller must
            // set EDIT_IconSelectMenuEdit before calling.
            switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case PdfViewData.EditStateNum.Memo_StringBalloon: // 文言フキダシ
                    // A fixed margin of 3 added both to the block width and to the text X offset.
                    const double DEF_LINE_SIZE = 3;     //固定のフキダシ描画余白

                    // changeSize must be a number that double.Parse and float.Parse accept in the
                    // current culture; otherwise they throw.
                    double valx = double.Parse(GetRectPosXSZFBalloon(changeSize));
                    // vy is the size itself, used below for the text origin.
                    double vy = double.Parse(changeSize);

                    //文字のサイズに合わせて待避するようにする
                    Font font = new System.Drawing.Font(Control.DefaultFont.FontFamily, float.Parse(changeSize));

                    //文言部分の座標
                    blockRectXml.Width = valx + DEF_LINE_SIZE + GetStringWidth(font, textValue);
                    // The block width is the helper's X value, plus the 3 margin, plus the text
                    // width measured in the default font family at changeSize points; the height
                    // comes from the Y helper.
                    blockRectXml.Height = double.Parse(GetRectPosYSZBalloon(changeSize));
                    blockRectXml.Left = orgRect.Left;
                    // Keeps the bottom edge fixed and grows or shrinks upward: with Top 100,
                    // Height 20 and a new height of 30, Top becomes 90, and the bottom stays at
                    // 120.
                    blockRectXml.Top = orgRect.Top + orgRect.Height - blockRectXml.Height;

                    // Text X is the size plus the margin: size 16 gives "19.00". Y scales the
                    // document's TextPositionY_FirstPin10 constant by size/10.
                    string ph0 = (vy + DEF_LINE_SIZE).ToString("0.00");
                    string ph1 = ((BelvoZoDocument.TextPositionY_FirstPin10 / 10d) * vy).ToString("0.00");
                    // Going through the "0.00" strings rounds both coordinates to two decimals
                    // before they are stored.
                    textOriginXml.X = double.Parse(ph0);
                    textOriginXml.Y = double.Parse(ph1);
                    // Here the ref list is replaced by a new list, while the pin cases below
                    // append to the list passed in.
                    fillLineValueXml = GetFillLineBalloonPointList(changeSize);
                    break;

                case PdfViewData.EditStateNum.Camera_FirstPin:// 始点(1点目)
                    // A point template for size "10" is fetched and passed by ref, so the rotate
                    // call below may change it; it is a local list, not shared with the caller.
                    List<BelvoZo.Point> testBlockListCamera_FP = xmlDocument.GetFillLineFirstPinPointList("10");

                    BelvoZo.Point testRotationOriginCamera_FP = null;
                    // With no rotation origin supplied, the pin rotates about the bottom-left
                    // corner of orgRect, that is (Left, Top + Height).
                    if (rotationOrigin == null)
                    {
                        testRotationOriginCamera_FP = new BelvoZo.Point(orgRect.Left, orgRect.Top + orgRect.Height);          //ピン矢印.axsr
                    }
                    else
                    {
                        // A new Point is built from the given origin rather than using the
                        // caller's object directly.
                        testRotationOriginCamera_FP = new BelvoZo.Point(rotationOrigin);                                      //ピン矢印.axsr
                    }

                    // A first pin has no pasted photo, so the photo rectangle and lead-line
                    // arguments are null.
                    BelvoZo.BelvoZoDocument.PinRotateParameter rParaCFP = xmlDocument.GetRectParameterForRotatePinCreate(orgRect, page, rotate, double.Parse(changeSize), ref testBlockListCamera_FP, textValue, testRotationOriginCamera_FP
                    , null, null);
                    
                    // The fields are copied into the existing output objects instead of replacing
                    // the references, so objects the caller already holds see the new values.
                    blockRectXml.Left = rParaCFP.rotateBlockRect.Left;
                    blockRectXml.Top = rParaCFP.rotateBlockRect.Top;
                    blockRectXml.Width = rParaCFP.rotateBlockRect.Width;
                    blockRectXml.Height = rParaCFP.rotateBlockRect.Height;
                    textOriginXml.X = rParaCFP.rotationTextOrigin.X;
                    textOriginXml.Y = rParaCFP.rotationTextOrigin.Y;
                    // Appended, so any points already in a non-null list passed in stay at its
                    // front.
                    fillLineValueXml.AddRange(rParaCFP.rotationFillLine);
                    break;

                // A plain pin and a pasted lead line share this path; they differ only in the
                // photo data prepared below.
                case PdfViewData.EditStateNum.Camera_Pin:// 終点(2点目以降)
                case PdfViewData.EditStateNum.Camera_PasteLine:// 貼付リード線
                    // Uses the pin template rather than the first-pin template, again at size
                    // "10".
                    List<BelvoZo.Point> testBlockListCamera_Pin = xmlDocument.GetFillLinePinPointList("10");

                    BelvoZo.Point testRotationOriginCamera_Pin = null;
                    if (rotationOrigin == null)
                    {
                        // The default rotation point is the same bottom-left corner as for the
                        // first pin.
                        testRotationOriginCamera_Pin = new BelvoZo.Point(orgRect.Left, orgRect.Top + orgRect.Height);          //ピン矢印.axsr
                    }
                    else
                    {
                        testRotationOriginCamera_Pin = new BelvoZo.Point(rotationOrigin);                                      //ピン矢印.axsr
                    }

                    BelvoZo.Rect testRotationRectCamera_Pin = null;
                    List<BelvoZo.Point> testRotationLdlinePoints = null;
                    // Only the lead-line mode reads photoPasteBlock, so callers must pass a
                    // non-null block in that mode or this throws.
                    if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Camera_PasteLine)
                    {
                        // A separate Rect built from the photo's rectangle values is handed to the
                        // rotate call.
                        testRotationRectCamera_Pin = new BelvoZo.Rect(photoPasteBlock.PhotoRect.Left, photoPasteBlock.PhotoRect.Top, photoPasteBlock.PhotoRect.Width, photoPasteBlock.PhotoRect.Height);          //ピン矢印.axsr
                        testRotationLdlinePoints = new List<BelvoZo.Point>();
                        // The lead-line points are copied into a fresh list before being handed to
                        // the rotate call.
                        testRotationLdlinePoints.AddRange(photoPasteBlock.LeadLinePoints);

                        // The photo outputs are created only in lead-line mode, so in Camera_Pin
                        // mode they stay null unless the caller passed them in.
                        if (phRect == null)
                        {
                            phRect = new BelvoZo.Rect();
                        }
                        if (ldLinePoints == null)
                        {
                            ldLinePoints = new List<BelvoZo.Point>();
                        }
                    }

                    // For Camera_Pin the last two arguments are null, so only the lead-line mode
                    // passes photo data to the rotate call.
                    BelvoZo.BelvoZoDocument.PinRotateParameter rParaCP = xmlDocument.GetRectParameterForRotatePinCreate(orgRect, page, rotate, double.Parse(changeSize), ref testBlockListCamera_Pin, textValue, testRotationOriginCamera_Pin
                                                                        , testRotationRectCamera_Pin, testRotationLdlinePoints);

                    blockRectXml.Left = rParaCP.rotateBlockRect.Left;
                    blockRectXml.Top = rParaCP.rotateBlockRect.Top;
                    blockRectXml.Width = rParaCP.rotateBlockRect.Width;
                    blockRectXml.Height = rParaCP.rotateBlockRect.Height;
                    textOriginXml.X = rParaCP.rotationTextOrigin.X;
                    textOriginXml.Y = rParaCP.rotationTextOrigin.Y;
                    fillLineValueXml.AddRange(rParaCP.rotationFillLine);
                    // Runs whenever phRect is non-null, including Camera_Pin mode if the caller
                    // passed one; it also reads photoPasteBlock, so a block is needed whenever
                    // phRect is given.
                    if (phRect != null)
                    {
                        // Only the photo's position moves, to rParaCP.photoRectPoint; its width
                        // and height stay those of the original photo rectangle.
                        phRect.Left = rParaCP.photoRectPoint.X;
                        phRect.Top = rParaCP.photoRectPoint.Y;
                        phRect.Width = photoPasteBlock.PhotoRect.Width;
                        phRect.Height = photoPasteBlock.PhotoRect.Height;
                    }
                    // The rotated lead-line points are appended to ldLinePoints, not assigned over
                    // it.
                    if (ldLinePoints != null)
                    {
                        ldLinePoints.AddRange(rParaCP.leadLinePoints);
                    }

                    break;

                // A pasted image is not resized: the outputs keep the values from the caller or
                // the empty objects created above.
                case PdfViewData.EditStateNum.Camera_Paste:// 貼付画像
                    // サイズ変更対象でない
                    break;

                default:
                    break;
            }
        }

        #endregion

        #region コンテキストメニュー・方向転換コンテキストメニュー

        /// <summary>
        /// Each direction item only forwards its fixed PinDirectionNum to the common handler below.
        /// </summary>
        private void editDirectionToolStripMenuItem1_0_Click(object sender, EventArgs e)
        {
            editDirectionToolStripMenuItem1_Com_Click(BelvoZoDocument.PinDirectionNum.PinDirection0);
        }

        private void editDirectionToolStripMenuItem1_45_Click(object sender, EventArgs e)
        {
            editDirectionToolStripMenuItem1_Com_Click(BelvoZoDocument.PinDirectionNum.PinDirection45);
        }

        private void editDirectionToolStripMenuItem1_90_Click(object sender, EventArgs e)
        {
            editDirectionToolStripMenuItem1_Com_Click(BelvoZoDocument.PinDirectionNum.PinDirection90);
        }

        private void editDirectionToolStripMenuItem1_135_Click(object sender, EventArgs e)
        {
            editDirectionToolStripMenuItem1_Com_Click(BelvoZoDocument.PinDirectionNum.PinDirection135);
        }

        private void editDirectionToolStripMenuItem1_180_Click(object sender, EventArgs e)
        {
            editDirectionToolStripMenuItem1_Com_Click(BelvoZoDocument.PinDirectionNum.PinDirection180);
        }

        private void editDirectionToolStripMenuItem1_m45_Click(object sender, EventArgs e)
        {
            // The "m" items map to the negative directions, for example m45 to PinDirectionM45.
            editDirectionToolStripMenuItem1_Com_Click(BelvoZoDocument.PinDirectionNum.PinDirectionM45);
        }

        private void editDirectionToolStripMenuItem1_m90_Click(object sender, EventArgs e)
        {
            editDirectionToolStripMenuItem1_Com_Click(BelvoZoDocument.PinDirectionNum.PinDirectionM90);
        }

        private void editDirectionToolStripMenuItem1_m135_Click(object sender, EventArgs e)
        {
            editDirectionToolStripMenuItem1_Com_Click(BelvoZoDocument.PinDirectionNum.PinDirectionM135);
        }

        /// <summary>
        /// Shared by all eight direction items; only camera pin kinds can be rotated, and memo text
        /// and balloons fall into the default case.
        /// </summary>
        private void editDirectionToolStripMenuItem1_Com_Click(BelvoZo.BelvoZoDocument.PinDirectionNum direction)
        {
            // 回転？
            BelvoZoDocument.XMLNODE_UPDATE_TYPE nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            // Built before the switch; only its direction field is set, and only by the cases that
            // go on to update.
            BelvoZoDocument.XmlNode_Update_Direction changeParameter = new BelvoZoDocument.XmlNode_Update_Direction();
            switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                // Writing default first does not change the result, because C# picks a case label
                // by value, not by position.
                default:
                    return;

                case PdfViewData.EditStateNum.Camera_FirstPin:// 始点(1点目)
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                    changeParameter.direction = direction;
                    break;

                case PdfViewData.EditStateNum.Camera_Pin:// 終点(2点目以降)
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
                    changeParameter.direction = direction;
                    break;

                case PdfViewData.EditStateNum.Camera_PasteLine:// 貼付リード線
                    nodeType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    changeParameter.direction = direction;
                    break;

                // A pasted image has no direction, so nothing is written or redrawn.
                case PdfViewData.EditStateNum.Camera_Paste:// 貼付画像
                    // 回転対象でない
                    return;
            }

            // ブロック情報を更新(回転)
            xmlDocument.UpdateNodeFromBlockId(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo, nodeType, BelvoZoDocument.XMLNODE_UPDATE_TAG.DIRECTION, changeParameter);
            // Unlike the size handlers, there is no balloon refresh here, since balloon modes
            // never reach this point.
            ReDraw();
        }

        #endregion

        #region 方向転換コンテキストメニュー(口出し)

        /// <summary>
        /// 方向転換コンテキストメニューのボタンの押下時に動作する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editDirectionToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Clicking the item and opening its drop-down both run the same highlight refresh, so
            // the marked direction is current either way.
            contextMenuCameraPinDirection_Open(sender, e);
        }

        /// <summary>
        /// 方向転換コンテキストメニューのドロップダウン表示時に動作する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editDirectionToolStripMenuItem1_DropDownOpening(object sender, EventArgs e)
        {
            // Runs as the submenu opens, so the highlight is set before the user sees the items.
            contextMenuCameraPinDirection_Open(sender, e);
        }

        /// <summary>
        /// 方向転換コンテキストメニューのボタンの押下時に動作する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuCameraPinDirection_m45_Click(object sender, EventArgs e)
        {
            // Only records the chosen direction in the shared PdfViewData state; nothing is
            // written to the document or redrawn here.
            PdfViewData.Instance.EDIT_ContextMenuCamera_PinDirection = BelvoZoDocument.PinDirectionNum.PinDirectionM45;
        }

        /// <summary>
        /// 方向転換コンテキストメニューのボタンの押下時に動作する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuCameraPinDirection_0_Click(object sender, EventArgs e)
        {
            // Stores direction 0 for the next pin placement; the next drop-down opening highlights
            // it.
            PdfViewData.Instance.EDIT_ContextMenuCamera_PinDirection = BelvoZoDocument.PinDirectionNum.PinDirection0;
        }

        /// <summary>
        /// 方向転換コンテキストメニューのボタンの押下時に動作する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuCameraPinDirection_45_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_ContextMenuCamera_PinDirection = BelvoZoDocument.PinDirectionNum.PinDirection45;
        }

        /// <summary>
        /// 方向転換コンテキストメニューのボタンの押下時に動作する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuCameraPinDirection_90_Click(object sender, EventArgs e)
        {
            // Records the choice only; the drawing itself is left unchanged.
            PdfViewData.Instance.EDIT_ContextMenuCamera_PinDirection = BelvoZoDocument.PinDirectionNum.PinDirection90;
        }

        /// <summary>
        /// 方向転換コンテキストメニューのボタンの押下時に動作する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuCameraPinDirection_135_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_ContextMenuCamera_PinDirection = BelvoZoDocument.PinDirectionNum.PinDirection135;
        }

        /// <summary>
        /// 方向転換コンテキストメニューのボタンの押下時に動作する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuCameraPinDirection_180_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_ContextMenuCamera_PinDirection = BelvoZoDocument.PinDirectionNum.PinDirection180;
        }

        /// <summary>
        /// 方向転換コンテキストメニューのボタンの押下時に動作する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuCameraPinDirection_m135_Click(object sender, EventArgs e)
        {
            PdfViewData.Instance.EDIT_ContextMenuCamera_PinDirection = BelvoZoDocument.PinDirectionNum.PinDirectionM135;
        }

        /// <summary>
        /// 方向転換コンテキストメニューのボタンの押下時に動作する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuCameraPinDirection_m90_Click(object sender, EventArgs e)
        {
            // Like the other items in this group, it just sets
            // EDIT_ContextMenuCamera_PinDirection.
            PdfViewData.Instance.EDIT_ContextMenuCamera_PinDirection = BelvoZoDocument.PinDirectionNum.PinDirectionM90;
        }

        /// <summary>
        /// 方向転換コンテキストメニューのボタンの押下時に動作する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuCameraPinDirection_Click(object sender, EventArgs e)
        {
            // Same highlight refresh as the edit-direction item, so both menus behave alike.
            contextMenuCameraPinDirection_Open(sender, e);
        }

        /// <summary>
        /// 方向転換コンテキストメニューのドロップダウン表示時に動作する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuCameraPinDirection_DropDownOpening(object sender, EventArgs e)
        {
            // Refreshes the highlight each time this drop-down opens.
            contextMenuCameraPinDirection_Open(sender, e);
        }

        /// <summary>
        /// 方向転換コンテキストメニューを開いた時に、現在の方向の項目を強調表示する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuCameraPinDirection_Open(object sender, EventArgs e)
        {
            //どれを押して開いたか
            ToolStripDropDownItem item = (ToolStripDropDownItem)sender;

            // ﾄﾞﾛｯﾌﾟﾀﾞｳﾝﾒﾆｭｰを全項目どれでも開けるように、BackColorを規定色に設定する
            ToolStripItemCollection collection = item.DropDownItems;
            // Every item is first reset to the default control color, which clears the highlight
            // left from an earlier opening.
            foreach (ToolStripItem colitem in collection)
            {
                colitem.BackColor = SystemColors.Control;
            }

            // Assigned in both branches below, so it is always set before the loop.
            BelvoZoDocument.PinDirectionNum target;
            // Which stored direction to show is chosen by comparing the item's text with a
            // resource string; if either text changes, the other branch is taken.
            if (item.Text == DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_PinDirection)
            {//入力方向へのノード変更
                target = PdfViewData.Instance.EDIT_IconSelectMenuPinDirection;
                // If no direction has been stored yet, M45 is highlighted as the default.
                if (BelvoZoDocument.PinDirectionNum.PinDirectionNotSet == target)
                {
                    target = BelvoZoDocument.PinDirectionNum.PinDirectionM45;
                }
            }
            else
            {//ピンリードのノード変更
                target = PdfViewData.Instance.EDIT_ContextMenuCamera_PinDirection;
            }
            // Matching works by position: entry i of contextMenuCameraPinDirection_Tbl is assumed
            // to be item i of the drop-down, so both must stay in the same order, and the
            // drop-down needs at least as many items as the table.
            for (int i = 0; i < contextMenuCameraPinDirection_Tbl.Length; i++)
            {
                if (target == contextMenuCameraPinDirection_Tbl[i])
                {
                    // Only the matching entry is marked; if nothing matches, no item is
                    // highlighted.
                    collection[i].BackColor = Color.LightGray;
                }
            }
        }

        #endregion

        #region 読み取り専用フラグのOn/Off

        /// <summary>
        /// Static, so one call changes the flag for every PdfView instance at once.
        /// </summary>
        public static void SetReadOnlyFlg(string userReadOnly)
        {
            UserReadOnly = userReadOnly;
        }

        #endregion

        #region 

        /// <summary>
        /// 解放されているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose call, not when disposing is
            // false, and only if the container was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class is called in every case, so the UserControl releases its own
            // resources.
            base.Dispose(disposing);
        }

        #endregion
    }
}
