/*
 * Dialog for browsing the local file system and choosing .Terio files and folders to register.
 * Navigation state is nowPath, which holds a directory path or null for the drive list.
 * updateListView refills the list and moves nowPath only when the listing succeeds. OK turns the
 * selected items into three lists: direct folders, direct files, and a flat list that also holds
 * the .Terio files found recursively under the selected folders. The owner reads them through
 * GetSelectedList after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using DalroVik.Properties;

namespace DalroVik.fol_main
{
    public partial class TcRegistListView : Form
    {
        /// <summary>
        /// Image positions filled in TcRegistListView_Load; an item's type is read from its
        /// ImageIndex. Drive items keep the default index, so they match neither folder nor file.
        /// </summary>
        private const int IMAGE_FOLDER = 0;
        private const int IMAGE_FILE = 1;
        private const int IMAGE_DRIVE = 2;

        /// <summary>
        /// null means the drive list is shown.
        /// </summary>
        private string nowPath = "";                                    // 現在のパス
        /// <summary>
        /// Flat result: selected folders with a trailing backslash, selected files, then the
        /// recursive search results.
        /// </summary>
        private List<string> selectedAllList = new List<string>();      // 選択されたフォルダ、ファイル一覧
        private List<string> viewSelectedFolderList = new List<string>();           // 直下のフォルダ一覧
        private List<string> viewSelectedFileList = new List<string>();           // 直下のファイル一覧
        /// <summary>
        /// Directory that was open when OK was pressed.
        /// </summary>
        private string viewSelectedParent = "";         // 親ディレクトリ

        /*
            インターフェース
        */
        /**
        * @brief    選択済みフォルダレジストリ一覧を取得
        *
        * @param    selectedFolderList       選択済みフォルダ一覧（OutPut）
        * @param    selectedFileList         選択済みファイル一覧（OutPut）
        * @param    selectedParentPath       親ディレクトリ（OutPut）
        * 
        * @return   選択済みフォルダレジストリ
        **/
        public List<Form_main.TcRegistListInfo> GetSelectedList(
            ref List<Form_main.TcRegistListInfo> selectedFolderList,
            ref List<Form_main.TcRegistListInfo> selectedFileList,
            ref string selectedParentPath
        ){
            // Null out-parameters are replaced by new lists, and given lists are cleared before
            // filling. Each path is wrapped in a new TcRegistListInfo with only filePath set.
            List<Form_main.TcRegistListInfo> ret = new List<Form_main.TcRegistListInfo>();
            if (selectedFolderList == null) {
                selectedFolderList = new List<Form_main.TcRegistListInfo>();
            }
            if (selectedFileList == null) {
                selectedFileList = new List<Form_main.TcRegistListInfo>();
            }
            selectedFolderList.Clear();
            selectedFileList.Clear();
            selectedParentPath = viewSelectedParent;
            foreach (string folder in viewSelectedFolderList) {
                Form_main.TcRegistListInfo addObj = new Form_main.TcRegistListInfo();
                addObj.filePath = folder;
                selectedFolderList.Add(addObj);
            }
            foreach (string file in viewSelectedFileList) {
                Form_main.TcRegistListInfo addObj = new Form_main.TcRegistListInfo();
                addObj.filePath = file;
                selectedFileList.Add(addObj);
            }
            foreach (string info in selectedAllList) {
                Form_main.TcRegistListInfo addObj = new Form_main.TcRegistListInfo();
                addObj.filePath = info;
                ret.Add(addObj);
            }
            return ret;
        }

        public TcRegistListView()
        {
            InitializeComponent();
        }

        /* Load時実行 */
        private void TcRegistListView_Load(object sender, EventArgs e)
        {
            // 追加した画像をすぐ複製するようにハンドルを作っておく（Mono はそれまで破棄される画像を参照で持つ）
            IntPtr imageListHandle = TcRegistListViewImageList.Handle;
            // The order sets the indices: the folder icon at 0 (a blank bitmap if the resource
            // cannot be converted), then blank bitmaps at 1 and 2.
            TcRegistListViewImageList.Images.Clear();
            try
            {
                using (Bitmap bitmap = new Icon(Resources.Folder16, 16, 16).ToBitmap())
                {
                    TcRegistListViewImageList.Images.Add(bitmap);
                }
            }
            catch
            {
                using (Bitmap bitmap = new Bitmap(16, 16))
                {
                    TcRegistListViewImageList.Images.Add(bitmap);
                }
            }
            using (Bitmap bitmap = new Bitmap(16, 16))
            {
                TcRegistListViewImageList.Images.Add(bitmap);
            }
            using (Bitmap bitmap = new Bitmap(16, 16))
            {
                TcRegistListViewImageList.Images.Add(bitmap);
            }

            TcRegistListViewList.SmallImageList = TcRegistListViewImageList;
        }

        /* 描画完了時実行 */
        private void TcRegistListView_Shown(object sender, EventArgs e)
        {
            this.Text = Resources.msg_tcRegist_selectFolder_title;
            TcRegistListViewLabel.Text = Resources.msg_tcRegist_listview;
            TcRegistListViewUpPathButton.Text = Resources.button_tcRegist_folderUp;
            // システムドライブのルートから（Windows では C:\）
            string root = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile));
            TcRegistListViewPathText.Text = root;
            updateListView(root);
        }

        /* ウィンドウが閉じられた際に実行 */
        private void TcRegistListView_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Close();
        }

        /* 親ディレクトリへ以降ボタンが押された際に実行 */
        private void TcRegistListViewUpPathButton_Click(object sender, EventArgs e)
        {
            // The drive list has no parent. GetParent of a drive root returns null, which switches
            // to the drive list. Example: C:\Users goes to C:\, then C:\ goes to the drives.
            if (nowPath == null) return;
            DirectoryInfo tmpParent = Directory.GetParent(nowPath);
            if (tmpParent == null) {
                updateListView(null);
                return;
            }
            updateListView(tmpParent.FullName);
        }

        /* OKボタンが押された際に実行 */
        private void TcRegistListViewOKButton_Click(object sender, EventArgs e)
        {
            selectedAllList.Clear();
            List<string> targetParent = new List<string>();
            // OK is disabled at the drive list, so nowPath names a directory here and Path.Combine
            // gets a real parent.
            viewSelectedParent = nowPath;

            foreach (ListViewItem item in TcRegistListViewList.SelectedItems)
            {
                string path = Path.Combine(nowPath, item.Text);
                // A folder is recorded with a trailing backslash in the flat list and queued for
                // recursive search; any other item is treated as a file.
                if (item.ImageIndex == IMAGE_FOLDER)
                {
                    viewSelectedFolderList.Add(path);
                    targetParent.Add(path);
                    selectedAllList.Add(path + "\\");
                    continue;
                }
                viewSelectedFileList.Add(path);
                selectedAllList.Add(path);
            }

            // Recursive results are appended after all direct selections. An exception from
            // listing a selected folder's top-level files is not caught here.
            foreach (string parent in targetParent)
            {
                List<string> tmp = SearchAlravioFileFromFolder(parent);
                if (tmp != null)
                    selectedAllList.AddRange(tmp);
            }

            DialogResult = DialogResult.OK;
            this.Close();
        }

        /* キャンセルボタンが押された際に実行 */
        private void TcRegistListViewCancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /* フォルダ、ディスクをダブルクリックすると移動するイベント */
        private void TcRegistListViewList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Files are ignored, while folders and drives are opened. At the drive list the item
            // text is already a root such as D:\, so it is used as it stands.
            if (TcRegistListViewList.SelectedItems[0].ImageIndex == IMAGE_FILE)
                return;
            string dir;
            if (nowPath == null)
            {
                dir = TcRegistListViewList.SelectedItems[0].Text;
            }
            else
            {
                dir = Path.Combine(nowPath, TcRegistListViewList.SelectedItems[0].Text);
            }
            updateListView(dir);
        }

        /// <summary>
        /// 指定したディレクトリのサブディレクトリ一覧取得
        /// </summary>
        /// <param name="path">チェックするディレクトリ</param>
        /// <returns></returns>
        public static List<string> getFolderList(string path)
        {
            List<string> targetPathList = new List<string>();
            try
            {
                // Any failure from Directory.GetDirectories is replaced by a bare Exception, so
                // callers learn only that the listing failed.
                string[] pathList = Directory.GetDirectories(path);
                targetPathList.AddRange(pathList);
            }
            catch (Exception)
            {
                throw new Exception();
            }
            return targetPathList;
        }

        /// <summary>
        /// リストビューを現在のディレクトリ内の一覧で更新
        /// </summary>
        /// <param name="path">現在のディレクトリ</param>
        private void updateListView(string path)
        {
            // Cleared first. On a listing error the method returns early, so nowPath and the path
            // box keep the previous directory while the list may be empty or partly filled.
            TcRegistListViewList.Items.Clear();
            if (path == null) // パスがnullの場合はディスク一覧を表示
            {
                updateListViewForDrives();
                TcRegistListViewUpPathButton.Enabled = false;
                TcRegistListViewOKButton.Enabled = false;
            }
            else
            {
                try
                {
                    /* サブディレクトリを追加 */
                    List<string> pathList = getFolderList(path);
                    // A subfolder is shown only if its own subdirectories can be listed; one that
                    // throws, for example when access is denied, is skipped.
                    foreach (string targetPath in pathList)
                    {
                        // アクセスチェック
                        try
                        {
                            /* アクセスしているだけ... */
                            List<string> _check = getFolderList(targetPath);
                            Directory.GetFiles(path, "*.Terio");
                        }
                        catch (Exception)
                        {
                            continue;
                        }

                        ListViewItem item = new ListViewItem(Path.GetFileName(targetPath));
                        item.ImageIndex = IMAGE_FOLDER;
                        TcRegistListViewList.Items.Add(item);
                    }

                    /* ファイルを追加 */
                    string[] fileList = Directory.GetFiles(path, "*.Terio");
                    // A .Terio file is listed only if it can be opened for reading; the reader is
                    // closed right away.
                    foreach (string file in fileList)
                    {
                        // アクセスチェック
                        try
                        {
                            using (StreamReader reader = new StreamReader(file))
                            {
                                ListViewItem item = new ListViewItem(Path.GetFileName(file));
                                item.ImageIndex = IMAGE_FILE;
                                TcRegistListViewList.Items.Add(item);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Up and OK are enabled only after a directory listing succeeds; the drive
                    // list disables both.
                    TcRegistListViewUpPathButton.Enabled = true;
                    TcRegistListViewOKButton.Enabled = true;
                }
                catch (Exception)
                {
                    // アクセスエラー
                    return;
                }
            }
            // Reached only on success or for the drive list (null), so nowPath names what is
            // shown.
            nowPath = path;
            TcRegistListViewPathText.Text = nowPath;
        }

        /// <summary>
        /// リストビューをディスク一覧に更新
        /// </summary>
        private void updateListViewForDrives()
        {
            // Only ready drives are listed; an exception while checking a drive skips that drive.
            DriveInfo[] drives = DriveInfo.GetDrives();
            for (int i = 0; i < drives.Length; i++)
            {
                try
                {
                    if (drives[i].IsReady)
                    {
                        ListViewItem item = new ListViewItem(drives[i].Name);
                        TcRegistListViewList.Items.Add(item);
                    }
                }
                catch (Exception) { /* 蓋 */ }
            }
        }

        /// <summary>
        /// 指定されたディレクトリ直下から、Terioファイルを検索
        /// </summary>
        /// <param name="path">ディレクトリ</param>
        /// <returns></returns>
        public static List<string> SearchAlravioFileFromFolder(string path, bool all = true)
        {
            List<string> retList = new List<string>();
            // Only readable files are kept. An exception from this top-level listing reaches the
            // caller; in nested calls it is caught by the caller's try block below.
            string[] fileList = Directory.GetFiles(path, "*.Terio");
            foreach (string file in fileList) {
                try {
                    using (StreamReader reader = new StreamReader(file)) {
                        retList.Add(file);
                    }
                }
                catch(Exception){ /* 蓋 */ }
            }
            // all = false stops at the given directory. Nested calls use the default true, so the
            // whole tree is searched.
            if (!all) {
                return retList;
            }

            try {
                // Depth-first: each subfolder's "\\"-ended path is followed by its own contents.
                // Example: C:\A with x.Terio and B\y.Terio gives C:\A\x.Terio, C:\A\B\,
                // C:\A\B\y.Terio. Any exception ends this loop and keeps the entries already
                // added.
                List<string> folderList = TcRegistListView.getFolderList(path);
                foreach (string folder in folderList) {
                    retList.Add(folder + "\\");
                    retList.AddRange(SearchAlravioFileFromFolder(folder));
                }
            }
            catch (Exception) { /* 蓋 */ }
            return retList;
        }

    }
}
