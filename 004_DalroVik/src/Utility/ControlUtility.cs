using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Utility
{
    public static class ControlUtility
    {
        /// <summary>
        /// コントロールの表示内容(画面上に描かれている状態)をビットマップに取り込む
        /// </summary>
        public static Bitmap CaptureControl(Control control)
        {
            Bitmap bmp = new Bitmap(System.Math.Max(control.ClientSize.Width, 1), System.Math.Max(control.ClientSize.Height, 1));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                try
                {
                    // CreateGraphics で直接描画するコントロールもあるので、画面からコピーする
                    // (閉じたばかりのダイアログの跡が残らないよう、先に描き直す)
                    control.Refresh();
                    g.CopyFromScreen(control.PointToScreen(Point.Empty), Point.Empty, bmp.Size);
                }
                catch
                {
                    control.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                }
            }
            return bmp;
        }

        /// <summary>
        /// リストビューのダブルバッファリングを有効にしてちらつきを抑える
        /// </summary>
        public static void EnableDoubleBuffering(ListView listView)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(listView, true, null);
        }
    }
}
