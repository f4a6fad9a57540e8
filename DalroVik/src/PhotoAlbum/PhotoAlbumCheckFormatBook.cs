/*
 * Opens an Excel workbook with SpreadsheetLight, scans selected worksheets for keyword cells and
 * records one SheetAnalysisResultBook per sheet in the public sheetResult list. The public entry
 * points CheckFormat and FormatAnalysis reset ErrorCode, open the file into the shared sl field,
 * run one of the Analysis overloads and close the file in a finally block, so sl holds an open
 * document only between FileOpen and FileClose. Each Analysis overload chooses the sheets, selects
 * each one in sl before AnalysisSheet reads its cells, and, when a sheet passes, has
 * ExcelUtility.GetHeightWidth fill column widths and row heights up to the PageEnd cell. Failures
 * come back as false plus ErrorCode and ErrorMessage, set both on this object and on the failing
 * sheet's result.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using SpreadsheetLight;
using DocumentFormat.OpenXml;
using Utility;

namespace PhotoAlbum
{
    /// <summary>
    /// Keeps one workbook open at a time in sl and follows the standard dispose pattern, so an
    /// instance can be reused for several files but not for overlapping calls.
    /// </summary>
    public class PhotoAlbumCheckFormatBook : IDisposable
    {
        /// <summary>
        /// Guards Dispose so a second call, or the finalizer after an explicit Dispose, does
        /// nothing.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Open workbook shared by FileOpen, the Analysis overloads and AnalysisSheet;
        /// AnalysisSheet reads whichever worksheet was last selected in it.
        /// </summary>
        protected SLDocument sl;

        public void Dispose()
        {
            Dispose(disposing: true);
            // The document is already released, so the finalizer is suppressed to keep
            // Dispose(false) from running later.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // The SLDocument is a managed object, so it is released only on the explicit Dispose
            // path and never from the finalizer.
            if (disposing)
            {
                if (sl != null)
                {
                    sl.Dispose();
                    sl = null;
                }
            }
            disposed = true;
        }

        /// <summary>
        /// エラーコード
        /// </summary>
        private int errorCode;

        /// <summary>
        /// シート毎の解析結果
        /// </summary>
        public List<SheetAnalysisResultBook> sheetResult = new List<SheetAnalysisResultBook>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PhotoAlbumCheckFormatBook()
        {

        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~PhotoAlbumCheckFormatBook()
        {
            // Passes false so the finalizer does not touch sl, which may already have been
            // finalized itself.
            Dispose(false);
        }

        /// <summary>
        /// エラーコード
        /// </summary>
        public int ErrorCode
        {
            get { return errorCode; }
            set
            {
                // Assigning a code always replaces ErrorMessage with the text looked up for that
                // code, so code that wants extra detail in the message must set ErrorMessage after
                // ErrorCode, as FileOpen and AnalysisSheet do.
                errorCode = value;
                ErrorMessage = PhotoAlbumErrorConst.ErrorMessageList[errorCode];
            }
        }

        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// 解析対象のファイル名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 帳票の解像度
        /// </summary>
        public double Dpi { get; set; }

        #region フォーマットチェック
        /// <summary>
        /// エクセル帳票フォーマットチェック（帳票シート名指定）
        /// </summary>
        public virtual bool CheckFormat(string file, string reportSheet, string coverSheet, ref List<SheetAnalysisResultBook> result, bool checkDuplicate)
        {
            bool ret = true;

            // Resets the error state before each run; this also resets ErrorMessage through the
            // ErrorCode setter.
            ErrorCode = 0;

            try
            {
                // When opening fails, FileOpen has already set error 100 and the finally block
                // still runs, which is harmless because sl stays null.
                if (!FileOpen(file))
                {
                    return false;
                }

                // Only sheets whose names match reportSheet or coverSheet, ignoring case, are
                // analysed.
                ret = Analysis(reportSheet, coverSheet, checkDuplicate);

                // Hands back the same list object that this instance keeps, so a later call on
                // this instance clears and refills the list the caller received.
                result = sheetResult;
            }
            catch (Exception)
            {
                // An exception from Analysis has already set ErrorCode to 199 before it was
                // rethrown; here it becomes a plain false.
                return false;
            }
            finally
            {
                // Runs on every exit path, including the early return and the caught exception, so
                // the workbook is never left open after the call.
                FileClose();
            }

            return ret;
        }

        public virtual bool CheckFormat(string file, ref List<SheetAnalysisResultBook> result, bool checkDuplicate)
        {
            bool ret = true;

            ErrorCode = 0;

            try
            {
                if (!FileOpen(file))
                {
                    return false;
                }

                // Analyses every sheet in the workbook, with no name filter.
                ret = Analysis(checkDuplicate);

                result = sheetResult;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                FileClose();
            }

            return ret;
        }

        /// <summary>
        /// エクセルファイルオープン
        /// </summary>
        protected virtual bool FileOpen(string file)
        {
            try
            {
                // The constructor reads the whole workbook; a missing, locked or invalid file
                // throws and leads to the catch below.
                this.sl = new SLDocument(file);

                // FileName is copied into each sheet result and is passed on to
                // ExcelUtility.GetHeightWidth, which receives the path rather than the open
                // document.
                this.FileName = file;
            }
            catch (Exception)
            {
                ErrorCode = 100;
                // The file path is appended after the code's message, for example "<message for
                // 100>(C:\book.xlsx)".
                ErrorMessage = string.Format("{0}({1})", PhotoAlbumErrorConst.ErrorMessageList[ErrorCode], file);

                return false;
            }

            return true;
        }

        /// <summary>
        /// エクセルファイルクローズ
        /// </summary>
        protected virtual void FileClose()
        {
            if (sl != null)
            {
                sl.Dispose();
                sl = null;
            }
        }

        /// <summary>
        /// シート解析
        /// </summary>
        protected virtual bool AnalysisSheet(ref SheetAnalysisResultBook sheetAnalysisResult, bool checkDuplicate)
        {
            bool ret = true;

            Dictionary<SLCellPoint, SLCell> keywordCells = new Dictionary<SLCellPoint, SLCell>();

            // Reads the cells of the worksheet that the caller selected with SelectWorksheet just
            // before this call.
            Dictionary<SLCellPoint, SLCell> cells = sl.GetCells();

            List <SLMergeCell> mergeCells = new List<SLMergeCell>();

            mergeCells = sl.GetWorksheetMergeCells();

            // The result object is new in every Analysis overload, but clearing keeps repeated
            // calls on the same object from piling up keywords.
            sheetAnalysisResult.keywordList.Clear();
            sheetAnalysisResult.duplicationKeywordList.Clear();

            foreach (KeyValuePair<SLCellPoint, SLCell> cell in cells)
            {
                // Cells whose text is empty are skipped.
                string value = sl.GetCellValueAsString(cell.Key.RowIndex, cell.Key.ColumnIndex);

                if (value != string.Empty)
                {
                    // A non-null result means the text is a recognised keyword; null sends the
                    // text to the style check below.
                    PhotoAlbumKeywordInfo keyword = PhotoAlbumKeyword.CheckFormat(value);
                    if (keyword != null)
                    {
                        keyword.ColumnIndex = cell.Key.ColumnIndex;
                        keyword.RowIndex = cell.Key.RowIndex;

                        // Takes the first merged range that contains the keyword cell so its size
                        // can be recorded.
                        SLMergeCell mergeCell = mergeCells.Find(x => (keyword.ColumnIndex >= x.StartColumnIndex &&
                          keyword.ColumnIndex <= x.EndColumnIndex &&
                          keyword.RowIndex >= x.StartRowIndex &&
                          keyword.RowIndex <= x.EndRowIndex));

                        if (mergeCell != null)
                        {
                            // The size counts both ends of the range: a merge from column 2 to 4
                            // and row 5 to 6 gives ColumnWidth 3 and RowHeight 2, and a cell
                            // outside any merge gives 1 by 1.
                            keyword.ColumnWidth = mergeCell.EndColumnIndex - mergeCell.StartColumnIndex + 1;
                            keyword.RowHeight = mergeCell.EndRowIndex - mergeCell.StartRowIndex + 1;
                        }
                        else
                        {
                            keyword.ColumnWidth = 1;
                            keyword.RowHeight = 1;
                        }


                        // The first cell with a given text is always kept; only repeats of the
                        // same text reach the else branch.
                        if (sheetAnalysisResult.keywordList.Find(x => x.Text == value) == null)
                        {
                            sheetAnalysisResult.keywordList.Add(keyword);

                            if (keyword.Keyword == "PageEnd")
                            {
                                // The PageEnd cell's position becomes the sheet's last column and
                                // row, which later bound the width and height lookup in
                                // GetHeightWidth.
                                sheetAnalysisResult.ColumnIndexMax = keyword.ColumnIndex;
                                sheetAnalysisResult.RowIndexMax = keyword.RowIndex;
                            }
                        }
                        else
                        {
                            // A repeat of an indexed keyword is held back for the user's decision
                            // when checkDuplicate is true and is silently dropped when it is
                            // false; repeats of keywords without an index are always kept.
                            if (keyword.HasIndex == true)
                            {
                                if (checkDuplicate)
                                {
                                    sheetAnalysisResult.duplicationKeywordList.Add(keyword);
                                }
                            }
                            else
                            {
                                sheetAnalysisResult.keywordList.Add(keyword);
                            }
                        }
                    }
                    else
                    {
                        // Text that is not a valid keyword but looks like one is reported as error
                        // 105 with the offending text.
                        PhotoAlbumKeywordInfo styleKeyword = PhotoAlbumKeyword.CheckKeywordStyle(value);
                        if (styleKeyword != null)
                        {
                            // The entry is still added, so the empty-list check below does not
                            // also fire for this sheet.
                            sheetAnalysisResult.keywordList.Add(styleKeyword);

                            sheetAnalysisResult.ErrorCode = 105;
                            sheetAnalysisResult.ErrorKeyword = value;
                            sheetAnalysisResult.ErrorMessage = string.Format("{0}({1})", PhotoAlbumErrorConst.ErrorMessageList[sheetAnalysisResult.ErrorCode], sheetAnalysisResult.ErrorKeyword);

                            ErrorCode = sheetAnalysisResult.ErrorCode;
                            ErrorMessage = sheetAnalysisResult.ErrorMessage;

                            ret = false;

                            // Stops scanning at the first such cell, so any later cells on the
                            // sheet are not examined.
                            break;
                        }
                    }
                }
            }

            // No keywords on the sheet gives error 101; ErrorMessage is left as the setter's plain
            // text with no detail appended.
            if (sheetAnalysisResult.keywordList.Count == 0)
            {
                sheetAnalysisResult.ErrorCode = 101;
                ErrorCode = sheetAnalysisResult.ErrorCode;
                ret = false;
            }

            // The index, PageEnd and position checks run only when the scan succeeded; each of
            // them overwrites the previous error, so when several fail the last one is what gets
            // reported.
            if (ret == true)
            {
                // A positive value from CheckIndex is reported as error 103, with that value
                // appended to the message.
                int errorIndex = sheetAnalysisResult.CheckIndex();
                if (errorIndex > 0)
                {
                    sheetAnalysisResult.ErrorCode = 103;
                    sheetAnalysisResult.ErrorIndex = errorIndex;
                    sheetAnalysisResult.ErrorMessage = string.Format("{0}({1})", PhotoAlbumErrorConst.ErrorMessageList[sheetAnalysisResult.ErrorCode], errorIndex);
                    ErrorCode = sheetAnalysisResult.ErrorCode;
                    ErrorMessage = sheetAnalysisResult.ErrorMessage;

                    ret = false;
                }

                // A sheet without a PageEnd keyword gets error 104, with "#PageEnd#" appended to
                // the message.
                PhotoAlbumKeywordInfo pageEnd = sheetAnalysisResult.keywordList.Find(x => x.Keyword == "PageEnd");
                if (pageEnd == null)
                {
                    sheetAnalysisResult.ErrorCode = 104;
                    sheetAnalysisResult.ErrorMessage = string.Format("{0}({1})", PhotoAlbumErrorConst.ErrorMessageList[sheetAnalysisResult.ErrorCode], "#PageEnd#");
                    ErrorCode = sheetAnalysisResult.ErrorCode;
                    ErrorMessage = sheetAnalysisResult.ErrorMessage;

                    ret = false;
                }

                // CheckPos returns the keyword it rejects, and the 106 message names it next to
                // "#PageEnd#".
                PhotoAlbumKeywordInfo posError = sheetAnalysisResult.CheckPos();
                if (posError != null)
                {
                    string str = "#PageEnd#";
                    sheetAnalysisResult.ErrorCode = 106;
                    sheetAnalysisResult.ErrorMessage = string.Format("{0}({1},{2})", PhotoAlbumErrorConst.ErrorMessageList[sheetAnalysisResult.ErrorCode], str, posError.Text);
                    ErrorCode = sheetAnalysisResult.ErrorCode;
                    ErrorMessage = sheetAnalysisResult.ErrorMessage;

                    ret = false;
                }
            }

            // The duplicate prompt runs even when an earlier check has already failed, so the user
            // can be asked about a sheet that will be rejected anyway.
            if (checkDuplicate == true && sheetAnalysisResult.duplicationKeywordList.Count > 0)
            {
                string message = string.Format(DalroVik.Properties.Resources.msg_ConfDuplicateKeyword, sheetAnalysisResult.SheetName);
                string errorKeywords = "";

                message += "\n\n";

                foreach (PhotoAlbumKeywordInfo keyword in sheetAnalysisResult.duplicationKeywordList)
                {
                    // The dialog lists one duplicate per line, while errorKeywords joins them for
                    // the error text: duplicates "X" and "Y" give "X, Y".
                    message += keyword.Text + "\n";
                    if (!string.IsNullOrEmpty(errorKeywords))
                    {
                        errorKeywords += ", ";
                    }
                    errorKeywords += keyword.Text;
                }

                message += "\n" + DalroVik.Properties.Resources.msg_ConfSheetRead;

                // The modal dialog blocks the analysis until the user answers.
                if (MessageBox.Show(message, DalroVik.Properties.Resources.ApplicationTitle
                    , MessageBoxButtons.YesNo, MessageBoxIcon.None
                    ) == DialogResult.Yes)
                {
                    foreach (PhotoAlbumKeywordInfo keyword in sheetAnalysisResult.duplicationKeywordList)
                    {
                        // Yes accepts the duplicates by appending them after the keywords already
                        // collected, without changing ret.
                        sheetAnalysisResult.keywordList.Add(keyword);
                    }
                }
                else
                {
                    // No rejects the sheet with error 102, naming every duplicate in the message.
                    sheetAnalysisResult.ErrorCode = 102;
                    sheetAnalysisResult.ErrorKeyword = errorKeywords;
                    sheetAnalysisResult.ErrorMessage = string.Format("{0}({1})", PhotoAlbumErrorConst.ErrorMessageList[sheetAnalysisResult.ErrorCode], errorKeywords);

                    ErrorCode = sheetAnalysisResult.ErrorCode;
                    ErrorMessage = sheetAnalysisResult.ErrorMessage;

                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// エクセルファイル解析
        /// </summary>
        protected virtual bool Analysis(List<string> sheetName, bool checkDuplicate)
        {
            bool ret = true;

            try
            {
                // Reusing the instance replaces earlier results.
                sheetResult.Clear();

                List<string> sheets = sl.GetSheetNames();

                int pageNo = 0;

                foreach (string name in sheets)
                {
                    // Every sheet is selected and gets a result with its page number, but only
                    // sheets named in the list are analysed; the others keep an empty default
                    // result.
                    sl.SelectWorksheet(name);

                    SheetAnalysisResultBook sheetAnalysisResult = new SheetAnalysisResultBook();

                    sheetAnalysisResult.PageNo = pageNo;
                    sheetAnalysisResult.SheetName = name;
                    sheetAnalysisResult.FileName = this.FileName;

                    sheetResult.Add(sheetAnalysisResult);

                    pageNo++;

                    // Names are compared without regard to case.
                    if (sheetName.Find(x => string.Compare(x, name, true) == 0) != null)
                    {
                        bool retSheet = AnalysisSheet(ref sheetAnalysisResult, checkDuplicate);

                        if (retSheet == true)
                        {
                            ExcelUtility.GetHeightWidth(this.FileName, name, sheetAnalysisResult.ColumnIndexMax,
                                ref sheetAnalysisResult.ColumnWidth, ref sheetAnalysisResult.ColumnWidthStr,
                                sheetAnalysisResult.RowIndexMax, ref sheetAnalysisResult.RowHeight,
                                this.Dpi);
                        }

                        // A failing sheet makes the method return false but does not stop the
                        // loop, so later listed sheets are still analysed.
                        if (retSheet == false)
                        {
                            ret = retSheet;
                        }
                    }
                }
            }
            catch (Exception)
            {
                ErrorCode = 199;
                // Sets 199 and rethrows; the public callers catch the exception and return false,
                // so 199 stays as the reported code.
                throw;
            }

            return ret;
        }

        /// <summary>
        /// エクセルファイル解析
        /// </summary>
        protected virtual bool Analysis(string sheetName, bool checkDuplicate)
        {
            // Starts as false, so a workbook with no sheet of that name returns false without
            // setting any error code.
            bool ret = false;

            try
            {
                sheetResult.Clear();

                List<string> sheets = sl.GetSheetNames();

                int pageNo = 0;

                foreach (string name in sheets)
                {
                    // Unlike the other overloads this comparison is case-sensitive, and the first
                    // matching sheet ends the loop, so at most one result is produced and its
                    // PageNo is 0.
                    if (sheetName == name)
                    {
                        sl.SelectWorksheet(name);

                        SheetAnalysisResultBook sheetAnalysisResult = new SheetAnalysisResultBook();

                        sheetAnalysisResult.PageNo = pageNo;
                        sheetAnalysisResult.SheetName = name;
                        sheetAnalysisResult.FileName = this.FileName;

                        sheetResult.Add(sheetAnalysisResult);

                        pageNo++;

                        ret = AnalysisSheet(ref sheetAnalysisResult, checkDuplicate);

                        if (ret == false)
                        {
                            break;
                        }
                        else
                        {
                            // sheetName equals name at this point, so the same sheet is measured.
                            ExcelUtility.GetHeightWidth(
                                this.FileName, 
                                sheetName, 
                                sheetAnalysisResult.ColumnIndexMax,
                                ref sheetAnalysisResult.ColumnWidth, 
                                ref sheetAnalysisResult.ColumnWidthStr,
                                sheetAnalysisResult.RowIndexMax, 
                                ref sheetAnalysisResult.RowHeight,
                                this.Dpi);
                        }

                        break;
                    }
                }
            }
            catch (Exception)
            {
                ErrorCode = 199;
                throw;
            }

            return ret;
        }

        /// <summary>
        /// エクセルファイル解析（帳票シート名指定）
        /// </summary>
        protected virtual bool Analysis(string reportSheet, string coverSheet, bool checkDuplicate)
        {
            bool ret = true;

            try
            {
                sheetResult.Clear();

                List<string> sheets = sl.GetSheetNames();

                int pageNo = 0;

                foreach (string name in sheets)
                {
                    // Matches either name regardless of case, and page numbers count only the
                    // matched sheets, so the first match gets 0 and the next 1.
                    if ((string.Compare(name, reportSheet, true) == 0) ||
                        (string.Compare(name, coverSheet, true) == 0))
                    {
                        bool retSheet = true;

                        sl.SelectWorksheet(name);

                        SheetAnalysisResultBook sheetAnalysisResult = new SheetAnalysisResultBook();

                        sheetAnalysisResult.PageNo = pageNo;
                        sheetAnalysisResult.SheetName = name;
                        sheetAnalysisResult.FileName = this.FileName;

                        sheetResult.Add(sheetAnalysisResult);

                        pageNo++;

                        retSheet = AnalysisSheet(ref sheetAnalysisResult, checkDuplicate);

                        if (retSheet == true)
                        {
                            ExcelUtility.GetHeightWidth(this.FileName, name, sheetAnalysisResult.ColumnIndexMax,
                                ref sheetAnalysisResult.ColumnWidth, ref sheetAnalysisResult.ColumnWidthStr,
                                sheetAnalysisResult.RowIndexMax, ref sheetAnalysisResult.RowHeight,
                                this.Dpi);
                        }
                        else
                        {
                            // A failing sheet makes the method return false but does not stop the
                            // loop.
                            ret = retSheet;
                        }
                    }
                }
            }
            catch (Exception)
            {
                ErrorCode = 199;
                throw;
            }

            return ret;
        }

        /// <summary>
        /// エクセルファイル解析（シート指定指定なし）
        /// </summary>
        private bool Analysis(bool checkDuplicate)
        {
            bool ret = true;

            try
            {
                sheetResult.Clear();

                List<string> sheets = sl.GetSheetNames();

                int pageNo = 0;

                // Every sheet is analysed in workbook order, with PageNo following that order from
                // 0.
                foreach (string name in sheets)
                {
                    bool retSheet = true;

                    sl.SelectWorksheet(name);

                    SheetAnalysisResultBook sheetAnalysisResult = new SheetAnalysisResultBook();

                    sheetAnalysisResult.PageNo = pageNo;
                    sheetAnalysisResult.SheetName = name;
                    sheetAnalysisResult.FileName = this.FileName;

                    sheetResult.Add(sheetAnalysisResult);

                    pageNo++;

                    retSheet = AnalysisSheet(ref sheetAnalysisResult, checkDuplicate);

                    if (retSheet == true)
                    {
                         ExcelUtility.GetHeightWidth(this.FileName, name, sheetAnalysisResult.ColumnIndexMax,
                                ref sheetAnalysisResult.ColumnWidth, ref sheetAnalysisResult.ColumnWidthStr,
                                sheetAnalysisResult.RowIndexMax, ref sheetAnalysisResult.RowHeight,
                                this.Dpi);
                    }
                    else
                    {
                        // Any failing sheet makes the method return false, while the remaining
                        // sheets are still analysed and measured.
                        ret = retSheet;
                    }
                }
            }
            catch (Exception)
            {
                ErrorCode = 199;
                throw;
            }

            return ret;
        }

        /// <summary>
        /// エクセルファイル解析
        /// </summary>
        public virtual bool FormatAnalysis(string file, string sheet, bool checkDuplicate)
        {
            // Analyses one named sheet without handing the results back through a parameter; they
            // remain readable in sheetResult after the file is closed.
            bool ret = true;

            ErrorCode = 0;

            try
            {
                if (!FileOpen(file))
                {
                    return false;
                }

                // Uses the case-sensitive single-sheet overload, so a sheet name that differs only
                // in case yields false with ErrorCode left at 0.
                ret = Analysis(sheet, checkDuplicate);
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                FileClose();
            }

            return ret;
        }
        #endregion
    }
}
