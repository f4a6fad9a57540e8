/*
 * Registers files and folders dropped from the operating system onto a node of the cloud tree,
 * uploading each accepted file into the matching cloud folder. NewFileDocument sorts the drop into
 * files and folders, then turns the target node's path into a folder from Class_fuc.GetFolder_lst;
 * if no folder matches, nothing is registered. Each file goes through the same steps: an optional
 * date suffix for JPEGs, a name check with a replace dialog, a ".pdf" suffix for converted types,
 * an overwrite choice, a trash-box check, and then RegistNoneFile. Dropped folders add their
 * missing cloud folders to noneFolder_lst and to a cloned copy of the tree, and their files are
 * handled the same way. Afterwards the clone takes over from the live tree with the expanded state
 * carried over, and the DS and DB drag state is cleared.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;

using System.Runtime.InteropServices;
using System.Security.Cryptography;

using System.Web;
using System.Xml.Serialization;

using System.Data.SqlClient;

using CloudClass;

using TCWebAPI;


namespace DalroVik
{
    public partial class Form_main : Form
    {
        /// <summary>
        /// 説明:OS のドロップされたファイルの登録(新規)処理
        /// </summary>
        private void NewFileDocument(string enterFolderFullPath, string[] dropItems)
        {
            // Every name check writes its message into this one variable by ref, and the value is
            // never read afterwards in this method.
            string strErrmssage = "";

            // A drop with no items only clears the drag state, so nothing is uploaded and no tree
            // is rebuilt.
            if (dropItems == null)
            {
                DS = CloudClass.DragState.NoneItem;
                DB = CloudClass.DragSource.NoneItem;
                return;
            }

            //  ドラッグ＆ドロップされたファイル格納リスト
            List<String> dragFile_lst = new List<string>();
            //  ドラッグ＆ドロップされたフォルダ格納リスト
            List<String> dragFolder_lst = new List<string>();

            //  ドラッグ＆ドロップしたファイルのファイル拡張子チェック
            foreach (string filePath in dropItems)
            {
                // A path that is neither an existing file nor an existing directory is ignored. A
                // file whose extension boolPermit_Extension rejects is also dropped without a
                // message, so it never reaches the error list.
                if (File.Exists(filePath))
                {
                    //ファイル
                    if (Class_fuc.boolPermit_Extension(Path.GetExtension(filePath)))
                    {
                        dragFile_lst.Add(filePath);
                    }
                }
                else if (Directory.Exists(filePath))
                {
                    //フォルダ
                    dragFolder_lst.Add(filePath);
                }
            }

            //  ドロップを受け付けたフォルダのパスのチェク

            // プロジェクトIDを取得
            Class_fuc.GetProjectID();

            // The target node's FullPath starts with the root node's text, which is removed here.
            // For example "Root\\A\\B" gives pos 5, and Remove(0, 5) leaves "A\\B".
            string enterFolderPath = "";
            int pos = enterFolderFullPath.IndexOf('\\') + 1;
            // IndexOf returns -1 when there is no backslash, so pos is 0 and the path stays empty.
            // A drop on the root node itself is then refused at the next check.
            if (pos > 0) { 
                enterFolderPath = enterFolderFullPath.Remove(0, pos);
            }

            if (string.IsNullOrEmpty(enterFolderPath)) { 
                DS = CloudClass.DragState.NoneItem;
                DB = CloudClass.DragSource.NoneItem;
                return;
            }
            else
            {
                // Folder names from the web API are compared in slash form, so "A\\B" becomes
                // "A/B" before the lookup.
                enterFolderPath = enterFolderPath.Replace("\\", "/");

                List<WebAPI.TerioFolder> folder_lst = Class_fuc.GetFolder_lst();

                string inputFolderPath = "";

                // The match must be exact and case-sensitive on the whole relative path. Only the
                // first folder with that name is used.
                WebAPI.TerioFolder inputFolder = folder_lst.Find(x => x.Name == enterFolderPath);

                if (inputFolder != null) {
                    inputFolderPath = inputFolder.Name;
                }
                
                // If no cloud folder carries the node's path, the drop is abandoned without a
                // message.
                if(string.IsNullOrEmpty(inputFolderPath))
                {
                    DS = CloudClass.DragState.NoneItem;
                    DB = CloudClass.DragSource.NoneItem;
                    return; 
                }

                // Local destination paths below are built with backslashes, while the API-facing
                // fields are converted back to slashes where they are filled in.
                inputFolderPath = inputFolderPath.Replace("/", "\\");

                string _selectedNodePath = "";
                // The node selected before the upload is saved so that ReSelect_TreeCloud can
                // restore it once the tree has been rebuilt.
                _selectedNodePath = treeView_cloud.SelectedNode.FullPath;


                //ドラッグ＆ドロップされたファイルの登録
                List<string> errFileNM_lst = new List<string>();
                if (dragFile_lst.Count > 0)
                {
                    // The overwrite choice carries over from one file to the next. ALL_ORVERW,
                    // ALL_RENAME and ALL_CANCEL stay in force for the rest of the dropped files,
                    // while single answers are reset after each file.
                    OrverWrite or = OrverWrite.NONE;
                    // While true, each invalid name opens the replace dialog. After "YesAll" the
                    // later invalid names are replaced automatically without asking.
                    bool all = true;
                    foreach (string dragFilePath in dragFile_lst)
                    {
                        string fileNM = Path.GetFileName(dragFilePath);
                        string orgFileNM = fileNM;
                        //jpeg追加時にファイル名へ日時を付加
                        string extension = Path.GetExtension(fileNM);
                        if (DalroVik.Properties.Settings.Default.Env_Jpeg_AddDateTime)
                        {
                            // The extension test ignores case, so ".jpg", ".JPG" and ".jpeg" all
                            // qualify. If GetDateTime returns an empty string, the name stays as
                            // it is.
                            if (extension.ToUpper() == ".JPEG" || extension.ToUpper() == ".JPG")
                            {
                                string dt = fol_main.code.JpegToPdf.GetDateTime(dragFilePath);
                                if (!string.IsNullOrEmpty(dt))
                                {
                                    // The returned text is put between the base name and the
                                    // extension, so "photo.jpg" becomes "photo_" + dt + ".jpg".
                                    // Both the display name and the upload name use this new name.
                                    fileNM = string.Format("{0}_{1}", Path.GetFileNameWithoutExtension(fileNM), dt) + Path.GetExtension(fileNM);
                                    orgFileNM = fileNM;
                                }
                            }
                        }

                        // Only the base name is checked, and the extension is kept aside and added
                        // back after replacement.
                        if (!StringCheck.Instance.CheckFileName(Path.GetFileNameWithoutExtension(fileNM), ref strErrmssage))
                        {
                            if (all)
                            {
                                ReplaceFileNameDialog rf = new ReplaceFileNameDialog();
                                rf.SetText(Properties.Resources.msg_ReplaceFileName);
                                string name = StringCheck.Instance.ReplaceFileName(Path.GetFileNameWithoutExtension(fileNM));
                                name = name + Path.GetExtension(fileNM);
                                name = ReplaceSameFileName(name, inputFolderPath);
                                rf.SetName(name);
                                rf.ShowDialog(this);
                                if (rf.Result == ReplaceFileNameDialog.MyDialogResult.YesAll)
                                {
                                    all = false;
                                }
                                else if (rf.Result == ReplaceFileNameDialog.MyDialogResult.No)
                                {
                                    // "No" skips this one file. It is not added to the error list
                                    // and the next dropped file is processed.
                                    continue;
                                }
                                // Pumps pending window messages so that the form repaints after
                                // the modal dialog closes.
                                Application.DoEvents();
                            }
                            // This runs whether or not the dialog was shown, so after "YesAll"
                            // every later invalid name still gets the same automatic replacement.
                            orgFileNM = StringCheck.Instance.ReplaceFileName(Path.GetFileNameWithoutExtension(fileNM));
                            orgFileNM = orgFileNM + Path.GetExtension(fileNM);
                            orgFileNM = ReplaceSameFileName(orgFileNM, inputFolderPath);
                        }
                        if (StringCheck.Instance.CheckFileName(Path.GetFileNameWithoutExtension(orgFileNM), ref strErrmssage))
                        {
                            FileType filetype = Class_fuc.PermitFILETYPE(Path.GetExtension(orgFileNM));
                            // JPEG and Office files are stored as PDFs, and the suffix is appended
                            // rather than swapped in. For example "a.jpg" becomes "a.jpg.pdf".
                            if (filetype == FileType.JPEG || filetype == FileType.OFFICE)
                            {
                                orgFileNM = orgFileNM + ".pdf";
                            }
                            string destFilePath = inputFolderPath + "\\" + orgFileNM;
                            // When Check_sameFileNM returns true, the file is skipped without any
                            // dialog or upload.
                            if (!Check_sameFileNM(destFilePath, dragFilePath))
                            {
                                string destFilePathOrg = destFilePath;
                                string selectFilePath = dragFilePath;
                                // While a sticky "all" choice is active, neither the overwrite
                                // dialog nor the trash-box check below runs for this file.
                                if (or != OrverWrite.ALL_ORVERW && or != OrverWrite.ALL_RENAME && or != OrverWrite.ALL_CANCEL)
                                {
                                    // The dialog appears only when upfile_check reports the
                                    // destination as taken. Otherwise or keeps its current value,
                                    // which is NONE after a reset, and the file is uploaded under
                                    // its own name.
                                    if (Class_fuc.upfile_check(destFilePathOrg))
                                    {
                                        or = show_diarog_orverwrite(destFilePathOrg, UP_CP_MV.UPLOAD);
                                    }

                                    /*------- Cloudフォルダ、削除済ボックス両方を条件に、ファイル存在チェックするので、引数兼用変数の為作成 ------*/
                                    Class_cls.Val_LViewFile allval_LViewFile = new Class_cls.Val_LViewFile();
                                    allval_LViewFile.FoldeID = inputFolder.Id;
                                    allval_LViewFile.OrgFileNM = orgFileNM;
                                    allval_LViewFile.DispFileNM = orgFileNM;
                                    allval_LViewFile.FolderPath = inputFolderPath.Replace("\\", "/");
                                    allval_LViewFile.FilePath = inputFolderPath + "/" + orgFileNM;
                                    allval_LViewFile.LstClass = "0";

                                    // A true result ends the whole drop at once. Files handled
                                    // earlier in the loop have already gone through
                                    // RegistNoneFile, and nothing after this point runs, including
                                    // the tree refresh.
                                    if (IsTrashBoxFile(allval_LViewFile))
                                    {
                                        return;
                                    }
                                    /*------------ここまで--------------*/
                                }
                                Cursor = Cursors.WaitCursor;
                                Application.DoEvents();
                                // CANCEL and ALL_CANCEL skip the upload, but or is still reset
                                // below so that a single cancel affects only this file.
                                if (or != OrverWrite.CANCEL && or != OrverWrite.ALL_CANCEL)
                                {
                                    if (or == OrverWrite.RENAME || or == OrverWrite.ALL_RENAME)
                                    {
                                        Class_cls.Val_LViewFile val_LViewFile = new Class_cls.Val_LViewFile();
                                        // The counter is inserted before the last extension, so
                                        // "a.jpg.pdf" is tried as "a.jpg[1].pdf", then
                                        // "a.jpg[2].pdf", and so on.
                                        string fileNM_WithoutEx = Path.GetFileNameWithoutExtension(orgFileNM);
                                        string extension_File = Path.GetExtension(orgFileNM);
                                        int index = 1;
                                        do
                                        {
                                            orgFileNM = fileNM_WithoutEx + "[" + index.ToString() + "]" + extension_File;
                                            // The loop keeps counting until upfile_check reports a
                                            // free name. That first free name is then checked
                                            // against the trash box before it is used.
                                            if (!Class_fuc.upfile_check(inputFolderPath + "\\" + orgFileNM))
                                            {
                                                val_LViewFile.FoldeID = inputFolder.Id;
                                                val_LViewFile.OrgFileNM = orgFileNM;
                                                val_LViewFile.DispFileNM = orgFileNM;
                                                val_LViewFile.FolderPath = inputFolderPath.Replace("\\", "/");
                                                val_LViewFile.FilePath = inputFolderPath + "/" + orgFileNM;
                                                val_LViewFile.LstClass = "0";
                                                // 同名ファイルがない場合、削除済ボックスの存在チェック
                                                if (IsTrashBoxFile(val_LViewFile))
                                                {
                                                    // A renamed file that is found in the trash box also
                                                    // ends the whole drop.
                                                    return;
                                                }
                                                break;
                                            }
                                            index++;
                                        } while (true);
                                        destFilePathOrg = inputFolderPath + "\\" + orgFileNM;

                                    }
                                    // The destination is rebuilt from the final orgFileNM, so it
                                    // carries the "[n]" suffix when the file was renamed.
                                    destFilePath = inputFolderPath + "\\" + orgFileNM;

                                    RegistNoneFile(selectFilePath, destFilePath, orgFileNM, or);
                                }
                                // Single-file answers go back to NONE so that the next name clash
                                // asks again. The ALL_ answers are kept.
                                if (or == OrverWrite.RENAME || or == OrverWrite.ORVERW || or == OrverWrite.CANCEL)
                                {
                                    or = OrverWrite.NONE;
                                }
                            }
                        }
                        else
                        {
                            errFileNM_lst.Add(fileNM);
                        }
                    }
                }

                //ドラッグ＆ドロップされたフォルダの登録
                if (dragFolder_lst.Count > 0)
                {
                    // The folder branch keeps its own overwrite choice, so an ALL_ answer given
                    // for loose files does not carry over to files inside dropped folders.
                    OrverWrite or = OrverWrite.NONE;
                    TreeNode _tn = (TreeNode)treeView_cloud.Nodes[0].Clone(); //選択したフォルダの前に一時フォルダとして追加する既存のサブフォルダ群を含むoriginalTreeNodeのコピー

                    // This flag is shared by the dropped folders and all their subfolders. One
                    // "YesAll" stops the folder-name dialogs for the rest of the drop.
                    bool all = true;
                    foreach (string folderPath in dragFolder_lst)
                    {

                        //  Rootフォルダ取得
                        string rootPath = Path.GetDirectoryName(folderPath);
                        //  入力したフォルダ取得
                        string folderName = Path.GetFileName(folderPath);
                        string orgFolderName = folderName;
                        // Folder names are checked as a whole, because they have no extension to
                        // set aside.
                        if (!StringCheck.Instance.CheckSubFolderName(folderName, ref strErrmssage))
                        {
                            if (all)
                            {
                                ReplaceFileNameDialog rf = new ReplaceFileNameDialog();
                                rf.SetText(Properties.Resources.msg_ReplaceFolderName);
                                string name = StringCheck.Instance.ReplaceSubFolderName(folderName);
                                name = ReplaceSameFileName(name, inputFolderPath);
                                rf.SetName(name);
                                rf.ShowDialog(this);
                                if (rf.Result == ReplaceFileNameDialog.MyDialogResult.YesAll)
                                {
                                    all = false;
                                }
                                else if (rf.Result == ReplaceFileNameDialog.MyDialogResult.No)
                                {
                                    // "No" skips the whole dropped folder, including its
                                    // subfolders and files.
                                    continue;
                                }
                                Application.DoEvents();
                            }
                            orgFolderName = StringCheck.Instance.ReplaceSubFolderName(folderName);
                            orgFolderName = ReplaceSameFileName(orgFolderName, inputFolderPath);
                        }
                        if (StringCheck.Instance.CheckSubFolderName(orgFolderName, ref strErrmssage))
                        {
                            //以下「/(正スラ)」で統合しない。パスは WebApi の引数に渡すので。
                            string folderPathUnifiedSlash = inputFolderPath + "\\" + orgFolderName;
                            // Example: inputFolderPath "A\\B" and folder "Docs" give "A\\B\\Docs",
                            // which becomes "A/B/Docs" for the API calls.
                            folderPathUnifiedSlash = folderPathUnifiedSlash.Replace("\\", "/");

                            //  削除済ボックスに存在するかチェック
                            TCWebAPI.WebApiRetern WRet1 = Class_fuc.IsExistsFolderInTrashBox(Class_fuc.GetProjectID(), folderPathUnifiedSlash);
                            // A failed trash-box query shows the server's message, restores the
                            // cursor and drag state, and leaves the method. Folders already added
                            // to noneFolder_lst stay there.
                            if (!WRet1.NoError())
                            {
                                MessageBox.Show(
                                    this,
                                    WRet1.CustomErrorMessage,
                                    this.Text,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Exclamation);
                                Cursor = Cursors.Default;
                                Application.DoEvents();
                                DS = CloudClass.DragState.NoneItem;
                                DB = CloudClass.DragSource.NoneItem;
                                return;
                            }
                            //  フォルダがない場合登録
                            if (!Check_sameFolder(folderPathUnifiedSlash))
                            {
                                noneFolder_lst.Add(folderPathUnifiedSlash);
                                Class_fuc.Get_subTreeNode_Cloud_none(folderPathUnifiedSlash, ref _tn);
                            }

                            //Rootフォルダ以下のサブフォルダの登録
                            foreach (string path in Class_fuc.GetDirectorys_lst(folderPath))
                            {
                                string subFolderName = Path.GetFileName(path);
                                string orgSubFolderName = subFolderName;
                                if (!StringCheck.Instance.CheckSubFolderName(subFolderName, ref strErrmssage))
                                {
                                    if (all)
                                    {
                                        ReplaceFileNameDialog rf = new ReplaceFileNameDialog();
                                        rf.SetText(Properties.Resources.msg_ReplaceFolderName);
                                        string name = StringCheck.Instance.ReplaceSubFolderName(subFolderName);
                                        name = ReplaceSameFileName(name, folderPathUnifiedSlash);
                                        rf.SetName(name);
                                        rf.ShowDialog(this);
                                        if (rf.Result == ReplaceFileNameDialog.MyDialogResult.YesAll)
                                        {
                                            all = false;
                                        }
                                        else if (rf.Result == ReplaceFileNameDialog.MyDialogResult.No)
                                        {
                                            // Skipping a subfolder here does not skip its files.
                                            // The file loop below walks the disk separately and
                                            // builds their folder path on its own.
                                            continue;
                                        }
                                        Application.DoEvents();
                                    }
                                    orgSubFolderName = StringCheck.Instance.ReplaceSubFolderName(subFolderName);
                                    orgSubFolderName = ReplaceSameFileName(orgSubFolderName, folderPathUnifiedSlash);
                                }
                                // orgSubFolderName only decides whether the subfolder is
                                // registered. The path that is registered is rebuilt below from
                                // the local names on disk.
                                if (StringCheck.Instance.CheckSubFolderName(orgSubFolderName, ref strErrmssage))
                                {
                                    // Example: rootPath "C:\\x" and path "C:\\x\\Docs\\Sub" give
                                    // "\\Docs\\Sub" after Remove. After trimming and splitting
                                    // this is ["Docs", "Sub"], and each part is passed through
                                    // ReplaceSubFolderName.
                                    string[] subFolderName_arry = path.Remove(0, rootPath.Length).TrimStart(Path.DirectorySeparatorChar).Split('\\', Path.DirectorySeparatorChar);
                                    string subFolderNames = "";
                                    for (int _num = 0; _num < subFolderName_arry.Length; _num++)
                                    {
                                        if (!string.IsNullOrEmpty(subFolderNames))
                                        {
                                            subFolderNames = subFolderNames + "/";
                                        }
                                        subFolderNames = subFolderNames + StringCheck.Instance.ReplaceSubFolderName(subFolderName_arry[_num]);
                                    }
                                    // With inputFolderPath "A\\B" the result is "A\\B/Docs/Sub",
                                    // which the next line turns into "A/B/Docs/Sub".
                                    subFolderNames = inputFolderPath + "/" + subFolderNames;
                                    subFolderNames = subFolderNames.Replace("\\", "/");

                                    //  削除済ボックスに存在するかチェック
                                    TCWebAPI.WebApiRetern WRet2 = Class_fuc.IsExistsFolderInTrashBox(Class_fuc.GetProjectID(), subFolderNames);
                                    // This has the same early exit as for the top folder, and
                                    // again the cursor and drag state are restored before
                                    // returning.
                                    if (!WRet2.NoError())
                                    {
                                        MessageBox.Show(
                                            this,
                                            WRet2.CustomErrorMessage,
                                            this.Text,
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Exclamation);
                                        Cursor = Cursors.Default;
                                        Application.DoEvents();
                                        DS = CloudClass.DragState.NoneItem;
                                        DB = CloudClass.DragSource.NoneItem;
                                        return;
                                    }

                                    //  フォルダがない場合登録
                                    if (!Check_sameFolder(subFolderNames))
                                    {
                                        noneFolder_lst.Add(subFolderNames);
                                        Class_fuc.Get_subTreeNode_Cloud_none(subFolderNames, ref _tn);
                                    }
                                }
                            }

                            //Rootフォルダ以下のファイルの登録
                            bool all_file = true;
                            // Every file in the whole tree under the dropped folder is visited,
                            // and files with a rejected extension are skipped without a message.
                            foreach (string subfile in Directory.GetFiles(folderPath, "*.*", SearchOption.AllDirectories))
                            {
                                if (!Class_fuc.boolPermit_Extension(Path.GetExtension(subfile)))
                                {
                                    continue;
                                }
                                string filename = Path.GetFileName(subfile);
                                string orgFileNM = filename;

                                //jpeg追加時にファイル名へ日時を付加
                                string extension = Path.GetExtension(filename);
                                if (DalroVik.Properties.Settings.Default.Env_Jpeg_AddDateTime)
                                {
                                    if (extension.ToUpper() == ".JPEG" || extension.ToUpper() == ".JPG")
                                    {
                                        string dt = fol_main.code.JpegToPdf.GetDateTime(subfile);
                                        if (!string.IsNullOrEmpty(dt))
                                        {
                                            filename = string.Format("{0}_{1}", Path.GetFileNameWithoutExtension(filename), dt) + Path.GetExtension(filename);
                                            orgFileNM = filename;
                                        }
                                    }
                                }

                                //  ファイルが存在するフォルダのクラウド上のパス
                                string[] fileFolderName_arry = Path.GetDirectoryName(subfile.Remove(0, rootPath.Length)).TrimStart(Path.DirectorySeparatorChar).Split('\\', Path.DirectorySeparatorChar);
                                string fileFolderNames = "";
                                for (int _num = 0; _num < fileFolderName_arry.Length; _num++)
                                {
                                    if (!string.IsNullOrEmpty(fileFolderNames))
                                    {
                                        fileFolderNames = fileFolderNames + "/";
                                    }
                                    fileFolderNames = fileFolderNames + StringCheck.Instance.ReplaceSubFolderName(fileFolderName_arry[_num]);
                                }
                                // The result keeps inputFolderPath's backslashes, as in
                                // "A\\B/Docs/Sub". Lookups below convert it to all slashes where
                                // they need to match API names.
                                string fileFolderPath = inputFolderPath + "/" + fileFolderNames;

                                if (!StringCheck.Instance.CheckFileName(Path.GetFileNameWithoutExtension(filename), ref strErrmssage))
                                {
                                    if (all_file)
                                    {
                                        ReplaceFileNameDialog rf = new ReplaceFileNameDialog();
                                        rf.SetText(Properties.Resources.msg_ReplaceFileName);
                                        string name = StringCheck.Instance.ReplaceFileName(Path.GetFileNameWithoutExtension(filename));
                                        name = name + Path.GetExtension(filename);
                                        // The proposed name is built against the file's own cloud
                                        // folder, not against the drop target.
                                        name = ReplaceSameFileName(name, fileFolderPath);
                                        rf.SetName(name);
                                        rf.ShowDialog(this);
                                        if (rf.Result == ReplaceFileNameDialog.MyDialogResult.YesAll)
                                        {
                                            all_file = false;
                                        }
                                        else if (rf.Result == ReplaceFileNameDialog.MyDialogResult.No)
                                        {
                                            // "No" skips only this file. The walk continues with
                                            // the next file in the folder tree.
                                            continue;
                                        }
                                    }
                                    orgFileNM = StringCheck.Instance.ReplaceFileName(Path.GetFileNameWithoutExtension(filename));
                                    orgFileNM = orgFileNM + Path.GetExtension(filename);
                                    orgFileNM = ReplaceSameFileName(orgFileNM, fileFolderPath);
                                }
                                if (StringCheck.Instance.CheckFileName(Path.GetFileNameWithoutExtension(orgFileNM), ref strErrmssage))
                                {
                                    FileType filetype = Class_fuc.PermitFILETYPE(Path.GetExtension(orgFileNM));
                                    if (filetype == FileType.JPEG || filetype == FileType.OFFICE)
                                    {
                                        orgFileNM = orgFileNM + ".pdf";
                                    }
                                    // The destination is built with a slash before the file name
                                    // so that Check_sameFileNM compares it in slash form.
                                    string destFilePath = fileFolderPath + "/" + orgFileNM; //比較の為スラッシュで統一しておく
                                    if (!Check_sameFileNM(destFilePath, subfile))
                                    {
                                        string destFilePathOrg = destFilePath;
                                        string selectFilePath = subfile;
                                        // This is the same overwrite rule as for loose files,
                                        // folded into one condition. The dialog appears only when
                                        // no sticky choice is set and the destination is taken.
                                        if (or != OrverWrite.ALL_ORVERW && or != OrverWrite.ALL_RENAME && or != OrverWrite.ALL_CANCEL && Class_fuc.upfile_check(destFilePathOrg))
                                        {
                                            or = show_diarog_orverwrite(destFilePathOrg, UP_CP_MV.UPLOAD);
                                        }

                                        /*------- Cloudフォルダ、削除済ボックス両方を条件に、ファイル存在チェックするので、引数兼用変数の為作成 ------*/
                                        Class_cls.Val_LViewFile allval_LViewFile = new Class_cls.Val_LViewFile();
                                        // The folder list is fetched again for each file, and the
                                        // file's folder path is converted to slashes to match API
                                        // names. If no folder has that name, the trash-box checks
                                        // for this file are skipped.
                                        WebAPI.TerioFolder exFolder = Class_fuc.GetFolder_lst().Find(x => x.Name == fileFolderPath.Replace("\\", "/"));
                                        if (exFolder != null)
                                        {
                                            allval_LViewFile.FoldeID = exFolder.Id;
                                            allval_LViewFile.OrgFileNM = orgFileNM;
                                            allval_LViewFile.DispFileNM = orgFileNM;
                                            allval_LViewFile.FolderPath = fileFolderPath.Replace("\\", "/");
                                            allval_LViewFile.FilePath = fileFolderPath + "/" + orgFileNM;
                                            allval_LViewFile.LstClass = "0";
                                            // This check runs for each file that reaches this
                                            // point, whatever the sticky choice is. A hit ends the
                                            // whole drop.
                                            if (IsTrashBoxFile(allval_LViewFile))
                                            {
                                                return;
                                            }
                                        }
                                        /*------------ここまで--------------*/

                                        Cursor = Cursors.WaitCursor;
                                        Application.DoEvents();
                                        if (or != OrverWrite.CANCEL && or != OrverWrite.ALL_CANCEL)
                                        {
                                            if (or == OrverWrite.RENAME || or == OrverWrite.ALL_RENAME)
                                            {
                                                string fileNM_WithoutEx = Path.GetFileNameWithoutExtension(orgFileNM);
                                                string extension_File = Path.GetExtension(orgFileNM);
                                                int index = 1;
                                                do
                                                {
                                                    orgFileNM = fileNM_WithoutEx + "[" + index.ToString() + "]" + extension_File;
                                                    if (!Class_fuc.upfile_check(fileFolderPath + "\\" + orgFileNM))
                                                    {
                                                        if (exFolder != null)
                                                        {
                                                            allval_LViewFile.FoldeID = exFolder.Id;
                                                            allval_LViewFile.OrgFileNM = orgFileNM;
                                                            allval_LViewFile.DispFileNM = orgFileNM;
                                                            allval_LViewFile.FolderPath = fileFolderPath.Replace("\\", "/");
                                                            allval_LViewFile.FilePath = fileFolderPath + "/" + orgFileNM;
                                                            allval_LViewFile.LstClass = "0";

                                                            // 同名ファイルがない場合、削除済ボックスの存在チェック
                                                            if (IsTrashBoxFile(allval_LViewFile))
                                                            {
                                                                return;
                                                            }
                                                        }

                                                        break;
                                                    }
                                                    index++;
                                                } while (true);
                                                destFilePathOrg = fileFolderPath + "\\" + orgFileNM;
                                            }

                                            RegistNoneFile(selectFilePath, destFilePathOrg, orgFileNM, or);
                                        }
                                        // Single answers are reset per file here too, and the ALL_
                                        // choices stay in force across all dropped folders.
                                        if (or == OrverWrite.RENAME || or == OrverWrite.ORVERW || or == OrverWrite.CANCEL)
                                        {
                                            or = OrverWrite.NONE;
                                        }
                                    }
                                }
                                else
                                {
                                    errFileNM_lst.Add(filename);
                                }
                            }
                        }
                    }
                    // The expanded state of the live tree is copied onto the clone first, so that
                    // opened folders stay open after the swap.
                    CopyNodeExpanted(treeView_cloud.Nodes[0], _tn);
                    // The live root keeps its own node object, and only its children are replaced
                    // by those of the clone.
                    treeView_cloud.Nodes[0].Nodes.Clear();
                    for (int cnt = 0; cnt < _tn.Nodes.Count; cnt++)
                    {
                        TreeNode treeNode = _tn.Nodes[cnt];
                        treeView_cloud.Nodes[0].Nodes.Add(treeNode);
                    }
                }

                // This lists the dropped names whose replaced names still failed the name check,
                // from both the loose files and the folders.
                show_msg_errornm(errFileNM_lst);

                //リスト展開
                ReSelect_TreeCloud(_selectedNodePath, enterFolderFullPath, "", false);
                upButtonEnabled();
                Cursor = Cursors.Default;
                Application.DoEvents();
            }
            DS = CloudClass.DragState.NoneItem;
            DB = CloudClass.DragSource.NoneItem;
        }

        /// <summary>
        /// Walks the source tree and, for each child that has a node with the same Text in the
        /// destination, expands that node when the source child is expanded. It never collapses a
        /// node and does not change a node that has no match.
        /// </summary>
        private void CopyNodeExpanted(TreeNode srcNode, TreeNode dstNode)
        {
            foreach (TreeNode child in srcNode.Nodes)
            {
                // SearchNode looks through the whole destination subtree, not only the direct
                // children. A deeper node with the same text can therefore be matched when no
                // direct child carries it.
                TreeNode copyNode = SearchNode(dstNode.Nodes, child.Text);
                if (copyNode != null)
                {
                    if (child.IsExpanded)
                    {
                        copyNode.Expand();
                    }
                    // Recursion pairs the source child with the matched node, so grandchildren are
                    // looked up only under that match.
                    CopyNodeExpanted(child, copyNode);
                }
            }
        }
        /// <summary>
        /// Searches depth-first in pre-order: a node is tested before its children, and siblings
        /// are tested in collection order. The first node whose Text matches exactly, including
        /// case, is returned, or null when none does.
        /// </summary>
        private TreeNode SearchNode(TreeNodeCollection tns, string text)
        {
            foreach (TreeNode tn in tns)
            {
                if (tn.Text.Equals(text))
                {
                    return tn;
                }
                else
                {
                    if (tn.Nodes != null)
                    {
                        // A match anywhere under this node is returned before the search moves on
                        // to the node's later siblings.
                        TreeNode findNode = SearchNode(tn.Nodes, text);
                        if (findNode != null)
                        {
                            return findNode;
                        }
                    }
                }
            }
            return null;
        }


    }
}
