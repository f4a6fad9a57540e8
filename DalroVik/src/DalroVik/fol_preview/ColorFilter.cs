/*
 * Groups a grid check-box column, a color name and a grid image column into one holder with no
 * behavior.
 */
using System;
using System.Windows.Forms;

namespace DalroVik.fol_preview
{
    public class ColorFilter
    {
        public DataGridViewCheckBoxColumn checkBox { get; set; }
        public String colorName { get; set; }
        public DataGridViewImageColumn colorImage { get; set; }
    }
}
