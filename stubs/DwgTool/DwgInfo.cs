// Stand-in for the DwgTool CAD library (not served by any registry): DwgInfo as the upload code
// uses it. It does not read DWG files; the reference lists stay empty.
using System.Collections.Generic;

namespace DwgTool
{
    /// <summary>
    /// One drawing to upload and the files it refers to (external references, images, plot style
    /// tables, SHX fonts). ErrorNo is 0 when the drawing could be read.
    /// </summary>
    public class DwgInfo
    {
        public int ErrorNo;
        public string DwgFileName = "";
        public string ServerSideName = "";
        public string SettingFileName = "";
        public IEnumerable<string> XrefFileNames = new List<string>();
        public IEnumerable<string> ImageFileNames = new List<string>();
        public IEnumerable<string> CtbFileNames = new List<string>();
        public IEnumerable<string> ShxFileNames = new List<string>();
    }
}
