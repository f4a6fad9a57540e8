/*
 * Renders sheets into page images and builds a photo list in view order for a photo album preview.
 * CreateFormatImage fills photoAlbumImageTable with one bitmap per page, cover pages first and
 * report pages after them. CreatePhotoData reads the application's thumbnail ListView and fills
 * photoTable, ordering it by a saved PhotoSortResult.txt when that file lists exactly the current
 * photos. A thumbnail is added to photoImageList for each row, so a row's ImageIndex matches its
 * image's position in the list. SetPhotoAlbumObj and SetCoverObj store layout objects, and the
 * matching getters hand out clones. IndexSortComparer orders ListViewItems by their current Index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PhotoAlbum;
using BelvoZo;
using TCWebAPI;
using System.Data;
using System.Drawing;
using DalroVik.Properties;
using System.Windows.Forms;

namespace DalroVik.fol_preview
{
    public class IndexSortComparer : System.Collections.IComparer
    {
        /// <summary>
        /// Orders two ListViewItems by their current Index, so sorting with it keeps the items in
        /// their present order; the casts throw if either argument is not a ListViewItem.
        /// </summary>
        public int Compare(object x, object y)
        {
            ListViewItem itemA = (ListViewItem)x;
            ListViewItem itemB = (ListViewItem)y;
            if (itemA.Index < itemB.Index)
            {
                return -1;
            }
            else if (itemA.Index > itemB.Index)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

    public class PhotoAlbumOutputData : IDisposable
    {
        #region IDisposable

        private bool disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs once; the second and later calls return at once. Only the explicit Dispose path
        /// frees photoImageList, while the finalizer path passes false and leaves managed objects
        /// alone.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {

            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                if (photoImageList != null)
                {
                    photoImageList.Dispose();
                }
            }

            disposed = true;
        }

        #endregion

        /// <summary>
        /// Page images keyed by page number; CreateFormatImage fills it and
        /// ClearPhotoAlbumImageTable disposes and clears it.
        /// </summary>
        public DataTable photoAlbumImageTable = new DataTable(photoAlbumAddImageTableName);
        public const string PhotoAlbumImageTablePageNo = "PageNo";
        public const string PhotoAlbumImageTableImage = "Image";
        protected const string photoAlbumAddImageTableName = "image";

        /// <summary>
        /// One row per photo shown in the album view, keyed by UniqueKey and built by
        /// CreatePhotoData.
        /// </summary>
        public DataTable photoTable = new DataTable(photoTableName);
        public const string photoTableNamePlace = "Place";
        public const string photoTableNamePhotoNumber = "PhotoNumber";
        public const string photoTableNameTitle = "Title";
        public const string photoTableNameComment = "Comment";
        public const string photoTableNameDateShoot = "DateShoot";
        public const string photoTableNameAuthor = "Author";
        public const string photoTableNamePhotoOfPin = "PhotoOfPin";
        public const string photoTableNameImageIndex = "ImageIndex";
        public const string photoTableNameUniqueKey = "UniqueKey";
        public const string photoTableNameChecked = "Checked";
        public const string photoTableNamePhotoImage = "PhotoImage";
        protected const string photoTableName = "photo";

        /// <summary>
        /// Thumbnails in the same order as photoTable rows; a row's ImageIndex is the position of
        /// its image here.
        /// </summary>
        public ImageList photoImageList = new ImageList();
        public List<TerioUser> xmlUser = new List<TerioUser>();

        /// <summary>
        /// Lowest and highest page numbers written by the last CreateFormatImage call; with no
        /// sheets they stay at int.MaxValue and 0.
        /// </summary>
        public int pageMin { get; protected set; }
        public int pageMax { get; protected set; }

        public string FileName { get; set; }
        // 表示モード
        public enum ViewMode
        {
            SCREEN_FIT = 0,
            PRINT_PREVIEW,
        }
        public ViewMode viewMode { get; set; }

        protected PhotoAlbumBase photoAlbumObj { get; set; }
        protected PhotoAlbumBase coverObj { get; set; }

        public PhotoAlbumCheckFormat coverCheckFormat = new PhotoAlbumCheckFormat();

        public string ReportName { get; set; }
        public string PhotoAlbum = Resources.photoBook;
        public List<string> PhotoAlbumCheckList = new List<string>();

        public string msgFinishSave { get; set; }
        public string msgFailSave { get; set; }
        public string msgConfRestore { get; set; }
        /// <summary>
        /// Holds the sort-file read error until GetmsgFailSortRead returns it and resets it to
        /// empty.
        /// </summary>
        string msgFailSortRead = "";

        public EnvSettingModel.TabMode tabMode { get; set; }

        public PhotoAlbumOutputData()
        {
            DataColumn col;
            DataColumn[] key = new DataColumn[1];

            // PageNo is a string column, so the int page counter is stored as text, for example
            // "3".
            col = new DataColumn(PhotoAlbumImageTablePageNo, typeof(string));
            photoAlbumImageTable.Columns.Add(col);
            key[0] = col;

            col = new DataColumn(PhotoAlbumImageTableImage, typeof(Bitmap));
            photoAlbumImageTable.Columns.Add(col);

            photoAlbumImageTable.PrimaryKey = key;

            DataColumn col2;
            DataColumn[] key2 = new DataColumn[1];

            // UniqueKey is a string primary key, so UpdateCheckState has to pass the number as a
            // string such as "0" for Rows.Find to match.
            col2 = new DataColumn(photoTableNameUniqueKey, typeof(string));
            photoTable.Columns.Add(col2);
            key2[0] = col2;

            col2 = new DataColumn(photoTableNameImageIndex, typeof(int));
            photoTable.Columns.Add(col2);
            col2 = new DataColumn(photoTableNameChecked, typeof(bool));
            photoTable.Columns.Add(col2);

            col2 = new DataColumn(photoTableNamePhotoImage, typeof(PhotoImage));
            photoTable.Columns.Add(col2);

            photoTable.PrimaryKey = key2;

            // New instances start in screen-fit mode and use the photo book resource string as
            // their report name.
            viewMode = ViewMode.SCREEN_FIT;

            ReportName = PhotoAlbum;
        }
        ~PhotoAlbumOutputData()
        {
            Dispose(false);
        }

        /// <summary>
        /// Returns false as soon as either sheet fails to render; any rows already added stay in
        /// the table and are not accepted. An empty or null sheet name is skipped.
        /// </summary>
        public virtual bool CreateFormatImage(string file, string reportSheet, string coverSheet)
        {
            SortedList<int, Bitmap> sortimage = new SortedList<int, Bitmap>();

            // Disposes the bitmaps from the previous run before new pages are added.
            ClearPhotoAlbumImageTable();

            // Page numbers run on from the cover into the report: a two-page cover gives pages 1
            // and 2, and a three-page report then gives 3, 4 and 5, so pageMin is 1 and pageMax is
            // 5.
            int iPage = 1;
            pageMin = int.MaxValue;
            pageMax = 0;
            if (!string.IsNullOrEmpty(coverSheet))
            {
                if (PhotoAlbumData.Instance.CreateSheetImageAllPage(file, coverSheet, ref sortimage))
                {
                    foreach (KeyValuePair<int, Bitmap> kvpImage in sortimage)
                    {
                        DataRow row = photoAlbumImageTable.NewRow();
                        row[PhotoAlbumImageTablePageNo] = iPage;
                        row[PhotoAlbumImageTableImage] = kvpImage.Value;
                        photoAlbumImageTable.Rows.Add(row);
                        if (iPage < pageMin)
                        {
                            pageMin = iPage;
                        }
                        if (iPage > pageMax)
                        {
                            pageMax = iPage;
                        }

                        iPage++;
                    }
                }
                else
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(reportSheet))
            {
                // The same sortimage list is passed by ref again as the one used for the cover
                // sheet.
                if (PhotoAlbumData.Instance.CreateSheetImageAllPage(file, reportSheet, ref sortimage))
                {
                    foreach (KeyValuePair<int, Bitmap> kvpImage in sortimage)
                    {
                        DataRow row = photoAlbumImageTable.NewRow();
                        row[PhotoAlbumImageTablePageNo] = iPage;
                        row[PhotoAlbumImageTableImage] = kvpImage.Value;
                        photoAlbumImageTable.Rows.Add(row);
                        if (iPage < pageMin)
                        {
                            pageMin = iPage;
                        }
                        if (iPage > pageMax)
                        {
                            pageMax = iPage;
                        }

                        iPage++;
                    }
                }
                else
                {
                    return false;
                }

            }

            // Marks the new rows as unchanged once both sheets have rendered.
            photoAlbumImageTable.AcceptChanges();
            return true;
        }

        /// <summary>
        /// Does nothing when the thumbnail view is not set, and the tables keep their old contents.
        /// With clearFlg false it records the checked file names and uses the saved sort order.
        /// With clearFlg true it keeps PhotoAlbumCheckList as it is and uses the ListView order.
        /// </summary>
        public virtual void CreatePhotoData(bool clearFlg = false)
        {
            if (ApplicationData.Instance.viewPhotoThumbnail != null)
            {
                photoTable.Clear();

                photoImageList.Images.Clear();
                // The size is copied from the view's image list so album thumbnails match the
                // view; the images are cleared first, before the size is set.
                photoImageList.ImageSize = ApplicationData.Instance.viewPhotoThumbnail.imageList.ImageSize;
                photoImageList.ColorDepth = ColorDepth.Depth32Bit;

                ListView myListView = ApplicationData.Instance.viewPhotoThumbnail.listView;

                int iPhotoID = 0;

                // 前回の状態を復元するボタン押下 OR 初回生成時
                if (!clearFlg)
                {
                    // Rebuilt from the current check marks, so it lists the file names of the
                    // checked items in ListView order.
                    PhotoAlbumCheckList.Clear();
                    foreach (ListViewItem myListViewItem in myListView.Items)
                    {
                        PhotoImage photoImage = myListViewItem.Tag as PhotoImage;
                        if (photoImage != null && myListViewItem.Checked)
                        {
                            PhotoAlbumCheckList.Add(photoImage.FileName);
                        }
                    }
                }
                // Gives ListView indexes in display order, either from the saved file or simply
                // 0..Count-1.
                List<int> sortList = CompareAndSortPhotoSortList(clearFlg);
                foreach (int index in sortList)
                {
                    ListViewItem myListViewItem = myListView.Items[index];
                    PhotoImage photoImage = myListViewItem.Tag as PhotoImage;
                    if (photoImage != null)
                    {
                        DataRow row = photoTable.NewRow();
                        // iPhotoID is the same number for the key, the image index and the
                        // thumbnail position, and it only moves forward when a row and its image
                        // are both added. Items whose Tag is not a PhotoImage are skipped without
                        // using up a number.
                        row[photoTableNameUniqueKey] = iPhotoID;
                        row[photoTableNameImageIndex] = iPhotoID;
                        row[photoTableNameChecked] = myListView.Items[index].Checked;
                        row[photoTableNamePhotoImage] = photoImage;
                        photoTable.Rows.Add(row);

                        
                        // Loads the ".thumb" file stored next to the JPEG, or uses the NoImage
                        // resource when that file is missing.
                        if (System.IO.File.Exists(photoImage.JpegFullPath + ".thumb"))
                        {
                            using (System.IO.FileStream fs = new System.IO.FileStream(photoImage.JpegFullPath + ".thumb", System.IO.FileMode.Open, System.IO.FileAccess.Read))
                            {
                                using (Bitmap original_bmp = (Bitmap)Image.FromStream(fs, false, false))
                                {
                                    // Image.FromStream needs its stream open for the image's
                                    // lifetime, so a copy is taken before the stream and the
                                    // original are disposed.
                                    Bitmap dst_bmp = new Bitmap(original_bmp);
                                    photoImageList.Images.Add(dst_bmp);
                                }
                            }
                        }
                        else
                        {
                            // バイナリデータがない
                            using (Bitmap original_bmp = new Bitmap(Resources.NoImage))
                            {
                                Bitmap dst_bmp = new Bitmap(original_bmp);
                                photoImageList.Images.Add(dst_bmp);
                            }
                        }
                        iPhotoID++;
                    }
                }
                photoTable.AcceptChanges();
            }
        }

        /// <summary>
        /// ビューのリストとCSVファイルを比較し、CSVファイルが有効ならば、そのソート順をもとに
        /// 返すリストを作成する。
        /// </summary>
        /// <returns></returns>
        private List<int> CompareAndSortPhotoSortList(bool clearFlg)
        {
            // Set to true only after the whole file has been read without a format error; the
            // catch uses it to decide whether to report a read failure.
            bool csvReadSuccess = false;
            ListView myListView = ApplicationData.Instance.viewPhotoThumbnail.listView;
            List<int> sortList = new List<int>();
            List<string> orderByFileList = new List<string>(); //　この配列をもとに同じindexをもつ、sortListを作成する。
            try
            {
                // Any error while reading or matching sends control to the catch, which falls back
                // to the plain ListView order.
                string filepath = PhotoAlbumBookModel.Instance.PhotoAlbumDir + "\\PhotoSortResult.txt";
                if (clearFlg == false && System.IO.File.Exists(filepath))
                {
                    using (System.IO.FileStream fs = new System.IO.FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        using (System.IO.StreamReader reader = new System.IO.StreamReader(fs, Encoding.Default))
                        {
                            while (!reader.EndOfStream)
                            {
                                string lineBuffer = reader.ReadLine();
                                // Lowercased so that names in the file match the view's file names
                                // without regard to case.
                                lineBuffer = lineBuffer.ToLower();
                                // 型CSV読み込みエラー対策
                                if (!lineBuffer.EndsWith(".jpg"))
                                {
                                    // Every line has to end in ".jpg" after lowercasing, and an
                                    // empty line fails too; one bad line drops the whole saved
                                    // order.
                                    throw new Exception("Format error");
                                }
                                orderByFileList.Add(lineBuffer);
                            }
                        }
                    }
                    csvReadSuccess = true;
                    // 現在のリスト情報と相違点がないかを確かめる
                    List<string> currentFileList = new List<string>();
                    foreach (ListViewItem myListViewItem in myListView.Items)
                    {
                        PhotoImage photoImage = myListViewItem.Tag as PhotoImage;
                        if (photoImage != null)
                        {
                            currentFileList.Add(photoImage.FileName.ToLower());
                        }
                    }
                    // Sorted copies of both lists are compared, so the two must hold the same
                    // names with the same counts, whatever their order. For example, a file
                    // listing b.jpg and a.jpg matches a view holding a.jpg and b.jpg.
                    List<string> orderByFileList_copy = new List<string>();
                    foreach (string target_file in orderByFileList)
                    {
                        orderByFileList_copy.Add(target_file);
                    }
                    orderByFileList_copy.Sort();
                    currentFileList.Sort();
                    if (!orderByFileList_copy.SequenceEqual(currentFileList))
                    {
                        // 写真管理に変更があった場合
                        for (int index = 0; index < myListView.Items.Count; index++)
                        {
                            sortList.Add(index);
                        }
                    }
                    else
                    {
                        // CSVファイルを使ってソート
                        for (int i = 0; i < orderByFileList.Count; i++)
                        {
                            string file = orderByFileList[i];
                            // Takes the first ListView item whose lowercased FileName equals this
                            // line, so the result follows the file's line order.
                            for (int listIndex = 0; listIndex < myListView.Items.Count; listIndex++)
                            {
                                PhotoImage photoImage = myListView.Items[listIndex].Tag as PhotoImage;
                                if (photoImage != null && file == photoImage.FileName.ToLower())
                                {
                                    sortList.Add(listIndex);
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // CSVファイルが存在しない場合
                    for (int index = 0; index < myListView.Items.Count; index++)
                    {
                        sortList.Add(index);
                    }
                }
            }
            catch (Exception)
            {
                // A read or format failure sets the error message; a later failure only falls back
                // to the plain order.
                if (!csvReadSuccess)
                {
                    msgFailSortRead = Resources.err_SortRead;
                }
                for (int index = 0; index < myListView.Items.Count; index++)
                {
                    sortList.Add(index);
                }
            }
            return sortList;
        }

        /// <summary>
        /// Read-once: returns the pending message and clears it, so a second call returns an empty
        /// string.
        /// </summary>
        public string GetmsgFailSortRead()
        {
            string ret = msgFailSortRead;
            msgFailSortRead = "";
            return ret;
        }

        /// <summary>
        /// Rebuilds only the thumbnails, in the order of the existing photoTable rows, so
        /// ImageIndex values stay valid. It reads viewPhotoThumbnail without a null check and casts
        /// every row's PhotoImage directly.
        /// </summary>
        public virtual void UpdatePhotoDataPhoto()
        {
            photoImageList.Images.Clear();
            photoImageList.ImageSize = ApplicationData.Instance.viewPhotoThumbnail.imageList.ImageSize;

            foreach (DataRow row in photoTable.Rows)
            {
                PhotoImage photoImage = (PhotoImage)row[photoTableNamePhotoImage];
                if (System.IO.File.Exists(photoImage.JpegFullPath + ".thumb"))
                {
                    using (System.IO.FileStream fs = new System.IO.FileStream(photoImage.JpegFullPath + ".thumb", System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        using (Bitmap original_bmp = (Bitmap)Image.FromStream(fs, false, false))
                        {
                            Bitmap dst_bmp = new Bitmap(original_bmp);
                            photoImageList.Images.Add(dst_bmp);
                        }
                    }
                }
                else
                {
                    // バイナリデータがない
                    using (Bitmap original_bmp = new Bitmap(Resources.NoImage))
                    {
                        Bitmap dst_bmp = new Bitmap(original_bmp);
                        photoImageList.Images.Add(dst_bmp);
                    }
                }
            }

            photoTable.AcceptChanges();
        }

        public virtual void ClearPhotoAlbumImageTable()
        {
            // The table owns the page bitmaps, so they are disposed here before the rows are
            // removed.
            foreach (DataRow row in photoAlbumImageTable.Rows)
            {
                if (row[PhotoAlbumImageTableImage] != null)
                {
                    ((Bitmap)row[PhotoAlbumImageTableImage]).Dispose();
                }
            }
            photoAlbumImageTable.Clear();
        }

        /// <summary>
        /// Sets the Checked flag on the row whose UniqueKey equals key; when there is no such row,
        /// nothing changes.
        /// </summary>
        public virtual void UpdateCheckState(string key, bool check)
        {
            DataRow row = photoTable.Rows.Find(key);
            if (row != null)
            {
                row[photoTableNameChecked] = check;
            }
            photoTable.AcceptChanges();
        }

        /// <summary>
        /// Keeps the layout object for the sheet at the given dpi; returns false when none is
        /// returned.
        /// </summary>
        public virtual bool SetPhotoAlbumObj(string sheet, float dpi)
        {
            photoAlbumObj = PhotoAlbumData.Instance.GetPhotoAlbumObj(sheet, dpi);
            if (photoAlbumObj == null) { return false; }
            return true;
        }
        /// <summary>
        /// Returns a clone instead of the stored object, or null when no layout object is stored.
        /// </summary>
        public virtual PhotoAlbumBase GetPhotoAlbumObj()
        {
            if (photoAlbumObj == null) { return null; }
            return photoAlbumObj.Clone();
        }

        public virtual bool SetCoverObj(string sheet, float dpi)
        {
            coverObj = PhotoAlbumData.Instance.GetCoverObj(sheet, dpi);
            if (coverObj == null) { return false; }
            return true;
        }
        /// <summary>
        /// Returns a clone of the stored cover object, or null when none is stored.
        /// </summary>
        public virtual PhotoAlbumBase GetCoverObj()
        {
            if (coverObj == null) { return null; }
            return coverObj.Clone();
        }

        /// <summary>
        /// Analyses the cover sheet of the current template through coverCheckFormat and returns
        /// the result of that analysis.
        /// </summary>
        public virtual bool SetCover(string coverSheet)
        {
            return coverCheckFormat.FormatAnalysis(PhotoAlbumData.Instance.Template, coverSheet);
        }
    }
}
