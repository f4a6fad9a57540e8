/*
 * Sets up the main form's trial gating, file search and sync, and the upload of documents and raw
 * data, and opens and closes the PDF viewer panel. CheckTrial reads the trial state from
 * Class_fuc._WebApi, shows any warning, and fixes which download and viewer buttons are visible.
 * An upload starts in button_serverUpload_Click and runs two pipelines in order, documents then
 * raw data. Each pipeline drains the form's pending folder and file lists, locks the UI while it
 * uploads and restores the controls in a finally block. The viewer methods share openPreviePanel,
 * PdfViewSelectFile and PdfViewData.Instance, so closing, syncing and reopening depend on the
 * order in which they run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using WebAPI;
using BMPCanvas;
using CloudClass;
using Microsoft.Win32;
using Utility;
using DalroVik.fol_main;
using DalroVik.fol_preview;
using Report;

namespace DalroVik
{
    public partial class Form_main : Form
    {
        /// <summary>
        /// トライアル状態の確認
        /// </summary>
        /// <returns>trueの場合は正常、falseの場合は終了</returns>
        private bool CheckTrial()
        {  //トライアル確認
            // An Error status stops the caller right away, and no button visibility is set. A Free
            // trial is sorted by days left: 0 or less ends the session, 1 to 10 warns every time,
            // and 11 to 30 warns only while Displayed30DaysMessage is false. For example, 7 days
            // shows the warning with 7, 20 days depends on the flag, and 45 days shows nothing.
            if (Class_fuc._WebApi.Trial == CloudClass.TrialStatus.Error)
            {
                // Setting TopMost on and then off brings the form in front of other windows, so
                // the message box that follows is not hidden behind them.
                TopMost = true;
                TopMost = false;
                MessageBox.Show(this, DalroVik.Properties.Resources.MsgSystemError, this.Text,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else if (Class_fuc._WebApi.Trial == CloudClass.TrialStatus.Free)
            {
                if (Class_fuc._WebApi.TrialDays <= 0)
                {
                    TopMost = true;
                    TopMost = false;
                    // A null EndDate means the domain's end date is unknown, so a fetch-failure
                    // error is shown instead of the normal end-of-trial notice.
                    if (Class_fuc._WebApi.Domain.EndDate == null)
                    {
                        MessageBox.Show(this, DalroVik.Properties.Resources.msg_InfoGetFailed, this.Text,
                           MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(this, DalroVik.Properties.Resources.TrialFinisy, this.Text,
                       MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // The session is signed out before false is returned, so the caller only has
                    // to stop.
                    Class_fuc.SignOut();
                    return false;
                }
                else if (Class_fuc._WebApi.TrialDays <= 10)
                {
                    // Same bring-to-front toggle as above; the 10-day warning has no shown-once
                    // flag and appears on every call.
                    TopMost = true;
                    TopMost = false;
                    MessageBox.Show(this, DalroVik.Properties.Resources.TrialLimit10_1 + " " + Class_fuc._WebApi.TrialDays.ToString()
                        + " " + DalroVik.Properties.Resources.TrialLimit10_2, this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (Class_fuc._WebApi.TrialDays <= 30)
                {
                    TopMost = true;
                    TopMost = false;
                    // Displayed30DaysMessage is only read here and never set, so whether the 11 to
                    // 30 day warning repeats depends on code elsewhere.
                    if (!Class_fuc._WebApi.Displayed30DaysMessage)
                    {
                        MessageBox.Show(this, DalroVik.Properties.Resources.TrialLimit10_1 + " " + Class_fuc._WebApi.TrialDays.ToString()
                            + " " + DalroVik.Properties.Resources.TrialLimit10_2, this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }

            // Any status other than Free reaches the else branch and turns download and
            // drag-and-drop on; Error and expired trials have already returned above.
            if (Class_fuc._WebApi.Trial == CloudClass.TrialStatus.Free)
            {
                //トライアルの場合はダウンロード無効とドラッグドロップ無効
                IniSettings.UseDownload = 0;
                IniSettings.UseDragDropMove = 0;
                // The registration mode is saved to user settings right away, so it stays fixed at
                // 1 in later sessions while the trial lasts.
                Properties.Settings.Default.PdfRegistrationMode = 1;    // トライアルは保存の仕様が手間がかかるので一候補決め打ち
                Properties.Settings.Default.Save();
            }
            else
            {
                IniSettings.UseDownload = 1;
                IniSettings.UseDragDropMove = 1;
            }

            //PDFビューワーにサムネイルを表示
            this.pdfView1.thumbnailPanel.Parent = this.pdfView1.tabPagePdf;
            // The thumbnail panel is moved into the PDF tab and both are docked to fill it,
            // whatever the trial state.
            this.pdfView1.tabControlThumb.Visible = true;
            this.pdfView1.tabControlThumb.Dock = DockStyle.Fill;
            this.pdfView1.thumbnailPanel.Dock = DockStyle.Fill;

            // サムネイル拡張表示をフォルーマルビューワにも適用
            this.pdfView1.PreViewPanel.ExtendViewFlag = true;

            // UseDownload was just set above, so this branch follows the trial state: Free hides
            // every export button and any other status shows them.
            if (IniSettings.UseDownload == 1)
            {
                //ダウンロードの有無でボタンの制御
                this.button_serverDownload.Visible = true;
                this.toolStripMenuItem_list_serverDownload.Visible = true;
                this.pdfView1.savePdfButton.Visible = true;
                this.pdfView1.buttonPrint.Visible = true;
                this.pdfView1.photoMode.Visible = true;                
                this.pdfView1.buttonSaveJpeg.Visible = true;
                // Custom photo albums swap pairs of buttons: the album and custom report buttons
                // replace the plain report and original report buttons, and only one of each pair
                // is visible.
                if (ApplicationData.Instance.CanCustomPhotoAlbum())
                {
                    this.pdfView1.buttonSaveReport.Visible = false;
                    this.pdfView1.buttonPhotoAlbum.Visible = true;
                    this.pdfView1.buttonReportOriginal.Visible = false;
                    this.pdfView1.buttonReportCustom.Visible = true;                    
                }                
                else
                {
                    this.pdfView1.buttonSaveReport.Visible = true;
                    this.pdfView1.buttonPhotoAlbum.Visible = false;
                    this.pdfView1.buttonReportOriginal.Visible = true;
                    this.pdfView1.buttonReportCustom.Visible = false;
                }
                this.pdfView1.buttonPhotoFilter.Visible = true;
                this.pdfView1.buttonBalloonFilter.Visible = true;
            }
            else
            {
                // With download off, buttonReportOriginal's visibility is left unchanged, unlike
                // the other viewer buttons.
                this.button_serverDownload.Visible = false;
                this.toolStripMenuItem_list_serverDownload.Visible = false;
                this.pdfView1.savePdfButton.Visible = false;
                this.pdfView1.buttonPrint.Visible = false;
                this.pdfView1.photoMode.Visible = false;             
                this.pdfView1.buttonSaveJpeg.Visible = false;
                this.pdfView1.buttonSaveReport.Visible = false;
                this.pdfView1.buttonPhotoAlbum.Visible = false;
                this.pdfView1.buttonPhotoFilter.Visible = false;
                this.pdfView1.buttonReportCustom.Visible = false;
                this.pdfView1.buttonBalloonFilter.Visible = false;
            }

            return true;
        }       

        private void textBox_password_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the password box signs in, just like the sign-in button.
            if (e.KeyCode == Keys.Return)
            {
                this.SignIn();
            }
        }

        #region "--[レイアウト関係一式]-----------------------------------"
        private void button_search_Click(object sender, EventArgs e)
        {
            this.Search_file();
        }

        private void textBox_search_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.Search_file();
            }
        }

        /// <summary>
        /// サーバー上のファイルを検索
        /// ファイルを検索結果一覧に追加する
        /// </summary>
        private void Search_file()
        {
            //[検索システム]
            Cursor.Current = Cursors.WaitCursor;
            // The search tab is selected first so the results list being filled below is the one
            // on screen.
            this.tabControl_info.SelectedIndex = 1;					//[検索]タブ
            // The synced-file name for this account is passed to the search together with the
            // search text, which scopes the results to that file.
            string strSynchFileName = Class_info.fileSynchronism(this._AcountID);	//プロジェクトと同期したファイル
            // The results list is cleared only after the search returns, so an empty result leaves
            // it empty and not stale.
            List<Class_cls.Val_LViewFile> lstRtn = Class_fuc.SeachFileInfo(this.textBox_search.Text, strSynchFileName);
            this.listView_info_searchResult.Items.Clear();
            this.Add_ListFile_search(lstRtn);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// 同期ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_serverSynchronism_Click(object sender, EventArgs e)
        {
            // pauseAutoUpdate_flg stays true across the sync, the document-list rebuild and the
            // thumbnail refresh, and is cleared only after all three finish.
            pauseAutoUpdate_flg = true;
            this.tabControl_info.SelectedIndex = 0;			//[アカウント]タブ
            Sync_Files();
            // The document list for the selected project is rebuilt after syncing, so the
            // thumbnails attached next show the synced state.
            ApplicationData.Instance.CreateDocumentList(ApplicationData.Instance.SelectProjectID);
            AttachThumbnail(false);
            pauseAutoUpdate_flg = false;
        }

        /// <summary>
        /// ・アップロードボタンクリック
        /// ・ファイルをアップロードする
        /// </summary>
        /// <param name="sender">object型</param>
        /// <param name="e">EventArgs型</param>
        private void button_serverUpload_Click(object sender, EventArgs e)
        {
            // サーバーに登録するファイルなしの場合は
            if (this.noneFile_lst.Count == 0 &&
                this.noneFolder_lst.Count == 0 &&
                this.noneFileListRawData.Count == 0 &&
                this.noneFolderListDelivery.Count == 0)
            {
                // エラーメッセージを表示して終了
                MessageBox.Show(this,
                                Class_MSG.msgLst.err_selectUpFile,
                                this.Text,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                // An upload with all four pending lists empty shows an error and starts nothing;
                // one non-empty list is enough to continue.
                return;
            }

            string toolsKbnFolder = Class_fuc.GetDwgRefLogName(ApplicationData.Instance.SelectProjectID, Class_fuc._WebApi.LoginId);
            // An empty folder setting falls back to the default DWG log folder, and a missing
            // folder is created before any upload runs.
            string dwgLogDir = Properties.Settings.Default.Env_DwgLog_LogFolder;

            // 保存先フォルダが空の場合は、デフォルト値設定
            if (string.IsNullOrEmpty(dwgLogDir))
            {
                dwgLogDir = Class_fuc.GetDefaultDwgLogFolder();
            }

            if (!System.IO.Directory.Exists(dwgLogDir))
            {
                System.IO.Directory.CreateDirectory(dwgLogDir);
            }

            Cursor = Cursors.WaitCursor;
            // Auto-update is paused and a wait cursor shown for the whole sequence below; both are
            // restored only at the end of this method.
            this.pauseAutoUpdate_flg = true;

            // The shared progress dialog stays open through both upload passes and the sync, and
            // only its message changes between them.
            ProgressDialog pg = ProgressDialog.Instance;
            pg.Show(this);
            pg.Title = Properties.Resources.ApplicationTitle;
            pg.Message = Properties.Resources.DuringRegDoc;

            // 書類を登録
            serverFileUpload();

            pg.Message = Properties.Resources.DuringRegRawData;

            // 生データを登録
            serverFileUploadDelivery();

            // Syncing after both passes and then rebuilding the document list shows newly uploaded
            // files in the project view.
            Sync_Files();

            ApplicationData.Instance.CreateDocumentList(ApplicationData.Instance.SelectProjectID);
            pg.Close();

            this.pauseAutoUpdate_flg = false;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// 書類を登録
        /// </summary>
        private void serverFileUpload()
        {
            // サーバーに登録するファイルなしの場合は終了
            if (this.noneFile_lst.Count == 0 &&
                this.noneFolder_lst.Count == 0)
            {
                return;
            }

            // Each document upload batch gets a fresh GUID, kept in
            // Form_mainData.Instance.GuidUpload and passed to Set_UploadFile below.
            Guid u = Guid.NewGuid();
            Form_mainData.Instance.GuidUpload = u.ToString();

            this.tabControl_info.SelectedIndex = 0;   //[アカウント]タブ
            string strMESSAGE = "";
            string StrProjectID = Class_fuc.GetProjectID();
            // The selected tree path is saved now and restored after the upload by
            // ReSelect_TreeCloud, because the upload disables and may change the tree.
            string preSelectedFolerPath = treeView_cloud.SelectedNode.FullPath;
            bool flgCheckSum = true;            //フォルダ生成成功
            // Pending folders are created in one batch call before any file is uploaded, so the
            // files can target those folders.
            if (this.noneFolder_lst.Count > 0)
            {
                //フォルダ一括生成
                List<string> strNewDirNameAry = new List<string>();
                for (int i = 0; i < this.noneFolder_lst.Count; i++)
                {
                    strNewDirNameAry.Add(this.noneFolder_lst[i]);
                }
                strMESSAGE = "";
                List<TerioFolder> lstAlravioFolder = new List<TerioFolder>();
                // Set_NewFolder fills lstAlravioFolder with the folders it created and returns
                // false on failure, with the reason in strMESSAGE.
                flgCheckSum = Class_fuc.Set_NewFolder(StrProjectID, strNewDirNameAry, ref lstAlravioFolder,
                    true, ref strMESSAGE);
                if (!flgCheckSum)
                {// 失敗の場合
                    MessageBox.Show(this, strMESSAGE, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Each created folder is removed from the pending list even when the batch failed,
                // so a retry only asks for the folders still missing. Slashes are normalised for
                // the comparison, so "A\\B" pending matches "A/B" created.
                foreach (TerioFolder fol in lstAlravioFolder)
                {
                    int iD = noneFolder_lst.FindIndex(x =>
                    {
                        return x.Replace("\\", "/") == fol.Name.Replace("\\", "/");
                    });
                    if (iD >= 0)
                    {
                        noneFolder_lst.RemoveAt(iD);
                    }
                }
            }
            // When folder creation failed, no files are uploaded in this pass, and the method goes
            // straight to the temp-folder cleanup.
            if (flgCheckSum)
            {
                // アップロード対象ファイルのファイルパス確認 20210129
                List<nonefile> removeFileList = new List<nonefile>();
                // Files whose local path no longer exists are collected first and removed
                // afterwards, since a list can't be changed while foreach walks it.
                foreach (nonefile file in noneFile_lst)
                {
                    if (!File.Exists(file.ExistsFilePath))
                    {
                        removeFileList.Add(file);
                    }
                }

                foreach (nonefile nf in removeFileList)
                {
                    // FindIndex removes only the first entry with that path; each collected entry
                    // removes one, so duplicate entries are all removed.
                    int target = noneFile_lst.FindIndex(x =>
                    {
                        return x.ExistsFilePath == nf.ExistsFilePath;
                    });
                    if (target >= 0)
                    {
                        noneFile_lst.RemoveAt(target);
                    }
                }


                if (noneFile_lst.Count > 0)
                {
                    // The sync and upload button states are saved so the finally block can restore
                    // them; the other locked controls are simply turned back on.
                    bool websyncFlag = button_serverSynchronism.Enabled;
                    bool upbtnFlag = button_serverUpload.Enabled;
                    button_serverUpload.Enabled = false;
                    button_serverSynchronism.Enabled = false;
                    button_serverDownload.Enabled = false;
                    listView_cloud.Enabled = false;
                    treeView_cloud.Enabled = false;
                    comboBox_projectSelect.Enabled = false;
                    this.EnableAddBtn(false);
                    textBox_search.Enabled = false;
                    ToolStripMenuItem_setting.Enabled = false;

                    progressBar.Visible = true;
                    progressBar.Value = 0;
                    progressBar.Style = ProgressBarStyle.Blocks;
                    labelUpload.Visible = true;
                    labelUpload.Text = DalroVik.Properties.Resources.msg_PreParation;

                    // The shared cancel flag is reset before the upload and again in finally, so a
                    // cancel from an earlier transfer can't stop this one.
                    Class_fuc._WebApi.CancelDownload = false;

                    // DoEvents repaints the progress bar and label before the upload blocks the UI
                    // thread.
                    Application.DoEvents();

                    // Progress callbacks are routed to notifyUploadSize, which updates the label
                    // and bar during the upload.
                    Class_fuc.NotifyUploadSize = new Class_fuc.NotifyUploadSizeFunc(this.notifyUploadSize);

                    try
                    {
                        string strMESSAGE3 = "";
                        // Set_UploadFile takes the pending and waiting lists by ref and can change
                        // them; the waiting list it returns is recorded in Form_mainData next.
                        UploadResult rlt = Class_fuc.Set_UploadFile(StrProjectID, ref noneFile_lst,
                             ref this.waitFile_lst, ref strMESSAGE3, Form_mainData.Instance.GuidUpload);

                        // アップロード処理状態を追加
                        DalroVik.fol_main.Form_mainData.Instance.AddWaitFile(this.waitFile_lst);

                        Application.DoEvents();

                        // When TerminateUpload is set, the result is not shown to the user at all.
                        if (!Class_fuc.TerminateUpload)
                        {
                            if (rlt == UploadResult.Fail)
                            {
                                MessageBox.Show(this, strMESSAGE3, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else if (rlt == UploadResult.SizeOver)
                            {
                                // On SizeOver the method returns here, after the finally block
                                // restores the UI; the missing-file report and tree re-selection
                                // below are skipped.
                                return;
                            }
                            else if (rlt == UploadResult.IsStatusMessage)
                            {

                                toolStripStatusLabel_state.Text = strMESSAGE3;
                            }
                        }
                    }
                    finally
                    {
                        upButtonEnabled();
                        button_serverSynchronism.Enabled = websyncFlag;
                        button_serverDownload.Enabled = upbtnFlag;
                        listView_cloud.Enabled = true;
                        treeView_cloud.Enabled = true;
                        // The project combo box is re-enabled only once the document list has
                        // finished loading, not just because this upload ended.
                        comboBox_projectSelect.Enabled = ApplicationData.Instance.GetDocumentListCompletion;
                        this.EnableAddBtn(true);
                        textBox_search.Enabled = true;
                        buttonStop.Visible = false;
                        Class_fuc._WebApi.CancelDownload = false;

                        ToolStripMenuItem_file.Enabled = true;
                        ToolStripMenuItem_setting.Enabled = true;
                        progressBar.Visible = false;
                        labelUpload.Visible = false;
                    }
                }
                // Missing files are put back on the pending list and listed by name in one error
                // message, so they stay queued for a later upload.
                if (removeFileList.Count > 0)
                {
                    string res = Class_MSG.msgLst.err_file_ext;
                    foreach (nonefile nf in removeFileList)
                    {
                        noneFile_lst.Add(nf);
                        res += "\n" + Properties.Resources.middleDot + Path.GetFileName(nf.ExistsFilePath);
                    }
                    MessageBox.Show(this, res, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
 
                // アップロード終了時は選択位置を戻す
                // ※位置を維持しておかないと誤った選択位置からダウンロードしてしまう
                ReSelect_TreeCloud(preSelectedFolerPath, "", "");
            }

            // The temp directory is deleted only when no pending files remain; errors from the
            // lookup or the delete are ignored so they never block the upload result.
            try
            {
                // 他PC情報の場合はTmpDirectoryを削除
                string tmpDirectory = Class_info.TreioCloud_up();
                if (noneFile_lst.Count == 0 && !string.IsNullOrEmpty(tmpDirectory) && System.IO.Directory.Exists(tmpDirectory))
                {
                    System.IO.Directory.Delete(tmpDirectory, true);
                }
            }
            catch { }
        }

        /// <summary>
        /// 生データを登録
        /// </summary>
        private void serverFileUploadDelivery()
        {
            // サーバーに登録するファイルなしの場合は終了
            if (this.noneFileListRawData.Count == 0 &&
                this.noneFolderListDelivery.Count == 0)
            {
                // Raw data follows the same flow as serverFileUpload, with a virus scan added
                // before the upload and no batch GUID.
                return;
            }

            this.tabControl_info.SelectedIndex = 0;   //[アカウント]タブ
            string strMESSAGE = "";
            string StrProjectID = Class_fuc.GetProjectID();
            string preSelectedFolerPath = treeView_cloud.SelectedNode.FullPath;
            bool flgCheckSum = true;            //フォルダ生成成功
            if (this.noneFolderListDelivery.Count > 0)
            {
                //フォルダ一括生成
                List<string> strNewDirNameAry = new List<string>();
                for (int i = 0; i < this.noneFolderListDelivery.Count; i++)
                {
                    strNewDirNameAry.Add(this.noneFolderListDelivery[i]);
                }
                strMESSAGE = "";
                List<TerioFolder> lstAlravioFolder = new List<TerioFolder>();
                // The extra true argument, unlike the document pass, goes to Set_NewFolder for the
                // raw-data folders; created folders are removed from noneFolderListDelivery in the
                // same way.
                flgCheckSum = Class_fuc.Set_NewFolder(StrProjectID, strNewDirNameAry, ref lstAlravioFolder,
                    true, ref strMESSAGE, true);
                if (!flgCheckSum)
                {// 失敗の場合
                    MessageBox.Show(this, strMESSAGE, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                foreach (TerioFolder fol in lstAlravioFolder)
                {
                    int iD = noneFolderListDelivery.FindIndex(x =>
                    {
                        return x.Replace("\\", "/") == fol.Name.Replace("\\", "/");
                    });
                    if (iD >= 0)
                    {
                        noneFolderListDelivery.RemoveAt(iD);
                    }
                }
            }
            if (flgCheckSum)
            {
                // アップロード対象ファイルのファイルパス確認 20210129
                List<nonefile> removeFileList = new List<nonefile>();
                foreach (nonefile file in noneFileListRawData)
                {
                    if (!File.Exists(file.ExistsFilePath))
                    {
                        removeFileList.Add(file);
                    }
                }

                foreach (nonefile nf in removeFileList)
                {
                    int target = noneFileListRawData.FindIndex(x =>
                    {
                        return x.ExistsFilePath == nf.ExistsFilePath;
                    });
                    if (target >= 0)
                    {
                        noneFileListRawData.RemoveAt(target);
                    }
                }

                // ウイルススキャンの実行
                string strVirusScanFolder = "";
                string strFilePath = "";
                try
                {
                    strVirusScanFolder = Path.Combine(Path.GetTempPath(), "VirusScan");
                    if (!Directory.Exists(strVirusScanFolder))
                    {
                        Directory.CreateDirectory(strVirusScanFolder);
                    }

                    foreach (nonefile file in noneFileListRawData)
                    {
                        if (File.Exists(file.ExistsFilePath))
                        {
                            strFilePath = Path.Combine(strVirusScanFolder, Path.GetFileName(file.ExistsFilePath));

                            // ウイルススキャン用のフォルダへコピー
                            File.Copy(file.ExistsFilePath, strFilePath);

                            // One infected file stops the whole raw-data upload: its copy is
                            // deleted, a message is shown with the source path, and no file is
                            // uploaded.
                            if (AntiVirusUtility.Scan(strFilePath) == AntiVirusUtility.ScanResult.VirusFound)
                            {
                                if (File.Exists(strFilePath))
                                {
                                    File.Delete(strFilePath);
                                }
                                // This message box uses DefaultDesktopOnly and no owner form,
                                // unlike the other messages in this file.
                                MessageBox.Show(Properties.Resources.err_UploadVirsuFound + "\n\n" + file.ExistsFilePath + "\n\n" + Properties.Resources.msg_ConfVirsuScan,
                                           Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                return;
                            }

                            if (File.Exists(strFilePath))
                            {
                                File.Delete(strFilePath);
                            }
                        }
                    }
                }
                catch
                {
                    // Any exception during scanning shows a generic upload error, deletes the copy
                    // in progress, drops pending entries whose source files are gone, and returns
                    // without uploading.
                    MessageBox.Show(this, Properties.Resources.err_Upload, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    if (File.Exists(strFilePath))
                    {
                        File.Delete(strFilePath);
                    }

                    List<nonefile> removeFileListRawData = new List<nonefile>();
                    foreach (nonefile file in noneFileListRawData)
                    {
                        if (!File.Exists(file.ExistsFilePath))
                        {
                            removeFileListRawData.Add(file);
                        }
                    }

                    foreach (nonefile nf in removeFileListRawData)
                    {
                        int target = noneFileListRawData.FindIndex(x =>
                        {
                            return x.ExistsFilePath == nf.ExistsFilePath;
                        });
                        if (target >= 0)
                        {
                            noneFileListRawData.RemoveAt(target);
                        }
                    }

                    return;
                }
                finally
                {
                    // ウイルススキャン用のフォルダを削除
                    if (Directory.Exists(strVirusScanFolder))
                    {
                        // Because it sits in finally, the scan folder is removed after a clean
                        // pass, a virus hit and an exception alike.
                        TCWebAPI.WebApi.DeleteDirectory(strVirusScanFolder);
                    }
                }

                // Only files that exist and passed the scan are uploaded; the UI lock, cancel
                // reset and progress setup match the document pass.
                if (noneFileListRawData.Count > 0)
                {

                    bool websyncFlag = button_serverSynchronism.Enabled;
                    bool upbtnFlag = button_serverUpload.Enabled;
                    button_serverUpload.Enabled = false;
                    button_serverSynchronism.Enabled = false;
                    button_serverDownload.Enabled = false;
                    listView_cloud.Enabled = false;
                    treeView_cloud.Enabled = false;
                    comboBox_projectSelect.Enabled = false;
                    this.EnableAddBtn(false);
                    textBox_search.Enabled = false;
                    ToolStripMenuItem_setting.Enabled = false;

                    progressBar.Visible = true;
                    progressBar.Value = 0;
                    progressBar.Style = ProgressBarStyle.Blocks;
                    labelUpload.Visible = true;
                    labelUpload.Text = DalroVik.Properties.Resources.msg_PreParation;

                    Class_fuc._WebApi.CancelDownload = false;

                    Application.DoEvents();
                    Class_fuc.NotifyUploadSize = new Class_fuc.NotifyUploadSizeFunc(this.notifyUploadSize);

                    try
                    {
                        string strMESSAGE3 = "";
                        // Set_UploadFileDelivery can replace both lists through ref, and the
                        // waiting list it returns is recorded in Form_mainData right after.
                        UploadResult rlt = Class_fuc.Set_UploadFileDelivery(StrProjectID, ref this.noneFileListRawData,
                            ref this.waitFile_lst, ref strMESSAGE3);

                        // アップロード処理状態を追加
                        DalroVik.fol_main.Form_mainData.Instance.AddWaitFile(this.waitFile_lst);

                        Application.DoEvents();

                        if (!Class_fuc.TerminateUpload)
                        {
                            if (rlt == UploadResult.Fail)
                            {
                                MessageBox.Show(this, strMESSAGE3, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else if (rlt == UploadResult.SizeOver)
                            {
                                return;
                            }
                            else if (rlt == UploadResult.IsStatusMessage)
                            {

                                toolStripStatusLabel_state.Text = strMESSAGE3;
                            }
                        }
                    }
                    finally
                    {
                        upButtonEnabled();
                        button_serverSynchronism.Enabled = websyncFlag;
                        button_serverDownload.Enabled = upbtnFlag;
                        listView_cloud.Enabled = true;
                        treeView_cloud.Enabled = true;
                        comboBox_projectSelect.Enabled = ApplicationData.Instance.GetDocumentListCompletion;
                        this.EnableAddBtn(true);
                        textBox_search.Enabled = true;
                        buttonStop.Visible = false;
                        Class_fuc._WebApi.CancelDownload = false;

                        ToolStripMenuItem_file.Enabled = true;
                        ToolStripMenuItem_setting.Enabled = true;
                        progressBar.Visible = false;
                        labelUpload.Visible = false;
                    }
                }
                // As in the document pass, files that vanished before the scan go back on the
                // raw-data pending list and are named in a single error.
                if (removeFileList.Count > 0)
                {
                    string res = Class_MSG.msgLst.err_file_ext;
                    foreach (nonefile nf in removeFileList)
                    {
                        noneFileListRawData.Add(nf);
                        res += "\n" + Properties.Resources.middleDot + Path.GetFileName(nf.ExistsFilePath);
                    }
                    MessageBox.Show(this, res, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // アップロード終了時は選択位置を戻す
                // ※位置を維持しておかないと誤った選択位置からダウンロードしてしまう
                ReSelect_TreeCloud(preSelectedFolerPath, "", "");
            }

            try
            {
                // 他PC情報の場合はTmpDirectoryを削除
                string tmpDirectory = Class_info.TreioCloud_up();
                // The shared temp directory is removed only when the raw-data list is empty, and
                // any error is ignored.
                if (noneFileListRawData.Count == 0 && !string.IsNullOrEmpty(tmpDirectory) && System.IO.Directory.Exists(tmpDirectory))
                {
                    System.IO.Directory.Delete(tmpDirectory, true);
                }
            }
            catch { }
        }

        /// <summary>
        /// ファイルの追加の詳細を表示
        /// </summary>
        /// <param name="uploadSize"></param>
        /// <param name="totalSize"></param>
        private void notifyUploadSize(long uploadSize, long totalSize)
        {
            // Percent is uploaded bytes over total bytes times 100, e.g. 512 of 1024 gives 50 and
            // 1 of 3 gives 33.333. The "###.#" format prints these as "50" and "33.3"; below 1
            // percent no leading zero is printed, e.g. 0.5 shows ".5".
            double persent = ((double)uploadSize / (double)totalSize) * 100;
            this.labelUpload.Text = DalroVik.Properties.Resources.uploading + persent.ToString("###.#") + "%";
            // The bar is switched to Marquee on every callback, so the label text carries the
            // actual progress.
            this.progressBar.Style = ProgressBarStyle.Marquee;
            // DoEvents lets the form repaint the label and bar while the upload is still running
            // on the UI thread.
            Application.DoEvents();
        }

        private void notifyDownloadSize(long downloadSize, long totalSize)
        {
            // Same calculation and format as notifyUploadSize, with the download label text.
            double persent = ((double)downloadSize / (double)totalSize) * 100;
            this.labelUpload.Text = DalroVik.Properties.Resources.msg_Downloading2 + persent.ToString("###.#") + "%";
            this.progressBar.Style = ProgressBarStyle.Marquee;
            Application.DoEvents();
        }

        private TreeNode getparent(TreeNode tn)
        {
            // Returns the node's parent, or null for a root node.
            TreeNode tnpare = null;
            if (tn.Parent != null)
            {
                tnpare = tn.Parent;
            }
            return tnpare;
        }

        /// <summary>
        /// ダウンロードボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_serverDownload_Click(object sender, EventArgs e)
        {
            // Only a node whose Tag is a TerioFolder starts a download; a Delivery folder opens
            // the raw-data save dialog, and any other folder sets EditDownload and then opens the
            // normal save dialog.
            TerioFolder folder = treeView_cloud.SelectedNode.Tag as TerioFolder;
            if (folder != null)
            {
                if (folder.Type == TerioFolder.FolderType.Delivery)
                {
                    ShowDialog_saveFileRawData();
                }
                else
                {
                    ApplicationData.Instance.EditDownload = setEditDownload();
                    ShowDialog_saveFile();
                }
            }
        }

        #region "[Viewer]"

        private void button_viewOPCL_Click(object sender, EventArgs e)
        {
            this.ShowThumbPanal();
        }

        private void ShowThumbPanal()
        {
            // Nothing is done unless a file is selected in the cloud list.
            if (listView_cloud.SelectedItems.Count == 0)
                return;

            pdfView1.Clear();

            // The panel toggles: any mode other than Split opens the split viewer, and Split turns
            // the viewer off.
            if (_viewerViewMode != BMPCanvas.ViewerMode.Split)
            {
                this.view_viewer(BMPCanvas.ViewerMode.Split);

                // An empty name is passed first, so the viewer opens with no file chosen.
                Viewer_SelectFile("");

                // ファイルリスト（ステータス）で選択されてるのが1ページ目以外ならビューワーを開く
                if ((listView_cloud.SelectedItems.Count >= 1) &&
                    (listView_cloud.SelectedItems[0].SubItems[listView_cloud.SelectedItems[0].SubItems.Count - 2].Text != "1") &&
                    (listView_cloud.SelectedItems[0].SubItems[listView_cloud.SelectedItems[0].SubItems.Count - 4].Text == Class_MSG.msgLst.StateFile(CloudClass.ListViewFileState.NEW)))
                {
                    string gid = listView_cloud.SelectedItems[0].SubItems[listView_cloud.SelectedItems[0].SubItems.Count - 1].Text;
                    Viewer_SelectFile(gid);
                    // openPreviePanel records that the preview was opened this way, so CloseViewer
                    // knows to show the panel again.
                    openPreviePanel = true;
                }

            }
            else
            {
                this.view_viewer(BMPCanvas.ViewerMode.Off);
                openPreviePanel = false;
            }

            listView_cloud.Focus();
        }

        private void CloseViewer()
        {
            // Teardown order: the progress dialog and edit filter are closed, caches and
            // sort-result files cleared, edit state reset, and only then is the viewer turned off.
            ProgressDialogWithCancel.Instance.Close();

            //フィルター終了
            this.pdfView1.ClearEditFilter();

            fol_preview.PdfViewData.Instance.layerUserList.Clear();

            // P0003で使用したPDFキャッシュはここでクリア
            fol_preview.PdfViewData.Instance.CancelPhotoDownload();

            // 並び替え結果ファイルを削除
            File.Delete(PhotoAlbum.PhotoAlbumBookModel.Instance.PhotoAlbumDir + "\\PhotoSortResult.txt");
            // File.Delete does not throw when the file is missing, so these run even when no sort
            // was done.
            File.Delete(Report.ReportBookModel.Instance.ReportDir + "\\ReportSortResult.txt");

            // EditStateをクリア
            fol_preview.PdfViewData.Instance.EditState = fol_preview.PdfViewData.EditStateNum.None;

            // 変更ボタンON
            this.pdfView1.setOnlyEditMode();

            // フィルターを自分のみに戻す
            PdfViewData.Instance.EDIT_Filter = PdfViewData.EditFilter.Myself;
            // クリック選択状態を解除
            PdfViewData.Instance.EDIT_ContextMenuSelect = false;
            // アイコン編集モードを解除
            PdfViewData.Instance.EDIT_IconSelectMenuEdit = PdfViewData.EditStateNum.None;

            PdfViewData.Instance.EditClickPointList.Clear();

            // The splitter position is saved before the viewer is turned off, so it can be
            // restored the next time the viewer opens.
            Properties.Settings.Default.PdfViewSplitterDistance = pdfView1.splitContainer1.SplitterDistance;

            this.pdfView1.PreViewPanel.ViewOn = false;
            this.view_viewer(BMPCanvas.ViewerMode.Off);
            // When the preview had been opened from the file list, ShowThumbPanal is called again
            // once the viewer is off to bring the panel back.
            if (this.openPreviePanel)
            {
                this.ShowThumbPanal();
            }

            //管理メニューの権限設定をもとに戻す
            if (Class_fuc._Auth_flg.TS0)
            {
                ToolStripMenuItem_setting_managementProject.Enabled = true;
                ToolStripMenuItem_setting_managementUser.Enabled = true;
            }
            // TS0P is checked after TS0, so when both are set the project menu stays enabled only
            // if the project list has entries.
            if (Class_fuc._Auth_flg.TS0P)
            {
                ToolStripMenuItem_setting_managementProject.Enabled = Class_fuc._WebApi.ProjectList.Count != 0;
            }
        }

        /// <summary>
        /// フォルダ情報ビューワーを閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_closeViewer_Click(object sender, EventArgs e)
        {
            // The confirmation only appears when CheckAdditionDiscarded reports unsaved additions;
            // Cancel keeps the viewer open, and OK or no additions closes it.
            if (this.pdfView1.CheckAdditionDiscarded() &&
                MessageBox.Show(this, Properties.Resources.msg_Popup_AdditionDiscarded, this.Text,
                                MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
            {
                return;
            }
            this.CloseViewer();
        }

        /// <summary>
        /// フォルダ情報ビューワーを閉じる(DWG追5もとに戻す用)
        /// </summary>
        private void CloseViewer_hide()
        {
            // P0003で使用したPDFキャッシュはここでクリア
            fol_preview.PdfViewData.Instance.CancelPhotoDownload();

            //フィルター終了
            this.pdfView1.ClearEditFilter();

            // Unlike CloseViewer, the view mode and edit state stay as they are, so
            // StartViewer_hide can load the file again into the same layout.
            this.pdfView1.PreViewPanel.ViewOn = false;
        }

        private void StartViewer_hide(string selectedFile)
        {
            // ラスター読込状態を解除
            pdfView1.PreViewPanel.PdfRasterLoaded = false;

            // A load failure closes the progress dialog, shows the error and runs the full
            // CloseViewer; ViewOn is set only after a successful load.
            try
            {
                Viewer_SelectFile(selectedFile);
            }
            catch (Exception err)
            {
                ProgressDialog.Instance.Close();
                MessageBox.Show(this, err.Message, this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                this.CloseViewer();
                return;
            }
            this.pdfView1.PreViewPanel.ViewOn = true;
        }

        private bool Sync(string selectedFile, ref TCWebAPI.TerioAdminFile syncFile)
        {
            // The selected file's extension is changed to xml, so "plan.pdf" becomes "plan.xml",
            // which is the server-side name. The caller's string is not changed, because it is
            // passed by value.
            selectedFile = Path.ChangeExtension(selectedFile, "xml");
            TCWebAPI.UploadFile uploadFileInfo = new TCWebAPI.UploadFile();
            uploadFileInfo.ServerSideName = Path.GetFileName(selectedFile);
            uploadFileInfo.FileName = selectedFile;

            bool IsDxfg2dt = true;
            String msg = "";
            // The folder id comes from the current selection; the flag and message returned by ref
            // are not used here.
            uploadFileInfo.FolderId = this.GetSelectFolderID(ref IsDxfg2dt, ref msg);

            String errorMessage = "";
            // On failure the progress dialog is closed and the formatted error shown before false
            // is returned; on success the files are synced first and true is returned.
            if (!Class_fuc.SyncXMLFile(ApplicationData.Instance.SelectProjectID, PdfViewSelectFileInfo.FileId, uploadFileInfo, ref errorMessage, ref syncFile))
            {
                ProgressDialog.Instance.Close();
                MessageBox.Show(this, String.Format(Properties.Resources.err_Sync_ErrorSync, errorMessage),
                    Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            Sync_Files();

            ProgressDialog.Instance.Close();
            return true;
        }

        /// <summary>
        /// フォルダ情報ビューワーを閉じる(DWG追5もとに戻す)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>        
        private void button_closeViewer_hide_Click(object sender, EventArgs e)
        {
            // With no file open in the viewer there is nothing to sync, so the click is ignored.
            if (PdfViewSelectFileInfo == null) return;

            TCWebAPI.TerioAdminFile syncFile = new TCWebAPI.TerioAdminFile();
            // The viewer is closed and reopened only after a successful sync; on failure it stays
            // as it was.
            if (Sync(PdfViewSelectFile, ref syncFile))
            {
                this.CloseViewer_hide();
                // When the synced file's folder differs from the one it was opened from, the tree
                // is moved to the new folder before the file is reloaded.
                if (PdfViewSelectFileInfo.FolderID != syncFile.FolderId)
                {
                    ReSelect_TreeCloud("", "", syncFile.FolderId, true);
                }
                this.StartViewer_hide(PdfViewSelectFile);
            }
        }

        #endregion
        #endregion
    }
}
