/*
 * Applies the thickness and size items of the PdfView edit context menu to the selected object.
 * Each update handler reads the edit kind from PdfViewData.Instance.EDIT_IconSelectMenuEdit and
 * builds a thickness or size update for it. It writes that update through
 * xmlDocument.UpdateNodeFromBlockId to the block named by DeleteSelectBlockId on page PageNo, then
 * redraws. Thickness comes either from a fixed string or from a typed value that is checked and
 * cut to one decimal. Size geometry comes from two helpers: plain text is remeasured with the
 * default font family, while balloons and pins are recomputed by ChangePinBalloonSize. Edit kinds
 * a handler does not list return without touching the document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DalroVik.fol_preview;
using BelvoZo;

namespace BMPCanvas
{
  /// <summary>
  /// PdfView
  /// </summary>
  public partial class PdfView : System.Windows.Forms.UserControl
  {
    #region ThicknessContextMenu

    /// <summary>
    /// Lines, arrows and paste lines get thickness "5". A square gets box width "5", and its other
    /// thickness fields come from entry 5 of contextMenuColorSizeThicknessReal_Tbl through
    /// GetChangeSquareThicknessParameter. Any other edit kind returns with no update and no redraw.
    /// </summary>
    private void editThicknessToolStripMenuItem1_12_Click(object sender, System.EventArgs e)
    {
      // END is only a starting value. Every case that reaches the update replaces it, and the
      // default case returns before it could be used.
      BelvoZoDocument.XMLNODE_UPDATE_TYPE change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
      BelvoZoDocument.XmlNode_Update_Thickness changeThickness = new BelvoZoDocument.XmlNode_Update_Thickness();
      switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
      {
        case PdfViewData.EditStateNum.Memo_LineLine:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
          changeThickness.lineSize = "5";
          break;
        case PdfViewData.EditStateNum.Memo_LineArrow:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
          changeThickness.lineSize = "5";
          break;
        case PdfViewData.EditStateNum.Memo_ShapeSquare:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
          changeThickness.boxWidth = "5";
          // The table value goes to the helper together with changeThickness by ref, so the helper
          // adds its fields to the same update object that already holds boxWidth.
          var midThickness = this.contextMenuColorSizeThicknessReal_Tbl[5];
          GetChangeSquareThicknessParameter(midThickness, ref changeThickness);
          break;
        case PdfViewData.EditStateNum.Camera_PasteLine:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
          changeThickness.lineSize = "5";
          break;
        default:
          return;
      }
      // The target is the block id and page held in PdfViewData.Instance, so both must name the
      // selected object when the menu item fires. ReDraw runs after the document change so the
      // canvas shows it.
      this.xmlDocument.UpdateNodeFromBlockId(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo, change_Flag, BelvoZoDocument.XMLNODE_UPDATE_TAG.THICKNESS, changeThickness);
      this.ReDraw();
    }

    /// <summary>
    /// Same flow as the handler above, with the value "6" and table entry 6.
    /// </summary>
    private void editThicknessToolStripMenuItem1_14_Click(object sender, System.EventArgs e)
    {
      BelvoZoDocument.XMLNODE_UPDATE_TYPE change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
      BelvoZoDocument.XmlNode_Update_Thickness changeThickness = new BelvoZoDocument.XmlNode_Update_Thickness();
      switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
      {
        case PdfViewData.EditStateNum.Memo_LineLine:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
          changeThickness.lineSize = "6";
          break;
        case PdfViewData.EditStateNum.Memo_LineArrow:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
          changeThickness.lineSize = "6";
          break;
        case PdfViewData.EditStateNum.Memo_ShapeSquare:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
          changeThickness.boxWidth = "6";
          var largeThickness = this.contextMenuColorSizeThicknessReal_Tbl[6];
          GetChangeSquareThicknessParameter(largeThickness, ref changeThickness);
          break;
        case PdfViewData.EditStateNum.Camera_PasteLine:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
          changeThickness.lineSize = "6";
          break;
        default:
          return;
      }
      this.xmlDocument.UpdateNodeFromBlockId(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo, change_Flag, BelvoZoDocument.XMLNODE_UPDATE_TAG.THICKNESS, changeThickness);
      this.ReDraw();
    }

    /// <summary>
    /// Same flow again, with the value "7" and table entry 7.
    /// </summary>
    private void editThicknessToolStripMenuItem1_16_Click(object sender, System.EventArgs e)
    {
      BelvoZoDocument.XMLNODE_UPDATE_TYPE change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
      BelvoZoDocument.XmlNode_Update_Thickness changeThickness = new BelvoZoDocument.XmlNode_Update_Thickness();
      switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
      {
        case PdfViewData.EditStateNum.Memo_LineLine:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;
          changeThickness.lineSize = "7";
          break;
        case PdfViewData.EditStateNum.Memo_LineArrow:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;
          changeThickness.lineSize = "7";
          break;
        case PdfViewData.EditStateNum.Memo_ShapeSquare:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;
          changeThickness.boxWidth = "7";
          var veryLargeThickness = this.contextMenuColorSizeThicknessReal_Tbl[7];
          GetChangeSquareThicknessParameter(veryLargeThickness, ref changeThickness);
          break;
        case PdfViewData.EditStateNum.Camera_PasteLine:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
          changeThickness.lineSize = "7";
          break;
        default:
          return;
      }
      this.xmlDocument.UpdateNodeFromBlockId(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo, change_Flag, BelvoZoDocument.XMLNODE_UPDATE_TAG.THICKNESS, changeThickness);
      this.ReDraw();
    }

    /// <summary>
    /// Lets the user type a thickness. The value is accepted only if it is numeric, at least
    /// THICKNESSINPUT_MIN and below 100.0. It is truncated to one decimal and applied the same way
    /// as the fixed sizes, except that squares pass the typed number itself to
    /// GetChangeSquareThicknessParameter.
    /// </summary>
    private void editThicknessToolStripMenuItem1_Other_Click(object sender, System.EventArgs e)
    {
      //メニューの太さを線太さディクショナリから設定
      var size_default = 0;
      // before_size starts as the entry for key "0" in FillLineThicknessDic. On OK it is replaced
      // by the typed text, and on cancel the method returns before using it.
      var key = size_default.ToString();
      var before_size = FillLineThicknessDic[key];
      string msgRes = null;

      // The input box is centred over this control and prefilled with the current thickness text
      // from EDIT_IconSelectMenuEdit_Thickness.
      var OP = new SimpleInputBox();
      OP.SetTitle(DalroVik.Properties.Resources.msg_Popup_Thickness_Title);
      OP.StartPosition = FormStartPosition.CenterParent;
      OP.SetText(PdfViewData.Instance.EDIT_IconSelectMenuEdit_Thickness);
      double convert_size;

      if (OP.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
      { //OKが押された場合 

        // The typed text is kept as a string and parsed again inside each case of the switch
        // below.
        before_size = OP.GetText();

        // A non-numeric entry, a value below THICKNESSINPUT_MIN and a value of 100.0 or more all
        // set the same error text. For example, 0 or 150 are rejected if below or above the
        // limits, while 99.9 passes the upper check.
        if (double.TryParse(before_size, out convert_size))
        { //数値かチェック


          if (THICKNESSINPUT_MIN > convert_size)
          { //小さい場合

            // 最小未満エラー

            msgRes = DalroVik.Properties.Resources.msg_Popup_Thickness_Error_Value;

          }
          else if (100.0 <= convert_size)
          { //大きい場合 

            // 最大以上エラー 

            msgRes = DalroVik.Properties.Resources.msg_Popup_Thickness_Error_Value;

          }
        }
        else
        {

          // Non-numeric input, such as an empty box, gets the same message as an out-of-range
          // value.
          msgRes = DalroVik.Properties.Resources.msg_Popup_Thickness_Error_Value;

        }
      }
      else
      {

        // キャンセル

        msgRes = DalroVik.Properties.Resources.msg_Popup_Size_Cancel;

      }

      // The dialog is disposed after its text has been read and before any message box appears.
      OP.Dispose();

      // A non-null message means either cancel or invalid input. Both are shown with the Error
      // icon and end the method, so nothing is written to the document.
      if (msgRes != null)
      {

        MessageBox.Show(msgRes, DalroVik.Properties.Resources.msg_Popup_Thickness_Title, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        return;

      }

      BelvoZoDocument.XMLNODE_UPDATE_TYPE change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
      BelvoZoDocument.XmlNode_Update_Thickness changeThickness = new BelvoZoDocument.XmlNode_Update_Thickness();
      double fillsize = 0;

      // Only the four listed edit kinds are updated; any other kind returns after the dialog
      // without a change.
      switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
      {
        case PdfViewData.EditStateNum.Memo_LineLine:

          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE;

          // double.Parse accepts this string because TryParse above already accepted it with the
          // same default culture.
          fillsize = double.Parse(before_size);

          // Truncation goes toward zero at one decimal place. For example, 3.47 becomes 34.7, then
          // 34, then 3.4, and is then written as "3.40" by the format "0.00".
          fillsize = Math.Truncate(fillsize * 10) / 10;

          changeThickness.lineSize = fillsize.ToString("0.00");

          break;

        case PdfViewData.EditStateNum.Memo_LineArrow:

          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW;

          fillsize = double.Parse(before_size);

          fillsize = Math.Truncate(fillsize * 10) / 10;

          changeThickness.lineSize = fillsize.ToString("0.00");

          break;

        case PdfViewData.EditStateNum.Memo_ShapeSquare:

          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE;

          // The same truncation is applied to squares, so the box width text and the number given
          // to the helper agree.
          fillsize = double.Parse(before_size);

          fillsize = Math.Truncate(fillsize * 10) / 10;

          changeThickness.boxWidth = fillsize.ToString("0.00");

          // Unlike the fixed-size handlers, which read contextMenuColorSizeThicknessReal_Tbl, this
          // case passes the user's truncated value to the helper.
          GetChangeSquareThicknessParameter(fillsize, ref changeThickness);

          break;

        case PdfViewData.EditStateNum.Camera_PasteLine:

          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;

          fillsize = double.Parse(before_size);

          fillsize = Math.Truncate(fillsize * 10) / 10;

          changeThickness.lineSize = fillsize.ToString("0.00");

          break;

        default:

          return;

      }

      // This uses the same THICKNESS update as the fixed sizes, aimed at the selected block on the
      // current page, and ReDraw follows.
      this.xmlDocument.UpdateNodeFromBlockId(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo, change_Flag, BelvoZoDocument.XMLNODE_UPDATE_TAG.THICKNESS, changeThickness);

      this.ReDraw(); // 再描画 
    }

    #endregion

    #region SizeContextMenu

    /// <summary>
    /// Both the click and the drop-down opening pass the item to SetSizeContextMenuBackColor, so
    /// the size submenu is recoloured either way it is reached.
    /// </summary>
    private void editSizeToolStripMenuItem1_Click(object sender, System.EventArgs e)
    {
      this.SetSizeContextMenuBackColor(sender);
    }

    private void editSizeToolStripMenuItem1_DropDownOpened(object sender, System.EventArgs e)
    {
      this.SetSizeContextMenuBackColor(sender);
    }
    /// <summary>
    /// 指マーク、指吹き出し文変更（サイズ変更以外の値は実値から算出するようにしている）
    /// </summary>
    private BelvoZoDocument.XmlNode_Update_Size GetChangeFirstPinSizeParameter(string changeSize)
    {
      // The result holds the new block rectangle, the fill line points, the text origin,
      // fillLineSize, textSize and, for paste lines only, the photo position and lead line points.
      // ChangePinBalloonSize fills the ref outputs from the block's current rectangle, text
      // origin, photo flag number, pin direction and rotation origin.
      BelvoZoDocument.XmlNode_Update_Size changeSizeNode = new BelvoZoDocument.XmlNode_Update_Size();

      BelvoZo.Rect blockRectXml = new BelvoZo.Rect();
      List<BelvoZo.Point> fillLineValuePointsXml = new List<BelvoZo.Point>();
      BelvoZo.Point textOriginPointXml = new BelvoZo.Point();
      BelvoZo.Page targetPage = this.xmlDocument.PdfPages[PdfViewData.Instance.PageNo];
      // Photos and blocks are both filtered by the selected id, but only the first match of each
      // is used. At least one of each must exist, or the List indexer throws
      // ArgumentOutOfRangeException.
      List<PhotoInfo> changePhotoList = targetPage.PhotoList.FindAll(x => x.BlockId == PdfViewData.Instance.DeleteSelectBlockId);
      List<Block> changeBlockList = targetPage.BlockList.FindAll(x => x.Id == PdfViewData.Instance.DeleteSelectBlockId);
      BelvoZo.Point textOriginPoint = null;
      // The loop keeps the origin of the last Text vector in the block. If the block has no Text
      // vector, textOriginPoint stays null.
      foreach (var vector in changeBlockList[0].Vectors)
      {
        if (vector is BelvoZo.Text)
        {
          textOriginPoint = ((BelvoZo.Text)vector).Origin;
        }
      }
      string rectFlgno = "";
      // rectFlgno ends up as the flag number of the last key in the first photo's image list, and
      // stays empty if that list has no keys.
      foreach (var key in changePhotoList[0].PhotoImageList.Keys)
      {
        rectFlgno = key.GetFlagNo();
      }
      BelvoZoDocument.PinDirectionNum changePinDirection;
      try
      {
        // This is a reverse lookup from the stored direction value to its enum key. First throws
        // InvalidOperationException when nothing matches, and the catch then falls back to
        // PinDirectionM45.
        changePinDirection = BelvoZoDocument.PinDirectionDic.First(x => x.Value == changeBlockList[0].Direction).Key;
      }
      catch (Exception ex)
      {
        changePinDirection = BelvoZoDocument.PinDirectionNum.PinDirectionM45;
      }
      BelvoZo.Rect blockPhotoRectXml = null;
      List<BelvoZo.Point> leadLinePointsXml = null;
      // Only paste lines allocate the photo rectangle and lead line list and pass the block
      // itself. Other kinds pass null, and these two outputs stay null.
      if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Camera_PasteLine)
      {
        blockPhotoRectXml = new BelvoZo.Rect();
        leadLinePointsXml = new List<BelvoZo.Point>();
        this.ChangePinBalloonSize(changeBlockList[0].BlockRect, textOriginPoint, changeSize, rectFlgno, ref blockRectXml, ref fillLineValuePointsXml, ref textOriginPointXml, changePinDirection, changeBlockList[0].RotationOrigin, ref blockPhotoRectXml, ref leadLinePointsXml, changeBlockList[0]);
      }
      else
      {
        this.ChangePinBalloonSize(changeBlockList[0].BlockRect, textOriginPoint, changeSize, rectFlgno, ref blockRectXml, ref fillLineValuePointsXml, ref textOriginPointXml, changePinDirection, changeBlockList[0].RotationOrigin, ref blockPhotoRectXml, ref leadLinePointsXml, null);
      }
      changeSizeNode.blockRectXml = blockRectXml;

      changeSizeNode.fillLineValuePointsXml = fillLineValuePointsXml;

      changeSizeNode.textOriginPointXml = textOriginPointXml;

      // fillLineSize always keeps the requested value exactly as given, for example "10".
      changeSizeNode.fillLineSize = changeSize;
      string changeKey = "";
      try
      {
        // textSize becomes the FillLineSizeDic key whose value equals the requested size. If no
        // entry matches, First throws, and the catch stores the raw size string instead.
        changeKey = FillLineSizeDic.First(x => x.Value == changeSize).Key;
      }
      catch (Exception ex)
      {
        changeKey = changeSize;
      }
      changeSizeNode.textSize = changeKey;
      // This runs under the same condition as the allocation above, so blockPhotoRectXml is
      // non-null here. Only its top-left corner is kept, and the lead line points are copied into
      // a new list.
      if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Camera_PasteLine)
      {
        changeSizeNode.blockPhotoRect = new BelvoZo.Point(blockPhotoRectXml.Left, blockPhotoRectXml.Top);
        changeSizeNode.leadLinePoints = new List<BelvoZo.Point>();
        changeSizeNode.leadLinePoints.AddRange(leadLinePointsXml);
      }
      return changeSizeNode;
    }

    /// <summary>
    /// 文字サイズ変更（サイズ変更以外の値は実値から算出するようにしている）
    /// </summary>
    private BelvoZoDocument.XmlNode_Update_Size GetChangeStringSizeParameter(string changeSize)
    {
      // The text block is resized by measuring its first MojiInfo text at the new size, with the
      // block's left and bottom edges kept fixed.
      BelvoZoDocument.XmlNode_Update_Size changeSizeNode = new BelvoZoDocument.XmlNode_Update_Size();
      changeSizeNode.blockRectXml = new BelvoZo.Rect();
      changeSizeNode.textOriginPointXml = new BelvoZo.Point();
      BelvoZo.Page targetPage = this.xmlDocument.PdfPages[PdfViewData.Instance.PageNo];
      // Both lookups use only their first match, so the selected id must have at least one
      // MojiInfo and one Block on the page.
      List<MojiInfo> changeMojiList = targetPage.MojiList.FindAll(x => x.BlockId == PdfViewData.Instance.DeleteSelectBlockId);
      List<Block> changeBlockList = targetPage.BlockList.FindAll(x => x.Id == PdfViewData.Instance.DeleteSelectBlockId);
      // float.Parse uses the current culture. The font is the default control font family at the
      // requested size.
      Font font = new Font(Control.DefaultFont.FontFamily, float.Parse(changeSize));
      // Following how it is used below, the X of the measured size becomes the width and the Y
      // becomes the height.
      var getSize = this.GetStringSize(font, changeMojiList[0].moji);
      changeSizeNode.blockRectXml.Height = getSize.Y;
      changeSizeNode.blockRectXml.Width = getSize.X;
      changeSizeNode.blockRectXml.Left = changeBlockList[0].BlockRect.Left;
      // The top is moved so the bottom edge stays in place. For example, an old top of 100 with
      // height 20 and a new height of 30 gives a top of 90, so the bottom stays at 120.
      changeSizeNode.blockRectXml.Top = changeBlockList[0].BlockRect.Top + changeBlockList[0].BlockRect.Height - changeSizeNode.blockRectXml.Height;
      changeSizeNode.textOriginPointXml.X = 0;
      // The text origin is placed at x 0 and y equal to the new block height.
      changeSizeNode.textOriginPointXml.Y = changeSizeNode.blockRectXml.Height;
      string changeKey = "";
      // A size with no decimal point is looked up by value in FillLineSizeDic, falling back to the
      // raw string if nothing matches. A size with a decimal point is stored as given;
      // textRealSize always keeps the raw value.
      if (changeSize.IndexOf(".") < 0)
      {
        try
        {
          changeKey = FillLineSizeDic.First(x => x.Value == changeSize).Key;
        }
        catch (Exception ex)
        {
          changeKey = changeSize;
        }
      }
      else
      {
        changeKey = changeSize;
      }
      changeSizeNode.textSize = changeKey;
      changeSizeNode.textRealSize = changeSize;
      return changeSizeNode;
    }

    /// <summary>
    /// Applies size "8". Plain text goes through GetChangeStringSizeParameter, while string
    /// balloons, first pins, pins and paste lines go through GetChangeFirstPinSizeParameter. Other
    /// edit kinds return without changes.
    /// </summary>
    private void editSizeToolStripMenuItem1_8_Click(object sender, System.EventArgs e)
    {
      BelvoZoDocument.XMLNODE_UPDATE_TYPE change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
      BelvoZoDocument.XmlNode_Update_Size changeSizeNode;
      switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
      {
        case PdfViewData.EditStateNum.Memo_String:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
          changeSizeNode = this.GetChangeStringSizeParameter("8");
          break;
        case PdfViewData.EditStateNum.Memo_StringBalloon:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("8");
          break;
        case PdfViewData.EditStateNum.Camera_FirstPin:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("8");
          break;
        case PdfViewData.EditStateNum.Camera_Pin:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("8");
          break;
        case PdfViewData.EditStateNum.Camera_PasteLine:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("8");
          break;
        default:
          return;
      }

      // The SIZE tag tells the document update to apply the size node built above to the selected
      // block on the current page.
      this.xmlDocument.UpdateNodeFromBlockId(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo, change_Flag, BelvoZoDocument.XMLNODE_UPDATE_TAG.SIZE, changeSizeNode);
      this.ReDraw(); // 再描画 
      // For string balloons only, the balloon dictionary for the page is rebuilt and the balloons
      // are shown again. This happens after the document has been updated and redrawn.
      if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Memo_StringBalloon)
      {
        PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
        this.ShowBalloon(PdfViewData.Instance.PageNo);
      }
    }

    /// <summary>
    /// Same flow as the size 8 handler, with "10" passed to both helpers.
    /// </summary>
    private void editSizeToolStripMenuItem1_10_Click(object sender, System.EventArgs e)
    {
      BelvoZoDocument.XMLNODE_UPDATE_TYPE change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
      BelvoZoDocument.XmlNode_Update_Size changeSizeNode;
      switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
      {
        case PdfViewData.EditStateNum.Memo_String:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
          changeSizeNode = this.GetChangeStringSizeParameter("10");
          break;
        case PdfViewData.EditStateNum.Memo_StringBalloon:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("10");
          break;
        case PdfViewData.EditStateNum.Camera_FirstPin:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("10");
          break;
        case PdfViewData.EditStateNum.Camera_Pin:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("10");
          break;
        case PdfViewData.EditStateNum.Camera_PasteLine:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("10");
          break;
        default:
          return;
      }

      this.xmlDocument.UpdateNodeFromBlockId(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo, change_Flag, BelvoZoDocument.XMLNODE_UPDATE_TAG.SIZE, changeSizeNode);
      this.ReDraw(); // 再描画 
      if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Memo_StringBalloon)
      {
        PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
        this.ShowBalloon(PdfViewData.Instance.PageNo);
      }
    }

    /// <summary>
    /// Same flow as the size 8 handler, with "12" passed to both helpers.
    /// </summary>
    private void editSizeToolStripMenuItem1_12_Click(object sender, System.EventArgs e)
    {
      BelvoZoDocument.XMLNODE_UPDATE_TYPE change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
      BelvoZoDocument.XmlNode_Update_Size changeSizeNode;
      switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
      {
        case PdfViewData.EditStateNum.Memo_String:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
          changeSizeNode = this.GetChangeStringSizeParameter("12");
          break;
        case PdfViewData.EditStateNum.Memo_StringBalloon:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("12");
          break;
        case PdfViewData.EditStateNum.Camera_FirstPin:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("12");
          break;
        case PdfViewData.EditStateNum.Camera_Pin:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("12");
          break;
        case PdfViewData.EditStateNum.Camera_PasteLine:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("12");
          break;
        default:
          return;
      }

      this.xmlDocument.UpdateNodeFromBlockId(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo, change_Flag, BelvoZoDocument.XMLNODE_UPDATE_TAG.SIZE, changeSizeNode);
      this.ReDraw(); // 再描画 
      if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Memo_StringBalloon)
      {
        PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
        this.ShowBalloon(PdfViewData.Instance.PageNo);
      }
    }

    /// <summary>
    /// Same flow as the size 8 handler, with "14" passed to both helpers.
    /// </summary>
    private void editSizeToolStripMenuItem1_14_Click(object sender, System.EventArgs e)
    {
      BelvoZoDocument.XMLNODE_UPDATE_TYPE change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.END;
      BelvoZoDocument.XmlNode_Update_Size changeSizeNode;
      switch (PdfViewData.Instance.EDIT_IconSelectMenuEdit)
      {
        case PdfViewData.EditStateNum.Memo_String:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI;
          changeSizeNode = this.GetChangeStringSizeParameter("14");
          break;
        case PdfViewData.EditStateNum.Memo_StringBalloon:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("14");
          break;
        case PdfViewData.EditStateNum.Camera_FirstPin:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("14");
          break;
        case PdfViewData.EditStateNum.Camera_Pin:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PIN;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("14");
          break;
        case PdfViewData.EditStateNum.Camera_PasteLine:
          change_Flag = BelvoZoDocument.XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE;
          changeSizeNode = this.GetChangeFirstPinSizeParameter("14");
          break;
        default:
          return;
      }

      // Balloon dictionary rebuilding below depends on this update having been made first, just as
      // in the smaller size handlers.
      this.xmlDocument.UpdateNodeFromBlockId(PdfViewData.Instance.DeleteSelectBlockId, PdfViewData.Instance.PageNo, change_Flag, BelvoZoDocument.XMLNODE_UPDATE_TAG.SIZE, changeSizeNode);
      this.ReDraw(); // 再描画 
      if (PdfViewData.Instance.EDIT_IconSelectMenuEdit == PdfViewData.EditStateNum.Memo_StringBalloon)
      {
        PdfViewData.Instance.CreateBalloonDict(PdfViewData.Instance.PageNo);
        this.ShowBalloon(PdfViewData.Instance.PageNo);
      }
    }

    #endregion
  }
}
