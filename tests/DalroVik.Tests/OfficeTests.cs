using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Utility;
using Xunit;

namespace DalroVik.Tests
{
    /// <summary>The sheet, JPEG and Office conversions the album, report and upload jobs rest on.</summary>
    public class OfficeTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "dvoffice_" + Guid.NewGuid().ToString("N"));

        public OfficeTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { try { Directory.Delete(dir, true); } catch { } }

        /// <summary>A template shipped next to the program (copied into the test's bin folder).</summary>
        internal static string Shipped(string name) => Path.Combine(Path.GetDirectoryName(typeof(OfficeTests).Assembly.Location), name);

        private string Copy(string template)
        {
            var path = Path.Combine(dir, template);
            File.Copy(Shipped(template), path, true);
            return path;
        }

        internal static List<string> SheetNames(string file)
        {
            var names = new List<string>();
            Assert.True(ExcelUtility.GetSheetName(file, ref names));
            return names;
        }

        /// <summary>
        /// What a sheet looks like: each cell's text and (unless it has the workbook's Normal style) its resolved
        /// font, fill, border, number format and alignment; merges; column widths; row heights.
        /// </summary>
        internal static string Describe(string file, string sheetName)
        {
            using (var doc = SpreadsheetDocument.Open(file, false))
            {
                var wb = doc.WorkbookPart;
                var sheet = wb.Workbook.Descendants<Sheet>().Single(s => s.Name == sheetName);
                var ws = ((WorksheetPart)wb.GetPartById(sheet.Id)).Worksheet;
                var styles = wb.WorkbookStylesPart.Stylesheet;
                var strings = wb.SharedStringTablePart?.SharedStringTable.Elements<SharedStringItem>().Select(i => i.InnerText).ToList();
                Func<OpenXmlElement, string> flat = null;
                flat = e => e == null ? "" : e.LocalName + "[" + string.Join(",", e.GetAttributes().Select(a => a.LocalName + "=" + a.Value))
                    + "]" + string.Concat(e.ChildElements.Select(flat));
                var lines = new List<string>();
                foreach (var c in ws.Descendants<Cell>())
                {
                    var text = c.DataType?.Value == CellValues.SharedString ? strings[int.Parse(c.CellValue.Text)]
                        : c.DataType?.Value == CellValues.InlineString ? c.InlineString.InnerText : c.CellValue?.Text;
                    var style = "";
                    var s = (int)(c.StyleIndex?.Value ?? 0);
                    if (s != 0)
                    {
                        var xf = styles.CellFormats.Elements<CellFormat>().ElementAt(s);
                        var fmt = styles.NumberingFormats?.Elements<NumberingFormat>().FirstOrDefault(n => n.NumberFormatId.Value == xf.NumberFormatId.Value);
                        style = flat(styles.Fonts.ElementAt((int)xf.FontId.Value)) + flat(styles.Fills.ElementAt((int)xf.FillId.Value))
                            + flat(styles.Borders.ElementAt((int)xf.BorderId.Value)) + (fmt?.FormatCode.Value ?? xf.NumberFormatId.Value.ToString()) + flat(xf.Alignment);
                    }
                    lines.Add(c.CellReference + "=" + text + " " + style);
                }
                lines.AddRange(ws.Descendants<MergeCell>().Select(m => "merge " + m.Reference));
                lines.AddRange(ws.Descendants<Column>().Select(col => "col " + col.Min + "-" + col.Max + " " + col.Width));
                lines.AddRange(ws.Descendants<Row>().Select(r => "row " + r.RowIndex + " " + r.Height));
                return string.Join("\n", lines);
            }
        }

        // CopySheet across workbooks (003, format registration): the copy looks like the source although the
        // target's style table differs (new book: Calibri Normal style, the template's styles merged in after it),
        // is named dstSheet cut to 31 characters and lands before the first sheet when last is false.
        [Fact]
        public void CopySheet_AcrossWorkbooks_KeepsValuesStylesMergesAndSizes()
        {
            var book = Path.Combine(dir, "book.xlsx");
            Assert.True(ExcelUtility.CreateBook(Shipped("data.xlsx"), book, "Cover_標準", new List<string>()));
            var name = "Vertical6Up copied from the template";

            Assert.True(ExcelUtility.CopySheet(Shipped("Vertical6Up.xlsx"), "VERTICAL6UP", book, name, false));

            Assert.Equal(new[] { name.Substring(0, 31), "Sheet1", "Report" }, SheetNames(book));
            Assert.Equal(Describe(Shipped("Vertical6Up.xlsx"), "Vertical6Up"), Describe(book, name.Substring(0, 31)));
            Assert.Contains("merge ", Describe(book, name.Substring(0, 31)));
        }

        // DeleteSheet: the first case-insensitive match goes, the other sheets keep their order; no match is no
        // error; the only sheet of a workbook is refused and stays.
        [Fact]
        public void DeleteSheet_RemovesMatchKeepsOrderAndRefusesTheLastSheet()
        {
            var data = Copy("data.xlsx");
            Assert.True(ExcelUtility.DeleteSheet(data, "vertical6UP"));
            Assert.True(ExcelUtility.DeleteSheet(data, "NoSuchSheet"));
            Assert.Equal(new[] { "Vertical3Left", "Vertical3Right", "Horizontal8Up", "Cover_標準" }, SheetNames(data));

            var single = Copy("Vertical3Left.xlsx");
            Assert.False(ExcelUtility.DeleteSheet(single, "Vertical3Left"));
            Assert.Equal(new[] { "Vertical3Left" }, SheetNames(single));
        }

        // DeleteSheet refused on the only sheet leaves that sheet's cells as they were.
        [Fact]
        public void DeleteSheet_RefusedKeepsTheSheetsCells()
        {
            var single = Copy("Vertical3Left.xlsx");
            Assert.False(ExcelUtility.DeleteSheet(single, "Vertical3Left"));
            Assert.Equal(Describe(Shipped("Vertical3Left.xlsx"), "Vertical3Left"), Describe(single, "Vertical3Left"));
        }

        private static string Jpeg(string path, byte units, byte density)
        {
            using (var bmp = new Bitmap(2560, 1280))
            {
                using (var g = Graphics.FromImage(bmp)) g.Clear(System.Drawing.Color.SteelBlue);
                bmp.Save(path, ImageFormat.Jpeg);
            }
            var bytes = File.ReadAllBytes(path);
            Assert.Equal("JFIF", System.Text.Encoding.ASCII.GetString(bytes, 6, 4));
            bytes[13] = units; bytes[14] = 0; bytes[15] = density; bytes[16] = 0; bytes[17] = density;  // JFIF density
            File.WriteAllBytes(path, bytes);
            return path;
        }

        private static (double w, double h, int imageWidth) PdfPage(string pdf)
        {
            var page = PdfSharp.Pdf.IO.PdfReader.Open(pdf, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).Pages[0];
            var image = (PdfSharp.Pdf.PdfDictionary)page.Resources.Elements.GetDictionary("/XObject").Elements.Values
                .Select(v => ((PdfSharp.Pdf.Advanced.PdfReference)v).Value).Single();
            return (page.Width.Point, page.Height.Point, image.Elements.GetInteger("/Width"));
        }

        // JPEG to PDF on upload: with reduction the longer side becomes 2048 px and the page keeps the photo's
        // shape; its size keeps the photo's physical size where the platform writes the JPEG's resolution (Windows:
        // 2560 px at 72 dpi = 2560 pt), libgdiplus writes none, so 2048 px read at 72 dpi. Without reduction the
        // photo goes in as it is (2560 pt). A photo without resolution data converts too.
        [Fact]
        public void JpegToPdf_PageSizeFollowsPixelsAndResolution()
        {
            var photo = Jpeg(Path.Combine(dir, "photo.jpg"), 1, 72);
            var reduced = PdfPage(fol_main.code.JpegToPdf.Convert(photo, true, 0, dir));
            var asIs = PdfPage(fol_main.code.JpegToPdf.Convert(photo, false, 0, dir));
            var noDpi = PdfPage(fol_main.code.JpegToPdf.Convert(Jpeg(Path.Combine(dir, "nodpi.jpg"), 0, 1), true, 0, dir));

            double reducedWidth = Type.GetType("Mono.Runtime") != null ? 2048 : 2560;
            Assert.Equal((reducedWidth, reducedWidth / 2, 2048), (Math.Round(reduced.w), Math.Round(reduced.h), reduced.imageWidth));
            Assert.Equal((2560.0, 1280.0, 2560), (asIs.w, asIs.h, asIs.imageWidth));
            Assert.Equal((2048, 2.0), (noDpi.imageWidth, Math.Round(noDpi.w / noDpi.h, 2)));
        }

        // Office to PDF on upload: the workbook goes through the Excel stand-in (LibreOffice) to a PDF in the
        // client's temp folder, which becomes the file to upload; the sheet's A4 page setup and its text are kept.
        [Fact]
        public void ConvertExcelToPdf_WritesPdfOfTheWorkbookAsUploadFile()
        {
            var upload = new CloudClass.nonefile { ExistsFilePath = Copy("Vertical3Left.xlsx") };

            Assert.True(Class_fuc.ConvertExcelToPdf(upload));

            Assert.EndsWith(".pdf", upload.UpFilePath);
            var pdf = PdfSharp.Pdf.IO.PdfReader.Open(upload.UpFilePath, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
            Assert.Equal((595, 842), ((int)Math.Round(pdf.Pages[0].Width.Point), (int)Math.Round(pdf.Pages[0].Height.Point)));
            var text = Process.Start(new ProcessStartInfo("pdftotext", "\"" + upload.UpFilePath.Replace('\\', '/') + "\" -") { UseShellExecute = false, RedirectStandardOutput = true })
                .StandardOutput.ReadToEnd();
            Assert.Contains("#Photo1#", text);
            File.Delete(upload.UpFilePath);
        }
    }
}
