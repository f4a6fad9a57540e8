/*
 * Shows the projects returned by the web API with their registered and maximum user counts, and,
 * once one project is selected, that project's users with last sign-in time, kana, expiration
 * date, mail and user-management group. The caller sets WebApi and then calls LoadServerData.
 * LoadServerData fills the project list and caches the full user list and the section list. The
 * selection handler and the CSV exports then join each last-sign-in record to the user cache by
 * user ID, and to the section cache by SectionID. Export writes either the rows shown for the
 * selected project or, with one API call per project, rows for all projects, as Shift_JIS CSV.
 * Window position, size, splitter and column widths are restored from user settings on load and
 * saved on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using WebAPI;
using System.IO;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// The sub-items of each user row are added in the selection handler in the same order as
    /// listViewUser's columns. Copy and the selected-project CSV read cells by column Index, so
    /// that order and the column order must change together. When the kana column is removed, its
    /// Index is -1.
    /// </summary>
    public class UserLastLogin : Form
    {
        // 所属リスト
        public List<TCWebAPI.TerioSection> _sectionList;
        public List<TerioProject> _prjList;
        // WEB-APIオブジェクト
        private TCWebAPI.WebApi _webApi;
        /// <summary>
        /// Write-only. It must be assigned before LoadServerData, a project selection or an export,
        /// because every server call goes through _webApi.
        /// </summary>
        public TCWebAPI.WebApi WebApi { set { _webApi = value; } }

        /// <summary>
        /// Full user records, filled once by LoadServerData and never refreshed. Rows from the
        /// per-project last-sign-in lists are matched here by Id to get kana, expiration date, mail
        /// and SectionID. The list starts empty, so any lookup made before loading finds nothing
        /// and leaves those cells blank.
        /// </summary>
        private List<TCWebAPI.TerioUser> _allUserList_ = new List<TCWebAPI.TerioUser>();

        /// <summary>
        /// Nothing in InitializeComponent assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStripMenuItem コピーToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ListView listViewProject;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ListView listViewUser;
        private System.Windows.Forms.ColumnHeader columnHeaderId;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderKana;
        private System.Windows.Forms.ColumnHeader columnHeaderLastDate;
        private System.Windows.Forms.ColumnHeader columnHeaderLImit;
        private System.Windows.Forms.ColumnHeader columnHeaderEmail;
        private System.Windows.Forms.ColumnHeader columnHeaderSection;
        private System.Windows.Forms.Button buttonOutputCsvAllProject;
        private System.Windows.Forms.Button buttonOutputCsv;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Replaces the designer's fixed texts with localized resource strings after
        /// InitializeComponent has created the controls.
        /// </summary>
        public UserLastLogin()
        {
            InitializeComponent();
            columnHeader1.Text = Properties.Resources.csv_item_projectName;
            columnHeader2.Text = Properties.Resources.registID;
            columnHeader3.Text = Properties.Resources.limitId;

            EnvLang env = new EnvLang();
            // When getLang() is not true, the kana column is removed. Its Index then becomes -1,
            // and the selection handler skips the kana sub-item under the same test, so later
            // cells stay under their own headers.
            if (env.getLang() != true)
            {
                listViewUser.Columns.Remove(columnHeaderKana);
            }

            columnHeaderId.Text = Properties.Resources.title_userid;
            columnHeaderName.Text = Properties.Resources.title_username;
            columnHeaderKana.Text = Properties.Resources.csv_item_kana;
            columnHeaderLastDate.Text = Properties.Resources.LastSignTime;
            columnHeaderLImit.Text = Properties.Resources.title_limit;
            columnHeaderEmail.Text = Properties.Resources.emailAddress;
            columnHeaderSection.Text = Properties.Resources.userManagementGroup;
            buttonOutputCsvAllProject.Text = Properties.Resources.allProjectExportCsv;
            buttonOutputCsv.Text = Properties.Resources.csvOutput;
            label1.Text = Properties.Resources.msg_DisplayInfoProjectChoice;

            this.Text = Properties.Resources.lastSigninDateTime;
        }

        /// <summary>
        /// Must run after WebApi is set and before any selection. The order is fixed: projects
        /// first, then all users, then sections. If the user fetch reports a nonzero code, the
        /// method returns before _sectionList is created, so section lookups have no list to
        /// search.
        /// </summary>
        public void LoadServerData()
        {
            List<TerioProject> tmpprjlist = new List<TerioProject>();
            // Empty strings are passed for the three filter arguments. The rows are built from
            // whatever the call placed in tmpprjlist. ret is reused below for the user call.
            TCWebAPI.WebApiRetern ret = _webApi.GetProject("", "", "", tmpprjlist);
            foreach (TerioProject prjinfo in tmpprjlist)
            {
                ListViewItem item;
                item = listViewProject.Items.Add(prjinfo.Name);
                // Tag carries the project ID. The selection handler and the all-projects export
                // later pass it to GetUserLastSignIn.
                item.Tag = prjinfo.Id;
                item.SubItems.Add(prjinfo.UserCount.ToString());
                // A negative maximum, for example -1, shows as an empty cell. Zero or more is
                // shown as the number itself.
                string strMaxUserNumber = prjinfo.MaxUserNumber < 0 ? "" : prjinfo.MaxUserNumber.ToString();
                item.SubItems.Add(strMaxUserNumber);
            }

            ret = _webApi.GetAllUser(_allUserList_);
            // ErrorCode and RetCode are checked separately. A nonzero value in either shows the
            // code after the message and stops loading, so sections are not fetched.
            if (ret.ErrorCode != 0)
            {
                MessageBox.Show(this, Properties.Resources.error_UserInfoGet + "(" + ret.ErrorCode.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (ret.RetCode != 0)
            {
                MessageBox.Show(this, Properties.Resources.error_UserInfoGet + "(" + ret.RetCode.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // A new list is created only on this success path and is then filled by
            // GetAlravioSection.
            _sectionList = new List<TCWebAPI.TerioSection>();
            GetAlravioSection();
        }

        /// <summary>
        /// 所属情報のリスト表示
        /// </summary>
        private void GetAlravioSection()
        {
            // Clearing first means a repeated call replaces the entries instead of adding to them.
            // On an API error the method returns before the ID normalization below runs.
            _sectionList.Clear();
            TCWebAPI.WebApiRetern ret = _webApi.GetSection(_sectionList);
            if (TCWebAPI.WebApi.IsApiResultError(ret))
            {
                return;
            }

            foreach (TCWebAPI.TerioSection info in _sectionList)
            {
                // A null section ID becomes an empty string. The later Find using x.Id ==
                // SectionID then treats such a section the same as a user whose SectionID is
                // empty.
                if (string.IsNullOrEmpty(info.Id))
                {
                    info.Id = "";
                }
            }
        }

        /// <summary>
        /// Rebuilds the user list for the newly selected project. It also controls the
        /// selected-project CSV button, whose handler reads SelectedItems[0].
        /// </summary>
        private void listViewProject_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ListView raises SelectedIndexChanged when a row is deselected as well as when one is
            // selected, for example between the two rows while moving the selection. With no
            // selection the button is disabled and the user list is left untouched.
            if (listViewProject.SelectedItems.Count <= 0)
            {
                buttonOutputCsv.Enabled = false;
                return;
            }
            buttonOutputCsv.Enabled = true;
            string prjID = listViewProject.SelectedItems[0].Tag.ToString();

            // Cleared before the request, so after an API error the list is empty rather than
            // still showing the previous project's users.
            listViewUser.Items.Clear();
            List<TCWebAPI.TerioUser> userlist = new List<TCWebAPI.TerioUser>();
            // Returns the sign-in records of the project's users. Only Id, Name and LastSignIn are
            // taken from these. All other columns come from the cached user and section lists.
            TCWebAPI.WebApiRetern ret = _webApi.GetUserLastSignIn(prjID, userlist);
            if (ret.ErrorCode != 0)
            {
                MessageBox.Show(this, Properties.Resources.error_UserInfoGet + "(" + ret.ErrorCode.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (ret.RetCode != 0)
            {
                MessageBox.Show(this, Properties.Resources.error_UserInfoGet + "(" + ret.RetCode.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            listViewUser.Items.Clear();
            // Each record produces one row of up to seven cells, in column order: ID, name,
            // optional kana, last sign-in, expiration, mail and group.
            foreach (TCWebAPI.TerioUser user in userlist)
            {
                ListViewItem item = listViewUser.Items.Add(user.Id);
                item.SubItems.Add(user.Name);
                // Joins to the cached full record by user ID. The section is looked up only when
                // this join succeeds, by that user's SectionID. Otherwise tmpsec is null and the
                // group cell is blank.
                var tmpedituser = _allUserList_.Find(x => x.Id == user.Id);
                var tmpsec = tmpedituser == null ? null : _sectionList.Find(x => x.Id == tmpedituser.SectionID);
                string strKana = "";
                if (tmpedituser != null)
                {
                    strKana = tmpedituser.Kana;
                }
                // Same language test as the constructor. The kana sub-item is added only when the
                // kana column exists, which keeps the following cells aligned.
                EnvLang env = new EnvLang();
                if (env.getLang() == true)
                {
                    item.SubItems.Add(strKana);
                }
                try
                {
                    // Reads a timestamp by fixed positions: characters 0-3 are the year, 5-6 the
                    // month, 8-9 the day, 11-12 the hour, 14-15 the minute and 17-18 the second.
                    // The separators at 4, 7, 10, 13 and 16 are skipped. A 19-character value
                    // shaped like YYYY-MM-DD hh:mm:ss becomes year, month, day, hour, minute and
                    // second, each followed by its localized unit resource. A null or shorter
                    // string throws, and the catch leaves the cell empty.
                    string temp = user.LastSignIn.Substring(0, 4) + Properties.Resources.dateUnitY + user.LastSignIn.Substring(5, 2) + Properties.Resources.dateUnitM + user.LastSignIn.Substring(8, 2) + Properties.Resources.dateUnitD + " " + user.LastSignIn.Substring(11, 2) + Properties.Resources.timeUnitH + user.LastSignIn.Substring(14, 2) + Properties.Resources.timeUnitM + user.LastSignIn.Substring(17, 2) + Properties.Resources.timeUnitS;
                    item.SubItems.Add(temp);
                }
                catch
                {
                    item.SubItems.Add("");
                }

                // strKana is reused as a scratch string for the expiration date, mail and group
                // name, and is reset to empty before each.
                strKana = "";
                if (tmpedituser != null)
                {
                    strKana = tmpedituser.ExpirationDate;
                }
                try
                {
                    // Same positional reading for the date part only: characters 0-3, 5-6 and 8-9.
                    // A user missing from the cache leaves an empty string here, Substring throws,
                    // and the cell is empty.
                    string temp = strKana.Substring(0, 4) + Properties.Resources.dateUnitY + strKana.Substring(5, 2) + Properties.Resources.dateUnitM + strKana.Substring(8, 2) + Properties.Resources.dateUnitD;
                    item.SubItems.Add(temp);
                }
                catch
                {
                    item.SubItems.Add("");
                }
                strKana = "";
                if (tmpedituser != null)
                {
                    strKana = tmpedituser.Mail;
                }
                // Mail and group fill columns whose width is 0. They are hidden on screen but are
                // still read by the selected-project CSV export.
                item.SubItems.Add(strKana);
                strKana = "";
                if (tmpsec != null)
                {
                    strKana = tmpsec.Name;
                }
                item.SubItems.Add(strKana);
            }
        }

        /// <summary>
        /// Builds tab-separated text with five localized header titles and one line per shown user:
        /// ID, name, kana, last sign-in and expiration. The values are the displayed cell text. The
        /// text is then placed on the clipboard. Each field, including the last, is followed by a
        /// tab, and lines end with CRLF.
        /// </summary>
        private void Copy()
        {
            string temp = "";
            temp = temp + Properties.Resources.title_userid + "\t";
            temp = temp + Properties.Resources.title_username + "\t";
            temp = temp + Properties.Resources.csv_item_kana + "\t";
            temp = temp + Properties.Resources.LastSignTime + "\t";
            temp = temp + Properties.Resources.title_limit + "\t";
            temp += "\r\n";

            foreach (ListViewItem item in listViewUser.Items)
            {
                temp = temp + item.Text + "\t";
                temp = temp + item.SubItems[1].Text + "\t";
                // When the kana column was removed, its Index is -1, so an empty field is written
                // and each line keeps five fields.
                temp = temp + (columnHeaderKana.Index < 0 ? "" : item.SubItems[columnHeaderKana.Index].Text) + "\t";
                temp = temp + item.SubItems[columnHeaderLastDate.Index].Text + "\t";
                temp = temp + item.SubItems[columnHeaderLImit.Index].Text + "\t";
                temp += "\r\n";
            }

            // Passing true asks the clipboard to keep the text after the application exits.
            Clipboard.SetDataObject(temp, true);
        }

        /// <summary>
        /// Restores the layout saved by UserLastLogin_FormClosed from user settings.
        /// </summary>
        private void UserLastLogin_Load(object sender, EventArgs e)
        {
            // The location before restoring is kept so it can be put back if the saved position
            // turns out to be off-screen.
            Point reloc = this.Location;
            this.Location = global::DalroVik.Properties.Settings.Default.UserLastLoginLocation;
            this.ClientSize = global::DalroVik.Properties.Settings.Default.UserLastLoginClientSize;
            this.splitContainer2.SplitterDistance = global::DalroVik.Properties.Settings.Default.UserLastLoginSplitDistance;
            columnHeaderId.Width = global::DalroVik.Properties.Settings.Default.UserLastLoginColmunWidthId;
            columnHeaderName.Width = global::DalroVik.Properties.Settings.Default.UserLastLoginColmunWidthName;
            columnHeaderLastDate.Width = global::DalroVik.Properties.Settings.Default.UserLastLoginColmunWidthLastDate;
            columnHeaderLImit.Width = global::DalroVik.Properties.Settings.Default.UserLastLoginColmunWidthLimit;
            columnHeaderKana.Width = global::DalroVik.Properties.Settings.Default.UserLastLoginColmunWidthKana;

            // 画面が領域にいない場合、初期位置へ
            var inDisp = Screen.GetWorkingArea(this).IntersectsWith(this.Bounds);
            // Screen.GetWorkingArea(this) gives the working area of the display the form is on. If
            // the restored bounds do not overlap it at all, for example a position saved on a
            // display that is no longer attached, the form returns to its previous location. The
            // restored size and widths are kept.
            if (!inDisp)
            {
                this.Location = reloc;
            }
        }

        private void listViewUser_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Saves exactly the settings that Load reads. The kana width is saved even when that
        /// column was removed from the list.
        /// </summary>
        private void UserLastLogin_FormClosed(object sender, FormClosedEventArgs e)
        {
            Properties.Settings.Default.UserLastLoginLocation = this.Location;
            Properties.Settings.Default.UserLastLoginClientSize = this.ClientSize;
            Properties.Settings.Default.UserLastLoginSplitDistance = this.splitContainer2.SplitterDistance;
            Properties.Settings.Default.UserLastLoginColmunWidthId = columnHeaderId.Width;
            Properties.Settings.Default.UserLastLoginColmunWidthName = columnHeaderName.Width;
            Properties.Settings.Default.UserLastLoginColmunWidthLastDate = columnHeaderLastDate.Width;
            Properties.Settings.Default.UserLastLoginColmunWidthLimit = columnHeaderLImit.Width;
            Properties.Settings.Default.UserLastLoginColmunWidthKana = columnHeaderKana.Width;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// 選択しているプロジェクトのCSV出力
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonOutputCsv_Click(object sender, EventArgs e)
        {
            // Follows the same steps as buttonOutputCsv_Click. It writes the rows currently in the
            // user list, using their displayed text, to a Shift_JIS CSV file. The default file
            // name is the selected project's name, so a project must be selected when this runs.
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = Properties.Resources.csv_LastSignTime;
                dialog.Filter = Properties.Resources.csv_dialog_filter;
                dialog.FileName = listViewProject.SelectedItems[0].Text;
                dialog.OverwritePrompt = true;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The wait cursor is set, and DoEvents lets it appear before the synchronous
                    // write starts. The finally block below restores it on every path.
                    this.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();

                    try
                    {
                        using (var writer = new StreamWriter(dialog.FileName, false, Encoding.GetEncoding("Shift_JIS")))
                        {

                            string strText = "";
                            // The header has seven quoted titles, each with a space before its
                            // closing quote.
                            strText = "\"" + Properties.Resources.UserId + " \",";
                            strText = strText + "\"" + Properties.Resources.UserName + " \",";
                            strText = strText + "\"" + Properties.Resources.csv_item_kana + " \",";
                            strText = strText + "\"" + Properties.Resources.LastSignTime + " \",";
                            strText = strText + "\"" + Properties.Resources.title_limit + " \",";
                            strText = strText + "\"" + Properties.Resources.csv_item_mailAdd + " \",";
                            strText = strText + "\"" + Properties.Resources.csv_item_GroupName + " \"";
                            writer.WriteLine(strText);

                            // ListView01
                            foreach (ListViewItem item in listViewUser.Items)
                            {
                                try
                                {
                                    // Every field is wrapped in quotes, with embedded quotes
                                    // doubled, and followed by a comma. For example, a"b is
                                    // written as "a""b",.
                                    strText = "\"" + item.Text.Replace("\"", "\"\"") + "\",";
                                }
                                catch
                                {
                                    strText = "\"\",";
                                }
                                try
                                {
                                    strText = strText + "\"" + item.SubItems[1].Text.Replace("\"", "\"\"") + "\",";
                                }
                                catch
                                {
                                    strText += "\"\",";
                                }
                                try
                                {
                                    // With the kana column removed, Index is -1 and SubItems[-1]
                                    // throws. The catch writes an empty field, so the row keeps
                                    // the header's column order.
                                    strText = strText + "\"" + item.SubItems[columnHeaderKana.Index].Text.Replace("\"", "\"\"") + "\",";
                                }
                                catch
                                {
                                    strText += "\"\",";
                                }
                                try
                                {
                                    // Turns the displayed localized text back into a DateTime
                                    // using the DateTimeFormat resource, then writes it as
                                    // yyyy/MM/dd HH:mm:ss. A blank cell fails to parse and becomes
                                    // an empty field.
                                    DateTime date = DateTime.ParseExact(item.SubItems[columnHeaderLastDate.Index].Text, Properties.Resources.DateTimeFormat, null);
                                    strText = strText + "\"" + date.ToString("yyyy/MM/dd HH:mm:ss") + "\",";
                                }
                                catch
                                {
                                    strText += "\"\",";
                                }
                                try
                                {
                                    DateTime date = DateTime.ParseExact(item.SubItems[columnHeaderLImit.Index].Text, Properties.Resources.DateFormat, null);
                                    strText = strText + "\"" + date.ToString("yyyy/MM/dd") + "\",";
                                }
                                catch
                                {
                                    strText += "\"\",";
                                }
                                try
                                {
                                    // Mail and group are read from the hidden width-0 columns
                                    // filled by the selection handler.
                                    strText = strText + "\"" + item.SubItems[columnHeaderEmail.Index].Text.Replace("\"", "\"\"") + "\",";
                                }
                                catch
                                {
                                    strText += "\"\",";
                                }
                                try
                                {
                                    strText = strText + "\"" + item.SubItems[columnHeaderSection.Index].Text.Replace("\"", "\"\"") + "\",";
                                }
                                catch
                                {
                                    strText += "\"\",";
                                }
                                writer.WriteLine(strText);
                            }

                            String output_msg = String.Format(Properties.Resources.csv_dialog_output, dialog.FileName);
                            MessageBox.Show(this, output_msg, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                        }
                    }
                    catch
                    {
                        // Any exception while creating or writing the file ends the export here
                        // with a generic error message. Rows written before the failure stay in
                        // the file.
                        MessageBox.Show(this, Properties.Resources.msg_csvoutput_err, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// 全プロジェクトのCSV出力
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonOutputCsvAllProject_Click(object sender, EventArgs e)
        {
            // Follows the same steps as buttonOutputCsvAllProject_Click. It requests each
            // project's users again and writes one line per user per project, with the project
            // name first.
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = Properties.Resources.csv_LastSignTime;
                dialog.Filter = Properties.Resources.csv_dialog_filter;
                dialog.FileName = DateTime.Now.ToString("yyyyMMdd");
                dialog.OverwritePrompt = true;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();

                    try
                    {
                        using (var writer = new StreamWriter(dialog.FileName, false, Encoding.GetEncoding("Shift_JIS")))
                        {

                            string strText = "";
                            strText = "\"" + Properties.Resources.csv_item_projectName + " \",";
                            strText = strText + "\"" + Properties.Resources.UserId + " \",";
                            strText = strText + "\"" + Properties.Resources.UserName + " \",";
                            strText = strText + "\"" + Properties.Resources.csv_item_kana + " \",";
                            strText = strText + "\"" + Properties.Resources.LastSignTime + " \",";
                            strText = strText + "\"" + Properties.Resources.title_limit + " \",";
                            strText = strText + "\"" + Properties.Resources.csv_item_mailAdd + " \",";
                            strText = strText + "\"" + Properties.Resources.csv_item_GroupName + " \"";
                            writer.WriteLine(strText);

                            // Walks every row of the project list in display order. The current
                            // selection plays no part.
                            foreach (ListViewItem prj in listViewProject.Items)
                            {
                                var prjName = prj.Text;
                                var prjID = (string)prj.Tag;

                                List<TCWebAPI.TerioUser> userlist = new List<TCWebAPI.TerioUser>();
                                TCWebAPI.WebApiRetern ret = _webApi.GetUserLastSignIn(prjID, userlist);
                                if (ret.ErrorCode != 0)
                                {
                                    MessageBox.Show(this, Properties.Resources.error_UserInfoGet + "(" + ret.ErrorCode.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    // Returning here exits the using and try blocks. The writer is
                                    // closed with the rows written so far, and finally still
                                    // restores the cursor.
                                    return;
                                }

                                if (ret.RetCode != 0)
                                {
                                    MessageBox.Show(this, Properties.Resources.error_UserInfoGet + "(" + ret.RetCode.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }

                                foreach (var userLogin in userlist)
                                {
                                    // ListView01
                                    {
                                        var tmpedituser = _allUserList_.Find(x => x.Id == userLogin.Id);
                                        var tmpsec = tmpedituser == null ? null : _sectionList.Find(x => x.Id == tmpedituser.SectionID);
                                        try
                                        {
                                            strText = "\"" + prjName.Replace("\"", "\"\"") + "\",";
                                        }
                                        catch
                                        {
                                            strText = "\"\",";
                                        }
                                        try
                                        {
                                            strText = strText + "\"" + tmpedituser.Id.Replace("\"", "\"\"") + "\",";
                                        }
                                        catch
                                        {
                                            strText += "\"\",";
                                        }
                                        try
                                        {
                                            strText = strText + "\"" + tmpedituser.Name.Replace("\"", "\"\"") + "\",";
                                        }
                                        catch
                                        {
                                            strText += "\"\",";
                                        }
                                        try
                                        {
                                            strText = strText + "\"" + tmpedituser.Kana.Replace("\"", "\"\"") + "\",";
                                        }
                                        catch
                                        {
                                            strText += "\"\",";
                                        }
                                        try
                                        {
                                            // Parses the raw server string from the sign-in record
                                            // with DateTime.Parse, which uses the current culture,
                                            // instead of the displayed text.
                                            DateTime date = DateTime.Parse(userLogin.LastSignIn);
                                            strText = strText + "\"" + date.ToString("yyyy/MM/dd HH:mm:ss") + "\",";
                                        }
                                        catch
                                        {
                                            strText += "\"\",";
                                        }
                                        try
                                        {
                                            DateTime date = DateTime.Parse(tmpedituser.ExpirationDate);
                                            strText = strText + "\"" + date.ToString("yyyy/MM/dd") + "\",";
                                        }
                                        catch
                                        {
                                            strText += "\"\",";
                                        }
                                        try
                                        {
                                            strText = strText + "\"" + tmpedituser.Mail.Replace("\"", "\"\"") + "\",";
                                        }
                                        catch
                                        {
                                            strText += "\"\",";
                                        }
                                        try
                                        {
                                            strText = strText + "\"" + tmpsec.Name.Replace("\"", "\"\"") + "\",";
                                        }
                                        catch
                                        {
                                            strText += "\"\",";
                                        }
                                    }
                                    writer.WriteLine(strText);
                                }
                            }

                            String output_msg = String.Format(Properties.Resources.csv_dialog_output, dialog.FileName);
                            MessageBox.Show(this, output_msg, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                        }
                    }
                    catch
                    {
                        MessageBox.Show(this, Properties.Resources.msg_csvoutput_err, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// 選択しているプロジェクトのCSV出力
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOutputCsv_Click(object sender, EventArgs e)
        {
            // Writes the rows currently shown for the selected project to a CSV file. The values
            // come from the list view's displayed text, not from a new server request, so the file
            // matches what is on screen.
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = Properties.Resources.csv_LastSignTime;
                dialog.Filter = Properties.Resources.csv_dialog_filter;
                // The button starts disabled and is enabled only while a project is selected, so
                // SelectedItems[0] exists when this line runs.
                dialog.FileName = listViewProject.SelectedItems[0].Text;
                dialog.OverwritePrompt = true;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();

                    try
                    {
                        // false replaces an existing file. OverwritePrompt has already asked the
                        // user to confirm.
                        using (var writer = new StreamWriter(dialog.FileName, false, Encoding.GetEncoding("Shift_JIS")))
                        {

                            string strText = "";
                            strText = "\"" + Properties.Resources.UserId + " \",";
                            strText = strText + "\"" + Properties.Resources.UserName + " \",";
                            strText = strText + "\"" + Properties.Resources.csv_item_kana + " \",";
                            strText = strText + "\"" + Properties.Resources.LastSignTime + " \",";
                            strText = strText + "\"" + Properties.Resources.title_limit + " \",";
                            strText = strText + "\"" + Properties.Resources.csv_item_mailAdd + " \",";
                            strText = strText + "\"" + Properties.Resources.csv_item_GroupName + " \"";
                            writer.WriteLine(strText);

                            // ListView01
                            foreach (ListViewItem item in listViewUser.Items)
                            {
                                try
                                {
                                    // Quotes inside the ID are doubled, so the CSV reader sees
                                    // them as literal characters rather than field ends.
                                    strText = "\"" + item.Text.Replace("\"", "\"\"") + "\",";
                                }
                                catch
                                {
                                    strText = "\"\",";
                                }
                                try
                                {
                                    strText = strText + "\"" + item.SubItems[1].Text.Replace("\"", "\"\"") + "\",";
                                }
                                catch
                                {
                                    strText += "\"\",";
                                }
                                try
                                {
                                    // When the kana column is absent, indexing with -1 throws, and
                                    // the catch writes an empty quoted field in its place.
                                    strText = strText + "\"" + item.SubItems[columnHeaderKana.Index].Text.Replace("\"", "\"\"") + "\",";
                                }
                                catch
                                {
                                    strText += "\"\",";
                                }
                                try
                                {
                                    DateTime date = DateTime.ParseExact(item.SubItems[columnHeaderLastDate.Index].Text, Properties.Resources.DateTimeFormat, null);
                                    strText = strText + "\"" + date.ToString("yyyy/MM/dd HH:mm:ss") + "\",";
                                }
                                catch
                                {
                                    strText += "\"\",";
                                }
                                try
                                {
                                    // The displayed expiration text is parsed back with the
                                    // DateFormat resource and written as yyyy/MM/dd. A blank cell,
                                    // such as one for a user missing from the cache, becomes an
                                    // empty field.
                                    DateTime date = DateTime.ParseExact(item.SubItems[columnHeaderLImit.Index].Text, Properties.Resources.DateFormat, null);
                                    strText = strText + "\"" + date.ToString("yyyy/MM/dd") + "\",";
                                }
                                catch
                                {
                                    strText += "\"\",";
                                }
                                try
                                {
                                    strText = strText + "\"" + item.SubItems[columnHeaderEmail.Index].Text.Replace("\"", "\"\"") + "\",";
                                }
                                catch
                                {
                                    strText += "\"\",";
                                }
                                try
                                {
                                    // The group name comes from the width-0 section column. A
                                    // blank cell gives an empty quoted field.
                                    strText = strText + "\"" + item.SubItems[columnHeaderSection.Index].Text.Replace("\"", "\"\"") + "\",";
                                }
                                catch
                                {
                                    strText += "\"\",";
                                }
                                writer.WriteLine(strText);
                            }

                            String output_msg = String.Format(Properties.Resources.csv_dialog_output, dialog.FileName);
                            MessageBox.Show(this, output_msg, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                        }
                    }
                    catch
                    {
                        MessageBox.Show(this, Properties.Resources.msg_csvoutput_err, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                    }
                    finally
                    {
                        // Runs after success, failure or cancellation inside the try, so the
                        // cursor never stays as the wait cursor.
                        this.Cursor = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// 全プロジェクトのCSV出力
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOutputCsvAllProject_Click(object sender, EventArgs e)
        {
            // Unlike the selected-project export, this one asks the server once per project and
            // builds its rows from API and cached user data, not from the list view. The kana
            // field is therefore filled from the cache whatever the language setting.
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = Properties.Resources.csv_LastSignTime;
                dialog.Filter = Properties.Resources.csv_dialog_filter;
                // The default file name is the current date as eight digits in yyyyMMdd order.
                dialog.FileName = DateTime.Now.ToString("yyyyMMdd");
                dialog.OverwritePrompt = true;

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();

                    try
                    {
                        using (var writer = new StreamWriter(dialog.FileName, false, Encoding.GetEncoding("Shift_JIS")))
                        {

                            string strText = "";
                            strText = "\"" + Properties.Resources.csv_item_projectName + " \",";
                            strText = strText + "\"" + Properties.Resources.UserId + " \",";
                            strText = strText + "\"" + Properties.Resources.UserName + " \",";
                            strText = strText + "\"" + Properties.Resources.csv_item_kana + " \",";
                            strText = strText + "\"" + Properties.Resources.LastSignTime + " \",";
                            strText = strText + "\"" + Properties.Resources.title_limit + " \",";
                            strText = strText + "\"" + Properties.Resources.csv_item_mailAdd + " \",";
                            strText = strText + "\"" + Properties.Resources.csv_item_GroupName + " \"";
                            writer.WriteLine(strText);

                            foreach (ListViewItem prj in listViewProject.Items)
                            {
                                var prjName = prj.Text;
                                // Tag was set to the project ID in LoadServerData. The cast
                                // assumes that ID is a string.
                                var prjID = (string)prj.Tag;

                                List<TCWebAPI.TerioUser> userlist = new List<TCWebAPI.TerioUser>();
                                // One request per project row, in list order. A user who belongs
                                // to several projects produces one line for each of them.
                                TCWebAPI.WebApiRetern ret = _webApi.GetUserLastSignIn(prjID, userlist);
                                // On an API error a message is shown, and the return leaves the
                                // using and try blocks. The partly written file is closed, and
                                // finally restores the cursor.
                                if (ret.ErrorCode != 0)
                                {
                                    MessageBox.Show(this, Properties.Resources.error_UserInfoGet + "(" + ret.ErrorCode.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }

                                if (ret.RetCode != 0)
                                {
                                    MessageBox.Show(this, Properties.Resources.error_UserInfoGet + "(" + ret.RetCode.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }

                                foreach (var userLogin in userlist)
                                {
                                    // ListView01
                                    {
                                        // ID, name, kana, expiration and mail come from the cached
                                        // full record, not the sign-in record. If the user is not
                                        // in the cache, tmpedituser is null, each access below
                                        // throws, and those fields become empty while the project
                                        // and sign-in fields are still written.
                                        var tmpedituser = _allUserList_.Find(x => x.Id == userLogin.Id);
                                        var tmpsec = tmpedituser == null ? null : _sectionList.Find(x => x.Id == tmpedituser.SectionID);
                                        try
                                        {
                                            strText = "\"" + prjName.Replace("\"", "\"\"") + "\",";
                                        }
                                        catch
                                        {
                                            strText = "\"\",";
                                        }
                                        try
                                        {
                                            strText = strText + "\"" + tmpedituser.Id.Replace("\"", "\"\"") + "\",";
                                        }
                                        catch
                                        {
                                            strText += "\"\",";
                                        }
                                        try
                                        {
                                            strText = strText + "\"" + tmpedituser.Name.Replace("\"", "\"\"") + "\",";
                                        }
                                        catch
                                        {
                                            strText += "\"\",";
                                        }
                                        try
                                        {
                                            strText = strText + "\"" + tmpedituser.Kana.Replace("\"", "\"\"") + "\",";
                                        }
                                        catch
                                        {
                                            strText += "\"\",";
                                        }
                                        try
                                        {
                                            // DateTime.Parse uses the current culture on the raw
                                            // server string. Null or unparseable values become an
                                            // empty field.
                                            DateTime date = DateTime.Parse(userLogin.LastSignIn);
                                            strText = strText + "\"" + date.ToString("yyyy/MM/dd HH:mm:ss") + "\",";
                                        }
                                        catch
                                        {
                                            strText += "\"\",";
                                        }
                                        try
                                        {
                                            // The cached expiration string is parsed the same way
                                            // and written as yyyy/MM/dd only.
                                            DateTime date = DateTime.Parse(tmpedituser.ExpirationDate);
                                            strText = strText + "\"" + date.ToString("yyyy/MM/dd") + "\",";
                                        }
                                        catch
                                        {
                                            strText += "\"\",";
                                        }
                                        try
                                        {
                                            strText = strText + "\"" + tmpedituser.Mail.Replace("\"", "\"\"") + "\",";
                                        }
                                        catch
                                        {
                                            strText += "\"\",";
                                        }
                                        try
                                        {
                                            // tmpsec is null when the user or its SectionID is not
                                            // found, which gives an empty group field.
                                            strText = strText + "\"" + tmpsec.Name.Replace("\"", "\"\"") + "\",";
                                        }
                                        catch
                                        {
                                            strText += "\"\",";
                                        }
                                    }
                                    // One line is written per sign-in record, after all its fields
                                    // have been built in strText.
                                    writer.WriteLine(strText);
                                }
                            }

                            String output_msg = String.Format(Properties.Resources.csv_dialog_output, dialog.FileName);
                            // Reached only when every project's request succeeded and all rows
                            // were written.
                            MessageBox.Show(this, output_msg, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                        }
                    }
                    catch
                    {
                        MessageBox.Show(this, Properties.Resources.msg_csvoutput_err, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
                    }
                    finally
                    {
                        this.Cursor = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer's component container when disposing is true, then lets the base
        /// form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. A horizontal outer split keeps the button bar in a fixed bottom panel
        /// of at least 40 pixels. An inner split holds projects on the left and users on the right.
        /// The email and group columns have width 0, and the CSV button starts disabled. Project
        /// selection, both bottom buttons, Load and FormClosed are connected to this class's
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.コピーToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.listViewProject = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.listViewUser = new System.Windows.Forms.ListView();
            this.columnHeaderId = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderKana = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderLastDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderLImit = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderEmail = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSection = new System.Windows.Forms.ColumnHeader();
            this.buttonOutputCsvAllProject = new System.Windows.Forms.Button();
            this.buttonOutputCsv = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // コピーToolStripMenuItem
            // 
            this.コピーToolStripMenuItem.Name = "コピーToolStripMenuItem";
            this.コピーToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.buttonOutputCsvAllProject);
            this.splitContainer1.Panel2.Controls.Add(this.buttonOutputCsv);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Panel2MinSize = 40;
            this.splitContainer1.Size = new System.Drawing.Size(760, 300);
            this.splitContainer1.SplitterDistance = 256;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.listViewProject);
            this.splitContainer2.Panel2.Controls.Add(this.listViewUser);
            this.splitContainer2.Size = new System.Drawing.Size(760, 256);
            this.splitContainer2.SplitterDistance = 275;
            this.splitContainer2.TabIndex = 3;
            // 
            // listViewProject
            // 
            this.listViewProject.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listViewProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewProject.FullRowSelect = true;
            this.listViewProject.GridLines = true;
            this.listViewProject.HideSelection = false;
            this.listViewProject.Location = new System.Drawing.Point(0, 0);
            this.listViewProject.MultiSelect = false;
            this.listViewProject.Name = "listViewProject";
            this.listViewProject.Size = new System.Drawing.Size(275, 256);
            this.listViewProject.TabIndex = 0;
            this.listViewProject.UseCompatibleStateImageBehavior = false;
            this.listViewProject.View = System.Windows.Forms.View.Details;
            this.listViewProject.SelectedIndexChanged += new System.EventHandler(this.listViewProject_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "プロジェクト名";
            this.columnHeader1.Width = 106;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "登録ID";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "上限ID";
            // 
            // listViewUser
            // 
            this.listViewUser.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderId,
            this.columnHeaderName,
            this.columnHeaderKana,
            this.columnHeaderLastDate,
            this.columnHeaderLImit,
            this.columnHeaderEmail,
            this.columnHeaderSection});
            this.listViewUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewUser.FullRowSelect = true;
            this.listViewUser.GridLines = true;
            this.listViewUser.Location = new System.Drawing.Point(0, 0);
            this.listViewUser.MultiSelect = false;
            this.listViewUser.Name = "listViewUser";
            this.listViewUser.Size = new System.Drawing.Size(481, 256);
            this.listViewUser.TabIndex = 1;
            this.listViewUser.UseCompatibleStateImageBehavior = false;
            this.listViewUser.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderId
            // 
            this.columnHeaderId.Text = "ユーザーID";
            this.columnHeaderId.Width = 80;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "ユーザー名";
            this.columnHeaderName.Width = 100;
            // 
            // columnHeaderKana
            // 
            this.columnHeaderKana.Text = "カナ";
            // 
            // columnHeaderLastDate
            // 
            this.columnHeaderLastDate.Text = "最終サインイン日時";
            this.columnHeaderLastDate.Width = 120;
            // 
            // columnHeaderLImit
            // 
            this.columnHeaderLImit.Text = "有効期限";
            this.columnHeaderLImit.Width = 100;
            // 
            // columnHeaderEmail
            // 
            this.columnHeaderEmail.Text = "電子メールアドレス";
            this.columnHeaderEmail.Width = 0;
            // 
            // columnHeaderSection
            // 
            this.columnHeaderSection.Text = "ユーザー管理グループ";
            this.columnHeaderSection.Width = 0;
            // 
            // buttonOutputCsvAllProject
            // 
            this.buttonOutputCsvAllProject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutputCsvAllProject.Location = new System.Drawing.Point(360, 8);
            this.buttonOutputCsvAllProject.Name = "buttonOutputCsvAllProject";
            this.buttonOutputCsvAllProject.Size = new System.Drawing.Size(211, 23);
            this.buttonOutputCsvAllProject.TabIndex = 2;
            this.buttonOutputCsvAllProject.Text = "全プロジェクトのCSV出力";
            this.buttonOutputCsvAllProject.UseVisualStyleBackColor = true;
            this.buttonOutputCsvAllProject.Click += new System.EventHandler(this.buttonOutputCsvAllProject_Click);
            // 
            // buttonOutputCsv
            // 
            this.buttonOutputCsv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOutputCsv.Enabled = false;
            this.buttonOutputCsv.Location = new System.Drawing.Point(279, 8);
            this.buttonOutputCsv.Name = "buttonOutputCsv";
            this.buttonOutputCsv.Size = new System.Drawing.Size(75, 23);
            this.buttonOutputCsv.TabIndex = 1;
            this.buttonOutputCsv.Text = "CSV出力";
            this.buttonOutputCsv.UseVisualStyleBackColor = true;
            this.buttonOutputCsv.Click += new System.EventHandler(this.buttonOutputCsv_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(224, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "情報を表示するプロジェクトを選択してください。";
            // 
            // UserLastLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 300);
            this.Controls.Add(this.splitContainer1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserLastLogin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ユーザーの最終サインイン日時";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UserLastLogin_FormClosed);
            this.Load += new System.EventHandler(this.UserLastLogin_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
