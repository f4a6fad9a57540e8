// Replacement written for this project (not the SpreadsheetLight library): a picture to be placed on
// a sheet by SLDocument.InsertPicture.
using System.Drawing;
using System.IO;
using DocumentFormat.OpenXml.Packaging;

namespace SpreadsheetLight.Drawing
{
    public class SLPicture
    {
        internal byte[] Data;
        internal ImagePartType Type;
        internal long WidthEmu, HeightEmu;
        internal double AnchorRow, AnchorColumn;

        /// <summary>
        /// The image type is taken from the data itself where it is recognised (the album code labels
        /// JPEG bytes as Bmp); otherwise the given type is used. The size defaults to the image's
        /// pixel size at 96 dpi.
        /// </summary>
        public SLPicture(byte[] data, ImagePartType type)
        {
            Data = data;
            Type = type;
            if (data.Length > 3 && data[0] == 0xFF && data[1] == 0xD8) Type = ImagePartType.Jpeg;
            else if (data.Length > 3 && data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E) Type = ImagePartType.Png;
            else if (data.Length > 3 && data[0] == 0x47 && data[1] == 0x49 && data[2] == 0x46) Type = ImagePartType.Gif;
            else if (data.Length > 2 && data[0] == 0x42 && data[1] == 0x4D) Type = ImagePartType.Bmp;
            using (MemoryStream ms = new MemoryStream(data))
            using (Image image = Image.FromStream(ms))
            {
                WidthEmu = image.Width * 9525L;
                HeightEmu = image.Height * 9525L;
            }
        }

        public void ResizeInEMU(long width, long height)
        {
            WidthEmu = width;
            HeightEmu = height;
        }

        /// <summary>
        /// Top-left corner: 0-based row and column; the fraction is the offset inside that cell as a
        /// part of the cell's height or width.
        /// </summary>
        public void SetPosition(double anchorRowIndex, double anchorColumnIndex)
        {
            AnchorRow = anchorRowIndex;
            AnchorColumn = anchorColumnIndex;
        }
    }
}
