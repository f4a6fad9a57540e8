namespace CloudClass
{
    /// <summary>
    /// Outcome of an upload.
    /// </summary>
    public enum UploadResult
    {
        Success = 0,
        Fail = 1,
        Cancel = 2,
        SizeOver = 3,
        IsStatusMessage = 4,
    }

    /// <summary>
    /// Contract state of the domain: Charge is a paid contract, Free a free trial, Error no valid
    /// contract information.
    /// </summary>
    public enum TrialStatus
    {
        Charge = 0,
        Free = 1,
        Error = 2,
    }

    /// <summary>
    /// Answer of the overwrite dialog for a name that already exists.
    /// </summary>
    public enum OrverWrite
    {
        NONE = 0,
        ORVERW = 1,
        ALL_ORVERW = 2,
        RENAME = 3,
        ALL_RENAME = 4,
        CANCEL = 5,
        ALL_CANCEL = 6,
    }

    /// <summary>
    /// Operation the overwrite dialog asks about.
    /// </summary>
    public enum UP_CP_MV
    {
        UPLOAD = 0,
        COPY = 1,
        MOVE = 2,
    }

    /// <summary>
    /// State of a synchronised folder.
    /// </summary>
    public enum SyncFileState
    {
        none = 0,
        FileAdd = 1,
        FileUpdate = 2,
        FileUpdateOK = 3,
        FileDelete = 4,
        FolderAdd = 5,
        FolderUpdate = 6,
        FolderDelete = 7,
    }

    /// <summary>
    /// Values of Class_cls.Val_LViewFile.LstClass: a file or a folder row.
    /// </summary>
    public static class FLDFILE
    {
        public const string FILE = "0";
        public const string FLD = "1";
    }

    /// <summary>
    /// Values of SyncFile.State.
    /// </summary>
    public enum FileState
    {
        Normal = 0,
        Waiting = 1,
        NonTarget = 2,
    }

    /// <summary>
    /// Values of SyncFile.OnlineStatus.
    /// </summary>
    public enum FileStatus
    {
        Online = 0,
        Delete = 1,
    }

    /// <summary>
    /// The document shown in the viewer.
    /// </summary>
    public class viewFile_info
    {
        public string ProjectId = "";
        public string GroupID = "";
        public string FolderID = "";
        public string FolderName = "";
        public string FolderPath = "";
        public string FileId = "";
        public string OrgFileName = "";
        public string DispFileName = "";
    }

    /// <summary>
    /// Log events; the value is the log level (Class_fuc.WriteLog) they are written at.
    /// </summary>
    public enum LogEventNo
    {
        EVENT_L00 = 1,
    }

    public static class AlravioLogItem
    {
        /// <summary>
        /// Log levels of Class_fuc.WriteLog: 1 errors, 2 warnings and communication, 3 debug.
        /// </summary>
        public enum LogLevel
        {
            ERROR = 1,
            WARN = 2,
            DEBUG = 3,
        }
    }
}
