/*
 * Drives PowerPoint through COM to save a presentation in the OpenXML presentation format, to
 * export it to PDF, or to read the installed version. Each conversion starts its own PowerPoint
 * instance with alerts off. It opens the source read-only, untitled and without a window, then
 * does its one operation. Afterwards it closes and releases the document, releases the
 * Presentations collection, and quits and releases the application, in that order. The result is a
 * bool plus the static ErrorCode, which each conversion resets first. ErrorCode is shared by both
 * methods, so it reflects only the most recent call.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using Marshal = Utility.ComMarshal; // COM activation and release that also run under Mono (see ComMarshal)
using DalroVik.Properties;

namespace Utility
{
    /// <summary>
    /// PowerPoint処理ユーティリティ
    /// </summary>
    public static class PowerPointUtility
    {
        /// <summary>
        /// 終了コード:無し
        /// </summary>
        public const int NoError = 0;
        /// <summary>
        /// 終了コード:PowerPoint無し
        /// </summary>
        public const int ErrorCode_NoPowerPoint = 1;
        /// <summary>
        /// 終了コード:PowerPointファイルオープンエラー
        /// </summary>
        public const int ErrorCode_NoOpen = 2;
        /// <summary>
        /// 終了コード:PowerPointファイル保存エラー
        /// </summary>
        public const int ErrorCode_NoSave = 3;
        /// <summary>
        /// 終了コード:PDF解釈エラー
        /// </summary>
        public const int ErrorCode_FailExportAsPDF = 4;

        /// <summary>
        /// PowerPointの各バージョン
        /// </summary>
        public const double PowerPointVertion_2003 = 11.0;
        /// <summary>
        /// Major version numbers in the form GetVertion parses from the Version property; a Version
        /// string of "14.0" compares equal to PowerPointVertion_2010.
        /// </summary>
        public const double PowerPointVertion_2007 = 12.0;
        public const double PowerPointVertion_2010 = 14.0;

        /// <summary>
        /// 終了コード(保持しない)
        /// </summary>
        public static int ErrorCode { get; set; }

        /// <summary>
        /// PowerPointのバージョンを取得する。
        /// </summary>
        /// <returns></returns>
        public static double GetVertion()
        {
            // Returns 0 when CreateInstance yields null and -1 when any step throws, including a
            // Version string that double.Parse rejects.
            try
            {
                object powerPoint = Activator.CreateInstance(ComMarshal.GetTypeFromProgID("PowerPoint.Application"));
                // Version is read late-bound through reflection on the created object, and its
                // string form is parsed as a double.
                if (powerPoint == null) return 0;
                else return double.Parse(powerPoint.GetType().InvokeMember("Version", BindingFlags.GetProperty, null, powerPoint, null).ToString());
            }
            catch (Exception ex)
            {
                return -1;
            }
        }

        /// <summary>
        /// PowerPoint97-2003からPowerPointへ変換する
        /// </summary>
        /// <param name="srcFile">変換元ファイル</param>
        /// <param name="dstFile">変換先ファイル</param>
        /// <returns>成否</returns>
        public static bool ConvPptx(string srcFile, string dstFile)
        {
            // Declared outside the try so the outer finally can quit and release the application
            // whichever stage failed.
            Application oWord = null;
            ErrorCode = NoError;

            // The codes are layered. This outer catch (1) gets only failures before the inner try:
            // finding the type, creating the application, setting DisplayAlerts, reading
            // Presentations. The inner catch (2) gets Open failures and anything the document
            // cleanup throws. A save failure (3) is caught where it happens, so the document is
            // still closed. NoError + 3 equals ErrorCode_NoSave, and likewise for the other codes.
            try
            {
                //PowerPointオブジェクトをCOM呼出し
                Type comType = ComMarshal.GetTypeFromCLSID(new Guid("91493441-5A91-11CF-8700-00AA0060263B"));
                oWord = (Application)Activator.CreateInstance(comType);

                //アラートを非表示にする
                oWord.DisplayAlerts = PpAlertLevel.ppAlertsNone;

                //PowerPointのDocumentsコレクション取得
                Presentations currentPresentations = oWord.Presentations;
                try
                {
                    //ファイルを開く
                    Presentation doc = currentPresentations.Open(srcFile, MsoTriState.msoTrue, MsoTriState.msoTrue, MsoTriState.msoFalse);
                    try
                    {
                        //対象ファイルの変換
                        try
                        {
                            // If SaveAs throws, ErrorCode becomes 3 and control goes on to the
                            // finally below, which still closes the document.
                            doc.SaveAs(dstFile, PpSaveAsFileType.ppSaveAsOpenXMLPresentation, MsoTriState.msoTriStateMixed);
                        }
                        catch (Exception ex)
                        {
                            ErrorCode = NoError + 3;//ファイル保存エラー
                        }
                    }
                    finally
                    {
                        // ReleaseComObject runs even when Close throws. A Close failure then
                        // reaches the open-error catch and turns the code into 2, even after a
                        // save error.
                        if (doc != null)
                        {
                            try
                            {
                                doc.Close();//ファイルクローズ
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
                    ErrorCode = NoError + 2;//ファイルオープンエラー
                }
                finally
                {
                    // The collection is released after the document and before the application
                    // quits.
                    if (currentPresentations != null)
                    {
                        //COMオブジェクトの参照カウントを解放する
                        Marshal.ReleaseComObject(currentPresentations);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached only by exceptions thrown before the inner try, because the inner catch
                // takes everything after it.
                ErrorCode = NoError + 1;//no PowerPoint
            }
            finally
            {
                if (oWord != null)
                {
                    try
                    {
                        // The release runs even if Quit throws. An exception from Quit then leaves
                        // the method instead of a bool being returned.
                        oWord.Quit();//PowerPointを閉じる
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
            // Success means only that ErrorCode is still NoError; callers read ErrorCode to learn
            // which stage failed.
            return true;
        }

        /// <summary>
        /// PowerPointからPDFへ変換する
        /// </summary>
        /// <param name="srcFile">変換元ファイル</param>
        /// <param name="dstFile">変換先ファイル</param>
        /// <returns>成否</returns>
        public static bool OutputPdf(string srcFile, string dstFile)
        {
            // Same structure and error codes as ConvPptx; only the operation on the opened
            // document differs.
            Application oWord = null;
            ErrorCode = NoError;

            try
            {
                //PowerPointオブジェクトをCOM呼出し
                Type comType = ComMarshal.GetTypeFromCLSID(new Guid("91493441-5A91-11CF-8700-00AA0060263B"));
                oWord = (Application)Activator.CreateInstance(comType);

                //アラートを非表示にする
                oWord.DisplayAlerts = PpAlertLevel.ppAlertsNone;

                //PowerPointのDocumentsコレクション取得
                Presentations currentPresentations = oWord.Presentations;
                try
                {
                    //ファイルを開く
                    Presentation doc = currentPresentations.Open(srcFile, MsoTriState.msoTrue, MsoTriState.msoTrue, MsoTriState.msoFalse);
                    try
                    {
                        //PDF変換
                        try
                        {
                            // Exports all slides as PDF with screen intent, without frames or
                            // hidden slides.
                            doc.ExportAsFixedFormat(dstFile, PpFixedFormatType.ppFixedFormatTypePDF, PpFixedFormatIntent.ppFixedFormatIntentScreen, MsoTriState.msoFalse, PpPrintHandoutOrder.ppPrintHandoutVerticalFirst, PpPrintOutputType.ppPrintOutputSlides, MsoTriState.msoFalse, null, PpPrintRangeType.ppPrintAll, "", false, true, true, true, false, Type.Missing);
                        }
                        catch (Exception ex)
                        {
                            // The export failure is recorded as 4 (ErrorCode_FailExportAsPDF), and
                            // the finally below still closes the document.
                            ErrorCode = NoError + 4;//pdf conv error
                        }
                    }
                    finally
                    {
                        if (doc != null)
                        {
                            try
                            {
                                doc.Close();//ファイルクローズ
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
                    if (currentPresentations != null)
                    {
                        //COMオブジェクトの参照カウントを解放する
                        Marshal.ReleaseComObject(currentPresentations);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only failures before the inner try reach this code.
                ErrorCode = NoError + 1;//no PowerPoint
            }
            finally
            {
                if (oWord != null)
                {
                    try
                    {
                        // An exception from Quit still releases the object, then propagates out of
                        // OutputPdf.
                        oWord.Quit();//PowerPointを閉じる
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
