/*
 * Lets the user choose which annotations the preview shows and writes each choice into the shared
 * PdfViewData.Instance. Radio button and list handlers store the content-type filter, the
 * entry-person filter (oneself, all, hidden, chosen users or one sheet), the edit target and the
 * selected layer, then call ReDraw, which passes a layer mode and a user-id list to
 * PdfViewData.Instance.ReDraw. OnShown rebuilds the controls from that state while Showing is
 * true, so the events this raises update state without redrawing; one ReDraw runs at the end. For
 * sheet selection, an author combo box and per-layer radio buttons built at run time switch
 * between personal and shared sheets. The window bounds are kept in the application settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DalroVik.fol_preview
{
    public partial class PreviewFilter : Form
    {
        /// <summary>
        /// Pairs a layer radio button built at run time with its layer id. The id is filled only
        /// for shared sheets; personal layers keep "" and are matched by the button text instead.
        /// </summary>
        public class RadioButtonInfo
        {
            public RadioButton rb;
            public string id = "";
        }

        /// <summary>
        /// True only while OnShown restores controls. ReDraw does nothing while it is set, so the
        /// CheckedChanged events raised by the restore change state but draw nothing.
        /// </summary>
        private bool Showing { get; set; }
        /// <summary>
        /// Created in OnLoad and set as the list's sorter; listViewUser_ColumnClick only changes
        /// its Column before sorting again.
        /// </summary>
        private ListViewItemComparer authorSorter;
        /// <summary>
        /// Holds the layer buttons now placed in panelSheet, in the row order GetLayerList
        /// returned. ClearLayerRadioButton disposes and empties it before each rebuild, and entry 0
        /// is the fallback selection.
        /// </summary>
        public List<RadioButtonInfo> layerRadioButtonList = new List<RadioButtonInfo>();

        /// <summary>
        /// Built on first use with one blank row. It is set back to null when personal sheets are
        /// chosen again, so the next switch to shared sheets builds it anew.
        /// </summary>
        private DataTable sharedAuthorTable;   // 共有レイヤ使用時の作成者コンボボックスの内容
        /// <summary>
        /// Filled from the combo's DataSource just before the shared table replaces it, and handed
        /// back by radioButton_personalsheets_CheckedChanged.
        /// </summary>
        private DataTable saveAuthorTable;   // 個人レイヤ使用時の作成者コンボボックスの内容

        /// <summary>
        /// Set when a shared layer button is checked. When it is not empty,
        /// CreateLayerRadioButton(true) matches against it instead of PdfViewData's
        /// SelectedLayerID. Emptied on closing.
        /// </summary>
        private string beforeSelectedLayerID = "";      // 直前に選択したレイヤのID

        /// <summary>
        /// Keyed by author id. SetLayer registers each author with "", and
        /// radioButtonLayer_CheckedChanged overwrites the entry with the layer name picked.
        /// SetLayer uses Dictionary.Add, which rejects a key already present, and OnFormClosing
        /// empties the dictionary.
        /// </summary>
        private Dictionary<string, string> beforeSelectedLayer = new Dictionary<string, string>();   // 作成者毎の直前に選択したレイヤ

        public PreviewFilter()
        {
            // Builds the designer controls. The lines below then replace their designer texts with
            // resource strings, so the texts set in the designer only serve as defaults.
            InitializeComponent();

            buttonClose.Text = DalroVik.Properties.Resources.windowClose;
            columnHeaderAuthorName.Text = DalroVik.Properties.Resources.name;
            columnHeaderEditTime.Text = DalroVik.Properties.Resources.lastRevisionDate;
            columnHeaderGroup.Text = DalroVik.Properties.Resources.userManagementGroup; 
            // The resource text gets ": " appended so the label reads as a caption for the buttons
            // below it.
            labelLayer.Text = DalroVik.Properties.Resources.Sheet + ": ";    //シートのラベル
            label2.Text = DalroVik.Properties.Resources.Author + ": ";   //作成者のラベル
            groupBoxFilter.Text = DalroVik.Properties.Resources.filter;
            radioButtonSheet.Text = DalroVik.Properties.Resources.SheetSelect;
            radioButtonHide.Text = DalroVik.Properties.Resources.Hidden;
            radioButtonShowAll.Text = DalroVik.Properties.Resources.ShowAll;
            radioButtonUserSelect.Text = DalroVik.Properties.Resources.EditorSelect;
            radioButtonOneself.Text = DalroVik.Properties.Resources.Oneself;
            groupBoxShowAdd.Text = DalroVik.Properties.Resources.assitionDisplay;
            radioButtonShowAddBalloonWithMemo.Text = DalroVik.Properties.Resources.speechBubbleAddition;
            radioButtonShowAddPhotoWithMemo.Text = DalroVik.Properties.Resources.photoOtherAddition;
            radioButtonShowAddBalloon.Text = DalroVik.Properties.Resources.speechBubbleOnly;
            radioButtonShowAddPhoto.Text = DalroVik.Properties.Resources.photoOnly;
            radioButtonShowAddAll.Text = DalroVik.Properties.Resources.all;

            this.Text = DalroVik.Properties.Resources.additionChange;   //加筆表示の切替

            // Texts for the edit-target group, which changes only PdfViewData.Instance.EDIT_Filter
            // and never redraws.
            EditFilterGroupBox.Text = DalroVik.Properties.Resources.msg_PreviewFilter_EditingTarget;
            EditFilterRadioButtonMyself.Text = DalroVik.Properties.Resources.msg_PreviewFilter_EditingTarget_Myself;
            EditFilterRadioButtonOther.Text = DalroVik.Properties.Resources.msg_PreviewFilter_EditingTarget_Other;

            //シート種別

            label_sheetkind.Text = DalroVik.Properties.Resources.msg_Sheet_type;
            // The two sheet-kind buttons share panel1, so checking one unchecks the other. Each
            // one's handler rebuilds the layer buttons.
            radioButton_personalsheets.Text = DalroVik.Properties.Resources.msg_Personal_sheets;
            radioButton_sharedsheets.Text = DalroVik.Properties.Resources.msg_Shared_sheets;
            


        }

        /// <summary>
        /// In design mode it returns before base.OnLoad, so neither the Load event nor the setup
        /// below runs inside the designer.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (this.DesignMode) return;

            base.OnLoad(e);

            authorSorter = new ListViewItemComparer();
            // One comparison mode per column, in designer order: name as string, last edit time as
            // DateTime, group as string.
            authorSorter.ColumnModes = new ListViewItemComparer.ComparerMode[] {
                ListViewItemComparer.ComparerMode.String,
                ListViewItemComparer.ComparerMode.DateTime,
                ListViewItemComparer.ComparerMode.String
            };
            listViewUser.ListViewItemSorter = authorSorter;

            // チェックボックス表示位置調整
            ImageList dummy = new ImageList();
            // A ListView takes its row height from the small image list, so this blank 1x20 list
            // makes rows 20 pixels tall and moves the checkboxes to match.
            dummy.ImageSize = new Size(1, 20);
            listViewUser.SmallImageList = dummy;

            // Restores the saved bounds before the panels are aligned below, so the alignment uses
            // the final layout.
            ApplySettings();

            // Places panelSheet exactly over panelUser. The Set* methods then swap between the two
            // panels only through Visible.
            panelSheet.Location = panelUser.Location;
            panelSheet.Size = panelUser.Size;
        }

        /// <summary>
        /// Switches Enabled and the text color together, so a disabled list is drawn in gray and an
        /// enabled one in normal window text.
        /// </summary>
        void listViewUserEnable(bool enable)
        {
            listViewUser.Enabled = enable;
            if (enable == true)
            {
                listViewUser.ForeColor = SystemColors.WindowText;
            }
            else
            {
                listViewUser.ForeColor = SystemColors.GrayText;
            }
        }

        /// <summary>
        /// Applies the bounds stored in the settings and forces the Normal state. If those bounds
        /// do not meet the working area of the form's screen, only the earlier Location comes back
        /// and the stored size stays. For example, stored bounds at (5000, 5000) on a 1920x1080
        /// screen do not intersect it, so the window returns to its old position at the saved size.
        /// </summary>
        protected virtual void ApplySettings()
        {
            // 設定ファイルから、前回の表示位置取得
            Point oldLocation = this.Location;
            this.Bounds = Properties.Settings.Default.PreviewFilterBounds;            
            this.WindowState = FormWindowState.Normal;

            // 取得した位置が表示領域内かどうかで処理を分ける
            if (Screen.GetWorkingArea(this).IntersectsWith(this.Bounds) == false)
            {
                // 表示領域外なので、元の位置に復帰
                this.Location = oldLocation;
            }
        }

        /// <summary>
        /// Saves the bounds before base.OnFormClosing runs, and resets the remembered layer choices
        /// so a later SetLayer starts from an empty dictionary.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            SaveSettings();
            beforeSelectedLayerID = "";
            beforeSelectedLayer.Clear();
            base.OnFormClosing(e);
        }

        /// <summary>
        /// Writes the current Bounds to the settings and saves them at once, so ApplySettings reads
        /// them on the next load.
        /// </summary>
        protected virtual void SaveSettings()
        {
            Properties.Settings.Default.PreviewFilterBounds = this.Bounds;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Restores the controls in a fixed order: content filter, user list, layers, entry-person
        /// filter, edit target. Every Checked assignment can raise a handler that rewrites
        /// PdfViewData, and Showing keeps those handlers from redrawing until the single ReDraw at
        /// the end.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            this.Showing = true;

            //////////////////////////////////
            //表示する加筆部分
            if (PdfViewData.Instance.ShowAddFilter == ShowAdd.Photo)
            {
                radioButtonShowAddPhoto.Checked = true;
            }
            else if (PdfViewData.Instance.ShowAddFilter == ShowAdd.PhotoWithMemo)
            {
                radioButtonShowAddPhotoWithMemo.Checked = true;
            }
            else if (PdfViewData.Instance.ShowAddFilter == ShowAdd.Balloon)
            {
                radioButtonShowAddBalloon.Checked = true;
            }
            else if (PdfViewData.Instance.ShowAddFilter == ShowAdd.BalloonWithMemo)
            {
                radioButtonShowAddBalloonWithMemo.Checked = true;
            }
            else
            {
                radioButtonShowAddAll.Checked = true;
            }

            // Checks the list items from the stored selectedEditerUserList before any filter
            // handler has a chance to rewrite that list.
            this.SetlistViewUser();
            // Captured before SetLayer and the sheet-kind buttons run, because the combo and
            // layer-button events they raise overwrite these three values. They are written back
            // further down.
            string selectedAuthor = PdfViewData.Instance.SelectedLayerAuthor;
            string selectedLayer = PdfViewData.Instance.SelectedLayer;
            string selectedLayerID = PdfViewData.Instance.SelectedLayerID;

            // With no layers at all, the combo is not filled and the sheet filter cannot be
            // chosen.
            if (PdfViewData.Instance.GetLayerCount() > 0)
            {
                SetLayer();
            }
            else
            {
                // 非 ← エラー発生回避対応
                radioButtonSheet.Enabled = false;
            }

            ///////////////////////////////////
            //記入者
            switch (PdfViewData.Instance.EntryPersonFilter)
            {
                // Each case sets the panels first, then checks the matching button. Its handler
                // fires only if Checked actually changes, and it also resets
                // selectedEditerUserList, for example to the login id for Oneself.
                case FilterType.Oneself:
                    this.SetOneself();
                    radioButtonOneself.Checked = true;
                    break;
                // radioButtonShowAll is already checked by the designer, so on a first show this
                // assignment raises no event, and selectedEditerUserList keeps its stored
                // contents.
                case FilterType.ShowAll:
                    this.SetShowAll();
                    radioButtonShowAll.Checked = true;
                    break;
                case FilterType.Hidden:
                    this.SetHidden();
                    radioButtonHide.Checked = true;
                    break;
                case FilterType.UserSelect:
                    this.SetUserSelect();
                    radioButtonUserSelect.Checked = true;
                    break;
                case FilterType.SheetSelect:
                    // Shows the sheet panel. checkSharedAndUpdateSheetRadioButton then checks a
                    // sheet-kind button, and that button's handler rebuilds the layer buttons.
                    this.SetSheetUser();
                    // 個人レイヤと共有レイヤの切り替え
                    if(!this.checkSharedAndUpdateSheetRadioButton())
                    {
                        // In personal mode the author is restored first, because selecting it in
                        // the combo raises SelectedIndexChanged. That rebuilds the buttons, and
                        // CreateLayerRadioButton looks up this author's last layer.
                        PdfViewData.Instance.SelectedLayerAuthor = selectedAuthor;
                        //コンボボックスの選択の復元
                        if (string.IsNullOrEmpty(PdfViewData.Instance.SelectedLayerAuthor))
                        {
                            // With no stored author, the first combo entry is used; an empty combo
                            // is left as it is.
                            if (comboBoxLayerMaker.Items.Count > 0)
                                comboBoxLayerMaker.SelectedIndex = 0;
                        }
                        else
                        {
                            comboBoxLayerMaker.SelectedValue = PdfViewData.Instance.SelectedLayerAuthor;
                        }
                    }

                    // Puts back the layer name and id that the button events above may have
                    // overwritten, so the loop below matches the originally selected layer.
                    PdfViewData.Instance.SelectedLayer = selectedLayer;
                    PdfViewData.Instance.SelectedLayerID = selectedLayerID;
                    //シートのラジオボタンの選択復元
                    foreach (RadioButtonInfo info in this.layerRadioButtonList)
                    {
                        // Shared buttons carry ids while personal buttons carry "" ids, so the
                        // lookup key depends on the layer type.
                        if (PdfViewData.Instance.SelectedLayerType == LayerMode.SharedLayer)
                        { 
                            //共有レイヤの場合はレイヤーIDで比較
                            if (info.id == PdfViewData.Instance.SelectedLayerID)
                            {
                                info.rb.Checked = true;
                                break;
                            }
                        }
                        else
                        {
                            //個人レイヤの場合は名称で比較
                            if (info.rb.Text == PdfViewData.Instance.SelectedLayer)
                            {
                                info.rb.Checked = true;
                                break;
                            }
                        }
                    }
                    // Checked last, after the layer buttons exist. Its handler runs
                    // checkSharedAndUpdateSheetRadioButton again and copies the combo and button
                    // choice into PdfViewData.
                    radioButtonSheet.Checked = true;
                    break;
            }

            // 編集対象の復元
            if (PdfViewData.Instance.EDIT_Filter == PdfViewData.EditFilter.Myself) {
                EditFilterRadioButtonMyself.Checked = true;
            }
            else
            {
                EditFilterRadioButtonOther.Checked = true;
            }
            // The edit-target group is enabled only when this flag is set; the state chosen above
            // is shown either way.
            if (!Class_fuc._Auth_flg.TS0E) { 
                EditFilterGroupBox.Enabled = false;
            }
            else
            {
                EditFilterGroupBox.Enabled = true;
            }

            // Cleared before the one ReDraw, so that call draws with the state restored above;
            // base.OnShown then raises Shown.
            this.Showing = false;
            this.ReDraw();
            base.OnShown(e);
        }

        /// <summary>
        /// SetOneself, SetShowAll and SetHidden do the same: the user list stays visible but
        /// disabled, since those filters ignore its checks.
        /// </summary>
        private void SetOneself()
        {
            panelUser.Visible = true;
            panelSheet.Visible = false;
            listViewUserEnable(false);
        }

        private void SetShowAll()
        {
            panelUser.Visible = true;
            panelSheet.Visible = false;
            listViewUserEnable(false);
        }

        private void SetHidden()
        {
            panelUser.Visible = true;
            panelSheet.Visible = false;
            listViewUserEnable(false);
        }

        /// <summary>
        /// Only this mode enables the list, because its checked items form the user filter.
        /// </summary>
        private void SetUserSelect()
        {
            panelUser.Visible = true;
            panelSheet.Visible = false;
            listViewUserEnable(true);
        }

        /// <summary>
        /// Swaps to the sheet panel and leaves the list's enabled state as it was.
        /// </summary>
        private void SetSheetUser()
        {
            panelUser.Visible = false;
            panelSheet.Visible = true;
        }

        /// <summary>
        /// Applies the panel layout for the stored EntryPersonFilter. In SheetSelect it also
        /// restores the combo selection, which rebuilds the layer buttons through
        /// SelectedIndexChanged.
        /// </summary>
        private void SetControl()
        {
                switch (PdfViewData.Instance.EntryPersonFilter)
                {
                    case FilterType.Oneself:
                        panelUser.Visible = true;
                        panelSheet.Visible = false;
                        listViewUserEnable(false);
                        break;
                    case FilterType.ShowAll:
                        panelUser.Visible = true;
                        panelSheet.Visible = false;
                        listViewUserEnable(false);
                        break;
                    case FilterType.Hidden:
                        panelUser.Visible = true;
                        panelSheet.Visible = false;
                        listViewUserEnable(false);
                        break;
                    case FilterType.UserSelect:
                        panelUser.Visible = true;
                        panelSheet.Visible = false;
                        listViewUserEnable(true);
                        break;
                    case FilterType.SheetSelect:
                        panelUser.Visible = false;
                        panelSheet.Visible = true;
                        if (string.IsNullOrEmpty(PdfViewData.Instance.SelectedLayerAuthor))
                        {
                            if (comboBoxLayerMaker.Items.Count > 0)
                                comboBoxLayerMaker.SelectedIndex = 0;
                        }
                        else
                        {
                            comboBoxLayerMaker.SelectedValue = PdfViewData.Instance.SelectedLayerAuthor;
                        }
                        break;
                }
        }

        /// <summary>
        /// Sorting uses authorSorter, so its Column must be set before Sort is called.
        /// </summary>
        private void listViewUser_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // カラムクリック時、ListViewを並びかえるComparerを指定
            this.authorSorter.Column = e.Column;
            // ListViewを並び替える
            this.listViewUser.Sort();
        }

        /// <summary>
        /// Each filter handler acts only on the button being checked, since CheckedChanged also
        /// fires for the one being unchecked.
        /// </summary>
        private void radioButtonOneself_CheckedChanged(object sender, EventArgs e)
        {
            // 自分
            if (this.radioButtonOneself.Checked)
            {
                PdfViewData.Instance.EntryPersonFilter = FilterType.Oneself;
                this.SetOneself();
                // The list is replaced, not extended, and left holding only the logged-in user's
                // id.
                PdfViewData.Instance.selectedEditerUserList.Clear();
                //自分のIDを追加（Layer0）
                PdfViewData.Instance.selectedEditerUserList.Add(Class_fuc._WebApi.LoginId);
                this.ReDraw();
            }
        }

        /// <summary>
        /// Takes every listed editor, whether checked or not. The Tag holds the EditerInfo set by
        /// SetlistViewUser.
        /// </summary>
        private void radioButtonShowAll_CheckedChanged(object sender, EventArgs e)
        {
            //ignores  if not a exclusional radio button
            if (this.radioButtonShowAll.Checked)
            {
                PdfViewData.Instance.EntryPersonFilter = FilterType.ShowAll;
                this.SetShowAll();
                PdfViewData.Instance.selectedEditerUserList.Clear();
                //全ての記入者のIDを追加（Layer0）
                foreach (ListViewItem i in this.listViewUser.Items)
                {
                    EditerInfo item = i.Tag as EditerInfo;
                    PdfViewData.Instance.selectedEditerUserList.Add(item.AccountId);
                }
                this.ReDraw();
            }
        }

        /// <summary>
        /// An empty id list makes the Layer0 redraw show no one's annotations.
        /// </summary>
        private void radioButtonHide_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButtonHide.Checked)
            {
                PdfViewData.Instance.EntryPersonFilter = FilterType.Hidden;
                this.SetHidden();
                PdfViewData.Instance.selectedEditerUserList.Clear();
                this.ReDraw();
            }
        }

        /// <summary>
        /// Builds the id list from the currently checked items only; later check changes go through
        /// listViewUser_ItemChecked.
        /// </summary>
        private void radioButtonUserSelect_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButtonUserSelect.Checked)
            {
                PdfViewData.Instance.EntryPersonFilter = FilterType.UserSelect;
                this.SetUserSelect();
                PdfViewData.Instance.selectedEditerUserList.Clear();
                foreach (ListViewItem i in this.listViewUser.CheckedItems)
                {
                    EditerInfo item = i.Tag as EditerInfo;
                    PdfViewData.Instance.selectedEditerUserList.Add(item.AccountId);
                }
                this.ReDraw();
            }
        }

        /// <summary>
        /// In personal mode it copies the combo's author and the checked button's text into
        /// PdfViewData and clears the id, since personal layers are identified by name. If the
        /// combo or the button list is empty, the stored layer is left as it was.
        /// </summary>
        private void radioButtonSheet_CheckedChanged(object sender, EventArgs e)
        {
            // 個人レイヤと共有レイヤの切り替え
            if (this.radioButtonSheet.Checked)
            {
                PdfViewData.Instance.EntryPersonFilter = FilterType.SheetSelect;
                this.SetSheetUser();

                if (!this.checkSharedAndUpdateSheetRadioButton())
                {
                    if (this.comboBoxLayerMaker.Items.Count > 0 && this.layerRadioButtonList.Count > 0)
                    {
                        PdfViewData.Instance.SelectedLayerAuthor = (string)this.comboBoxLayerMaker.SelectedValue;
                        foreach (RadioButtonInfo info in this.layerRadioButtonList)
                        {
                            RadioButton b = info.rb;
                            if (b.Checked)
                            {
                                PdfViewData.Instance.SelectedLayer = b.Text;
                                PdfViewData.Instance.SelectedLayerID = "";
                                break;
                            }
                        }
                    }
                }
                   
                this.ReDraw();
            }
        }

        /// <summary>
        /// Works from a copy, so any rewrite of selectedEditerUserList by listViewUser_ItemChecked
        /// while items are added does not change which items get checked.
        /// </summary>
        void SetlistViewUser()
        {
            //共通のauthorIdを選択してたら、常時全員に表示するために全共通authorIdにチェック入れる
            List<string> selectedEditerUserList =
                            new List<string>(PdfViewData.Instance.selectedEditerUserList);

            this.listViewUser.Items.Clear();
            foreach (var editer in PdfViewData.Instance.editerList)
            {
                ListViewItem item = new ListViewItem(new String[] { editer.Name, editer.EditTime, editer.SectionName }, listViewUser.Items.Count);
                item.Tag = editer;
                // Find returns null when the id is absent. For stored ids {u1, u3} and editors u1,
                // u2, u3, only u1 and u3 are checked.
                var accountIdOfEditer = selectedEditerUserList.Find(x => { return x == editer.AccountId; });
                item.Checked = !(accountIdOfEditer == null);

                this.listViewUser.Items.Add(item);
            }
    }

        /// <summary>
        /// Fills the author combo. Personal layers take precedence: if any exist, the combo lists
        /// each distinct author; otherwise, if shared layers exist, it gets one blank row.
        /// </summary>
        public void SetLayer()
        {
            //コンボだけ登録
            this.comboBoxLayerMaker.DataSource = null;
            this.comboBoxLayerMaker.Items.Add(new object());
            this.comboBoxLayerMaker.Items.Clear();

            //コンボの中身
            DataTable dt = new DataTable();

            if (PdfViewData.Instance.GetPersonalLayerCount() > 0)
            {
                //個人
                dt.Columns.Add("user_id", typeof(string));
                dt.Columns.Add("user_name", typeof(string));
                DataRow[] rows = PdfViewData.Instance.GetLayerAuthorRow();
                var userdict = new HashSet<string>();
                foreach (DataRow row in rows)
                {
                    // コンボリストに登録した人はスキップする
                    if(userdict.Add((string)row["author"]) ) 
                    {
                        DataRow newRow = dt.NewRow();
                        newRow["user_id"] = (string)row["author"];
                        newRow["user_name"] = (string)row["authorname"];
                        dt.Rows.Add(newRow);
                        beforeSelectedLayer.Add((string)row["author"], "");     // 作成者毎の直前に選択したレイヤを登録
                    }
                }
                dt.AcceptChanges();
                // コンボボックスの作成
                this.comboBoxLayerMaker.DisplayMember = "user_name";
                this.comboBoxLayerMaker.ValueMember = "user_id";
                // DataSource is set after DisplayMember and ValueMember. Binding selects the first
                // row, so SelectedIndexChanged builds that author's layer buttons.
                this.comboBoxLayerMaker.DataSource = dt;
            }
            else if (PdfViewData.Instance.GetSharedLayerCount() > 0)
            {
                //共有
                if(this.sharedAuthorTable == null)
                {
                    // 初回のみ作成
                    this.sharedAuthorTable = new DataTable();
                    this.sharedAuthorTable.Columns.Add("user_id", typeof(string));
                    this.sharedAuthorTable.Columns.Add("user_name", typeof(string));
                    DataRow blankRow = this.sharedAuthorTable.NewRow();
                    blankRow["user_id"] = "";
                    blankRow["user_name"] = "";
                    this.sharedAuthorTable.Rows.Add(blankRow);     // ブランクを追加する
                    this.sharedAuthorTable.AcceptChanges();

                }
                // コンボボックスの保存
                this.saveAuthorTable = (DataTable)this.comboBoxLayerMaker.DataSource;
                this.sharedAuthorTable.AcceptChanges();
                // コンボボックスの作成
                this.comboBoxLayerMaker.DisplayMember = "user_name";
                this.comboBoxLayerMaker.ValueMember = "user_id";
                // The blank row gives the combo one entry whose value is "", used as the author
                // when shared layers are listed.
                this.comboBoxLayerMaker.DataSource = this.sharedAuthorTable;
            }
        }

        /// <summary>
        /// SelectedIndex is -1 while the combo has no selection, for example during rebinding, and
        /// then the buttons are left as they are.
        /// </summary>
        private void comboBoxLayerMaker_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.comboBoxLayerMaker.SelectedIndex != -1)
            {
                this.ClearLayerRadioButton();
                this.CreateLayerRadioButton();
            }
        }

        /// <summary>
        /// Builds one radio button per layer row under labelLayer, in a column. Each Top is top
        /// plus ct times the height a new RadioButton has before AutoSize applies. With the
        /// designer label at y 71 and height 12, top is 88; if that height is 24, buttons sit at
        /// 88, 112, 136. panelSheet scrolls automatically when the column grows too long.
        /// </summary>
        private void CreateLayerRadioButton(bool common = false)
        {
            int left = this.labelLayer.Left + 5;
            int top = this.labelLayer.Location.Y + this.labelLayer.Height + 5;

            bool isAnyChecked = false;
            int ct = 0;

            DataRow[] rows;
            if (common)
            {
                // null asks for the shared layers; otherwise the selected author's id picks that
                // author's personal layers.
                rows = PdfViewData.Instance.GetLayerList(null);
            }
            else
            {
                rows = PdfViewData.Instance.GetLayerList((string)this.comboBoxLayerMaker.SelectedValue);
            }

            foreach (var row in rows)
            {
                string name = (string)row["name"];
                string id = (string)row["id"];
                RadioButton rb = new RadioButton();
                rb.Top = top + (rb.Height * ct);
                rb.Left = left;
                rb.Text = name;
                rb.AutoSize = true;
                rb.CheckAlign = ContentAlignment.MiddleLeft;
                rb.TextAlign = ContentAlignment.MiddleLeft;
                // The handler is attached before Checked is set below, so the initial check
                // already stores the selection in PdfViewData in sheet mode. All the buttons share
                // panelSheet, so checking one unchecks the others.
                rb.CheckedChanged += radioButtonLayer_CheckedChanged;
                this.panelSheet.Controls.Add(rb);
                RadioButtonInfo info = new RadioButtonInfo();
                info.rb = rb;
                if (common)
                {
                    info.id = id;
                }
                this.layerRadioButtonList.Add(info);

                // 共通シートのときに選択状態を引き継ぐ
                if (common)
                {
                    if (string.IsNullOrEmpty(this.beforeSelectedLayerID))
                    {
                        // Ordinal, case-sensitive comparison. The id remembered in this session
                        // wins, and PdfViewData's stored id is used only while nothing has been
                        // picked here yet.
                        rb.Checked = (0 == string.Compare(PdfViewData.Instance.SelectedLayerID, id, false));
                    }
                    else
                    {
                        rb.Checked = (0 == string.Compare(this.beforeSelectedLayerID, id, false));
                    }
                }
                else
                {
                    // 個人レイヤの場合、作成者毎に前回選択したレイヤが選択状態になるようにする
                    try
                    { 
                        // The author's remembered layer name is looked up first. An author that
                        // SetLayer did not register throws KeyNotFoundException and falls back to
                        // PdfViewData.SelectedLayer. A null SelectedValue leaves "", which matches
                        // only an unnamed layer.
                        string layerName = "";
                        if(this.comboBoxLayerMaker.SelectedValue != null)
                        { 
                            layerName = this.beforeSelectedLayer[(string)this.comboBoxLayerMaker.SelectedValue];
                        }
                        rb.Checked = (0 == string.Compare(layerName, name, false));
                    }
                    catch(System.Collections.Generic.KeyNotFoundException)
                    {
                        rb.Checked = (0 == string.Compare(PdfViewData.Instance.SelectedLayer, name, false));
                    }
                }

                if (rb.Checked)
                {
                    isAnyChecked = true;
                }

                ct++;
            }

            // If no stored name or id matched, for example stored "B" among buttons A and C,
            // button A is checked, and its handler records it.
            if (this.layerRadioButtonList.Count > 0)
            {
                //どれにもチェックはいっていなかったら先頭にいれる
                if (!isAnyChecked)
                {
                    this.layerRadioButtonList[0].rb.Checked = true;
                }
            }
        }

        /// <summary>
        /// Ignored unless the sheet filter is active, since buttons are also built while other
        /// filters are in use. The loop looks for whichever button is checked now, so the event
        /// from the button being unchecked finds the same selection.
        /// </summary>
        void radioButtonLayer_CheckedChanged(object sender, EventArgs e)
        {
            if (PdfViewData.Instance.EntryPersonFilter == FilterType.SheetSelect)
            {
                PdfViewData.Instance.EntryPersonFilter = FilterType.SheetSelect;
                // 個人レイヤと共有レイヤの切り替え
                if (this.radioButton_sharedsheets.Checked)
                {
                    if (this.layerRadioButtonList.Count > 0)
                    {
                        foreach (RadioButtonInfo info in this.layerRadioButtonList)
                        { 
                            RadioButton b = info.rb;
                            if (b != null && b.Checked)
                            {
                                // Shared layers have no author, so the author is cleared and the
                                // row id identifies the layer.
                                PdfViewData.Instance.SelectedLayer = b.Text;
                                PdfViewData.Instance.SelectedLayerAuthor = "";
                                PdfViewData.Instance.SelectedLayerID = info.id;

                                this.beforeSelectedLayerID = PdfViewData.Instance.SelectedLayerID;      // 選択したレイヤを保存
                                break;
                            }
                        }
                    }
                }
                else
                { 
                    if (this.comboBoxLayerMaker.Items.Count > 0 && this.layerRadioButtonList.Count > 0)
                    {
                        PdfViewData.Instance.SelectedLayerAuthor = (string)this.comboBoxLayerMaker.SelectedValue;
                        foreach (RadioButtonInfo info in this.layerRadioButtonList)
                        {
                            RadioButton b = info.rb;
                            if (b.Checked)
                            {
                                // The indexer adds or overwrites the entry for this author, so
                                // choosing that author in the combo again restores this layer.
                                PdfViewData.Instance.SelectedLayer = b.Text;
                                PdfViewData.Instance.SelectedLayerID = "";
                                this.beforeSelectedLayer[PdfViewData.Instance.SelectedLayerAuthor] = PdfViewData.Instance.SelectedLayer;    // 選択したレイヤを保存
                                break;
                            }
                        }
                    }
                }
                this.ReDraw();
            }
        }

        /// <summary>
        /// Disposing a control removes it from panelSheet's Controls, so this takes the buttons off
        /// the panel as well as emptying the list.
        /// </summary>
        public void ClearLayerRadioButton()
        {
            foreach (RadioButtonInfo info in this.layerRadioButtonList)
            {
                info.rb.Dispose();
            }
            this.layerRadioButtonList.Clear();
        }

        /// <summary>
        /// Fires for every single check change, and the id list is rebuilt from scratch from all
        /// checked items each time. It is ignored in the other modes.
        /// </summary>
        private void listViewUser_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (PdfViewData.Instance.EntryPersonFilter == FilterType.UserSelect)
            {
                PdfViewData.Instance.selectedEditerUserList.Clear();
                foreach (ListViewItem i in this.listViewUser.CheckedItems)
                {
                    EditerInfo item = i.Tag as EditerInfo;
                    PdfViewData.Instance.selectedEditerUserList.Add(item.AccountId);
                }
                this.ReDraw();
            }
        }

        /// <summary>
        /// For non-sheet filters it redraws Layer0 with the selected user ids. For the sheet filter
        /// it sends a one-entry list holding the layer author, which is "" for shared layers. Any
        /// layer type other than SelectLayer is drawn as SharedLayer.
        /// </summary>
        private void ReDraw()
        {
            // 個人レイヤと共有レイヤで再表示するレイヤを切り替え
            if (!this.Showing)
            {
                if(PdfViewData.Instance.EntryPersonFilter != FilterType.SheetSelect)
                {
                    PdfViewData.Instance.ReDraw(LayerMode.Layer0, PdfViewData.Instance.selectedEditerUserList);
                }
                else
                {
                    List<string> list = new List<string>();
                    list.Add(PdfViewData.Instance.SelectedLayerAuthor);     // list[0]にレイヤの作成者を入れる
                    if(PdfViewData.Instance.SelectedLayerType == LayerMode.SelectLayer)
                    {
                        PdfViewData.Instance.ReDraw(LayerMode.SelectLayer, list);
                    }
                    else
                    {
                        PdfViewData.Instance.ReDraw(LayerMode.SharedLayer, list);
                    }
                }
            }
        }

        /// <summary>
        /// The five content-filter handlers act only on the newly checked button, so each change is
        /// stored and redrawn once.
        /// </summary>
        private void radioButtonShowAddAll_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonShowAddAll.Checked)
            {
                PdfViewData.Instance.ShowAddFilter = ShowAdd.All;
                this.ReDraw();
            }
        }

        private void radioButtonShowAddPhoto_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonShowAddPhoto.Checked)
            {
                // Photos only.
                PdfViewData.Instance.ShowAddFilter = ShowAdd.Photo;
                this.ReDraw();
            }
        }

        private void radioButtonShowAddBalloon_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonShowAddBalloon.Checked)
            {
                // Balloons only.
                PdfViewData.Instance.ShowAddFilter = ShowAdd.Balloon;
                this.ReDraw();
            }
        }

        private void radioButtonShowAddPhotoWithMemo_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonShowAddPhotoWithMemo.Checked)
            {
                // Photos together with other annotations.
                PdfViewData.Instance.ShowAddFilter = ShowAdd.PhotoWithMemo;
                this.ReDraw();
            }
        }

        private void radioButtonShowAddBalloonWithMemo_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonShowAddBalloonWithMemo.Checked)
            {
                // Balloons together with other annotations.
                PdfViewData.Instance.ShowAddFilter = ShowAdd.BalloonWithMemo;
                this.ReDraw();
            }
        }

        /// <summary>
        /// Stores the edit target only; the display is not redrawn.
        /// </summary>
        private void EditFilterRadioButtonMyself_CheckedChanged(object sender, EventArgs e)
        {
            if (EditFilterRadioButtonMyself.Checked)
            {
                PdfViewData.Instance.EDIT_Filter = PdfViewData.EditFilter.Myself;
            }
        }

        private void EditFilterRadioButtonOther_CheckedChanged(object sender, EventArgs e)
        {
            if (EditFilterRadioButtonOther.Checked)
            { 
                // Same as above, for annotations by others.
                PdfViewData.Instance.EDIT_Filter = PdfViewData.EditFilter.Other;
            }
        }

        //
        //  シート種類：共有シートボタン変更時のイベントハンドラメソッド
        //

        private void radioButton_sharedsheets_CheckedChanged(object sender, EventArgs e)
        {
            // Also fires when the button is unchecked; only the checked side acts.
            if (!radioButton_sharedsheets.Checked)  return;


            PdfViewData.Instance.SelectedLayerType = LayerMode.SharedLayer;


            if (this.sharedAuthorTable == null)
            { 

                // 初回のみ作成
                this.sharedAuthorTable = new DataTable();
                this.sharedAuthorTable.Columns.Add("user_id", typeof(string));
                this.sharedAuthorTable.Columns.Add("user_name", typeof(string));
                DataRow blankRow = this.sharedAuthorTable.NewRow();
                blankRow["user_id"] = "";
                blankRow["user_name"] = "";
                this.sharedAuthorTable.Rows.Add(blankRow);     //空レイヤを追加する
                this.sharedAuthorTable.AcceptChanges();
            }

            // コンボボックスの保存
            this.saveAuthorTable = (DataTable)this.comboBoxLayerMaker.DataSource;
            // Rebinding raises SelectedIndexChanged, which builds personal buttons for the blank
            // author.
            this.comboBoxLayerMaker.DataSource = this.sharedAuthorTable;
            this.comboBoxLayerMaker.Enabled = false;



            //レイヤボタンの再設定
            this.ClearLayerRadioButton();
            // Rebuilds as shared, so these buttons replace the ones made during the rebind above.
            this.CreateLayerRadioButton(true);

        }

        //
        //  シート種類：個人シートボタン変更時のイベントハンドラメソッド
        //

        private void radioButton_personalsheets_CheckedChanged(object sender, EventArgs e)
        {
            // Also fires when the button is unchecked; only the checked side acts.
            if (!radioButton_personalsheets.Checked)  return;


            PdfViewData.Instance.SelectedLayerType = LayerMode.SelectLayer;

            // Restores the personal author table only after a shared switch has kept one aside;
            // the shared table is dropped so it is built again on the next switch.
            if (this.saveAuthorTable != null && this.sharedAuthorTable != null)
            { 

                //前に選択していたレイヤに戻す
                this.comboBoxLayerMaker.DataSource = this.saveAuthorTable;
                this.sharedAuthorTable.Clear();
                this.sharedAuthorTable = null;
            }
            this.comboBoxLayerMaker.Enabled = true;


            //レイヤボタンの再設定
            this.ClearLayerRadioButton();
            // Rebuilds the buttons for the selected author, and CreateLayerRadioButton restores
            // that author's last layer.
            this.CreateLayerRadioButton(false);

        }

        //
        // 作成者の個人共有チェック & シート種類RadioButtonのステート更新
        //
        private bool checkSharedAndUpdateSheetRadioButton()
        {
            // Returns true when shared sheets were selected. Checking a sheet-kind button raises
            // its handler, which rebuilds the layer buttons, but only if that button was not
            // already checked.
            bool result = false;

            // 共通と個別のシートがいない場合はシート選択を無効にする
            if (!PdfViewData.Instance.HasSharedLayer()) {
                this.radioButton_sharedsheets.Enabled = false;
            }
            if (!PdfViewData.Instance.HasPersonalLayer()) {
                this.radioButton_personalsheets.Enabled = false;
            }

            // Shared is chosen when it was stored and is available, or when personal is
            // unavailable. For example, with shared layers but no personal ones, shared is chosen
            // whatever was stored; with neither, this branch is still taken.
            if ((PdfViewData.Instance.SelectedLayerType == LayerMode.SharedLayer && this.radioButton_sharedsheets.Enabled)
                || !this.radioButton_personalsheets.Enabled)
            {
                PdfViewData.Instance.SelectedLayerType = LayerMode.SharedLayer;
                this.comboBoxLayerMaker.Enabled = false;
                this.radioButton_sharedsheets.Checked = true;
                result = true;
            }
            else
            {
                PdfViewData.Instance.SelectedLayerType = LayerMode.SelectLayer;
                this.comboBoxLayerMaker.Enabled = true;
                this.radioButton_personalsheets.Checked = true;
            }
            return result;
        }
    }
}
