// Stand-in for the DwgTool CAD library (not served by any registry): DwgInfoReader as the upload
// code uses it. It does not analyse drawings: a drawing that exists is read with no references
// (ErrorNo 0), a missing drawing or setting file is reported as not found (ErrorNo 1).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DwgTool
{
    public class DwgInfoReader
    {
        public const int ErrorNotFound = 1;

        public List<DwgInfo> DwgInfoList = new List<DwgInfo>();

        /// <summary>
        /// True after Exec when a drawing or its setting file was not found.
        /// </summary>
        public bool IsNotFoundFile;

        public void AddDwgFile(string dwgFileName, string settingFileName)
        {
            DwgInfo info = new DwgInfo();
            info.DwgFileName = dwgFileName ?? "";
            info.SettingFileName = settingFileName ?? "";
            DwgInfoList.Add(info);
        }

        public void Exec(string tempFolder)
        {
            IsNotFoundFile = false;
            foreach (DwgInfo info in DwgInfoList)
            {
                bool found = File.Exists(info.DwgFileName)
                    && (info.SettingFileName == "" || File.Exists(info.SettingFileName));
                info.ErrorNo = found ? 0 : ErrorNotFound;
                if (!found)
                {
                    IsNotFoundFile = true;
                }
            }
        }

        /// <summary>
        /// Writes each drawing, its result and its references to the external-reference error log;
        /// no path or nothing not found, no log (the upload reports a written log to the user).
        /// </summary>
        public void OutputLog(string logPath)
        {
            if (string.IsNullOrEmpty(logPath) || !IsNotFoundFile)
            {
                return;
            }
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
            foreach (DwgInfo info in DwgInfoList)
            {
                sb.AppendLine(info.DwgFileName + "\t" + (info.ErrorNo == 0 ? "OK" : "NotFound"));
                sb.AppendLine("\tsetting\t" + info.SettingFileName);
                AppendNames(sb, "xref", info.XrefFileNames);
                AppendNames(sb, "image", info.ImageFileNames);
                AppendNames(sb, "ctb", info.CtbFileNames);
                AppendNames(sb, "shx", info.ShxFileNames);
            }
            string dir = Path.GetDirectoryName(logPath);
            if (!string.IsNullOrEmpty(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.AppendAllText(logPath, sb.ToString(), Encoding.UTF8);
        }

        private static void AppendNames(StringBuilder sb, string kind, IEnumerable<string> names)
        {
            foreach (string name in names)
            {
                sb.AppendLine("\t" + kind + "\t" + name);
            }
        }
    }
}
