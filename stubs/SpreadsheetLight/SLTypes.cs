// Replacement written for this project (not the SpreadsheetLight library): the small value types of
// SpreadsheetLight that DalroVik's photo album and report code use, with only the members it calls.
using DocumentFormat.OpenXml.Spreadsheet;

namespace SpreadsheetLight
{
    /// <summary>Document properties written to the package when the document is saved.</summary>
    public class SLDocumentProperties
    {
        public string Creator { get; set; }
        public string LastModifiedBy { get; set; }
    }

    /// <summary>Page settings of the selected sheet: its view (normal, page layout, page break preview).</summary>
    public class SLPageSettings
    {
        public SheetViewValues View { get; set; } = SheetViewValues.Normal;
    }

    /// <summary>A cell style: the cell format it was read from, with a number format that can be changed.</summary>
    public class SLStyle
    {
        internal uint BaseFormat;
        public string FormatCode { get; set; }
    }

    /// <summary>A cell as returned by SLDocument.GetCells; its value is read with GetCellValueAsString.</summary>
    public class SLCell
    {
    }

    /// <summary>1-based position of a cell.</summary>
    public struct SLCellPoint
    {
        public SLCellPoint(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
    }

    /// <summary>A merged range, 1-based and inclusive.</summary>
    public class SLMergeCell
    {
        public int StartRowIndex { get; set; }
        public int StartColumnIndex { get; set; }
        public int EndRowIndex { get; set; }
        public int EndColumnIndex { get; set; }
    }

    /// <summary>Units SLDocument.GetWidth can answer in.</summary>
    public enum SLMeasureUnitTypeValues
    {
        Point
    }
}
