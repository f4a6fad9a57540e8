/*
 * Fills a ListView with thumbnails of one PDF page's photos and fetches the photo JPEGs through
 * the web API. ShowThumbnail matches each JPEG of the page to its PhotoImage in the
 * BelvoZoDocument for the current layer mode. It shows the file's '.thumb' image, or a NoImage
 * placeholder kept at image index 0; UpdateThumbnail later swaps placeholders for thumbnails that
 * have since appeared. DownloadPhotoJpeg and DownloadPhotoJpegAsync request only the photos not
 * yet on disk and return at once once _jpegLoaded is set. The async version runs batches in
 * parallel and reports progress through ApplicationData callbacks, while CretaPastePhoto makes
 * paste files for every matched JPEG in the JPEG folder.
 */
using System;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using BelvoZo;
using Size = System.Drawing.Size;
using Utility;
using System.Collections.Generic;
using TCWebAPI;
using CloudClass;
using System.Threading;

namespace DalroVik.fol_preview
{
    /// <summary>
    /// Owns _imageList and exposes it through both imageList and ThumbImageList, which return the
    /// same object; Dispose only empties its images.
    /// </summary>
    public class PhotoControl : IDisposable
    {
        private BelvoZoDocument _xmlDocument;
        private ListView _listView;
        private UserControl _owner;
        private string _projectId;
        private string _fileId;
        /// <summary>
        /// Set by the download methods so that later calls return at once; nothing in this class
        /// resets it.
        /// </summary>
        private bool _jpegLoaded = false;

        public ListView listView { get { return _listView; } }
        public ImageList imageList { get { return _imageList; } }
        public ImageList ThumbImageList { get { return _imageList; } }

        public void Dispose()
        {
            _imageList.Images.Clear();
        }

        private ImageList _imageList = new ImageList();

        /// <summary>
        /// Stays -1 until ShowThumbnail is first called.
        /// </summary>
        private int _pageNo = -1;
        /// <summary>
        /// Both download methods fill this with the local JPEG path of every listed photo,
        /// including the ones already on disk.
        /// </summary>
        private List<string> _photoList = new List<string>();

        public PhotoControl(UserControl owner, ListView listView, BelvoZoDocument xmlDocument, string projectId, string fileId)
        {
            _owner = owner;

            _xmlDocument = xmlDocument;
            _projectId = projectId;
            _fileId = fileId;

            // ShowThumbnail and UpdateThumbnail use _listView, so they need a non-null listView
            // here; with null, the image list also keeps its default size and colour depth.
            if (listView != null)
            {
                _listView = listView;
                _listView.LargeImageList = _imageList;
                _imageList.ImageSize = new Size(128, 128);
                _imageList.ColorDepth = ColorDepth.Depth32Bit;
                Font font = Control.DefaultFont;
                // The spacing is the icon width plus 10 across, and the icon height plus one text
                // line plus 10 down: with a 13-pixel font that gives 138 by 151.
                WindowUtility.ListViewItem_SetSpacing(_listView, (short)(_imageList.ImageSize.Width + 10), (short)(_imageList.ImageSize.Height + font.Height + 10));
            }
        }


        public void ShowThumbnail(int pageNo_)
        {
            _pageNo = pageNo_;

            // CreateJpegThumb runs on the page's file list before the loop, which then reads each
            // file's '.thumb' sibling when it exists.
            var jpegFileList = PdfViewData.Instance.GetPageJpegList(_pageNo);
            PdfViewData.Instance.CreateJpegThumb(jpegFileList);

            // After the clear, the first image added is the NoImage placeholder at index 0; items
            // without a thumbnail point at it, and UpdateThumbnail looks for that index.
            _imageList.Images.Clear();
            using (Bitmap noImage = new Bitmap(DalroVik.Properties.Resources.NoImage))
            {
                // A copy is added because the using block disposes noImage.
                Bitmap img = new Bitmap(noImage);
                _imageList.Images.Add(img);
            }
            _listView.Items.Clear();

            int index = 0;
            foreach (var jpegFile in jpegFileList)
            {
                // Only '.jpg' files, in any case, are listed here; other extensions, '.jpeg'
                // included, get no item.
                if (Path.GetExtension(jpegFile).ToLower() == ".jpg")
                {
                    //jpegパースファイル情報取得
                    Page pdfPage = _xmlDocument.PdfPages[_pageNo];
                    PhotoImage jpegInfo = null;
                    // Layer0 searches the base layer, while SelectLayer and SharedLayer search the
                    // selected layer by its author, name and id, passed as one-element lists. Any
                    // other mode leaves jpegInfo null, so the file gets no item.
                    if (PdfViewData.Instance.DispLayerMode == LayerMode.Layer0)
                    {
                        jpegInfo = pdfPage.SearchPhotoImageFromLayer0(jpegFile);
                    }
                    else if ((PdfViewData.Instance.DispLayerMode == LayerMode.SelectLayer) || 
                        (PdfViewData.Instance.DispLayerMode == LayerMode.SharedLayer))
                    {
                        var layerName = new List<string>();
                        layerName.Add(PdfViewData.Instance.SelectedLayer);
                        var layerId = new List<string>();
                        layerId.Add(PdfViewData.Instance.SelectedLayerID);
                        jpegInfo = pdfPage.SearchPhotoImageFromSelectLayer(jpegFile, PdfViewData.Instance.SelectedLayerAuthor, layerName, layerId);
                    }

                    if (jpegInfo != null)
                    {
                        jpegInfo.JpegFullPath = jpegFile;
                        
                        string str = "";
                        if (jpegInfo != null)
                            str = jpegInfo.Title + " (" + jpegInfo.GetFlagNo() + ")";

                        // A paste file is made for every photo that gets an item, before the item
                        // itself is added.
                        PdfViewData.Instance.CreatePasteFile(jpegFile, jpegInfo);


                        var listItem = _listView.Items.Add(str);
                        listItem.Tag = jpegInfo;

                        string toolstring = "";

                        // The tooltip carries the editor's name and the photo time only when the
                        // author is found in PdfViewData.editerList; otherwise it is empty.
                        EditerInfo editer = PdfViewData.Instance.editerList.Find(x => x.AccountId == jpegInfo.Author);
                        if (editer != null)
                        {
                            toolstring = toolstring + editer.Name + "\n" + jpegInfo.Time + "\n";
                        }
                        listItem.ToolTipText = toolstring;

                        if (File.Exists(jpegFile + ".thumb"))
                        {
                            using (var fs = new FileStream(jpegFile + ".thumb", FileMode.Open, FileAccess.Read))
                            {
                                // The bitmap is copied so that the file stream can be closed,
                                // since GDI+ needs a stream-backed image's stream open for as long
                                // as the image lives.
                                using (Bitmap orgImage = (Bitmap)Bitmap.FromStream(fs, false, false))
                                {
                                    var img = new Bitmap(orgImage);
                                    _imageList.Images.Add(img);
                                    // index counts the thumbnails added after the placeholder, so
                                    // the first gets 1 and the second 2, matching their slots in
                                    // the image list.
                                    listItem.ImageIndex = ++index;
                                }
                            }
                        }
                        else
                        {
                            listItem.ImageIndex = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 非表示中にJPEG取得処理を行った場合に呼ぶとサムネイルの生成とイメージリストへの登録を行います
        /// </summary>
        public void UpdateThumbnail()
        {
            // BeginUpdate and EndUpdate hold off redrawing while items change images.
            _listView.BeginUpdate();
            foreach (ListViewItem listItem in _listView.Items)
            {
                // Only items still showing the placeholder are retried; ShowThumbnail left each
                // one's PhotoImage, with its JpegFullPath, in Tag.
                if (listItem.ImageIndex == 0)
                {
                    var jpegInfo = (PhotoImage)listItem.Tag;
                    if (jpegInfo != null && File.Exists(jpegInfo.JpegFullPath))
                    {
                        var jpegFileList = new List<string>();
                        jpegFileList.Add(jpegInfo.JpegFullPath);
                        // A thumbnail is made one file at a time, and only for files that are now
                        // on disk.
                        PdfViewData.Instance.CreateJpegThumb(jpegFileList);

                        if (File.Exists(jpegInfo.JpegFullPath + ".thumb"))
                        {
                            using (var fs = new FileStream(jpegInfo.JpegFullPath + ".thumb", FileMode.Open, FileAccess.Read))
                            {
                                using (Bitmap orgImage = (Bitmap)Bitmap.FromStream(fs, false, false))
                                {
                                    var img = new Bitmap(orgImage);
                                    _imageList.Images.Add(img);
                                    // New images are appended, so the index is the last slot,
                                    // Count - 1.
                                    listItem.ImageIndex = _imageList.Images.Count - 1;
                                }
                            }
                        }
                    }
                }
            }
            _listView.EndUpdate();
        }


        /// <summary>
        /// 貼り付け可能なサムネイルを生成する
        /// </summary>
        public void CretaPastePhoto()
        {
            var PositionList = new List<string>();

            //フォルダ内のファイルを取得するとき個別にIOExceptionがでる場合があるので強引にリトライしてみる。
            List<string> FilePaths = null;
            // Up to three attempts, each followed by a 3 ms pause on IOException. If all three
            // fail, FilePaths stays null and no paste file is made.
            for(int retry = 0; retry < 3; retry++)
            {
                try
                {
                    //キャプションのPDFPreview処理が遅いのでフィルタをつける
                    FilePaths = Directory.GetFiles(PdfViewData.Instance.GetJpegFolder()).ToList().FindAll(
                        x => (Path.GetExtension(x).ToLower() == ".jpg") ||
                             (Path.GetExtension(x).ToLower() == ".jpeg"));
                }
                catch(IOException e)
                {
                    Console.WriteLine("--- CretaPastePhoto() IOException : " + e.Message + " -- Retry[" + (retry + 1).ToString() + "]");

                    PositionList.Clear();
                    PositionList.Add("PhotoDLEndCallBack : CretaPastePhoto() -- System.IO.Directory.GetFiles(): IOException -- " + e.Message + "  Retry : [" + (retry + 1).ToString() + "]");
                    Class_fuc.WriteLog((int)AlravioLogItem.LogLevel.ERROR, PositionList.ToArray());

                    System.Threading.Thread.Sleep(3);
                    if (FilePaths != null)
                    {
                        FilePaths.Clear();
                    }
                    continue;
                }
                break;
            }

            // Null here means every attempt threw.
            if (FilePaths == null)
            {
                return;
            }

            foreach (var str in FilePaths)
            {
                //jpegパースファイル情報取得
                var jpegInfo = _xmlDocument.SearchPhotoImage(str, true, true, true);
                // Files with no matching PhotoImage in the document get no paste file.
                if (jpegInfo != null)
                {
                    var fileList = new List<string>();
                    jpegInfo.JpegFullPath = str;
                    fileList.Add(jpegInfo.JpegFullPath);

                    //JEPGにExifがあったらサムネイル作成、なかった情報から作成
                    PdfViewData.Instance.CreatePasteFile(fileList[0], jpegInfo);
                }
            }
        }

        /// <summary>
        /// Jpeg画像を取得します
        /// </summary>
        public void DownloadPhotoJpeg()
        {
            // _jpegLoaded is set only at the end, so a call that throws leaves it clear and a
            // later call tries again.
            if (_jpegLoaded)
            {
                return;
            }

            var jpegTempFolder = Path.Combine(Class_info.GetTerioTempFolder(), "jpeg");
            if (!Directory.Exists(jpegTempFolder))
            {
                Directory.CreateDirectory(jpegTempFolder);
            }

            List<PhotoFile> fileList = new List<PhotoFile>();
            //全ての画像ダウンロードの為のリスト作成
            Class_fuc._WebApi.GetPhotoList(jpegTempFolder, _projectId, _fileId, fileList);

            _photoList.Clear();
            var downloadFile = new List<PhotoFile>();
            foreach (var fileItem in fileList)
            {
                // A photo counts as present if its file name already exists in the JPEG folder;
                // only missing ones are requested, but every one is recorded in _photoList.
                string jpegPath = Path.Combine(PdfViewData.Instance.GetJpegFolder(), fileItem.PhotoFileName);
                if (!File.Exists(jpegPath))
                {
                    downloadFile.Add(fileItem);
                }
                _photoList.Add(jpegPath);
            }

            var retList = new List<string>();
            if (downloadFile.Count > 0)
            {
                Class_fuc._WebApi.GetPhotoFile(jpegTempFolder, _projectId, "." + _fileId, downloadFile, retList);
            }
            _jpegLoaded = true;
        }

        /// <summary>
        /// Jpeg画像を非同期で取得します
        /// </summary>
        public async Task DownloadPhotoJpegAsync()
        {
            if (_jpegLoaded)
            {
                return;
            }
            // The flag is set before any await, so a second call made while this one runs returns
            // immediately; it stays set after cancellation too.
            _jpegLoaded = true;

            // 画像取得開始コールバック
            ApplicationData.Instance.CallPhotoDLStartCallBack();

            var jpegTempFolder = Path.Combine(Class_info.GetTerioTempFolder(), "jpeg"); //この jpeg はベタ文字なのでOK。
            PdfViewData.Instance.FileID = _fileId;

            List<PhotoFile> fileList = new List<PhotoFile>();
            //
            //全ての画像ダウンロードの為のリスト作成
            Class_fuc._WebApi.GetPhotoList(jpegTempFolder, _projectId, _fileId, fileList);
            var photoBindCount = Properties.Settings.Default.PhotoBindCount;

            _photoList.Clear();
            var downloadFile = new List<PhotoFile>();
            var downloadTasks = new List<Task<WebApiRetern>>();
            var retList = new List<string>();

            // Token sources from an earlier run are cleared before a fresh list is installed, and
            // each batch below adds its own source to this shared list and passes it to its
            // request.
            PdfViewData.Instance.ClearPhotoDLCanceltoken();

            PdfViewData.Instance.photoDLCanceltoken = new List<CancellationTokenSource>();
            var tokenSource = PdfViewData.Instance.photoDLCanceltoken;
            var cancel = false;

            // Unless AllPhotoDownload is 1, the list is pruned back to front so that RemoveAt does
            // not shift entries still to be checked. Photos without a PhotoImage in the document
            // are dropped, and so are those with extension "BB" when the domain has no blackboard.
            if (IniSettings.AllPhotoDownload != 1)
            {
                // 添付ファイルがある写真を除外
                for (int i = fileList.Count - 1; i >= 0; --i)
                {
                    PhotoImage jpegParser = _xmlDocument.SearchPhotoImage(fileList[i].PhotoFileName, true, true, true);
                    if (jpegParser == null)
                    {
                        fileList.RemoveAt(i);
                        continue;
                    }
                    if (!Class_fuc._WebApi.Domain.HasBlackboard() && (0 == string.Compare(jpegParser.Extension, "BB", false)))
                    {
                        fileList.RemoveAt(i);
                    }
                }
            }

            // At most three batch requests are in flight at once, or fewer on machines with fewer
            // processors.
            var parallelCount = 3;
            if (parallelCount > Environment.ProcessorCount)
            {
                // 処理を実行しているプロセッサの数を超えてはならない。
                parallelCount = Environment.ProcessorCount;
            }
            // Missing files are grouped into batches of photoBindCount. With a bind count of 10,
            // 35 missing files and three slots, batches start tasks at 10, 20 and 30 files. The
            // third batch fills the slots, so one finished task is awaited, and the last five
            // files start a fourth task after the loop.
            foreach (var fileItem in fileList)
            {
                string jpegPath = Path.Combine(PdfViewData.Instance.GetJpegFolder(), fileItem.PhotoFileName);
                _photoList.Add(jpegPath);

                if (!File.Exists(jpegPath))
                {
                    downloadFile.Add(fileItem);

                    if (downloadFile.Count >= photoBindCount)
                    {
                        //ファイルの送受信の正確さを保持する為BindCountを超えたらListに入れてリストを空にする
                        tokenSource.Add(new CancellationTokenSource());
                        // The task is given this batch list, so a new list is made afterwards
                        // rather than clearing this one.
                        downloadTasks.Add(Class_fuc._WebApi.GetPhotoFileAsync(jpegTempFolder, _projectId, "." + _fileId, downloadFile, retList, tokenSource[tokenSource.Count - 1]));

                        if (downloadTasks.Count >= parallelCount)
                        {
                            //並列処理する残りタスクの数がparallelCountを超えたらいずれか一つのタスクが終了するのを待つ
                            var finishTask = await Task.WhenAny(downloadTasks);
                            //終了したタスクをリストから削除する
                            downloadTasks.Remove(finishTask);
                            //終了したタスクのエラーコードを見てキャンセルだったらループを抜ける。
                            if ((await finishTask).ErrorCode == -3000)
                            {
                                //キャンセル処理
                                cancel = true;
                                // On cancellation the loop stops starting batches, and the drain
                                // below is skipped.
                                break;
                            }

                            // 画像取得完了コールバック
                            ApplicationData.Instance.CallPhotoDLEndCallBack();
                        }
                        downloadFile = new List<PhotoFile>();
                    }
                }
            }

            // Sends the leftover partial batch, then waits for every remaining task, raising the
            // end callback for each one that was not cancelled.
            if (!cancel)
            {
                if (downloadFile.Count > 0)
                {
                    tokenSource.Add(new CancellationTokenSource());
                    downloadTasks.Add(Class_fuc._WebApi.GetPhotoFileAsync(jpegTempFolder, _projectId, "." + _fileId, downloadFile, retList, tokenSource[tokenSource.Count-1]));
                }

                while (downloadTasks.Count > 0)
                {
                    var finishTask = await Task.WhenAny(downloadTasks);
                    downloadTasks.Remove(finishTask);
                    if ((await finishTask).ErrorCode == -3000)
                    {
                        //キャンセル処理
                        cancel = true;
                    }
                    else
                    {
                        // 画像取得完了コールバック
                        ApplicationData.Instance.CallPhotoDLEndCallBack();
                    }
                }
            }

            // 画像取得完了コールバック
            ApplicationData.Instance.CallPhotoDLEndCallBack();

            // 写真ダウンロード完了
            ApplicationData.Instance.CallPhotoDLCompleteCallBack();
        }

    }
}
