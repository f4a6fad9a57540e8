/*
 * Handles clicks on annotations in the preview by preparing and showing one shared context menu,
 * contextSelectMenu. Each object handler first drops the click unless the author fits the current
 * edit filter and the object is not a stamp. It then paints the object's colour into a 16-pixel
 * swatch and sets the text, visibility and enabled state of every menu item. It records the block
 * id, edit kind and size or thickness on the PdfViewData.Instance singleton before calling Show.
 * Outside Select mode, a photo click opens a JPEG viewer and a balloon click shows its comment.
 */
using System;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CloudClass;

namespace BMPCanvas
{
    public partial class PdfView : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Opens the menu for a text note. Unlike the other object handlers it does not check
        /// EditState, so it runs in any mode once the author and stamp checks pass. It offers the
        /// label, colour, size and delete items and hides thickness, comment and direction.
        /// </summary>
        private void MojiRectClick(object sender, DalroVik.fol_preview.MojiClickArgs e)
        {

            // The author rule flips with the filter. Under EditFilter.Myself only the current user's
            // own notes open the menu; under any other filter only other users' notes do, and
            // deletion is then disabled further down.
            if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_Filter == DalroVik.fol_preview.PdfViewData.EditFilter.Myself)
            {
                if (e.MojiInfo.author != Class_fuc._WebApi.ThisUser.Id)
                {
                    return;
                }
            }
            else
            {
                if (e.MojiInfo.author == Class_fuc._WebApi.ThisUser.Id)
                {
                    return;
                }
            }

            // A nonzero stampFlg or customStampFlg marks a stamp, and stamps never get this menu,
            // whoever wrote them.
            if (e.MojiInfo.stampFlg != 0 || e.MojiInfo.customStampFlg != 0)
            {
                return;
            }

            // Finds the label item by Name among all items. Only that item gets the colour swatch;
            // the other items keep their own images.
            foreach (ToolStripItem item in contextSelectMenu.Items)
            {
                if (item.Name == "stringToolStripMenuItem1")
                {
                    // イメージがなければ作成
                    if (item.Image == null)
                    {
                        // The shared icon16BackImage is attached only when the item has no image.
                        // Later clicks leave Image as it is and only repaint the square through
                        // icon16BackGraphics.
                        item.Image = icon16BackImage;
                    }

                    System.Drawing.Brush backBrush = new SolidBrush(e.MojiInfo.textColor);
                    // Fills a 16×16 square through icon16BackGraphics with the note's text colour.
                    // Every handler repaints this square on each open, so it never keeps the
                    // colour of an earlier object.
                    icon16BackGraphics.FillRectangle(backBrush, 0, 0, 16, 16);

                    // コンテキストメニューを呼び出したアイコンの色を記録
                    DalroVik.fol_preview.PdfViewData.Instance.EDIT_ContextMenuSelectEditColor = e.MojiInfo.textColor;
                }
            }

            // The resource is a format pattern that receives the note's own text, e.MojiInfo.moji,
            // as its argument, so the heading names the clicked note.
            contextSelectMenu.Items["stringToolStripMenuItem1"].Text = string.Format(DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_String_String, e.MojiInfo.moji);
            contextSelectMenu.Items["stringToolStripMenuItem1"].Visible = true;

            // Colour editing is shown by every object handler here, so this item is visible for
            // every kind of object.
            contextSelectMenu.Items["editColorToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Color;
            contextSelectMenu.Items["editColorToolStripMenuItem1"].Visible = true;

            // 文字にはなし
            contextSelectMenu.Items["editThicknessToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Thickness;
            // The label is set even while the item is hidden. Only Visible decides whether it
            // appears, and the next handler may show it.
            contextSelectMenu.Items["editThicknessToolStripMenuItem1"].Visible = false;

            contextSelectMenu.Items["editSizeToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Size;
            // Size is offered for text, photo pins and balloons, which carry a text size. Lines
            // and squares hide it.
            contextSelectMenu.Items["editSizeToolStripMenuItem1"].Visible = true;

            contextSelectMenu.Items["editCommentToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Comment;
            // Comment editing is offered only for balloons, so text notes hide it.
            contextSelectMenu.Items["editCommentToolStripMenuItem1"].Visible = false;

            // 文字にはなし
            contextSelectMenu.Items["editDirectionToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_PinDirection;
            contextSelectMenu.Items["editDirectionToolStripMenuItem1"].Visible = false;

            contextSelectMenu.Items["deleteToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Delete;
            contextSelectMenu.Items["deleteToolStripMenuItem1"].Image = DalroVik.Properties.Resources.icon_dustbox16;
            contextSelectMenu.Items["deleteToolStripMenuItem1"].Visible = true;
            contextSelectMenu.Items["deleteToolStripMenuItem1"].Enabled = true;
            // Delete is re-enabled on every open and then switched off again unless the edit filter
            // is Myself, because the same menu items are reused by every click handler and would
            // otherwise keep the last handler's state.
            if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_Filter != DalroVik.fol_preview.PdfViewData.EditFilter.Myself)
            {
                contextSelectMenu.Items["deleteToolStripMenuItem1"].Enabled = false;
            }

            // The menu position comes from PreViewPanel.MojiClickPosX/Y rather than from the event
            // arguments. The panel must therefore have stored the click point before raising this
            // event.
            int X = PreViewPanel.MojiClickPosX;
            int Y = PreViewPanel.MojiClickPosY;
            Point pt = new Point(X, Y);

            // The block id, edit kind and size are written to the singleton before the menu is
            // shown, so they describe this note when a menu item is picked. Memo_String marks the
            // selection as a text note.
            DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId = e.MojiInfo.BlockId;     //削除用
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit =
                DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_String;
            // The size is stored as e.MojiInfo.size with no conversion. No thickness is written,
            // so the singleton keeps whatever an earlier click stored.
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit_Size = e.MojiInfo.size;

            // sender is cast to PreView, so the event must come from a PreView control; any other
            // sender throws InvalidCastException here. pt is taken relative to that control.
            contextSelectMenu.Show((PreView)sender, pt);
        }



        /// <summary>
        /// Handles a click on a photo pin. In Select mode it builds the menu from each image in
        /// PhotoImageList; in any other mode it opens the photo in a modal JPEG viewer.
        /// </summary>
        private void PhotoClick(object sender, DalroVik.fol_preview.PhotoClickArgs e)
        {
            if (DalroVik.fol_preview.PdfViewData.Instance.EditState == DalroVik.fol_preview.PdfViewData.EditStateNum.Select)
            {
                // Every return inside this loop leaves the whole handler, so the first image that
                // fails the author or stamp check ends the handler for the remaining images too.
                // Each image that passes shows the menu again at the same point.
                foreach (BelvoZo.PhotoImage photoInfo in e.PhotoInfo.PhotoImageList.Keys)
                {
                    // This is the same author rule as for text notes, applied to each image's
                    // Author rather than to the click arguments.
                    if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_Filter == DalroVik.fol_preview.PdfViewData.EditFilter.Myself)
                    {
                        if (photoInfo.Author != Class_fuc._WebApi.ThisUser.Id)
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (photoInfo.Author == Class_fuc._WebApi.ThisUser.Id)
                        {
                            return;
                        }
                    }

                    // For photos, the stamp flags are read from the image's ParentBlock.
                    if (photoInfo.ParentBlock.StampFlg != 0 || photoInfo.ParentBlock.CustomStampFlg != 0)
                    {
                        return;
                    }

                    // Every path that reaches the menu overwrites this value, so None never
                    // reaches the singleton.
                    DalroVik.fol_preview.PdfViewData.EditStateNum editState = DalroVik.fol_preview.PdfViewData.EditStateNum.None;

                    // Picks the edit kind from ParentBlock.PhotoPaste. A value of 0 gives
                    // Camera_Pin, and 1 with no PhotoRect leaves at once. Any other case gives
                    // Camera_PasteLine: for example, PhotoPaste 1 with a PhotoRect set, or a value
                    // of 2. The thickness item is then shown below.
                    if (photoInfo.ParentBlock.PhotoPaste == 0)
                    {
                        editState = DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_Pin;
                    }
                    else
                    {
                        if (photoInfo.ParentBlock.PhotoPaste == 1 && photoInfo.ParentBlock.PhotoRect == null)
                        {
                            editState = DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_Paste;
                            return;// 貼付のみの場合、吹き出しなどが無いのでここで処理を終了
                        }
                        else
                        {
                            editState = DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_PasteLine;
                        }
                    }

                    BelvoZo.FillLine firstPinLine = null;
                    BelvoZo.Text firstPinText = null;
                    // Matches vectors by exact runtime type, so subclasses of Text or FillLine are
                    // skipped. Each match overwrites the last, so the final Text and final
                    // FillLine win. For [Text "1", FillLine, Text "2"] the heading uses "2".
                    foreach (BelvoZo.Vector vector in photoInfo.ParentBlock.Vectors)
                    {
                        if (typeof(BelvoZo.Text) == vector.GetType())
                        {
                            firstPinText = (BelvoZo.Text)vector;
                        }
                        else if (typeof(BelvoZo.FillLine) == vector.GetType())
                        {
                            firstPinLine = (BelvoZo.FillLine)vector;
                        }
                    }

                    foreach (ToolStripItem item in contextSelectMenu.Items)
                    {
                        if (item.Name == "stringToolStripMenuItem1")
                        {
                            // イメージがなければ作成
                            if (item.Image == null)
                            {
                                item.Image = icon16BackImage;
                            }

                            // For pins, the swatch takes the FillLine colour of the parent block
                            // rather than a text colour.
                            System.Drawing.Brush backBrush = new SolidBrush(firstPinLine.LineColor);
                            icon16BackGraphics.FillRectangle(backBrush, 0, 0, 16, 16);

                            // コンテキストメニューを呼び出したアイコンの色を記録
                            DalroVik.fol_preview.PdfViewData.Instance.EDIT_ContextMenuSelectEditColor = firstPinLine.LineColor;
                        }
                    }

                    // Looks up the clicked block on the current page by BlockId. The result is
                    // used only for the pin direction further down; Find returns null when no
                    // block has that id.
                    BelvoZo.Block blkInfo = xmlDocument.PdfPages[DalroVik.fol_preview.PdfViewData.Instance.PageNo].BlockList.Find(x => x.Id == e.PhotoInfo.BlockId);


                    // The heading pattern receives the pin text's Value as its argument.
                    contextSelectMenu.Items["stringToolStripMenuItem1"].Text = string.Format(
                                DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_FirstPin_PinNo
                                , firstPinText.Value);
                    contextSelectMenu.Items["stringToolStripMenuItem1"].Visible = true;

                    contextSelectMenu.Items["editColorToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Color;
                    contextSelectMenu.Items["editColorToolStripMenuItem1"].Visible = true;

                    contextSelectMenu.Items["editThicknessToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Thickness;
                    // Thickness is offered only for Camera_PasteLine, which has a leader line.
                    // Camera_Pin hides it.
                    if (editState == DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_PasteLine)
                    {
                        contextSelectMenu.Items["editThicknessToolStripMenuItem1"].Visible = true;
                    }
                    else
                    {
                        contextSelectMenu.Items["editThicknessToolStripMenuItem1"].Visible = false;
                    }

                    contextSelectMenu.Items["editSizeToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Size;
                    contextSelectMenu.Items["editSizeToolStripMenuItem1"].Visible = true;

                    // ピンは無し
                    contextSelectMenu.Items["editCommentToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Comment;
                    contextSelectMenu.Items["editCommentToolStripMenuItem1"].Visible = false;

                    contextSelectMenu.Items["editDirectionToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_PinDirection;
                    // Among these handlers, only photo pins show the pin-direction item.
                    contextSelectMenu.Items["editDirectionToolStripMenuItem1"].Visible = true;

                    contextSelectMenu.Items["deleteToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Delete;
                    contextSelectMenu.Items["deleteToolStripMenuItem1"].Image = DalroVik.Properties.Resources.icon_dustbox16;
                    // For photos the delete item is both hidden and disabled under every filter,
                    // so this menu never offers deletion of a photo.
                    contextSelectMenu.Items["deleteToolStripMenuItem1"].Visible = false;
                    contextSelectMenu.Items["deleteToolStripMenuItem1"].Enabled = false;
                    if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_Filter != DalroVik.fol_preview.PdfViewData.EditFilter.Myself)
                    {
                        contextSelectMenu.Items["deleteToolStripMenuItem1"].Enabled = false;
                    }

                    // Uses the panel's FirstPinClickPosX/Y, the same stored point the balloon
                    // handler uses.
                    int X = PreViewPanel.FirstPinClickPosX;
                    int Y = PreViewPanel.FirstPinClickPosY;
                    Point pt = new Point(X, Y);

                    DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId = e.PhotoInfo.BlockId;     //削除用
                    DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit = editState;
                    // Unlike the text and line handlers, this keeps the whole PhotoClickArgs on
                    // the singleton. The size is stored as the string form of the pin text's Size.
                    DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit_Photo = e;
                    DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit_Size = firstPinText.Size.ToString();
                    if (editState == DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_PasteLine)
                    {
                        // Thickness comes from ParentBlock.LeadLineWidth and is written only for
                        // Camera_PasteLine. For Camera_Pin the singleton keeps the thickness an
                        // earlier click stored.
                        DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit_Thickness = photoInfo.ParentBlock.LeadLineWidth.ToString();
                    }

                    BelvoZo.BelvoZoDocument.PinDirectionNum dirNum;
                    try
                    {
                        // A reverse lookup finds the enum key whose dictionary value equals the
                        // block's Direction. If nothing matches, First throws; a null blkInfo also
                        // throws inside the lookup when the dictionary has entries. Both cases
                        // land in the catch, which falls back to PinDirectionM45.
                        dirNum = BelvoZo.BelvoZoDocument.PinDirectionDic.First(x => x.Value == blkInfo.Direction).Key;
                    }
                    catch (Exception)
                    {
                        dirNum = BelvoZo.BelvoZoDocument.PinDirectionNum.PinDirectionM45;
                    }
                    DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuPinDirection = dirNum;

                    contextSelectMenu.Show((PreView)sender, pt);
                }
            }
            else
            {
                // The viewer is built from the folder's FolderName and OrgFileName. The wait
                // cursor is set, and Application.DoEvents lets pending messages run so that the
                // cursor change shows before LoadJpeg starts.
                DalroVik.fol_preview.FormJpegViewr view = new DalroVik.fol_preview.FormJpegViewr(folderInfo.FolderName, folderInfo.OrgFileName);
                this.Cursor = Cursors.WaitCursor;
                Application.DoEvents();
                view.LoadJpeg(DalroVik.fol_preview.PdfViewData.Instance.GetJpegFolder(), e.PhotoInfo);
                this.Cursor = Cursors.Default;
                // The default cursor is restored first, so the modal viewer, owned by this
                // control, does not open under a wait cursor. ShowDialog blocks until the viewer
                // closes.
                view.ShowDialog(this);
            }

        }

        /// <summary>
        /// Handles a click on a photo's comment balloon. The checks are the same as in PhotoClick,
        /// but the menu offers comment editing and delete instead of thickness and direction.
        /// Outside Select mode it shows the balloon's comment.
        /// </summary>
        private void BalloonClick(object sender, DalroVik.fol_preview.PhotoClickArgs e)
        {
            if (DalroVik.fol_preview.PdfViewData.Instance.EditState == DalroVik.fol_preview.PdfViewData.EditStateNum.Select)
            {
                foreach (BelvoZo.PhotoImage photoInfo in e.PhotoInfo.PhotoImageList.Keys)
                {
                    if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_Filter == DalroVik.fol_preview.PdfViewData.EditFilter.Myself)
                    {
                        if (photoInfo.Author != Class_fuc._WebApi.ThisUser.Id)
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (photoInfo.Author == Class_fuc._WebApi.ThisUser.Id)
                        {
                            return;
                        }
                    }

                    if (photoInfo.ParentBlock.StampFlg != 0 || photoInfo.ParentBlock.CustomStampFlg != 0)
                    {
                        return;
                    }

                    // As in PhotoClick, the last Text and the last FillLine of the parent block
                    // are kept.
                    BelvoZo.FillLine firstPinLine = null;
                    BelvoZo.Text firstPinText = null;
                    foreach (BelvoZo.Vector vector in photoInfo.ParentBlock.Vectors)
                    {
                        if (typeof(BelvoZo.Text) == vector.GetType())
                        {
                            firstPinText = (BelvoZo.Text)vector;
                        }
                        else if (typeof(BelvoZo.FillLine) == vector.GetType())
                        {
                            firstPinLine = (BelvoZo.FillLine)vector;
                        }
                    }

                    foreach (ToolStripItem item in contextSelectMenu.Items)
                    {
                        if (item.Name == "stringToolStripMenuItem1")
                        {
                            // イメージがなければ作成
                            if (item.Image == null)
                            {
                                item.Image = icon16BackImage;
                            }

                            // Rebuilds the colour with alpha forced to 255, so the swatch is
                            // always opaque. A LineColor of ARGB (128, 255, 0, 0) paints solid
                            // red, while the colour recorded below keeps its alpha of 128.
                            System.Drawing.Brush backBrush = new SolidBrush(Color.FromArgb(255, (int)firstPinLine.LineColor.R, (int)firstPinLine.LineColor.G, (int)firstPinLine.LineColor.B));
                            icon16BackGraphics.FillRectangle(backBrush, 0, 0, 16, 16);

                            // コンテキストメニューを呼び出したアイコンの色を記録
                            DalroVik.fol_preview.PdfViewData.Instance.EDIT_ContextMenuSelectEditColor = firstPinLine.LineColor;
                        }
                    }

                    // The balloon heading pattern receives the pin text's Value as its argument.
                    contextSelectMenu.Items["stringToolStripMenuItem1"].Text = string.Format(
                                DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_StringBalloon_PinNo
                                , firstPinText.Value);
                    contextSelectMenu.Items["stringToolStripMenuItem1"].Visible = true;

                    contextSelectMenu.Items["editColorToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Color;
                    contextSelectMenu.Items["editColorToolStripMenuItem1"].Visible = true;

                    // 吹き出しは無し
                    contextSelectMenu.Items["editThicknessToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Thickness;
                    contextSelectMenu.Items["editThicknessToolStripMenuItem1"].Visible = false;

                    contextSelectMenu.Items["editSizeToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Size;
                    contextSelectMenu.Items["editSizeToolStripMenuItem1"].Visible = true;

                    // 吹き出しは有り
                    contextSelectMenu.Items["editCommentToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Comment;
                    contextSelectMenu.Items["editCommentToolStripMenuItem1"].Visible = true;

                    // 吹き出しにはなし
                    contextSelectMenu.Items["editDirectionToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_PinDirection;
                    contextSelectMenu.Items["editDirectionToolStripMenuItem1"].Visible = false;

                    contextSelectMenu.Items["deleteToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Delete;
                    contextSelectMenu.Items["deleteToolStripMenuItem1"].Image = DalroVik.Properties.Resources.icon_dustbox16;
                    // Delete is visible for balloons and stays enabled only under the Myself
                    // filter, as for text notes and lines.
                    contextSelectMenu.Items["deleteToolStripMenuItem1"].Visible = true;
                    contextSelectMenu.Items["deleteToolStripMenuItem1"].Enabled = true;
                    if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_Filter != DalroVik.fol_preview.PdfViewData.EditFilter.Myself)
                    {
                        contextSelectMenu.Items["deleteToolStripMenuItem1"].Enabled = false;
                    }

                    int X = PreViewPanel.FirstPinClickPosX;
                    int Y = PreViewPanel.FirstPinClickPosY;
                    Point pt = new Point(X, Y);

                    DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId = e.PhotoInfo.BlockId;     //削除用
                    // Memo_StringBalloon marks the selection. No thickness is written, so the
                    // singleton keeps the earlier value.
                    DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit =
                        DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_StringBalloon;
                    DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit_Photo = e;
                    DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit_Size = firstPinText.Size.ToString();

                    contextSelectMenu.Show((PreView)sender, pt);
                }
            }
            else
            {
                // Outside Select mode, opens the comment of the first image key with
                // Camera_FirstPin. First throws InvalidOperationException if PhotoImageList is
                // empty.
                ShowComment(e.PhotoInfo.PhotoImageList.Keys.First(), false, DalroVik.fol_preview.PdfViewData.EditStateNum.Camera_FirstPin);
            }
        }
        /// <summary>
        /// Handles a click on a straight-line memo, and does nothing outside Select mode. Here the
        /// author comes straight from e.Author rather than from a nested info object.
        /// </summary>
        private void MemoLineLineClick(object sender, DalroVik.fol_preview.MemoLineLineClickArgs e)
        {
            if (DalroVik.fol_preview.PdfViewData.Instance.EditState == DalroVik.fol_preview.PdfViewData.EditStateNum.Select)
            {
                if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_Filter == DalroVik.fol_preview.PdfViewData.EditFilter.Myself)
                {
                    if (e.Author != Class_fuc._WebApi.ThisUser.Id)
                    {
                        return;
                    }
                }
                else
                {
                    if (e.Author == Class_fuc._WebApi.ThisUser.Id)
                    {
                        return;
                    }
                }

                // Stamp flags for lines are read from e.lineInfo.
                if (e.lineInfo.stampFlg != 0 || e.lineInfo.customStampFlg != 0)
                {
                    return;
                }

                foreach (ToolStripItem item in contextSelectMenu.Items)
                {
                    if (item.Name == "stringToolStripMenuItem1")
                    {
                        // イメージがなければ作成
                        if (item.Image == null)
                        {
                            item.Image = icon16BackImage;
                        }

                        System.Drawing.Brush backBrush = new SolidBrush(e.lineInfo.lineColor);
                        icon16BackGraphics.FillRectangle(backBrush, 0, 0, 16, 16);

                        // コンテキストメニューを呼び出したアイコンの色を記録
                        DalroVik.fol_preview.PdfViewData.Instance.EDIT_ContextMenuSelectEditColor = e.lineInfo.lineColor;
                    }
                }

                // The line and arrow handlers share this heading pattern and differ only in the
                // label resource passed as its argument.
                contextSelectMenu.Items["stringToolStripMenuItem1"].Text = string.Format(
                            DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_String_Line
                            , DalroVik.Properties.Resources.msg_ContextMenu_Memo_LineLine);
                contextSelectMenu.Items["stringToolStripMenuItem1"].Visible = true;

                contextSelectMenu.Items["editColorToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Color;
                contextSelectMenu.Items["editColorToolStripMenuItem1"].Visible = true;

                // 線にはあり
                contextSelectMenu.Items["editThicknessToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Thickness;
                // Lines show thickness and hide size, the reverse of text notes.
                contextSelectMenu.Items["editThicknessToolStripMenuItem1"].Visible = true;

                contextSelectMenu.Items["editSizeToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Size;
                contextSelectMenu.Items["editSizeToolStripMenuItem1"].Visible = false;

                contextSelectMenu.Items["editCommentToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Comment;
                contextSelectMenu.Items["editCommentToolStripMenuItem1"].Visible = false;

                // 線にはなし
                contextSelectMenu.Items["editDirectionToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_PinDirection;
                contextSelectMenu.Items["editDirectionToolStripMenuItem1"].Visible = false;

                contextSelectMenu.Items["deleteToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Delete;
                contextSelectMenu.Items["deleteToolStripMenuItem1"].Image = DalroVik.Properties.Resources.icon_dustbox16;
                contextSelectMenu.Items["deleteToolStripMenuItem1"].Visible = true;
                contextSelectMenu.Items["deleteToolStripMenuItem1"].Enabled = true;
                if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_Filter != DalroVik.fol_preview.PdfViewData.EditFilter.Myself)
                {
                    contextSelectMenu.Items["deleteToolStripMenuItem1"].Enabled = false;
                }

                // The position comes from e.X and e.Y in the event arguments, not from a click
                // point stored on the panel.
                Point pt = new Point(e.X, e.Y);

                DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId = e.lineInfo.blockId;     //削除用
                DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit =
                    DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineLine;
                // Thickness is stored as the string form of lineInfo.setWidth. No size is written
                // for lines.
                DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit_Thickness = e.lineInfo.setWidth.ToString();

                contextSelectMenu.Show((PreView)sender, pt);
            }
        }
        /// <summary>
        /// Handles a click on an arrow memo. It follows the same flow as MemoLineLineClick and
        /// differs only in the heading label and the Memo_LineArrow kind.
        /// </summary>
        private void MemoLineArrowClick(object sender, DalroVik.fol_preview.MemoLineArrowClickArgs e)
        {
            if (DalroVik.fol_preview.PdfViewData.Instance.EditState == DalroVik.fol_preview.PdfViewData.EditStateNum.Select)
            {
                if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_Filter == DalroVik.fol_preview.PdfViewData.EditFilter.Myself)
                {
                    if (e.Author != Class_fuc._WebApi.ThisUser.Id)
                    {
                        return;
                    }
                }
                else
                {
                    if (e.Author == Class_fuc._WebApi.ThisUser.Id)
                    {
                        return;
                    }
                }

                if (e.lineInfo.stampFlg != 0 || e.lineInfo.customStampFlg != 0)
                {
                    return;
                }

                foreach (ToolStripItem item in contextSelectMenu.Items)
                {
                    if (item.Name == "stringToolStripMenuItem1")
                    {
                        // イメージがなければ作成
                        if (item.Image == null)
                        {
                            item.Image = icon16BackImage;
                        }

                        System.Drawing.Brush backBrush = new SolidBrush(e.lineInfo.lineColor);
                        icon16BackGraphics.FillRectangle(backBrush, 0, 0, 16, 16);

                        // コンテキストメニューを呼び出したアイコンの色を記録
                        DalroVik.fol_preview.PdfViewData.Instance.EDIT_ContextMenuSelectEditColor = e.lineInfo.lineColor;
                    }
                }

                contextSelectMenu.Items["stringToolStripMenuItem1"].Text = string.Format(
                            DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_String_Line
                            , DalroVik.Properties.Resources.msg_ContextMenu_Memo_LineArrow);
                contextSelectMenu.Items["stringToolStripMenuItem1"].Visible = true;

                contextSelectMenu.Items["editColorToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Color;
                contextSelectMenu.Items["editColorToolStripMenuItem1"].Visible = true;

                // 線はあり
                contextSelectMenu.Items["editThicknessToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Thickness;
                contextSelectMenu.Items["editThicknessToolStripMenuItem1"].Visible = true;

                contextSelectMenu.Items["editSizeToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Size;
                contextSelectMenu.Items["editSizeToolStripMenuItem1"].Visible = false;

                contextSelectMenu.Items["editCommentToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Comment;
                contextSelectMenu.Items["editCommentToolStripMenuItem1"].Visible = false;

                // 線にはなし
                contextSelectMenu.Items["editDirectionToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_PinDirection;
                contextSelectMenu.Items["editDirectionToolStripMenuItem1"].Visible = false;

                contextSelectMenu.Items["deleteToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Delete;
                contextSelectMenu.Items["deleteToolStripMenuItem1"].Image = DalroVik.Properties.Resources.icon_dustbox16;
                contextSelectMenu.Items["deleteToolStripMenuItem1"].Visible = true;
                contextSelectMenu.Items["deleteToolStripMenuItem1"].Enabled = true;
                if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_Filter != DalroVik.fol_preview.PdfViewData.EditFilter.Myself)
                {
                    contextSelectMenu.Items["deleteToolStripMenuItem1"].Enabled = false;
                }

                Point pt = new Point(e.X, e.Y);

                DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId = e.lineInfo.blockId;     //削除用
                DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit = 
                    DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_LineArrow;
                // Arrow thickness also comes from setWidth, stored as a string.
                DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit_Thickness = e.lineInfo.setWidth.ToString();

                contextSelectMenu.Show((PreView)sender, pt);
            }
        }
        /// <summary>
        /// Handles a click on a square shape memo. It follows the line handlers' flow, but
        /// thickness comes from shapeInfo.width and the kind is Memo_ShapeSquare.
        /// </summary>
        private void MemoShapeSquareClick(object sender, DalroVik.fol_preview.MemoShapeSquareClickArgs e)
        {
            if (DalroVik.fol_preview.PdfViewData.Instance.EditState == DalroVik.fol_preview.PdfViewData.EditStateNum.Select)
            {
                if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_Filter == DalroVik.fol_preview.PdfViewData.EditFilter.Myself)
                {
                    if (e.Author != Class_fuc._WebApi.ThisUser.Id)
                    {
                        return;
                    }
                }
                else
                {
                    if (e.Author == Class_fuc._WebApi.ThisUser.Id)
                    {
                        return;
                    }
                }

                if (e.shapeInfo.stampFlg != 0 || e.shapeInfo.customStampFlg != 0)
                {
                    return;
                }

                foreach (ToolStripItem item in contextSelectMenu.Items)
                {
                    if (item.Name == "stringToolStripMenuItem1")
                    {
                        // イメージがなければ作成
                        if (item.Image == null)
                        {
                            item.Image = icon16BackImage;
                        }

                        // The square's swatch and recorded colour use shapeInfo.lineColor.
                        System.Drawing.Brush backBrush = new SolidBrush(e.shapeInfo.lineColor);
                        icon16BackGraphics.FillRectangle(backBrush, 0, 0, 16, 16);

                        // コンテキストメニューを呼び出したアイコンの色を記録
                        DalroVik.fol_preview.PdfViewData.Instance.EDIT_ContextMenuSelectEditColor = e.shapeInfo.lineColor;
                    }
                }

                contextSelectMenu.Items["stringToolStripMenuItem1"].Text = string.Format(
                            DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_String_Shape
                            , DalroVik.Properties.Resources.msg_ContextMenu_Memo_ShapeSquare);
                contextSelectMenu.Items["stringToolStripMenuItem1"].Visible = true;

                contextSelectMenu.Items["editColorToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Color;
                contextSelectMenu.Items["editColorToolStripMenuItem1"].Visible = true;

                // 四角は線はあり
                contextSelectMenu.Items["editThicknessToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Thickness;
                contextSelectMenu.Items["editThicknessToolStripMenuItem1"].Visible = true;

                contextSelectMenu.Items["editSizeToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Size;
                contextSelectMenu.Items["editSizeToolStripMenuItem1"].Visible = false;

                contextSelectMenu.Items["editCommentToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Comment;
                contextSelectMenu.Items["editCommentToolStripMenuItem1"].Visible = false;

                // 四角はなし
                contextSelectMenu.Items["editDirectionToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_PinDirection;
                contextSelectMenu.Items["editDirectionToolStripMenuItem1"].Visible = false;

                contextSelectMenu.Items["deleteToolStripMenuItem1"].Text = DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Delete;
                contextSelectMenu.Items["deleteToolStripMenuItem1"].Image = DalroVik.Properties.Resources.icon_dustbox16;
                contextSelectMenu.Items["deleteToolStripMenuItem1"].Visible = true;
                contextSelectMenu.Items["deleteToolStripMenuItem1"].Enabled = true;
                if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_Filter != DalroVik.fol_preview.PdfViewData.EditFilter.Myself)
                {
                    contextSelectMenu.Items["deleteToolStripMenuItem1"].Enabled = false;
                }

                Point pt = new Point(e.X, e.Y);

                DalroVik.fol_preview.PdfViewData.Instance.DeleteSelectBlockId = e.shapeInfo.blockId;     //削除用
                DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit =
                    DalroVik.fol_preview.PdfViewData.EditStateNum.Memo_ShapeSquare;
                // The square's width is stored as its thickness string.
                DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit_Thickness = e.shapeInfo.width.ToString();

                contextSelectMenu.Show((PreView)sender, pt);
            }
        }
        /// <summary>
        /// Sets Checked on every thumbnail in listViewJpegThumb; with no items it does nothing.
        /// </summary>
        private void 全て選択ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJpegThumb.Items)
            {
                item.Checked = true;
            }
        }

        /// <summary>
        /// Clears Checked on every thumbnail in listViewJpegThumb, the counterpart of the
        /// select-all handler above.
        /// </summary>
        private void 全てチェック解除EToolStripMenuItem_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewJpegThumb.Items)
            {
                item.Checked = false;
            }
        }
    }
}
