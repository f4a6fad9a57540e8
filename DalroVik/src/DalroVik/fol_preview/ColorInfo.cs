/*
 * Holds a name and a color string; equality and hashing use only the color.
 */
namespace DalroVik.fol_preview
{
    public class ColorInfo
    {
        public string name { get; set; }

        public string color { get; set; }

        public override bool Equals(object obj)
        {
            ColorInfo colorInfo = obj as ColorInfo;
            if (colorInfo == null)
            {
                return false;
            }

            // The name is ignored, so hash sets and dictionaries treat entries with the same color
            // as duplicates.
            return this.color == colorInfo.color;
        }

        public override int GetHashCode()
        {
            return this.color.GetHashCode();
        }
    }
}
