/*
 * Holds the shared state of the PDF preview in one lazily created instance and derives the
 * preview's folders, file names, images and lists from it. The loaded BelvoZoDocument
 * (xmlDocument), PageNo, FileID and the selected layer fields must be set before the page methods
 * run, because those methods read them directly. Photo files live under the temp folder in
 * jpeg/.<FileID>, where thumbnails and paste images are generated from them. CreatePasteFile and
 * SaveJpegWithDraw both draw a photo's annotation blocks onto a bitmap through a temporary Page
 * and save the result as JPEG. Editor lists are built from the mark XML and filled in with user
 * and section names from the web API, and the remaining fields hold edit-menu choices that
 * ClearEditMenu resets.
 */
using System;
using System.Xml;
using TCWebAPI;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.Data;
using System.Drawing;
using System.Threading;

using BelvoZo;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Utility;
using System.IO;
using System.Drawing.Imaging;

namespace DalroVik.fol_preview
{
    /// <summary>
    /// Disposal releases only the collected download cancellation sources; bitmaps held in
    /// balloonDict and BalloonImageList are not disposed by it.
    /// </summary>
    class PdfViewData:IDisposable
    {
        /// <summary>
        /// Private, so the only instance comes from Instance.
        /// </summary>
        private PdfViewData(){
            
        }
        /// <summary>
        /// The finalizer passes false, so the token sources, which are managed objects, are left
        /// alone during finalization.
        /// </summary>
        ~PdfViewData(){
            Dispose(false);
        }
        /// <summary>
        /// The disposed flag turns repeated calls into no-ops. Only an explicit Dispose (disposing
        /// true) disposes and clears the token sources.
        /// </summary>
        protected virtual void Dispose(bool disposing){
            if (disposed)
            {
                return;
            }
            if (disposing == true)
            {
                ClearPhotoDLCanceltoken();
            }
            disposed = true;
        }
        public void Dispose(){
            Dispose(true);
            // The finalizer is suppressed after the full cleanup so that it does not run
            // Dispose(false) later.
            GC.SuppressFinalize(this);
        }
        private bool disposed = false;

        static PdfViewData instance = null;
        public static PdfViewData Instance{
            get{
                // Created on first access and reused by every caller afterwards, including this
                // class's own methods that go through Instance.
                if (instance == null) {
                    instance = new PdfViewData();
                }
                return instance;
            }
        }

        /// <summary>
        /// Folder name under the temp folder for photo files; GetJpegFolder and GetPastePhotoFolder
        /// both build their paths from it.
        /// </summary>
        private const string PHOTO_DIR = "jpeg";

        //プレビュー表示用データ
        public string PdfFileName{get;set;}
        public string PdfViewName{get;set;}
        public string XmlName{get;set;}
        public int PageNo { get; set; }
        public int PageNum { get; set; }

        public PhotoMode PhotoDispMode{get;set;}
        public LayerMode DispLayerMode { get; set; }
        /// <summary>
        /// Each entry belongs to one photo download. CancelPhotoDownload signals the entries and
        /// ClearPhotoDLCanceltoken disposes and removes them, and both skip null entries.
        /// </summary>
        public List<CancellationTokenSource> photoDLCanceltoken = new List<CancellationTokenSource>();

        #region "写真添付のダウンロード中断"
        /// <summary>
        /// Only signals cancellation and leaves the sources in the list. Call it before
        /// ClearPhotoDLCanceltoken, because cancelling a disposed source throws
        /// ObjectDisposedException.
        /// </summary>
        public void CancelPhotoDownload()
        {
            foreach(CancellationTokenSource cancelToken in photoDLCanceltoken)
            {
                if (cancelToken != null)
                {
                    cancelToken.Cancel();
                }
            }
        }
        /// <summary>
        /// Disposes every non-null source and then empties the list, so a later CancelPhotoDownload
        /// finds nothing to cancel. Dispose(true) also runs this.
        /// </summary>
        public void ClearPhotoDLCanceltoken()
        {
            foreach (CancellationTokenSource cancelToken in photoDLCanceltoken)
            {
                if (cancelToken != null)
                {
                    cancelToken.Dispose();
                }
            }
            photoDLCanceltoken.Clear();
        }
        public bool PhotoDownloadCompletion { get; set; }
        #endregion
        public string FileID { get; set; }
        public BelvoZoDocument xmlDocument { get; set; }

        #region "フォルダ情報取得"
        /// <summary>
        /// Builds two folder levels, &lt;temp&gt;/jpeg and &lt;temp&gt;/jpeg/.&lt;FileID&gt;, and
        /// creates each one when it is missing. With FileID "A12" the result is
        /// &lt;temp&gt;/jpeg/.A12. The existence checks run on every call.
        /// </summary>
        public string GetJpegFolder()
        {
            //TEMPフォルダで、JPGの格納フォルダを作成
            string photospath = System.IO.Path.Combine(Class_info.GetTerioTempFolder(), PHOTO_DIR);

            //写真格納フォルダが未作成ならば作成
            if (System.IO.Directory.Exists(photospath) == false)
            {
                System.IO.Directory.CreateDirectory(photospath);
            }

            //PDFファイル名のフォルダ作成
            string strSaveKidokuDir = System.IO.Path.Combine(photospath, "." + FileID);
            if (System.IO.Directory.Exists(strSaveKidokuDir) == false)
            {
                System.IO.Directory.CreateDirectory(strSaveKidokuDir);
            }
            return strSaveKidokuDir;
        }

        private const string PASTEPHOTO_DIR="PastePhoto";
        /// <summary>
        /// Returns &lt;temp&gt;/jpeg/.&lt;FileID&gt;/PastePhoto and creates the document folder and
        /// the PastePhoto folder when they are absent. With FileID "A12" that is
        /// &lt;temp&gt;/jpeg/.A12/PastePhoto.
        /// </summary>
        public string GetPastePhotoFolder()
        {
            //TEMPフォルダで、JPGの格納フォルダを作成
            string photospath = System.IO.Path.Combine(System.IO.Path.Combine(Class_info.GetTerioTempFolder(), PHOTO_DIR), "." + FileID);
            if (string.IsNullOrEmpty(photospath) == false && System.IO.Directory.Exists(photospath) == false)
            {
                System.IO.Directory.CreateDirectory(photospath);
            }
            string pastePhotospath = System.IO.Path.Combine(photospath, PASTEPHOTO_DIR);
            if (string.IsNullOrEmpty(pastePhotospath) == false &&System.IO.Directory.Exists(pastePhotospath)==false)
            {
                System.IO.Directory.CreateDirectory(pastePhotospath);
            }
            return pastePhotospath;
        }

        #endregion
        #region "写真表示情報取得"
        /// <summary>
        /// Builds
        /// &lt;PdfViewName&gt;_&lt;account&gt;_page&lt;PageNo&gt;_&lt;GetFlagNo()&gt;_&lt;GetPhotoNo()&gt;.jpg.
        /// Split always returns at least one element, so the account is the text before the first
        /// '@', or the whole Author when it has no '@'. Example: PdfViewName "plan", Author "u01@x"
        /// and PageNo 3 give "plan_u01_page3_" followed by the flag and photo numbers.
        /// </summary>
        public string GetTakingPhotoFileName(BelvoZo.PhotoImage photoImage)
        {
            //添付者情報
            string[] author = photoImage.Author.Split('@');
            string accId = "";
            if (author.Length > 0)
            {
                accId =  author[0];
            }
            return PdfViewName + "_" + accId + "_page" + PageNo.ToString()+"_"+photoImage.GetFlagNo() +"_"+ photoImage.GetPhotoNo() + ".jpg";
        }
        /// <summary>
        /// DrawImagePos, DrawImageSize and DrawAreaSize are plain holders set through the Set*
        /// methods below; the values are neither checked nor clamped.
        /// </summary>
        public Point DrawImagePos{get;set;}
        public void SetDrawImagePos(int x, int y)
        {
            this.DrawImagePos = new Point(x, y);
        }
        public Size DrawImageSize{get;set;}
        public void SetDrawImageSize(int width, int height)
        {
            this.DrawImageSize = new Size(width, height);
        }
        public Size DrawAreaSize{get;set;}
        public void SetDrawAreaSize(int width, int height)
        {
            this.DrawAreaSize = new Size(width, height);
        }
        
        #endregion
        #region "吹出し情報取得"
        public ListView balloonListView{get;set;}
        public ListViewNF ListViewJpegThumb;
        public ListViewNF ListViewBalloon;

        /// <summary>
        /// 指定ページの吹出し添付情報リストを取得する
        /// </summary>
        /// <param name="page">pageインデックス</param>
        /// <returns>吹出し添付情報リスト</returns>
        private List<string> GetPageBalloonList(int page)
        {
            List<string> ret = new List<string>();
            Page drawpage = xmlDocument.PdfPages[page];
            int blocknum=-1;
            int vectornum=-1;
            //ページのブロック情報
            foreach (Block drawBlock in drawpage.BlockList)
            {
                blocknum++;
                // Reset for each block, so vector indices restart at 0 in every block.
                vectornum = -1;
                foreach (Vector drawVector in drawBlock.Vectors)
                {
                    vectornum++;
                    //番号付きの写真を対象に吹出しを作る
                    if (drawVector.GetType().FullName == "BelvoZo.PhotoImage")
                    {
                        string fileName = (drawVector as BelvoZo.PhotoImage).FileName;
                        string sequence = (drawVector as BelvoZo.PhotoImage).Sequence;
                        if (Path.GetExtension(fileName).ToLower() == ".txt")
                        {
                            sequence = blocknum.ToString() + "_" + vectornum.ToString();
                            ret.Add(sequence);
                        }
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns null for a null photo. Otherwise it pairs the photo with a copy of its rendered
        /// 128x128 balloon image.
        /// </summary>
        private BalloonInfo CreateBalloonInfo(PhotoImage photoImage)
        {
            BalloonInfo info = null;
            if (photoImage != null)
            {
                info = new BalloonInfo();
                info.photoImage = photoImage;
                info.Image = new Bitmap(CreateBalloonImage(photoImage));
            }
            return info;
        }
        /// <summary>
        /// 吹出し用の画像を作る
        /// </summary>
        /// <param name="photoImage"></param>
        /// <returns></returns>
        private Bitmap CreateBalloonImage(PhotoImage photoImage)
        {
            if (photoImage == null)
            {
                return null;
            }
            Brush brush = Brushes.Black;
            Bitmap image = new Bitmap(128, 128);
            Graphics graph = Graphics.FromImage(image);

            Color clr = SystemColors.Control;
            Color colorPenAdd = photoImage.GetPinColor();
            SolidBrush brushAdd = new SolidBrush(clr);
            graph.FillRectangle(brushAdd, 0, 0, 128, 128);

            brush = Brushes.Black;
            Pen pen = new Pen(colorPenAdd, 5.0f);
            // The rectangle is drawn 127x127 so its right and bottom edges land on the last pixel
            // of the 128-pixel bitmap.
            graph.DrawRectangle(pen, 0, 0, 127, 127);

            Font font = new Font("MS UI Gothic", 9);

            int posY = 5;
            for (int i = 0; i < 8; i++)
            {
                string text = "";
                if (i < photoImage.LineComment.Count)
                {
                    text = photoImage.LineComment[i];
                }
                graph.DrawString(text, font, brush, 2, posY);
                posY += 15;
            }
            // The GDI objects are released here, but the bitmap itself is returned undisposed.
            pen.Dispose();
            brushAdd.Dispose();
            font.Dispose();
            graph.Dispose();
            return image;
        }
        /// <summary>
        /// Keyed by page index. Each value holds that page's balloons in the order
        /// GetPageBalloonList found them.
        /// </summary>
        public Dictionary<int, List<BalloonInfo>> balloonDict = new Dictionary<int, List<BalloonInfo>>();
        /// <summary>
        /// Empties both the per-page balloon lists and the image list; the bitmaps inside the
        /// balloon entries are not disposed here.
        /// </summary>
        public void ClearBalloon()
        {
            balloonDict.Clear();
            BalloonImageList.Images.Clear();
        }
        public ImageList BalloonImageList = new ImageList();
        /// <summary>
        /// Rebuilds one page's balloons. The earlier entry is dropped and an empty list is
        /// registered first, then one BalloonInfo is added for each key that SearchPhotoImage
        /// resolves to a photo. After the call the page always has an entry, which may be empty.
        /// </summary>
        public void CreateBalloonDict(int page)
        {
            if (balloonDict.ContainsKey(page))
            {
                balloonDict.Remove(page);
            }
            List<BalloonInfo> dics = new List<BalloonInfo>();
            this.balloonDict[page] = dics;
            List<string> sequences = GetPageBalloonList(page);
            foreach (string sequence in sequences)
            {
                // Looks the photo up by the "<block>_<vector>" key built in GetPageBalloonList; a
                // null result is skipped.
                PhotoImage photoImage = xmlDocument.PdfPages[page].SearchPhotoImage(sequence);
                if (photoImage != null)
                {
                    BalloonInfo info = CreateBalloonInfo(photoImage);
                    if (info != null)
                    {
                        dics.Add(info);
                    }
                }
            }
        }
        #endregion
        #region "作者情報取得"
        public int GetLayerCount()
        {
            return xmlDocument.GetLayerCount();
        }
        public int GetSharedLayerCount()
        {
            return xmlDocument.GetSharedLayerList().Count;
        }
        public bool HasSharedLayer()
        {
            if (xmlDocument.GetSharedLayerList().Count > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Personal layers are all layers minus the shared ones; for example, 5 layers with 2
        /// shared gives 3.
        /// </summary>
        public int GetPersonalLayerCount()
        {
            return this.GetLayerCount() - this.GetSharedLayerCount();
        }
        public bool HasPersonalLayer()
        {
            if (this.GetPersonalLayerCount() > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A null author selects the shared layer rows. Any other value, including an empty string,
        /// selects that author's personal layer rows.
        /// </summary>
        public DataRow[] GetLayerList(string author)
        {
            DataRow[] rows;
            if (author == null)
            {
                rows =  xmlDocument.GetSharedLayerRow();
            }
            else
            {
                rows = xmlDocument.GetPersonalLayerRow(author);
            }
            return rows;
        }
        public DataRow[] GetLayerAuthorRow()
        {
            return xmlDocument.GetPersonalLayerRow();
        }
        public List<TerioUser> userList = new List<TerioUser>();
        public List<TerioUser> layerUserList = new List<TerioUser>();
        /// <summary>
        /// レイヤー作者名をサーバ未接続時も表示できるように辞書登録する。
        /// </summary>
        public void CreateLayerDict()
        {
            List<string> authorKeylist = xmlDocument.GetAuthorLayerList();
            if (authorKeylist.Count() <= 0)
            {
                return;
            }
            // This local variable refers to the singleton's layerUserList, not the userList field,
            // and the resolved users are appended to it on every call.
            List<TerioUser> userList = PdfViewData.Instance.layerUserList;
            List<TerioUser> localUserList = new List<TerioUser>();
            if (WebApi.IsApiResultError(Class_fuc._WebApi.GetUserByAccountId(authorKeylist, localUserList)))
            {
                foreach(string accountId in authorKeylist)
                {
                    TerioUser terioUser = new TerioUser();
                    terioUser.Id = accountId;
                    terioUser.Name = accountId;
                    localUserList.Add(terioUser);
                }
            }
            userList.AddRange(localUserList);
            xmlDocument.UpadateLayerAuthorName(localUserList);
        }
        #endregion
        /// <summary>
        /// Collects the distinct non-empty Layer values of the page's blocks whose Author equals
        /// userid exactly. A user with no such blocks yields an empty set.
        /// </summary>
        private HashSet<string> GetPageLayerList(string userid, int page)
        {
            HashSet<string> layerHash = new HashSet<string>();
            foreach (Block block in xmlDocument.PdfPages[page].BlockList)
            {
                if (block.Author == userid && string.IsNullOrEmpty(block.Layer) == false)
                {
                    layerHash.Add(block.Layer);
                }
            }
            return layerHash;
        }
        /// <summary>
        /// SaveJpegWithDraw reads this selection: SelectedLayer becomes the single entry of the
        /// author list, SelectedLayerID the single layer ID, and SelectedLayerAuthor a separate
        /// argument.
        /// </summary>
        public LayerMode SelectedLayerType = LayerMode.SelectLayer;
        public string SelectedLayerID = "";
        public string SelectedLayer { get; set; }
        public string SelectedLayerAuthor { get; set; }
        /// <summary>
        /// 指定ページの添付画像リストを取得する
        /// </summary>
        /// <param name="page_"></param>
        /// <returns></returns>
        public List<string> GetPageJpegList(int page_)
        {
            List<string> ret = new List<string>();
            foreach (Block drawBlock in xmlDocument.PdfPages[page_].BlockList)
            {
                foreach (Vector drawVector in drawBlock.Vectors)
                {
                    if (drawVector.GetType().FullName == "BelvoZo.PhotoImage")
                    {
                        ret.Add(Path.Combine(PdfViewData.Instance.GetJpegFolder(), (drawVector as BelvoZo.PhotoImage).GetExtensionFileName()));
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// JPEGのサムネイル画像を作成
        /// </summary>
        /// <param name="jpegList">JPEGリスト</param>
        public void CreateJpegThumb(List<string> jpegList)
        {
            foreach (string jpegFullPath in jpegList)
            {
                // Image.FromStream throws ArgumentException on data it cannot decode, and GDI+
                // reports some invalid images as OutOfMemoryException. Both catches delete the
                // source file, log it, and let the loop continue with the next path.
                try
                {
                    //サムネイル画像がない場合は作成
                    if(File.Exists(jpegFullPath) && File.Exists(jpegFullPath +".thumb")==false){
                        Image img;
                        // The using blocks close the file before either catch block runs, which is
                        // what lets the damaged source be deleted there.
                        using (FileStream fs = new FileStream(jpegFullPath, FileMode.Open))
                        {
                            using (Image jpegImage = Image.FromStream(fs))
                            {
                                // ZoomImage fits the image into 128x128 on a white background.
                                img = Utility.ImageUtility.ZoomImage(new Bitmap(jpegImage), 128, 128, Color.White);
                            }
     
                        }
                        img.Save(jpegFullPath + ".thumb");
                    }
                }
                catch (ArgumentException)
                {
                    //JPEG上書き保存時に同期が取れずに破損した状態の場合はファイル削除
                    File.Delete(jpegFullPath);
                    // Logged at WriteLog level 2 after the delete.
                    List<string> logs = new List<string>();
                    logs.Add("The damaged attached image has been deleted.");
                    logs.Add("File name:" + jpegFullPath);
                    Class_fuc.WriteLog(2, logs.ToArray());
                }
                catch (OutOfMemoryException)
                {
                    //JPEG上書き保存時に同期が取れずに破損した状態の場合はファイル削除
                    File.Delete(jpegFullPath);
                    // Same handling as the ArgumentException case above.
                    List<string> logs = new List<string>();
                    logs.Add("The damaged attached image has been deleted.");
                    logs.Add("File name:" + jpegFullPath);
                    Class_fuc.WriteLog(2, logs.ToArray());
                }
            }
        }
        /// <summary>
        /// 貼り付け対象のファイルを生成する
        /// </summary>
        /// <param name="srcFile"></param>
        /// <param name="photoImage"></param>
        public void CreatePasteFile(string srcFile, PhotoImage photoImage)
        {
            if (System.IO.File.Exists(srcFile))
            {
                string path = Instance.GetPastePhotoFolder();
                string pasteFlieFullName = System.IO.Path.Combine(path, photoImage.GetExtensionFileName());
                if (System.IO.File.Exists(pasteFlieFullName) == false)
                {
                    if (System.IO.Directory.Exists(path) == false)
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                    

                    Bitmap srcBitmap=null;
                    try
                    {
                        // The image is copied into a new Bitmap inside the using, so the file that
                        // Image.FromFile holds open is released before drawing and before srcFile
                        // may be deleted.
                        using (Image image = Image.FromFile(srcFile))
                        {
                            srcBitmap = new Bitmap(image);
                        }
                    }
                    catch (Exception)
                    {
                        //貼付イメージ作成時に破損している場合はファイル削除
                        File.Delete(srcFile);
                        // On any load failure, srcFile has already been deleted; the method logs
                        // at level 2 and returns without creating the paste file.
                        List<string> logs = new List<string>();
                        logs.Add("The damaged attached image has been deleted.");
                        logs.Add("File name:" + srcFile);
                        Class_fuc.WriteLog(2, logs.ToArray());
                        return;
                    }
                    using (srcBitmap)
                    {
                        int dpiHeight = 0;
                        int dpiWidth = 0;
                        // Tags 0x011a and 0x011b are read into dpiWidth and dpiHeight only when
                        // stored as 16-bit unsigned values (type 3). Any other storage leaves 0,
                        // which selects the pixel-based sizing below.
                        foreach (PropertyItem item in srcBitmap.PropertyItems)
                        {
                            if (item.Id == 0x011a && item.Type == 3)
                            {
                                dpiWidth = BitConverter.ToUInt16(item.Value, 0);
                            }
                            else if (item.Id == 0x011b && item.Type == 3)
                            {
                                dpiHeight = BitConverter.ToUInt16(item.Value, 0);
                            }
                        }

                        Graphics graph = Graphics.FromImage(srcBitmap);
                        // A temporary Page that holds only this photo's block list and is sized to
                        // the bitmap, so Page.Draw paints the annotations in the bitmap's own
                        // pixel coordinates.
                        Page page = new Page();
                        page.BlockList = photoImage.BlockList;
                        page.ChageOwner(page.BlockList);

                        page.BaseX = 0;
                        page.BaseY = 0;
                        page.CanvasWidth = srcBitmap.Width;
                        page.CanvasHeight = srcBitmap.Height;
                        try
                        {
                            page.RasterWidth = srcBitmap.Width;
                            page.RasterHeight = srcBitmap.Height;
                        }
                        catch { }

                        // Without both values, one point equals one pixel. Otherwise the size in
                        // points is pixels / dpi * 72, so 1200 pixels at 300 gives 4 * 72 = 288
                        // points and a PixcelPerPoint of 1200 / 288, about 4.17.
                        if (dpiHeight == 0 || dpiWidth == 0)
                        {
                            page.PageHeight = page.RasterHeight;
                            page.PageWidth = page.RasterWidth;
                            page.PixcelPerPoint = 1.0;
                        }
                        else
                        {
                            page.PageHeight = (page.RasterHeight / dpiHeight) * 72.0;
                            page.PageWidth = (page.RasterWidth / dpiWidth) * 72.0;
                            page.PixcelPerPoint = page.RasterWidth / page.PageWidth;
                        }
                        page.ZoomRate = 1.0;
                        page.Draw(graph);

                        graph.Dispose();
                        // Finds the installed JPEG encoder by its format GUID so the quality
                        // parameter can be passed to Save.
                        ImageCodecInfo codecInfo = null;
                        
                        foreach (ImageCodecInfo info in ImageCodecInfo.GetImageEncoders())
                        {
                            if (info.FormatID == ImageFormat.Jpeg.Guid)
                            {
                                codecInfo = info;
                                break;
                            }
                        }
                        long quality = 80L;
                        EncoderParameter qualityParam = new EncoderParameter(Encoder.Quality, quality);
                        EncoderParameters encoderParams = new EncoderParameters(1);
                        encoderParams.Param[0] = qualityParam;
                        srcBitmap.Save(pasteFlieFullName, codecInfo, encoderParams);
                    }
                }
            }
        }
        public FilterType EntryPersonFilter { get; set; }
        public ShowAdd ShowAddFilter { get; set; }
        /// <summary>
        /// Builds the editor list from the mark XML. With no argument it clears editerList and
        /// loads XmlName; with addDoc it merges that document into the current list. Each
        /// mark/page/block without deleteFlg="1" and without a layer value adds its author once,
        /// and later blocks can only move EditTime forward. New IDs are then resolved through the
        /// web API. Returns false on an API error or any exception, including a block that lacks
        /// its author or time attribute.
        /// </summary>
        public bool CreateEditerList(XmlDocument addDoc = null)
        {
            try
            {
                if (addDoc == null)
                {
                    this.editerList.Clear();
                }
                     //編集者作成
                List<TerioUser> userList = new List<TerioUser>(); //ユーザーリスト

                List<string> idArray = new List<string>();
                XmlDocument doc;
                if (addDoc == null)
                {
                    doc = new XmlDocument();
                    // With no resolver set, external DTDs or entities referenced by the file are
                    // not fetched during Load.
                    doc.XmlResolver = null;
                    doc.Load(this.XmlName);
                }
                else
                {
                    doc = addDoc;
                }
                foreach (XmlNode pageNode in doc.DocumentElement.SelectNodes("mark/page"))
                {
                    foreach (XmlNode markNode in pageNode.SelectNodes("block"))
                    {
                        if (markNode.Attributes["deleteFlg"] != null && "1" == markNode.Attributes["deleteFlg"].Value)
                        {
                            //削除フラグつきの物は除外
                            continue;
                        }
                        string author = markNode.Attributes["author"].InnerText;
                        // Dashes become slashes, so yyyy-MM-dd HH:mm:ss is kept as yyyy/MM/dd
                        // HH:mm:ss. EditTime comparisons are plain string comparisons on this
                        // form.
                        string time = markNode.Attributes["time"].InnerText.Replace("-", "/");
                        string Layer = "";
                        // A missing layer attribute throws on InnerText and is caught, which
                        // leaves Layer empty so the block counts as a non-layer block.
                        try{
                            Layer = markNode.Attributes["layer"].InnerText;
                        }catch{
                        }
                        if (string.IsNullOrEmpty(Layer)) {
                            //レイヤーへの記入した内容は編集者一覧に含めないようになりました。
                            //言い換えるとレイヤーのものはがレイヤに保存してあるので、
                            //全レイヤーをみれば編集者一覧が作られるので必須ではなかったようです。

                            EditerInfo editer = this.editerList.Find(
                                    delegate(EditerInfo x)
                                    {
                                        return x.AccountId == author;
                                    }
                            );
                            if (editer == null)
                            {
                                EditerInfo eInf = new EditerInfo();
                                eInf.AccountId = author;
                                eInf.EditTime = time;
                                this.editerList.Add(eInf);
                                idArray.Add(author);
                            }
                            else
                            {
                                // string.Compare keeps the later time, as long as all times share
                                // the same fixed-width digit layout.
                                if (string.Compare(time, editer.EditTime) > 0)
                                {
                                    editer.EditTime = time;
                                }
                            }
                        }
                    }
                }
                //IDからユーザー情報を取り出す
                List<TerioUser> outUserList = new List<TerioUser>();

                // Only IDs first seen during this call are requested.
                if (WebApi.IsApiResultError(Class_fuc._WebApi.GetUserByAccountId(idArray, outUserList)))
                {
                    return false;
                }
                userList.AddRange(outUserList);

                //セクション情報を取り出す
                List<TerioSection> sectionList = new List<TerioSection>();
                if (WebApi.IsApiResultError(Class_fuc._WebApi.GetSection(sectionList)))
                {
                    return false;
                }
                foreach (EditerInfo editer in this.editerList)
                {
                    TerioUser user = userList.Find(delegate(TerioUser x)
                    {
                        return x.Id == editer.AccountId;
                    });
                    // An editor with no matching user gets its account ID as its name. SectionName
                    // is set only when the section ID matches a returned section.
                    if (user != null)
                    {
                        editer.Name = user.Name;
                        editer.SectionId = user.SectionID;
                    }
                    else
                    {
                        editer.Name = editer.AccountId;
                    }
                    TerioSection section = sectionList.Find(delegate(TerioSection x)
                    {
                        return x.Id == editer.SectionId;
                    });
                    if (section != null)
                    {
                        editer.SectionName = section.Name;
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        #region "JPEG"
        /// <summary>
        /// Writes outName as inName with the matching photo's annotations drawn on it. The photo is
        /// searched on page PageNo according to DispLayerMode: Layer0 searches layer 0, SelectLayer
        /// and SharedLayer search the selected layer, and any other mode searches nothing. The
        /// result is saved as JPEG at the given quality.
        /// </summary>
        public void SaveJpegWithDraw(string inName, string outName, long quality = 80L)
        {
            Page page = xmlDocument.PdfPages[PageNo];
            PhotoImage photoImage = null;
            if (Instance.DispLayerMode == LayerMode.Layer0)
            {
                photoImage = page.SearchPhotoImageFromLayer0(inName);
            }
            if (Instance.DispLayerMode == LayerMode.SelectLayer || Instance.DispLayerMode == LayerMode.SharedLayer)
            {
                List<string> author = new List<string>();
                author.Add(Instance.SelectedLayer);
                List<string> layerID = new List<string>();
                layerID.Add(instance.SelectedLayerID);
                photoImage = page.SearchPhotoImageFromSelectLayer(inName, Instance.SelectedLayerAuthor, author, layerID);
            }
            // This covers both a search miss and a layer mode that searches nothing. The file is
            // then copied unchanged, overwriting any existing outName.
            if (photoImage == null)
            {
                System.IO.File.Copy(inName, outName, true);
                return;
            }
            Bitmap bmp;
            using (Image jpegImage = Image.FromFile(inName))
            {
                // The pixels are copied so that inName is released when the using ends, and the
                // property items are then set on the copy one by one.
                bmp = new Bitmap(jpegImage);
                for (int i = 0; i < jpegImage.PropertyItems.Length; i++)
                {
                    PropertyItem item = jpegImage.PropertyItems[i];

                    // 修正日時
                    if (item.Id == 0x9004 - 1 + 1 && item.Type == 2 && false)
                    {
                    }
                    // An ASCII (type 2) item 0x9004 gets the current local time as yyyy:MM:dd
                    // HH:mm:ss plus a trailing NUL, and Len is updated to match: 19 characters
                    // plus the NUL gives 20.
                    if (item.Id == 0x9004 && item.Type == 2)
                    {
                        DateTime dtf = DateTime.Now;
                        string newdate = dtf.ToString("yyyy:MM:dd HH:mm:ss");
                        item.Value = System.Text.Encoding.ASCII.GetBytes(newdate + "\0");
                        item.Len = item.Value.Length;
                    }
                    // プロパティ変更
                    bmp.SetPropertyItem(item);
                }
            }
            using (bmp)
            {
                int dpiHeight = 0;
                int dpiWidth = 0;
                // Unlike CreatePasteFile, values stored as rationals (type 5) are also accepted
                // here and read through ImageUtility.RationalValue.
                foreach (PropertyItem item in bmp.PropertyItems)
                {
                    if (item.Id == 0x011a && item.Type == 3)
                    {
                        dpiWidth = BitConverter.ToUInt16(item.Value, 0);
                    }
                    else if (item.Id == 0x011b && item.Type == 3)
                    {
                        dpiHeight = BitConverter.ToUInt16(item.Value, 0);
                    }
                    else if (item.Id == 0x011a && item.Type == 5)
                    {
                        dpiWidth = ImageUtility.RationalValue(item);
                    }
                    else if (item.Id == 0x011b && item.Type == 5)
                    {
                        dpiHeight = ImageUtility.RationalValue(item);
                    }
                }

                Graphics graph = Graphics.FromImage(bmp);
                Page page1 = new Page();
                page1.BlockList = photoImage.BlockList;
                page1.ChageOwner(page1.BlockList);

                page1.BaseX = 0;
                page1.BaseY = 0;
                page1.CanvasWidth = bmp.Width;
                page1.CanvasHeight = bmp.Height;
                try
                {
                    page1.RasterWidth = bmp.Width;
                    page1.RasterHeight = bmp.Height;
                }
                catch { }
                // Uses the same point sizing as CreatePasteFile: one point per pixel without both
                // values, otherwise pixels / dpi * 72.
                if (dpiHeight == 0 || dpiWidth == 0)
                {
                    page1.PageHeight = page1.RasterHeight;
                    page1.PageWidth = page1.RasterWidth;
                    page1.PixcelPerPoint = 1.0;
                }
                else
                {
                    page1.PageHeight = (page1.RasterHeight / dpiHeight) * 72.0;
                    page1.PageWidth = (page1.RasterWidth / dpiWidth) * 72.0;
                    page1.PixcelPerPoint = page1.RasterWidth / page1.PageWidth;
                }
                
                page1.ZoomRate = 1.0;
                page1.Draw(graph);

                graph.Dispose();
                ImageCodecInfo codecInfo = null;
                foreach (ImageCodecInfo info in ImageCodecInfo.GetImageEncoders())
                {
                    if (info.FormatID == ImageFormat.Jpeg.Guid)
                    {
                        codecInfo = info;
                        break;
                    }
                }
                EncoderParameter qualityParam = new EncoderParameter(Encoder.Quality, quality);
                EncoderParameters encoderParams = new EncoderParameters(1);
                encoderParams.Param[0] = qualityParam;
                // Saved through a stream, so a backslash path opens under Mono as it does for File.Copy.
                using (FileStream outStream = new FileStream(outName, FileMode.Create, FileAccess.Write))
                {
                    bmp.Save(outStream, codecInfo, encoderParams);
                }
            }
        }
        #endregion

        #region "改ざん情報"
        /// <summary>
        /// IsEditState depends on this order, because every member strictly between None and Select
        /// counts as an edit mode. New edit modes belong before Select, and non-edit states after
        /// it.
        /// </summary>
        public enum EditStateNum
        {
            None,
            Memo_Line, //めも線
            Memo_LineLine, //直線
            Memo_LineArrow, //矢印
            Memo_Shape, //楕円
            Memo_ShapeSquare, //正方形・長方形
            Memo_String, //文字
            Memo_StringBalloon, //ふきだし
            Check_Check, //チェック。以下members.xsdのPlusLabelType参照
            Check_ReverseCheck, //レ
            Check_Circle, //丸
            Check_Cross, //×
            Check_Triangle, //三角
            Check_String, //文字
            Camera_Pin, //写真添付
            Camera_Paste, //写真貼付け
            Camera_PasteLine, //写真貼付け(引き出し線付き)
            Camera_FirstPin, //写真添付（新規ダイアログ）

            Select,//編集対象選択
        }
        public bool OutputTamperDetectionMessage { get; set; }
        /// <summary>
        /// Resets the edit-menu fields to the values their declarations start with and empties
        /// EditClickPointList. EDIT_Thickness, EDIT_ThicknessUser and EditState are not touched
        /// here.
        /// </summary>
        public void ClearEditMenu()
        {

            EDIT_Color = EditColor.Black;
            EDIT_Size = EditSize.Size8;
            EDIT_ColorUser = Color.Black;
            EDIT_SizeUser = 0.0;
            EDIT_PinNo1 = "";
            EDIT_PinNo2 = -1;
            DeleteSelectBlockId = -1;
            PhotoNextSerialNumber = -1;
            EDIT_CommentNo1 = "";
            EDIT_CommentNo2 = -1;
            EDIT_IconSelectMenuEdit = EditStateNum.None;
            EDIT_IconSelectMenuEdit_Photo = null;
            EDIT_IconSelectMenuEdit_Size = "";
            EDIT_IconSelectMenuEdit_Thickness = "";
            EDIT_ContextMenuSelect = false;
            EDIT_ContextMenuSelectEditColor = Color.Black;
            EDIT_Filter = EditFilter.Myself;
            EditClickPointList.Clear();
            EDIT_ContextMenuCamera_PinDirection = BelvoZoDocument.PinDirectionNum.PinDirectionM45;
            EDIT_IconSelectMenuPinDirection = BelvoZoDocument.PinDirectionNum.PinDirectionNotSet;
        }
        
        #region "編集者情報"
        public enum EditFilter
        {
            Myself,
            Other
        }
        /// <summary>
        /// Shared by CreateEditerList and AddEditerList. Each account ID appears at most once,
        /// because both methods search the list before adding.
        /// </summary>
        public List<EditerInfo> editerList = new List<EditerInfo>();
        public List<string> selectedEditerUserList = new List<string>();
        /// <summary>
        /// Handles one ID the way CreateEditerList handles one block: a new ID is added with
        /// dateTime and looked up, while a known ID only moves to a later dateTime. Every editor's
        /// name and section are then filled in again. Returns false on an API error; exceptions are
        /// not caught here.
        /// </summary>
        public bool AddEditerList(string id, string dateTime)
        {
            //編集者作成
            List<TerioUser> userList = new List<TerioUser>(); //ユーザーリスト

            List<string> idArray = new List<string>();

            EditerInfo editer = this.editerList.Find(
                                    delegate(EditerInfo x)
                                    {
                                        return x.AccountId == id;
                                    }
                            );
            if (editer == null)
            {
                EditerInfo eInf = new EditerInfo();
                eInf.AccountId = id;
                eInf.EditTime = dateTime;
                this.editerList.Add(eInf);
                idArray.Add(id);
            }
            else
            {
                if (string.Compare(dateTime, editer.EditTime) > 0)
                {
                    editer.EditTime = dateTime;
                }
            }
            //IDからユーザー情報を取り出す
            List<TerioUser> outUserList = new List<TerioUser>();

            if (WebApi.IsApiResultError(Class_fuc._WebApi.GetUserByAccountId(idArray, outUserList)))
            {
                return false;
            }
            userList.AddRange(outUserList);

            //セクション情報を取り出す
            List<TerioSection> sectionList = new List<TerioSection>();
            if (WebApi.IsApiResultError(Class_fuc._WebApi.GetSection(sectionList)))
            {
                return false;
            }
            foreach (EditerInfo editerInf in this.editerList)
            {
                TerioUser user = userList.Find(delegate(TerioUser x)
                {
                    return x.Id == editerInf.AccountId;
                });
                if (user != null)
                {
                    editerInf.Name = user.Name;
                    editerInf.SectionId = user.SectionID;
                }
                else
                {
                    editerInf.Name = editerInf.AccountId;
                }
                TerioSection section = sectionList.Find(delegate(TerioSection x)
                {
                    return x.Id == editerInf.SectionId;
                });
                if (section != null)
                {
                    editerInf.SectionName = section.Name;
                }
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Compares the underlying int values, so this is true for Memo_Line through
        /// Camera_FirstPin and false for None and Select.
        /// </summary>
        public bool IsEditState()
        {
            //起動時はEditStateは常に None
            //編集時はMemo_Lineなどの編集中の状態が入る
            if ((int)EditState > (int)EditStateNum.None &&
                (int)EditState < (int)EditStateNum.Select)
            {
                return true;
            }
            return false;
        }
        /// <summary>添付以外の編集オブジェクトがある時true</summary>
        public bool IsOnlyEditState()
        {
            // True only for the straight line, arrow and rectangle states.
            if (EditState == EditStateNum.Memo_LineLine  ||
                EditState == EditStateNum.Memo_LineArrow ||
                EditState == EditStateNum.Memo_ShapeSquare)
            {
                return true;
            }
            return false;
        }

        public EditStateNum EditState = EditStateNum.None;//起動時はここにもかかれないように！
        #region "編集メニュー"
        /// <summary>
        /// Callback fields for the preview. Each is null until it is assigned, and invoking an
        /// unassigned one throws NullReferenceException.
        /// </summary>
        public delegate void delReDraw(LayerMode layerMode, List<string> editer);
        public delReDraw ReDraw;

        public delegate void delStartSavePdf();
        public delStartSavePdf StartSavePdf;

        public delegate void delEndSavePdf();
        public delEndSavePdf EndSavePdf;

        public delegate void delPrintStart();
        public delPrintStart PrintStart;

        public delegate void delPrintEnd();
        public delPrintEnd PrintEnd;

        public delegate void delPrintCancel();
        public delPrintCancel PrintCancel;

        public enum EditColor
        {
            Black, //黒
            Red, //赤
            Green, //緑
            Blue, //青
            Yellow, //黄色
            Purple, //紫
            SkyBlue, //空色
            White, //白
            Other,
        }
        public Color EDIT_ColorUser = System.Drawing.Color.Black;
        public EditThickness EDIT_Thickness = EditThickness.Thickness1;
        public double EDIT_ThicknessUser = 0.0;
        public enum EditThickness
        {
            Thickness1,
            Thickness3,
            Thickness5,
            Thickness8,
            Thickness10,
            Thickness12,
            Thickness14,
            Thickness16,
            Other,
        }
        public EditColor EDIT_Color = EditColor.Black;

        public EditSize EDIT_Size = EditSize.Size8;
        public enum EditSize
        {
            Size8,
            Size10,
            Size12,
            Size14,
            Size16,
            Size20,
            Size26,
            Size34,
            Other,
        }
        public double EDIT_SizeUser = 0.0;
        public const int PINNO_MAX = 999;
        public string EDIT_PinNo1 = "";
        /// <summary>
        /// -1 is the reset value that ClearEditMenu gives EDIT_PinNo2, DeleteSelectBlockId,
        /// PhotoNextSerialNumber and EDIT_CommentNo2.
        /// </summary>
        public int EDIT_PinNo2 = -1;
        public int DeleteSelectBlockId = -1;
        public int PhotoNextSerialNumber = -1;

        public string EDIT_CommentNo1 = "";
        public int EDIT_CommentNo2 = -1;

        public EditStateNum EDIT_IconSelectMenuEdit = EditStateNum.None;
        public PhotoClickArgs EDIT_IconSelectMenuEdit_Photo;
        public string EDIT_IconSelectMenuEdit_Size = "";
        public string EDIT_IconSelectMenuEdit_Thickness = "";
   
        public bool EDIT_ContextMenuSelect = false;
        public Color EDIT_ContextMenuSelectEditColor = System.Drawing.Color.Black;
        public EditFilter EDIT_Filter = EditFilter.Myself;

        /// <summary>
        /// Uses the WPF System.Windows.Point type, not the System.Drawing Point aliased at the top
        /// of the file.
        /// </summary>
        public List<System.Windows.Point> EditClickPointList = new List<System.Windows.Point>();
        public BelvoZoDocument.PinDirectionNum EDIT_ContextMenuCamera_PinDirection = BelvoZoDocument.PinDirectionNum.PinDirectionM45;
        public BelvoZoDocument.PinDirectionNum EDIT_IconSelectMenuPinDirection = BelvoZoDocument.PinDirectionNum.PinDirectionNotSet;
        #endregion
        #endregion
    }
    /// <summary>
    /// One entry of editerList per author. Every string starts empty, so comparisons and display on
    /// a fresh entry never meet null.
    /// </summary>
    public class EditerInfo
    {
        public string AccountId { get; set; }
        public string Name { get; set; }
        public string EditTime{get;set;}
        public string SectionId { get; set; }
        public string SectionName { get; set; }
        public EditerInfo()
        {
            this.AccountId="";
            this.Name="";
            this.EditTime = "";
            this.SectionId = "";
            this.SectionName = "";
        }
    }
    public class BalloonInfo
    {
        public PhotoImage photoImage { get; set; }
        public Bitmap Image { get; set; }

        public BalloonInfo()
        { }
        /// <summary>
        /// Keeps its own copy of image, so the caller may dispose the bitmap it passed in.
        /// </summary>
        public BalloonInfo(PhotoImage photoImage,Bitmap image)
        {
            this.photoImage = photoImage;
            this.Image = new Bitmap(image);
        }
    }

}
