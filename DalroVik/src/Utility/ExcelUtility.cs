using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Marshal = Utility.ComMarshal; // COM activation and release that also run under Mono (see ComMarshal)

namespace Utility
{
    /// <summary>
    /// Holds no state apart from ErrorCode. Each public method does its whole job in one call, from
    /// getting Excel to closing the workbook, so calls need no particular order, but ErrorCode
    /// describes only the most recent call.
    /// </summary>
    public static class ExcelUtility
    {
        /// <summary>
        /// ErrorCode value meaning no step failed. Every bool method assigns it at entry and
        /// returns true exactly when ErrorCode still holds this value at the end.
        /// </summary>
        public const int NoError = 0;
        /// <summary>
        /// Written by the outermost catch of each method. It covers a failure to create or obtain
        /// the Excel application, to set DisplayAlerts or to fetch Workbooks, plus anything that
        /// escapes every inner catch.
        /// </summary>
        public const int ErrorCode_NoExcel = 1;
        /// <summary>
        /// Written when Workbooks.Open throws. It is also written by catches that enclose a
        /// workbook's finally block, so on those paths an exception from Close is reported under
        /// this code as well.
        /// </summary>
        public const int ErrorCode_NoOpen = 2;
        /// <summary>
        /// Written when SaveAs, Save or a saving Close throws. CheckOpen also uses it when its
        /// plain, non-saving Close fails.
        /// </summary>
        public const int ErrorCode_NoSave = 3;
        /// <summary>
        /// Used by DeleteSheet when fetching Worksheets fails, and by DeleteSheets both for that
        /// case and for a failed delete of the selected sheets.
        /// </summary>
        public const int ErrorCode_FailDeleteSheet = 4;
        /// <summary>
        /// Set by OutputXps when reading the current sheet's name or exporting the matched sheet
        /// throws.
        /// </summary>
        public const int ErrorCode_FailExportAsXPS = 5;
        /// <summary>
        /// Set by both OutputPdf overloads: per sheet in the overload that takes a sheet name, and
        /// for the whole-workbook export in the inPage overload.
        /// </summary>
        public const int ErrorCode_FailExportAsPDF = 6;
        /// <summary>
        /// Usually the catch around wBook.Worksheets or around the loop over it. Which nesting
        /// level maps to this code differs from method to method, so read the catch blocks before
        /// relying on a specific meaning.
        /// </summary>
        public const int ErrorCode_FailGetSheets = 7;
        /// <summary>
        /// Usually the per-sheet catch, which covers reading a sheet's Name and whatever the method
        /// does to the matched sheet. DeleteSheet also records a failed deletion under this code.
        /// </summary>
        public const int ErrorCode_FailGetSheet = 8;
        public const int ErrorCode_FailAddSheet = 9;
        /// <summary>
        /// Set by the copy methods and CreateBook when renaming, copying, or transferring row
        /// heights and column widths fails.
        /// </summary>
        public const int ErrorCode_FailCopySheet = 10;
        /// <summary>
        /// Set by GetHeightWidth when reading a row's RowHeight throws; the row loop then stops at
        /// its next ErrorCode check.
        /// </summary>
        public const int ErrorCode_FailGetRowHeight = 11;
        /// <summary>
        /// Set by GetHeightWidth when reading a column's Width or ColumnWidth throws.
        /// </summary>
        public const int ErrorCode_FailGetColumnWidth = 12;
        /// <summary>
        /// Set by SeetInPage and by OutputPdf with inPage true when changing a sheet's Zoom or
        /// FitToPages settings throws. In both methods the loop goes on to the remaining sheets.
        /// </summary>
        public const int ErrorCode_FailPageSetup = 13;

        /// <summary>
        /// Doubles in the same form that GetVertion parses from the application's Version property,
        /// so its result can be compared with them directly.
        /// </summary>
        public const double ExcelVertion_2003 = 11.0;
        public const double ExcelVertion_2007 = 12.0;
        public const double ExcelVertion_2010 = 14.0;

        /// <summary>
        /// Upper bound that the copy methods apply to new sheet names. A longer name is cut to its
        /// first 31 characters with Substring before it is assigned: a 40-character name keeps
        /// characters 0 through 30, and the last 9 are dropped.
        /// </summary>
        public const int SheetNameMaxLength = 31;

        /// <summary>
        /// Result of the latest call, shared by every method because it is static. Each method sets
        /// NoError first, and later catches overwrite earlier ones, so after several failures in
        /// one call it holds the last code written, not the first.
        /// </summary>
        public static int ErrorCode { get; set; }

        /// <summary>
        /// Returns the version of a newly created Excel instance as a number. It returns 0.0 when
        /// CreateInstance yields null, and -1.0 when the type lookup, the creation, the property
        /// read or double.Parse throws. It uses only late binding and never writes ErrorCode, so a
        /// caller sees a failure only as one of these two sentinel values.
        /// </summary>
        public static double GetVertion()
        {
            // Declared outside the try so that the finally can release whatever was created before
            // a failure.
            object oApp = null;
            try
            {
                // The instance is held as object rather than Excel.Application, so its members are
                // reached by reflection below instead of through the interop interface.
                oApp = Activator.CreateInstance(ComMarshal.GetTypeFromProgID("Excel.Application"));
                if (oApp == null) return 0.0;
                // Reads the Version property by name through InvokeMember, turns it into text and
                // parses it. Text such as "12.0" gives 12.0, which equals ExcelVertion_2007.
                return double.Parse(oApp.GetType().InvokeMember("Version", BindingFlags.GetProperty, null, oApp, null).ToString());
            }
            catch (Exception ex)
            {
                // -1.0 marks a thrown failure, kept apart from the 0.0 that means creation
                // returned null.
                return -1.0;
            }
            finally
            {
                // Runs after the return value is computed, so the COM reference is released on
                // both the success path and the failure path.
                if (oApp != null)
                {
                    Marshal.ReleaseComObject(oApp);
                    oApp = null;
                }
            }
        }
        /// <summary>
        /// Opens srcFile in the application from ExcelManagement.instance.excel(), saves it under
        /// dstFile in the Open XML workbook format, and closes it without saving again. That
        /// application is neither quit nor released here; only the Workbooks and Workbook
        /// references taken in this method are released.
        /// </summary>
        public static bool ConvToXlsx(string srcFile, string dstFile)
        {
            ErrorCode = NoError;
            try
            {
                // This setting stays in effect on that application after the call, since nothing
                // here restores it.
                ExcelManagement.instance.excel().DisplayAlerts = false;
                // Held in a variable rather than reached inline so that the reference can be
                // released in the finally further down.
                Workbooks wBooks = ExcelManagement.instance.excel().Workbooks;
                try
                {
                    // This inner level exists so that an Open failure, and anything that escapes
                    // the workbook's own finally, is reported as NoOpen rather than NoExcel.
                    try
                    {
                        // Every optional argument is left as Type.Missing, including the last, so
                        // unlike most methods in this class this open does not ask Excel to repair
                        // a damaged file.
                        Workbook wBook = wBooks.Open(srcFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        try
                        {
                            // The xlNoChange access mode leaves the workbook's access mode as it
                            // is. A failure here is recorded as NoSave, and the finally still
                            // closes the book.
                            wBook.SaveAs(dstFile, Excel.XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = ErrorCode_NoSave;
                        }
                        finally
                        {
                            // If Open threw, control never reaches this block, so the check only
                            // matters when Open returns null.
                            if (wBook != null)
                            {
                                try
                                {
                                    // SaveChanges is false because SaveAs has already written
                                    // dstFile. A Close failure skips past NoSave and is recorded
                                    // by the NoOpen catch below.
                                    wBook.Close(false, Type.Missing, Type.Missing);
                                }
                                finally
                                {
                                    // The release sits in its own finally so it runs even when
                                    // Close throws.
                                    Marshal.ReleaseComObject(wBook);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorCode = ErrorCode_NoOpen;
                    }
                }
                finally
                {
                    // Same pattern one level out: the collection reference is released whether or
                    // not Open succeeded.
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                // Also where a failure from ExcelManagement.instance.excel() ends up, since that
                // call is inside this try.
                ErrorCode = ErrorCode_NoExcel;
            }
            // Turns the accumulated ErrorCode into the bool result; it is true only if no catch
            // fired.
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Follows the same conversion flow as ConvToXlsx, but with its own application instance, a
        /// repairing open and the macro-enabled Open XML format. The instance is quit and released
        /// in the outermost finally before the method returns.
        /// </summary>
        public static bool ConvToXlsm(string srcFile, string dstFile)
        {
            // Stays null until creation succeeds, so the outer finally can tell whether there is
            // an instance to quit.
            Excel.Application excel = null;
            ErrorCode = NoError;
            try
            {
                // Creates a COM object from the type returned for the given class ID and casts it
                // to Excel.Application. A failed lookup, creation or cast reaches the NoExcel
                // catch with excel still null.
                excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excel.DisplayAlerts = false;
                Workbooks wBooks = excel.Workbooks;
                try
                {
                    try
                    {
                        // The last Open argument, xlRepairFile, asks Excel to try to repair the
                        // file while loading, so a damaged source can still be converted.
                        Workbook wBook = wBooks.Open(srcFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlCorruptLoad.xlRepairFile);
                        try
                        {
                            // xlOpenXMLWorkbookMacroEnabled keeps VBA projects in the output; the
                            // plain Open XML format used by ConvToXlsx cannot store them.
                            wBook.SaveAs(dstFile, Excel.XlFileFormat.xlOpenXMLWorkbookMacroEnabled, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = ErrorCode_NoSave;
                        }
                        finally
                        {
                            if (wBook != null)
                            {
                                try
                                {
                                    wBook.Close(false, Type.Missing, Type.Missing);
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(wBook);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // As in ConvToXlsx, failures from Close inside the workbook finally also
                        // arrive here.
                        ErrorCode = ErrorCode_NoOpen;
                    }
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            finally
            {
                // A null excel means creation itself failed. excel is non-null when the failure
                // was in DisplayAlerts or Workbooks, and it is still quit here.
                if (excel != null)
                {
                    try
                    {
                        // Quit comes before ReleaseComObject so the application is told to close
                        // while the reference is still valid; the inner finally releases it even
                        // if Quit throws.
                        excel.Quit();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(excel);
                    }
                }
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Finds the first worksheet whose name equals sheetName ignoring case and exports only
        /// that sheet to dstFile as XPS. When no sheet matches, nothing is written and the method
        /// still returns true. The workbook is closed unsaved and the private Excel instance is
        /// quit.
        /// </summary>
        public static bool OutputXps(string srcFile, string sheetName, string dstFile)
        {
            Excel.Application excel = null;
            ErrorCode = NoError;
            try
            {
                excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excel.DisplayAlerts = false;
                Workbooks wBooks = excel.Workbooks;
                try
                {
                    try
                    {
                        // Opened with repair; any repair stays in memory because the close below
                        // discards changes.
                        Workbook wBook = wBooks.Open(srcFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlCorruptLoad.xlRepairFile);
                        try
                        {
                            // Fetched once, reused for Count and indexing inside the loop, and
                            // released in its own finally.
                            Sheets sheets = wBook.Worksheets;
                            try
                            {
                                try
                                {
                                    // Excel collections are 1-based, so i runs from 1 through
                                    // Count inclusive; Count is read through COM again on every
                                    // pass.
                                    for (int i = 1; i <= sheets.Count; i++)
                                    {
                                        // An export error sets ErrorCode inside the loop body, and
                                        // this check on the next pass ends the scan.
                                        if (ErrorCode != NoError)
                                        {
                                            break;
                                        }
                                        // Each indexed item is a separate COM reference, released
                                        // in the finally below before the next one is taken.
                                        Excel.Worksheet sheet = sheets[i] as Excel.Worksheet;
                                        try
                                        {
                                            try
                                            {
                                                // Ignore-case comparison, so sheetName "summary"
                                                // matches a sheet named "Summary".
                                                if (string.Compare(sheet.Name, sheetName, true) == 0)
                                                {
                                                    // Arguments in order: XPS type, target path,
                                                    // standard quality, include document properties,
                                                    // IgnorePrintAreas false so the sheet's print area
                                                    // is respected, no From or To page limits, and
                                                    // OpenAfterPublish false so no viewer is started.
                                                    sheet.ExportAsFixedFormat(XlFixedFormatType.xlTypeXPS, dstFile, Excel.XlFixedFormatQuality.xlQualityStandard, true, false, Type.Missing, Type.Missing, false, Type.Missing);
                                                    // Leaves after the first match; the break passes
                                                    // through the finally, which still releases the
                                                    // sheet.
                                                    break;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                ErrorCode = ErrorCode_FailExportAsXPS;
                                            }
                                        }
                                        finally
                                        {
                                            if (sheet != null)
                                            {
                                                Marshal.ReleaseComObject(sheet);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Covers failures reading sheets.Count or indexing the
                                    // collection, which sit outside the per-sheet try.
                                    ErrorCode = ErrorCode_FailGetSheet;
                                }
                            }
                            finally
                            {
                                if (sheets != null)
                                {
                                    Marshal.ReleaseComObject(sheets);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Reached when wBook.Worksheets itself throws, since that fetch is the
                            // first statement of this try.
                            ErrorCode = ErrorCode_FailGetSheets;
                        }
                        finally
                        {
                            if (wBook != null)
                            {
                                try
                                {
                                    // Closing without saving leaves srcFile on disk as it was,
                                    // whatever the repairing open changed in memory.
                                    wBook.Close(false, Type.Missing, Type.Missing);
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(wBook);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorCode = ErrorCode_NoOpen;
                    }
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                // excel may already be set here if it was DisplayAlerts or Workbooks that failed;
                // the finally below still quits it.
                ErrorCode = ErrorCode_NoExcel;
            }
            finally
            {
                if (excel != null)
                {
                    try
                    {
                        excel.Quit();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(excel);
                    }
                }
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// PDF counterpart of OutputXps that works in the application from
        /// ExcelManagement.instance.excel() instead of its own instance, so it does not call Quit
        /// at the end. The sheet is matched by name ignoring case, and only the first match is
        /// exported. A missing sheet gives true with no file written.
        /// </summary>
        public static bool OutputPdf(string srcFile, string sheetName, string dstFile)
        {
            ErrorCode = NoError;
            try
            {
                // Set on that application and not restored, as in ConvToXlsx.
                ExcelManagement.instance.excel().DisplayAlerts = false;
                Workbooks wBooks = ExcelManagement.instance.excel().Workbooks;
                try
                {
                    try
                    {
                        // Opened with repair; any change the repair makes stays in memory and is
                        // discarded by the non-saving close.
                        Workbook wBook = wBooks.Open(srcFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlCorruptLoad.xlRepairFile);
                        try
                        {
                            Sheets sheets = wBook.Worksheets;
                            try
                            {
                                try
                                {
                                    // Same 1-based scan as in OutputXps, with an early exit on the
                                    // first recorded error.
                                    for (int i = 1; i <= sheets.Count; i++)
                                    {
                                        if (ErrorCode != NoError)
                                        {
                                            break;
                                        }
                                        Excel.Worksheet sheet = sheets[i] as Excel.Worksheet;
                                        try
                                        {
                                            try
                                            {
                                                // string.Compare with ignoreCase true returns 0 for
                                                // names that differ only in letter case.
                                                if (string.Compare(sheet.Name, sheetName, true) == 0)
                                                {
                                                    // Same argument layout as the XPS export, with the
                                                    // PDF type. Because IgnorePrintAreas is false, a
                                                    // print area set on the sheet limits what is
                                                    // exported.
                                                    sheet.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, dstFile, Excel.XlFixedFormatQuality.xlQualityStandard, true, false, Type.Missing, Type.Missing, false, Type.Missing);
                                                    break;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Catches both a failed export and a failed Name
                                                // read on the current sheet.
                                                ErrorCode = ErrorCode_FailExportAsPDF;
                                            }
                                        }
                                        finally
                                        {
                                            if (sheet != null)
                                            {
                                                Marshal.ReleaseComObject(sheet);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Failures of Count or the indexer, outside the per-sheet
                                    // handler.
                                    ErrorCode = ErrorCode_FailGetSheet;
                                }
                            }
                            finally
                            {
                                if (sheets != null)
                                {
                                    Marshal.ReleaseComObject(sheets);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Reached when wBook.Worksheets throws.
                            ErrorCode = ErrorCode_FailGetSheets;
                        }
                        finally
                        {
                            if (wBook != null)
                            {
                                try
                                {
                                    wBook.Close(false, Type.Missing, Type.Missing);
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(wBook);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Also receives a Close failure from the workbook's finally.
                        ErrorCode = ErrorCode_NoOpen;
                    }
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Opens file, switches every worksheet to print on a single page both across and down, and
        /// saves the result back to the same path in the Open XML workbook format. Sheet-level
        /// failures do not stop the loop, and the save is in a finally, so the file is written even
        /// when some sheets could not be changed; the method then returns false.
        /// </summary>
        public static bool SeetInPage(string file)
        {
            Excel.Application excel = null;
            ErrorCode = NoError;
            try
            {
                // Uses a private instance created from the class ID, which is quit at the end.
                excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excel.DisplayAlerts = false;
                Workbooks wBooks = excel.Workbooks;
                try
                {
                    // The third argument, false, opens the book with ReadOnly off, since the book
                    // is saved back to the same path afterwards.
                    Workbook wBook = wBooks.Open(file, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlCorruptLoad.xlRepairFile);
                    try
                    {
                        Sheets sheets = wBook.Worksheets;

                        try
                        {
                            // This loop has no ErrorCode check, so after one sheet fails the rest
                            // are still processed.
                            for (int i = 1; i <= sheets.Count; i++)
                            {
                                Excel.Worksheet sheet = sheets[i] as Excel.Worksheet;
                                try
                                {
                                    try
                                    {
                                        // Zoom must be False for Excel to apply FitToPagesTall and
                                        // FitToPagesWide. Setting both to 1 scales the sheet so
                                        // its printed content fits on one page.
                                        sheet.PageSetup.Zoom = false;
                                        sheet.PageSetup.FitToPagesTall = 1;
                                        sheet.PageSetup.FitToPagesWide = 1;
                                    }
                                    catch (Exception ex)
                                    {
                                        // Records the failure and lets the loop continue with the
                                        // next sheet.
                                        ErrorCode = ErrorCode_FailPageSetup;
                                    }
                                }
                                finally
                                {
                                    if (sheet != null)
                                    {
                                        Marshal.ReleaseComObject(sheet);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures of Count or the indexer end the loop; the save below still
                            // runs.
                            ErrorCode = ErrorCode_FailGetSheet;
                        }
                        finally
                        {
                            if (sheets != null)
                            {
                                Marshal.ReleaseComObject(sheets);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorCode = ErrorCode_FailGetSheets;
                    }
                    finally
                    {
                        try
                        {
                            // Runs in the finally, so the book is saved after every sheet has been
                            // tried, whether or not any step failed. A failure here is recorded as
                            // NoSave.
                            wBook.SaveAs(file, Excel.XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = ErrorCode_NoSave;
                        }
                        finally
                        {
                            if (wBook != null)
                            {
                                try
                                {
                                    // Closes without saving, because SaveAs has already written
                                    // the file.
                                    wBook.Close(false, Type.Missing, Type.Missing);
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(wBook);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // This catch encloses both the open and every workbook step, so Open failures
                    // and failures from Close both give NoOpen.
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            finally
            {
                if (excel != null)
                {
                    try
                    {
                        excel.Quit();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(excel);
                    }
                }
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Exports the whole workbook to one PDF file, optionally fitting every sheet onto a single
        /// page first. The page-setup change exists only in memory: the book is closed without
        /// saving, so srcFile is left untouched, unlike SeetInPage, which writes the same change to
        /// disk. If any page setup fails, the export is skipped and false is returned.
        /// </summary>
        public static bool OutputPdf(string srcFile, string dstFile, bool inPage)
        {
            ErrorCode = NoError;
            try
            {
                ExcelManagement.instance.excel().DisplayAlerts = false;
                Workbooks wBooks = ExcelManagement.instance.excel().Workbooks;
                try
                {
                    // Not wrapped in its own try, so an Open failure goes straight to the NoOpen
                    // catch and the code after it is skipped.
                    Workbook wBook = wBooks.Open(srcFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlCorruptLoad.xlRepairFile);
                    // With inPage false, each sheet is exported with its existing page setup.
                    if (inPage)
                    {
                        try
                        {
                            Sheets sheets = wBook.Worksheets;
                            try
                            {
                                try
                                {
                                    // This loop has no ErrorCode check, so every sheet is
                                    // attempted even after a failure; only the export below is
                                    // gated.
                                    for (int i = 1; i <= sheets.Count; i++)
                                    {
                                        Excel.Worksheet sheet = sheets[i] as Excel.Worksheet;
                                        try
                                        {
                                            try
                                            {
                                                // Zoom has to be False before the two FitToPages
                                                // values take effect.
                                                sheet.PageSetup.Zoom = false;
                                                sheet.PageSetup.FitToPagesTall = 1;
                                                sheet.PageSetup.FitToPagesWide = 1;
                                            }
                                            catch (Exception ex)
                                            {
                                                ErrorCode = ErrorCode_FailPageSetup;
                                            }
                                        }
                                        finally
                                        {
                                            if (sheet != null)
                                            {
                                                Marshal.ReleaseComObject(sheet);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ErrorCode = ErrorCode_FailGetSheet;
                                }
                            }
                            finally
                            {
                                if (sheets != null)
                                {
                                    Marshal.ReleaseComObject(sheets);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = ErrorCode_FailGetSheets;
                        }
                    }
                    try
                    {
                        // Zero is NoError. Any code recorded by the page-setup pass suppresses the
                        // export, so no PDF is produced from partly adjusted sheets.
                        if (ErrorCode == 0)
                        {
                            // Workbook-level export: all sheets go into the single file dstFile,
                            // each using its own page setup.
                            wBook.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, dstFile, Excel.XlFixedFormatQuality.xlQualityStandard, true, false, Type.Missing, Type.Missing, false, Type.Missing);
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorCode = ErrorCode_FailExportAsPDF;
                    }
                    finally
                    {
                        if (wBook != null)
                        {
                            try
                            {
                                // Discards the fit-to-page changes, so they are not saved to
                                // srcFile.
                                wBook.Close(false, Type.Missing, Type.Missing);
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(wBook);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Also receives a Close failure from the finally above.
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Deletes the first worksheet whose name equals sheetName ignoring case, then saves the
        /// workbook in place. A missing sheet is not an error: nothing is deleted, the book is
        /// saved unchanged and true is returned. The private Excel instance is quit at the end.
        /// </summary>
        public static bool DeleteSheet(string fileName, string sheetName)
        {
            Excel.Application excel = null;
            ErrorCode = NoError;
            try
            {
                excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excel.DisplayAlerts = false;
                Workbooks wBooks = excel.Workbooks;
                try
                {
                    // Opened with every option at its default and without repair; the later Save
                    // writes back to fileName.
                    Workbook wBook = wBooks.Open(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    try
                    {
                        try
                        {
                            Sheets sheets = wBook.Worksheets;
                            try
                            {
                                try
                                {
                                    // Stops scanning once an error has been recorded.
                                    for (int i = 1; i <= sheets.Count; i++)
                                    {
                                        if (ErrorCode != NoError)
                                        {
                                            break;
                                        }
                                        Excel.Worksheet sheet = sheets[i] as Excel.Worksheet;
                                        try
                                        {
                                            try
                                            {
                                                if (string.Compare(sheet.Name, sheetName, true) == 0)
                                                {
                                                    // The sheet's cells are cleared and then deleted
                                                    // with a left shift before the sheet itself is
                                                    // removed. With DisplayAlerts off, Delete does not
                                                    // ask for confirmation.
                                                    sheet.Cells.Clear();
                                                    sheet.Cells.Delete(XlDeleteShiftDirection.xlShiftToLeft);
                                                    // Excel keeps at least one visible sheet in a
                                                    // workbook, so deleting the only one throws, and the
                                                    // catch below records FailGetSheet.
                                                    sheet.Delete();
                                                    // Only the first match is deleted. After a delete,
                                                    // the sheet that was at i + 1 moves to i, so
                                                    // continuing the index scan would skip it.
                                                    break;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Deletion failures and failed Name reads are
                                                // recorded here as FailGetSheet, not
                                                // FailDeleteSheet.
                                                ErrorCode = ErrorCode_FailGetSheet;
                                            }
                                        }
                                        finally
                                        {
                                            if (sheet != null)
                                            {
                                                Marshal.ReleaseComObject(sheet);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Failures of Count or the indexer arrive here as
                                    // FailGetSheets.
                                    ErrorCode = ErrorCode_FailGetSheets;
                                }
                            }
                            finally
                            {
                                if (sheets != null)
                                {
                                    Marshal.ReleaseComObject(sheets);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Reached when fetching wBook.Worksheets throws.
                            ErrorCode = ErrorCode_FailDeleteSheet;
                        }
                    }
                    finally
                    {
                        // wBook was assigned before this try was entered, so it is non-null unless
                        // Open returned null.
                        if (wBook != null)
                        {
                            try
                            {
                                try
                                {
                                    // Saves inside the finally block only when no step failed, so a
                                    // failed deletion leaves the file on disk as it was. A Save or
                                    // Close failure is reported as NoSave.
                                    if (ErrorCode == NoError)
                                    {
                                        wBook.Save();
                                    }
                                    wBook.Close(false, Type.Missing, Type.Missing);
                                }
                                catch (Exception ex)
                                {
                                    ErrorCode = ErrorCode_NoSave;
                                }
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(wBook);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Open failures, and anything escaping the save-and-close block, are recorded
                    // here.
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            finally
            {
                if (excel != null)
                {
                    try
                    {
                        excel.Quit();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(excel);
                    }
                }
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Deletes in one operation every worksheet whose name appears in the list sheets. Names
        /// are matched exactly and case-sensitively, unlike the ignore-case match used elsewhere,
        /// and list entries that match no sheet are ignored. The workbook is saved and closed even
        /// when a step failed.
        /// </summary>
        public static bool DeleteSheets(string fileName, List<string> sheets)
        {
            Excel.Application excel = null;
            ErrorCode = NoError;
            try
            {
                excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excel.DisplayAlerts = false;
                Workbooks wBooks = excel.Workbooks;
                try
                {
                    Workbook wBook = wBooks.Open(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    try
                    {
                        try
                        {
                            // Used only for scanning; the selection for deletion is taken from
                            // Worksheets again below.
                            Sheets wSheets = wBook.Worksheets;

                            // Names actually found in the book, in workbook order; only these
                            // reach the multi-sheet selection below.
                            List<string> work = new List<string>();

                            try
                            {
                                for (int i = 1; i <= wSheets.Count; i++)
                                {
                                    // Stops collecting after a failure, but the deletion below
                                    // still runs with the names gathered so far.
                                    if (ErrorCode != 0) break;
                                    Worksheet eSheet = wSheets[i] as Worksheet;

                                    try
                                    {
                                        // List.Find returns the first element equal to the sheet
                                        // name, or null when there is none. == is ordinal and
                                        // case-sensitive, so "Data" in the list does not match a
                                        // sheet named "data".
                                        if (sheets.Find(delegate (string x) { return x == eSheet.Name; }) != null)
                                        {
                                            // Adds the name as Excel holds it. Each workbook sheet
                                            // is visited once, so a name listed twice in sheets is
                                            // still added once.
                                            work.Add(eSheet.Name);
                                        }
                                    }
                                    catch
                                    {
                                        // The bare catch records FailGetSheet; the loop then stops
                                        // at its ErrorCode check.
                                        ErrorCode = ErrorCode_FailGetSheet;
                                    }
                                    finally
                                    {
                                        if (eSheet != null)
                                        {
                                            Marshal.ReleaseComObject(eSheet);
                                        }
                                    }

                                }
                                // Indexing Worksheets with an array of names returns a Sheets
                                // object covering all of those sheets, so the single Delete below
                                // removes them together.
                                Sheets dSheets = (Sheets)wBook.Worksheets[work.ToArray()];

                                try
                                {
                                    // With DisplayAlerts off, the multi-sheet delete runs without
                                    // a confirmation prompt. Excel rejects a delete that would
                                    // leave no visible sheet, and that is recorded as
                                    // FailDeleteSheet.
                                    dSheets.Delete();
                                }
                                catch
                                {
                                    ErrorCode = ErrorCode_FailDeleteSheet;
                                }
                                finally
                                {
                                    if (dSheets != null)
                                    {
                                        Marshal.ReleaseComObject(dSheets);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Failures of Count, the indexer or the multi-sheet selection are
                                // recorded here.
                                ErrorCode = ErrorCode_FailGetSheets;
                            }
                            finally
                            {
                                if (wSheets != null)
                                {
                                    Marshal.ReleaseComObject(wSheets);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = ErrorCode_FailDeleteSheet;
                        }
                    }
                    finally
                    {
                        if (wBook != null)
                        {
                            try
                            {
                                try
                                {
                                    // Saves without checking ErrorCode, unlike DeleteSheet, so a
                                    // failed step still ends with the book written back to
                                    // fileName.
                                    wBook.Save();
                                    wBook.Close(false, Type.Missing, Type.Missing);
                                }
                                catch (Exception ex)
                                {
                                    ErrorCode = ErrorCode_NoSave;
                                }
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(wBook);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            finally
            {
                if (excel != null)
                {
                    try
                    {
                        excel.Quit();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(excel);
                    }
                }
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Copies one sheet from srcFile into dstFile under a new name, placed after the last or
        /// before the first destination sheet. The source sheet is renamed in memory before the
        /// copy so the copy arrives named dstSheet; srcFile is closed without saving, so the rename
        /// is not written there. The destination is saved even when the copy failed, and a missing
        /// source sheet gives true with the destination saved unchanged.
        /// </summary>
        public static bool CopySheet(string srcFile, string copySheet, string dstFile, string dstSheet, bool last = true)
        {
            Excel.Application excel = null;
            ErrorCode = NoError;
            try
            {
                excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excel.DisplayAlerts = false;
                Workbooks wBooks = excel.Workbooks;
                try
                {
                    // srcFile is opened first, with default options and no repair.
                    Workbook wBook = wBooks.Open(srcFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    try
                    {
                        // Both books are open in the same application at once, which
                        // Worksheet.Copy needs to copy between workbooks.
                        Workbook wBook2 = wBooks.Open(dstFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        try
                        {
                            Sheets sheets = wBook.Worksheets;
                            try
                            {
                                // Destination sheet collection, used only to find the anchor sheet
                                // for the copy.
                                Sheets sheets2 = wBook2.Worksheets;
                                try
                                {
                                    for (int i = 1; i <= sheets.Count; i++)
                                    {
                                        if (ErrorCode != NoError)
                                        {
                                            break;
                                        }
                                        Excel.Worksheet sheet = sheets[i] as Excel.Worksheet;
                                        try
                                        {
                                            try
                                            {
                                                // The source sheet is matched by name ignoring case.
                                                if (string.Compare(sheet.Name, copySheet, true) == 0)
                                                {
                                                    // Example: a dstSheet of 25 characters is used as
                                                    // is, and one of 35 is cut to its first 31 by the
                                                    // else branch.
                                                    if (dstSheet.Length <= SheetNameMaxLength)
                                                    {
                                                        // The rename is done on the source sheet before
                                                        // Copy, so the copy inherits the name. If that name
                                                        // is already used in the source book, Excel rejects
                                                        // it, the copy is skipped and FailCopySheet is
                                                        // recorded.
                                                        sheet.Name = dstSheet;
                                                    }
                                                    else
                                                    {
                                                        sheet.Name = dstSheet.Substring(0, SheetNameMaxLength);
                                                    }
                                                    int sheetPos;
                                                    // With last true, the copy goes After the current
                                                    // last destination sheet, so with 3 sheets it
                                                    // becomes sheet 4. With last false, it goes Before
                                                    // sheet 1 and becomes the new first sheet.
                                                    if (last)
                                                    {
                                                        sheetPos = sheets2.Count;
                                                        sheet.Copy(Type.Missing, sheets2[sheetPos] as Excel.Worksheet);
                                                    }
                                                    else
                                                    {
                                                        sheetPos = 1;
                                                        sheet.Copy(sheets2[sheetPos] as Excel.Worksheet, Type.Missing);
                                                    }
                                                    // Only the first matching source sheet is copied.
                                                    break;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // FailCopySheet covers both the rename and the copy;
                                                // the loop then ends at its ErrorCode check.
                                                ErrorCode = ErrorCode_FailCopySheet;
                                            }
                                        }
                                        finally
                                        {
                                            if (sheet != null)
                                            {
                                                Marshal.ReleaseComObject(sheet);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Failures of Count or the indexer of sheets; this level also
                                    // releases the destination collection.
                                    ErrorCode = ErrorCode_FailGetSheet;
                                }
                                finally
                                {
                                    if (sheets2 != null)
                                    {
                                        Marshal.ReleaseComObject(sheets2);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Reached when wBook2.Worksheets throws.
                                ErrorCode = ErrorCode_FailGetSheets;
                            }
                            finally
                            {
                                if (sheets != null)
                                {
                                    Marshal.ReleaseComObject(sheets);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Reached when wBook.Worksheets throws.
                            ErrorCode = ErrorCode_FailGetSheets;
                        }
                        finally
                        {
                            if (wBook2 != null)
                            {
                                try
                                {
                                    try
                                    {
                                        // Saves dstFile in place whatever ErrorCode holds, then
                                        // closes without saving again.
                                        wBook2.Save();
                                        wBook2.Close(false, Type.Missing, Type.Missing);
                                    }
                                    catch (Exception ex)
                                    {
                                        ErrorCode = ErrorCode_NoSave;
                                    }
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(wBook2);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Receives a failure to open dstFile, as well as anything escaping the
                        // destination's finally.
                        ErrorCode = ErrorCode_NoOpen;
                    }
                    finally
                    {
                        if (wBook != null)
                        {
                            try
                            {
                                // srcFile is closed unsaved, which discards the in-memory rename.
                                wBook.Close(false, Type.Missing, Type.Missing);
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(wBook);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            finally
            {
                if (excel != null)
                {
                    try
                    {
                        excel.Quit();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(excel);
                    }
                }
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Duplicates one sheet inside srcFile once for each entry of dstSheets, names each copy
        /// after its entry, and saves srcFile in place. Copies are inserted one after another
        /// directly behind the original, so they end up in list order. Entries longer than
        /// SheetNameMaxLength are truncated, and the shortened name is written back into dstSheets,
        /// so the caller sees the names actually used.
        /// </summary>
        public static bool CopySheet(string srcFile, string copySheet, ref List<string> dstSheets)
        {
            Excel.Application excel = null;
            ErrorCode = NoError;
            try
            {
                excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excel.DisplayAlerts = false;
                Workbooks wBooks = excel.Workbooks;
                try
                {
                    Workbook wBook = wBooks.Open(srcFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    try
                    {
                        // The same collection is used to find the original, to anchor each copy
                        // and to fetch the new copy.
                        Sheets sheets = wBook.Worksheets;
                        try
                        {
                            try
                            {
                                // This loop has no break after a match, so after the copies are
                                // inserted it keeps scanning the remaining sheets, copies
                                // included.
                                for (int i = 1; i <= sheets.Count; i++)
                                {
                                    if (ErrorCode != NoError)
                                    {
                                        break;
                                    }
                                    Excel.Worksheet sheet = sheets[i] as Excel.Worksheet;
                                    try
                                    {
                                        try
                                        {
                                            if (string.Compare(sheet.Name, copySheet, true) == 0)
                                            {
                                                // Worked trace: the original is at i = 2 and
                                                // dstSheets is {"A", "B"}. j = 0 copies after
                                                // sheets[2], the copy lands at 3 and is renamed A; j
                                                // = 1 copies after sheets[3], lands at 4 and is
                                                // renamed B. The result is original, A, B. An empty
                                                // list makes no copies.
                                                for (int j = 0; j < dstSheets.Count; j++)
                                                {
                                                    // Copy with only After set places the duplicate
                                                    // right after the sheet at i + j, which is the
                                                    // original on the first pass and the previous copy
                                                    // afterwards.
                                                    sheet.Copy(Type.Missing, sheets[i + j] as Excel.Worksheet);
                                                    // The new copy sits at i + j + 1 and is fetched by
                                                    // index so it can be renamed.
                                                    Excel.Worksheet sheet2 = sheets[i + j + 1] as Excel.Worksheet;
                                                    try
                                                    {
                                                        try
                                                        {
                                                            // Example: a 35-character entry takes the else
                                                            // branch, the sheet gets the first 31 characters,
                                                            // and the list entry is replaced with the name read
                                                            // back from Excel.
                                                            if (dstSheets[j].Length <= SheetNameMaxLength)
                                                            {
                                                                sheet2.Name = dstSheets[j];
                                                            }
                                                            else
                                                            {
                                                                sheet2.Name = dstSheets[j].Substring(0, SheetNameMaxLength);
                                                                dstSheets[j] = sheet2.Name;
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // A rename failure, such as a name already present
                                                            // in the workbook, records FailCopySheet. The
                                                            // remaining copies for this sheet are still made,
                                                            // because the j loop does not check ErrorCode.
                                                            ErrorCode = ErrorCode_FailCopySheet;
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        if (sheet2 != null)
                                                        {
                                                            Marshal.ReleaseComObject(sheet2);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Failures of Copy or of reading the sheet's Name are
                                            // recorded here.
                                            ErrorCode = ErrorCode_FailCopySheet;
                                        }
                                    }
                                    finally
                                    {
                                        if (sheet != null)
                                        {
                                            Marshal.ReleaseComObject(sheet);
                                        }
                                    }
                                }

                            }
                            catch (Exception ex)
                            {
                                ErrorCode = ErrorCode_FailGetSheets;
                            }
                        }
                        finally
                        {
                            if (sheets != null)
                            {
                                Marshal.ReleaseComObject(sheets);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorCode = ErrorCode_FailGetSheets;
                    }
                    finally
                    {
                        if (wBook != null)
                        {
                            try
                            {
                                try
                                {
                                    // Saves srcFile in place whatever ErrorCode holds.
                                    wBook.Save();
                                    wBook.Close(false, Type.Missing, Type.Missing);
                                }
                                catch (Exception ex)
                                {
                                    ErrorCode = ErrorCode_NoSave;
                                }
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(wBook);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            finally
            {
                if (excel != null)
                {
                    try
                    {
                        excel.Quit();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(excel);
                    }
                }
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Builds a new workbook at dstFile from sheets of srcFile. The sheet named reportSheet is
        /// copied first under the name "Report", followed by every sheet named in otherSheets, in
        /// list order. Each copy is appended after the current last sheet of the new book, so the
        /// book's initial sheets stay in front. srcFile is closed without saving, and the new book
        /// is saved with SaveAs even when a copy failed.
        /// </summary>
        public static bool CreateBook(string srcFile, string dstFile, string reportSheet, List<string> otherSheets)
        {
            Excel.Application excel = null;
            ErrorCode = NoError;
            try
            {
                excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excel.DisplayAlerts = false;
                Workbooks wBooks = excel.Workbooks;
                try
                {
                    // Opened with repair; the rename below happens only in this in-memory copy of
                    // the book.
                    Workbook wBook = wBooks.Open(srcFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlCorruptLoad.xlRepairFile);
                    try
                    {
                        // Workbooks.Add creates a new, unsaved book in the same application so
                        // sheets can be copied into it; it gets a path only from SaveAs in the
                        // finally below.
                        Workbook wBook2 = excel.Workbooks.Add();
                        try
                        {
                            Sheets sheets = wBook.Worksheets;
                            try
                            {
                                Sheets sheets2 = wBook2.Worksheets;
                                try
                                {
                                    // First pass, which looks for the report sheet; it has no
                                    // break, so every sheet is checked.
                                    for (int i = 1; i <= sheets.Count; i++)
                                    {
                                        if (ErrorCode != NoError)
                                        {
                                            break;
                                        }
                                        Excel.Worksheet sheet = sheets[i] as Excel.Worksheet;
                                        try
                                        {
                                            try
                                            {
                                                // Ignore-case match. The arguments are in the
                                                // opposite order from the other methods, which does
                                                // not change the result of an equality test.
                                                if (string.Compare(reportSheet, sheet.Name, true) == 0)
                                                {
                                                    // Renamed in the source before copying so the copy
                                                    // carries the name "Report". If srcFile already has
                                                    // another sheet with that name, the rename throws
                                                    // and FailCopySheet is recorded.
                                                    sheet.Name = "Report";
                                                    // Count is read each time, so the anchor is always
                                                    // the current last sheet: a book starting with 1
                                                    // sheet gets the report at position 2 and the next
                                                    // copy at 3.
                                                    sheet.Copy(Type.Missing, sheets2[sheets2.Count] as Excel.Worksheet);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                ErrorCode = ErrorCode_FailCopySheet;
                                            }
                                        }
                                        finally
                                        {
                                            if (sheet != null)
                                            {
                                                Marshal.ReleaseComObject(sheet);
                                            }
                                        }
                                    }
                                    // Second pass, copying in list order: otherSheets {"B", "A"}
                                    // gives initial sheets, Report, B, A, whatever their order in
                                    // srcFile. Because the report sheet has already been renamed,
                                    // its old name in this list no longer matches, unless that
                                    // name was "Report" itself.
                                    foreach (string otherSheet in otherSheets)
                                    {
                                        if (ErrorCode != NoError)
                                        {
                                            break;
                                        }
                                        // Each name scans the whole source book; a name with no
                                        // sheet adds nothing and is not an error.
                                        for (int i = 1; i <= sheets.Count; i++)
                                        {
                                            if (ErrorCode != NoError)
                                            {
                                                break;
                                            }
                                            Excel.Worksheet sheet = sheets[i] as Excel.Worksheet;
                                            try
                                            {
                                                try
                                                {
                                                    // There is no break, but sheet names in one workbook
                                                    // are unique ignoring case, so at most one sheet
                                                    // matches each name.
                                                    if (string.Compare(otherSheet, sheet.Name, true) == 0)
                                                    {
                                                        sheet.Copy(Type.Missing, sheets2[sheets2.Count] as Excel.Worksheet);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    ErrorCode = ErrorCode_FailCopySheet;
                                                }
                                            }
                                            finally
                                            {
                                                if (sheet != null)
                                                {
                                                    Marshal.ReleaseComObject(sheet);
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Failures of Count or the indexer in either pass are recorded
                                    // here.
                                    ErrorCode = ErrorCode_FailGetSheet;
                                }
                                finally
                                {
                                    if (sheets2 != null)
                                    {
                                        Marshal.ReleaseComObject(sheets2);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorCode = ErrorCode_FailGetSheets;
                            }
                            finally
                            {
                                if (sheets != null)
                                {
                                    Marshal.ReleaseComObject(sheets);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = ErrorCode_FailGetSheets;
                        }
                        finally
                        {
                            if (wBook2 != null)
                            {
                                try
                                {
                                    try
                                    {
                                        // SaveAs in the finally writes the new book to dstFile in
                                        // the Open XML workbook format even when errors were
                                        // recorded; a failure here is NoSave.
                                        wBook2.SaveAs(dstFile, Excel.XlFileFormat.xlOpenXMLWorkbook, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                                        wBook2.Close(false, Type.Missing, Type.Missing);
                                    }
                                    catch (Exception ex)
                                    {
                                        ErrorCode = ErrorCode_NoSave;
                                    }
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(wBook2);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorCode = ErrorCode_NoOpen;
                    }
                    finally
                    {
                        if (wBook != null)
                        {
                            try
                            {
                                // The source is closed unsaved, so the "Report" rename is not
                                // written to srcFile.
                                wBook.Close(false, Type.Missing, Type.Missing);
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(wBook);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            finally
            {
                if (excel != null)
                {
                    try
                    {
                        excel.Quit();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(excel);
                    }
                }
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Works like CopySheet with one extra step: after copying, the row heights of rows 1 to
        /// lastRows and the column widths of columns 1 to lastColumns are copied one by one from
        /// the source sheet to the new sheet. Renaming, placement, truncation, the save of dstFile
        /// and the unsaved close of srcFile are the same as in CopySheet.
        /// </summary>
        public static bool CopySheetSetWidthHeight(string srcFile, string copySheet, string dstFile, string dstSheet, int lastColumns, int lastRows, bool last = true)
        {
            Excel.Application excel = null;
            ErrorCode = NoError;
            try
            {
                excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excel.DisplayAlerts = false;
                Workbooks wBooks = excel.Workbooks;
                try
                {
                    Workbook wBook = wBooks.Open(srcFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    try
                    {
                        // Both books are open in one application, as the cross-workbook copy
                        // needs.
                        Workbook wBook2 = wBooks.Open(dstFile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        try
                        {
                            Sheets sheets = wBook.Worksheets;
                            try
                            {
                                Sheets sheets2 = wBook2.Worksheets;
                                try
                                {
                                    for (int i = 1; i <= sheets.Count; i++)
                                    {
                                        if (ErrorCode != NoError)
                                        {
                                            break;
                                        }
                                        Excel.Worksheet sheet = sheets[i] as Excel.Worksheet;
                                        try
                                        {
                                            try
                                            {
                                                if (string.Compare(sheet.Name, copySheet, true) == 0)
                                                {
                                                    // Names longer than SheetNameMaxLength are cut to it
                                                    // before the rename, as in CopySheet.
                                                    if (dstSheet.Length <= SheetNameMaxLength)
                                                    {
                                                        sheet.Name = dstSheet;
                                                    }
                                                    else
                                                    {
                                                        sheet.Name = dstSheet.Substring(0, SheetNameMaxLength);
                                                    }
                                                    // sheetPos is the anchor index: Count before the
                                                    // copy when last is true, and 1 otherwise. For a
                                                    // destination with 3 sheets and last true, the
                                                    // anchor is 3 and the copy lands at 4.
                                                    int sheetPos;
                                                    if (last)
                                                    {
                                                        sheetPos = sheets2.Count;
                                                        sheet.Copy(Type.Missing, sheets2[sheetPos] as Excel.Worksheet);
                                                    }
                                                    else
                                                    {
                                                        sheetPos = 1;
                                                        sheet.Copy(sheets2[sheetPos] as Excel.Worksheet, Type.Missing);
                                                    }
                                                    // The copy is taken from where it landed: the last
                                                    // sheet of the destination when last is true, and the
                                                    // first sheet when last is false.
                                                    Excel.Worksheet sheetNew = sheets2[last ? sheets2.Count : sheetPos] as Excel.Worksheet;
                                                    try
                                                    {
                                                        // Each height is read and written through the row's
                                                        // cell in column 1; RowHeight on a single cell gives
                                                        // the height of its whole row. A lastRows of 0 or
                                                        // less skips the loop.
                                                        for (int j = 1; j <= lastRows; j++)
                                                        {
                                                            // This Range is released in its own finally on every
                                                            // row, so references are dropped row by row rather
                                                            // than at the end.
                                                            Excel.Range rangeOld = sheet.Cells[j, 1] as Excel.Range;
                                                            try
                                                            {
                                                                try
                                                                {
                                                                    Excel.Range rangeNew = sheetNew.Cells[j, 1] as Excel.Range;
                                                                    try
                                                                    {
                                                                        // Copies the height in points unchanged. A failure
                                                                        // records FailCopySheet, but the loop goes on with
                                                                        // the next row.
                                                                        rangeNew.RowHeight = rangeOld.RowHeight;
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        ErrorCode = ErrorCode_FailCopySheet;
                                                                    }
                                                                    finally
                                                                    {
                                                                        if (rangeNew != null)
                                                                        {
                                                                            Marshal.ReleaseComObject(rangeNew);
                                                                        }
                                                                    }
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    // Reached if fetching the new sheet's cell throws.
                                                                    ErrorCode = ErrorCode_FailCopySheet;
                                                                }
                                                            }
                                                            finally
                                                            {
                                                                if (rangeOld != null)
                                                                {
                                                                    Marshal.ReleaseComObject(rangeOld);
                                                                }
                                                            }
                                                        }
                                                        // Same transfer for widths through row-1 cells.
                                                        // ColumnWidth is in Excel's character-width units on
                                                        // both sides, so the values carry over without
                                                        // conversion.
                                                        for (int columnCount = 1; columnCount <= lastColumns; columnCount++)
                                                        {
                                                            Excel.Range rangeOld = sheet.Cells[1, columnCount] as Excel.Range;
                                                            try
                                                            {
                                                                try
                                                                {
                                                                    Excel.Range rangeNew = sheetNew.Cells[1, columnCount] as Excel.Range;
                                                                    try
                                                                    {
                                                                        // A failure records FailCopySheet, and the remaining
                                                                        // columns are still attempted.
                                                                        rangeNew.ColumnWidth = rangeOld.ColumnWidth;
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        ErrorCode = ErrorCode_FailCopySheet;
                                                                    }
                                                                    finally
                                                                    {
                                                                        if (rangeNew != null)
                                                                        {
                                                                            Marshal.ReleaseComObject(rangeNew);
                                                                        }
                                                                    }
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    ErrorCode = ErrorCode_FailCopySheet;
                                                                }
                                                            }
                                                            finally
                                                            {
                                                                if (rangeOld != null)
                                                                {
                                                                    Marshal.ReleaseComObject(rangeOld);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // Catches failures from the loops themselves, such
                                                        // as indexing sheet.Cells outside the inner
                                                        // handlers.
                                                        ErrorCode = ErrorCode_FailCopySheet;
                                                    }
                                                    finally
                                                    {
                                                        // The new sheet's reference is released after both
                                                        // loops have finished with it.
                                                        if (sheetNew != null)
                                                        {
                                                            Marshal.ReleaseComObject(sheetNew);
                                                        }
                                                    }
                                                    // Only the first matching source sheet is copied and
                                                    // sized.
                                                    break;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                ErrorCode = ErrorCode_FailCopySheet;
                                            }
                                        }
                                        finally
                                        {
                                            if (sheet != null)
                                            {
                                                Marshal.ReleaseComObject(sheet);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ErrorCode = ErrorCode_FailGetSheet;
                                }
                                finally
                                {
                                    if (sheets2 != null)
                                    {
                                        Marshal.ReleaseComObject(sheets2);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                ErrorCode = ErrorCode_FailGetSheets;
                            }
                            finally
                            {
                                if (sheets != null)
                                {
                                    Marshal.ReleaseComObject(sheets);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = ErrorCode_FailGetSheets;
                        }
                        finally
                        {
                            if (wBook2 != null)
                            {
                                try
                                {
                                    try
                                    {
                                        // The destination is saved whatever ErrorCode holds.
                                        wBook2.Save();
                                        wBook2.Close(false, Type.Missing, Type.Missing);
                                    }
                                    catch (Exception ex)
                                    {
                                        ErrorCode = ErrorCode_NoSave;
                                    }
                                }
                                finally
                                {
                                    Marshal.ReleaseComObject(wBook2);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorCode = ErrorCode_NoOpen;
                    }
                    finally
                    {
                        if (wBook != null)
                        {
                            try
                            {
                                // The source is closed unsaved, discarding the in-memory rename.
                                wBook.Close(false, Type.Missing, Type.Missing);
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(wBook);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            finally
            {
                if (excel != null)
                {
                    try
                    {
                        excel.Quit();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(excel);
                    }
                }
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Reads pixel sizes for the rows and columns of one named sheet, using the application
        /// from ExcelManagement.instance.excel() and closing the book unsaved. Each value in points
        /// is converted to pixels at the given dpi and floored; columnWidthStr instead receives
        /// ColumnWidth unconverted. Only keys missing from the dictionaries are filled, so entries
        /// the caller put there beforehand are kept. A sheet name that matches nothing leaves the
        /// dictionaries unchanged and returns true.
        /// </summary>
        public static bool GetHeightWidth(string file, string sheet, int columnMax, ref SortedDictionary<int, double> columnWidth, ref SortedDictionary<int, double> columnWidthStr, int rowMax, ref SortedDictionary<int, double> rowHeight, double dpi)
        {
            ErrorCode = NoError;
            try
            {
                ExcelManagement.instance.excel().DisplayAlerts = false;
                Workbooks wBooks = ExcelManagement.instance.excel().Workbooks;
                try
                {
                    // Default open with no repair; nothing is saved.
                    Workbook wBook = wBooks.Open(file, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    try
                    {
                        // Outside the next try, so a failure here reaches the NoOpen catch of the
                        // enclosing level rather than FailGetSheets.
                        Sheets sheets = wBook.Worksheets;
                        try
                        {
                            // No break after a match; the scan continues over the remaining
                            // sheets.
                            for (int i = 1; i <= sheets.Count; i++)
                            {
                                if (ErrorCode != NoError)
                                {
                                    break;
                                }
                                Excel.Worksheet sheetW = sheets[i] as Excel.Worksheet;
                                try
                                {
                                    if (string.Compare(sheetW.Name, sheet, true) == 0)
                                    {
                                        // Rows 1 through rowMax inclusive, each read through its
                                        // column-1 cell; a rowMax of 0 reads nothing.
                                        for (int row = 1; row <= rowMax; row++)
                                        {
                                            if (ErrorCode != NoError)
                                            {
                                                break;
                                            }
                                            Excel.Range range = sheetW.Cells[row, 1] as Excel.Range;
                                            try
                                            {
                                                try
                                                {
                                                    // Existing keys take precedence, so a dictionary
                                                    // that already holds row 3 keeps its value for row
                                                    // 3.
                                                    if (!rowHeight.ContainsKey(row))
                                                    {
                                                        double value = range.RowHeight;
                                                        // RowHeight is in points, 72 to the inch. At 96 dpi,
                                                        // 15 points gives 15 × 96 / 72 = 20 pixels and 12.75
                                                        // points gives exactly 17, while 13 points gives
                                                        // 17.33, which is floored to 17.
                                                        rowHeight[row] = Math.Floor(value * dpi / 72.0);
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    ErrorCode = ErrorCode_FailGetRowHeight;
                                                }
                                            }
                                            finally
                                            {
                                                if (range != null)
                                                {
                                                    Marshal.ReleaseComObject(range);
                                                }
                                            }
                                        }
                                        // Columns 1 through columnMax inclusive, read through
                                        // row-1 cells.
                                        for (int col = 1; col <= columnMax; col++)
                                        {
                                            if (ErrorCode != NoError)
                                            {
                                                break;
                                            }
                                            Excel.Range range = sheetW.Cells[1, col] as Excel.Range;
                                            try
                                            {
                                                try
                                                {
                                                    if (!columnWidth.ContainsKey(col))
                                                    {
                                                        // Width is the column's width in points, so 48
                                                        // points gives 64 pixels at 96 dpi and 80 pixels at
                                                        // 120 dpi.
                                                        double value = range.Width;
                                                        columnWidth[col] = Math.Floor(value * dpi / 72.0);
                                                    }
                                                    if (!columnWidthStr.ContainsKey(col))
                                                    {
                                                        // ColumnWidth is stored as Excel reports it, in
                                                        // character units, without the dpi conversion.
                                                        double value = range.ColumnWidth;
                                                        columnWidthStr[col] = value;
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // A failure reading either width records
                                                    // FailGetColumnWidth and stops the column loop at
                                                    // its next check.
                                                    ErrorCode = ErrorCode_FailGetColumnWidth;
                                                }
                                            }
                                            finally
                                            {
                                                if (range != null)
                                                {
                                                    Marshal.ReleaseComObject(range);
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Also covers a failure reading the sheet's Name.
                                    ErrorCode = ErrorCode_FailGetSheet;
                                }
                                finally
                                {
                                    if (sheetW != null)
                                    {
                                        Marshal.ReleaseComObject(sheetW);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = ErrorCode_FailGetSheets;
                        }
                        finally
                        {
                            if (sheets != null)
                            {
                                Marshal.ReleaseComObject(sheets);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorCode = ErrorCode_NoOpen;
                    }
                    finally
                    {
                        if (wBook != null)
                        {
                            try
                            {
                                // Closes without saving; the method only reads.
                                wBook.Close(false, Type.Missing, Type.Missing);
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(wBook);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Tests whether fileName can be opened with ReadOnly off in the application from
        /// ExcelManagement.instance.excel(), then closes it at once without saving. True means both
        /// Open and Close succeeded; an Open failure gives NoOpen and a Close failure gives NoSave.
        /// </summary>
        public static bool CheckOpen(string fileName)
        {
            ErrorCode = NoError;
            try
            {
                ExcelManagement.instance.excel().DisplayAlerts = false;
                Workbooks wBooks = ExcelManagement.instance.excel().Workbooks;
                try
                {
                    // The third argument, false, turns ReadOnly off. No repair is requested for
                    // this open.
                    Workbook wBook = wBooks.Open(fileName, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    if (wBook != null)
                    {
                        try
                        {
                            // Nothing was changed, so the book is closed without saving.
                            wBook.Close(false, Type.Missing, Type.Missing);
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = ErrorCode_NoSave;
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(wBook);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Opens fileName with repair in the application from ExcelManagement.instance.excel() and
        /// closes it with saving, so Excel writes the book back to the same path, including any
        /// repair made while loading.
        /// </summary>
        public static bool OpenSave(string fileName)
        {
            ErrorCode = NoError;
            try
            {
                ExcelManagement.instance.excel().DisplayAlerts = false;
                Workbooks wBooks = ExcelManagement.instance.excel().Workbooks;
                try
                {
                    // ReadOnly off, so the book can be saved back to the path it was opened from.
                    Workbook wBook = wBooks.Open(fileName, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlCorruptLoad.xlRepairFile);
                    if (wBook != null)
                    {
                        try
                        {
                            // Close with SaveChanges true and a Filename saves the book under that
                            // name before closing; a failure here is NoSave.
                            wBook.Close(true, fileName, Type.Missing);
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = ErrorCode_NoSave;
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(wBook);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Like the other OpenSave overload, but it runs in a new Excel instance that is quit
        /// afterwards, and Close writes the book to saveName.
        /// </summary>
        public static bool OpenSave(string fileName, string saveName)
        {
            Excel.Application excel = null;
            ErrorCode = NoError;
            try
            {
                excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excel.DisplayAlerts = false;
                Workbooks wBooks = excel.Workbooks;
                try
                {
                    Workbook wBook = wBooks.Open(fileName, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlCorruptLoad.xlRepairFile);
                    if (wBook != null)
                    {
                        try
                        {
                            // The save goes to saveName, and fileName is not written.
                            wBook.Close(true, saveName, Type.Missing);
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = ErrorCode_NoSave;
                        }
                        finally
                        {
                            Marshal.ReleaseComObject(wBook);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            finally
            {
                if (excel != null)
                {
                    try
                    {
                        excel.Quit();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(excel);
                    }
                }
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Finds the first worksheet whose name equals sheet ignoring case, assigns its
        /// PageSetup.PrintArea, and saves the book back to fileName through Close. The save is in
        /// the finally, so the file is rewritten even when no sheet matches or the assignment
        /// throws.
        /// </summary>
        public static bool ClearPrintArea(string fileName, string sheet)
        {
            Excel.Application excel = null;
            ErrorCode = NoError;
            try
            {
                excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excel.DisplayAlerts = false;
                Workbooks wBooks = excel.Workbooks;
                try
                {
                    // Opened with ReadOnly off and with repair; the Close in the finally saves to
                    // this same path.
                    Workbook wBook = wBooks.Open(fileName, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlCorruptLoad.xlRepairFile);
                    try
                    {
                        Sheets sheets = wBook.Worksheets;
                        try
                        {
                            for (int i = 1; i <= sheets.Count; i++)
                            {
                                if (ErrorCode != NoError)
                                {
                                    break;
                                }
                                Excel.Worksheet sheetW = sheets[i] as Excel.Worksheet;
                                try
                                {
                                    // Matched by name ignoring case; the break below stops after
                                    // the first match.
                                    if (string.Compare(sheetW.Name, sheet, true) == 0)
                                    {
                                        sheetW.PageSetup.PrintArea = "";
                                        break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failed Name read or assignment records FailGetSheet, and
                                    // the scan stops.
                                    ErrorCode = ErrorCode_FailGetSheet;
                                }
                                finally
                                {
                                    if (sheetW != null)
                                    {
                                        Marshal.ReleaseComObject(sheetW);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = ErrorCode_FailGetSheets;
                        }
                        finally
                        {
                            if (sheets != null)
                            {
                                Marshal.ReleaseComObject(sheets);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorCode = ErrorCode_NoOpen;
                    }
                    finally
                    {
                        if (wBook != null)
                        {
                            try
                            {
                                // Saves to fileName whatever ErrorCode holds. This level has no
                                // catch, so an exception here is recorded by the NoOpen catch
                                // outside.
                                wBook.Close(true, fileName, Type.Missing);
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(wBook);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            finally
            {
                if (excel != null)
                {
                    try
                    {
                        excel.Quit();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(excel);
                    }
                }
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Replaces the manual page breaks of the named sheet with one horizontal and one vertical
        /// break at a single cell, and saves to fileName on close. hBreak is that cell's row and
        /// vBreak its column.
        /// </summary>
        public static bool SetPageBreaks(string fileName, string sheet, int hBreak, int vBreak)
        {
            Excel.Application excel = null;
            ErrorCode = NoError;
            try
            {
                excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excel.DisplayAlerts = false;
                Workbooks wBooks = excel.Workbooks;
                try
                {
                    // Opened with repair and default options; the Close in the finally saves back
                    // to fileName.
                    Workbook wBook = wBooks.Open(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlCorruptLoad.xlRepairFile);
                    try
                    {
                        Sheets sheets = wBook.Worksheets;
                        try
                        {
                            for (int i = 1; i <= sheets.Count; i++)
                            {
                                if (ErrorCode != NoError)
                                {
                                    break;
                                }
                                Excel.Worksheet sheetW = sheets[i] as Excel.Worksheet;
                                try
                                {
                                    if (string.Compare(sheetW.Name, sheet, true) == 0)
                                    {
                                        // Removes every manual break on the sheet first, so only
                                        // the two breaks added below remain as manual breaks.
                                        sheetW.ResetAllPageBreaks();
                                        // A horizontal break goes above the row of the given cell:
                                        // hBreak 41 puts rows 1 to 40 on the first page.
                                        sheetW.HPageBreaks.Add(sheetW.Cells[hBreak, vBreak]);
                                        // A vertical break goes to the left of the same cell's
                                        // column: vBreak 11 ends the first page after column 10.
                                        sheetW.VPageBreaks.Add(sheetW.Cells[hBreak, vBreak]);
                                        break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure in the reset or either Add is recorded as
                                    // FailGetSheet.
                                    ErrorCode = ErrorCode_FailGetSheet;
                                }
                                finally
                                {
                                    if (sheetW != null)
                                    {
                                        Marshal.ReleaseComObject(sheetW);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = ErrorCode_FailGetSheets;
                        }
                        finally
                        {
                            if (sheets != null)
                            {
                                Marshal.ReleaseComObject(sheets);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorCode = ErrorCode_NoOpen;
                    }
                    finally
                    {
                        if (wBook != null)
                        {
                            try
                            {
                                // Saves in the finally, whether or not the breaks were set.
                                wBook.Close(true, fileName, Type.Missing);
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(wBook);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            finally
            {
                if (excel != null)
                {
                    try
                    {
                        excel.Quit();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(excel);
                    }
                }
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Checks that the requested break row hBreak and column vBreak do not lie beyond the
        /// sheet's first existing horizontal and vertical page breaks, and reports the result
        /// through pageBreakOK. When the check fails, a positive setZoom is applied to the sheet's
        /// page setup, and the zoom then in effect is returned in nowZoom. Both ref values keep
        /// what the caller passed when no sheet matches, and nowZoom also keeps it when the check
        /// passes. The book is saved back to fileName on close in every case.
        /// </summary>
        public static bool AdjustPageBreaks(string fileName, string sheet, int hBreak, int vBreak, int setZoom, ref bool pageBreakOK, ref int nowZoom)
        {
            Excel.Application excel = null;
            ErrorCode = NoError;
            try
            {
                excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excel.DisplayAlerts = false;
                Workbooks wBooks = excel.Workbooks;
                try
                {
                    // ReadOnly off and repair on; the Close in the finally saves back to fileName.
                    Workbook wBook = wBooks.Open(fileName, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlCorruptLoad.xlRepairFile);
                    try
                    {
                        Sheets sheets = wBook.Worksheets;
                        try
                        {
                            for (int i = 1; i <= sheets.Count; i++)
                            {
                                if (ErrorCode != NoError)
                                {
                                    break;
                                }
                                Excel.Worksheet sheetW = sheets[i] as Excel.Worksheet;
                                try
                                {
                                    if (string.Compare(sheetW.Name, sheet, true) == 0)
                                    {
                                        // Starts as true for the matched sheet; each test below
                                        // can only turn it false.
                                        pageBreakOK = true;

                                        // The counts include Excel's automatic breaks as well as
                                        // manual ones.
                                        int hBreaksCount = sheetW.HPageBreaks.Count;
                                        int vBreaksCount = sheetW.VPageBreaks.Count;
                                        int hPrintBreak = 0;
                                        // With no horizontal breaks, the row test is skipped and
                                        // counts as passed.
                                        if (hBreaksCount > 0)
                                        {
                                            // Location is the cell the break sits above, so Row is
                                            // the first row of page two. With Row 48, hBreak 50
                                            // fails the test and hBreak 48 passes it.
                                            hPrintBreak = sheetW.HPageBreaks[1].Location.Row;
                                            if (hBreak > hPrintBreak)
                                            {
                                                pageBreakOK = false;
                                            }
                                        }
                                        int vPrintBreak = 0;
                                        // The column test runs only when the row test passed. For
                                        // example, a first vertical break at column 9 with vBreak
                                        // 12 sets pageBreakOK false.
                                        if (pageBreakOK && vBreaksCount > 0)
                                        {
                                            vPrintBreak = sheetW.VPageBreaks[1].Location.Column;
                                            if (vBreak > vPrintBreak)
                                            {
                                                pageBreakOK = false;
                                            }
                                        }
                                        Excel.PageSetup setup = sheetW.PageSetup;
                                        // Assigned on every matched sheet, whatever the result of
                                        // the tests.
                                        sheetW.PageSetup.PrintArea = "";
                                        if (!pageBreakOK)
                                        {
                                            // PageSetup.Zoom holds either False, when the sheet is
                                            // set to fit to pages, or a percentage, so both forms
                                            // are handled.
                                            if (sheetW.PageSetup.Zoom is bool)
                                            {
                                                // Replacing False with 100 turns off fit-to-pages
                                                // scaling and gives a numeric starting point.
                                                if (sheetW.PageSetup.Zoom == false)
                                                {
                                                    sheetW.PageSetup.Zoom = 100;
                                                }
                                                if (setZoom > 0)
                                                {
                                                    sheetW.PageSetup.Zoom = setZoom;
                                                }
                                                // Worked trace: with Zoom False and setZoom 80, Zoom
                                                // is set to 100, then to 80, and nowZoom becomes 80.
                                                // The int branch below then also matches, applies 80
                                                // again and reads 80 again.
                                                nowZoom = sheetW.PageSetup.Zoom;
                                            }
                                            // Also reached after the bool branch, because the zoom
                                            // is numeric by then. With setZoom 0, the current
                                            // percentage is left as it is and only copied to
                                            // nowZoom.
                                            if (sheetW.PageSetup.Zoom is int)
                                            {
                                                if (setZoom > 0)
                                                {
                                                    sheetW.PageSetup.Zoom = setZoom;
                                                }
                                                nowZoom = sheetW.PageSetup.Zoom;
                                            }
                                        }
                                        // Only the first matching sheet is examined.
                                        break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ErrorCode = ErrorCode_FailGetSheet;
                                }
                                finally
                                {
                                    if (sheetW != null)
                                    {
                                        Marshal.ReleaseComObject(sheetW);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = ErrorCode_FailGetSheets;
                        }
                        finally
                        {
                            if (sheets != null)
                            {
                                Marshal.ReleaseComObject(sheets);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorCode = ErrorCode_NoOpen;
                    }
                    finally
                    {
                        if (wBook != null)
                        {
                            try
                            {
                                // Closing with save writes the zoom and PrintArea changes, or an
                                // unchanged book, back to fileName.
                                wBook.Close(true, fileName, Type.Missing);
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(wBook);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            finally
            {
                if (excel != null)
                {
                    try
                    {
                        excel.Quit();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(excel);
                    }
                }
            }
            if (ErrorCode != NoError) return false;
            return true;
        }

        /// <summary>
        /// Appends the name of every worksheet in fileName to sheetName in collection order, then
        /// closes the book unsaved. The list is not cleared first, so earlier entries stay in
        /// front, and after a failure it keeps the names read up to that point.
        /// </summary>
        public static bool GetSheetName(string fileName, ref List<string> sheetName)
        {
            Excel.Application excel = null;
            ErrorCode = NoError;
            try
            {
                // Although the method only reads, it starts and quits its own instance rather than
                // using the ExcelManagement one.
                excel = (Excel.Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
                excel.DisplayAlerts = false;
                Workbooks wBooks = excel.Workbooks;
                try
                {
                    // Opened with repair; the close below discards changes, so no repair is
                    // written back.
                    Workbook wBook = wBooks.Open(fileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Excel.XlCorruptLoad.xlRepairFile);
                    try
                    {

                        Sheets sheets = wBook.Worksheets;
                        try
                        {
                            // 1-based scan through Count that stops at the first recorded failure.
                            for (int i = 1; i <= sheets.Count; i++)
                            {
                                if (ErrorCode != NoError)
                                {
                                    break;
                                }
                                Excel.Worksheet sheetW = sheets[i] as Excel.Worksheet;
                                try
                                {
                                    // Names are appended as Excel reports them; duplicates already
                                    // in the list are not checked.
                                    sheetName.Add(sheetW.Name);
                                }
                                catch (Exception ex)
                                {
                                    ErrorCode = ErrorCode_FailGetSheet;
                                }
                                finally
                                {
                                    if (sheetW != null)
                                    {
                                        Marshal.ReleaseComObject(sheetW);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = ErrorCode_FailGetSheets;
                        }
                        finally
                        {
                            if (sheets != null)
                            {
                                Marshal.ReleaseComObject(sheets);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorCode = ErrorCode_NoOpen;
                    }
                    finally
                    {
                        if (wBook != null)
                        {
                            try
                            {
                                // Nothing was changed, so the book is closed without saving.
                                wBook.Close(false, Type.Missing, Type.Missing);
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(wBook);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorCode = ErrorCode_NoOpen;
                }
                finally
                {
                    if (wBooks != null)
                    {
                        Marshal.ReleaseComObject(wBooks);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorCode = ErrorCode_NoExcel;
            }
            finally
            {
                if (excel != null)
                {
                    try
                    {
                        excel.Quit();
                    }
                    finally
                    {
                        Marshal.ReleaseComObject(excel);
                    }
                }
            }
            if (ErrorCode != NoError) return false;
            return true;
        }
    }
}
