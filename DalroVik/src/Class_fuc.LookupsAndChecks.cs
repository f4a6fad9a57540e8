/*
 * Static lookup, listing, upload and validation helpers. Folder and group IDs are resolved from
 * slash-separated name paths by exact Name match against the lists from GetFolder_lst and
 * GetGroup_lst. List-view rows for cloud files are built from localProject's cached folder and
 * file lists, and rows for local files from disk. Uploads are staged by copying into the upload
 * input directory and described as request objects for _WebApi. PermitFILETYPE is the single
 * extension classifier: boolPermit_Extension, file_filter, the row builders and UpFiles_lst all
 * depend on its result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;


    internal partial class Class_fuc
    {
        /// <summary>
        /// サブフォルダIDからRootFolderIDを取得
        /// </summary>
        /// <param name="subfol_id"></param>
        /// <returns></returns>
        public static string Get_rootFolderID_id(string subfol_id )
        {
            // Finds the subfolder by exact ID in GetFolder_lst and passes its Name path to
            // Get_rootFolderID_name. The result is the ID of the top-level folder whose Name
            // equals the first path segment. An empty ID, an unknown ID or an unmatched root name
            // all give an empty string.
            string rootID_ = "";

            if( !string.IsNullOrEmpty(subfol_id) ) {
                var subfolder = GetFolder_lst().Find(x => x.Id == subfol_id);

                if( subfolder != null ) {
                    rootID_ = Get_rootFolderID_name( subfolder.Name );
                }
            }

            return ( rootID_ );
        }

        /// <summary>
        /// サブフォルダNamePathからRootFolderIDを取得
        /// </summary>
        /// <param name="namePath"></param>
        /// <returns></returns>
        public static string Get_rootFolderID_name(string namePath)
        {
            string rootID_ = "";

            if( !string.IsNullOrEmpty(namePath) ) {
                // Backslashes become slashes, so "Root\Sub" and "Root/Sub" resolve alike. The root
                // name is everything before the first slash, so "Root/Sub/Leaf" gives "Root".
                namePath = namePath.Replace("\\","/");

                var folder_lst = GetFolder_lst();

                string rootName = "";
                int sepIdx = namePath.IndexOf("/");
                // The test is sepIdx > 0, not >= 0, so a path with no slash, or one that starts
                // with a slash, is used whole as the root name. For example, "/Root" is looked up
                // as "/Root".
                if( sepIdx > 0 ) {
                    rootName = namePath.Remove( sepIdx );
                }
                else {
                    rootName = namePath;
                }

                // The match is exact and case-sensitive on Name. If several folders share the
                // name, Find returns the first in list order.
                var folder = folder_lst.Find(x => x.Name == rootName );

                if( folder != null ) {
                    rootID_ = folder.Id;
                }
            }
            return ( rootID_ );
        }

        /// <summary>
        /// サブフォルダNamePathからRootFolderNameを取得
        /// </summary>
        /// <param name="namePath"></param>
        /// <returns></returns>
        public static string Get_rootFolderNM_name(string namePath)
        {
            // Uses the same root-segment split as Get_rootFolderID_name, but returns the name
            // itself without checking that such a folder exists, so "Root\Sub" gives "Root" and
            // "/Root" gives "/Root".
            string rootNM_ = "";

            if( !string.IsNullOrEmpty(namePath) ) {
                namePath = namePath.Replace("\\","/");

                var folder_lst = GetFolder_lst();

                string rootName = "";
                int sepIdx = namePath.IndexOf("/");
                if( sepIdx > 0 ) {
                    rootName = namePath.Remove( sepIdx );
                }
                else {
                    rootName = namePath;
                }

                rootNM_ = rootName;
            }
            return ( rootNM_ );
        }

        /// <summary>
        /// サブフォルダIDから共有情報を取得
        /// </summary>
        /// <param name="subfol_id"></param>
        /// <returns></returns>
        public static string Get_GroupID_id(string subfol_id )
        {
            // Resolves the subfolder's Name path through GetFolder_lst, then matches the root
            // segment against group names in Get_GroupID_name. An empty string comes back when any
            // step finds nothing.
            string groupID_ = "";

            if( !string.IsNullOrEmpty(subfol_id) ) {
                var subfolder = GetFolder_lst().Find(x => x.Id == subfol_id);

                if( subfolder != null ) {
                    groupID_ = Get_GroupID_name( subfolder.Name );
                }
            }

            return ( groupID_ );
        }

        /// <summary>
        /// Returns the ID of the group whose display name equals the first segment of namePath,
        /// splitting on the first slash the same way as Get_rootFolderID_name, or an empty string.
        /// </summary>
        public static string Get_GroupID_name(string namePath)
        {
            string groupID_ = "";

            if( !string.IsNullOrEmpty(namePath) ) {
                namePath = namePath.Replace("\\","/");

                var folder_lst = GetGroup_lst();

                string rootName = "";
                int sepIdx = namePath.IndexOf("/");
                if( sepIdx > 0 ) {
                    rootName = namePath.Remove( sepIdx );
                }
                else {
                    rootName = namePath;
                }

                // 共有→共通に表示名を変更
                string common = DalroVik.Properties.Resources.commonFolder;
                // Group names are rewritten in place before matching: the prefix the pattern
                // matches is replaced by the commonFolder resource text, so the comparison uses
                // that display form. This assigns new Name values on the objects in the list
                // GetGroup_lst returned.
                for( int i=0; i < folder_lst.Count(); i++ ){
                    folder_lst[i].Name = Regex.Replace(folder_lst[i].Name, "^共有フォルダー", common);
                }

                var folder = folder_lst.Find(x => x.Name == rootName);

                if( folder != null ) {
                    groupID_ = folder.Id;
                }
            }
            return(groupID_);
        }

        /// <summary>
        /// サブフォルダIDから共有情報のフォルダを取得
        /// </summary>
        /// <param name="subfol_id"></param>
        /// <returns></returns>
        public static WebAPI.TerioGroup Get_GroupInfo_id(string subfol_id )
        {
            // The subfolder name is split on '/' only, without backslash normalization. Each group
            // name is converted to display form just for the comparison, leaving the group object
            // unchanged. The first matching group is returned; null comes back for an empty or
            // unknown ID or when no group matches.
            if( !string.IsNullOrEmpty(subfol_id) ) {
                var subfolder = GetFolder_lst().Find(x => x.Id == subfol_id);

                if( subfolder != null ) {
                    List<WebAPI.TerioGroup> group_lst = GetGroup_lst();
                    string[] group_Name = subfolder.Name.Split('/');
                    // 共有→共通に表示名を変更してから判定
                    foreach(var groupItem in group_lst) {
                        if( Regex.Replace(groupItem.Name, "^共有フォルダー", DalroVik.Properties.Resources.commonFolder).Equals(group_Name[0]) ) {
                            return ( groupItem );
                        }
                    }
                }
            }

            return ( null );
        }

        /// <summary>
        /// サブフォルダIDから親フォルダIDを取得
        /// </summary>
        /// <param name="subfol_id"></param>
        /// <returns></returns>
        public static string Get_parentFolderID_id(string subfol_id )
        {
            // Parent lookup by ID: finds the subfolder, then resolves its parent from the Name
            // path in Get_parentFolderID_name.
            string parentID_ = "";

            if( !string.IsNullOrEmpty(subfol_id) ) {
                var subfolder = GetFolder_lst().Find(x => x.Id == subfol_id);

                if( subfolder != null ) {
                    parentID_ = Get_parentFolderID_name( subfolder.Name );
                }
            }

            return ( parentID_ );
        }

        /// <summary>
        /// サブフォルダNamePathから親フォルダIDを取得
        /// </summary>
        /// <param name="namePath"></param>
        /// <returns></returns>
        public static string Get_parentFolderID_name(string namePath)
        {
            string parentID_ = "";

            // Path.GetDirectoryName drops the last segment and can return '\' separators, hence
            // the Replace back to '/': "Root/Sub/Leaf" becomes "Root/Sub".
            if( !string.IsNullOrEmpty(namePath) ){
                // 親フォルダ名取得
                namePath = Path.GetDirectoryName(namePath).Replace("\\","/");

                // A top-level name such as "Root" has an empty directory name and so gives an
                // empty result. Otherwise the parent is matched by exact Name in GetFolder_lst.
                if( !string.IsNullOrEmpty(namePath) ) {
                    namePath = namePath.Replace("\\","/");

                    var folder_lst = GetFolder_lst();

                    var folder = folder_lst.Find(x => x.Name == namePath);

                    if( folder != null ) {
                        parentID_ = folder.Id;
                    }
                }
            }

            return(parentID_);
        }

        /// <summary>
        /// サブフォルダIDから親フォルダIDリストを取得
        /// </summary>
        /// <param name="fol_id"></param>
        /// <returns></returns>
        public static List<string> Get_parentsFolID_id_lst(String fol_id )
        {
            // Returns an empty list when the ID is empty or unknown; otherwise returns the
            // self-to-root ID chain built from the folder's Name path.
            var parentFolID_lst = new List<string>();

            if( !string.IsNullOrEmpty(fol_id) ) {

                var subfolder = GetFolder_lst().Find(x => x.Id == fol_id);
                if( subfolder != null ) {

                    parentFolID_lst = Get_parentsFolID_name_lst( subfolder.Name );
                }
            }

            return ( parentFolID_lst );
        }

        /// <summary>
        /// 親フォルダIDリストを取得
        /// </summary>
        /// <param name="namePath"></param>
        /// <returns></returns>
        public static List<string> Get_parentsFolID_name_lst(string namePath)
        {
            // The list is ordered from the folder itself up to its root, with IDs only for path
            // prefixes that exist as folder names.
            var parentFolID_lst = new List<string>();

            if( !string.IsNullOrEmpty(namePath) ){

                namePath = namePath.Replace("\\","/");

                // 全フォルダ
                var Folder_lst = GetFolder_lst();

                // 自分から親へ順にリストに加える
                var folder = Folder_lst.Find(x => x.Name == namePath);
                // If the full path is not a known folder, the list stays empty even when some of
                // its ancestors exist.
                if( folder != null ) {
                    parentFolID_lst.Add(folder.Id);

                    // 親がなくなるまで繰り返す
                    while( namePath.LastIndexOf("/") > 0 ) {       // 階層がなくなるまで戻る

                        // Each pass cuts the path at its last slash, so "A/B/C" adds the IDs of
                        // "A/B/C", "A/B" and "A" in that order. An ancestor missing from the list
                        // is skipped without ending the walk. The loop stops once no slash remains
                        // past index 0.
                        int sepIdx = namePath.LastIndexOf("/");
                        if( sepIdx > 0 ) {
                            namePath = namePath.Remove( sepIdx ); // 親の名前
                            folder = Folder_lst.Find(x => x.Name == namePath);
                            if( folder != null ) {
                                parentFolID_lst.Add(folder.Id);
                            }
                        }
                    }
                }
            }
            return ( parentFolID_lst );
        }

        /// <summary>
        /// フォルダIDからフォルダ情報を取得
        /// </summary>
        /// <param name="folderId"></param>
        /// <returns></returns>
        public static WebAPI.TerioFolder GetTerioFolder(string folderId )
        {
            // Exact-ID lookup in GetFolder_lst; returns null when no folder matches.
            var folder = GetFolder_lst().Find(x => x.Id == folderId);
            return(folder);
        }

        /// <summary>
        /// サーバ名を整合する
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string ProdibitedChar_Folder(string val)
        {
            // Turns backslashes into slashes and deletes apostrophes, commas, semicolons and
            // spaces, so "My Site, A\B" becomes "MySiteA/B". A null val throws, since Replace is
            // called on it directly.
            return ( val.Replace("\\","/").Replace("'","").Replace(",","").Replace(";","").Replace(" ","") );
        }

        /// <summary>
        /// ファイル情報取得画面のファイルリストのレスポンスを取得
        /// </summary>
        /// <param name="userDir"></param>
        /// <param name="userFile"></param>
        /// <returns></returns>
        public static Class_cls.Val_LViewFile Set_LViewFile(TCWebAPI.TerioUserFile userFile, string userDir)
        {
            // Maps one server file record to a list-view row. The state is always NEW, LstClass is
            // "0", and the date text is the server's annotation timestamp as given.
            Class_cls.Val_LViewFile Rtn_val = new Class_cls.Val_LViewFile();

            Rtn_val.ECode = userFile.ErrorCode;
            Rtn_val.FoldeID = userFile.FolderId;
            Rtn_val.FileId = userFile.FileId;
            Rtn_val.Base = userFile.Base;
            Rtn_val.Annot = userFile.Annot;
            Rtn_val.FDate = userFile.AnnotTimestamp;
            // BaseSize is reduced to its digits before Int64.Parse, so "1,234" parses as 1234. A
            // value with no digits becomes -1 and displays as "1 KB", and a digit run beyond the
            // Int64 range makes Parse throw. FileSize is set only when the whole BaseSize parses
            // as a long; for "1,234" it keeps its prior value.
            Rtn_val.FSiz = strFileCapa( Int64.Parse( num_extraction(userFile.BaseSize) ) );
            long size = 0;
            if( long.TryParse(userFile.BaseSize, out size) ) {
                Rtn_val.FileSize = size;
            }

            Rtn_val.OrgFileNM = userFile.OrgFileName;
            // pdfでラップされていない物はpdfの拡張子をつける
            string strExt = "";
            // Non-raw files whose original extension classifies as neither PDF nor TIF get ".pdf"
            // appended for display, so "plan.dwg" shows as "plan.dwg.pdf". Raw data and PDF or TIF
            // names are shown as they are.
            if( !userFile.IsRawData ) {
                if( Class_fuc.PermitFILETYPE( Path.GetExtension(userFile.OrgFileName) ) != CloudClass.FileType.PDF && Class_fuc.PermitFILETYPE( Path.GetExtension(userFile.OrgFileName) ) != CloudClass.FileType.TIF ) {
                    strExt = ".pdf";
                }
            }
            Rtn_val.DispFileNM = userFile.OrgFileName + strExt;
            Rtn_val.FExt = userFile.FileExt;
            Rtn_val.VR = userFile.VersionRevision;
            Rtn_val.LstClass = "0";
            Rtn_val.FState = Class_MSG.msgLst.StateFile( CloudClass.ListViewFileState.NEW );
            Rtn_val.FState_flg = CloudClass.ListViewFileState.NEW;

            // The folder path comes from localProject.TFolder_lst, not GetFolder_lst. If the
            // folder is not found there, FolderPath is left unassigned.
            var folder = localProject.TFolder_lst.Find(x => x.Id == userFile.FolderId);
            if( folder != null ) {
                Rtn_val.FolderPath = folder.Name.Replace("\\","/");
            }

            // The local cache path is userDir, a backslash, FileId, a dot and FileExt: userDir
            // "u", FileId "F1" and FileExt "pdf" give "u\F1.pdf".
            string localPath = userDir + "\\" + userFile.FileId + "." + userFile.FileExt;

            Rtn_val.FilePath = localPath;
            Rtn_val.IsRawData = userFile.IsRawData;

            return ( Rtn_val );
        }

        /// <summary>
        /// フォルダ内情報を取得
        /// </summary>
        /// <param name="FolderID"></param>
        /// <param name="userDir"></param>
        /// <returns></returns>
        public static List<Class_cls.Val_LViewFile> Get_ListItem_Cloud(string FolderID, string userDir)
        {
            // Rows come only from the cached FolTUFile_lst entry for FolderID; nothing is fetched
            // from the server here. The list is empty when no project ID is set or the folder has
            // no cached entry.
            var Rtn_Lst = new List<Class_cls.Val_LViewFile>();

            if( !string.IsNullOrEmpty(localProject.ProID) ) {
                // ファイルリスト内にあるか
                var folTUF = localProject.FolTUFile_lst.Find(x => x.FolID == FolderID);
                if( folTUF != null ) {

                    foreach( var userFile in folTUF.TUFile_lst ) {

                        Class_cls.Val_LViewFile resFile = Class_fuc.Set_LViewFile( userFile, userDir );
                        Rtn_Lst.Add(resFile);
                    }
                }
            }
            return ( Rtn_Lst );
        }

        /// <summary>
        /// フォルダ内情報を取得
        /// </summary>
        /// <param name="localFileList"></param>
        /// <param name="folderID"></param>
        /// <param name="folderName"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public static List<Class_cls.Val_LViewFile> Get_ListItem_Local(List<CloudClass.localfile> localFileList, string folderID, string folderName, CloudClass.ListViewFileState state)
        {
            var Rtn_Lst = new List<Class_cls.Val_LViewFile>();

            // Files that may not be uploaded get no row. Raw-data files pass unless the domain
            // blacklist flags their path. Other files pass only if PermitFILETYPE recognizes their
            // extension.
            foreach( var fileInfo in localFileList ) {

                // rawdataの場合は拡張子の制限なし
                if( fileInfo.IsRawData ) {
                    if( Class_fuc._WebApi.Domain.CheckBlackList( fileInfo.LocalFilePath ) ) {
                        continue;   // アップロードNG
                    }
                }
                else {
                    // Rawdata以外なら
                    if( !boolPermit_Extension( Path.GetExtension(fileInfo.LocalFilePath) ) ) {
                        continue;   // アップロードNG
                    }
                }


                string fileID = fileInfo.FileID;
                string fileCapa = "";
                long size = 0;
                DateTime fileDate = new DateTime();
                // A file missing from disk still gets a row, with size 0 shown as "0 KB" and the
                // current time as its date.
                if( File.Exists( fileInfo.LocalFilePath ) ) {
                    FileInfo fi = new FileInfo( fileInfo.LocalFilePath ) ;
                    size = fi.Length;
                    fileCapa = Class_fuc.strFileCapa( fi.Length );
                    fileDate = File.GetLastWriteTime( fileInfo.LocalFilePath ) ;
                }
                else {
                    fileCapa = Class_fuc.strFileCapa( 0 );
                    fileDate = DateTime.Now;
                }

                Class_cls.Val_LViewFile TV_file = new Class_cls.Val_LViewFile();

                TV_file.ECode = 0;
                TV_file.FoldeID = folderID;
                TV_file.FileId = fileID;
                TV_file.Base = "";
                TV_file.Annot = "";
                // The date text comes from DateTime.ToString with the current culture.
                // Set_LViewFile, by contrast, passes the server timestamp text through.
                TV_file.FDate = fileDate.ToString();
                TV_file.FSiz = fileCapa;
                TV_file.FileSize = size;
                TV_file.OrgFileNM = Path.GetFileName(fileInfo.LocalFilePath).Replace("\\","/");
                // pdfでラップされていない物はpdfの拡張子をつける
                string strExt = "";
                if( !fileInfo.IsRawData ) {
                    // For non-raw files, ".pdf" is added unless the server-side name's extension
                    // is PDF type or the local path's extension is TIF type.
                    if( Class_fuc.PermitFILETYPE( Path.GetExtension(fileInfo.ServerSideName) ) != CloudClass.FileType.PDF && Class_fuc.PermitFILETYPE( Path.GetExtension(fileInfo.LocalFilePath) ) != CloudClass.FileType.TIF ) {
                        strExt = ".pdf";
                    }
                }
                // DispFileNM comes from ServerSideName, while OrgFileNM and FExt come from the
                // local path, so the displayed name and the original name can differ.
                TV_file.DispFileNM = Path.GetFileName(fileInfo.ServerSideName).Replace("\\","/") + strExt;
                // FExt keeps the leading dot, as Path.GetExtension returns it, for example ".pdf".
                TV_file.FExt = Path.GetExtension(fileInfo.LocalFilePath);
                TV_file.VR = "";
                TV_file.LstClass = "0";
                // The caller's state applies unless the file already carries one of the four
                // conversion error states. In that case the error state replaces it, since such
                // files cannot go to the server.
                TV_file.FState_flg = state;
                // エラー系のサーバーに上げれないフラグが来たら上書き
                if( fileInfo.FileState == CloudClass.ListViewFileState.JPEGERROR ) {
                    TV_file.FState_flg = CloudClass.ListViewFileState.JPEGERROR;
                }
                if( fileInfo.FileState == CloudClass.ListViewFileState.EXCELERROR ) {
                    TV_file.FState_flg = CloudClass.ListViewFileState.EXCELERROR;
                }
                if( fileInfo.FileState == CloudClass.ListViewFileState.WORDERROR ) {
                    TV_file.FState_flg = CloudClass.ListViewFileState.WORDERROR;
                }
                if( fileInfo.FileState == CloudClass.ListViewFileState.POWERPOINTERROR ) {
                    TV_file.FState_flg = CloudClass.ListViewFileState.POWERPOINTERROR;
                }

                // The state text is derived after any error override, so the label and FState_flg
                // agree.
                TV_file.FState = Class_MSG.msgLst.StateFile( TV_file.FState_flg );
                TV_file.FolderPath = folderName.Replace("\\","/");
                TV_file.FilePath = fileInfo.LocalFilePath;
                TV_file.IsRawData = fileInfo.IsRawData;
                Rtn_Lst.Add(TV_file);
            }

            return ( Rtn_Lst );
        }

        /// <summary>
        /// ファイルリスト中から許可されていない拡張子のファイルを除外
        /// </summary>
        /// <param name="getFiles"></param>
        /// <returns></returns>
        public static string[] file_filter(String[] getFiles)
        {
            // OfType<string>() also drops null entries. The result keeps, in their original order,
            // the non-null paths whose extension PermitFILETYPE classifies as any type other than
            // NONE.
            var successFiles = from iFile in getFiles.OfType<string>()
                               where boolPermit_Extension(Path.GetExtension(iFile)) == true
                               select iFile;

            return ( successFiles.ToArray() );
        }

        /// <summary>
        /// アップロード先にファイルがあるか確認
        /// </summary>
        /// <param name="treeFileName"></param>
        /// <returns></returns>
        public static bool upfile_check(string treeFileName)
        {
            // Checks the cached listing, not the server. The tree path is split into folder
            // "Root/Sub" and file "a.pdf", and the folder is found by exact Name in TFolder_lst.
            // True means that folder's FolTUFile_lst entry holds a file whose OrgFileName equals
            // the name exactly.
            bool Rtn = false;

            string dir = Path.GetDirectoryName(treeFileName).Replace('\\','/');
            string f_nm = Path.GetFileName(treeFileName).Replace('\\','/');

            var folder = localProject.TFolder_lst.Find(x => x.Name==dir );
            if( folder != null ) {
                var folTUF = localProject.FolTUFile_lst.Find(x => x.FolID == folder.Id);
                if( folTUF != null ) {
                    var file = folTUF.TUFile_lst.Find(x => x.OrgFileName == f_nm);
                    if( file != null ) {
                        Rtn = true;
                    }
                }
            }

            return ( Rtn );
        }

        /// <summary>
        /// アップロードファイルを移動
        /// </summary>
        /// <param name="tccFileName"></param>
        /// <param name="localFileName"></param>
        /// <param name="orverwrite_flg"></param>
        public static void upfile_move(ref string tccFileName, ref string localFileName, CloudClass.OrverWrite orverwrite_flg) {

            // Copies localFileName into the upload input directory under the cloud file name.
            // Along the way it may rename tccFileName, through the ref, to avoid a clash in the
            // cached listing.
            string inputDir = Class_info.TreioCloud_up();

            if( !string.IsNullOrEmpty( inputDir ) ) {

                // A failure to create the directory is ignored here. The Exists check below then
                // skips all later steps, so the method returns without copying and without an
                // error.
                try {
                    if( ! Directory.Exists( inputDir ) ) {
                        Directory.CreateDirectory( inputDir );
                    }
                }
                catch {
                }

                if( Directory.Exists( inputDir ) ) {
                    string targetFName;
                    if( upfile_check(tccFileName) ) {
                        // With either overwrite flag, the cached entries of that name are removed
                        // from the folder's file list so the new upload replaces them there. If
                        // the folder or its cached list is not found, nothing is removed and the
                        // name is kept.
                        if( (orverwrite_flg == CloudClass.OrverWrite.ORVERW) || (orverwrite_flg == CloudClass.OrverWrite.ALL_ORVERW) ) {
                            string dir = Path.GetDirectoryName(tccFileName).Replace('\\','/');
                            string f_nm = Path.GetFileName(tccFileName).Replace('\\','/');

                            var TF =  localProject.TFolder_lst.Find(x =>  x.Name==dir );
                            if( TF != null ) {

                                var folTUF = localProject.FolTUFile_lst.Find(x => x.FolID == TF.Id);
                                if( folTUF != null ) {
                                    // 上書き指定の場合は消す
                                    folTUF.TUFile_lst.RemoveAll( x => x.OrgFileName == f_nm );
                                }
                            }
                        }
                        else {
                            // 上書きしない場合はファイルをインクリメント
                            string Dir = Path.GetDirectoryName(tccFileName).Replace("\\","/");
                            string f_nm = Path.GetFileNameWithoutExtension(tccFileName);
                            string f_ext = Path.GetExtension(tccFileName);
                            // Otherwise a bracketed counter goes before the extension until
                            // upfile_check finds no clash. "Root/Sub/a.pdf" tries
                            // "Root/Sub/a[1].pdf", then "Root/Sub/a[2].pdf", and so on, and the
                            // first free name replaces tccFileName.
                            int i = 1;
                            string i_val = "[" + i.ToString() + "]";
                            targetFName = Dir + "/" + f_nm + i_val + f_ext;
                            while( upfile_check(targetFName) ) {
                                i++;
                                i_val = "[" + i.ToString() + "]";
                                targetFName = Dir + "/" + f_nm + i_val + f_ext;
                            }
                            tccFileName = targetFName;
                        }
                    }

                    // アップロード予定場所
                    targetFName = inputDir + "\\" + Path.GetFileName(tccFileName);

                    //上書きコピー指定
                    if( File.Exists( targetFName ) ) {
                        // When a file of that name is already staged in inputDir, the copy goes
                        // into the first inputDir\tempN folder that does not yet exist (temp1,
                        // temp2, and so on). That folder is created, so the file already staged is
                        // not replaced.
                        int i_val = 1;
                        string strOutFol = inputDir + "\\" + "temp" + i_val.ToString();
                        while( Directory.Exists( strOutFol ) ) {
                            i_val++;
                            strOutFol = inputDir + "\\" + "temp" + i_val.ToString();
                        }
                        targetFName = strOutFol + "\\" + Path.GetFileName(tccFileName);
                        Directory.CreateDirectory( strOutFol );
                    }

                    try {
                        // Copy failures are passed on to the caller, and the ref name may already
                        // have been changed.
                        File.Copy( localFileName, targetFName, true);
                    }
                    catch {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// ファイル一覧の指定情報をListView利用する形式に変換
        /// </summary>
        /// <param name="F_Info"></param>
        /// <returns></returns>
        public static string[] Set_ListView_FileList(Class_cls.Val_LViewFile F_Info) {
            // Column order is fixed: display name, size, date, state text, folder path, list
            // class, then local path. Code that reads these subitems by index depends on that
            // order.
            string[] childItem = {
                                                F_Info.DispFileNM,          // 0
                                                F_Info.FSiz,                // 1
                                                F_Info.FDate,               // 2
                                                F_Info.FState,              // 3
                                                F_Info.FolderPath,          // 4
                                                F_Info.LstClass,            // 5
                                                F_Info.FilePath             // 6
                                                };
            return ( childItem );
        }

        /// <summary>
        /// アップロードファイル情報を作成
        /// </summary>
        /// <param name="GroupID"></param>
        /// <param name="FolderID"></param>
        /// <param name="uploadNameList"></param>
        /// <returns></returns>
        public static List<TCWebAPI.UploadFile> UpFiles_lst(string GroupID, string FolderID, List<Class_fuc.UploadName> uploadNameList)
        {
            // If either conversion setting file check fails, the method returns an empty list,
            // which the caller cannot tell apart from an empty uploadNameList.
            var Rtn_lst = new List<TCWebAPI.UploadFile>();

            // リソースから読取りエラー時
            if( !Class_fuc.CheckDwgToPdfSettingFile() ) {
                return ( Rtn_lst );
            }

            // リソースから読取りエラー時
            if( !Class_fuc.CheckJwToPdfSettingFile() ) {
                return ( Rtn_lst );
            }

            string FileType = "";
            // PdfRegistrationMode values 0, 1 and 2 select "PDF2", "PDF2S" and "PDF2I" for PDF
            // files. Any other value leaves the string empty.
            switch( DalroVik.Properties.Settings.Default.PdfRegistrationMode ) {
            case 0:
                FileType = "PDF2";
                break;
            case 1:
                FileType = "PDF2S";
                break;
            case 2:
                FileType = "PDF2I";
                break;
            }

            foreach( var uploadName in uploadNameList ) {

                TCWebAPI.UploadFile uploadFile = new TCWebAPI.UploadFile();

                uploadFile.GropuId      = GroupID;
                uploadFile.FileName     = uploadName.LocalPath;
                uploadFile.ServerSideName   = uploadName.ServerName;
                // Files are classified by their local path's extension. TIF files are sent as
                // "TIFF2"; every other type, unrecognized ones included, is sent as "PDF". Scale,
                // Search and FolderId are the same for every entry.
                switch( Class_fuc.PermitFILETYPE(Path.GetExtension(uploadFile.FileName)) ) {
                case CloudClass.FileType.PDF:
                    uploadFile.FileType = FileType;
                    break;
                case CloudClass.FileType.TIF:
                    uploadFile.FileType = "TIFF2";
                    break;
                default:
                    uploadFile.FileType = "PDF";
                    break;
                }
                uploadFile.Scale        = 100;
                uploadFile.Search       = "auto";
                uploadFile.FolderId     = FolderID;

                // DWG設定ファイルのセット
                if( Class_fuc.PermitFILETYPE(Path.GetExtension(uploadFile.FileName)) == CloudClass.FileType.DWG )
                {
                    // DWG and JW files also carry the name of their conversion setting file, the
                    // files whose presence the checks at the top of this method tested.
                    uploadFile.PdfSettingFileName = Class_fuc.GetDwgToPdfSettingFileName();
                }
                // JW設定ファイルのセット
                else if( Class_fuc.PermitFILETYPE(Path.GetExtension(uploadFile.FileName)) == CloudClass.FileType.JW )
                {
                    uploadFile.PdfSettingFileName = Class_fuc.GetJwToPdfSettingFileName();
                }

                Rtn_lst.Add( uploadFile );
            }

            return ( Rtn_lst );
        }

        /// <summary>
        /// ファイルのアップロード（クラウド）
        /// </summary>
        /// <param name="ProjectID"></param>
        /// <param name="uploadFile_lst"></param>
        /// <param name="group_ident_str"></param>
        /// <param name="last_upd"></param>
        /// <param name="E_MSG"></param>
        /// <returns></returns>
        public static bool FileUpload(string ProjectID, List<TCWebAPI.UploadFile> uploadFile_lst, string group_ident_str, bool last_upd, ref string E_MSG)
        {
            // Returns true when the API reports no error. E_MSG is written only on failure, so on
            // success it keeps whatever the caller passed in.
            bool Rtn = false;

            TCWebAPI.WebApiRetern webApiRet = _WebApi.FileUpload( ProjectID, uploadFile_lst, group_ident_str, last_upd );
            if( webApiRet.NoError() ) {
                Rtn = true;
            }
            else  {
                E_MSG = webApiRet.ErrorStr;
            }

            return ( Rtn );
        }

        // dwgの場合
        public static bool FileUpload_dwg(string ProjectID, List<TCWebAPI.UploadFile> uploadFile_lst, ref string E_MSG, string group_ident_str, bool last_upd)
        {
            // Follows the same contract as FileUpload but goes through DwgUpload, with a new
            // DwgInfoReader for each call. Here E_MSG is the third argument, ahead of
            // group_ident_str and last_upd.
            bool Rtn = false;

            DwgTool.DwgInfoReader objDwgReader = new DwgTool.DwgInfoReader();

            TCWebAPI.WebApiRetern webApiRet = _WebApi.DwgUpload( ProjectID, objDwgReader, uploadFile_lst, group_ident_str, last_upd );

            if( webApiRet.NoError() ) {
                Rtn = true;
            }
            else {
                E_MSG = webApiRet.ErrorStr;
            }

            return ( Rtn );
        }

        /// <summary>
        /// クラウド上からプロジェクト内のファイルの取得
        /// </summary>
        /// <param name="ProjectID"></param>
        /// <param name="FolderID_lst"></param>
        /// <param name="userDir"></param>
        /// <returns></returns>
        public static string[] Get_DownFiles(string ProjectID, List<string> FolderID_lst, string userDir)
        {
            // Returns one path per cloud document across all folders, in folder order. Each path
            // is userDir, a backslash and FileId, with no extension; nothing is downloaded here. A
            // folder whose listing fails adds no paths, and the loop moves on to the next folder.
            // An empty ProjectID gives an empty array.
            string[] Rtn = new string[0];

            if( !string.IsNullOrEmpty(ProjectID) ) {
                List<string> localPath_lst = new List<string>();

                for( int i=0; i < FolderID_lst.Count; i++ ){

                    // クラウド上のフォルダファイルを取得（URLの取得）
                    List<TCWebAPI.TerioUserFile> userDoc_lst = new List<TCWebAPI.TerioUserFile>();
                    TCWebAPI.WebApiRetern webApiRet = _WebApi.GetUserDocumentList( ProjectID, FolderID_lst[i], userDoc_lst );

                    if( webApiRet.NoError() ) {
                        // リストから一時ディレクトリにコピーしたパスを保存
                        foreach( var userDoc in userDoc_lst ) {
                            string localPath = userDir + "\\" + userDoc.FileId;

                            localPath_lst.Add(localPath);
                        }
                    }
                    else {
                        string E_MSG = webApiRet.ErrorStr;
                    }
                }

                // Copies the collected paths into an array of the same length and order.
                Rtn = new string[localPath_lst.Count];

                for( int i=0; i < localPath_lst.Count; i++ ) {
                    Rtn[i] = localPath_lst[i];
                }
            }

            return ( Rtn );
        }

        /// <summary>
        /// 同期用のクラウドファイル情報リスト取得
        /// </summary>
        /// <param name="projectID_"></param>
        /// <param name="folderID_"></param>
        public static List<TCWebAPI.SyncFile> Get_sFile_lst(string projectID_, string folderID_)
        {
            // Builds one SyncFile per document in the server listing, carrying the original name,
            // file ID, folder ID and annotation timestamp, with 0 as the third constructor
            // argument. An empty project ID gives an empty list without calling the server.
            List<TCWebAPI.SyncFile> Rtn = new List<TCWebAPI.SyncFile>();

            if( !string.IsNullOrEmpty(projectID_) ) {

                List<TCWebAPI.TerioUserFile> userDoc_lst = new List<TCWebAPI.TerioUserFile>();

                TCWebAPI.WebApiRetern webApiRet = _WebApi.GetUserDocumentList( projectID_, folderID_, userDoc_lst );

                if( webApiRet.NoError() ) {
                    foreach( var userDoc in userDoc_lst ) {
                        Rtn.Add( new TCWebAPI.SyncFile(userDoc.OrgFileName, userDoc.FileId, 0, userDoc.FolderId, userDoc.AnnotTimestamp) );
                    }
                }
                else {
                    // On failure an exception with the server error text is thrown, so it is not
                    // taken for an empty folder.
                    string errorStr = webApiRet.ErrorStr;
                    throw new InvalidOperationException( errorStr );
                }
            }
            return ( Rtn );
        }

        /// <summary>
        /// pdfからサムネイル作成
        /// </summary>
        /// <param name="TFile_lst"></param>
        /// <param name="FileDir"></param>
        /// <param name="thum_dir"></param>
        /// <param name="E_MSG"></param>
        public static bool Make_thumbnail(List<TCWebAPI.TerioFile> TFile_lst, string FileDir, string thum_dir, ref string E_MSG)
        {
            // FileDir, thum_dir and the converter directory must all exist. Otherwise E_MSG gets
            // the not-found message and false is returned without converting anything.
            bool Rtn = false;

            // PDFコンバータ読込み
            if( Directory.Exists(FileDir) && Directory.Exists(thum_dir) && Directory.Exists( Class_info.xpdfDir ) ) {
                // 作成できなかったファイルを探る
                List<string> notMake_lst = new List<string>();
                // Each source is read as FileDir, a backslash, FileId and ".pdf". An empty result
                // list from the converter counts as a failed thumbnail for that ID.
                foreach(var uploadPDF in TFile_lst) {

                    List<String> strInfoPPM = new List<String>();
                    strInfoPPM = PDFtoBitmap.PDFtoBMP.PDFtoBMPFile( FileDir + "\\" + uploadPDF.FileId + ".pdf", 1, thum_dir, 200, PPMReader.PpmColorMode.pcmColor, Class_info.fileThumbnail_tmp(), Class_info.xpdfDir, false );
                    if( strInfoPPM.Count == 0 ) {
                        notMake_lst.Add( uploadPDF.FileId );
                    }
                }

                // 作成できなかったファイルをエラーとして返す
                if( notMake_lst.Count > 0 ) {

                    // Failed IDs are appended in brackets after the message, so failures for F1
                    // and F2 add "[F1][F2]". True comes back only when every file produced output,
                    // which includes an empty TFile_lst.
                    E_MSG = Class_MSG.msgLst.MakeThum_error_NotMake;
                    for( int i=0; i < notMake_lst.Count; i++ ) {
                        E_MSG += "[" + notMake_lst[i] + "]";
                    }
                }
                // 成功で返す
                else {
                    Rtn = true;
                }
            }
            else {
                E_MSG = Class_MSG.msgLst.Search_notFound( Class_MSG.msgLst.refFolder );
            }
            return ( Rtn );
        }

        public static Image createThumbnail( Image image, int w, int h )
        {
            // Fits the image inside w×h on a white background, keeping its aspect ratio and
            // centring it. A 400×200 image into 100×100 gives ratios 0.25 and 0.5, so the scale is
            // 0.25 and a 100×50 image is drawn at (0, 25).
            Bitmap bmp = new Bitmap( w, h );
            try {
                Graphics g = Graphics.FromImage(bmp);
                g.FillRectangle( new SolidBrush(Color.White), 0, 0, w, h );

                float xRatio = (float) w / image.Width;
                float yRatio = (float) h / image.Height;
                float ratio = Math.Min( xRatio, yRatio );

                float width = image.Width * ratio;
                float height = image.Height * ratio;

                g.DrawImage( image, (w-width)/2, (h-height)/2, width, height );

                g.Dispose();
            }
            catch {
            }
            finally {
                // 読み込んだ画像のリソースは開放
                image.Dispose();
            }
            
            // The input image is disposed in every case, so callers must not use it afterwards.
            // Drawing errors are swallowed and the returned bitmap, which the caller owns, may
            // then be incomplete.
            return(bmp);
        }

        // 拡張子毎の種類判定
        public static CloudClass.FileType PermitFILETYPE(string strExtension)
        {
            // The lists are checked in a fixed order and the first match wins, so an extension
            // found in two lists takes the earlier type: PDF, then TIF, DWG, HPGL, OFFICE, JW,
            // JPEG, TFAS and REBRO. Both sides are lowercased and stripped of leading dots, so
            // ".PDF", "pdf" and "Pdf" match alike. No match gives NONE.
            CloudClass.FileType Rtn = CloudClass.FileType.NONE;

            // pdf
            foreach( string extension in Class_info.PermitExtensionPDF() ) {
                if( extension.ToLower().TrimStart('.') == strExtension.ToLower().TrimStart('.') ) {
                    return ( CloudClass.FileType.PDF );
                }
            }

            // tiff
            foreach( string extension in Class_info.PermitExtensionTIF() ) {
                if( extension.ToLower().TrimStart('.') == strExtension.ToLower().TrimStart('.') ) {
                    return ( CloudClass.FileType.TIF );
                }
            }

            // dwg
            foreach( string extension in Class_info.PermitExtensionDWG() ) {
                if( extension.ToLower().TrimStart('.') == strExtension.ToLower().TrimStart('.') ) {
                    return ( CloudClass.FileType.DWG );
                }
            }

            // hpgl
            foreach( string extension in Class_info.PermitExtensionHPGL() ) {
                if( extension.ToLower().TrimStart('.') == strExtension.ToLower().TrimStart('.') ) {
                    return ( CloudClass.FileType.HPGL );
                }
            }

            // office
            foreach( string extension in Class_info.PermitExtensionOFFICE() ) {
                if( extension.ToLower().TrimStart('.') == strExtension.ToLower().TrimStart('.') ) {
                    return (  CloudClass.FileType.OFFICE );
                }
            }

            // jw
            foreach( string extension in Class_info.PermitExtensionJW() ) {
                if( extension.ToLower().TrimStart('.') == strExtension.ToLower().TrimStart('.') ) {
                    return (  CloudClass.FileType.JW );
                }
            }

            // jpeg
            foreach( string extension in Class_info.PermitExtensionJpeg() ) {
                if( extension.ToLower().TrimStart('.') == strExtension.ToLower().TrimStart('.') ) {
                    return ( CloudClass.FileType.JPEG );
                }
            }

            // tfas
            foreach( string extension in Class_info.PermitExtensionTfas() ) {
                if( extension.ToLower().TrimStart('.') == strExtension.ToLower().TrimStart('.') ) {
                    return ( CloudClass.FileType.TFAS );
                }
            }

            // Rebro
            foreach( string extension in Class_info.PermitExtensionRebro() ) {
                if( extension.ToLower().TrimStart('.') == strExtension.ToLower().TrimStart('.') ) {
                    return ( CloudClass.FileType.REBRO );
                }
            }

            return ( Rtn );
        }

        // 拡張子規制
        public static bool boolPermit_Extension(string strExtension)
        {
            // True for each of the nine types PermitFILETYPE can return other than NONE. A new
            // FileType value needs its own case here, or files of that type will be refused.
            bool Rtn = false;

            switch( PermitFILETYPE( strExtension ) ) {
            case CloudClass.FileType.PDF:
                Rtn = true;
                break;
            case CloudClass.FileType.TIF:
                Rtn = true;
                break;
            case CloudClass.FileType.DWG:
                Rtn = true;
                break;
            case CloudClass.FileType.HPGL:
                Rtn = true;
                break;
            case CloudClass.FileType.OFFICE:
                Rtn = true;
                break;
            case CloudClass.FileType.JW:
                Rtn = true;
                break;
            case CloudClass.FileType.JPEG:
                Rtn = true;
                break;
            case CloudClass.FileType.TFAS:
                Rtn = true;
                break;
            case CloudClass.FileType.REBRO:
                Rtn = true;
                break;
            }

            return ( Rtn );
        }

        /// <summary>
        /// ファイルサイズを文字列に
        /// </summary>
        /// <param name="Length"></param>
        /// <returns></returns>
        public static string strFileCapa(Int64 Length)
        {
            string Rtn_str = "";

            // Uses integer arithmetic throughout. 0 gives "0 KB", and anything below 1024,
            // negatives such as the -1 from num_extraction included, shows as "1 KB". Larger
            // values are truncated kilobytes: 1536 gives "1 KB" and 2048 gives "2 KB".
            if( Length == 0 ){
                Rtn_str = "0 KB";
            }
            else if( Length < 1024 ) {
                Rtn_str = ((Length * 100) / 100 ).ToString() + " bytes";
                Rtn_str = "1 KB";
            }
            else {
                Rtn_str = ((Length / 1024 * 100) / 100).ToString() + " KB";             // キロバイトは1/1000でなく1/1024
            }

            return(Rtn_str);
        }

        /// <summary>
        /// フォルダ作成で重複した文字が無いか
        /// </summary>
        /// <param name="strNewFolderNM"></param>
        /// <returns></returns>
        public static bool newFolderNM(string strNewFolderNM, TreeNodeCollection tnc ){
            // Returns true when no node directly in tnc has exactly that text, compared
            // case-sensitively. The children of those nodes are not checked.
            bool Rtn = true;

            // 同じフォルダ名があった場合
            foreach( TreeNode node in tnc ) {
                if( node.Text == strNewFolderNM ) {
                    Rtn = false;
                    break;
                }
            }

            return ( Rtn );
        }

        /// <summary>
        /// 指定フォルダ内（サブディレクトリ含む）の全ファイルパスを取得
        /// </summary>
        /// <param name="strFolder"></param>
        /// <returns></returns>
        public static List<string> Get_files(string strFolder) {

            // Lists every file under strFolder, subfolders included. Directory.GetFiles throws if
            // the folder does not exist.
            var fileNm_lst = new List<string>();
            string[] getFiles = Directory.GetFiles(strFolder,"*.*",System.IO.SearchOption.AllDirectories);

            for( int i=0;i < getFiles.Length;i++ ){
                fileNm_lst.Add(getFiles[i]);
            }

            return ( fileNm_lst );
        }

        /// <summary>
        /// サイズの文字から数字が無い文字を除外して返す
        /// </summary>
        /// <param name="val"></param>
        /// <returns>string</returns>
        public static string num_extraction(string val)
        {
            // Keeps only the characters '0' to '9', in order, so "1,234 KB" becomes "1234". A
            // minus sign is dropped as well, so "-5" becomes "5", and text without digits yields
            // "-1".
            string Rtn = "";
            string vals = val;
            foreach( char iVal in vals ) {
                if (0 <= iVal.CompareTo('0') && iVal.CompareTo('9') <= 0)
                {
                    Rtn += iVal.ToString();
                }
            }
            if( string.IsNullOrEmpty(Rtn) ) {
                Rtn = "-1";
            }
            return ( Rtn );
        }

        /// <summary>
        /// 日付の数字文字列を「yyyy/MM/dd HH:mm:ss」形式にして返す
        /// </summary>
        /// <param name="val"></param>
        /// <returns>string</returns>
        public static string date_extraction(string val)
        {
            string Rtn = "";

            // Reads fixed positions of the first 14 characters: "aaaabbccddeeff" becomes
            // "aaaa/bb/cc dd:ee:ff". Characters after the fourteenth are ignored, the content is
            // not validated, and shorter input yields an empty string.
            if( val.Length >= 14 ) {
                string year = val.Substring(0,4);
                string mon  = val.Substring(4,2);
                string day  = val.Substring(6,2);
                string hour = val.Substring(8,2);
                string min  = val.Substring(10,2);
                string sec  = val.Substring(12,2);

                Rtn = year + "/" + mon + "/" + day + " " +
                      hour + ":" + min + ":" + sec;
            }

            return ( Rtn );
        }

        /// <summary>
        /// 指定フォルダ内のサブディレクトリ（一階層）を返す。
        /// </summary>
        /// <param name="Dir" ></param>
        /// <returns>SubDirectory[]</returns>
        public static string[] GetSubDirectory(string Dir){
            // Returns only the immediate subdirectories of Dir, as full paths.
            return ( Directory.GetDirectories(  Dir ) );
        }

        /// <summary>
        /// フォルダ内の構築を取得
        /// </summary>
        /// <param name="Dir"></param>
        /// <returns></returns>
        public static List<string> GetDirectorys_lst(string Dir)
        {
            // Walks depth-first, putting each subdirectory before all of its descendants and those
            // before the next sibling. With A (containing A1) and B it returns A, A\A1, B, in the
            // order GetDirectories yields them. Dir itself is not included.
            List<string> Rtn_lst = new List<string>();

            string[] getDir = GetSubDirectory(Dir);
            foreach( string SubDir in getDir ) {
                Rtn_lst.Add(SubDir);
                List<string> Dirs_lst = GetDirectorys_lst(SubDir);
                if( Dirs_lst.Count > 0 ) {
                    Rtn_lst.AddRange( Dirs_lst );
                }
            }
            return ( Rtn_lst );
        }

        /// <summary>
        /// 指定フォルダ全ファイルリスト取得（サブディレクトリ含む）。
        /// </summary>
        /// <param name="Dir" ></param>
        /// <returns>SubDirectoryFiles</returns>
        public static List<string> GetSubDirectoryFiles(string Dir){
            // サブディレクトリを含む、ファイルパスのリストを返す
            return ( System.IO.Directory.GetFiles( Dir, "*", System.IO.SearchOption.AllDirectories).ToList() );
        }

        // ファイルドロップ時の拡張子チェック。全て許可ファイルの場合はtrueを返す
        // 展開できないファイル（許可されていない拡張子）が見つかったらfalseを返す。
        // 指定フォルダ内が空の場合は受取る。
        public static bool Check_PermitExtension(String[] dragFiles) {
            // An empty array returns false. Otherwise the result starts true, and only a refused
            // file or a path that no longer exists turns it false and stops the scan.
            bool boolCheck = false;

            // ファイル指定チェック
            if( dragFiles.Length != 0 ){
                boolCheck = true;

                foreach (var folPath in dragFiles) {
                    if( System.IO.File.Exists( folPath ) ) {

                        // ファイルでドロップされた場合
                        string p_ext = System.IO.Path.GetExtension( folPath );		// "."付くの注意

                        // Entries in PermitExtensionFull are compared with the lowercased
                        // extension without its dot, so the list must hold entries in that form.
                        // Find returns null when there is no match, which IsNullOrEmpty treats as
                        // not permitted. A file with no extension is compared as "".
                        if( !string.IsNullOrEmpty( Class_info.PermitExtensionFull().Find(x => x == p_ext.ToLower().TrimStart('.')) )  ) {
                            continue;
                        }
                        else {

                            // 許可された拡張子でなければ中止
                            boolCheck = false;
                            break;
                        }

                    }
                    else if( System.IO.Directory.Exists( folPath ) ) {

                        // A dropped folder passes when every file in it and its subfolders has a
                        // permitted extension. An empty folder passes, and the scan moves on to
                        // the next path.
                        var folder_lst = Class_fuc.GetSubDirectoryFiles( folPath );

                        if( folder_lst.Count > 0 ) {

                            foreach (var file in folder_lst ) {
                                string p_ext = System.IO.Path.GetExtension( file );		// "."付くの注意

                                if( string.IsNullOrEmpty( Class_info.PermitExtensionFull().Find(x => x == p_ext.ToLower().TrimStart('.')) )  ) {

                                    // 許可された拡張子でなければ中止
                                    boolCheck = false;
                                    break;
                                }
                            }
                            // After the inner loop, a folder that passed moves on to the next
                            // dropped path. A refused one ends the outer loop, leaving false.
                            if( boolCheck ) {
                                continue;
                            }
                            break;
                        }
                    }
                    else {

                        //ドロップしたハードディスク上に表示されているファイルやフォルダが実在しない場合
                        boolCheck = false;
                        break;
                    }
                }
            }
            return( boolCheck );
        }

        // 生データ版（禁止拡張子のチェック）
        public static bool Check_PermitExtensionRawData(String[] dragFiles) {
            // Follows the same flow as Check_PermitExtension, but a file fails only when the
            // domain blacklist flags its path, so any extension not on that list passes. Empty
            // input still returns false, and a dropped path that no longer exists still fails.
            bool boolCheck = false;

            // ファイル指定チェック
            if( dragFiles.Length != 0 ){
                boolCheck = true;

                foreach (var folPath in dragFiles) {
                    if( System.IO.File.Exists( folPath ) ) {

                        //禁止拡張子ならfalse
                        if( !Class_fuc._WebApi.Domain.CheckBlackList( folPath ) ) {
                            continue;
                        }
                        else {

                            // 禁止された拡張子なら中止
                            boolCheck = false;
                            break;
                        }

                    }
                    else if( System.IO.Directory.Exists( folPath ) ) {

                        var folder_lst = Class_fuc.GetSubDirectoryFiles( folPath );

                        if( folder_lst.Count > 0 ) {

                            foreach (var file in folder_lst ) {

                                //禁止拡張子ならfalse
                                if( Class_fuc._WebApi.Domain.CheckBlackList( file ) ) {

                                    // 禁止された拡張子なら中止
                                    boolCheck = false;
                                    break;
                                }
                            }
                            if( boolCheck ) {
                                continue;
                            }
                            break;
                        }
                    }
                    else {

                        //ドロップしたハードディスク上に表示されているファイルやフォルダが実在しない場合
                        boolCheck = false;
                        break;
                    }
                }
            }
            return( boolCheck );
        }
    }
