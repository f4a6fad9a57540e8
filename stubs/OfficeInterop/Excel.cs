// Stand-in written for this project (not Microsoft's Excel interop): the Excel application objects
// DalroVik's Utility classes drive, with only the members they call. There is no Excel here: the
// workbook and sheet operations work on the .xlsx package with DocumentFormat.OpenXml (ExcelBook.cs),
// and export to PDF is handed on to LibreOffice. Page breaks are the sheet's manual breaks; there is
// no layout engine to add Excel's automatic ones.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlOpenXMLWorkbook = 51, xlOpenXMLWorkbookMacroEnabled = 52 }
    public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }
    public enum XlCorruptLoad { xlNormalLoad = 0, xlRepairFile = 1, xlExtractData = 2 }
    public enum XlFixedFormatType { xlTypePDF = 0, xlTypeXPS = 1 }
    public enum XlFixedFormatQuality { xlQualityStandard = 0, xlQualityMinimum = 1 }
    public enum XlDeleteShiftDirection { xlShiftToLeft = -4159, xlShiftUp = -4162 }

    public interface _Application
    {
        bool DisplayAlerts { get; set; }
        Workbooks Workbooks { get; }
        Application Application { get; }
        string Version { get; }
        void Quit();
    }

    public interface Application : _Application
    {
    }

    /// <summary>The application, found under Excel's ProgID and CLSID. Version answers Excel 2016 (16.0).</summary>
    [Guid("00024500-0000-0000-C000-000000000046")]
    [ProgId("Excel.Application")]
    public class ApplicationClass : Application
    {
        public bool DisplayAlerts { get; set; } = true;
        public Workbooks Workbooks { get; } = new Workbooks();
        public Application Application { get { return this; } }
        public string Version { get { return "16.0"; } }

        /// <summary>Closes every open workbook without saving.</summary>
        public void Quit()
        {
            foreach (Workbook book in Workbooks.open.ToList()) book.Close(false, Type.Missing, Type.Missing);
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> open = new List<Workbook>();

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
            object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter,
            object AddToMru, object Local, object CorruptLoad)
        {
            // Only Filename is used; ReadOnly, the passwords, CorruptLoad and the other arguments
            // that Excel honours are ignored in this stub.
            Workbook book = new Workbook(this, Book.Open(Filename), Filename);
            open.Add(book);
            return book;
        }

        /// <summary>A new workbook with one empty sheet, "Sheet1".</summary>
        public Workbook Add([Optional] object Template)
        {
            // Template is ignored here, while Excel would base the new workbook on it.
            Workbook book = new Workbook(this, Book.Create(), null);
            open.Add(book);
            return book;
        }
    }

    public class Workbook
    {
        private readonly Workbooks owner;
        internal readonly Book book;
        private string path;

        internal Workbook(Workbooks owner, Book book, string path)
        {
            this.owner = owner;
            this.book = book;
            this.path = path;
        }

        public Sheets Worksheets { get { return new Sheets(this, null); } }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            // Only the macro-enabled choice of FileFormat takes effect; passwords, AccessMode and
            // the other arguments are ignored, unlike Excel.
            book.MacroEnabled(FileFormat is XlFileFormat && (XlFileFormat)FileFormat == XlFileFormat.xlOpenXMLWorkbookMacroEnabled);
            book.Save((string)Filename);
            path = (string)Filename;
        }

        public void Save()
        {
            if (path == null) throw new COMException("the workbook has no file yet");
            book.Save(path);
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
            {
                if (Filename is string) path = (string)Filename;
                Save();
            }
            book.Dispose();
            owner.open.Remove(this);
        }

        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties,
            object IgnorePrintAreas, object From, object To, object OpenAfterPublish, object FixedFormatExtClassPtr)
        {
            // Quality, IgnorePrintAreas, From, To and OpenAfterPublish are ignored; Excel would
            // limit the pages to From..To.
            book.Export(null, Type, (string)Filename);
        }
    }

    /// <summary>The worksheets of a workbook, or a group of them picked by an array of names.</summary>
    public class Sheets
    {
        private readonly Workbook workbook;
        private readonly List<Sheet> group;

        internal Sheets(Workbook workbook, List<Sheet> group)
        {
            this.workbook = workbook;
            this.group = group;
        }

        private List<Sheet> Items { get { return group ?? workbook.book.Sheets.ToList(); } }

        public int Count { get { return Items.Count; } }

        /// <summary>A sheet by 1-based index or name, or a group of sheets by an array of names.</summary>
        public object this[object Index]
        {
            get
            {
                if (Index is string[])
                {
                    List<Sheet> picked = ((string[])Index).Select(n => workbook.book.Find(n) ?? throw new COMException("no sheet " + n)).ToList();
                    return new Sheets(workbook, picked);
                }
                Sheet sheet = Index is string ? workbook.book.Find((string)Index) : Items.ElementAtOrDefault(Convert.ToInt32(Index) - 1);
                if (sheet == null) throw new COMException("no sheet " + Index);
                return new Worksheet(workbook, sheet);
            }
        }

        public void Delete()
        {
            workbook.book.Delete(Items);
        }
    }

    public class Worksheet
    {
        internal readonly Workbook workbook;
        internal readonly Sheet sheet;

        internal Worksheet(Workbook workbook, Sheet sheet)
        {
            this.workbook = workbook;
            this.sheet = sheet;
        }

        internal Book Book { get { return workbook.book; } }
        internal DocumentFormat.OpenXml.Spreadsheet.Worksheet Xml { get { return Book.PartOf(sheet).Worksheet; } }

        public string Name
        {
            get { return sheet.Name.Value; }
            set { Book.Rename(sheet, value); }
        }

        /// <summary>Copies the sheet before or after a sheet of any open workbook.</summary>
        public void Copy([Optional] object Before, [Optional] object After)
        {
            Worksheet target = (Before as Worksheet) ?? (After as Worksheet);
            if (target == null) throw new COMException("copying to a new workbook is not supported");
            int position = target.Book.IndexOf(target.sheet) + (Before is Worksheet ? 0 : 1);
            Book.CopyTo(sheet, target.Book, position);
        }

        public void Delete()
        {
            Book.Delete(new List<Sheet> { sheet });
        }

        public Range Cells { get { return new Range(this, 0, 0); } }
        public PageSetup PageSetup { get { return new PageSetup(this); } }
        public HPageBreaks HPageBreaks { get { return new HPageBreaks(this); } }
        public VPageBreaks VPageBreaks { get { return new VPageBreaks(this); } }

        public void ResetAllPageBreaks()
        {
            Xml.RemoveAllChildren<RowBreaks>();
            Xml.RemoveAllChildren<ColumnBreaks>();
        }

        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties,
            object IgnorePrintAreas, object From, object To, object OpenAfterPublish, object FixedFormatExtClassPtr)
        {
            Book.Export(sheet, Type, (string)Filename);
        }
    }

    /// <summary>A cell (row and column from 1) or, with 0 for both, every cell of the sheet.</summary>
    public class Range
    {
        private readonly Worksheet sheet;

        internal Range(Worksheet sheet, int row, int column)
        {
            this.sheet = sheet;
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }

        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(sheet, Row + Convert.ToInt32(RowIndex) - (Row > 0 ? 1 : 0), Column + Convert.ToInt32(ColumnIndex) - (Column > 0 ? 1 : 0)); }
        }

        /// <summary>Clears values, formats and merges.</summary>
        public void Clear()
        {
            Book.ClearCells(sheet.Xml, Row, Column);
        }

        /// <summary>Deletes the cells; for the whole sheet this leaves it empty.</summary>
        public void Delete([Optional] object Shift)
        {
            // Shift is ignored and no cells move up or left, unlike Excel; on one cell this does
            // the same as Clear.
            Book.ClearCells(sheet.Xml, Row, Column);
        }

        /// <summary>Height of the row in points.</summary>
        public double RowHeight
        {
            get { return Book.RowHeight(sheet.Xml, Math.Max(1, Row)); }
            set { Book.SetRowHeight(sheet.Xml, Math.Max(1, Row), value); }
        }

        /// <summary>Width of the column in characters of the standard font.</summary>
        public double ColumnWidth
        {
            get { return Math.Truncate((Book.ColumnPixels(sheet.Xml, Math.Max(1, Column)) - 5) / 7.0 * 100 + 0.5) / 100; }
            set { Book.SetColumnWidth(sheet.Xml, Math.Max(1, Column), Math.Truncate((value * 7 + 5) / 7 * 256) / 256); }
        }

        /// <summary>Width of the column in points.</summary>
        public double Width
        {
            get { return Book.ColumnPixels(sheet.Xml, Math.Max(1, Column)) * 0.75; }
        }
    }

    public class PageSetup
    {
        private readonly Worksheet sheet;

        internal PageSetup(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        private DocumentFormat.OpenXml.Spreadsheet.PageSetup Xml { get { return Book.Child<DocumentFormat.OpenXml.Spreadsheet.PageSetup>(sheet.Xml); } }

        private PageSetupProperties FitProperties
        {
            get
            {
                SheetProperties properties = Book.Child<SheetProperties>(sheet.Xml);
                return properties.PageSetupProperties ?? (properties.PageSetupProperties = new PageSetupProperties());
            }
        }

        /// <summary>false when the sheet is fitted to pages, else the scale in percent.</summary>
        public dynamic Zoom
        {
            get
            {
                PageSetupProperties fit = sheet.Xml.GetFirstChild<SheetProperties>()?.PageSetupProperties;
                if (fit != null && fit.FitToPage != null && fit.FitToPage.Value) return false;
                return (int)(sheet.Xml.GetFirstChild<DocumentFormat.OpenXml.Spreadsheet.PageSetup>()?.Scale?.Value ?? 100u);
            }
            set
            {
                object zoom = value;
                if (zoom is bool)
                {
                    FitProperties.FitToPage = !(bool)zoom;
                }
                else
                {
                    FitProperties.FitToPage = false;
                    Xml.Scale = (uint)Convert.ToInt32(zoom);
                }
            }
        }

        public object FitToPagesTall
        {
            get { return (int)(Xml.FitToHeight?.Value ?? 1u); }
            set { Xml.FitToHeight = value is bool ? 0u : (uint)Convert.ToInt32(value); }
        }

        public object FitToPagesWide
        {
            get { return (int)(Xml.FitToWidth?.Value ?? 1u); }
            set { Xml.FitToWidth = value is bool ? 0u : (uint)Convert.ToInt32(value); }
        }

        /// <summary>The print area as A1 references; "" removes it.</summary>
        public string PrintArea
        {
            get { return sheet.Book.GetPrintArea(sheet.sheet); }
            set { sheet.Book.SetPrintArea(sheet.sheet, value); }
        }
    }

    public class HPageBreak
    {
        public Range Location { get; internal set; }
    }

    public class VPageBreak
    {
        public Range Location { get; internal set; }
    }

    /// <summary>The sheet's horizontal (row) page breaks; a break's location is the first row below it.</summary>
    public class HPageBreaks
    {
        private readonly Worksheet sheet;

        internal HPageBreaks(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        private List<Break> Items { get { return sheet.Xml.GetFirstChild<RowBreaks>()?.Elements<Break>().OrderBy(b => b.Id.Value).ToList() ?? new List<Break>(); } }

        public int Count { get { return Items.Count; } }

        public HPageBreak this[int Index]
        {
            get { return new HPageBreak { Location = new Range(sheet, (int)Items[Index - 1].Id.Value + 1, 1) }; }
        }

        public HPageBreak Add(object Before)
        {
            Range cell = (Range)Before;
            Book.AddBreak(Book.Child<RowBreaks>(sheet.Xml), cell.Row - 1, 16383);
            return new HPageBreak { Location = new Range(sheet, cell.Row, 1) };
        }
    }

    /// <summary>The sheet's vertical (column) page breaks; a break's location is the first column right of it.</summary>
    public class VPageBreaks
    {
        private readonly Worksheet sheet;

        internal VPageBreaks(Worksheet sheet)
        {
            this.sheet = sheet;
        }

        private List<Break> Items { get { return sheet.Xml.GetFirstChild<ColumnBreaks>()?.Elements<Break>().OrderBy(b => b.Id.Value).ToList() ?? new List<Break>(); } }

        public int Count { get { return Items.Count; } }

        public VPageBreak this[int Index]
        {
            get { return new VPageBreak { Location = new Range(sheet, 1, (int)Items[Index - 1].Id.Value + 1) }; }
        }

        public VPageBreak Add(object Before)
        {
            Range cell = (Range)Before;
            Book.AddBreak(Book.Child<ColumnBreaks>(sheet.Xml), cell.Column - 1, 1048575);
            return new VPageBreak { Location = new Range(sheet, 1, cell.Column) };
        }
    }
}
