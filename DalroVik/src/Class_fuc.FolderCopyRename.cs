/*
 * Copies and renames folders on the server through the `_WebApi` wrapper and keeps the in-memory
 * `localProject` folder cache in step with the server. A copy first reads the destination subtree.
 * For each source folder it then reads the source subtree, rewrites every subfolder name onto the
 * destination path and gathers each subfolder's files. Next it creates the target folders or
 * reuses existing ones, and last it copies the files folder by folder, matching source to target
 * by the rewritten paths. The two copy methods and the rename method share one static lock, so
 * within a process only one of them runs at a time. The remaining helpers resolve name clashes
 * against the active list and the trash, turn API results into a bool plus a message, fetch
 * conversion logs, and hand out the cached project ID, folder list and group list.
 */
using CloudClass;
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>
/// 20201214
/// </summary>
internal partial class Class_fuc
{
    /* WebAPI専用クラス
		 */

    #region フォルダ操作

    /// <summary>フォルダ複製・名称変更の排他用</summary>
    private static readonly object folderCopyRenameLock = new object();

    /// <summary>
    /// 20140415
    /// フォルダ複製
    /// </summary>
    /// <param name="ProjectID"></param>
    /// <param name="fromFolderID_lst"></param>
    /// <param name="destFolderID"></param>
    /// <param name="E_MSG"></param>
    /// <param name="Orverwrite_flg"></param>
    /// <returns></returns>
    public static bool Set_CopyFolder(String ProjectID, List<String> fromFolderID_lst, String destFolderID, ref List<waitfile> waitfile_lst, ref List<int> handle_lst, Boolean Orverwrite_flg, ref String strMSG, ref String trashMSG)
    {
        // Set true once the destination is found. Any later failure sets it back to false, and
        // nothing sets it true again, so one failed source folder makes the whole call report
        // failure even when later source folders succeed.
        bool rtnbool = false;
        lock (folderCopyRenameLock) //20170508 srv [WebFileMoveAndCopy_B]処理の閉塞化の為、1プロセス内で1つのフォルダ複製のみに限定
        {
            // Cleared when a source folder cannot be read, searched or created. Both loops test it
            // at the top, so clearing it stops work on every remaining source folder and
            // subfolder.
            Boolean fromFol = true;

            //移動先フォルダ
            TCWebAPI.TerioServiceFolder destFol = null;
            List<TCWebAPI.TerioServiceFolder> allTSFolder_lst = new List<TCWebAPI.TerioServiceFolder>();
            String E_MSG = "";
            // The destination is read with its whole subtree. That list is used to find the
            // destination itself and, later, to test which target paths already exist. The return
            // value is not read: a failed search leaves the list empty, the destFol test below
            // fails, and E_MSG carries the API message out at the end.
            GetAPI_SearchFolder(ProjectID, destFolderID, WebAPI.TerioFolder.WithRawData.ON, ref allTSFolder_lst, ref E_MSG);
            if (allTSFolder_lst.Count > 0)
            {
                // The search result holds descendants too, so the destination is picked out by ID.
                // Its Name is a full slash-separated path, and it becomes the root of every
                // rewritten path below.
                destFol = allTSFolder_lst.Find(delegate (TCWebAPI.TerioServiceFolder x) { return x.Id == destFolderID; });
            }
            if (destFol != null)
            {
                String destname = destFol.Name;
                rtnbool = true;

                fromFol = true;

                // Source folders are handled one after another. Each gets fresh path and file
                // lists, so only fromFol, rtnbool and strMSG carry over from one source to the
                // next.
                foreach (String fromFolID in fromFolderID_lst)
                {
                    if (!fromFol)
                    {
                        break;
                    }

                    List<String> copy_folPath_lst = new List<String>();
                    List<List<TCWebAPI.TerioServiceFile>> allTSFile_lst = new List<List<TCWebAPI.TerioServiceFile>>();

                    //移動対象フォルダの配下の全フォルダ取得
                    List<TCWebAPI.TerioServiceFolder> all_fromTSFolder_lst = new List<TCWebAPI.TerioServiceFolder>();
                    String strEMSG = "";
                    // Reads the source folder with all its descendants. The base folder is then
                    // found again by ID because the result holds the whole subtree.
                    if (GetAPI_SearchFolder(ProjectID, fromFolID, WebAPI.TerioFolder.WithRawData.ON, ref all_fromTSFolder_lst, ref strEMSG))
                    {
                        TCWebAPI.TerioServiceFolder fromBaseFol = all_fromTSFolder_lst.Find(delegate (TCWebAPI.TerioServiceFolder x) { return x.Id == fromFolID; });
                        if (fromBaseFol != null)
                        {
                            String fromBaseFolPath = fromBaseFol.Name;
                            // The parent path of the source folder is the prefix cut from every
                            // name in the subtree. GetDirectoryName can return backslashes, so
                            // they are turned into slashes to match the server's names. Example:
                            // base "Root/Src/Docs" gives "Root/Src".
                            String from_basePath = System.IO.Path.GetDirectoryName(fromBaseFolPath).Replace("\\", "/");
                            // A source at the top level has no parent path. The method then
                            // returns false at once, leaving strMSG as it was and skipping every
                            // remaining source folder; the lock is still released on this exit.
                            if (string.IsNullOrEmpty(from_basePath))
                            {
                                return false;
                            }

                            foreach (TCWebAPI.TerioServiceFolder all_fromTSFol in all_fromTSFolder_lst)
                            {
                                if (!fromFol)
                                {
                                    break;
                                }

                                String add_folPath = "";//追加するフォルダパス
                                if (all_fromTSFol.Name.Length > from_basePath.Length)
                                {
                                    // Cuts the parent prefix so that the remainder starts with the
                                    // slash before the source folder's own name. Example:
                                    // "Root/Src/Docs/Img" with prefix "Root/Src" leaves
                                    // "/Docs/Img".
                                    add_folPath = all_fromTSFol.Name.Remove(0, from_basePath.Length);
                                }
                                // With destination "Root/Dest", the example becomes
                                // "Root/Dest/Docs/Img". A name no longer than the prefix gets no
                                // remainder and maps onto the destination path itself.
                                String path_nm = destname + add_folPath;

                                // The source folder object is renamed in place, while its Id still
                                // points at the source folder. Every later step matches folders by
                                // these rewritten names and reads files by that Id.
                                all_fromTSFol.Name = path_nm;
                                copy_folPath_lst.Add(path_nm);

                                //トラバースのフォルダに紐づく全ファイルの情報の取得
                                String E_MSG3 = "";
                                List<TCWebAPI.TerioServiceFile> tmp_TSF_lst = new List<TCWebAPI.TerioServiceFile>();
                                // File lists are appended in folder order, and empty lists are
                                // kept as well. The later lookup recognises a list only by the
                                // FolderId of its first file, so an empty list never matches
                                // anything.
                                if (GetAPI_FindFile(ProjectID, all_fromTSFol.Id, ref tmp_TSF_lst, ref E_MSG3))
                                {
                                    tmp_TSF_lst = Set_FindFileFilter(tmp_TSF_lst);
                                    allTSFile_lst.Add(tmp_TSF_lst);
                                }
                                else
                                {
                                    // After a failed file lookup the gathered data is dropped and
                                    // fromFol is cleared. The loop breaks on its next turn, and
                                    // because fromFol stays false, no copy is made for this or any
                                    // later source folder. strMSG is not set on this path.
                                    copy_folPath_lst.Clear();
                                    allTSFile_lst.Clear();
                                    fromFol = false;
                                }
                            }

                            if (fromFol)
                            {
                                //from直下フォルダの名称を取得
                                string fol_nm = System.IO.Path.GetFileName(fromBaseFolPath);

                                // Target path for the copied base folder: the destination path
                                // plus the source folder's last name, e.g. "Root/Dest/Docs". It
                                // equals the base folder's rewritten name from the loop above.
                                String dest_path = destname + "/" + fol_nm;
                                //同じフォルダ名がないか確認
                                String destName = dest_path;

                                // destName keeps the path as first built, because dest_path is
                                // passed by ref. With true passed as the flag,
                                // Set_FolderOrverwrite returns true whenever the destination list
                                // is not empty and leaves dest_path as it is. The copy therefore
                                // merges into a same-named folder instead of getting a "[n]"
                                // suffix.
                                String E_MSG2 = "";
                                if (Set_FolderOrverwrite(ProjectID, allTSFolder_lst, ref dest_path, true, ref E_MSG2))
                                {
                                    bool exists_flg = false;//20191226 フォルダが存在する場合はフラグをtrue
                                    String dest_folID = "";//20191226 存在する場合はそのフォルダのIDを格納
                                    // The match ignores case, so an existing "Root/Dest/docs"
                                    // counts as the target for a source named "Docs". It decides
                                    // between merging into that folder and having the server copy
                                    // the whole tree.
                                    TCWebAPI.TerioServiceFolder existDestFolder = allTSFolder_lst.Find(delegate (TCWebAPI.TerioServiceFolder x) { return x.Name.ToLower() == dest_path.ToLower(); });//20191226
                                    if (existDestFolder != null)//20191226 フォルダが見つかった場合はコピー先フォルダが存在する場合のコピー処理
                                    {
                                        exists_flg = true;
                                        dest_folID = existDestFolder.Id;

                                        List<string> create_NewFolder_path_lst = new List<string>();
                                        // Collects each rewritten source path that has no
                                        // case-insensitive match in the destination tree. Only the
                                        // missing parts of the tree are created, and existing
                                        // subfolders are reused.
                                        foreach (TCWebAPI.TerioServiceFolder all_fromTSFol in all_fromTSFolder_lst)//20191226 コピー先フォルダ配下にドラッグアンドドロップされたフォルダが存在するかチェック
                                        {
                                            TCWebAPI.TerioServiceFolder tmp_find = allTSFolder_lst.Find(delegate (TCWebAPI.TerioServiceFolder x) { return x.Name.ToLower() == all_fromTSFol.Name.ToLower(); });
                                            if (tmp_find == null)
                                            {
                                                create_NewFolder_path_lst.Add(all_fromTSFol.Name);//20191226 新規フォルダ作成
                                            }
                                        }
                                        if (create_NewFolder_path_lst.Count > 0) //20191226
                                        {
                                            List<WebAPI.TerioFolder> allT_Folder_lst = new List<WebAPI.TerioFolder>();
                                            String Id = "";
                                            // Creates the missing folders by path. The returned
                                            // list and Id are not read afterwards; the search of
                                            // dest_folID that follows reads the target tree again,
                                            // including whatever now exists under it.
                                            Set_NewFolder(ProjectID, create_NewFolder_path_lst, ref allT_Folder_lst, true, ref Id, false);//20191226 配下のフォルダを丸ごと作成しておく
                                        }
                                    }
                                    List<TCWebAPI.TerioServiceFolder> new_folInfo_lst = new List<TCWebAPI.TerioServiceFolder>();
                                    String E_MSG4 = "";
                                    //フォルダのコピー処理 20191227 存在する場合としない場合で処理を分岐
                                    bool flg = false;
                                    // On both branches new_folInfo_lst ends up holding target
                                    // folders with their server IDs. When merging, it comes from a
                                    // fresh search of the existing target; otherwise the server
                                    // copies the source tree to dest_path and fills the list.
                                    // Files are matched to these folders by path below.
                                    if (exists_flg) flg = GetAPI_SearchFolder(ProjectID, dest_folID, WebAPI.TerioFolder.WithRawData.ON, ref new_folInfo_lst, ref E_MSG4);
                                    else flg = GetAPI_CopyFolder(ProjectID, fromFolID, dest_path, ref new_folInfo_lst, ref E_MSG4);

                                    if (flg)//20191227 フォルダのコピー処理に成功した場合のみ以下の処理に入る
                                    {
                                        // Only a fresh copy adds entries to localProject. Folders
                                        // created while merging are not added to the cache here.
                                        if (!exists_flg)//20191227 追加処理　
                                        {
                                            //成功したらローカルIDList.Folder.xmlに新規フォルダ情報を記録
                                            foreach (TCWebAPI.TerioServiceFolder insert_tsFol in new_folInfo_lst)
                                            {
                                                // Each new folder goes into the cached folder list
                                                // and gets a matching FolTUFile entry with an empty
                                                // file list. FolNM is the last path part, e.g.
                                                // "Docs" for "Root/Dest/Docs".
                                                WebAPI.TerioFolder new_folder = new WebAPI.TerioFolder();
                                                new_folder.Id = insert_tsFol.Id;
                                                new_folder.Name = insert_tsFol.Name;
                                                new_folder.ProjectId = insert_tsFol.ProjectId;
                                                localProject.TFolder_lst.Add(new_folder);

                                                FolTUFile cls_folTUFile = new FolTUFile();
                                                cls_folTUFile.FolID = new_folder.Id;
                                                cls_folTUFile.FolNM = System.IO.Path.GetFileName(new_folder.Name);
                                                cls_folTUFile.FolPath = new_folder.Name;
                                                cls_folTUFile.TUFile_lst = new List<TCWebAPI.TerioUserFile>();
                                                localProject.FolTUFile_lst.Add(cls_folTUFile);

                                            }
                                        }
                                        string err_msg = "";
                                        bool mv_ok = true;
                                        // Walks the source subtree again, now with rewritten
                                        // names, and copies each folder's files into its
                                        // counterpart under the target.
                                        foreach (TCWebAPI.TerioServiceFolder tmpOldTsfol in all_fromTSFolder_lst)
                                        {
                                            string of_id = tmpOldTsfol.Id;
                                            string oldfol_path = tmpOldTsfol.Name;
                                            // Only the base folder has a rewritten name as long as
                                            // destName. This test maps it onto dest_path, and
                                            // longer names, which are descendants, pass through
                                            // unchanged. Because dest_path was not renamed above,
                                            // both give the same string here.
                                            if (oldfol_path.Length <= destName.Length)
                                            {
                                                oldfol_path = dest_path + oldfol_path.Remove(0, destName.Length);
                                            }
                                            string newFolder_path = oldfol_path;
                                            //■■■□□□■■■□□□■■■□□□■■■□□□■■■□□□■■■□□□■■■□□□
                                            //ファイル情報を記録しておき、作成されたフォルダパスから
                                            //転送用パスを作成しファイル移動を行う
                                            //■■■□□□■■■□□□■■■□□□■■■□□□■■■□□□■■■□□□■■■□□□

                                            List<string> fileid_lst = new List<string>();
                                            // Finds this folder's files by the FolderId of the
                                            // first file in each gathered list, and the first
                                            // match ends the search. A folder with no files leaves
                                            // fileid_lst empty, so nothing is copied for it.
                                            for (int k = 0; k < allTSFile_lst.Count; k++)
                                            {
                                                if (allTSFile_lst[k].Count > 0 && allTSFile_lst[k][0].FolderId == of_id)
                                                {
                                                    foreach (TCWebAPI.TerioServiceFile tmpt in allTSFile_lst[k])
                                                    {
                                                        fileid_lst.Add(tmpt.ID.ToString());
                                                    }
                                                    break;
                                                }
                                            }

                                            String to_folID = "";
                                            // Exact, case-sensitive path match against the target
                                            // folders. If nothing matches, to_folID stays empty
                                            // and is passed on unchanged.
                                            TCWebAPI.TerioServiceFolder tmp_NewFol = new_folInfo_lst.Find(delegate (TCWebAPI.TerioServiceFolder x) { return x.Name == newFolder_path; });
                                            if (tmp_NewFol != null)
                                            {
                                                to_folID = tmp_NewFol.Id;//移動先フォルダIDの取得
                                            }

                                            if (fileid_lst.Count > 0)
                                            {
                                                String E_MSG22 = "";
                                                // Copies this folder's files, passing through the
                                                // caller's overwrite flag and the wait and handle
                                                // lists. The first failure keeps its message and
                                                // stops the walk over the remaining folders of this
                                                // source.
                                                if (!Set_CopyFile(ProjectID, of_id, fileid_lst, to_folID, ref waitfile_lst, ref handle_lst, Orverwrite_flg, ref E_MSG22, ref trashMSG))
                                                {
                                                    mv_ok = false;
                                                    err_msg = E_MSG22;
                                                    break;
                                                }
                                            }
                                        }

                                        if (mv_ok)
                                        {
                                            // After a clean copy of every folder, the loop moves
                                            // straight on to the next source folder.
                                            continue;
                                        }
                                        else
                                        {
                                            //コピーで失敗していた場合
                                            strMSG = err_msg;
                                            rtnbool = false;

                                            // After a failed copy the loop still goes on to the
                                            // next source folder. It stops only when the message
                                            // equals the project-size or upload-size resource
                                            // text. rtnbool stays false in both cases.
                                            if (DalroVik.Properties.Resources.err_ProjectSizeOver == strMSG)
                                            {
                                                break;
                                            }
                                            if (DalroVik.Properties.Resources.LimitUploadSize == strMSG)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A failed search or copy of the target clears fromFol,
                                        // which ends the source loop, and the message from that
                                        // step is reported.
                                        fromFol = false;
                                        strMSG = E_MSG4;
                                    }
                                }
                                else
                                {
                                    strMSG = E_MSG2;
                                    fromFol = false;
                                }
                            }
                        }
                        else
                        {
                            // The search succeeded but did not return the requested folder. The
                            // message is emptied and every remaining source folder is skipped.
                            strMSG = "";
                            copy_folPath_lst.Clear();
                            allTSFile_lst.Clear();
                            fromFol = false;
                        }
                    }
                    else
                    {
                        strMSG = strEMSG;
                        copy_folPath_lst.Clear();
                        allTSFile_lst.Clear();
                        fromFol = false;
                    }
                }
                // The method returns from inside the lock, and the lock statement still releases
                // it on this path.
                if (!fromFol)
                {
                    rtnbool = false;
                }
                return rtnbool;
            }
            // Reached only when the destination was not found. E_MSG holds the search error, or
            // stays empty if the search succeeded without returning that ID.
            strMSG = E_MSG;
            rtnbool = false;
        }
        return rtnbool;
    }

    /// <summary>
    /// 20140415
    /// フォルダ複製(受渡)
    /// </summary>
    /// <param name="ProjectID"></param>
    /// <param name="fromFolderID_lst"></param>
    /// <param name="destFolderID"></param>
    /// <param name="E_MSG"></param>
    /// <param name="Orverwrite_flg"></param>
    /// <returns></returns>
    public static bool Set_CopyFolderDelivery(String ProjectID, List<String> fromFolderID_lst, String destFolderID, Boolean Orverwrite_flg, ref String strMSG)
    {
        // Follows Set_CopyFolder step by step, with three differences. Files come from
        // GetAPI_FindRawData, same-named files in a target folder are deleted before the copy, and
        // a missing target tree is created folder by folder instead of being copied by the server.
        // rtnbool again turns false for good after any failure.
        bool rtnbool = false;
        lock (folderCopyRenameLock) //20170508 srv [WebFileMoveAndCopy_B]処理の閉塞化の為、1プロセス内で1つのフォルダ複製のみに限定
        {
            // Cleared on a failed read or creation; both loops test it and stop every later source
            // folder.
            Boolean fromFol = true;

            //移動先フォルダ
            TCWebAPI.TerioServiceFolder destFol = null;
            List<TCWebAPI.TerioServiceFolder> allTSFolder_lst = new List<TCWebAPI.TerioServiceFolder>();
            String E_MSG = "";
            // As in Set_CopyFolder, the destination is read with its subtree. A failed search
            // leaves the list empty and is reported through E_MSG at the end.
            GetAPI_SearchFolder(ProjectID, destFolderID, WebAPI.TerioFolder.WithRawData.ON, ref allTSFolder_lst, ref E_MSG);
            if (allTSFolder_lst.Count > 0)
            {
                destFol = allTSFolder_lst.Find(delegate (TCWebAPI.TerioServiceFolder x) { return x.Id == destFolderID; });
            }
            if (destFol != null)
            {
                String destname = destFol.Name;
                rtnbool = true;

                fromFol = true;

                // Each source folder gets its own path list and file dictionary, so only the flags
                // and strMSG carry over between sources.
                foreach (String fromFolID in fromFolderID_lst)
                {
                    if (!fromFol)
                    {
                        break;
                    }

                    List<String> copy_folPath_lst = new List<String>();
                    // Files are keyed by source folder ID, so each folder's list is reached
                    // directly by key, empty lists included. Setting an ID that is already present
                    // replaces the earlier list.
                    Dictionary<String, List<TCWebAPI.TerioServiceFile>> allTSFile_dic = new Dictionary<String, List<TCWebAPI.TerioServiceFile>>();

                    //移動対象フォルダの配下の全フォルダ取得
                    List<TCWebAPI.TerioServiceFolder> all_fromTSFolder_lst = new List<TCWebAPI.TerioServiceFolder>();
                    String strEMSG = "";
                    if (GetAPI_SearchFolder(ProjectID, fromFolID, WebAPI.TerioFolder.WithRawData.ON, ref all_fromTSFolder_lst, ref strEMSG))
                    {
                        TCWebAPI.TerioServiceFolder fromBaseFol = all_fromTSFolder_lst.Find(delegate (TCWebAPI.TerioServiceFolder x) { return x.Id == fromFolID; });
                        if (fromBaseFol != null)
                        {
                            String fromBaseFolPath = fromBaseFol.Name;
                            // Parent path of the source folder with slashes, e.g. "Root/Src" for
                            // "Root/Src/Docs". It is the prefix cut from every subtree name.
                            String from_basePath = System.IO.Path.GetDirectoryName(fromBaseFolPath).Replace("\\", "/");
                            // A top-level source has no parent path. The method returns false at
                            // once, leaving strMSG as it was and skipping every remaining source
                            // folder.
                            if (string.IsNullOrEmpty(from_basePath))
                            {
                                return false;
                            }

                            foreach (TCWebAPI.TerioServiceFolder all_fromTSFol in all_fromTSFolder_lst)
                            {
                                if (!fromFol)
                                {
                                    break;
                                }

                                String add_folPath = "";//追加するフォルダパス
                                if (all_fromTSFol.Name.Length > from_basePath.Length)
                                {
                                    add_folPath = all_fromTSFol.Name.Remove(0, from_basePath.Length);
                                }
                                String path_nm = destname + add_folPath;

                                // Renamed in place like Set_CopyFolder: later steps match by these
                                // names and read files by the untouched Id.
                                all_fromTSFol.Name = path_nm;
                                copy_folPath_lst.Add(path_nm);

                                //トラバースのフォルダに紐づく全ファイルの情報の取得
                                String E_MSG3 = "";
                                List<TCWebAPI.TerioServiceFile> tmp_TSF_lst = new List<TCWebAPI.TerioServiceFile>();
                                // Raw data is looked up with the folder's GroupId as well as its
                                // Id. The filtered list is stored under the folder's ID.
                                if (GetAPI_FindRawData(ProjectID, all_fromTSFol.GroupId, all_fromTSFol.Id, ref tmp_TSF_lst, ref E_MSG3))
                                {
                                    tmp_TSF_lst = Set_FindFileFilter(tmp_TSF_lst);
                                    allTSFile_dic[all_fromTSFol.Id] = tmp_TSF_lst;
                                }
                                else
                                {
                                    // A failed raw-data lookup drops the gathered data and clears
                                    // fromFol, so nothing is copied for this or any later source.
                                    // strMSG is not set on this path.
                                    copy_folPath_lst.Clear();
                                    allTSFile_dic.Clear();
                                    fromFol = false;
                                }
                            }

                            if (fromFol)
                            {
                                //from直下フォルダの名称を取得
                                string fol_nm = System.IO.Path.GetFileName(fromBaseFolPath);

                                // e.g. destination "Root/Dest" and source "Root/Src/Docs" give
                                // "Root/Dest/Docs", the same string as the base folder's rewritten
                                // name.
                                String dest_path = destname + "/" + fol_nm;
                                //同じフォルダ名がないか確認
                                String destName = dest_path;

                                String E_MSG2 = "";
                                // With the flag true, this only fails for an empty destination
                                // list, and dest_path comes back unchanged.
                                if (Set_FolderOrverwrite(ProjectID, allTSFolder_lst, ref dest_path, true, ref E_MSG2))
                                {
                                    bool exists_flg = false;//20191226 フォルダが存在する場合はフラグをtrue
                                    String dest_folID = "";//20191226 存在する場合はそのフォルダのIDを格納
                                    // Case-insensitive lookup of the target path in the
                                    // destination subtree.
                                    TCWebAPI.TerioServiceFolder existDestFolder = allTSFolder_lst.Find(delegate (TCWebAPI.TerioServiceFolder x) { return x.Name.ToLower() == dest_path.ToLower(); });//20191226
                                    if (existDestFolder != null)//20191226 フォルダが見つかった場合はコピー先フォルダが存在する場合のコピー処理(フォルダが存在しない場合はNull)
                                    {
                                        exists_flg = true;
                                        dest_folID = existDestFolder.Id;

                                        List<string> create_NewFolder_path_lst = new List<string>();
                                        foreach (TCWebAPI.TerioServiceFolder all_fromTSFol in all_fromTSFolder_lst)//20191226 コピー先フォルダ配下にドラッグアンドドロップされたフォルダが存在するかチェック
                                        {
                                            TCWebAPI.TerioServiceFolder tmp_find = allTSFolder_lst.Find(delegate (TCWebAPI.TerioServiceFolder x) { return x.Name.ToLower() == all_fromTSFol.Name.ToLower(); });
                                            if (tmp_find == null)
                                            {
                                                create_NewFolder_path_lst.Add(all_fromTSFol.Name);//20191226 新規フォルダ作成
                                            }
                                        }
                                        if (create_NewFolder_path_lst.Count > 0) //20191226
                                        {
                                            List<WebAPI.TerioFolder> allT_Folder_lst = new List<WebAPI.TerioFolder>();
                                            String Id = "";
                                            // The last argument is true here and false in
                                            // Set_CopyFolder. The missing subfolders are created
                                            // first, and the target tree is then searched again so
                                            // that their IDs are known.
                                            Set_NewFolder(ProjectID, create_NewFolder_path_lst, ref allT_Folder_lst, true, ref Id, true);//20191226 配下のフォルダを丸ごと作成しておく
                                        }
                                    }
                                    List<TCWebAPI.TerioServiceFolder> new_folInfo_lst = new List<TCWebAPI.TerioServiceFolder>();
                                    String E_MSG4 = "";
                                    //フォルダのコピー処理 20191227 存在する場合としない場合で処理を分岐
                                    bool flg = false;
                                    if (exists_flg) flg = GetAPI_SearchFolder(ProjectID, dest_folID, WebAPI.TerioFolder.WithRawData.ON, ref new_folInfo_lst, ref E_MSG4);
                                    else
                                    {
                                        //新規フォルダを作成させる事で、転送で处理を変更（20220112）
                                        List<string> lstPath = new List<string>();
                                        // When the target does not exist, every rewritten source
                                        // path is created with Set_NewFolder, in the order the
                                        // search returned them, instead of a server-side copy. The
                                        // created folders are wrapped as TerioServiceFolder so
                                        // that the lookups below work on one type.
                                        List<WebAPI.TerioFolder> lstTFolder = new List<WebAPI.TerioFolder>();
                                        foreach (var obj in all_fromTSFolder_lst)
                                        {
                                            lstPath.Add(obj.Name);
                                        }

                                        flg = Set_NewFolder(ProjectID, lstPath, ref lstTFolder, true, ref E_MSG4, true);
                                        foreach (var obj in lstTFolder)
                                        {
                                            new_folInfo_lst.Add(new TCWebAPI.TerioServiceFolder(obj));
                                        }
                                    }

                                    // On this path no entries are added to localProject, unlike
                                    // Set_CopyFolder.
                                    if (flg)//20191227 フォルダのコピー処理に成功した場合のみ以下の処理に入る
                                    {
                                        string err_msg = "";
                                        bool mv_ok = true;
                                        foreach (TCWebAPI.TerioServiceFolder tmpOldTsfol in all_fromTSFolder_lst)
                                        {
                                            String of_id = tmpOldTsfol.Id;
                                            string oldfol_path = tmpOldTsfol.Name;

                                            // Maps the base folder, whose rewritten name is as
                                            // long as destName, onto dest_path. Descendants keep
                                            // their rewritten names.
                                            if (oldfol_path.Length <= destName.Length)
                                            {
                                                oldfol_path = dest_path + oldfol_path.Remove(0, destName.Length);
                                            }
                                            string newFolder_path = oldfol_path;

                                            //■■■□□□■■■□□□■■■□□□■■■□□□■■■□□□■■■□□□■■■□□□
                                            //ファイル情報を記録しておき、作成されたフォルダパスから
                                            //転送用パスを作成しファイル移動を行う
                                            //■■■□□□■■■□□□■■■□□□■■■□□□■■■□□□■■■□□□■■■□□□

                                            TCWebAPI.TerioServiceFolder tmp_NewFol = new_folInfo_lst.Find(delegate (TCWebAPI.TerioServiceFolder x) { return x.Name == newFolder_path; });
                                            // Empty when no target folder has exactly this path,
                                            // case included.
                                            String to_folID = "";
                                            if (tmp_NewFol != null)
                                            {
                                                to_folID = tmp_NewFol.Id;//移動先フォルダIDの取得
                                            }

                                            // Four parallel lists with one entry per file: file
                                            // ID, original name, source folder ID and target
                                            // folder ID. They are filled in step, so index i
                                            // describes the same file in each.
                                            List<string> fileid_lst = new List<string>();
                                            List<string> fileName_lst = new List<string>();
                                            List<string> fromFolID_lst = new List<string>();
                                            List<string> to_folID_lst = new List<string>();

                                            //フォルダ単位でファイル情報を収集
                                            foreach (KeyValuePair<String, List<TCWebAPI.TerioServiceFile>> tmp in allTSFile_dic)
                                            {
                                                // Picks this folder's entry from the dictionary. An
                                                // empty list is skipped, so a folder without files
                                                // copies nothing.
                                                if (tmp.Value.Count > 0 && tmp.Key == of_id)
                                                {
                                                    foreach (TCWebAPI.TerioServiceFile tmpt in tmp.Value)
                                                    {
                                                        fileid_lst.Add(tmpt.ID.ToString());
                                                        fileName_lst.Add(tmpt.OrgName);
                                                        fromFolID_lst.Add(of_id);
                                                        to_folID_lst.Add(to_folID);
                                                    }
                                                    break;
                                                }
                                            }

                                            //フォルダ単位で処理を実行する
                                            if (fileName_lst.Count > 0)
                                            {
                                                // Shared by the read, delete and copy calls below,
                                                // so it holds the message of whichever step failed
                                                // last.
                                                String E_MSG22 = "";

                                                //コピー先フォルダに同名のファイルがあれば削除
                                                foreach (TCWebAPI.TerioServiceFolder new_tsFol in new_folInfo_lst.FindAll(delegate (TCWebAPI.TerioServiceFolder x) { return x.Id == to_folID; }))
                                                {
                                                    // Reads the current raw data of each target folder
                                                    // whose ID is to_folID. A failed read sets mv_ok
                                                    // false, keeps the message and leaves this inner
                                                    // loop.
                                                    List<TCWebAPI.TerioServiceFile> dest_TSF_lst = new List<TCWebAPI.TerioServiceFile>();
                                                    if (!GetAPI_FindRawData(ProjectID, null, new_tsFol.Id, ref dest_TSF_lst, ref E_MSG22))
                                                    {
                                                        mv_ok = false;
                                                        err_msg = E_MSG22;
                                                        break;
                                                    }

                                                    List<string> delID_lst = new List<string>();
                                                    for (int i = 0; i < fileid_lst.Count; i++)
                                                    {
                                                        // Names are compared exactly, case included: source
                                                        // "a.txt" matches target "a.txt" but not "A.txt".
                                                        // Each source file with a same-named target file
                                                        // adds that target file's ID.
                                                        TCWebAPI.TerioServiceFile same_TSF = dest_TSF_lst.Find(delegate (TCWebAPI.TerioServiceFile x) { return fileName_lst[i] == x.OrgName; });
                                                        if (same_TSF != null)
                                                        {
                                                            delID_lst.Add(same_TSF.ID.ToString());
                                                        }
                                                    }

                                                    if (delID_lst.Count > 0)
                                                    {
                                                        List<WebAPI.TerioRawData> delRawData_lst = new List<WebAPI.TerioRawData>();
                                                        // Deletes those target files before the copy, so the
                                                        // copy takes their place. A failed delete stops work
                                                        // on this source folder before anything is copied
                                                        // into the folder.
                                                        if (!DeleteRawData(delID_lst, WebAPI.TerioRawData.ManageMode.OFF, ref delRawData_lst, ref E_MSG22))
                                                        {
                                                            mv_ok = false;
                                                            err_msg = E_MSG22;
                                                            break;
                                                        }
                                                    }
                                                }

                                                // The break statements above only leave the loop
                                                // over target folders. This one leaves the walk over
                                                // source subfolders as well.
                                                if (!mv_ok)
                                                {
                                                    break;
                                                }

                                                List<WebAPI.TerioRawData> copyRawData_lst = new List<WebAPI.TerioRawData>();
                                                // Copies all of this folder's files in one call from
                                                // the parallel lists. copyRawData_lst is a fresh
                                                // list and is not read afterwards.
                                                if (!Set_CopyRawData(fileid_lst, fromFolID_lst, to_folID_lst, copyRawData_lst, ref E_MSG22))
                                                {
                                                    mv_ok = false;
                                                    err_msg = E_MSG22;
                                                    break;
                                                }
                                            }
                                        }

                                        // A failed file copy marks the whole call as failed.
                                        // Unlike Set_CopyFolder, the loop always goes on to the
                                        // next source folder.
                                        if (!mv_ok)
                                        {
                                            //コピーで失敗していた場合
                                            strMSG = err_msg;
                                            rtnbool = false;
                                        }
                                    }
                                    else
                                    {
                                        // A failed search or creation of the target ends the
                                        // source loop with that step's message.
                                        fromFol = false;
                                        strMSG = E_MSG4;
                                    }
                                }
                                else
                                {
                                    strMSG = E_MSG2;
                                    fromFol = false;
                                }
                            }
                        }
                        else
                        {
                            // The search succeeded but did not return the requested folder. The
                            // message is emptied and the remaining sources are skipped.
                            strMSG = "";
                            copy_folPath_lst.Clear();
                            allTSFile_dic.Clear();
                            fromFol = false;
                        }
                    }
                    else
                    {
                        strMSG = strEMSG;
                        copy_folPath_lst.Clear();
                        allTSFile_dic.Clear();
                        fromFol = false;
                    }
                }
                if (!fromFol)
                {
                    rtnbool = false;
                }
                // Returns from inside the lock, which the lock statement releases.
                return rtnbool;
            }
            // Destination not found. E_MSG holds the search error, or stays empty when the search
            // succeeded without that ID.
            strMSG = E_MSG;
            rtnbool = false;
        }
        return rtnbool;
    }

    /// <summary>
    /// フォルダ名の変更
    /// </summary>
    /// <param name="ProjectID"></param>
    /// <param name="fol"></param>
    /// <param name="NewPath"></param>
    /// <param name="errMsg"></param>
    /// <returns></returns>
    public static bool Set_RenameFolder(String ProjectID, WebAPI.TerioFolder folder, String NewPath, ref String errMsg)
    {
        // True only when the API call, the lookup of the renamed folder and the reload of the
        // folder list all succeed. errMsg is written only when the API call itself fails, so the
        // other failures return false with errMsg unchanged.
        Boolean rtnBool = false;
        lock (folderCopyRenameLock) //20170508 srv [WebFileMoveAndCopy_B]処理の閉塞化の為、1プロセス内で1つの操作のみに限定
        {
            List<TCWebAPI.TerioServiceFolder> allTSFolder_lst = new List<TCWebAPI.TerioServiceFolder>();
            List<WebAPI.TerioFolder> folder_p = new List<WebAPI.TerioFolder>();   //20180322 Add
            string E_MSG = "";
            bool apiResult;
            // Delivery folders go through RenameDeliveryFolder with the old and new names, and the
            // returned folders are wrapped as TerioServiceFolder. Other folders are moved to
            // NewPath through GetAPI_MoveFolder, which also receives the old name and Kana.
            if (folder.Type == WebAPI.TerioFolder.FolderType.Delivery)
            {
                var result = _WebApi.RenameDeliveryFolder(folder.Id, folder.Name, NewPath, folder_p);
                if (result.IsError())
                {
                    E_MSG = result.ErrorStr;
                    apiResult = false;
                }
                else
                {
                    foreach (WebAPI.TerioFolder fol in folder_p)
                    {
                        allTSFolder_lst.Add(new TCWebAPI.TerioServiceFolder(fol));
                    }
                    apiResult = true;
                }
            }
            else
            {
                // Fills allTSFolder_lst with the folders returned by the move; the renamed folder
                // is picked out of it below.
                apiResult = GetAPI_MoveFolder(ProjectID, folder.Id, NewPath, ref  allTSFolder_lst, ref E_MSG, folder.Name, folder.Kana);
            }
            if (apiResult)
            {
                // Keeps NewPath as given. The renamed folder is found in the API result by an
                // exact match on this unconverted string.
                String dest_path = NewPath;
                NewPath = NewPath.Replace("\\", "/");
                // Expects at least one slash in NewPath after conversion; without one, LastIndexOf
                // returns -1 and Substring throws. Example: "Root/A/New" gives the parent
                // "Root/A".
                String from_parentPath = NewPath.Substring(0, NewPath.LastIndexOf("/"));

                TCWebAPI.TerioServiceFolder tmp_newDestFol = allTSFolder_lst.Find(delegate (TCWebAPI.TerioServiceFolder x) { return x.Name == dest_path; });
                if (tmp_newDestFol != null)
                {
                    //移動したフォルダに紐づく全フォルダ情報を取得しローカル情報の更新
                    List<WebAPI.TerioFolder> all_Folder_lst = new List<WebAPI.TerioFolder>();
                    List<WebAPI.TerioGroup> all_Group_lst = new List<WebAPI.TerioGroup>();
                    String E_MSG2 = "";
                    // Reloads the project's whole folder list from the server and rebuilds the
                    // cached part under the parent from it.
                    if (GetAPI_Folder(ProjectID, all_Folder_lst, all_Group_lst, ref E_MSG2).NoError())
                    {
                        // The parent and its descendants are taken, matched like the removals
                        // below, so other folders whose names begin with the parent path are not
                        // added twice.
                        List<WebAPI.TerioFolder> upDateFolder_lst = all_Folder_lst.FindAll(delegate (WebAPI.TerioFolder x) { return x.Name == from_parentPath || x.Name.StartsWith(from_parentPath + "/"); });

                        // Removes the parent and everything under it from the cache. The "/"
                        // suffix keeps a sibling such as "Root/AB" from matching the parent
                        // "Root/A".
                        localProject.TFolder_lst.RemoveAll(delegate (WebAPI.TerioFolder x) { return x.Name == from_parentPath.Replace("\\", "/"); });
                        localProject.TFolder_lst.RemoveAll(delegate (WebAPI.TerioFolder x) { return x.Name.StartsWith(from_parentPath.Replace("\\", "/") + "/"); });

                        // Also clears the renamed folder's own path and subtree, matched on the
                        // name the API returned for it.
                        localProject.TFolder_lst.RemoveAll(delegate (WebAPI.TerioFolder x) { return x.Name == tmp_newDestFol.Name; });
                        localProject.TFolder_lst.RemoveAll(delegate (WebAPI.TerioFolder x) { return x.Name.StartsWith(tmp_newDestFol.Name + "/"); });

                        // The server's entries for the parent subtree are appended at the end, so
                        // these folders move to the back of the cached list.
                        localProject.TFolder_lst.AddRange(upDateFolder_lst);

                        rtnBool = true;
                    }
                }
            }
            else errMsg = E_MSG;
        }
        return rtnBool;
    }

    /// <summary>
    /// 20140415
    /// 指定されたフォルダに指定されたファイル名が存在するか確認して
    /// 存在する場合は処理を中止通知を発行
    /// </summary>
    /// <param name="ProjectID"></param>
    /// <param name="CheckFolID"></param>
    /// <param name="CheckFileNM_lst"></param>
    /// <returns></returns>
    public static bool Check_FindFolder(String ProjectID, String CheckFolID, List<String> CheckFileNM_lst, ref Boolean Exists_Flg, ref String E_MSG)
    {
        // Returns true whenever the folder listing succeeds, whatever the name check finds.
        // Exists_Flg carries the answer and is left unchanged when the listing fails, and E_MSG is
        // written only then.
        bool rtnbool = false;
        //指定フォルダ内に存在する全ファイルの取得
        List<TCWebAPI.TerioServiceFile> all_TSF_lst = new List<TCWebAPI.TerioServiceFile>();
        String E_MSG2 = "";
        if (GetAPI_FindFile(ProjectID, CheckFolID, ref all_TSF_lst, ref E_MSG2))
        {
            rtnbool = true;
            //移動したいファイルの中に同名ファイルが無いか確認
            Exists_Flg = false;
            if (all_TSF_lst.Count > 0)
            {
                foreach (String f_nm in CheckFileNM_lst)
                {
                    // Case-insensitive match on the original file name, so "Report.PDF" finds
                    // "report.pdf". The first hit ends the search, and an empty folder leaves
                    // Exists_Flg false.
                    TCWebAPI.TerioServiceFile tmp_TSF = all_TSF_lst.Find(delegate (TCWebAPI.TerioServiceFile x) { return x.OrgName.ToLower() == f_nm.ToLower(); });
                    if (tmp_TSF != null)
                    {
                        Exists_Flg = true;
                        break;
                    }
                }
            }
        }
        else
        {
            E_MSG = E_MSG2;
        }

        return rtnbool;
    }

    /// <summary>
    /// 20140415
    /// フォルダ重複回避処理
    /// </summary>
    /// <param name="allTSFolder_lst"></param>
    /// <param name="new_AddName"></param>
    /// <param name="Orverwrite_flg"></param>
    /// <param name="E_MSG"></param>
    /// <returns></returns>
    public static Boolean Set_FolderOrverwrite(String ProjectID, List<TCWebAPI.TerioServiceFolder> allTSFolder_lst, ref String new_AddName, Boolean Orverwrite_flg, ref String E_MSG)
    {
        // Returns false only for an empty folder list, and then new_AddName is left as it was.
        // E_MSG is never written by this method.
        Boolean rtnBool = false;
        if (allTSFolder_lst.Count > 0)
        {
            //上書き設定を確認
            if (Orverwrite_flg)
            {
                // In overwrite mode the name is kept and the method returns true, whether or not a
                // same-named folder exists.
                List<String> del_ID_lst = new List<String>();

                //上書きにチェックが入っている場合
                //圧縮されてくるフォルダと同名のフォルダがあるか検索
                //あれば削除のため隔離

                //	同名のフォルダが存在する場合上書きなので
                //							C:\QAリスト\データ\source			
                //送られてくるフォルダパス、今のままだと \で送られてくるので、原因はここ
                //								C:/QAリスト/データ/source
                string fol_path = new_AddName.Replace("\\", "/");

                TCWebAPI.TerioServiceFolder tmp_TSF = allTSFolder_lst.Find(delegate (TCWebAPI.TerioServiceFolder x) { return x.Name.Replace("\\", "/").ToLower() == fol_path.ToLower(); });
                if (tmp_TSF != null)
                {
                    del_ID_lst.Add(tmp_TSF.Name); ;
                }
                rtnBool = true;
            }
            else
            {
                // 2010_0312  パスを分けて取得しないと後の結合でやすのパスでＵＲＬが組み立てられる
                string tmp_path = new_AddName.Replace("\\", "/");
                // The name is checked as given; the helper converts it to slashes before comparing
                // and before asking the trash.
                if (SearchAllTSFolderAndTrash(ProjectID, allTSFolder_lst, new_AddName))
                {
                    // Suffixes start at "[1]" and count up until the name is free, and each probe
                    // can make a trash API call. Example: if "Root/Docs" and "Root/Docs[1]" are
                    // taken, the result is "Root/Docs[2]". A suffixed name always uses slashes,
                    // while a free original name is returned unchanged, backslashes included.
                    Int32 rNum = 1;
                    String rStr = "[" + rNum.ToString() + "]";
                    String new_project_name = tmp_path + rStr;
                    while (SearchAllTSFolderAndTrash(ProjectID, allTSFolder_lst, new_project_name))
                    {
                        rNum++;
                        rStr = "[" + rNum.ToString() + "]";
                        new_project_name = tmp_path + rStr;
                    }
                    new_AddName = new_project_name;
                }
                rtnBool = true;
            }
        }
        return rtnBool;
    }

    /// <summary>
    /// Returns true when the path is taken: either a case-insensitive match in the list, or the
    /// trash check reports a folder of that path in the trash (906). Any other error from the
    /// trash call leaves the path free, so a failing call doesn't keep the caller's loop going.
    /// </summary>
    private static Boolean SearchAllTSFolderAndTrash(string ProjectID, List<TCWebAPI.TerioServiceFolder> allTSFolder_lst, string new_AddName)
    {
        // The && short-circuits, so the trash API is called only when the path is not in the list.
        var bLoop = true;//存在するかどうかを記録、true:存在する
        string fol_path = new_AddName.Replace("\\", "/");//指定されたフォルダパスの作成
        //指定されたフォルダ名がアクティブに存在するか
        if ((allTSFolder_lst.Find(delegate (TCWebAPI.TerioServiceFolder x) //指定されたフォルダがアクティブフォルダに存在しないか確認 
             { return x.Name.Replace("\\", "/").ToLower() == fol_path.ToLower(); }) == null)
            && IsExistsFolderInTrashBox(ProjectID, fol_path).RetCode != 906)//指定されたフォルダがゴミ箱に存在しないか確認 
        {
            bLoop = false;//存在しない場合はfalseを記録
        }

        return bLoop;
    }

    #endregion

    #region WebAPI

    /// <summary>
    /// 20140415
    /// 指定されたフォルダに紐づく、自身と配下のフォルダとファイルの情報を参照する処理
    /// </summary>
    /// <param name="ProjectID"></param>
    /// <param name="FolderID"></param>
    /// <param name="retTSFolder_lst"></param>
    /// <returns></returns>
    public static bool GetAPI_SearchFolder(String ProjectID, String FolderID, WebAPI.TerioFolder.WithRawData withRawData, ref List<TCWebAPI.TerioServiceFolder> retTSFolder_lst, ref String E_MSG)
    {
        // The API call fills retTSFolder_lst with the folder and its subtree. E_MSG is written
        // only on error: 908 and 909 get the resource messages, and any other code gets the API's
        // ErrorStr.
        Boolean rtnbool = false;
        TCWebAPI.WebApiRetern apiRet = _WebApi.SearchFolder(ProjectID, FolderID, withRawData, retTSFolder_lst);
        if (apiRet.NoError())
        {
            rtnbool = true;
        }
        else
        {
            switch (apiRet.RetCode)
            {
                case 908: E_MSG = DalroVik.Properties.Resources.msg_MovedTrash2; break; //移動先フォルダが既にゴミ箱に移動しています。最新の情報に更新するために画面の更新を行ってください。
                case 909: E_MSG = DalroVik.Properties.Resources.msg_FileDeleted2; break; //該当するフォルダがありません。
                default: E_MSG = apiRet.ErrorStr; break;
            }

        }
        return rtnbool;
    }

    /// <summary>
    /// 20140415
    /// 指定されたIDのフォルダを削除する
    /// 
    /// 
    /// 
    /// 追加作業 20200218
    /// </summary>
    /// <param name="ProjectID"></param>
    /// <param name="DelFolderID"></param>
    /// <returns></returns>
    public static bool GetAPI_DeleteFolder(String ProjectID, String DelFolderID, ref List<TCWebAPI.TerioServiceFolder> retTSFolder_lst, ref String E_MSG, bool delFlg)
    {
        // Thin wrapper: true on NoError, otherwise E_MSG receives ErrorStr. delFlg and the result
        // list go straight to the API.
        Boolean rtnbool = false;
        TCWebAPI.WebApiRetern apiRet = _WebApi.DeleteFolder(ProjectID, DelFolderID, retTSFolder_lst, delFlg);
        if (apiRet.NoError())
        {
            rtnbool = true;
        }
        else
        {
            E_MSG = apiRet.ErrorStr;
        }
        return rtnbool;
    }

    /// <summary>
    /// 20140611
    /// 指定されたIDのフォルダを複製して別の指定されたフォルダへ移動する処理
    /// </summary>
    /// <param name="ProjectID"></param>
    /// <param name="fromFolderID"></param>
    /// <param name="destFolderPath"></param>
    /// <param name="retTSFolder_lst"></param>
    /// <returns></returns>
    public static bool GetAPI_MoveFolder(String ProjectID, String fromFolderID, String destFolderPath, ref List<TCWebAPI.TerioServiceFolder> retTSFolder_lst, ref String E_MSG, String fromFolderName = null, string fromFolderKana = null)
    {
        Boolean rtnbool = false;

        //20190918 リファクタリング対応（共有フォルダから別のフォルダ配下に移動しようとした時、リスト更新に失敗する不具合対応）
        string Common_Folder_nm = DalroVik.Properties.Resources.commonFolder;
        // The shared-folder name from the resources is used as a regex pattern anchored at the
        // start, so only a leading occurrence is replaced by ReplaceStringForSharedFolder. The
        // name is inserted into the pattern as is, so regex metacharacters in it act as pattern
        // syntax. GetFolder_lst maps the replacement back for display.
        destFolderPath = Regex.Replace(destFolderPath, "^" + Common_Folder_nm, ReplaceStringForSharedFolder);
        // An empty string is passed as the fourth argument. The optional old name and Kana go
        // through unchanged and are null when omitted.
        TCWebAPI.WebApiRetern apiRet = _WebApi.MoveFolder(ProjectID, fromFolderID, destFolderPath, "", retTSFolder_lst, fromFolderName, fromFolderKana);
        if (apiRet.NoError())
        {
            rtnbool = true;
        }
        else
        {
            E_MSG = apiRet.ErrorStr;
        }
        return rtnbool;
    }

    /// <summary>
    /// 20140617
    /// 指定されたパスと複製元のフォルダ名で新しいフォルダを指定されたフォルダID配下に複製する
    /// </summary>
    /// <param name="ProjectID"></param>
    /// <param name="fromFolderID"></param>
    /// <param name="destFolderPath"></param>
    /// <param name="retTSFolder_lst"></param>
    /// <returns></returns>
    public static bool GetAPI_CopyFolder(String ProjectID, String fromFolderID, String destFolderPath, ref List<TCWebAPI.TerioServiceFolder> retTSFolder_lst, ref String E_MSG)
    {
        Boolean rtnbool = false;

        // Same wrapper pattern: an empty string as the fourth argument, true on NoError, otherwise
        // E_MSG receives ErrorStr.
        TCWebAPI.WebApiRetern apiRet = _WebApi.CopyFolder(ProjectID, fromFolderID, destFolderPath, "", retTSFolder_lst);
        if (apiRet.NoError())
        {
            rtnbool = true;
        }
        else
        {
            E_MSG = apiRet.ErrorStr;
        }
        return rtnbool;
    }

    /// <summary>
    /// 変換ログを取得
    /// </summary>
    /// <param name="ProjectID"></param>
    /// <param name="FileID"></param>
    /// <param name="FolderID"></param>
    /// <param name="GroupID"></param>
    /// <param name="OrgName"></param>
    /// <param name="rootDir"></param>
    /// <param name="LogNM_lst"></param>
    /// <returns></returns>
    public static bool GetAPI_ConvertLog(String ProjectID, String FileID, String FolderID, String GroupID, String OrgName, String rootDir, ref List<string> LogNM_lst)
    {
        bool rtnbool = false;
        // Any API error is reduced to false with no message. LogNM_lst receives the names the API
        // reports.
        if (_WebApi.GetConvertLog(ProjectID, FileID, FolderID, GroupID, OrgName, rootDir, LogNM_lst).NoError())
            rtnbool = true;
        return rtnbool;
    }

    /// <summary>
    /// 変換ログが存在すれば、取得して保存
    /// </summary>
    /// <param name="ProjectID"></param>
    /// <param name="FileID"></param>
    /// <param name="GroupID"></param>
    /// <param name="rootDir"></param>
    /// <param name="LogFile"></param>
    /// <returns></returns>
    public static bool Set_ConvertLog(String ProjectID, String FileID, String GroupID, String rootDir, ref String LogFile)
    {
        // Returns true on every path except a failed API call; LogFile gets a path under rootDir
        // or stays empty.
        bool rtnbool = false;
        //ローカルを確認
        string tmp_LogFile = rootDir + "\\" + FileID + ".log";
        // The API is asked only when the local "<rootDir>\<FileID>.log" is missing, FileID and
        // GroupID are given and rootDir exists. In every other case the method returns true with
        // LogFile set to that local path, even if the file does not exist.
        if (!System.IO.File.Exists(tmp_LogFile) && !string.IsNullOrEmpty(FileID) && !string.IsNullOrEmpty(GroupID) && System.IO.Directory.Exists(rootDir))
        {
            //APIでリストを取得
            List<String> LogNM_lst = new List<String>();
            if (GetAPI_ConvertLog(ProjectID, FileID, null, GroupID, null, rootDir, ref LogNM_lst))
            {
                rtnbool = true;
                // LogFile becomes the first reported name under rootDir. An empty list still
                // returns true and leaves LogFile as the caller passed it.
                if (LogNM_lst.Count > 0)
                {
                    LogFile = rootDir + "\\" + LogNM_lst[0];
                }
            }
            else
            {
                // On a failed API call LogFile is emptied and false is returned.
                rtnbool = false;
                LogFile = "";
            }
        }
        else
        {
            rtnbool = true;
            LogFile = tmp_LogFile;
        }
        return rtnbool;
    }
    #endregion

    #region ローカル情報移動
    /// <summary>
    /// 20140415
    /// 指定されたプロジェクトIDを返却する処理
    /// </summary>
    /// <returns></returns>
    public static String GetProjectID()
    {
        String ret = "";
        // Gives "" when no project is loaded, so callers never receive null from here.
        if (!string.IsNullOrEmpty(localProject.ProID))
        {
            ret = localProject.ProID;
        }
        return ret;
    }

    /// <summary>
    /// 20140415
    /// 指定されたプロジェクトIDに紐づくフォルダリストを返却する処理
    /// </summary>
    /// <returns></returns>
    public static List<WebAPI.TerioFolder> GetFolder_lst()
    {
        // Stays a new empty list when no project is loaded.
        List<WebAPI.TerioFolder> retFolder_lst = new List<WebAPI.TerioFolder>();
        if (!string.IsNullOrEmpty(localProject.ProID))
        {
            // Returns the cached list itself, not a copy. The renaming below therefore changes the
            // names held in localProject.TFolder_lst.
            retFolder_lst = localProject.TFolder_lst;

            //20190918 リファクタリング対応（共有フォルダ名を変更すると変更したフォルダ名をリストに持っていて検索できない モード切り替えを行うとフォルダ表示が更新される）
            string Common_Folder_nm = DalroVik.Properties.Resources.commonFolder;
            for (int i = 0; i < retFolder_lst.Count(); i++)
            {
                string target = retFolder_lst[i].Name;
                // Turns a leading ReplaceStringForSharedFolder back into the resource folder name.
                // This reverses the mapping done in GetAPI_MoveFolder, and names that do not start
                // with it are left unchanged.
                retFolder_lst[i].Name = Regex.Replace(target, "^" + ReplaceStringForSharedFolder, Common_Folder_nm);
            }
        }
        return retFolder_lst;
    }

    /// <summary>
    /// 20140415
    /// 指定されたプロジェクトIDに紐づくグループリストを返却する処理
    /// </summary>
    /// <returns></returns>
    public static List<WebAPI.TerioGroup> GetGroup_lst()
    {
        List<WebAPI.TerioGroup> retGroup_lst = new List<WebAPI.TerioGroup>();
        if (!string.IsNullOrEmpty(localProject.ProID))
        {
            // Returns the cached group list itself; with no project ID, the caller gets a new
            // empty list instead.
            retGroup_lst = localProject.TGroup_lst;
        }
        return retGroup_lst;
    }

    #endregion
}
