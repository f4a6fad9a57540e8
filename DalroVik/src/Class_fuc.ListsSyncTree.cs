/*
 * Builds lists, checks, search results and a Windows Forms tree from the in-memory localProject,
 * whose folder list (TFolder_lst) and per-folder file lists (FolTUFile_lst) are shared by every
 * method here. The sync methods compare localProject with a freshly fetched project (newProjects)
 * and record folder-level changes as SyncupdateFolder items. They also trim the shared waitfile
 * upload queue and requeue whatever is still unconfirmed, and only then copy the fetched project
 * over localProject. Most methods first test localProject.ProID and hand back an empty result when
 * it is null or empty. Tree building starts in Get_TreeNode_Cloud, which sends slash-separated
 * folder names through Get_subTreeNode_Cloud and the recursive merge in sub_treeAdd.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WebAPI;
using CloudClass;
using TCWebAPI;


internal partial class Class_fuc
{
    /// <summary>
    /// プロジェクトフォルダ群をリストに格納する／フォルダダイアログ表示に使用
    /// FolTUFile_lstを使用
    /// </summary>
    /// <returns></returns>
    public static List<TerioFolder> GetFolder_exFile_lst()
    {
        // Folders come back in TFolder_lst order, and a folder is kept only when FolTUFile_lst has
        // an entry with its Id that holds at least one file. A folder with no file-list entry, or
        // with an empty one, is left out; with no open project the list is empty.
        List<TerioFolder> retFol_lst = new List<TerioFolder>();
        if (!string.IsNullOrEmpty(localProject.ProID))
        {
            foreach (TerioFolder TFol in localProject.TFolder_lst)
            {
                // FindIndex gives -1 when no file list has this folder's ID, which the next check
                // filters out. If several entries share the ID, only the first is looked at.
                int Fol_idx = localProject.FolTUFile_lst.FindIndex(
                    delegate(FolTUFile x) { return (x.FolID == TFol.Id); }
                );
                if (Fol_idx >= 0)
                {
                    if (localProject.FolTUFile_lst[Fol_idx].TUFile_lst.Count > 0)
                    {
                        retFol_lst.Add(TFol);
                    }
                }
            }
        }
        return retFol_lst;
    }

    /// <summary>
    /// フォルダー内：ファイル一覧／リストに使用
    /// FolTUFile_lstを使用
    /// </summary>
    /// <param name="folderID"></param>
    /// <returns></returns>
    public static List<TerioUserFile> GetFile_lst(string folderID)
    {
        // With a folder ID the result is a new list holding that folder's files, or an empty list
        // for an unknown ID. With a null or empty ID the files come from
        // ApplicationData.Instance.CloneDocumentList rather than from FolTUFile_lst.
        List<TerioUserFile> Tuser_lst = new List<TerioUserFile>();
        if (!string.IsNullOrEmpty(localProject.ProID))
        {
            if (!string.IsNullOrEmpty(folderID))
            {
                FolTUFile resultFile = localProject.FolTUFile_lst.Find(
                    delegate(FolTUFile x) { return (x.FolID == folderID); }
                );
                if (resultFile != null)
                {
                    // AddRange copies the references into a new list, so callers can add or remove
                    // entries without changing FolTUFile_lst. The TerioUserFile objects themselves
                    // are still shared.
                    Tuser_lst.AddRange(resultFile.TUFile_lst);
                }
            }
            else
            {
                Tuser_lst = DalroVik.ApplicationData.Instance.CloneDocumentList();
            }
        }

        return Tuser_lst;
    }

    #region マニュアル検出対応 _20181013

    /// <summary>
    /// Works like GetRawDataList with the IsRawData test turned around: it keeps only files whose
    /// IsRawData is false. Together the two methods split a folder's files, or all files when the
    /// ID is empty, into two lists that share no file.
    /// </summary>
    public static List<TerioUserFile> GetDocumentList(string folderID)
    {
        List<TerioUserFile> Tuser_lst = new List<TerioUserFile>();
        if (!string.IsNullOrEmpty(localProject.ProID))
        {
            if (!string.IsNullOrEmpty(folderID))
            {
                FolTUFile resultFile = localProject.FolTUFile_lst.Find(
                    delegate (FolTUFile x) { return (x.FolID == folderID); }
                );
                if (resultFile != null)
                {
                    foreach (var file in resultFile.TUFile_lst)
                    {
                        if (file.IsRawData == false)
                        {
                            Tuser_lst.Add(file);
                        }
                    }
                }
            }
            else
            {
                // The empty-ID branch walks every FolTUFile entry in list order, so the files come
                // out grouped by folder. A file listed under two entries appears twice.
                foreach (var folder in localProject.FolTUFile_lst)
                {
                    foreach (var file in folder.TUFile_lst)
                    {
                        if (file.IsRawData == false)
                        {
                            Tuser_lst.Add(file);
                        }
                    }
                }
            }
        }

        return Tuser_lst;
    }

    /// <summary>
    /// Same walk as GetDocumentList, but it keeps only files whose IsRawData is true. An unknown
    /// folder ID or a closed project gives an empty list.
    /// </summary>
    public static List<TerioUserFile> GetRawDataList(string folderID)
    {
        List<TerioUserFile> Tuser_lst = new List<TerioUserFile>();
        if (!string.IsNullOrEmpty(localProject.ProID))
        {
            if (!string.IsNullOrEmpty(folderID))
            {
                FolTUFile resultFile = localProject.FolTUFile_lst.Find(
                    delegate (FolTUFile x) { return (x.FolID == folderID); }
                );
                if (resultFile != null)
                {
                    foreach (var file in resultFile.TUFile_lst)
                    {
                        if (file.IsRawData == true)
                        {
                            Tuser_lst.Add(file);
                        }
                    }
                }
            }
            else
            {
                foreach (var folder in localProject.FolTUFile_lst)
                {
                    foreach (var file in folder.TUFile_lst)
                    {
                        if (file.IsRawData == true)
                        {
                            Tuser_lst.Add(file);
                        }
                    }
                }
            }
        }

        return Tuser_lst;
    }

    #endregion

    /// <summary>
    /// projetcファイルすべてをリストに格納する
    /// </summary>
    /// <returns></returns>
    /// <remarks>保存して閉じる（テンプレート登録のため）</remarks>
    public static List<TerioUserFile> GetFilelocalProject()
    {
        // Flattens every per-folder list into one new list in FolTUFile_lst order. SeachFileInfo
        // uses it as its search pool, and HitFileInfo removes hits from the pool it is given, so
        // the copy keeps those removals away from FolTUFile_lst.
        List<TerioUserFile> Tuser_lst = new List<TerioUserFile>();
        if (!string.IsNullOrEmpty(localProject.ProID))
        {
            foreach (FolTUFile FTUFile in localProject.FolTUFile_lst)
            {
                Tuser_lst.AddRange(FTUFile.TUFile_lst);
            }
        }
        return Tuser_lst;
    }


    /// <summary>
    /// ドロップしたフォルダリストを作成する
    /// </summary>
    /// <param name="folderpath"></param>
    /// <param name="tmpPath"></param>
    /// <returns></returns>
    public static string GetFolder_dropLst(string folderpath, string tmpPath)
    {
        // Maps a dropped project folder to a path under tmpPath by cutting off the folder's parent
        // part. Example: "A\B\C" gives topPath "A/B/" and folderpath "A/B/C", and if a TFolder
        // named "A/B/C" exists, the result is tmpPath + "\C". A single-level "A" has an empty
        // parent, so the result is tmpPath + "\A". If no folder matches, the result is "".
        string retStr = "";
        string topPath = Path.GetDirectoryName(folderpath);
        if (!string.IsNullOrEmpty(topPath))
        {
            // The trailing slash makes Remove at the end strip the separator along with the
            // parent, so the result does not start with '/'.
            topPath = topPath.Replace("\\", "/") + "/";
        }
        // TFolder names use '/', so the backslashes are converted before the exact name lookup.
        folderpath = folderpath.Replace("\\", "/");
        TerioFolder tFol = localProject.TFolder_lst.Find(
            delegate(TerioFolder x) { return (x.Name == folderpath); }
        );
        if (tFol != null)
        {
            retStr = tmpPath + "\\" + tFol.Name.Remove(0, topPath.Length).Replace("/", "\\");
        }

        return retStr;
    }

    // ADD 2013/12/3 <-------
    /// <summary>
    /// 移動先フォルダと移動されるフォルダ内のフォルダ名が重複するかをチェック
    /// </summary>
    /// <param name="destFolID"></param>
    /// <param name="FolderID_lst"></param>
    public static bool Check_SameNMFolder(string destFolID, List<string> FolderID_lst)
    {
        // For each moved folder, builds the path it would take under the destination (destination
        // name + "/" + last segment). Example: destination "P/Out" and moved "P/In/Draw" give
        // "P/Out/Draw". When a folder with that exact name already exists, the moved folder's
        // files are checked against it. The method returns true on the first file-name clash; a
        // folder-name match alone is not a clash.
        bool retBool = false;
        List<TerioFolder> TFol_lst = localProject.TFolder_lst;
        //-- 移動先フォルダ
        TerioFolder destTFol = TFol_lst.Find(
            delegate(TerioFolder x) { return (x.Id == destFolID); }
        );
        if (destTFol != null)
        {
            //-- 移動されるフォルダ
            foreach (string fromFolID in FolderID_lst)
            {
                TerioFolder fromTFol = TFol_lst.Find(
                    delegate(TerioFolder x) { return (x.Id == fromFolID); }
                );
                //存在チェック
                if (fromTFol != null)
                {
                    // On Windows, Path.GetFileName treats '/' as a separator too, so this yields
                    // the last segment of the slash-separated folder name.
                    string nm = Path.GetFileName(fromTFol.Name);
                    string searchPath = destTFol.Name + "/" + nm;

                    //検索
                    TerioFolder searchTFol = TFol_lst.Find(
                        delegate(TerioFolder x) { return (x.Name == searchPath); }
                    );
                    if (searchTFol != null)
                    {
                        List<string> searchFileID_lst = new List<string>();
                        FolTUFile findFol_TUFile = localProject.FolTUFile_lst.Find(
                            delegate(FolTUFile x) { return (x.FolID == fromFolID); }
                        );
                        if (findFol_TUFile != null)
                        {
                            foreach (TerioUserFile tmpTUFile in findFol_TUFile.TUFile_lst)
                            {
                                searchFileID_lst.Add(tmpTUFile.FileId);
                            }
                        }
                        // A moved folder with no files cannot clash with anything, so the file
                        // check is skipped.
                        if (searchFileID_lst.Count > 0)
                        {
                            if (Check_SameNMFile(searchTFol.Id, fromFolID, searchFileID_lst))
                            {
                                retBool = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
        return retBool;
    }

    /// <summary>
    /// 移動するフォルダ内の移動するファイルとファイル名が重複するかをチェック
    /// </summary>
    /// <param name="destFolID"></param>
    /// <param name="fromFolID"></param>
    /// <param name="FileID_lst"></param>
    public static bool Check_SameNMFile(string destFolID, string fromFolID, List<string> FileID_lst)
    {
        // Picks the destination and source file lists from FolTUFile_lst. If several entries share
        // an ID, the last non-empty one wins. For each listed file ID found in the source folder,
        // it looks for a destination file with the same OrgFileName and returns true on the first
        // one. It returns false when either folder is empty or when none of the IDs is in the
        // source.
        bool retBool = false;
        List<TerioUserFile> destTUFile_lst = new List<TerioUserFile>();
        List<TerioUserFile> fromTUFile_lst = new List<TerioUserFile>();

        List<FolTUFile> currFolTFile_lst = localProject.FolTUFile_lst;
        foreach (FolTUFile tmpTUFile in currFolTFile_lst)
        {
            // Entries with no files are skipped, so an empty folder leaves its list as the new
            // empty default, and the check below then gives false.
            if (tmpTUFile.TUFile_lst.Count > 0)
            {
                if (tmpTUFile.FolID == destFolID)
                {
                    destTUFile_lst = tmpTUFile.TUFile_lst;
                }
                if (tmpTUFile.FolID == fromFolID)
                {
                    fromTUFile_lst = tmpTUFile.TUFile_lst;
                }
            }
        }

        if (destTUFile_lst.Count > 0 && fromTUFile_lst.Count > 0)
        {
            foreach (string fid in FileID_lst)
            {
                //移動対象FileID
                TerioUserFile tuf = fromTUFile_lst.Find(
                    delegate(TerioUserFile x) { return (x.FileId == fid); }
                );
                if (tuf != null)
                {
                    //存在チェック
                    TerioUserFile searchTerioUserFile = destTUFile_lst.Find(
                        delegate(TerioUserFile x) { return (x.OrgFileName.ToLower() == tuf.OrgFileName.ToLower()); }
                    );
                    // Both names go through ToLower, so "Plan.PDF" and "plan.pdf" count as the
                    // same name.
                    if (searchTerioUserFile != null)
                    {
                        retBool = true;
                        break;
                    }
                }
            }
        }
        return retBool;
    }
    // Add 2013/12/3 ------->

    // add 2013/06/20 sync *****
    /// <summary>
    /// ローカルプロジェクトとネット上にあるプロジェクトにパスが存在してない場合
    /// waitfile_lstに新規ファイルリストを作成する
    /// </summary>
    /// <param name="waitFile_lst"></param>
    public static void syncProjectFiles(ref List<waitfile> waitFile_lst)
    {
        lock (new object())
        {
            // Removes from waitFile_lst every entry whose file is already in the local project. An
            // entry matches when the directory of its treeFilePath ('\' turned into '/') equals a
            // folder's FolPath and its file name equals one of that folder's OrgFileName values.
            // Example: with folder "P/Docs" holding a.pdf, the entry "P/Docs/a.pdf" is dropped and
            // "P/Docs/b.pdf" stays. Both lists are sorted first, and that sort reorders
            // localProject.FolTUFile_lst for every other method as well.
            if (!string.IsNullOrEmpty(localProject.ProID))
            {
                if (waitFile_lst.Count > 0)
                {
                    //並び替え
                    waitFile_lst.Sort(
                        delegate (waitfile x, waitfile y)
                        {
                            return (x.treeFilePath.CompareTo(y.treeFilePath));
                        }
                    );
                    localProject.FolTUFile_lst.Sort(
                        delegate (FolTUFile x, FolTUFile y)
                        {
                            return (x.FolPath.CompareTo(y.FolPath));
                        }
                    );
                    foreach (var fTUFile in localProject.FolTUFile_lst)
                    {
                        // Converting backslashes here and in each entry's directory lets paths
                        // written with either separator compare equal.
                        string treePath = fTUFile.FolPath.Replace(("\\"), ("/"));
                        //waitFile内に該当するフォルダが存在
                        List<waitfile> sameFol_lst = waitFile_lst.FindAll(
                            delegate (waitfile x)
                            {
                                // GetDirectoryName of a bare file name is "", so such an entry can
                                // only match a folder whose FolPath is empty.
                                string dirName = Path.GetDirectoryName(x.treeFilePath).Replace(("\\"), ("/"));
                                return (dirName == treePath);
                            }
                        );
                        // This folder's entries are taken out of the queue, filtered by file name,
                        // and the survivors are appended at the end. After the loop the queue is
                        // therefore no longer in path order.
                        if (sameFol_lst.Count > 0)
                        {
                            //一旦削除
                            waitFile_lst.RemoveAll(
                                delegate (waitfile x)
                                {
                                    string dirName = Path.GetDirectoryName(x.treeFilePath).Replace(("\\"), ("/"));
                                    return (dirName == treePath);
                                }
                            );
                            //該当するファイルを削除
                            foreach (TerioUserFile userfile in fTUFile.TUFile_lst)
                            {
                                sameFol_lst.RemoveAll(
                                    delegate (waitfile x)
                                    {
                                        // This is an exact, case-sensitive comparison, unlike the
                                        // ToLower match in Check_SameNMFile.
                                        return (Path.GetFileName(x.treeFilePath) == userfile.OrgFileName);
                                    }
                                );
                            }
                            //削除して残っている同一フォルダ内waitfileを戻す
                            foreach (waitfile wfile in sameFol_lst)
                            {
                                waitFile_lst.Add(wfile);
                            }
                        }
                    }
                }
            }
            else
            {
                // With no open project, the caller's variable is pointed at a new empty list,
                // because the parameter is passed by ref. The old list object is left as it was.
                waitFile_lst = new List<waitfile>();
            }
        }
    }

    /// <summary>
    /// ローカルプロジェクトとネット上にあるプロジェクトに変更があるかを調べ
    /// 変更があればリストを作成する
    /// </summary>
    /// <param name="retList"></param>
    /// <param name="wfile_lst"></param>
    /// <param name="handle_lst"></param>
    /// <returns>結果／通信不具合／接続不具合など</returns>
    public static WebApiRetern SeachUpdate_info(
        List<SyncupdateFolder> retList
        , List<waitfile> wfile_lst
        , List<int> handle_lst
        , LocalProjects newProjects
        , string rootFolder
        , ref bool upstate_change
        , ref string E_MSG)
    {
        // Steps in order: the return of Set_ConvertStaut becomes upstate_change, then Set_Async
        // runs, then GetAPI_SelectProject fetches the server project into newProjects. A null or
        // failed result is returned before localProject is replaced. Otherwise folders only on the
        // server give FolderAdd, folders only local give FolderDelete, and folders in both get
        // file checks. Finally newProjects is copied over localProject, so the next call compares
        // against this snapshot. If the fetched ProID is empty, nothing is listed but the copy
        // still happens.
        WebApiRetern retVal = null;
        if (!string.IsNullOrEmpty(localProject.ProID))
        {
            //ステータスが変化したか
            upstate_change = Set_ConvertStaut(ref wfile_lst);
            //アップロードクラスのキャンセルと終了    
            Set_Async(localProject.ProID, ref handle_lst, ref wfile_lst);

            // newProjects is passed by ref, so the comparison and the final CopyTo use whatever
            // object this call leaves in it.
            retVal = GetAPI_SelectProject(localProject.ProID, ref newProjects, ref E_MSG, true);

            localProject.Check();
            // On this early return the wait queue has already been processed by the two calls
            // above, but localProject still holds its old folder and file lists.
            if ((retVal == null) || (!retVal.NoError()))
            {
                return retVal;
            }
            // null以外だけチェック
            if (!string.IsNullOrEmpty(newProjects.ProID))
            {
                //フォルダ単位でチェック　フォルダが追加削除されていないか新規のチェック
                foreach (TerioFolder folder in newProjects.TFolder_lst)
                {
                    //新規のフォルダがあるか
                    if (localProject.TFolder_lst.Find(
                            delegate(TerioFolder x) { return (x.Id == folder.Id); }) == null)
                    {
                        //新しくフォルダが追加された
                        SyncupdateFolder item = new SyncupdateFolder();
                        item.FolderID = folder.Id;
                        item.FolderPath = folder.Name;
                        item.FolderState = SyncFileState.FolderAdd;
                        retList.Add(item);
                    }
                }
                //削除されたフォルダを検索
                foreach (TerioFolder folder in localProject.TFolder_lst)
                {
                    //削除されたかの検索
                    if (newProjects.TFolder_lst.Find(
                            delegate(TerioFolder x) { return (x.Id == folder.Id); }) == null)
                    {
                        //フォルダが削除された
                        SyncupdateFolder item = new SyncupdateFolder();
                        item.FolderID = folder.Id;
                        item.FolderPath = folder.Name;
                        item.FolderState = SyncFileState.FolderDelete;
                        retList.Add(item);
                    }
                    else
                    {
                        //フォルダの検索
                        TerioFolder newfolder = newProjects.TFolder_lst.Find(
                            delegate(TerioFolder x) { return (x.Id == folder.Id); });
                        if (newfolder != null)
                        {
                            string searchFolderID = folder.Id;
                            string folderPath = folder.Name;
                            //--local
                            FolTUFile findlocal_FolTUFile = localProject.FolTUFile_lst.Find(
                                delegate(FolTUFile x) { return (x.FolID == searchFolderID); }
                            );
                            //--net
                            FolTUFile find_FolTUFile = newProjects.FolTUFile_lst.Find(
                                delegate(FolTUFile x) { return (x.FolID == searchFolderID); }
                            );
                            // When the folder's UpDate is unchanged, or the local value is empty,
                            // the files are compared one by one. Otherwise only the queue is
                            // checked, in the else branch. Example: local UpDate "x" and server
                            // "y" lead straight to that branch, which gives FileUpdateOK or
                            // FolderUpdate.
                            if (folder.UpDate == newfolder.UpDate || string.IsNullOrEmpty(folder.UpDate))
                            {
                                if (find_FolTUFile != null)
                                {
                                    //--net
                                    if (findlocal_FolTUFile != null)
                                    {
                                        foreach (TerioUserFile TUFile in find_FolTUFile.TUFile_lst)
                                        {
                                            TerioUserFile findTUFile = findlocal_FolTUFile.TUFile_lst.Find(
                                                delegate(TerioUserFile x) { return (x.FileId == TUFile.FileId); }
                                            );
                                            if (findTUFile == null)
                                            {
                                                // The first server file that is missing locally runs
                                                // update_waitFile over the whole folder. If the
                                                // queue got shorter, queued uploads matched server
                                                // files and the state is FileUpdateOK; otherwise it
                                                // is FileAdd. The break means this loop adds at most
                                                // one entry per folder.
                                                int wfile_Cnt = wfile_lst.Count;
                                                if (find_FolTUFile != null)
                                                {
                                                    update_waitFile(find_FolTUFile.TUFile_lst, searchFolderID, ref wfile_lst);
                                                }
                                                SyncupdateFolder folderItem = new SyncupdateFolder();
                                                folderItem.FolderID = searchFolderID;
                                                folderItem.FolderPath = folderPath;
                                                if (wfile_Cnt != wfile_lst.Count)
                                                {
                                                    folderItem.FolderState = SyncFileState.FileUpdateOK;
                                                    retList.Add(folderItem);
                                                }
                                                else
                                                {
                                                    folderItem.FolderState = SyncFileState.FileAdd;
                                                    retList.Add(folderItem);
                                                }
                                                break;
                                            }
                                            else
                                            {
                                                //wfile_lstに同一情報があったので削除する
                                                waitfile wfile = wfile_lst.Find(
                                                    delegate (waitfile x) { return (Path.GetFileName(x.treeFilePath) == findTUFile.OrgFileName && x.FolID == findTUFile.FolderId); }
                                                );
                                                // The server file is already in the local list, so
                                                // the first queue entry with the same file name and
                                                // folder ID is dropped and is not uploaded again.
                                                if (wfile != null)
                                                {
                                                    wfile_lst.Remove(wfile);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The server has a file list for this folder and the local
                                        // project has none. An entry is added only when
                                        // update_waitFile shortened the queue; no FileAdd is
                                        // reported here.
                                        int wfile_Cnt = wfile_lst.Count;
                                        if (find_FolTUFile != null)
                                        {
                                            update_waitFile(find_FolTUFile.TUFile_lst, searchFolderID, ref wfile_lst);
                                        }
                                        SyncupdateFolder folderItem = new SyncupdateFolder();
                                        folderItem.FolderID = searchFolderID;
                                        folderItem.FolderPath = folderPath;
                                        if (wfile_Cnt != wfile_lst.Count)
                                        {
                                            folderItem.FolderState = SyncFileState.FileUpdateOK;
                                            retList.Add(folderItem);
                                        }
                                    }
                                }
                                //--local
                                if (findlocal_FolTUFile != null)
                                {
                                    // Second pass, over local files. The first file whose
                                    // AnnotTimestamp differs from the server gives FileUpdate, and
                                    // the first file missing on the server gives FileDelete.
                                    // Either one ends the loop, so a folder can get one entry from
                                    // each pass.
                                    foreach (TerioUserFile loTUFile in findlocal_FolTUFile.TUFile_lst)
                                    {
                                        // A folder that exists locally but has no file list on the
                                        // server is treated as having no files there.
                                        TerioUserFile findTUfile = find_FolTUFile == null ? null : find_FolTUFile.TUFile_lst.Find(
                                            delegate(TerioUserFile x) { return (x.FileId == loTUFile.FileId); }
                                        );
                                        //netにあればAnnotTimestampが異なる場合
                                        if (findTUfile != null)
                                        {
                                            // Example: local AnnotTimestamp "A1" against server
                                            // "A2" marks the folder FileUpdate. Equal values let
                                            // the loop go on to the next file.
                                            if (loTUFile.AnnotTimestamp != findTUfile.AnnotTimestamp)
                                            {
                                                //アップデートされている（アップロードする）
                                                SyncupdateFolder folderItem = new SyncupdateFolder();
                                                folderItem.FolderID = searchFolderID;
                                                folderItem.FolderPath = folderPath;
                                                folderItem.FolderState = SyncFileState.FileUpdate;
                                                retList.Add(folderItem);
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            //ネット上からデータが削除されていた
                                            SyncupdateFolder folderItem = new SyncupdateFolder();
                                            folderItem.FolderID = searchFolderID;
                                            folderItem.FolderPath = folderPath;
                                            folderItem.FolderState = SyncFileState.FileDelete;
                                            retList.Add(folderItem);
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //--ファイルの有無だけ確認
                                int wfile_Cnt = wfile_lst.Count;
                                if (find_FolTUFile != null)
                                {
                                    update_waitFile(find_FolTUFile.TUFile_lst, searchFolderID, ref wfile_lst);
                                }
                                SyncupdateFolder folderItem = new SyncupdateFolder();
                                folderItem.FolderID = searchFolderID;
                                folderItem.FolderPath = folderPath;
                                // If update_waitFile shrank the queue, some queued uploads now
                                // appear on the server and the folder is FileUpdateOK. Otherwise
                                // it is FolderUpdate; either way exactly one entry is added for
                                // the folder.
                                if (wfile_Cnt != wfile_lst.Count)
                                {
                                    folderItem.FolderState = SyncFileState.FileUpdateOK;
                                }
                                else
                                {
                                    folderItem.FolderState = SyncFileState.FolderUpdate;
                                }

                                retList.Add(folderItem);
                            }
                        }
                    }
                }
            }
            //--------------
            //現状のプロジェクト情報を更新し、最新のプロジェクト情報に変更する
            newProjects.CopyTo(localProject);
        }
        else
        {
            // With no open project the message is cleared and retVal stays null, so callers get
            // null rather than a WebApiRetern.
            E_MSG = "";
        }

        return retVal;
    }
    // add 2013/06/20 sync =====
    /// <summary>
    /// リストを更新する
    /// </summary>
    /// <param name="newTUFile_lst"></param>
    /// <param name="Fol_ID"></param>
    /// <param name="wfile_lst"></param>
    public static void update_waitFile(List<TerioUserFile> newTUFile_lst, string Fol_ID, ref List<waitfile> wfile_lst)
    {
        lock (new object())
        {
            // Takes every queue entry with this FolID out of wfile_lst. Each entry whose file name
            // matches an OrgFileName in newTUFile_lst is dropped, and that server file is added to
            // the folder's local list; the rest go back to the end of the queue. Callers detect a
            // match by comparing the queue count before and after. Example: a.pdf and b.pdf are
            // queued and the server lists a.pdf, so a.pdf joins the local list and the count drops
            // from 2 to 1.
            List<waitfile> retsearch_lst = new List<waitfile>();
            List<waitfile> tmpwfile_lst = wfile_lst.FindAll(
                delegate(waitfile x) { return (x.FolID == Fol_ID); }); //同じフォルダを探す
            if (tmpwfile_lst.Count > 0)
            {
                wfile_lst.RemoveAll(
                    delegate(waitfile x) { return (x.FolID == Fol_ID); }); //一旦削除
                foreach (waitfile wf in tmpwfile_lst)
                {
                    TerioUserFile searchTUfile = newTUFile_lst.Find(
                        delegate(TerioUserFile x)
                        {
                            if (x.OrgFileName == Path.GetFileName(wf.treeFilePath))
                            {
                                return true;
                            }
                            return false;
                        }
                    );
                    //ファイルが存在している
                    if (searchTUfile != null)
                    {
                        //該当localプロジェクトが存在してるか
                        int skey = localProject.FolTUFile_lst.FindIndex(
                            delegate (FolTUFile x) { return (x.FolID == Fol_ID); }
                        );

                        // When the local project has no file list for the folder, the matched
                        // entry still leaves the queue, but nothing is added locally.
                        if (skey > -1)
                        {
                            localProject.FolTUFile_lst[skey].TUFile_lst.Add(searchTUfile); //localtufileを更新
                        }
                    }
                    else
                    {
                        retsearch_lst.Add(wf);
                    }

                }
                if (retsearch_lst.Count > 0)
                {
                    wfile_lst.AddRange(retsearch_lst);
                }
            }
        }
    }

    /// <summary>
    /// アップロードリストから該当するファイルが存在すれば 
    /// メインリストから除去してokリストに入れ替える
    /// </summary>
    /// <param name="WaitFile_lst"></param>
    /// <returns></returns>
    public static List<string> UPDATE_waitFile(ref List<waitfile> WaitFile_lst)
    {
        // Takes only the leading run of entries that share the first entry's FolID, so the queue
        // is expected to be grouped by folder. It then fetches that folder's server file list.
        // Entries whose ExistsFilePath name is listed go to ok_lst, and the rest move to the back.
        // Example: [F1:a, F1:b, F2:c] with a on the server returns ["a"] and leaves [F2:c, F1:b].
        // Repeated calls cycle through the folders.
        List<waitfile> ok_lst = new List<waitfile>();
        if (!string.IsNullOrEmpty(localProject.ProID))
        {
            List<waitfile> tmpWF_lst = new List<waitfile>();
            string tmpID = "";
            for (int i = 0; i < WaitFile_lst.Count; i++)
            {
                if (string.IsNullOrEmpty(tmpID))
                {
                    tmpID = WaitFile_lst[i].FolID;
                }
                if (tmpID == WaitFile_lst[i].FolID)
                {
                    tmpWF_lst.Add(WaitFile_lst[i]);
                }
                else
                {
                    break;
                }
            }
            //--一旦削除
            for (int i = 0; i < tmpWF_lst.Count; i++)
            {
                // Removing index 0 as many times as entries were collected works because the
                // collected entries are exactly the front of the list.
                WaitFile_lst.RemoveAt(0);
            }
            if (tmpWF_lst.Count > 0)
            {
                //fileInfo取得
                List<TerioUserFile> tuser_lst = new List<TerioUserFile>();
                string FileSKey = "";
                // tuser_lst is filled for the group's folder, and it is the only result used
                // below; FileSKey is not read afterwards.
                GetAPI_FileInfo(localProject.ProID, tmpWF_lst[0].FolID, tuser_lst, ref FileSKey);

                List<int> rem_key = new List<int>();
                for (int i = 0; i < tmpWF_lst.Count; i++)
                {
                    int seach_key = tuser_lst.FindIndex(
                        delegate (TerioUserFile x) { return (x.OrgFileName == Path.GetFileName(tmpWF_lst[i].ExistsFilePath)); }
                    );
                    //ファイルが存在している
                    if (seach_key >= 0)
                    {
                        ok_lst.Add(tmpWF_lst[i]);
                        rem_key.Add(i);
                    }
                }
                // The indices are sorted high to low so that each RemoveAt leaves the remaining
                // indices valid. Example: removing 2 then 0 from three items is safe, while
                // removing 0 first would shift the old item 2 to index 1.
                rem_key.Sort(
                    delegate(int x, int y)
                    {
                        return (y - x);
                    }
                );
                for (int i = 0; i < rem_key.Count; i++)
                {
                    tmpWF_lst.RemoveAt(rem_key[i]);
                }
                foreach (waitfile wf_itm in tmpWF_lst)
                {
                    WaitFile_lst.Add(wf_itm);
                }
            }
        }

        // added 20180319 start
        // for avoid garbage collector issue
        return upFile_lst(ok_lst);
        // added 20180319 end
    }

    // added 20180319 start
    // for avoid garbage collector issue  
    public static List<string> upFile_lst(List<waitfile> ok_lst)
    {
        // Turns each confirmed entry into the file-name part of its ExistsFilePath, in the same
        // order, for display or logging by the caller.
        List<string> retStr_lst = new List<string>();
        for (int i = 0; i < ok_lst.Count; i++)
        {
            retStr_lst.Add(Path.GetFileName(ok_lst[i].ExistsFilePath));
        }

        return retStr_lst;
    }
    // added 20180319 end


    /// <summary>
    /// fileInfoから検索する
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static List<Class_cls.Val_LViewFile> SeachFileInfo(string text, string userDir)
    {
        // Full-width spaces become ASCII spaces, and the text is trimmed and normalized, then
        // split into keywords. Each keyword filters the hits of the one before, so the result
        // holds the files whose names contain every keyword. Example: "plan 2" keeps names
        // containing "plan", then those also containing "2". Text made only of spaces passes the
        // first check, leaves no keywords, and returns every project file.
        List<Class_cls.Val_LViewFile> retValList = new List<Class_cls.Val_LViewFile>();
        if (!string.IsNullOrEmpty(text))
        {
            List<TerioUserFile> tmpTUFile_lst = GetFilelocalProject();
            List<TerioUserFile> retTUFile_lst = new List<TerioUserFile>();

            text = text.Replace("　", " ");
            text = text.Trim();

            text = Change_comparStr(text);

            string[] sKey_split = text.Split(' ');
            List<TerioUserFile> tmpsubFile_lst = tmpTUFile_lst;

            foreach (string val in sKey_split)
            {
                // Runs of spaces produce empty parts from Split, and these are skipped so they do
                // not count as keywords.
                if (!string.IsNullOrEmpty(val))
                {
                    // HitFileInfo removes the hits from the list passed in and returns them. The
                    // variable then points at the hits, so each keyword searches only what the
                    // earlier keywords matched.
                    tmpsubFile_lst = HitFileInfo(val, ref tmpsubFile_lst);
                }
            }
            retTUFile_lst.AddRange(tmpsubFile_lst);

            if (retTUFile_lst.Count > 0)
            {
                foreach (TerioUserFile TUFile in retTUFile_lst)
                {
                    // Every matched file is turned into a list-view item by Set_LViewFile, using
                    // userDir, in the order the search left them.
                    Class_cls.Val_LViewFile val = Set_LViewFile(TUFile, userDir);
                    retValList.Add(val);
                }
            }
        }
        return retValList;
    }

    /// <summary>
    /// 検索 orgFileNameはどちらとも半角で検索する
    /// </summary>
    /// <param name="val"></param>
    /// <param name="tmpFile_lst"></param>
    /// <returns></returns> 
    public static List<TerioUserFile> HitFileInfo(string val, ref List<TerioUserFile> tmpFile_lst)
    {
        // Both the file name and the keyword go through Change_comparStr, so case and
        // full-width/half-width differences are ignored, and Contains matches any substring. The
        // hits are also removed from tmpFile_lst, which is left holding the non-matching files.
        List<TerioUserFile> hFile_lst = new List<TerioUserFile>(); //返却値
        if (!string.IsNullOrEmpty(val))
        {
            hFile_lst = tmpFile_lst.FindAll(
                delegate(TerioUserFile x) { return (Change_comparStr(x.OrgFileName).Contains(Change_comparStr(val))); }
            );
            if (hFile_lst.Count > 0)
            {
                tmpFile_lst.RemoveAll(
                    delegate(TerioUserFile x)
                    {
                        return (Change_comparStr(x.OrgFileName).Contains(Change_comparStr(val)));
                    }
                );
            }
        }
        return hFile_lst;
    }
    // Add 2013/10/25 <------ ADD 2013/10/31 Not CompareMehtodOrdinal

    /// <summary>
    /// 半角・小文字で比較メソッドに合わせた比較文字列を返す
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public static string Change_comparStr(string val)
    {
        // Lowercases first, then VbStrConv.Narrow turns full-width characters into half-width
        // ones. Example: "ＡＢＣ" becomes "ａｂｃ" and then "abc", so it matches "abc".
        return Microsoft.VisualBasic.Strings.StrConv(val.ToLower(), Microsoft.VisualBasic.VbStrConv.Narrow, 1041); //--ADD 2014/1/7 カタカナかな検索対応
    }

    // add 2013/10/25 *****

    /// <summary>
    /// ローカルプロジェクトからアップロード先のフォルダー又はツリーを取得
    /// </summary>
    /// <returns>ローカルプロジェクト情報がないなら空のノード</returns>   
    public static TreeNode Get_TreeNode_Cloud()
    {
        // The root node carries the project name and ID with image 1. Top-level folders (no '/')
        // get an image by kind: private 2, common 3, optional top 4, delivery top 5, anything else
        // 0. Nested names go through Get_subTreeNode_Cloud. A trash node is always added last, and
        // a closed project gives an empty root.
        TreeNode retNode = new TreeNode();
        if (!string.IsNullOrEmpty(localProject.ProID))
        {
            retNode.Text = localProject.ProNM; // -> プロジェクト名に変更
            retNode.Name = localProject.ProID;
            retNode.ImageIndex = 1;
            retNode.SelectedImageIndex = 1;

            foreach (TerioFolder tFol in localProject.TFolder_lst)
            {
                if (tFol.Name.IndexOf('/') > -1)
                {
                    Get_subTreeNode_Cloud(tFol, ref retNode);
                }
                else
                {
                    TreeNode retTNode = new TreeNode();
                    retTNode.Text = tFol.Name;
                    retTNode.Name = tFol.Id;
                    retTNode.Tag = tFol;

                    // The shared folder's stored name is shown as the localized commonFolder text.
                    // The nested-path builder makes the same swap, so its merge by text still
                    // finds this node.
                    if (retTNode.Text.Equals(ReplaceStringForSharedFolder))
                    {
                        retTNode.Text = DalroVik.Properties.Resources.commonFolder;
                    }

                    if (tFol.IsPrivate)
                    {
                        retTNode.ImageIndex = 2;
                        retTNode.SelectedImageIndex = 2;

                        // Insert(0) puts private folders first; a later private folder goes in
                        // front of an earlier one.
                        retNode.Nodes.Insert(0, retTNode);
                    }
                    else if (tFol.IsCommon)
                    {
                        retTNode.ImageIndex = 3;
                        retTNode.SelectedImageIndex = 3;

                        // Insert(1) puts the common folder second, right after whatever node is
                        // first at that moment.
                        retNode.Nodes.Insert(1, retTNode);
                    }
                    else if (tFol.IsOptionalTop)
                    {
                        retTNode.ImageIndex = 4;
                        retTNode.SelectedImageIndex = 4;
                        retNode.Nodes.Add(retTNode);
                    }
                    else if (tFol.IsDeliveryTop)
                    {
                        retTNode.ImageIndex = 5;
                        retTNode.SelectedImageIndex = 5;
                        retNode.Nodes.Add(retTNode);
                    }
                    else
                    {
                        retTNode.ImageIndex = 0;
                        retTNode.SelectedImageIndex = 0;
                        retNode.Nodes.Add(retTNode);
                    }
                }
            }

            // ゴミ箱を追加（フォルダ一覧には出るが処理対象にはならない）
            TerioFolder trashFol = new TerioFolder();
            // The trash TerioFolder exists only to fill the node's Tag. It is not added to
            // TFolder_lst, so the list-based methods above never see it.
            trashFol.Id = TrashBoxId;
            trashFol.Name = DalroVik.Properties.Resources.garbageCan;
            trashFol.Type = TerioFolder.FolderType.Trash;

            TreeNode retTrashNode = new TreeNode();
            retTrashNode.Text = trashFol.Name;
            retTrashNode.Name = trashFol.Id;
            retTrashNode.Tag = trashFol;
            retTrashNode.ImageIndex = 0;
            retTrashNode.SelectedImageIndex = 0;
            retNode.Nodes.Add(retTrashNode);
        }

        return retNode;
    }

    /// <summary>
    /// ローカルプロジェクトからアップロード先サブフォルダー以下のツリーを取得
    /// </summary>
    public static void Get_subTreeNode_Cloud(TerioFolder TFol, ref TreeNode P_TreeNode)
    {
        // Builds one chain of nodes from the path parts, from the innermost part outwards.
        // Example: "A/B/C" makes C (Tag TFol), wraps it in B, then in A. Every node in the chain
        // gets Name = TFol.Id, but only C gets the Tag. The chain is then merged into the parent.
        string[] folPath = TFol.Name.Split('/');
        if (folPath.Length == 0) return;

        TreeNode retTNode = new TreeNode();
        retTNode.Text = folPath[folPath.Length - 1];
        retTNode.Name = TFol.Id;
        retTNode.Tag = TFol;
        for (int i = folPath.Length - 1; i > 0; i--)
        {
            retTNode = new TreeNode() { Text = folPath[i - 1], Name = TFol.Id, Nodes = { retTNode } };
        }
        // Only the outermost node is checked, matching the rename applied to top-level folders, so
        // sub_treeAdd can match it by text.
        if (retTNode.Text.Equals(ReplaceStringForSharedFolder))
        {
            retTNode.Text = DalroVik.Properties.Resources.commonFolder;
        }
        P_TreeNode = sub_treeAdd(P_TreeNode, retTNode);
    }

    public static TreeNode sub_treeAdd(TreeNode p_tn, TreeNode add_tn)
    {
        // Merges a one-branch chain into p_tn. If a child has the same text and the chain goes
        // deeper, it recurses with the chain's first child. If the chain ends there, the existing
        // node takes the chain's Name (the folder ID) but keeps its Tag. With no match, the whole
        // chain is attached. Example: with A→B already present, adding A→B→C puts C under B.
        int serch_key = -1;
        for (int i = 0; i < p_tn.Nodes.Count; i++)
        {
            // Nodes are matched by display text only. The shared folder's path part is renamed
            // the same way before the merge, so its children still match.
            if (p_tn.Nodes[i].Text == add_tn.Text)
            {
                serch_key = i;
                break;
            }
        }
        if (serch_key >= 0)
        {
            if (add_tn.Nodes.Count > 0)
            {
                TreeNode tmpNode = sub_treeAdd(p_tn.Nodes[serch_key], add_tn.Nodes[0]);
                // sub_treeAdd always returns the node it was given, so this slot is set back to
                // the same child it already held.
                p_tn.Nodes[serch_key] = tmpNode;
            }
            else
            {
                p_tn.Nodes[serch_key].Text = add_tn.Text;
                p_tn.Nodes[serch_key].Name = add_tn.Name;
            }
        }
        else
        {
            p_tn.Nodes.Add(add_tn);
        }
        return p_tn;
    }
    public static void Get_subTreeNode_Cloud_none(string folderPath, ref TreeNode P_TreeNode)
    {
        // Builds the same kind of chain as Get_subTreeNode_Cloud, but with empty Names, no Tag and
        // no shared-folder rename. Each node is colored red before it is wrapped, so for "A/B/C"
        // the nodes C and B are red and the top node A is not. Nodes that merge into existing ones
        // keep their existing color.
        string[] folPath = folderPath.Split('/');
        if (folPath.Length == 0) return;

        TreeNode retTNode = new TreeNode();
        retTNode.Text = folPath[folPath.Length - 1];
        retTNode.Name = "";
        retTNode.ForeColor = System.Drawing.Color.Red;

        for (int i = folPath.Length - 1; i > 0; i--)
        {
            TreeNode tmpTNode = new TreeNode() { Text = folPath[i - 1], Name = "" };
            retTNode.ForeColor = System.Drawing.Color.Red;
            tmpTNode.Nodes.Add(retTNode);
            retTNode = tmpTNode;
        }
        P_TreeNode = sub_treeAdd(P_TreeNode, retTNode);
    }
    public static void xxxGet_subTreeNode_Cloud_tmp(string folderPath, ref TreeNode P_TreeNode)
    {
        // Follows the same steps as Get_subTreeNode_Cloud_none and gives the same result for the
        // same path.
        string[] folPath = folderPath.Split('/');
        if (folPath.Length == 0) return;

        TreeNode retTNode = new TreeNode();
        retTNode.Text = folPath[folPath.Length - 1];
        retTNode.Name = "";
        retTNode.ForeColor = System.Drawing.Color.Red;

        for (int i = folPath.Length - 1; i > 0; i--)
        {
            TreeNode tmpTNode = new TreeNode() { Text = folPath[i - 1], Name = "" };
            retTNode.ForeColor = System.Drawing.Color.Red;
            tmpTNode.Nodes.Add(retTNode);
            retTNode = tmpTNode;
        }
        P_TreeNode = sub_treeAdd(P_TreeNode, retTNode);
    }

    /// <summary>
    /// すべてのノードを表すTreeNodeを再帰的に列挙する
    /// </summary>
    /// <param name="nodes">TreeNode.Nodesプロパティ</param>
    /// <returns>すべてのノードを表すTreeNode列挙子</returns>
    /// <remarks>残すべきです。重要</remarks>
    public static List<TreeNode> get_allNode(TreeNodeCollection nodes)
    {
        // Lists nodes depth-first, each node before its children. Example: children A (with A1)
        // and B give [A, A1, B]. GetNodeCount(false) counts only direct children, and the
        // recursion reaches deeper levels; the collection's owner node is not included.
        List<TreeNode> retList = new List<TreeNode>();

        foreach (TreeNode n in nodes)
        {
            retList.Add(n);
            //子ノードからも再帰的に列挙する
            if (n.GetNodeCount(false) > 0)
                retList.AddRange(get_allNode(n.Nodes));
        }
        return retList;
    }
}
