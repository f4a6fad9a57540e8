/*
 * Plain position holders: Marker keeps a column and row with their offsets, and MarkerWrap just a
 * column and row, which the cover builder records for each text cell it fills.
 */
using DocumentFormat.OpenXml.Packaging;

namespace PhotoAlbum
{
    public class Marker
    {
        public Marker() { }

        public int Col { get; set; }
        public int ColOff { get; set; }
        public int Row { get; set; }
        public int RowOff { get; set; }
    }

    public class MarkerWrap
    {
        public MarkerWrap(int Col, int Row)
        {
            this.Col = Col;
            this.Row = Row;
        }

        public int Col { get; set; }
        public int Row { get; set; }
    }


}
