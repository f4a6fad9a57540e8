using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using BelvoZo;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace DalroVik
{
    /// <summary>
    /// 書類PDFに、同名の書き込みXML(.xml)の書き込みと貼り付け写真を焼き込んだPDFを作る
    /// </summary>
    public static class MakeOriginal
    {
        /// <summary>書き込みを画像にする解像度(1ポイントあたりのピクセル数)</summary>
        private const double PIXEL_PER_POINT = 3.0;
        /// <summary>書き込み画像の長辺の上限(ピクセル)</summary>
        private const int MAX_PIXEL = 6000;

        /// <summary>
        /// <para>pdfIn(PDF、またはTIFF)と同じ名前の .xml の書き込みを焼き込んだPDFを pdfOut に保存する。</para>
        /// <para>jpegFolder：貼り付け写真のフォルダ(XMLのファイル名で探す)</para>
        /// <para>sheetFilter：出力するシートの指定 "個人 共有 メイン" の順に 1/0 (null は全て)</para>
        /// <para>tempFolder, idToNameFile, paperSize：作業フォルダ、作成者IDと名前の対応ファイル、用紙の言語(この処理では使わない)</para>
        /// </summary>
        /// <returns>0:正常 1:PDFまたはXMLを処理できない</returns>
        public static int Exec(string pdfIn, string pdfOut, string tempFolder, string jpegFolder, string idToNameFile, string sheetFilter, string paperSize)
        {
            try
            {
                string xmlName = Path.ChangeExtension(pdfIn, "xml");
                PdfDocument pdf = Class_fuc.PermitFILETYPE(Path.GetExtension(pdfIn)) == CloudClass.FileType.TIF
                    ? TiffToPdf(pdfIn) : PdfReader.Open(pdfIn, PdfDocumentOpenMode.Modify);
                if (File.Exists(xmlName))
                {
                    using (BelvoZoDocument xml = new BelvoZoDocument(xmlName, OpenMode.Read))
                    {
                        xml.SetPhotoPasteDir(jpegFolder);
                        if (!xml.Open())
                        {
                            return 1;
                        }
                        for (int i = 0; i < pdf.PageCount; i++)
                        {
                            if (xml.PdfPages.pageList.ContainsKey(i + 1))
                            {
                                DrawPage(pdf.Pages[i], xml.PdfPages[i + 1], jpegFolder, sheetFilter);
                            }
                        }
                    }
                }
                pdf.Save(pdfOut);
                pdf.Close();
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }

        /// <summary>
        /// TIFFの各ページを、ビューワーと同じ大きさ(横解像度、無ければ96dpi)のPDFページにする
        /// </summary>
        private static PdfDocument TiffToPdf(string tiffIn)
        {
            PdfDocument pdf = new PdfDocument();
            using (FileStream fs = File.OpenRead(tiffIn))
            using (Image tiff = Image.FromStream(fs))
            {
                FrameDimension frames = new FrameDimension(tiff.FrameDimensionsList[0]);
                for (int i = 0; i < tiff.GetFrameCount(frames); i++)
                {
                    tiff.SelectActiveFrame(frames, i);
                    float dpi = tiff.HorizontalResolution > 0 ? tiff.HorizontalResolution : 96;
                    PdfPage page = pdf.AddPage();
                    page.Width = XUnit.FromPoint(tiff.Width / dpi * 72);
                    page.Height = XUnit.FromPoint(tiff.Height / dpi * 72);
                    using (Bitmap frame = new Bitmap(tiff))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        frame.Save(ms, ImageFormat.Png);
                        ms.Position = 0;
                        using (XImage image = XImage.FromStream(ms))
                        using (XGraphics gfx = XGraphics.FromPdfPage(page))
                        {
                            gfx.DrawImage(image, 0, 0, page.Width.Point, page.Height.Point);
                        }
                    }
                }
            }
            return pdf;
        }

        /// <summary>
        /// シートの指定に合うブロックか
        /// </summary>
        private static bool IsTargetSheet(Block block, string sheetFilter)
        {
            if (string.IsNullOrEmpty(sheetFilter) || sheetFilter.Length < 3)
            {
                return true;
            }
            if (block.IsSharedLayer)
            {
                return sheetFilter[1] == '1';
            }
            if (!string.IsNullOrEmpty(block.Layer))
            {
                return sheetFilter[0] == '1';
            }
            return sheetFilter[2] == '1';
        }

        private static void DrawPage(PdfPage pdfPage, BelvoZo.Page xmlPage, string jpegFolder, string sheetFilter)
        {
            List<Block> blocks = xmlPage.BlockList.FindAll(b => IsTargetSheet(b, sheetFilter));
            if (blocks.Count == 0)
            {
                return;
            }
            foreach (Block block in blocks)
            {
                foreach (BelvoZo.Vector vector in block.Vectors)
                {
                    PhotoImage photo = vector as PhotoImage;
                    if (photo != null && !string.IsNullOrEmpty(jpegFolder))
                    {
                        photo.JpegFullPath = Path.Combine(jpegFolder, photo.FileName);
                    }
                }
            }

            // 書き込みの座標は表示(回転後)のページに対するもの
            int rotate = ((pdfPage.Rotate % 360) + 360) % 360;
            bool quarter = rotate == 90 || rotate == 270;
            double pageWidth = quarter ? pdfPage.Height.Point : pdfPage.Width.Point;
            double pageHeight = quarter ? pdfPage.Width.Point : pdfPage.Height.Point;
            double scale = Math.Min(PIXEL_PER_POINT, MAX_PIXEL / Math.Max(pageWidth, pageHeight));
            int width = Math.Max(1, (int)Math.Round(pageWidth * scale));
            int height = Math.Max(1, (int)Math.Round(pageHeight * scale));

            BelvoZo.Page page = new BelvoZo.Page();
            page.BlockList = blocks;
            page.ChageOwner(blocks);
            page.BaseX = 0;
            page.BaseY = 0;
            page.CanvasWidth = width;
            page.CanvasHeight = height;
            page.RasterWidth = width;
            page.RasterHeight = height;
            page.PageWidth = pageWidth;
            page.PageHeight = pageHeight;
            page.PixcelPerPoint = width / pageWidth;
            page.ZoomRate = 1.0;
            page.CanvasRotate = 0;

            using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.Transparent);
                    page.Draw(g);
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    bmp.Save(ms, ImageFormat.Png);
                    ms.Position = 0;
                    using (XImage image = XImage.FromStream(ms))
                    using (XGraphics gfx = XGraphics.FromPdfPage(pdfPage, XGraphicsPdfPageOptions.Append))
                    {
                        // 表示の向きの画像を、回転前のページの座標に置く
                        switch (rotate)
                        {
                            case 90: gfx.MultiplyTransform(new XMatrix(0, -1, 1, 0, 0, pdfPage.Height.Point)); break;
                            case 180: gfx.MultiplyTransform(new XMatrix(-1, 0, 0, -1, pdfPage.Width.Point, pdfPage.Height.Point)); break;
                            case 270: gfx.MultiplyTransform(new XMatrix(0, 1, -1, 0, pdfPage.Width.Point, 0)); break;
                        }
                        gfx.DrawImage(image, 0, 0, pageWidth, pageHeight);
                    }
                }
            }
        }
    }
}
