// Stand-in written for this project (not Microsoft's Word interop): the Word application objects
// DalroVik's WordUtility drives, with only the members it calls. There is no Word here: a document
// is the file it was opened from, and saving as .docx or exporting to PDF is handed on to LibreOffice.
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop;

namespace Microsoft.Office.Interop.Word
{
    public enum WdAlertLevel { wdAlertsNone = 0, wdAlertsMessageBox = -2, wdAlertsAll = -1 }
    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatXMLDocument = 12, wdFormatPDF = 17 }
    public enum WdExportFormat { wdExportFormatPDF = 17, wdExportFormatXPS = 18 }
    public enum WdExportOptimizeFor { wdExportOptimizeForPrint = 0, wdExportOptimizeForOnScreen = 1 }
    public enum WdExportRange { wdExportAllDocument = 0, wdExportSelection = 1, wdExportCurrentPage = 2, wdExportFromTo = 3 }
    public enum WdExportItem { wdExportDocumentContent = 0, wdExportDocumentWithMarkup = 7 }
    public enum WdExportCreateBookmarks { wdExportCreateNoBookmarks = 0, wdExportCreateHeadingBookmarks = 1, wdExportCreateWordBookmarks = 2 }
    public enum WdSaveOptions { wdDoNotSaveChanges = 0, wdSaveChanges = -1, wdPromptToSaveChanges = -2 }
    public enum WdOriginalFormat { wdWordDocument = 0, wdOriginalDocumentFormat = 1, wdPromptUser = 2 }

    public interface _Application
    {
        bool Visible { get; set; }
        WdAlertLevel DisplayAlerts { get; set; }
        Documents Documents { get; }
        Application Application { get; }
        string Version { get; }
        void Quit([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument);
    }

    public interface Application : _Application
    {
    }

    /// <summary>The application, found under Word's ProgID and CLSID. Version answers Word 2016 (16.0).</summary>
    [Guid("000209FF-0000-0000-C000-000000000046")]
    [ProgId("Word.Application")]
    public class ApplicationClass : Application
    {
        public bool Visible { get; set; }
        public WdAlertLevel DisplayAlerts { get; set; } = WdAlertLevel.wdAlertsAll;
        public Documents Documents { get; } = new Documents();
        public Application Application { get { return this; } }
        public string Version { get { return "16.0"; } }

        public void Quit([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument)
        {
        }
    }

    public class Documents
    {
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible, ref object OpenAndRepair,
            ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            string path = LibreOffice.NativePath((string)FileName);
            if (!File.Exists(path)) throw new COMException("file not found: " + path);
            return new Document(path);
        }
    }

    public class Document
    {
        private readonly string path;

        internal Document(string path)
        {
            this.path = path;
        }

        /// <summary>Saves a copy in Word's Open XML format (.docx); the format argument is that one.</summary>
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            LibreOffice.Convert(path, (string)FileName, "docx");
        }

        /// <summary>Exports the whole document to PDF.</summary>
        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat, bool OpenAfterExport,
            WdExportOptimizeFor OptimizeFor, WdExportRange Range, int From, int To, WdExportItem Item, bool IncludeDocProps,
            bool KeepIRM, WdExportCreateBookmarks CreateBookmarks, bool DocStructureTags, bool BitmapMissingFonts,
            bool UseISO19005_1, ref object FixedFormatExtClassPtr)
        {
            if (ExportFormat != WdExportFormat.wdExportFormatPDF) throw new COMException("only PDF export is available");
            LibreOffice.Convert(path, OutputFileName, "pdf");
        }

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }
}
