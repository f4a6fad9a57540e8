/*
 * Edits one filter-settings object through a modal dialog: OnShown copies
 * photoAlbumPhotoFilterData into the photographer list, date pickers, colour grid and photo-type
 * controls, and buttonOK_Click copies the controls back once the date range passes its check. The
 * colour grid is built from pin colours of the items in PdfViewData.Instance's JPEG-thumbnail or
 * balloon list, depending on whether the dialog is a BalloonFilter. CloseCancel is the state
 * shared between the OK and Cancel handlers and the FormClosing handler, and it decides whether a
 * close goes through. Window bounds are restored from Settings in OnLoad and saved back in
 * OnFormClosing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using DalroVik.Properties;
using BelvoZo;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using System.IO;
using System.Linq;
using Path = System.IO.Path;
using Rectangle = System.Drawing.Rectangle;
using System.Drawing;
using System.ComponentModel;

namespace DalroVik.fol_preview
{
  /// <summary>
  /// Dialog that loads its controls from photoAlbumPhotoFilterData when shown and writes the user's
  /// choices back to it on OK. The steps are virtual so that derived dialogs such as BalloonFilter
  /// can change them.
  /// </summary>
  public class PhotoAlbumPhotoFilter : Form
  {
    private IContainer components;
    protected ColumnHeader columnHeaderName;
    protected ColumnHeader ColumnHeaderGroup;
    protected Button buttonCancel;
    protected Button buttonOK;
    protected GroupBox groupPhotographer;
    protected RadioButton radioButtonUserSelect;
    protected RadioButton radioButtonOneself;
    protected CheckBox checkBoxPhotographer;
    protected System.Windows.Forms.ListView listViewPhotographer;
    protected GroupBox groupBoxPhotoDate;
    protected DateTimePicker dateTimePickerPhotoDateStart;
    protected DateTimePicker dateTimePickerPhotoDateEnd;
    protected CheckBox checkBoxPhotoDateStart;
    protected CheckBox checkBoxPhotoDate;
    protected CheckBox checkBoxPhotoDateEnd;
    public Panel PhotoColorFilterPanel;
    /// <summary>
    /// The grid has four columns in this order: check box, swatch image, hidden colour code, label.
    /// SetDataGrid fills cells by position and buttonOK_Click reads cells 0, 2 and 3 by index, so
    /// reordering the columns breaks both methods.
    /// </summary>
    public DataGridView PhotoColorFilterGrid;
    private DataGridViewCheckBoxColumn CheckBox;
    private DataGridViewImageColumn ColorPalet;
    private DataGridViewTextBoxColumn Color;
    private DataGridViewTextBoxColumn ColorName;
    private TextBox PhotoCommentFilterText;
    public GroupBox PhotoCommentFilterGroup;
    public GroupBox photoTypeGroupBox;
    protected RadioButton radioButtonOtherImage;
    protected RadioButton radioButtonSphereImage;
    protected CheckBox checkBoxPhotoType;
    /// <summary>
    /// OnShown reads this property and buttonOK_Click writes into it, so it must be assigned before
    /// the dialog is shown. The caller reads the results from the same property after the dialog
    /// closes.
    /// </summary>
    public PhotoAlbumPhotoFilterData photoAlbumPhotoFilterData { get; set; }
    /// <summary>
    /// Assigned as the list view's sorter in OnShown, with one comparer mode slot for each of the
    /// two columns.
    /// </summary>
    protected ListViewItemComparer photographerSorter;
    /// <summary>
    /// Written by the OK and Cancel click handlers and read by PhotoAlbumPhotoFilter_FormClosing,
    /// which runs after the click because both buttons carry a DialogResult.
    /// </summary>
    protected bool CloseCancel { get; set; }

    /// <summary>
    /// Maps a Color.Name to the label shown in the colour grid. A lookup succeeds only when the
    /// name equals one of these eight keys; SetDataGrid uses the "other" label for every other
    /// colour.
    /// </summary>
    private Dictionary<string, string> colorLangEtoJ = new Dictionary<string, string>
    {
      {System.Drawing.Color.Black.Name, Properties.Resources.msg_Color_Black},
      {System.Drawing.Color.Red.Name, Properties.Resources.msg_Color_Red},
      {System.Drawing.Color.Lime.Name, Properties.Resources.msg_Color_Green},
      {System.Drawing.Color.Blue.Name, Properties.Resources.msg_Color_Blue},
      {System.Drawing.Color.Yellow.Name, Properties.Resources.msg_Color_Yellow},
      {System.Drawing.Color.Magenta.Name, Properties.Resources.msg_Color_Purple},
      {System.Drawing.Color.Cyan.Name, Properties.Resources.msg_Color_SkyBlue},
      {System.Drawing.Color.White.Name, Properties.Resources.msg_Color_White}
    };

    /// <summary>
    /// The controls exist only after InitializeComponent, and the resource strings assigned
    /// afterwards replace the fixed texts the designer code sets.
    /// </summary>
    public PhotoAlbumPhotoFilter()
    {
      this.InitializeComponent();
      this.buttonCancel.Text = Properties.Resources.cancel;
      this.radioButtonUserSelect.Text = Properties.Resources.useserChoice;
      this.radioButtonOneself.Text = Properties.Resources.Oneself;
      this.checkBoxPhotographer.Text = Properties.Resources.Photographer;
      this.columnHeaderName.Text = Properties.Resources.name;
      this.ColumnHeaderGroup.Text = Properties.Resources.userManagementGroup;
      this.checkBoxPhotoDateEnd.Text = Properties.Resources.endDate;
      this.checkBoxPhotoDateStart.Text = Properties.Resources.startDate;
      this.checkBoxPhotoDate.Text = Properties.Resources.ShotDay;
      this.Text = Properties.Resources.photoChoice;
      this.CheckBox.HeaderText = Properties.Resources.msg_PhotoFilter_GridHeader_Check;
      this.ColorPalet.HeaderText = Properties.Resources.msg_PhotoFilter_GridHeader_Image;
      this.Color.HeaderText = Properties.Resources.msg_PhotoFilter_GridHeader_Color;
      this.ColorName.HeaderText = Properties.Resources.msg_PhotoFilter_GridHeader_ColorName;
      this.PhotoCommentFilterGroup.Text = Properties.Resources.msg_Comment;
      EnvLang envLang = new EnvLang();
      // When getLang() returns false, both pickers use a fixed year/month/day pattern. Otherwise
      // they keep their default format.
      if (!envLang.getLang())
      {
        this.dateTimePickerPhotoDateStart.Format = DateTimePickerFormat.Custom;
        this.dateTimePickerPhotoDateStart.CustomFormat = "yyyy/MM/dd";
        this.dateTimePickerPhotoDateEnd.Format = DateTimePickerFormat.Custom;
        this.dateTimePickerPhotoDateEnd.CustomFormat = "yyyy/MM/dd";
      }
      this.checkBoxPhotoType.Text = Properties.Resources.PhotoType;
      this.radioButtonSphereImage.Text = Properties.Resources.PhotoTypeSphere;
      this.radioButtonOtherImage.Text = Properties.Resources.PhotoTypeOther;
    }

    /// <summary>
    /// ApplySettings runs after base.OnLoad, so any Load event handlers see the form before its
    /// saved bounds are applied.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      // Returning before base.OnLoad means that in design mode the Load event is not raised
      // either.
      if (this.DesignMode)
        return;
      base.OnLoad(e);
      this.ApplySettings();
    }

    protected override void OnShown(EventArgs e)
    {
      // Order matters here. The editor list must exist before the list view is filled, and the
      // list view must be filled before SetPhotographerFilter checks its items.
      this.Cursor = Cursors.WaitCursor;
      this.photographerSorter = new ListViewItemComparer();
      // One mode per column: name and group.
      this.photographerSorter.ColumnModes = new ListViewItemComparer.ComparerMode[2];
      this.listViewPhotographer.ListViewItemSorter = this.photographerSorter;
      ImageList imageList = new ImageList();
      // Images 20 pixels high make the detail rows at least that tall. The 1-pixel width leaves
      // almost no icon gap.
      imageList.ImageSize = new Size(1, 20);
      this.listViewPhotographer.SmallImageList = imageList;
      this.photoAlbumPhotoFilterData.CreateEditerList();
      this.SetlistViewPhotographer();
      this.SetPhotographerFilter();
      this.SetPhotoDateFilter();
      this.SetDataGrid();
      this.SetPhotoTypeFilter();
      this.Cursor = Cursors.Default;
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      // Bounds are saved on every close attempt, including Cancel and a close blocked by
      // CloseCancel.
      this.SaveSettings();
      // base.OnFormClosing raises FormClosing, which runs PhotoAlbumPhotoFilter_FormClosing.
      // SaveSettings has therefore already run before that handler decides whether to cancel the
      // close.
      base.OnFormClosing(e);
    }

    /// <summary>
    /// The current location is captured first because assigning Bounds overwrites it, and it is the
    /// fallback when the saved rectangle lies off screen.
    /// </summary>
    protected virtual void ApplySettings()
    {
      Point location = this.Location;
      // Restores the saved bounds. If they miss the screen's working area, the form returns to its
      // earlier location but keeps the saved size.
      this.Bounds = Settings.Default.PhotoFilterBounds;
      // Forces the normal window state so that the restored bounds are the ones the user sees,
      // rather than a minimized or maximized state.
      this.WindowState = FormWindowState.Normal;
      if (!Screen.GetWorkingArea(this).IntersectsWith(this.Bounds))
        this.Location = location;
      // The photo type group is hidden by default and appears only when the owner is Form_main.
      if (this == null || !(this.Owner.GetType() == typeof (Form_main)))
        return;
      this.photoTypeGroupBox.Visible = true;
    }

    /// <summary>
    /// Settings.Default.Save persists the user-scoped settings, so the next ApplySettings call
    /// starts from these bounds.
    /// </summary>
    protected virtual void SaveSettings()
    {
      Settings.Default.PhotoFilterBounds = this.Bounds;
      Settings.Default.Save();
    }

    /// <summary>
    /// The foreground colour is switched along with Enabled, so disabled rows are drawn in the
    /// system grey text colour and enabled rows in the normal window text colour.
    /// </summary>
    protected virtual void listViewPhotographerEnable(bool enable)
    {
      this.listViewPhotographer.Enabled = enable;
      System.Drawing.Color color = enable ? SystemColors.WindowText : SystemColors.GrayText;
      this.listViewPhotographer.ForeColor = color;
    }

    /// <summary>
    /// Both radio buttons follow the filter check box. The list view needs the radio state as well,
    /// because the "oneself" mode never uses the list.
    /// </summary>
    protected virtual void checkBoxPhotographer_CheckedChanged(object sender, EventArgs e)
    {
      this.radioButtonOneself.Enabled = this.checkBoxPhotographer.Checked;
      this.radioButtonUserSelect.Enabled = this.checkBoxPhotographer.Checked;
      // The list is usable only while the photographer filter is on and "user select" is chosen.
      this.listViewPhotographerEnable(this.checkBoxPhotographer.Checked && this.radioButtonUserSelect.Checked);
    }

    /// <summary>
    /// Only the two bound check boxes follow the filter directly. The pickers are disabled here but
    /// re-enabled only by their own check boxes.
    /// </summary>
    protected virtual void checkBoxPhotoDate_CheckedChanged(object sender, EventArgs e)
    {
      this.checkBoxPhotoDateStart.Enabled = this.checkBoxPhotoDate.Checked;
      this.checkBoxPhotoDateEnd.Enabled = this.checkBoxPhotoDate.Checked;
      // Turning the filter on does not re-enable the pickers. Only the start and end check boxes
      // enable them.
      if (this.checkBoxPhotoDate.Checked)
        return;
      this.dateTimePickerPhotoDateStart.Enabled = false;
      this.dateTimePickerPhotoDateEnd.Enabled = false;
    }

    /// <summary>
    /// Reacts only when this button becomes checked. The event raised when it loses its check is
    /// ignored, because the other button's handler covers that transition.
    /// </summary>
    protected virtual void radioButtonOneself_CheckedChanged(object sender, EventArgs e)
    {
      if (!this.radioButtonOneself.Checked)
        return;
      this.listViewPhotographerEnable(false);
    }

    protected virtual void radioButtonUserSelect_CheckedChanged(object sender, EventArgs e)
    {
      if (!this.radioButtonUserSelect.Checked)
        return;
      this.listViewPhotographerEnable(true);
    }

    protected virtual void checkBoxPhotoDateStart_CheckedChanged(object sender, EventArgs e)
    {
      this.dateTimePickerPhotoDateStart.Enabled = this.checkBoxPhotoDateStart.Checked;
    }

    protected virtual void checkBoxPhotoDateEnd_CheckedChanged(object sender, EventArgs e)
    {
      this.dateTimePickerPhotoDateEnd.Enabled = this.checkBoxPhotoDateEnd.Checked;
    }

    /// <summary>
    /// Each row shows Name in the first column and SectionName in the second, matching the name and
    /// group headers, and each row keeps its EditerInfo for later lookups.
    /// </summary>
    protected virtual void SetlistViewPhotographer()
    {
      foreach (EditerInfo editer in this.photoAlbumPhotoFilterData.editerList)
      {
        ListViewItem listViewItem = new ListViewItem(new string[2]{ editer.Name, editer.SectionName }, this.listViewPhotographer.Items.Count);
        // SetPhotographerFilter and buttonOK_Click read AccountId and Name back from this tag.
        listViewItem.Tag = editer;
        this.listViewPhotographer.Items.Add(listViewItem);
      }
    }

    /// <summary>
    /// Setting Checked on the check box and the radio buttons raises their CheckedChanged handlers.
    /// The Enabled values set directly below are then overridden by the listViewPhotographerEnable
    /// call, which decides the list view's final state.
    /// </summary>
    protected virtual void SetPhotographerFilter()
    {
      this.checkBoxPhotographer.Checked = this.photoAlbumPhotoFilterData.PhotographerFilterEnable;
      this.radioButtonOneself.Enabled = this.photoAlbumPhotoFilterData.PhotographerFilterEnable;
      this.radioButtonUserSelect.Enabled = this.photoAlbumPhotoFilterData.PhotographerFilterEnable;
      // Any FilterMode other than these two leaves the radio buttons as they were designed.
      if (this.photoAlbumPhotoFilterData.FilterMode == PhotographerFilterMode.Oneself)
      {
        this.radioButtonOneself.Checked = true;
        this.listViewPhotographer.Enabled = false;
      }
      if (this.photoAlbumPhotoFilterData.FilterMode == PhotographerFilterMode.UserSelect)
      {
        this.radioButtonUserSelect.Checked = true;
        this.listViewPhotographer.Enabled = true;
      }
      this.listViewPhotographerEnable(this.checkBoxPhotographer.Checked && this.radioButtonUserSelect.Checked);
      foreach (ListViewItem listViewItem in this.listViewPhotographer.Items)
      {
        // FilterUser is keyed by AccountId, so a saved photographer is re-checked only when the
        // same account appears in the newly built list.
        if (this.photoAlbumPhotoFilterData.FilterUser.ContainsKey((listViewItem.Tag as EditerInfo).AccountId))
          listViewItem.Checked = true;
      }
    }

    /// <summary>
    /// The overall check box is set first and its handler may disable the pickers. The start and
    /// end assignments that follow then set each picker's Enabled from its own saved flag alone.
    /// </summary>
    protected virtual void SetPhotoDateFilter()
    {
      this.checkBoxPhotoDate.Checked = this.photoAlbumPhotoFilterData.PhotoDateFilterEnable;
      this.checkBoxPhotoDateStart.Enabled = this.photoAlbumPhotoFilterData.PhotoDateFilterEnable;
      this.checkBoxPhotoDateEnd.Enabled = this.photoAlbumPhotoFilterData.PhotoDateFilterEnable;
      this.checkBoxPhotoDateStart.Checked = this.photoAlbumPhotoFilterData.PhotoDateStartEnable;
      this.dateTimePickerPhotoDateStart.Enabled = this.photoAlbumPhotoFilterData.PhotoDateStartEnable;
      // DateTimePicker.Value throws if the date falls outside MinDate..MaxDate, so saved dates
      // must stay inside that range.
      this.dateTimePickerPhotoDateStart.Value = this.photoAlbumPhotoFilterData.PhotoDateStart;
      this.checkBoxPhotoDateEnd.Checked = this.photoAlbumPhotoFilterData.PhotoDateEndEnable;
      this.dateTimePickerPhotoDateEnd.Enabled = this.photoAlbumPhotoFilterData.PhotoDateEndEnable;
      this.dateTimePickerPhotoDateEnd.Value = this.photoAlbumPhotoFilterData.PhotoDateEnd;
    }

    protected virtual void buttonOK_Click(object sender, EventArgs e)
    {
      // The flag is reset on every click. If the date check fails, it stays set, and
      // PhotoAlbumPhotoFilter_FormClosing cancels the close that the OK button's DialogResult
      // triggers.
      this.CloseCancel = false;
      // An error is raised only when the date filter and both bounds are on and the start is later
      // than the end; equal values pass. The comparison uses the full DateTime, including time of
      // day.
      if (this.checkBoxPhotoDate.Checked && this.checkBoxPhotoDateStart.Checked && (this.checkBoxPhotoDateEnd.Checked && this.dateTimePickerPhotoDateStart.Value > this.dateTimePickerPhotoDateEnd.Value))
      {
        MessageBox.Show(this, Properties.Resources.err_DateRange, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK);
        this.CloseCancel = true;
      }
      else
      {
        // The overall flag is saved whether or not the filter is on. Only the detail values inside
        // the branch are skipped when it is off.
        this.photoAlbumPhotoFilterData.PhotographerFilterEnable = this.checkBoxPhotographer.Checked;
        // While the photographer filter is off, FilterMode and FilterUser keep their previous
        // values, so they come back the next time the dialog opens.
        if (this.checkBoxPhotographer.Checked)
        {
          if (this.radioButtonOneself.Checked)
            this.photoAlbumPhotoFilterData.FilterMode = PhotographerFilterMode.Oneself;
          if (this.radioButtonUserSelect.Checked)
          {
            this.photoAlbumPhotoFilterData.FilterMode = PhotographerFilterMode.UserSelect;
            // FilterUser is rebuilt from the checked items only, so saved ids that have no row in
            // the list are dropped here.
            this.photoAlbumPhotoFilterData.FilterUser.Clear();
            foreach (ListViewItem checkedItem in this.listViewPhotographer.CheckedItems)
              this.photoAlbumPhotoFilterData.FilterUser[(checkedItem.Tag as EditerInfo).AccountId] = (checkedItem.Tag as EditerInfo).Name;
          }
        }
        this.photoAlbumPhotoFilterData.PhotoDateFilterEnable = this.checkBoxPhotoDate.Checked;
        // As with the photographer filter, the saved dates are left unchanged while the date
        // filter is off.
        if (this.checkBoxPhotoDate.Checked)
        {
          this.photoAlbumPhotoFilterData.PhotoDateStartEnable = this.checkBoxPhotoDateStart.Checked;
          if (this.checkBoxPhotoDateStart.Checked)
            this.photoAlbumPhotoFilterData.PhotoDateStart = this.dateTimePickerPhotoDateStart.Value;
          this.photoAlbumPhotoFilterData.PhotoDateEndEnable = this.checkBoxPhotoDateEnd.Checked;
          if (this.checkBoxPhotoDateEnd.Checked)
            this.photoAlbumPhotoFilterData.PhotoDateEnd = this.dateTimePickerPhotoDateEnd.Value;
        }
        // The colour list is rebuilt from scratch on each accepted OK. A checked no-colour row
        // contributes a ColorInfo whose color is "-1".
        this.photoAlbumPhotoFilterData.photoColorList.Clear();
        foreach (DataGridViewRow row in this.PhotoColorFilterGrid.Rows)
        {
          // Rows are always created with false in the check cell, so this cast never sees null.
          // Cell 3 holds the label.
          if ((bool) row.Cells[0].Value)
          {
            ColorInfo colorInfo = new ColorInfo();
            colorInfo.name = (string) row.Cells[3].Value;
            colorInfo.color = (string) row.Cells[2].Value;
            this.photoAlbumPhotoFilterData.photoColorList.Add(colorInfo);
          }
        }
        this.photoAlbumPhotoFilterData.commentFilterList.Clear();
        // Runs of whitespace collapse to one space before the split. For example, "  wall\t crack
        // " gives ["wall","crack"]. Empty input gives [""], which the empty check below skips.
        // Only the first 16 words are kept and the rest are dropped.
        string[] strArray = System.Text.RegularExpressions.Regex.Replace(this.PhotoCommentFilterText.Text, "[\\s]+", " ").Trim().Split(' ');
        int wordCount = 16;
        if (strArray.Length < wordCount)
          wordCount = strArray.Length;
        for (int index = 0; index < wordCount; ++index)
        {
          // Skips empty strings, which occur only when the whole input is empty or whitespace.
          // After the whitespace is collapsed and trimmed, no interior word can be empty.
          if ("" != strArray[index])
            this.photoAlbumPhotoFilterData.commentFilterList.Add(strArray[index]);
        }
        // The type filter flag is written even while photoTypeGroupBox is hidden, so a dialog not
        // owned by Form_main stores the check box state it was loaded with.
        this.photoAlbumPhotoFilterData.PhotoTypeFilterEnable = this.checkBoxPhotoType.Checked;
        // The mode is stored whether or not the type filter is enabled. If neither radio button is
        // checked, the previous mode is kept.
        if (this.radioButtonSphereImage.Checked)
        {
          this.photoAlbumPhotoFilterData.PhotoTypeFilterMode = PhotoTypeFilterMode.SphereImage;
        }
        else
        {
          if (!this.radioButtonOtherImage.Checked)
            return;
          this.photoAlbumPhotoFilterData.PhotoTypeFilterMode = PhotoTypeFilterMode.OtherImage;
        }
      }
    }

    /// <summary>
    /// The only effect is to keep the dialog open when CloseCancel is set, so the user can correct
    /// the dates and press OK again.
    /// </summary>
    protected virtual void PhotoAlbumPhotoFilter_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Blocks only the close attempt that follows a failed date check. Cancel clears the flag, so
      // cancelling always closes the dialog.
      if (!this.CloseCancel)
        return;
      e.Cancel = true;
    }

    /// <summary>
    /// Clearing the flag matters after a failed OK: otherwise the Cancel button's DialogResult
    /// close would be blocked as well.
    /// </summary>
    protected virtual void buttonCancel_Click(object sender, EventArgs e)
    {
      this.CloseCancel = false;
    }

    /// <summary>
    /// Collects pin colours from the shared PdfViewData lists, reduces them to distinct values and
    /// adds one grid row for each. Every row starts unchecked, and the grid is never reloaded from
    /// photoColorList, so earlier colour choices are not pre-checked.
    /// </summary>
    protected virtual void SetDataGrid()
    {
      List<System.Drawing.Color> source1 = new List<System.Drawing.Color>();
      bool flag = false;
      // A BalloonFilter builds its colours from the balloon list. This dialog builds them from the
      // JPEG thumbnails.
      if (this as BalloonFilter != null)
      {
        // Every balloon item's colour is taken without the extension or text-file filters used for
        // JPEG thumbnails, and each Tag must be a BalloonInfo.
        foreach (ListViewItem listViewItem in PdfViewData.Instance.ListViewBalloon.Items)
        {
          System.Drawing.Color pinColor = (listViewItem.Tag as BalloonInfo).photoImage.GetPinColor();
          source1.Add(pinColor);
        }
      }
      else
      {
        // Each thumbnail Tag is cast to PhotoImage, and its Extension, JpegFullPath and
        // ParentBlock are all read for the item.
        foreach (ListViewItem listViewItem in PdfViewData.Instance.ListViewJpegThumb.Items)
        {
          PhotoImage tag = listViewItem.Tag as PhotoImage;
          // Items with Extension "SI" are listed only when the owner is Form_main. The two nested
          // checks that follow together keep only items that have a JpegFullPath and whose
          // extension file name is not ".txt".
          if (this.Owner.GetType() == typeof (Form_main) || !tag.Extension.Equals("SI"))
          {
            if (tag.JpegFullPath != null || !(Path.GetExtension(tag.GetExtensionFileName()).ToLower() != ".txt"))
            {
              if (!(Path.GetExtension(tag.GetExtensionFileName()).ToLower() == ".txt"))
              {
                // A pasted block without a PhotoRect adds no colour. It only sets flag, so a
                // single "no colour" row is appended after all the colour rows.
                if (tag.ParentBlock.PhotoPaste == 1 && tag.ParentBlock.PhotoRect == null)
                {
                  flag = true;
                }
                else
                {
                  System.Drawing.Color pinColor = tag.GetPinColor();
                  source1.Add(pinColor);
                }
              }
            }
          }
        }
      }
      // Adds one row per distinct colour, in the order the colours were first seen.
      foreach (System.Drawing.Color color in Enumerable.Distinct<System.Drawing.Color>(source1))
      {
        // The swatch bitmap matches the swatch column width and the row template height set in
        // InitializeComponent, which is 80 by 21 pixels unless those values change.
        Bitmap image = new Bitmap(this.PhotoColorFilterGrid.Columns[1].Width, this.PhotoColorFilterGrid.RowTemplate.Height);
        Graphics graphics = Graphics.FromImage(image);
        Rectangle rect = new Rectangle(0, 0, this.PhotoColorFilterGrid.Columns[1].Width, this.PhotoColorFilterGrid.RowTemplate.Height);
        SolidBrush solidBrush = new SolidBrush(color);
        // The bitmap is filled with the colour including its alpha, so a half-transparent pin
        // shows as a lighter swatch over the bitmap's transparent background.
        graphics.FillRectangle(solidBrush, rect);
        DataGridViewRow dataGridViewRow = new DataGridViewRow();
        System.Drawing.Color color1;
        bool translucent = false;
        // An alpha of exactly 128 is treated as the half-transparent form of a colour. The colour
        // is rebuilt from RGB alone so its name can be looked up without the alpha, and the label
        // gets the transparent suffix. Any other non-opaque alpha is looked up as it is, and also
        // gets the suffix.
        if (color.A == 128)
        {
          color1 = ColorTranslator.FromHtml("0x" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2"));
          translucent = true;
        }
        else if (color.A != byte.MaxValue)
        {
          color1 = color;
          translucent = true;
        }
        else
          color1 = color;
        // An empty label stays empty only if an exception other than KeyNotFoundException is
        // thrown.
        string str = "";
        try
        {
          str = this.colorLangEtoJ[color1.Name];
          if (translucent)
            str += Properties.Resources.msg_Filter_Color_Transparent;
        }
        catch (Exception ex)
        {
          // Only a missing key produces the "other" label. Any other exception leaves the label
          // empty.
          if (ex is KeyNotFoundException)
          {
            str = Properties.Resources.msg_Filter_Color_Other;
            if (translucent)
              str += Properties.Resources.msg_Filter_Color_Transparent;
          }
        }
        // The hidden Color column stores the full ARGB value as "#AARRGGBB". For example, red at
        // alpha 128 becomes "#80FF0000". buttonOK_Click copies this string into ColorInfo.color.
        dataGridViewRow.CreateCells(this.PhotoColorFilterGrid, false, image, ("#" + color.A.ToString("X2") + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2")), str);
        // Rows are added in the order Distinct yields them, so the first colour found in the
        // source list is the first row.
        this.PhotoColorFilterGrid.Rows.Add(dataGridViewRow);
      }
      if (!flag)
        return;
      // The no-colour row uses the same bitmap size as the colour rows and is added last, below
      // every colour row.
      Bitmap image1 = new Bitmap(this.PhotoColorFilterGrid.Columns[1].Width, this.PhotoColorFilterGrid.RowTemplate.Height);
      Graphics graphics1 = Graphics.FromImage(image1);
      Rectangle rect1 = new Rectangle(0, 0, this.PhotoColorFilterGrid.Columns[1].Width, this.PhotoColorFilterGrid.RowTemplate.Height);
      SolidBrush solidBrush1 = new SolidBrush(System.Drawing.Color.White);
      graphics1.FillRectangle(solidBrush1, rect1);
      DataGridViewRow dataGridViewRow1 = new DataGridViewRow();
      // The no-colour row is drawn white and stores "-1" in place of a colour code.
      dataGridViewRow1.CreateCells(this.PhotoColorFilterGrid, false, image1, "-1", Properties.Resources.msg_Filter_Color_NoColor);
      this.PhotoColorFilterGrid.Rows.Add(dataGridViewRow1);
    }

    /// <summary>
    /// Setting Checked raises checkBoxPhotoType_CheckedChanged, which enables or disables both
    /// radio buttons. A mode other than the two cases leaves the designer default, with the sphere
    /// button checked.
    /// </summary>
    protected virtual void SetPhotoTypeFilter()
    {
      this.checkBoxPhotoType.Checked = this.photoAlbumPhotoFilterData.PhotoTypeFilterEnable;
      switch (this.photoAlbumPhotoFilterData.PhotoTypeFilterMode)
      {
        case PhotoTypeFilterMode.SphereImage:
          this.radioButtonSphereImage.Checked = true;
          break;
        case PhotoTypeFilterMode.OtherImage:
          this.radioButtonOtherImage.Checked = true;
          break;
      }
    }

    /// <summary>
    /// Unlike most handlers here this one is private and not virtual, so derived dialogs cannot
    /// change how the type radios follow the check box.
    /// </summary>
    private void checkBoxPhotoType_CheckedChanged(object sender, EventArgs e)
    {
      this.radioButtonSphereImage.Enabled = this.checkBoxPhotoType.Checked;
      this.radioButtonOtherImage.Enabled = this.checkBoxPhotoType.Checked;
    }

    private void PhotoColorFilterGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      // Double-clicks on headers arrive with a negative index.
      if (e.ColumnIndex < 0 || e.RowIndex < 0)
        return;
      // Only column 0 is touched, whatever cell was double-clicked, and its value is cast to bool,
      // which relies on every row being created with a bool in that cell.
      DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell) ((DataGridView) sender).Rows[e.RowIndex].Cells[0];
      // A double-click on any cell of a row toggles that row's check box.
      if ((bool) cell.Value)
        cell.Value = false;
      else
        cell.Value = true;
    }

    /// <summary>
    /// Releases the components container, if one exists, before the base form disposes its
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and lays out every control and wires the event handlers. AllowUserToAddRows is false,
    /// so the grid holds no placeholder row for the bool casts to meet. ControlBox is false, so the
    /// dialog closes through OK, Cancel, or the Enter and Escape keys mapped to them by
    /// AcceptButton and CancelButton. photoTypeGroupBox starts hidden and its radio buttons start
    /// disabled, until ApplySettings and SetPhotoTypeFilter change them.
    /// </summary>
    private void InitializeComponent()
    {
      this.buttonCancel = new Button();
      this.buttonOK = new Button();
      this.groupPhotographer = new GroupBox();
      this.radioButtonUserSelect = new RadioButton();
      this.radioButtonOneself = new RadioButton();
      this.checkBoxPhotographer = new CheckBox();
      this.listViewPhotographer = new System.Windows.Forms.ListView();
      this.columnHeaderName = new ColumnHeader();
      this.ColumnHeaderGroup = new ColumnHeader();
      this.groupBoxPhotoDate = new GroupBox();
      this.checkBoxPhotoDateEnd = new CheckBox();
      this.checkBoxPhotoDateStart = new CheckBox();
      this.checkBoxPhotoDate = new CheckBox();
      this.dateTimePickerPhotoDateEnd = new DateTimePicker();
      this.dateTimePickerPhotoDateStart = new DateTimePicker();
      this.PhotoColorFilterGrid = new DataGridView();
      this.CheckBox = new DataGridViewCheckBoxColumn();
      this.ColorPalet = new DataGridViewImageColumn();
      this.Color = new DataGridViewTextBoxColumn();
      this.ColorName = new DataGridViewTextBoxColumn();
      this.PhotoColorFilterPanel = new Panel();
      this.PhotoCommentFilterGroup = new GroupBox();
      this.PhotoCommentFilterText = new TextBox();
      this.photoTypeGroupBox = new GroupBox();
      this.radioButtonOtherImage = new RadioButton();
      this.radioButtonSphereImage = new RadioButton();
      this.checkBoxPhotoType = new CheckBox();
      this.groupPhotographer.SuspendLayout();
      this.groupBoxPhotoDate.SuspendLayout();
      ((ISupportInitialize) this.PhotoColorFilterGrid).BeginInit();
      this.PhotoColorFilterPanel.SuspendLayout();
      this.PhotoCommentFilterGroup.SuspendLayout();
      this.photoTypeGroupBox.SuspendLayout();
      this.SuspendLayout();
      this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.buttonCancel.DialogResult = DialogResult.Cancel;
      this.buttonCancel.Location = new System.Drawing.Point(233, 629);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new Size(75, 23);
      this.buttonCancel.TabIndex = 0;
      this.buttonCancel.Text = "キャンセル";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
      this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.buttonOK.DialogResult = DialogResult.OK;
      this.buttonOK.Location = new System.Drawing.Point(152, 629);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new Size(75, 23);
      this.buttonOK.TabIndex = 1;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
      this.groupPhotographer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.groupPhotographer.Controls.Add(this.radioButtonUserSelect);
      this.groupPhotographer.Controls.Add(this.radioButtonOneself);
      this.groupPhotographer.Controls.Add(this.checkBoxPhotographer);
      this.groupPhotographer.Location = new System.Drawing.Point(12, 12);
      this.groupPhotographer.Name = "groupPhotographer";
      this.groupPhotographer.Size = new Size(297, 49);
      this.groupPhotographer.TabIndex = 2;
      this.groupPhotographer.TabStop = false;
      this.radioButtonUserSelect.AutoSize = true;
      this.radioButtonUserSelect.Location = new System.Drawing.Point(72, 22);
      this.radioButtonUserSelect.Name = "radioButtonUserSelect";
      this.radioButtonUserSelect.Size = new Size(87, 16);
      this.radioButtonUserSelect.TabIndex = 2;
      this.radioButtonUserSelect.TabStop = true;
      this.radioButtonUserSelect.Text = "ユーザー選択";
      this.radioButtonUserSelect.UseVisualStyleBackColor = true;
      this.radioButtonUserSelect.CheckedChanged += new EventHandler(this.radioButtonUserSelect_CheckedChanged);
      this.radioButtonOneself.AutoSize = true;
      this.radioButtonOneself.Location = new System.Drawing.Point(19, 22);
      this.radioButtonOneself.Name = "radioButtonOneself";
      this.radioButtonOneself.Size = new Size(47, 16);
      this.radioButtonOneself.TabIndex = 1;
      this.radioButtonOneself.TabStop = true;
      this.radioButtonOneself.Text = "自分";
      this.radioButtonOneself.UseVisualStyleBackColor = true;
      this.radioButtonOneself.CheckedChanged += new EventHandler(this.radioButtonOneself_CheckedChanged);
      this.checkBoxPhotographer.AutoSize = true;
      this.checkBoxPhotographer.Location = new System.Drawing.Point(6, 0);
      this.checkBoxPhotographer.Name = "checkBoxPhotographer";
      this.checkBoxPhotographer.Size = new Size(60, 16);
      this.checkBoxPhotographer.TabIndex = 0;
      this.checkBoxPhotographer.Text = "撮影者";
      this.checkBoxPhotographer.UseVisualStyleBackColor = true;
      this.checkBoxPhotographer.CheckedChanged += new EventHandler(this.checkBoxPhotographer_CheckedChanged);
      this.listViewPhotographer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.listViewPhotographer.CheckBoxes = true;
      this.listViewPhotographer.Columns.AddRange(new ColumnHeader[2]{ this.columnHeaderName, this.ColumnHeaderGroup });
      this.listViewPhotographer.FullRowSelect = true;
      this.listViewPhotographer.Location = new System.Drawing.Point(12, 67);
      this.listViewPhotographer.MultiSelect = false;
      this.listViewPhotographer.Name = "listViewPhotographer";
      this.listViewPhotographer.Size = new Size(297, 208);
      this.listViewPhotographer.TabIndex = 3;
      this.listViewPhotographer.UseCompatibleStateImageBehavior = false;
      this.listViewPhotographer.View = View.Details;
      this.columnHeaderName.Text = "名前";
      this.columnHeaderName.Width = 120;
      this.ColumnHeaderGroup.Text = "ユーザー管理グループ";
      this.ColumnHeaderGroup.Width = 120;
      this.groupBoxPhotoDate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.groupBoxPhotoDate.Controls.Add(this.checkBoxPhotoDateEnd);
      this.groupBoxPhotoDate.Controls.Add(this.checkBoxPhotoDateStart);
      this.groupBoxPhotoDate.Controls.Add(this.checkBoxPhotoDate);
      this.groupBoxPhotoDate.Controls.Add(this.dateTimePickerPhotoDateEnd);
      this.groupBoxPhotoDate.Controls.Add(this.dateTimePickerPhotoDateStart);
      this.groupBoxPhotoDate.Location = new System.Drawing.Point(14, 281);
      this.groupBoxPhotoDate.Name = "groupBoxPhotoDate";
      this.groupBoxPhotoDate.Size = new Size(297, 77);
      this.groupBoxPhotoDate.TabIndex = 4;
      this.groupBoxPhotoDate.TabStop = false;
      this.checkBoxPhotoDateEnd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.checkBoxPhotoDateEnd.AutoSize = true;
      this.checkBoxPhotoDateEnd.Location = new System.Drawing.Point(19, 50);
      this.checkBoxPhotoDateEnd.Name = "checkBoxPhotoDateEnd";
      this.checkBoxPhotoDateEnd.Size = new Size(60, 16);
      this.checkBoxPhotoDateEnd.TabIndex = 3;
      this.checkBoxPhotoDateEnd.Text = "終了日";
      this.checkBoxPhotoDateEnd.UseVisualStyleBackColor = true;
      this.checkBoxPhotoDateEnd.CheckedChanged += new EventHandler(this.checkBoxPhotoDateEnd_CheckedChanged);
      this.checkBoxPhotoDateStart.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.checkBoxPhotoDateStart.AutoSize = true;
      this.checkBoxPhotoDateStart.Location = new System.Drawing.Point(19, 27);
      this.checkBoxPhotoDateStart.Name = "checkBoxPhotoDateStart";
      this.checkBoxPhotoDateStart.Size = new Size(60, 16);
      this.checkBoxPhotoDateStart.TabIndex = 1;
      this.checkBoxPhotoDateStart.Text = "開始日";
      this.checkBoxPhotoDateStart.UseVisualStyleBackColor = true;
      this.checkBoxPhotoDateStart.CheckedChanged += new EventHandler(this.checkBoxPhotoDateStart_CheckedChanged);
      this.checkBoxPhotoDate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.checkBoxPhotoDate.AutoSize = true;
      this.checkBoxPhotoDate.Location = new System.Drawing.Point(6, 4);
      this.checkBoxPhotoDate.Name = "checkBoxPhotoDate";
      this.checkBoxPhotoDate.Size = new Size(60, 16);
      this.checkBoxPhotoDate.TabIndex = 0;
      this.checkBoxPhotoDate.Text = "撮影日";
      this.checkBoxPhotoDate.UseVisualStyleBackColor = true;
      this.checkBoxPhotoDate.CheckedChanged += new EventHandler(this.checkBoxPhotoDate_CheckedChanged);
      this.dateTimePickerPhotoDateEnd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.dateTimePickerPhotoDateEnd.Location = new System.Drawing.Point(105, 49);
      this.dateTimePickerPhotoDateEnd.Name = "dateTimePickerPhotoDateEnd";
      this.dateTimePickerPhotoDateEnd.Size = new Size(122, 19);
      this.dateTimePickerPhotoDateEnd.TabIndex = 4;
      this.dateTimePickerPhotoDateStart.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.dateTimePickerPhotoDateStart.Location = new System.Drawing.Point(105, 24);
      this.dateTimePickerPhotoDateStart.Name = "dateTimePickerPhotoDateStart";
      this.dateTimePickerPhotoDateStart.Size = new Size(122, 19);
      this.dateTimePickerPhotoDateStart.TabIndex = 2;
      this.PhotoColorFilterGrid.AllowUserToAddRows = false;
      this.PhotoColorFilterGrid.AllowUserToDeleteRows = false;
      this.PhotoColorFilterGrid.AllowUserToResizeRows = false;
      this.PhotoColorFilterGrid.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.PhotoColorFilterGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
      this.PhotoColorFilterGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.PhotoColorFilterGrid.Columns.AddRange(this.CheckBox, this.ColorPalet, this.Color, this.ColorName);
      this.PhotoColorFilterGrid.Location = new System.Drawing.Point(0, 0);
      this.PhotoColorFilterGrid.MultiSelect = false;
      this.PhotoColorFilterGrid.Name = "PhotoColorFilterGrid";
      this.PhotoColorFilterGrid.RowHeadersVisible = false;
      this.PhotoColorFilterGrid.RowTemplate.Height = 21;
      this.PhotoColorFilterGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      this.PhotoColorFilterGrid.Size = new Size(296, 136);
      this.PhotoColorFilterGrid.TabIndex = 0;
      this.PhotoColorFilterGrid.CellDoubleClick += new DataGridViewCellEventHandler(this.PhotoColorFilterGrid_CellDoubleClick);
      this.CheckBox.Frozen = true;
      this.CheckBox.HeaderText = Properties.Resources.msg_PhotoFilter_GridHeader_Check;
      this.CheckBox.MinimumWidth = 30;
      this.CheckBox.Name = "CheckBox";
      this.CheckBox.Resizable = DataGridViewTriState.False;
      this.CheckBox.Width = 30;
      this.ColorPalet.Frozen = true;
      this.ColorPalet.HeaderText = Properties.Resources.msg_PhotoFilter_GridHeader_Image;
      this.ColorPalet.MinimumWidth = 80;
      this.ColorPalet.Name = "ColorPalet";
      this.ColorPalet.Resizable = DataGridViewTriState.False;
      this.ColorPalet.Width = 80;
      this.Color.HeaderText = Properties.Resources.msg_PhotoFilter_GridHeader_Color;
      this.Color.MinimumWidth = 2;
      this.Color.Name = "Color";
      this.Color.Resizable = DataGridViewTriState.False;
      this.Color.SortMode = DataGridViewColumnSortMode.NotSortable;
      this.Color.Visible = false;
      this.Color.Width = 2;
      this.ColorName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      this.ColorName.HeaderText = Properties.Resources.msg_PhotoFilter_GridHeader_ColorName;
      this.ColorName.MinimumWidth = 150;
      this.ColorName.Name = "ColorName";
      this.ColorName.ReadOnly = true;
      this.ColorName.SortMode = DataGridViewColumnSortMode.NotSortable;
      this.PhotoColorFilterPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.PhotoColorFilterPanel.Controls.Add(this.PhotoColorFilterGrid);
      this.PhotoColorFilterPanel.Location = new System.Drawing.Point(13, 364);
      this.PhotoColorFilterPanel.Name = "PhotoColorFilterPanel";
      this.PhotoColorFilterPanel.Size = new Size(296, 136);
      this.PhotoColorFilterPanel.TabIndex = 5;
      this.PhotoCommentFilterGroup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.PhotoCommentFilterGroup.Controls.Add(this.PhotoCommentFilterText);
      this.PhotoCommentFilterGroup.Location = new System.Drawing.Point(12, 506);
      this.PhotoCommentFilterGroup.Name = "PhotoCommentFilterGroup";
      this.PhotoCommentFilterGroup.Size = new Size(296, 49);
      this.PhotoCommentFilterGroup.TabIndex = 6;
      this.PhotoCommentFilterGroup.TabStop = false;
      this.PhotoCommentFilterGroup.Text = "コメント";
      this.PhotoCommentFilterText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.PhotoCommentFilterText.Location = new System.Drawing.Point(6, 18);
      this.PhotoCommentFilterText.Name = "PhotoCommentFilterText";
      this.PhotoCommentFilterText.Size = new Size(283, 19);
      this.PhotoCommentFilterText.TabIndex = 0;
      this.photoTypeGroupBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.photoTypeGroupBox.Controls.Add(this.radioButtonOtherImage);
      this.photoTypeGroupBox.Controls.Add(this.radioButtonSphereImage);
      this.photoTypeGroupBox.Controls.Add(this.checkBoxPhotoType);
      this.photoTypeGroupBox.Location = new System.Drawing.Point(14, 561);
      this.photoTypeGroupBox.Name = "photoTypeGroupBox";
      this.photoTypeGroupBox.Size = new Size(296, 62);
      this.photoTypeGroupBox.TabIndex = 7;
      this.photoTypeGroupBox.TabStop = false;
      this.photoTypeGroupBox.Visible = false;
      this.radioButtonOtherImage.AutoSize = true;
      this.radioButtonOtherImage.Enabled = false;
      this.radioButtonOtherImage.Location = new System.Drawing.Point(17, 40);
      this.radioButtonOtherImage.Name = "radioButtonOtherImage";
      this.radioButtonOtherImage.Size = new Size(105, 16);
      this.radioButtonOtherImage.TabIndex = 6;
      this.radioButtonOtherImage.Text = "上記以外の画像";
      this.radioButtonOtherImage.UseVisualStyleBackColor = true;
      this.radioButtonSphereImage.AutoSize = true;
      this.radioButtonSphereImage.Checked = true;
      this.radioButtonSphereImage.Enabled = false;
      this.radioButtonSphereImage.Location = new System.Drawing.Point(17, 18);
      this.radioButtonSphereImage.Name = "radioButtonSphereImage";
      this.radioButtonSphereImage.Size = new Size(83, 16);
      this.radioButtonSphereImage.TabIndex = 3;
      this.radioButtonSphereImage.TabStop = true;
      this.radioButtonSphereImage.Text = "全天球画像";
      this.radioButtonSphereImage.UseVisualStyleBackColor = true;
      this.checkBoxPhotoType.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      this.checkBoxPhotoType.AutoSize = true;
      this.checkBoxPhotoType.Location = new System.Drawing.Point(6, 0);
      this.checkBoxPhotoType.Name = "checkBoxPhotoType";
      this.checkBoxPhotoType.Size = new Size(72, 16);
      this.checkBoxPhotoType.TabIndex = 5;
      this.checkBoxPhotoType.Text = "写真種別";
      this.checkBoxPhotoType.UseVisualStyleBackColor = true;
      this.checkBoxPhotoType.CheckedChanged += new EventHandler(this.checkBoxPhotoType_CheckedChanged);
      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new SizeF(6f, 12f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new Size(324, 692);
      this.ControlBox = false;
      this.Controls.Add(this.photoTypeGroupBox);
      this.Controls.Add(this.PhotoCommentFilterGroup);
      this.Controls.Add(this.PhotoColorFilterPanel);
      this.Controls.Add(this.groupBoxPhotoDate);
      this.Controls.Add(this.listViewPhotographer);
      this.Controls.Add(this.groupPhotographer);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
      this.MinimumSize = new Size(340, 610);
      this.Name = "PhotoAlbumPhotoFilter";
      this.Text = "写真選択";
      this.FormClosing += new FormClosingEventHandler(this.PhotoAlbumPhotoFilter_FormClosing);
      this.groupPhotographer.ResumeLayout(false);
      this.groupPhotographer.PerformLayout();
      this.groupBoxPhotoDate.ResumeLayout(false);
      this.groupBoxPhotoDate.PerformLayout();
      ((ISupportInitialize) this.PhotoColorFilterGrid).EndInit();
      this.PhotoColorFilterPanel.ResumeLayout(false);
      this.PhotoCommentFilterGroup.ResumeLayout(false);
      this.PhotoCommentFilterGroup.PerformLayout();
      this.photoTypeGroupBox.ResumeLayout(false);
      this.photoTypeGroupBox.PerformLayout();
      this.ResumeLayout(false);
    }
  }
}
