using System.Collections.Generic;

namespace WebAPI
{
    /// <summary>
    /// Folder (category) of a project. Name is the path below the project ("a/b/c").
    /// Type is the server's folder_type.
    /// </summary>
    public class TerioFolder
    {
        public enum FolderType
        {
            Common = 0,
            Personal = 1,
            Any = 2,
            Delivery = 3,
            Trash = 4,
        }

        /// <summary>
        /// Sent as with_raw_data (0/1): whether raw data folders are listed too.
        /// </summary>
        public enum WithRawData
        {
            OFF = 0,
            ON = 1,
        }

        public int ErrorCode;
        public string ErrorDetail = "";
        public string Id = "";
        public string Name = "";
        public string Kana = "";
        public string Description = "";
        public string ProjectId = "";
        public string GroupId = "";
        public string UserID = "";
        public string UpDate = "";
        public string ReadOnly = "";
        public string Path = "";
        public int IsPersonal;
        public FolderType Type;
        public bool IsCommon;
        public bool IsPrivate;
        public bool IsOptionalTop;
        public bool IsDeliveryTop;

        public static List<string> GetGroupIdList(List<TerioFolder> folders)
        {
            List<string> ids = new List<string>();
            foreach (TerioFolder folder in folders)
            {
                if (!string.IsNullOrEmpty(folder.GroupId) && !ids.Contains(folder.GroupId))
                {
                    ids.Add(folder.GroupId);
                }
            }
            return ids;
        }
    }

    /// <summary>
    /// Group of a project; the top folders belong to a group. The admin group API
    /// (api_set_group.php) also fills ErrorCode, ErrorDetail, Kana and Description.
    /// </summary>
    public class TerioGroup
    {
        /// <summary>
        /// Same values as TerioFolder.FolderType.
        /// </summary>
        public enum GroupType
        {
            Common = 0,
            Personal = 1,
            Any = 2,
            Delivery = 3,
            Trash = 4,
        }

        public int ErrorCode;
        public string ErrorDetail = "";
        public string Id = "";
        public string Name = "";
        public string Kana = "";
        public string Description = "";
        public string ProjectID = "";
        public GroupType Type;
    }

    /// <summary>
    /// Project of api_get_project.php / api_set_project.php. Limits of -1 are "not set".
    /// </summary>
    public class TerioProject
    {
        /// <summary>
        /// is_enable_delivery_folder of a project (0/1); None is not sent.
        /// </summary>
        public enum IsEnableDeliveryFolderType
        {
            None = -1,
            NotUse = 0,
            Use = 1,
        }

        public int ErrorCode;
        public int DelFlag;
        public string Id = "";
        public string Name = "";
        public string Kana = "";
        public string ErrorDetail = "";
        public string RegsitDate = "";
        public string UpDate = "";
        public string LastDocumentRegistration = "";
        public int UserCount;
        public int MaxUserNumber = -1;
        public int MaxStorageM = -1;
        public int UsedStorageM;
        public int DeliveryFolderMaxSize = -1;
        public int DeliveryFolderUsedSize;
        public IsEnableDeliveryFolderType IsEnableDeliveryFolder = IsEnableDeliveryFolderType.NotUse;

        public bool IsDeliveryFolderUse()
        {
            return IsEnableDeliveryFolder == IsEnableDeliveryFolderType.Use;
        }
    }

    /// <summary>
    /// Raw data (a file kept as it is, in a delivery folder) of api_rawdata.php.
    /// </summary>
    public class TerioRawData
    {
        /// <summary>
        /// manage_mode (0/1); None is not sent.
        /// </summary>
        public enum ManageMode
        {
            None = -1,
            OFF = 0,
            ON = 1,
        }

        public int ErrorCode;
        public string ProjectId = "";
        public string GroupId = "";
        public string FolderId = "";
        public string RawDataId = "";
        public string RawDataName = "";
        public string RawDataSize = "";
        public string RawDataTimeStamp = "";

        public static List<string> GetRawDataIdList(List<TerioRawData> rawDataList)
        {
            List<string> ids = new List<string>();
            foreach (TerioRawData rawData in rawDataList)
            {
                ids.Add(rawData.RawDataId);
            }
            return ids;
        }
    }

    /// <summary>
    /// Reply of api_rawdata.php beginUploadChunkFile.
    /// </summary>
    public class TerioRawDataBigenUpload
    {
        public int ErrorCode;
        public string ZipId = "";
    }

    /// <summary>
    /// Reply of api_rawdata.php beginDownloadChunkFile.
    /// </summary>
    public class TerioRawDataBigenDownload
    {
        public int ErrorCode;
        public string RawDataSize = "";
    }
}
