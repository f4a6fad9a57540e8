/*
 * Turns one JPEG into a one-page PDF in a working directory, and reads a photo's EXIF capture time
 * as a file-name-friendly string. Convert maps the quality type to a JPEG quality, then either
 * resizes, rotates and re-encodes the image through ConvertJpeg or copies it unchanged to a random
 * temporary .jpg. It draws that file onto a page sized to the image with PdfSharp, saves the PDF
 * beside it and deletes the temporary .jpg. Failures in the resize and PDF steps are wrapped in
 * JpegTpPdfException carrying a JpegTpPdfError code.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;

namespace DalroVik.fol_main.code
{
    /// <summary>
    /// Codes carried in JpegTpPdfException.ErrorCode: 1 is thrown by ConvertJpeg, 2 by the PDF step
    /// of Convert.
    /// </summary>
    internal class JpegTpPdfError
    {
        public const int NO_ERROR = 0;
        public const int CONVERTJPEG_ERROR = 1;
        public const int CONVERTPDF_ERROR = 2;
        public const int OTHER_ERROR = 999;
    }

    public class JpegTpPdfException : Exception
    {
        /// <summary>
        /// Stays 0, which equals NO_ERROR, unless the constructor taking a code is used.
        /// </summary>
        public int ErrorCode;
        public JpegTpPdfException()
        {
        }

        public JpegTpPdfException(string message)
            : base(message)
        {
        }

        public JpegTpPdfException(string message, Exception inner)
            : base(message, inner)
        {
        }

        public JpegTpPdfException(string message, int code, Exception inner)
            : base(message, inner)
        {
            ErrorCode = code;
        }
    }

    /// <summary>
    /// ＪＰＥＧをＰＤＦに変換します。
    /// リサイズ処理も行います。
    /// </summary>
    class JpegToPdf
    {
        const int MAX_PIXEL = 2048; // 出力時の最大画素数

        // 品質種別
        const int QUALITY_TYPE_HIGH = 0;
        const int QUALITY_TYPE_LOW = 2;

        // EXIF
        const int EXIF_ORIENTATION = 274;
        const int EXIF_ORI_NORMAL = 1;
        const int EXIF_ORI_ROTATE_180 = 3;
        const int EXIF_ORI_ROTATE_90 = 6;
        const int EXIF_ORI_ROTATE_270 = 8;
        const int EXIF_CAPTURE_TIME = 36867;
        const int EXIF_CAPTURE_TIME_LENGTH = 19;
        const char EXIF_CAPTURE_TIME_DELIMITER = ':';
        const char EXIF_CAPTURE_TIME_DELIMITER_SPACE = ' ';

        /// <summary>
        /// sourceNameで指定されたＪＰＧファイルをＰＤＦに変換します。
        /// tempDirにＰＤＦファイルが出力されます。
        /// </summary>
        /// <param name="sourceName">変換元ＪＰＧファイル名</param>
        /// <param name="doReduction">resize</param>
        /// <param name="tempDir">作業用テンポラリディレクトリ</param>
        /// <returns>出力したＰＤＦファイル名</returns>

        public static string Convert(string sourceName, bool doReduction, int qualityType,string tempDir)
        {
            string pdfName = "";
            string resizedName = "";

            try
            {
                //Jpg,Pdf作業用ファイル名設定
                resizedName = Path.Combine(tempDir, Path.GetRandomFileName());
                resizedName = Path.ChangeExtension(resizedName, ".jpg");
                // Same random base name as the temporary JPEG, differing only in extension; this
                // PDF path is what the caller receives.
                pdfName = Path.ChangeExtension(resizedName, ".pdf");

                //ConvertFileのJpegToPdf.Convertと比べるとQuailty の定義が逆になっているので注意
                long quality;
                // Type 2 gives 25, type 0 gives 75, and any other value, such as 1, gives 50.
                switch (qualityType)
                {
                    case QUALITY_TYPE_LOW:
                        quality = 25;
                        break;
                    case QUALITY_TYPE_HIGH:
                        quality = 75;
                        break;
                    default:
                        quality = 50;
                        break;
                }

                // Without reduction the file is copied as is, so no resize, EXIF rotation or
                // re-encode happens, and the page takes the source's own size and resolution.
                if (doReduction)
                {
                    // 画素数・品質按分
                    ConvertJpeg(sourceName, resizedName, MAX_PIXEL, quality);
                }
                else
                {
                    //圧縮無し→コピー
                    System.IO.File.Copy(sourceName, resizedName, true);
                }
                    
                PdfSharp.Pdf.PdfDocument pdfDocument = new PdfSharp.Pdf.PdfDocument();
                // Loading the image sits outside the inner try, so a failure here reaches the
                // caller unwrapped rather than as CONVERTPDF_ERROR.
                PdfSharp.Drawing.XImage image = PdfSharp.Drawing.XImage.FromFile(resizedName);

                try
                {
                    // Pdf作成
                    PdfSharp.Pdf.PdfPage pdfPage = pdfDocument.Pages.Add();
                    // PointWidth and PointHeight come from the pixel size and the resolution set
                    // in ConvertJpeg. For example, a 2048 px side at about 36.9 dpi gives a page
                    // side of about 4000 points (55.6 in × 72).
                    pdfPage.Width = image.PointWidth;
                    pdfPage.Height = image.PointHeight;
                    PdfSharp.Drawing.XGraphics grph = PdfSharp.Drawing.XGraphics.FromPdfPage(pdfPage);
                    grph.DrawImage(image, 0, 0);

                    pdfDocument.Save(pdfName);
                }
                catch (Exception ee)
                {
                    throw new JpegTpPdfException("PDF Convert Error",
                        JpegTpPdfError.CONVERTPDF_ERROR, ee);                    
                }

                finally
                {
                    //リソース開放
                    pdfDocument.Close();
                    // The image is disposed here, before the outer finally deletes the file it was
                    // loaded from.
                    image.Dispose();
                }
                
            }
            finally
            {
                // Runs on success and failure alike; the caller receives only the PDF.
                System.IO.File.Delete(resizedName);
            }

            return pdfName;
        }

        /// <summary>
        /// Linear search of the installed encoders by MIME type; returns the first match, or null
        /// when none matches.
        /// </summary>
        private static System.Drawing.Imaging.ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            int j;
            System.Drawing.Imaging.ImageCodecInfo[] encoders;
            encoders = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

        /// <summary>
        /// 指定した引数を基にリサイズを行う
        /// </summary>
        /// <param name="sourceJpegName_">変換元ファイル名</param>
        /// <param name="outJpegName_">出力ファイル名</param>
        /// <param name="maxPixel_">最大画素数</param>
        /// <param name="quality_">JPEG圧縮率</param>
        private static void ConvertJpeg(string sourceJpegName_, string outJpegName_,
            int maxPixel_, long quality_)
        {
            try
            {
                using (System.Drawing.Bitmap sourceBitmap =
                    new System.Drawing.Bitmap(sourceJpegName_))
                {
                    // Scales so the longer side is at most maxPixel_, never enlarging. For
                    // example, 4000×3000 gives rate 0.512 and a 2048×1536 output, while 1600×1200
                    // keeps rate 1.
                    int maxValue = sourceBitmap.Width > sourceBitmap.Height ? sourceBitmap.Width : sourceBitmap.Height;
                    double rate = maxValue > maxPixel_ ? (double)maxPixel_ / maxValue : 1.0;

                    System.Drawing.RotateFlipType rft = System.Drawing.RotateFlipType.RotateNoneFlipNone;

                    foreach (System.Drawing.Imaging.PropertyItem pi in sourceBitmap.PropertyItems)
                    {
                        if (pi.Id == EXIF_ORIENTATION)
                        {
                            // Only the first byte of the orientation value is checked. Values 3, 6
                            // and 8 map to a 180, 90 or 270 degree rotation; any other value,
                            // including the mirrored ones, leaves the image as is.
                            switch (pi.Value[0])
                            {
                                case EXIF_ORI_NORMAL:
                                    break;
                                case EXIF_ORI_ROTATE_180:
                                    rft = System.Drawing.RotateFlipType.Rotate180FlipNone;
                                    break;
                                case EXIF_ORI_ROTATE_90:
                                    rft = System.Drawing.RotateFlipType.Rotate90FlipNone;
                                    break;
                                case EXIF_ORI_ROTATE_270:
                                    rft = System.Drawing.RotateFlipType.Rotate270FlipNone;
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // The cast truncates, so 3001 px at rate 0.512 (1536.512) becomes 1536.
                    int width = (int)(sourceBitmap.Width * rate);
                    int height = (int)(sourceBitmap.Height * rate);

                    using (System.Drawing.Bitmap outputBitmap =
                        new System.Drawing.Bitmap(width, height))
                    {
                        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(outputBitmap))
                        {
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                            g.DrawImage(sourceBitmap, 0, 0, width, height);
                            
                            // The DPI keeps the physical size of the longer side when it is scaled
                            // to maxPixel_. Example: 4000 px at 72 dpi is 55.6 in; 2048/55.6 gives
                            // about 36.9 dpi, so 2048 px stays 55.6 in. HorizontalResolution is
                            // used for both axes. A JPEG without resolution data reads as 0 dpi under
                            // libgdiplus (GDI+ assumes 96), which would make SetResolution throw.
                            float srcRes = sourceBitmap.HorizontalResolution > 0 ? sourceBitmap.HorizontalResolution : 96;
                            float res = (float)maxPixel_ / ((float)maxValue / srcRes);
                            outputBitmap.SetResolution(res, res);
                            // Rotation runs after scaling and swaps width and height for 90 and
                            // 270. The new bitmap carries none of the source's EXIF items, so the
                            // turn is baked into the pixels and no orientation tag is written.
                            outputBitmap.RotateFlip(rft);

                            System.Drawing.Imaging.ImageCodecInfo ici = GetEncoderInfo("image/jpeg"); //Jpegのエンコーダを取得
                            System.Drawing.Imaging.Encoder q = System.Drawing.Imaging.Encoder.Quality; //品質の設定
                            System.Drawing.Imaging.EncoderParameters eps = new System.Drawing.Imaging.EncoderParameters(1);
                            // Quality is passed as a long, the value type Encoder.Quality takes.
                            eps.Param[0] = new System.Drawing.Imaging.EncoderParameter(q, quality_);
                            outputBitmap.Save(outJpegName_, ici, eps); //Jpegを保存する
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                // Every failure in loading, scaling or saving ends here and reaches the caller as
                // CONVERTJPEG_ERROR, with the original as the inner exception.
                throw new JpegTpPdfException("Jpeg Convert Error", 
                    JpegTpPdfError.CONVERTJPEG_ERROR, ee);

            }
        }


        // jpgファイルから撮影日時を取得
        // 対象ファイル　→　サンプル.jpg
        // 取得成功時　→　撮影日時（yyyy-MM-dd_HH-mm-ss）
        // 取得失敗時　→　""
        public static string GetDateTime(string sourceJpegName_)
        {
            string ret = "";

            try
            {
                using (Bitmap btm = new Bitmap(sourceJpegName_))
                {
                    foreach (PropertyItem pi in btm.PropertyItems)
                    {
                        // EXIF stores this time as 19 ASCII characters in "YYYY:MM:DD HH:MM:SS"
                        // form; a shorter value throws and is swallowed below. If the tag occurs
                        // more than once, the last one wins.
                        if (pi.Id == EXIF_CAPTURE_TIME)
                        {
                            // 撮影日時取得
                            ret = System.Text.Encoding.ASCII.GetString(pi.Value, 0, EXIF_CAPTURE_TIME_LENGTH);
                            // ディレクトリ名NG文字を置換
                            ret = ret.Replace(EXIF_CAPTURE_TIME_DELIMITER, '-');
                            ret = ret.Replace(EXIF_CAPTURE_TIME_DELIMITER_SPACE, '_');
                        }
                    }
                }
            }
            catch
            {
            }

            // A file that cannot be opened as an image, or that has no capture-time tag, returns
            // the empty string.
            return ret;
        }
    }
}
