using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using CloudClass;
using DalroVik.fol_preview;

namespace DalroVik
{
    public partial class Form_main : Form
    {
        #region 起動・画面の切替・サインアウト

        private void Form_main_Load(object sender, EventArgs e)
        {
            // 前回終了時の位置・大きさ・状態
            Rectangle bounds = Properties.Settings.Default.Bounds;
            // A zero width or height means no size was ever saved, so the window keeps its
            // designer bounds.
            if (bounds.Width > 0 && bounds.Height > 0)
            {
                Bounds = bounds;
            }
            if (Properties.Settings.Default.WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Maximized;
            }

            // 保存したログインID
            checkBox_retention.Checked = Properties.Settings.Default.accountID_save;
            textBox_loginid.Text = Properties.Settings.Default.accountID;

            listView_cloud.ListViewItemSorter = new ListViewItemComparer();
            // 一覧のイメージリストは追加した画像をすぐ複製するようにハンドルを作っておく
            // （Mono はハンドルを作るまで画像を参照で持つため、追加後に破棄される画像が描画時に使えなくなる）
            IntPtr imageListHandle = imageList_cloudFile_small.Handle;
            // Only the getter matters here: reading Handle forces the large list's handle to be
            // created, and the value is discarded.
            imageListHandle = imageList_cloudFile_large.Handle;

            // ビューワーから本画面の処理を呼ぶ
            pdfView1.FormMain = this;
            pdfView1.SetLabel(ref label_ViewFileNM);
            PdfViewData.Instance.StartSavePdf = StartViewerSavePdf;
            PdfViewData.Instance.EndSavePdf = EndViewerSavePdf;
            PdfViewData.Instance.PrintStart = PrintStart;
            PdfViewData.Instance.PrintEnd = PrintEnd;
            PdfViewData.Instance.PrintCancel = PrintCancel;

            // 自プロセスへのドロップを見分けるため
            mypid = (uint)Process.GetCurrentProcess().Id;

            Panel_Select(FormPanelMode.signin);

            // サーバーの設定(レジストリ)が読めなければ使えない
            if (RegistrySettingError)
            {
                MessageBox.Show(this, Properties.Resources.err_RegistrySetting, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Close is queued so it runs after Load has returned instead of inside it.
                BeginInvoke(new MethodInvoker(Close));
            }
        }

        /// <summary>
        /// サインイン画面とメイン画面を切り替える。
        /// サインイン画面からメイン画面に切り替えるときは、前回のプロジェクトを開いて自動同期を始める。
        /// </summary>
        private void Panel_Select(FormPanelMode mode)
        {
            bool signedIn = mode == FormPanelMode.main;
            // This must be read before the panels are switched below, because hiding panel_login
            // would make it false.
            bool fromSignIn = signedIn && panel_login.Visible;

            ToolStripMenuItem_setting.Enabled = signedIn;
            ToolStripMenuItem_file_signout.Enabled = signedIn;
            契約内容ToolStripMenuItem.Enabled = signedIn;

            if (!signedIn)
            {
                panel_main.Visible = false;
                panel_login.Visible = true;
                textBox_password.Text = "";
                // When a login ID is remembered, focus goes straight to the password.
                ActiveControl = string.IsNullOrEmpty(textBox_loginid.Text) ? textBox_loginid : textBox_password;
                return;
            }

            // 権限による管理メニュー
            ToolStripMenuItem_setting_managementUser.Enabled = Class_fuc._Auth_flg.TS0;
            ToolStripMenuItem_setting_managementProject.Enabled = Class_fuc._Auth_flg.TS0
                || (Class_fuc._Auth_flg.TS0P && Class_fuc._WebApi.ProjectList.Count != 0);
            panel_TS0.Visible = Class_fuc._Auth_flg.TS0 || Class_fuc._Auth_flg.TS0P;
            buttonManagementUser.Enabled = ToolStripMenuItem_setting_managementUser.Enabled;
            buttonManagementProject.Enabled = ToolStripMenuItem_setting_managementProject.Enabled;

            panel_login.Visible = false;
            panel_main.Visible = true;

            if (fromSignIn)
            {
                string projectId = Get_PreProjectID();
                ApplicationData.Instance.SelectProjectID = projectId;
                // サインイン中はプログレスダイアログのスレッドが X のイベントを読むため、Mono では
                // 表示中のツリーを展開するとスクロールのイベントを待ち続ける。描画を止めて組み立てる。
                treeView_cloud.BeginUpdate();
                SetComboboxProject(projectId);
                // The handler is called directly so the chosen project's tree is built while
                // drawing is stopped.
                comboBox_projectSelect_SelectedIndexChanged(comboBox_projectSelect, EventArgs.Empty);
                treeView_cloud.EndUpdate();

                // SignOut clears this flag, so each sign-in starts auto-sync afresh.
                startAutoUpdate_flg = true;
                StartAutoSynchro();
            }
        }

        /// <summary>
        /// 画面の状態を設定に保存する
        /// </summary>
        private void main_save()
        {
            // An empty selection does not overwrite the saved project, so the last real project is
            // reopened next time.
            if (!string.IsNullOrEmpty(ApplicationData.Instance.SelectProjectID))
            {
                Properties.Settings.Default.ProjectID = ApplicationData.Instance.SelectProjectID;
            }
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// サインアウトしてサインイン画面に戻る
        /// </summary>
        /// <param name="confirm">true: サインアウトしてよいか確認する</param>
        private void SignOut(bool confirm)
        {
            if (confirm)
            {
                // Files or raw data not yet registered switch the prompt to a warning, since
                // signing out discards these lists below.
                bool unregistered = noneFile_lst.Count > 0 || noneFileListRawData.Count > 0;
                if (MessageBox.Show(this,
                        unregistered ? Properties.Resources.msg_unregistered_signout : Class_MSG.msgLst.SignOut_Conf,
                        Text, MessageBoxButtons.YesNo,
                        unregistered ? MessageBoxIcon.Warning : MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
            }

            // 自動同期を止める（次のサインインで新しく始める）
            startAutoUpdate_flg = false;
            dele_sUpdate = null;

            if (_viewerViewMode != BMPCanvas.ViewerMode.Off)
            {
                CloseViewer();
            }
            ApplicationData.Instance.CancelThumbnailDownload();

            Class_fuc.SignOut();
            _AcountID = "";

            noneFile_lst = new List<nonefile>();
            noneFolder_lst = new List<string>();
            waitFile_lst = new List<waitfile>();
            noneFileListRawData = new List<nonefile>();
            noneFolderListDelivery = new List<string>();
            // The handler is detached before DataSource is cleared so that emptying the list does
            // not run a project load during sign-out.
            comboBox_projectSelect.SelectedIndexChanged -= new EventHandler(comboBox_projectSelect_SelectedIndexChanged);
            comboBox_projectSelect.DataSource = null;
            treeView_cloud.Nodes.Clear();
            listView_cloud.Items.Clear();
            listBox_info_infomation.Items.Clear();
            listView_info_searchResult.Items.Clear();
            toolStripStatusLabel_state.Text = "";

            // This also clears the password and sets focus on the sign-in panel.
            Panel_Select(FormPanelMode.signin);
        }

        /// <summary>
        /// ドキュメント一覧の取得開始（一覧がそろうまで自動同期とプロジェクトの切替を止める）
        /// </summary>
        private void GetDocumentListStart()
        {
            documentListGetEndFlg = false;
            comboBox_projectSelect.Enabled = false;
            toolStripStatusLabel_state.Text = Properties.Resources.msg_GetDocumentList;
        }

        /// <summary>
        /// ドキュメント一覧の取得終了
        /// </summary>
        private void GetDocumentListEnd()
        {
            documentListGetEndFlg = true;
            // Switching projects is allowed only when no sync is running and there is at least one
            // project.
            comboBox_projectSelect.Enabled = notSynchronism_flg && comboBox_projectSelect.Items.Count > 0;
            toolStripStatusLabel_state.Text = "";
        }

        /// <summary>
        /// 画像のないイメージリスト用の空白の画像
        /// </summary>
        private static Image[] BlankImages(int count, Size size)
        {
            Image[] images = new Image[count];
            for (int i = 0; i < count; i++)
            {
                // Each call creates new bitmaps that the caller must dispose. A count of zero
                // returns an empty array.
                images[i] = new Bitmap(size.Width, size.Height);
            }
            return images;
        }

        #endregion
    }
}
