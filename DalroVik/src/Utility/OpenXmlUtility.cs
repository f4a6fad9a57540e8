using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using PhotoAlbum;

namespace Utility
{
    /// <summary>
    /// Finishing steps on a saved album or report workbook, done directly on the file with Open XML:
    /// text wrap and date format of the filled cells, and print areas. Failures are not caught here;
    /// the callers' own try blocks report them.
    /// </summary>
    public static class OpenXmlUtility
    {
        /// <summary>
        /// 日付セルの表示形式(日付と時刻)
        /// </summary>
        public const string DateTimeFormat = "yyyy/m/d\\ h:mm:ss";

        /// <summary>
        /// The defined name Excel uses for a print area. Each sheet has its own, told apart by
        /// LocalSheetId.
        /// </summary>
        private const string PrintAreaName = "_xlnm.Print_Area";

        /// <summary>
        /// セルを折り返して全体を表示する。sheetNameがnullまたは空なら先頭のシート。
        /// </summary>
        /// <param name="path">ブックのパス</param>
        /// <param name="sheetName">シート名</param>
        /// <param name="cells">対象セル(1から)</param>
        public static void SetWrapText(string path, string sheetName, List<MarkerWrap> cells)
        {
            EditCells(path, sheetName, cells, format =>
            {
                // An Alignment is created when the format has none. ApplyAlignment is needed for
                // it to take effect.
                Alignment alignment = format.Alignment ?? (format.Alignment = new Alignment());
                alignment.WrapText = true;
                format.ApplyAlignment = true;
            });
        }

        /// <summary>
        /// セルの表示形式を日付と時刻にする。sheetNameがnullまたは空なら先頭のシート。
        /// </summary>
        /// <param name="path">ブックのパス</param>
        /// <param name="sheetName">シート名</param>
        /// <param name="cells">対象セル(1から)</param>
        public static void SetDateFormat(string path, string sheetName, List<MarkerWrap> cells)
        {
            EditCells(path, sheetName, cells, (format, styles) =>
            {
                NumberingFormats numFmts = styles.NumberingFormats;
                if (numFmts == null)
                {
                    numFmts = new NumberingFormats();
                    // NumberingFormats is inserted as the first child of the stylesheet to keep
                    // the schema element order.
                    styles.InsertAt(numFmts, 0);
                }
                NumberingFormat numFmt = numFmts.Elements<NumberingFormat>().FirstOrDefault(n => n.FormatCode == DateTimeFormat);
                if (numFmt == null)
                {
                    // Custom format ids start at 164 because lower ids are built in. A new id is
                    // one past the highest existing id, so existing ids 164 and 170 give 171.
                    uint id = numFmts.Elements<NumberingFormat>().Select(n => n.NumberFormatId.Value + 1).DefaultIfEmpty(164u).Max();
                    numFmt = new NumberingFormat { NumberFormatId = Math.Max(164u, id), FormatCode = DateTimeFormat };
                    numFmts.Append(numFmt);
                    // Count is kept equal to the number of child elements.
                    numFmts.Count = (uint)numFmts.ChildElements.Count;
                }
                format.NumberFormatId = numFmt.NumberFormatId.Value;
                format.ApplyNumberFormat = true;
            });
        }

        /// <summary>
        /// ブックの全シートの印刷範囲を解除する。
        /// </summary>
        /// <param name="path">ブックのパス</param>
        public static void ClearPrintArea(string path)
        {
            using (SpreadsheetDocument doc = SpreadsheetDocument.Open(path, true))
            {
                DefinedNames names = doc.WorkbookPart.Workbook.DefinedNames;
                // Without defined names there is nothing to clear, and the file is not saved.
                if (names == null) return;
                foreach (DefinedName name in names.Elements<DefinedName>().Where(n => n.Name == PrintAreaName).ToList())
                {
                    name.Remove();
                }
                // An emptied DefinedNames element is removed rather than left empty.
                if (!names.HasChildren) names.Remove();
                doc.WorkbookPart.Workbook.Save();
            }
        }

        /// <summary>
        /// シートの印刷範囲をA1から(rowMax, columnMax)までにする。
        /// pageはシートが受け持つページ(0から)。どのシートもページを1行目から持つので範囲は変わらない。
        /// </summary>
        /// <param name="path">ブックのパス</param>
        /// <param name="sheetName">シート名</param>
        /// <param name="rowMax">最終行(1から)</param>
        /// <param name="columnMax">最終列(1から)</param>
        /// <param name="page">ページ</param>
        public static void SetPrintArea(string path, string sheetName, int rowMax, int columnMax, int page)
        {
            using (SpreadsheetDocument doc = SpreadsheetDocument.Open(path, true))
            {
                Workbook workbook = doc.WorkbookPart.Workbook;
                List<Sheet> sheets = workbook.Sheets.Elements<Sheet>().ToList();
                Sheet sheet = FindSheet(sheets, sheetName);
                if (sheet == null) return;
                // LocalSheetId is the zero-based position of the sheet in Sheets, not its sheetId.
                uint index = (uint)sheets.IndexOf(sheet);
                DefinedNames names = workbook.DefinedNames;
                if (names == null)
                {
                    names = new DefinedNames();
                    // DefinedNames must follow sheets, functionGroups and externalReferences in
                    // schema order, so it goes after the last of those present.
                    workbook.InsertAfter(names, (OpenXmlElement)workbook.GetFirstChild<ExternalReferences>() ?? (OpenXmlElement)workbook.GetFirstChild<FunctionGroups>() ?? workbook.Sheets);
                }
                // Only this sheet's previous print area is removed; other sheets keep theirs.
                foreach (DefinedName old in names.Elements<DefinedName>().Where(n => n.Name == PrintAreaName && n.LocalSheetId != null && n.LocalSheetId.Value == index).ToList())
                {
                    old.Remove();
                }
                // Quotes in the sheet name are doubled, and row and column values below 1 become
                // 1. For example, sheet It's with 5 columns and 40 rows gives 'It''s'!$A$1:$E$40.
                string area = string.Format("'{0}'!$A$1:${1}${2}", sheet.Name.Value.Replace("'", "''"), ColumnName(Math.Max(1, columnMax)), Math.Max(1, rowMax));
                names.Append(new DefinedName(area) { Name = PrintAreaName, LocalSheetId = index });
                workbook.Save();
            }
        }

        private static Sheet FindSheet(List<Sheet> sheets, string sheetName)
        {
            if (string.IsNullOrEmpty(sheetName)) return sheets.FirstOrDefault();
            // Names match case-insensitively, and the first match wins.
            return sheets.FirstOrDefault(s => string.Compare(s.Name, sheetName, true) == 0);
        }

        private static string ColumnName(int column)
        {
            string name = "";
            // Bijective base 26: 1 gives A, 26 gives Z, 27 gives AA and 703 gives AAA. Zero or a
            // negative value gives an empty string.
            for (; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }

        private static void EditCells(string path, string sheetName, List<MarkerWrap> cells, Action<CellFormat> change)
        {
            EditCells(path, sheetName, cells, (format, styles) => change(format));
        }

        /// <summary>
        /// Gives each cell a copy of its cell format with the change made. Equal formats are shared,
        /// so a format is added once however many cells use it.
        /// </summary>
        private static void EditCells(string path, string sheetName, List<MarkerWrap> cells, Action<CellFormat, Stylesheet> change)
        {
            // A null or empty list returns without opening the file.
            if (cells == null || cells.Count == 0) return;
            using (SpreadsheetDocument doc = SpreadsheetDocument.Open(path, true))
            {
                WorkbookPart wbPart = doc.WorkbookPart;
                Sheet sheet = FindSheet(wbPart.Workbook.Sheets.Elements<Sheet>().ToList(), sheetName);
                if (sheet == null) return;
                Worksheet worksheet = ((WorksheetPart)wbPart.GetPartById(sheet.Id)).Worksheet;
                Stylesheet styles = wbPart.WorkbookStylesPart.Stylesheet;
                CellFormats formats = styles.CellFormats;
                // Maps an old style index to its new one, so all cells sharing a format reuse one
                // result.
                Dictionary<uint, uint> changed = new Dictionary<uint, uint>();
                foreach (MarkerWrap marker in cells)
                {
                    Cell cell = GetCell(worksheet, marker.Row, marker.Col);
                    // A cell without StyleIndex uses format 0.
                    uint oldIndex = cell.StyleIndex != null ? cell.StyleIndex.Value : 0;
                    uint newIndex;
                    if (!changed.TryGetValue(oldIndex, out newIndex))
                    {
                        CellFormat format = (CellFormat)formats.Elements<CellFormat>().ElementAt((int)oldIndex).CloneNode(true);
                        change(format, styles);
                        // FindIndex returns -1 when no equal format exists, and the cast turns
                        // that into uint.MaxValue.
                        newIndex = (uint)formats.Elements<CellFormat>().ToList().FindIndex(f => f.OuterXml == format.OuterXml);
                        if (newIndex == uint.MaxValue)
                        {
                            formats.Append(format);
                            newIndex = (uint)formats.ChildElements.Count - 1;
                            formats.Count = (uint)formats.ChildElements.Count;
                        }
                        changed[oldIndex] = newIndex;
                    }
                    cell.StyleIndex = newIndex;
                }
                // Both parts are saved because the cells may now point to formats that were just
                // added to the stylesheet.
                styles.Save();
                worksheet.Save();
            }
        }

        /// <summary>
        /// The cell at row and column (from 1), added in order when the sheet has none there.
        /// </summary>
        private static Cell GetCell(Worksheet worksheet, int row, int column)
        {
            SheetData data = worksheet.GetFirstChild<SheetData>();
            string reference = ColumnName(column) + row;
            // Rows are kept sorted by RowIndex. The first row at or past the target is either the
            // row itself or the row to insert in front of.
            Row line = data.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value >= row);
            if (line == null || line.RowIndex.Value != row)
            {
                Row created = new Row { RowIndex = (uint)row };
                if (line == null) data.Append(created);
                else data.InsertBefore(created, line);
                line = created;
            }
            Cell cell = line.Elements<Cell>().FirstOrDefault(c => c.CellReference == reference);
            if (cell != null) return cell;
            Cell next = line.Elements<Cell>().FirstOrDefault(c => CompareColumns(c.CellReference.Value, reference) > 0);
            cell = new Cell { CellReference = reference };
            if (next == null) line.Append(cell);
            else line.InsertBefore(cell, next);
            return cell;
        }

        private static int CompareColumns(string a, string b)
        {
            string colA = new string(a.TakeWhile(char.IsLetter).ToArray());
            string colB = new string(b.TakeWhile(char.IsLetter).ToArray());
            // Shorter column names sort first, then by ordinal order, so Z comes before AA.
            return colA.Length != colB.Length ? colA.Length - colB.Length : string.CompareOrdinal(colA, colB);
        }
    }
}
