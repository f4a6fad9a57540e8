/*
 * Builds photo album workbooks from a template. SpreadsheetLight opens the template and a subclass
 * fills the report sheet, plus an optional cover. The saved file is then reopened with the Open
 * XML SDK to rewrite picture anchors, apply wrap and date formats, and drop every sheet except
 * Report and Cover. Photos, drawing captures and file names are gathered first through the Add
 * methods. WriteImage centres each picture in a keyword's cell range and stores its bottom-right
 * marker per sheet in toMakerDict; the anchor rewrite later pairs those markers with the saved
 * pictures in order. ErrNo keeps the first error code set after a document opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Drawing.Imaging;
using System.Xml;
using SpreadsheetLight;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Drawing.Spreadsheet;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml;
using BelvoZo;
using Picture = DocumentFormat.OpenXml.Drawing.Spreadsheet.Picture;
using FromMarker = DocumentFormat.OpenXml.Drawing.Spreadsheet.FromMarker;
using ToMarker = DocumentFormat.OpenXml.Drawing.Spreadsheet.ToMarker;
using Page = BelvoZo.Page;
namespace PhotoAlbum
{

    /// <summary>
    /// PhotoAlbumの基底クラス
    /// </summary>
    public abstract class PhotoAlbumBase : IDisposable
    {
        #region プロパティ
        /// <summary>
        /// テンプレート
        /// </summary>
        protected string Template { get; set; }
        /// <summary>
        /// テンプレートを返す
        /// </summary>
        /// <returns>テンプレート</returns>
        public string GetTemplate() { return Template; }

        /// <summary>
        /// テンプレートを設定する
        /// </summary>
        /// <param name="template">テンプレート</param>
        /// <returns>無し</returns>
        public void SetTemplate(string template) { Template = template; }

        /// <summary>
        /// シート名(アルバム種別依存)
        /// </summary>
        public string SheetName { get; protected set; }

        /// <summary>
        /// Debug時の百科事典版true,本番false
        /// </summary>
        public bool Edition { get; set; }
        /// <summary>
        /// エラー番号を設定する
        /// </summary>
        /// <param name="no">エラー番号</param>
        public void SetErrNo(int no) 
        {
            // Only the first error is kept: once ErrNo is nonzero, later calls are ignored. So
            // when an inner catch records a code and rethrows, the outer catch's code does not
            // replace it; CreateEditImage, for example, ends with 3, not 4, when copying fails.
            // OpenDocument sets ErrNo back to 0 at the start of each run.
            if(ErrNo == 0)
                ErrNo = no; 
        }
        
        /// <summary>
        /// 編集中のシート名(PhotoAlbumBase.REPORT_NAMEまたはPhotoAlbumBase.COVER_NAME)
        /// </summary>
        public string ChangeSheetName { get; protected set; }
        /// <summary>
        /// dpi(アルバム毎に継承クラスで指定)
        /// </summary>
        protected float Dpi { get; set; }

        /// <summary>
        /// 最終アルバムの種類指定
        /// </summary>
        public PhotoAlbumType Type { get; protected set; }
        /// <summary>
        /// 対象建物(標準フォーム３・４で出力)
        /// </summary>
        public string TargetBuilding { set; get; }
        /// <summary>
        /// フレームボーダー幅(アルバム毎に継承クラスで指定)
        /// </summary>
        protected double RuleWidth { get; set; }

        #endregion
        #region 定数
        /// <summary>
        /// デフォルトのシート名
        /// </summary>
        public const string REPORT_NAME = "Report";
        /// <summary>
        /// デフォルトの表紙シート名
        /// </summary>
        public const string COVER_NAME = "Cover";
        #endregion
        #region 変数

        /// <summary>
        /// エラー番号
        /// </summary>
        public int ErrNo;
        /// <summary>
        /// 新しいピクチャー挿入後のタグ付け
        /// </summary>
        protected Dictionary<string, List<Marker>> toMakerDict = new Dictionary<string, List<Marker>>();
        /// <summary>
        /// 貼り付けをするフォトデータのリスト
        /// </summary>
        protected List<PhotoImage> photoImageList = new List<PhotoImage>();
        /// <summary>
        /// 描画画面取得の画像リスト
        /// </summary>
        protected List<Bitmap> drawingCaptureList = new List<Bitmap>();
        /// <summary>
        /// 取込んだファイル名のリスト
        /// </summary>
        protected List<string> fileNameList = new List<string>();
        /// <summary>
        /// レポートシートでテキストの折り返しをする位置のリスト
        /// </summary>
        protected List<MarkerWrap> targetWrapTextList = new List<MarkerWrap>();
        /// <summary>
        /// 表紙シートでテキストの折り返しをする位置のリスト
        /// </summary>
        protected List<MarkerWrap> targetCoverWrapTextList = new List<MarkerWrap>();
        /// <summary>
        /// 日付位置のリスト
        /// </summary>
        protected List<MarkerWrap> targetDateTimeCellList = new List<MarkerWrap>();

        /// <summary>
        /// そのクラスが破棄済みか
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Excelのドキュメント(SpreadsheetLight用)
        /// </summary>
        protected SLDocument sl;
        #endregion
        #region 構築
        /// <summary>
        /// Only stores the template path and resolution. No file is opened until OpenDocument, and
        /// SheetName, RuleWidth and Type are not set here.
        /// </summary>
        public PhotoAlbumBase(string template,float dpi)
        {
            // Template is later combined with the executable's directory, so a relative name
            // resolves there, while an absolute path replaces that directory under Path.Combine's
            // rules.
            Template = template;
            // Dpi is the pixel density used by ConvPixelToEMU and by the border conversion in
            // WriteImage. At 96, for example, 96 pixels map to 914,400 EMU, one inch.
            Dpi = dpi;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~PhotoAlbumBase()
        {
            // The finalizer passes false, so the SpreadsheetLight document is not touched; it is a
            // managed object that may already be finalized, and only the disposed flag is set.
            Dispose(false);
        }

        #endregion

        #region public
        /// <summary>
        /// フォトデータを追加
        /// </summary>
        /// <param name="photoImage">フォトデータ<see cref="PhotoImage"/></param>
        public virtual void AddPhotoImage(PhotoImage photoImage)
        {
            // Photos keep their insertion order, and the indexer reaches them by that position.
            photoImageList.Add(photoImage);
        }
        /// <summary>
        /// フォトデータの数を取得
        /// </summary>
        /// <returns>フォトデータの数</returns>
        public virtual int GetPhotoImageCount()
        {
            // Counts the photos added since the last RemoveAllPhotoImage.
            return photoImageList.Count;
        }

        /// <summary>
        /// ページ描画画面を追加
        /// </summary>
        /// <param name="image">ページ描画画面のビットマップ</param>
        public virtual void AddDrawingCapture(Bitmap image)
        {
            // The bitmap reference is stored as given. MakeCover copies it before each WriteImage
            // call because WriteImage disposes the image it receives, and a capture keyword's
            // 1-based Index selects the position in this list.
            drawingCaptureList.Add(image);
        }
        /// <summary>
        /// ページ描画画面をリセット
        /// </summary>
        public virtual void RemoveAllDrawingCapture()
        {
            // Drops the references only; the bitmaps themselves are not disposed here.
            drawingCaptureList.Clear();
        }
        /// <summary>
        /// 添付ファイル名を追加
        /// </summary>
        /// <param name="fleName">ファイル名</param>
        public virtual void AddFileName(string fleName)
        {
            // MakeCover reads these names by the 1-based Index of a file-name keyword, so the
            // order of calls decides which cell gets which name.
            fileNameList.Add(fleName);
        }

        /// <summary>
        /// 添付ファイル名をリセット
        /// </summary>
        public virtual void RemoveAllFileName()
        {
            // Clears the names; a later cover build with file-name keywords then finds no entries
            // for their indices.
            fileNameList.Clear();
        }

        /// <summary>
        /// フォトデータをリセット
        /// </summary>
        public virtual void RemoveAllPhotoImage()
        {
            // Empties the list that the indexer and GetPhotoImageCount work on.
            photoImageList.Clear();
        }
        #endregion

        /// <summary>
        /// pixel単位からEMU単位に変換
        /// </summary>
        /// <param name="pixel">pixel</param>
        /// <returns>EMU</returns>
        protected virtual double ConvPixelToEMU(double pixel)
        {
            //  1 inch = 914,400 EMU
            return pixel * 914400d / Dpi;
        }

        /// <summary>
        /// テンプレートファイルを開く
        /// </summary>
        /// <returns>成否</returns>
        protected virtual bool OpenDocument()
        {
            // Any failure while locating, opening, renaming or moving the sheet is reported as
            // error 1 with a false return.
            try
            {
                // Reset so that SetErrNo records the first error of this run and is not blocked by
                // a code left from an earlier report.
                this.ErrNo = 0;
                // テンプレートファイルを取得
                string dir = Path.GetDirectoryName(Application.ExecutablePath);
                string path = Path.Combine(dir, Template);

                // Opens the template with the worksheet named by SheetName selected, so later
                // SpreadsheetLight calls through sl edit that sheet.
                sl = new SLDocument(path,SheetName);
                // ChangeSheetName is set before the rename because the rename, the move and
                // MakeReport's later SetDateFormat call all refer to the sheet by this fixed name.
                ChangeSheetName = REPORT_NAME;
                sl.RenameWorksheet(SheetName,ChangeSheetName); // リネーム
                // Putting the renamed sheet at position 1 makes the report the first sheet. Other
                // template sheets stay in the document until DeletelUnnecessarySheet removes them
                // from the saved file.
                sl.MoveWorksheet(ChangeSheetName, 1);
            }
            catch (Exception)
            {
                SetErrNo(1);
                return false;
            }
            return true;
        }
        /// <summary>
        /// テンプレートファイルを開く(表紙あり)
        /// </summary>
        /// <param name="reportSheet">レポートのシート名</param>
        /// <param name="coverSheet">表紙のシート名</param>
        /// <returns>成否</returns>
        protected virtual bool OpenDocument(string reportSheet,string coverSheet)
        {
            try
            {
                // Same reset as the single-sheet variant, so a failure here records error 130 even
                // after an earlier run.
                this.ErrNo = 0;
                // テンプレートファイルを取得
                string dir = Path.GetDirectoryName(Application.ExecutablePath);
                string path = Path.Combine(dir, Template);

                // With no cover sheet name, only the report sheet is opened, renamed to Report and
                // placed first. ChangeSheetName is not set here; MakeReport sets it before each
                // sheet is built.
                if(string.IsNullOrEmpty(coverSheet))
                {
                    sl = new SLDocument(path, reportSheet);
                    sl.RenameWorksheet(reportSheet, PhotoAlbumBase.REPORT_NAME); // リネーム
                    sl.MoveWorksheet(PhotoAlbumBase.REPORT_NAME, 1);                    
                }
                else
                {
                    // The document opens on the cover sheet. The cover becomes Cover at position 1
                    // and the report becomes Report at position 2, so the saved workbook shows the
                    // cover first.
                    sl = new SLDocument(path,coverSheet);
                    sl.RenameWorksheet(coverSheet, PhotoAlbumBase.COVER_NAME); // リネーム
                    sl.MoveWorksheet(PhotoAlbumBase.COVER_NAME, 1);
                    sl.RenameWorksheet(reportSheet,PhotoAlbumBase.REPORT_NAME); // リネーム
                    sl.MoveWorksheet(PhotoAlbumBase.REPORT_NAME, 2);
                }
            }
            catch (Exception)
            {
                // Any failure in the two-sheet variant is reported as error 130.
                SetErrNo(130);
                return false;
            }
            return true;
        }
        /// <summary>
        /// ドキュメントを指定ファイルに保存し閉じる
        /// </summary>
        /// <param name="outputPath">出力先のファイ</param>
        /// <returns>成否</returns>
        protected virtual bool CloseDocument(string outputPath)
        {
            // With no open document there is nothing to save, and the call counts as success.
            if(sl != null)
            {
                try
                {
                    // SaveAs writes the built workbook to outputPath. Every later step in
                    // MakeReport reopens this file from disk with the Open XML SDK, so the save
                    // must finish first.
                    sl.SaveAs(outputPath);

                    sl.Dispose();
                    // Clearing sl lets Dispose skip it later; from here on the file at outputPath
                    // holds the result.
                    sl = null;
                }
                catch (Exception)
                {
                    // A save or dispose failure gives error 2 and a false return, which stops
                    // MakeReport before the file is post-processed.
                    SetErrNo(2);
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// レポートファイルを作成
        /// </summary>
        /// <param name="outputPath">出力先のファイル</param>
        /// <param name="creator">作成者情報</param>
        /// <returns>成否</returns>
        public virtual bool MakeReport(string outputPath, string creator)
        {
            // コントロールの再描画を許可
            Application.DoEvents();
            // テンプレートファイルを開く
            if (!OpenDocument())
                return false;
            // MakeDocument is the subclass step that fills the Report sheet through sl. A false
            // return stops the run with sl still open, to be released by Dispose.
            if (!MakeDocument(outputPath, creator))
                return false;
            // コントロールの再描画を許可
            Application.DoEvents();

            // The steps below work on the saved file, so CloseDocument must have written and
            // released it first.
            if (!CloseDocument(outputPath))
                return false;
            // The return value is not checked. On failure, ErrNo records 200 if no earlier code is
            // set, and the remaining steps still run.
            ChgoneCellAnchorTotwoCellAnchor(outputPath);
            // セル内に一定の幅(指定 0.0 ~ 1.0%)の折り返し文を入れる
            Utility.OpenXmlUtility.SetWrapText(outputPath, null, targetWrapTextList);
            // タイトル日付を入れる
            Utility.OpenXmlUtility.SetDateFormat(outputPath, ChangeSheetName, targetDateTimeCellList);
            // Removes every sheet whose name is neither Report nor Cover from the saved file.
            DeletelUnnecessarySheet(outputPath);
            // GC等の挙動で何か所かで失敗する場合があり、再実行をすることで解消できる場合がある
            // 出力先のファイルが完全に正しく作成できたかはここでは判別できない
            System.Threading.Thread.Sleep(100);
            // Like the first pass, the result is not checked, and MakeReport returns true once
            // CloseDocument has succeeded.
            DeletelUnnecessarySheet(outputPath);
            return true;
        }
        /// <summary>
        /// レポートファイルを作成
        /// </summary>
        /// <param name="outputPath">出力先のファイパス</param>
        /// <param name="creator">作成者情報</param>
        /// <param name="reportSheet">ダウンロード用シート名</param>
        /// <param name="coverSheet">表紙用シート名</param>
        /// <returns>成否</returns>
        public virtual bool MakeReport(string outputPath,string creator,string reportSheet,string coverSheet)
        {
            // コントロールの再描画を許可
            Application.DoEvents();
            // テンプレートファイルを開く
            if (!OpenDocument(reportSheet,coverSheet))
                return false;
            // The cover is built only when a cover sheet was named. ChangeSheetName and the
            // selected worksheet are switched first because MakeCover writes through sl to the
            // selected sheet and passes ChangeSheetName to WriteImage as the marker key.
            if (!string.IsNullOrEmpty(coverSheet))
            {
                ChangeSheetName = COVER_NAME;
                sl.SelectWorksheet(ChangeSheetName);
                if (!MakeCover(outputPath,creator))// 表紙を作成
                    return false;
            }

            // Report content is built second, after the Report sheet is selected again; an empty
            // reportSheet skips MakeDocument entirely.
            if (!string.IsNullOrEmpty(reportSheet))
            {
                ChangeSheetName = REPORT_NAME;
                sl.SelectWorksheet(ChangeSheetName);
                if (!MakeDocument(outputPath, creator))
                    return false;
            }
            // コントロールの再描画を許可
            Application.DoEvents();

            if (!CloseDocument(outputPath))
                return false;
            // The saved file is processed in the same order as in the single-sheet variant, and
            // the anchor rewrite covers every sheet that has markers, cover and report alike.
            ChgoneCellAnchorTotwoCellAnchor(outputPath);
            // セル内に一定の幅(指定 0.0 ~ 1.0%)の折り返し文を入れる
            Utility.OpenXmlUtility.SetWrapText(outputPath, COVER_NAME, targetCoverWrapTextList);
            // Each sheet has its own wrap list: MakeCover fills targetCoverWrapTextList, while
            // targetWrapTextList is not filled anywhere in this class.
            Utility.OpenXmlUtility.SetWrapText(outputPath, REPORT_NAME, targetWrapTextList);
            DeletelUnnecessarySheet(outputPath);
            // GC等の挙動で何か所かで失敗する場合があり、再実行をすることで解消できる場合がある
            // 出力先のファイルが完全に正しく作成できたかはここでは判別できない
            System.Threading.Thread.Sleep(100);
            DeletelUnnecessarySheet(outputPath);
            return true;
        }
        /// <summary>
        /// oneAnchorをtwoAnchorへ変換
        /// </summary>
        /// <param name="path">アルバムファイル</param>
        /// <returns>成否</returns>
        protected virtual bool ChgoneCellAnchorTotwoCellAnchor(string path)
        {
            // Any exception while opening the package or rewriting drawings gives error 200 and a
            // false return.
            try
            {
                // Opened writable because anchors in the drawing parts are replaced in place.
                using (SpreadsheetDocument ssDoc = SpreadsheetDocument.Open(path, true))
                {
                    // コンテンツ情報管理
                    WorkbookPart wbPart = ssDoc.WorkbookPart;
                    // シート情報取得
                    foreach (Sheet sheet in wbPart.Workbook.Descendants<Sheet>())
                    {
                        // Only sheets for which WriteImage recorded markers are processed. The key
                        // is compared with the sheet's name in the saved file, and MakeCover
                        // passes ChangeSheetName, the post-rename name, as that key.
                        foreach (string sheetName in toMakerDict.Keys)
                        {
                            if (sheet.Name == sheetName)
                            {
                                // Holds one Marker per WriteImage call on this sheet, in insertion
                                // order.
                                List<Marker> colrowList = toMakerDict[sheetName];
                                WorksheetPart wsPart = wbPart.GetPartById(sheet.Id) as WorksheetPart;

                                // A sheet without a drawing part has no pictures to rewrite and is
                                // skipped.
                                if (wsPart != null && wsPart.DrawingsPart != null)
                                {
                                    WorksheetDrawing wsDrawing = wsPart.DrawingsPart.WorksheetDrawing;
                                    // 写真が皆目情報にあるなら "move but don't size with cells"を指定
                                    foreach (var subCell in wsDrawing.Descendants<TwoCellAnchor>())
                                    {
                                        // Two-cell picture anchors already in the drawing get
                                        // EditAs Absolute, the spreadsheet setting under which a
                                        // picture neither moves nor resizes with cells. This runs
                                        // before the replacements below, so the new anchors keep
                                        // TwoCell.
                                        if (subCell.Descendants<Picture>().Count() > 0)
                                        {
                                            subCell.EditAs = EditAsValues.Absolute;
                                        }
                                    }
                                    // 座標の書きかえで参照先を変更すると参照されている一覧も自動で変更されるので退避
                                    var cellPictures = wsDrawing.Descendants<OneCellAnchor>();
                                    var wkList = new List<OneCellAnchor>();
                                    foreach (var subCell in wsDrawing.Descendants<OneCellAnchor>())
                                    {
                                        wkList.Add(subCell);
                                    }
                                    // idx walks the marker list: the n-th one-cell picture in
                                    // document order gets the n-th marker. The pictures must
                                    // therefore appear in the drawing in the order WriteImage
                                    // inserted them.
                                    int idx = 0;
                                    foreach (var subCell in wkList)
                                    {
                                        // Anchors without a picture, and pictures past the number
                                        // of markers, stay one-cell anchors. With three pictures
                                        // and two markers, for example, the third is left as it
                                        // is.
                                        if (subCell.Descendants<Picture>().Count() > 0 && idx < colrowList.Count)
                                        {
                                            // The replacement keeps the original top-left marker
                                            // and picture and takes its bottom-right corner from
                                            // the marker, so the picture spans exactly the cells
                                            // computed in WriteImage.
                                            TwoCellAnchor newPos = new TwoCellAnchor();
                                            // move and size with cells を指定
                                            newPos.EditAs = EditAsValues.TwoCell;
                                            // FromMarker
                                            FromMarker newFrom = (FromMarker)subCell.FromMarker.Clone();
                                            // アンカー位置ふくめて相対コピー
                                            newPos.Append(newFrom);
                                            // ToMarker
                                            newPos.Append(new ToMarker(new ColumnId(colrowList[idx].Col.ToString()),
                                                                new ColumnOffset(colrowList[idx].ColOff.ToString()) ,
                                                                new RowId(colrowList[idx].Row.ToString()) ,
                                                                new RowOffset(colrowList[idx].RowOff.ToString()) ));
                                            // srpPr
                                            Picture oldPicture = subCell.GetFirstChild<Picture>();
                                            Picture newPicture = new Picture();
                                            // The picture element is cloned with its attributes,
                                            // including the reference to its image part, so the
                                            // new anchor still shows the same image.
                                            newPicture = (Picture)oldPicture.Clone();
                                            newPos.Append(newPicture);
                                            // ClientData
                                            newPos.Append(new ClientData());
                                            // ReplaceChild puts the new anchor at the old one's
                                            // position, so the drawing order of the remaining
                                            // anchors is unchanged.
                                            wsDrawing.ReplaceChild(newPos, subCell);
                                            idx++;
                                        }
                                    }

                                    // Saving writes the replaced anchors back to the drawing part;
                                    // the workbook save after the loops then writes the workbook
                                    // part.
                                    wsDrawing.Save();
                                }
                            }
                        }
                    }
                    ssDoc.WorkbookPart.Workbook.Save();
                }
            }
            catch (Exception)
            {
                SetErrNo(200);
                return false;
            }
            return true;
        }

        /// <summary>
        /// テンプレートにある不要なシートを削除する。
        /// </summary>
        /// <returns>成否</returns>
        protected virtual bool DeletelUnnecessarySheet(string path)
        {
            // Sheet names are collected with the file open read-only, and that handle is closed
            // before DeleteSheet reopens the file for writing. Any failure, including one inside
            // DeleteSheet, becomes error 201 with a false return.
            try
            {
                string docName = path;
                List<string> sheetNameList = new List<string>();

                // ドキュメントを開く
                using (SpreadsheetDocument ssDoc = SpreadsheetDocument.Open(docName, false))
                {
                    // シート情報取得
                    foreach (Sheet sheet in ssDoc.WorkbookPart.Workbook.Descendants<Sheet>())
                    {
                        // Names are compared exactly, so only the two fixed names survive.
                        if (sheet.Name != REPORT_NAME && sheet.Name != COVER_NAME)
                        {
                            sheetNameList.Add(sheet.Name);
                        }
                    }
                }

                // An empty list still opens and saves the workbook, which is what the second call
                // in MakeReport normally does.
                this.DeleteSheet(path, sheetNameList);
            }
            catch (Exception)
            {
                SetErrNo(201);
                return false;
            }
            return true;
        }
        /// <summary>
        /// シートを削除する
        /// </summary>
        /// <param name="path">ドキュメントのパス</param>
        /// <param name="sheetName">削除するシート名</param>
        protected virtual void DeleteSheet(string path, string sheetName)
        {
            // Removes one sheet by name together with the workbook-level pieces that refer to it.
            // The order is: pivot caches sourced from it, the sheet entry and its part, defined
            // names that mention it, and its calculation chain entries.
            string docName = path;
            // Keeps the deleted sheet's SheetId, since calculation chain cells refer to sheets by
            // that number, not by name.
            string sheetid = "";
            // ドキュメントを開く
            using (SpreadsheetDocument ssDoc = SpreadsheetDocument.Open(docName, true))
            {
                WorkbookPart wbPart = ssDoc.WorkbookPart;

                var pivotTableCacheDefinitionParts = wbPart.PivotTableCacheDefinitionParts;

                Dictionary<PivotTableCacheDefinitionPart, string> prototypeImageParts = 
                    new Dictionary<PivotTableCacheDefinitionPart, string>();
                // A pivot cache matches when any of its cache sources reads a worksheet with this
                // exact name. Matching parts are collected first and deleted in a second loop, so
                // the part collection does not change while it is being enumerated.
                foreach (PivotTableCacheDefinitionPart part in pivotTableCacheDefinitionParts)
                {
                    if (part.PivotCacheDefinition.Descendants<CacheSource>().Where
                    (s => s.WorksheetSource.Sheet == sheetName).Count() > 0)
                    {
                        prototypeImageParts.Add(part, part.ToString());
                    }
                }

                foreach (KeyValuePair<PivotTableCacheDefinitionPart, string> keyValuePair in prototypeImageParts)
                {
                    wbPart.DeletePart(keyValuePair.Key);
                }

                // シートを削除します
                var theSheet = wbPart.Workbook.Descendants<Sheet>().Where(s => s.Name == sheetName).FirstOrDefault();
                // If no sheet has this name, theSheet is null and this line throws out of the
                // method.
                sheetid = theSheet.SheetId;
                WorksheetPart wsPart = (WorksheetPart)(wbPart.GetPartById(theSheet.Id));
                theSheet.Remove();
                // Removing the Sheet element takes it out of the workbook's sheet list; DeletePart
                // then drops the worksheet XML and its relationship from the package.
                wbPart.DeletePart(wsPart);

                // 単票の定義が残っていると印刷領域取得時などに不正終了することがあるため
                var definedNames = wbPart.Workbook.Descendants<DefinedNames>().FirstOrDefault();
                if (definedNames != null)
                {
                    var definedNameList = new List<DefinedName>();

                    foreach (DefinedName item in definedNames)
                    {
                        // A defined name counts as referring to the sheet when its formula text
                        // contains the name followed by "!", for example Sheet2!$A$1:$H$40 for a
                        // sheet named Sheet2.
                        if (item.Text.Contains(sheetName + "!"))
                        {
                            definedNameList.Add(item);
                        }
                    }

                    // Removal happens after the scan because removing children while iterating the
                    // DefinedNames element would disturb the enumeration.
                    foreach (var item in definedNameList)
                    {
                        item.Remove();
                    }
                }


                // シートが削除されたことで計算の連鎖を解除
                var calcChainsPart = wbPart.CalculationChainPart;
                if (calcChainsPart != null)
                {
                    // Chain cells carry the sheet's numeric id, and both sides are compared as
                    // strings.
                    var calcCellReferences = calcChainsPart.CalculationChain.Descendants<CalculationCell>().Where(c => (string)c.SheetId == sheetid);

                    var wkList = new List<CalculationCell>();
                    foreach (var item in calcCellReferences)
                    {
                        wkList.Add(item);
                    }

                    foreach (var item in wkList)
                    {
                        item.Remove();
                    }

                    if (calcChainsPart.CalculationChain.Count() == 0)
                    {
                        // 削除したことで空になったら削除する
                        wbPart.DeletePart(calcChainsPart);
                    }
                }

                // A single save writes the workbook part with the sheet, defined-name and chain
                // changes together.
                wbPart.Workbook.Save();

            }
        }
        /// <summary>
        /// シートを削除する
        /// </summary>
        /// <param name="path">ドキュメントのパス</param>
        /// <param name="sheetNameList">削除するシート名リスト</param>
        protected virtual void DeleteSheet(string path, List<string> sheetNameList)
        {
            // Same steps as the single-name overload, repeated for each name inside one open
            // package, with one save at the end. sheetid is overwritten for each name before its
            // chain cells are matched.
            string docName = path;
            string sheetid = "";
            // ドキュメントを開く
            using (SpreadsheetDocument ssDoc = SpreadsheetDocument.Open(docName, true))
            {
                WorkbookPart wbPart = ssDoc.WorkbookPart;
                foreach (string sheetName in sheetNameList)
                {
                    var pivotTableCacheDefinitionParts = wbPart.PivotTableCacheDefinitionParts;

                    Dictionary<PivotTableCacheDefinitionPart, string> prototypeImageParts =
                        new Dictionary<PivotTableCacheDefinitionPart, string>();
                    foreach (PivotTableCacheDefinitionPart part in pivotTableCacheDefinitionParts)
                    {
                        if (part.PivotCacheDefinition.Descendants<CacheSource>().Where
                        (s => s.WorksheetSource.Sheet == sheetName).Count() > 0)
                        {
                            prototypeImageParts.Add(part, part.ToString());
                        }
                    }

                    foreach (KeyValuePair<PivotTableCacheDefinitionPart, string> keyValuePair in prototypeImageParts)
                    {
                        wbPart.DeletePart(keyValuePair.Key);
                    }

                    // シートを削除します
                    var theSheet = wbPart.Workbook.Descendants<Sheet>().Where(s => s.Name == sheetName).FirstOrDefault();
                    // A listed name that no longer exists throws here, so the remaining names are
                    // not processed; DeletelUnnecessarySheet turns that into error 201.
                    sheetid = theSheet.SheetId;
                    WorksheetPart wsPart = (WorksheetPart)(wbPart.GetPartById(theSheet.Id));
                    theSheet.Remove();
                    wbPart.DeletePart(wsPart);

                    // 単票の定義が残っていると印刷領域取得時などに不正終了することがあるため
                    var definedNames = wbPart.Workbook.Descendants<DefinedNames>().FirstOrDefault();
                    if (definedNames != null)
                    {
                        var definedNameList = new List<DefinedName>();

                        foreach (DefinedName item in definedNames)
                        {
                            if (item.Text.Contains(sheetName + "!"))
                            {
                                definedNameList.Add(item);
                            }
                        }

                        foreach (var item in definedNameList)
                        {
                            item.Remove();
                        }
                    }


                    // シートが削除されたことで計算の連鎖を解除
                    var calcChainsPart = wbPart.CalculationChainPart;
                    if (calcChainsPart != null)
                    {
                        var calcCellReferences = calcChainsPart.CalculationChain.Descendants<CalculationCell>().Where(c => (string)c.SheetId == sheetid);

                        var wkList = new List<CalculationCell>();
                        foreach (var item in calcCellReferences)
                        {
                            wkList.Add(item);
                        }

                        foreach (var item in wkList)
                        {
                            item.Remove();
                        }

                        if (calcChainsPart.CalculationChain.Count() == 0)
                        {
                            // 削除したことで空になったら削除する
                            wbPart.DeletePart(calcChainsPart);
                        }
                    }
                }

                wbPart.Workbook.Save();

            }
        }

        /// <summary>
        /// 各ドキュメントのプロパティを設定
        /// </summary>
        /// <param name="path">ドキュメントのパス</param>
        /// <param name="propertyName">プロパティ名</param>
        /// <param name="propertyValue">プロパティ値</param>
        /// <returns>設定前のプロパティ値</returns>
        protected virtual string SetProperty(string path, string propertyName, string propertyValue)
        {
            // Replaces the text of one core property, such as dc:creator, and returns its previous
            // text. The name is an XPath step under cp:coreProperties, so it needs one of the
            // prefixes registered below.
            string docName = path;
            string returnValue = null;

            // ドキュメントを開く
            using (SpreadsheetDocument spreadsheetDocument = SpreadsheetDocument.Open(docName, true))
            {
                // 各ドキュメントタイプはそれぞれドキュメント情報管理部を持つ
                // ドキュメントプロパティ情報を取得
                CoreFilePropertiesPart part = spreadsheetDocument.CoreFilePropertiesPart;

                // ドキュメント情報を取るための準備を行う
                NameTable nt = new NameTable();
                XmlNamespaceManager nsManager = new XmlNamespaceManager(nt);
                nsManager.AddNamespace("cp", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
                nsManager.AddNamespace("dc", "http://purl.org/dc/elements/1.1/");
                nsManager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
                nsManager.AddNamespace("dcmitype", "http://purl.org/dc/dcmitype");
                nsManager.AddNamespace("dcterms", "http://purl.org/dc/terms");

                // DOM操作を行う
                XmlDocument doc = new XmlDocument(nt);
                // With no resolver, loading does not fetch external DTDs or entities.
                doc.XmlResolver = null;
                doc.Load(part.GetStream());

                // プロパティ名の設定
                string propertyPath = string.Format("//cp:coreProperties/{0}", propertyName);

                XmlNode prop = doc.SelectSingleNode(propertyPath, nsManager);

                if (prop == null)
                {
                    // 指定された要素がなかったらエラー扱い！
                    throw new ArgumentException("Invalid property name.");
                }

                // 値を返す
                returnValue = prop.InnerText;

                // A property element that the part lacks is not created; the throw above handles
                // that case before anything is written.
                prop.InnerText = propertyValue;

                // FileMode.Create truncates the part before the edited XML is written, so no bytes
                // of longer old content remain.
                doc.Save(part.GetStream(FileMode.Create));
            }

            // Returns the value before the change; an empty element gives an empty string, not
            // null.
            return returnValue;
        }
        /// <summary>
        /// 編集用JPEG画像を作成
        /// </summary>
        /// <param name="photoImage">フォトイメージ<see cref="PhotoImage"/></param>
        /// <returns>編集用JPEG画像</returns>
        public virtual Bitmap CreateEditImage(PhotoImage photoImage)
        {
            // Stays null when the JPEG path is empty or the file is missing, so callers get null
            // instead of an exception in those cases.
            Bitmap bmp = null;
            PropertyItem[] propertyItems = null;
            if (!string.IsNullOrEmpty(photoImage.JpegFullPath)
                && System.IO.File.Exists(photoImage.JpegFullPath))
            {
                try
                {
                    using (FileStream stream = System.IO.File.OpenRead(photoImage.JpegFullPath))
                    {
                        // The two false arguments turn off embedded colour management and
                        // image-data validation while decoding.
                        using (Bitmap orgBmp = (Bitmap)Image.FromStream(stream, false, false))
                        {
                            try
                            {
                                // Copying into a new Bitmap detaches the result from the file
                                // stream, which GDI+ needs open for the lifetime of an image
                                // loaded from it. The copy stays valid after both using blocks
                                // close.
                                bmp = new Bitmap(orgBmp);
                                // The copy has no property items, so the resolution tags are
                                // taken from the original.
                                propertyItems = orgBmp.PropertyItems;
                            }
                            catch (Exception)
                            {
                                SetErrNo(3);
                                throw;
                            }
                        }
                    }
                    if (bmp != null)
                    {

                        // Zero means no resolution tag of type 3 or 5 was found, or the tag held
                        // 0; in that case the one-pixel-per-point fallback below is used.
                        int resolutionHorizontal = 0;
                        int resolutionVertical = 0;
                        // PropertyTagXRes = 282, 水平解像度
                        // PropertyTagYRes = 283, 垂直解像度
                        foreach (PropertyItem item in propertyItems)
                        {
                            // Tags of type 3 (SHORT) are read from their first two bytes, tags of
                            // type 5 (RATIONAL) as numerator / denominator.
                            if (item.Id == 282 && item.Type == 3)
                            {
                                // For a SHORT, the first two bytes of the value are read as an
                                // unsigned 16-bit integer in the machine's byte order.
                                resolutionHorizontal = BitConverter.ToUInt16(item.Value, 0);
                            }
                            else if (item.Id == 283 && item.Type == 3)
                            {
                                resolutionVertical = BitConverter.ToUInt16(item.Value, 0);
                            }
                            else if (item.Id == 282 && item.Type == 5)
                            {
                                resolutionHorizontal = Utility.ImageUtility.RationalValue(item);
                            }
                            else if (item.Id == 283 && item.Type == 5)
                            {
                                resolutionVertical = Utility.ImageUtility.RationalValue(item);
                            }
                        }
                        // 描画コンテキストを取得します
                        Graphics g = Graphics.FromImage(bmp);
                        // フォトデータの図形を描画するページデータを作成
                        Page page = new Page();
                        // フォトページ<see cref="PhotoPage"/>をページデータに変換
                        page.BlockList = photoImage.BlockList;
                        // ブロック内の図形の親を変更
                        page.ChageOwner(page.BlockList);
                        // A page origin of 0,0 and a canvas the size of the bitmap make the blocks
                        // draw over the whole photo at its own pixel scale.
                        page.BaseX = 0;
                        page.BaseY = 0;
                        page.CanvasWidth = bmp.Width;
                        page.CanvasHeight = bmp.Height;
                        // ラスタサイズの設定
                        try
                        {
                            page.RasterWidth = bmp.Width;
                            page.RasterHeight = bmp.Height;
                        }
                        catch
                        {
                        }
                        // Without both resolutions, the page is measured in pixels at one pixel
                        // per point.
                        if (resolutionHorizontal == 0 || resolutionVertical == 0)
                        {
                            page.PageHeight = page.RasterHeight;
                            page.PageWidth = page.RasterWidth;
                            page.PixcelPerPoint = 1;
                        }
                        else
                        {
                            // Otherwise pixels become points at 72 per inch. A photo 3000 pixels
                            // wide tagged 300 dpi gives 3000 / 300 * 72 = 720 points, and
                            // PixcelPerPoint is raster width over page width.
                            page.PageHeight = page.RasterHeight / resolutionVertical * 72;
                            page.PageWidth = page.RasterWidth / resolutionHorizontal * 72;
                            page.PixcelPerPoint = page.RasterWidth / page.PageWidth;
                        }
                        // Zoom 1.0 draws the blocks at their stored size onto the bitmap through
                        // the Graphics created above.
                        page.ZoomRate = 1.0;
                        // ページ全体を描画します
                        page.Draw(g);

                        // リソースを解放します
                        g.Dispose();
                    }

                }
                catch (Exception)
                {
                    // Failures are recorded and rethrown, so callers must handle exceptions as
                    // well as check ErrNo.
                    SetErrNo(4);
                    throw;
                }
            }
            // The returned bitmap belongs to the caller, who must dispose it.
            return bmp;
        }
        /// <summary>
        /// オブジェクトを破棄する
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            // Suppressing finalization after a full dispose keeps the finalizer from running
            // Dispose(false) later.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// オブジェクトを破棄する本体
        /// </summary>
        /// <param name="disposing">管理対象リソースを破棄するか</param>
        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call does nothing.
            if (this.disposed)
            {
                return;
            }
            if (disposing)
            {
                //--管理対象リソースを解放する
                if (this.sl != null)
                {
                    // sl is non-null here only when a report stopped before CloseDocument, since
                    // CloseDocument sets it to null after saving.
                    sl.Dispose();
                    sl = null;
                }
            }

            this.disposed = true;
        }

        /// <summary>
        /// 指定した画像データを jpeg 形式でメモリストリームに保存します
        /// </summary>
        /// <param name="bmp">保存するビットマップオブジェクト</param>
        /// <param name="quality">画質</param>
        /// <returns>MemoryStream</returns>
        public virtual MemoryStream SaveJpeg(Bitmap bmp, long quality=80)
        {
            // The stream is returned positioned at the end of the written JPEG and belongs to the
            // caller; WriteImage disposes it through using.
            MemoryStream stream = new System.IO.MemoryStream();
            try
            {
                ImageCodecInfo imageCodecInfo = null;
                // Looks up the installed JPEG encoder by its format GUID.
                foreach (ImageCodecInfo item in ImageCodecInfo.GetImageEncoders())
                {
                    if (item.FormatID == ImageFormat.Jpeg.Guid)
                    {
                        imageCodecInfo = item;
                        break;
                    }
                }
                // 品質をQualityで指定
                EncoderParameter encoderParameter = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                EncoderParameters encoderParameters = new EncoderParameters(1);
                // The only parameter is the JPEG quality, 0 to 100, which defaults to 80.
                encoderParameters.Param[0] = encoderParameter;
                bmp.Save(stream, imageCodecInfo, encoderParameters);
            }
            catch (Exception)
            {
                SetErrNo(5);
                throw;
            }
            return stream;
        }

        #region 継承クラスで実装必須のメソッド
        /// <summary>
        /// 継承クラスでは最終アルバムファイルを作成するように持ち込む。
        /// </summary>
        /// <param name="outputPath">出力先のファイ</param>
        /// <param name="creator">作成者情報</param>
        /// <returns>成否</returns>
        protected abstract bool MakeDocument(string outputPath, string creator);

        /// <summary>
        /// 継承クラスをcloneする
        /// </summary>
        public abstract PhotoAlbumBase Clone();

     
        /// <summary>
        /// 編集画面等のサムネイル情報をExcelへコピーする
        /// </summary>
        /// <param name="page">作成されるページ(Excel上のシートなので1から始まる)</param>
        /// <param name="image">コピーする画像(JPEG)</param>
        /// <param name="keywordInfo">コピー先情報</param>
        /// <param name="rowsOfPage">1ページの行の数</param>
        /// <param name="sheetName">シート名</param>
        /// <param name="columnWidth">列幅のリスト</param>
        /// <param name="rowHeight">行幅のリスト</param>
        protected virtual void WriteImage(int page,System.Drawing.Bitmap image, PhotoAlbumKeywordInfo keywordInfo,int rowsOfPage, string sheetName, SortedDictionary<int, double> columnWidth, SortedDictionary<int, double> rowHeight)
        {
            // （一枚の写真のサムネイルが1行～2行程度ある場合を想定し）編集画面のように、複数枚合成をして貼るということを行わない。
            // タグ付けがあるので
            // 描画画面からcaptureした画像はそのタグのセルに貼る
            // 添付した画像はその添付ファイルのファイル名処理(タグ付)をしたセルに貼る
            // 写真画像はその写真画像のタグがあるセルに貼る
            // 本文があるセル以外に貼って良い。
            try
            {
                // The marker list for sheetName is fetched or created first. It is the list stored
                // in toMakerDict, so the marker added below is seen later by the anchor rewrite.
                List<Marker> colrowList = GetMakerList(sheetName);
                // The bitmap passed in is disposed when this block ends, so callers must hand over
                // an image they no longer need; MakeCover passes a copy for this reason.
                using (image)
                {
                    double width = 0.0;
                    // The widths of the keyword's columns and the heights of its rows are summed
                    // to give the frame the picture must fit; index 2 with width 3, for example,
                    // sums columns 2, 3 and 4. The values are treated as pixels because they go to
                    // ConvPixelToEMU. Every index in the span must be a key, or the lookup throws
                    // and error 114 is recorded.
                    for (int i = keywordInfo.ColumnIndex; i < keywordInfo.ColumnIndex + keywordInfo.ColumnWidth; i++)
                    {
                        width += columnWidth[i];
                    }
                    double height = 0.0;
                    for (int i = keywordInfo.RowIndex; i < keywordInfo.RowIndex + keywordInfo.RowHeight; i++)
                    {
                        height += rowHeight[i];
                    }
                    // Pixel単位がEMUに変えるのに必要
                    double pixelWidth = RuleWidth * Dpi / 72;
                    // 画像
                    int imageHeight = 0;
                    int imageWidth = 0;
                    imageHeight = image.Height;
                    imageWidth = image.Width;
                    double toPosWidth = 0.0;
                    double toPosHeight = 0.0;
                    double toPosImageWidth = 0.0;
                    double toPosImageHeight = 0.0;
                    int imagePosWidthIdx = 0;
                    int imagePosLastWidthIdx = 0;
                    int imagePosHeightIdx = 0;
                    int imagePosLastHeightIdx = 0;
                    double imagePosWidthSkip = 0;
                    double imagePosHeightSkip = 0;
                    double imagePosWidthSkipLast = 0;
                    double imagePosHeightSkipLast = 0;
                    ///////////////////////////////////////////////////////////////
                    // 画像を置く場所を調整する
                    bool bHorizonPoster = false;
                    double formatImageWidth;
                    double formatImageHeight;

                    //横長の場合は枠に合わせて画像のサイズ調整(横長の場合では中央となる位置を算出できない。)
                    if (imageWidth >= imageHeight)
                    {
                        // 左右の幅を基準にして画像サイズを調整
                        formatImageWidth = width;
                        // Landscape or square images are first scaled to the frame width. A 1600 ×
                        // 900 image in a 400 × 300 frame gets a height of 400 × 900 / 1600 = 225,
                        // which fits, so the width stays the binding side.
                        formatImageHeight = (formatImageWidth * imageHeight) / imageWidth;
                        bHorizonPoster = false;
                        if (formatImageHeight < height)
                        {
                            bHorizonPoster = false;
                        }
                        else
                        {
                            // 最大の高さで調整して配置する
                            formatImageHeight = height;
                            // When the scaled height would reach or exceed the frame, the height
                            // becomes binding instead. bHorizonPoster then marks that the picture
                            // fills the height, with margins at the sides.
                            formatImageWidth = (formatImageHeight * imageWidth) / imageHeight;
                            bHorizonPoster = true;
                        }
                    }
                    else // 縦長の場合は枠に納まるように画像サイズ調整
                    {
                        // 上下の高さを基準にして画像サイズを調整
                        formatImageHeight = height;
                        // Portrait images start from the frame height. If the resulting width is
                        // under the frame width, the height is binding (bHorizonPoster true);
                        // otherwise the width is.
                        formatImageWidth = (formatImageHeight * imageWidth) / imageHeight;

                        if (formatImageWidth < width)
                        {
                            bHorizonPoster = true;
                        }
                        else
                        {
                            // 最大の幅で調整して配置する
                            formatImageWidth = width;
                            formatImageHeight = (formatImageWidth * imageHeight) / imageWidth;
                            bHorizonPoster = false;
                        }
                    }

                    // Both sides shrink by twice the border, which RuleWidth * Dpi / 72 converts
                    // from points to pixels. At 96 dpi, for example, 1.5 points is 2 pixels,
                    // turning 400 × 225 into 396 × 221.
                    formatImageWidth -= pixelWidth * 2;
                    formatImageHeight -= pixelWidth * 2;

                    // The margins centre the picture. In the example, the left margin is (400 -
                    // 396) / 2 = 2 and the top margin is (300 - 221) / 2 = 39.5. On the binding
                    // axis, the margin always equals the border width.
                    double leftMargin = (width - formatImageWidth) / 2;
                    toPosImageWidth = leftMargin;
                    imagePosWidthSkip = leftMargin;
                    imagePosWidthSkipLast = leftMargin;
                    double topMargin = (height - formatImageHeight) / 2;
                    toPosImageHeight = topMargin;
                    imagePosHeightSkip = topMargin;
                    imagePosHeightSkipLast = topMargin;

                    // 画像の配置を探る

                    bool bWidthIdx = false;
                    bool bWidhtLastIdx = false;
                    bool bHeightIdx = false;
                    bool bHeightLastIdx = false;

                    // The start column is the first one whose running right edge reaches the left
                    // margin; the end column is the first whose edge reaches the picture's right
                    // edge. With four 100-pixel columns, the start is the first column (edge 100 ≥
                    // 2) and the end is the fourth (edge 400 ≥ 398).
                    imagePosWidthIdx = keywordInfo.ColumnIndex;
                    for (int i = keywordInfo.ColumnIndex; i < keywordInfo.ColumnIndex + keywordInfo.ColumnWidth; i++)
                    {
                        toPosWidth += columnWidth[i];
                        if (bWidthIdx == false && toPosImageWidth <= toPosWidth)
                        {
                            imagePosWidthIdx = i;
                            bWidthIdx = true;
                        }
                        if (bWidhtLastIdx == false && formatImageWidth + toPosImageWidth <= toPosWidth)
                        {
                            imagePosLastWidthIdx = i;
                            bWidhtLastIdx = true;
                        }
                    }
                    // Subtracting the widths of the columns before the start column turns the
                    // margin into an offset inside that column, 2 pixels in the example.
                    for (int i = keywordInfo.ColumnIndex; i < imagePosWidthIdx; i++)
                    {
                        imagePosWidthSkip = imagePosWidthSkip - columnWidth[i];
                    }
                    // Subtracting the widths of the columns after the end column leaves the gap
                    // between the picture's right edge and that column's right edge. Both margins
                    // are equal, so the left margin serves as the starting value.
                    for (int i = keywordInfo.ColumnIndex + keywordInfo.ColumnWidth - 1; i > imagePosLastWidthIdx; i--)
                    {
                        imagePosWidthSkipLast = imagePosWidthSkipLast - columnWidth[i];
                    }

                    // Rows are located the same way. With 100-pixel rows, the top at 39.5 falls in
                    // the first row and the bottom at 39.5 + 221 = 260.5 in the third, leaving a
                    // 39.5-pixel gap below it.
                    imagePosHeightIdx = keywordInfo.RowIndex;
                    for (int i = keywordInfo.RowIndex; i < keywordInfo.RowIndex + keywordInfo.RowHeight; i++)
                    {
                        toPosHeight += rowHeight[i];
                        if (bHeightIdx == false && toPosImageHeight <= toPosHeight)
                        {
                            imagePosHeightIdx = i;
                            bHeightIdx = true;
                        }
                        if (bHeightLastIdx == false && formatImageHeight + toPosImageHeight <= toPosHeight)
                        {
                            imagePosLastHeightIdx = i;
                            bHeightLastIdx = true;
                        }
                    }
                    for (int i = keywordInfo.RowIndex; i < imagePosHeightIdx; i++)
                    {
                        imagePosHeightSkip = imagePosHeightSkip - rowHeight[i];
                    }
                    for (int i = keywordInfo.RowIndex + keywordInfo.RowHeight - 1; i > imagePosLastHeightIdx; i--)
                    {
                        imagePosHeightSkipLast = imagePosHeightSkipLast - rowHeight[i];
                    }

                    // セルの中でのオフセット位置
                    double offsetY = imagePosHeightSkip / rowHeight[imagePosHeightIdx];
                    // The offsets become fractions of the start cell, for example 39.5 / 100 =
                    // 0.395 of the first row and 2 / 100 = 0.02 of the first column.
                    double offsetX = imagePosWidthSkip / columnWidth[imagePosWidthIdx];

                    // 計算結果をpxからEMU単位に変換

                    int imageFixWidth = ((int)ConvPixelToEMU(formatImageWidth));
                    // Picture size in EMU; at 96 dpi the 396 × 221 example becomes 3,771,900 ×
                    // 2,105,025.
                    int imageFixHeight = ((int)ConvPixelToEMU(formatImageHeight));
                    Marker m = new Marker();
                    // The marker is the bottom-right corner. The one-based indices lose 1 to
                    // become zero-based anchor indices, rows shift by whole pages, and the offsets
                    // are measured from the end cell's left or top edge. On the binding axis the
                    // border width is used as the gap, which is equal to the computed gap there;
                    // the other axis uses the computed gap.
                    if (bHorizonPoster)
                    {
                        m.Col = imagePosLastWidthIdx - 1;
                        // With rowsOfPage 40, page 1 and end row 3, this gives 40 + 3 - 1 = 42.
                        m.Row = rowsOfPage * page + imagePosLastHeightIdx - 1;
                        m.ColOff = (int)(ConvPixelToEMU(columnWidth[imagePosLastWidthIdx]) - ConvPixelToEMU(imagePosWidthSkipLast));
                        m.RowOff = (int)(ConvPixelToEMU(rowHeight[imagePosLastHeightIdx]) - ConvPixelToEMU(pixelWidth));
                    }
                    else
                    {
                        m.Col = imagePosLastWidthIdx - 1;
                        m.Row = rowsOfPage * page + imagePosLastHeightIdx - 1;
                        // In the example, a 100-pixel end column with a 2-pixel gap gives 952,500
                        // - 19,050 = 933,450 EMU.
                        m.ColOff = (int)(ConvPixelToEMU(columnWidth[imagePosLastWidthIdx]) - ConvPixelToEMU(pixelWidth));
                        // In the example, the 39.5-pixel gap in a 100-pixel end row gives 952,500
                        // - 376,237.5, truncated to 576,262 EMU.
                        m.RowOff = (int)(ConvPixelToEMU(rowHeight[imagePosLastHeightIdx]) - ConvPixelToEMU(imagePosHeightSkipLast));
                    }
                    // 逆に生成してDeleteする分。セルの番号0からとしています
                    colrowList.Add(m);

                    // ここで最後に画像を貼り付けます
                    using (System.IO.MemoryStream ms = SaveJpeg(image))
                    {
                        try
                        {
                            // サムネイルの情報であるInputStreamに置き換える。
                            SpreadsheetLight.Drawing.SLPicture picture = new SpreadsheetLight.Drawing.SLPicture(ms.GetBuffer(), DocumentFormat.OpenXml.Packaging.ImagePartType.Jpeg);

                            // 大きさと位置を決める
                            picture.ResizeInEMU(imageFixWidth, imageFixHeight);

                            // 描画開始位置indexから始まるように加える行位置、桁位置
                            double offsetRow = rowsOfPage * page + imagePosHeightIdx + offsetY - 1;
                            // The position is the start row and column plus their in-cell
                            // fractions, minus 1, the same one-based-to-zero-based shift used for
                            // the marker.
                            double offsetColumn = imagePosWidthIdx + offsetX - 1;
                            picture.SetPosition(offsetRow, offsetColumn);

                            // The picture is inserted at its EMU size. After saving, the anchor
                            // rewrite looks for one-cell anchors holding pictures and gives them
                            // the marker's corner.
                            sl.InsertPicture(picture);
                        }
                        catch (Exception)
                        {
                            // An insert failure records 108, which the 114 in the outer catch then
                            // cannot replace.
                            SetErrNo(108);
                            throw;
                        }
                    }
                }
            }
            catch (Exception)
            {
                SetErrNo(114);
                throw;
            }

            return;
        }
        /// <summary>
        /// キー情報(<see cref="PhotoAlbumKeywordInfo"/>)を元にして表紙を作る
        /// </summary>
        /// <param name="outputPath">出力先のファイ</param>
        /// <param name="creator">作成者情報</param>
        /// <returns>成否</returns>
        /// <remarks>キーワードは<see cref="DalroVik.ConstCommand"/>を参照してください。
        /// [ALRAVIO]のキーワード情報は合致するキーワードがなくても判定しても、<c>0</c>を返すので
        /// 実際のキーワードの数とは一致しない。</remarks>
        protected virtual bool MakeCover(string outputPath, string creator)
        {
            // Needs an open document. A missing CoverCheckFormat means there is no cover analysis
            // and counts as success, while an analysis with no sheet results fails.
            if(sl == null)
                return false;
            if (this.CoverCheckFormat == null)
                return true;

            if (this.CoverCheckFormat.sheetResult.Count == 0)
                return false;

            try
            {
                // The cover's print area is cleared first and set again at the end from the
                // analysed sheet size.
                sl.ClearPrintArea();

                SheetAnalysisResult sheetInfo = this.CoverCheckFormat.sheetResult[0];
                // Every keyword cell is blanked before any value is written, so no keyword text
                // stays in the output, even when it has no data.
                foreach (PhotoAlbumKeywordInfo keywordInfo in this.CoverCheckFormat.keywordList)
                {
                    // キーワードは削除する
                    sl.SetCellValue(keywordInfo.RowIndex, keywordInfo.ColumnIndex, "");
                }
                // Keywords with Index 0 are left out; FindAll returns an empty list, never null,
                // when nothing matches.
                List<PhotoAlbumKeywordInfo> fileNameList = this.CoverCheckFormat.keywordList.FindAll(x => x.Index != 0);
                if (fileNameList != null)
                {
                    foreach (PhotoAlbumKeywordInfo keywordInfo in fileNameList)
                    {
                        if (PhotoAlbumKeyword.IsFileName(keywordInfo.Text))
                        {
                            int col = keywordInfo.ColumnIndex;
                            int row = keywordInfo.RowIndex;
                            targetCoverWrapTextList.Add(new MarkerWrap(col, row));                            
                            // Index is 1-based into fileNameList: a keyword with Index 2 shows the
                            // second added name without its extension, plan.pdf becoming plan. An
                            // index past the end throws, and MakeCover returns false with error
                            // 111.
                            sl.SetCellValue(row, col, Path.GetFileNameWithoutExtension(this.fileNameList[keywordInfo.Index - 1]));
                            // ドキュメント情報を引き継げるように
                            sl.SetCellValue(row, col, sl.GetCellValueAsString(row, col));
                        }
                    }
                }
                foreach (PhotoAlbumKeywordInfo keywordInfo in this.CoverCheckFormat.keywordList)
                {
                    if (PhotoAlbumKeyword.IsDrawingCapture(keywordInfo.Text))
                    {
                        // Captures are also counted from 1; an Index larger than the number of
                        // captures is skipped without error.
                        if (keywordInfo.Index <= this.drawingCaptureList.Count)
                        {

                            try
                            {
                                // drawingCaptureの画像情報を貼り付ける
                                using (System.Drawing.Bitmap image = new Bitmap(this.drawingCaptureList[keywordInfo.Index - 1]))
                                {
                                    // A copy is written because WriteImage disposes its image,
                                    // which keeps the stored capture usable for another keyword or
                                    // report. Page 0 places the picture relative to the sheet top,
                                    // and ChangeSheetName keys the marker list.
                                    WriteImage(0, image, keywordInfo, sheetInfo.RowIndexMax, ChangeSheetName, sheetInfo.ColumnWidth, sheetInfo.RowHeight);
                                }
                            }
                            catch (Exception)
                            {
                                SetErrNo(110);
                                throw;
                            }
                        }
                    }
                    // Author keywords receive the creator text, and their cells join the cover
                    // wrap list that is processed after saving.
                    if (PhotoAlbumKeyword.IsAuthor(keywordInfo.Text))
                    {
                        int col = keywordInfo.ColumnIndex;
                        int row = keywordInfo.RowIndex;

                        targetCoverWrapTextList.Add(new MarkerWrap(col, row));
                        sl.SetCellValue(row, col, creator);
                        // ドキュメント情報を引き継げるように
                        sl.SetCellValue(row, col, sl.GetCellValueAsString(row, col));
                    }
                }

                SheetViewValues orgSheetView;
                SLPageSettings orgSettings = sl.GetPageSettings();
                // PageDisplayType 1 selects page layout view, 2 page break preview, and 0 or any
                // other value the normal view.
                switch (DalroVik.Properties.Settings.Default.PageDisplayType)
                {
                    case 1:
                        orgSheetView = SheetViewValues.PageLayout;
                        break;
                    case 2:
                        orgSheetView = SheetViewValues.PageBreakPreview;
                        break;
                    case 0:
                    default:
                        orgSheetView = SheetViewValues.Normal;
                        break;
                }
                orgSettings.View = orgSheetView;
                // Only the view changes; the other page settings are read from the sheet and
                // written back unchanged.
                sl.SetPageSettings(orgSettings);

                // The print area runs from the origin to the analysed maximum row and column of
                // the cover.
                sl.SetPrintArea(0, 0, sheetInfo.RowIndexMax, sheetInfo.ColumnIndexMax);

            }
            catch (Exception)
            {
                // A failure in any cover step gives false with error 111, unless a more specific
                // code was recorded first.
                SetErrNo(111);
                return false;
            }
            return true;
        }

        /// <summary>
        /// シート名に対するマーカー情報を取得する
        /// </summary>
        /// <param name="sheet">シート名</param>
        /// <returns>シート名に対するマーカー情報</returns>
        protected virtual List<Marker> GetMakerList(string sheet)
        {

            List<Marker> colrowList;
            // Get-or-create: a new list is stored before it is returned, so later calls for the
            // same sheet append to that same list.
            if (this.toMakerDict.ContainsKey(sheet))
            {
                colrowList = this.toMakerDict[sheet];
            }
            else
            {
                colrowList = new List<Marker>();
                this.toMakerDict[sheet] = colrowList;
            }
            return colrowList;
        }
        #endregion
        #region getter/setter

        /// <summary>
        /// 返す
        /// </summary>
        /// <param name="index">返すフォトイメージ<see cref="PhotoImage"/>の位置</param>
        /// <returns>フォトイメージ<see cref="PhotoImage"/></returns>
        public PhotoImage this[int index]
        {
            get
            {
                // index is a position in photoImageList; values outside 0 to Count - 1 throw
                // ArgumentOutOfRangeException.
                return this.photoImageList[index];
            }
            set
            {
                // The setter replaces an existing entry and cannot append one.
                this.photoImageList[index] = value;
            }
        }
        /// <summary>
        /// 表紙のキー情報と検査結果
        /// </summary>
        public PhotoAlbumCheckFormat CoverCheckFormat { get; set; }
        #endregion

    }
}
