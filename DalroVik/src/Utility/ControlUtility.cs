using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Utility
{
    public static class ControlUtility
    {
        /// <summary>
        /// コントロールの描画内容をビットマップに取り込む
        /// (画面からはコピーしないので、上に重なったダイアログなどは写らない)
        /// </summary>
        public static Bitmap CaptureControl(Control control)
        {
            // Width and height are at least 1 because a Bitmap cannot have zero size, for example
            // when a control has an empty client area.
            Bitmap bmp = new Bitmap(System.Math.Max(control.ClientSize.Width, 1), System.Math.Max(control.ClientSize.Height, 1));
            control.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
            return bmp;
        }

        /// <summary>
        /// リストビューのダブルバッファリングを有効にしてちらつきを抑える
        /// </summary>
        public static void EnableDoubleBuffering(ListView listView)
        {
            // DoubleBuffered is protected on Control, so it can only be set through reflection.
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(listView, true, null);
        }
    }
}
