/*
 * Keeps process-wide application state in one lazily created instance. That state covers the user,
 * section and document lists fetched through the web API, the sync file list built from the
 * documents, callback lists for photo, document-list and thumbnail download events, and a map from
 * thumbnail tasks to their cancellation sources. Start-up helpers copy shipped template workbooks
 * and book XML files into per-user application data folders, refreshing a copy when the shipped
 * file is newer, and split old single-workbook templates into one workbook per sheet.
 * GetDocumentListAsync runs one fetch at a time: it calls CreateDocumentList, which refreshes
 * documentList and then rebuilds syncFileList and the local project's folder file lists from it.
 * Other helpers read or repair user settings, find reader executables in the registry and set
 * process-wide HTTP connection options.
 */
using System;
using System.Net;
using System.Net.Http;
using System.IO;
using System.Data;
using System.Xml.Linq;
using System.Threading;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Configuration;
using SpreadsheetLight;
using Utility;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using TCWebAPI;
using DalroVik.fol_preview;
using PhotoAlbum;
using Report;

namespace DalroVik
{
    /// <summary>
    /// Only the static Instance property can create this object, because the constructor is
    /// private. Dispose releases the document-list semaphore and the thumbnail token sources. Every
    /// list below is plain and has no locking, except that thumbnailDLTaskDict has its own
    /// semaphore.
    /// </summary>
    internal class ApplicationData: IDisposable
    {
        /// <summary>
        /// Set at the end of the first Dispose call, so a second call, or the finalizer after a
        /// Dispose, returns at once.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Backing field for Instance. It stays null until the first read of Instance.
        /// </summary>
        private static ApplicationData instance = null;
        /// <summary>
        /// Returned by reference from GetNotUsePhotoAlbumList, so it is filled and read by callers
        /// through that list.
        /// </summary>
        private List<string> notUsePhotoAlbumList = new List<string>();
        private List<string> notUseNoticeList = new List<string>();
        /// <summary>
        /// Filled by CreateUserList and handed out only as copies made by CloneUserList.
        /// </summary>
        private List<TerioUser> userList = new List<TerioUser>();
        private List<TerioSection> sectionList = new List<TerioSection>();
        /// <summary>
        /// Photo download callbacks run in the order they were added. Adding the same delegate
        /// twice makes it run twice, because List.Add keeps duplicates.
        /// </summary>
        private List<PhotoDLStartCallBack> PhotoDLStartCallBackList = new List<PhotoDLStartCallBack>();
        private List<PhotoDLEndCallBack> PhotoDLEndCallBackList = new List<PhotoDLEndCallBack>();
        private List<PhotoDLCompleteCallBack> PhotoDLCompleteCallBackList = new List<PhotoDLCompleteCallBack>();
        /// <summary>
        /// Passed to Class_fuc.GetAPI_FileInfo in CreateDocumentList. syncFileList and the local
        /// project's folder lists are rebuilt from whatever it holds afterwards.
        /// </summary>
        private List<TerioUserFile> documentList = new List<TerioUserFile>();
        /// <summary>
        /// Holds one SyncFile per documentList entry after UpdateSyncFileList. SetSyncFileList can
        /// replace it with a caller's list until the next rebuild.
        /// </summary>
        private List<SyncFile> syncFileList = new List<SyncFile>();
        private List<DocumentListStartCallBack> DocumentListStartCallBackList = new List<DocumentListStartCallBack>();
        private List<DocumentListEndCallBack> DocumentListEndCallBackList = new List<DocumentListEndCallBack>();
        /// <summary>
        /// Initial and maximum count of one, so at most one GetDocumentListAsync body runs between
        /// its WaitAsync and Release.
        /// </summary>
        private SemaphoreSlim semaphoreGetDocumentList = new SemaphoreSlim(1, 1);
        /// <summary>
        /// One-count semaphore taken by the add, remove and clear methods for thumbnailDLTaskDict.
        /// </summary>
        private SemaphoreSlim semaphoreThumbnailDLTask = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Maps each thumbnail download task to the token source that cancels it.
        /// CancelThumbnailDownload cancels through these sources, and RemoveThumbnailDLTask
        /// disposes them.
        /// </summary>
        public Dictionary<Task, System.Threading.CancellationTokenSource> thumbnailDLTaskDict = new Dictionary<Task, System.Threading.CancellationTokenSource>();
        private List<ThumbnailDLStartCallBack> thumbnailDLStartCallBackList = new List<ThumbnailDLStartCallBack>();
        private List<ThumbnailDLEndCallBack> thumbnailDLEndCallBackList = new List<ThumbnailDLEndCallBack>();
        private List<ThumbnailDLCompleteCallBack> thumbnailDLCompleteCallBackList = new List<ThumbnailDLCompleteCallBack>();
        public List<string> memoFilter = null;
        /// <summary>
        /// Folder name under the roaming application data folder. The book init methods, the
        /// template converters, SetUserDir and ChangeWorkingFolder all build their paths from it.
        /// </summary>
        public const string TERIOCLOUD = "TerioCloud";

        private ApplicationData()
        {
        }

        /// <summary>
        /// Passes false, so a finalizer run only sets the disposed flag and touches no other
        /// managed object.
        /// </summary>
        ~ApplicationData()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            // The finalizer path skips this block, so managed objects are released only through
            // Dispose().
            if (disposing)
            {
                // Free any other managed objects here.
                if (semaphoreGetDocumentList != null)
                {
                    semaphoreGetDocumentList.Dispose();
                }
                // ClearThumbnailDLCanceltoken is async void, so its disposal loop can still be
                // waiting on its semaphore when this method returns.
                ClearThumbnailDLCanceltoken();
            }
            disposed = true;
        }

        public static ApplicationData Instance
        {
            get
            {
                // Created lazily on first access; every caller shares this one instance.
                if (instance == null)
                {
                    instance = new ApplicationData();
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so an entry added by one caller is seen by every
        /// other caller.
        /// </summary>
        public List<string> GetNotUsePhotoAlbumList()
        {
            return notUsePhotoAlbumList;
        }

        /// <summary>
        /// Returns the live list, like GetNotUsePhotoAlbumList.
        /// </summary>
        public List<string> GetNotUseNoticeList()
        {
            return notUseNoticeList;
        }

        /// <summary>
        /// Holds 0 until SetExcelVersion runs. HasExcel2010Over, and so CanCustomPhotoAlbum and the
        /// template choices, report false before that call.
        /// </summary>
        public double ExcelVersion{ get; private set; }
        public void SetExcelVersion()
        {
            ExcelVersion = ExcelUtility.GetVertion();
        }

        /// <summary>
        /// Holds 0 until SetWordVersion runs, so HasWord2010Over is false before it.
        /// </summary>
        public double WordVersion { get; private set; }
        public void SetWordVersion()
        {
            WordVersion = WordUtility.GetVertion();
        }

        /// <summary>
        /// Holds 0 until SetPowerPointVersion runs, so HasPowerPoint2010Over is false before it.
        /// </summary>
        public double PowerPointVersion { get; private set; }
        public void SetPowerPointVersion()
        {
            PowerPointVersion = PowerPointUtility.GetVertion();
        }

        public bool HasExcel2010Over()
        {
            // Version numbers are compared as doubles; 14.0 and above counts as 2010 or later.
            return Instance.ExcelVersion >= 14.0;
        }

        /// <summary>
        /// Uses the same 14.0 threshold as HasExcel2010Over. A WordVersion of 12.0 gives false and
        /// 16.0 gives true.
        /// </summary>
        public bool HasWord2010Over()
        {
            return Instance.WordVersion >= 14.0;
        }

        /// <summary>
        /// Uses the same 14.0 threshold as the other version checks.
        /// </summary>
        public bool HasPowerPoint2010Over()
        {
            return Instance.PowerPointVersion >= 14.0;
        }
        
        /// <summary>
        /// During the campaign period only Excel 2010 or later is required. After it, the domain
        /// must also allow user-defined photo albums.
        /// </summary>
        public bool CanCustomPhotoAlbum()
        {
            if (IsPhotoAlbumCampaignPeriod())
            {
                return HasExcel2010Over();
            }
            else
            {
                return HasExcel2010Over() && Class_fuc._WebApi.Domain.HasPhotoAlbumUserDefine();
            }
        }

        /// <summary>
        /// When custom albums are allowed, the template is PhotoAlbumTemplate.xlsx in the
        /// TerioCloud folder; otherwise it is the data.xlsx that InitPhotoAlbumForm copies there.
        /// Call SetExcelVersion first, because the choice depends on ExcelVersion.
        /// </summary>
        public void SetPhotoAlbumTemplate()
        {
            if (CanCustomPhotoAlbum())
            {
                PhotoAlbumData.Instance.Template = Path.Combine(Class_info.TerioCloudFolder(), "PhotoAlbumTemplate.xlsx");
            }
            else
            {
                PhotoAlbumData.Instance.Template = Path.Combine(Class_info.TerioCloudFolder(), "data.xlsx");
            }
        }

        /// <summary>
        /// Uses the photo album permission check to choose the report template. The choice is
        /// CustomReport.xlsx, or otherwise the OriginalReport.xlsx that InitReport copies into the
        /// TerioCloud folder.
        /// </summary>
        public void SetReportTemplate()
        {
            if (CanCustomPhotoAlbum())
            {
                ReportModel.Instance.Template = Path.Combine(Class_info.TerioCloudFolder(), "CustomReport.xlsx");
            }
            else
            {
                ReportModel.Instance.Template = Path.Combine(Class_info.TerioCloudFolder(), "OriginalReport.xlsx");
            }
        }

        public PhotoControl viewPhotoThumbnail { get; set; }
        public PreView preViewPanel { get; set; }
        public string PhotoAlbumTemplatePath { get; set; }
        /// <summary>
        /// GetDocumentListAsync reads this value as the project whose documents it fetches, so set
        /// it before starting a fetch.
        /// </summary>
        public string SelectProjectID { get; set; }

        public bool CreateUserList()
        {
            // The list is cleared first, so after a failed call it may be empty or partial.
            userList.Clear();
            // GetAllUser fills userList directly. The return value is true unless
            // WebApi.IsApiResultError flags the result.
            WebApiRetern apiResult = Class_fuc._WebApi.GetAllUser(userList);
            if (WebApi.IsApiResultError(apiResult))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each user is cloned, so callers cannot change the shared list's entries through the
        /// copy.
        /// </summary>
        public List<TerioUser> CloneUserList()
        {
            // Builds a fresh list on each call. An empty userList, for example before
            // CreateUserList has run, gives an empty list.
            List<TerioUser> list = new List<TerioUser>();
            foreach (TerioUser user in userList)
            {
                list.Add(user.Clone());
            }
            return list;
        }

        public bool CreateSectionList()
        {
            // Cleared before the call like userList, so a failed call can leave the sections empty
            // or partial.
            sectionList.Clear();
            WebApiRetern apiResult = Class_fuc._WebApi.GetSection(sectionList);
            if (WebApi.IsApiResultError(apiResult))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each section is cloned the same way CloneUserList clones users, so the cached entries
        /// stay unchanged through the copy.
        /// </summary>
        public List<TerioSection> CloneSectionList()
        {
            List<TerioSection> list = new List<TerioSection>();
            foreach (TerioSection user in sectionList)
            {
                list.Add(user.Clone());
            }
            return list;
        }

        public void InitPhotoAlbumForm()
        {
            // The source file sits next to the executable. If both the source and the destination
            // are missing, File.Copy throws, and nothing in this method catches the exception.
            string sourceFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "data.xlsx");
            string destinationFile = Path.Combine(Class_info.TerioCloudFolder(), "data.xlsx");
            // Edits to the copy in the TerioCloud folder are overwritten whenever the shipped file
            // has a later write time.
            if (!File.Exists(destinationFile) || File.GetLastWriteTime(sourceFile) > File.GetLastWriteTime(destinationFile))
            {
                File.Copy(sourceFile, destinationFile, true);
            }
        }

        /// <summary>
        /// Keeps OriginalReport.xlsx in the TerioCloud folder current with the copy beside the
        /// executable, using the same rule as InitPhotoAlbumForm.
        /// </summary>
        public void InitReport()
        {
            string sourceFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "OriginalReport.xlsx");
            string destinationFile = Path.Combine(Class_info.TerioCloudFolder(), "OriginalReport.xlsx");
            if (!File.Exists(destinationFile) || File.GetLastWriteTime(sourceFile) > File.GetLastWriteTime(destinationFile))
            {
                File.Copy(sourceFile, destinationFile, true);
            }
        }

        /// <summary>
        /// Prepares the PhotoAlbumBook folder under roaming application data. It refreshes four
        /// layout templates there, clears stale converted data for any refreshed template, makes
        /// sure the book XML exists and then loads it. Any file error propagates to the caller.
        /// </summary>
        public void InitPhotoAlbumFormBook()
        {
            string photoAlbumDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            photoAlbumDir = Path.Combine(photoAlbumDir, TERIOCLOUD);
            photoAlbumDir = Path.Combine(photoAlbumDir, "PhotoAlbumBook");
            // The model's path is set before the folder is created, because every later step reads
            // the folder back from the model.
            PhotoAlbumBookModel.Instance.PhotoAlbumDir = photoAlbumDir;
            if (!Directory.Exists(PhotoAlbumBookModel.Instance.PhotoAlbumDir))
            {
                Directory.CreateDirectory(PhotoAlbumBookModel.Instance.PhotoAlbumDir);
            }

            string sourceFile = "";
            string destinationFile = "";
            string fileExt = ".xlsx";
            // Each layout has a subfolder here with the same name as its template file without the
            // extension. That subfolder is what gets deleted when the template is refreshed.
            string convertDir = Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, "PhotoAlbumFormatData");
            string path = "";
            //Vertical3Leftの確認

            sourceFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Vertical3Left" + fileExt);
            destinationFile = Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, "Vertical3Left" + fileExt);
            // The template is copied when it is missing or when the shipped file is newer. The
            // converted data kept for that template in PhotoAlbumFormatData is deleted along with
            // the refresh.
            if (!File.Exists(destinationFile) || File.GetLastWriteTime(sourceFile) > File.GetLastWriteTime(destinationFile))
            {
                File.Copy(sourceFile, destinationFile, true);
                path = Path.Combine(convertDir, "Vertical3Left");
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            //Vertical3Rightの確認

            sourceFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Vertical3Right" + fileExt);
            // Same refresh rule as Vertical3Left: copy when missing or older, then drop the
            // Vertical3Right converted data.
            destinationFile = Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, "Vertical3Right" + fileExt);
            if (!File.Exists(destinationFile) || File.GetLastWriteTime(sourceFile) > File.GetLastWriteTime(destinationFile))
            {
                File.Copy(sourceFile, destinationFile, true);
                path = Path.Combine(convertDir, "Vertical3Right");
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }
            //Vertical6Upの確認

            sourceFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Vertical6Up" + fileExt);
            // Same refresh rule for Vertical6Up and its converted data folder.
            destinationFile = Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, "Vertical6Up" + fileExt);
            if (!File.Exists(destinationFile) || File.GetLastWriteTime(sourceFile) > File.GetLastWriteTime(destinationFile))
            {
                File.Copy(sourceFile, destinationFile, true);
                path = Path.Combine(convertDir, "Vertical6Up");
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }

            //Horizontal8Upの確認

            sourceFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Horizontal8Up" + fileExt);
            // Same refresh rule for Horizontal8Up and its converted data folder.
            destinationFile = Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, "Horizontal8Up" + fileExt);
            if (!File.Exists(destinationFile) || File.GetLastWriteTime(sourceFile) > File.GetLastWriteTime(destinationFile))
            {
                File.Copy(sourceFile, destinationFile, true);
                path = Path.Combine(convertDir, "Horizontal8Up");
                if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                }
            }

            sourceFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "PhotoAlbumBook.xml");
            destinationFile = Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, "PhotoAlbumBook.xml");
            // The book XML is copied only when absent, so a shipped update never overwrites the
            // user's list; it is read only after the copy.
            if (!File.Exists(destinationFile))
            {
                File.Copy(sourceFile, destinationFile);
            }
            // Reading comes last, so the file it reads is the one that has just been made sure to
            // exist.
            PhotoAlbumBookModel.Instance.ReadPhotoAlbumBookXml();
        }

        /// <summary>
        /// Follows the same steps as InitPhotoAlbumFormBook for the ReportBook folder. The
        /// differences are two drawing templates and no converted data folder to clear.
        /// </summary>
        public void InitReportBook()
        {
            string reportDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            reportDir = Path.Combine(reportDir, TERIOCLOUD);
            reportDir = Path.Combine(reportDir, "ReportBook");
            ReportBookModel.Instance.ReportDir = reportDir;
            if (!Directory.Exists(ReportBookModel.Instance.ReportDir))
            {
                Directory.CreateDirectory(ReportBookModel.Instance.ReportDir);
            }

            string sourceFile = "";
            string destinationFile = "";
            string fileExt = ".xlsx";

            //DrawingLeftの確認

            sourceFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "DrawingLeft" + fileExt);
            destinationFile = Path.Combine(ReportBookModel.Instance.ReportDir, "DrawingLeft" + fileExt);
            // DrawingLeft is copied when it is missing or when the shipped file is newer, and the
            // copy overwrites the existing one.
            if (!File.Exists(destinationFile) || File.GetLastWriteTime(sourceFile) > File.GetLastWriteTime(destinationFile))
            {
                File.Copy(sourceFile, destinationFile, true);
            }
            //DrawingRightの確認

            sourceFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "DrawingRight" + fileExt);
            destinationFile = Path.Combine(ReportBookModel.Instance.ReportDir, "DrawingRight" + fileExt);
            // DrawingRight follows the same refresh rule as DrawingLeft.
            if (!File.Exists(destinationFile) || File.GetLastWriteTime(sourceFile) > File.GetLastWriteTime(destinationFile))
            {
                File.Copy(sourceFile, destinationFile, true);
            }

            sourceFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ReportBook.xml");
            destinationFile = Path.Combine(ReportBookModel.Instance.ReportDir, "ReportBook.xml");
            // The report book XML is copied only when absent, so a shipped update never overwrites
            // the user's list.
            if (!File.Exists(destinationFile))
            {
                File.Copy(sourceFile, destinationFile);
            }
            // Loaded only after the XML copy, so a first run reads the shipped file.
            ReportBookModel.Instance.ReadReportBookXml();
        }

        /// <summary>
        /// Splits the old PhotoAlbumTemplate.xlsx into one workbook per sheet in the PhotoAlbumBook
        /// folder and registers each new workbook in the book XML. The old workbook is left in
        /// place, so a second call finds A_0.xlsx taken and writes A_1.xlsx for sheet A.
        /// </summary>
        public void ConvertOldPhotoAlbumTemplate()
        {
            try
            {
                string photoAlbumDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                photoAlbumDir = Path.Combine(photoAlbumDir, TERIOCLOUD);
                photoAlbumDir = Path.Combine(photoAlbumDir, "PhotoAlbumBook");
                DirectoryInfo directory = new DirectoryInfo(photoAlbumDir);

                string oldPhotoAlbumName = Path.Combine(Class_info.TerioCloudFolder(), "PhotoAlbumTemplate.xlsx");

                if (File.Exists(oldPhotoAlbumName))
                {
                    List<string> oldSheets = new List<string>();
                    // When the sheet names cannot be read, GetSheetName gives false and nothing is
                    // copied or registered.
                    if (ExcelUtility.GetSheetName(oldPhotoAlbumName, ref oldSheets))
                    {
                        foreach (string sheetName in oldSheets)
                        {
                            // These locals are declared inside the loop, so both registered names
                            // start empty for every sheet.
                            int num = 0;
                            string fileName = "";
                            string photoAlbumName = "";
                            string pastedPhotoAlbumName = "";

                            while (true)
                            {
                                // Tries sheetName_0, sheetName_1 and so on until the name is free
                                // in the book folder. If "A_0.xlsx" already exists, sheet "A"
                                // becomes "A_1.xlsx".
                                fileName = sheetName + "_" + num;
                                string newName = Path.Combine(photoAlbumDir, fileName + ".xlsx");
                                if (!File.Exists(newName))
                                {
                                    break;
                                }
                                num++;
                            }
                            //重複しないファイル名でまずは全体的にコピー
                            File.Copy(oldPhotoAlbumName, Path.Combine(photoAlbumDir, fileName + ".xlsx"));

                            //全部のシート名が必要なのでコピーあとで不要のシートを消していく
                            List<string> noUseSheet = new List<string>(oldSheets);
                            // Each copy keeps only its own sheet. The list of other sheets comes
                            // from the full original workbook, which is why the whole file is
                            // copied first.
                            noUseSheet.Remove(sheetName);
                            ExcelUtility.DeleteSheets(Path.Combine(photoAlbumDir, fileName + ".xlsx"), noUseSheet);
                            // A sheet whose name starts with "Cover_" (any case) goes in as the
                            // pasted name and the other name stays empty; any other sheet goes in
                            // as the album name.
                            if (sheetName.StartsWith("Cover_", StringComparison.CurrentCultureIgnoreCase))
                            {
                                pastedPhotoAlbumName = sheetName;
                            }
                            else
                            {
                                photoAlbumName = sheetName;
                            }
                            // The file name is passed without its .xlsx extension, for example A_0
                            // for sheet A.
                            PhotoAlbumBookModel.Instance.AddPhotoAlbumBookXml(fileName, photoAlbumName, pastedPhotoAlbumName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends the whole conversion. Sheets handled before it keep their
                // files and XML entries.
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Does for CustomReport.xlsx and the ReportBook folder what ConvertOldPhotoAlbumTemplate
        /// does for photo albums. Each sheet becomes its own workbook and gets its own
        /// ReportBookXml entry.
        /// </summary>
        public void ConvertOldReportTemplate()
        {
            try
            {
                string reportDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                reportDir = Path.Combine(reportDir, TERIOCLOUD);
                reportDir = Path.Combine(reportDir, "ReportBook");
                DirectoryInfo directory = new DirectoryInfo(reportDir);

                string oldReportName = Path.Combine(Class_info.TerioCloudFolder(), "CustomReport.xlsx");

                if (File.Exists(oldReportName))
                {
                    List<string> oldSheets = new List<string>();
                    if (ExcelUtility.GetSheetName(oldReportName, ref oldSheets))
                    {
                        foreach (string sheetName in oldSheets)
                        {
                            int num = 0;
                            string fileName = "";
                            string reportFormatName = "";
                            string pastedReportName = "";

                            while (true)
                            {
                                // Tries sheet name plus _0, _1 and so on until no such .xlsx file
                                // exists in reportDir.
                                fileName = sheetName + "_" + num;
                                string newName = Path.Combine(reportDir, fileName + ".xlsx");
                                if (!File.Exists(newName))
                                {
                                    break;
                                }
                                num++;
                            }
                            //重複しないファイル名でまずは全体的にコピー
                            File.Copy(oldReportName, Path.Combine(reportDir, fileName + ".xlsx"));

                            //全部のシート名が必要なのでコピーあとで不要のシートを消していく
                            List<string> noUseSheet = new List<string>(oldSheets);
                            // Remove drops only the first entry equal to this sheet's name; every
                            // other sheet is deleted from the copy.
                            noUseSheet.Remove(sheetName);
                            ExcelUtility.DeleteSheets(Path.Combine(reportDir, fileName + ".xlsx"), noUseSheet);
                            // A sheet whose name starts with "Cover_" (any case) is registered as
                            // the pasted report and the format name stays empty; otherwise the
                            // reverse.
                            if (sheetName.StartsWith("Cover_", StringComparison.CurrentCultureIgnoreCase))
                            {
                                pastedReportName = sheetName;
                            }
                            else
                            {
                                reportFormatName = sheetName;
                            }
                            // Like the photo album version, the name is registered without the
                            // extension.
                            ReportBookModel.Instance.AddReportBookXml(fileName, reportFormatName, pastedReportName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Copies every file and subfolder under srcPath into dstPath, recursing once per level of
        /// the tree. Child paths are joined with a backslash. A missing srcPath makes GetFiles
        /// throw.
        /// </summary>
        public void CopyDirectory(string srcPath, string dstPath)
        {
            DirectoryInfo srcDir = new DirectoryInfo(srcPath);
            DirectoryInfo dstDir = new DirectoryInfo(dstPath);

            //コピー先のディレクトリがなければ作成する
            if (!Directory.Exists(dstPath))
            {
                // Attributes are copied only when the directory is created here. Existing files in
                // the destination are overwritten.
                dstDir.Create();
                dstDir.Attributes = srcDir.Attributes;
            }

            //ファイルのコピー
            foreach (FileInfo file in srcDir.GetFiles())
            {
                // Overwrite is true, so a file of the same name already in the destination is
                // replaced.
                file.CopyTo(dstDir.FullName + @"\" + file.Name, true);
            }

            //ディレクトリのコピー（再帰を使う）
            foreach (DirectoryInfo dir in srcDir.GetDirectories())
            {
                // Each subfolder is handled by the same method, so its destination folder is also
                // created when missing and takes the source folder's attributes.
                CopyDirectory(dir.FullName, dstDir.FullName + @"\" + dir.Name);
            }
        }

        public void CopyAppSetting()
        {
            // The per-user roaming and local configuration path points at the settings file that
            // Upgrade reads from.
            string configPath = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
            string oldPath = configPath.Substring(0, configPath.LastIndexOf(@"\") + 1);

            string localPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string alvirio2AppDataPath = string.Format(@"{0}\{1}", localPath, "Vendor_A_Software_Co");
            string velrotroDataAppDataPath = string.Format(@"{0}\{1}", localPath, "Vendor_B_Software_Co");
            // The executing assembly's manifest module file name. A subfolder is copied when its
            // full path contains this text, and the match is case-sensitive.
            string moduleName = System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name;
            // Two sibling folders under local application data are searched. Each one is skipped
            // when it does not exist.
            if (Directory.Exists(alvirio2AppDataPath))
            {
                // Only subfolders whose path contains the executable's module name are copied into
                // the current settings folder.
                foreach (string subDir in Directory.GetDirectories(alvirio2AppDataPath))
                {
                    if (subDir.Contains(moduleName))
                    {
                        CopyDirectory(subDir, oldPath);
                    }
                }
            }
            // Subfolders copied from this folder come after those from the first one, so their
            // files win when names clash.
            if (Directory.Exists(velrotroDataAppDataPath))
            {
                foreach (string subDir in Directory.GetDirectories(velrotroDataAppDataPath))
                {
                    if (subDir.Contains(moduleName))
                    {
                        CopyDirectory(subDir, oldPath);
                    }
                }
            }
        }

        public bool SettingUpgrade()
        {
            bool ret = true;
            // Runs once. IsUpgrade is saved as true afterwards, so later starts skip the import.
            if (!Properties.Settings.Default.IsUpgrade)
            {
                // 黒歴史
                CopyAppSetting();
                // 前回バージョンの設定を取り込む
                try
                {
                    Properties.Settings.Default.Upgrade();
                }
                catch (ConfigurationErrorsException cee)
                {
                    // On a broken config the settings go back to their defaults. If
                    // ErrorUserConfig then returns false, the method returns before IsUpgrade is
                    // saved, so the next start tries the import again.
                    Properties.Settings.Default.Reset();
                    ret = Program.ErrorUserConfig(cee);
                    if (!ret)
                    {
                        return ret;
                    }
                }
                Properties.Settings.Default.IsUpgrade = true;
                Properties.Settings.Default.Save();
            }
            // Reaching the end returns true, including after a config error that ErrorUserConfig
            // accepted.
            return true;
        }

        public bool IsPhotoAlbumCampaignPeriod()
        {
            // Local time is used, so the result follows the machine's clock and time zone.
            DateTime NOW_TIME = DateTime.Now;
            DateTime BEGIN_TIME = new DateTime(2016, 8, 1, 0, 0, 0);
            // Compares the local clock with a fixed start time; true only before that time.
            if (NOW_TIME < BEGIN_TIME)
            {
                return true;
            }
            return false;
        }

        public void AddPhotoDLStartCallBack(PhotoDLStartCallBack cb)
        {
            PhotoDLStartCallBackList.Add(cb);
        }

        /// <summary>
        /// Runs each registered callback on the caller's thread in the order added. An exception
        /// from one callback stops the rest and propagates to the caller.
        /// </summary>
        public void CallPhotoDLStartCallBack()
        {
            foreach (var cb in PhotoDLStartCallBackList)
            {
                cb();
            }
        }

        /// <summary>
        /// Removes every start registration at once; no single callback can be removed.
        /// </summary>
        public void ClearPhotoDLStartCallBack()
        {
            PhotoDLStartCallBackList.Clear();
        }

        public void AddPhotoDLEndCallBack(PhotoDLEndCallBack cb)
        {
            PhotoDLEndCallBackList.Add(cb);
        }

        /// <summary>
        /// Same invocation rules as CallPhotoDLStartCallBack, for the end callbacks.
        /// </summary>
        public void CallPhotoDLEndCallBack()
        {
            foreach (var cb in PhotoDLEndCallBackList)
            {
                cb();
            }
        }

        public void ClearPhotoDLEndCallBack()
        {
            PhotoDLEndCallBackList.Clear();
        }

        public void AddPhotoDLCompleteCallBack(PhotoDLCompleteCallBack cb)
        {
            PhotoDLCompleteCallBackList.Add(cb);
        }

        /// <summary>
        /// Same invocation rules as CallPhotoDLStartCallBack, for the completion callbacks.
        /// </summary>
        public void CallPhotoDLCompleteCallBack()
        {
            foreach (var cb in PhotoDLCompleteCallBackList)
            {
                cb();
            }
        }

        public void ClearPhotoDLCompleteCallBack()
        {
            PhotoDLCompleteCallBackList.Clear();
        }

        public bool EditDownload { get; set; }

        public bool CreateDocumentList(string projectID)
        {
            try
            {
                syncFileList.Clear();
                string appKanriNo = "";
                // documentList is filled by the API call; whatever it holds afterwards is what the
                // two updates below use.
                WebApiRetern apiResult = Class_fuc.GetAPI_FileInfo(projectID, "", documentList, ref appKanriNo);
                // The sync list is rebuilt from documentList even when the API call reported an
                // error, so it mirrors whatever documentList holds at that point.
                UpdateSyncFileList();
                UpdateLocalProject();
                // An exception from the API call, the sync rebuild or the local project update
                // returns false instead of propagating.
                return apiResult.NoError();
            }
            catch (Exception e)
            {
                Console.WriteLine("CreateDocumentList: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Rebuilds each folder's file list in Class_fuc.localProject from documentList. It does
        /// nothing when there is no local project. Documents whose FolderId matches no folder are
        /// skipped.
        /// </summary>
        private void UpdateLocalProject()
        {
            if (Class_fuc.localProject != null)
            {
                //一旦全部クリア
                foreach (var folder in Class_fuc.localProject.FolTUFile_lst)
                {
                    folder.TUFile_lst.Clear();
                    // Minus one marks a folder that no file in documentList matched. The first
                    // match sets it to zero before counting, so a folder given three new files
                    // ends at 3 and a folder given none stays at -1.
                    folder.fileNum = -1;
                }

                foreach (var userFile in documentList)
                {
                    // FindIndex returns the first folder with a matching FolID, so when two
                    // folders share an ID, only the first one gets files.
                    int folderIndex = Class_fuc.localProject.FolTUFile_lst.FindIndex(x => x.FolID == userFile.FolderId);
                    if (folderIndex >= 0)
                    {
                        // A FileId already in the folder is not added again and not counted.
                        var oldFile = Class_fuc.localProject.FolTUFile_lst[folderIndex].TUFile_lst.Find(x => x.FileId == userFile.FileId);
                        if (oldFile == null)
                        {
                            Class_fuc.localProject.FolTUFile_lst[folderIndex].TUFile_lst.Add(userFile);
                            if (Class_fuc.localProject.FolTUFile_lst[folderIndex].fileNum == -1)
                            {
                                Class_fuc.localProject.FolTUFile_lst[folderIndex].fileNum = 0;
                            }

                            Class_fuc.localProject.FolTUFile_lst[folderIndex].fileNum++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new list, so callers can add or remove entries without changing documentList.
        /// </summary>
        public List<TerioUserFile> CloneDocumentList()
        {
            // No per-entry Clone call is made here, unlike in CloneUserList.
            return new List<TerioUserFile>(documentList);
        }

        public List<SyncFile> CloneSyncFileList()
        {
            // Like CloneDocumentList, this makes only a new list, with no per-entry Clone call.
            return new List<SyncFile>(syncFileList);
        }

        /// <summary>
        /// 同期リストの持ち主。同期リストはサインイン中のユーザーのものだけなので、
        /// TUserID は SyncFile.TUserID と同じ既定値 "" のまま。
        /// </summary>
        public SyncUser TUser { get; } = new SyncUser();

        public class SyncUser
        {
            public string TUserID = "";
        }

        public void SetSyncFileList(List<SyncFile> list)
        {
            // Copies the argument into a new list, so later changes to the caller's list do not
            // reach syncFileList. The next UpdateSyncFileList replaces this content.
            syncFileList = new List<SyncFile>(list);
        }

        public void UpdateSyncFileList()
        {
            // Rebuilt from scratch each time, with one entry per document in documentList order.
            // An empty documentList leaves the sync list empty.
            syncFileList.Clear();
            foreach (TerioUserFile file in documentList)
            {
                syncFileList.Add(new SyncFile(file.OrgFileName, file.FileId, 0, file.FolderId, file.AnnotTimestamp));
            }
        }

        public void AddDocumentListStartCallBack(DocumentListStartCallBack cb)
        {
            DocumentListStartCallBackList.Add(cb);
        }

        /// <summary>
        /// Runs each registered callback in the order added. GetDocumentListAsync calls this before
        /// each fetch while holding the semaphore.
        /// </summary>
        public void CallDocumentListStartCallBack()
        {
            foreach (var cb in DocumentListStartCallBackList)
            {
                cb();
            }
        }

        /// <summary>
        /// Removes all registrations, so a later fetch runs no start callbacks until new ones are
        /// added.
        /// </summary>
        public void ClearDocumentListStartCallBack()
        {
            DocumentListStartCallBackList.Clear();
        }

        public void AddDocumentListEndCallBack(DocumentListEndCallBack cb)
        {
            DocumentListEndCallBackList.Add(cb);
        }

        /// <summary>
        /// Runs after each fetch in the order added. CreateDocumentList returning false does not
        /// stop these callbacks.
        /// </summary>
        public void CallDocumentListEndCallBack()
        {
            foreach (var cb in DocumentListEndCallBackList)
            {
                cb();
            }
        }


        /// <summary>
        /// Removes every end registration at once.
        /// </summary>
        public void ClearDocumentListEndCallBack()
        {
            DocumentListEndCallBackList.Clear();
        }

        public bool GetDocumentListCompletion { get; set; }

        public async Task GetDocumentListAsync()
        {
            try
            {
                // Only one document list fetch runs at a time; later calls wait here and then
                // fetch again in turn.
                await semaphoreGetDocumentList.WaitAsync();

                CallDocumentListStartCallBack();
                // The fetch runs on the thread pool while the start and end callbacks run on the
                // caller's context. The end callbacks are skipped when an exception is caught.
                await Task.Run(() => CreateDocumentList(Instance.SelectProjectID));
                CallDocumentListEndCallBack();
            }
            catch (Exception e)
            {
                Console.WriteLine("GetDocumentListAsync: " + e.Message);
            }
            finally
            {
                // Released in finally, so an exception from a callback or from the fetch does not
                // block the next caller.
                semaphoreGetDocumentList.Release();
            }
        }

        public string UserDir { get; private set; }
        /// <summary>
        /// Builds roaming application data, then TERIOCLOUD, then userId, and creates that folder
        /// when missing. An empty userId leaves UserDir as the TerioCloud folder itself, because
        /// Path.Combine ignores an empty second part.
        /// </summary>
        public void SetUserDir(string userId)
        {
            UserDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            UserDir = System.IO.Path.Combine(UserDir, TERIOCLOUD);
            UserDir = System.IO.Path.Combine(UserDir, userId);
            if (!Directory.Exists(UserDir))
            {
                Directory.CreateDirectory(UserDir);
            }
        }

        public bool IsLockGroup { get; set; }
        public bool IsLayerDownload { get; set; }

        public bool OldPhotoAlbumUse { get; private set; }
        public void CheckOldPhotoAlbumUse()
        {
            // Always reports false.
            OldPhotoAlbumUse = false;
        }

        /// <summary>
        /// async void: the call returns to its caller at the first await that does not complete at
        /// once. So the entry may not be in the dictionary yet when this method returns.
        /// </summary>
        public async void AddThumbnailDownloadTask(Task task, System.Threading.CancellationTokenSource token)
        {
            try
            {
                await semaphoreThumbnailDLTask.WaitAsync();

                // The first token source registered for a task is kept; a second call for the same
                // task is ignored.
                if (!thumbnailDLTaskDict.ContainsKey(task))
                {
                    thumbnailDLTaskDict[task] = token;
                }
            }
            finally
            {
                semaphoreThumbnailDLTask.Release();
            }
        }

        public void CancelThumbnailDownload()
        {
            // Entries stay in the dictionary after cancelling; RemoveThumbnailDLTask is what drops
            // and disposes them. Null token sources are skipped.
            foreach (KeyValuePair<Task, System.Threading.CancellationTokenSource> keyValue in thumbnailDLTaskDict)
            {
                // Cancel only signals the token. Whether a download stops depends on the task
                // watching that token.
                if (keyValue.Value != null)
                {
                    keyValue.Value.Cancel();
                }
            }
        }

        /// <summary>
        /// A task that is not in the dictionary is ignored. Like the add method, this is async
        /// void, so removal can finish after the call returns.
        /// </summary>
        public async void RemoveThumbnailDLTask(Task task)
        {
            try
            {
                await semaphoreThumbnailDLTask.WaitAsync();
                if (thumbnailDLTaskDict.ContainsKey(task))
                {
                    // The token source is disposed here, so it must not be used after its task is
                    // removed.
                    thumbnailDLTaskDict[task].Dispose();
                    thumbnailDLTaskDict.Remove(task);
                }
            }
            finally
            {
                semaphoreThumbnailDLTask.Release();
            }
        }

        public async void ClearThumbnailDLCanceltoken()
        {
            try
            {
                // Called from Dispose(true). It runs under the same semaphore as add and remove,
                // so it does not overlap with them.
                await semaphoreThumbnailDLTask.WaitAsync();
                // Token sources are disposed but their entries remain in the dictionary.
                foreach (KeyValuePair<Task, System.Threading.CancellationTokenSource> keyValue in thumbnailDLTaskDict)
                {
                    if (keyValue.Value != null)
                    {
                        keyValue.Value.Dispose();
                    }
                }
            }
            finally
            {
                semaphoreThumbnailDLTask.Release();
            }
        }

        public void AddThumbnailDLStartCallBack(ThumbnailDLStartCallBack cb)
        {
            thumbnailDLStartCallBackList.Add(cb);
        }

        /// <summary>
        /// Runs each thumbnail start callback in the order added. An exception stops the remaining
        /// callbacks.
        /// </summary>
        public void CallThumbnailDLStartCallBack()
        {
            foreach (var cb in thumbnailDLStartCallBackList)
            {
                cb();
            }
        }

        /// <summary>
        /// Removes all thumbnail start registrations.
        /// </summary>
        public void ClearThumbnailDLStartCallBack()
        {
            thumbnailDLStartCallBackList.Clear();
        }

        public void AddThumbnailDLEndCallBack(ThumbnailDLEndCallBack cb)
        {
            thumbnailDLEndCallBackList.Add(cb);
        }

        /// <summary>
        /// Runs each thumbnail end callback in the order added, with the same exception rule as the
        /// start callbacks.
        /// </summary>
        public void CallThumbnailDLEndCallBack()
        {
            foreach (var cb in thumbnailDLEndCallBackList)
            {
                cb();
            }
        }

        /// <summary>
        /// Removes all thumbnail end registrations.
        /// </summary>
        public void ClearThumbnailDLEndCallBack()
        {
            thumbnailDLEndCallBackList.Clear();
        }

        public void AddThumbnailDLCompleteCallBack(ThumbnailDLCompleteCallBack cb)
        {
            thumbnailDLCompleteCallBackList.Add(cb);
        }

        /// <summary>
        /// Runs each thumbnail completion callback in the order added.
        /// </summary>
        public void CallThumbnailDLCompleteCallBack()
        {
            foreach (var cb in thumbnailDLCompleteCallBackList)
            {
                cb();
            }
        }

        /// <summary>
        /// Removes all thumbnail completion registrations.
        /// </summary>
        public void ClearThumbnailDLCompleteCallBack()
        {
            thumbnailDLCompleteCallBackList.Clear();
        }

        /// <summary>
        /// Both paths are null until the matching Set method runs, and empty when no registry entry
        /// is found. CanPrint treats null and empty alike.
        /// </summary>
        public string AdobeAcrobatReaderPath { get; private set; }
        public string AdobeAcrobatPath { get; private set; }

        public void SetAdobeAcrobatReaderPath()
        {
            AdobeAcrobatReaderPath = "";
            try
            {
                // Reads the App Paths key under HKEY_LOCAL_MACHINE, where an installed executable
                // registers its full path.
                var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\AcroRd32.exe");
                if (key != null)
                {
                    // The key's default value holds the executable path. A missing key or any
                    // registry error leaves the path empty.
                    AdobeAcrobatReaderPath = (string)key.GetValue("", "");
                    key.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same lookup as SetAdobeAcrobatReaderPath, but for the Acrobat.exe App Paths key. Any
        /// failure leaves the path empty.
        /// </summary>
        public void SetAdobeAcrobatPath()
        {
            AdobeAcrobatPath = "";
            try
            {
                var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\Acrobat.exe");
                if (key != null)
                {
                    AdobeAcrobatPath = (string)key.GetValue("", "");
                    key.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        public bool CanPrint()
        {
            // Gives false until SetAdobeAcrobatReaderPath or SetAdobeAcrobatPath has stored a path
            // to a file that still exists.
            bool ret = false;
            // Printing is possible if either the Reader or Acrobat path points to an existing
            // file.
            if (!string.IsNullOrEmpty(AdobeAcrobatReaderPath) && File.Exists(AdobeAcrobatReaderPath))
            {
                ret = true;
            }
            if (!string.IsNullOrEmpty(AdobeAcrobatPath) && File.Exists(AdobeAcrobatPath))
            {
                ret = true;
            }
            return ret;
        }

        public bool CheckAccounting(BMPCanvas.FileInfo file)
        {
            bool ret = false;
            // The project ID comes from Class_fuc.GetProjectID, not from SelectProjectID.
            string projectID = Class_fuc.GetProjectID();
            List<SyncFile> tackOutFile = new List<SyncFile>();
            // Only sync entries in the file's folder are searched. The file ID is the file name
            // without its extension.
            List<SyncFile> tmpList = ApplicationData.Instance.CloneSyncFileList().FindAll(x => x.FolderId == file.FolderId);
            // For file "abc.pdf" in folder F, the search looks for a sync entry with FolderId F
            // and FileId "abc".
            string f_id = Path.GetFileNameWithoutExtension(file.FileName);
            // Take(1) sends at most one sync entry to the cost query. With no match, the method
            // returns false without calling the API.
            tackOutFile.AddRange(tmpList.Where(x => x.FileId == f_id).Take(1));
            if (tackOutFile.Count > 0)
            {
                // The cost query is retried up to three times, but only while the API reports an
                // error; any successful answer ends the loop. True means the download has a
                // positive point cost.
                for (int i = 0; i < 3; i++)
                {
                    // A fresh DomainInfo is used for each attempt, so one attempt's cost never
                    // carries into the next. Three error results in a row give false.
                    DomainInfo cost = new DomainInfo();
                    if (Class_fuc._WebApi.GetTakeOutCost(projectID, tackOutFile, cost).NoError())
                    {
                        if (cost.DownloadPointCost <= 0)
                        {
                            break;
                        }
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Stored setting value that marks the sphere image text as still at its default.
        /// InitSphereImageSetting swaps it for the resource text.
        /// </summary>
        private static readonly string SETTING_SPHEREIMAGE_STRING = "SphereImageDefaultString";
        /// <summary>
        /// Copies the seven user replacement settings into the StringCheck singleton once. Later
        /// changes to these settings reach StringCheck only when this method runs again.
        /// </summary>
        public void InitStringCheck()
        {
            CloudClass.StringCheck.Instance.UserReplaceKatakana = Properties.Settings.Default.UserReplaceKatakana;
            CloudClass.StringCheck.Instance.UserReplaceDepend = Properties.Settings.Default.UserReplaceDepend;
            CloudClass.StringCheck.Instance.UserReplaceDependChar = Properties.Settings.Default.UserReplaceDependChar;
            CloudClass.StringCheck.Instance.UserReplaceProhibition = Properties.Settings.Default.UserReplaceProhibition;
            CloudClass.StringCheck.Instance.UserReplaceProhibitionChar = Properties.Settings.Default.UserReplaceProhibitionChar;
            CloudClass.StringCheck.Instance.UserReplaceReplaceTop = Properties.Settings.Default.UserReplaceReplaceTop;
            CloudClass.StringCheck.Instance.UserReplaceReplaceTopChar = Properties.Settings.Default.UserReplaceReplaceTopChar;
        }

        public bool AntiVirusRunning()
        {
            bool blankWarning = false;
            // Maps each product name to a state code, which IsEnable then interprets. The names
            // are not used here.
            Dictionary<String, uint> antiVirus = AntiVirusUtility.GetAntiVirus();
            // True as soon as any listed product reports enabled; an empty list gives false.
            foreach (KeyValuePair<String, uint> pair in antiVirus)
            {
                if (AntiVirusUtility.IsEnable(pair.Value))
                {
                    blankWarning = true;
                    break;
                }
            }
            return blankWarning;
        }

        public void ConditionalInit()
        {
            //今のとろ特別な場合にバージョンアップ時に実行したい処理はないのでからっぽ
        }

        public void ChangeWorkingFolder()
        {
            // The old and new folders both sit under roaming application data.
            string OldFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VA");
            string NewFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), TERIOCLOUD);
            // Migrates only when the new folder does not exist yet, so an existing TerioCloud
            // folder is never overwritten. The old folder is deleted after the copy.
            if (System.IO.Directory.Exists(OldFolder) && System.IO.Directory.Exists(NewFolder) == false)
            {
                // OnlyErrorDialogs shows a dialog only when a file fails. DoNothing makes a cancel
                // on that dialog end the copy without throwing, and the old folder is deleted next
                // either way.
                Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(OldFolder, NewFolder, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.UICancelOption.DoNothing);
                Class_fuc.DeleteFolderAndFile(OldFolder);
            }
        }

        /// <summary>
        /// Sets process-wide ServicePointManager defaults, so it affects connections to every host
        /// opened through that manager.
        /// </summary>
        public void ServicePointManagerInit()
        {
            // Allows 10 connections per host. The idle time is 30 × 60 × 1000 = 1,800,000 ms, i.e.
            // 30 minutes. TLS 1.0, 1.1 and 1.2 are all allowed.
            ServicePointManager.DefaultConnectionLimit = 10;
            ServicePointManager.MaxServicePointIdleTime = 30 * 60 * 1000;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        public void InitSphereImageSetting()
        {
            //保存する球状画像編集リストを操作する設定がバージョン1.25.0で追加
            //バージョン1.24.0より更新された場合、落ちるのでSettingのresetを行う。
            try
            {
                // Reading throws when the setting is absent, and the catch stores false for it.
                bool editEnable = Properties.Settings.Default.SphereImageAddEnable;
            }
            catch (Exception)
            {
                // Stores false and saves it at once, so later reads of this setting find a value.
                Properties.Settings.Default.SphereImageAddEnable = false;
                Properties.Settings.Default.Save();
            }

            //デフォルトの文字列をリソースファイルに記入する関係で初回は代入しているが、その都度更新した方がいいかと思いバージョンチェックせずに更新
            try
            {
                // This step runs on every call, not just the first, so a stored placeholder is
                // always replaced with the current resource text.
                string sphereImageString = Properties.Settings.Default.SphereImageAddString;
                // Null is treated like a missing setting and replaced with the resource default.
                if (sphereImageString == null)
                {
                    throw new Exception();
                }
                else
                {
                    //デフォルトの場合はリソースファイルの内容を入れるようにする
                    if (sphereImageString.Equals(SETTING_SPHEREIMAGE_STRING))
                    {
                        // Only a value equal to the placeholder key is replaced. Any other
                        // non-null value, including an empty string, is kept as the user's own
                        // text.
                        Properties.Settings.Default.SphereImageAddString = Properties.Resources.SphereImageSettingDefault;
                        Properties.Settings.Default.Save();
                    }
                }
            }
            catch (Exception)
            {
                // Reached when reading the setting throws or when it holds null. In both cases the
                // resource default is stored and saved.
                Properties.Settings.Default.SphereImageAddString = Properties.Resources.SphereImageSettingDefault;
                Properties.Settings.Default.Save();
            }
        }

        public void InitExportBooksSetting()
        {
            /**********TCエクスポートに関する初期設定等 ここから**********/
            String tmpbooks = Properties.Settings.Default.exportBooksLayeringEnable;
            // ToLower on a null value throws, and nothing in this method catches that exception.
            String tmpMS = Properties.Settings.Default.LayerEnable_MainSheet;
            String tmpSS = Properties.Settings.Default.LayerEnable_SharedSheet;
            String tmpPS = Properties.Settings.Default.LayerEnable_PersonalSheet;
            // If any one of the four values is not "true" or "false" (case-insensitive), all four
            // are reset to their defaults together.
            if (tmpbooks.ToLower() != "true" && tmpbooks.ToLower() != "false"
                || tmpMS.ToLower() != "true" && tmpMS.ToLower() != "false"
                || tmpSS.ToLower() != "true" && tmpSS.ToLower() != "false"
                || tmpPS.ToLower() != "true" && tmpPS.ToLower() != "false")
            {
                //初回
                DalroVik.Properties.Settings.Default.exportBooksLayeringEnable = "true";
                // Example: values "TRUE", "false", "yes" and "true" reset all four, because "yes"
                // fails the check. Layering and the main and shared sheets go back to "true", and
                // the personal sheet to "false".
                DalroVik.Properties.Settings.Default.LayerEnable_MainSheet = "true";
                DalroVik.Properties.Settings.Default.LayerEnable_SharedSheet = "true";
                DalroVik.Properties.Settings.Default.LayerEnable_PersonalSheet = "false";
            }


            //初回も2回目以降も設定保存
            DalroVik.Properties.Settings.Default.Save();
            /**********TCエクスポートに関する初期設定等 ここまで**********/

        }
    }
}
