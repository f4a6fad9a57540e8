/*
 * Fills and reads the project edit panel, and handles the project-user list and project tree of
 * this form. EditProject loads the current project's name, storage, delivery-folder and user
 * limits into the edit controls, clamped by the ceilings GetMaxLimit returns. buttonPrjEdit_Click
 * validates those controls, sends them through ModifyProject, and copies the accepted values back
 * into the project objects before ShowProjectValue redraws the read-only labels. The rest shows a
 * tree node's users in listViewPrjUser, toggles their order, expands or collapses the tree, and
 * passes section users to AddProjectUser by drag-and-drop or bulk commands. The shared state is
 * _currentProject, the selected tree node's TreePrjData, and the limitOverStrage flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WebAPI;
using static WebAPI.TerioProject;

namespace DalroVik {
    public partial class FormPrjUser : Form {

        /// <summary>
        /// Does its work only while the name edit box is visible, that is, while the panel is in
        /// edit mode. Otherwise it resets the panel through InitControl.
        /// </summary>
        private void EditProject() {
            if (this.editProject.textBoxPrjNameEdit.Visible) {
                this.editProject.textBoxPrjNameEdit.Text = _currentProject.Name;
                this.editProject.textBoxPrjKanaEdit.Text= _currentProject.Kana;
                this.editProject.textBoxPrjNameEdit.Focus();

                // limitOverStrage starts false. Any branch below that finds a limit it cannot show
                // within the allowed range sets it true, and the warning label near the end of the
                // method reads it.
                this.limitOverStrage = false;
                this.editProject.IsUpdateMaxStrageMDeliveryFolder = true;

                Int64 maxSizeMB;
                int maxNumber;
                // maxSizeMB and maxNumber are the ceilings the storage and user-count inputs may
                // take for this project. A negative maxNumber locks the user-count input further
                // down.
                GetMaxLimit(out maxSizeMB, out maxNumber, _currentProject.Id);

                this.editProject.currentProjectUsage = _currentProject.UsedStorageM;

                // Any of three cases locks every storage input at zero. The project's set limit is
                // above the ceiling. There is no limit (negative) and usage already exceeds the
                // ceiling. Or there is no limit and the ceiling is zero. For example, maxSizeMB 0
                // with MaxStorageM -1 matches the third case. maxSizeMB 500, MaxStorageM -1 and
                // UsedStorageM 200 matches none and goes to the else branch.
                if (maxSizeMB < _currentProject.MaxStorageM ||
                    ((_currentProject.MaxStorageM < 0 && maxSizeMB < _currentProject.UsedStorageM ) ||
                     (_currentProject.MaxStorageM < 0 && maxSizeMB == 0))) {

                    // データ使用量制限なし or (現在のデータ使用量 > 設定限度値)

                    //ファイルサーバ用
                    this.editProject.numericUpDownMaxStrageM.Minimum = 0;
                    this.editProject.numericUpDownMaxStrageM.Maximum = 0;
                    this.editProject.numericUpDownMaxStrageM.Value = 0;

                    this.editProject.checkBoxMaxStrageM.Checked = false;
                    this.editProject.checkBoxMaxStrageM.Enabled = false;
                    this.editProject.labelLimitStrageM.Text = "MB  " + DalroVik.Properties.Resources.max + " 0 MB";
                    //納品フォルダ用
                    this.editProject.numericUpDownMaxStrageMDeliveryFolder.Minimum = 0;
                    this.editProject.numericUpDownMaxStrageMDeliveryFolder.Maximum = 0;
                    this.editProject.numericUpDownMaxStrageMDeliveryFolder.Value = 0;

                    this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Minimum = 0;
                    this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Maximum = 0;
                    this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Value = 0;

                    this.editProject.checkBoxMaxStrageMDeliveryFolder.Checked = false;
                    this.editProject.checkBoxMaxStrageMDeliveryFolder.Enabled = false;
                    this.editProject.labelDeliveryFolderMaxStrageM.Text = "MB  " + DalroVik.Properties.Resources.max + " 0 MB ";

                    this.limitOverStrage = true;
                } else {
                    // Because the lock condition failed, MaxStorageM is at most maxSizeMB here. So
                    // assigning it as Value below stays inside this Maximum.
                    this.editProject.numericUpDownMaxStrageM.Maximum = (int)maxSizeMB;
                    this.editProject.labelLimitStrageM.Text = "MB  " + DalroVik.Properties.Resources.max + " " + maxSizeMB.ToString() + " MB";

                    this.editProject.numericUpDownMaxStrageMDeliveryFolder.Maximum = (int)maxSizeMB;
                       //納品フォルダ用
                       if( Class_fuc._WebApi.Domain.IsProjectUser()) {
                        // For a project user, this reads checkBoxMaxStrageM as it stands before
                        // the lines below set it from the project.
                        if (this.editProject.checkBoxMaxStrageM.Checked) {
                           this.editProject.labelDeliveryFolderMaxStrageM.Text = "MB  " + DalroVik.Properties.Resources.max + " " + maxSizeMB.ToString() + " MB ";
                        }else{
                                this.editProject.labelDeliveryFolderMaxStrageM.Text = "MB";
                        }
                       } else {
                            this.editProject.labelDeliveryFolderMaxStrageM.Text = "MB  " + DalroVik.Properties.Resources.max + " " + maxSizeMB.ToString() + " MB ";
                        }

                    // A negative MaxStorageM means no storage limit, so the checkbox is cleared
                    // and the current value stays.
                    if ( _currentProject.MaxStorageM >= 0 ) {
                        this.editProject.numericUpDownMaxStrageM.Value = _currentProject.MaxStorageM;
                        this.editProject.checkBoxMaxStrageM.Checked = true;
                    } else {
                        this.editProject.checkBoxMaxStrageM.Checked = false;

                        // NumericUpDown raises ValueChanged when Value changes. The value is
                        // pushed to the ceiling while IsUpdateMaxStrageMDeliveryFolder is true,
                        // then put back while it is false, so whatever the edit panel does on that
                        // flag sees only the push. The prior value is kept and restored
                        // afterwards.
                        decimal maxValue = this.editProject.numericUpDownMaxStrageM.Value;
                        this.editProject.numericUpDownMaxStrageM.Value = (int)maxSizeMB;
                        this.editProject.IsUpdateMaxStrageMDeliveryFolder = false;
                        this.editProject.numericUpDownMaxStrageM.Value = maxValue;
                        this.editProject.IsUpdateMaxStrageMDeliveryFolder = true;
                    }

                    if (_currentProject.DeliveryFolderMaxSize >= 0) {
                        // A stored delivery-folder limit above the new Maximum can't be shown, so
                        // the same full lock as above is applied. The trackbar is disabled as
                        // well. Otherwise the stored limit is in range and is loaded with the
                        // percent input opened to 1 through 100.
                        if (this.editProject.numericUpDownMaxStrageMDeliveryFolder.Maximum < _currentProject.DeliveryFolderMaxSize) {
                            this.editProject.numericUpDownMaxStrageM.Minimum = 0;
                            this.editProject.numericUpDownMaxStrageM.Maximum = 0;
                            this.editProject.numericUpDownMaxStrageM.Value = 0;

                            this.editProject.checkBoxMaxStrageM.Checked = false;
                            this.editProject.checkBoxMaxStrageM.Enabled = false;
                            this.editProject.labelLimitStrageM.Text = "MB  " + DalroVik.Properties.Resources.max + " 0 MB";

                            this.editProject.numericUpDownMaxStrageMDeliveryFolder.Minimum = 0;
                            this.editProject.numericUpDownMaxStrageMDeliveryFolder.Maximum = 0;
                            this.editProject.numericUpDownMaxStrageMDeliveryFolder.Value = 0;

                            this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Minimum = 0;
                            this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Maximum = 0;
                            this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Value = 0;

                            this.editProject.checkBoxMaxStrageMDeliveryFolder.Checked = false;
                            this.editProject.checkBoxMaxStrageMDeliveryFolder.Enabled = false;
                            this.editProject.trackBarDeliveryFolderMaxStrageM.Enabled = false;
                            this.editProject.labelDeliveryFolderMaxStrageM.Text = "MB  " + DalroVik.Properties.Resources.max + " 0 MB ";

                            this.limitOverStrage = true;
                        } else {

                            this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Minimum = 1;
                            this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Maximum = 100;

                            this.editProject.numericUpDownMaxStrageMDeliveryFolder.Value = _currentProject.DeliveryFolderMaxSize;
                            this.editProject.checkBoxMaxStrageMDeliveryFolder.Checked = true;
                        }
                    } else {
                        // With no delivery-folder limit, only the used size matters. If it exceeds
                        // the Maximum, everything is locked as above.
                        this.editProject.checkBoxMaxStrageMDeliveryFolder.Checked = false;

                        if (this.editProject.numericUpDownMaxStrageMDeliveryFolder.Maximum < _currentProject.DeliveryFolderUsedSize) {
                            this.editProject.numericUpDownMaxStrageM.Minimum = 0;
                            this.editProject.numericUpDownMaxStrageM.Maximum = 0;
                            this.editProject.numericUpDownMaxStrageM.Value = 0;

                            this.editProject.checkBoxMaxStrageM.Checked = false;
                            this.editProject.checkBoxMaxStrageM.Enabled = false;
                            this.editProject.labelLimitStrageM.Text = "MB  " + DalroVik.Properties.Resources.max + " 0 MB";

                            this.editProject.numericUpDownMaxStrageMDeliveryFolder.Minimum = 0;
                            this.editProject.numericUpDownMaxStrageMDeliveryFolder.Maximum = 0;
                            this.editProject.numericUpDownMaxStrageMDeliveryFolder.Value = 0;

                            this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Minimum = 0;
                            this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Maximum = 0;
                            this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Value = 0;

                            this.editProject.checkBoxMaxStrageMDeliveryFolder.Checked = false;
                            this.editProject.checkBoxMaxStrageMDeliveryFolder.Enabled = false;
                            this.editProject.trackBarDeliveryFolderMaxStrageM.Enabled = false;
                            this.editProject.labelDeliveryFolderMaxStrageM.Text = "MB  " + DalroVik.Properties.Resources.max + " 0 MB ";
                            this.limitOverStrage = true;
                        }

                        // After a lock the delivery Maximum is 0, so this falls to the else branch
                        // and the checkbox is disabled. Otherwise the percent input opens to 1
                        // through 100 with a starting value of 10.
                        if (this.editProject.numericUpDownMaxStrageMDeliveryFolder.Maximum > 0) {
                            this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Minimum = 1;
                            this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Maximum = 100;
                            this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Value = 10;
                        } else {
                            this.editProject.checkBoxMaxStrageMDeliveryFolder.Enabled = false;

                            this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Minimum = 0;
                            this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Maximum = 0;
                            this.editProject.numericUpDownMaxStrageMDeliveryFolderPercent.Value = 0;
                        }
                    }
                }

                // A negative user ceiling locks the user-count input at zero and disables its
                // checkbox.
                if (maxNumber < 0) {
                    this.editProject.numericUpDownMaxUserNumber.Minimum = 0;
                    this.editProject.numericUpDownMaxUserNumber.Maximum = 0;
                    this.editProject.numericUpDownMaxUserNumber.Value = 0;

                    this.editProject.checkBoxMaxUserNumber.Checked = false;
                    this.editProject.checkBoxMaxUserNumber.Enabled = false;
                    this.editProject.labelLimitUserNumber.Text = DalroVik.Properties.Resources.people+ "  " + DalroVik.Properties.Resources.max + " 0 " + DalroVik.Properties.Resources.people;
                } else {
                    // For other than a project user, the project's own user limit is added to the
                    // ceiling when it has one. For example, maxNumber 20 and MaxUserNumber 5 give
                    // a Maximum of 25.
                    if (!Class_fuc._WebApi.Domain.IsProjectUser() && _currentProject.MaxUserNumber > -1) {
                        maxNumber += _currentProject.MaxUserNumber;
                    }

                    this.editProject.numericUpDownMaxUserNumber.Maximum = maxNumber;
                    this.editProject.labelLimitUserNumber.Text = DalroVik.Properties.Resources.people+ "  " + DalroVik.Properties.Resources.max + maxNumber.ToString() + " " + DalroVik.Properties.Resources.people;

                    if (_currentProject.MaxUserNumber >= 0) {
                        this.editProject.numericUpDownMaxUserNumber.Value = _currentProject.MaxUserNumber;
                        this.editProject.checkBoxMaxUserNumber.Checked = true;
                    } else {
                        this.editProject.checkBoxMaxUserNumber.Checked = false;
                    }
                }

                // The warning shows when either the user count or the storage inputs were locked.
                // It uses maxNumber after any addition above.
                if (maxNumber < 0 || this.limitOverStrage) {
                    this.editProject.labelWarning.Text = DalroVik.Properties.Resources.err_LimitValueSetting;
                    this.editProject.labelWarning.Visible = true;
                } else {
                    this.editProject.labelWarning.Visible = false;
                }

                // A project user sees only the units in the limit labels. This overwrites the
                // ceiling text set earlier.
                if( Class_fuc._WebApi.Domain.IsProjectUser()) {
                    this.editProject.labelLimitUserNumber.Text = DalroVik.Properties.Resources.people;
                    this.editProject.labelLimitStrageM.Text = "MB";
                    
                }
                // 納品フォルダ関係の表示処理
                this.editProject.checkBoxDeliveryFolderUse.Checked = _currentProject.IsDeliveryFolderUse();
            } else {
                this.editProject.InitControl();
            }
        }

        /// <summary>
        /// Saves the edit panel. Every check runs before ModifyProject, and the local project
        /// objects are updated only after the server accepts the change. The selected tree node's
        /// Tag must hold a TreePrjData.
        /// </summary>
        private void buttonPrjEdit_Click(object sender, EventArgs e) {
            TreePrjData treeData = treeViewProject.SelectedNode.Tag as TreePrjData;
            treeData.Project.Kana = this.editProject.textBoxPrjKanaEdit.Text;
            if (!CheckName(this.editProject.textBoxPrjNameEdit, this.editProject.textBoxPrjKanaEdit, treeData.Project.Id)) {
                return;
            }

            // Turning off a delivery folder that is in use deletes it first, and a failed delete
            // stops the save. Used size is then reset to 0 so the delivery-folder size check below
            // does not reject the new settings.
            if (_currentProject.IsDeliveryFolderUse() && !this.editProject.checkBoxDeliveryFolderUse.Checked) {
                if (!DeleteDeliveryFolder(_currentProject.Id)) {
                    return;
                }

                _currentProject.DeliveryFolderUsedSize = 0;
            }

            // A value of -1 means no limit, and it is sent when the checkbox is cleared. A set
            // limit below current usage is refused with an error message.
            int maxSize = -1;
            if (this.editProject.checkBoxMaxStrageM.Checked) {
                maxSize = (int)this.editProject.numericUpDownMaxStrageM.Value;
                if (maxSize < _currentProject.UsedStorageM) {
                    MessageBox.Show(this, (DalroVik.Properties.Resources.msg_warningLimitSize), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // The user limit may not be below the number of users the selected project already
            // holds in treeData.UserList.
            int maxNumber = -1;
            if (this.editProject.checkBoxMaxUserNumber.Checked) {
                maxNumber = (int)this.editProject.numericUpDownMaxUserNumber.Value;
                if (treeData.UserList.Count > maxNumber) {
                    MessageBox.Show(this, (DalroVik.Properties.Resources.msg_warningLimitUser), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // Convert.ToInt32 turns the checkbox state into 0 or 1, and Enum.ToObject maps that
            // number onto IsEnableDeliveryFolderType.
            WebAPI.TerioProject.IsEnableDeliveryFolderType deliveryFolderMask = (WebAPI.TerioProject.IsEnableDeliveryFolderType)Enum.ToObject(typeof(WebAPI.TerioProject.IsEnableDeliveryFolderType), Convert.ToInt32(this.editProject.checkBoxDeliveryFolderUse.Checked));

            int deliveryFolderSize = -1;
            if (this.editProject.checkBoxMaxStrageMDeliveryFolder.Checked) {
                deliveryFolderSize = (int)this.editProject.numericUpDownMaxStrageMDeliveryFolder.Value;
                if (deliveryFolderSize < _currentProject.DeliveryFolderUsedSize) {
                    MessageBox.Show(this, (DalroVik.Properties.Resources.msg_warningLimitSize), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // On an error return the message shows RetCode and the method stops, leaving the panel
            // in edit mode.
            TCWebAPI.WebApiRetern ret = _webApi.ModifyProject(_currentProject.Id, this.editProject.textBoxPrjNameEdit.Text, this.editProject.textBoxPrjKanaEdit.Text, maxSize, maxNumber, deliveryFolderMask, deliveryFolderSize,null);
            if (ret.IsError()) {
                MessageBox.Show(this, DalroVik.Properties.Resources.msg_UpdateFailed + "(" + ret.RetCode + ")", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            treeData.Project.MaxStorageM = maxSize;
            treeData.Project.MaxUserNumber = maxNumber;

            // A changed name is copied to the project and the tree node text. _projectListChanged
            // is also set so the project list is treated as changed.
            if (_currentProject.Name != this.editProject.textBoxPrjNameEdit.Text) {
                _currentProject.Name = this.editProject.textBoxPrjNameEdit.Text;
                _projectListChanged = true;
                this.treeViewProject.SelectedNode.Text = _currentProject.Name;
            }

            _currentProject.IsEnableDeliveryFolder = (WebAPI.TerioProject.IsEnableDeliveryFolderType)Enum.ToObject(typeof(WebAPI.TerioProject.IsEnableDeliveryFolderType), Convert.ToInt32(this.editProject.checkBoxDeliveryFolderUse.Checked));
            _currentProject.DeliveryFolderMaxSize = deliveryFolderSize;

            // Redraws the read-only labels from the updated project, then resets the panel and
            // flips the edit button's visibility. The toolbar button for adding delivery folders
            // is shown and enabled only when the project uses a delivery folder.
            ShowProjectValue();
            this.editProject.IsDeliveryFolderUseProject = _currentProject.IsDeliveryFolderUse();
            this.editProject.InitControl();
            this.editProject.buttonPrjEdit.Visible = !this.editProject.buttonPrjEdit.Visible;
            // 納品フォルダ追加ボタン制御
            this.toolStripButtonAddDeliveryFolder.Visible = _currentProject.IsDeliveryFolderUse();
            this.toolStripButtonAddDeliveryFolder.Enabled = _currentProject.IsDeliveryFolderUse();
        }

        /// <summary>
        /// Returns the display text for whether the current project uses a delivery folder.
        /// </summary>
        private string UseDeliveryFolderStr() {
            if (_currentProject.IsDeliveryFolderUse()) {
                return DalroVik.Properties.Resources.Use;
            } else {
                return DalroVik.Properties.Resources.NotUse;
            }
        }

        /// <summary>
        /// Writes the current project's values into the read-only labels. Negative limits are shown
        /// as not set.
        /// </summary>
        private void ShowProjectValue() {
            this.editProject.labelPrjIdValue.Text = _currentProject.Id;
            this.editProject.labelPrjNameValue.Text = _currentProject.Name;
            this.editProject.labelPrjKanaValue.Text = _currentProject.Kana;

            if (_currentProject.MaxUserNumber >= 0) {
                this.editProject.labelMaxUserNumberValue.Text = _currentProject.MaxUserNumber.ToString() + " " + DalroVik.Properties.Resources.people;
            } else {
                this.editProject.labelMaxUserNumberValue.Text = DalroVik.Properties.Resources.NotBeenSet;
            }

            if (_currentProject.MaxStorageM >= 0) {
                this.editProject.labelMaxStorageMValue.Text = _currentProject.MaxStorageM.ToString() + " MB";
            } else {
                this.editProject.labelMaxStorageMValue.Text = DalroVik.Properties.Resources.NotBeenSet;
            }

            // 納品フォルダ回り
            this.editProject.linkLabelDeliveryFolder.Visible = _currentProject.IsDeliveryFolderUse();
            // Visibility of the delivery-folder controls follows the domain setting. The IsTS6Only
            // check runs after it, so when it is set all four controls are hidden regardless of
            // the domain.
            this.editProject.checkBoxDeliveryFolderUse.Visible = _webApi.Domain.IsDeliveryFolderUse();
            this.editProject.labelDeliveryFolderUse.Visible = _webApi.Domain.IsDeliveryFolderUse();
            this.editProject.labelDeliveryFolderUseValue.Visible  = _webApi.Domain.IsDeliveryFolderUse();
            this.editProject.labelDeliveryFolderUseValue.Text = UseDeliveryFolderStr();
            if (Class_fuc._Auth_flg.IsTS6Only) {
                this.editProject.linkLabelDeliveryFolder.Visible = false;
                this.editProject.checkBoxDeliveryFolderUse.Visible = false;
                this.editProject.labelDeliveryFolderUse.Visible =false;
                this.editProject.labelDeliveryFolderUseValue.Visible = false;
            }

            if (_currentProject.DeliveryFolderMaxSize >= 0) {
                this.editProject.labelNowStrageValueDeliveryFolder.Text = _currentProject.DeliveryFolderMaxSize.ToString() + " MB";
            } else {
                this.editProject.labelNowStrageValueDeliveryFolder.Text = DalroVik.Properties.Resources.NotBeenSet;
            }
        }

        /// <summary>
        /// Starts a copy drag of the section-list item. Only the drag effect is used at the drop
        /// end.
        /// </summary>
        private void listViewSectionUser_ItemDrag(object sender, ItemDragEventArgs e) {
            listViewSectionUser.DoDragDrop((ListViewItem)e.Item, DragDropEffects.Copy);
        }

        private void listViewPrjUser_DragOver(object sender, DragEventArgs e) {
            // The Copy effect is allowed only when the dragged data is a ListViewItem. Otherwise
            // Effect stays at its default and the drop is not accepted.
            if (e.Data.GetDataPresent(typeof(System.Windows.Forms.ListViewItem))) {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void listViewPrjUser_DragDrop(object sender, DragEventArgs e) {
            // Ignores the dropped data and adds whatever is currently selected in
            // listViewSectionUser.
            AddProjectUserSelected();
        }

        /// <summary>
        /// Collapses the subtree bottom-up: children first, then the node itself.
        /// </summary>
        private void TreeAllClose(TreeNode node) {
            foreach (TreeNode childNode in node.Nodes) {
                TreeAllClose(childNode);
            }

            node.Collapse();
        }

        private void MenuAllNotExpand_Click(object sender, EventArgs e) {
            // Acts only on the first root node. It then selects that root so the selection is not
            // left inside a collapsed branch.
            TreeAllClose(this.treeViewProject.Nodes[0]);
            this.treeViewProject.SelectedNode = this.treeViewProject.Nodes[0];
        }

        /// <summary>
        /// Expands every node in the subtree, children first, skipping nodes that are already
        /// expanded.
        /// </summary>
        private void TreeAllExpand(TreeNode node) {
            foreach (TreeNode childNode in node.Nodes) {
                TreeAllExpand(childNode);
            }

            if (!node.IsExpanded) {
                node.Expand();
            }
        }

        private void ManuAllExpand_Click(object sender, EventArgs e) {
            TreeAllExpand(this.treeViewProject.Nodes[0]);
        }

        /// <summary>
        /// Adds one user row to listViewPrjUser and returns it. The subitems follow the column
        /// order name, type, ID, authority. A user with no AvailableProjectId gets a white row and
        /// their dummy text as the type. Any other user gets a light cyan row labeled as a partner.
        /// </summary>
        private ListViewItem ShowProjectUserItem(TCWebAPI.TerioUser user) {
            ListViewItem item = new ListViewItem();
            item.Text = user.Name;
            if (user.AvailableProjectId.Count == 0) {
                item.BackColor = System.Drawing.Color.White;
                item.SubItems.Add(user.dummy);        //種類
            } else {
                item.BackColor = System.Drawing.Color.FromArgb(192, 255, 255);
                item.SubItems.Add(DalroVik.Properties.Resources.partner);        //種類
            }

            // A user whose Id is already in addUserList is shown in pink, replacing the colour
            // chosen above.
            if (addUserList.Find(delegate(TCWebAPI.TerioUser x) { return x.Id == user.Id; }) != null) {
                item.BackColor = System.Drawing.Color.Pink;
            }

            item.SubItems.Add(user.Id);        //ID
            item.SubItems.Add(user.GetAuthorityCommaText()); //権限
            this.listViewPrjUser.Items.Add(item);

            // The row's Tag holds the user object, which other code reads back from the list.
            item.Tag = user;

            return item;
        }

        /// <summary>
        /// Refills listViewPrjUser from the project node above the selected node, so the selected
        /// node must have a parent whose Tag is a TreePrjData. A col of -1 reuses the stored order
        /// instead of the passed one. Either way the order is saved on the project node.
        /// </summary>
        private void ShowProjectUser(bool order, int col) {
            listViewPrjUser.Items.Clear();

            TreePrjData treeData = treeViewProject.SelectedNode.Parent.Tag as TreePrjData;

            if (col == -1) {
                order = treeData.ListOrder;
            }
            treeData.ListOrder = order;

            // The order only selects forward or reverse iteration of UserList. The rows are not
            // sorted by the column. For example, false with three users lists indexes 2, 1, 0.
            if (order) {
                foreach (TCWebAPI.TerioUser user in treeData.UserList) {
                    ShowProjectUserItem(user);
                }
            } else {
                for (int idx = treeData.UserList.Count() - 1; idx >= 0; idx--) {
                    ShowProjectUserItem(treeData.UserList[idx]);
                }
            }

            SetProjectUserHeader(order, col);
        }

        /// <summary>
        /// Puts an up or down triangle on the column at index col and plain titles on all others. A
        /// col of -1 matches no column. _colTitlesPrj needs at least as many entries as there are
        /// columns.
        /// </summary>
        private void SetProjectUserHeader(bool order, int col) {
            for (int i = 0; i < listViewPrjUser.Columns.Count; i++) {
                if (col == i) {
                    if (order) {
                        listViewPrjUser.Columns[i].Text = _colTitlesPrj[i] + " " + DalroVik.Properties.Resources.symbol_BlackTriangleUp;
                    } else {
                        listViewPrjUser.Columns[i].Text = _colTitlesPrj[i] + " " + DalroVik.Properties.Resources.symbol_BlackTriangleDown;
                    }
                } else {
                    listViewPrjUser.Columns[i].Text = _colTitlesPrj[i];
                }
            }
        }

        /// <summary>
        /// Collects the users from the selected section rows' Tags and adds them to the project. A
        /// Tag that is not a TerioUser is added as null by the cast.
        /// </summary>
        private void AddProjectUserSelected() {
            List<TCWebAPI.TerioUser> checkedUserList = new List<TCWebAPI.TerioUser>();

            foreach (ListViewItem item in listViewSectionUser.SelectedItems) {
                checkedUserList.Add(item.Tag as TCWebAPI.TerioUser);
            }

            AddProjectUser(checkedUserList);
        }

        /// <summary>
        /// Adds every user of the selected section node. It does nothing when no node is selected.
        /// Fifty or more users require OK in a confirmation box first.
        /// </summary>
        private void AddProjectUserGropuAll() {
            TreeData treeData = treeViewSection.SelectedNode == null ? null : treeViewSection.SelectedNode.Tag as TreeData;
            if (treeData == null) {
                return;
            }

            if (treeData.UserList.Count() >= 50) {
                if (MessageBox.Show(this, (DalroVik.Properties.Resources.msg_syori), DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK) {
                    return;
                }
            }
            AddProjectUser(treeData.UserList);
        }

        /// <summary>
        /// Adds every user in _allUserList, always after an OK in a confirmation box.
        /// </summary>
        private void AddProjectUserDmainAll() {
            if (MessageBox.Show(this, (DalroVik.Properties.Resources.msg_syori2), DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK) {
                return;
            }         
            AddProjectUser(_allUserList);
        }

    }
}
