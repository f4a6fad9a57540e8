using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Utility
{
    public static class ImageUtility
    {
        /// <summary>
        /// 指定のサイズにリサイズした画像を取得する
        /// </summary>
        /// <param name="srcImg">元画像</param>
        /// <param name="width">リサイズ後の幅</param>
        /// <param name="height">リサイズ後の高さ</param>
        /// <returns>リサイズ後の画像</returns>
        public static Image StretchImage(Image srcImg, int width, int height)
        {
            // The output is always exactly width by height, and the aspect ratio of srcImg is not
            // kept. The caller owns the returned Bitmap.
            Bitmap bitmap = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(bitmap);

            // 補完方法を高品質に設定する
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            // 画像をリサイズする
            g.DrawImage(srcImg, 0, 0, width, height);
            g.Dispose();

            return bitmap;
        }

        /// <summary>
        /// 指定のサイズに収まるようにリサイズした画像を取得する。
        /// DrawImageでサイズを変更して拡大してしまう違和感を軽減する。
        /// </summary>
        /// <param name="srcImg">元画像</param>
        /// <param name="width">リサイズ空間の幅</param>
        /// <param name="height">リサイズ空間の高さ</param>
        /// <param name="bkColor">リサイズ空間の色</param>
        /// <returns>リサイズ後の画像</returns>
        public static Image ZoomImage(Image srcImg, int width, int height, Color bkColor)
        {
            Bitmap bitmap = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(bitmap);

            // 背景を指定色で塗りつぶしておく
            Brush bkBrush = new SolidBrush(bkColor);
            g.FillRectangle(bkBrush, new Rectangle(0, 0, width, height));

            double resizeWidth;
            double resizeHeight;
            // The smaller scale wins so the whole image fits. Example: 200x100 into 100x100 gives
            // scaleW 0.5 and scaleH 1.0, so it is drawn 100x50 at srcY 25.
            double scaleW = (double)width / (double)srcImg.Width;
            double scaleH = (double)height / (double)srcImg.Height;

            int srcX = 0;
            int srcY = 0;

            // Equal scales take the else branch, and srcX then also comes out as 0.
            if (scaleW < scaleH)
            {
                resizeWidth = scaleW * srcImg.Width;
                resizeHeight = scaleW * srcImg.Height;

                srcX = 0;
                // Convert.ToInt32 rounds .5 to even, so an odd leftover can shift the image by one
                // pixel.
                srcY = System.Convert.ToInt32((height / 2d) - (resizeHeight / 2d));
            }
            else
            {
                resizeWidth = scaleH * srcImg.Width;
                resizeHeight = scaleH * srcImg.Height;

                srcX = System.Convert.ToInt32((width / 2d) - (resizeWidth / 2d));
                srcY = 0;
            }

            // 補完方法を高品質に設定する
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // 画像をリサイズする
            try
            {
                // A drawing failure is only written to the console. The bitmap is still returned,
                // filled with bkColor.
                g.DrawImage(srcImg, srcX, srcY, System.Convert.ToInt32(resizeWidth), System.Convert.ToInt32(resizeHeight));
            }
            catch (System.Reflection.TargetInvocationException tie)
            {
                System.Console.WriteLine(tie.Message);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
            g.Dispose();

            return bitmap;
        }

        /// <summary>
        /// Reads an image from the stream into a new bitmap that does not need the stream, so the
        /// stream may be closed while the bitmap is still drawn.
        /// </summary>
        public static Bitmap CopyFromStream(Stream stream)
        {
            using (Image src = Image.FromStream(stream))
            {
                return new Bitmap(src);
            }
        }

        /// <summary>
        /// Reads an image from the stream into a bitmap backed by a copy in memory, so the stream
        /// may be closed; the image keeps its frames and pixel format.
        /// </summary>
        public static Bitmap LoadInMemory(Stream stream)
        {
            MemoryStream memoryStream = new MemoryStream();
            stream.CopyTo(memoryStream);
            memoryStream.Position = 0;
            return new Bitmap(memoryStream);
        }

        /// <summary>
        /// The value of a RATIONAL (type 5) property item, such as the resolution tags, rounded to an
        /// int; 0 when its denominator is 0.
        /// </summary>
        public static int RationalValue(PropertyItem item)
        {
            uint denominator = BitConverter.ToUInt32(item.Value, 4);
            return denominator == 0 ? 0 : (int)Math.Round((double)BitConverter.ToUInt32(item.Value, 0) / denominator);
        }
    }
}
