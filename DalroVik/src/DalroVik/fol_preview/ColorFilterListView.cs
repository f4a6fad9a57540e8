/*
 * A ListView whose constructor enables transparent background colors and adds nothing else.
 */
using System.Windows.Forms;

namespace DalroVik.fol_preview
{
    public class ColorFilterListView : System.Windows.Forms.ListView
    {
        public ColorFilterListView()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
