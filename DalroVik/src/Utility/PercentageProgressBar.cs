/*
 * A progress bar that writes its percentage, optionally with its value and maximum, centred over
 * itself each time it paints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Permissions;

namespace Utility {
    public class PercentageProgressBar : ProgressBar.VistaProgressBar {
        public enum DispType { All, PercentOnly };
        /// <summary>
        /// Defaults to All, the enum's first value.
        /// </summary>
        public DispType disp { get; set; }

        
        // プログレスバーの描画が行われたことを知らせるメッセージを代入する
        private int WM_PAINT = 0x000F;

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m) {
            // The base control paints first, so the text drawn afterwards lands on top of the bar.
            base.WndProc(ref m);

            // プログレスバーの描画メッセージだった場合は、プログレスバーに進捗状況を表示する
            if (m.Msg == WM_PAINT) {

                //プログレスバーに表示する文字列を作成する
                Double per = (Double)(Value - Minimum) / (Double)(Maximum - Minimum);
                String control_text = "";
                switch (disp) {
                    case DispType.All:
                        // Example: Minimum 10, Maximum 110 and Value 60 give per 0.5 and the text
                        // "50% (60 / 110)"; the percentage is truncated, not rounded.
                        control_text = string.Format("{0}% ({1} / {2})", (int)(per * 100), Value, Maximum);
                        break;
                    case DispType.PercentOnly:
                        control_text = string.Format("{0}%", (int)(per * 100));
                        break;
                }

                //表示位置とサイズを指定する
                Rectangle rect = this.ClientRectangle;

                //文字列の位置を指定する
                TextFormatFlags flag = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine;

                //文字列の色とフォントを指定する
                Color font_color = SystemColors.ControlText;
                Font font = this.Font;

                //プログレスバーに文字列を描画する
                Graphics g = this.CreateGraphics();
                // CreateGraphics gives a Graphics for the control's window, which is disposed
                // right after the text is drawn.
                TextRenderer.DrawText(g, control_text, font, rect, font_color, flag);

                //Graphicsオブジェクトを解放する
                g.Dispose();
            }
        }

        public PercentageProgressBar() {
        }
    }
}
