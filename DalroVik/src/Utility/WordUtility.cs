/*
 * Drives Word through COM to save a document in the Word XML document format, to export it to PDF,
 * or to read the installed version. Each conversion starts its own Word instance, hidden and with
 * alerts off. It opens the source read-only and does its one operation. It then closes the
 * document without saving, releases the document and the Documents collection, and quits and
 * releases the application. The outcome is a bool plus the static ErrorCode, which each conversion
 * resets first. ErrorCode is shared by both methods, so it holds only the latest call's stage
 * code. GetVertion also quits the Word instance it starts.
 */
using System;
using System.Drawing.Imaging;
using System.Reflection;

using Microsoft.Office.Interop.Word;
using DalroVik.Properties;
using System.Runtime.InteropServices;
using Marshal = Utility.ComMarshal; // COM activation and release that also run under Mono (see ComMarshal)

namespace Utility
{
    /// <summary>
    /// Word処理ユーティリティ
    /// </summary>
    public static class WordUtility
    {
        /// <summary>
        /// 終了コード:無し
        /// </summary>
        public const int NoError = 0;
        /// <summary>
        /// 終了コード:Wordなし
        /// </summary>
        public const int ErrorCode_NoWord = 1;
        /// <summary>
        /// 終了コード:Wordファイルオープンエラー
        /// </summary>
        public const int ErrorCode_NoOpen = 2;
        /// <summary>
        /// 終了コード:Wordファイル保存エラー
        /// </summary>
        public const int ErrorCode_NoSave = 3;
        /// <summary>
        /// 終了コード:PDF解釈エラー
        /// </summary>
        public const int ErrorCode_FailExportAsPDF = 4;

        /// <summary>
        /// Wordの各バージョン
        /// </summary>
        public const double WordVertion_2003 = 11.0;
        /// <summary>
        /// Major version numbers in the form GetVertion parses from the Version property; "12.0"
        /// compares equal to WordVertion_2007.
        /// </summary>
        public const double WordVertion_2007 = 12.0;
        public const double WordVertion_2010 = 14.0;

        /// <summary>
        /// 終了コード(保持しない)
        /// </summary>
        public static int ErrorCode { get; set; }

        /// <summary>
        /// Wordのバージョンを取得する。
        /// </summary>
        /// <returns></returns>
        public static double GetVertion()
        {
            // Stays 0.0 until the Version string has been parsed.
            double result = 0.0;
            try
            {
                // Created and used late-bound through reflection, so only the ProgID is needed and
                // no typed interop object.
                object word = Activator.CreateInstance(ComMarshal.GetTypeFromProgID("Word.Application"));
                // The finally quits Word whether the version read succeeded or threw. After a
                // parse failure, Word is still ended before the outer catch returns -1.
                try
                {
                    if (word == null) return 0;
                    else result = double.Parse(word.GetType().InvokeMember("Version", BindingFlags.GetProperty, null, word, null).ToString());
                }
                finally
                {
                    //インスタンス開放
                    object wordApp = word.GetType().InvokeMember("Application", BindingFlags.GetProperty, null, word, null);
                    // Three Type.Missing arguments leave Quit's optional save, format and routing
                    // parameters at Word's defaults.
                    wordApp.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, wordApp, new object[] { Type.Missing, Type.Missing, Type.Missing });
                }

                return result;
            }
            catch (Exception ex)
            {
                return -1;
            }
        }

        /// <summary>
        /// Word97-2003からWordへ変換する
        /// </summary>
        /// <param name="srcFile">変換元ファイル</param>
        /// <param name="dstFile">変換先ファイル</param>
        /// <returns>成否</returns>
        public static bool ConvDocx(string srcFile, string dstFile)
        {
            // Declared outside the try so the outer finally can quit and release Word after a
            // failure at any stage.
            Application oWord = null;
            ErrorCode = NoError;

            // Type.Missing stands for an omitted optional argument. The interop methods take every
            // argument by ref, so this one object fills every argument left at its default.
            object unusedFormat = Type.Missing;
            // Passed as Open's third argument, which is ReadOnly, so the source is opened
            // read-only.
            object originalFormat = true;

            // The codes are layered. This outer catch (1) gets only failures up to reading
            // Documents. The inner catch (2) gets Open failures and anything the document cleanup
            // throws. A save failure (3) is caught in place, so the document is still closed.
            // NoError + 2 equals ErrorCode_NoOpen, and likewise for the other codes.
            try
            {
                //WordオブジェクトをCOM呼出し
                Type comType = ComMarshal.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046"));
                oWord = (Application)Activator.CreateInstance(comType);

                //Wordを非表示にする
                oWord.Visible = false;

                //アラートを非表示にする
                oWord.DisplayAlerts = WdAlertLevel.wdAlertsNone;

                //Wordのオペレーションコレクションインターフェースを取得する
                Documents currentDocuments = oWord.Documents;
                try
                {
                    //ファイルを開く
                    object filePath = srcFile;
                    // The source path is boxed into an object because Open takes it by ref; every
                    // other argument uses Word's default.
                    Document doc = currentDocuments.Open(
                        ref filePath, //引数にファイルのパスを与える
                        ref unusedFormat, //未使用分
                        ref originalFormat,
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat  //NumsAsBullets
                        );
                    try
                    {
                        //対象ファイルの変換
                        try
                        {
                            // Path and format are boxed for the same by-ref reason;
                            // wdFormatXMLDocument selects the XML document format.
                            object dstPath = dstFile;
                            object saveFormat = WdSaveFormat.wdFormatXMLDocument;
                            doc.SaveAs(ref dstPath,
                                ref saveFormat,
                                ref unusedFormat, //未使用分
                                ref unusedFormat, //未使用分
                                ref unusedFormat, //未使用分
                                ref unusedFormat, //未使用分
                                ref unusedFormat, //未使用分
                                ref unusedFormat, //未使用分
                                ref unusedFormat, //未使用分
                                ref unusedFormat, //未使用分
                                ref unusedFormat, //未使用分
                                ref unusedFormat, //未使用分
                                ref unusedFormat, //未使用分
                                ref unusedFormat, //未使用分
                                ref unusedFormat, //未使用分
                                ref unusedFormat); //未使用分
                        }
                        catch (Exception ex)
                        {
                            // The save failure is recorded here, and the finally below still
                            // closes the document.
                            ErrorCode = NoError + 3;//ファイル保存エラー
                        }
                    }
                    finally
                    {
                        if (doc != null)
                        {
                            try
                            {
                                // The document is closed without saving, so nothing more is
                                // written after SaveAs and no save prompt can appear.
                                object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
                                object originalFormatType = WdOriginalFormat.wdOriginalDocumentFormat;
                                object routeDocument = false;
                                doc.Close(ref saveChanges, ref originalFormatType, ref routeDocument);//ファイルクローズ
                            }
                            finally
                            {
                                // Runs even if Close throws. A Close failure then reaches the
                                // open-error catch and turns an earlier 3 into 2.
                                Marshal.ReleaseComObject(doc);//COMオブジェクトの参照カウントを解放する
                            }
                        }
                    }
                }
                catch(System.Exception ex)
                {
                    // Catches Open failures and any exception from the document cleanup above.
                    ErrorCode = NoError + 2;//ファイルオープンエラー
                }
                finally
                {
                    // The collection is released after the document and before Word quits.
                    if (currentDocuments != null)
                    {
                        //COMオブジェクトの参照カウントを解放する
                        Marshal.ReleaseComObject(currentDocuments);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Reached only by exceptions thrown before the inner try, such as a failed
                // CreateInstance.
                ErrorCode = NoError + 1;//no Word
            }
            finally
            {
                if (oWord != null)
                {
                    try
                    {
                        // The release runs even if Quit throws. An exception from Quit then leaves
                        // ConvDocx instead of a bool being returned.
                        oWord.Quit(ref unusedFormat, ref unusedFormat, ref unusedFormat);//wordを閉じる
                    }
                    finally
                    {
                        //COMオブジェクトの参照カウントを解放する
                        Marshal.ReleaseComObject(oWord);
                    }
                }
            }

            //成否を返す
            if (ErrorCode != NoError) return false;
            // True exactly when no stage set an error code.
            return true;
        }

        /// <summary>
        /// WordからPDFへ変換する
        /// </summary>
        /// <param name="srcFile">変換元ファイル</param>
        /// <param name="dstFile">変換先ファイル</param>
        /// <returns>成否</returns>
        public static bool OutputPdf(string srcFile, string dstFile)
        {
            // Same structure and stage codes as ConvDocx; only the operation on the opened
            // document differs.
            Application oWord = null;
            ErrorCode = NoError;

            object unusedFormat = Type.Missing;
            object originalFormat = true;

            try
            {
                //Wordオブジェクトをインスタンス化
                Type comType = ComMarshal.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046"));
                oWord = (Application)Activator.CreateInstance(comType);

                //Wordを非表示にする
                oWord.Visible = false;

                //アラートを非表示にする
                oWord.DisplayAlerts = WdAlertLevel.wdAlertsNone;

                //Wordのオペレーションコレクションインターフェースを取得する
                Documents currentDocuments = oWord.Documents;
                try
                {
                    //ファイルを開く
                    object filePath = srcFile;
                    Document doc = currentDocuments.Open(
                        ref filePath, //引数にファイルのパスを与える
                        ref unusedFormat, //未使用分
                        ref originalFormat,
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat, //未使用分
                        ref unusedFormat  //NumsAsBullets
                        );
                    try
                    {
                        //PDF変換
                        try
                        {
                            // Exports the whole document, optimized for screen, with markup and
                            // Word bookmarks, and doesn't open the PDF afterwards. The From and To
                            // pages are 0 because the range is the whole document.
                            doc.ExportAsFixedFormat(dstFile,
                                WdExportFormat.wdExportFormatPDF,
                                false,
                                WdExportOptimizeFor.wdExportOptimizeForOnScreen,
                                WdExportRange.wdExportAllDocument,
                                0, 0,
                                WdExportItem.wdExportDocumentWithMarkup,
                                true,
                                true,
                                WdExportCreateBookmarks.wdExportCreateWordBookmarks,
                                true,
                                true,
                                false,
                                ref unusedFormat
                            );
                        }
                        catch (Exception ex)
                        {
                            // Recorded as 4 (ErrorCode_FailExportAsPDF); the finally below still
                            // closes the document.
                            ErrorCode = NoError + 4;//pdf conv error
                        }
                    }
                    finally
                    {
                        if (doc != null)
                        {
                            try
                            {
                                object saveChanges = WdSaveOptions.wdDoNotSaveChanges;
                                object originalFormatType = WdOriginalFormat.wdOriginalDocumentFormat;
                                object routeDocument = false;
                                // Closing without saving leaves the source file untouched after
                                // the export.
                                doc.Close(ref saveChanges, ref originalFormatType, ref routeDocument);//ファイルクローズ
                            }
                            finally
                            {
                                Marshal.ReleaseComObject(doc);//COMオブジェクトの参照カウントを解放する
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A Close failure in the cleanup above also lands here, replacing an earlier 4
                    // with 2.
                    ErrorCode = NoError + 2;//ファイルオープンエラー
                }
                finally
                {
                    if (currentDocuments != null)
                    {
                        //COMオブジェクトの参照カウントを解放する
                        Marshal.ReleaseComObject(currentDocuments);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only failures before the inner try, such as creating Word or reading Documents,
                // reach this code.
                ErrorCode = NoError + 1;//no Word
            }
            finally
            {
                if (oWord != null)
                {
                    try
                    {
                        // An exception from Quit still releases the object, then propagates out of
                        // OutputPdf.
                        oWord.Quit(ref unusedFormat, ref unusedFormat, ref unusedFormat);//wordを閉じる
                    }
                    finally
                    {
                        //COMオブジェクトの参照カウントを解放する
                        Marshal.ReleaseComObject(oWord);
                    }
                }
            }

            //成否を返す
            if (ErrorCode != NoError) return false;
            // Callers read ErrorCode to tell which stage failed.
            return true;
        }
    }
}
