/*
 * A progress bar that paints several coloured segments side by side instead of a single value.
 * Segments are drawn left to right in the order they were added, each as wide as its value's share
 * of the Minimum to Maximum range. AddValue and ClearItem only change the list, so the bar shows
 * the change at its next paint.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Utility {
    public class MultipleValueProgressBar : System.Windows.Forms.ProgressBar {

        private List<MultipleValueProgressBarItem> valueList = new List<MultipleValueProgressBarItem>();

        /// <summary>
        /// バー情報の追加
        /// </summary>
        /// <param name="value"></param>
        /// <param name="color"></param>
        public void AddValue(int value,Color color) {
            valueList.Add(new MultipleValueProgressBarItem(value, color));
        }

        /// <summary>
        /// 値のクリア
        /// </summary>
        public void ClearItem() {
            valueList.Clear();
        }

        public MultipleValueProgressBar() {
            // UserPaint hands all drawing to OnPaint instead of the native control; the other two
            // styles draw in one buffered pass to avoid flicker.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e) {
            //背景色のブラシを作成
            Brush baseBrush = new SolidBrush(Color.FromArgb(230, 230, 230));

            //プログレスバーの外枠を書く
            Rectangle rect = new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
            Pen linePen = new Pen(Color.FromArgb(188, 188, 188), 1);
            e.Graphics.DrawRectangle(linePen, rect);

            //プログレスバーの背景を塗る
            rect = new Rectangle(1, 1, ClientRectangle.Width - 2, ClientRectangle.Height - 2);
            e.Graphics.FillRectangle(baseBrush, rect);

            //プログレスバーの進行状態を塗る
            int progressWidth = 0;
            foreach (MultipleValueProgressBarItem item in valueList) {
                Brush progressBrush = new SolidBrush(item.ValueColor);
                // Example: a client width of 200 gives an inner width of 198; with Minimum 0,
                // Maximum 100 and a value of 25, the segment is 49 pixels wide (49.5 truncated).
                int valueWidth = (int)((double)rect.Width * (double)(item.Value - this.Minimum) / (this.Maximum - this.Minimum));
                Rectangle valueRect = new Rectangle(progressWidth + 1, 1, valueWidth, rect.Height);
                e.Graphics.FillRectangle(progressBrush, valueRect);
                // Each segment starts where the previous one ended; the running total is not
                // clamped to the inner width.
                progressWidth += valueWidth;
                progressBrush.Dispose();
            }

            //ブラシをDispose
            baseBrush.Dispose();

        }

        public class MultipleValueProgressBarItem {
            public int Value { get; set; }
            public System.Drawing.Color ValueColor { get; set; }

            public MultipleValueProgressBarItem(int vaule, System.Drawing.Color valueColor) {
                this.Value = vaule;
                this.ValueColor = valueColor;
            }

        }



    }
}
