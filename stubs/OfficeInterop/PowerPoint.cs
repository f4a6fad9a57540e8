// Stand-in written for this project (not Microsoft's PowerPoint interop): the PowerPoint
// application objects DalroVik's PowerPointUtility drives, with only the members it calls. There is
// no PowerPoint here: a presentation is the file it was opened from, and saving as .pptx or
// exporting to PDF is handed on to LibreOffice.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Interop;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpAlertLevel { ppAlertsNone = 1, ppAlertsAll = 2 }
    public enum PpSaveAsFileType { ppSaveAsPresentation = 1, ppSaveAsOpenXMLPresentation = 24, ppSaveAsPDF = 32 }
    public enum PpFixedFormatType { ppFixedFormatTypeXPS = 1, ppFixedFormatTypePDF = 2 }
    public enum PpFixedFormatIntent { ppFixedFormatIntentScreen = 1, ppFixedFormatIntentPrint = 2 }
    public enum PpPrintHandoutOrder { ppPrintHandoutVerticalFirst = 1, ppPrintHandoutHorizontalFirst = 2 }
    public enum PpPrintOutputType { ppPrintOutputSlides = 1 }
    public enum PpPrintRangeType { ppPrintAll = 1, ppPrintSelection = 2, ppPrintCurrent = 3, ppPrintSlideRange = 4 }

    /// <summary>A range of slides to print; the utilities pass none (all slides).</summary>
    public class PrintRange
    {
    }

    public interface _Application
    {
        PpAlertLevel DisplayAlerts { get; set; }
        Presentations Presentations { get; }
        string Version { get; }
        void Quit();
    }

    public interface Application : _Application
    {
    }

    /// <summary>The application, found under PowerPoint's ProgID and CLSID. Version answers PowerPoint 2016 (16.0).</summary>
    [Guid("91493441-5A91-11CF-8700-00AA0060263B")]
    [ProgId("PowerPoint.Application")]
    public class ApplicationClass : Application
    {
        public PpAlertLevel DisplayAlerts { get; set; } = PpAlertLevel.ppAlertsAll;
        public Presentations Presentations { get; } = new Presentations();
        public string Version { get { return "16.0"; } }

        public void Quit()
        {
        }
    }

    public class Presentations
    {
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            string path = LibreOffice.NativePath(FileName);
            if (!File.Exists(path)) throw new COMException("file not found: " + path);
            return new Presentation(path);
        }
    }

    public class Presentation
    {
        private readonly string path;

        internal Presentation(string path)
        {
            this.path = path;
        }

        /// <summary>Saves a copy in PowerPoint's Open XML format (.pptx).</summary>
        public void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
        {
            LibreOffice.Convert(path, FileName, FileFormat == PpSaveAsFileType.ppSaveAsPDF ? "pdf" : "pptx");
        }

        /// <summary>Exports every slide to PDF.</summary>
        public void ExportAsFixedFormat(string Path, PpFixedFormatType FixedFormatType, PpFixedFormatIntent Intent,
            MsoTriState FrameSlides, PpPrintHandoutOrder HandoutOrder, PpPrintOutputType OutputType, MsoTriState PrintHiddenSlides,
            PrintRange PrintRange, PpPrintRangeType RangeType, string SlideShowName, bool IncludeDocProperties, bool KeepIRMSettings,
            bool DocStructureTags, bool BitmapMissingFonts, bool UseISO19005_1, object ExternalExporter)
        {
            if (FixedFormatType != PpFixedFormatType.ppFixedFormatTypePDF) throw new COMException("only PDF export is available");
            LibreOffice.Convert(path, Path, "pdf");
        }

        public void Close()
        {
        }
    }
}
