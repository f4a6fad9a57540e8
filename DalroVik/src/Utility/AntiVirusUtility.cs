/*
 * Lists installed antivirus products through WMI, tests whether a product-state value counts as
 * enabled, and checks one file through the IAttachmentExecute COM interface. The dictionary values
 * from GetAntiVirus are the inputs IsEnable expects. Scan stands apart: it creates the COM object,
 * passes it the path, calls Save and maps the returned HRESULT to a ScanResult, releasing the
 * object on every exit.
 */
using System;
using System.Runtime.InteropServices;
using Marshal = Utility.ComMarshal; // COM activation and release that also run under Mono (see ComMarshal)
using System.Collections.Generic;
using System.Security.Permissions;     //★全般的なインポート項目
using System.Security.AccessControl;   //★フォルダ（ディレクトリ）アクセス許可設定用
using System.Management;   			   //★WMI用
using System.Windows.Forms;


namespace Utility {
    public static partial class AntiVirusUtility {


        public static Dictionary<String, uint> GetAntiVirus() {
            
            Dictionary<String, uint> outputAntiVirus = new Dictionary<string, uint>();
            ManagementObjectSearcher myAntiVirus =
                    new ManagementObjectSearcher(@"\\.\ROOT\SecurityCenter2", "Select * from AntiVirusProduct");
            foreach (ManagementObject instance in myAntiVirus.Get()) {
                // Dictionary.Add throws ArgumentException when two products report the same
                // displayName; the casts assume a string name and a uint state.
                outputAntiVirus.Add((string)instance["displayName"], (uint)instance["productState"]);
            } 

            return outputAntiVirus;      
        }

        public static Boolean IsEnable(uint state) {
            
            Boolean getFlag = false;
            // Formats at least six uppercase hex digits and takes the third and fourth: 0x041000
            // gives "041000" and the slice "10", so the result is true; 0x040100 gives "01", so
            // false. A value above 0xFFFFFF yields more digits, and the slice is still taken at
            // the same positions.
            string HEXState = string.Format("{0:X6}", state).Substring(2, 2);
            // Only "11" and "10" set the flag; every other pair leaves it false.
            switch (HEXState) {
                case "11":
                    getFlag = true;
                    break;
                case "10":
                    getFlag = true;
                    break;
                case "01":
                    break;
                default:
                    break;
            }

        return getFlag;

        }


        /// <summary>
        /// スキャンの結果
        /// </summary>
        [ComVisible(false)]
        public enum ScanResult {
            /// <summary>
            /// ウィルスなし
            /// </summary>
            VirusNotFound,
            /// <summary>
            /// ウィルスあり
            /// </summary>
            VirusFound,
            /// <summary>
            /// ファイルが存在しない
            /// </summary>
            FileNotExist,
        }

        #region 反射的なもの
        /// <summary>
        /// A ComImport interface binds its methods to vtable slots in declaration order, so members
        /// must not be reordered, inserted or removed.
        /// </summary>
        [ComImport]
        [ComVisible(false)]
        [Guid("73db1241-1e85-4581-8e4f-a81e1d0f8c57")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IAttachmentExecute {
            int SetClientTitle(string pszTitle);

            void SetClientGuid(ref Guid guid);

            void SetLocalPath(string pszLocalPath);

            void SetFileName(string pszFileName);

            int SetSource(string pszSource);

            int SetReferrer(string pszReferrer);

            int CheckPolicy();

            int Prompt(IntPtr hwnd,
                ATTACHMENT_PROMPT prompt,
                out ATTACHMENT_ACTION paction);

            /// <summary>
            /// PreserveSig makes Save hand back the raw HRESULT as an int, which Scan switches on;
            /// for the other methods, interop throws a COMException on a failing HRESULT.
            /// </summary>
            [PreserveSig()]
            int Save();

            int Execute(IntPtr hwnd,
                string pszVerb,
                ref IntPtr phProcess);

            int SaveWithUI(IntPtr hwnd);

            int ClearClientState();
        }
        [ComVisible(false)]
        public enum ATTACHMENT_ACTION {
            ATTACHMENT_ACTION_CANCEL = 0,
            ATTACHMENT_ACTION_SAVE = 1,
            ATTACHMENT_ACTION_EXEC = 2
        }

        [ComVisible(false)]
        public enum ATTACHMENT_PROMPT {
            ATTACHMENT_PROMPT_NONE = 0,
            ATTACHMENT_PROMPT_SAVE = 0x1,
            ATTACHMENT_PROMPT_EXEC = 0x2,
            /// <summary>
            /// The union of SAVE and EXEC: 0x1 | 0x2.
            /// </summary>
            ATTACHMENT_PROMPT_EXEC_OR_SAVE = 0x3
        }

        /// <summary>
        /// Held as uint so that HRESULTs with the high bit set, which are negative as an int, can
        /// be written as positive literals.
        /// </summary>
        [ComVisible(false)]
        private enum HResult : uint {
            S_OK = 0x00000000,
            S_FALSE = 0x00000001,
            ERROR_FILE_NOT_FOUND = 2147942402,
            INET_E_SECURITY_PROBLEM = 2148270094,
        }
        #endregion


        /// <summary>
        /// 添付ファイルマネージャーを使用して、ウィルスをスキャンする
        /// </summary>
        public static ScanResult Scan(string file) {

            AttachmentServices moniker = new AttachmentServices();
            IAttachmentExecute monikerClient = (IAttachmentExecute)(object)moniker;

            try {
                int result;

                Guid clientGuid = Guid.NewGuid();
                monikerClient.SetClientGuid(ref clientGuid);
                monikerClient.SetFileName(file);
                monikerClient.SetLocalPath(file);

                result = monikerClient.Save();
                Console.WriteLine(result);
                // Casting through uint keeps the bits: a Save result of -2147024894 becomes
                // 2147942402 and matches ERROR_FILE_NOT_FOUND. S_FALSE and any unlisted code fall
                // to the default branch and are thrown.
                switch ((HResult)(uint)result) {
                    case HResult.S_OK:
                        return ScanResult.VirusNotFound;
                    case HResult.ERROR_FILE_NOT_FOUND:
                        return ScanResult.FileNotExist;
                    case HResult.INET_E_SECURITY_PROBLEM:
                        return ScanResult.VirusFound;
                    default:
                        throw new COMException("unexpected exception.", result);
                }
            
            } finally {
                // Runs after every return and after the thrown COMException, so client state is
                // cleared and both references are released for each scan.
                monikerClient.ClearClientState();
                Marshal.ReleaseComObject(monikerClient);
                Marshal.ReleaseComObject(moniker);
            }

        }



    }

}
