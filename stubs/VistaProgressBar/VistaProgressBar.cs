// Replacement written for this project (not the VistaProgressBar control library): a progress bar
// that shows a state (normal, paused, error) by its colour, with the members DalroVik uses.
using System.Drawing;
using System.Windows.Forms;

namespace ProgressBar
{
    public class VistaProgressBar : System.Windows.Forms.ProgressBar
    {
        public enum vState { Normal, Pause, Error }

        private vState state = vState.Normal;

        /// <summary>The usual colour while normal, yellow when paused, red on error.</summary>
        public vState State
        {
            get { return state; }
            set
            {
                state = value;
                if (value == vState.Error) ForeColor = Color.Red;
                else if (value == vState.Pause) ForeColor = Color.Gold;
                else ResetForeColor();
                Invalidate();
            }
        }
    }
}
