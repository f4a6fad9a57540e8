using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelvoZo;

namespace DalroVik.fol_preview
{
    /// <summary>
    /// 写真を、写真上の書き込みと一緒に表示する
    /// </summary>
    public class FormJpegViewr : Form
    {
        private PreView preView = new PreView();
        private string folderName;
        private string orgFileName;
        private string jpegFile;

        /// <param name="folderName">書類のフォルダ名(タイトル表示用)</param>
        /// <param name="orgFileName">書類のファイル名(タイトル表示用)</param>
        public FormJpegViewr(string folderName, string orgFileName)
        {
            this.folderName = folderName;
            this.orgFileName = orgFileName;
            Text = DalroVik.Properties.Resources.ApplicationTitle;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Size = new System.Drawing.Size(800, 600);

            preView.Dock = DockStyle.Fill;
            preView.PdfLayout = PreView.LayoutType.ScreenFit;
            // 図面の書き込みではなく、写真の書き込みを描く
            preView.ExtendViewFlag = false;
            preView.Pan = true;
            // PreView draws nothing until it is switched on
            preView.ViewOn = true;
            // 写真上の書き込みはここでは編集しないので、クリックしても何もしない
            preView.PhotoRectClick += (s, e) => { };
            preView.BalloonRectClick += (s, e) => { };
            preView.FirstPinRectClick += (s, e) => { };
            preView.MojiRectClick += (s, e) => { };
            preView.MemoLineLineClick += (s, e) => { };
            preView.MemoLineArrowClick += (s, e) => { };
            preView.MemoShapeSquareClick += (s, e) => { };
            Controls.Add(preView);
            Shown += (s, e) => ShowPhoto();
            preView.Resize += (s, e) => ShowPhoto();
        }

        /// <summary>
        /// ピンの写真(先頭)を、写真フォルダから読み込む
        /// </summary>
        public void LoadJpeg(string jpegFolder, PhotoInfo photoInfo)
        {
            PhotoImage photo = photoInfo.PhotoImageList.Keys.FirstOrDefault();
            if (photo == null)
            {
                return;
            }
            string path = photo.JpegFullPath;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                path = Path.Combine(jpegFolder, photo.GetExtensionFileName());
            }
            SetPhoto(photo, path);
        }

        /// <summary>
        /// ダウンロード済みの写真を読み込む
        /// </summary>
        public void LoadJpeg(PhotoImage photo)
        {
            if (photo != null)
            {
                SetPhoto(photo, photo.JpegFullPath);
            }
        }

        private void SetPhoto(PhotoImage photo, string path)
        {
            jpegFile = path;
            preView.Photo = photo;
            preView.JpegXmlViewFlag = photo.BlockList.Count > 0;

            string title = photo.Title + " (" + photo.GetFlagNo() + ")";
            if (!string.IsNullOrEmpty(orgFileName))
            {
                title = (string.IsNullOrEmpty(folderName) ? "" : folderName + " / ") + orgFileName + " - " + title;
            }
            Text = title;
        }

        private void ShowPhoto()
        {
            if (!Visible || string.IsNullOrEmpty(jpegFile) || preView.ClientSize.Width == 0 || preView.ClientSize.Height == 0)
            {
                return;
            }
            preView.LoatJpeg(jpegFile);
            preView.PdfRasterLoaded = File.Exists(jpegFile);
            preView.ReDraw();
        }
    }
}
