/*
 * Holds one Excel automation instance in static fields behind a lazily created singleton. The
 * first read of instance runs the private constructor. The constructor checks that the
 * Excel.Application ProgID resolves, creates the COM object from a fixed CLSID and reads its
 * Application property. If Excel is missing, instance stays null; any other startup failure
 * becomes an exception carrying a resource message. Close quits Excel and releases the COM
 * reference but keeps the singleton, so excel() returns null after it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Marshal = Utility.ComMarshal; // COM activation and release that also run under Mono (see ComMarshal)

namespace Utility
{
    /// <summary>
    /// Excelファイル操作制御クラス
    /// </summary>
    public class ExcelManagement
    {
        /// <summary>
        /// シングルトン用変数
        /// </summary>
        private static ExcelManagement myInstance;
        /// <summary>
        /// Excelアプリケーションクラスのインスタンス
        /// </summary>
        private static Microsoft.Office.Interop.Excel.Application myOwnExcelApp;

        /// <summary>
        /// Excelファイル操作制御クラスコンストラクタ
        /// </summary>
        private ExcelManagement()
        {
            // The ProgID lookup only tests that Excel is registered; the object itself is created
            // from the CLSID below.
            if (ComMarshal.GetTypeFromProgID("Excel.Application") != null)
            {
                try
                {
                    Type type = Marshal.GetTypeFromCLSID(
                    new Guid("00024500-0000-0000-C000-000000000046"));
                    myOwnExcelApp = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(type);
                    //Excelを起動しておく
                    object startedApp = myOwnExcelApp.Application;
                }
                catch (Exception)
                {
                    // Clears the static field so no half-created application is kept, then
                    // rethrows to the instance getter.
                    myOwnExcelApp = null;
                    throw;
                }
            }
            else
            {
                // This is the one exception type the instance getter swallows, so an absent Excel
                // gives a null instance rather than an error.
                throw new InvalidComObjectException("not install Excel");
            }
        }

        /// <summary>
        /// Excelファイル操作制御クラスシングルトン用インスタンス
        /// </summary>
        public static ExcelManagement instance
        {
            get
            {
                if (myInstance == null)
                {
                    try
                    {
                        myInstance = new ExcelManagement();
                    }
                    catch (InvalidComObjectException)
                    {
                        //no instance Excel
                    }
                    catch (Exception)
                    {
                        throw new Exception(DalroVik.Properties.Resources.err_Startup_ExcelStartUpNG);
                    }
                }
                // Null when Excel isn't registered; myInstance then stays null, so every later
                // read repeats the check and the creation attempt.
                return myInstance;
            }
        }

        /// <summary>
        /// Excelアプリケーションインスタンス返却
        /// </summary>
        public Microsoft.Office.Interop.Excel.Application excel()
        {
            return myOwnExcelApp;
        }

        /// <summary>
        /// リソースの開放
        /// </summary>
        public void Close()
        {
            if (myOwnExcelApp != null)
            {
                myOwnExcelApp.Quit();
                //COMオブジェクトの参照カウントを解放する
                Marshal.ReleaseComObject(myOwnExcelApp);
                myOwnExcelApp = null;
            }
        }
    }
}
