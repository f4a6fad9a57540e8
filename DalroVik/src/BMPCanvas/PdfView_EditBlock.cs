/*
 * Builds the XML fragment for adding one annotation block (pin, text, balloon, square, line or
 * arrow) to the current PDF page, and handles the edit toolbar and context menu events that set
 * the editing options. The options live in the PdfViewData singleton: the menu handlers write
 * EDIT_Thickness, EDIT_ThicknessUser and EDIT_Size, and makeAddBlockXml reads them, together with
 * the colour, layer mode and page number, the next time a block is added. makeAddBlockXml works in
 * two passes over the block kind. The first pass turns canvas positions into XML coordinates
 * through the target Page and formats each value as a string. The second pass fills the matching
 * string templates with Replace calls and nests them between page, mark and root headers and
 * footers. SetThicknessContextMenuBackColor serves two thickness menus and highlights the entry
 * that matches the current setting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System;
using System.Net.Http;
using System.Security;
using System.Xml.Linq;
using BelvoZo;
using DalroVik.fol_preview;
using Utility;
using Point = System.Drawing.Point;

namespace BMPCanvas
{
    /// <summary>
    /// ＢＬＯＣＫ編集さまざまな処理
    /// </summary>
    public partial class PdfView : UserControl
    {
        /// <summary>
        /// 【 BLOCK 】の追加部分のＸＭＬ生成
        /// </summary>
        /// <param name="blockKind"></param>
        /// <param name="objSize"></param>
        /// <param name="inText"></param>
        /// <returns></returns>
        private string makeAddBlockXml(BlockKind blockKind, Point objSize,  string inText = "")
        {
            // Clears addXmlDoc at the start of every call, so nothing from an earlier block is
            // left in it while this one is built.
            addXmlDoc.RemoveAll();

            // Picks the page by the shared current page number. All canvas-to-XML conversions
            // below go through this page object.
            Page targetPage = xmlDocument.PdfPages[DalroVik.fol_preview.PdfViewData.Instance.PageNo];
            DateTime now = DateTime.Now;
            // Local time in 24-hour form with seconds. The same string is used as the timestamp in
            // both the block element and the photo element.
            string today = now.ToString("yyyy-MM-dd HH:mm:ss");
            string insertUser = Class_fuc._WebApi.ThisUser.Id;
            // The work group is the first segment of the folder path. "A/B/C" gives "A", and a
            // path with no slash gives the whole path.
            string workGrp = folderInfo.FolderPath.Split('/')[0];
            // The layer fragment begins with a closing quote and ends without one. It is spliced
            // into an attribute value in the block template, which supplies the final quote. An
            // empty string adds no layer attribute at all.
            string layer = "";
            
            // In SelectLayer mode the layer is written only when the selected layer's author
            // equals the logged-in ID. Otherwise the block is added with no layer attribute.
            if (DalroVik.fol_preview.PdfViewData.Instance.DispLayerMode == DalroVik.fol_preview.LayerMode.SelectLayer)
            {
                if (DalroVik.fol_preview.PdfViewData.Instance.SelectedLayerAuthor == Class_fuc._WebApi.LoginId)
                {
                    layer = "\" layer=\"" + DalroVik.fol_preview.PdfViewData.Instance.SelectedLayer;
                }
            }
            else if (DalroVik.fol_preview.PdfViewData.Instance.DispLayerMode == DalroVik.fol_preview.LayerMode.SharedLayer)
            {
                // In SharedLayer mode the layer name is always written, and layerID is appended
                // only when an ID is set. A layer "A" with ID "7" gives the fragment `" layer="A"
                // layerID="7`.
                layer = "\" layer=\"" + DalroVik.fol_preview.PdfViewData.Instance.SelectedLayer;
                if (!string.IsNullOrEmpty(DalroVik.fol_preview.PdfViewData.Instance.SelectedLayerID))
                {
                    layer = layer + "\" layerID=\"" + DalroVik.fol_preview.PdfViewData.Instance.SelectedLayerID;
                }
            }

            // Scratch variable for the enum-to-int conversions below.
            int i;

            string colCode;   //色コード
            // Enum values below 8 are preset colours and are written as their number. Any value of
            // 8 or more means a user colour, written as "#" followed by the Color's Name.
            if ((int)DalroVik.fol_preview.PdfViewData.Instance.EDIT_Color < 8)
            {
                i = (int)DalroVik.fol_preview.PdfViewData.Instance.EDIT_Color;
                colCode = i.ToString();
            }
            else
            {
                colCode = "#" + DalroVik.fol_preview.PdfViewData.Instance.EDIT_ColorUser.Name;
            }
            // lsz is the size code written into text elements, and wrkszstr is the numeric size
            // used for geometry. Presets map their index through FillLineSizeDic. A user size is
            // formatted to one decimal (12.34 gives "12.3") and is used for both strings.
            string lsz, wrkszstr;   // サイズ
            if ((int)DalroVik.fol_preview.PdfViewData.Instance.EDIT_Size < 8)
            {
                i = (int)DalroVik.fol_preview.PdfViewData.Instance.EDIT_Size;
                lsz = i.ToString();
                // FillLineSizeDic must contain a key for every preset index from "0" to "7",
                // otherwise this lookup throws KeyNotFoundException.
                wrkszstr = FillLineSizeDic[lsz];
            }
            else
            {
                lsz = DalroVik.fol_preview.PdfViewData.Instance.EDIT_SizeUser.ToString("0.0");
                wrkszstr = lsz;
            }

            // Same split as size: thickness is the code written to the XML, and wrkthickness is
            // the numeric width taken from FillLineThicknessDic or from the user value with one
            // decimal.
            string thickness, wrkthickness;   // 太さ
            if ((int)DalroVik.fol_preview.PdfViewData.Instance.EDIT_Thickness < 8)
            {
                i = (int)DalroVik.fol_preview.PdfViewData.Instance.EDIT_Thickness;
                thickness = i.ToString();
                wrkthickness = FillLineThicknessDic[thickness];
            }
            else
            {
                thickness = DalroVik.fol_preview.PdfViewData.Instance.EDIT_ThicknessUser.ToString("0.0");
                wrkthickness = thickness;
            }

            // The selection rectangle in canvas coordinates. Its top-left corner anchors pins,
            // text and balloons.
            Rectangle targetRect = PreViewPanel.sRect;
            // Every handled kind sets blockPoint. A kind outside the switch leaves it null, and
            // reading blockPoint.X below then throws, so callers must pass one of the six listed
            // kinds.
            BelvoZo.Point blockPoint = null;    // ＢＬＯＣＫ開始点

            // Values a kind does not use stay empty, so their template placeholders are replaced
            // with nothing.
            string rectPosX = "";
            string rectPosY = "";
            string rectPosXSZ = "";
            string rectPosYSZ = "";
            string textOriginX = "";
            string textOriginY = "";
            string fillLine = "";
            string boxOriginX = "";
            string boxOriginY = "";
            string boxShape = "";
            string boxFill = "";
            string lineStartCP = "";
            string lineEndCP = "";
            // Defaults shared by all kinds: font code "0", rotation "0" and no text border.
            string fontName = "0";        // フォント名
            string photoFilePath = "";
            string photoTitle = "";
            string radian = "0";
            string pinCenterPoint = "";
            string textBorder = "0";

            string lineValue = "";
            // Filled through ref by SetPointListToVPointList for lines and arrows, then turned
            // into lineValue.
            List<System.Windows.Point> lineValueWrk = new List<System.Windows.Point>();

            switch (blockKind)  // ＢＬＯＣＫの種類に応じた値を生成
            {
                case BlockKind.FIRSTPIN:
                    #region
                    // GetPinBalloonMaxNo fills four strings through ref. For a pin, the second
                    // argument seeds the pin text and the fourth goes into the photo file name and
                    // title.
                    string OldMaxBalloonNo = "";
                    string OldMaxPinNo = "";
                    string oldMaxBalloonNo = "";
                    string OldMaxPinNoWork = "";
                    GetPinBalloonMaxNo(blockKind, targetPage, ref OldMaxBalloonNo, ref OldMaxPinNoWork, ref oldMaxBalloonNo, ref OldMaxPinNo);

                    // A negative EDIT_PinNo2 means numbering has not started yet. The text is then
                    // taken from the page's value and the counter is seeded from it, and int.Parse
                    // throws if that string is not an integer. Otherwise the text is EDIT_PinNo1
                    // concatenated with the counter, so "P" and 3 give "P3".
                    if (0 > DalroVik.fol_preview.PdfViewData.Instance.EDIT_PinNo2)
                    {
                        inText = OldMaxPinNoWork;
                        DalroVik.fol_preview.PdfViewData.Instance.EDIT_PinNo2 = int.Parse(OldMaxPinNoWork);
                    }
                    else
                    {
                        inText = DalroVik.fol_preview.PdfViewData.Instance.EDIT_PinNo1 + DalroVik.fol_preview.PdfViewData.Instance.EDIT_PinNo2;
                    }
                    // The counter advances after use, so the next pin gets the next number. Once
                    // it passes PINNO_MAX it restarts at 1.
                    DalroVik.fol_preview.PdfViewData.Instance.EDIT_PinNo2++;
                    if (DalroVik.fol_preview.PdfViewData.PINNO_MAX < DalroVik.fol_preview.PdfViewData.Instance.EDIT_PinNo2)
                    {
                        DalroVik.fol_preview.PdfViewData.Instance.EDIT_PinNo2 = 1;
                    }

                    // Example: page 2 with pin value "7" gives "<uuid>_2_7.nil". The UUID part
                    // keeps file names from colliding when the same page and number are reused.
                    photoFilePath = Class_fuc.GET_UUID() + "_" + DalroVik.fol_preview.PdfViewData.Instance.PageNo + "_" + OldMaxPinNo + ".nil";   // 写真画像ファイルＵＲＬ
                    photoTitle = "snap_" + DalroVik.fol_preview.PdfViewData.Instance.PageNo + "_" + OldMaxPinNo;    // 写真画像をセットするＥｌｅｍｅｎｔ.Tagについているコピー名
                    thickness = "11"; // thicknessは 11で文字列用の太さ(TYPE="0~9"では無く数値を設定)
                    // PinDirectionDic must hold the current camera pin direction as a key,
                    // otherwise this lookup throws.
                    radian = BelvoZoDocument.PinDirectionDic[DalroVik.fol_preview.PdfViewData.Instance.EDIT_ContextMenuCamera_PinDirection];   // ピン位置（ピン先位置を起点とした時の方向）

                    //  矩形位置を作って
                    BelvoZoDocument document1 = xmlDocument;
                    // The pin rectangle is built in two passes. The first uses the fixed
                    // PinDirectionM45 direction and no base rectangle. The second reuses that
                    // rectangle as the base for the direction the user picked.
                    List<BelvoZo.Point> fillLinePointList = document1.GetFillLineFirstPinPointList("10");
                    // The selection's top-left corner is converted to XML units and rounded half
                    // away from zero to whole numbers, so 10.5 becomes 11 and -10.5 becomes -11.
                    BelvoZo.Point wrkPoint = new BelvoZo.Point(targetPage.TransPointCanvasToXml(targetRect.X, targetRect.Y));
                    wrkPoint.X = Math.Round(wrkPoint.X, MidpointRounding.AwayFromZero);
                    wrkPoint.Y = Math.Round(wrkPoint.Y, MidpointRounding.AwayFromZero);
                    BelvoZoDocument.PinRotateParameter targetRectParameter = document1.GetRectParameterForRotatePinCreate(null, targetPage, BelvoZoDocument.PinDirectionNum.PinDirectionM45, double.Parse(wrkszstr), ref fillLinePointList, inText, wrkPoint);

                    BelvoZo.Rect targetRectNew = new BelvoZo.Rect(targetRectParameter.rotateBlockRect.Left, targetRectParameter.rotateBlockRect.Top, targetRectParameter.rotateBlockRect.Width, targetRectParameter.rotateBlockRect.Height);
                    //  期待方位に対する矩形位置を作って
                    fillLinePointList.Clear();
                    // The fill-line list is passed by ref and the first pass may have changed it,
                    // so a fresh list is fetched before the second pass.
                    fillLinePointList = document1.GetFillLineFirstPinPointList("10");
                    targetRectParameter = document1.GetRectParameterForRotatePinCreate(targetRectNew, targetPage, DalroVik.fol_preview.PdfViewData.Instance.EDIT_ContextMenuCamera_PinDirection, double.Parse(wrkszstr), ref fillLinePointList, inText, wrkPoint);
                    // The block origin and size come from the rotated rectangle of the second
                    // pass, formatted with two decimals.
                    blockPoint = new BelvoZo.Point();
                    blockPoint.X = targetRectParameter.rotateBlockRect.Left;
                    blockPoint.Y = targetRectParameter.rotateBlockRect.Top;
                    rectPosXSZ = targetRectParameter.rotateBlockRect.Width.ToString("0.00");
                    rectPosYSZ = targetRectParameter.rotateBlockRect.Height.ToString("0.00");

                    textOriginX = targetRectParameter.rotationTextOrigin.X.ToString("0.00");
                    textOriginY = targetRectParameter.rotationTextOrigin.Y.ToString("0.00");
                    StringBuilder wrkbuilder = new StringBuilder();

                    // Points are written as "x,y;" pairs with a trailing semicolon. (1, 2) and
                    // (3.5, 4) give "1.00,2.00;3.50,4.00;".
                    foreach (BelvoZo.Point temp in targetRectParameter.rotationFillLine)
                    {
                        wrkbuilder.Append(temp.X.ToString("0.00") + "," + temp.Y.ToString("0.00") + ";");
                    }
                    fillLine = wrkbuilder.ToString();
                    // The rotation origin is written as a single "x,y" pair with two decimals.
                    pinCenterPoint = targetRectParameter.rotationRotateOrigin.X.ToString("0.00") + "," + targetRectParameter.rotationRotateOrigin.Y.ToString("0.00");

                    #endregion
                    break;
                case BlockKind.TEXT: 
                    // objSize is taken as the text size in XML units. The height string is rounded
                    // to two decimals and then parsed back, so the canvas offset below uses the
                    // rounded height.
                    rectPosXSZ = objSize.X.ToString("0.00");
                    rectPosYSZ = objSize.Y.ToString("0.00");   // 実際よりｘＭＬを呼び出す【整数部４桁小数点以下２桁】文字列の高さを取る
                    float fWorkLsz = targetPage.TransLengthXmlToCanvasF(double.Parse(rectPosYSZ));
                    // The block top is placed one text height above the selection point, so the
                    // click marks the text's bottom-left corner. The text origin (0, height)
                    // matches that bottom anchoring.
                    blockPoint = targetPage.TransPointCanvasToXml(targetRect.X, targetRect.Y - fWorkLsz);
                    textOriginX = "0.00";
                    textOriginY = rectPosYSZ;
                   break; 
                case BlockKind.BALLOON:
                    
                    rectPosXSZ = objSize.X.ToString("0.00");
                    // Same bottom anchoring as TEXT, but the height comes from
                    // GetRectPosYSZBalloon for the current size rather than from objSize.
                    rectPosYSZ = GetRectPosYSZBalloon(wrkszstr);   // 文字列の高さ
                    fWorkLsz = targetPage.TransLengthXmlToCanvasF(double.Parse(rectPosYSZ));
                    blockPoint = targetPage.TransPointCanvasToXml(targetRect.X, targetRect.Y - fWorkLsz);
                    
                    // With size "12" the X origin is 15.00. Y scales TextPositionY_FirstPin10 from
                    // size 10 to the current size: a constant C gives C × 1.2 for size 12.
                    textOriginX = (double.Parse(wrkszstr) + 3.0).ToString("0.00");
                    textOriginY = ((BelvoZoDocument.TextPositionY_FirstPin10 /10.0) * double.Parse(wrkszstr)).ToString("0.00");
                    fillLine = GetFillLineBalloon(wrkszstr);

                    // Builds the balloon dictionary for the current page before the maximum
                    // numbers are read.
                    DalroVik.fol_preview.PdfViewData.Instance.CreateBalloonDict(DalroVik.fol_preview.PdfViewData.Instance.PageNo);
                    string OldMaxBalloonNoWork = "";
                    string OldMaxCommentNo = "";
                    string oldMaxBalloonNoWork = "";
                    string OlxMaxCommentNoWork = "";
                    // For a balloon, the second argument seeds the comment number and the fourth
                    // goes into the file name.
                    GetPinBalloonMaxNo(blockKind, targetPage, ref OldMaxBalloonNoWork, ref OldMaxCommentNo, ref oldMaxBalloonNoWork, ref OlxMaxCommentNoWork);

                    double.Parse(OldMaxBalloonNoWork);

                    // Comment numbering follows the same rules as pins. A negative counter is
                    // seeded from the page, otherwise the text is prefix plus counter. The counter
                    // restarts at 1 once it passes 999.
                    if (0 > DalroVik.fol_preview.PdfViewData.Instance.EDIT_CommentNo2)
                    {
                        inText = OldMaxCommentNo;
                        DalroVik.fol_preview.PdfViewData.Instance.EDIT_CommentNo2 = int.Parse(OldMaxCommentNo);
                    }
                    else
                    {
                        inText = DalroVik.fol_preview.PdfViewData.Instance.EDIT_CommentNo1 + DalroVik.fol_preview.PdfViewData.Instance.EDIT_CommentNo2;
                    }
                    DalroVik.fol_preview.PdfViewData.Instance.EDIT_CommentNo2++;
                    if (999 < DalroVik.fol_preview.PdfViewData.Instance.EDIT_CommentNo2)
                    {
                        DalroVik.fol_preview.PdfViewData.Instance.EDIT_CommentNo2 = 1;
                    }



                    // Same naming scheme as the pin photo file, but with a ".txt" extension and
                    // the comment value in place of the pin number.
                    photoFilePath = Class_fuc.GET_UUID() + "_" + DalroVik.fol_preview.PdfViewData.Instance.PageNo + "_" + OlxMaxCommentNoWork + ".txt";   // 写真画像ファイルＵＲＬ
                    thickness = "12"; // thicknessは 12で文字列用の太さ(TYPE="0~9"では無く数値を設定)
                    
                    // Balloons shift a preset color code by 8 into the 9–17 range. A "#" user color
                    // is kept as it is.
                    if (!colCode.StartsWith("#"))
                    {
                        // For example, preset "3" becomes "11". The shifted code is then used for
                        // the balloon's fill line and for its text.
                        colCode = (int.Parse(colCode) + 8).ToString(); // フォントカラーβ、引き出し線、枠線の場合(8+1~8+9)
                    }
                    break;
               
                // A square uses the first two clicked points, so EditClickPointList must hold at
                // least two entries. Taking the min and max of each axis makes the result the same
                // whichever corner the drag started from.
                case BlockKind.SQUARE:
                    double dMinX;
                    double dMaxX;
                    if (DalroVik.fol_preview.PdfViewData.Instance.EditClickPointList[0].X < DalroVik.fol_preview.PdfViewData.Instance.EditClickPointList[1].X)
                    {
                        dMinX = DalroVik.fol_preview.PdfViewData.Instance.EditClickPointList[0].X;
                        dMaxX = DalroVik.fol_preview.PdfViewData.Instance.EditClickPointList[1].X;
                    }
                    else
                    {
                        dMinX = DalroVik.fol_preview.PdfViewData.Instance.EditClickPointList[1].X;
                        dMaxX = DalroVik.fol_preview.PdfViewData.Instance.EditClickPointList[0].X;
                    }
                    double dMinY;
                    double dMaxY;
                    if (DalroVik.fol_preview.PdfViewData.Instance.EditClickPointList[0].Y < DalroVik.fol_preview.PdfViewData.Instance.EditClickPointList[1].Y)
                    {
                        dMinY = DalroVik.fol_preview.PdfViewData.Instance.EditClickPointList[0].Y;
                        dMaxY = DalroVik.fol_preview.PdfViewData.Instance.EditClickPointList[1].Y;
                    }
                    else
                    {
                        dMinY = DalroVik.fol_preview.PdfViewData.Instance.EditClickPointList[1].Y;
                        dMaxY = DalroVik.fol_preview.PdfViewData.Instance.EditClickPointList[0].Y;
                    }
                    // Both corners are converted to XML units, and boxP2 becomes the box width and
                    // height. lsz is reused to carry "w,h" for the box size.
                    blockPoint = targetPage.TransPointCanvasToXml(dMinX, dMinY);
                    BelvoZo.Point boxP2 = targetPage.TransPointCanvasToXml(dMaxX, dMaxY);
                    boxP2.X = boxP2.X - blockPoint.X;
                    boxP2.Y = boxP2.Y - blockPoint.Y;
                    lsz = boxP2.X.ToString("0.00") + "," + boxP2.Y.ToString("0.00");
                    // The block grows by half the line width on every side, and the box is offset
                    // by that same amount inside it. Example: corners (10,20) and (110,70) with
                    // width "4" give box "100.00,50.00", origin (2,2), a block at (8,18) and a
                    // block size of 104 × 54.
                    double dLineWidth = double.Parse(wrkthickness) / 2;
                    boxOriginX = dLineWidth.ToString("0.00");
                    boxOriginY = dLineWidth.ToString("0.00");
                    dMinX = blockPoint.X - dLineWidth;
                    dMinY = blockPoint.Y - dLineWidth;
                    dMaxX = blockPoint.X + boxP2.X + dLineWidth;
                    dMaxY = blockPoint.Y + boxP2.Y + dLineWidth;
                    blockPoint.X = dMinX;
                    blockPoint.Y = dMinY;
                    boxP2.X = dMaxX - dMinX;
                    boxP2.Y = dMaxY - dMinY;
                    rectPosXSZ = boxP2.X.ToString("0.00");
                    rectPosYSZ = boxP2.Y.ToString("0.00");
                    // Shape "0" and fill "0" for a plain square.
                    boxShape = "0";
                    boxFill = "0";
                    break;
                case BlockKind.LINE:
                    // Lines and arrows differ only in the end cap: "0" for a line and "10" for an
                    // arrow. SetPointListToVPointList returns the block origin and fills the point
                    // list and the two size strings.
                    lineStartCP = "0";   // 始点矢印タイプ
                    lineEndCP = "0";     // 終点矢印タイプ
                    blockPoint = SetPointListToVPointList(null, wrkthickness, ref lineValueWrk, ref rectPosXSZ, ref rectPosYSZ);
                    lineValue = VPointListToString(lineValueWrk);
                    break;
                case BlockKind.ARROW:
                    lineStartCP = "0";   // 始点矢印タイプ
                    lineEndCP = "10";    // 終点矢印タイプ
                    blockPoint = SetPointListToVPointList(null, wrkthickness, ref lineValueWrk, ref rectPosXSZ, ref rectPosYSZ);
                    lineValue = VPointListToString(lineValueWrk);
                    break;
                default:
                    break;
            }
            // Math.Round with no mode rounds a midpoint to even here. The pin start point above
            // rounds half away from zero instead.
            rectPosX = Math.Round(blockPoint.X, 2).ToString("0.00");
            rectPosY = Math.Round(blockPoint.Y, 2).ToString("0.00");

            // wrkthickness is reused to hold the text position code for this kind. If the lookup
            // throws for any reason, for example a missing key, it stays empty and REP_TEXT_POS is
            // replaced with nothing.
            wrkthickness = "";
            try
            {
                wrkthickness = BelvoZoDocument.TextPositionBlockKind[blockKind];
            }
            catch (Exception)
            {
            }

            // Fetched once, so every element in this fragment carries the same version.
            string verNo = xmlDocument.GetNextVersion();
            // Escape turns < > & " ' into XML entities, so "A&B" becomes "A&amp;B". Only inText is
            // escaped; every other value is inserted as it stands.
            inText = SecurityElement.Escape(inText);    // &<>などはＸＭＬのルール使用 オートスケーリング中に変更あるかも
            StringBuilder xmlWork = new StringBuilder();
            // The fragment opens header, root, mark and page in that order, adds one block, and
            // closes them in reverse order at the end.
            xmlWork.Append(addBlockXml_Header);
            xmlWork.Append(addBlockXml_ROOT_Header);
            xmlWork.Append(addBlockXml_MARK_Header);
            xmlWork.Append(addBlockXml_PAGE_Header.Replace(REP_PAGENO, DalroVik.fol_preview.PdfViewData.Instance.PageNo.ToString()));

            switch (blockKind)
            {
                // A pin is a photo block holding a photo image with one empty comment, then a fill
                // line with number "11" and the numeric size, then the text with the size code
                // lsz.
                case BlockKind.FIRSTPIN: 
                    string wrk = addBlockXml_BLOCK_PHOTO.Replace(REP_BLOCK_RECTPOSX, rectPosX)
                        .Replace(REP_BLOCK_RECTPOSY, rectPosY)
                        .Replace(REP_BLOCK_RECTPOSX_SZ, rectPosXSZ)
                        .Replace(REP_BLOCK_RECTPOSY_SZ, rectPosYSZ)
                        .Replace(REP_BLOCK_RADIAN, radian)
                        .Replace(REP_BLOCK_PINTIPPOINT, pinCenterPoint)
                        .Replace(REP_BLOCK_TIME, today)
                        .Replace(REP_VERSION, verNo)
                        .Replace(REP_BLOCK_AUTHOR, insertUser)
                        .Replace(REP_BLOCK_LAYER, layer)
                        .Replace(REP_BLOCK_WORKGRP, workGrp);
                    xmlWork.Append(wrk);
                    wrk = addBlockXml_PHOTOIMAGE.Replace(REP_PHOTOIMG_FILE, photoFilePath)
                        .Replace(REP_PHOTOIMG_TITLE, photoTitle)
                        .Replace(REP_VERSION, verNo)
                        .Replace(REP_PHOTOIMG_TIME, today)
                        .Replace(REP_PHOTOIMG_AUTHOR, insertUser)
                        .Replace(REP_PHOTOIMG_WORKGRP, workGrp)
                        ;
                    xmlWork.Append(wrk);
                    // The pin's only comment element, carrying just the version.
                    wrk = addBlockXml_COMMENT.Replace(REP_VERSION, verNo);
                    xmlWork.Append(wrk);
                    xmlWork.Append(addBlockXml_PHOTOIMAGE_Footer);

                    wrk = addBlockXml_FILLLINE.Replace(REP_FILL_COLOR, colCode)
                        .Replace(REP_FILL_NO, thickness)
                        .Replace(REP_FILL_SIZE, wrkszstr)
                        .Replace(REP_FILL_LINE, fillLine);
                    xmlWork.Append(wrk);
                    wrk = addBlockXml_TEXT.Replace(REP_TEXT_ORIGINX, textOriginX)
                        .Replace(REP_TEXT_ORIGINY, textOriginY)
                        .Replace(REP_TEXT_FONT, fontName)
                        .Replace(REP_TEXT_COLOR, colCode)
                        .Replace(REP_TEXT_SIZE, lsz)
                        .Replace(REP_TEXT_BORDER, textBorder)
                        .Replace(REP_TEXT_POS, wrkthickness)
                        .Replace(REP_TEXT_DATA, inText);
                    xmlWork.Append(wrk);
                    xmlWork.Append(addBlockXml_BLOCK_Footer);
                    break;
                // Text blocks use the text block header followed by a single text element.
                case BlockKind.TEXT:
                    wrk = addBlockXml_BLOCK_TEXT.Replace(REP_BLOCK_RECTPOSX, rectPosX)
                        .Replace(REP_BLOCK_RECTPOSY, rectPosY)
                        .Replace(REP_BLOCK_RECTPOSX_SZ, rectPosXSZ)
                        .Replace(REP_BLOCK_RECTPOSY_SZ, rectPosYSZ)
                        .Replace(REP_BLOCK_TIME, today)
                       .Replace(REP_VERSION, verNo)
                        .Replace(REP_BLOCK_AUTHOR, insertUser)
                        .Replace(REP_BLOCK_LAYER, layer)
                        .Replace(REP_BLOCK_WORKGRP, workGrp);
                    xmlWork.Append(wrk);
                    wrk = addBlockXml_TEXT.Replace(REP_TEXT_ORIGINX, textOriginX)
                        .Replace(REP_TEXT_ORIGINY, textOriginY)
                        .Replace(REP_TEXT_FONT, fontName)
                        .Replace(REP_TEXT_COLOR, colCode)
                        .Replace(REP_TEXT_SIZE, lsz)
                        .Replace(REP_TEXT_BORDER, textBorder)
                        .Replace(REP_TEXT_POS, wrkthickness)
                        .Replace(REP_TEXT_DATA, inText);
                    xmlWork.Append(wrk);
                    xmlWork.Append(addBlockXml_BLOCK_Footer);
                    break;
                // A balloon is a balloon block holding a photo image titled with comment entry 0,
                // then eight title and comment pairs, then a fill line and the text.
                case BlockKind.BALLOON:
                    wrk = addBlockXml_BLOCK_BALLOON.Replace(REP_BLOCK_RECTPOSX, rectPosX)
                        .Replace(REP_BLOCK_RECTPOSY, rectPosY)
                        .Replace(REP_BLOCK_RECTPOSX_SZ, rectPosXSZ)
                        .Replace(REP_BLOCK_RECTPOSY_SZ, rectPosYSZ)
                        .Replace(REP_BLOCK_TIME, today)
                        .Replace(REP_VERSION, verNo)
                        .Replace(REP_BLOCK_AUTHOR, insertUser)
                        .Replace(REP_BLOCK_LAYER, layer)
                        .Replace(REP_BLOCK_WORKGRP, workGrp);
                    xmlWork.Append(wrk);
                    wrk = addBlockXml_PHOTOIMAGE.Replace(REP_PHOTOIMG_FILE, photoFilePath)
                        .Replace(REP_PHOTOIMG_TITLE, GetCommentListForXml[0])
                        .Replace(REP_VERSION, verNo)
                        .Replace(REP_PHOTOIMG_TIME, today)
                        .Replace(REP_PHOTOIMG_AUTHOR, insertUser)
                        .Replace(REP_PHOTOIMG_WORKGRP, workGrp)
                        ;
                    xmlWork.Append(wrk);
                    // Uses indices 1 to 8, so GetTitleListForXml and GetCommentListForXml each
                    // need at least nine entries.
                    for (int i2 = 1; i2 < 9; i2++)
                    {
                        wrk = addBlockXml_BALLOONCOMMENT.Replace(REP_VERSION, verNo)
                                .Replace(REP_COMMENTTITLE, GetTitleListForXml[i2])
                                .Replace(REP_COMMENTVALUE, GetCommentListForXml[i2])
                                ;
                        xmlWork.Append(wrk);
                    }
                    xmlWork.Append(addBlockXml_PHOTOIMAGE_Footer);
                    wrk = addBlockXml_FILLLINE.Replace(REP_FILL_COLOR, colCode)
                        .Replace(REP_FILL_NO, thickness)
                        .Replace(REP_FILL_SIZE, wrkszstr)
                        .Replace(REP_FILL_LINE, fillLine);
                    xmlWork.Append(wrk);
                    wrk = addBlockXml_TEXT.Replace(REP_TEXT_ORIGINX, textOriginX)
                        .Replace(REP_TEXT_ORIGINY, textOriginY)
                        .Replace(REP_TEXT_FONT, fontName)
                        .Replace(REP_TEXT_COLOR, colCode)
                        .Replace(REP_TEXT_SIZE, lsz)
                        .Replace(REP_TEXT_BORDER, textBorder)
                        .Replace(REP_TEXT_POS, wrkthickness)
                        .Replace(REP_TEXT_DATA, inText);
                    xmlWork.Append(wrk);
                    xmlWork.Append(addBlockXml_BLOCK_Footer);
                    break;
                // A square uses the text block header with a box element. The box width is the
                // thickness code, and its size is the "w,h" string kept in lsz.
                case BlockKind.SQUARE:
                    wrk = addBlockXml_BLOCK_TEXT.Replace(REP_BLOCK_RECTPOSX, rectPosX)
                        .Replace(REP_BLOCK_RECTPOSY, rectPosY)
                        .Replace(REP_BLOCK_RECTPOSX_SZ, rectPosXSZ)
                        .Replace(REP_BLOCK_RECTPOSY_SZ, rectPosYSZ)
                        .Replace(REP_BLOCK_TIME, today)
                        .Replace(REP_VERSION, verNo)
                        .Replace(REP_BLOCK_AUTHOR, insertUser)
                        .Replace(REP_BLOCK_LAYER, layer)
                        .Replace(REP_BLOCK_WORKGRP, workGrp);
                    xmlWork.Append(wrk);
                    wrk = addBlockXml_BOX.Replace(REP_BOX_ORIGINX, boxOriginX)
                        .Replace(REP_BOX_ORIGINY, boxOriginY)
                        .Replace(REP_BOX_SIZEXY, lsz)
                        .Replace(REP_BOX_COLOR, colCode)
                        .Replace(REP_BOX_WIDTH, thickness)
                        .Replace(REP_BOX_SHAPE, boxShape)
                        .Replace(REP_BOX_FILL, boxFill);

                    xmlWork.Append(wrk);
                    xmlWork.Append(addBlockXml_BLOCK_Footer);
                    break;
                // Lines and arrows share one template. Only the end cap code set earlier tells
                // them apart.
                case BlockKind.LINE:
                case BlockKind.ARROW:
                    wrk = addBlockXml_BLOCK_TEXT.Replace(REP_BLOCK_RECTPOSX, rectPosX)
                        .Replace(REP_BLOCK_RECTPOSY, rectPosY)
                        .Replace(REP_BLOCK_RECTPOSX_SZ, rectPosXSZ)
                        .Replace(REP_BLOCK_RECTPOSY_SZ, rectPosYSZ)
                        .Replace(REP_BLOCK_TIME, today)
                        .Replace(REP_VERSION, verNo)
                        .Replace(REP_BLOCK_AUTHOR, insertUser)
                        .Replace(REP_BLOCK_LAYER, layer)
                        .Replace(REP_BLOCK_WORKGRP, workGrp);
                    xmlWork.Append(wrk);
                    wrk = addBlockXml_LINE.Replace(REP_LINE_COLOR, colCode)
                        .Replace(REP_LINE_WIDTH, thickness)
                        .Replace(REP_LINE_STARTCP, lineStartCP)
                        .Replace(REP_LINE_ENDCP, lineEndCP)
                        .Replace(REP_LINE_VALUE, lineValue);
                    xmlWork.Append(wrk);
                    xmlWork.Append(addBlockXml_BLOCK_Footer);
                    break;
               default:
                    break;
            }

            // Closes page, mark and root in the reverse of the order they were opened.
            xmlWork.Append(addBlockXml_PAGE_Footer);
            xmlWork.Append(addBlockXml_MARK_Footer);
            xmlWork.Append(addBlockXml_ROOT_Footer);
            return xmlWork.ToString();
        }
        
        /// <summary>
        /// ＭＥＭＯボタンクリック(マウス移動(MouseEnter)、マウス移動(MouseLeave)は定義がないので定義しない)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditMemoButton_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ＭＥＭＯボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditMemoButton_MouseClick(object sender, MouseEventArgs e)
        {
            // The menu is shown at a fixed vertical offset, CONTEXTMENUPOINT_Y, relative to the
            // button, the same as the other toolbar menus.
            RadioButton radioButton = (RadioButton)sender;
            Point loc = new Point(0, CONTEXTMENUPOINT_Y);

            contextMenuMemo.Show(EditMemoButton, loc);
        }

        /// <summary>
        /// ＣＨＥＣＫボタンクリック(マウス移動(MouseEnter)、マウス移動(MouseLeave)は定義がないので定義しない)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditCheckButton_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ＣＨＥＣＫボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditCheckButton_MouseClick(object sender, MouseEventArgs e)
        {
            // Opens the check menu at the shared offset under the button.
            RadioButton radioButton = (RadioButton)sender;
            Point loc = new Point( 0, CONTEXTMENUPOINT_Y);

            contextMenuCheck.Show(EditCheckButton, loc);

        }
        
        /// <summary>
        /// 写真ボタンクリック(マウス移動(MouseEnter)、マウス移動(MouseLeave)は定義がないので定義しない)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditCameraButton_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 写真ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditCameraButton_MouseClick(object sender, MouseEventArgs e)
        {
            // Opens the camera menu at the shared offset under the button.
            RadioButton radioButton = (RadioButton)sender;
            Point loc = new Point(0, CONTEXTMENUPOINT_Y);
            contextMenuCamera.Show(EditCameraButton, loc);
        }

        /// <summary>
        /// 選択ボタンクリック(マウス移動(MouseEnter)、マウス移動(MouseLeave)は定義がないので定義しない)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditSelectButton_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 選択ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditSelectButton_MouseClick(object sender, MouseEventArgs e)
        {
            // Sets the shared edit state to Select, turns off panning on the preview panel and
            // shows a hand cursor.
            DalroVik.fol_preview.PdfViewData.Instance.EditState = DalroVik.fol_preview.PdfViewData.EditStateNum.Select;
            PreViewPanel.Pan = false;
            PreViewPanel.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// 色・サイズボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColorSizeButton_Click(object sender, EventArgs e)
        {
            // Opens the colour and size menu, whose items set the shared size and thickness values
            // below.
            Button button = (Button)sender;
            Point loc = new Point( 0, CONTEXTMENUPOINT_Y);
            contextMenuColorSize.Show( ColorSizeButton, loc);
        }

        /// <summary>
        /// 同期ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SyncButton_Click(object sender, EventArgs e)
        {
            // Only OK continues. Cancel closes the prompt and changes nothing.
            DialogResult msgBoxResult = MessageBox.Show(
                DalroVik.Properties.Resources.msg_Popup_Sync,
                DalroVik.Properties.Resources.msg_Popup_Sync_Title,
                MessageBoxButtons.OKCancel
                );

            if (msgBoxResult == DialogResult.OK)
            {
                // The progress dialog is a shared instance, shown with an empty title and owned by
                // the form that contains this control. It is not closed in this method.
                ProgressDialog progress;
                progress = ProgressDialog.Instance;
                progress.Title = "";
                progress.Show(this.FindForm());
                progress.Message = DalroVik.Properties.Resources.Synchronism_start;

                // The rest of the flow is driven by the Click handler of
                // FormMain.button_closeViewer_hide, which PerformClick raises synchronously.
                FormMain.button_closeViewer_hide.PerformClick();
            }
        }

        /// <summary>
        /// 設定用**************************************
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuColorSizeThickness_1_Click(object sender, EventArgs e)
        {
            // Each preset handler stores an enum value below 8. makeAddBlockXml maps it to a width
            // through FillLineThicknessDic when the next block is built.
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_Thickness = DalroVik.fol_preview.PdfViewData.EditThickness.Thickness1;
        }

        /// <summary>
        /// 設定用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuColorSizeThickness_3_Click(object sender, EventArgs e)
        {
            // Preset thickness 3; makes any earlier user value inactive until Other is chosen
            // again.
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_Thickness = DalroVik.fol_preview.PdfViewData.EditThickness.Thickness3;
        }

        /// <summary>
        /// 設定用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuColorSizeThickness_5_Click(object sender, EventArgs e)
        {
            // Preset thickness 5, read by the next block that is added.
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_Thickness = DalroVik.fol_preview.PdfViewData.EditThickness.Thickness5;
        }

        /// <summary>
        /// 設定用****************
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuColorSizeThickness_8_Click(object sender, EventArgs e)
        {
            // Preset thickness 8, read by the next block that is added.
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_Thickness = DalroVik.fol_preview.PdfViewData.EditThickness.Thickness8;
        }

        /// <summary>
        /// 設定用****************
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuColorSizeThickness_10_Click(object sender, EventArgs e)
        {
            // Preset thickness 10, read by the next block that is added.
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_Thickness = DalroVik.fol_preview.PdfViewData.EditThickness.Thickness10;
        }

        /// <summary>
        /// 設定用***************
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuColorSizeThickness_12_Click(object sender, EventArgs e)
        {
            // Preset thickness 12, read by the next block that is added.
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_Thickness = DalroVik.fol_preview.PdfViewData.EditThickness.Thickness12;
        }

        /// <summary>
        /// 設定用*****************
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuColorSizeThickness_14_Click(object sender, EventArgs e)
        {
            // Preset thickness 14, read by the next block that is added.
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_Thickness = DalroVik.fol_preview.PdfViewData.EditThickness.Thickness14;
        }

        /// <summary>
        /// 設定用****************
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuColorSizeThickness_16_Click(object sender, EventArgs e)
        {
            // Preset thickness 16, read by the next block that is added.
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_Thickness = DalroVik.fol_preview.PdfViewData.EditThickness.Thickness16;
        }

        /// <summary>
        /// 先端ｘが選択されたとき(数値サイズ写真は不要)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuColorSizeThickness_Other_Click(object sender, EventArgs e)
        {
            // Starting values only. FillLineThicknessDic must contain the Thickness1 key, and
            // wrkthickness is overwritten by the typed text when the user presses OK.
            int i = (int)DalroVik.fol_preview.PdfViewData.EditThickness.Thickness1;  // とりあえず初期化
            string thickness = i.ToString();
            string wrkthickness = FillLineThicknessDic[thickness];
            string dlgErrMsg = null;
            // simpleInputBoxを表示
            DalroVik.fol_preview.SimpleInputBox simpleInputBox = new DalroVik.fol_preview.SimpleInputBox();
            simpleInputBox.SetTitle(DalroVik.Properties.Resources.msg_Popup_Thickness_Title);
            simpleInputBox.StartPosition = FormStartPosition.CenterParent;
            // The box is prefilled with the current user value only while Other is active,
            // formatted to one decimal.
            if (DalroVik.fol_preview.PdfViewData.Instance.EDIT_Thickness == DalroVik.fol_preview.PdfViewData.EditThickness.Other)
            {
                simpleInputBox.SetText(DalroVik.fol_preview.PdfViewData.Instance.EDIT_ThicknessUser.ToString("0.0"));
            }

            if (simpleInputBox.ShowDialog(this) == DialogResult.OK)
            {
                wrkthickness = simpleInputBox.GetText();

                // 数値チェック
                double dworkLsz;
                // Accepted values satisfy THICKNESSINPUT_MIN ≤ value < 100, so 100 is rejected and
                // 99.99 is accepted. Text that does not parse in the current culture gets the same
                // error message.
                if (double.TryParse(wrkthickness, out dworkLsz))
                {
                    if (THICKNESSINPUT_MIN > dworkLsz)
                    {
                        dlgErrMsg = DalroVik.Properties.Resources.msg_Popup_Thickness_Error_Value;
                    }
                    else if (100 <= dworkLsz)
                    {
                        dlgErrMsg = DalroVik.Properties.Resources.msg_Popup_Thickness_Error_Value;
                    }
                }
                else
                {
                    dlgErrMsg = DalroVik.Properties.Resources.msg_Popup_Thickness_Error_Value;
                }
            }
            else
            {
                // Cancelling also shows a message and leaves the thickness unchanged.
                dlgErrMsg = DalroVik.Properties.Resources.msg_Popup_Size_Cancel;
            }
            // The input box is disposed before any message is shown. Its text has already been
            // copied to wrkthickness.
            simpleInputBox.Dispose();
            if (dlgErrMsg != null)
            {
                MessageBox.Show(dlgErrMsg, DalroVik.Properties.Resources.msg_Popup_Thickness_Title, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            // The value is stored only after validation passes, and is truncated rather than
            // rounded: 12.37 × 10 = 123.7, truncated to 123, stored as 12.3.
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_Thickness = DalroVik.fol_preview.PdfViewData.EditThickness.Other;
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_ThicknessUser = double.Parse(wrkthickness);
            // 小数点第２位で切り捨てる
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_ThicknessUser = Math.Truncate(DalroVik.fol_preview.PdfViewData.Instance.EDIT_ThicknessUser * 10) / 10;

            // The confirmation shows the stored, truncated value.
            MessageBox.Show(string.Format(DalroVik.Properties.Resources.msg_Popup_Thickness_Set, DalroVik.fol_preview.PdfViewData.Instance.EDIT_ThicknessUser), DalroVik.Properties.Resources.msg_Popup_Thickness_Title, MessageBoxButtons.OK, MessageBoxIcon.None);

        }

        /// <summary>
        /// Highlights the current thickness when the submenu opens.
        /// </summary>
        private void contextMenuColorSizeThickness_DropDownOpening(object sender, EventArgs e)
        {
            SetThicknessContextMenuBackColor(sender);
        
        }

        /// <summary>
        /// Highlights the current thickness when the menu item is clicked.
        /// </summary>
        private void contextMenuColorSizeThicknesse_Click(object sender, EventArgs e)
        {
            SetThicknessContextMenuBackColor(sender);
        }

        /// <summary>
        /// sender must be a ToolStripDropDownItem. Its Text tells the two menus apart: the icon
        /// edit thickness menu, or the colour and size thickness menu.
        /// </summary>
        private void SetThicknessContextMenuBackColor(object sender)
        {
            // The current thickness enum value is used as an index into
            // contextMenuColorSizeThickness_Tbl. Only the icon edit menu recomputes it below.
            int id = (int)DalroVik.fol_preview.PdfViewData.Instance.EDIT_Thickness;

            // メニューアイテムの背景色
            ToolStripDropDownItem dropDown = (ToolStripDropDownItem)sender;
            // ドロップダウンアイテム
            ToolStripItemCollection menuItems = dropDown.DropDownItems;

            // 太さの「ｘｘｘｘ」先端ｘ
            string toolStripName = "";
            // Chooses the name of the "other" entry that belongs to this menu.
            if (dropDown.Text == DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Thickness)
            {
                toolStripName = editThicknessToolStripMenuItem1_Other.Name;
            }
            else
            {
                toolStripName = contextMenuColorSizeThickness_Other.Name;
            }

            // メニューの背景をもとに戻す
            foreach (ToolStripItem menuItem in menuItems)
            {
                menuItem.BackColor = SystemColors.Control;
                if (menuItem.Name == toolStripName)
                {
                    // ｘｘｘｘのメニューは除外
                    if (id == (int)DalroVik.fol_preview.PdfViewData.EditThickness.Other)
                    {
                        menuItem.BackColor = SystemColors.Control;
                        menuItem.Text = string.Format(DalroVik.Properties.Resources.msg_ContextMenu_ColorSize_Other, DalroVik.fol_preview.PdfViewData.Instance.EDIT_ThicknessUser);
                    }
                }
            }

            // 太さの「ｘｘｘｘ」の判定 off 設定値と太さが一致しない場合は「その他」を有効化編集可能とする
            ToolStripItem[] findItem;
            if (dropDown.Text == DalroVik.Properties.Resources.msg_ContextMenu_ItemSelect_Edit_Thickness)
            {
                // For the icon edit menu, id is the position of EDIT_IconSelectMenuEdit_Thickness
                // in contextMenuColorSizeThicknessReal_Tbl; a value equal to the third entry gives
                // 2. A parse failure sets id to 0 and the loop goes on, so a value that never
                // parses ends at 0.
                id = -1;  // とりあえず初期化
                int i = 0;
                for (; i < contextMenuColorSizeThicknessReal_Tbl.Length; i++)
                {
                    try
                    {
                        if (contextMenuColorSizeThicknessReal_Tbl[i] == double.Parse(DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit_Thickness))
                        {
                            id = i;
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        id = 0;
                    }
                }
                if (id == -1)
                {
                    // With no match, id becomes the table length. That selects the entry after the
                    // real values in editThicknessToolStripMenuItem1_Tbl, which therefore needs
                    // one more element than the real table.
                    id = i;
                }
                // Find with true also searches nested items.
                findItem = menuItems.Find(editThicknessToolStripMenuItem1_Tbl[id], true);
                // 設定値をｘｘｘｘのメニューに反映
                if (id >= contextMenuColorSizeThicknessReal_Tbl.Length)
                {
                    menuItems[8].Text = string.Format(DalroVik.Properties.Resources.msg_ContextMenu_ColorSize_Other, DalroVik.fol_preview.PdfViewData.Instance.EDIT_IconSelectMenuEdit_Thickness);
                }
                else
                {
                    menuItems[8].Text = string.Format(DalroVik.Properties.Resources.msg_ContextMenu_ColorSize_Other, "");
                }
            }
            else
            {
                // The colour and size menu looks up the item name directly by the enum index.
                findItem = menuItems.Find(contextMenuColorSizeThickness_Tbl[id], true);
            }
            // Highlights only when exactly one item matches.
            if (findItem.Length == 1)
            {
                findItem[0].BackColor = Color.LightGray;
            }

        }

        /// <summary>
        /// 設定用****************
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuColorSizeSize_8_Click(object sender, EventArgs e)
        {
            // Each size preset stores an enum value below 8. makeAddBlockXml turns it into a size
            // through FillLineSizeDic.
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_Size = DalroVik.fol_preview.PdfViewData.EditSize.Size8;
        }

        /// <summary>
        /// 設定用********
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuColorSizeSize_10_Click(object sender, EventArgs e)
        {
            // Preset size 10, read by the next block that is added.
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_Size = DalroVik.fol_preview.PdfViewData.EditSize.Size10;
        }

        /// <summary>
        /// 設定用****************
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuColorSizeSize_12_Click(object sender, EventArgs e)
        {
            // Preset size 12, read by the next block that is added.
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_Size = DalroVik.fol_preview.PdfViewData.EditSize.Size12;
        }

        /// <summary>
        /// 設定用********
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contextMenuColorSizeSize_14_Click(object sender, EventArgs e)
        {
            // Preset size 14, read by the next block that is added.
            DalroVik.fol_preview.PdfViewData.Instance.EDIT_Size = DalroVik.fol_preview.PdfViewData.EditSize.Size14;
        }
    }
}
