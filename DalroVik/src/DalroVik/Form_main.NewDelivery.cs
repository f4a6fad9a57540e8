/*
 * Queues local files and folders dropped onto a cloud tree folder as pending uploads, and handles
 * drags made inside the cloud tree or list view. NewFileDelivery splits the dropped paths into
 * files and folders and maps the drop target to a known server folder. It cleans each name through
 * StringCheck, offering ReplaceFileNameDialog when a name fails, and settles name clashes through
 * show_diarog_orverwrite. Files are recorded through RegistNoneFileDelivery, and folders go into
 * noneFolderListDelivery and a cloned tree that then replaces the live tree's children.
 * SetDragCopyToMove_FolFile checks the trash box for conflicts, then chooses copy, move, a
 * copy-or-move menu, or a move to the trash. MoveToTrash_file and MoveToTrash_folder act only on
 * folders that are not of Delivery type; the drop handlers clear the DS and DB drag fields when
 * they finish normally.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using WebAPI;
using CloudClass;
using TCWebAPI;

namespace DalroVik
{
    public partial class Form_main : Form
    {
        #region DragNDrop

        /// <summary>
        /// enterFolderFullPath is the tree path of the drop target, and its first segment, up to
        /// the first backslash, is cut off before lookup. When dropItems is null, or the remaining
        /// path matches no server folder, nothing is queued and only the drag state is reset at the
        /// end.
        /// </summary>
        private void NewFileDelivery(string enterFolderFullPath, string[] dropItems)
        {
            // errMsg is passed by ref to every StringCheck call in this method, so each check can
            // overwrite it.
            string errMsg = "";
            if (dropItems != null)
            {
                //フォルダ、ファイルに分ける
                var file_lst = new List<string>();
                var folder_lst = new List<string>();

                // Each dropped path is sorted once. An existing file that passes the blacklist
                // goes to file_lst and skips the directory test. A blacklisted file falls through
                // to Directory.Exists, which is false for a file, so it is dropped. Paths that are
                // neither a file nor a directory are ignored.
                foreach (string s in dropItems)
                {
                    if (System.IO.File.Exists(s))
                    {
                        //ブラックリストチェック
                        if (!Class_fuc._WebApi.Domain.CheckBlackList(s))
                        {
                            file_lst.Add(s);
                            continue;
                        }
                    }
                    // Folders are not blacklist-checked here; the files inside them are checked
                    // one by one later, by extension.
                    if (System.IO.Directory.Exists(s))
                    {
                        folder_lst.Add(s);
                    }
                }

                var prjId = Class_fuc.GetProjectID();
                var enterFolderPath = "";
                // For example, "Root\\A\\B" gives IndexOf 4, then 5, and Remove(0,5) leaves
                // "A\\B". With no backslash, IndexOf is -1, the increment makes it 0, the test
                // fails, enterFolderPath stays empty, and the whole drop is skipped.
                int fldsif = enterFolderFullPath.IndexOf('\\');
                fldsif++;
                if (0 < fldsif)
                {
                    enterFolderPath = enterFolderFullPath.Remove(0, fldsif);
                }
                if (!string.IsNullOrEmpty(enterFolderPath))
                {
                    // Server folder names use forward slashes, so "A\\B" becomes "A/B" before the
                    // exact, case-sensitive Name match against GetFolder_lst.
                    enterFolderPath = enterFolderPath.Replace("\\", "/");
                    var treeFolders = Class_fuc.GetFolder_lst();
                    string folderServerName = "";
                    //クラウド上の取得
                    WebAPI.TerioFolder s_folder = treeFolders.Find(x => x.Name == enterFolderPath);
                    // When the target folder is not found, folderServerName stays empty and no
                    // file or folder from this drop is queued.
                    if (s_folder != null)
                    {
                        folderServerName = s_folder.Name;
                    }

                    if (!string.IsNullOrEmpty(folderServerName))
                    {
                        // The matched name is turned back into backslash form ("A\\B") because
                        // top-level file tree paths below are joined with "\\".
                        folderServerName = folderServerName.Replace("/", "\\");
                        string ExpansionTreeCloud = "";
                        // The selected node's path is saved so that ReSelect_TreeCloud can restore
                        // the selection after the tree is rebuilt.
                        ExpansionTreeCloud = treeView_cloud.SelectedNode.FullPath;

                        //ファイル名エラー格納
                        List<string> faile_file_lst = new List<string>();

                        //ファイル追加
                        if (file_lst.Count > 0)
                        {
                            //ブラックリストチェックは先に行っておくように変更
                            CloudClass.OrverWrite ovwFlag = OrverWrite.NONE;
                            // ovwFlag carries the overwrite choice from one file to the next in
                            // this loop. yesAll stays true until the rename dialog returns YesAll;
                            // after that, invalid names are replaced without asking.
                            bool yesAll = true;
                            foreach (string file in file_lst)
                            {
                                var fileName = Path.GetFileName(file);
                                var replaceName = fileName;
                                // Only the name without its extension is validated, so an
                                // extension is never changed by the replacement.
                                if (!StringCheck.Instance.CheckFileName(Path.GetFileNameWithoutExtension(fileName), ref errMsg))
                                {
                                    if (yesAll)
                                    {
                                        // The dialog shows the suggested name. YesAll stops
                                        // further prompts, No skips this file entirely, and any
                                        // other result accepts the replacement.
                                        ReplaceFileNameDialog rf = new ReplaceFileNameDialog();
                                        rf.SetText(Properties.Resources.msg_ReplaceFileName);
                                        string newName = StringCheck.Instance.ReplaceFileName(Path.GetFileNameWithoutExtension(fileName));
                                        //SLの命名切り替わったら拡張子はくっつけておく
                                        newName += Path.GetExtension(fileName);
                                        // The suggestion, with its extension, is passed through
                                        // ReplaceSameFileNameDelivery with the target folder
                                        // before it is shown.
                                        newName = ReplaceSameFileNameDelivery(newName, folderServerName);
                                        rf.SetName(newName);
                                        rf.ShowDialog(this);
                                        if (rf.Result == ReplaceFileNameDialog.MyDialogResult.YesAll)
                                        {
                                            yesAll = false;
                                        }
                                        else if (rf.Result == ReplaceFileNameDialog.MyDialogResult.No)
                                        {
                                            continue;
                                        }
                                        // DoEvents lets the form repaint after the modal dialog
                                        // closes and before the next file is handled.
                                        Application.DoEvents();
                                    }
                                    // The name used is recomputed rather than taken from the
                                    // dialog. Like the name shown in the dialog, it is built from
                                    // the name without the extension, which is then appended.
                                    replaceName = StringCheck.Instance.ReplaceFileName(Path.GetFileNameWithoutExtension(fileName));
                                    //SLの命名切り替わったら拡張子はくっつける
                                    replaceName += Path.GetExtension(fileName);
                                    // The replacement is computed the same way whether or not the
                                    // dialog was shown, so silent and prompted renames give the
                                    // same name.
                                    replaceName = ReplaceSameFileNameDelivery(replaceName, folderServerName);
                                }

                                //文字数チェック
                                //msg_ErrorFilenameMothod
                                if (StringCheck.Instance.CheckFileName(Path.GetFileNameWithoutExtension(replaceName), ref errMsg))
                                {
                                    // A name that still fails the check after replacement is not
                                    // uploaded; it is added to faile_file_lst and reported by
                                    // show_msg_errornm after both loops. The tree path here is,
                                    // for example, "A\\B" + "\\" + "doc.txt".
                                    string treeFileFullPath = folderServerName + "\\" + replaceName;
                                    // NoneFileListのフルパスと比較してすでにあるかどうか
                                    if (Check_sameFileNM(treeFileFullPath, file))
                                        continue;

                                    // Check_sameFileNM on the line above has already skipped a
                                    // file whose tree path and source are queued. All three locals
                                    // start out equal, and only NoneFile_fullpath changes, when a
                                    // rename is chosen.
                                    string NoneFile_fullpath = treeFileFullPath;
                                    string ExistsFilePath = file;
                                    string copy_full = ExistsFilePath;

                                    //上書き処理してるかの確認
                                    if (ovwFlag != OrverWrite.ALL_ORVERW &&
                                        ovwFlag != OrverWrite.ALL_RENAME &&
                                        ovwFlag != OrverWrite.ALL_CANCEL &&
                                        Class_fuc.upfile_check(NoneFile_fullpath))
                                    {
                                        // The overwrite dialog is shown only when no ALL_ choice
                                        // is in effect and upfile_check reports the path as taken.
                                        // With a NONE flag and a free path, the file is registered
                                        // normally.
                                        ovwFlag = show_diarog_orverwrite(NoneFile_fullpath, UP_CP_MV.UPLOAD);
                                    }
                                    // The wait cursor is set for each file and goes back to
                                    // Default only after all processing, near the end of the
                                    // method.
                                    this.Cursor = Cursors.WaitCursor;
                                    Application.DoEvents();
                                    // CANCEL and ALL_CANCEL skip registration of this file only;
                                    // the loop continues with the next file.
                                    if (ovwFlag != OrverWrite.CANCEL && ovwFlag != OrverWrite.ALL_CANCEL)
                                    {
                                        if (ovwFlag == CloudClass.OrverWrite.RENAME || ovwFlag == CloudClass.OrverWrite.ALL_RENAME)
                                        {
                                            //すでに同じ名前が存在している名前は上の「ovwFlag」条件で
                                            //Renameを選択しているので同じ名前である確証はとれている。
                                            //あとは[1]の付与だけ
                                            string newFileName = "";
                                            // The suffix search starts at 1. If "doc.txt" is
                                            // taken, it tries "doc[1].txt", then "doc[2].txt", and
                                            // so on, until upfile_check reports the name free in
                                            // folderServerName.
                                            string justName = Path.GetFileNameWithoutExtension(replaceName);
                                            string extName = Path.GetExtension(replaceName);
                                            int loopCnt = 1;
                                            while (true)
                                            {
                                                newFileName = justName + "[" + loopCnt.ToString() + "]" + extName;
                                                if (!Class_fuc.upfile_check(folderServerName + "\\" + newFileName))
                                                {
                                                    break;
                                                }
                                                loopCnt++;
                                            }
                                            replaceName = newFileName;
                                            // After a rename, the tree path is rebuilt from the
                                            // suffixed name so that registration uses the free
                                            // name.
                                            NoneFile_fullpath = folderServerName + "\\" + replaceName;
                                        }
                                        // RegistNoneFileDelivery either appends a new entry to
                                        // noneFileListRawData or updates the source path of an
                                        // entry already there.
                                        RegistNoneFileDelivery(copy_full, NoneFile_fullpath, replaceName, ovwFlag);
                                    }
                                    if (ovwFlag == CloudClass.OrverWrite.RENAME ||
                                        ovwFlag == CloudClass.OrverWrite.ORVERW ||
                                        ovwFlag == CloudClass.OrverWrite.CANCEL)
                                    {
                                        // The single-file choices RENAME, ORVERW and CANCEL are
                                        // cleared so the next clashing file prompts again. The
                                        // ALL_ choices persist to the end of this loop.
                                        ovwFlag = CloudClass.OrverWrite.NONE;
                                    }
                                }
                                else
                                {
                                    //検査の結果エラー
                                    faile_file_lst.Add(fileName);
                                }
                            }
                        }

                        //フォルダ追加
                        if (folder_lst.Count > 0)
                        {
                            //上書き操作
                            CloudClass.OrverWrite ovwFlag = OrverWrite.NONE;
                            // Folders are added to a clone of the cloud root, not to the live
                            // tree. The clone's children replace the live root's children after
                            // all dropped folders are done. This pass has its own ovwFlag and
                            // yesAll, so choices made in the file pass do not carry over.
                            TreeNode tn = (TreeNode)treeView_cloud.Nodes[0].Clone();
                            bool yesAll = true;
                            foreach (string folder in folder_lst)
                            {
                                // folderPtN is the dropped folder's parent path. Cutting its
                                // length from descendant paths leaves paths that start with the
                                // dropped folder's own name, for example "C:\\x" + "\\Proj\\Sub".
                                var folderPtN = Path.GetDirectoryName(folder);
                                var folderNm = Path.GetFileName(folder);
                                var replaceName = folderNm;
                                // Folder names are checked with CheckSubFolderName, not
                                // CheckFileName, and keep no extension handling.
                                if (!StringCheck.Instance.CheckSubFolderName(folderNm, ref errMsg))
                                {
                                    if (yesAll)
                                    {
                                        ReplaceFileNameDialog rf = new ReplaceFileNameDialog();
                                        rf.SetText(Properties.Resources.msg_ReplaceFolderName);
                                        string newName = StringCheck.Instance.ReplaceSubFolderName(folderNm);
                                        newName = ReplaceSameFileNameDelivery(newName, folderServerName);
                                        rf.SetName(newName);
                                        rf.ShowDialog(this);
                                        if (rf.Result == ReplaceFileNameDialog.MyDialogResult.YesAll)
                                        {
                                            yesAll = false;
                                        }
                                        else if (rf.Result == ReplaceFileNameDialog.MyDialogResult.No)
                                        {
                                            continue;
                                        }
                                        Application.DoEvents();
                                    }
                                    // As with files, the replacement is recomputed whatever the
                                    // dialog returned, unless No skipped the folder.
                                    replaceName = StringCheck.Instance.ReplaceSubFolderName(folderNm);
                                    replaceName = ReplaceSameFileNameDelivery(replaceName, folderServerName);
                                }

                                //フォルダの追加
                                if (StringCheck.Instance.CheckSubFolderName(replaceName, ref errMsg))
                                {
                                    // For example, "A\\B" + "\\" + "Proj" becomes "A/B/Proj" on
                                    // the next line, which is the slash form stored in
                                    // noneFolderListDelivery.
                                    var newTreeFolder = folderServerName + "\\" + replaceName;

                                    newTreeFolder = newTreeFolder.Replace("\\", "/");
                                    // Check_sameFolderDelivery keeps the same folder path from
                                    // being listed or added to the cloned tree twice, for example
                                    // when the same folder is dropped again.
                                    if (!Check_sameFolderDelivery(newTreeFolder))
                                    {
                                        //フォルダが一つでもちゃんと表示したいのでフォルダだけすべてねいれる
                                        noneFolderListDelivery.Add(newTreeFolder);//まずは自分の追加
                                        Class_fuc.Get_subTreeNode_Cloud_none(newTreeFolder, ref tn);//フォルダの登録
                                    }

                                    //このフォルダの下にあるフォルダとファイルを下に追加する
                                    foreach (var di in Class_fuc.GetDirectorys_lst(folder))
                                    {
                                        // The yesAll switch here is the same one used for dropped
                                        // folder names, so YesAll at either level stops prompts
                                        // for both.
                                        var directoryNM = Path.GetFileName(di);
                                        var replaceDirectoryNM = directoryNM;
                                        //フォルダ名の文字数チェック
                                        if (!StringCheck.Instance.CheckSubFolderName(directoryNM, ref errMsg))
                                        {
                                            if (yesAll)
                                            {
                                                ReplaceFileNameDialog rf = new ReplaceFileNameDialog();
                                                rf.SetText(Properties.Resources.msg_ReplaceFolderName);
                                                string newName = StringCheck.Instance.ReplaceSubFolderName(directoryNM);
                                                // Names of sub-folders are checked for clashes
                                                // against the new folder's path, not the drop
                                                // target.
                                                newName = ReplaceSameFileNameDelivery(newName, newTreeFolder);
                                                rf.SetName(newName);
                                                rf.ShowDialog(this);
                                                if (rf.Result == ReplaceFileNameDialog.MyDialogResult.YesAll)
                                                {
                                                    yesAll = false;
                                                }
                                                else if (rf.Result == ReplaceFileNameDialog.MyDialogResult.No)
                                                {
                                                    continue;
                                                }
                                                Application.DoEvents();
                                            }
                                            replaceDirectoryNM = StringCheck.Instance.ReplaceSubFolderName(directoryNM);
                                            replaceDirectoryNM = ReplaceSameFileNameDelivery(replaceDirectoryNM, newTreeFolder);
                                        }
                                        // replaceDirectoryNM only decides whether this directory
                                        // is included. The path that is queued is rebuilt below
                                        // from the segments of the local path.
                                        if (StringCheck.Instance.CheckSubFolderName(replaceDirectoryNM, ref errMsg))
                                        {
                                            var tmpDi = "";
                                            // For example, folder "C:\\x\\Proj" has folderPtN
                                            // "C:\\x". Sub-directory "C:\\x\\Proj\\Sub" becomes
                                            // "\\Proj\\Sub", then "Proj\\Sub" after the trim, and
                                            // splits into ["Proj","Sub"].
                                            string[] foldersSplite = di.Remove(0, folderPtN.Length).TrimStart(Path.DirectorySeparatorChar).Split('\\', Path.DirectorySeparatorChar);
                                            //文字列の置き換え発生する可能性あり(パス部)

                                            var replacePath = "";
                                            for (int i = 0; i < foldersSplite.Length; i++)
                                            {
                                                // Each segment, including the dropped folder's own
                                                // name, goes through ReplaceSubFolderName and is
                                                // joined with "/", so ["Proj","Sub"] gives
                                                // "Proj/Sub".
                                                if (!string.IsNullOrEmpty(replacePath))
                                                {
                                                    replacePath += "/";
                                                }
                                                replacePath += StringCheck.Instance.ReplaceSubFolderName(foldersSplite[i]);
                                            }

                                            // For example, "A\\B" + "/" + "Proj/Sub" becomes
                                            // "A/B/Proj/Sub" after the slash replacement.
                                            tmpDi = folderServerName + "/" + replacePath;
                                            tmpDi = tmpDi.Replace("\\", "/");
                                            if (!Check_sameFolderDelivery(tmpDi))
                                            {
                                                noneFolderListDelivery.Add(tmpDi);
                                                // Each nested folder is listed and added to the
                                                // cloned tree even if it holds no files, so empty
                                                // folders still appear.
                                                Class_fuc.Get_subTreeNode_Cloud_none(tmpDi, ref tn);
                                            }
                                        }
                                    }//フォルダ追加終了

                                    //このフォルダの下にあるファイルを追加する
                                    bool fileOverWriteFlag = true;
                                    // fileOverWriteFlag is this folder's own prompt switch for
                                    // file names and starts as true for each dropped folder.
                                    // AllDirectories returns every file at any depth below it.
                                    string[] files = Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories);
                                    foreach (string file in files)
                                    {
                                        //ブラックリストチェック
                                        string extNM = Path.GetExtension(file);
                                        // Nested files are blacklist-checked by extension alone,
                                        // while top-level dropped files were checked by full path.
                                        if (!Class_fuc._WebApi.Domain.CheckBlackList(extNM))
                                        {
                                            var fileNm = Path.GetFileName(file);
                                            var replaceFileNm = fileNm;
                                            var directoryName = "";
                                            // For example, file "C:\\x\\Proj\\Sub\\f.txt" becomes
                                            // "\\Proj\\Sub\\f.txt", GetDirectoryName gives
                                            // "\\Proj\\Sub", and the trim and split give
                                            // ["Proj","Sub"].
                                            string[] foldersSplite = Path.GetDirectoryName(file.Remove(0, folderPtN.Length)).TrimStart(Path.DirectorySeparatorChar).Split('\\', Path.DirectorySeparatorChar);
                                            //文字列の置き換え発生する可能性あり(パス部)
                                            var replacePath = "";
                                            for (int i = 0; i < foldersSplite.Length; i++)
                                            {
                                                if (!string.IsNullOrEmpty(replacePath))
                                                {
                                                    replacePath += "/";
                                                }
                                                replacePath += StringCheck.Instance.ReplaceSubFolderName(foldersSplite[i]);
                                            }
                                            // directoryName is not slash-normalized, so it keeps
                                            // folderServerName's backslashes, as in
                                            // "A\\B/Proj/Sub".
                                            directoryName = folderServerName + "/" + replacePath;
                                            // A No answer in this dialog skips only this nested
                                            // file; the rest of the folder's files are still
                                            // processed.
                                            if (!StringCheck.Instance.CheckFileName(Path.GetFileNameWithoutExtension(fileNm), ref errMsg))
                                            {
                                                if (fileOverWriteFlag)
                                                {
                                                    ReplaceFileNameDialog rf = new ReplaceFileNameDialog();
                                                    rf.SetText(Properties.Resources.msg_ReplaceFileName);
                                                    string newName = StringCheck.Instance.ReplaceFileName(Path.GetFileNameWithoutExtension(fileNm));
                                                    //SLの命名切り替わったら拡張子はくっつけておく
                                                    newName += Path.GetExtension(fileNm);
                                                    newName = ReplaceSameFileNameDelivery(newName, directoryName);
                                                    rf.SetName(newName);
                                                    rf.ShowDialog(this);
                                                    if (rf.Result == ReplaceFileNameDialog.MyDialogResult.YesAll)
                                                    {
                                                        fileOverWriteFlag = false;
                                                    }
                                                    else if (rf.Result == ReplaceFileNameDialog.MyDialogResult.No)
                                                    {
                                                        continue;
                                                    }
                                                }
                                                replaceFileNm = StringCheck.Instance.ReplaceFileName(Path.GetFileNameWithoutExtension(fileNm));
                                                //SLの命名切り替わったら拡張子はくっつける
                                                replaceFileNm += Path.GetExtension(fileNm);
                                                replaceFileNm = ReplaceSameFileNameDelivery(replaceFileNm, directoryName);
                                            }
                                            // A file whose name still fails is reported in
                                            // faile_file_lst along with failed top-level files.
                                            if (StringCheck.Instance.CheckFileName(Path.GetFileNameWithoutExtension(replaceFileNm), ref errMsg))
                                            {
                                                var wkNewTreeFile = folderServerName + "\\" + replaceFileNm;
                                                // wkTmpDi, for example "A\\B/Proj/Sub/f.txt", is the
                                                // path used for the duplicate check, the overwrite
                                                // check and registration.
                                                var wkTmpDi = directoryName + "/" + replaceFileNm;

                                                // NoneFileListのフルパスと比較してすでにあるかどうか
                                                if (Check_sameFileNM(wkTmpDi, file))
                                                    continue;

                                                string existsFile_path = file;
                                                string NoneFile_fullpath = wkTmpDi;
                                                string copy_full = existsFile_path;

                                                //上書き処理してるかの確認
                                                if (ovwFlag != OrverWrite.ALL_ORVERW &&
                                                    ovwFlag != OrverWrite.ALL_RENAME &&
                                                    ovwFlag != OrverWrite.ALL_CANCEL &&
                                                    Class_fuc.upfile_check(NoneFile_fullpath))
                                                {
                                                    // This ovwFlag belongs to the folder pass and is
                                                    // shared by the files of every dropped folder, so an
                                                    // ALL_ choice reaches later folders too.
                                                    ovwFlag = show_diarog_orverwrite(NoneFile_fullpath, UP_CP_MV.UPLOAD);
                                                }
                                                this.Cursor = Cursors.WaitCursor;
                                                Application.DoEvents();
                                                if (ovwFlag != OrverWrite.CANCEL && ovwFlag != OrverWrite.ALL_CANCEL)
                                                {
                                                    if (ovwFlag == CloudClass.OrverWrite.RENAME || ovwFlag == CloudClass.OrverWrite.ALL_RENAME)
                                                    {
                                                        string newFileName = "";
                                                        string justName = Path.GetFileNameWithoutExtension(replaceFileNm);
                                                        string extName = Path.GetExtension(replaceFileNm);
                                                        int loopCnt = 1;
                                                        while (true)
                                                        {
                                                            //入力値があるフォルダの同じファイル名があれば [1] をつけて再判断する
                                                            newFileName = justName + "[" + loopCnt.ToString() + "]" + extName;
                                                            // Suffixed names are tested inside the file's own
                                                            // sub-folder, directoryName, not the drop target.
                                                            if (!Class_fuc.upfile_check(directoryName + "\\" + newFileName))
                                                            {
                                                                break;
                                                            }
                                                            loopCnt++;
                                                        }

                                                        replaceFileNm = newFileName;
                                                        NoneFile_fullpath = directoryName + "\\" + replaceFileNm;
                                                    }

                                                    // The registered tree path ends in "/name" normally
                                                    // but in "\\name" after a rename;
                                                    // RegistNoneFileDelivery compares paths with slashes
                                                    // normalized when it looks for an existing entry.
                                                    RegistNoneFileDelivery(copy_full, NoneFile_fullpath, replaceFileNm, ovwFlag);
                                                }
                                                if (ovwFlag == CloudClass.OrverWrite.RENAME ||
                                                    ovwFlag == CloudClass.OrverWrite.ORVERW ||
                                                    ovwFlag == CloudClass.OrverWrite.CANCEL)
                                                {
                                                    ovwFlag = CloudClass.OrverWrite.NONE;
                                                }
                                            }
                                            else
                                            {
                                                faile_file_lst.Add(fileNm);
                                            }
                                        }
                                    }//ファイル追加の終わり
                                }
                            }//foreachの終わり

                            // CopyNodeExpanted receives the live root and the clone before the
                            // live root's children are cleared and replaced by the clone's
                            // children.
                            CopyNodeExpanted(treeView_cloud.Nodes[0], tn);
                            treeView_cloud.Nodes[0].Nodes.Clear();
                            for (int i = 0; tn.Nodes.Count > i; i++)
                            {
                                TreeNode tn_clond = tn.Nodes[i];
                                treeView_cloud.Nodes[0].Nodes.Add(tn_clond);
                            }

                        }

                        //失敗したファイルを警告表示させる
                        show_msg_errornm(faile_file_lst);

                        // The saved selection and the drop target are passed together to rebuild
                        // and reselect the cloud tree.
                        ReSelect_TreeCloud(ExpansionTreeCloud, enterFolderFullPath, "", false);
                        upButtonEnabled();
                        this.Cursor = Cursors.Default;
                        Application.DoEvents();
                    }
                }
            }

            // ドラッグ終了
            DS = DragState.NoneItem;
            // Both drag-state fields are reset on every path through this method, including a null
            // drop and an unmatched target.
            DB = DragSource.NoneItem;
            return;
        }

        /// <summary>
        /// Walks up from path through DirectoryInfo.Parent until it finds a directory whose Name
        /// equals parent exactly, then prepends that name to parentDir. For "C:\\a\\b\\c" with
        /// parent "a", b does not match, the walk recurses from "C:\\a\\b", a matches, and
        /// parentDir becomes "a" + parentDir. Names between them are not added. If no ancestor
        /// matches, the walk ends at the root and parentDir is unchanged.
        /// </summary>
        private void GetParentDir(string path, string parent, ref string parentDir)
        {
            //亡き者の親ディレクトリ取得
            DirectoryInfo di = new DirectoryInfo(path);

            DirectoryInfo p_di = di.Parent;
            if (p_di != null)
            {
                if (p_di.Name == parent)
                {
                    parentDir = p_di.Name + parentDir;
                    return;
                }
                else
                {
                    GetParentDir(p_di.FullName, parent, ref parentDir);
                }
            }
        }


        [Obsolete("2018年度STEP2対応 調査時に使用していないと判断")]
        bool ReplaceCharCheckSubFolder(string name, string dir, ReplaceTarget target)
        {
            // Returns false only when the dialog answers No. Once _replaceContinueCheck has been
            // cleared by YesAll, later calls return true without prompting.
            bool ret = true;

            if (_replaceContinueCheck)
            {
                ReplaceFileNameDialog rf = new ReplaceFileNameDialog();
                var text = "";
                // If target is neither Folder nor File, the dialog text stays empty.
                if (target == ReplaceTarget.ReplaceTarget_Folder)
                {
                    text = Properties.Resources.msg_ReplaceFolderName;
                }
                if (target == ReplaceTarget.ReplaceTarget_File)
                {
                    text = Properties.Resources.msg_ReplaceFileName;
                }
                rf.SetText(text);
                // The suggestion always uses ReplaceSubFolderName and ReplaceSameFileName, even
                // for the File target.
                string wkName = StringCheck.Instance.ReplaceSubFolderName(name);
                wkName = ReplaceSameFileName(wkName, dir);
                rf.SetName(wkName);
                rf.ShowDialog(this);
                if (rf.Result == ReplaceFileNameDialog.MyDialogResult.YesAll)
                {
                    _replaceContinueCheck = false;
                }
                else if (rf.Result == ReplaceFileNameDialog.MyDialogResult.No)
                {
                    ret = false;
                }
            }
            return ret;
        }
        #endregion DragNDrop


        #region NoneFileList
        //nonefile用のデータをクラウド側(ツリー側)に登録する
        private void RegistNoneFile(string existPath, string tccTreePath, string replaceName, CloudClass.OrverWrite orverwrite_flg)
        {
            // If Check_sameFileNM finds no match, a new entry is added to noneFile_lst with
            // UpFilePath equal to ExistsFilePath. Otherwise the matching entry is found by tree
            // path, with "\\" turned into "/" and both sides lower-cased, so "A\\B\\Doc.txt"
            // matches "a/b/doc.txt", and only its UpFilePath is replaced. If no entry matches,
            // nothing changes.
            string ExistsFilePath = existPath;
            string tccTreeFilePath = tccTreePath;
            //新規登録
            if (!Check_sameFileNM(tccTreeFilePath, existPath))
            {
                nonefile wkfile = new nonefile();
                wkfile.treeFilePath = tccTreeFilePath;
                wkfile.ServerSideName = replaceName;
                wkfile.ExistsFilePath = existPath;
                wkfile.UpFilePath = ExistsFilePath;
                noneFile_lst.Add(wkfile);
            }
            else
            {
                //同ファイルの場合は結果を上書きしておく１２/４
                string treeFilePath = tccTreeFilePath.Replace("\\", "/");
                int inf = noneFile_lst.FindIndex(x =>
                {
                    return x.treeFilePath.Replace("\\", "/").ToLower() == treeFilePath.ToLower();
                });
                if (inf > -1)
                {
                    noneFile_lst[inf].UpFilePath = ExistsFilePath;
                }
            }
        }

        /// <summary>
        /// Same logic as RegistNoneFile, but it works on noneFileListRawData; NewFileDelivery uses
        /// this one for dropped files.
        /// </summary>
        private void RegistNoneFileDelivery(string existPath, string tccTreePath, string replaceName, CloudClass.OrverWrite orverwrite_flg)
        {
            string ExistsFilePath = existPath;
            string tccTreeFilePath = tccTreePath;
            //新規登録
            if (!Check_sameFileNM(tccTreeFilePath, existPath))
            {
                nonefile wkfile = new nonefile();
                wkfile.treeFilePath = tccTreeFilePath;
                wkfile.ServerSideName = replaceName;
                wkfile.ExistsFilePath = existPath;
                wkfile.UpFilePath = ExistsFilePath;
                noneFileListRawData.Add(wkfile);
            }
            else
            {
                //同ファイルの場合は結果を上書きしておく１２/４
                string treeFilePath = tccTreeFilePath.Replace("\\", "/");
                int inf = noneFileListRawData.FindIndex(x =>
                {
                    return x.treeFilePath.Replace("\\", "/").ToLower() == treeFilePath.ToLower();
                });
                if (inf > -1)
                {
                    noneFileListRawData[inf].UpFilePath = ExistsFilePath;
                }
            }
        }

        /// <summary>
        /// Finds the node whose Name equals the folder ID anywhere in the cloud tree. It resets the
        /// node's back color to the hover-out color, and resets the fore color only if the node
        /// still has the hover-in fore color. If no node has that ID, nothing changes.
        /// </summary>
        private void SetDestFolderColor(string destFolderID)
        {
            TreeNode target = Class_fuc.get_allNode(treeView_cloud.Nodes).Find(x =>
            {
                return x.Name == destFolderID;
            });
            if (target != null)
            {
                target.BackColor = Class_MSG.msgLst.hoverOutColor();
                //フォアカラーが指定されているものだけをもとに戻す(指定サイトのみ色つけしてるから事足りる)
                if (target.ForeColor == Class_MSG.msgLst.hoverInForeColor())
                {
                    target.ForeColor = Class_MSG.msgLst.hoverOutForeColor();
                }
            }
        }

        /// <summary>
        /// Handles a drop inside the cloud view. It works only when a node is selected,
        /// focusedFolderID is set and the selected node has a Name. The selected node's Name is the
        /// source folder ID and focusedFolderID is the destination. It checks trash conflicts, then
        /// copies, moves, shows a copy-or-move menu, or moves items to the trash. If the first
        /// condition fails, it only resets the drag state.
        /// </summary>
        private void SetDragCopyToMove_FolFile(System.Windows.Forms.DragEventArgs ep, TreeNode srcNode = null, TreeNode destNode = null)
        {
            if (treeView_cloud.SelectedNode != null &&
                !string.IsNullOrEmpty(focusedFolderID) &&
                !string.IsNullOrEmpty(treeView_cloud.SelectedNode.Name))
            {
                string prjId = Class_fuc.GetProjectID();
                string expansionFolderName = "";
                expansionFolderName = treeView_cloud.SelectedNode.FullPath;
                string fromFolID = treeView_cloud.SelectedNode.Name;
                string destFolID = focusedFolderID;
                bool Drag_selectFolder = false;
                /*ドロップ先のフォルダが子、孫にドロップ中のフォルダかどうか*/
                List<string> Drag_selectLocate_IDfullpath_lst = Class_fuc.Get_parentsFolID_id_lst(destFolID);

                // Both ID lists are rebuilt for each drop. Drag_selectFolder is set when the drop
                // must not become a move: a dragged folder is among the IDs returned for the
                // destination, or the source equals the destination.
                Drag_FolderID_lst = new List<string>();
                Drag_FileID_lst = new List<string>();

                //データモードによってAPIで一覧を取得する方法をかえる
                List<TCWebAPI.TerioServiceFolder> curTreeFolder = new List<TCWebAPI.TerioServiceFolder>();
                string curTreeFolderMessage = "";
                // The search result holds the source folder among other entries, and curFolder is
                // the one whose Id equals the source ID. It stays null if the result is empty.
                Class_fuc.GetAPI_SearchFolder(prjId, fromFolID, TerioFolder.WithRawData.ON, ref curTreeFolder, ref curTreeFolderMessage);

                TCWebAPI.TerioServiceFolder curFolder = null;
                if (curTreeFolder.Count > 0)
                {
                    curFolder = curTreeFolder.Find(x => { return x.Id == fromFolID; });
                }
                TCWebAPI.TerioServiceFolder selectFolder = null;
                List<TCWebAPI.TerioServiceFolder> selectTreeFolder = new List<TCWebAPI.TerioServiceFolder>();
                string selectTreeFolderMessage = "";
                // For a "TRASH_BOX" destination, no destination lookup is made and selectFolder
                // stays null. Every later use of selectFolder sits inside a non-trash branch.
                if (destFolID != "TRASH_BOX")
                {
                    Class_fuc.GetAPI_SearchFolder(prjId, destFolID, TerioFolder.WithRawData.ON, ref selectTreeFolder, ref selectTreeFolderMessage);

                    if (selectTreeFolder.Count > 0)
                    {
                        selectFolder = selectTreeFolder.Find(x => { return x.Id == destFolID; });
                    }
                }
                //ごみ箱情報を取得する（ファイル情報は名称しか使用しない）
                List<Class_cls.Val_LViewFile> trash = new List<Class_cls.Val_LViewFile>();
                Class_fuc.GetAPI_TrashList(prjId, ref trash);

                //ドラッグソース元が Tree か Lview か
                if (DB == DragSource.ListItem)
                {
                    // List-view drags take the selected files and folders from the list instead of
                    // the tree.
                    var Drag_selectFiles_lst = Get_ListFiles_selectFile(true);
                    var Drag_selectFolder_lst = Get_ListFiles_selectFolder(true);

                    /*データモードによってファイル存在確認を使い分ける*/
                    //キャビネットはサーバーを見て存在チェックするので処理はみず
                    if (destFolID != "TRASH_BOX")
                    {
                        /*フォルダが存在するかどうか*/
                        if (Drag_selectFolder_lst.Count > 0)
                        {
                            foreach (Class_cls.Val_LViewFile wkVal in Drag_selectFolder_lst)
                            {
                                // Each iteration passes the destination folder's name; a true
                                // result ends the handler at once.
                                if (IsTrashBoxFolder(selectFolder.Name))
                                    return;
                            }
                        }
                        /*ファイルが存在するかどうか*/
                        if (Drag_selectFiles_lst.Count > 0)
                        {
                            foreach (Class_cls.Val_LViewFile selectFile in Drag_selectFiles_lst)
                            {
                                Class_cls.Val_LViewFile srcDestFile;
                                //選択先のデータと移動してくるファイルの存在チェック
                                srcDestFile = new Class_cls.Val_LViewFile();
                                srcDestFile.FoldeID = selectFolder.Id;
                                srcDestFile.OrgFileNM = selectFile.OrgFileNM;
                                srcDestFile.DispFileNM = selectFile.OrgFileNM;
                                srcDestFile.FolderPath = selectFolder.Name.Replace("\\", "/");
                                srcDestFile.FilePath = selectFolder.Name + "/" + selectFile.OrgFileNM;
                                srcDestFile.LstClass = "0";
                                if (IsTrashBoxFile(srcDestFile))
                                    return;
                            }
                        }
                    }
                    if (Drag_selectFolder_lst.Count > 0)
                    {
                        foreach (Class_cls.Val_LViewFile wkValLView in Drag_selectFolder_lst)
                        {
                            string path_justFolder = wkValLView.DispFileNM;
                            if (destFolID != "TRASH_BOX")
                            {
                                string path_prjFolder = selectFolder.Name + "/" + path_justFolder;
                                path_prjFolder = path_prjFolder.Replace("\\", "/");
                                // Checks whether destination + folder name, such as "P/Docs/Sub",
                                // exists in the trash box. An error shows CustomErrorMessage,
                                // restores the cursor, resets the drag state and ends the drop.
                                TCWebAPI.WebApiRetern result = Class_fuc.IsExistsFolderInTrashBox(Class_fuc.GetProjectID(), path_prjFolder);
                                if (!result.NoError())
                                {
                                    MessageBox.Show(this, result.CustomErrorMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    this.Cursor = Cursors.Default;
                                    Application.DoEvents();

                                    DS = DragState.NoneItem;
                                    DB = DragSource.NoneItem;
                                    return;
                                }
                            }
                            foreach (TreeNode tn in treeView_cloud.SelectedNode.Nodes)
                            {
                                // List folders are matched to child nodes of the selected tree
                                // node by display Text to get their IDs. An ID found in the
                                // destination's ID list marks the drop as into itself or below.
                                if (tn.Text == path_justFolder)
                                {
                                    Drag_FolderID_lst.Add(tn.Name);
                                    if (!string.IsNullOrEmpty(Drag_selectLocate_IDfullpath_lst.Find(x => { return x == tn.Name; })))
                                    {
                                        Drag_selectFolder = true;
                                    }
                                }
                            }
                        }
                        //保存しようとしている先がごみ箱の場合は前ファイル、フォルダの移動となるためここに
                        //合流
                        if (!Drag_selectFolder && destFolID == "TRASH_BOX")
                        {
                            // Folders go to the trash only when the destination is the trash and
                            // no dragged folder was flagged above.
                            MoveToTrash_folder(Drag_FolderID_lst);
                        }
                    }
                    if (Drag_selectFiles_lst.Count > 0)
                    {
                        //データモードによるファイル存在チェック
                        //dragしているものが同フォルダの場合(キャビネットの場合filenmkeyを目的フォルダ検索して同値が存在するかどうか)
                        if (destFolID == fromFolID)
                        {
                            // Dropping files into the folder they came from sets the flag, which
                            // blocks both move and trash.
                            Drag_selectFolder = true;
                        }
                        string[] Drag_fileNames = new string[Drag_selectFiles_lst.Count];
                        for (int i = 0; Drag_selectFiles_lst.Count > i; ++i)
                        {
                            // Drag_FileID_lst takes each FilePath's name without extension, for
                            // example "P/Docs/123.pdf" gives "123".
                            Drag_fileNames[i] = Drag_selectFiles_lst[i].FilePath;
                        }
                        if (Drag_fileNames != null && Drag_fileNames.Length > 0)
                        {
                            foreach (string filepath in Drag_fileNames)
                            {
                                Drag_FileID_lst.Add(Path.GetFileNameWithoutExtension(filepath));
                            }
                        }
                        //保存しようとしている先がごみ箱の場合は前ファイル、フォルダの移動となるためここに
                        //合流
                        if (!Drag_selectFolder && destFolID == "TRASH_BOX")
                        {
                            MoveToTrash_file(Drag_selectFiles_lst);
                        }
                    }
                }
                else if (DB == DragSource.TreeItem)
                {
                    // A tree drag moves the selected folder itself, so its ID is the only folder
                    // ID.
                    Drag_FolderID_lst.Add(fromFolID);

                    // compareFullpath is non-empty when the source ID is among the IDs returned
                    // for the destination.
                    string compareFullpath = Drag_selectLocate_IDfullpath_lst.Find(x => { return x == fromFolID; });
                    if (destFolID != "TRASH_BOX")
                    {
                        string addTreeFolder = selectFolder.Name;
                        //drag対象のファイルが子ファイル以下に含まれるかどうか(存在はしているのかいないのかどちらか)
                        foreach (TCWebAPI.TerioServiceFolder orgSFol in curTreeFolder)
                        {
                            //フォルダツリー、''ファイルの処理(ごみ箱以下に該当するフォルダがあるかどうか)
                            var justName = Path.GetFileName(curFolder.Name);
                            // Each searched folder's path starts again from the destination: the
                            // dragged folder's name, then the folder's path below it.
                            addTreeFolder = selectFolder.Name + "/" + justName + orgSFol.Name.Substring(curFolder.Name.Length);
                            // For example, destination "P/Dst", source "P/Src" and searched folder
                            // "P/Src/Sub" give justName "Src" and Substring "/Sub", so the result
                            // is "P/Dst/Src/Sub". A trash conflict on any such path ends the drop.
                            addTreeFolder = addTreeFolder.Replace("\\", "/");
                            if (IsTrashBoxFolder(addTreeFolder))
                                return;
                            //ファイル
                            //データモードによってAPIで一覧を取得する方法をかえる
                            List<TCWebAPI.TerioServiceFile> curTreeFile = new List<TCWebAPI.TerioServiceFile>();
                            string curTreeFileMessage = "";
                            // Files are checked only when a folder with the computed path already
                            // exists in the destination search result; otherwise that folder's
                            // files are not checked.
                            if (Class_fuc.GetAPI_FindFile(prjId, orgSFol.Id, ref curTreeFile, ref curTreeFileMessage))
                            {
                                foreach (TCWebAPI.TerioServiceFile orgSFile in curTreeFile)
                                {
                                    Class_cls.Val_LViewFile srcDestFile;
                                    //選択先のデータと移動してくるファイルの存在チェック
                                    srcDestFile = new Class_cls.Val_LViewFile();
                                    var folderSFol = selectTreeFolder.Find(x => x.Name == addTreeFolder);
                                    if (folderSFol != null)
                                    {
                                        srcDestFile.FoldeID = folderSFol.Id;
                                        srcDestFile.OrgFileNM = orgSFile.OrgName;
                                        srcDestFile.DispFileNM = orgSFile.OrgName;
                                        srcDestFile.FolderPath = orgSFol.Name.Replace("\\", "/");
                                        srcDestFile.FilePath = srcDestFile.FolderPath + "/" + orgSFile.OrgName;
                                        srcDestFile.LstClass = "0";
                                        if (IsTrashBoxFile(srcDestFile))
                                            return;
                                    }
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(compareFullpath))
                    {
                        Drag_selectFolder = true;
                    }

                    if (!Drag_selectFolder && destFolID == "TRASH_BOX")
                    {
                        // When the last ID returned for the source is the source itself, the
                        // folder list is cleared and nothing is trashed; otherwise the folder is
                        // moved to the trash.
                        List<string> myParents = Class_fuc.Get_parentsFolID_id_lst(fromFolID);
                        if (myParents[myParents.Count - 1] == fromFolID)
                        {
                            Drag_FolderID_lst.Clear();
                        }
                        else
                        {
                            MoveToTrash_folder(Drag_FolderID_lst);
                        }
                    }
                }

                //打ち止め
                if (prjId != destFolID && fromFolID != destFolID && !string.IsNullOrEmpty(Class_fuc.Get_GroupID_id(destFolID)))
                {
                    // A copy, move or menu happens only if the destination is not the project ID,
                    // not the source, and has a group ID. KeyState 8 is the Ctrl flag, and an
                    // exact 8 means Ctrl alone, which forces a copy.
                    if (ep.KeyState == 8)
                    {
                        //ドラッグドロップの効果コピー
                        SetDragCopyToMove(true, null, null);
                    }
                    else if (DS == DragState.CopyMoveItem)
                    {
                        //コピー・移動の選択肢を表示
                        toolStripMenuItem_fileMove.Enabled = true;
                        // A flagged drop still shows the menu but with Move disabled, so only Copy
                        // can be chosen.
                        if (Drag_selectFolder)
                            toolStripMenuItem_fileMove.Enabled = false;
                        contextMenuStrip_fileCopyOrMove.Show(ep.X, ep.Y);
                    }
                    else if (!Drag_selectFolder)
                    {
                        //ドラッグドロップの効果移動
                        SetDragCopyToMove(false, srcNode, destNode);
                    }
                }
                // The destination's hover highlight is cleared after any outcome that reaches this
                // point.
                SetDestFolderColor(destFolID);
            }
            // Both drag-state fields are cleared so the next drag starts from NoneItem.
            DS = DragState.NoneItem;
            DB = DragSource.NoneItem;
        }

        /// <summary>
        /// lstに格納されたファイルフルパス(同フォルダには注意する)をごみ箱に移動させる処理
        /// </summary>
        private void MoveToTrash_file(List<Class_cls.Val_LViewFile> listfile_lst)
        {
            // The root folder of the first file's FolderPath decides the whole list. A
            // Delivery-type root returns at once, with no delete and no refresh. An unknown root
            // skips the delete but still refreshes.
            if (listfile_lst.Count > 0)
            {
                var Root_folderID = Class_fuc.Get_rootFolderID_name(listfile_lst[0].FolderPath);
                var grp = Class_fuc.GetFolder_lst().FirstOrDefault(x => x.Id == Root_folderID);
                if (grp != null)
                {
                    if (grp.Type == TerioFolder.FolderType.Delivery)
                    {
                        return;
                    }

                    // The files are passed to DeleteFile with false as its first argument.
                    DeleteFile(false, listfile_lst);
                }

                ReSelect_TreeCloud(treeView_cloud.SelectedNode.FullPath, "", "", false);
            }
        }

        //現在のツリーのままごみ箱にレコードを追加するだけ。UI的にはドラッグ以外でも使用してるとこ有り
        private void MoveToTrash_folder(List<string> del_FolderID_lst)
        {
            if (del_FolderID_lst.Count > 0)
            {
                string del_string = string.Empty;

                // The first folder ID decides whether the whole list is skipped as Delivery type.
                var folderID = del_FolderID_lst[0];
                var grp = Class_fuc.GetFolder_lst().First(x => x.Id == folderID);
                if (grp != null)
                {
                    if (grp.Type == TerioFolder.FolderType.Delivery)
                    {
                        return;
                    }
                    else
                    {
                        // All IDs are sent in one Set_DeleteFolder call. On failure the returned
                        // detail is shown after the failed-delete message; on success it is not
                        // shown.
                        bool isSet = Class_fuc.Set_DeleteFolder(Class_fuc.GetProjectID(), del_FolderID_lst, ref del_string, false);
                        string msgDetail = del_string;
                        if (!isSet)
                        {
                            msgDetail = Properties.Resources.msg_FaliedDelete + del_string;
                            MessageBox.Show(this, msgDetail, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }

                //再読み込みしないとごみ箱に移動させたときにごみ箱のフォルダの追加ができない
                string ExpansionTreeCloud = null;
                if (treeView_cloud.SelectedNode != null)
                {
                    ExpansionTreeCloud = treeView_cloud.SelectedNode.FullPath;
                }
                // The whole cloud tree is reloaded, even after a failed delete, and the earlier
                // selection is restored when one existed.
                View_TreeCloud(null, null, CloudClass.OrverWrite.NONE);
                if (!String.IsNullOrEmpty(ExpansionTreeCloud))
                {
                    ReSelect_TreeCloud(ExpansionTreeCloud, "", "", false);
                }
            }
        }


        #endregion NoneFileList
    }
}
