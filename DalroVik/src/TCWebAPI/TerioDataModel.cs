/*
 * Data holders for the document service's replies, with no behaviour beyond conversion. A
 * TerioRawData entry can become a TerioServiceFile or a TerioUserFile so that raw data can be
 * listed beside documents; a TerioFolder can be copied into a TerioServiceFolder. SyncFile builds
 * its own TerioFile from the values it is given and exposes FileId and FolderId under extra names.
 * String fields start as "" rather than null, and the conversions keep to that.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using WebAPI;

namespace TCWebAPI
{
    /// <summary>
    /// Document row of the admin document API (api_get_document.php): fil_id, dwg_fil_id,
    /// project_cd, category_cd, group_cd, fil_search, fil_nm, version_revision, org_nm,
    /// phy_timestamp, phy_filesize_byte, digest_data.
    /// </summary>
    public class TerioAdminFile
    {
        public int ID;
        public int ErrorCode;
        public int LineNo;
        public int DwgFileId;
        public int PhyTimeStamp;
        public int PhyFileSize;
        public string ErrorDetail = "";
        public string ProjectId = "";
        public string FolderId = "";
        public string GroupId = "";
        public string FileSearch = "";
        public string Name = "";
        public string VersionRevision = "";
        public string OrgName = "";
        public string DigestData = "";
    }

    /// <summary>
    /// Document row of service_document.php (copy, move, delete, lock) with its destination.
    /// </summary>
    public class TerioServiceFile : TerioAdminFile
    {
        public int LockFlg;
        public long AttachPhyPhotoFileSize;
        public string DestFolderId = "";
        public string DestOrgName = "";
        public string DestGroupID = "";
        public string RegDate = "";
        public string Update = "";

        public TerioServiceFile()
        {
        }

        /// <summary>
        /// A raw data entry shown as a document of its folder.
        /// </summary>
        public TerioServiceFile(TerioRawData rawData)
        {
            // int.TryParse writes 0 into the field when the text is null, not a number or beyond
            // int range. So "abc", or a size of 3000000000 bytes, leaves ID or PhyFileSize at 0
            // instead of throwing.
            int.TryParse(rawData.RawDataId, out ID);
            int.TryParse(rawData.RawDataSize, out PhyFileSize);
            int.TryParse(rawData.RawDataTimeStamp, out PhyTimeStamp);
            ErrorCode = rawData.ErrorCode;
            // The ?? "" keeps these fields non-null even when the raw data has null strings. The
            // raw data name fills both Name and OrgName because a raw entry has only one name.
            ProjectId = rawData.ProjectId ?? "";
            GroupId = rawData.GroupId ?? "";
            FolderId = rawData.FolderId ?? "";
            Name = rawData.RawDataName ?? "";
            OrgName = rawData.RawDataName ?? "";
        }

        public void SetDestGropuId(string groupId)
        {
            DestGroupID = groupId;
        }
    }

    /// <summary>
    /// Folder row of service_folder.php / service_folderList.php.
    /// </summary>
    public class TerioServiceFolder : TerioFolder
    {
        public int FolderLevel;
        public string DestName = "";
        public string DestKana = "";
        public bool HasDocument;
        public bool HasFolder;
        public bool HasChild;
        public bool HasLock;
        public bool hasNotPermission;

        public TerioServiceFolder()
        {
        }

        /// <summary>
        /// Copies, one by one, each of the eighteen fields declared on TerioFolder. FolderLevel,
        /// DestName, DestKana and the Has flags keep their defaults and must be set by the caller.
        /// A field added to TerioFolder is not copied until a line is added here.
        /// </summary>
        public TerioServiceFolder(TerioFolder folder)
        {
            ErrorCode = folder.ErrorCode;
            ErrorDetail = folder.ErrorDetail;
            Id = folder.Id;
            Name = folder.Name;
            Kana = folder.Kana;
            Description = folder.Description;
            ProjectId = folder.ProjectId;
            GroupId = folder.GroupId;
            UserID = folder.UserID;
            UpDate = folder.UpDate;
            ReadOnly = folder.ReadOnly;
            Path = folder.Path;
            IsPersonal = folder.IsPersonal;
            Type = folder.Type;
            IsCommon = folder.IsCommon;
            IsPrivate = folder.IsPrivate;
            IsOptionalTop = folder.IsOptionalTop;
            IsDeliveryTop = folder.IsDeliveryTop;
        }
    }

    /// <summary>
    /// Document of the user's document list (documentList.xml book), or a raw data entry.
    /// </summary>
    public class TerioUserFile
    {
        public int ErrorCode;
        public string FileId = "";
        public string FolderId = "";
        public string Base = "";
        public string Annot = "";
        public string BaseSize = "";
        public string AnnotTimestamp = "";
        public string FileExt = "";
        public string VersionRevision = "";
        public string OrgFileName = "";
        public bool IsRawData;

        public TerioUserFile()
        {
        }

        /// <summary>
        /// Maps raw data onto the user file layout: the raw size goes to BaseSize and the raw
        /// timestamp to AnnotTimestamp. All four strings default to "" when null.
        /// </summary>
        public TerioUserFile(TerioRawData rawData)
        {
            ErrorCode = rawData.ErrorCode;
            FileId = rawData.RawDataId ?? "";
            FolderId = rawData.FolderId ?? "";
            BaseSize = rawData.RawDataSize ?? "";
            AnnotTimestamp = rawData.RawDataTimeStamp ?? "";
            OrgFileName = rawData.RawDataName ?? "";
            // OrgFileName is non-null here, so GetExtension is safe to call. For "plan.dwg" it
            // gives ".dwg", and TrimStart leaves "dwg"; a name without an extension gives "".
            FileExt = Path.GetExtension(OrgFileName).TrimStart('.');
        }
    }

    /// <summary>
    /// A downloaded document.
    /// </summary>
    public class TerioFile
    {
        public string FileId = "";
        public string FolderId = "";
        public string DisplayName = "";

        /// <summary>
        /// Read-only alias of FileId, so FileId is the only value to set.
        /// </summary>
        public string F_ID
        {
            get { return FileId; }
        }
    }

    /// <summary>
    /// Section (department) of api_get_section.php / api_set_section.php.
    /// </summary>
    public class TerioSection
    {
        public int ErrorCode;
        public string ErrorDetail = "";
        public string Id = "";
        public string Name = "";
        public string Kana = "";
        public string Description = "";
        public TreeNode Tnode;
        public bool Ts0pSection;

        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares Tnode with the original: both refer to
        /// the same TreeNode. The strings are immutable, so sharing them is harmless.
        /// </summary>
        public TerioSection Clone()
        {
            return (TerioSection)MemberwiseClone();
        }
    }

    /// <summary>
    /// Project of signIn.xml (projects/project).
    /// </summary>
    public class TerioUserProject
    {
        public string Id = "";
        public string Name = "";
    }

    /// <summary>
    /// A document to synchronise or download. Id and WebFileID name FileId, BoxFolderID names
    /// FolderId, Files is the document itself.
    /// </summary>
    public class SyncFile
    {
        public string FileName;
        public string FileId;
        public string FolderId;
        public int FileSize;
        public string AnnotTimestamp;
        public string TUserID = "";
        public int State;
        public int OnlineStatus;
        public int Mark;
        public TerioFile Files;

        /// <summary>
        /// Files gets the same id, folder and display name at construction time. For example,
        /// ("a.pdf", "12", 100, "3") gives Files.FileId "12", Files.FolderId "3" and
        /// Files.DisplayName "a.pdf". Changing FileId, FolderId or FileName afterwards does not
        /// update Files.
        /// </summary>
        public SyncFile(string fileName, string fileId, int fileSize, string folderId, string annotTimestamp = "")
        {
            FileName = fileName;
            FileId = fileId;
            FileSize = fileSize;
            FolderId = folderId;
            AnnotTimestamp = annotTimestamp;
            Files = new TerioFile();
            Files.FileId = fileId;
            Files.FolderId = folderId;
            Files.DisplayName = fileName;
        }

        /// <summary>
        /// Id and WebFileID both return FileId, and BoxFolderID returns FolderId. These are
        /// read-only views, so there is only one stored value to keep up to date.
        /// </summary>
        public string Id
        {
            get { return FileId; }
        }

        public string WebFileID
        {
            get { return FileId; }
        }

        public string BoxFolderID
        {
            get { return FolderId; }
        }
    }

    /// <summary>
    /// A local file to upload: FileName is the local path, ServerSideName the name in the archive.
    /// </summary>
    public class UploadFile
    {
        /// <summary>
        /// FileName holds a local path while ServerSideName holds the name used on the server.
        /// FileType, Search and Scale start at "PDF", "auto" and 100 unless the caller overrides
        /// them.
        /// </summary>
        public string FileName = "";
        public string ServerSideName = "";
        public string FileType = "PDF";
        public string Search = "auto";
        public int Scale = 100;
        public string FolderId = "";
        public string GropuId = "";
        public string PdfSettingFileName = "";
        public int UploadId = -1;
    }

    /// <summary>
    /// Conversion state of an uploaded file (api_get_convertStatus.php).
    /// </summary>
    public class ConvertStatus
    {
        public string FileId = "";
        public string DelFlg = "";
        public string OrgName = "";
        public string Status = "";
    }

    /// <summary>
    /// Photo of photoList.xml.
    /// </summary>
    public class PhotoFile
    {
        public string PhotoFileName = "";
        public string DigestData = "";
        public bool Exists;
    }

    public class SynchroDocument
    {
    }
}
