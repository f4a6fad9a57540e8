/*
 * Keeps one in-memory table of photo-album layout formats, keyed by layout name, in step with
 * three other places: the workbooks in a template folder, a PhotoAlbumFormatData subfolder holding
 * per-format XML and images, and the book entries held by PhotoAlbumBookModel. CreateFormatTable
 * scans the folder. A registered workbook that already has a stored subfolder is loaded through
 * ReadPhotoXML, and a registered one without a subfolder is analysed and stored through
 * ReadPhotoTemplate. Workbooks, folders and book entries with no counterpart are deleted. Rows are
 * gathered in a scratch table built by SetFormatTable and then copied into the shared table in
 * display order. AddFormat and DeleteFormat change one format at a time, updating the table, its
 * files and the book model together, and failures are reported through ErrorCode and ErrorMessage
 * on the single Instance.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using XmlModel;


namespace PhotoAlbum
{
    /// <summary>
    /// フォーマットデータテーブルの管理Data
    /// </summary>
    public class PhotoAlbumFormatManagementBook : IDisposable
    {
        /// <summary>
        /// 破棄されているかどうかを示す値です。
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// classのInstance
        /// </summary>
        private static PhotoAlbumFormatManagementBook instance;

        /// <summary>
        /// フォーマットデータテーブル管理data名.
        /// </summary>
        public const string photoAlbumFormatTableName = "format";

        /// <summary>
        /// フォーマットデータテーブル管理data.
        /// </summary>
        public DataTable photoAlbumFormatTable = new DataTable(photoAlbumFormatTableName);

        /// <summary>
        /// Error Code.
        /// </summary>
        private int errorCode;

        /// <summary>
        /// Photo Album Classの初期化.
        /// </summary>
        private PhotoAlbumFormatManagementBook()
        {
            // Field initializers run before this body, so the table already exists here and only
            // receives its columns and its LayoutType primary key; the constructor is private, so
            // Instance is the only way to obtain the object.
            SetFormatTable(photoAlbumFormatTable);
        }

        /// <summary>
        /// オブジェクトを破棄します。
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) only records the disposed flag; SuppressFinalize then keeps the
            // finalizer from calling Dispose(false) later.
            Dispose(true);

            // GCから、Finalizeメソッドを呼ばなくてもよい
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 各Classでリソースを破棄する処理
        /// </summary>
        /// <param name="disposing">True:リソース破棄</param>
        protected void Dispose(bool disposing)
        {
            // A repeated call, from user code or from the finalizer, returns here; the disposing
            // argument is not consulted, so both paths do the same thing.
            if (disposed) return;

            // 破棄されていることを格納します。
            disposed = true;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        /// <remarks>
        /// ※デストラクタは可能な限り実装しないようにするべきです。必要であれば上記のDisposeメソッド内にInvalidate処理
        /// 　プロパティを追加プロパティの値を破棄します。
        /// </remarks>
        ~PhotoAlbumFormatManagementBook()
        {
            // Runs only when Dispose was never called, because Dispose suppresses finalization.
            Dispose(false);
        }

        /// <summary>
        /// Instance値
        /// </summary>
        public static PhotoAlbumFormatManagementBook Instance
        {
            get
            {
                // Created lazily on first access; every later access returns the same object, so
                // the format table, Dpi and error state are shared by all callers.
                if (instance == null)
                {
                    instance = new PhotoAlbumFormatManagementBook();
                }

                return instance;
            }
        }

        /// <summary>
        /// Error Code値
        /// </summary>
        public int ErrorCode
        {
            get { return errorCode; }
            set
            {
                errorCode = value;
                // Writing a code also replaces ErrorMessage with that code's text from
                // PhotoAlbumErrorConst.ErrorMessageList, so every code assigned in this file (0,
                // 100, or one copied from the format checker) needs an entry there. Because
                // Instance is the only object, this updates this object's own message. Callers
                // that want a more specific text assign ErrorMessage after ErrorCode, as the catch
                // blocks below do.
                PhotoAlbumFormatManagementBook.Instance.ErrorMessage = PhotoAlbumErrorConst.ErrorMessageList[errorCode];
            }
        }

        /// <summary>
        /// ErrorMessage値
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// DPI値
        /// </summary>
        public float Dpi { get; set; }

        /// <summary>
        /// フォーマットデータテーブル作成
        /// </summary>
        /// <param name="dir">テンプレート探査ディレクトリ名</param>
        /// <returns>true:成功,false:失敗</returns>
        public bool CreateFormatTable(string dir)
        {
            // rt stays true unless the catch below runs; failures reported by ReadPhotoXML or
            // ReadPhotoTemplate return false directly instead. Dpi should be set before calling,
            // because ReadPhotoTemplate hands it to the format checker.
            bool rt = true;

            try
            {
                // フォーマットデータテーブルを生成
                ErrorCode = 0;
                // The shared table is emptied first, so an early false return further down leaves
                // it with no rows; new rows are collected in wkTable and copied over only after
                // the whole scan and all deletions have succeeded.
                photoAlbumFormatTable.Clear();
                DataTable wkTable = new DataTable(PhotoAlbumFormatManagementBook.photoAlbumFormatTableName);
                // wkTable gets the same columns and key as the shared table, which the
                // column-by-column copies at the end depend on.
                SetFormatTable(wkTable);

                // テンプレート格納用のエクセルフォーマット読み込み
                string[] filenameList = Directory.GetFiles(dir);

                // テンプレート格納用のエクセルフォーマット情報のINDEX情報＆保存テンプレートデータXML読み込み
                string photoAlbumpDir = Path.Combine(dir, "PhotoAlbumFormatData");
                // The store folder is created when missing so that GetDirectories below does not
                // fail on a first run; each subfolder is named after a workbook's base name, for
                // example PhotoAlbumFormatData\Vertical3Left for Vertical3Left.xlsx.
                if (!Directory.Exists(photoAlbumpDir))
                {
                    Directory.CreateDirectory(photoAlbumpDir);
                }
                // formatName holds the bare folder names in the same order as formats, so an index
                // found in one is valid in the other; ReadPhotoXML and the delete branch rely on
                // that.
                string[] formats = Directory.GetDirectories(photoAlbumpDir);
                List<string> formatName = new List<string>();
                if (formats.Length > 0)
                {
                    foreach (string s in formats)
                    {
                        formatName.Add(Path.GetFileName(s));
                    }
                }

                // 削除ファイル格納
                List<string> deleteFileName = new List<string>();
                // Deletions are only queued during the scan and carried out after it, so the loops
                // below still see every file and folder as they were.
                List<string> deleteDirName = new List<string>();

                // エクセルファイル確認
                foreach (string file in filenameList)
                {
                    // The extension is trimmed and lower-cased, so Custom.XLSX is accepted while
                    // .xls, .xlsm and other files are skipped; Directory.GetFiles lists only the
                    // top level of dir.
                    string extention = Path.GetExtension(file).Trim().ToLower();
                    string fileName = Path.GetFileNameWithoutExtension(file);
                    if (extention != ".xlsx")
                    {
                        continue;
                    }

                    // findFormat is -1 when the workbook has no stored folder; it is used as an
                    // index only after a Contains check or a 0 <= test.
                    int findFormat = formatName.IndexOf(fileName);
                    // A workbook is kept only when the book model has an entry for its base name;
                    // otherwise it is queued for deletion together with its folder.
                    PhotoAlbumBookXml fDataXml = PhotoAlbumBookModel.Instance.SearchPhotoAlbumBookXml(fileName);

                    if (fDataXml != null)
                    {
                        // フォーマットEXCELチェッククラスインスタンス確保
                        PhotoAlbumCheckFormatBook photoAlbumCheckFormat = new PhotoAlbumCheckFormatBook();

                        // シート情報主なファイルは何度も解析していたのでここで制限
                        List<SheetAnalysisResultBook> sheetAnalysisResultList = new List<SheetAnalysisResultBook>();

                        // 格納情報あり
                        if (formatName.Contains(fileName))
                        {
                            // フォーマット情報表示
                            if (!this.ReadPhotoXML(ref wkTable, formats, findFormat, fileName))
                            {
                                // Stops the whole rebuild at the first format that fails to load;
                                // no deletions have run yet, and ErrorCode and ErrorMessage name
                                // the failing file.
                                return false;
                            }
                        }
                        // 格納情報なし
                        else
                        {
                            // 追加フォーマット情報表示
                            if (!ReadPhotoTemplate(
                                ref wkTable,
                                photoAlbumCheckFormat,
                                sheetAnalysisResultList,
                                file,
                                fDataXml,
                                photoAlbumpDir,
                                fileName))
                            {
                                // Same early exit for a workbook that fails the format check or
                                // whose store files cannot be written; folders already created for
                                // earlier workbooks in this scan stay on disk.
                                return false;
                            }
                        }
                    }
                    else
                    {
                        deleteFileName.Add(file);
                        if (0 <= findFormat)
                        {
                            // The folder path is taken from formats at the same index, so it
                            // matches the string form that later loops compare against.
                            deleteDirName.Add(formats[findFormat]);
                        }
                    }
                }

                // BOOK情報確認
                List<string> bookfileNames = new List<string>();
                // filenames takes the base name of every file in dir, whatever its extension, so a
                // book entry survives if any file with that name exists.
                List<string> filenames = new List<string>();
                foreach (string file in filenameList)
                {
                    filenames.Add(Path.GetFileNameWithoutExtension(file));
                }

                //FormatファイルにファイルName（PhotoAlbumBookModel.photoAlbumBookList）があるかを確認
                foreach (PhotoAlbumBookXml photoAlbumBook in PhotoAlbumBookModel.Instance.photoAlbumBooksXml.photoAlbumBookList)
                {
                    // A book entry whose workbook is gone loses both its model entry and its
                    // stored folder; for example, a book Custom with no Custom.* file in dir
                    // queues PhotoAlbumFormatData\Custom and the entry itself.
                    if (0 > filenames.IndexOf(photoAlbumBook.FileName))
                    {
                        //フォルダ構成ファイル名
                        string thubmTempFolderPath = Path.Combine(photoAlbumpDir, photoAlbumBook.FileName);


                        //フォルダ確認
                        if (Directory.Exists(thubmTempFolderPath))
                        {
                            deleteDirName.Add(thubmTempFolderPath);
                        }

                        //削除リストに追加
                        bookfileNames.Add(photoAlbumBook.FileName);
                    }
                }

                //FormatファイルにファイルName（PhotoAlbumBookModel.photoAlbumBookList）があるかを確認
                foreach (string formatFileName in formatName)
                {
                    // Orphan folders with no book entry are queued too. The Contains check skips a
                    // path already queued by the first loop; without it the second
                    // Directory.Delete on that path would throw because the folder is already
                    // gone.
                    if (0 > PhotoAlbumBookModel.Instance.photoAlbumBooksXml.photoAlbumBookList.FindIndex(x => x.FileName == formatFileName))
                    {
                        //フォルダ構成ファイル名
                        string formatFolderPath = Path.Combine(photoAlbumpDir, formatFileName);

                        //フォルダ確認
                        if (!deleteDirName.Contains(formatFolderPath))
                        {
                            deleteDirName.Add(formatFolderPath);
                        }
                    }
                }



                // フォーマットデータTableから参照できるけど格納フォルダにないBOOK情報、分析データについて削除
                foreach (string bookfileName in bookfileNames)
                {
                    // Book entries are removed first, then workbooks, then folders; any exception
                    // here ends the method through the catch with false, leaving the shared table
                    // empty.
                    PhotoAlbumBookModel.Instance.DeletePhotoAlbumBookXml(bookfileName);
                }

                foreach (string deleteFile in deleteFileName)
                {
                    File.Delete(deleteFile);
                }

                // The recursive flag removes each folder together with its XML files and image
                // subfolders.
                foreach (string deleteFld in deleteDirName)
                {
                    Directory.Delete(deleteFld, true);
                }



                // フォーマットデータ関連作成・更新
                wkTable.AcceptChanges();
                // User-added formats are copied first, walking wkTable backwards so the most
                // recently scanned one comes first. Rows are rebuilt field by field because a
                // DataRow belongs to one table and cannot be added to another.
                for (int i = (wkTable.Rows.Count - 1); 0 <= i; i--)
                {
                    if ((PhotoAlbumFormatMountingType)wkTable.Rows[i]["MountingType"] == PhotoAlbumFormatMountingType.TYPE_USER_ADD)
                    {
                        DataRow dRow = photoAlbumFormatTable.NewRow();
                        dRow["FileName"] = wkTable.Rows[i]["FileName"];
                        dRow["ReportSheet"] = wkTable.Rows[i]["ReportSheet"];
                        dRow["CoverSheet"] = wkTable.Rows[i]["CoverSheet"];
                        dRow["LayoutType"] = wkTable.Rows[i]["LayoutType"];
                        dRow["MountingType"] = wkTable.Rows[i]["MountingType"];
                        dRow["ThumbnailStandard"] = wkTable.Rows[i]["ThumbnailStandard"];
                        dRow["ThumbnailCustom"] = wkTable.Rows[i]["ThumbnailCustom"];
                        dRow["ThumbnailCustomCover"] = wkTable.Rows[i]["ThumbnailCustomCover"];
                        dRow["ReportAnalysisResult"] = wkTable.Rows[i]["ReportAnalysisResult"];
                        dRow["CoverAnalysisResult"] = wkTable.Rows[i]["CoverAnalysisResult"];
                        photoAlbumFormatTable.Rows.Add(dRow);
                    }
                }
                // Then at most one standard format per layout, in the fixed order Vertical3Left,
                // Vertical3Right, Vertical6Up, Horizontal8Up. The break keeps only the first
                // match, and a standard row with any other layout name is not copied. Example:
                // wkTable rows A (user), Vertical6Up, B (user), Vertical3Left end up in the order
                // B, A, Vertical3Left, Vertical6Up.
                for (int i = 0; i < wkTable.Rows.Count; i++)
                {
                    if ((PhotoAlbumFormatMountingType)wkTable.Rows[i]["MountingType"] == PhotoAlbumFormatMountingType.TYPE_STANDARD
                        && (string)wkTable.Rows[i]["LayoutType"] == "Vertical3Left")
                    {
                        DataRow dRow = photoAlbumFormatTable.NewRow();
                        dRow["FileName"] = wkTable.Rows[i]["FileName"];
                        dRow["ReportSheet"] = wkTable.Rows[i]["ReportSheet"];
                        dRow["CoverSheet"] = wkTable.Rows[i]["CoverSheet"];
                        dRow["LayoutType"] = wkTable.Rows[i]["LayoutType"];
                        dRow["MountingType"] = wkTable.Rows[i]["MountingType"];
                        dRow["ThumbnailStandard"] = wkTable.Rows[i]["ThumbnailStandard"];
                        dRow["ThumbnailCustom"] = wkTable.Rows[i]["ThumbnailCustom"];
                        dRow["ThumbnailCustomCover"] = wkTable.Rows[i]["ThumbnailCustomCover"];
                        dRow["ReportAnalysisResult"] = wkTable.Rows[i]["ReportAnalysisResult"];
                        dRow["CoverAnalysisResult"] = wkTable.Rows[i]["CoverAnalysisResult"];
                        photoAlbumFormatTable.Rows.Add(dRow);
                        break;
                    }
                }
                // Second fixed slot: the Vertical3Right standard layout, copied the same way.
                for (int i = 0; i < wkTable.Rows.Count; i++)
                {
                    if ((PhotoAlbumFormatMountingType)wkTable.Rows[i]["MountingType"] == PhotoAlbumFormatMountingType.TYPE_STANDARD
                        && (string)wkTable.Rows[i]["LayoutType"] == "Vertical3Right")
                    {
                        DataRow dRow = photoAlbumFormatTable.NewRow();
                        dRow["FileName"] = wkTable.Rows[i]["FileName"];
                        dRow["ReportSheet"] = wkTable.Rows[i]["ReportSheet"];
                        dRow["CoverSheet"] = wkTable.Rows[i]["CoverSheet"];
                        dRow["LayoutType"] = wkTable.Rows[i]["LayoutType"];
                        dRow["MountingType"] = wkTable.Rows[i]["MountingType"];
                        dRow["ThumbnailStandard"] = wkTable.Rows[i]["ThumbnailStandard"];
                        dRow["ThumbnailCustom"] = wkTable.Rows[i]["ThumbnailCustom"];
                        dRow["ThumbnailCustomCover"] = wkTable.Rows[i]["ThumbnailCustomCover"];
                        dRow["ReportAnalysisResult"] = wkTable.Rows[i]["ReportAnalysisResult"];
                        dRow["CoverAnalysisResult"] = wkTable.Rows[i]["CoverAnalysisResult"];
                        photoAlbumFormatTable.Rows.Add(dRow);
                        break;
                    }
                }
                // Third fixed slot: the Vertical6Up standard layout.
                for (int i = 0; i < wkTable.Rows.Count; i++)
                {
                    if ((PhotoAlbumFormatMountingType)wkTable.Rows[i]["MountingType"] == PhotoAlbumFormatMountingType.TYPE_STANDARD
                        && (string)wkTable.Rows[i]["LayoutType"] == "Vertical6Up")
                    {
                        DataRow dRow = photoAlbumFormatTable.NewRow();
                        dRow["FileName"] = wkTable.Rows[i]["FileName"];
                        dRow["ReportSheet"] = wkTable.Rows[i]["ReportSheet"];
                        dRow["CoverSheet"] = wkTable.Rows[i]["CoverSheet"];
                        dRow["LayoutType"] = wkTable.Rows[i]["LayoutType"];
                        dRow["MountingType"] = wkTable.Rows[i]["MountingType"];
                        dRow["ThumbnailStandard"] = wkTable.Rows[i]["ThumbnailStandard"];
                        dRow["ThumbnailCustom"] = wkTable.Rows[i]["ThumbnailCustom"];
                        dRow["ThumbnailCustomCover"] = wkTable.Rows[i]["ThumbnailCustomCover"];
                        dRow["ReportAnalysisResult"] = wkTable.Rows[i]["ReportAnalysisResult"];
                        dRow["CoverAnalysisResult"] = wkTable.Rows[i]["CoverAnalysisResult"];
                        photoAlbumFormatTable.Rows.Add(dRow);
                        break;
                    }
                }
                // Last fixed slot: the Horizontal8Up standard layout.
                for (int i = 0; i < wkTable.Rows.Count; i++)
                {
                    if ((PhotoAlbumFormatMountingType)wkTable.Rows[i]["MountingType"] == PhotoAlbumFormatMountingType.TYPE_STANDARD
                        && (string)wkTable.Rows[i]["LayoutType"] == "Horizontal8Up")
                    {
                        DataRow dRow = photoAlbumFormatTable.NewRow();
                        dRow["FileName"] = wkTable.Rows[i]["FileName"];
                        dRow["ReportSheet"] = wkTable.Rows[i]["ReportSheet"];
                        dRow["CoverSheet"] = wkTable.Rows[i]["CoverSheet"];
                        dRow["LayoutType"] = wkTable.Rows[i]["LayoutType"];
                        dRow["MountingType"] = wkTable.Rows[i]["MountingType"];
                        dRow["ThumbnailStandard"] = wkTable.Rows[i]["ThumbnailStandard"];
                        dRow["ThumbnailCustom"] = wkTable.Rows[i]["ThumbnailCustom"];
                        dRow["ThumbnailCustomCover"] = wkTable.Rows[i]["ThumbnailCustomCover"];
                        dRow["ReportAnalysisResult"] = wkTable.Rows[i]["ReportAnalysisResult"];
                        dRow["CoverAnalysisResult"] = wkTable.Rows[i]["CoverAnalysisResult"];
                        photoAlbumFormatTable.Rows.Add(dRow);
                        break;
                    }
                }
                // Sets every copied row's RowState to Unchanged before callers use the table.
                photoAlbumFormatTable.AcceptChanges();
            }
            catch (Exception e)
            {
                // Exceptions end here with false; ErrorCode keeps the 0 set at the start, so the
                // message is only written to the console.
                Console.WriteLine(e.Message);
                rt = false;
            }

            return rt;
        }

        /// <summary>
        /// 登録されていた分析データ含めて読み込む
        /// </summary>
        /// <param name="wkTable">読み込みデータ格納</param>
        /// <param name="directorys">テンプレート保存ディレクトリ</param>
        /// <param name="index">テンプレート保存ディレクトリのIndex</param>
        /// <param name="fileName">フォーマットデータ作成時に利用するテンプレート名</param>
        /// <returns>true:成功,false:失敗</returns>
        private bool ReadPhotoXML(ref DataTable wkTable, string[] directorys, int index, string fileName)
        {
            // ディレクトリ名探査
            string filePath = Path.Combine(directorys[index], Path.ChangeExtension(fileName, "xml"));
            // Expected contents of a stored format folder, for example for Custom: Custom.xml,
            // Custom_reportAnalysis.xml, Custom_coverAnalysis.xml and the image folders
            // reportSheet and coverSheet. ChangeExtension gives the same result for "xml" and
            // ".xml", so these names match the ones ReadPhotoTemplate and AddFormat write.
            string reportFile = Path.Combine(directorys[index], Path.ChangeExtension(fileName + "_reportAnalysis", "xml"));
            string coverFile = Path.Combine(directorys[index], Path.ChangeExtension(fileName + "_coverAnalysis", "xml"));
            string customReport = Path.Combine(directorys[index], "reportSheet");
            string customCover = Path.Combine(directorys[index], "coverSheet");

            // errorLoadFile is updated before each read, so the error message names the file being
            // read when an exception occurred.
            string errorLoadFile = "";
            try
            {
                errorLoadFile = filePath;
                // A missing photoInfo root or child element makes Element return null and the
                // Value access throw, which the catch turns into error 100.
                XElement formatData = XDocument.Load(filePath).Element("photoInfo");
                DataRow dRow = wkTable.NewRow();
                // FileName holds the workbook path written by ReadPhotoTemplate or AddFormat, not
                // the base name; LayoutType holds the base name used as the key.
                dRow["FileName"] = formatData.Element("FileName").Value;
                dRow["ReportSheet"] = formatData.Element("ReportSheet").Value;
                dRow["CoverSheet"] = formatData.Element("CoverSheet").Value;
                dRow["LayoutType"] = formatData.Element("LayoutType").Value;
                // The header stores MountingType as its integer value, as written by
                // ReadPhotoTemplate and AddFormat.
                dRow["MountingType"] = formatData.Element("MountingType").Value;
                dRow["ThumbnailStandard"] = formatData.Element("ThumbnailStandard").Value;
                // The object columns start out null and are filled below only when their source
                // exists.
                dRow["ReportAnalysisResult"] = null;
                dRow["CoverAnalysisResult"] = null;
                dRow["ThumbnailCustom"] = null;
                dRow["ThumbnailCustomCover"] = null;

                // 分析結果読み込み
                DataContractSerializer serializer = new DataContractSerializer(typeof(SheetAnalysisResultBook));

                // An analysis file is read only for a sheet that the header names; an empty sheet
                // name leaves that result null. One serializer instance serves both files.
                if (!string.IsNullOrEmpty(dRow["ReportSheet"].ToString()))
                {
                    errorLoadFile = reportFile;
                    using (XmlReader xmlReader = XmlReader.Create(reportFile))
                    {
                        dRow["ReportAnalysisResult"] = (SheetAnalysisResultBook)serializer.ReadObject(xmlReader);
                    }
                }
                if (!string.IsNullOrEmpty(dRow["CoverSheet"].ToString()))
                {
                    errorLoadFile = coverFile;
                    using (XmlReader xmlReader = XmlReader.Create(coverFile))
                    {
                        dRow["CoverAnalysisResult"] = (SheetAnalysisResultBook)serializer.ReadObject(xmlReader);
                    }
                }

                // カスタム画像設定
                if ((PhotoAlbumFormatMountingType)dRow["MountingType"] == PhotoAlbumFormatMountingType.TYPE_USER_ADD)
                {
                    // Only user-added formats get custom thumbnails, taken from the first file
                    // Directory.GetFiles lists in reportSheet. GetFiles does not promise an order,
                    // and an empty or missing folder throws and fails the load.
                    if (!string.IsNullOrEmpty(dRow["ReportSheet"].ToString()))
                    {
                        errorLoadFile = customReport;
                        string[] customReportFile = Directory.GetFiles(customReport);
                        errorLoadFile = customReportFile[0];
                        Image image;
                        // The image is produced inside the using statement, so the FileStream is
                        // closed before the row takes the image.
                        using (FileStream fs = new FileStream(customReportFile[0], System.IO.FileMode.Open, System.IO.FileAccess.Read)) image = Utility.ImageUtility.CopyFromStream(fs);
                        dRow["ThumbnailCustom"] = image;
                    }
                    // Same for the cover sheet, reading the first file of the coverSheet folder.
                    if (!string.IsNullOrEmpty(dRow["CoverSheet"].ToString()))
                    {
                        errorLoadFile = customReport;
                        string[] customCoverFile = Directory.GetFiles(customCover);
                        errorLoadFile = customCoverFile[0];
                        Image image;
                        using (FileStream fs = new FileStream(customCoverFile[0], System.IO.FileMode.Open, System.IO.FileAccess.Read)) image = Utility.ImageUtility.CopyFromStream(fs);
                        dRow["ThumbnailCustomCover"] = image;
                    }
                }

                // The row is added only after every read has succeeded, so a failed load adds
                // nothing to wkTable.
                wkTable.Rows.Add(dRow);
            }
            catch (Exception)
            {
                // Setting ErrorCode first fills in the generic text, which the next line replaces
                // with that text followed by the failing path in parentheses.
                ErrorCode = 100;
                ErrorMessage = string.Format("{0}({1})", PhotoAlbumErrorConst.ErrorMessageList[ErrorCode], errorLoadFile);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 書式設定ファイル読み込み
        /// </summary>
        /// <param name="wkTable">書式設定ファイル読み込みデータ</param>
        /// <param name="photoAlbumCheckFormat">書式設定ファイルチェッククラス</param><param name="sheetAnalysisResultList">チェック済みシート分析データリスト</param>
        /// <param name="file">フォルダ参照のテンプレート書式</param>
        /// <param name="photoAlbumBookXml">フォルダ参照のテンプレートXML</param>
        /// <param name="photoAlbumPutDirectory">参照テンプレート格納ディレクトリ</param>
        /// <param name="fileName">フォーマットデータ作成時に利用する参照テンプレート名</param>
        /// <returns>true:成功,false:失敗</returns>
        private bool ReadPhotoTemplate(
            ref DataTable wkTable,
            PhotoAlbumCheckFormatBook photoAlbumCheckFormat,
            List<SheetAnalysisResultBook> sheetAnalysisResultList,
            string file,
            PhotoAlbumBookXml photoAlbumBookXml,
            string photoAlbumPutDirectory,
            string fileName)
        {
            // DPI情報設定
            photoAlbumCheckFormat.Dpi = Dpi;

            // フォーマットEXCELチェック
            if (!photoAlbumCheckFormat.CheckFormat(file, photoAlbumBookXml.ReportSheet, photoAlbumBookXml.CoverSheet, ref sheetAnalysisResultList, false))
            {
                // The checker's code and message are copied over; assigning ErrorCode looks up its
                // standard text, and the checker's own message then overwrites it.
                ErrorCode = photoAlbumCheckFormat.ErrorCode;
                ErrorMessage = photoAlbumCheckFormat.ErrorMessage;
                return false;
            }

            try
            {
                // 格納フォルダ検索あればスキップしなければ作成
                string photoAlbumLayoutDir = Path.Combine(photoAlbumPutDirectory, fileName);
                // The folder is named after the workbook's base name, the name CreateFormatTable
                // matches on the next scan, where its presence selects ReadPhotoXML instead of a
                // new analysis.
                if (!Directory.Exists(photoAlbumLayoutDir))
                {
                    Directory.CreateDirectory(photoAlbumLayoutDir);
                }

                // XML情報が存在しなければ作成
                string headerFormatDataPath = Path.Combine(photoAlbumLayoutDir, Path.ChangeExtension(fileName, ".xml"));

                // シート分析結果抽出
                SheetAnalysisResultBook reportAnalysis = sheetAnalysisResultList.Find(x => string.Compare(x.SheetName, photoAlbumBookXml.ReportSheet, true) == 0);
                // Sheets are matched case-insensitively against the names in the book entry;
                // either result is null when the checker produced no analysis for that sheet.
                SheetAnalysisResultBook coverAnalysis = sheetAnalysisResultList.Find(x => string.Compare(x.SheetName, photoAlbumBookXml.CoverSheet, true) == 0);

                // 標準フォーマットか否か
                PhotoAlbumFormatMountingType mountingType = PhotoAlbumFormatMountingType.TYPE_USER_ADD;
                string thumbnailStandard = "";
                // A format counts as standard only when its report sheet was analysed and its base
                // name is in PhotoAlbumBookModel.StandardFile; every other case stays user-added
                // with an empty standard thumbnail name.
                if (reportAnalysis != null)
                {
                    if (PhotoAlbumBookModel.StandardFile.Contains(fileName))
                    {
                        mountingType = PhotoAlbumFormatMountingType.TYPE_STANDARD;
                        thumbnailStandard = PhotoAlbumBookModel.Instance.GetPhoAlbumThumnailName(fileName);
                    }
                    else
                    {
                        mountingType = PhotoAlbumFormatMountingType.TYPE_USER_ADD;
                        thumbnailStandard = "";
                    }
                }
                // ヘッダー情報書式作成
                if (!File.Exists(headerFormatDataPath))
                {
                    // The header XML is written only when absent, so an existing header is not
                    // refreshed by a later analysis. It records the workbook path as FileName, the
                    // base name as LayoutType and MountingType as an int.
                    PhotoAlbumDataTableInfo fStructInfo = new PhotoAlbumDataTableInfo();
                    fStructInfo.FileName = file;
                    fStructInfo.ReportSheet = photoAlbumBookXml.ReportSheet;
                    fStructInfo.CoverSheet = photoAlbumBookXml.CoverSheet;
                    fStructInfo.LayoutType = fileName;
                    fStructInfo.MountingType = (int)mountingType;
                    fStructInfo.ThumbnailStandard = thumbnailStandard;

                    // Declares UTF-8 with standalone set; these element names are the ones
                    // ReadPhotoXML reads back.
                    XDocument xml = new XDocument(
                        new XDeclaration("1.0", "utf-8", "true"),
                            new XElement("photoInfo",
                                new XElement("FileName", fStructInfo.FileName),
                                new XElement("ReportSheet", fStructInfo.ReportSheet),
                                new XElement("CoverSheet", fStructInfo.CoverSheet),
                                new XElement("LayoutType", fStructInfo.LayoutType),
                                new XElement("MountingType", fStructInfo.MountingType),
                                new XElement("ThumbnailStandard", fStructInfo.ThumbnailStandard)
                            )
                    );
                    xml.Save(headerFormatDataPath);
                }

                // With a report analysis, the row also keeps the optional cover analysis, and each
                // available result is serialized next to the header so that later scans load it
                // through ReadPhotoXML.
                if (reportAnalysis != null)
                {
                    // 情報を格納
                    DataRow dRow = wkTable.NewRow();
                    // The row's FileName is the workbook path while LayoutType is its base name,
                    // the key that Rows.Find uses elsewhere.
                    dRow["FileName"] = file;
                    dRow["ReportSheet"] = photoAlbumBookXml.ReportSheet;
                    dRow["CoverSheet"] = photoAlbumBookXml.CoverSheet;
                    dRow["LayoutType"] = fileName;
                    dRow["MountingType"] = mountingType;
                    dRow["ThumbnailStandard"] = thumbnailStandard;
                    dRow["ThumbnailCustom"] = null;
                    dRow["ThumbnailCustomCover"] = null;
                    dRow["ReportAnalysisResult"] = reportAnalysis;
                    dRow["CoverAnalysisResult"] = null;
                    if (coverAnalysis != null)
                    {
                        dRow["CoverAnalysisResult"] = coverAnalysis;
                    }
                    wkTable.Rows.Add(dRow);

                    // 解析結果XML作成
                    string reportAnalysisPath = Path.Combine(photoAlbumLayoutDir, Path.ChangeExtension(fileName + "_reportAnalysis", ".xml"));
                    string coverAnalysisPath = Path.Combine(photoAlbumLayoutDir, Path.ChangeExtension(fileName + "_coverAnalysis", ".xml"));
                    DataContractSerializer serializer = new DataContractSerializer(typeof(SheetAnalysisResultBook));

                    XmlWriterSettings settings = new XmlWriterSettings();
                    // UTF8Encoding(false) writes the analysis files without a byte-order mark;
                    // XmlWriter.Create replaces any file already at the path.
                    settings.Encoding = new UTF8Encoding(false);

                    //解析結果作成
                    using (var w = XmlWriter.Create(reportAnalysisPath, settings)) serializer.WriteObject(w, reportAnalysis);
                    // The cover file is written only when a cover analysis exists.
                    if (coverAnalysis != null)
                    {
                        using (var w = XmlWriter.Create(coverAnalysisPath, settings)) serializer.WriteObject(w, coverAnalysis);
                    }
                }
                else if (coverAnalysis != null)
                {
                    // A workbook with only a cover analysis becomes a user-added row without a
                    // report result; when neither sheet was analysed, no row is added and the
                    // method still returns true.
                    DataRow dRow = wkTable.NewRow();
                    dRow["FileName"] = file;
                    dRow["ReportSheet"] = photoAlbumBookXml.ReportSheet;
                    dRow["CoverSheet"] = photoAlbumBookXml.CoverSheet;
                    dRow["LayoutType"] = fileName;
                    dRow["MountingType"] = PhotoAlbumFormatMountingType.TYPE_USER_ADD;
                    dRow["ThumbnailStandard"] = "";
                    dRow["ThumbnailCustom"] = null;
                    dRow["ThumbnailCustomCover"] = null;
                    dRow["ReportAnalysisResult"] = null;
                    dRow["CoverAnalysisResult"] = coverAnalysis;
                    wkTable.Rows.Add(dRow);

                    string coverAnalysisPath = Path.Combine(photoAlbumLayoutDir, Path.ChangeExtension(fileName + "_coverAnalysis", ".xml"));
                    DataContractSerializer serializer = new DataContractSerializer(typeof(SheetAnalysisResultBook));

                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Encoding = new UTF8Encoding(false);

                    using (var w = XmlWriter.Create(coverAnalysisPath, settings)) serializer.WriteObject(w, coverAnalysis);
                }
            }
            catch (Exception)
            {
                // Any file or folder failure is reported as code 100 with the workbook path
                // appended.
                ErrorCode = 100;
                ErrorMessage = string.Format("{0}({1})", PhotoAlbumErrorConst.ErrorMessageList[ErrorCode], file);
                return false;
            }

            return true;
        }

        /// <summary>
        /// フォーマットの追加
        /// </summary>
        /// <param name="file">追加のテンプレート書式に更新されたURL先</param>
        /// <param name="formName">追加の基準となるテンプレート書式名(フォルダ名)</param>
        /// <param name="reportSheet">使用の報告書名</param>
        /// <param name="reportAnalysis">使用の報告書名の分析結果</param>
        /// <param name="coverSheet">使用の表紙名</param>
        /// <param name="coverAnalysis">使用の表紙名の分析結果</param>
        /// <returns>true:成功,false:失敗</returns>
        public bool AddFormat(
            string file,
            string formName,
            string reportSheet,
            SheetAnalysisResultBook reportAnalysis,
            string coverSheet,
            SheetAnalysisResultBook coverAnalysis)
        {
            bool rt = true;

            string extension = Path.GetExtension(file);
            // The copy is named after the layout and keeps the source extension; for example,
            // x.xlsx added as Custom becomes Custom.xlsx in PhotoAlbumDir.
            string newFile = Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, formName + extension);

            try
            {
                // Rows.Find searches the LayoutType primary key set in SetFormatTable.
                if (photoAlbumFormatTable.Rows.Find(formName) != null)
                {
                    return false;
                }
                // The copy overwrites any file of the same name already in PhotoAlbumDir.
                File.Copy(file, newFile, true);

                // フォーマットを登録
                DataRow dRow = photoAlbumFormatTable.NewRow();
                dRow["FileName"] = newFile;
                dRow["ReportSheet"] = reportSheet;
                dRow["CoverSheet"] = coverSheet;
                dRow["LayoutType"] = formName;
                dRow["MountingType"] = PhotoAlbumFormatMountingType.TYPE_USER_ADD;
                dRow["ThumbnailStandard"] = "";
                dRow["ThumbnailCustom"] = null;
                dRow["ThumbnailCustomCover"] = null;
                dRow["ReportAnalysisResult"] = reportAnalysis;
                dRow["CoverAnalysisResult"] = coverAnalysis;
                // Inserted at position 0 so the new layout is listed first. A formName already in
                // the table is rejected before the workbook is copied, and the method returns
                // false.
                photoAlbumFormatTable.Rows.InsertAt(dRow, 0);

                // 格納フォルダ確認
                string photoAlbumpDir = Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, "PhotoAlbumFormatData");
                // The store folder layout matches what ReadPhotoTemplate writes, so
                // CreateFormatTable can later load this format through ReadPhotoXML.
                if (!Directory.Exists(photoAlbumpDir))
                {
                    Directory.CreateDirectory(photoAlbumpDir);
                }
                string photoAlbumLayoutDir = Path.Combine(photoAlbumpDir, formName);
                if (!Directory.Exists(photoAlbumLayoutDir))
                {
                    Directory.CreateDirectory(photoAlbumLayoutDir);
                }

                // XML情報作成
                string headerFormatDataPath = Path.Combine(photoAlbumLayoutDir, Path.ChangeExtension(formName, ".xml"));
                // An existing header file is kept as it is; only a missing one is written.
                if (!File.Exists(headerFormatDataPath))
                {
                    PhotoAlbumDataTableInfo fStructInfo = new PhotoAlbumDataTableInfo();
                    fStructInfo.FileName = newFile;
                    fStructInfo.ReportSheet = reportSheet;
                    fStructInfo.CoverSheet = coverSheet;
                    fStructInfo.LayoutType = formName;
                    fStructInfo.MountingType = (int)PhotoAlbumFormatMountingType.TYPE_USER_ADD;
                    fStructInfo.ThumbnailStandard = "";

                    XDocument xml = new XDocument(
                        new XDeclaration("1.0", "utf-8", "true"),
                            new XElement("photoInfo",
                                new XElement("FileName", fStructInfo.FileName),
                                new XElement("ReportSheet", fStructInfo.ReportSheet),
                                new XElement("CoverSheet", fStructInfo.CoverSheet),
                                new XElement("LayoutType", fStructInfo.LayoutType),
                                new XElement("MountingType", fStructInfo.MountingType),
                                new XElement("ThumbnailStandard", fStructInfo.ThumbnailStandard)
                            )
                    );

                    xml.Save(headerFormatDataPath);
                }

                // 解析結果XML作成
                string reportAnalysisPath = Path.Combine(photoAlbumLayoutDir, Path.ChangeExtension(formName + "_reportAnalysis", ".xml"));
                string coverAnalysisPath = Path.Combine(photoAlbumLayoutDir, Path.ChangeExtension(formName + "_coverAnalysis", ".xml"));
                DataContractSerializer serializer = new DataContractSerializer(typeof(SheetAnalysisResultBook));
                
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = new UTF8Encoding(false);
                //解析結果作成
                using (var w = XmlWriter.Create(reportAnalysisPath, settings)) serializer.WriteObject(w, reportAnalysis);
                using (var w = XmlWriter.Create(coverAnalysisPath, settings)) serializer.WriteObject(w, coverAnalysis);

                // シート一覧画像を作成
                List<string> sheetNames = new List<string>();
                // Only sheets with a name are passed on to be rendered.
                if (!string.IsNullOrEmpty(reportSheet))
                {
                    sheetNames.Add(reportSheet);
                }
                if (!string.IsNullOrEmpty(coverSheet))
                {
                    sheetNames.Add(coverSheet);
                }
                Dictionary<string, Bitmap> sheetImages = new Dictionary<string, Bitmap>();
                if (PhotoAlbumBookModel.Instance.CreateSheetImage(newFile, sheetNames, ref sheetImages, reportSheet, coverSheet, photoAlbumLayoutDir))
                {
                    // Each returned image is matched by exact, case-sensitive sheet name; when the
                    // report and cover sheets share a name, the same bitmap fills both thumbnail
                    // columns. Nothing is stored when CreateSheetImage returns false.
                    foreach (KeyValuePair<string, Bitmap> keyValuePair in sheetImages)
                    {
                        DataRow dataRow = photoAlbumFormatTable.Rows.Find(formName);
                        if (dataRow != null)
                        {
                            if (keyValuePair.Key == reportSheet)
                            {
                                dataRow["ThumbnailCustom"] = keyValuePair.Value;
                            }
                            if (keyValuePair.Key == coverSheet)
                            {
                                dataRow["ThumbnailCustomCover"] = keyValuePair.Value;
                            }
                        }
                    }
                }

                photoAlbumFormatTable.AcceptChanges();
                // The book entry is added last, under formName, the base name of the copied
                // workbook; CreateFormatTable needs such an entry to keep that .xlsx instead of
                // queuing it for deletion.
                PhotoAlbumBookModel.Instance.AddPhotoAlbumBookXml(formName, reportSheet, coverSheet);

            }
            catch
            {
                // Any exception returns false without setting ErrorCode; steps already done, such
                // as the copied workbook or the inserted row, are not undone.
                rt = false;
            }

            return rt;
        }

        /// <summary>
        /// フォーマットの削除
        /// </summary>
        /// <param name="layoutType">削除のフォーマットデータテーブルレイアウト種類</param>
        /// <returns>true:成功,false:失敗</returns>
        public bool DeleteFormat(string layoutType)
        {
            try
            {
                // Looks the row up by the LayoutType primary key; an unknown layout returns false
                // without touching any file.
                DataRow dRow = photoAlbumFormatTable.Rows.Find(layoutType);
                if (dRow != null)
                {
                    // BOOK情報削除
                    PhotoAlbumBookModel.Instance.DeletePhotoAlbumBookXml((string)dRow["FileName"]);
                    // フォーマットファイル削除
                    File.Delete((string)dRow["FileName"]);
                    // フォーマットデータ削除
                    dRow.Delete();
                    // FileName is read before the row is deleted because, after Delete and
                    // AcceptChanges, the row is detached from the table and its values can no
                    // longer be read.
                    photoAlbumFormatTable.AcceptChanges();
                    // 格納フォルダ削除
                    string photoAlbumLayoutDir = Path.Combine(Path.Combine(PhotoAlbumBookModel.Instance.PhotoAlbumDir, "PhotoAlbumFormatData"), layoutType);
                    // The store folder is removed last and recursively; a missing folder is not
                    // treated as an error.
                    if (Directory.Exists(photoAlbumLayoutDir))
                    {
                        Directory.Delete(photoAlbumLayoutDir, true);
                    }
                    return true;
                }
                return false;
            }
            catch
            {
                // An exception from the file or model steps returns false; steps finished before
                // it stay done.
                return false;
            }
        }

        /// <summary>
        /// フォーマットデータテーブルの構造設定
        /// </summary>
        /// <param name="table">フォーマットデータテーブル</param>
        private void SetFormatTable(DataTable table)
        {
            DataColumn columndata;

            // columnKey receives the LayoutType column right after that column is added, making
            // the layout name the primary key, which must be unique and non-null and is what
            // Rows.Find searches.
            DataColumn[] columnKey = new DataColumn[1];
            columndata = new DataColumn("FileName", typeof(string));
            table.Columns.Add(columndata);
            columndata = new DataColumn("ReportSheet", typeof(string));
            table.Columns.Add(columndata);
            columndata = new DataColumn("CoverSheet", typeof(string));
            table.Columns.Add(columndata);
            columndata = new DataColumn("LayoutType", typeof(string));
            table.Columns.Add(columndata);
            columnKey[0] = columndata;
            // MountingType is typed as the enum, and the image and analysis columns hold Bitmap
            // and SheetAnalysisResultBook objects rather than text.
            columndata = new DataColumn("MountingType", typeof(PhotoAlbumFormatMountingType));
            table.Columns.Add(columndata);
            columndata = new DataColumn("ThumbnailStandard", typeof(string));
            table.Columns.Add(columndata);
            columndata = new DataColumn("ThumbnailCustom", typeof(Bitmap));
            table.Columns.Add(columndata);
            columndata = new DataColumn("ThumbnailCustomCover", typeof(Bitmap));
            table.Columns.Add(columndata);
            columndata = new DataColumn("ReportAnalysisResult", typeof(SheetAnalysisResultBook));
            table.Columns.Add(columndata);
            columndata = new DataColumn("CoverAnalysisResult", typeof(SheetAnalysisResultBook));
            table.Columns.Add(columndata);

            // Both the shared table and each scratch table from CreateFormatTable are built here,
            // so their column names and types always match; adding a row whose layout name is
            // already present throws a ConstraintException.
            table.PrimaryKey = columnKey;
        }
    }
}
