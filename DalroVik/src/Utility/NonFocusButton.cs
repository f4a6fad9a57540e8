/*
 * A button that keeps the Selectable style off, so clicking it does not take focus from other
 * controls.
 */
using System.Windows.Forms;
using System.Drawing.Text;

namespace Utility {
    /// <summary>
    /// フォーカスを受け取らないボタン
    /// </summary>
    public class NonFocusButton : Button {

        /// <summary>
        /// フォーカスを受け取るかの設定
        /// </summary>
        public NonFocusButton() {
            SetStyle(ControlStyles.Selectable, false);
        }
    }
}
