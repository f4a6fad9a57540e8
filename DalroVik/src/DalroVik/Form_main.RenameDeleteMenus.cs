/*
 * Menu and editing handlers for the main window's cloud tree and file list: deleting and renaming
 * files and folders, opening settings and account dialogs, launching an external INI editor,
 * showing conversion logs, and burning vector overlays into TIFF pages. Rename and delete paths
 * check names and state locally, call the matching Class_fuc server helper, and then update the
 * tree, the list or the cached folder list. The shared pending lists (waitFile_lst,
 * noneFolder_lst, noneFile_lst and their delivery and raw-data variants) are pruned by path prefix
 * whenever a folder goes away. pauseAutoUpdate_flg is raised around server rename calls and
 * lowered after them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using BMPCanvas;
using CloudClass;
using Ionic.Zip;
using SpreadsheetLight;

namespace DalroVik
{
	public partial class Form_main : Form
	{
		/// <summary>
		/// Deletes the selected files. The root folder of the first selected file decides which
		/// path runs, so the whole selection is handled as delivery or as ordinary files.
		/// </summary>
		private void toolStripMenuItem_list_fileDel_Click(object sender, EventArgs e)
		{
			List<Class_cls.Val_LViewFile> list = Get_ListFiles_selectFile(false);
			if (list.Count > 0)
			{
				string rootFolderId = Class_fuc.Get_rootFolderID_name(list[0].FolderPath);
				// If the root id is not in the cached folder list, nothing is deleted, but the
				// tree is still reselected below.
				WebAPI.TerioFolder alravioFolder = Class_fuc.GetFolder_lst().FirstOrDefault((WebAPI.TerioFolder x) => x.Id == rootFolderId);
				if (alravioFolder != null)
				{
					if (alravioFolder.Type == WebAPI.TerioFolder.FolderType.Delivery)
					{
						DeleteFileDelivery();
					}
					else
					{
						DeleteFile(true, list);
					}
				}
			}
			// Reselecting the current node by its full path reloads the list after a delete, and
			// also after an empty selection.
			ReSelect_TreeCloud(treeView_cloud.SelectedNode.FullPath, "", "", false);
		}

		/// <summary>
		/// Starting the edit raises listView_cloud_BeforeLabelEdit, which replaces the built-in
		/// editor with textBoxFileName.
		/// </summary>
		private void toolStripMenuItem_list_fileReNM_Click(object sender, EventArgs e)
		{
			if (listView_cloud.LabelEdit && listView_cloud.SelectedItems.Count > 0)
			{
				listView_cloud.SelectedItems[0].BeginEdit();
			}
		}

		/// <summary>
		/// Never lets the list view's own label editor open. For an editable item it places the
		/// textBoxFileName overlay over the label instead. The root node, the TRASH_BOX node,
		/// untagged items, items not in the NEW state and items whose LstClass is "1" get no editor
		/// at all.
		/// </summary>
		private void listView_cloud_BeforeLabelEdit(object sender, LabelEditEventArgs e)
		{
			if (treeView_cloud.SelectedNode != null && treeView_cloud.SelectedNode != treeView_cloud.Nodes[0] && !(treeView_cloud.SelectedNode.Name == "TRASH_BOX") && listView_cloud.Items[e.Item].Tag != null)
			{
				Class_cls.Val_LViewFile val_LViewFile = (Class_cls.Val_LViewFile)listView_cloud.Items[e.Item].Tag;
				if (val_LViewFile.FState_flg == ListViewFileState.NEW && val_LViewFile.LstClass != "1")
				{
					// CurrentRow, CurrentColumn and oldFileName record which item and cell the
					// overlay edits and its name before the edit.
					CurrentRow = null;
					CurrentColumn = null;
					oldFileName = "";
					ListViewItem listViewItem = listView_cloud.Items[e.Item];
					CurrentRow = listViewItem;
					CurrentColumn = listViewItem.SubItems[0];
					oldFileName = CurrentColumn.Text;
					Rectangle bounds = listViewItem.GetBounds(ItemBoundsPortion.Label);
					// The label rectangle is clipped to the visible client area and raised one
					// pixel, so the overlay stays inside the control.
					bounds.Intersect(listView_cloud.ClientRectangle);
					bounds.Y--;
					textBoxFileName.Bounds = bounds;
					textBoxFileName.Text = CurrentColumn.Text;
					textBoxFileName.Visible = true;
					textBoxFileName.Focus();
					// Only the part before the last dot is selected, so typing keeps the
					// extension: "plan.dwg" selects "plan", and "a.b.pdf" selects "a.b".
					int num = textBoxFileName.Text.LastIndexOf('.');
					if (num != -1)
					{
						textBoxFileName.Select(0, num);
					}
				}
			}
			e.CancelEdit = true;
		}

		/// <summary>
		/// Commits a file rename. Every path sets CancelEdit, so the item text is never changed
		/// here; on success the list is rebuilt by View_List from the server state instead.
		/// </summary>
		private void listView_cloud_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			string error_msg = "";
			if (listView_cloud.Items[e.Item].Tag != null)
			{
				Class_cls.Val_LViewFile val_LViewFile = (Class_cls.Val_LViewFile)listView_cloud.Items[e.Item].Tag;
				if (val_LViewFile.FState_flg == ListViewFileState.NEW)
				{
					if (e.Label != null)
					{
						string newName = e.Label;
						string dispFileNM = val_LViewFile.DispFileNM;
						if (val_LViewFile.LstClass != "1")
						{
							// Both the last extension and the one before it must match the old
							// name. Renaming "a.dwg.pdf" to "b.dwg.pdf" passes, but "a.dwg" to
							// "b.pdf" or "a.x.dwg" to "b.dwg" is rejected. All four are
							// lower-cased, so a case-only change of extension is allowed.
							string newExt = Path.GetExtension(newName).ToLower();
							string newInnerExt = Path.GetExtension(Path.GetFileNameWithoutExtension(newName)).ToLower();
							string oldExt = Path.GetExtension(dispFileNM).ToLower();
							string oldInnerExt = Path.GetExtension(Path.GetFileNameWithoutExtension(dispFileNM)).ToLower();
							bool nameOk = true;
							if (string.IsNullOrEmpty(newName))
							{
								nameOk = false;
							}
							else if (!StringCheck.Instance.CheckFileName(Path.GetFileNameWithoutExtension(newName), ref error_msg))
							{
								nameOk = false;
								List<string> badNames = new List<string>();
								badNames.Add(newName);
								show_msg_errornm(badNames);
							}
							else if (newExt != oldExt || newInnerExt != oldInnerExt)
							{
								nameOk = false;
								MessageBox.Show(this, Class_MSG.msgLst.err_fileExt_err, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
							}
							else
							{
								// The duplicate check compares display names exactly, case
								// included, across all list files, and cancels without a message.
								foreach (Class_cls.Val_LViewFile item in Get_ListFiles_all(false))
								{
									if (item.DispFileNM == newName)
									{
										nameOk = false;
										break;
									}
								}
							}
							if (nameOk)
							{
								e.CancelEdit = true;
								// The tree node's Name holds the folder id that the rename helpers
								// receive as nodeText.
								string nodeText = treeView_cloud.SelectedNode.Name;
								string projectID = Class_fuc.GetProjectID();
								// Ordinary files are renamed by their stored FilePath stem; raw
								// data is renamed by FileId and the current display name.
								string fileName = Path.GetFileNameWithoutExtension(val_LViewFile.FilePath);
								string error_msg2 = "";
								// The flag is raised only for the duration of the server call and
								// lowered after either outcome.
								pauseAutoUpdate_flg = true;
								bool renamed;
								if (val_LViewFile.IsRawData)
								{
									renamed = Class_fuc.Set_RenameRawData(nodeText, val_LViewFile.FileId, dispFileNM, newName, ref waitFile_lst, ref error_msg2);
								}
								else
								{
									renamed = Class_fuc.Set_RenameFile(projectID, nodeText, fileName, newName, ref handle_lst, ref waitFile_lst, ref error_msg2);
								}
								if (renamed)
								{
									View_List();
								}
								else
								{
									MessageBox.Show(this, string.IsNullOrEmpty(error_msg2) ? Class_MSG.msgLst.rename_Error("") : error_msg2, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
								}
								pauseAutoUpdate_flg = false;
								return;
							}
							e.CancelEdit = true;
							return;
						}
						e.CancelEdit = true;
						return;
					}
					e.CancelEdit = true;
					return;
				}
				e.CancelEdit = true;
				return;
			}
			e.CancelEdit = true;
		}

		/// <summary>
		/// Deletes the selected tree folder; the root node is never deleted. The node is removed
		/// from the tree only when something was actually removed.
		/// </summary>
		private void toolStripMenuItem_tree_folderDel_Click(object sender, EventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			if (treeView_cloud.SelectedNode != null && treeView_cloud.SelectedNode != treeView_cloud.Nodes[0])
			{
				bool removeNode = false;
				bool pendingUpload = false;
				// Converts the node path to a root-relative slash path. With root text "Project"
				// and FullPath "Project\A\B", removing the prefix gives "\A\B", trimming gives
				// "A\B", and replacing gives "A/B".
				string DelTreePath = treeView_cloud.SelectedNode.FullPath;
				DelTreePath = DelTreePath.Remove(0, treeView_cloud.Nodes[0].Text.Length);
				DelTreePath = DelTreePath.TrimStart('\\', '/');
				DelTreePath = DelTreePath.Replace("\\", "/");
				string folderId = treeView_cloud.SelectedNode.Name;
				// A node with an empty Name has no folder id; it is dropped only from the local
				// pending folder lists, and nothing is sent to the server.
				if (string.IsNullOrEmpty(folderId))
				{
					if (noneFolder_lst.RemoveAll((string x) => x.Replace("\\", "/").ToLower() == DelTreePath.ToLower()) > 0)
					{
						removeNode = true;
					}
					// Descendants are matched by prefix plus "/" and ignoring case, so "A/B"
					// removes "a/b/c" but not "A/BC".
					noneFolder_lst.RemoveAll((string x) => x.Replace("\\", "/").ToLower().StartsWith(DelTreePath.ToLower() + "/"));
					noneFile_lst.RemoveAll((CloudClass.nonefile x) => x.treeFilePath.Replace("\\", "/").ToLower().StartsWith(DelTreePath.ToLower() + "/"));
					if (noneFolderListDelivery.RemoveAll((string x) => x.Replace("\\", "/").ToLower() == DelTreePath.ToLower()) > 0)
					{
						removeNode = true;
					}
					noneFolderListDelivery.RemoveAll((string x) => x.Replace("\\", "/").ToLower().StartsWith(DelTreePath.ToLower() + "/"));
					noneFileListRawData.RemoveAll((CloudClass.nonefile x) => x.treeFilePath.Replace("\\", "/").ToLower().StartsWith(DelTreePath.ToLower() + "/"));
				}
				else
				{
					// Any waiting file under the folder whose status is "0" or "1" blocks the
					// delete, and a message is shown instead.
					List<CloudClass.waitfile> pendingFiles = waitFile_lst.FindAll((CloudClass.waitfile x) => x.treeFilePath.Replace("\\", "/").ToLower().StartsWith(DelTreePath.ToLower() + "/"));
					if (pendingFiles.Count > 0)
					{
						foreach (CloudClass.waitfile item in pendingFiles)
						{
							if (item.staus == "0" || item.staus == "1")
							{
								pendingUpload = true;
							}
						}
					}
					if (!pendingUpload)
					{
						string projectID = Class_fuc.GetProjectID();
						List<string> folderIdList = new List<string>
						{
							folderId
						};
						string error_msg = "";
						if (MessageBox.Show(this, Properties.Resources.msg_delete_folder, Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							bool deleted = true;
							// A node tagged as a Delivery folder goes through
							// DeleteDeliveryFolder; any other node, including one with no
							// TerioFolder tag, goes through Set_DeleteFolder.
							if ((treeView_cloud.SelectedNode.Tag as WebAPI.TerioFolder)?.Type == WebAPI.TerioFolder.FolderType.Delivery)
							{
								deleted = Class_fuc.DeleteDeliveryFolder(projectID, folderIdList, WebAPI.TerioRawData.ManageMode.OFF, ref error_msg);
							}
							else
							{
								deleted = Class_fuc.Set_DeleteFolder(projectID, folderIdList, ref error_msg, false);
							}
							// The document list is rebuilt whether or not the delete succeeded.
							ApplicationData.Instance.CreateDocumentList(ApplicationData.Instance.SelectProjectID);
							string message = error_msg;
							if (!deleted)
							{
								message = Properties.Resources.msg_FaliedDelete + error_msg;
								MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							}
							else
							{
								// After a successful delete, every pending entry under the folder
								// is dropped so it is not uploaded into a folder that no longer
								// exists.
								removeNode = true;
								waitFile_lst.RemoveAll((CloudClass.waitfile x) => x.treeFilePath.Replace("\\", "/").ToLower().StartsWith(DelTreePath.ToLower() + "/"));
								noneFolder_lst.RemoveAll((string x) => x.Replace("\\", "/").ToLower().StartsWith(DelTreePath.ToLower() + "/"));
								noneFile_lst.RemoveAll((CloudClass.nonefile x) => x.treeFilePath.Replace("\\", "/").ToLower().StartsWith(DelTreePath.ToLower() + "/"));
								noneFolderListDelivery.RemoveAll((string x) => x.Replace("\\", "/").ToLower().StartsWith(DelTreePath.ToLower() + "/"));
								noneFileListRawData.RemoveAll((CloudClass.nonefile x) => x.treeFilePath.Replace("\\", "/").ToLower().StartsWith(DelTreePath.ToLower() + "/"));
								// On success the dialog shows error_msg as returned by the helper,
								// which may be empty.
								MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.None);
							}
						}
					}
					else
					{
						MessageBox.Show(this, Class_MSG.msgLst.err_folder_del_status);
					}
				}
				if (removeNode)
				{
					// The parent is saved before Remove so selection moves up to it rather than
					// being lost.
					TreeNode parent = treeView_cloud.SelectedNode.Parent;
					treeView_cloud.SelectedNode.Remove();
					treeView_cloud.SelectedNode = parent;
				}
			}
			Cursor = Cursors.Default;
		}

		private void ToolStripMenuItem_tree_rename_Click(object sender, EventArgs e)
		{
			if (treeView_cloud.LabelEdit && treeView_cloud.SelectedNode != null)
			{
				treeView_cloud.SelectedNode.BeginEdit();
			}
		}

		/// <summary>
		/// Blocks renaming of the root node and of its direct children; only deeper folders can be
		/// edited.
		/// </summary>
		private void treeView_cloud_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			if (e.Node == treeView_cloud.Nodes[0])
			{
				e.CancelEdit = true;
				return;
			}
			bool isTopFolder = false;
			foreach (TreeNode node in treeView_cloud.Nodes[0].Nodes)
			{
				if (e.Node == node)
				{
					isTopFolder = true;
					break;
				}
			}
			if (isTopFolder)
			{
				e.CancelEdit = true;
			}
		}

		/// <summary>
		/// Commits a folder rename. As in the file list, the built-in edit is always cancelled at
		/// the end, and on success the node text is set by hand.
		/// </summary>
		private void treeView_cloud_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			string label = e.Label;
			string error_msg = "";
			// A null label means the edit was abandoned; an empty one is rejected the same way.
			if (string.IsNullOrEmpty(label))
			{
				e.CancelEdit = true;
			}
			else if (!StringCheck.Instance.CheckSubFolderName(label, ref error_msg))
			{
				e.CancelEdit = true;
				List<string> badNames = new List<string>();
				badNames.Add(label);
				show_msg_errornm(badNames);
			}
			else
			{
				// The edited node is among its own siblings, so keeping the old name also cancels,
				// with no server call.
				foreach (TreeNode node in e.Node.Parent.Nodes)
				{
					if (label == node.Text)
					{
						e.CancelEdit = true;
						break;
					}
				}
			}
			if (!e.CancelEdit)
			{
				TreeNode selectedNode = treeView_cloud.SelectedNode;
				// Assumes the edited node is the selected one: its path is made root-relative with
				// forward slashes, as in the folder delete.
				string oldFolderPath = treeView_cloud.SelectedNode.FullPath.Remove(0, treeView_cloud.Nodes[0].Text.Length).TrimStart('/', '\\').Replace("\\", "/");
				string fullPath = e.Node.Parent.FullPath;
				string soceFolID = e.Node.Name;
				string fileName = Path.GetFileName(oldFolderPath);
				// With old path "A/B" and label "C", parentPath is "A" and newFolderPath is "A/C".
				string parentPath = Path.GetDirectoryName(oldFolderPath);
				parentPath = parentPath.Replace("\\", "/");
				string newFolderPath = parentPath + "/" + label;
				string projectID = Class_fuc.GetProjectID();
				// A folder of the new path in the trash box also blocks the rename, with no
				// message.
				if (!Class_fuc.IsExistsFolderInTrashBox(projectID, newFolderPath).NoError())
				{
					e.CancelEdit = true;
					return;
				}
				string rootFolderId = Class_fuc.Get_rootFolderID_id(soceFolID);
				if (string.IsNullOrEmpty(rootFolderId))
				{
					e.CancelEdit = true;
					MessageBox.Show(this, Properties.Resources.MsgSystemError, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					List<TCWebAPI.TerioServiceFolder> serverFolders = new List<TCWebAPI.TerioServiceFolder>();
					// Server folder names are full paths, so an exact match on newFolderPath means
					// the target already exists and the rename is silently dropped.
					if (Class_fuc.GetAPI_SearchFolder(projectID, rootFolderId, WebAPI.TerioFolder.WithRawData.ON, ref serverFolders, ref error_msg))
					{
						if (serverFolders.Find((TCWebAPI.TerioServiceFolder x) => x.Name == newFolderPath) != null)
						{
							e.CancelEdit = true;
							return;
						}
					}
					else
					{
						e.CancelEdit = true;
						MessageBox.Show(this, error_msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
						return;
					}
					string error_msg2 = "";
					pauseAutoUpdate_flg = true;
					// Updating the cached folder's Name keeps the local list in step with the
					// server without a reload.
					WebAPI.TerioFolder folder = Class_fuc.GetFolder_lst().Find((WebAPI.TerioFolder x) => x.Id == soceFolID);
					if (Class_fuc.Set_RenameFolder(projectID, folder, newFolderPath, ref error_msg2))
					{
						folder.Name = newFolderPath;
						e.Node.Text = e.Label;
						treeView_cloud.BeginUpdate();
						// Sorting moves the renamed node to its new place, so the saved node is
						// reselected and label editing is turned off afterwards.
						treeView_cloud.Sort();
						treeView_cloud.EndUpdate();
						treeView_cloud.Refresh();
						treeView_cloud.SelectedNode = selectedNode;
						treeView_cloud.LabelEdit = false;
						e.CancelEdit = true;
					}
					else
					{
						e.CancelEdit = true;
						MessageBox.Show(this, string.IsNullOrEmpty(error_msg2) ? Class_MSG.msgLst.rename_Error("") : error_msg2, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					pauseAutoUpdate_flg = false;
				}
			}
		}

		/// <summary>
		/// Removes only "\n" and spaces: "a b\nc" becomes "abc", while "\r" and tabs remain.
		/// </summary>
		private string xxxRemoveNewlinesAndSpaces(string val)
		{
			return val.Replace("\n", "").Replace(" ", "");
		}

		/// <summary>
		/// Asks the web API for last sign-in data for the current project into a local list.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			List<TCWebAPI.TerioUser> userInfoList = new List<TCWebAPI.TerioUser>();
			string error_msg = "";
			string projectID = Get_ProjectID(ref event_flg, ref error_msg);
			Class_fuc._WebApi.GetUserLastSignIn(projectID, userInfoList);
		}

		private void ToolStripMenuItem_setting_infoview_Click(object sender, EventArgs e)
		{
			UserInfo userInfo = new UserInfo
			{
				WebApi = Class_fuc._WebApi
			};
			Cursor = Cursors.WaitCursor;
			// DoEvents lets the wait cursor appear before the blocking LoadServerData call; the
			// cursor is reset before the modal dialog opens.
			Application.DoEvents();
			userInfo.LoadServerData();
			Cursor = Cursors.Default;
			userInfo.ShowDialog(this);
			userInfo.Dispose();
		}

		private void ToolStripMenuItem_setting_changePass_Click(object sender, EventArgs e)
		{
			ChangePass changePass = new ChangePass
			{
				WebApi = Class_fuc._WebApi
			};
			Cursor = Cursors.WaitCursor;
			Application.DoEvents();
			Cursor = Cursors.Default;
			changePass.ShowDialog(this);
			changePass.Dispose();
		}

		private void ToolStripMenuItem_setting_managementProject_Click(object sender, EventArgs e)
		{
			managementProject();
		}

		private void ToolStripMenuItem_setting_managementUser_Click(object sender, EventArgs e)
		{
			managementUser();
		}

		private void toolStripMenuItem_setting_setDWG_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Opens the preferences dialog. When the viewer is open and there are additions that would
		/// be discarded, the user may cancel first.
		/// </summary>
		private void toolStripMenuItem_setting_preferences_Click(object sender, EventArgs e)
		{
			try
			{
				if (_viewerViewMode != 0 && pdfView1.CheckAdditionDiscarded() && MessageBox.Show(this, Properties.Resources.msg_Popup_AdditionDiscarded, Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
				{
					return;
				}
				string error_msg = "";
				bool flag = true;
				EnvSetting envSetting = new EnvSetting(Get_ProjectID(ref flag, ref error_msg));
				envSetting.envSettingModel = new EnvSettingModel();
				// An Abort result from the settings dialog closes the main form; any other result
				// closes the viewer, returns to the main panel and reloads the list if TS1 is
				// granted.
				if (envSetting.ShowDialog(this) == DialogResult.Abort)
				{
					Close();
				}
				else
				{
					if (_viewerViewMode != 0)
					{
						CloseViewer();
					}
					Panel_Select(FormPanelMode.main);
					if (Class_fuc._Auth_flg.TS1)
					{
						View_List();
					}
					envSetting.Dispose();
				}
			}
			catch (Exception ex)
			{
				// Any failure in this handler is only written to the console.
				Console.WriteLine(ex.Message);
			}
		}

		/// <summary>
		/// Shows the overwrite prompt with just the file name part and returns the chosen flag;
		/// NONE stays if the dialog never sets one.
		/// </summary>
		private OrverWrite show_diarog_orverwrite(string FileNM, UP_CP_MV up_cp_mv_flg)
		{
			OrverWrite result = OrverWrite.NONE;
			Form_orverwriteMSG form_orverwriteMSG = new Form_orverwriteMSG
			{
				F_NM = Path.GetFileName(FileNM),
				up_cp_mv_flg = up_cp_mv_flg
			};
			form_orverwriteMSG.ShowDialog(this);
			result = form_orverwriteMSG.orverwrite_flg;
			form_orverwriteMSG.Dispose();
			return result;
		}

		/// <summary>
		/// Does nothing for an empty list; otherwise appends each rejected name on its own line
		/// after a middle dot.
		/// </summary>
		private void show_msg_errornm(List<string> error_nm_lst)
		{
			if (error_nm_lst.Count > 0)
			{
				string message = Class_MSG.msgLst.err_fileBan_err;
				foreach (string item in error_nm_lst)
				{
					message += "\n" + Properties.Resources.middleDot + item;
				}
				MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		private void ToolStripMenuItem_help_version_Click(object sender, EventArgs e)
		{
			fol_preview.About about = new fol_preview.About();
			about.ShowDialog(this);
			about.Dispose();
		}

		private void contextMenuStripInfo_Opening(object sender, CancelEventArgs e)
		{
		}

		private void MenuClearInfo_Click(object sender, EventArgs e)
		{
			listBox_info_infomation.Items.Clear();
		}

		private void Form_main_Shown(object sender, EventArgs e)
		{
			// WM_SETREDRAW with 1 turns window redrawing back on; RedrawControl then repaints the
			// form and its children.
			Utility.NativeMethods.SendMessage(Handle, Utility.NativeMethods.WM_SETREDRAW, 1, 0);
			RedrawControl(this);
		}

		private void ToolStripMenuItem_tree_property_Click(object sender, EventArgs e)
		{
		}

		private void contextMenuStrip_list_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			// Restores the left button as the drag button once a context menu closes.
			DragButton = MouseButtons.Left;
		}

		private void contextMenuStrip_tree_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			DragButton = MouseButtons.Left;
		}

		private void dWGtoPDF変換設定ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!Class_fuc.CheckDwgToPdfSettingFile())
			{
				return;
			}
			string dwgToPdfSettingFileName = Class_fuc.GetDwgToPdfSettingFileName();
			// The INI editor is expected beside the running assembly.
			string iniSettingExe = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "IniSetting.exe");
			Process process = null;
			// The argument string starts with the executable path, then -F with the quoted
			// settings file and -T with a title.
			string arguments = iniSettingExe + " -F \"" + dwgToPdfSettingFileName + "\" -T " + Properties.Resources.Title_DWGtoPDFsetting;
			ProcessStartInfo startInfo = new ProcessStartInfo(iniSettingExe, arguments)
			{
				RedirectStandardOutput = false,
				UseShellExecute = true,
				WindowStyle = ProcessWindowStyle.Hidden
			};
			// The closed menu and its pointer grab reach the display only when messages are
			// pumped (Mono); the busy wait below pumps none.
			Application.DoEvents();
			process = Process.Start(startInfo);
			// Polls in one-millisecond waits, so the handler does not return until the editor
			// process exits.
			do
			{
			}
			while (!process.WaitForExit(1));
			process.Dispose();
		}

		/// <summary>
		/// Same flow as the DWG handler, for the JW settings file and title.
		/// </summary>
		private void jWtoPDF変換設定ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!Class_fuc.CheckJwToPdfSettingFile())
			{
				return;
			}
			string jwToPdfSettingFileName = Class_fuc.GetJwToPdfSettingFileName();
			string iniSettingExe = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "IniSetting.exe");
			Process process = null;
			string arguments = iniSettingExe + " -F \"" + jwToPdfSettingFileName + "\" -T " + Properties.Resources.Title_JWtoPDFsetting;
			ProcessStartInfo startInfo = new ProcessStartInfo(iniSettingExe, arguments)
			{
				RedirectStandardOutput = false,
				UseShellExecute = true,
				WindowStyle = ProcessWindowStyle.Hidden
			};
			// As in the DWG handler, pending messages are pumped before the blocking wait.
			Application.DoEvents();
			process = Process.Start(startInfo);
			do
			{
			}
			while (!process.WaitForExit(1));
			process.Dispose();
		}

		private void dWGtoPDF変換設定の初期化ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Restores the default DWG settings file only after the user answers Yes.
			if (MessageBox.Show(this, Properties.Resources.DwgToPdfSettingFileDefaultNotFound, Properties.Resources.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				Class_fuc.CopyDefaultDwgToPdfSettingFile();
			}
		}

		private void jWtoPDF変換設定を初期値に戻すToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Restores the default JW settings file only after the user answers Yes.
			if (MessageBox.Show(this, Properties.Resources.JwToPdfSettingFileDefaultNotFound, Properties.Resources.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				Class_fuc.CopyDefaultJwToPdfSettingFile();
			}
		}

		private void ToolStripMenuItem_setting_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Shows the conversion log of the first selected file. Only DWG or JW files, judged by the
		/// original name's extension, in the NEW or ERROR state qualify; others return silently.
		/// </summary>
		private void 変換ログToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (treeView_cloud.SelectedNode != null && listView_cloud.SelectedItems.Count > 0)
			{
				ListViewItem listViewItem = listView_cloud.SelectedItems[0];
				if (listViewItem.Tag == null)
				{
					return;
				}
				Class_cls.Val_LViewFile val_LViewFile = (Class_cls.Val_LViewFile)listViewItem.Tag;
				if (CloudClass.FileType.DWG != Class_fuc.PermitFILETYPE(Path.GetExtension(val_LViewFile.OrgFileNM)) && CloudClass.FileType.JW != Class_fuc.PermitFILETYPE(Path.GetExtension(val_LViewFile.OrgFileNM)))
				{
					return;
				}
				if (val_LViewFile.FState_flg != ListViewFileState.NEW && val_LViewFile.FState_flg != ListViewFileState.ERROR)
				{
					return;
				}
				string projectID = Class_fuc.GetProjectID();
				string fileID = val_LViewFile.FileId;
				string gID = Class_fuc.Get_GroupID_id(treeView_cloud.SelectedNode.Name);
				string xMLHold_FLG = Class_info.fileSynchronism(_AcountID);
				string logPath = "";
				// The helper fills logPath; the log form opens only if it reports success and the
				// file exists, otherwise an error is shown.
				if (Class_fuc.Set_ConvertLog(projectID, fileID, gID, xMLHold_FLG, ref logPath) && File.Exists(logPath))
				{
					Form_viewLog form_viewLog = new Form_viewLog
					{
						dspF_NM = val_LViewFile.DispFileNM,
						logF_NM = logPath
					};
					form_viewLog.ShowDialog(this);
					form_viewLog.Dispose();
				}
				else
				{
					MessageBox.Show(this, Class_MSG.msgLst.err_logfile_ext, Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		private void listView_info_searchResult_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listView_info_searchResult.SelectedItems.Count > 0)
			{
				ListViewItem listViewItem = listView_info_searchResult.SelectedItems[0];
				if (listViewItem.Tag != null)
				{
					Class_cls.Val_LViewFile val_LViewFile = (Class_cls.Val_LViewFile)listViewItem.Tag;
					// Builds a tree path from the root text and the result's folder path, so
					// ReSelect_TreeCloud can select that folder.
					string fName = treeView_cloud.Nodes[0].Text + "/" + val_LViewFile.FolderPath;
					ReSelect_TreeCloud(fName, "", "", false);
				}
			}
		}

		private void listView_cloud_MouseUp(object sender, MouseEventArgs e)
		{
			// Releasing the mouse ends any drag in progress, in either control.
			DS = DragState.NoneItem;
			DB = DragSource.NoneItem;
		}

		private void treeView_cloud_MouseUp(object sender, MouseEventArgs e)
		{
			DS = DragState.NoneItem;
			DB = DragSource.NoneItem;
		}

		/// <summary>
		/// Writes toFile from the TIFF fromFile, drawing the vector content of the matching XML
		/// document onto each page. A document that is not vector is copied unchanged, overwriting
		/// toFile.
		/// </summary>
		private void TiffAddition(string fromFile, string toFile, string tempFolder)
		{
			// The vector data lives beside the image, at the same path with an .xml extension.
			BelvoZo.BelvoZoDocument belvoZoDocument = new BelvoZo.BelvoZoDocument(Path.ChangeExtension(fromFile, ".xml"), BelvoZo.OpenMode.Read);
			try
			{
				belvoZoDocument.Open();
				if (!belvoZoDocument.IsVector)
				{
					File.Copy(fromFile, toFile, true);
					return;
				}
				using (FileStream stream = new FileStream(fromFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					Image image = Image.FromStream(stream);
					System.Drawing.Imaging.FrameDimension dimension = new System.Drawing.Imaging.FrameDimension(image.FrameDimensionsList[0]);
					int frameCount = image.GetFrameCount(dimension);
					System.Drawing.Imaging.EncoderParameters encoderParameters = null;
					System.Drawing.Imaging.ImageCodecInfo encoderInfo = GetEncoderInfo("image/tiff");
					// Zero frames is handled as one image drawn from page 1 and saved with LZW
					// compression.
					if (frameCount == 0)
					{
						Bitmap bitmap = new Bitmap(image);
						// Pages are read 1-based: frame i uses PdfPages[i + 1].
						BelvoZo.Page page = belvoZoDocument.PdfPages[1];
						DrawVector(page, bitmap, image.HorizontalResolution, image.VerticalResolution);
						encoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
						encoderParameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)System.Drawing.Imaging.EncoderValue.CompressionLZW);
						Bitmap bitmap2 = new Bitmap(bitmap);
						bitmap2.Save(toFile, encoderInfo, encoderParameters);
						encoderParameters.Dispose();
					}
					else
					{
						Bitmap bitmap3 = null;
						for (int i = 0; i < frameCount; i++)
						{
							image.SelectActiveFrame(dimension, i);
							// The first frame opens a multi-frame file, each later frame is
							// appended as a page, and the last frame flushes it. With 3 frames,
							// pages 1 to 3 are drawn and the flush follows frame 2; a single frame
							// both saves and flushes at i = 0.
							if (i == 0)
							{
								encoderParameters = new System.Drawing.Imaging.EncoderParameters(2);
								encoderParameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)System.Drawing.Imaging.EncoderValue.MultiFrame);
								encoderParameters.Param[1] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)System.Drawing.Imaging.EncoderValue.CompressionLZW);
								bitmap3 = new Bitmap(image);
								bitmap3.SetResolution(image.HorizontalResolution, image.VerticalResolution);
								BelvoZo.Page page2 = belvoZoDocument.PdfPages[i + 1];
								DrawVector(page2, bitmap3, image.HorizontalResolution, image.VerticalResolution);
								bitmap3.Save(toFile, encoderInfo, encoderParameters);
								encoderParameters.Dispose();
							}
							else
							{
								encoderParameters = new System.Drawing.Imaging.EncoderParameters(2);
								encoderParameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)System.Drawing.Imaging.EncoderValue.FrameDimensionPage);
								encoderParameters.Param[1] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)System.Drawing.Imaging.EncoderValue.CompressionLZW);
								Bitmap other2 = new Bitmap(image);
								other2.SetResolution(image.HorizontalResolution, image.VerticalResolution);
								BelvoZo.Page page3 = belvoZoDocument.PdfPages[i + 1];
								DrawVector(page3, other2, image.HorizontalResolution, image.VerticalResolution);
								bitmap3.SaveAdd(other2, encoderParameters);
								other2.Dispose();
								encoderParameters.Dispose();
							}
							if (i == frameCount - 1)
							{
								encoderParameters = new System.Drawing.Imaging.EncoderParameters(1);
								encoderParameters.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)System.Drawing.Imaging.EncoderValue.Flush);
								bitmap3.SaveAdd(encoderParameters);
								encoderParameters.Dispose();
							}
						}
						image.Dispose();
					}
				}
			}
			finally
			{
				// The XML document is released even when opening or drawing throws.
				if (belvoZoDocument != null)
				{
					((IDisposable)belvoZoDocument).Dispose();
				}
			}
		}
	}
}
