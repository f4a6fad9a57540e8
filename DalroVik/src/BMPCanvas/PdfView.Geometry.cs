/*
 * Produces a filtered save of the current PDF, handles the preview toolbar and notes link, and
 * converts balloon outlines, text sizes and click points into the XML page's coordinates as
 * strings or point lists. SavePdfFilter reads the layer mode and author filter from
 * PdfViewData.Instance and ApplicationData.Instance, writes a filtered XML, copies matching photo
 * files under their stored names, and hands the work to DalroVik.MakeOriginal.Exec before deleting
 * what it created. The measuring and point helpers all convert through xmlDocument.PdfPages at
 * PdfViewData.Instance.PageNo, so that page index must be valid when they run. Photo serial
 * numbers and pin or balloon numbers are found by reading the last underscore-separated part of
 * file names in the page's PhotoList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System.IO;
using BelvoZo;
using Ionic.Zip;
using System.Runtime.InteropServices;
using System.Web.UI;
using UserControl = System.Windows.Forms.UserControl;
using System.Drawing.Drawing2D;
using System.Linq;
using Point = System.Windows.Point;
using DalroVik;
using DalroVik.fol_preview;
using System.Windows.Forms.DataVisualization.Charting;

namespace BMPCanvas
{
    public partial class PdfView : UserControl
    {
        //----------------------------------------------------------
        // 名前 : SavePdfFilter
        // 機能 : アニメーション保存処理
        // 戻値 : 保存処理の結果
        //----------------------------------------------------------
        private int SavePdfFilter(string filePath, string xmlPath, string savePath)
        {
            // Stays 0 on the Hidden branch; otherwise the result is whatever MakeOriginal.Exec
            // returns.
            int ret = 0;

            // A temporary folder for each login ID, created if absent so the copies below have a
            // destination.
            string tmpFolder = Class_info.TreioCloud_tmp() + @"\" + Class_fuc._WebApi.LoginId;

            if (!Directory.Exists(tmpFolder))
            {
                Directory.CreateDirectory(tmpFolder);
            }

            // Each of the three layer modes sets IsLayerDownload, which decides the filter applied
            // below: Layer0 filters by the chosen writers, the select and shared layers by layer.
            if (PdfViewData.Instance.DispLayerMode == LayerMode.Layer0)
            {
                // 書き込み者でのフィルター
                ApplicationData.Instance.memoFilter = PdfViewData.Instance.selectedEditerUserList;
                // If the mode matches none of these branches, IsLayerDownload and memoFilter keep
                // the values an earlier call left, and that still decides the filter used.
                ApplicationData.Instance.IsLayerDownload = false;
            }
            if (PdfViewData.Instance.DispLayerMode == LayerMode.SelectLayer || PdfViewData.Instance.DispLayerMode == LayerMode.SharedLayer) 
            {
                ApplicationData.Instance.IsLayerDownload = true;
            }

            // With the entry-person filter hidden, the source PDF is copied unchanged to savePath;
            // no XML is written and 0 is returned.
            if (PdfViewData.Instance.EntryPersonFilter == FilterType.Hidden) {
                File.Copy(PdfFileList[PdfFileListIndex].FileName, savePath, true);
            }
            else{
                // The PDF is copied into the temporary folder under filePath's file name; this
                // copy, not the source, is what MakeOriginal.Exec processes.
                string xmlFileName = tmpFolder + @"\" + Path.GetFileName(filePath);

                File.Copy(PdfFileList[PdfFileListIndex].FileName, xmlFileName, true);

                // The filtered XML is written to the temporary folder under xmlPath's file name,
                // leaving the file at xmlPath as the filter's input.
                string OriginalMakeXML = tmpFolder + @"\" + Path.GetFileName(xmlPath);

                // The ShowAddFilter enum value is passed as an int to both filter writers.
                int IsShowMemoAddUser = (int)PdfViewData.Instance.ShowAddFilter;

                if (!ApplicationData.Instance.IsLayerDownload)
                {
                    // 書き込み者フィルタ中身書き込み
                    Class_fuc.SaveXmlIsAuthorFilter(xmlPath, OriginalMakeXML, ApplicationData.Instance.memoFilter, IsShowMemoAddUser);
                }
                else
                {
                    // レイヤフィルタ中身書き込み
                    Class_fuc.SaveXmlIsLayerFilter(xmlPath, OriginalMakeXML, PdfViewData.Instance.SelectedLayerAuthor, PdfViewData.Instance.SelectedLayer, IsShowMemoAddUser, PdfViewData.Instance.DispLayerMode, PdfViewData.Instance.SelectedLayerID);
                }

                // Path.ChangeExtension replaces only the last extension, so a file named "a.b.dat"
                // becomes "a.b.xml" and the earlier dot is kept in the name.
                string OriginalMakeContensXml = Path.ChangeExtension(OriginalMakeXML, "xml");//ダブル拡張子対応
                
                System.IO.File.Move(OriginalMakeXML, OriginalMakeContensXml);
                OriginalMakeXML = OriginalMakeContensXml;
                List<string> make = new List<string>(); 
                // The filtered XML is opened read-only just to resolve photo names; it is disposed
                // before Exec runs.
                using (BelvoZoDocument OriginalMakeDocument = new BelvoZoDocument(OriginalMakeXML, OpenMode.Read))
                {
                    OriginalMakeDocument.Open();
                    if (OriginalMakeDocument.IsPhotoPaste)
                    {
                        // Each file in the JPEG folder is looked up in the filtered document, in
                        // layer 0 or in the selected layer depending on IsLayerDownload.
                        foreach (string imgfilename in Directory.GetFiles(PdfViewData.Instance.GetJpegFolder()).ToList())
                        {
                            PhotoImage Image = null;
                            if (!ApplicationData.Instance.IsLayerDownload)
                            {
                                Image = OriginalMakeDocument.SearchPhotoImageFromLayer0(imgfilename);                               
                            }
                            else
                            {
                                // The select-layer search takes lists, so one-element lists are
                                // built from the selected layer name and ID.
                                List<string> fileName = new List<string>();
                                fileName.Add(PdfViewData.Instance.SelectedLayer);
                                List<string> serialNo = new List<string>();
                                serialNo.Add(PdfViewData.Instance.SelectedLayerID);
                                Image = OriginalMakeDocument.SearchPhotoImageFromSelectLayer(imgfilename, PdfViewData.Instance.SelectedLayerAuthor, fileName, serialNo);
                            }
                            if (Image != null)
                            {
                                // Images with the "BB" extension are left out when the login's
                                // domain reports no blackboard support.
                                if (Image.Extension.Equals("BB") && !Class_fuc._WebApi.Domain.HasBlackboard())
                                {
                                    //情報共有無しのアカウントでは黒板画像を対象外とする
                                }
                                else
                                {
                                    // A photo with an empty extension is skipped; otherwise the
                                    // JPEG is copied beside itself under the file name stored in
                                    // the document, and the copy's path is recorded for deletion
                                    // after Exec.
                                    if (!string.IsNullOrEmpty(Image.Extension))
                                    {
                                        string SaveName = Path.Combine(Path.GetDirectoryName(imgfilename), Image.FileName);
                                        make.Add(SaveName);
                                        File.Copy(imgfilename, SaveName, true);
                                    }
                                }
                            }
                        }
                    }
                }

                // The temporary PDF copy, the output path, the temporary folder and the JPEG
                // folder go to Exec; the three nulls fill its remaining parameters.
                ret = DalroVik.MakeOriginal.Exec(
                            xmlFileName,
                            savePath,
                            Class_info.GetTerioTempFolder(),
                            PdfViewData.Instance.GetJpegFolder(),
                            null,
                            null,
                            null);

                // Only the renamed copies are removed; the original JPEG folder files stay in
                // place.
                foreach (string path in make)
                {
                    File.Delete(path);
                }

                // The filtered XML is deleted after Exec has used it.
                if (File.Exists(OriginalMakeXML))
                {
                    File.Delete(OriginalMakeXML);
                }
            }
            return ret;
        }

        private void buttonPan_Click(object sender, EventArgs e)
        {
            // Pan mode is shown with a hand cursor, and focus goes to the preview panel.
            PreViewPanel.Pan = true;
            PreViewPanel.Cursor = System.Windows.Forms.Cursors.Hand;
            PreViewPanel.Focus();
        }

        private void buttonLimitZoom_Click(object sender, EventArgs e)
        {
            // Pan mode is cleared and the cursor becomes a cross; this pairs with buttonPan_Click.
            PreViewPanel.Pan = false;
            PreViewPanel.Cursor = System.Windows.Forms.Cursors.Cross;
            PreViewPanel.Focus();
        }

        private void linkLabelNotes_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The notes dialog is shown modally and disposed once it closes.
            using (Notes Dialog = new Notes())
            {
                Dialog.ShowDialog(this);
            }
        }

        //----------------------------------------------------------
        // 名前 : GetFillLineBalloon
        // 機能 : 丸型ふきだし座標取得
        // 戻値 : 文字列
        //----------------------------------------------------------
        private string GetFillLineBalloon(string size)
        {
            // 計算式 標準フォント倍率ここまで
            double zoom = double.Parse(size) / 10.0;

            // Each row of FillLine_Balloon10 is scaled by zoom and written as "x,y;" with two
            // decimals. With size "15", zoom is 1.5, so a row (20, 30) becomes "30.00,45.00;". Any
            // size that is not a number makes double.Parse throw.
            StringBuilder result = new StringBuilder();

            for (int i = 0; i < FillLine_Balloon10.GetLength(0); i++)
            {
                double x = FillLine_Balloon10[i, 0] * zoom;
                double y = FillLine_Balloon10[i, 1] * zoom;

                result.Append(x.ToString("0.00"));
                result.Append(",");

                result.Append(y.ToString("0.00"));
                result.Append(";");
            }

            return result.ToString();
        }
        //----------------------------------------------------------
        // 名前 : GetFillLineBalloonPointList
        // 機能 : 丸型ふきだし座標取得
        // 戻値 : 座標リスト
        //----------------------------------------------------------
        private List<BelvoZo.Point> GetFillLineBalloonPointList(string size)
        {
            // Uses the same scaling as GetFillLineBalloon but returns unrounded points instead of
            // a string.
            List<BelvoZo.Point> outPoints = new List<BelvoZo.Point>();

            // 計算式 標準フォント倍率ここまで
            double zoom = double.Parse(size) / 10.0;

            for (int i = 0; i < FillLine_Balloon10.GetLength(0); i++)
            {
                BelvoZo.Point outPoint = new BelvoZo.Point();
                outPoint.X = FillLine_Balloon10[i, 0] * zoom;
                outPoint.Y = FillLine_Balloon10[i, 1] * zoom;
                outPoints.Add(outPoint);
            }

            return outPoints;
        }

        //----------------------------------------------------------
        // 名前 : GetStringWidth
        // 機能 : 文字幅の取得
        // 戻値 : 文字幅 (screen)
        //----------------------------------------------------------
        private int GetStringWidth(Font font, string text)
        {
            // The -1 is never returned: either the measured value replaces it or the exception is
            // rethrown.
            int result = -1;

            Bitmap bmp = null;
            Graphics g = null;
            try
            {
                using (StringFormat format = new StringFormat())
                {
                    format.Alignment = StringAlignment.Near;
                    // The text is drawn into a scratch 1000×1000 bitmap only to get a Graphics;
                    // MeasureString gives the width, which is truncated to an int before
                    // conversion.
                    bmp = new Bitmap(1000, 1000);
                    g = Graphics.FromImage(bmp);
                    g.DrawString(text, font, System.Drawing.Brushes.Black, new PointF(0, 0), format);

                    result = (int)g.MeasureString(text, font, new PointF(0, 0), format).Width;

                    // The canvas width is converted to XML units through the current page's
                    // text-length transform.
                    result = xmlDocument.PdfPages[PdfViewData.Instance.PageNo].TransLengthCanvasToXmlForMoji(result);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The Graphics is disposed before the bitmap it was created from, whether or not
                // measuring succeeded.
                if (g != null)
                    g.Dispose();
                if (bmp != null)
                    bmp.Dispose();
            }

            return result;
        }

        //----------------------------------------------------------
        // 名前 : GetStringSize
        // 機能 : 文字幅、高さの取得
        // 戻値 : 文字幅・高さ(画面サイズ)
        //----------------------------------------------------------
        private BelvoZo.Point GetStringSize(Font font, string text)
        {
            // X holds the width and Y the height, not a position; both are converted from the
            // float measurement without truncation.
            BelvoZo.Point point = new BelvoZo.Point();

            Bitmap bmp = null;
            Graphics g = null;
            try
            {
                using (StringFormat format = new StringFormat())
                {
                    format.Alignment = StringAlignment.Near;
                    bmp = new Bitmap(1000, 1000);
                    g = Graphics.FromImage(bmp);
                    g.DrawString(text, font, System.Drawing.Brushes.Black, new PointF(0, 0), format);

                    SizeF size = g.MeasureString(text, font, new PointF(0, 0), format);
                    BelvoZo.Page xmlPage = xmlDocument.PdfPages[PdfViewData.Instance.PageNo];
                    // Width and height go through the same text-length transform of the current
                    // page.
                    point.X = xmlPage.TransLengthCanvasToXmlForMoji(size.Width);
                    point.Y = xmlPage.TransLengthCanvasToXmlForMoji(size.Height);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (g != null)
                    g.Dispose();
                if (bmp != null)
                    bmp.Dispose();
            }

            return point;
        }

        //----------------------------------------------------------
        // 名前 : GetRectPosXSZFBalloon
        // 機能 : 丸型ふきだしのX座標取得
        // 戻値 : X座標
        //----------------------------------------------------------
        private string GetRectPosXSZFBalloon(string size)
        {
            // 計算式 標準フォント倍率ここまで
            double zoom = double.Parse(size) / 10.0;

            // Only row 4's X value of the balloon table, scaled by size/10; with size "20", zoom
            // is 2.0 and the value doubles.
            return (FillLine_Balloon10[4, 0] * zoom).ToString("0.00");
        }

        //----------------------------------------------------------
        // 名前 : GetRectPosYSZBalloon
        // 機能 : 標準ふきだしのY座標取得
        // 戻値 : Y座標
        //----------------------------------------------------------
        private string GetRectPosYSZBalloon(string size)
        {
            // 計算式 標準フォント倍率ここまで
            double zoom = double.Parse(size) / 10.0;

            // Only row 0's Y value of the balloon table, scaled the same way and formatted to two
            // decimals.
            return (FillLine_Balloon10[0, 1] * zoom).ToString("0.00");
        }

        private int GetPhotoNextSerialNumber()
        {
            // A negative stored counter means it has not been set yet, so the page is scanned
            // once; later calls only increment.
            if (PdfViewData.Instance.PhotoNextSerialNumber < 0)
            {
                // Names count only when their first underscore part equals this newly generated
                // UUID.
                string folderName = Class_fuc.GET_UUID();

                // 現在の最大番号
                int maxNo = 0;
                List<PhotoInfo> list = PdfViewData.Instance.xmlDocument.PdfPages[PdfViewData.Instance.PageNo].PhotoList;
                if (0 < list.Count())
                {
                    foreach (PhotoInfo photo in list)
                    {
                        foreach (KeyValuePair<PhotoImage, int> pair in photo.PhotoImageList)
                        {
                            // For "P_3.jpg", names is ["P","3"]; the last part is parsed with
                            // int.Parse, which throws if it is not an integer.
                            string[] names = System.IO.Path.GetFileNameWithoutExtension(pair.Key.FileName).Split('_');
                            if (folderName == names[0])
                            {
                                int no = int.Parse(names[names.Length - 1]);
                                if (maxNo < no)
                                {
                                    maxNo = no;
                                }
                            }
                        }
                    }
                }
                // With no matching names maxNo is 0, so the first call returns 1.
                PdfViewData.Instance.PhotoNextSerialNumber = maxNo;
            }

            // The counter is incremented on every call, so a cached maximum of 4 gives 5, then 6.
            PdfViewData.Instance.PhotoNextSerialNumber++;
            return PdfViewData.Instance.PhotoNextSerialNumber;
        }

        //----------------------------------------------------------
        // 名前 : SetPointListToVPointList
        // 機能 : クリック座標リストから図形用座標への変換
        // 戻値 : 補正座標 (横、縦)
        //----------------------------------------------------------
        public BelvoZo.Point SetPointListToVPointList(List<System.Windows.Point> clickPointList
                    , string borderSize
                    , ref List<System.Windows.Point> outPointList
                    , ref string rectX
                    , ref string rectY)
        {
            // A null list falls back to the shared edit click list; an empty list makes Min throw.
            if (clickPointList == null) clickPointList = PdfViewData.Instance.EditClickPointList;

            // A non-null outPointList is appended to, not cleared.
            if (outPointList == null)
                outPointList = new  List<Point>();

            // The bounding box's top-left in canvas coordinates becomes the shape origin once
            // converted to XML.
            double x = clickPointList.Min(p => p.X);
            double y = clickPointList.Min(p => p.Y);

            BelvoZo.Page xmlPage = xmlDocument.PdfPages[PdfViewData.Instance.PageNo];
            BelvoZo.Point savePoint = xmlPage.TransPointCanvasToXml(x, y);

            foreach (var point in clickPointList)
            {
                Point outPoint = new Point();

                // Each click is converted to XML and then offset by the origin, so all output
                // points are relative to it.
                BelvoZo.Point outCanvasPoint = xmlPage.TransPointCanvasToXml(point.X, point.Y);
                outPoint.X = outCanvasPoint.X - savePoint.X;
                outPoint.Y = outCanvasPoint.Y - savePoint.Y;

                outPointList.Add(outPoint);
            }

            double maxX = clickPointList.Max(p => p.X);
            double maxY = clickPointList.Max(p => p.Y);


            // The bottom-right corner minus the origin gives the box size. With an identity
            // transform, clicks (10,20) and (30,50) give origin (10,20), points (0,0) and (20,30),
            // and rectX "20.00", rectY "30.00".
            BelvoZo.Point rectPoint = xmlPage.TransPointCanvasToXml(maxX, maxY);

            rectX = (rectPoint.X - savePoint.X).ToString("0.00");
            rectY = (rectPoint.Y - savePoint.Y).ToString("0.00");


            return savePoint;
        }

        //----------------------------------------------------------
        // 名前 : VPointListToString
        // 機能 : 図形用座標の文字列生成
        // 戻値 : 文字列(X,Y;X,Y...)
        //----------------------------------------------------------
        public string VPointListToString(List<System.Windows.Point> vPointList)
        {
            // Uses the same "x,y;" format as GetFillLineBalloon; an empty list gives an empty
            // string.
            StringBuilder result = new StringBuilder();

            foreach (var point in vPointList)
            {
                result.Append(point.X.ToString("0.00"));
                result.Append(",");
                result.Append(point.Y.ToString("0.00"));
                result.Append(";");
            }

            return result.ToString();
        }
        //----------------------------------------------------------
        // 名前 : GetPinBalloonMaxNo
        // 機能 : 付箋、ふきだしのなかで一番大きいファイル番号を取得しておく
        // 戻値 : 付箋、ふきだしのなかで一番大きいファイル番号
        //----------------------------------------------------------
        private void GetPinBalloonMaxNo(BlockKind pinOrballoon, BelvoZo.Page page, ref string nowMaxNo ,ref string nextMaxNo , ref string nowFileNo , ref string nextFileNo  )
        {
            string type = "";
            // FIRSTPIN scans ".nil" files; every other kind scans ".txt" files.
            if (pinOrballoon == BlockKind.FIRSTPIN)
            {
                type = ".nil";
            }
            else
            {
                type = ".txt";
            }
            //最大番号
            double no_max = 0;

            foreach (PhotoInfo photo in page.PhotoList)
            {
                foreach (PhotoImage photoImage in photo.PhotoImageList.Keys)
                {
                    //対象の拡張子のみ処理する
                    if (Path.GetExtension(photoImage.FileName).ToLower() == type)
                    {
                        // The number is the last underscore-separated part; for "memo_12.txt" it
                        // is "12".
                        string[] names = Path.GetFileNameWithoutExtension(photoImage.FileName).Split('_');
                        string strNo = names[names.Length - 1];

                        //数字があったら処理する
                        if(strNo.All( char.IsDigit))
                            {
                            double no = 0;
                            // An empty part passes the digit check but fails TryParse, so it is
                            // skipped; only the largest number is kept.
                            if (double.TryParse(strNo, out no ))
                            {
                                if (no_max < no)
                                {
                                    no_max = no;
                                }
                            }
                        }
                    }
                }
            }
            //付箋、ふきだしのなかで一番大きいファイル番号の取得
            nowMaxNo = no_max.ToString("0");
            //付箋、ふきだしのファイル番号
            nowFileNo = nowMaxNo;

            //付箋、ふきだしのファイル番号次回に作る番号
            if (no_max + 1 > PdfViewData.PINNO_MAX)
            {
                nextMaxNo = "1";
            }
            else
            {
                nextMaxNo = (no_max + 1).ToString("0");
            }
            //付箋、ふきだしのファイル番号次回に作る番号
            nextFileNo = (no_max + 1).ToString("0");
        }
    }
}
