/*
 * Collects the cloud files and folders chosen for a takeout, can resume an interrupted run from a
 * saved XML status file, asks for a writable Windows destination, checks and takes the group lock,
 * and then hands the lists to tcTakeout. The right-click handler drives all of it.
 * getSelectFileAndFolder and the tree helpers turn the selection into a flat file list plus a
 * folder list with relative paths. The resume branch rebuilds the same lists from comma-separated
 * IDs and drops files that a read-end file marks as already done. Form fields such as
 * tcTakeoutResume, tcTakeOutReadEnd and the OK/NG result lists are reset or filled here before the
 * hand-off, and the old status file is read before a fresh run deletes it and writes new resume
 * data.
 */
using CloudClass;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using TCWebAPI;
using DalroVik.fol_main;
using DalroVik.Properties;
using Utility;
using WebAPI;
using Message = DalroVik.Properties.Resources;

namespace DalroVik
{
    /// <summary>
    /// メイン画面
    /// </summary>
    public partial class Form_main : Form
    {
        /// <summary>
        /// 指定パスのノードを検索する
        /// </summary>
        /// <param name="node">検索対象のノード</param>
        /// <param name="path">検索したいパス</param>
        private TreeNode FindNodeByPath(TreeNode node, string path)
        {
            // Walks the slash-separated path one segment at a time, searching only the children of
            // the node reached so far; e.g. "A/B" from the root finds child A, then A's child B. A
            // leading slash gives an empty first segment, which is looked up like any other name.
            var targetNameLists = path.Split('/');
            var targetNode = node;
            for (int i = 0; i < targetNameLists.Length; i++)
            {
                targetNode = FindNodeByName(targetNode.Nodes, targetNameLists[i]);
                // A missing segment ends the walk at once, so the caller gets null rather than a
                // partial match.
                if (targetNode == null)
                {
                    return null;
                }
            }
            return targetNode;
        }


        /// <summary>
        /// 指定IDのノードを検索する
        /// </summary>
        /// <param name="node">検索対象のノード</param>
        /// <param name="folderId">検索したいフォルダID</param>
        private TreeNode FindNodeById(TreeNodeCollection node, string folderId)
        {
            // Depth-first, pre-order search of the whole subtree: each node's Name, which holds
            // the folder ID in this tree, is tested before its children, and the first match in
            // tree order is returned.
            foreach (TreeNode matchNode in node)
            {
                if (matchNode.Name.Equals(folderId))
                {
                    return matchNode;
                }
                else
                {
                    // Recurses into the children only when this node did not match; a null result
                    // means the scan moves on to the next sibling.
                    TreeNode tnode = FindNodeById(matchNode.Nodes, folderId);
                    if (tnode != null)
                    {
                        return tnode;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 指定位置のノードの配下になるフォルダ情報を取得する
        /// </summary>
        /// <param name="node">対象ノード</param>
        /// <param name="relativeBase">フォルダの相対パスの基点</param>
        private List<TcTakeoutFolderInfo> GetSubFolderListByTreeNode(TreeNode node, string relativeBase)
        {
            // Flattens every descendant of node, each parent before its children, into folder
            // records; the node passed in is not itself included. Each relativePath extends the
            // parent's with the node's Text, so with relativeBase "B", a child C and a grandchild
            // D give "B/C" and "B/C/D".
            var list = new List<TcTakeoutFolderInfo>();
            foreach (TreeNode matchNode in node.Nodes)
            {
                var folderInfo = new TcTakeoutFolderInfo
                {
                    fullPath = matchNode.FullPath,
                    id = matchNode.Name,
                    relativePath = relativeBase + "/" + matchNode.Text,
                };
                list.Add(folderInfo);
                // Passes this folder's relative path down so grandchildren keep the full chain of
                // names.
                var subList = GetSubFolderListByTreeNode(matchNode, folderInfo.relativePath);
                list.AddRange(subList);
            }
            return list;
        }
        /// <summary>
        /// 指定されたリスト内のファイル一覧を取得する
        /// </summary>
        /// <param name="basePath">ベースとなるファイルのリストビューパス</param>
        /// <param name="tcTaketoutFolderList">フォルダ情報(ツリービュー)のパス</param>
        private void GerSubFolderFileListByTreeNode(string basePath, List<TcTakeoutFolderInfo> tcTaketoutFolderList, ref List<TcTakeoutListInfo> tcTakeoutList)
        {
            // For every collected folder, fetches its contents with Class_fuc.Get_ListItem_Cloud
            // and appends one takeout record per returned item, so files not currently shown in
            // the list view are included. Records are appended to the caller's list; nothing is
            // cleared first.
            foreach (var target in tcTaketoutFolderList)
            {
                var FileAndFolder = Class_fuc.Get_ListItem_Cloud(target.id, target.fullPath);
                foreach (Class_cls.Val_LViewFile file in FileAndFolder)
                {
                    var takeoutFile = new TcTakeoutListInfo();
                    // The project ID comes from the current project, not from the item.
                    takeoutFile.projectId = Class_fuc.GetProjectID();
                    takeoutFile.folderId = file.FoldeID;
                    takeoutFile.fileId = file.FileId;
                    takeoutFile.orgNm = file.OrgFileNM;

                    // The part of the item's folder path after basePath becomes the relative
                    // location; e.g. FolderPath "/A/B/C" with basePath "/A" gives "/B/C", so
                    // filePath becomes "/B/C/name.Terio".
                    var baseIndex = file.FolderPath.IndexOf(basePath);
                    var relative = file.FolderPath.Substring(baseIndex + basePath.Length);
                    takeoutFile.filePath = relative + "/" + file.OrgFileNM + ".Terio";

                    tcTakeoutList.Add(takeoutFile);
                }
            }
        }
        /// <summary>
        /// 指定位置のノードの配下になるフォルダ、およびフォルダ配下のTerioファイルを取得する
        /// </summary>
        /// <param name="basePath">ベースとなるファイルのリストビューパス</param>
        /// <param name="targetNode">対象のノード(ツリービュー)</param>
        /// <param name="tcTakeoutList">取得ファイル情報　呼び出し元が用意する</param>
        /// <param name="writeTcTakeoutStatusData">途中実行再開ファイル書き込み用データ　呼び出し元が用意する</param>
        private void GetSubFolderListByTreeNode(string basePath, TreeNode targetNode, ref List<TcTakeoutListInfo> tcTakeoutList, ref List<TcTakeoutFolderInfo> tcTaketoutFolderList, ref TcTakeoutStatusIdInfo writeTcTakeoutStatusData)
        {
            // Adds the target folder itself, with relativePath set to just its display text, then
            // all of its descendants with paths built from that text. Only the target folder's ID
            // goes into the resume data; when resuming, the descendants are found again from the
            // tree.
            var folderInfo = new TcTakeoutFolderInfo
            {
                fullPath = targetNode.FullPath,
                id = targetNode.Name,
                relativePath = targetNode.Text
            };
            tcTaketoutFolderList.Add(folderInfo);
            var subList = GetSubFolderListByTreeNode(targetNode, folderInfo.relativePath);
            tcTaketoutFolderList.AddRange(subList);
            writeTcTakeoutStatusData.folderIdList.Add(folderInfo.id);
        }

        /// <summary>
        /// フォルダIDによるフォルダ調査と、ファイルの属性取得実施
        /// </summary>
        /// <param name="tcTakeoutList">取得ファイル情報　呼び出し元が用意する</param>
        /// <param name="writeTcTakeoutStatusData">途中実行再開ファイル書き込み用データ　呼び出し元が用意する</param>
        private void getSelectFileAndFolder(ref List<TcTakeoutListInfo> tcTakeoutList, ref TcTakeoutStatusIdInfo writeTcTakeoutStatusData, ref List<TcTakeoutFolderInfo> tcTaketoutFolderList)
        {
            // Splits the selected list-view items on FileId. Items without one are treated as
            // folders and expanded through the tree. The rest become single file records at the
            // destination root. Both kinds record their IDs in the resume data.
            var baseFolderPath = "";
            foreach (var target in listView_cloud.SelectedItems)
            {
                var item = (Class_cls.Val_LViewFile)((ListViewItem)target).Tag;
                if (item.FileId == null)
                {
                    // Overwritten for each folder item, so when several folders are selected, the
                    // last one's FolderPath is the base passed on below.
                    baseFolderPath = item.FolderPath;
                    // item.FilePath is resolved as a slash-separated chain of node texts below the
                    // first root node.
                    var folderNode = FindNodeByPath(treeView_cloud.Nodes[0], item.FilePath);
                    GetSubFolderListByTreeNode(baseFolderPath, folderNode, ref tcTakeoutList, ref tcTaketoutFolderList, ref writeTcTakeoutStatusData);
                }
                else
                {
                    var takeoutFile = new TcTakeoutListInfo();
                    takeoutFile.projectId = Class_fuc.GetProjectID();
                    takeoutFile.folderId = item.FoldeID;
                    takeoutFile.fileId = item.FileId;
                    takeoutFile.orgNm = item.OrgFileNM;
                    // A directly selected file is placed at the top of the destination, with no
                    // relative folder part.
                    takeoutFile.filePath = item.OrgFileNM + ".Terio";
                    tcTakeoutList.Add(takeoutFile);
                    writeTcTakeoutStatusData.fileIdList.Add(takeoutFile.fileId);
                }
            }

            //リストビューで表示していないファイルも含んだ取得リストを作る
            if (tcTaketoutFolderList.Count > 0)
            {
                // Runs only when at least one folder was selected. Files from every collected
                // folder, nested ones included, are appended after the directly selected files.
                GerSubFolderFileListByTreeNode(baseFolderPath, tcTaketoutFolderList, ref tcTakeoutList);
            }
        }
        /// <summary>
        /// グループロックの確認を行い、実行可否を確認する
        /// </summary>
        /// <param name="grpId">確認対象のグループID</param>
        /// <param name="name">グループ名称</param>
        /// <param name="errDetail">[戻り値が0未満の場合]処理失敗の原因。UI表示用エラーメッセージとして表示する</param>
        /// <returns>実行可否[0 可/1 (可)グループロック中メッセージORRowLockFolder削除 実行/-1 不可][-2 通信エラー]</returns>
        private int checkGroupLock(string grpId, string name, ref string errDetail)
        {
            // Return codes: 0 when group locking is off or nobody holds a lock. -2 when the lock
            // status cannot be read or the group ID itself appears as a key, whose value then
            // becomes errDetail. Otherwise the user is asked, and the answer gives 1 for Yes or -1
            // for anything else.
            var lockStats = new Dictionary<string, string>();
            if (ApplicationData.Instance.IsLockGroup)
            {
                string errMessage = "";
                // A null dictionary signals a failed request, and errMessage then carries the
                // reason shown by the caller.
                lockStats = Class_fuc.GetLockUserLockStatus(grpId, ref errMessage);
                if (lockStats == null)
                {
                    errDetail = errMessage;
                    return -2; 
                }
                if (lockStats.Count() != 0)
                {
                    ApplicationData.Instance.CreateUserList();
                    var userList = ApplicationData.Instance.CloneUserList();
                    string msg = Message.msg_tcTakeout_forceUnlock;
                    string uId = "";
                    string lockMessage = "";
                    // Each pass overwrites uId and lockMessage, so with several lock holders the
                    // dialog names only the last one in the dictionary's order.
                    foreach (var dictPair in lockStats)
                    {
                        if (dictPair.Key.Equals(grpId))
                        {
                            errDetail = dictPair.Value;
                            return -2;
                        }
                        // Keys other than the group ID are contractor IDs, mapped here to the
                        // user's ID for display.
                        uId = userList.Find(x => x.ContractorId.Equals(dictPair.Key)).Id;

                        // A value of "1" selects the batch-export wording; any other value selects
                        // the takeout wording.
                        if (dictPair.Value == "1")
                        {
                            lockMessage = Message.batchExport;
                        }
                        else
                        {
                            lockMessage = Message.msg_tcTakeout_lockstatus_tcTakeout;
                        }
                    }
                    var folderName = ((TerioFolder)treeView_cloud.SelectedNode.Tag).Name;
                    // The {user}, {group} and {takeout} placeholders in the resource text are
                    // filled from the last lock entry and the group name.
                    msg = msg.Replace("{user}", uId);
                    msg = msg.Replace("{group}", name);
                    msg = msg.Replace("{takeout}", lockMessage);

                    // Yes lets the caller force the unlock and continue; any other button stops
                    // the takeout.
                    if (MessageBox.Show(msg,
                        Message.ApplicationTitle,
                        MessageBoxButtons.YesNo) != DialogResult.Yes)
                    {
                        return -1;
                    }
                    return 1;//繰り返しメッセージで表示したロックを削除する
                }
            }
            return 0;
        }
        /// <summary>
        /// ファイル一覧に、待機ファイルがあるか調べる
        /// </summary>
        /// <returns>true:  待機ファイルが１つでもある</returns>
        private bool isNoneWaitFile()
        {
            // Returns true when noneFile_lst holds an entry in the NotDownload, NotUP or CONVERT
            // state, or when waitFile_lst has any entry at all; returns false only when neither
            // holds.
            foreach (var info in noneFile_lst)
            {
                if (info.FileState == CloudClass.ListViewFileState.NotDownload || info.FileState == CloudClass.ListViewFileState.NotUP || info.FileState == CloudClass.ListViewFileState.CONVERT)
                {
                    return true;
                }
            }
            // The loop body returns on the first element, so this only tests whether waitFile_lst
            // is non-empty.
            foreach (var info in waitFile_lst)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// [右クリックメニュー]納品取り出しを押下
        /// </summary>
        private void toolStripMenuItem_tcTakeout_Click(object sender, EventArgs e)
        {
            // Cancel aborts before anything is collected or reset.
            if (MessageBox.Show(Message.msg_tcTakeouot_start, Message.ApplicationTitle,
                MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.Cancel)
                return;

            tcTakeoutCancelStatus = 0;
            var tcTakeoutList = new List<TcTakeoutListInfo>();
            var writeTcTakeoutStatusData = new TcTakeoutStatusIdInfo();
            writeTcTakeoutStatusData.projectId = Class_fuc.GetProjectID();
            var tcTaketoutFolderList = new List<TcTakeoutFolderInfo>();
            // The UI selection is collected first into these three objects. The resume branch may
            // replace the working copies, and falling back to a new run restores them from here.
            getSelectFileAndFolder(ref tcTakeoutList, ref writeTcTakeoutStatusData, ref tcTaketoutFolderList);

            // These are working copies that the resume logic clears and refills, leaving the
            // originals intact as the fallback.
            var selTcTakeoutList = new List<TcTakeoutListInfo>(tcTakeoutList);
            var selTcTakeoutFolderlist = new List<TcTakeoutFolderInfo>(tcTaketoutFolderList);

            string grpId = "";
            string grpName = "";
            WebAPI.TerioGroup resumeGrpFolder = null; //途中実行再開データに記載されているフォルダのグループ情報
            string winFolder = "";//納品取り出しが指定した取り出し先のフォルダ
            string winBaseFolder = "";

            //並び替えリストの初期設定
            ApplicationData.Instance.CreateUserList();
            // Snapshot of the user list, used below to check whether the current user belongs to
            // the resumed files' group.
            tcTakeoutRegistUserList = ApplicationData.Instance.CloneUserList();

            // resumeResult drives the rest. 1 means start fresh: pick a destination and write
            // resume data. 0 means a resume file was read and the user is asked what to do. -1
            // means reading it failed. errorType records why a resume must not continue: 1 for
            // another user, 2 for another project, 3 when no group is found.
            int resumeResult = 1;
            var errorType = 0;
            tcTakeOutReadEnd = new TcTakeoutReadEndInfo
            {
                Files = new List<TcTakeoutReadEndInfo.FileModel>()
            };
            #region 途中実行再開確認
            tcTakeoutCancelStatus = 0;
            tcTakeoutResume = null;
            // A resume file left by an interrupted run switches to the resume path; without one
            // the run always starts fresh.
            if (File.Exists(tcTakeouStatusFile))
            {
                try
                {
                    var serializer = new System.Xml.Serialization.XmlSerializer(typeof(TcTakeoutResumeData));
                    using (FileStream fs = new FileStream(tcTakeouStatusFile, System.IO.FileMode.Open))
                    {
                        tcTakeoutResume = (TcTakeoutResumeData)serializer.Deserialize(fs);
                    }
                    // A user or project mismatch does not stop the reading. The lists are still
                    // rebuilt, and errorType later changes the dialog's message and buttons.
                    if (tcTakeoutResume.UserId.Equals(Class_fuc._WebApi.ThisUser.Id))
                    {
                        if (!tcTakeoutResume.ProjectId.Equals(Class_fuc.GetProjectID()))
                        {
                            errorType = 2;//プロジェクトIDエラー
                        }
                    }
                    else
                    {
                        errorType = 1;//ユーザIDエラー
                    }

                    //フォルダID、ファイルIDによる再開を行う
                    //UIのフォルダリストは利用せずに処理を進める
                    selTcTakeoutList.Clear();
                    selTcTakeoutFolderlist.Clear();

                    winFolder = tcTakeoutResume.WinFolder;
                    // Earlier OK/NG results are discarded; matching read-end entries below refill
                    // the OK list.
                    tcTakeOutRegistResultOKList.Clear();
                    tcTakeOutRegistResultNGList.Clear();
                    if (!string.IsNullOrEmpty(tcTakeoutResume.FolderId))
                    {
                        var tcTakeoutFolderList = new List<string>();
                        // FolderId holds comma-separated top-level folder IDs. Each is searched
                        // for anywhere in the cloud tree and expanded again from the current tree;
                        // IDs not found are skipped.
                        tcTakeoutFolderList.AddRange(tcTakeoutResume.FolderId.Split(',').ToList());
                        string baseFolderPath = "";
                        foreach (var folderId in tcTakeoutFolderList)
                        {
                            var folderNode = FindNodeById(treeView_cloud.Nodes, folderId);
                            if (folderNode != null)
                            {
                                // The base is the parent directory of the folder's Name, with
                                // backslashes turned into slashes and no trailing slash; e.g. a
                                // Name of "/A/B" gives "/A". The first one found also becomes
                                // winBaseFolder for the dialog text.
                                baseFolderPath = Path.GetDirectoryName(((TerioFolder)folderNode.Tag).Name).Replace(@"\", "/").TrimEnd('/');
                                if (string.IsNullOrEmpty(winBaseFolder))
                                {
                                    winBaseFolder = baseFolderPath;
                                }
                                // A throwaway status object, because these IDs are already stored
                                // in the resume file.
                                TcTakeoutStatusIdInfo takeoutList = new TcTakeoutStatusIdInfo();
                                GetSubFolderListByTreeNode(baseFolderPath, folderNode, ref selTcTakeoutList, ref selTcTakeoutFolderlist, ref takeoutList);
                            }
                        }
                        //リストビューで表示していないファイルも含んだ取得リストを作る
                        if (selTcTakeoutFolderlist.Count > 0)
                        {
                            // Here a trailing slash is added to the base, so relative file paths
                            // come out without a leading slash; e.g. "/A/B/C" with base "/A/"
                            // gives "B/C/name.Terio".
                            GerSubFolderFileListByTreeNode(baseFolderPath + "/", selTcTakeoutFolderlist, ref selTcTakeoutList);
                        }
                    }
                    //ファイルがある場合
                    if (!string.IsNullOrEmpty(tcTakeoutResume.FileId))
                    {
                        var tcTakeoutFileList = new List<string>();
                        tcTakeoutFileList.AddRange(tcTakeoutResume.FileId.Split(',').ToList());
                        var adminFileList = new List<TerioAdminFile>();
                        // A failed lookup marks the resume as unreadable only if no user or
                        // project mismatch was already found; otherwise the mismatch is what gets
                        // reported.
                        if (Class_fuc._WebApi.GetAdminFiles(tcTakeoutResume.ProjectId, tcTakeoutFileList, adminFileList).RetCode != 0)
                        {
                            if (errorType == 0)
                            {
                                resumeResult = -1;
                            }
                        }
                        else
                        {
                            if (adminFileList.Count > 0)
                            {
                                resumeGrpFolder = new TerioGroup();
                                resumeGrpFolder.Name = "";
                                // The group of the first returned file stands for all of them.
                                resumeGrpFolder.Id = adminFileList[0].GroupId;
                                // Files are queued only when that group is in the current user's
                                // GroupId list. Otherwise resumeGrpFolder keeps an empty name and
                                // no file is added.
                                if (tcTakeoutRegistUserList.Find(x => x.Id.Equals(Class_fuc._WebApi.ThisUser.Id)).GroupId.Find(x => x.Equals(resumeGrpFolder.Id)) != null)
                                {
                                    //参加しているグループのみ取り出しの対象とする
                                    var grpInProject = new List<TerioGroup>();
                                    if (Class_fuc._WebApi.GetGroupInProject(tcTakeoutResume.ProjectId, grpInProject).RetCode != 0)
                                    {
                                        resumeResult = -1;
                                    }
                                    else
                                    {
                                        foreach (var target in adminFileList)
                                        {
                                            var takeoutFile = new TcTakeoutListInfo();
                                            takeoutFile.projectId = tcTakeoutResume.ProjectId;
                                            takeoutFile.folderId = target.FolderId;
                                            takeoutFile.fileId = target.ID.ToString();
                                            takeoutFile.orgNm = target.OrgName;
                                            takeoutFile.filePath = target.OrgName + ".Terio";
                                            takeoutFile.photoCount = 0;
                                            selTcTakeoutList.Add(takeoutFile);

                                            // When no folder supplied a base, the local project's
                                            // path for the first file whose folder is known
                                            // locally is used for the dialog text.
                                            if (string.IsNullOrEmpty(winBaseFolder))
                                            {
                                                var folInfo = Class_fuc.localProject.FolTUFile_lst.Find(x => x.FolID.Equals(takeoutFile.folderId));
                                                if (folInfo != null)
                                                {
                                                    winBaseFolder = folInfo.FolPath;
                                                }
                                            }
                                        }
                                        // The group's display name is looked up in the project's
                                        // group list; if the group is missing there, the name
                                        // stays empty.
                                        var foundGrp = grpInProject.Find(x => x.Id.Equals(resumeGrpFolder.Id));
                                        if (foundGrp == null)
                                        {
                                            resumeGrpFolder.Name = "";
                                        }
                                        else
                                        {
                                            resumeGrpFolder.Name = foundGrp.Name;//グループ名はこちらから取得してしまう
                                        }

                                    }
                                }
                            }
                        }
                    }
                    #region 単体のファイル取得のため、読み出し終わりファイル確認（フォルダの再開時にも有効）

                    // Files finished before the interruption are listed in this read-end file.
                    // They are removed from the pending list so they are not taken out twice.
                    if (File.Exists(tcTakeoutReadEndFile))
                    {
                        FileStream readEndFs = null;
                        var stat  = new TcTakeoutReadEndInfo();
                        try
                        {
                            readEndFs = new FileStream(tcTakeoutReadEndFile, System.IO.FileMode.Open);
                            var readEndSerializer = new System.Xml.Serialization.XmlSerializer(typeof(TcTakeoutReadEndInfo));
                            stat = (TcTakeoutReadEndInfo)readEndSerializer.Deserialize(readEndFs);
                        }
                        catch (Exception)
                        {
                            // A read or parse failure marks the whole resume as unreadable.
                            resumeResult = -1;
                        }finally
                        {
                            if(readEndFs != null)
                            {
                                readEndFs.Close();
                            }
                        }
                        if (resumeResult != -1)
                        {
                            foreach (var fileAttr in stat.Files)
                            {
                                // Every stored field is AES-encrypted with the resource password
                                // and is decrypted in place before comparing.
                                fileAttr.ProjectId = Aes.DecryptString(fileAttr.ProjectId, Resources.AesPassword);
                                fileAttr.FolderId = Aes.DecryptString(fileAttr.FolderId, Resources.AesPassword);
                                fileAttr.FileId = Aes.DecryptString(fileAttr.FileId, Resources.AesPassword);
                                fileAttr.PhotoCount = Aes.DecryptString(fileAttr.PhotoCount, Resources.AesPassword);
                                fileAttr.FullPath = Aes.DecryptString(fileAttr.FullPath, Resources.AesPassword);

                                // A finished file is matched on project, folder and file ID
                                // together. Entries with no pending counterpart are ignored.
                                var foundIndex = selTcTakeoutList.FindIndex(x => x.projectId == fileAttr.ProjectId && x.folderId == fileAttr.FolderId && x.fileId == fileAttr.FileId
                                    );
                                if (foundIndex >= 0)
                                {
                                    // A match is carried into tcTakeOutReadEnd, removed from the
                                    // pending list, and recorded as an OK result under its stored
                                    // full path.
                                    var fd = new TcTakeoutReadEndInfo.FileModel();
                                    fd.ProjectId = fileAttr.ProjectId;
                                    fd.FolderId = fileAttr.FolderId;
                                    fd.FileId = fileAttr.FileId;
                                    fd.PhotoCount = fileAttr.PhotoCount;
                                    fd.FullPath = fileAttr.FullPath;
                                    tcTakeOutReadEnd.Files.Add(fd);
                                    selTcTakeoutList.RemoveAt(foundIndex);
                                    var tr = new TcTakeoutRegistResult
                                    {
                                        path = fileAttr.FullPath,
                                        result = Message.ok
                                    };
                                    tcTakeOutRegistResultOKList.Add(tr);
                                }
                            }
                            // Reaching this point without an exception means the resume can be
                            // offered.
                            resumeResult = 0;
                        }

                    }
                    else
                    {
                        resumeResult = 0;
                    }
                    #endregion
                }
                catch (Exception)
                {
                    resumeResult = -1;
                }
                // Both resume files are deleted so the broken state is not offered again. The run
                // then falls back to the UI selection as a new takeout.
                if (resumeResult == -1)
                {
                    File.Delete(tcTakeouStatusFile);
                    File.Delete(tcTakeoutReadEndFile);
                    if (MessageBox.Show(Message.msg_tcTakeout_readError, Message.ApplicationTitle, MessageBoxButtons.OK) != DialogResult.OK)
                        return;
                    resumeResult = 1;
                    //実行前の復帰情報に戻しておく
                    selTcTakeoutList.Clear();
                    selTcTakeoutList.AddRange(tcTakeoutList);
                    selTcTakeoutFolderlist.Clear();
                    selTcTakeoutFolderlist.AddRange(tcTaketoutFolderList);
                }
            }
            else
            {
                resumeResult = 1; //再開ファイルが無い場合、初回起動する
            }
            #endregion
            if (resumeResult == 0)
            {
                var projName = "";
                // The project name for the dialog stays empty when the ID is not in the loaded
                // project list.
                var proj = Class_fuc._WebApi.ProjectList.Find(x => x.Id == tcTakeoutResume.ProjectId);
                if (proj != null)
                {
                    projName = proj.Name;
                }
                // Without a group from resumed files, the group of the first stored folder ID is
                // used.
                if (resumeGrpFolder == null)
                {
                    var list = tcTakeoutResume.FolderId.Split(',');
                    resumeGrpFolder = Class_fuc.Get_GroupInfo_id(list[0]);
                }
                if (resumeGrpFolder != null)
                {
                    grpName = resumeGrpFolder.Name;
                }
                else
                {
                    // A mismatch already recorded keeps priority over the missing-group case.
                    if (errorType == 0)
                    {
                        errorType = 3;//別人のグループにある
                    }
                }
                // When a group was found, the {group} placeholder shows the base folder path in
                // Windows form instead of the group name; e.g. "/A/B" becomes "A\B".
                if (!string.IsNullOrEmpty(grpName))
                {
                    if (winBaseFolder.StartsWith("/"))
                    {
                        winBaseFolder = winBaseFolder.Substring(1);
                    }
                    grpName = winBaseFolder.Replace("/", @"\");
                }
                var message = Message.msg_tcTakeouot_resume;
                var btnResume = Message.button_continue;
                var btnNew = Message.button_new;
                var btnCancel = Message.cancel;
                // Each error case picks its own message, passes null for the resume button text,
                // and relabels the other two buttons as yes and no.
                if (errorType == 1)
                {
                    message = Message.msg_tcTakeouot_resume_errUid;
                    btnResume = null;
                    btnNew = Message.yes;
                    btnCancel = Message.no;
                }
                else if (errorType == 2)
                {
                    message = Message.msg_tcTakeouot_resume_errPid;
                    btnResume = null;
                    btnNew = Message.yes;
                    btnCancel = Message.no;
                }
                else if (errorType == 3)
                {
                    message = Message.msg_tcTakeouot_resume_errAuthority;
                    btnResume = null;
                    btnNew = Message.yes;
                    btnCancel = Message.no;
                }
                message = message.Replace("{account}", tcTakeoutResume.UserId);
                message = message.Replace("{project}", projName);
                message = message.Replace("{group}", grpName);
                message = message.Replace("{folder}", tcTakeoutResume.WinFolder);
                var msgBox = new fol_main.TcTakeoutRegistMessageBox(Message.ApplicationTitle, message, btnResume, btnNew, btnCancel);

                msgBox.ShowDialog(this);
                // ButtonResult 2 starts a new takeout, 1 resumes, and anything else cancels.
                if (msgBox.ButtonResult == 2)
                {
                    //新規に作成する場合、実行前の復帰情報に戻しておく
                    resumeResult = 1;
                    selTcTakeoutList.Clear();
                    selTcTakeoutList.AddRange(tcTakeoutList);
                    selTcTakeoutFolderlist.Clear();
                    selTcTakeoutFolderlist.AddRange(tcTaketoutFolderList);
                }
                else if (msgBox.ButtonResult == 1)
                {
                    //途中からの実行が選ばれた場合、納品先のフォルダ存在確認をする
                    if (!Directory.Exists(tcTakeoutResume.WinFolder))
                    {
                        // A resume writes into the stored Windows folder, so the run stops if that
                        // folder no longer exists.
                        System.Windows.Forms.MessageBox.Show(string.Format(Message.msg_TakeOutDstNotExist, tcTakeoutResume.WinFolder),
                                Message.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK);
                        return;
                    }
                    // Group ID and name for the lock check come from the resumed data, not from
                    // the tree selection.
                    grpId = resumeGrpFolder.Id;
                    grpName = resumeGrpFolder.Name;
                }
                else
                {
                    return;//キャンセルされた場合は処理を終了する
                }
            }
            if (resumeResult == 1)
            {
                // A new run uses the group of the currently selected tree node.
                var grpInfo = Class_fuc.Get_GroupInfo_id(treeView_cloud.SelectedNode.Name);
                grpId = grpInfo.Id;
                grpName = grpInfo.Name;
            }

            if (resumeResult == 1)
            {
                //中断から再開する場合、実行の2回目から出力先選択をスキップし、前回実行時の指定ウインドウを利用する
                FolderBrowserDialog folderDlg = new FolderBrowserDialog();

                folderDlg.Description = Message.msg_tcTakeout_selectFolder;
                folderDlg.RootFolder = System.Environment.SpecialFolder.Desktop;
                folderDlg.ShowNewFolderButton = true;
                // The dialog repeats until a writable folder is chosen. Cancel or closing it ends
                // the takeout, and a clash with existing output ends it after a message.
                while (true)
                {
                    var result = folderDlg.ShowDialog(this);

                    //ダイアログのボタンが押されなかったら何もしないで返る
                    if (result != DialogResult.OK)
                        return;
                    //更に選んだフォルダの下に、フォルダやファイルを作されない事を確認する
                    if (checkTakeoutDuplication(selTcTakeoutList, selTcTakeoutFolderlist, writeTcTakeoutStatusData.folderIdList, folderDlg.SelectedPath))
                    {
                        //表示の判定に、ブロックフォルダの階層順は加味せず、単なる文字列のつながりで判定する
                        System.Windows.Forms.MessageBox.Show(Message.msg_tcTakeout_selectFolderDuplicateError,
                            Message.ApplicationTitle, MessageBoxButtons.OK);
                        return;
                    }

                    //書き込める現場フォルダかチェックする
                    try
                    {
                        // Creating and deleting a scratch file proves write access; an exception
                        // shows an error and reopens the dialog.
                        File.Create(folderDlg.SelectedPath + @"\tmp.txt").Close();
                        File.Delete(folderDlg.SelectedPath + @"\tmp.txt");
                        break;
                    }
                    catch (Exception)
                    {
                        MessageBox.Show(Message.msg_tcTakeout_selectFolderError, Message.ApplicationTitle, MessageBoxButtons.OK);
                    }
                }

                winFolder = folderDlg.SelectedPath;
                folderDlg.Dispose();
                //再開フォルダ記録のクリア
                File.Delete(tcTakeouStatusFile);

                //読み出し終了情報と結果リストのクリア
                tcTakeOutReadEnd.Files.Clear();
                tcTakeOutRegistResultOKList.Clear();
                tcTakeOutRegistResultNGList.Clear();

                #region 折りたたみ対応

                // On a new run with no earlier resume data, an empty object is created to carry
                // the layer settings to tcTakeout.
                if (tcTakeoutResume == null)
                {
                    tcTakeoutResume = new TcTakeoutResumeData();
                }
                // The four layer settings are captured in lower case here, so the same values are
                // written to the resume file and reused on a later resume.
                tcTakeoutResume.LayeringEnable = Settings.Default.exportBooksLayeringEnable.ToLower();
                tcTakeoutResume.MainSheetEnable = Settings.Default.LayerEnable_MainSheet.ToLower();
                tcTakeoutResume.SharedSheetEnable = Settings.Default.LayerEnable_SharedSheet.ToLower();
                tcTakeoutResume.PersonalSheetEnable = Settings.Default.LayerEnable_PersonalSheet.ToLower();

                #endregion 折りたたみ対応

                #region 再開ファイルを作る
                FileStream fs = null;
                StreamWriter sw = null;
                try
                {
                    // The written record uses the IDs of the UI selection, not the working lists.
                    // Folder and file IDs are joined with commas, matching the Split(',') used
                    // when reading.
                    var writeResume = new TcTakeoutResumeData();
                    writeResume.UserId = Class_fuc._WebApi.LoginId;
                    writeResume.ProjectId = writeTcTakeoutStatusData.projectId;
                    writeResume.FolderId = string.Join(",", writeTcTakeoutStatusData.folderIdList);
                    writeResume.FileId = string.Join(",", writeTcTakeoutStatusData.fileIdList);
                    writeResume.WinFolder = winFolder;
                    writeResume.LayeringEnable = tcTakeoutResume.LayeringEnable;
                    writeResume.MainSheetEnable = tcTakeoutResume.MainSheetEnable;
                    writeResume.SharedSheetEnable = tcTakeoutResume.SharedSheetEnable;
                    writeResume.PersonalSheetEnable = tcTakeoutResume.PersonalSheetEnable;
                    fs = new FileStream(Path.Combine(tcTakeoutStatusPath, Message.file_tcTakeout_resumedata), System.IO.FileMode.Create);
                    sw = new StreamWriter(fs, Encoding.UTF8);
                    // An empty namespace set makes XmlSerializer leave out the default xsi and xsd
                    // declarations on the root element.
                    System.Xml.Serialization.XmlSerializerNamespaces xsn = new System.Xml.Serialization.XmlSerializerNamespaces();
                    var serializer = new System.Xml.Serialization.XmlSerializer(typeof(TcTakeoutResumeData));
                    serializer.Serialize(sw, writeResume, xsn);
                    sw.Flush();
                }
                catch (Exception)
                {
                    // If the resume data cannot be saved, the takeout is not started.
                    System.Windows.Forms.MessageBox.Show(this, Message.msg_CanotFileSave, Message.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    if (sw != null)
                    {
                        sw.Close();
                    }
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
                #endregion
            }

            // グループロック MODE 2  配下の排他処理の確認
            if (ApplicationData.Instance.IsLockGroup)
            {
                // Lock handling runs for both new and resumed runs, after the destination is
                // settled.
                var tcTgtID = new List<String> { };
                tcTgtID.Add(grpId);
                string overAllError="";
                var chkLockResult = checkGroupLock(grpId, grpName,ref overAllError);
                // -1 means the user declined the forced unlock.
                if (chkLockResult == -1)
                {
                    return;//繰り返しロック確認で「いいえ」が押された場合、処理を中止する
                }
                else if (chkLockResult == -2)
                {
                    MessageBox.Show(Message.errorInternal +" : "+ overAllError, Message.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK);
                    return;
                }
                else if (chkLockResult == 1)
                {
                    // On 1 the existing lock is released first; any returned error stops the run
                    // before locking.
                    var unlockError = Class_fuc.UnlockGroup(tcTgtID, true);
                    if (unlockError.Count() > 0)
                    {
                        MessageBox.Show(this, Message.errorInternal + "[" + grpName + "]", Message.ApplicationTitle
                        , MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                // Any error returned by the lock call aborts before the takeout starts.
                var lockError = Class_fuc.LockGroup(tcTgtID, 2);
                if (lockError.Count() > 0)
                {
                    MessageBox.Show(this, Message.errorInternal + "[" + grpName + "]", Message.ApplicationTitle
                         , MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

            }

            // Hands off the working lists, the destination and the resume settings.
            // tcTakeOutReadEnd and the result lists filled above stay in form fields.
            tcTakeout(grpId, selTcTakeoutList, selTcTakeoutFolderlist, winFolder, tcTakeoutResume);
        }
        /// <summary>
        /// フォルダが配下にファイル、フォルダがさらに配下にあっても中止チェックする
        /// </summary>
        /// <param name="tcTakeoutFolderList">ブロックのフォルダ、ルートフォルダ名を除去する</param>
        /// <param name="tcTakeoutWinPath">取出し先名称</param>
        /// <returns>true　取り出し先フォルダ名称が、取り出し対象フォルダ名称と合致した場合、同時に存在するフォルダの組み合わせを指定している[中断]</returns>
        private bool checkTakeoutDuplication(List<TcTakeoutListInfo> tcTakeoutList, List<TcTakeoutFolderInfo> tcTakeoutFolderList, List<string> selectedFolderIdList, string tcTakeoutWinPath)
        {
            // Returns true if the chosen destination already holds something this takeout would
            // create: a directly selected folder at its relative path, a file named orgNm plus
            // .Terio or .Terio.pdf, or the result file. The trailing backslash lets names be
            // appended directly.
            if (!tcTakeoutWinPath.EndsWith(@"\"))
            {
                tcTakeoutWinPath += @"\";
            }
            foreach (var fol in tcTakeoutFolderList)
            {
                // Only folders whose IDs are in the selected list are tested, so nested folders
                // are not checked on their own.
                if (selectedFolderIdList.FindIndex(x => x.Equals(fol.id)) >= 0)
                {
                    //表示の判定に、ブロックフォルダの階層順は加味せず、単なる文字列のつながりで判定する
                    var relativePath = fol.relativePath.Replace("/", @"\");
                    // For example, destination "D:\out" and relativePath "B" tests "D:\out\B".
                    if (Directory.Exists(tcTakeoutWinPath + relativePath))
                    {
                        return true;
                    }
                }
            }
            foreach (var file in tcTakeoutList)
            {
                // Files are tested by name at the destination root, whatever their relative
                // folder.
                var winZip = tcTakeoutWinPath + file.orgNm + ".Terio";
                var winPdfZip = tcTakeoutWinPath + file.orgNm + ".Terio.pdf";

                if (File.Exists(winZip) || File.Exists(winPdfZip))
                {
                    return true;
                }
            }
            // An existing result file from an earlier takeout also counts as a clash.
            if (File.Exists(tcTakeoutWinPath + Message.file_tcTakeout_takenout_result))
            {
                return true;
            }
            return false;
        }
    }
}
