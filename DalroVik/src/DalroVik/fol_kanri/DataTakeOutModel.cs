using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using TCWebAPI;

namespace XmlModel
{
    /// <summary>
    /// データ持ち出しの再開ファイル(XML)。持ち出しが終わるまで残り、途中からの再開に使う
    /// </summary>
    [XmlRoot("takeOutResumeData")]
    public class TakeOutResumeDataModel
    {
        public string UserId { get; set; }
        public string ProjectID { get; set; }
        // 持ち出し先フォルダ
        public string Destination { get; set; }
        // 持ち出すフォルダのID
        public List<string> FolderIdList { get; set; } = new List<string>();
        // 持ち出しを終えたファイルのID
        public List<string> DoneFileIdList { get; set; } = new List<string>();
        // レイヤー設定("true"/"false")。開始時の設定を再開でも使う
        public string LayeringEnable { get; set; }
        /// <summary>
        /// Stored as text and read with Convert.ToBoolean: null counts as false, and any text other
        /// than "true" or "false" throws FormatException.
        /// </summary>
        public string MainSheetEnable { get; set; }
        public string SharedSheetEnable { get; set; }
        public string PersonalSheetEnable { get; set; }
    }
}

namespace DalroVik.fol_kanri
{
    using XmlModel;

    /// <summary>
    /// データ持ち出し：プロジェクトのフォルダの書類を、書込み(付加情報)を反映したPDFにして
    /// ローカルのフォルダへ書き出す
    /// </summary>
    public class DataTakeOutModel
    {
        public enum ActionMode
        {
            New,        // 新しく持ち出す
            Continue    // 中断した持ち出しを再開する
        }

        /// <summary>
        /// Fixed name in a fixed folder, so only one take-out can be resumed at a time; a new
        /// take-out overwrites the previous one.
        /// </summary>
        private const string ResumeFileName = "DataTakeOutResume.xml";

        public ActionMode Mode { get; set; }

        public string UserId { get; set; }

        public TreePrjData PrjData { get; set; }

        // 読み込んだ再開ファイル。無いときは null
        public TakeOutResumeDataModel TakeOutResumeData { get; set; }

        private static string ResumeFilePath()
        {
            return Path.Combine(Class_info.TerioCloudFolder(), ResumeFileName);
        }

        /// <summary>
        /// Clears the old data first, so a missing or unreadable file always leaves
        /// TakeOutResumeData null. XmlSerializer reports bad XML as InvalidOperationException; IO
        /// errors are not caught.
        /// </summary>
        public void ReadTakeOutResumeDataFileXml()
        {
            TakeOutResumeData = null;
            string path = ResumeFilePath();
            if (!File.Exists(path))
            {
                return;
            }
            try
            {
                using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
                {
                    TakeOutResumeData = (TakeOutResumeDataModel)new XmlSerializer(typeof(TakeOutResumeDataModel)).Deserialize(sr);
                }
            }
            catch (InvalidOperationException)
            {
                // 読めない再開ファイルは無いものとする
                TakeOutResumeData = null;
            }
        }

        public void WriteTakeOutResumeDataFileXml()
        {
            using (StreamWriter sw = new StreamWriter(ResumeFilePath(), false, Encoding.UTF8))
            {
                XmlSerializerNamespaces xsn = new XmlSerializerNamespaces();
                // An empty namespace mapping keeps the xsi and xsd declarations off the root
                // element.
                xsn.Add("", "");
                new XmlSerializer(typeof(TakeOutResumeDataModel)).Serialize(sw, TakeOutResumeData, xsn);
            }
        }

        public void DeleteTakeOutResumeDataFileXml()
        {
            string path = ResumeFilePath();
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// 書類1件をダウンロードし、写真と書込みを反映したPDFを outPath に作る
        /// </summary>
        /// <returns>0:成功、それ以外:エラーコード</returns>
        public int TakeOutFile(string projectId, string folderId, string fileId, string outPath)
        {
            // The work folder has a fixed name and is wiped before each file, so files left by an
            // earlier file or run are never mixed in. Two calls cannot run at the same time.
            string work = Path.Combine(Class_info.GetTerioTempFolder(), "TakeOut");
            string tempPath = Path.Combine(work, fileId);
            string tempPhoto = Path.Combine(work, "photo");
            if (Directory.Exists(work))
            {
                Directory.Delete(work, true);
            }
            Directory.CreateDirectory(tempPath);
            Directory.CreateDirectory(tempPhoto);
            try
            {
                List<SyncFile> fileList = new List<SyncFile>();
                fileList.Add(new SyncFile("", fileId, 0, folderId));
                List<TerioFile> fileInfoList = new List<TerioFile>();
                string errorMessage = "";
                int retCode = Class_fuc.ApiDownloadFile(tempPath, projectId, fileList, ref fileInfoList, ref errorMessage);
                if (retCode != 0)
                {
                    return retCode;
                }

                // 貼り付けられた写真
                List<PhotoFile> photoFiles = new List<PhotoFile>();
                WebApiRetern rtn = Class_fuc._WebApi.GetPhotoList("", projectId, fileId, photoFiles);
                if (rtn.RetCode != 0)
                {
                    return rtn.RetCode;
                }
                if (photoFiles.Count > 0)
                {
                    List<string> downloaded = new List<string>();
                    // The "." + fileId name must match the jpegFolder passed at the
                    // CopyFileWithAdditional call below.
                    rtn = Class_fuc._WebApi.GetPhotoFile(tempPhoto, projectId, "." + fileId, photoFiles, downloaded);
                    if (rtn.RetCode != 0)
                    {
                        return rtn.RetCode;
                    }
                }

                // 書類本体は .jpg / .xml 以外のファイル
                string sampleFile = Directory.GetFiles(tempPath).FirstOrDefault(x => Path.GetExtension(x).ToLower() != ".jpg" && Path.GetExtension(x).ToLower() != ".xml");
                // Returns 1 when only .jpg and .xml files came down. If there are several other
                // files, Directory.GetFiles does not define which one is taken.
                if (sampleFile == null)
                {
                    return 1;
                }
                string outDir = Path.GetDirectoryName(outPath);
                // GetDirectoryName gives null for a root path and an empty string for a bare file
                // name; nothing is created then.
                if (!string.IsNullOrEmpty(outDir))
                {
                    Directory.CreateDirectory(outDir);
                }
                int status = CopyFileWithAdditional(sampleFile, outPath, tempPath, Path.Combine(tempPhoto, "." + fileId), TakeOutResumeData);
                // Callers only see 0 for success, never 255.
                return (status == 255) ? 0 : status;
            }
            finally
            {
                // Cleanup errors are swallowed so they do not replace the return value or an
                // exception already in flight.
                try
                {
                    Directory.Delete(work, true);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 生データ(書類と書込みXML)からオリジナル(PDF)を作る。
        /// レイヤー指定があればそのシートだけを、無ければ1層目だけを反映する
        /// </summary>
        /// <returns>MakeOriginal.Exec の結果(0 と 255 は成功)</returns>
        public int CopyFileWithAdditional(string fromFile, string toFile, string tempFolder, string jpegFolder, TakeOutResumeDataModel resumeData)
        {
            // The annotation data sits beside the document with the extension changed, e.g.
            // "A.pdf" becomes "A.xml".
            string rawDataXml = Path.ChangeExtension(fromFile, "xml");
            string idToNameFile = null;
            // Three characters in personal, shared, main order. For example, personal and main on
            // with shared off gives "101".
            string sheetFilter = null;
            string paperSize = null;

            // Without the XML, all three options stay null and the document is converted as it is.
            if (File.Exists(rawDataXml))
            {
                // resumeData is dereferenced here, so it must be non-null whenever the XML exists.
                if (Convert.ToBoolean(resumeData.LayeringEnable))
                {
                    // 書込みユーザーのIDを名前にする一覧 (Id=Name)
                    idToNameFile = Path.Combine(Path.GetDirectoryName(fromFile), "IDtoName.txt");
                    // Written even when there is no user list, in which case the file is empty.
                    using (StreamWriter sw = new StreamWriter(idToNameFile, false))
                    {
                        if (PrjData != null && PrjData.UserList != null)
                        {
                            foreach (TerioUser user in PrjData.UserList)
                            {
                                sw.WriteLine(string.Join("=", new[] { user.Id, user.Name }));
                            }
                        }
                    }
                    // 個人・共有・メインの順("1":表示)
                    sheetFilter = (Convert.ToBoolean(resumeData.PersonalSheetEnable) ? "1" : "0")
                        + (Convert.ToBoolean(resumeData.SharedSheetEnable) ? "1" : "0")
                        + (Convert.ToBoolean(resumeData.MainSheetEnable) ? "1" : "0");
                    paperSize = new EnvLang().getLang() ? "j" : "e";
                }
                else
                {
                    // The original must be moved away first, because the filtered output takes its
                    // name. File.Move throws if org.xml already exists; TakeOutFile's freshly
                    // created folder avoids that.
                    string tempRawData = Path.Combine(Path.GetDirectoryName(fromFile), "org.xml");
                    File.Move(rawDataXml, tempRawData);
                    Class_fuc.SaveXmlIsLayer0Filter(tempRawData, rawDataXml);
                    File.Delete(tempRawData);
                }
            }

            try
            {
                return MakeOriginal.Exec(fromFile, toFile, tempFolder, jpegFolder, idToNameFile, sheetFilter, paperSize);
            }
            finally
            {
                // Removed even when Exec throws.
                if (idToNameFile != null && File.Exists(idToNameFile))
                {
                    File.Delete(idToNameFile);
                }
            }
        }
    }
}
