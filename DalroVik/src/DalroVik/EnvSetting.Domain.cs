/*
 * Compares the domain settings cached in the Web API client with the choices on this settings
 * form, sends changes to the server, and removes delivery folders from projects. UpdateDomain
 * calls ChangeDomain first and only sends a request when the mail attachment style, the delivery
 * folder switch or the extension block list differ. If the request fails, the form controls are
 * reset from the cache; if it succeeds, the new values are copied into the cache.
 * DeleteDeliveryFolder visits each project that uses delivery folders, shows an error message when
 * a server call fails and returns false after most of them. The remaining handlers enable the OK
 * button and set the shared changed flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using TCWebAPI;
using System.Xml.Serialization;

namespace DalroVik
{
    /// <summary>
    /// 環境設定
    /// </summary>
    public partial class EnvSetting : Form
    {
        /// <summary>
        /// ドメイン情報の変更を検知する
        /// </summary>
        /// <returns>True:変更、False:非変更</returns>
        private bool ChangeDomain()
        {
            // Starts false, and each check below can only set it to true, so a single difference
            // is enough to report a change. Every check still runs.
            bool ret = false;

            // 原本添付メールのファイル添付仕様
            if (Class_fuc._WebApi.Domain.DocMailType == TCWebAPI.DomainInfo.DocMailTypeKind.FileName && radioButtonDocRegistMailTextFileNum.Checked)
            {
                // The cache says file names but the form has the file-number option selected, and
                // the next check covers the reverse.
                ret = true;
            }

            // 原本添付メールのファイル添付仕様
            if (Class_fuc._WebApi.Domain.DocMailType == TCWebAPI.DomainInfo.DocMailTypeKind.FileNum && radioButtonDocRegistMailTextFileName.Checked)
            {
                ret = true;
            }

            // 配送フォルダ仕様
            if (Class_fuc._WebApi.Domain.IsEnableDeliveryFolder == TCWebAPI.DomainInfo.IsEnableDeliveryFolderType.Use && checkBoxDeliveryFolderUse.Checked == false)
            {
                // Delivery folders are enabled on the server but the checkbox is cleared, and the
                // next check covers the reverse.
                ret = true;
            }

            // 配送フォルダ仕様
            if (Class_fuc._WebApi.Domain.IsEnableDeliveryFolder == TCWebAPI.DomainInfo.IsEnableDeliveryFolderType.NotUse && checkBoxDeliveryFolderUse.Checked == true)
            {
                ret = true;
            }

            // The block lists are compared as sets in both directions, so order and duplicates do
            // not count. Example: server {"a","b"} and form {"b","a","a"} leave both differences
            // empty, so there is no change; server {"a"} and form {"a","c"} leave {"c"} in the
            // second difference, so there is a change.
            HashSet<string> hashSet = new HashSet<string>(Class_fuc._WebApi.Domain.RawdataExtBlackListDomain);
            HashSet<string> hashSet1 = new HashSet<string>(envSettingModel.deliveryFolderRegistFileSettingsModel.GetDomain());
            // What remains are entries that the form no longer has.
            hashSet.ExceptWith(hashSet1);

            if (hashSet.Count > 0)
            {
                ret = true;
            }
            // Both sets are rebuilt because ExceptWith above has already changed hashSet.
            hashSet = new HashSet<string>(Class_fuc._WebApi.Domain.RawdataExtBlackListDomain);
            hashSet1 = new HashSet<string>(envSettingModel.deliveryFolderRegistFileSettingsModel.GetDomain());
            // What remains are entries that the form has added.
            hashSet1.ExceptWith(hashSet);

            if (hashSet1.Count > 0)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// ドメイン情報を更新する
        /// </summary>
        /// <returns>True:成功、False:失敗</returns>
        private bool UpdateDomain()
        {
            // ドメイン情報の変更を検知する
            if (ChangeDomain() == false)
            {
                // Nothing differs, so no request is sent, and the caller is told this counts as
                // success.
                Console.WriteLine(Properties.Resources.domainInfoNotUpdate);
                return true;
            }

            // Web-API起動結果
            WebApiRetern webApiRetern = new WebApiRetern();

            // Edits go into a copy so the cached domain stays as it was until the server accepts
            // the update.
            TCWebAPI.DomainInfo domainChange = new TCWebAPI.DomainInfo();
            Class_fuc._WebApi.Domain.CopyTo(domainChange);

            // 原本添付メールの仕様
            domainChange.DocMailType = radioButtonDocRegistMailTextFileNum.Checked ? TCWebAPI.DomainInfo.DocMailTypeKind.FileNum : TCWebAPI.DomainInfo.DocMailTypeKind.FileName;

            // 配送フォルダ仕様
            domainChange.IsEnableDeliveryFolder = checkBoxDeliveryFolderUse.Checked ? TCWebAPI.DomainInfo.IsEnableDeliveryFolderType.Use : TCWebAPI.DomainInfo.IsEnableDeliveryFolderType.NotUse;
            List<string> lstNew = envSettingModel.deliveryFolderRegistFileSettingsModel.GetDomain();
            // A new list is built so domainChange does not share its list with the one returned by
            // the model.
            domainChange.RawdataExtBlackListDomain = new List<string>(lstNew);

            // サーバへドメイン情報更新リクエスト送信
            webApiRetern = Class_fuc._WebApi.UpdateDomain(domainChange, null);

            // 前回の状態へ戻す
            if (webApiRetern.IsError())
            {
                // The server's return code is added in parentheses to the error text.
                string err_mes = Properties.Resources.err_UpdateDomain + "(" + webApiRetern.RetCode.ToString() + ")";

                MessageBox.Show(this, err_mes, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // The cache was not changed, so the radio buttons and checkbox go back to the
                // values the server still holds.
                if (Class_fuc._WebApi.Domain.DocMailType == TCWebAPI.DomainInfo.DocMailTypeKind.FileNum)
                {
                    radioButtonDocRegistMailTextFileNum.Checked = true;
                }
                else
                {
                    radioButtonDocRegistMailTextFileName.Checked = true;
                }

                checkBoxDeliveryFolderUse.Checked = Class_fuc._WebApi.Domain.IsDeliveryFolderUse();

                return false;
            }

            // クライアント内のドメイン情報更新
            domainChange.CopyTo(Class_fuc._WebApi.Domain);

            return true;
        }

        /// <summary>
        /// 配送フォルダ削除
        /// </summary>
        /// <returns>True:成功、False:失敗</returns>
        private bool DeleteDeliveryFolder()
        {
            // Web-API起動結果
            WebApiRetern webApiRetern = new WebApiRetern();

            // Both lists are empty here and are filled by the API calls below.
            List<WebAPI.TerioProject> projects = new List<WebAPI.TerioProject>();
            List<TCWebAPI.TerioUser> contractorIdList = new List<TCWebAPI.TerioUser>();

            // 全ユーザーを求める
            webApiRetern = Class_fuc._WebApi.GetAllUser(contractorIdList);
            // Users are loaded before any project is touched, because folder membership is removed
            // one user at a time further down.
            if (webApiRetern.IsError())
            {
                string err_mes = Properties.Resources.err_GetFileList + "(" + webApiRetern.RetCode.ToString() + ")";

                MessageBox.Show(this, err_mes, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // 配送フォルダのプロジェクトの情報を求める
            webApiRetern = Class_fuc._WebApi.GetProjectNameList(WebAPI.TerioProject.IsEnableDeliveryFolderType.Use, projects);
            // Only projects that currently have delivery folders switched on are returned.
            if (webApiRetern.IsError())
            {
                string err_mes = Properties.Resources.err_GetProjectInfo + "(" + webApiRetern.RetCode.ToString() + ")";

                MessageBox.Show(this, err_mes, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            foreach (WebAPI.TerioProject pro in projects)
            {
                // プロジェクトのファイルを求める
                List<WebAPI.TerioRawData> allFileList = new List<WebAPI.TerioRawData>();

                // Loads the project's files in managed mode with no filters. The same mode is
                // passed again when the files are deleted.
                webApiRetern = Class_fuc._WebApi.GetRawData(pro.Id, null, null, null, WebAPI.TerioRawData.ManageMode.ON, allFileList);
                if (webApiRetern.IsError())
                {
                    string err_mes = Properties.Resources.err_GetFileList + "(" + webApiRetern.RetCode.ToString() + ")";

                    MessageBox.Show(this, err_mes, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // プロジェクトのファイルを削除する
                if (allFileList.Count > 0)
                {
                    // ファイルを削除する
                    List<string> strId = WebAPI.TerioRawData.GetRawDataIdList(allFileList);
                    // Deletes every fetched file in one request, using the ids taken from the
                    // fetched list.
                    webApiRetern = Class_fuc._WebApi.DeleteRawData(strId, WebAPI.TerioRawData.ManageMode.ON, allFileList);
                    if (webApiRetern.IsError())
                    {
                        string err_mes = Properties.Resources.err_DeleteFile + "(" + webApiRetern.RetCode.ToString() + ")";

                        MessageBox.Show(this, err_mes, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }

                // プロジェクトのフォルダを求める
                List<WebAPI.TerioFolder> delFolders = new List<WebAPI.TerioFolder>();
                // After this search, only folders of the delivery type are kept for the steps
                // below.
                webApiRetern = Class_fuc._WebApi.SearchFolderRoot(pro.Id, WebAPI.TerioFolder.WithRawData.ON, delFolders);
                if (webApiRetern.IsError())
                {
                    string err_mes = Properties.Resources.err_GetGroupList + "(" + webApiRetern.RetCode.ToString() + ")";

                    MessageBox.Show(this, err_mes, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                delFolders.RemoveAll(x => x.Type != WebAPI.TerioFolder.FolderType.Delivery);
                if (delFolders.Count > 0)
                {
                    // 配送フォルダユーザを削除する
                    foreach (TCWebAPI.TerioUser user in contractorIdList)
                    {
                        // Picks the delivery folders whose group id matches any group id of this
                        // user. Example: a user in groups {"g1","g3"}, with delivery folders g1
                        // and g2, gets [g1].
                        List<WebAPI.TerioFolder> fd = delFolders.FindAll(x => user.GroupId.Any(y => x.Type == WebAPI.TerioFolder.FolderType.Delivery && y == x.GroupId));
                        if (fd != null)
                        {
                            foreach (WebAPI.TerioFolder folder in fd)
                            {
                                // Removes this user's membership from the folder's group.
                                webApiRetern = Class_fuc._WebApi.DeleteFolderMember(folder.GroupId, user.ContractorId, null);
                                if (webApiRetern.IsError())
                                {
                                    string err_mes = Properties.Resources.err_DeleteUserInFolder + "(" + webApiRetern.RetCode.ToString() + ")";

                                    MessageBox.Show(this, err_mes, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    // Skips the rest of this user's folders only; the loop goes on
                                    // with the next user.
                                    break;
                                }
                            }
                        }
                    }
                    // Looks only at the result of the last call made, which is the last membership
                    // removal if any took place.
                    if (webApiRetern.IsError())
                    {
                        return false;
                    }

                    // 配送フォルダを削除する
                    List<string> strGroupId = WebAPI.TerioFolder.GetGroupIdList(delFolders);
                    // Holds the group ids of all of this project's delivery folders, which are
                    // deleted together in one request.
                    if (strGroupId.Count > 0)
                    {
                        webApiRetern = Class_fuc._WebApi.DeleteDeliveryFolder(strGroupId, (List<WebAPI.TerioFolder>)null);
                        if (webApiRetern.IsError())
                        {
                            string err_mes = Properties.Resources.err_DeleteDeliveryFolfer + "(" + webApiRetern.RetCode.ToString() + ")";

                            MessageBox.Show(this, err_mes, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                }

                // プロジェクトの配送フォルダを不使用へ更新する
                webApiRetern = Class_fuc._WebApi.ModifyProject(pro.Id, pro.Name, pro.Kana, pro.MaxStorageM, pro.MaxUserNumber, WebAPI.TerioProject.IsEnableDeliveryFolderType.NotUse, 0, null);
                // The project update runs for every project, even one with no delivery folders. It
                // passes back the project's name, kana, storage and user limits as they are and
                // sets delivery folders to NotUse.
                if (webApiRetern.IsError())
                {
                    string err_mes = Properties.Resources.err_UpdateProjectInfo + "(" + webApiRetern.RetCode.ToString() + ")";

                    MessageBox.Show(this, err_mes, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            // Reached only after every listed project has gone through all of the steps above.
            return true;
        }

        /// <summary>
        /// スフィア画像機能チェックボックス処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxSphereImageEnable_CheckedChanged(object sender, EventArgs e)
        {
            // The shared changed flag, together with the enabled OK button, marks the form as
            // having unsaved edits.
            buttonOk.Enabled = true;
            changed = true;
        }

        /// <summary>
        /// スフィア画像機能ファイル名入力欄の文字列変更処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxSphereImageString_TextChanged(object sender, EventArgs e)
        {
            buttonOk.Enabled = true;
            changed = true;
        }

        /// <summary>
        /// タブ選択解除処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControl_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // スフィア画像機能タブ選択解除処理
            if (e.TabPage.Text.Equals(Properties.Resources.SphereImageSetting))
            {
                // スフィア画像のファイル名に禁止文字列が含まれていたらメッセージを表示し、表示変更中断
                if (0 <= this.textBoxSphereImageString.Text.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()))
                {
                    // IndexOfAny returns -1 when no character matches, so a result of 0 or more
                    // means the text contains an invalid file name character, for example "a/b".
                    // Setting Cancel keeps this tab selected.
                    MessageBox.Show(this, Properties.Resources.SphereImageSettingCanotUse, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Edits to each sheet checkbox mark the form as changed in the same way.
        /// </summary>
        private void checkBoxPersonalSheet_CheckedChanged(object sender, EventArgs e)
        {
            buttonOk.Enabled = true;
            changed = true;
        }

        private void checkBoxSharedSheet_CheckedChanged(object sender, EventArgs e)
        {
            buttonOk.Enabled = true;
            changed = true;
        }

        private void checkBoxMainSheet_CheckedChanged(object sender, EventArgs e)
        {
            buttonOk.Enabled = true;
            changed = true;
        }

        private void checkBoxLayering_CheckedChanged(object sender, EventArgs e)
        {
            // The three sheet checkboxes can be edited only while layering is checked. Clearing
            // layering disables them but leaves them checked or unchecked as they were.
            if (checkBoxLayering.Checked)
            {
                checkBoxMainSheet.Enabled = true;
                checkBoxPersonalSheet.Enabled = true;
                checkBoxSharedSheet.Enabled = true;
            }
            else
            {
                checkBoxMainSheet.Enabled = false;
                checkBoxPersonalSheet.Enabled = false;
                checkBoxSharedSheet.Enabled = false;
            }

            buttonOk.Enabled = true;
            changed = true;
        }

        /// <summary>
        /// このクラスの使用するリソースの破棄
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を設定し、破棄しない場合は false を設定します</param>
        protected override void Dispose(bool disposing)
        {
            // The designer components are released only when disposing is true, but the base class
            // is called in both cases.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
