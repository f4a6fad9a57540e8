/*
 * Handles the context-menu items that recolor or change the stroke thickness of the selected
 * markup block on the displayed PDF page. Each handler reads the shared PdfViewData.Instance state
 * for the current edit kind, the selected block id and the page number. It maps the edit kind to
 * an XMLNODE_UPDATE_TYPE, calls xmlDocument.UpdateNodeFromBlockId with a COLOR or THICKNESS tag,
 * and then redraws. Edit kinds that a handler does not support leave through the switch default
 * without touching the document. Color edits on speech balloons also rebuild and reshow the page's
 * balloons. Thickness edits on squares first call GetChangeSquareThicknessParameter to resize the
 * block's bounding rectangle.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using Point = System.Drawing.Point;
using Image = System.Drawing.Image;
using Font = System.Drawing.Font;


using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Drawing;

namespace BMPCanvas
{
    public partial class PdfView : UserControl
    {

        /// <summary>
        /// Writes color code 3 to the selected block, or 11 if it is a speech balloon. In the five
        /// color handlers with a body, the balloon code is always 8 above the code used for the
        /// other kinds: 3→11, 4→12, 5→13, 6→14 and 7→15.
        /// </summary>
        private void editColorToolStripMenuItem1_Blue_Click(object sender, EventArgs e)
        {
            // END and the empty string are only starting values. Every switch path that leaves
            // them unset returns before the update call, so they never reach
            // UpdateNodeFromBlockId.
            BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            String updateValue = "";
            // The current edit kind in the shared state picks the node type that the update is
            // applied to. The block id and page used later do not depend on this choice.
            switch (DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
                    updateValue = 3.ToString(); //青.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineArrow:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
                    updateValue = 3.ToString(); //青.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_ShapeSquare:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
                    updateValue = 3.ToString(); //青.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_String:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
                    updateValue = 3.ToString(); //青.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_StringBalloon:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
                    // Balloons take 11 instead of 3 for the same color, so their color codes sit
                    // in a separate range from lines, squares, text and pins.
                    updateValue = 11.ToString(); //青.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_FirstPin:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                    updateValue = 3.ToString(); //青.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_Pin:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
                    updateValue = 3.ToString(); //青.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_PasteLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    updateValue = 3.ToString(); //青.
                    break;
                // Freeform shapes, camera pastes and any other kind have no color edit here.
                // Returning skips the update, the redraw and the balloon reload.
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_Shape:
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_Paste:
                default:
                    return;
            }
            // Rewrites the COLOR tag of the node whose block id matches the selection on the
            // current page. The code is passed as a string, e.g. "3" for lines or "11" for
            // balloons.
            xmlDocument.UpdateNodeFromBlockId(DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId, DalroVik.fol_preview.PdfViewData.Instance.PageNo, updNodeTyp, BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TAG.COLOR, updateValue);
            // The redraw must follow the update so that the page repaints with the color just
            // written.
            ReDraw();

            //吹き出しは要再ロード.
            if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit == DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_StringBalloon)
            {
                // This runs only after the update and ReDraw, so the balloon dictionary for the
                // page is rebuilt once the new color has been written. ShowBalloon is then called
                // for the same page.
                DalroVik.fol_preview.PdfViewData.Instance.CreateBalloonDict(DalroVik.fol_preview.PdfViewData.Instance.PageNo);
                ShowBalloon(DalroVik.fol_preview.PdfViewData.Instance.PageNo);
            }
        }
        /// <summary>
        /// Same flow as the blue handler, with code 4 for most kinds and 12 for balloons. Each
        /// color handler carries its own copy of the switch, so a change to the supported kinds has
        /// to be repeated in all five.
        /// </summary>
        private void editColorToolStripMenuItem1_Yellow_Click(object sender, EventArgs e)
        {
            BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            String updateValue = "";
            switch (DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
                    updateValue = 4.ToString(); //黄.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineArrow:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
                    updateValue = 4.ToString(); //黄.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_ShapeSquare:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
                    updateValue = 4.ToString(); //黄.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_String:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
                    updateValue = 4.ToString(); //黄.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_StringBalloon:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
                    // Balloon yellow is 12, which is 8 above the 4 used by the other kinds.
                    updateValue = 12.ToString(); //黄.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_FirstPin:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                    updateValue = 4.ToString(); //黄.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_Pin:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
                    updateValue = 4.ToString(); //黄.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_PasteLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    updateValue = 4.ToString(); //黄.
                    break;
                // There is no color edit for freeform shapes or camera pastes; the handler returns
                // before any document change.
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_Shape:
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_Paste:
                default:
                    return;
            }
            // Block id and page are read from the shared state when the item is clicked, so they
            // must still describe the selected block at that moment.
            xmlDocument.UpdateNodeFromBlockId(DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId, DalroVik.fol_preview.PdfViewData.Instance.PageNo, updNodeTyp, BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TAG.COLOR, updateValue);
            ReDraw();

            //吹き出しは要再ロード.
            if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit == DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_StringBalloon)
            {
                // Only balloons need their dictionary rebuilt; the other kinds are finished after
                // ReDraw.
                DalroVik.fol_preview.PdfViewData.Instance.CreateBalloonDict(DalroVik.fol_preview.PdfViewData.Instance.PageNo);
                ShowBalloon(DalroVik.fol_preview.PdfViewData.Instance.PageNo);
            }
        }
        /// <summary>
        /// Purple handler: writes code 5 for lines, arrows, squares, text and pins, and 13 for
        /// balloons, through the same COLOR update.
        /// </summary>
        private void editColorToolStripMenuItem1_Purple_Click(object sender, EventArgs e)
        {
            BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            String updateValue = "";
            switch (DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
                    updateValue = 5.ToString(); //紫.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineArrow:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
                    updateValue = 5.ToString(); //紫.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_ShapeSquare:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
                    updateValue = 5.ToString(); //紫.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_String:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
                    updateValue = 5.ToString(); //紫.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_StringBalloon:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
                    // Balloon purple is 13, following the same +8 offset from the 5 used
                    // elsewhere.
                    updateValue = 13.ToString(); //紫.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_FirstPin:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                    updateValue = 5.ToString(); //紫.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_Pin:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
                    updateValue = 5.ToString(); //紫.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_PasteLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    updateValue = 5.ToString(); //紫.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_Shape:
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_Paste:
                default:
                    return;
            }
            // The update is keyed only by block id and page number. The node type chosen above
            // tells UpdateNodeFromBlockId which kind of node it is editing.
            xmlDocument.UpdateNodeFromBlockId(DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId, DalroVik.fol_preview.PdfViewData.Instance.PageNo, updNodeTyp, BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TAG.COLOR, updateValue);
            ReDraw();

            //吹き出しは要再ロード.
            if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit == DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_StringBalloon)
            {
                // Rebuilding happens for the current page only. This matches the page the update
                // was written to.
                DalroVik.fol_preview.PdfViewData.Instance.CreateBalloonDict(DalroVik.fol_preview.PdfViewData.Instance.PageNo);
                ShowBalloon(DalroVik.fol_preview.PdfViewData.Instance.PageNo);
            }
        }
        /// <summary>
        /// Sky-blue handler: writes code 6, or 14 for balloons. The unsupported kinds return early
        /// exactly as in the other color handlers.
        /// </summary>
        private void editColorToolStripMenuItem1_SkyBlue_Click(object sender, EventArgs e)
        {
            BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            String updateValue = "";
            switch (DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
                    updateValue = 6.ToString(); //水色.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineArrow:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
                    updateValue = 6.ToString(); //水色.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_ShapeSquare:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
                    updateValue = 6.ToString(); //水色.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_String:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
                    updateValue = 6.ToString(); //水色.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_StringBalloon:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
                    // Balloon sky blue is 14, which is 8 above the 6 written for the other kinds.
                    updateValue = 14.ToString(); //水色.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_FirstPin:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                    updateValue = 6.ToString(); //水色.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_Pin:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
                    updateValue = 6.ToString(); //水色.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_PasteLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    updateValue = 6.ToString(); //水色.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_Shape:
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_Paste:
                default:
                    return;
            }
            // The value passed is the string form of the chosen code, e.g. "6" for a line or "14"
            // for a balloon.
            xmlDocument.UpdateNodeFromBlockId(DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId, DalroVik.fol_preview.PdfViewData.Instance.PageNo, updNodeTyp, BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TAG.COLOR, updateValue);
            ReDraw();

            //吹き出しは要再ロード.
            if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit == DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_StringBalloon)
            {
                DalroVik.fol_preview.PdfViewData.Instance.CreateBalloonDict(DalroVik.fol_preview.PdfViewData.Instance.PageNo);
                ShowBalloon(DalroVik.fol_preview.PdfViewData.Instance.PageNo);
            }
        }
        /// <summary>
        /// White handler: writes code 7, or 15 for balloons. Its redraw and balloon reload steps
        /// are the same as in the other color handlers.
        /// </summary>
        private void editColorToolStripMenuItem1_White_Click(object sender, EventArgs e)
        {
            BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            String updateValue = "";
            switch (DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
                    updateValue = 7.ToString(); //白.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineArrow:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
                    updateValue = 7.ToString(); //白.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_ShapeSquare:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
                    updateValue = 7.ToString(); //白.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_String:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
                    updateValue = 7.ToString(); //白.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_StringBalloon:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
                    // Balloon white is 15, the highest color code set in this file.
                    updateValue = 15.ToString(); //白.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_FirstPin:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
                    updateValue = 7.ToString(); //白.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_Pin:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
                    updateValue = 7.ToString(); //白.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_PasteLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    updateValue = 7.ToString(); //白.
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_Shape:
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_Paste:
                default:
                    return;
            }
            // After this call, ReDraw and, for balloons, the dictionary rebuild follow in that
            // order.
            xmlDocument.UpdateNodeFromBlockId(DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId, DalroVik.fol_preview.PdfViewData.Instance.PageNo, updNodeTyp, BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TAG.COLOR, updateValue);
            ReDraw();

            //吹き出しは要再ロード.
            if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit == DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_StringBalloon)
            {
                DalroVik.fol_preview.PdfViewData.Instance.CreateBalloonDict(DalroVik.fol_preview.PdfViewData.Instance.PageNo);
                ShowBalloon(DalroVik.fol_preview.PdfViewData.Instance.PageNo);
            }
        }
        private void editColorToolStripMenuItem1_Other_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Passes the clicked menu item on as sender so that SetThicknessContextMenuBackColor works
        /// on that item.
        /// </summary>
        private void editThicknessToolStripMenuItem1_Click(object sender, System.EventArgs e)
        {
            //幅、色の右クリックメニュー.
            SetThicknessContextMenuBackColor(sender);
        }

        /// <summary>
        /// Repeats the back-color setup when the drop-down opens, so it is applied on each opening
        /// and not only on a click.
        /// </summary>
        private void editThicknessToolStripMenuItem1_DropDownOpened(object sender, EventArgs e)
        {
            //幅、色の右クリックメニュー.
            SetThicknessContextMenuBackColor(sender);
        }

        /// <summary>
        /// Recomputes the selected square's bounding rectangle and box origin for a new stroke
        /// width changeSize. The block is looked up on the current page by DeleteSelectBlockId and
        /// the first match is read, so a block with that id must exist or the [0] index throws.
        /// Example: a rect with Left 100, Top 50, Width 40, Height 20, old width 2 and new width 6
        /// gives Left 98, Top 48, Width 44, Height 24 and an origin of (3, 3).
        /// </summary>
        private void GetChangeSquareThicknessParameter(double changeSize, ref BelvoZo.BelvoZoDocument.XmlNode_Update_Thickness retPara)
        {
            // A null retPara or missing sub-objects are created here. Because retPara is passed by
            // ref, a newly created instance reaches the caller.
            if (retPara == null) retPara = new BelvoZo.BelvoZoDocument.XmlNode_Update_Thickness();
            if (retPara.blockRectXml == null) retPara.blockRectXml = new BelvoZo.Rect();
            if (retPara.boxOriginPointXml == null) retPara.boxOriginPointXml = new BelvoZo.Point();

            // SelectBlockを抽出する
            List<BelvoZo.Block> findBlocks = xmlDocument.PdfPages[DalroVik.fol_preview.PdfViewData.Instance.PageNo].BlockList.FindAll(delegate (BelvoZo.Block x) { return x.Id == DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId; });
            // Only the first block with the selected id is read, even if the list holds more than
            // one.
            BelvoZo.Rect orgRectXml = findBlocks[0].BlockRect;
            BelvoZo.Point orgpointXml = new BelvoZo.Point();
            // This stays 0 if the block has no Box vector. In that case the rectangle just grows
            // by changeSize and shifts up and left by half of it.
            double orgthiknes = 0;
            // If the block holds several Box vectors, the last one's width wins, because each Box
            // overwrites orgthiknes.
            foreach (BelvoZo.Vector vec in findBlocks[0].Vectors)
            {
                switch (vec)
                {
                    case BelvoZo.Box box:
                        BelvoZo.Point origin = box.Origin;
                        orgpointXml.X = box.BoxWidth;
                        orgpointXml.Y = box.BoxHeight;
                        // box.Width is taken as the old stroke width; the box's horizontal size is
                        // BoxWidth, which is not used in the rectangle math.
                        orgthiknes = box.Width;
                        break;
                }
            }
            //変更幅値で返す.
            retPara.blockRectXml.Left = orgRectXml.Left + orgthiknes / 2 - changeSize / 2;
            // Top shifts by the same half-difference as Left. For example, an old width of 2 and a
            // new width of 6 move it up by 2.
            retPara.blockRectXml.Top = orgRectXml.Top + orgthiknes / 2 - changeSize / 2;
            // Width and height change by the full difference between the widths because both
            // opposite edges move: 40 - 2 + 6 = 44.
            retPara.blockRectXml.Width = orgRectXml.Width - orgthiknes + changeSize;
            retPara.blockRectXml.Height = orgRectXml.Height - orgthiknes + changeSize;
            // The origin is half the new stroke inside the rectangle. New Left plus changeSize / 2
            // equals old Left plus old width / 2, so the outline's centre line stays at the same
            // page position.
            retPara.boxOriginPointXml.X = changeSize / 2;
            retPara.boxOriginPointXml.Y = changeSize / 2;
        }

        //タブレット画像編集(幅)
        private void editThicknessToolStripMenuItem1_1_Click(object sender, EventArgs e)
        {
            // Applies the first thickness choice, index 0. Lines, arrows and camera paste lines
            // store "0" as lineSize. Squares store "0" as boxWidth and also have their rectangle
            // resized from contextMenuColorSizeThicknessReal_Tbl[0].
            BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            BelvoZo.BelvoZoDocument.XmlNode_Update_Thickness updatePara = new BelvoZo.BelvoZoDocument.XmlNode_Update_Thickness();
            switch (DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
                    // lineSize holds the menu index as text ("0" here), not a width in page units.
                    updatePara.lineSize = 0.ToString();
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineArrow:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
                    updatePara.lineSize = 0.ToString();
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_ShapeSquare:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
                    updatePara.boxWidth = 0.ToString();

                    // Squares also need new geometry. The real width at the same index feeds
                    // GetChangeSquareThicknessParameter, which fills blockRectXml and
                    // boxOriginPointXml on updatePara.
                    double changeShapeSize = contextMenuColorSizeThicknessReal_Tbl[0];
                    GetChangeSquareThicknessParameter(changeShapeSize, ref updatePara);
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_PasteLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    updatePara.lineSize = 0.ToString();
                    break;
                // Freeform shapes and every other kind, including text, balloons and pins, have no
                // thickness edit and return without changing the document.
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_Shape:
                default:
                    return;
            }
            // Unlike a color edit, the THICKNESS tag is given the whole parameter object. One call
            // can therefore carry lineSize or boxWidth together with a square's new rectangle and
            // origin.
            xmlDocument.UpdateNodeFromBlockId(DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId, DalroVik.fol_preview.PdfViewData.Instance.PageNo, updNodeTyp, BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TAG.THICKNESS, updatePara);
            ReDraw();
        }
        //タブレット画像編集(幅3)
        private void editThicknessToolStripMenuItem1_3_Click(object sender, EventArgs e)
        {
            // Index 1 variant: stores "1" as lineSize or boxWidth, and uses table entry 1 to
            // resize a square.
            BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            BelvoZo.BelvoZoDocument.XmlNode_Update_Thickness updatePara = new BelvoZo.BelvoZoDocument.XmlNode_Update_Thickness();
            switch (DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
                    updatePara.lineSize = 1.ToString();
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineArrow:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
                    updatePara.lineSize = 1.ToString();
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_ShapeSquare:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
                    updatePara.boxWidth = 1.ToString();

                    // The table index must match the "1" stored in boxWidth, or the stored choice
                    // and the resized rectangle would describe different widths.
                    double changeShapeSize = contextMenuColorSizeThicknessReal_Tbl[1];
                    GetChangeSquareThicknessParameter(changeShapeSize, ref updatePara);
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_PasteLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    updatePara.lineSize = 1.ToString();
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_Shape:
                default:
                    return;
            }
            // Only the fields filled for the current kind are set on updatePara. For a line,
            // blockRectXml and boxOriginPointXml stay unset because the square helper is not
            // called.
            xmlDocument.UpdateNodeFromBlockId(DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId, DalroVik.fol_preview.PdfViewData.Instance.PageNo, updNodeTyp, BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TAG.THICKNESS, updatePara);
            ReDraw();
        }
        //タブレット画像編集(幅5)
        private void editThicknessToolStripMenuItem1_5_Click(object sender, EventArgs e)
        {
            // Index 2 variant: stores "2" as lineSize or boxWidth, and uses table entry 2 for a
            // square's geometry.
            BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            BelvoZo.BelvoZoDocument.XmlNode_Update_Thickness updatePara = new BelvoZo.BelvoZoDocument.XmlNode_Update_Thickness();
            switch (DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
                    updatePara.lineSize = 2.ToString();
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineArrow:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
                    updatePara.lineSize = 2.ToString();
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_ShapeSquare:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
                    updatePara.boxWidth = 2.ToString();

                    // The same index 2 is read from the real-width table, keeping the square's
                    // rectangle consistent with the stored choice.
                    double changeShapeSize = contextMenuColorSizeThicknessReal_Tbl[2];
                    GetChangeSquareThicknessParameter(changeShapeSize, ref updatePara);
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_PasteLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    updatePara.lineSize = 2.ToString();
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_Shape:
                default:
                    return;
            }
            // The redraw after this call repaints the block at its new thickness.
            xmlDocument.UpdateNodeFromBlockId(DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId, DalroVik.fol_preview.PdfViewData.Instance.PageNo, updNodeTyp, BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TAG.THICKNESS, updatePara);
            ReDraw();
        }
        //タブレット画像編集(幅7)
        private void editThicknessToolStripMenuItem1_8_Click(object sender, EventArgs e)
        {
            // Index 3 variant: stores "3" as lineSize or boxWidth, and uses table entry 3 to
            // resize a square.
            BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            BelvoZo.BelvoZoDocument.XmlNode_Update_Thickness updatePara = new BelvoZo.BelvoZoDocument.XmlNode_Update_Thickness();
            switch (DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
                    updatePara.lineSize = 3.ToString();
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineArrow:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
                    updatePara.lineSize = 3.ToString();
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_ShapeSquare:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
                    updatePara.boxWidth = 3.ToString();

                    // Table entry 3 must match the "3" stored in boxWidth, for the same reason as
                    // in the other thickness handlers.
                    double changeShapeSize = contextMenuColorSizeThicknessReal_Tbl[3];
                    GetChangeSquareThicknessParameter(changeShapeSize, ref updatePara);
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_PasteLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    updatePara.lineSize = 3.ToString();
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_Shape:
                default:
                    return;
            }
            xmlDocument.UpdateNodeFromBlockId(DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId, DalroVik.fol_preview.PdfViewData.Instance.PageNo, updNodeTyp, BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TAG.THICKNESS, updatePara);
            ReDraw();
        }
        //タブレット画像編集(幅10)
        private void editThicknessToolStripMenuItem1_10_Click(object sender, EventArgs e)
        {
            // Index 4 variant and the highest index read here, so
            // contextMenuColorSizeThicknessReal_Tbl must hold at least five entries for the square
            // case.
            BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
            BelvoZo.BelvoZoDocument.XmlNode_Update_Thickness updatePara = new BelvoZo.BelvoZoDocument.XmlNode_Update_Thickness();
            switch (DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit)
            {
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
                    updatePara.lineSize = 4.ToString();
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineArrow:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
                    updatePara.lineSize = 4.ToString();
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_ShapeSquare:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
                    updatePara.boxWidth = 4.ToString();

                    // The square's new rectangle is derived from entry 4. For example, a new width
                    // of 10 over an old width of 2 grows the rectangle by 8 and shifts it up and
                    // left by 4.
                    double changeShapeSize = contextMenuColorSizeThicknessReal_Tbl[4];
                    GetChangeSquareThicknessParameter(changeShapeSize, ref updatePara);
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_PasteLine:
                    updNodeTyp = BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
                    updatePara.lineSize = 4.ToString();
                    break;
                case DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_Shape:
                default:
                    return;
            }
            xmlDocument.UpdateNodeFromBlockId(DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId, DalroVik.fol_preview.PdfViewData.Instance.PageNo, updNodeTyp, BelvoZo.BelvoZoDocument.XMLNODE_UPDATE_TAG.THICKNESS, updatePara);
            // No balloon reload follows, because balloons are not among the kinds this switch
            // accepts.
            ReDraw();
        }
    }
}
