/*
 * Declares shared types for the web API client. The partial WebApi class gets progress callbacks
 * and notice enums, where the combined levels add bit values: TccCommonEmaergency = 5 is Tcc 1
 * plus Emaergency 4, and TcmCommonEmaergency = 6 is Tcm 2 plus 4. DwgZipControl owns a private
 * temporary folder for its lifetime. The remaining classes are plain records for group lock
 * results and project member mail data, each with a CopyTo that writes all of its members onto
 * another instance.
 */
using Ionic.Zip;
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.Security;
using System.Windows.Forms;
using System.Windows.Interop;

namespace TCWebAPI
{   
    public partial class WebApi : IDisposable
    {
        /// <summary>
        /// NotifyDownloadSizeFunc passes a running size together with a total, while the download
        /// and upload callbacks each pass a single size.
        /// </summary>
        private delegate WebApiRetern DownloadFileDelegate(string downloadFolder);
        public delegate void NotifyDownloadSizeFunc(long downSize, long totalSize);
        public delegate void NotifyDownloadFunc(long size);
        public delegate void NotifyUploadFunc(long upsize);

        /// <summary>
        /// お知らせ取り出しのレベル[0:共通]
        /// </summary>
        public enum NoticeType { Common = 0, Tcc = 1, Tcm = 2,Emaergency = 4, TccCommonEmaergency = 5, TcmCommonEmaergency = 6 };
        /// <summary>
        /// お知らせ種類
        /// </summary>
        public enum NoticeContent { Notice = 1, VersionUp = 2, Maintenance = 4,NewFunction = 5,Failure = 6 };
    }

    /// <summary>
    /// Creates a uniquely named temporary folder when constructed and removes it in Dispose;
    /// callers place their files in TempPath.
    /// </summary>
    public class DwgZipControl : IDisposable
    {
        public string ZipName = "";
        public string TempPath = "";
        public int RoopValue = 0;

        public DwgZipControl()
        {
            TempPath = GetTempFolderName();
        }

        /// <summary>
        /// Deletes only the files directly inside TempPath, then the folder itself.
        /// Directory.Delete without recursion throws if a subfolder remains, and any exception is
        /// swallowed, which leaves the folder behind.
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach (string file in System.IO.Directory.GetFiles(TempPath))
                {
                    System.IO.File.Delete(file);
                }
                System.IO.Directory.Delete(TempPath);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Builds system temp\TerioGUI\random name, then appends the first number from 0 upward for
        /// which no folder exists: a random name x.y becomes x.y0, or x.y1 if x.y0 is taken.
        /// CreateDirectory also creates the TerioGUI parent when it is missing.
        /// </summary>
        private string GetTempFolderName()
        {
            string tempFolder = Path.Combine(Path.GetTempPath(), "TerioGUI");
            tempFolder = System.IO.Path.Combine(tempFolder, System.IO.Path.GetRandomFileName());
            int num = 0;
            while (true)
            {
                if (!System.IO.Directory.Exists(tempFolder + num.ToString()))
                {
                    System.IO.Directory.CreateDirectory(tempFolder + num.ToString());
                    tempFolder = tempFolder + num.ToString();
                    break;
                }
                num++;
            }
            return tempFolder;
        }
    }
    /// <summary>
    /// ロック情報
    /// </summary>
    public class TerioLockGroup
    {
        public int ErrorCode { get; set; }
        public string GroupCd { get; set; }
        public string CtrCd { get; set; }
        public string ExecResult { get; set; }
        public string ErrorDetail { get; set; }

        /// <summary>
        /// Copies each property onto dest, sharing the string references; a null dest throws
        /// NullReferenceException.
        /// </summary>
        public void CopyTo(TerioLockGroup dest)
        {
            dest.ErrorCode = this.ErrorCode;
            dest.GroupCd = this.GroupCd;
            dest.CtrCd = this.CtrCd;
            dest.ExecResult = this.ExecResult;
            dest.ErrorDetail = this.ErrorDetail;
        }
    }

    /// <summary>
    /// ロック状態取得
    /// </summary>
    public class TerioLockGroupCheck
    {
        public int ErrorCode { get; set; }
        public string GroupCd { get; set; }
        public string LockStatus { get; set; }
        public string LastChangeUser { get; set; }
        public string ErrorDetail { get; set; }

        /// <summary>
        /// Same member-by-member copy as TerioLockGroup.CopyTo, for the lock status fields.
        /// </summary>
        public void CopyTo(TerioLockGroupCheck dest)
        {
            dest.ErrorCode = this.ErrorCode;
            dest.GroupCd = this.GroupCd;
            dest.LockStatus = this.LockStatus;
            dest.LastChangeUser = this.LastChangeUser;
            dest.ErrorDetail = this.ErrorDetail;
        }
    }
    /// <summary>
    /// ロック情報
    /// </summary>
    public class TerioLockGroupSearch
    {
        public int ErrorCode { get; set; }
        public string CorporationCd { get; set; }
        public string ProjectCd { get; set; }
        public string GroupCd { get; set; }
        public string LockStatus { get; set; }
        public string LastLockUser { get; set; }
        public string LastUnlockUser { get; set; }
        public string LastLockTime { get; set; }
        public string LastUnlockTime { get; set; }
        public string ErrorDetail { get; set; }

        /// <summary>
        /// Copies all ten members onto dest, including the lock and unlock users and times, which
        /// are kept as strings.
        /// </summary>
        public void CopyTo(TerioLockGroupSearch dest)
        {
            dest.ErrorCode = this.ErrorCode;
            dest.CorporationCd = this.CorporationCd;
            dest.ProjectCd = this.ProjectCd;
            dest.GroupCd = this.GroupCd;
            dest.LockStatus = this.LockStatus;
            dest.LastLockUser = this.LastLockUser;
            dest.LastUnlockUser = this.LastUnlockUser;
            dest.LastLockTime = this.LastLockTime;
            dest.LastUnlockTime = this.LastUnlockTime;
            dest.ErrorDetail = this.ErrorDetail;
        }
    }

    /// <summary>
    /// Holds mail data for adding a project member; unlike the lock records, its members are public
    /// fields that start as empty strings rather than properties.
    /// </summary>
    public class TerioAddProjectMemberMail
    {
        public string ErrorDetail = "";
        public string ProjectID = "";
        public string UserID = "";
        public string IsPasswordResetAtFirst = "";
        public string Dynamic = "";

        /// <summary>
        /// Copies all five fields onto dest; a null dest throws NullReferenceException.
        /// </summary>
        public void CopyTo(TerioAddProjectMemberMail dest)
        {
            dest.ErrorDetail = this.ErrorDetail;
            dest.ProjectID = this.ProjectID;
            dest.UserID = this.UserID;
            dest.IsPasswordResetAtFirst = this.IsPasswordResetAtFirst;
            dest.Dynamic = this.Dynamic;
        }
    }
}
