/*
 * Edit handlers for the annotation blocks on a PdfView page: the context-menu items edit the text,
 * comment, colour or existence of the block picked by PdfViewData.Instance.DeleteSelectBlockId on
 * page PdfViewData.Instance.PageNo. Each handler branches on
 * PdfViewData.Instance.EDIT_IconSelectMenuEdit, which must be set to the selected block's kind
 * before the menu opens. Changes go into xmlDocument through UpdateNodeFromBlockId or DeleteNode,
 * and then ReDraw repaints. Balloon blocks also need CreateBalloonDict followed by ShowBalloon to
 * refresh the balloon display. The end button and Escape key finish or discard a line being drawn
 * from the clicked points in PdfViewData.Instance.EditClickPointList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Point = BelvoZo.Point;
using Rect = BelvoZo.Rect;
using DalroVik.fol_preview;
using PdfView = BMPCanvas.PdfView;
using SimpleInputBox = DalroVik.fol_preview.SimpleInputBox;
using Block = BelvoZo.Block;
using BelvoZo;

namespace BMPCanvas
{
    /// <summary>
    /// BmpImageCanvasテストフォームクラス
    /// </summary>
    public partial class PdfView : UserControl
    {
        #region メソッド

        //文字貼り付けダイアログボタンクリック
        private void stringToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            //新規の文字貼り付けをする場合は文字と文字位置の初期化
            BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            // editStringInfo collects everything UpdateNodeFromBlockId needs: text, text origin,
            // block rectangle and, for pins, fill-line, photo and lead-line data.
            BelvoZo.BelvoZoDocument.XmlNode_Update_String editStringInfo = new BelvoZoDocument.XmlNode_Update_String();
            editStringInfo.blockRectXml = new Rect();
            BelvoZo.Rect orgRect = new Rect();
            string orgSz = "";
            // Extra width added in front of the text; it stays 0 for plain memo text, so that
            // block's width equals the measured text width.
            double orgBallonToMojiPitch = 0;
            // Stays PinDirectionNotSet unless a pin block is read below.
            BelvoZoDocument.PinDirectionNum pinNum = BelvoZoDocument.PinDirectionNum.PinDirectionNotSet;

            editStringInfo.textOrigin = new Point();
            // 引き出し線文字と番号引き出し線番号属性
            // 画像枠Pin矢印属性
            // 吹き出し
            Block pinBlkInfo = null;

            // Reads the current text, font size, text origin and rectangle from the selected
            // block. Any other edit state, or a missing block, returns before the dialog opens.
            switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case PdfViewData.EditStateNum.Memo_String:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
                    // Plain memo text needs both a MojiInfo and a Block with the selected id: the
                    // text and size come from the MojiInfo, and the position from the Block.
                    MojiInfo orgMoji = xmlDocument.PdfPages[PdfViewData.Instance.PageNo].MojiList.Find(x => x.BlockId == PdfViewData.Instance.DeleteSelectBlockId);
                    Block memoBlk = xmlDocument.PdfPages[PdfViewData.Instance.PageNo].BlockList.Find(x => x.Id == PdfViewData.Instance.DeleteSelectBlockId);
                    if (null == orgMoji)
                    {
                        return;
                    }
                    if (null == memoBlk)
                    {
                        return;
                    }
                    // The text origin is stored relative to the block's top-left corner. For
                    // example, origin (110, 205) in a block at Left 100, Top 200 gives (10, 5). If
                    // several Text vectors exist, the last one wins.
                    foreach (Vector vec in memoBlk.Vectors)
                    {
                        if (vec is Text)
                        {
                            Text tex = (Text)vec;
                            editStringInfo.textOrigin.X = tex.Origin.X - memoBlk.BlockRect.Left;
                            editStringInfo.textOrigin.Y = tex.Origin.Y - memoBlk.BlockRect.Top;
                        }
                    }
                    editStringInfo.textValue = orgMoji.moji;
                    orgSz = orgMoji.size;
                    orgRect = memoBlk.BlockRect;
                    break;
                // A balloon block keeps its number in a PhotoImage vector (GetFlagNo) and its font
                // size and position in a Text vector. The size is formatted with two decimals so
                // that it parses back later.
                case PdfViewData.EditStateNum.Memo_StringBalloon:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
                    Block memoBlk2 = xmlDocument.PdfPages[PdfViewData.Instance.PageNo].BlockList.Find(x => x.Id == PdfViewData.Instance.DeleteSelectBlockId);
                    if (null == memoBlk2)
                    {
                        return;
                    }
                    foreach (Vector vec in memoBlk2.Vectors)
                    {
                        if (vec is PhotoImage)
                        {
                            PhotoImage photoImageData = (PhotoImage)vec;
                            editStringInfo.textValue = photoImageData.GetFlagNo();
                        }
                        if (vec is Text)
                        {
                            Text tex = (Text)vec;
                            orgSz = tex.Size.ToString("0.00");
                            editStringInfo.textOrigin.X = tex.Origin.X - memoBlk2.BlockRect.Left;
                            editStringInfo.textOrigin.Y = tex.Origin.Y - memoBlk2.BlockRect.Top;
                        }
                    }
                    orgRect = memoBlk2.BlockRect;
                    // The balloon helper's result for the size is parsed, truncated to an int and
                    // increased by 3. A result of "12.7" gives a pitch of 15, which is added to
                    // the text width when the block is resized.
                    orgBallonToMojiPitch = (int)double.Parse(GetRectPosXSZFBalloon(orgSz)) + 3;
                    break;
                // All three pin kinds read the same data: the number from the PhotoImage vector,
                // the size from the Text vector, plus the block rectangle and its direction.
                case PdfViewData.EditStateNum.Camera_Pin:
                case PdfViewData.EditStateNum.Camera_PasteLine:
                case PdfViewData.EditStateNum.Camera_FirstPin:
                    pinBlkInfo = xmlDocument.PdfPages[PdfViewData.Instance.PageNo].BlockList.Find(x => x.Id == PdfViewData.Instance.DeleteSelectBlockId);
                    if (null == pinBlkInfo)
                    {
                        return;
                    }
                    foreach (Vector vec in pinBlkInfo.Vectors)
                    {
                        if (vec is PhotoImage)
                        {
                            PhotoImage photoImageData = (PhotoImage)vec;
                            editStringInfo.textValue = photoImageData.GetFlagNo();
                        }
                        if (vec is Text)
                        {
                            Text tex = (Text)vec;
                            orgSz = tex.Size.ToString("0.00");
                        }
                    }
                    orgRect = pinBlkInfo.BlockRect;
                    try
                    {
                        // Reverse lookup: the enum key whose dictionary value equals the block's
                        // Direction. First throws when nothing matches, and the catch then falls
                        // back to PinDirectionM45.
                        pinNum = BelvoZoDocument.PinDirectionDic.First(x => x.Value == pinBlkInfo.Direction).Key;
                    }
                    catch (Exception)
                    {
                        pinNum = BelvoZoDocument.PinDirectionNum.PinDirectionM45;
                    }

                    break;
                default:
                    return;

            }
            // The input box shows the old text in the block's font size in black. Its result
            // decides whether anything is written back.
            System.Drawing.Color forecolor = System.Drawing.Color.Black;
            SimpleInputBox sib = new SimpleInputBox();
            sib.SetFontProperties(orgSz, forecolor);
            sib.SetNoControlMode();
            sib.StartPosition = FormStartPosition.CenterParent; // task1294
            sib.SetText(editStringInfo.textValue);

            // Modal over the preview panel; the edit continues only on OK.
            DialogResult sibresult = sib.ShowDialog(this.PreViewPanel);
            if (DialogResult.OK == sibresult)
            {
                editStringInfo.textValue = sib.GetText();
                // データ更新
                if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Camera_FirstPin
                    || PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Camera_Pin
                    || PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Camera_PasteLine)
                {
                    // Pins get their geometry rebuilt around the new text by
                    // GetRectParameterForRotatePinCreate. The starting fill-line point list
                    // depends on whether the pin is the first pin.
                    List<Point> fillLineValuePoints = null;
                    switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
                    {
                        case PdfViewData.EditStateNum.Camera_FirstPin:
                            fillLineValuePoints = xmlDocument.GetFillLineFirstPinPointList("10");
                            updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                            break;
                        case PdfViewData.EditStateNum.Camera_Pin:
                            fillLineValuePoints = xmlDocument.GetFillLinePinPointList("10");
                            updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
                            break;
                        case PdfViewData.EditStateNum.Camera_PasteLine:
                            fillLineValuePoints = xmlDocument.GetFillLinePinPointList("10");
                            updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                            break;
                    }

                    // If the block has no stored rotation origin, its bottom-left corner (Left,
                    // Top + Height) is used. A block at (50, 80) with height 20 rotates about (50,
                    // 100).
                    Point rotationOrigin = null;
                    if (null == pinBlkInfo.RotationOrigin)
                    {
                        rotationOrigin = new Point(pinBlkInfo.BlockRect.Left, pinBlkInfo.BlockRect.Top + pinBlkInfo.BlockRect.Height);
                    }
                    else
                    {
                        rotationOrigin = new Point(pinBlkInfo.RotationOrigin);
                    }
                    // 再貼付処理の場合
                    Rect phoRect = null;
                    // Only a pasted line passes its existing photo rectangle and lead-line points.
                    // A copy is made so that the block's own list is not handed over. The other
                    // pin kinds pass null for both.
                    List<Point> leadLinePoints = null;
                    if (updateType == BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE)
                    {
                        phoRect = new Rect(pinBlkInfo.PhotoRect.Left, pinBlkInfo.PhotoRect.Top, pinBlkInfo.PhotoRect.Width, pinBlkInfo.PhotoRect.Height);
                        leadLinePoints = new List<Point>();
                        leadLinePoints.AddRange(pinBlkInfo.LeadLinePoints);
                    }

                    // The same direction, size and rotation origin are used with the new text, so
                    // the pin keeps its orientation while its rectangle, text origin, fill line,
                    // photo position and lead line are recalculated.
                    BelvoZoDocument.PinRotateParameter rotateParameter = xmlDocument.GetRectParameterForRotatePinCreate(pinBlkInfo.BlockRect,
                                   xmlDocument.PdfPages[PdfViewData.Instance.PageNo], pinNum, Double.Parse(orgSz), ref fillLineValuePoints, editStringInfo.textValue, rotationOrigin,
                                   phoRect, leadLinePoints);
                    // The rectangle values are copied field by field into the Rect created at the
                    // start rather than replacing that reference.
                    editStringInfo.blockRectXml.Left = rotateParameter.rotateBlockRect.Left;
                    editStringInfo.blockRectXml.Top = rotateParameter.rotateBlockRect.Top;
                    editStringInfo.blockRectXml.Width = rotateParameter.rotateBlockRect.Width;
                    editStringInfo.blockRectXml.Height = rotateParameter.rotateBlockRect.Height;

                    editStringInfo.textOrigin = new Point();
                    editStringInfo.textOrigin.X = rotateParameter.rotationTextOrigin.X;
                    editStringInfo.textOrigin.Y = rotateParameter.rotationTextOrigin.Y;

                    // New lists are filled from the rotation result, so editStringInfo does not
                    // share the list instances held by rotateParameter.
                    editStringInfo.fillLineValuePointsXml = new List<Point>();
                    editStringInfo.fillLineValuePointsXml.AddRange(rotateParameter.rotationFillLine);

                    editStringInfo.blockPhotoRect = new Point(rotateParameter.photoRectPoint.X, rotateParameter.photoRectPoint.Y);

                    editStringInfo.leadLinePoints = new List<Point>();
                    editStringInfo.leadLinePoints.AddRange(rotateParameter.leadLinePoints);
                }
                else
                {
                    // Memo text and balloons are resized from the measured text at the original
                    // size. The height never shrinks below the old height: text 40×14 in a 20-high
                    // block keeps 20. The width is the pitch plus the text width, so 40 becomes 55
                    // with a balloon pitch of 15.
                    Font font = new Font(Control.DefaultFont.FontFamily, float.Parse(orgSz));
                    BelvoZo.Point textSize = GetStringSize(font, editStringInfo.textValue);
                    if (textSize.Y > orgRect.Height)
                    {
                        editStringInfo.blockRectXml.Height = textSize.Y;
                    }
                    else
                    {
                        editStringInfo.blockRectXml.Height = orgRect.Height;
                    }
                    editStringInfo.blockRectXml.Width = orgBallonToMojiPitch + textSize.X;
                    editStringInfo.blockRectXml.Left = orgRect.Left;
                    editStringInfo.blockRectXml.Top = orgRect.Top;
                }
            }
            // The dialog is disposed before the update, so the result kept in sibresult decides
            // whether to write back.
            sib.Dispose();
            if (DialogResult.OK == sibresult)
            {
                // Writes the collected text data to the block's node using the update type chosen
                // above, then repaints the page.
                xmlDocument.UpdateNodeFromBlockId(
                    PdfViewData.Instance.DeleteSelectBlockId,
                    PdfViewData.Instance.PageNo, updateType,
                    BelvoZoDocument.XMLNODE_UPDATE_TAG.STRING, editStringInfo
                );
                this.ReDraw();
                // Balloons also need their dictionary rebuilt and redisplayed after ReDraw so the
                // new text shows.
                if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Memo_StringBalloon)
                {
                    PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
                    this.ShowBalloon(PdfViewData.Instance.PageNo);
                }
            }
        }

        //コメント編集ダイアログボタンクリック
        private void editCommentToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // タスク1022
            switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                // Only balloons and first pins open the comment dialog, keyed by the first entry
                // of the selected photo's PhotoImageList. Every other edit state does nothing.
                case PdfViewData.EditStateNum.Memo_StringBalloon:
                    ShowComment(PdfViewData.Instance.EDIT_IconSelectMenuEdit_Photo.PhotoInfo.PhotoImageList.Keys.First(), true, PdfViewData.Instance.EDIT_IconSelectMenuEdit);
                    break;
                case PdfViewData.EditStateNum.Camera_FirstPin:
                    ShowComment(PdfViewData.Instance.EDIT_IconSelectMenuEdit_Photo.PhotoInfo.PhotoImageList.Keys.First(), true, PdfViewData.Instance.EDIT_IconSelectMenuEdit);
                    break;

            }

        }

        //削除ダイアログボタンクリック
        private void deleteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Every handled kind removes the node, clears the editor list and repaints; balloons
            // also rebuild the balloon display. Camera_Pin, Camera_PasteLine and unlisted states
            // are not deleted here.
            switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case PdfViewData.EditStateNum.Memo_StringBalloon:
                    xmlDocument.DeleteNode(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo);
                    DeleteEditorList();
                    ReDraw();
                    PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
                    this.ShowBalloon(PdfViewData.Instance.PageNo);
                    break;
                case PdfViewData.EditStateNum.Camera_FirstPin:
                    xmlDocument.DeleteNode(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo);
                    DeleteEditorList();
                    ReDraw();
                    break;
                case PdfViewData.EditStateNum.Memo_LineLine:
                    xmlDocument.DeleteNode(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo);
                    DeleteEditorList();
                    ReDraw();
                    break;
                case PdfViewData.EditStateNum.Memo_LineArrow:
                    xmlDocument.DeleteNode(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo);
                    DeleteEditorList();
                    ReDraw();
                    break;
                case PdfViewData.EditStateNum.Memo_ShapeSquare:
                    xmlDocument.DeleteNode(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo);
                    DeleteEditorList();
                    ReDraw();
                    break;
                case PdfViewData.EditStateNum.Memo_String:
                    xmlDocument.DeleteNode(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo);
                    DeleteEditorList();
                    ReDraw();
                    break;
            }
        }

        /// <summary>
        /// Finishes the line-drawing mode. Outside the edit-only state, it just returns to pan
        /// mode.
        /// </summary>
        private void EditEndButton_Click(object sender, EventArgs e)
        {
            // 状態を通常に戻す
            if (!PdfViewData.Instance.IsOnlyEditState())
            {
                PanRadioButton.PerformClick();
                return;
            }
            // Line and arrow states turn the collected click points into a block before the mode
            // is left. Other states only leave the mode.
            switch (PdfViewData.Instance.EditState)
            {
                case PdfViewData.EditStateNum.Memo_LineLine:
                    MakeDrawLine(PdfView.BlockKind.LINE);
                    break;

                case PdfViewData.EditStateNum.Memo_LineArrow:
                    MakeDrawLine(PdfView.BlockKind.ARROW);
                    break;
            }
            // The end button is disabled and edit-only mode is left before pan mode is clicked, so
            // the pan handler runs with the edit mode already off.
            this.EditEndButton.Enabled = false;
            this.OnlyEditMode(false);
            // 状態を通常に戻す
            this.PanRadioButton.PerformClick();
        }
        /// <summary>
        /// Turns the clicked points into a LINE or ARROW block. makeAddBlockXml builds the XML,
        /// which is loaded into addXmlDoc and merged into xmlDocument by ScanXmlPb. SetEditorList
        /// registers it, then the view repaints.
        /// </summary>
        private void MakeDrawLine(BlockKind kind)
        {
            //データ作成
            if (PdfViewData.Instance.EditClickPointList.Count() < 2)
            {
                // Fewer than two points cannot form a line, so they are discarded and nothing is
                // added.
                PdfViewData.Instance.EditClickPointList.Clear();
                return;
            }
            // The Point and string arguments are passed as empty values for lines and arrows.
            string tempString = makeAddBlockXml(kind, new System.Drawing.Point(), "");

            //データ登録
            addXmlDoc.LoadXml(tempString);
            xmlDocument.ScanXmlPb(addXmlDoc);

            SetEditorList(addXmlDoc);
            ReDraw();

            // The point list is cleared after the block is registered, so the next line starts
            // with no points.
            PdfViewData.Instance.EditClickPointList.Clear();
        }

        /// <summary>
        /// Escape discards the points clicked so far in edit-only mode without ending the mode.
        /// Other keys and states are ignored.
        /// </summary>
        private void PreViewPanel_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (PdfViewData.Instance.IsOnlyEditState())
            {
                if (e.KeyCode == Keys.Escape)
                {
                    PdfViewData.Instance.EditClickPointList.Clear();
                }
            }
        }

        // 色出力対項目選択ダイアログ開始前ハンドラ
        private void editColorToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Both opening the colour menu and clicking it colour its items through
            // SetColorContextMenuBackColor, so either path shows the same menu.
            SetColorContextMenuBackColor(sender);
        }

        // 色出力対項目選択ダイアログ開始前ハンドラ
        private void editColorToolStripMenuItem1_DropDownOpened(object sender, EventArgs e)
        {
            SetColorContextMenuBackColor(sender);
        }


        // 黒
        private void editColorToolStripMenuItem1_Black_Click(object sender, EventArgs e)
        {
            // The black, red and green handlers share this structure and differ only in their
            // codes, so a kind added to one switch needs adding to all three.
            BelvoZoDocument.XMLNODE_UPDATE_TYPE updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            // The code for each block kind is stored as a string. Balloons use their own set of
            // codes (8, 9, 10 for black, red, green), while all other kinds use 0, 1, 2.
            string updateValue = "";
            switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case PdfViewData.EditStateNum.Memo_LineLine:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
                    updateValue = 0.ToString();
                    break;
                case PdfViewData.EditStateNum.Memo_LineArrow:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
                    updateValue = 0.ToString();
                    break;
                case PdfViewData.EditStateNum.Memo_ShapeSquare:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
                    updateValue = 0.ToString();
                    break;
                case PdfViewData.EditStateNum.Memo_String:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
                    updateValue = 0.ToString();
                    break;
                case PdfViewData.EditStateNum.Memo_StringBalloon:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
                    updateValue = 8.ToString();
                    break;
                case PdfViewData.EditStateNum.Camera_FirstPin:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                    updateValue = 0.ToString();
                    break;
                case PdfViewData.EditStateNum.Camera_Pin:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
                    updateValue = 0.ToString();
                    break;
                case PdfViewData.EditStateNum.Camera_PasteLine:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    updateValue = 0.ToString();
                    break;
            }

            // An empty value means the current edit state is not in the switch, so nothing is
            // updated.
            if (0 == updateValue.Length)
            {
                return;
            }

            // Sets the COLOR tag of the selected block's node, then repaints; balloons are
            // refreshed separately below.
            xmlDocument.UpdateNodeFromBlockId(
                PdfViewData.Instance.DeleteSelectBlockId,
                PdfViewData.Instance.PageNo, updateType,
                BelvoZoDocument.XMLNODE_UPDATE_TAG.COLOR, updateValue
            );
            this.ReDraw();
            // After ReDraw, the balloon display is rebuilt from the updated document, so the new
            // colour shows on the balloon.
            if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Memo_StringBalloon)
            {
                PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
                this.ShowBalloon(PdfViewData.Instance.PageNo);
            }
        }

        // 赤
        private void editColorToolStripMenuItem1_Red_Click(object sender, EventArgs e)
        {
            // Red: code 1 for every kind except balloons, which use 9.
            BelvoZoDocument.XMLNODE_UPDATE_TYPE updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            string updateValue = "";
            switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case PdfViewData.EditStateNum.Memo_LineLine:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
                    updateValue = 1.ToString();
                    break;
                case PdfViewData.EditStateNum.Memo_LineArrow:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
                    updateValue = 1.ToString();
                    break;
                case PdfViewData.EditStateNum.Memo_ShapeSquare:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
                    updateValue = 1.ToString();
                    break;
                case PdfViewData.EditStateNum.Memo_String:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
                    updateValue = 1.ToString();
                    break;
                case PdfViewData.EditStateNum.Memo_StringBalloon:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
                    updateValue = 9.ToString();
                    break;
                case PdfViewData.EditStateNum.Camera_FirstPin:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                    updateValue = 1.ToString();
                    break;
                case PdfViewData.EditStateNum.Camera_Pin:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
                    updateValue = 1.ToString();
                    break;
                case PdfViewData.EditStateNum.Camera_PasteLine:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    updateValue = 1.ToString();
                    break;
            }

            // No colour code means an unhandled edit state, so the handler returns without
            // changing the document.
            if (0 == updateValue.Length)
            {
                return;
            }

            // Stores the red code in the node's COLOR tag, then repaints.
            xmlDocument.UpdateNodeFromBlockId(
                PdfViewData.Instance.DeleteSelectBlockId,
                PdfViewData.Instance.PageNo, updateType,
                BelvoZoDocument.XMLNODE_UPDATE_TAG.COLOR, updateValue
            );
            this.ReDraw();
            // Balloon colours take effect only after the balloon dictionary is rebuilt and shown
            // again.
            if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Memo_StringBalloon)
            {
                PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
                this.ShowBalloon(PdfViewData.Instance.PageNo);
            }
        }

        // 緑
        private void editColorToolStripMenuItem1_Green_Click(object sender, EventArgs e)
        {
            // Green: code 2 for every kind except balloons, which use 10.
            BelvoZoDocument.XMLNODE_UPDATE_TYPE updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            string updateValue = "";
            switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case PdfViewData.EditStateNum.Memo_LineLine:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
                    updateValue = 2.ToString();
                    break;
                case PdfViewData.EditStateNum.Memo_LineArrow:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
                    updateValue = 2.ToString();
                    break;
                case PdfViewData.EditStateNum.Memo_ShapeSquare:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
                    updateValue = 2.ToString();
                    break;
                case PdfViewData.EditStateNum.Memo_String:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
                    updateValue = 2.ToString();
                    break;
                case PdfViewData.EditStateNum.Memo_StringBalloon:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
                    updateValue = 10.ToString();
                    break;
                case PdfViewData.EditStateNum.Camera_FirstPin:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                    updateValue = 2.ToString();
                    break;
                case PdfViewData.EditStateNum.Camera_Pin:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
                    updateValue = 2.ToString();
                    break;
                case PdfViewData.EditStateNum.Camera_PasteLine:
                    updateType = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    updateValue = 2.ToString();
                    break;
            }

            // An unhandled edit state leaves updateValue empty, and the handler stops here.
            if (0 == updateValue.Length)
            {
                return;
            }

            // Stores the green code in the node's COLOR tag, then repaints.
            xmlDocument.UpdateNodeFromBlockId(
                PdfViewData.Instance.DeleteSelectBlockId,
                PdfViewData.Instance.PageNo, updateType,
                BelvoZoDocument.XMLNODE_UPDATE_TAG.COLOR, updateValue
            );
            this.ReDraw();
            // Rebuilds and redisplays the balloons when a balloon's colour has changed.
            if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Memo_StringBalloon)
            {
                PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
                this.ShowBalloon(PdfViewData.Instance.PageNo);
            }
        }

        #endregion

    }
}
