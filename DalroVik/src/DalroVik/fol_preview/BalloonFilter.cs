/*
 * Reuses the inherited photo filter dialog with its own layout and captions, and keeps its window
 * bounds in the BalloonFilterBounds setting. The constructor runs the layout code, then swaps the
 * designer captions for resource strings. ApplySettings restores the saved bounds, and
 * SaveSettings writes the current bounds and saves them at once.
 */
namespace DalroVik.fol_preview
{
    using global::PhotoAlbum;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing;
    using Properties;
    /// <summary>
    /// Balloon variant of the photo filter dialog. It keeps its window bounds in its own setting.
    /// </summary>
    public class BalloonFilter : PhotoAlbumPhotoFilter
    {
        private IContainer components;

        public BalloonFilter()
        {
            this.InitializeComponent();
            // This must follow InitializeComponent, which sets the designer captions that these
            // resource strings replace.
            this.checkBoxPhotographer.Text = Resources.Author;
            this.checkBoxPhotoDate.Text = Resources.CreatedDate;
            this.Text = Resources.speechBubbleChoise;
            this.PhotoCommentFilterGroup.Text = Resources.msg_Comment;
        }

        protected override void ApplySettings()
        {
            // Taken before Bounds changes, because it is the only record of the position to fall
            // back to.
            System.Drawing.Point location = Location;
            Bounds = Settings.Default.BalloonFilterBounds;
            WindowState = FormWindowState.Normal;
            // If the saved bounds miss the working area, only the position goes back. The saved
            // size is kept.
            if (!Screen.GetWorkingArea(this).IntersectsWith(Bounds))
            {
                Location = location;
            }
        }

        protected override void SaveSettings()
        {
            Settings.Default.BalloonFilterBounds = Bounds;
            Settings.Default.Save();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only moves and resizes inherited controls and sets captions; nothing is added to
        /// components, so Dispose passes only to the base.
        /// </summary>
        private void InitializeComponent()
        {
            groupPhotographer.SuspendLayout();
            groupBoxPhotoDate.SuspendLayout();
            SuspendLayout();
            buttonCancel.Location = new System.Drawing.Point(237, 514);
            buttonOK.Location = new System.Drawing.Point(156, 514);
            checkBoxPhotographer.Text = "作成者";
            listViewPhotographer.Location = new System.Drawing.Point(13, 67);
            listViewPhotographer.MinimumSize = new System.Drawing.Size(0, 138);
            listViewPhotographer.Size = new System.Drawing.Size(299, 158);
            groupBoxPhotoDate.Location = new System.Drawing.Point(13, 231);
            checkBoxPhotoDate.Text = "作成日";
            PhotoColorFilterPanel.Location = new System.Drawing.Point(13, 315);
            PhotoCommentFilterGroup.Location = new System.Drawing.Point(12, 457);
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            ClientSize = new System.Drawing.Size(324, 551);
            MinimumSize = new System.Drawing.Size(340, 590);
            Name = "BalloonFilter";
            Text = "吹き出し選択";
            groupPhotographer.ResumeLayout(false);
            groupPhotographer.PerformLayout();
            groupBoxPhotoDate.ResumeLayout(false);
            groupBoxPhotoDate.PerformLayout();
            ResumeLayout(false);
        }
    }
}
