/*
 * Handles the environment-settings dialog's events, reading and writing the shared `ok` and
 * `changed` flags. While the dialog is open, most change handlers set `changed` and enable the OK
 * button. The three replacement-character boxes also check each edit and roll back to the last
 * accepted text. On closing, FormClosing works out `ok` from DialogResult, checks the input,
 * creates the log folder, may delete delivery-folder data and updates domain information, and
 * cancels the close if any step fails. FormClosed then reads `ok`, copies control values into
 * Properties.Settings.Default, pushes the replacement rules into the StringCheck singleton and
 * saves. Load prunes tab pages by licence checks and tab mode, and tab switches refresh the layout
 * pages without changing the OK button's state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;

using Microsoft.Win32;

using DalroVik.fol_kanri;
using PhotoAlbum;
using Report;
using Utility;


namespace DalroVik
{
    /// <summary>
    /// 環境設定フォームクラス
    /// </summary>
    public partial class EnvSetting : System.Windows.Forms.Form
    {
        #region イベントハンドラ
        /// <summary>
        /// フォームを閉じてたときのイベント。
        /// 設定情報をアプリケーション設定ファイルに更新する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EnvSetting_FormClosed(object sender, FormClosedEventArgs e)
        {
            // FormClosing sets `ok` before this runs, so only a close it accepted as OK writes
            // anything. A close the user confirms through the discard prompt leaves `ok` false,
            // and every edit is dropped.
            if (ok)
            {
                // The three radio buttons map to modes 0, 1 and 2. If none is checked,
                // PdfRegistrationMode keeps its stored value.
                if (this.rbPdfModeAutoOff.Checked)
                {
                    Properties.Settings.Default.PdfRegistrationMode = 0;
                }
                else if (this.rbPdfModeAutoOn.Checked)
                {
                    Properties.Settings.Default.PdfRegistrationMode = 1;
                }
                else if (this.rbPdfModeForceRaster.Checked)
                {
                    Properties.Settings.Default.PdfRegistrationMode = 2;
                }

                // Each checkbox writes its Checked state straight through as a bool setting.
                Properties.Settings.Default.Env_Env_ShowTcInfoDialog = this.checkBoxShowTcInfoDialog.Checked;

                // 置換に関する設定情報を退避
                Properties.Settings.Default.UserReplaceKatakana = this.checkBoxReplaceKatakana.Checked;
                // UserReplaceDeleteTop is saved here with the other rules, but the StringCheck
                // update below takes only the ReplaceTop flag and character.
                Properties.Settings.Default.UserReplaceDepend = this.checkBoxDepend.Checked;
                Properties.Settings.Default.UserReplaceDependChar = this.textBoxDependChar.Text;
                Properties.Settings.Default.UserReplaceProhibition = this.checkBoxProhibition.Checked;
                Properties.Settings.Default.UserReplaceProhibitionChar = this.textBoxProhibitionChar.Text;
                Properties.Settings.Default.UserReplaceDeleteTop = this.radioButtonDeleteTop.Checked;
                Properties.Settings.Default.UserReplaceReplaceTop = this.radioButtonReplaceTop.Checked;
                Properties.Settings.Default.UserReplaceReplaceTopChar = this.textBoxReplaceTopChar.Text;

                // グローバルに設定情報を更新
                CloudClass.StringCheck.Instance.UserReplaceKatakana = Properties.Settings.Default.UserReplaceKatakana;
                CloudClass.StringCheck.Instance.UserReplaceDepend = Properties.Settings.Default.UserReplaceDepend;
                CloudClass.StringCheck.Instance.UserReplaceDependChar = Properties.Settings.Default.UserReplaceDependChar;
                CloudClass.StringCheck.Instance.UserReplaceProhibition = Properties.Settings.Default.UserReplaceProhibition;
                CloudClass.StringCheck.Instance.UserReplaceProhibitionChar = Properties.Settings.Default.UserReplaceProhibitionChar;
                CloudClass.StringCheck.Instance.UserReplaceReplaceTop = Properties.Settings.Default.UserReplaceReplaceTop;
                CloudClass.StringCheck.Instance.UserReplaceReplaceTopChar = Properties.Settings.Default.UserReplaceReplaceTopChar;


                // SelectedIndex is stored as it is. With no item selected, the combo reports -1
                // and that value is saved.
                Properties.Settings.Default.PageDisplayType = this.PageDisplayType.SelectedIndex;


                // The report page-display choice is saved the same way, as a raw index.
                Properties.Settings.Default.PageDisplayTypeReport = this.comboBoxPageDisplayTypeReport.SelectedIndex;

                // 帳票レイアウト情報を更新
                string reportLayoutType = (string)this.reportLayoutType.SelectedValue;
                // A null or empty selection, as when the combo was never bound, skips the write.
                // The previously saved sheet name then stays in place.
                if (!string.IsNullOrEmpty(reportLayoutType))
                {
                    Properties.Settings.Default.ReportSheetName = reportLayoutType;
                }
                // Book用帳票レイアウト情報を更新
                string reportLayoutTypeBook = (string)this.reportLayoutTypeBook.SelectedValue;
                if (!string.IsNullOrEmpty(reportLayoutTypeBook))
                {
                    // The Book layout follows the same rule as the sheet layout: only a non-empty
                    // selected value replaces the stored name.
                    Properties.Settings.Default.ReportSheetNameBook = reportLayoutTypeBook;
                }

                // 報告書レイアウト情報を更新
                string comboBoxLayoutTypeReport = (string)this.comboBoxLayoutTypeReport.SelectedValue;
                if (!string.IsNullOrEmpty(comboBoxLayoutTypeReport))
                {
                    // The report layout setting is also replaced only by a non-empty selection.
                    Properties.Settings.Default.ReportSheetNameReport = comboBoxLayoutTypeReport;
                }
                // Book用報告書レイアウト情報を更新
                string comboBoxLayoutTypeReportBook = (string)this.comboBoxLayoutTypeReportBook.SelectedValue;
                if (!string.IsNullOrEmpty(comboBoxLayoutTypeReportBook))
                {
                    // The Book report layout setting follows the same non-empty rule.
                    Properties.Settings.Default.ReportSheetNameReportBook = comboBoxLayoutTypeReportBook;
                }

                // 画像縮小情報
                Properties.Settings.Default.Env_Jpeg_DoReduction = this.radioButtonDoReduction.Checked;
                // Quality codes come from the checked button: 75 gives 0, 25 gives 2, and anything
                // else gives 1, including 50 or no selection.
                if (this.radioButtonQuality75.Checked)
                {
                    Properties.Settings.Default.Env_Jpeg_Quality = 0;
                }
                else if (this.radioButtonQuality25.Checked)
                {
                    Properties.Settings.Default.Env_Jpeg_Quality = 2;
                }
                else
                {
                    // The fall-through default also covers the case where no quality button is
                    // checked.
                    Properties.Settings.Default.Env_Jpeg_Quality = 1;
                }

                // 回転情報付与情報
                Properties.Settings.Default.Env_Jpeg_AddDateTime = this.radioButtonAddDateTimeOn.Checked;


                // DWGログ情報
                Properties.Settings.Default.Env_DwgLog_UserErrorDialog = checkBoxUseErrorDialog.Checked;
                // The folder is saved as the box shows it. When the error-dialog box is checked,
                // SetDwgLogStatus has put the default folder there, so that default is what gets
                // stored.
                Properties.Settings.Default.Env_DwgLog_LogFolder = textBoxLogFolder.Text;
                Properties.Settings.Default.Env_DwgLog_NotDeleteLog = checkBoxNotDeleteLog.Checked;

                // Book出力時のレイヤー設定
                Properties.Settings.Default.exportBooksLayeringEnable = this.checkBoxLayering.Checked.ToString();
                Properties.Settings.Default.LayerEnable_MainSheet = this.checkBoxMainSheet.Checked.ToString();
                Properties.Settings.Default.LayerEnable_SharedSheet = this.checkBoxSharedSheet.Checked.ToString();
                Properties.Settings.Default.LayerEnable_PersonalSheet = this.checkBoxPersonalSheet.Checked.ToString();

                // 写真帳出力方法（シート/帳票）設定
                Properties.Settings.Default.OldPhotoAlbumTypeUse = this.checkBoxOldPhotoAlbumUse.Checked;

                // メール通知が必要かの情報
                Properties.Settings.Default.MailDeliveryProjectParticipation = this.checkSendMail.Checked;

                // 全天球画像情報
                Properties.Settings.Default.SphereImageAddEnable = checkBoxSphereImageEnable.Checked; //checkBox有効状態
                // The text has already passed FormClosing's check against
                // Path.GetInvalidFileNameChars before it reaches this point, when a change was
                // made.
                Properties.Settings.Default.SphereImageAddString = textBoxSphereImageString.Text; //使用文字列

                // Nothing above persists until Save runs. Without it, the new values would last
                // only for the current session.
                Properties.Settings.Default.Save();

            }

        }
        /// <summary>
        /// 「今後表示しない」レジストリ設定の確認・削除
        /// </summary>
        /// <param name="setSubkeyFlag"></param>
        /// <returns></returns>
        private bool DontShowMeThisDialog(bool setSubkeyFlag)
        {

            // The key is opened writable because the value may be deleted below. If the key does
            // not exist, OpenSubKey returns null and the method returns false.
            RegistryKey subkey = Registry.CurrentUser.OpenSubKey("Software\\" +
                    @"Microsoft\Windows\CurrentVersion\Explorer" +
                    @"\DontShowMeThisDialogAgain", true);

            if (subkey != null)
            {
                // The value is cast straight to string, so it is expected to be stored as a string
                // value.
                string objValue =
                    (string)subkey.GetValue("{F73FA197-1CF4-4003-8C4B-6FD646900D53}");

                // Look for the non-existent subkey value-name
                // the first time the message box is displayed.
                if (setSubkeyFlag == false)
                {
                    // In check mode (setSubkeyFlag false), a missing value returns false and the
                    // value "NO" returns true. Any other value falls through to deletion and
                    // returns false.
                    if (objValue == null)
                    {
                        subkey.Close();
                        return false;
                    }
                    if (objValue.Equals("NO"))
                    {
                        subkey.Close();
                        return true;
                    }
                }

                // Reached in clear mode (setSubkeyFlag true), or in check mode with an
                // unrecognised value. A value that is present is removed before the method
                // returns.
                if (objValue != null)
                {
                    // フラグ削除
                    subkey.DeleteValue("{F73FA197-1CF4-4003-8C4B-6FD646900D53}");
                }
                subkey.Close();

                // Every path except the "NO" match in check mode ends with false.
                return false;
            }

            // A missing key reports false in both modes.
            return false;

        }

        /// <summary>
        /// ラジオボタンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonPdf_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ラジオボタンが変更された際のイベント
        /// </summary>
        private void radioButtonColor_CheckedChanged(object sender, EventArgs e)
        {
            // Like the other change handlers, this enables OK and sets `changed`. That makes
            // FormClosing check input on an OK close and ask for confirmation on any other close.
            buttonOk.Enabled = true;
            changed = true;
        }

        /// <summary>
        /// OKボタン押下
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // FormClosing overwrites `ok` from DialogResult, so this assignment does not decide
            // the outcome of a close on its own.
            ok = true;
        }

        /// <summary>
        /// フォームが閉じる時のイベント（入力チェック〜更新処理へ）
        /// </summary>
        private void EnvSetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The OK button's DialogResult tells this close from others: Mono raises FormClosing
            // before the button's Click handler sets ok.
            ok = DialogResult == DialogResult.OK;
            // Input checks run only for an OK close after something changed. An OK close with no
            // change skips them, yet FormClosed still saves because `ok` is true.
            if (ok && changed)
            {
                // 全天球：使用文字チェック
                if (textBoxSphereImageString.Text.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    //ファイル名に使用できない文字が入っています。
                    System.Windows.Forms.MessageBox.Show(this, Properties.Resources.SphereImageSettingCanotUse
                        , Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Cancelling keeps the dialog open. Resetting `ok` and returning early also
                    // skips the discard prompt at the end of this method.
                    e.Cancel = true;
                    ok = false;
                    return;
                }

                // 置き換える文字が空でないかチェック
                if (string.IsNullOrEmpty(textBoxDependChar.Text) || string.IsNullOrEmpty(textBoxProhibitionChar.Text) || string.IsNullOrEmpty(textBoxReplaceTopChar.Text))
                {
                    // Index 1 is a position in the pages left after Load's removals, not a fixed
                    // page. So which page this shows depends on the licence checks and the tab
                    // mode.
                    this.tabControl1.SelectedIndex = 1;
                    System.Windows.Forms.MessageBox.Show(this, Properties.Resources.ReplaceCharIsBlank
                        , Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.None);
                    // Focus goes to the first empty box in Depend, Prohibition, ReplaceTop order,
                    // matching the order of the test above.
                    if (string.IsNullOrEmpty(textBoxDependChar.Text))
                    {
                        this.textBoxDependChar.Focus();
                    }
                    else if (string.IsNullOrEmpty(textBoxProhibitionChar.Text))
                    {
                        this.textBoxProhibitionChar.Focus();
                    }
                    else if (string.IsNullOrEmpty(textBoxReplaceTopChar.Text))
                    {
                        this.textBoxReplaceTopChar.Focus();
                    }
                    e.Cancel = true;
                    ok = false;
                    return;
                }


                // 改めてチェック
                if (!Directory.Exists(this.textBoxLogFolder.Text))
                {
                    // なければ作る
                    try
                    {
                        // CreateDirectory also creates any missing parent folders. An empty box
                        // makes Directory.Exists("") false, then CreateDirectory throws, and that
                        // is caught and reported here.
                        Directory.CreateDirectory(this.textBoxLogFolder.Text);
                    }
                    catch
                    {
                        // Any exception from creation, such as an invalid path or denied access,
                        // ends in this one message and a cancelled close.
                        System.Windows.Forms.MessageBox.Show(this, Properties.Resources.msg_logFolderCreateFailed,
                                Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.None);
                        e.Cancel = true;
                        ok = false;
                        return;
                    }
                }



                // 届けフォルダ使用でなくなった場合、既存データ削除処理
                if (Class_fuc.HasAuthor("TS0") && !checkBoxDeliveryFolderUse.Checked)
                {
                    // 削除試みて戻り値がOKでない場合、つまり削除に失敗した場合はNG
                    if (!DeleteDeliveryFolder())
                    {
                        // The delete step runs only when the TS0 check passes and the
                        // delivery-folder box is unchecked. If deletion fails, the box is checked
                        // again so the dialog still shows delivery-folder use as enabled.
                        System.Windows.Forms.MessageBox.Show(this, Properties.Resources.err_DeleteDeliveryFolder,
                                Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.None);
                        e.Cancel = true;
                        ok = false;
                        // Checking the box again leaves the form's state matching the data that
                        // was not deleted.
                        checkBoxDeliveryFolderUse.Checked = true;
                        return;
                    }
                }




                // ドメイン情報更新
                if (!UpdateDomain())
                {
                    // UpdateDomain is the last step and shows no message from here. A false result
                    // only keeps the dialog open with `ok` cleared.
                    e.Cancel = true;
                    ok = false;
                    return;
                }
            }

            // 画面のOKボタンでない場合（フォーム閉じる）、確認ダイアログの応答がOKでない場合は閉じない
            if (!ok && changed && MessageBox.Show(this, Properties.Resources.msg_close_cancel,
                                Properties.Resources.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.None) != DialogResult.OK)
            {
                // Reached on a non-OK close after changes when the user does not pick OK in the
                // prompt. The && short-circuit means the prompt appears only when `changed` is
                // set.
                ok = false;
                e.Cancel = true;
            }
        }

        /// <summary>
        /// ロードイベント
        /// </summary>
        private void EnvSetting_Load(object sender, EventArgs e)
        {
            // The wait cursor covers the tab pruning below and is set back to Default at the end
            // of Load.
            this.Cursor = Cursors.WaitCursor;

            // The preview box is sized to 160x160, the same size the preview methods pass to
            // ImageUtility.StretchImage for custom thumbnails.
            reportPictureBox.Width = 160;
            reportPictureBox.Height = 160;

            // 正式であるならsettin（Adv/Basicは）出さない
            if (Class_fuc.HasAuthor("TS1") && ((int)Class_fuc._WebApi.Domain.IsTrialUser() == 0))
            {
                // These three removals run when the TS1 check passes and IsTrialUser, cast to int,
                // is zero.
                tabControl1.TabPages.Remove(tabPagePhotoReport);
                tabControl1.TabPages.Remove(tabPageReport);
                tabControl1.TabPages.Remove(tabPageDownload);
            }

            // 未使用タブ削除（もとからで見えてなかった）
            tabControl1.TabPages.Remove(tabPage3);

            // The DWG log page is controlled through Visible here rather than removed, unless the
            // TS1 check below removes it.
            if (Class_fuc._WebApi.Domain.EnableCadHpglOption())
            {
                // 連携処理契約済みだったら見える
                tabPageDwgLog.Visible = true;
            }
            else
            {
                tabPageDwgLog.Visible = false;
            }

            // 現場PhotoAlbum契約下でなかったら見えない
            if (!Class_fuc.HasAuthor("TS1"))
            {
                // Some of these pages may already be gone after the earlier removal. The code
                // relies on removing an absent page again doing nothing.
                tabControl1.TabPages.Remove(tabPagePhotoReport);
                tabControl1.TabPages.Remove(tabPageReport);
                tabControl1.TabPages.Remove(tabPage2);
                tabControl1.TabPages.Remove(tabPageDwgLog);
                tabControl1.TabPages.Remove(tabPageDownload);
            }

            // The mail page stays if either the TS0 or the TS0P check passes.
            if (!Class_fuc.HasAuthor("TS0") && !Class_fuc.HasAuthor("TS0P"))
            {
                // タブ自体を削除する
                tabControl1.TabPages.Remove(tabPageMailSettings);
            }
            // Sync0がなかったら届けフォルダタブ削除
            if (!Class_fuc.HasAuthor("TS0"))
            {
                // The delivery-folder page depends on TS0 alone. FormClosing applies the same
                // check before deleting delivery data.
                tabControl1.TabPages.Remove(tabPageDeliveryFolder);
            }

            // SelectTab looks the tab up by name; the licence checks above may have removed it, so
            // it is selected only where it is present.
            if (envSettingModel.tabMode == EnvSettingModel.TabMode.PhotoAlbumOnly)
            {
                // 見るタブを絞ってフォーカス
                if (tabControl1.TabPages.ContainsKey("tabPagePhotoReport"))
                {
                    tabControl1.SelectTab("tabPagePhotoReport");
                }
                // The other pages are removed after the selection is made, and the selected page
                // stays selected. tabPageDeliveryFolder is not in this list, so it stays alongside
                // the photo page when the TS0 check passed.
                tabControl1.TabPages.Remove(tabPage1);
                tabControl1.TabPages.Remove(tabPageNameReplace);
                tabControl1.TabPages.Remove(tabPage2);
                tabControl1.TabPages.Remove(tabPageDwgLog);
                tabControl1.TabPages.Remove(tabPage3);
                tabControl1.TabPages.Remove(tabPageDownload);
                tabControl1.TabPages.Remove(tabPageReport);
                tabControl1.TabPages.Remove(tabPageMailSettings);
                tabControl1.TabPages.Remove(tabPageSphereImage);
            }
            if (envSettingModel.tabMode == EnvSettingModel.TabMode.ReportOnly)
            {
                // 見るタブを絞ってフォーカス
                if (tabControl1.TabPages.ContainsKey("tabPageReport"))
                {
                    tabControl1.SelectTab("tabPageReport");
                }
                // This mirrors the PhotoAlbumOnly branch but keeps tabPageReport. The
                // delivery-folder page is again not removed here.
                tabControl1.TabPages.Remove(tabPage1);
                tabControl1.TabPages.Remove(tabPageNameReplace);
                tabControl1.TabPages.Remove(tabPage2);
                tabControl1.TabPages.Remove(tabPageDwgLog);
                tabControl1.TabPages.Remove(tabPage3);
                tabControl1.TabPages.Remove(tabPageDownload);
                tabControl1.TabPages.Remove(tabPagePhotoReport);
                tabControl1.TabPages.Remove(tabPageMailSettings);
                tabControl1.TabPages.Remove(tabPageSphereImage);
            }

            // グループボックスを初期位置も頭に合わせる
            panelPhotoAlbumSheet.Location = new Point(6, 43);
            // The four layout panels are placed at the same point, so they overlap. Whichever one
            // is shown sits at the top of its page.
            panelPhotoAlbumBook.Location = new Point(6, 43);
            panelReportSheet.Location = new Point(6, 43);
            panelReportBook.Location = new Point(6, 43);

            // The cursor is set back only at the end of Load.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 「全てにベクトルを付与」が変更された際のイベント
        /// </summary>
        private void checkBoxAddVector_CheckedChanged(object sender, EventArgs e)
        {
            // Same flag pattern: OK becomes enabled and `changed` feeds the checks and prompt in
            // FormClosing.
            buttonOk.Enabled = true;
            changed = true;
        }

        /// <summary>
        /// PDF登録モードが変更された際のイベント
        /// </summary>
        private void PdfRagistrationMode_CheckedChanged(object sender, EventArgs e)
        {
            // A PDF mode change only marks the form dirty. The chosen mode is read from the radio
            // buttons in FormClosed.
            buttonOk.Enabled = true;
            changed = true;
        }

        /// <summary>
        /// テキスト名称対応表に変更があった際の処理
        /// </summary>
        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // This runs at the start of a grid edit, so starting an edit marks the form changed
            // even if the value ends up the same.
            buttonOk.Enabled = true;
            changed = true;
        }

        /// <summary>
        /// 写真帳に取り上げる時の写真の表示仕様が変更された際のイベント
        /// </summary>
        private void PhotoScale_ValueChanged(object sender, EventArgs e)
        {
            // A photo scale change marks the form dirty through the same two assignments.
            buttonOk.Enabled = true;
            changed = true;
        }

        /// <summary>
        /// 帳票に取り上げる時の写真の表示仕様が変更された際のイベント
        /// </summary>
        private void PageDisplayType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A display-type change marks the form dirty. The index itself is saved in FormClosed.
            buttonOk.Enabled = true;
            changed = true;
        }

        /// <summary>
        /// 「○○番号以下の写真が未登録」警告非表示のチェック状態の変更
        /// </summary>
        private void checkBoxDontShowRemaining_CheckedChanged(object sender, EventArgs e)
        {
            // A checkbox change marks the form dirty through the same two assignments.
            buttonOk.Enabled = true;
            changed = true;
        }


        /// <summary>
        /// 改変フラグ更新
        /// </summary>
        private void checkBoxReplaceKatakana_CheckedChanged(object sender, EventArgs e)
        {
            // A katakana setting change marks the form dirty. The value reaches StringCheck only
            // when FormClosed runs.
            buttonOk.Enabled = true;
            changed = true;
        }
        /// <summary>
        /// 改変フラグ更新
        /// </summary>
        private void checkBoxDepend_CheckedChanged(object sender, EventArgs e)
        {
            // A checkbox change marks the form dirty through the same two assignments.
            buttonOk.Enabled = true;
            changed = true;
        }
        /// <summary>
        /// 改変フラグ更新
        /// </summary>
        private void checkBoxProhibition_CheckedChanged(object sender, EventArgs e)
        {
            // A checkbox change marks the form dirty through the same two assignments.
            buttonOk.Enabled = true;
            changed = true;
        }
        /// <summary>
        /// 改変フラグ更新
        /// </summary>
        private void radioButtonDeleteTop_CheckedChanged(object sender, EventArgs e)
        {
            // The DeleteTop and ReplaceTop buttons each mark the form dirty. FormClosed saves both
            // Checked states.
            buttonOk.Enabled = true;
            changed = true;
        }
        /// <summary>
        /// 改変フラグ更新
        /// </summary>
        private void radioButtonReplaceTop_CheckedChanged(object sender, EventArgs e)
        {
            // A radio button change marks the form dirty through the same two assignments.
            buttonOk.Enabled = true;
            changed = true;
        }


        /// <summary>
        /// 改変フラグ更新(☆は置き換える文字なのでチェック）
        /// </summary>
        private void textBoxDependChar_TextChanged(object sender, EventArgs e)
        {
            // CheckDependChar fills `message` through the ref parameter when it rejects the text.
            // That message is then shown as it is.
            string message = "";
            // 置き換える文字チェック
            if (!CloudClass.StringCheck.Instance.CheckDependChar(((TextBox)sender).Text, ref message))
            {
                System.Windows.Forms.MessageBox.Show(this, message,
                   this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ((TextBox)sender).Text = this.dependChar;
                // Restoring Text raises TextChanged again for the previous value, so this handler
                // runs once more with that text before this return.
                return;
            }
            // dependChar holds the last accepted text, which is what a rejected edit rolls back
            // to.
            this.dependChar = ((TextBox)sender).Text;

            buttonOk.Enabled = true;
            changed = true;
        }

        /// <summary>
        /// 改変フラグ更新(☆は置き換える文字なのでチェック）
        /// </summary>
        private void textBoxProhibitionChar_TextChanged(object sender, EventArgs e)
        {
            // Same check-and-rollback scheme as the Depend box, using CheckProhibitionChar and the
            // prohibitionChar field.
            string message = "";
            // 置き換える文字チェック
            if (!CloudClass.StringCheck.Instance.CheckProhibitionChar(((TextBox)sender).Text, ref message))
            {
                System.Windows.Forms.MessageBox.Show(this, message,
                   this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ((TextBox)sender).Text = this.prohibitionChar;
                return;
            }
            // Only text that passes the check is remembered as the rollback value.
            this.prohibitionChar = ((TextBox)sender).Text;

            buttonOk.Enabled = true;
            changed = true;
        }
        /// <summary>
        /// 改変フラグ更新(☆は置き換える文字なのでチェック）
        /// </summary>
        private void textBoxReplaceTopChar_TextChanged(object sender, EventArgs e)
        {
            // Same scheme again, using CheckReplaceTopChar and the replaceTopChar field.
            string message = "";
            // 置き換える文字チェック
            if (!CloudClass.StringCheck.Instance.CheckReplaceTopChar(((TextBox)sender).Text, ref message))
            {
                System.Windows.Forms.MessageBox.Show(this, message,
                   this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ((TextBox)sender).Text = this.replaceTopChar;
                return;
            }
            // The accepted text becomes the rollback value for the next rejected edit.
            this.replaceTopChar = ((TextBox)sender).Text;

            buttonOk.Enabled = true;
            changed = true;
        }

        /// <summary>
        /// バリデートイベント
        /// </summary>
        private void textBoxDependChar_Validating(object sender, CancelEventArgs e)
        {
        }
        /// <summary>
        /// バリデートイベント
        /// </summary>
        private void textBoxProhibitionChar_Validating(object sender, CancelEventArgs e)
        {
        }
        /// <summary>
        /// バリデートイベント
        /// </summary>
        private void textBoxReplaceTopChar_Validating(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// label3クリックイベント
        /// </summary>
        private void label3_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 圧縮しない場合に選択イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonDoNotReduction_CheckedChanged(object sender, EventArgs e)
        {
            // The flags are set before the group is refreshed, so picking either reduction button
            // marks the form changed.
            this.buttonOk.Enabled = true;
            this.changed = true;

            // 圧縮品質グループ
            this.ChangeGbQualityEnabled();
        }
        /// <summary>
        /// 圧縮品質グループの情報有効非有効を更新
        /// </summary>
        private void ChangeGbQualityEnabled()
        {
            // The quality group is usable only while reduction is on. Both reduction buttons call
            // this so the group follows the current choice.
            this.gbQuality.Enabled = !this.radioButtonDoNotReduction.Checked;
        }


        /// <summary>
        /// 圧縮する場合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonDoReduction_CheckedChanged(object sender, EventArgs e)
        {
            // Mirror of the no-reduction handler. Either button can trigger the refresh, since
            // both raise CheckedChanged when the choice moves.
            this.buttonOk.Enabled = true;
            this.changed = true;

            // 圧縮品質グループ
            this.ChangeGbQualityEnabled();
        }

        private void checkBoxShowTcInfoDialog_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the form dirty. The checkbox value itself is saved in FormClosed.
            this.buttonOk.Enabled = true;
            this.changed = true;
        }

        private void radioButtonQuality75_CheckedChanged(object sender, EventArgs e)
        {
            // Each quality button only marks the form dirty. FormClosed turns the checked one into
            // the stored code.
            this.buttonOk.Enabled = true;
            this.changed = true;
        }

        private void radioButtonQuality50_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the form dirty; the quality code is worked out in FormClosed.
            this.buttonOk.Enabled = true;
            this.changed = true;
        }

        private void radioButtonQuality25_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the form dirty; the quality code is worked out in FormClosed.
            this.buttonOk.Enabled = true;
            this.changed = true;
        }

        private void radioButtonAddDateTimeOff_CheckedChanged(object sender, EventArgs e)
        {
            // Only the On button's state is saved. Off is implied when On is unchecked.
            this.buttonOk.Enabled = true;
            this.changed = true;
        }

        private void radioButtonAddDateTimeOn_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the form dirty; FormClosed saves whether On is checked.
            this.buttonOk.Enabled = true;
            this.changed = true;
        }

        /// <summary>
        /// DWGログ
        /// </summary>
        private void SetDwgLogStatus()
        {
            // The chained assignment enables the folder box and its browse button together, and
            // only when the error-dialog option is off.
            this.buttonRefLogFolder.Enabled = this.textBoxLogFolder.Enabled = !this.checkBoxUseErrorDialog.Checked;

            if (this.textBoxLogFolder.Enabled)
            {
                // The folder the user typed earlier, kept in userDwgLogFolder, is put back when
                // the box becomes editable again.
                this.textBoxLogFolder.Text = this.userDwgLogFolder;
            }
            else
            {
                // Setting Text here fires textBoxLogFolder_TextChanged, which copies this default
                // into userDwgLogFolder as well.
                this.textBoxLogFolder.Text = Class_fuc.GetDefaultDwgLogFolder();
            }
        }

        /// <summary>
        /// DWGログ
        /// </summary>
        private void checkBoxUseErrorDialog_CheckedChanged(object sender, EventArgs e)
        {
            this.buttonOk.Enabled = true;
            this.changed = true;
            // The flags are set first, then the folder box's state and text are brought in line
            // with the checkbox.
            this.SetDwgLogStatus();
        }

        /// <summary>
        /// DWGログ
        /// </summary>
        private void checkBoxNotDeleteLog_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the form dirty; the checkbox value is saved in FormClosed.
            this.buttonOk.Enabled = true;
            this.changed = true;
        }


        /// <summary>
        /// DWGログ
        /// </summary>
        private void textBoxLogFolder_TextChanged(object sender, EventArgs e)
        {
            // ユーザ取り急ぎ情報退避
            this.userDwgLogFolder = this.textBoxLogFolder.Text;

            // Any text change, including ones made by SetDwgLogStatus, marks the form changed.
            this.buttonOk.Enabled = true;
            this.changed = true;
        }

        /// <summary>
        /// DWGエラーログフォルダ参照ボタン
        /// </summary>
        private void buttonRefLogFolder_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current box text. RootFolder set to Personal limits browsing
            // to the user's documents tree.
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = Properties.Resources.dwgExternalLogFolderChoice;
            dlg.RootFolder = Environment.SpecialFolder.Personal;
            dlg.SelectedPath = this.textBoxLogFolder.Text;
            dlg.ShowNewFolderButton = true;
            // データ保存フォルダがあったら
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // Only an OK result replaces the path. Setting Text then runs the TextChanged
                // handler above.
                this.textBoxLogFolder.Text = dlg.SelectedPath;
            }
            // The dialog is disposed once the result has been read.
            dlg.Dispose();
        }

        /// <summary>
        /// ログファイル全削除ボタン押下
        /// </summary>
        private void buttonDeleteAllLog_Click(object sender, EventArgs e)
        {
            // パスチェック
            string targetDir = this.textBoxLogFolder.Text.Trim();

            // The project id is checked first because DeleteDwgLog needs it to choose what to
            // delete.
            if (string.IsNullOrEmpty(this._projectid))
            {
                //現場取得失敗
                System.Windows.Forms.MessageBox.Show(this, Properties.Resources.err_getProject,
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The existence and file checks use the trimmed path, while the delete call below
            // passes the box text as it is.
            if (!Directory.Exists(targetDir))
            {
                //ログ保存先のフォルダが存在しないので、ログファイルはありません
                System.Windows.Forms.MessageBox.Show(this, Properties.Resources.logFolderNothing,
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // GetFiles looks only at the top level, so a folder holding only subfolders counts as
            // empty.
            if (Directory.GetFiles(targetDir).Length == 0)
            {
                //ログがありません。
                System.Windows.Forms.MessageBox.Show(this, Properties.Resources.nothingLog,
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // 削除してよいか？
            if (System.Windows.Forms.MessageBox.Show(this, Properties.Resources.msg_LogAllClear,
                            this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // 削除
                Class_fuc.DeleteDwgLog(this.textBoxLogFolder.Text, this._projectid);

                // 削除操作ありました案内
                System.Windows.Forms.MessageBox.Show(this, Properties.Resources.msg_LogDelete,
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void radioButtonDwgErrorNotRegist_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the form dirty through the same two assignments.
            this.buttonOk.Enabled = true;
            this.changed = true;
        }

        private void radioButtonDwgErrorRegist_CheckedChanged(object sender, EventArgs e)
        {
            // Marks the form dirty through the same two assignments.
            this.buttonOk.Enabled = true;
            this.changed = true;
        }

        /// <summary>
        /// 帳票レイアウト種類のコンボボックスが変更された際のイベント
        /// </summary>
        private void reportLayoutType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only marks the form dirty. The layout value is read and saved in FormClosed.
            this.buttonOk.Enabled = true;
            this.changed = true;
        }

        /// <summary>
        /// 画像の取得、プレビュー
        /// </summary>
        private void ChangePhotoAlbumPicture()
        {
            // Previews only once the combo is bound (DisplayMember and ValueMember set) and has a
            // non-empty selection. This skips calls made while binding is still being set up.
            if (!string.IsNullOrEmpty(this.reportLayoutType.DisplayMember) &&
                    !string.IsNullOrEmpty(this.reportLayoutType.ValueMember) && !string.IsNullOrEmpty((string)this.reportLayoutType.SelectedValue))
            {
                string selectedLayout = (string)this.reportLayoutType.SelectedValue;

                // Four built-in layout names map to bundled resource images. Any other value is
                // treated as a custom layout and looked up in the bound table.
                switch (selectedLayout)
                {
                    case "Vertical3Left":    // 垂直3行左画像
                        this.reportPictureBox.Image = global::DalroVik.Properties.Resources.Vertical3Left;
                        break;
                    case "Vertical3Right":    // 垂直3行右画像
                        this.reportPictureBox.Image = global::DalroVik.Properties.Resources.Vertical3Right;
                        break;
                    case "Vertical6Up":    // 垂直6上画像
                        this.reportPictureBox.Image = global::DalroVik.Properties.Resources.Vertical6Up;
                        break;
                    case "Horizontal8Up":    // 水平8上画像
                        this.reportPictureBox.Image = global::DalroVik.Properties.Resources.horizontal8Up;
                        break;
                    default:
                        // 行追加読み込みを行う。
                        DataRow dr = ((DataTable)this.reportLayoutType.DataSource).Rows.Find(PhotoAlbumFormatManagement.Instance.GetLayoutType((string)this.reportLayoutType.SelectedValue));
                        // ファイルがあったら
                        if (dr != null)
                        {
                            // Rows.Find needs the bound DataTable to have a primary key. If no row
                            // is found, the previous preview image stays.
                            this.reportPictureBox.Image = ImageUtility.StretchImage((Image)dr["ThumbnailCustom"], 160, 160);
                        }
                        break;
                }

                // The format-changed flag is set whenever the guard passes, even when no custom
                // row was found.
                PhotoAlbumSettingData.Instance.ChangeFormat = true;
            }
        }

        /// <summary>
        /// 画像の取得、プレビュー
        /// </summary>
        private void ChangeReportPicture()
        {
            if (!string.IsNullOrEmpty(this.comboBoxLayoutTypeReport.DisplayMember) &&
                    !string.IsNullOrEmpty(this.comboBoxLayoutTypeReport.ValueMember) && !string.IsNullOrEmpty((string)this.comboBoxLayoutTypeReport.SelectedValue))
            {
                string selectedLayout = (string)this.comboBoxLayoutTypeReport.SelectedValue;

                // Two built-in report layouts map to resource images. Other values go through
                // ReportFormatManagement and the bound table.
                switch (selectedLayout)
                {
                    case "DrawingLeft":    // 図面左
                        this.pictureBoxReport.Image = global::DalroVik.Properties.Resources.DrawingLeft;
                        break;
                    case "DrawingRight":    // 図面右
                        this.pictureBoxReport.Image = global::DalroVik.Properties.Resources.DrawingRight;
                        break;
                    default:
                        // 行追加読み込みを行う。
                        DataRow dr = ((DataTable)this.comboBoxLayoutTypeReport.DataSource).Rows.Find(ReportFormatManagement.Instance.GetLayoutType((string)this.comboBoxLayoutTypeReport.SelectedValue));
                        if (dr != null)
                        {
                            // The custom thumbnail is stretched to the same 160x160 used for the
                            // photo preview.
                            this.pictureBoxReport.Image = ImageUtility.StretchImage((Image)dr["ThumbnailCustom"], 160, 160);
                        }
                        break;
                }

                // Marks the report format as changed for ReportSettingData whenever a valid
                // selection was previewed.
                ReportSettingData.Instance.ChangeFormat = true;
            }
        }

        /// <summary>
        /// 画像の取得、プレビュー
        /// </summary>
        private void ChangePhotoAlbumPictureBook()
        {
            if (!string.IsNullOrEmpty(this.reportLayoutTypeBook.DisplayMember) &&
                    !string.IsNullOrEmpty(this.reportLayoutTypeBook.ValueMember) && !string.IsNullOrEmpty((string)this.reportLayoutTypeBook.SelectedValue))
            {
                string selectedLayout = (string)this.reportLayoutTypeBook.SelectedValue;

                // The Book variant compares against resource strings instead of literal layout
                // names.
                if (selectedLayout.Equals(Properties.Resources.ReportLayoutType_StandardForm1)) // 垂直3行左画像
                {
                    this.reportPictureBoxBook.Image = global::DalroVik.Properties.Resources.Vertical3Left;
                }
                else if (selectedLayout.Equals(Properties.Resources.ReportLayoutType_StandardForm2))   // 垂直3行右画像
                {
                    this.reportPictureBoxBook.Image = global::DalroVik.Properties.Resources.Vertical3Right;
                }
                else if (selectedLayout.Equals(Properties.Resources.ReportLayoutType_StandardForm3))  // 垂直6上画像
                {
                    this.reportPictureBoxBook.Image = global::DalroVik.Properties.Resources.Vertical6Up;
                }
                else if (selectedLayout.Equals(Properties.Resources.ReportLayoutType_StandardForm4))   // 水平8上画像
                {
                    this.reportPictureBoxBook.Image = global::DalroVik.Properties.Resources.horizontal8Up;
                }
                else
                {
                    // 行追加読み込みを行う。
                    DataRow dr = ((DataTable)this.reportLayoutTypeBook.DataSource).Rows.Find((string)this.reportLayoutTypeBook.SelectedValue);
                    if (dr != null)
                    {
                        this.reportPictureBoxBook.Image = ImageUtility.StretchImage((Image)dr["ThumbnailCustom"], 160, 160);
                    }
                }
                // Set whenever the guard passed, matching the sheet variant.
                PhotoAlbumSettingData.Instance.ChangeFormat = true;
            }
        }
        /// <summary>
        /// 画像の取得、プレビュー
        /// </summary>
        private void ChangeReportPictureBook()
        {
            if (!string.IsNullOrEmpty(this.comboBoxLayoutTypeReportBook.DisplayMember) &&
                    !string.IsNullOrEmpty(this.comboBoxLayoutTypeReportBook.ValueMember) && !string.IsNullOrEmpty((string)this.comboBoxLayoutTypeReportBook.SelectedValue))
            {
                string selectedLayout = (string)this.comboBoxLayoutTypeReportBook.SelectedValue;

                // Here StandardForm1 and StandardForm2 stand for the two drawing layouts, not the
                // photo layouts they select in the album Book method.
                if (selectedLayout.Equals(Properties.Resources.ReportLayoutType_StandardForm1))      // 図面左
                {
                    this.pictureBoxReportBook.Image = global::DalroVik.Properties.Resources.DrawingLeft;
                }
                else if (selectedLayout.Equals(Properties.Resources.ReportLayoutType_StandardForm2))     // 図面右
                {
                    this.pictureBoxReportBook.Image = global::DalroVik.Properties.Resources.DrawingRight;
                }
                else
                {
                    // 行追加読み込みを行う。
                    DataRow dr = ((DataTable)this.comboBoxLayoutTypeReportBook.DataSource).Rows.Find((string)this.comboBoxLayoutTypeReportBook.SelectedValue);
                    if (dr != null)
                    {
                        this.pictureBoxReportBook.Image = ImageUtility.StretchImage((Image)dr["ThumbnailCustom"], 160, 160);
                    }
                }
                // Set whenever the guard passed, as in the other preview methods.
                ReportSettingData.Instance.ChangeFormat = true;
            }
        }


        #endregion

        #region プライベート関数
        /// <summary>
        /// タブ選択変更時の処理
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The page setup calls below can run change handlers that enable OK. The original
            // state is saved here and put back at the end; `changed` is not restored.
            bool okFlg = this.buttonOk.Enabled;

            int tabControlIndex = tabControl1.SelectedIndex;
            // 全部モードまたPhotoAlbumモード
            if (envSettingModel.tabMode == EnvSettingModel.TabMode.All ||
                    envSettingModel.tabMode == EnvSettingModel.TabMode.PhotoAlbumOnly)
            {
                // TabPages[name] returns null for a removed page, and SelectedTab is not null, so
                // a pruned page never matches here.
                if (tabControl1.SelectedTab == tabControl1.TabPages["tabPagePhotoReport"])
                {
                    // シートだったら
                    if (checkBoxOldPhotoAlbumUse.Checked)
                    {
                        // The old-album checkbox chooses the sheet setup over the Book setup, for
                        // both the photo page and the report page.
                        SetTabPagePhotoAlbum();
                    }
                    else
                    {
                        // ターゲットbookファイルタイプを見る
                        if (!this.SetTabPagePhotoAlbumBook())
                        {
                            // Close raises FormClosing like any other non-OK close, so the discard
                            // prompt appears if `changed` is set. The return skips restoring the
                            // OK state.
                            this.Close();
                            return;
                        }
                    }
                }
            }

            // 全部モードまたReportモード
            if (envSettingModel.tabMode == EnvSettingModel.TabMode.All ||
                    envSettingModel.tabMode == EnvSettingModel.TabMode.ReportOnly)
            {
                if (tabControl1.SelectedTab == tabControl1.TabPages["tabPageReport"])
                {
                    // シートだったら
                    if (checkBoxOldPhotoAlbumUse.Checked)
                    {
                        // Sheet mode fills the report page through SetTabPageReport. Book mode,
                        // below, has no failure path here.
                        SetTabPageReport();
                    }
                    else
                    {
                        // ターゲットbookファイルタイプを見る
                        SetTabPageReportBook();
                    }
                }
            }

            if (tabControl1.SelectedTab == tabControl1.TabPages["tabPageDeliveryFolder"])
            {
                // The registration-settings button follows the delivery-folder checkbox each time
                // this page is shown.
                this.buttonDeliveryFolderRegistFileSettings.Enabled = this.checkBoxDeliveryFolderUse.Checked;
            }

            // 項目切り替え時のボタン有効化を元に戻す。
            this.buttonOk.Enabled = okFlg;
        }

        #endregion

    }

}
