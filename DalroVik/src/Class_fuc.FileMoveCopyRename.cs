/*
 * Moves, copies and renames cloud files and raw data for a project, and polls the server jobs
 * these start. Move and copy follow the same steps: parse the requested IDs, list the destination
 * and source folders, point each source file record at the destination, then let
 * Set_FileOrverwrite either delete clashing destination files or give new files free [n] names,
 * lock, and start the job. Each started job adds its handle to handle_lst and one waitfile per
 * returned file to waitfile_lst. Set_Async later checks those handles and unlocks the files of
 * finished ones, and Set_ConvertStaut refreshes the conversion status of waitfiles that carry an
 * uploadid. Move and rename also drop the files from the cached source-folder listing in
 * localProject.
 */
using System;
using System.Collections.Generic;
using TCWebAPI;
using WebAPI;
using System.Windows.Forms;
using System.IO;
using Ionic.Zip;
using Ionic.Crc;
using System.Linq.Expressions;
using System.Security.Cryptography;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Drawing;
using DocumentFormat.OpenXml.Presentation;

#pragma warning disable 612 ,618

partial class Class_fuc  {

    /// <summary>
    /// ファイルの移動
    /// </summary>
    /// <param name="from_FolderID">ファイルの移動元フォルダID</param>
    /// <param name="from_StrFileID_lst">ファイルの移動元ファイルID配列</param>
    /// <param name="dest_FolderID">ファイルの移動先フォルダID</param>
    /// <param name="handle_lst">処理番号</param>
    /// <param name="waitfile_lst">処理中ファイル</param>
    /// <param name="Orverwrite_flg">上書きフラグ</param>
    /// <param name="E_MSG">エラーメッセージ</param>
    public static bool Set_MoveFile(string ProjectID, string from_FolderID, List<string> from_StrFileID_lst, string dest_FolderID, ref List<CloudClass.waitfile> waitfile_lst, ref List<int> handle_lst, bool Orverwrite_flg, ref string E_MSG, ref string trashMSG) {

        // Starts as failure; every branch below assigns it, and only a started move job sets it
        // true, right after its handle is recorded.
        bool ret_flg = false;

        List<int> from_FileID_lst = new List<int>();

        // Every ID must parse as an integer; one bad ID empties the list, so the whole request
        // fails with err_file_ext. For example, ["12","x","7"] yields no IDs rather than 12 and 7,
        // and an empty input fails the same way.
        foreach (string s_File_ID in from_StrFileID_lst) {

            int i_file_id;

            if (int.TryParse(s_File_ID, out i_file_id)) {
                from_FileID_lst.Add(i_file_id);
            } else {
                from_FileID_lst.Clear();
                break;
            }

        }

        if (from_FileID_lst.Count > 0) {

            // An empty group ID for the destination stops the move before any server call, with
            // err_getGroup.
            string dest_GroupID = Get_GroupID_id(dest_FolderID);

            if (!string.IsNullOrEmpty(dest_GroupID)) {

                #region 出力先の検索

                List<TerioServiceFile> FindTSFile_lst = new List<TerioServiceFile>();
                string FindMSG = "";

                // The destination listing is kept so Set_FileOrverwrite can detect name clashes;
                // it is fetched before the source listing, so a failure here reports FindMSG.
                if (GetAPI_FindFile(ProjectID, dest_FolderID, ref FindTSFile_lst, ref FindMSG)) {

                    #endregion

                    #region 移動元の検索

                    List<TerioServiceFile> AllTSFile_lst = new List<TerioServiceFile>();
                    string AllMSG = "";

                    if (GetAPI_FindFile(ProjectID, from_FolderID, ref AllTSFile_lst, ref AllMSG)) {

                        List<TerioServiceFile> DestTSFile_lst = new List<TerioServiceFile>();

                        foreach (int F_ID in from_FileID_lst) {

                            // Records are taken from the source listing and changed in place: the
                            // destination folder and name are set on them, and the group is reset
                            // only when the source and destination groups differ.
                            TerioServiceFile FIND_TSFile = AllTSFile_lst.Find(x => x.ID == F_ID);

                            if (FIND_TSFile != null) {

                                FIND_TSFile.DestFolderId = dest_FolderID;
                                FIND_TSFile.DestOrgName = FIND_TSFile.OrgName;

                                if (dest_GroupID != FIND_TSFile.GroupId) {
                                    FIND_TSFile.SetDestGropuId(dest_GroupID);
                                }

                                DestTSFile_lst.Add(FIND_TSFile);
                            } else {
                                // If any requested ID is missing from the source folder, nothing
                                // is moved and the error is err_file_ext, the same as for an
                                // unparsable ID.
                                DestTSFile_lst.Clear();
                                break;
                            }

                        }


                        if (DestTSFile_lst.Count > 0) {

                            string Ex_MSG = "";

                            // Set_FileOrverwrite may rename entries in DestTSFile_lst to [n] forms
                            // or delete clashing destination files, so it runs before locking. The
                            // DestOrgName values it leaves behind are the names used by the job
                            // and in the waitfile paths.
                            if (Set_FileOrverwrite(ProjectID, FindTSFile_lst, ref DestTSFile_lst, Orverwrite_flg, ref Ex_MSG, ref trashMSG)) {

                                List<TerioServiceFile> LockTSFile_lst = new List<TerioServiceFile>();
                                string LockMSG = "";

                                // Files are locked before the move starts; if starting fails, the
                                // locks taken here are released in the else branch.
                                if (GetAPI_LockFile(ProjectID, DestTSFile_lst, ref LockTSFile_lst, ref LockMSG)) {

                                    int handle = 0;
                                    List<TerioServiceFile> ReTSFile_lst = new List<TerioServiceFile>();

                                    // E_MSG is passed straight to GetAPI_BeginMoveFile, so the
                                    // failure branch leaves the error text to that call.
                                    if (GetAPI_BeginMoveFile(ProjectID, DestTSFile_lst, ref handle, ref ReTSFile_lst, ref E_MSG)) {

                                        handle_lst.Add(handle);

                                        ret_flg = true;

                                        #region フォルダのファイル情報よりファイル情報を外す


                                        // Moved files are removed from the cached listing of the
                                        // source folder, matched by their ID as text; if that
                                        // folder is not cached, nothing is removed.
                                        Class_fuc.FolTUFile FOLTUFile = localProject.FolTUFile_lst.Find(x => x.FolID == from_FolderID);

                                        if (FOLTUFile != null) {

                                            foreach (TerioServiceFile tsfile in DestTSFile_lst) {

                                                int select_index = FOLTUFile.TUFile_lst.FindIndex(x => x.FileId == tsfile.ID.ToString());

                                                if (select_index > -1) {
                                                    FOLTUFile.TUFile_lst.RemoveAt(select_index);
                                                }
                                            }
                                        }

                                        #endregion

                                        #region 処理中ファイルへの情報追加

                                        // Each waitfile path is the destination folder's cached
                                        // Name, then "/", then the final name, e.g.
                                        // Docs/report[1].pdf, used both as ExistsFilePath and
                                        // treeFilePath.
                                        WebAPI.TerioFolder DestTFolder = localProject.TFolder_lst.Find(x => x.Id == dest_FolderID);



                                        foreach (TerioServiceFile ReFile in ReTSFile_lst) {

                                            CloudClass.waitfile addwaitfile = new CloudClass.waitfile();
                                            addwaitfile.ExistsFilePath = DestTFolder.Name + @"/" + ReFile.DestOrgName;
                                            addwaitfile.treeFilePath = DestTFolder.Name + @"/" + ReFile.DestOrgName;
                                            addwaitfile.FolID = dest_FolderID;
                                            waitfile_lst.Add(addwaitfile);
                                        }

                                        #endregion
                                    } else {

                                        List<TerioServiceFile> UNLockTSFile_lst = new List<TerioServiceFile>();
                                        string UNLockMSG = "";

                                        // The unlock result is ignored; the call still returns
                                        // false, with the move error already in E_MSG.
                                        GetAPI_UnLockFile(ProjectID, LockTSFile_lst, ref UNLockTSFile_lst, ref UNLockMSG);

                                        ret_flg = false;
                                    }
                                } else {
                                    E_MSG = LockMSG;
                                    ret_flg = false;
                                }
                            } else {
                                E_MSG = Ex_MSG;
                                ret_flg = false;
                            }
                        } else {
                            E_MSG = Class_MSG.msgLst.err_file_ext;
                            ret_flg = false;
                        }

                    } else {
                        E_MSG = AllMSG;
                        ret_flg = false;
                    }

                    #endregion

                } else {
                    E_MSG = FindMSG;
                    ret_flg = false;
                }
            } else {
                E_MSG = Class_MSG.msgLst.err_getGroup;
                ret_flg = false;
            }
        } else {
            E_MSG = Class_MSG.msgLst.err_file_ext;
            ret_flg = false;                
        }

        return ret_flg;
    }

    /// <summary>
    /// Copies files along the same steps as Set_MoveFile, with three differences: a volume check
    /// before the overwrite step, an early return when trashMSG is set, and locking only when the
    /// server option FileCopyLock is on. No cached folder listing is changed here.
    /// </summary>
    public static bool Set_CopyFile(string ProjectID, string from_FolderID, List<string> from_StrFileID_lst, string dest_FolderID, ref List<CloudClass.waitfile> waitfile_lst, ref List<int> handle_lst, bool Orverwrite_flg, ref string E_MSG, ref string trashMSG) {

        bool ret_flg = false;

        List<int> from_FileID_lst = new List<int>();

        foreach (string s_File_ID in from_StrFileID_lst) {

            int i_file_id;

            if (int.TryParse(s_File_ID, out i_file_id)) {
                from_FileID_lst.Add(i_file_id);
            } else {
                from_FileID_lst.Clear();
                break;
            }

        }

        if (from_FileID_lst.Count > 0) {

            string dest_GroupID = Get_GroupID_id(dest_FolderID);

            if (!string.IsNullOrEmpty(dest_GroupID)) {

                #region 出力先の検索

                List<TerioServiceFile> FindTSFile_lst = new List<TerioServiceFile>();
                string FindMSG = "";

                if (GetAPI_FindFile(ProjectID, dest_FolderID, ref FindTSFile_lst, ref FindMSG)) {


                    #endregion

                    #region 移動元の検索

                    List<TerioServiceFile> AllTSFile_lst = new List<TerioServiceFile>();
                    string AllMSG = "";

                    if (GetAPI_FindFile(ProjectID, from_FolderID, ref AllTSFile_lst, ref AllMSG)) {

                        List<TerioServiceFile> DestTSFile_lst = new List<TerioServiceFile>();

                        foreach (int F_ID in from_FileID_lst) {

                            TerioServiceFile FIND_TSFile = AllTSFile_lst.Find(x => x.ID == F_ID);

                            if (FIND_TSFile != null) {

                                FIND_TSFile.DestFolderId = dest_FolderID;
                                FIND_TSFile.DestOrgName = FIND_TSFile.OrgName;

                                if (dest_GroupID != FIND_TSFile.GroupId) {
                                    FIND_TSFile.SetDestGropuId(dest_GroupID);
                                }

                                DestTSFile_lst.Add(FIND_TSFile);
                            } else {
                                // A missing source ID empties the list; E_MSG is then left as it
                                // was, and the call returns false from the final else.
                                DestTSFile_lst.Clear();
                                break;
                            }

                        }


                        string strCheck = "";

                        // CheckVolumeSizeForCopy reports through strCheck. Any non-empty text
                        // clears the list, so the copy is skipped and that text stays in E_MSG.
                        CheckVolumeSizeForCopy(ProjectID, DestTSFile_lst, dest_FolderID, Orverwrite_flg, ref strCheck);
                        if (strCheck != "") {
                            DestTSFile_lst.Clear();
                            E_MSG = strCheck;
                            ret_flg = false;
                        }
                        


                        if (DestTSFile_lst.Count > 0) {

                            string Ex_MSG = "";

                            bool Exec_flg = Set_FileOrverwrite(ProjectID, FindTSFile_lst, ref DestTSFile_lst, Orverwrite_flg, ref Ex_MSG, ref trashMSG);

                            // A non-empty trashMSG, as Set_FileOrverwrite sets when its trash box
                            // check fails, ends the call with false before any lock is taken;
                            // E_MSG keeps whatever it held.
                            if (!string.IsNullOrEmpty(trashMSG))
                            {
                                return false;
                            }

                            if (Exec_flg) {

                                string LockMSG = "";
                                bool lockBool = true;

                                List<TerioServiceFile> LockTSFile_lst = new List<TerioServiceFile>();

                                // Without the FileCopyLock option, lockBool stays true and no
                                // files are locked, so the copy starts unlocked.
                                if (Server.ServerInfo.Instance.FindOption("FileCopyLock"))
                                {
                                    lockBool = GetAPI_LockFile(ProjectID, DestTSFile_lst, ref LockTSFile_lst, ref LockMSG);
                                }

                                if (lockBool) {

                                    int handle = 0;
                                    List<TerioServiceFile> ReTSFile_lst = new List<TerioServiceFile>();

                                    if (GetAPI_BeginCopyFile(ProjectID, DestTSFile_lst, ref handle, ref ReTSFile_lst, ref E_MSG)) {

                                        handle_lst.Add(handle);

                                        ret_flg = true;

                                        #region 処理中ファイルへの情報追加

                                        // Waitfile paths are built as in Set_MoveFile, from the
                                        // destination folder's cached Name and the final file
                                        // name.
                                        WebAPI.TerioFolder DestTFolder = localProject.TFolder_lst.Find(x => x.Id == dest_FolderID);


                                        foreach (TerioServiceFile ReFile in ReTSFile_lst) {

                                            CloudClass.waitfile addwaitfile = new CloudClass.waitfile();
                                            addwaitfile.ExistsFilePath = DestTFolder.Name + @"/" + ReFile.DestOrgName;
                                            addwaitfile.treeFilePath = DestTFolder.Name + @"/" + ReFile.DestOrgName;
                                            addwaitfile.FolID = dest_FolderID;
                                            waitfile_lst.Add(addwaitfile);
                                        }

                                        #endregion
                                    } else if(Server.ServerInfo.Instance.FindOption("FileCopyLock"))
                                    {

                                        // Locks are released only when the option is on, since
                                        // only then were they taken. Without it, a failed start
                                        // just leaves ret_flg false, with the error from
                                        // GetAPI_BeginCopyFile in E_MSG.
                                        List<TerioServiceFile> UNLockTSFile_lst = new List<TerioServiceFile>();
                                        string UNLockMSG = "";

                                        GetAPI_UnLockFile(ProjectID, LockTSFile_lst, ref UNLockTSFile_lst, ref UNLockMSG);

                                        ret_flg = false;
                                    }
                                } else {
                                    E_MSG = LockMSG;
                                    ret_flg = false;
                                }
                            } else {
                                E_MSG = Ex_MSG;
                                ret_flg = false;
                            }
                        } else {
                            ret_flg = false;
                        }

                    } else {
                        E_MSG = AllMSG;
                        ret_flg = false;
                    }

                    #endregion

                } else {
                    E_MSG = FindMSG;
                    ret_flg = false;
                }
            } else {
                E_MSG = Class_MSG.msgLst.err_getGroup;
                ret_flg = false;
            }
        } else {
            E_MSG = Class_MSG.msgLst.err_file_ext;
            ret_flg = false;                
        }
        return ret_flg;
    }

    /// <summary>
    /// ローデータのコピー
    /// </summary>
    public static bool Set_CopyRawData(List<string> rawDataIds, List<string> folderIdFroms, List<string> folderIdTos, List<TerioRawData> retRawData, ref string E_MSG)
    {
        // Forwards the raw data IDs and the source and target folder ID lists to CopyRawData,
        // which fills retRawData and E_MSG; its result is returned as is.
        bool retBool = false;

        lock (new Object())
        {
            retBool = CopyRawData(rawDataIds, folderIdFroms, folderIdTos, retRawData, ref E_MSG);
        }

        return retBool;
    }

    public static bool Set_MoveRawData(List<string> rawDataIds, List<string> folderIdFroms, List<string> folderIdTos, List<TerioRawData> retRawData, ref string E_MSG)
    {
        // Forwards to MoveRawData in the same way as Set_CopyRawData, returning its result
        // unchanged.
        bool retBool = false;

        lock (new Object())
        {
            retBool = MoveRawData(rawDataIds, folderIdFroms, folderIdTos, retRawData, ref E_MSG);
        }

        return retBool;
    }

    /// <summary>
    /// コンバート状態の取得
    /// </summary>
    /// <param name="folderID">対象フォルダID</param>
    /// <param name="waitfile_lst">処理中ファイルデータ</param>
    public static bool Set_ConvertStaut(string folderID, ref List<CloudClass.waitfile> waitfile_lst) {

        // Becomes true when any checked entry's staus differs from the value written to it, so
        // callers can tell whether the status display needs refreshing.
        bool ch_flg = false;

        //対象フォルダの処理中ファイル情報を取得、リストから退避
        if (waitfile_lst.Count > 0) {

            // Only entries of this folder with an uploadid above -1 are checked. They are taken
            // out of waitfile_lst and appended back at its end after the check, so the order of
            // the list changes.
            List<CloudClass.waitfile> SrcWaitFile_lst = waitfile_lst.FindAll(x => x.FolID == folderID && x.uploadid > -1);

            if (SrcWaitFile_lst.Count > 0) {


                waitfile_lst.RemoveAll(x => x.FolID == folderID && x.uploadid > -1);

                // Sorting by uploadid groups entries of the same upload. For example, uploadids 5,
                // 3, 5 become 3, 5, 5, which gives one status request for 3 and one for 5.
                SrcWaitFile_lst.Sort(delegate(CloudClass.waitfile x, CloudClass.waitfile y) { return x.uploadid.CompareTo(y.uploadid); });

                #region 取得した対象のコンバート状態を問い合わせ


                bool loop_flg = true;

                while (loop_flg) {
                    if (SrcWaitFile_lst.Count > 0) {
                        // The group is every entry sharing the first entry's uploadid, so it holds
                        // at least that entry. Removing the group shrinks the list on each pass
                        // until it is empty and the loop ends.
                        int uploadid = SrcWaitFile_lst[0].uploadid;

                        List<CloudClass.waitfile> GetWaitFile_lst = SrcWaitFile_lst.FindAll(x => x.uploadid == uploadid);

                        if (GetWaitFile_lst.Count > 0) {
                            SrcWaitFile_lst.RemoveAll(x => x.uploadid == uploadid);

                            List<ConvertStatus> ConvStus_lst = new List<ConvertStatus>();
                            string GetMSG = "";

                            // If the status request fails, the group is put back unchanged and no
                            // change is reported for it.
                            if (GetAPI_ConvertStaut(uploadid, ref ConvStus_lst, ref GetMSG)) {

                                List<CloudClass.waitfile> AddRec_lst = new List<CloudClass.waitfile>();

                                foreach (CloudClass.waitfile GetWaitFile in GetWaitFile_lst) {

                                    string f_nm = System.IO.Path.GetFileName(GetWaitFile.ExistsFilePath);

                                    // Matching is by file name only, compared case-insensitively
                                    // with OrgName in the status list: an entry at Docs/Report.PDF
                                    // matches report.pdf.
                                    ConvertStatus targetCStaut = ConvStus_lst.Find(x => x.OrgName.ToLower() == f_nm.ToLower());

                                    if (targetCStaut != null) {
                                        if (GetWaitFile.staus != targetCStaut.Status) {
                                            ch_flg = true;
                                        }

                                        GetWaitFile.staus = targetCStaut.Status;
                                        GetWaitFile.FilID = targetCStaut.FileId;

                                        AddRec_lst.Add(GetWaitFile);
                                    } else {
                                        // An entry with no status from the server is marked "-1"
                                        // and its FilID cleared; a change is reported only if it
                                        // was not already "-1".
                                        if (GetWaitFile.staus != "-1") {
                                            ch_flg = true;
                                        }

                                        GetWaitFile.staus = "-1";
                                        GetWaitFile.FilID = "";
                                        AddRec_lst.Add(GetWaitFile);
                                    }
                                }

                                waitfile_lst.AddRange(AddRec_lst);
                            } else {
                                waitfile_lst.AddRange(GetWaitFile_lst);
                            }
                        } else {
                            loop_flg = false;
                        }
                    } else {
                        loop_flg = false;
                    }
                }


                #endregion
            }
        }

        return ch_flg;
    }

    /// <summary>
    /// コンバート状態の取得
    /// </summary>
    /// <param name="waitfile_lst">処理中ファイルデータ</param>
    public static bool Set_ConvertStaut(ref List<CloudClass.waitfile> waitfile_lst) {



        // Performs the same check as the folder overload, but over every entry with an uploadid
        // above -1, whatever its folder; checked entries again end up after the unchecked ones.
        bool ch_flg = false;




        //対象フォルダの処理中ファイル情報を取得、リストから退避
        if (waitfile_lst.Count > 0) {

            List<CloudClass.waitfile> SrcWaitFile_lst = waitfile_lst.FindAll(x => x.uploadid > -1);

            if (SrcWaitFile_lst.Count > 0) {


                waitfile_lst.RemoveAll(x => x.uploadid > -1);

                SrcWaitFile_lst.Sort(delegate(CloudClass.waitfile x, CloudClass.waitfile y) { return x.uploadid.CompareTo(y.uploadid); });

                #region 取得した対象のコンバート状態を問い合わせ


                bool loop_flg = true;


                while (loop_flg) {
                    if (SrcWaitFile_lst.Count > 0) {
                        int uploadid = SrcWaitFile_lst[0].uploadid;

                        List<CloudClass.waitfile> GetWaitFile_lst = SrcWaitFile_lst.FindAll(x => x.uploadid == uploadid);

                        if (GetWaitFile_lst.Count > 0) {
                            SrcWaitFile_lst.RemoveAll(x => x.uploadid == uploadid);

                            List<ConvertStatus> ConvStus_lst = new List<ConvertStatus>();

                            string GetMSG = "";

                            if (GetAPI_ConvertStaut(uploadid, ref ConvStus_lst, ref GetMSG)) {

                                List<CloudClass.waitfile> AddRec_lst = new List<CloudClass.waitfile>();

                                foreach (CloudClass.waitfile GetWaitFile in GetWaitFile_lst) {

                                    string f_nm = System.IO.Path.GetFileName(GetWaitFile.ExistsFilePath);

                                    ConvertStatus targetCStaut = ConvStus_lst.Find(x => x.OrgName.ToLower() == f_nm.ToLower());

                                    if (targetCStaut != null) {

                                        if (GetWaitFile.staus != targetCStaut.Status) {
                                            ch_flg = true;
                                        }

                                        GetWaitFile.staus = targetCStaut.Status;
                                        GetWaitFile.FilID = targetCStaut.FileId;

                                        AddRec_lst.Add(GetWaitFile);
                                    } else {
                                        if (GetWaitFile.staus != "-1") {
                                            ch_flg = true;
                                        }

                                        GetWaitFile.staus = "-1";
                                        GetWaitFile.FilID = "";
                                        AddRec_lst.Add(GetWaitFile);
                                    }


                                }
                                waitfile_lst.AddRange(AddRec_lst);
                            } else {
                                waitfile_lst.AddRange(GetWaitFile_lst);
                            }
                        } else {
                            loop_flg = false;
                        }
                    } else {
                        loop_flg = false;
                    }
                }


                #endregion
            }
        }

        return ch_flg;

    }

    /// <summary>
    /// 非同期処理待ちのハンドルの確認
    /// </summary>
    /// <param name="ProjectID">プロジェクトID</param>
    /// <param name="handle_lst">処理待ちのファイル一覧</param>
    public static bool Set_Async(string ProjectID, ref List<int> handle_lst, ref List<CloudClass.waitfile> waitfile_lst) {

        // Returns true on every path; the outcome shows instead in handle_lst and in which files
        // get unlocked.
        bool ret_Flg = false;

        ret_Flg = true;

        List<TerioServiceFile> Unlock_TSFile_lst = new List<TerioServiceFile>();
        List<int> Add_handle_lst = new List<int>();



        // A handle counts as finished when GetAPI_CompleteFile succeeds with LimitSize equal to
        // FileCount, e.g. 3 of 3. Any failed call, a count such as 2 of 3, or an empty file result
        // keeps the handle for the next poll.
        foreach (int handle in handle_lst) {

            int LimitSize = 0;
            int FileCount = 0;
            string AsyncMSG = "";

            // 処理の完了状態を取得
            if (GetAPI_CompleteFile(handle, ref LimitSize, ref FileCount, ref AsyncMSG)) {

                if (LimitSize == FileCount) {

                    List<TerioServiceFile> ReTSFile_lst = new List<TerioServiceFile>();

                    //処理完了時は、ファイルの状態を確認
                    if (GetAPI_AsyncFile(handle, ref ReTSFile_lst, ref AsyncMSG)) {

                        if (ReTSFile_lst.Count > 0) {
                            foreach (TerioServiceFile ReFile in ReTSFile_lst) {
                                // Files returned for finished handles are collected across all
                                // handles and unlocked in one call below.
                                Unlock_TSFile_lst.Add(ReFile);
                            }
                        } else {
                            Add_handle_lst.Add(handle);
                        }

                    } else {
                        Add_handle_lst.Add(handle);
                    }
                } else {
                    Add_handle_lst.Add(handle);
                }
            } else {
                Add_handle_lst.Add(handle);
            }
        }

        // handle_lst is replaced only when there are files to unlock and the unlock succeeds.
        // Otherwise it keeps every handle, finished ones included, and they are checked again next
        // time.
        if (Unlock_TSFile_lst.Count > 0) {
            List<TerioServiceFile> rCheck_lst = new List<TerioServiceFile>();
            string rCheckMSG = "";

            if (GetAPI_UnLockFile(ProjectID, Unlock_TSFile_lst, ref rCheck_lst, ref rCheckMSG)) {
                handle_lst.Clear();
                handle_lst.AddRange(Add_handle_lst);
            }
        }
        return ret_Flg;
    }

    /// <summary>
    /// ファイルリネーム処理
    /// </summary>
    public static bool Set_RenameFile(string ProjectID, string fromFolID , string fromFileID , string NewName, ref List<int> handle_lst ,ref List <CloudClass.waitfile> waitfile_lst,ref string errMsg) {

        // Renames by starting a move job: only DestOrgName is set on the record, then it is locked
        // and GetAPI_BeginMoveFile is called, following the same steps as Set_MoveFile.
        bool ret_flg = false;


        #region 移動元の検索

        List<TerioServiceFile> AllTSFile_lst = new List<TerioServiceFile>();
        string AllMSG = "";

        if (GetAPI_FindFile(ProjectID, fromFolID, ref AllTSFile_lst, ref AllMSG)) {

            // The file is matched by comparing its integer ID, as text, with fromFileID. If the
            // listing fails or no file matches, false is returned and errMsg is left unchanged.
            TerioServiceFile FIND_TSFile = AllTSFile_lst.Find(x => x.ID.ToString() == fromFileID);

            if (FIND_TSFile != null) {
                List<TerioServiceFile> DestTSFile_lst = new List<TerioServiceFile>();

                // ファイル名称
                FIND_TSFile.DestOrgName = NewName;
                DestTSFile_lst.Add(FIND_TSFile);


                List<TerioServiceFile> LockTSFile_lst = new List<TerioServiceFile>();
                string LockMSG = "";

                if (GetAPI_LockFile(ProjectID, DestTSFile_lst, ref LockTSFile_lst, ref LockMSG)) {

                    int handle = 0;
                    List<TerioServiceFile> ReTSFile_lst = new List<TerioServiceFile>();
                    string MoveMSG = "";

                    if (GetAPI_BeginMoveFile(ProjectID, DestTSFile_lst, ref handle, ref ReTSFile_lst, ref MoveMSG)) {

                        handle_lst.Add(handle);

                        ret_flg = true;

                        #region フォルダのファイル情報よりファイル情報を外す


                        // The file is dropped from the cached listing of fromFolID, and a waitfile
                        // under the new name is added for that same folder so the file shows as
                        // pending.
                        Class_fuc.FolTUFile FOLTUFile = localProject.FolTUFile_lst.Find(x => x.FolID == fromFolID);

                        if (FOLTUFile != null) {

                            foreach (TerioServiceFile tsfile in DestTSFile_lst) {

                                int select_index = FOLTUFile.TUFile_lst.FindIndex(x => x.FileId == tsfile.ID.ToString());

                                if (select_index > -1) {
                                    FOLTUFile.TUFile_lst.RemoveAt(select_index);
                                }
                            }
                        }

                        #endregion

                        #region 処理中ファイルへの情報追加

                        WebAPI.TerioFolder DestTFolder = localProject.TFolder_lst.Find(x => x.Id == fromFolID);



                        foreach (TerioServiceFile ReFile in ReTSFile_lst) {

                            CloudClass.waitfile addwaitfile = new CloudClass.waitfile();
                            addwaitfile.ExistsFilePath = DestTFolder.Name + @"/" + ReFile.DestOrgName;
                            addwaitfile.treeFilePath = DestTFolder.Name + @"/" + ReFile.DestOrgName;
                            addwaitfile.FolID = fromFolID;
                            waitfile_lst.Add(addwaitfile);
                        }

                        #endregion
                    } else {
                        // When the job fails to start, the move error is reported and the locks
                        // taken above are released, ignoring the unlock result.
                        errMsg = MoveMSG;
                        List<TerioServiceFile> UNLockTSFile_lst = new List<TerioServiceFile>();
                        string UNLockMSG = "";

                        GetAPI_UnLockFile(ProjectID, LockTSFile_lst, ref UNLockTSFile_lst, ref UNLockMSG);

                        ret_flg = false;
                    }
                } else {
                    // A failed lock returns false with the lock message; no job was started, so
                    // there is nothing to release.
                    errMsg = LockMSG;
                }
            }

        }

        #endregion

        return ret_flg;
    }

    /// <summary>
    /// ローデータリネーム処理
    /// </summary>
    public static bool Set_RenameRawData(string folderId, string rawDataId, string nameFrom, string fromTo, ref List<CloudClass.waitfile> waitfile_lst, ref string errMsg)
    {
        // Renames one raw data item through the list-based GetAPI_RenameRawData by passing
        // one-element lists, then copies the names it returns into the cached folder listing.
        bool ret_flg = false;

        List<string> rdIds = new List<string>();
        List<string> namesFrom = new List<string>();
        List<string> namesTo = new List<string>();

        List<TerioRawData> retRawDatas = new List<TerioRawData>();
        ///リストへ
        rdIds.Add(rawDataId);
        // Directories and extensions are stripped from both names, so "data/scan.csv" is sent as
        // "scan".
        namesFrom.Add(System.IO.Path.GetFileNameWithoutExtension(nameFrom));
        namesTo.Add(System.IO.Path.GetFileNameWithoutExtension(fromTo));

        string SV_MSG = "";

        if (GetAPI_RenameRawData(rdIds, namesFrom, namesTo, retRawDatas, ref SV_MSG)) {

            ret_flg = true;

            #region フォルダのファイル情報へ名前を入れる

            FolTUFile FOLTUFile = localProject.FolTUFile_lst.Find(x => x.FolID == folderId);

            if (FOLTUFile != null) {

                foreach (TerioRawData rawData in retRawDatas)
                {
                    // Cached entries are matched where FileId equals the returned RawDataId, and
                    // they take RawDataName as their OrgFileName; returned items not in the cache
                    // are skipped.
                    TerioUserFile TUFile = FOLTUFile.TUFile_lst.Find(x => x.FileId == rawData.RawDataId);

                    if (TUFile != null)
                    {
                        TUFile.OrgFileName = rawData.RawDataName;
                    }
                }
            }

            #endregion

        } else {

            errMsg = SV_MSG;
            ret_flg = false;
        }

        return ret_flg;
    }

    /// <summary>
    /// フォルダ内部のファイル一覧の取得
    /// </summary>
    /// <param name="ProjectID">プロジェクトID</param>
    /// <param name="CheckFolID">チェック対象フォルダID</param>
    /// <param name="CheckFileNM_lst">チェック対象ファイル名</param>
    /// <param name="Exists_Flg">ファイルが、フォルダ内部に存在するかのフラグ</param>
    /// <param name="E_MSG">エラーメッセージ</param>
    public static bool Check_FindFile(string ProjectID, string CheckFolID, List<string> CheckFileNM_lst, ref bool Exists_Flg, ref string E_MSG) {

        // The return value only tells whether the folder listing succeeded. Exists_Flg carries the
        // answer and is left unchanged when the listing fails.
        bool ret_flg = false;

        List<TerioServiceFile> FindTSFile_lst = new List<TerioServiceFile>();
        string FindMSG = "";

        if (GetAPI_FindFile(ProjectID, CheckFolID, ref FindTSFile_lst, ref FindMSG)) {
            ret_flg = true;
            Exists_Flg = false;
            if (FindTSFile_lst.Count > 0) {
                foreach (string f_nm in CheckFileNM_lst) {
                    // Names are compared case-insensitively with OrgName, and the search stops at
                    // the first match. For example, ["a.txt","B.doc"] checked against a folder
                    // holding b.DOC sets Exists_Flg to true.
                    TerioServiceFile ChkFindTsfile = FindTSFile_lst.Find(x => x.OrgName.ToLower() == f_nm.ToLower());
                    if (ChkFindTsfile != null) {
                        Exists_Flg = true;
                        break;
                    }
                        
                    }
            }
        } else {
            E_MSG = FindMSG;
        }


        return ret_flg;
    }

    /// <summary>
    /// 上書き処理のリスト作成
    /// </summary>
    /// <param name="allTSFile_lst">移動先のファイル一覧</param>
    /// <param name="destTSFile_lst">移動データリスト</param>
    /// <param name="Orverwrite_flg">上書きフラグ</param>
    /// <param name="E_MSG">エラーメッセージ</param>
    public static bool Set_FileOrverwrite(string ProjectID, List<TerioServiceFile> allTSFile_lst, ref List<TerioServiceFile> destTSFile_lst, bool Orverwrite_flg, ref string E_MSG, ref string trashMSG) {

        // Returns true when there is nothing to resolve or every clash was handled. An empty
        // destination listing means no clash is possible, so the list is left as it is.
        bool ret_Flg = false;

        if (allTSFile_lst.Count > 0) {

            if (Orverwrite_flg) {// 上書きを許可時

                // With overwrite allowed, each incoming name is compared case-insensitively with
                // the DestOrgName of each destination file. Every match is queued for deletion
                // with its own folder ID, which keeps the two lists aligned by index.
                List<string> del_fileid_lst = new List<string>();
                List<string> del_folderid_lst = new List<string>();
                foreach (TerioServiceFile destTSFile in destTSFile_lst) {
                    string f_nm = destTSFile.DestOrgName;
                    TerioServiceFile ChkFindTsfile = allTSFile_lst.Find(x => x.DestOrgName.ToLower() == f_nm.ToLower());
                    if (ChkFindTsfile != null) {
                        del_fileid_lst.Add(ChkFindTsfile.ID.ToString());
                        del_folderid_lst.Add(ChkFindTsfile.FolderId.ToString());
                    }
                }

                if (del_fileid_lst.Count > 0 && del_folderid_lst.Count > 0) {
                    // The result of Set_DeleteFile, called with true as its last argument, decides
                    // the outcome; with no clashes the step succeeds without a call.
                    ret_Flg = Set_DeleteFile(ProjectID, del_fileid_lst, del_folderid_lst, ref E_MSG, true);
                } else {
                    ret_Flg = true;
                }
            } else {

                // リネームして移動する場合は場合は無条件に移動実行
                foreach (TerioServiceFile destTSFile in destTSFile_lst) {

                    string f_nm = destTSFile.DestOrgName; 

                    if (allTSFile_lst.Find(x => x.DestOrgName.ToLower() == f_nm.ToLower()) != null) {
                        // [n] 形式のファイル名に変更して書き出す

                        int number = 1;          // 付与する数字

                        // 拡張子抜きのファイルネーム作成
                        string fstr = System.IO.Path.GetFileNameWithoutExtension(f_nm);

                        // Move先フォルダの表示アイコンは拡張子ありで設定
                        string bstr = System.IO.Path.GetExtension(f_nm);

                        // 数値埋め込み
                        string orgFileNM = "[" + number.ToString() + "]";

                        string ReNM_FileNM = fstr + orgFileNM + bstr;

                        // The number grows from 1 until no destination name matches
                        // case-insensitively: if report.pdf and report[1].pdf both exist, an
                        // incoming report.pdf becomes report[2].pdf.
                        while (allTSFile_lst.Find(x => x.DestOrgName.ToLower() == ReNM_FileNM.ToLower()) != null) {

                            // 数値更新
                            number = number + 1;
                            orgFileNM = "[" + number.ToString() + "]";
                            ReNM_FileNM = fstr + orgFileNM + bstr;

                        }


                        // The destination folder is looked up through GetFolder_lst by the
                        // DestFolderId set earlier. Its Name, with backslashes turned into
                        // slashes, forms the path checked against the trash box.
                        WebAPI.TerioFolder TFolder = GetFolder_lst().Find(x => x.Id == destTSFile.DestFolderId);

                        Class_cls.Val_LViewFile LV_Val = new Class_cls.Val_LViewFile();

                        LV_Val.LstClass = "0";
                        LV_Val.FoldeID = TFolder.Id;
                        LV_Val.OrgFileNM = ReNM_FileNM;
                        LV_Val.DispFileNM = ReNM_FileNM;
                        LV_Val.FolderPath = TFolder.Name.Replace("\\", "/");
                        LV_Val.FilePath = LV_Val.FolderPath + @"/" + ReNM_FileNM;
                        
                        List<Class_cls.Val_LViewFile> rename_lst = new List<Class_cls.Val_LViewFile>();

                        rename_lst.Add(LV_Val);

                        // If IsExistsFileInTrashBox reports an error, the function stops with
                        // trashMSG set and returns false; renames already applied to earlier files
                        // in the batch stay in place.
                        WebApiRetern retTrash = IsExistsFileInTrashBox(ProjectID, rename_lst);
                        if (!retTrash.NoError())
                        {
                            trashMSG = retTrash.CustomErrorMessage;
                            return false;
                        }

                        // The new name is written only after the trash check passes, and it
                        // becomes the name the job uses.
                        destTSFile.DestOrgName = ReNM_FileNM;
                        allTSFile_lst.Add(destTSFile);
                    } else {
                        allTSFile_lst.Add(destTSFile);
                    }
                }
                ret_Flg = true;
            }
        } else {
            ret_Flg = true;
        }

        return ret_Flg;
    }

    /// <summary>
    /// Returns the given list itself, unfiltered.
    /// </summary>
    public static List<TerioServiceFile> Set_FindFileFilter(List<TerioServiceFile> findTSFile_lst) {
        return findTSFile_lst;
    }

    /// <summary>
    /// ファイルのアップロード処理
    /// </summary>
    /// <param name="uploadFile_lst">アップロード対象データ</param>
    /// <param name="errorMessage_">エラーメッセージ</param>
    /// <param name="group_ident_str">識別子</param>
    /// <param name="last_upd">更新日フラグ</param>
    public static bool GetAPI_FileUpload(string ProjectID,  List<TCWebAPI.UploadFile> uploadFile_lst, ref string errorMessage_, string group_ident_str, bool last_upd) {

        // Sends the upload through _WebApi.FileUpload. On failure, ErrorStr is copied into
        // errorMessage_, which is otherwise left unchanged.
        bool ret_Flg = false;
        TCWebAPI.WebApiRetern ret = _WebApi.FileUpload(ProjectID, uploadFile_lst, group_ident_str, last_upd);

        if (ret.NoError()) {
            ret_Flg = true;
        } else {
            errorMessage_ = ret.ErrorStr;
        }

        return ret_Flg;
    }
}

#pragma warning restore 612 ,618
