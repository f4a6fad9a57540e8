// Stand-in written for this project (not Microsoft's Excel): the workbook behind an Excel stand-in
// Workbook, an .xlsx package held in memory and edited with DocumentFormat.OpenXml. It does the sheet
// work the Utility classes ask of Excel: open, save, rename, delete, copy a sheet within or across
// workbooks (cells, styles, shared strings, merges, sizes, page setup, pictures, print areas), row
// heights, column widths, page breaks; PDF export goes to LibreOffice.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Microsoft.Office.Interop.Excel
{
    internal class Book : IDisposable
    {
        private MemoryStream stream;
        private SpreadsheetDocument doc;
        private WorkbookPart wbPart;

        private Book(MemoryStream stream)
        {
            this.stream = stream;
            doc = SpreadsheetDocument.Open(stream, true);
            wbPart = doc.WorkbookPart;
        }

        /// <summary>
        /// Only Open XML packages open here, while Excel also opens formats such as .xls and CSV.
        /// </summary>
        internal static Book Open(string path)
        {
            path = LibreOffice.NativePath(path);
            if (!File.Exists(path)) throw new COMException("file not found: " + path);
            MemoryStream ms = new MemoryStream();
            byte[] data = File.ReadAllBytes(path);
            ms.Write(data, 0, data.Length);
            ms.Position = 0;
            try
            {
                return new Book(ms);
            }
            catch (Exception e)
            {
                throw new COMException("not a workbook: " + path + " (" + e.Message + ")");
            }
        }

        /// <summary>A new workbook with one empty sheet, "Sheet1", and the default styles.</summary>
        internal static Book Create()
        {
            MemoryStream ms = new MemoryStream();
            using (SpreadsheetDocument created = SpreadsheetDocument.Create(ms, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart wb = created.AddWorkbookPart();
                wb.Workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook(new BookViews(new WorkbookView()), new DocumentFormat.OpenXml.Spreadsheet.Sheets());
                wb.AddNewPart<WorkbookStylesPart>().Stylesheet = new Stylesheet(
                    new Fonts(new Font(new FontSize { Val = 11 }, new FontName { Val = "Calibri" })) { Count = 1 },
                    new Fills(new Fill(new PatternFill { PatternType = PatternValues.None }), new Fill(new PatternFill { PatternType = PatternValues.Gray125 })) { Count = 2 },
                    new Borders(new Border(new LeftBorder(), new RightBorder(), new TopBorder(), new BottomBorder(), new DiagonalBorder())) { Count = 1 },
                    new CellStyleFormats(new CellFormat { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0 }) { Count = 1 },
                    new CellFormats(new CellFormat { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0, FormatId = 0 }) { Count = 1 },
                    new CellStyles(new CellStyle { Name = "Normal", FormatId = 0, BuiltinId = 0 }) { Count = 1 });
                WorksheetPart sheet = wb.AddNewPart<WorksheetPart>();
                sheet.Worksheet = new DocumentFormat.OpenXml.Spreadsheet.Worksheet(new SheetViews(new SheetView { TabSelected = true, WorkbookViewId = 0 }), new SheetData());
                wb.Workbook.Sheets.Append(new Sheet { Name = "Sheet1", SheetId = 1, Id = wb.GetIdOfPart(sheet) });
            }
            ms.Position = 0;
            return new Book(ms);
        }

        #region sheets

        /// <summary>The worksheets (chart sheets left out) in tab order.</summary>
        internal IEnumerable<Sheet> Sheets
        {
            get { return wbPart.Workbook.Sheets.Elements<Sheet>().Where(s => wbPart.GetPartById(s.Id) is WorksheetPart); }
        }

        internal Sheet Find(string name)
        {
            return Sheets.FirstOrDefault(s => string.Compare(s.Name, name, true) == 0);
        }

        internal WorksheetPart PartOf(Sheet sheet)
        {
            return (WorksheetPart)wbPart.GetPartById(sheet.Id);
        }

        /// <summary>0-based position among all sheets, as sheet-scoped names count it.</summary>
        internal int IndexOf(Sheet sheet)
        {
            return wbPart.Workbook.Sheets.Elements<Sheet>().ToList().IndexOf(sheet);
        }

        private static string Quote(string name)
        {
            return "'" + name.Replace("'", "''") + "'";
        }

        private static string Retarget(string text, string oldName, string newName)
        {
            return text.Replace(Quote(oldName) + "!", Quote(newName) + "!").Replace(oldName + "!", Quote(newName) + "!");
        }

        private DefinedNames Names(bool create)
        {
            DocumentFormat.OpenXml.Spreadsheet.Workbook wb = wbPart.Workbook;
            DefinedNames names = wb.GetFirstChild<DefinedNames>();
            if (names == null && create)
            {
                names = new DefinedNames();
                OpenXmlElement after = (OpenXmlElement)wb.GetFirstChild<ExternalReferences>() ?? (OpenXmlElement)wb.GetFirstChild<FunctionGroups>() ?? wb.Sheets;
                wb.InsertAfter(names, after);
            }
            return names;
        }

        /// <summary>Runs a change of the sheet list and keeps the sheet-scoped names with their sheets.</summary>
        private void Reorder(Action change)
        {
            List<Sheet> before = wbPart.Workbook.Sheets.Elements<Sheet>().ToList();
            change();
            List<Sheet> after = wbPart.Workbook.Sheets.Elements<Sheet>().ToList();
            DefinedNames names = Names(false);
            if (names == null) return;
            foreach (DefinedName dn in names.Elements<DefinedName>().ToList())
            {
                if (dn.LocalSheetId == null) continue;
                int old = (int)dn.LocalSheetId.Value;
                if (old < before.Count && after.Contains(before[old])) dn.LocalSheetId = (uint)after.IndexOf(before[old]);
                else dn.Remove();
            }
            if (!names.HasChildren) names.Remove();
        }

        private bool ValidName(string name, Sheet self)
        {
            return !string.IsNullOrEmpty(name) && name.Length <= 31 && name.IndexOfAny(new[] { ':', '\\', '/', '?', '*', '[', ']' }) < 0
                && !name.StartsWith("'") && !name.EndsWith("'") && wbPart.Workbook.Sheets.Elements<Sheet>().All(s => s == self || string.Compare(s.Name, name, true) != 0);
        }

        internal void Rename(Sheet sheet, string name)
        {
            if (sheet.Name == name) return;
            if (!ValidName(name, sheet)) throw new COMException("invalid sheet name: " + name);
            DefinedNames names = Names(false);
            if (names != null)
                foreach (DefinedName dn in names.Elements<DefinedName>()) dn.Text = Retarget(dn.Text, sheet.Name, name);
            // Only defined names follow the new name; formulas in cells keep the old sheet name,
            // whereas Excel rewrites them.
            sheet.Name = name;
        }

        /// <summary>Deletes the sheets; a workbook can't be left without a visible sheet.</summary>
        internal void Delete(List<Sheet> sheets)
        {
            if (!Sheets.Any(s => !sheets.Contains(s) && (s.State == null || s.State.Value == SheetStateValues.Visible)))
                throw new COMException("a workbook must contain at least one visible worksheet");
            // Formulas and workbook-scoped names that refer to a deleted sheet are left as they
            // are, while Excel turns those references into #REF!.
            Reorder(() =>
            {
                foreach (Sheet sheet in sheets)
                {
                    WorksheetPart part = PartOf(sheet);
                    sheet.Remove();
                    wbPart.DeletePart(part);
                }
            });
            // The calculation chain names cells by sheet; Excel rebuilds it when it is missing.
            if (wbPart.CalculationChainPart != null) wbPart.DeletePart(wbPart.CalculationChainPart);
        }

        /// <summary>
        /// Copies a sheet into target (this workbook or another) at the 0-based position. Across
        /// workbooks the styles and shared strings the sheet uses are added to the target's; a name
        /// that is taken gets " (2)", " (3)", ... as Excel does.
        /// </summary>
        internal void CopyTo(Sheet sheet, Book target, int position)
        {
            WorksheetPart src = PartOf(sheet);
            WorksheetPart part = target.wbPart.AddNewPart<WorksheetPart>();
            DocumentFormat.OpenXml.Spreadsheet.Worksheet ws = (DocumentFormat.OpenXml.Spreadsheet.Worksheet)src.Worksheet.CloneNode(true);
            bool same = target == this;
            foreach (IdPartPair pair in src.Parts)
            {
                if (same && pair.OpenXmlPart is DrawingsPart drawing)
                {
                    DrawingsPart copy = part.AddNewPart<DrawingsPart>(pair.RelationshipId);
                    using (Stream s = drawing.GetStream()) copy.FeedData(s);
                    foreach (IdPartPair child in drawing.Parts) copy.AddPart(child.OpenXmlPart, child.RelationshipId);
                }
                else if (same && pair.OpenXmlPart is SpreadsheetPrinterSettingsPart settings)
                {
                    SpreadsheetPrinterSettingsPart copy = part.AddNewPart<SpreadsheetPrinterSettingsPart>(pair.RelationshipId);
                    using (Stream s = settings.GetStream()) copy.FeedData(s);
                }
                else
                {
                    // Within a package the part is shared; from another package it is copied.
                    part.AddPart(pair.OpenXmlPart, pair.RelationshipId);
                }
            }
            foreach (ExternalRelationship rel in src.ExternalRelationships) part.AddExternalRelationship(rel.RelationshipType, rel.Uri, rel.Id);
            foreach (HyperlinkRelationship rel in src.HyperlinkRelationships) part.AddHyperlinkRelationship(rel.Uri, rel.IsExternal, rel.Id);
            if (!same) CopyStylesAndStrings(ws, target);
            foreach (SheetView view in ws.Descendants<SheetView>()) view.TabSelected = null;
            part.Worksheet = ws;

            string name = sheet.Name;
            for (int n = 2; !target.ValidName(name, null); n++)
            {
                string suffix = " (" + n + ")";
                name = (sheet.Name.Value.Length + suffix.Length > 31 ? sheet.Name.Value.Substring(0, 31 - suffix.Length) : sheet.Name.Value) + suffix;
            }
            Sheet created = new Sheet
            {
                Name = name,
                SheetId = target.wbPart.Workbook.Sheets.Elements<Sheet>().Select(s => s.SheetId.Value).DefaultIfEmpty(0u).Max() + 1,
                Id = target.wbPart.GetIdOfPart(part)
            };
            target.Reorder(() =>
            {
                List<Sheet> all = target.wbPart.Workbook.Sheets.Elements<Sheet>().ToList();
                if (position < all.Count) target.wbPart.Workbook.Sheets.InsertBefore(created, all[position]);
                else target.wbPart.Workbook.Sheets.Append(created);
            });
            DefinedNames names = Names(false);
            if (names != null)
            {
                uint index = (uint)IndexOf(sheet);
                foreach (DefinedName dn in names.Elements<DefinedName>().Where(d => d.LocalSheetId != null && d.LocalSheetId.Value == index).ToList())
                {
                    DefinedName copy = (DefinedName)dn.CloneNode(true);
                    copy.LocalSheetId = (uint)target.IndexOf(created);
                    copy.Text = Retarget(dn.Text, sheet.Name, name);
                    target.Names(true).Append(copy);
                }
            }
        }

        #endregion

        #region styles and strings across workbooks

        private Stylesheet Styles
        {
            get
            {
                WorkbookStylesPart part = wbPart.WorkbookStylesPart ?? wbPart.AddNewPart<WorkbookStylesPart>();
                if (part.Stylesheet == null) part.Stylesheet = new Stylesheet();
                return part.Stylesheet;
            }
        }

        private SharedStringTable Strings
        {
            get
            {
                SharedStringTablePart part = wbPart.SharedStringTablePart ?? wbPart.AddNewPart<SharedStringTablePart>();
                if (part.SharedStringTable == null) part.SharedStringTable = new SharedStringTable();
                return part.SharedStringTable;
            }
        }

        private static readonly string[] StylesheetOrder = { "numFmts", "fonts", "fills", "borders", "cellStyleXfs", "cellXfs", "cellStyles", "dxfs", "tableStyles", "colors", "extLst" };

        /// <summary>The stylesheet's list of type T, added at its place when missing.</summary>
        private static T List<T>(Stylesheet styles) where T : OpenXmlCompositeElement, new()
        {
            T list = styles.GetFirstChild<T>();
            if (list != null) return list;
            list = new T();
            int order = Array.IndexOf(StylesheetOrder, list.LocalName);
            OpenXmlElement next = styles.ChildElements.FirstOrDefault(e => Array.IndexOf(StylesheetOrder, e.LocalName) > order);
            if (next != null) styles.InsertBefore(list, next);
            else styles.Append(list);
            return list;
        }

        /// <summary>Index of an equal item in list, appending a copy of item when there is none.</summary>
        private static uint Add(OpenXmlCompositeElement list, OpenXmlElement item)
        {
            int i = 0;
            foreach (OpenXmlElement e in list.ChildElements)
            {
                if (e.OuterXml == item.OuterXml) return (uint)i;
                i++;
            }
            list.AppendChild(item.CloneNode(true));
            OpenXmlAttribute count = list.GetAttributes().FirstOrDefault(a => a.LocalName == "count");
            if (count.LocalName != null) list.SetAttribute(new OpenXmlAttribute("count", "", (i + 1).ToString()));
            return (uint)i;
        }

        private void CopyStylesAndStrings(DocumentFormat.OpenXml.Spreadsheet.Worksheet ws, Book target)
        {
            Stylesheet from = wbPart.WorkbookStylesPart?.Stylesheet ?? new Stylesheet();
            Stylesheet to = target.Styles;
            Dictionary<uint, uint> formats = new Dictionary<uint, uint>();
            Func<uint, uint> map = index =>
            {
                uint mapped;
                if (formats.TryGetValue(index, out mapped)) return mapped;
                CellFormat format = (CellFormat)(from.CellFormats?.Elements<CellFormat>().ElementAtOrDefault((int)index) ?? new CellFormat()).CloneNode(true);
                if (format.FontId != null)
                    format.FontId = Add(List<Fonts>(to), from.Fonts.Elements<Font>().ElementAt((int)format.FontId.Value));
                if (format.FillId != null)
                    format.FillId = Add(List<Fills>(to), from.Fills.Elements<Fill>().ElementAt((int)format.FillId.Value));
                if (format.BorderId != null)
                    format.BorderId = Add(List<Borders>(to), from.Borders.Elements<Border>().ElementAt((int)format.BorderId.Value));
                if (format.NumberFormatId != null && format.NumberFormatId.Value >= 164)
                {
                    NumberingFormat code = from.NumberingFormats?.Elements<NumberingFormat>().FirstOrDefault(n => n.NumberFormatId.Value == format.NumberFormatId.Value);
                    if (code != null)
                    {
                        NumberingFormats numFmts = List<NumberingFormats>(to);
                        NumberingFormat found = numFmts.Elements<NumberingFormat>().FirstOrDefault(n => n.FormatCode.Value == code.FormatCode.Value);
                        if (found == null)
                        {
                            found = new NumberingFormat { NumberFormatId = Math.Max(164u, numFmts.Elements<NumberingFormat>().Select(n => n.NumberFormatId.Value + 1).DefaultIfEmpty(164u).Max()), FormatCode = code.FormatCode.Value };
                            Add(numFmts, found);
                        }
                        format.NumberFormatId = found.NumberFormatId.Value;
                    }
                }
                // The cell keeps its own formatting; its named style becomes the target's Normal.
                format.FormatId = 0;
                if (!List<CellStyleFormats>(to).HasChildren) Add(List<CellStyleFormats>(to), new CellFormat { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0 });
                mapped = Add(List<CellFormats>(to), format);
                formats[index] = mapped;
                return mapped;
            };
            List<SharedStringItem> fromStrings = wbPart.SharedStringTablePart?.SharedStringTable?.Elements<SharedStringItem>().ToList() ?? new List<SharedStringItem>();
            SharedStringTable toStrings = target.Strings;
            foreach (Cell cell in ws.Descendants<Cell>())
            {
                if (cell.StyleIndex != null) cell.StyleIndex = map(cell.StyleIndex.Value);
                int index;
                if (cell.DataType != null && cell.DataType.Value == CellValues.SharedString && cell.CellValue != null && int.TryParse(cell.CellValue.Text, out index) && index < fromStrings.Count)
                    cell.CellValue = new CellValue(Add(toStrings, fromStrings[index]).ToString());
            }
            foreach (Row row in ws.Descendants<Row>()) if (row.StyleIndex != null) row.StyleIndex = map(row.StyleIndex.Value);
            foreach (Column col in ws.Descendants<Column>()) if (col.Style != null) col.Style = map(col.Style.Value);
            // Conditional formats point into the differential formats (dxfs).
            foreach (ConditionalFormattingRule rule in ws.Descendants<ConditionalFormattingRule>().Where(r => r.FormatId != null))
            {
                DifferentialFormat dxf = from.DifferentialFormats?.Elements<DifferentialFormat>().ElementAtOrDefault((int)rule.FormatId.Value);
                if (dxf != null) rule.FormatId = Add(List<DifferentialFormats>(to), dxf);
            }
        }

        #endregion

        #region cells and sizes

        private static readonly string[] WorksheetOrder = {
            "sheetPr", "dimension", "sheetViews", "sheetFormatPr", "cols", "sheetData", "sheetCalcPr", "sheetProtection",
            "protectedRanges", "scenarios", "autoFilter", "sortState", "dataConsolidate", "customSheetViews", "mergeCells",
            "phoneticPr", "conditionalFormatting", "dataValidations", "hyperlinks", "printOptions", "pageMargins", "pageSetup",
            "headerFooter", "rowBreaks", "colBreaks", "customProperties", "cellWatches", "ignoredErrors", "smartTags", "drawing",
            "legacyDrawing", "legacyDrawingHF", "picture", "oleObjects", "controls", "webPublishItems", "tableParts", "extLst" };

        /// <summary>The worksheet's child of type T, added at its place in the schema order when missing.</summary>
        internal static T Child<T>(DocumentFormat.OpenXml.Spreadsheet.Worksheet ws) where T : OpenXmlElement, new()
        {
            T child = ws.GetFirstChild<T>();
            if (child != null) return child;
            child = new T();
            int order = Array.IndexOf(WorksheetOrder, child.LocalName);
            OpenXmlElement next = ws.ChildElements.FirstOrDefault(e => Array.IndexOf(WorksheetOrder, e.LocalName) > order);
            if (next != null) ws.InsertBefore(child, next);
            else ws.Append(child);
            return child;
        }

        private static Row FindRow(DocumentFormat.OpenXml.Spreadsheet.Worksheet ws, int rowIndex, bool create)
        {
            SheetData data = Child<SheetData>(ws);
            Row next = data.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value >= rowIndex);
            if (next != null && next.RowIndex.Value == rowIndex) return next;
            if (!create) return null;
            Row row = new Row { RowIndex = (uint)rowIndex };
            if (next != null) data.InsertBefore(row, next);
            else data.Append(row);
            return row;
        }

        /// <summary>Empties the sheet (row and column 0) or one cell.</summary>
        internal static void ClearCells(DocumentFormat.OpenXml.Spreadsheet.Worksheet ws, int row, int column)
        {
            if (row == 0 && column == 0)
            {
                Child<SheetData>(ws).RemoveAllChildren();
                ws.RemoveAllChildren<MergeCells>();
                return;
            }
            Row r = FindRow(ws, row, false);
            string reference = ColumnName(column) + row;
            r?.Elements<Cell>().FirstOrDefault(c => c.CellReference == reference)?.Remove();
        }

        internal static string ColumnName(int column)
        {
            string name = "";
            for (; column > 0; column = (column - 1) / 26) name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }

        internal static double RowHeight(DocumentFormat.OpenXml.Spreadsheet.Worksheet ws, int rowIndex)
        {
            Row row = FindRow(ws, rowIndex, false);
            if (row != null && row.Height != null) return row.Height.Value;
            // 15 points is the standard height only for an 11-point Calibri default font; Excel
            // derives it from the workbook's default font.
            return ws.GetFirstChild<SheetFormatProperties>()?.DefaultRowHeight?.Value ?? 15.0;
        }

        internal static void SetRowHeight(DocumentFormat.OpenXml.Spreadsheet.Worksheet ws, int rowIndex, double height)
        {
            Row row = FindRow(ws, rowIndex, true);
            row.Height = height;
            row.CustomHeight = true;
        }

        /// <summary>Column width in pixels (96 dpi) from the stored width; 64 for Excel's standard column.</summary>
        internal static int ColumnPixels(DocumentFormat.OpenXml.Spreadsheet.Worksheet ws, int columnIndex)
        {
            Column col = ws.GetFirstChild<Columns>()?.Elements<Column>().FirstOrDefault(x => x.Min <= columnIndex && x.Max >= columnIndex);
            double width = col != null && col.Width != null ? col.Width.Value
                : ws.GetFirstChild<SheetFormatProperties>()?.DefaultColumnWidth?.Value ?? 9.140625;
            return (int)Math.Truncate((256 * width + Math.Truncate(128 / 7.0)) / 256 * 7);
        }

        /// <summary>Sets the stored width of one column, splitting a column range that covers it.</summary>
        internal static void SetColumnWidth(DocumentFormat.OpenXml.Spreadsheet.Worksheet ws, int columnIndex, double width)
        {
            Columns cols = Child<Columns>(ws);
            uint c = (uint)columnIndex;
            Column range = cols.Elements<Column>().FirstOrDefault(x => x.Min <= c && x.Max >= c);
            Column col;
            if (range == null)
            {
                col = new Column { Min = c, Max = c };
                Column next = cols.Elements<Column>().FirstOrDefault(x => x.Min > c);
                if (next != null) cols.InsertBefore(col, next);
                else cols.Append(col);
            }
            else
            {
                if (range.Min < c)
                {
                    Column before = (Column)range.CloneNode(true);
                    before.Max = c - 1;
                    cols.InsertBefore(before, range);
                }
                if (range.Max > c)
                {
                    Column after = (Column)range.CloneNode(true);
                    after.Min = c + 1;
                    cols.InsertAfter(after, range);
                }
                range.Min = range.Max = c;
                col = range;
            }
            col.Width = width;
            col.CustomWidth = true;
        }

        internal static void AddBreak(PageBreakType breaks, int id, uint max)
        {
            if (id > 0 && !breaks.Elements<Break>().Any(b => b.Id.Value == id))
                breaks.Append(new Break { Id = (uint)id, Max = max, ManualPageBreak = true });
            breaks.Count = breaks.ManualBreakCount = (uint)breaks.Elements<Break>().Count();
        }

        internal string GetPrintArea(Sheet sheet)
        {
            uint index = (uint)IndexOf(sheet);
            DefinedName dn = Names(false)?.Elements<DefinedName>().FirstOrDefault(d => d.Name == "_xlnm.Print_Area" && d.LocalSheetId != null && d.LocalSheetId.Value == index);
            return dn == null ? "" : dn.Text.Substring(dn.Text.IndexOf('!') + 1);
        }

        /// <summary>Sets the print area ("$A$1:$F$31" or with the sheet name); "" removes it.</summary>
        internal void SetPrintArea(Sheet sheet, string area)
        {
            uint index = (uint)IndexOf(sheet);
            DefinedNames names = Names(false);
            names?.Elements<DefinedName>().Where(d => d.Name == "_xlnm.Print_Area" && d.LocalSheetId != null && d.LocalSheetId.Value == index).ToList().ForEach(d => d.Remove());
            if (names != null && !names.HasChildren) names.Remove();
            if (string.IsNullOrEmpty(area)) return;
            string text = area.Contains("!") ? area : Quote(sheet.Name) + "!" + area;
            Names(true).Append(new DefinedName(text) { Name = "_xlnm.Print_Area", LocalSheetId = index });
        }

        #endregion

        internal void MacroEnabled(bool enabled)
        {
            doc.ChangeDocumentType(enabled ? SpreadsheetDocumentType.MacroEnabledWorkbook : SpreadsheetDocumentType.Workbook);
        }

        /// <summary>Writes the workbook to path; the active tab is kept on a visible sheet.</summary>
        internal void Save(string path)
        {
            List<Sheet> all = wbPart.Workbook.Sheets.Elements<Sheet>().ToList();
            WorkbookView view = wbPart.Workbook.GetFirstChild<BookViews>()?.GetFirstChild<WorkbookView>();
            if (view != null)
            {
                int active = (int)(view.ActiveTab?.Value ?? 0);
                if (active >= all.Count || (all[active].State != null && all[active].State.Value != SheetStateValues.Visible))
                    view.ActiveTab = (uint)Math.Max(0, all.FindIndex(s => s.State == null || s.State.Value == SheetStateValues.Visible));
                if (view.FirstSheet != null && view.FirstSheet.Value >= all.Count) view.FirstSheet = null;
            }
            if (wbPart.SharedStringTablePart != null)
            {
                SharedStringTable table = wbPart.SharedStringTablePart.SharedStringTable;
                table.Count = table.UniqueCount = (uint)table.ChildElements.Count;
            }
            // No formula is recalculated here; cached values are written as stored, whereas Excel
            // by default recalculates before saving.
            using (doc.SaveAs(LibreOffice.NativePath(path))) { }
        }

        /// <summary>
        /// Exports the workbook, or only the given sheet, to PDF through LibreOffice; print areas and
        /// page setup are honoured. XPS is not available here.
        /// </summary>
        internal void Export(Sheet sheet, XlFixedFormatType type, string fileName)
        {
            if (type != XlFixedFormatType.xlTypePDF) throw new COMException("only PDF export is available");
            string dir = Path.Combine(Path.GetTempPath(), "excel-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string temp = Path.Combine(dir, "book.xlsx");
                Save(temp);
                if (sheet != null)
                {
                    using (Book only = Open(temp))
                    {
                        Sheet keep = only.Find(sheet.Name);
                        keep.State = null;
                        only.Delete(only.Sheets.Where(s => s != keep).ToList());
                        only.Save(temp);
                    }
                }
                LibreOffice.Convert(temp, fileName, "pdf");
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        public void Dispose()
        {
            doc?.Dispose();
            stream?.Dispose();
            doc = null;
            stream = null;
        }
    }
}
