/*
 * Holds state shared across the client and the checks and calls made before and around server-side
 * file operations, plus two sort comparers. LocalProjects, FolTUFile and FolTURawData group a
 * project's folders, groups and files; Auth_flg holds permission flags; the static fields keep one
 * project, one permission set and running transfer totals for the whole process.
 * CheckVolumeSizeForCopy and IsCheckFreeSpace both load domain info and the full project list,
 * total usage through GetUsageAndMaxLimit, then compare byte totals against limits kept in
 * megabytes. Set_CopyFolderOtherProjectStart gathers a folder tree's files, runs IsCheckFreeSpace,
 * then starts a server copy that returns an int handle; Get_CompleteFileProgress and
 * Get_CompleteFileEnd query an asynchronous operation by such a handle. ListViewItemComparer
 * orders list view rows with a per-column mode, and SectionComparer orders sections by path depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Net.Http;


using System.Management;

using WebAPI;
using Ionic.Zip;
using Microsoft.Win32;
using DalroVik;
using TCWebAPI;
using System.Windows.Forms.DataVisualization.Charting;
using SpreadsheetLight;

using System.Management.Instrumentation;
using DocumentFormat.OpenXml.Drawing;
using Properties = DalroVik.Properties;






partial class Class_fuc
{
    //**************** グローバル・パブリック ***************


	// グローバル

	// プロジェクト リスト

	public class LocalProjects
	{

		// プロジェクト ID
		public String ProID ="";

		// プロジェクト 名称
        public String ProNM = "";

		// フォルダ リスト
		public List<WebAPI.TerioFolder> TFolder_lst = new List<WebAPI.TerioFolder>();

        // このプロジェクトに所属しているグループの一覧
        public List<WebAPI.TerioGroup> TGroup_lst = new List<WebAPI.TerioGroup>();

        // フォルダIDに対応したファイルリストのテーブル
        public List<FolTUFile> FolTUFile_lst = new List<FolTUFile>();

        /// <summary>
        /// Copies the ID and name, then gives dst new lists built from this instance's lists, so
        /// adding or removing entries in dst later leaves this instance's lists as they were; the
        /// entries themselves are carried over as they are, not rebuilt.
        /// </summary>
        public void CopyTo(Class_fuc.LocalProjects dst)
        {
            dst.ProID = this.ProID;
            dst.ProNM = this.ProNM;

            dst.TFolder_lst = new List<WebAPI.TerioFolder>(this.TFolder_lst);
            dst.TGroup_lst = new List<WebAPI.TerioGroup>(this.TGroup_lst);
            dst.FolTUFile_lst = new List<FolTUFile>(this.FolTUFile_lst);
        }

        /// <summary>
        /// Has no effect; calling it changes no state.
        /// </summary>
        public void Check()
        { 
            // 処理なし。
        }
    }

    //********************************


    // フォルダ ファイルリスト

    public class FolTUFile
    {
        public String FolID = "";
        public String FolNM = "";
        public String FolPath = "";
        public List<TCWebAPI.TerioUserFile> TUFile_lst = new List<TCWebAPI.TerioUserFile>();

        public int fileNum = -1;
    }


    // フォルダ ローデータリスト

    public class FolTURawData
    {
       public String FolID = "";
       public String FolNM = "";
       public String FolPath = "";
       public List<WebAPI.TerioRawData> TURawData_lst = new List<WebAPI.TerioRawData>();

       public int fileNum = -1;
    }


    // グループ権限

    public class Auth_flg
    {
        public bool TS0 = false; 
        public bool TS0P = false; 
        public bool TS1 = false; 
        public bool TS6 = false;
        public bool OTH = false;
        /// <summary>
        /// Has no initializer, but as a bool field it still starts false like the flags above.
        /// </summary>
        public bool TS0E;

        /// <summary>
        /// True only when TS6 is set and neither TS0 nor TS0P is; TS1, OTH and TS0E play no part,
        /// so TS6 and TS1 both true still gives true.
        /// </summary>
        public bool IsTS6Only
        {
            get { return TS6 && !TS0 && !TS0P; }
        }

    }

    //**************** グローバル・パブリック ***************
    public static bool TerminateUpload = false;

    /// <summary>
    /// Static, so every part of the process reads and writes this one project object and this one
    /// permission set.
    /// </summary>
    public static LocalProjects localProject = new LocalProjects();
    public static Auth_flg _Auth_flg = new Auth_flg();

    /// <summary>
    /// Static byte totals shared by the whole process.
    /// </summary>
    public static long DownloadTotalSize = 0;
    public static long DownloadSize = 0;
    public static long UploadTotalSize = 0;
    public static long UploadSize = 0;

    public delegate void NotifyUploadSizeFunc(long uploadSize, long totalSize);
    /// <summary>
    /// Left null by default, so code invoking either callback has to test it for null first.
    /// </summary>
    public static NotifyUploadSizeFunc NotifyUploadSize = null;

    public delegate void NotifyDownloadSizeFunc(long downloadSize, long totalSize);
    public static NotifyDownloadSizeFunc NotifyDownloadSize = null;


    /// <summary>
    /// Unlike the fields above this is an instance field, read from the resources each time a
    /// Class_fuc is created.
    /// </summary>
    public string TrashBoxName = DalroVik.Properties.Resources.garbageCan;

    /// <summary>
    /// Pairs a file's local path with the name it is given on the server.
    /// </summary>
    public class UploadName
    {
        public UploadName(string localPath_, string serverName_)
        {
            LocalPath = localPath_;
            ServerName = serverName_;
        }

        public string LocalPath;
        public string ServerName;
    };

    //
    // サーバー空き容量チェック
    //
    public static void CheckVolumeSizeForCopy(string projectID, List<TCWebAPI.TerioServiceFile> destFile_list, string destFolderID, bool overwrite, ref string errMsg)
    {
        // Cleared first so an empty errMsg on return means every check passed; each failure path
        // sets a message and returns at once.
        errMsg = "";
        // 契約容量
        TCWebAPI.DomainInfo domainInfo = new TCWebAPI.DomainInfo();

        // The domain info fetched here supplies QuotaSizeM and PhysicalSizeM for the domain checks
        // further down.
        if (_WebApi.GetDomainInfo(domainInfo).IsError())
        {
            errMsg = Properties.Resources.msg_serverErr;
            return;
        }

        List<WebAPI.TerioProject> projectList = new List<WebAPI.TerioProject>();
        // An empty project list is treated the same as a failed call.
        if (_WebApi.GetProjectListAll(projectList).IsError() || 0 == projectList.Count())
        {
            errMsg = Properties.Resources.msg_serverErr;
            return;
        }


        long maxProjectSize = 0, usedProjectSize = 0, other_folderSize = 0;
        long used_Data = 0, used_web = 0, apUsed_Data = 0, apUsed_data = 0, apUsed_web = 0;
        // Fills the five usage totals from the whole project list; they are megabyte figures, as
        // the checks below scale them by 1024 * 1024.
        GetUsageAndMaxLimit(projectList, ref used_Data, ref used_web, ref apUsed_Data, ref apUsed_data, ref apUsed_web);

        // The target project must be in the list; a missing ID gives a general error, not a server
        // error.
        WebAPI.TerioProject tp = projectList.Find(x => x.Id == projectID);
        if (null == tp)
        {
            errMsg = Properties.Resources.msg_Error;
            return;
        }

        // Limits and usage are kept in megabytes; the checks below convert them to bytes to
        // compare with file sizes.
        maxProjectSize = tp.MaxStorageM;
        usedProjectSize = tp.UsedStorageM;
        other_folderSize = tp.DeliveryFolderUsedSize;


        long fileAllSize = 0;
        List<TCWebAPI.TerioServiceFile> copyFile_list = new List<TCWebAPI.TerioServiceFile>();
        // When destFile_list is null or empty, fileAllSize stays 0 and only the space already in
        // use is checked.
        if (null != destFile_list && 0 < destFile_list.Count())
        {
            // ファイルサイズ取得
            foreach (var rfile in destFile_list)
            {
                string photoSize_ = "";

                // Each source file's attached photo size is asked for separately; the first
                // failure stops the whole check with that call's error text.
                var photoRet = _WebApi.GetPhotoSize(rfile.ID.ToString(), ref photoSize_);
                if (photoRet.NoError())
                {
                    TCWebAPI.TerioServiceFile convRfile = new TCWebAPI.TerioServiceFile();
                    // A copy is built rather than setting the size on rfile, so the caller's list
                    // keeps its own AttachPhyPhotoFileSize; long.Parse throws if the returned size
                    // is not an integer.
                    convRfile.AttachPhyPhotoFileSize = long.Parse(photoSize_);
                    convRfile.DestFolderId = rfile.DestFolderId;
                    convRfile.DestGroupID = rfile.DestGroupID;
                    convRfile.DestOrgName = rfile.DestOrgName;
                    convRfile.DigestData = rfile.DigestData;
                    convRfile.DwgFileId = rfile.DwgFileId;
                    convRfile.ErrorCode = rfile.ErrorCode;
                    convRfile.ErrorDetail = rfile.ErrorDetail;
                    convRfile.FileSearch = rfile.FileSearch;
                    convRfile.FolderId = rfile.FolderId;
                    convRfile.GroupId = rfile.GroupId;
                    convRfile.ID = rfile.ID;
                    convRfile.LineNo = rfile.LineNo;
                    convRfile.LockFlg = rfile.LockFlg;
                    convRfile.Name = rfile.Name;
                    convRfile.OrgName = rfile.OrgName;
                    convRfile.PhyFileSize = rfile.PhyFileSize;
                    convRfile.PhyTimeStamp = rfile.PhyTimeStamp;
                    convRfile.ProjectId = rfile.ProjectId;
                    convRfile.RegDate = rfile.RegDate;
                    convRfile.Update = rfile.Update;
                    convRfile.VersionRevision = rfile.VersionRevision;

                    copyFile_list.Add(convRfile);
                }
                else
                {
                    errMsg = photoRet.ErrorStr;
                    return;
                }
            }

            List<TCWebAPI.TerioServiceFile> destFunc_list = new List<TCWebAPI.TerioServiceFile>();

            string API_kernelMessage = "";

            // Lists the files already in the destination folder and stores each one's photo size
            // on it, so overwritten files can be credited below.
            if (GetAPI_FindFile(projectID, destFolderID, ref destFunc_list, ref API_kernelMessage))
            {
                foreach (var rfile in destFunc_list)
                {
                    string photoSize_ = "";

                    var photoRet = _WebApi.GetPhotoSize(rfile.ID.ToString(), ref photoSize_);
                    if (photoRet.NoError())
                    {
                        rfile.AttachPhyPhotoFileSize = long.Parse(photoSize_);
                    }
                    else
                    {
                        errMsg = photoRet.ErrorStr;
                        return;
                    }
                }
            }
            else
            {
                errMsg = API_kernelMessage;
                return;
            }


            long copyTotalSize = 0;
            // With overwrite, a source file whose OrgName matches a destination file adds only the
            // difference; for example 10 MB plus a 2 MB photo over an existing 8 MB plus 1 MB adds
            // 3 MB, and a smaller file makes the total go down.
            if (overwrite)
            {
                foreach (var cpy in copyFile_list)
                {
                    // Find returns the first match, so if several destination files share an
                    // OrgName only the first is credited.
                    var df = destFunc_list.Find(x => x.OrgName == cpy.OrgName);

                    if (null == df)
                    {
                        copyTotalSize += cpy.PhyFileSize + cpy.AttachPhyPhotoFileSize;
                    }
                    else
                    {
                        copyTotalSize += (cpy.PhyFileSize + cpy.AttachPhyPhotoFileSize) - (df.PhyFileSize + df.AttachPhyPhotoFileSize);
                    }
                }
            }
            else
            {
                // Without overwrite every file counts at full size, whatever names are already in
                // the folder.
                foreach (var cpy in copyFile_list)
                {
                    copyTotalSize += cpy.PhyFileSize + cpy.AttachPhyPhotoFileSize;
                }
            }
            fileAllSize = copyTotalSize;
        }

        // プロジェクトの容量エラー
        if (0 <= maxProjectSize && maxProjectSize * 1024 * 1024 < fileAllSize + other_folderSize * 1024 * 1024 + usedProjectSize * 1024 * 1024)
        {
            errMsg = Properties.Resources.err_ProjectSizeOver;
            return;
        }

        // Domain-wide checks apply only when the signed-in user is not a project user.
        if (!_WebApi.Domain.IsProjectUser())
        {
            // ドメインの容量エラー
            if (domainInfo.QuotaSizeM * 1024 * 1024 < fileAllSize + domainInfo.PhysicalSizeM * 1024 * 1024 + used_Data * 1024 * 1024)
            {
                errMsg = Properties.Resources.LimitUploadSize;
                return;
            }

            // 空き容量（balanceSize）エラー
            if (0 > maxProjectSize && domainInfo.QuotaSizeM * 1024 * 1024 < fileAllSize + used_web * 1024 * 1024 + apUsed_data * 1024 * 1024 + apUsed_Data * 1024 * 1024 + apUsed_web * 1024 * 1024)
            {
                errMsg = Properties.Resources.err_AvailableCapacitySizeOver;
                return;
            }
        }
    }

    //
    // サーバー空き容量チェック
    //   <引数>
    //     destPid        : 保存先プロジェクトID
    //     srcFileList    : 転送予定ファイルリスト
    //     errMsg         : サーバークォーターエラーメッセージ
    //   <戻り値>
    //     true:OK false:NG
    public static bool IsCheckFreeSpace(string destPid, List<TCWebAPI.TerioServiceFile> srcFileList, ref string E_MSG)
    {
        // Returns before any server call when there is nothing to check, leaving E_MSG untouched;
        // unlike CheckVolumeSizeForCopy, E_MSG is never cleared on success.
        if ((null == srcFileList) || (0 == srcFileList.Count())) return true;     // チェックするファイルがないのでチェックしない

        TCWebAPI.DomainInfo serviceInfo = new TCWebAPI.DomainInfo();

        if (_WebApi.GetDomainInfo(serviceInfo).IsError())
        {
            E_MSG = Properties.Resources.msg_serverErr;
            return false;
        }

        List<WebAPI.TerioProject> projectList = new List<WebAPI.TerioProject>();
        if (_WebApi.GetProjectListAll(projectList).IsError() || 0 == projectList.Count())
        {
            E_MSG = Properties.Resources.msg_serverErr;
            return false;
        }


        long maxStorageM = 0, usedStorageM = 0, DeliveryFolderUsedSize = 0;
        long used_Data = 0, used_web = 0, apUsed_Data = 0, apUsed_data = 0, apUsed_web = 0;
        GetUsageAndMaxLimit(projectList, ref used_Data, ref used_web, ref apUsed_Data, ref apUsed_data, ref apUsed_web);

        WebAPI.TerioProject tp = projectList.Find(x => x.Id == destPid);
        if (null == tp)
        {
            E_MSG = Properties.Resources.msg_Error;
            return false;
        }

        maxStorageM = tp.MaxStorageM;
        usedStorageM = tp.UsedStorageM;
        DeliveryFolderUsedSize = tp.DeliveryFolderUsedSize;


        long fileAllSize = 0, photoSize_ = 0;

        // One call returns the summed photo size of all listed files, rather than one call per
        // file as in CheckVolumeSizeForCopy.
        if (!_WebApi.GetPhotoSizeMulti(srcFileList, ref photoSize_).NoError())
        {
            E_MSG = Properties.Resources.msg_serverErr;
            return false;
        }

        // ファイルサイズ取得         
        foreach (var rfile in srcFileList)
        {
            fileAllSize += rfile.PhyFileSize;
        }
        fileAllSize += photoSize_;

        // プロジェクトの容量エラー
        if (0 <= maxStorageM && maxStorageM * 1024 * 1024 < fileAllSize + DeliveryFolderUsedSize * 1024 * 1024 + usedStorageM * 1024 * 1024)
        {
            E_MSG = Properties.Resources.err_ProjectSizeOver;
            return false;
        }

        if (!_WebApi.Domain.IsProjectUser())
        {
            // ドメインの容量エラー
            if (serviceInfo.QuotaSizeM * 1024 * 1024 < fileAllSize + serviceInfo.PhysicalSizeM * 1024 * 1024 + used_Data * 1024 * 1024)
            {
                E_MSG = Properties.Resources.LimitUploadSize;
                return false;
            }

            // 空き容量（balanceSize）エラー
            if (0 > maxStorageM && serviceInfo.QuotaSizeM * 1024 * 1024 < fileAllSize + used_web * 1024 * 1024 + apUsed_data * 1024 * 1024 + apUsed_Data * 1024 * 1024 + apUsed_web * 1024 * 1024)
            {
                E_MSG = Properties.Resources.err_AvailableCapacitySizeOver;
                return false;
            }
        }

        return true;
    }

    //
    // フォルダのコピー
    //
    public static bool Set_CopyFolderOtherProjectStart(string srcProjectId, string srcFolderId, string destProjectId, string destFolderId, ref Int32 handle, ref string E_MSG)
    {
        // Lists the child folders under srcFolderId without raw data; if this or any of the file
        // lookups below fails, the message is replaced by a general server error.
        List<TCWebAPI.TerioServiceFolder> chldList = new List<TCWebAPI.TerioServiceFolder>();
        if (!GetAPI_SearchFolder(srcProjectId, srcFolderId, WebAPI.TerioFolder.WithRawData.OFF, ref chldList, ref E_MSG))
        {
            E_MSG = Properties.Resources.msg_serverErr;
            return false;
        }

        List<TCWebAPI.TerioServiceFile> srcFileList = new List<TCWebAPI.TerioServiceFile>();

        // The files of every folder returned are put into one list, so the space check sees the
        // whole tree at once.
        foreach (var chld in chldList)
        {
            List<TCWebAPI.TerioServiceFile> srcFileList_ = new List<TCWebAPI.TerioServiceFile>();
            if (!GetAPI_FindFile(srcProjectId, chld.Id, ref srcFileList_, ref E_MSG))
            {
                E_MSG = Properties.Resources.msg_serverErr;
                return false;
            }

            srcFileList.AddRange(srcFileList_);
        }

        // サーバー空き容量チェック
        if (!IsCheckFreeSpace(destProjectId, srcFileList, ref E_MSG))
        {
            return false;
        }




        // Starts the copy on the server; handle is written through ref only by this call.
        var apiRet = _WebApi.ServiceProjectFolderNormal(srcProjectId, srcFolderId, destProjectId, destFolderId, ref handle);

        if (apiRet.NoError())
        {
            return true;
        }

        // A nonzero ErrorCode takes priority; only when it is 0 is RetCode mapped, and an unmapped
        // code is shown in brackets after the internal error text.
        if (0 != apiRet.ErrorCode)
        {
            E_MSG = TCWebAPI.WebApiErrorConst.GetErrorStr(apiRet.ErrorCode);
        }
        else
        {
            switch (apiRet.RetCode)
            {
                case 952: E_MSG = Properties.Resources.err_IF_Already_UpdateInfo; break;
                case 903: E_MSG = Properties.Resources.msg_warning_copySameObject; break;
                case 960: E_MSG = Properties.Resources.msg_OtherAccoutAccess; break;
                case 969: E_MSG = Properties.Resources.msg_canotOperation; break;
                default: E_MSG = Properties.Resources.errorInternal + " (" + apiRet.RetCode.ToString() + ")"; break;
            }
        }

        return false;
    }

    //
    // ダウンロード進捗
    //   <戻り値>
    //     true:正常   false:エラー
    public static bool Get_CompleteFileProgress(int handle, ref int progress)
    {
        int complete = 0, amount = 0;
        if (_WebApi.GetCompleteFile(handle, ref complete, ref amount).NoError())
        {
            // A zero total is reported as 0 percent instead of dividing by zero.
            if (0 == amount)
            {
                progress = 0;
                return true;
            }

            double complete_ = complete, amount_ = amount;
            // Doubles keep the fraction before scaling; complete 3 of amount 8 gives 37.5, cast
            // down to 37.
            progress = (int)(complete_ / amount_ * 100);
            return true;
        }

        return false;
    }

    //
    // ダウンロード進捗終了
    //   <戻り値>
    //     true:成功 false:失敗
    public static bool Get_CompleteFileEnd(int handle, ref string E_MSG)
    {
        List<TCWebAPI.TerioServiceFile> srcFileList = new List<TCWebAPI.TerioServiceFile>();
        // The list is filled by the call but not handed back; only the outcome decides the result.
        var apiRet = _WebApi.GetAsyncFileResult(handle, srcFileList);
        if (apiRet.NoError())
        {
            return true;
        }

        if (0 != apiRet.ErrorCode)
        {
            E_MSG = TCWebAPI.WebApiErrorConst.GetErrorStr(apiRet.ErrorCode);
        }
        else
        {
            switch (apiRet.RetCode)
            {
                // 943 maps to a retry message; any other code shows the internal error text with
                // the code.
                case 943: E_MSG = Properties.Resources.msg_warning_copyRetry; break;
                default: E_MSG = Properties.Resources.errorInternal + " (" + apiRet.RetCode.ToString() + ")"; break;
            }
        }

        return false;
    }

    public static int ApiTcTakeout(String projectId, string folderId, string fileId, String dstFilePath, ref String errorMessage)
    {
        // ●WEBAPI呼び出し
        lock (new object())
        {
            // errorMessage is set from CustomErrorMessage whether or not the call failed, and the
            // error code is returned as it is.
            var apiRet = _WebApi.GetTcTakeoutFile(projectId, folderId, fileId, dstFilePath);
            errorMessage = apiRet.CustomErrorMessage;
            return apiRet.ErrorCode;
        }
    }

    public static int ApiTcRegist(String tcRegistId, DalroVik.Form_main.TcRegistListInfo registDoc, ref String errorMessage)
    {
        // ●WEBAPI呼び出し
        lock (new object())
        {
            var apiRet = _WebApi.SetTcRegistFile(tcRegistId, registDoc);

            // Listed codes are mapped to messages and RetCode is returned even if ErrorCode is
            // also set; for any other code a nonzero ErrorCode is returned with its ErrorStr
            // instead.
            switch (apiRet.RetCode)
            {
                case 901:
                case 905:
                case 906:
                case 923:
                case 930:
                case 940:
                case 941:
                case 942:
                case 988:
                case 990:
                case 991:
                case 999:
                    errorMessage = Properties.Resources.errorInternal;
                    break;

                case 902:
                    errorMessage = Properties.Resources.err_getProject;
                    break;

                case 943:
                case 953:
                    errorMessage = Properties.Resources.nameDuplicate;
                    break;

                // When RetCode is not listed and ErrorCode is 0, errorMessage is left as the
                // caller passed it and RetCode is returned.
                default:
                    {
                        if (0 != apiRet.ErrorCode)
                        {
                            errorMessage = apiRet.ErrorStr;
                            return apiRet.ErrorCode;
                        }
                        break;
                    }
            }

            return apiRet.RetCode;
        }
    }
}


/// <summary>
/// Sorts ListViewItem rows for a list view; Compare reads the column, mode and order fields set
/// through the properties.
/// </summary>
public class ListViewItemComparer : System.Collections.IComparer
{
    /// <summary>
    /// 並び替えるカラム番号
    /// <summary>
    private int _column;
    /// <summary>
    /// 並び替えの順序
    /// <summary>
    private SortOrder _order;
    /// <summary>
    /// 比較方法
    /// <summary>
    private ComparerMode _mode;

    /// <summary>
    /// カラム毎の比較方法
    /// <summary>
    private ComparerMode[] _columnModes;

    /// <summary>
    /// ソートカラムとされるカラム番号を取得/設定します
    /// <summary>
    public int Column
    {
        get
        {
            return _column;
        }
        set
        {
            // Setting the column already selected flips the order, and None becomes Ascending;
            // setting a different column keeps the current order, so clicking one header twice
            // sorts it one way, then the other.
            if (_column == value){
                if(_order == SortOrder.Ascending){
                    _order = SortOrder.Descending;
                }else if(_order == SortOrder.Descending){
                    _order = SortOrder.Ascending;
                }else{
                    _order = SortOrder.Ascending;
                }
            }
            _column = value;
        }
    }

    /// <summary>
    /// ソート順序を表す System.Windows.Forms.SortOrder 値を取得または設定します
    /// <summary>
    public SortOrder Order
    {
        get
        {
            return _order;
        }
        set
        {
            _order = value;
        }
    }
    /// <summary>
    /// 比較するModeを取得/設定します
    /// </summary>
    public ComparerMode Mode
    {
        get
        {
            return _mode;
        }
        set
        {
            _mode = value;
        }
    }
    /// <summary>
    /// カラム毎に比較方法の変更が必要な場合の比較方法の配列を設定します
    /// </summary>
    public ComparerMode[] ColumnModes
    {
        set { _columnModes = value; }
    }

    public enum ComparerMode
    {
        //文字列として比較
        String = 0,    
        //特殊な列の文字列の比較（上がget、下がput）
        String2 = 1,    
        //整数として比較
        Integer = 2,  
        //日付として比較
        DateTime = 3,  
        // 真偽値として比較
        Bool = 4  
    }

    /// <summary>
    /// コンストラクタ
    /// <summary>
    public ListViewItemComparer(int col, SortOrder ord, ComparerMode cmod)
    {
        _column = col;
        _order = ord;
        _mode = cmod;
    }
    public ListViewItemComparer()
    {
        _column = 0;
        _order = SortOrder.Ascending;
        _mode = ComparerMode.String;
    }

    /// <summary>
    /// IComparer.Compareの実装
    /// <summary>
    public int Compare(object x, object y)
    {
        int result = 0;
        ListViewItem itemx = (ListViewItem)x;
        ListViewItem itemy = (ListViewItem)y;
        // A per-column mode, when the array covers the column, overwrites _mode itself, so Mode
        // afterwards reports the last column's mode and columns past the array's end reuse it.
        if (_columnModes != null && _columnModes.Length > _column)
        {
            _mode = _columnModes[_column];
        }

        switch(_mode)
        {
            // 文字列として比較
            case ComparerMode.String:
                result = string.Compare(itemx.SubItems[_column].Text,
                    itemy.SubItems[_column].Text);
                break;

            // Uses the second-to-last subitem of each row: "0" there gives prefix "1", anything
            // else "0". For example "0" with "abc" becomes "1abc" and "2" with "xyz" becomes
            // "0xyz", so the second row sorts first in ascending order.
            case ComparerMode.String2:
                string gx = itemx.SubItems[itemx.SubItems.Count - 2].Text;
                string gy = itemy.SubItems[itemy.SubItems.Count - 2].Text;

                string px = (gx == "0" ? "1" : "0") + itemx.SubItems[_column].Text;
                string py = (gy == "0" ? "1" : "0") + itemy.SubItems[_column].Text;

                result = string.Compare(px, py);
                break;

            // 整数として比較
            case ComparerMode.Integer:
                // Digits are pulled out with num_extraction and parsed; int.Parse throws if the
                // pulled-out text is not an integer.
                result = int.Parse(Class_fuc.num_extraction(itemx.SubItems[_column].Text)) - int.Parse(Class_fuc.num_extraction(itemy.SubItems[_column].Text));
                break;

            //  日付として比較
            case ComparerMode.DateTime:
                // DateTime.Parse uses the current culture and throws on text it cannot read as a
                // date.
                result = DateTime.Compare(
                        DateTime.Parse(itemx.SubItems[_column].Text),
                        DateTime.Parse(itemy.SubItems[_column].Text));
                break;

            // 真偽値として比較
            case ComparerMode.Bool:

                bool eb;

                // The expected checked state follows the order, and this branch negates its own
                // result for Descending before the shared negation below. Tracing x checked, y
                // not: Ascending gives -1, so checked rows come first; Descending gives 1, so
                // unchecked rows come first.
                if (_order == SortOrder.Ascending)
                {
                    eb = true;
                }
                else
                {
                    eb = false;
                }

                
                bool cbx = Object.Equals(eb, itemx.Checked);
                bool cby = Object.Equals(eb, itemy.Checked);
                
                if (cbx == cby)
                {
                    result = 0;
                }
                else if (cbx == true)
                {
                    result = -1;
                }
                else
                {
                    result = 1;
                }

                if (_order == SortOrder.Descending)
                {
                    result = -result;
                }
                break;
        }

        // Applies the direction to every mode; None makes all rows compare equal.
        if (_order == SortOrder.Descending)
        {
            result = -result;
        }
        else if(_order == SortOrder.None)
        {
            result = 0;
        }

        // 比較結果を返す
        return result;
    }
}



/// <summary>
/// Orders sections only by how many '/'-separated parts their names have, so "c" comes before
/// "a/b".
/// </summary>
public class SectionComparer : IComparer<TCWebAPI.TerioSection>
{
    public int Compare(TCWebAPI.TerioSection x, TCWebAPI.TerioSection y)
    {
        var pathX = x.Name.Split('/');
        var pathY = y.Name.Split('/');

        if (pathX.Length < pathY.Length) { return -1; }
        else if (pathX.Length > pathY.Length) { return 1; }
        else { return 0; }
    }
}
