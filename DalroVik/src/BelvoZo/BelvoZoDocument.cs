using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Drawing;
using DalroVik;
using Properties = DalroVik.Properties;
using static BMPCanvas.PdfView;
using System.Data;

namespace BelvoZo
{
    public class BelvoZoDocument : IDisposable
    {
        /// <summary>
        /// Gap between a pin's outline and its text when GetPhotoAllRectForPin sizes the combined
        /// rectangle; with a pin 10 wide and text 20 wide the rectangle becomes 10 + 20 + 3 = 33
        /// wide.
        /// </summary>
        private const int PIN_TEXT_INTERVAL = 3;
        /// <summary>
        /// Number of comment rows a photo carries; the in-memory comment update pads both comment
        /// lists of a PhotoImage to this count before it overwrites them.
        /// </summary>
        private const int MAX_COMMENT = 8;
        public static Dictionary<BlockKind, string> TextPositionBlockKind = new Dictionary<BlockKind, string>
        {
            {BlockKind.TEXT, "0"},
            {BlockKind.FIRSTPIN, "10"},
            {BlockKind.BALLOON, "10"}
        };

        /// <summary>
        /// Mode passed to the constructor; in Server_Browsing mode the constructor rejects a path
        /// that does not exist.
        /// </summary>
        private OpenMode _openMode;
        /// <summary>
        /// Path of the XML file; Open, UpdateNodeFromBlockId, DeleteNode and AddBlockToXmlAndSave
        /// each load it again from disk, and the edit methods save their result back to the same
        /// path.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Filled from the file element's children during ScanXml, each trimmed of surrounding
        /// whitespace.
        /// </summary>
        public string FilePhysicalName;
        /// <summary>
        /// Also the prefix of every photo name that SetPhotoName builds and the PdfName given to
        /// each photo.
        /// </summary>
        public string FileDisplayName;
        public string FileType;
        /// <summary>
        /// Read from the file element's version child; reading it also computes NextVersion.
        /// </summary>
        public string Version;
        /// <summary>
        /// Version written onto comment elements by UpdateNodeFromBlockId: "1.0000" when the file
        /// has no version, otherwise Version with its fractional part raised by one.
        /// </summary>
        private string NextVersion;
        /// <summary>
        /// Raw text of the dateTime element; because this field is named DateTime, the update code
        /// has to write System.DateTime in full to reach the system type.
        /// </summary>
        public string DateTime;
        /// <summary>
        /// PageNo and Scale come from the no and scale attributes of the file's page element and
        /// fall back to 0 and 100 when an attribute is missing or not an integer.
        /// </summary>
        public int PageNo;
        public int Scale;
        //写真を一時的に貼った状態でオフライン編集を開始している時の処理
        public bool IsPhotoPaste;

        private bool _loaded;

		/// <summary>
		/// Set to true whenever a Read method adds an element to a block; ScanXml never sets it
		/// back to false.
		/// </summary>
		public bool IsVector;
        /// <summary>
        /// Pin directions in degrees; every member except PinDirectionNotSet has a radian string in
        /// PinDirectionDic.
        /// </summary>
        public enum PinDirectionNum
        {
	        PinDirectionM45 = -45,
			PinDirection0 = 0,
	        PinDirection45 = 45,
	        PinDirection90 = 90,
	        PinDirection135 = 135,
	        PinDirection180 = 180,
	        PinDirectionM135 = -135,
	        PinDirectionM90 = -90,
			//ピン回転処理に使用、初期値を回転向きなしとする値
	        PinDirectionNotSet = 361
        }
        /// <summary>
        /// Radian text for each direction, kept as strings because they are written straight into a
        /// block's radian attribute and compared with Block.Direction; 90 maps to "1.570796327",
        /// about π/2, and GetPinRotatePoint parses them back with Double.Parse. PinDirectionNotSet
        /// has no entry, so indexing with it throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<PinDirectionNum, string> PinDirectionDic = new Dictionary<PinDirectionNum,string>
        {
	        { PinDirectionNum.PinDirectionM45, "-0.785398163" },
	        { PinDirectionNum.PinDirection0, "0" },
	        { PinDirectionNum.PinDirection45, "0.785398163" },
	        { PinDirectionNum.PinDirection90, "1.570796327" },
	        { PinDirectionNum.PinDirection135, "2.35619449" },
	        { PinDirectionNum.PinDirection180, "3.141592654" },
	        { PinDirectionNum.PinDirectionM135, "-2.35619449" },
	        { PinDirectionNum.PinDirectionM90, "-1.570796327" }
        };

		//線幅
		public double[] LineWidthArray = { 1.0, 3.0, 5.0, 8.0, 10.0, 12.0, 14.0, 16.0 };

		//サイズ
		public double[] TextSizeArray = { 8.0, 10.0, 12.0, 14.0, 16.0, 20.0, 26.0, 34.0 };

		// PDF用情報（前回、新規作製）
		public Pages PdfPages = new Pages();

		/// <summary>
		/// Outline of the plain pin at size 10, as 18 X,Y rows whose last row repeats the first, so
		/// the outline is closed; GetFillLinePinPointList scales every row by size / 10.
		/// </summary>
		public double[,] FillLine_Pin10 ={{4.92,2.73 },
				{4.44,3.36 },
				{4.76,4.47 },
				{2.86,6.38 },
				{1.11,6.06 },
				{0.16,6.70 },
				{2.54,9.08 },
				{0.95,10.66 },
				{0,11.93 },
				{1.27,10.98 },
				{2.86,9.39 },
				{5.24,11.77 },
				{5.87,10.82 },
				{5.56,9.08 },
				{7.46,7.17 },
				{8.57,7.49 },
				{9.21,7.01 },
				{4.92,2.73 }};

		public static double TextPositionX_FirstPin10 = 13.00;
		public static double TextPositionY_FirstPin10 = 11.93;
		/// <summary>
		/// Static fields are initialised in textual order, so these two copy the 13.00 and 11.93
		/// assigned just above.
		/// </summary>
		public static double TextPositionX_Pin10 = TextPositionX_FirstPin10;
		public static double TextPositionY_Pin10 = TextPositionY_FirstPin10;

		// パターン名が「ピン」のものの配置情報
		public double[,] FillLine_FirstPin10 ={
				{ 0.00,11.93 },
				{ 0.97,10.29 },
				{ 2.74,8.52 },
				{ 0.58,6.36 },
				{ 1.94,5.55 },
				{ 3.19,5.55 },
				{ 4.93,4.20 },
				{ 4.73,3.20 },
				{ 5.33,2.01 },
				{ 10.00,6.68 },
				{ 8.81,7.28 },
				{ 7.81,7.08 },
				{ 6.46,8.81 },
				{ 6.46,10.07 },
				{ 5.64,11.43 },
				{ 3.48,9.27 },
				{ 1.71,11.04 },
				{ 0.00,11.93 },
				{ 1.20,10.80 },
				{ 1.44,10.67 },
				{ 3.48,8.63 },
				{ 5.55,10.70 },
				{ 6.01,9.94 },
				{ 6.01,8.66 },
				{ 7.62,6.58 },
				{ 8.74,6.81 },
				{ 9.24,6.56 },
				{ 5.45,2.77 },
				{ 5.20,3.26 },
				{ 5.42,4.38 },
				{ 3.35,6.00 },
				{ 2.06,6.00 },
				{ 1.30,6.45 },
				{ 3.38,8.52 },
				{ 1.33,10.57 },
				{ 1.20,10.80 }};

        #region プロパティ

        public OpenMode OpenMode
        {
            get { return _openMode; }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public bool Loaded
        {
            get { return _loaded; }
        }

        //写真を貼り付ける先は、書類のあるサーバのパス。書類をオフラインで開いた時は、
        //書類のあるローカルのパス、書類を新規作成時は、ファイル名をキーとした固定のパスにする。
        private string PhotoPasteDir
        {
            get;
            set;
        }

        /// <summary>
        /// Must be set before Open, because ReadPhotoImage copies the directory into each
        /// PhotoImage while the file is scanned; a later change does not reach photos that were
        /// already read.
        /// </summary>
        public void SetPhotoPasteDir(string dir)
        {
            PhotoPasteDir = dir;
        }

        public string GetPhotoPasteDir()
        {
            return PhotoPasteDir;
        }

        #endregion プロパティ

        #region コンストラクタ

        /// <summary>
        /// Only records the path and the mode and prepares the layer table; nothing is read from
        /// the file until Open is called.
        /// </summary>
        public BelvoZoDocument(string fileName_, OpenMode mode)
        {
            // A missing file is rejected up front only in Server_Browsing mode; the other modes
            // accept a path that does not exist yet.
            if (mode == OpenMode.Server_Browsing && !System.IO.File.Exists(fileName_))
            {
                throw new XmlObjectsException(Properties.Resources.noFile, -100);
            }

            _openMode = mode;
            _fileName = fileName_;

            //レイヤのテーブル
            if (LayerTable == null)
            {
                // The table is created when absent; otherwise only its rows are cleared before the
                // columns are added.
                LayerTable = new DataTable();
            }
            else
            {
                LayerTable.Clear();
            }

            // 各列を作っていく。
            LayerTable.Columns.Add(LayerTableColumn_ID);
            // Five string columns in this order: id, name, shared ("1" shared, "0" personal),
            // author and authorname; rows added later pass their values in the same order.
            LayerTable.Columns.Add(LayerTableColumn_NAME);
            LayerTable.Columns.Add(LayerTableColumn_SHARED);
            LayerTable.Columns.Add(LayerTableColumn_AUTHOR);
            LayerTable.Columns.Add(LayerTableColumn_AUTHORNAME);
        }

        #endregion コンストラクタ

		/// <summary>
		/// Returns false instead of throwing when loading or scanning fails, including a malformed
		/// rect from GetRect or a version string that SetNextVersion cannot split; pages and blocks
		/// read before the failure stay in PdfPages.
		/// </summary>
		public bool Open()
        {
            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                xmlDoc.Load(this._fileName);

                // The scan starts at the root element, where the file metadata and the layer
                // definitions are read, and recurses from there into mark.
                ScanXml(xmlDoc.DocumentElement);

                // Photo names depend on FileDisplayName and on the page numbers, so they are built
                // only after the whole document has been scanned.
                SetPhotoName();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds each photo's file name as display name, page number, flag number, photo number
        /// and title joined by underscores, with ".jpg" appended; display name "A", page 2, flag
        /// "3", photo 1 and title "T" give "A_2_3_1_T.jpg". Only photos that sit directly in a
        /// page's blocks are visited, not photos inside the child blocks of a photo.
        /// </summary>
        private void SetPhotoName()
        {
            foreach (Page page in PdfPages.pageList.Values)
            {
                foreach (var block in page.BlockList)
                {
                    foreach (var vector in block.Vectors)
                    {
                        // Compares the exact type name, so only objects whose runtime type is
                        // BelvoZo.PhotoImage itself match, unlike an is check.
                        if (vector.GetType().FullName == "BelvoZo.PhotoImage")
                        {
                            string flagNo = (vector as PhotoImage).GetFlagNo();
                            int photoNo = (vector as PhotoImage).GetPhotoNo();

                            (vector as PhotoImage).PhtoName = this.FileDisplayName + "_" + page.PageNo.ToString() + "_" + flagNo + "_" + photoNo.ToString() + "_" + (vector as PhotoImage).Title + ".jpg";
                            (vector as PhotoImage).PdfName = this.FileDisplayName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies one edit, chosen by tag, to the block with blockId on pageNo in two passes:
        /// first to the in-memory vectors of that block, then to the XML element whose rect matches
        /// the block's rectangle from before the edit, and saves the file only when the XML pass
        /// changed something. type tells what kind of markup the block is and decides which vectors
        /// and attributes are touched; a type not handled for the tag returns at once. A return
        /// during the first pass leaves the file untouched even though earlier in-memory changes
        /// stay.
        /// </summary>
        public void UpdateNodeFromBlockId(int blockId, int pageNo, XMLNODE_UPDATE_TYPE type, XMLNODE_UPDATE_TAG tag, Object updateObjct)
		{
            // The payload must have the class the tag expects: a comment object, a colour string,
            // or a size, string, thickness or direction object. A wrong payload or an unknown tag
            // such as END ends the call before the file is loaded.
            switch (tag)
            {
                case XMLNODE_UPDATE_TAG.COMMENT:
                    if (!(updateObjct is XmlNode_Update_Comment))
                    {
                        return;
                    }
                    break;
                case XMLNODE_UPDATE_TAG.COLOR:
                    if (!(updateObjct is String))
                    {
                        return;
                    }
                    break;
                case XMLNODE_UPDATE_TAG.SIZE:
                    if (!(updateObjct is XmlNode_Update_Size))
                    {
                        return;
                    }
                    break;
                case XMLNODE_UPDATE_TAG.STRING:
                    if (!(updateObjct is XmlNode_Update_String))
                    {
                        return;
                    }
                    break;
                case XMLNODE_UPDATE_TAG.THICKNESS:
                    if (!(updateObjct is XmlNode_Update_Thickness))
                    {
                        return;
                    }
                    break;
                case BelvoZoDocument.XMLNODE_UPDATE_TAG.DIRECTION:
                    if (!(updateObjct is XmlNode_Update_Direction))
                    {
                        return;
                    }
                    break;
                default:
                    //XMLNODE_UPDATE_TAG の定義が変わった
                    return;
            }

            // The XML is loaded again from _fileName on every call and written back at the end, so
            // the in-memory model and this fresh copy are edited side by side.
            XmlDocument xmlDoc = new System.Xml.XmlDocument();
            xmlDoc.Load(_fileName);

            
            // Only page elements directly under a mark child of the root element are searched.
            XmlNodeList nodeList = xmlDoc.DocumentElement.SelectNodes("mark/page");
            // Set when the XML pass changes an attribute or an element; the file is saved only
            // then.
            bool isXml = false;
            // Holds the block's rectangle from before the edit, rounded to two decimals like the
            // rect attribute, because several cases below overwrite BlockRect while the XML
            // element must still be found by its old value.
            Rect blockRect = new Rect();
            string pageNoStr = pageNo.ToString();

            //条件と同じ文字列があるページまでスキップ
            XmlNode pageNode = null;
			// Takes the first page element whose no attribute equals pageNo as text; when none
			// matches, neither pass runs.
			foreach (System.Xml.XmlElement pagenode in nodeList)
			{
				if (pagenode.GetAttribute("no") == pageNoStr)
				{
                    pageNode = pagenode;
					break;
				}
			}

            

            if (pageNode != null)
			{
				Page xmlTergetPage = this.PdfPages.GetPage(pageNoStr);

                //黄色枠検索
				foreach (Block targetBlock in xmlTergetPage.BlockList)
				{
					// The rectangle is captured from the matching block before any vector changes;
					// each block with this id runs the whole two-pass edit.
					if (blockId == targetBlock.Id)
					{
						// With a Left of 12.3456 this stores 12.35, which matches a rect attribute
						// written with two decimals.
						blockRect.Left = Math.Round(targetBlock.BlockRect.Left,2);
						blockRect.Top = Math.Round(targetBlock.BlockRect.Top,2);
						blockRect.Width = Math.Round(targetBlock.BlockRect.Width,2);
						blockRect.Height = Math.Round(targetBlock.BlockRect.Height,2);

						List<string> existingDetail1 = new List<string>();
						List<string> missingDetail1 = new List<string>();
                        // Filled by the DIRECTION case of the first pass and reused by the XML
                        // pass, which writes nothing when it is still null.
                        PinRotateParameter pinRotateLastCoordinateRect = null;

						// Every block on the page with this id; the first-pass cases below edit
						// all of them.
						List<Block> blocks = xmlTergetPage.BlockList.FindAll(x=>x.Id == blockId);
						List<PhotoInfo> photoInfos = xmlTergetPage.PhotoList.FindAll(x=>x.BlockId == blockId);
						List<MojiInfo> mojiInfos = xmlTergetPage.MojiList.FindAll(x=>x.BlockId == blockId);
						List<LineInfo> lineInfos = xmlTergetPage.LineList.FindAll(x=>x.blockId == blockId);
						List<ShapeInfo> shapeInfos = xmlTergetPage.ShapeList.FindAll(x => x.blockId == blockId);

                        // First pass: change the in-memory vectors of the matching blocks.
                        switch (tag)
                        {
                            case XMLNODE_UPDATE_TAG.COMMENT:
                                // Comments exist only on balloon and first-pin blocks; any other
                                // type ends the call here.
                                if (type != XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON && type != XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN)
                                    {
                                        return;
                                    }
                #region "コメント更新"
                                foreach (var block in blocks)
                                {
                                    foreach (var vector in block.Vectors)
                                    {
                                        if (vector is PhotoImage)
                                        {
                                            // Only photos are edited; their comment lists are
                                            // compared with the payload before anything is
                                            // written.
                                            PhotoImage photoImage = (PhotoImage)vector;
                                            bool isUpdate = false;

                                            // These are the photo's own lists, so the padding and
                                            // overwriting below change the PhotoImage directly.
                                            List<string> existingtitle = photoImage.CommentTitle;
                                            List<string> existingDetail = photoImage.LineComment;
                                            // Expects title and detail to hold at least nine
                                            // entries each: detail[0] is the record title, and
                                            // indexes 1 to 8 are the eight comment rows, one above
                                            // the list positions 0 to 7 they are compared with.
                                            XmlNode_Update_Comment xmlDetail = (XmlNode_Update_Comment)updateObjct;

                                            //点検記録欄を文字抽出
                                            if (photoImage.Title != xmlDetail.detail[0])
                                            {
                                                // A changed record title alone is enough to rewrite
                                                // the photo's comments.
                                                isUpdate = true;
                                            }
                                            //コメント左枠を文字抽出
                                            for (int index = 0; index < existingtitle.Count(); index++)
                                            {
                                                // Payload index is one above the list index, so
                                                // existing title 0 is compared with title[1].
                                                if (existingtitle[index] != xmlDetail.title[index + 1])
                                                {
                                                    isUpdate = true;
                                                    break;
                                                }
                                            }
                                            //コメント右枠を文字抽出
                                            for (int index = 0; index < existingDetail.Count(); index++)
                                            {
                                                if (existingDetail[index] != xmlDetail.detail[index + 1])
                                                {
                                                    isUpdate = true;
                                                    break;
                                                }
                                            }
                                            // Rows beyond the stored ones count as a change only
                                            // when the new text is not empty; with 3 stored rows,
                                            // detail[4] to detail[8] are checked against "".
                                            for (int index = existingDetail.Count(); index < MAX_COMMENT; index++)
                                            {
                                                if ("" != xmlDetail.detail[index + 1])
                                                {
                                                    isUpdate = true;
                                                    break;
                                                }
                                            }
                                            // No difference in the title or in any row ends the
                                            // whole call, so the file is neither edited nor saved.
                                            if (!isUpdate)
                                            {
                                                return;
                                            }
                                            //コメントタイトル左枠
                                            if (existingtitle.Count < MAX_COMMENT)
                                            {
                                                // Placeholder strings fill the missing positions
                                                // only so that the loop below can assign by index;
                                                // with 3 stored titles, positions 3 to 7 get "3" to
                                                // "7" and are overwritten straight away.
                                                for (int num = existingtitle.Count; num < MAX_COMMENT; num++)
                                                {
                                                    existingtitle.Add(num.ToString());
                                                }
                                            }
                                            //コメント右枠
                                            if (existingDetail.Count < MAX_COMMENT)
                                            {
                                                for (int num = existingDetail.Count; num < MAX_COMMENT; num++)
                                                {
                                                    existingDetail.Add(num.ToString());
                                                }
                                            }

                                            //点検記録欄と被写体
                                            photoImage.Title = xmlDetail.detail[0];

                                            //コメント左枠と右枠を新データへ置き換え
                                            for (int index = 1; index < 9; index++)
                                            {
                                                // Moves payload index 1 to 8 into list positions 0
                                                // to 7, replacing every row, not only the changed
                                                // ones.
                                                existingtitle[index - 1] = xmlDetail.title[index];
                                                existingDetail[index - 1] = xmlDetail.detail[index];
                                            }
                                        }
                                    }
                                }

                                break;
                #endregion
                            case XMLNODE_UPDATE_TAG.COLOR:
                                // The colour payload is a code string; int.Parse throws on
                                // anything that is not a decimal integer, such as a '#' colour, so
                                // only numeric codes reach GetAttColor on this path.
                                string color = (string)updateObjct;
                                int colorNum = int.Parse(color);
                                int warningCount = 0;
                                // GetAttColor with max 16 and default 1: "3" gives blue and "20"
                                // is out of range, so it gives red, the default, and bumps a
                                // warning count that nothing here reads.
                                Color colorOut = GetAttColor(color, 16, 1, ref warningCount);
                //色
                switch (type)
                {
                    // Plain lines and arrows change the colour of their Line vectors.
                    case XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE:
                    case XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW:
                        foreach (var block in blocks)
                        {
                            foreach (var vector in block.Vectors)
                            {
                                // The first line already in the target colour ends the whole call;
                                // until then each line met is recoloured.
                                if (vector is Line)
                                {
                                    Line line = (Line)vector;
                                    if (line.LineColor == colorOut)
                                    {
                                        return;
                                    }
                                    line.LineColor = colorOut;
                                }
                            }
                        }
                        break;
                    // A square changes the colour of its Box vectors, with the same early return
                    // on the first box already in that colour.
                    case XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE:
                        foreach (var block in blocks)
                        {
                            foreach (var vector in block.Vectors)
                            {
                                if (vector is Box)
                                {
                                    Box box = (Box)vector;
                                    if (box.Color == colorOut)
                                    {
                                        return;
                                    }
                                    box.Color = colorOut;
                                }
                            }
                        }
                        break;
                    // A text block changes the colour of its Text vectors, with the same early
                    // return.
                    case XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI:
                        foreach (var block in blocks)
                        {
                            foreach (var vector in block.Vectors)
                            {
                                if (vector is Text)
                                {
                                    Text text = (Text)vector;
                                    if (text.TextColor == colorOut)
                                    {
                                        return;
                                    }
                                    text.TextColor = colorOut;
                                }
                            }
                        }
                        break;
                    case XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON:
                    case XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN:
                    case XMLNODE_UPDATE_TYPE.CAMERA_PIN:
                    case XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE:
                        // Declared outside the block loop, so after each block it ends the call
                        // only when no change has been made in that block or any earlier one.
                        bool isPhotomodUpdate = false;
                        foreach (var block in blocks)
                        {
                            foreach (var vector in block.Vectors)
                            {
                                // The fill line, the text and the block's lead line all take the
                                // same colour, each counted as a change only if it differed.
                                if (vector is FillLine)
                                {
                                    FillLine fillLine = (FillLine)vector;
                                    if (fillLine.LineColor != colorOut)
                                    {
                                        fillLine.LineColor = colorOut;
                                        isPhotomodUpdate = true;
                                    }
                                }
                                if (vector is Text)
                                {
                                    Text text = (Text)vector;
                                    if (text.TextColor != colorOut)
                                    {
                                        text.TextColor = colorOut;
                                        isPhotomodUpdate = true;
                                    }
                                }
                            }
                            if (block.LeadLineColor != colorOut)
                            {
                                block.LeadLineColor = colorOut;
                                isPhotomodUpdate = true;
                            }
                            if (!isPhotomodUpdate)
                            {
                                return;
                            }
                        }
                        break;
                    default:
                        return;
                }

                                break;
                            case XMLNODE_UPDATE_TAG.SIZE:

                switch (type)
                {
					// Plain text: the size is given as real text in textRealSize and parsed with
					// Double.Parse, so a non-numeric value throws.
					case XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI:
						{
							XmlNode_Update_Size value = (XmlNode_Update_Size)updateObjct;
							foreach (Block block in blocks)
							{
								foreach (var vector in block.Vectors)
								{
									if (vector is Text)
									{
										Text text = (Text)vector;
										// The first text already at that size ends the whole call.
										if (text.Size == Double.Parse(value.textRealSize))
										{
											return;
										}
										text.Size = Double.Parse(value.textRealSize);
										// Origin X is the payload's relative X plus the new
										// rectangle's Left, while origin Y is set to the
										// rectangle's bottom edge (Top + Height) rather than taken
										// from the payload.
										text.Origin.X = value.textOriginPointXml.X + value.blockRectXml.Left;
										text.Origin.Y = value.blockRectXml.Top + value.blockRectXml.Height;
									}
								}
                                // The new rectangle is stored after the vectors, which read the
                                // payload's rectangle directly.
                                block.BlockRect = value.blockRectXml;
							}
						}
                        break;
					// Balloons and pins scale their fill-line outline and text together, and their
					// size comes as a code or decimal string in textSize.
					case XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON:
					case XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN:
					case XMLNODE_UPDATE_TYPE.CAMERA_PIN:
					case XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE:
						{
							XmlNode_Update_Size value = (XmlNode_Update_Size)updateObjct;
                            foreach (var block in blocks)
                            {
                                // Compares each text size with textSize read through GetAttSize
                                // with max 8 and default 1: "3" gives 14.0, "12.5" gives 12.5 and
                                // "9" is out of range and gives 10.0.
                                bool isSizeUpdate = false;
                                foreach (var vector in block.Vectors)
                                {
                                    if (vector is Text)
                                    {
                                        int sizeWarningCount = 0;
                                        if (((Text)vector).Size != GetAttSize(value.textSize, 8, 1, ref sizeWarningCount))
                                        {
                                            isSizeUpdate = true;
                                        }
                                    }
                                }
                                // A block whose text already has that size ends the whole call
                                // before anything is changed.
                                if (!isSizeUpdate)
                                {
                                    return;
                                }
                                // BlockRect is replaced first because AddPointString and the text
                                // origin below both read it.
                                block.BlockRect = value.blockRectXml;
                                foreach (var vector in block.Vectors)
                                {
                                    if (vector is FillLine)
                                    {
                                        FillLine fillLine = (FillLine)vector;
                                        fillLine.Points.Clear();
                                        // The payload's block-relative points are written as
                                        // "x,y;" with two decimals, the same text form a fillLine
                                        // element holds, and handed to AddPointString with the new
                                        // rectangle as ReadLine does when reading the file.
                                        StringBuilder sb = new StringBuilder();
                                        foreach (Point point in value.fillLineValuePointsXml)
                                        {
                                            sb.Append(point.X.ToString("0.00"));
                                            sb.Append(",");
                                            sb.Append(point.Y.ToString("0.00"));
                                            sb.Append(";");
                                        }
                                        fillLine.AddPointString(block.BlockRect, sb.ToString());
                                        // The fill-line width is parsed as a plain double, not
                                        // through the GetAttWidth code table.
                                        fillLine.Width = Double.Parse(value.fillLineSize);
                                    }
                                    if (vector is Text)
                                    {
                                        Text text = (Text)vector;
                                        // The text origin is stored absolute: payload offset plus
                                        // the new rectangle's corner.
                                        text.Origin.X = value.textOriginPointXml.X + block.BlockRect.Left;
                                        text.Origin.Y = value.textOriginPointXml.Y + block.BlockRect.Top;
                                        int num = 0;
                                        // The same GetAttSize reading as the comparison above, so
                                        // "3" sets 14.0.
                                        text.Size = GetAttSize(value.textSize, 8, 1, ref num);
                                    }
                                    if (vector is PhotoImage)
                                    {
                                        // A photo follows the block rectangle only when the block
                                        // has no separate photoRect.
                                        if (!block.IsPhotoRect)
                                        {
                                            (vector as PhotoImage).PhotoRect = block.BlockRect;
                                        }
                                    }
                                }
                            }
						}
                        break;
                    default:
                        return;
                }
                                break;
                            case XMLNODE_UPDATE_TAG.THICKNESS:
                                // Warnings from the width lookups are counted here but never read.
                                int widthWarningCount = 0;

                switch (type)
                {

                    case XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE:
                    // Plain lines and arrows: lineSize is read through GetAttWidth with max 8 and
                    // default 1, so "2" gives 5.0, "2.5" gives 2.5 and "x" gives 3.0.
                    case XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW:
                        //線幅(corner)
                        Double lineSize1 = GetAttWidth(((XmlNode_Update_Thickness)updateObjct).lineSize, 8, 1, ref widthWarningCount);
                        foreach (var block in blocks)
                        {
                            foreach (var vector in block.Vectors)
                            {
                                if (vector is Line)
                                {
                                    Line line = (Line)vector;
                                    // The first line already at that width ends the whole call.
                                    if (line.Width == lineSize1)
                                    {
                                        return;
                                    }
                                    line.Width = lineSize1;
                                }
                            }
                        }
                        break;
                    case XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE:
                        // Squares take their width from boxWidth, read the same way, and also move
                        // the box origin and the block rectangle to the payload's values.
                        XmlNode_Update_Thickness boxLine = (XmlNode_Update_Thickness)updateObjct;
                        //線幅(square)
                        Double lineSize2 = GetAttWidth(((XmlNode_Update_Thickness)updateObjct).boxWidth, 8, 1, ref widthWarningCount);
                        foreach (var block in blocks)
                        {
                            foreach (var vector in block.Vectors)
                            {
                                if (vector is Box)
                                {
                                    Box box = (Box)vector;
                                    if (box.Width == lineSize2)
                                    {
                                        return;
                                    }
                                    box.Width = lineSize2;
                                    // Box origin is stored absolute: the payload's offset plus the
                                    // payload rectangle's corner, e.g. offset (2, 3) in a
                                    // rectangle at (100, 50) gives (102, 53).
                                    box.Origin.X = boxLine.boxOriginPointXml.X + boxLine.blockRectXml.Left;
                                    box.Origin.Y = boxLine.boxOriginPointXml.Y + boxLine.blockRectXml.Top;
                                }
                            }
                            block.BlockRect = boxLine.blockRectXml;
                        }
                        break;
					// A photo's lead line changes only the block's LeadLineWidth; the first block
					// already at that width ends the call.
					case XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE:
						//線幅(picture)
						Double lineSize3 = GetAttWidth(((XmlNode_Update_Thickness)updateObjct).lineSize, 8, 1, ref widthWarningCount);
						foreach (var block in blocks)
						{
                            if (block.LeadLineWidth == lineSize3)
                            {
                                return;
                            }
                            block.LeadLineWidth = lineSize3;
						}
						break;
                    default:
                        return;
                }
                                break;
                            case XMLNODE_UPDATE_TAG.STRING:
							//XML:文字列用-ピン、ピン広域、文字
							XmlNode_Update_String txtPinXml = (XmlNode_Update_String)updateObjct;

                // Text, balloons and pins all take the new string; pins also move their text
                // origin to the payload's.
                switch (type)
                {
                    case XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI:
                    case XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON:
                    case XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN:
                    case XMLNODE_UPDATE_TYPE.CAMERA_PIN:
                    case XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE:
                        // The first text that already holds the new value ends the call, checked
                        // before anything in the block is changed.
                        foreach (var block in blocks)
                        {
                            foreach (var vector in block.Vectors)
                            {
                                if (vector is Text)
                                {
                                    Text text = (Text)vector;
                                    if (text.Value == txtPinXml.textValue)
                                    {
                                        return;
                                    }
                                }
                            }
                            // Second loop over the same vectors: sets the value and an absolute
                            // origin built from the payload's offset and rectangle.
                            foreach (var vector in block.Vectors)
                            {
                                if (vector is Text)
                                {
                                    Text text = (Text)vector;
                                    text.Value = txtPinXml.textValue;
                                    text.Origin.X = txtPinXml.textOrigin.X + txtPinXml.blockRectXml.Left;
                                    text.Origin.Y = txtPinXml.textOrigin.Y + txtPinXml.blockRectXml.Top;
                                }
                                if (vector is PhotoImage)
                                {
                                    // A photo follows the new rectangle only when the block has no
                                    // separate photoRect.
                                    if (!block.IsPhotoRect)
                                    {
                                        (vector as PhotoImage).PhotoRect = txtPinXml.blockRectXml;
                                    }
                                }
                            }
                            // The block rectangle changes last, after the vectors have read the
                            // payload's rectangle.
                            block.BlockRect = txtPinXml.blockRectXml;
                        }
                        break;
                    default:
                        return;
                }
                                break;
                            case XMLNODE_UPDATE_TAG.DIRECTION:
								// Rotation applies only to pins and pasted-photo lines; other
								// types end the call.
								XmlNode_Update_Direction txtDregistRotate = (XmlNode_Update_Direction)updateObjct;

                switch (type)
                {
                    case XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN:
                    case XMLNODE_UPDATE_TYPE.CAMERA_PIN:
                    case XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE:
                        foreach (var block in blocks)
                        {
                            // An unchanged direction ends the call; a block read without a radian
                            // attribute has Direction "-1", which counts as already pointing at
                            // -45 degrees.
                            if (block.Direction == BelvoZoDocument.PinDirectionDic[txtDregistRotate.direction] 
                                || (block.Direction == "-1" && txtDregistRotate.direction == BelvoZoDocument.PinDirectionNum.PinDirectionM45))
                            {
                                return;
                            }

                            List<Point> pinPointList = new List<Point>();
                            // First pins use the FillLine_FirstPin10 outline, other pin types the
                            // FillLine_Pin10 outline, both at size 10; GetPinRect rescales them to
                            // the text size.
                            if (type == XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN)
                            {
                                pinPointList = GetFillLineFirstPinPointList();
                            }
                            else
                            {
                                pinPointList = GetFillLinePinPointList();
                            }
                            // Needs a block with a fill line, a text and a photo and no balloon;
                            // for any other block the method returns null and the member reads
                            // below throw NullReferenceException.
                            pinRotateLastCoordinateRect = GetRectParameterForRotatePinEdit(block, xmlTergetPage, txtDregistRotate.direction, pinPointList);
                            block.BlockRect.Left = pinRotateLastCoordinateRect.rotateBlockRect.Left;
                            block.BlockRect.Top = pinRotateLastCoordinateRect.rotateBlockRect.Top;
                            block.BlockRect.Width = pinRotateLastCoordinateRect.rotateBlockRect.Width;
                            block.BlockRect.Height = pinRotateLastCoordinateRect.rotateBlockRect.Height;
                            // Blocks read without a pinTipPoint have no RotationOrigin, so one is
                            // created before the new origin is copied into it.
                            if (block.RotationOrigin == null)
                            {
                                block.RotationOrigin = new Point();
                            }
                            block.RotationOrigin.X = pinRotateLastCoordinateRect.rotationRotateOrigin.X;
                            block.RotationOrigin.Y = pinRotateLastCoordinateRect.rotationRotateOrigin.Y;

                            // Direction is stored as the radian string, the same text the XML pass
                            // writes into the radian attribute.
                            block.Direction = BelvoZoDocument.PinDirectionDic[txtDregistRotate.direction];

                            // The rotated outline and text origin come back relative to the new
                            // rectangle (see GetOffset), so its Left and Top are added back for
                            // the in-memory model, which holds absolute coordinates; (5, 12) in a
                            // rectangle at (95, 50) becomes (100, 62).
                            List<Point> calcPoint = new List<Point>();
                            foreach (var point in pinRotateLastCoordinateRect.rotationFillLine)
                            {
                                Point newcalcPoint = new Point();
                                newcalcPoint.X = point.X + pinRotateLastCoordinateRect.rotateBlockRect.Left;
                                newcalcPoint.Y = point.Y + pinRotateLastCoordinateRect.rotateBlockRect.Top;
                                calcPoint.Add(newcalcPoint);
                            }
                            Point calcOriginPoint = new Point();
                            {
                                calcOriginPoint.X = pinRotateLastCoordinateRect.rotationTextOrigin.X + pinRotateLastCoordinateRect.rotateBlockRect.Left;
                                calcOriginPoint.Y = pinRotateLastCoordinateRect.rotationTextOrigin.Y + pinRotateLastCoordinateRect.rotateBlockRect.Top;

                                // Every fill line gets the same rotated outline and every text the
                                // same origin.
                                foreach (var vector in block.Vectors)
                                {
                                    if (vector is FillLine)
                                    {
                                        FillLine fillLine = (FillLine)vector;
                                        fillLine.Points.Clear();
                                        fillLine.Points.AddRange(calcPoint);
                                    }
                                    if (vector is Text)
                                    {
                                        Text text = (Text)vector;
                                        text.Origin.X = calcOriginPoint.X;
                                        text.Origin.Y = calcOriginPoint.Y;
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        return;
                }

                                break;
                        }

                        // Second pass: each block element whose four rect values, parsed as
                        // doubles, equal the rounded rectangle is edited; an element whose rect
                        // does not have four parts is skipped.
                        foreach (System.Xml.XmlElement blockNode in pageNode.SelectNodes("block"))
                        {
                            string[] rects = blockNode.GetAttribute("rect").Split(new char[] { ',' });
                            if (4 == rects.Length)
                            {
                                if (Double.Parse(rects[0]) == blockRect.Left && Double.Parse(rects[1]) == blockRect.Top
                                    && Double.Parse(rects[2]) == blockRect.Width && Double.Parse(rects[3]) == blockRect.Height)
                                {
                                    // One next-version string for all comment elements touched in
                                    // this call.
                                    string nextVersion = this.NextVersion;

                                    switch (tag)
                                    {
                                        case XMLNODE_UPDATE_TAG.COMMENT:
                                            // Same type restriction as the first pass, checked
                                            // again for the XML element.
                                            if (type != XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON && type != XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN)
                                            {
                                                return;
                                            }
                #region "コメント更新"
                                            // Only the first photoImage element in the block's
                                            // subtree is updated, because the loop body ends with
                                            // a break; GetElementsByTagName searches all
                                            // descendants, not just children.
                                            XmlNode_Update_Comment detail = (XmlNode_Update_Comment)updateObjct;
                                            System.Xml.XmlNodeList lineComments = null;
                                            foreach (System.Xml.XmlElement picture in blockNode.GetElementsByTagName("photoImage"))
                                            {
                                                //点検記録欄を文字抽出
                                                if (picture.Attributes["title"].Value != detail.detail[0])
                                                {
                                                    // detail[0] becomes the photo's title attribute.
                                                    picture.Attributes["title"].Value = detail.detail[0];
                                                    isXml = true;
                                                }
                                                //コメント右枠を文字抽出
                                                lineComments = picture.GetElementsByTagName("comment");
                                                int num = 1;
                                                bool bl = false;
                                                foreach (System.Xml.XmlNode lineComment in lineComments)
                                                {
                                                    //コメント右枠抽出
                                                    System.Xml.XmlElement line = (System.Xml.XmlElement)lineComment;
                                                    // A comment missing its title or version attribute
                                                    // gets one and is then forced through the rewrite
                                                    // branch below.
                                                    if (!line.HasAttribute("title"))
                                                    {
                                                        line.SetAttribute("title", detail.title[num]);
                                                        bl = true;
                                                    }
                                                    if (!line.HasAttribute("version"))
                                                    {
                                                        line.SetAttribute("version", nextVersion);
                                                        bl = true;
                                                    }
                                                    // A row whose title and text already match, and that
                                                    // needed no missing attribute, is left alone.
                                                    if (line.Attributes["title"].Value == detail.title[num] && lineComment.InnerText == detail.detail[num] && !bl)
                                                    {
                                                        num++;
                                                    }
                                                    else
                                                    {
                                                        // Rewrites title, text and version of the row;
                                                        // setting InnerText replaces any existing child
                                                        // nodes of the comment.
                                                        line.Attributes["version"].Value = nextVersion;
                                                        line.Attributes["title"].Value = detail.title[num];
                                                        lineComment.InnerText = detail.detail[num];
                                                        isXml = true;
                                                        num++;
                                                    }
                                                }

                                                // Any change to this photo, even only its title,
                                                // stamps every comment with nextVersion, not just
                                                // the changed rows.
                                                if (isXml)
                                                {
                                                    foreach (System.Xml.XmlNode line in lineComments)
                                                    {
                                                        ((System.Xml.XmlElement)line).Attributes["version"].Value = nextVersion;
                                                    }
                                                }
                                                // Appends new comment elements until rows 1 to 8
                                                // exist; with 5 comments present num is 6, so rows
                                                // 6, 7 and 8 are appended.
                                                while (num < 9)
                                                {
                                                    System.Xml.XmlElement xmlComment = xmlDoc.CreateElement("comment");
                                                    System.Xml.XmlNode text = xmlDoc.CreateNode(System.Xml.XmlNodeType.Text, "", "");
                                                    string commentTitle = "";
                                                    string commentStr = "";
                                                    xmlComment.SetAttribute("version", nextVersion);
                                                    if (num >= 1 && num <= 8)
                                                    {
                                                        // Title and text come from the payload when it has
                                                        // that index; otherwise the title is the Comment
                                                        // resource followed by the row number and the text
                                                        // is empty.
                                                        if (detail.title.Count() > num)
                                                        {
                                                            commentTitle = detail.title[num];
                                                            commentStr = detail.detail[num];
                                                        }
                                                        else
                                                        {
                                                            commentTitle = Properties.Resources.Comment + num.ToString();
                                                            commentStr = "";
                                                        }
                                                        xmlComment.SetAttribute("title", commentTitle);
                                                        // An empty comment gets no text node, so the element
                                                        // is written without content.
                                                        if ("" != commentStr)
                                                        {
                                                            text.Value = commentStr;
                                                            xmlComment.AppendChild(text);
                                                        }
                                                        picture.AppendChild(xmlComment);
                                                        isXml = true;
                                                    }
                                                    num++;
                                                }
                                                // updateFlg is set to "1" only when the photo
                                                // already carries that attribute; it is never added.
                                                if (picture.HasAttribute("updateFlg"))
                                                {
                                                    picture.Attributes["updateFlg"].Value = "1";
                                                }
                                                break;
                                            }
                                            break;
                #endregion
                                        case XMLNODE_UPDATE_TAG.COLOR:
                                            switch (type)
                                            {
                                                // Lines and arrows: the raw colour code replaces the
                                                // color attribute of the first line element only.
                                                case XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE:
                                                case XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW:
                                                    foreach (System.Xml.XmlNode line in blockNode.GetElementsByTagName("line"))
                                                    {
                                                        line.Attributes["color"].Value = (string)updateObjct;
                                                        isXml = true;
                                                        break;
                                                    }
                                                    break;
                                                // Squares: the first box element gets the code.
                                                case XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE:
                                                    foreach (System.Xml.XmlNode box in blockNode.GetElementsByTagName("box"))
                                                    {
                                                        box.Attributes["color"].Value = (string)updateObjct;
                                                        isXml = true;
                                                        break;
                                                    }
                                                    break;
                                                // Text: the first text element gets the code.
                                                case XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI:
                                                    foreach (System.Xml.XmlNode text in blockNode.GetElementsByTagName("text"))
                                                    {
                                                        text.Attributes["color"].Value = (string)updateObjct;
                                                        isXml = true;
                                                        break;
                                                    }
                                                    break;
                                                case XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON:
                                                case XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN:
                                                case XMLNODE_UPDATE_TYPE.CAMERA_PIN:
                                                case XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE:
                                                    // A pasted-photo line also recolours its lead line,
                                                    // which is stored inside the photoRect attribute.
                                                    if (type == XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE)
                                                    {
                                                        // photoRect holds four colon-separated fields: photo
                                                        // rectangle, lead-line points, colour code and width
                                                        // code. Only the third changes here, so
                                                        // "1,2,30,40:0,0;5,5:1:2" with colour "3" becomes
                                                        // "1,2,30,40:0,0;5,5:3:2"; a value without exactly
                                                        // four fields is left as it is.
                                                        string flPhotoRect = blockNode.GetAttribute("photoRect");


                                                        if (!(string.IsNullOrEmpty(flPhotoRect)) && !(string.IsNullOrWhiteSpace(flPhotoRect)))
                                                        {
                                                            //変数を分割
                                                            string[] pastePhotoRectStrs = flPhotoRect.Split(':');
                                                            if (4 == pastePhotoRectStrs.Count())
                                                            {
                                                                blockNode.SetAttribute("photoRect", pastePhotoRectStrs[0] + ":" + pastePhotoRectStrs[1] + ":" + (string)updateObjct + ":" + pastePhotoRectStrs[3]);
                                                            }
                                                        }
                                                    }
                                                    // The first fillLine and the first text element both
                                                    // take the new colour code.
                                                    foreach (System.Xml.XmlNode fillLine in blockNode.GetElementsByTagName("fillLine"))
                                                    {
                                                        fillLine.Attributes["color"].Value = (string)updateObjct;
                                                        isXml = true;
                                                        break;
                                                    }
                                                    foreach (System.Xml.XmlNode text in blockNode.GetElementsByTagName("text"))
                                                    {
                                                        text.Attributes["color"].Value = (string)updateObjct;
                                                        isXml = true;
                                                        break;
                                                    }
                                                    break;
                                                default:
                                                    return;
                                            }
                                            break;
                                        case XMLNODE_UPDATE_TAG.SIZE:
                                            switch (type)
                                            {
                                                // Plain text: the rect attribute, the text origin
                                                // and the size code are rewritten.
                                                case XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI:
                                                    XmlNode_Update_Size moji = (XmlNode_Update_Size)updateObjct;
                                                    // The rectangle is written with two decimals per
                                                    // value, e.g. 10, 20.5, 30.25 and 8 give
                                                    // "10.00,20.50,30.25,8.00"; this is the form that
                                                    // later lookups compare against.
                                                    string mojiBlockRect = moji.blockRectXml.Left.ToString("0.00") + "," + moji.blockRectXml.Top.ToString("0.00") + "," 
                                                        + moji.blockRectXml.Width.ToString("0.00") + "," + moji.blockRectXml.Height.ToString("0.00");
                                                    blockNode.SetAttribute("rect", mojiBlockRect);

                                                    foreach (System.Xml.XmlNode text in blockNode.GetElementsByTagName("text"))
                                                    {
                                                        // Text origin is written relative to the block, as
                                                        // ReadText reads it.
                                                        string textOriginPoint = moji.textOriginPointXml.X.ToString("0.00") + "," + moji.textOriginPointXml.Y.ToString("0.00");
                                                        text.Attributes["origin"].Value = textOriginPoint;
                                                        // The size attribute takes textSize as given, code
                                                        // or decimal string, not textRealSize.
                                                        text.Attributes["size"].Value = moji.textSize;
                                                        isXml = true;
                                                        break;
                                                    }
                                                    break;
                                                case XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON:
                                                case XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN:
                                                case XMLNODE_UPDATE_TYPE.CAMERA_PIN:
                                                case XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE:
                                                    // Balloons and pins rewrite the rectangle, the fill
                                                    // line's size and points, and the text's origin and
                                                    // size.
                                                    XmlNode_Update_Size pinTipModel = (XmlNode_Update_Size)updateObjct;
                                                    string pinTipModelElement = pinTipModel.blockRectXml.Left.ToString("0.00") + "," + pinTipModel.blockRectXml.Top.ToString("0.00") + "," + pinTipModel.blockRectXml.Width.ToString("0.00") + "," + pinTipModel.blockRectXml.Height.ToString("0.00");
                                                    blockNode.SetAttribute("rect", pinTipModelElement);

                                                    // Only the first fillLine element is rewritten; its
                                                    // points become "x,y;" pairs with two decimals,
                                                    // trailing ';' included.
                                                    foreach (System.Xml.XmlNode fillLine in blockNode.GetElementsByTagName("fillLine"))
                                                    {
                                                        fillLine.Attributes["size"].Value = pinTipModel.fillLineSize;
                                                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                                                        foreach (Point point in pinTipModel.fillLineValuePointsXml)
                                                        {
                                                            sb.Append(point.X.ToString("0.00"));
                                                            sb.Append(",");
                                                            sb.Append(point.Y.ToString("0.00"));
                                                            sb.Append(";");
                                                        }
                                                        fillLine.InnerText = sb.ToString();
                                                        isXml = true;
                                                        break;
                                                    }
                                                    foreach (System.Xml.XmlNode text in blockNode.GetElementsByTagName("text"))
                                                    {
                                                        string textOriginPoint = pinTipModel.textOriginPointXml.X.ToString("0.00") + "," + pinTipModel.textOriginPointXml.Y.ToString("0.00");
                                                        text.Attributes["origin"].Value = textOriginPoint;
                                                        text.Attributes["size"].Value = pinTipModel.textSize;
                                                        isXml = true;
                                                        break;
                                                    }
                                                    // A pasted-photo line also moves its photo rectangle
                                                    // and lead line inside photoRect.
                                                    if (type == XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE)
                                                    {
                                                        string flPhotoRect = blockNode.GetAttribute("photoRect");


                                                        if (!(string.IsNullOrEmpty(flPhotoRect)) && !(string.IsNullOrWhiteSpace(flPhotoRect)))
                                                        {
                                                            string[] pastePhotoRectStrs = flPhotoRect.Split(':');
                                                            if (4 == pastePhotoRectStrs.Count())
                                                            {
                                                                string blockValue = "";
                                                                string sideValue = "";
                                                                // The photo rectangle keeps its stored width and
                                                                // height but takes X and Y from blockPhotoRect; a
                                                                // first field that is not four comma-separated
                                                                // values is kept unchanged.
                                                                string[] picPhotoBlockStrs = pastePhotoRectStrs[0].Split(',');
                                                                if (4 == picPhotoBlockStrs.Count())
                                                                {
                                                                    blockValue = pinTipModel.blockPhotoRect.X.ToString("0.00") + "," + pinTipModel.blockPhotoRect.Y.ToString("0.00") + "," + picPhotoBlockStrs[2] + "," + picPhotoBlockStrs[3];
                                                                }
                                                                else
                                                                {
                                                                    blockValue = pastePhotoRectStrs[0];
                                                                }
                                                                // The lead-line field is rebuilt from leadLinePoints
                                                                // only when the stored one has exactly two points;
                                                                // the trailing ';' is trimmed, so points (1, 2) and
                                                                // (3, 4) give "1.00,2.00;3.00,4.00".
                                                                string[] picPhotoSideStrs = pastePhotoRectStrs[1].Split(';');
                                                                if (2 == picPhotoSideStrs.Count())
                                                                {
                                                                    foreach (Point point in pinTipModel.leadLinePoints)
                                                                    {
                                                                        sideValue = sideValue + point.X.ToString("0.00") + "," + point.Y.ToString("0.00") + ";";
                                                                    }
                                                                    sideValue = sideValue.Substring(0, sideValue.Length - 1);
                                                                }
                                                                else
                                                                {
                                                                    sideValue = pastePhotoRectStrs[1];
                                                                }
                                                                blockNode.SetAttribute("photoRect", blockValue + ":" + sideValue + ":" + pastePhotoRectStrs[2] + ":" + pastePhotoRectStrs[3]);
                                                            }
                                                        }
                                                    }
                                                    break;
                                            }
                                            break;
                                        case XMLNODE_UPDATE_TAG.THICKNESS:
                                            switch (type)
                                            {
                                                // Lines and arrows: the raw lineSize string replaces
                                                // the width attribute of the first line element.
                                                case XMLNODE_UPDATE_TYPE.MEMO_LINE_LINE:
                                                case XMLNODE_UPDATE_TYPE.MEMO_LINE_ARROW:
                                                    foreach (System.Xml.XmlNode line in blockNode.GetElementsByTagName("line"))
                                                    {
                                                        line.Attributes["width"].Value = ((XmlNode_Update_Thickness)updateObjct).lineSize;
                                                        isXml = true;
                                                        break;
                                                    }
                                                    break;
                                                // Squares rewrite the rectangle and the first box's
                                                // origin and width, the same values the first pass
                                                // applied.
                                                case XMLNODE_UPDATE_TYPE.MEMO_SHAPE_SQUARE:
                                                    XmlNode_Update_Thickness pinTipShapeThickness = (XmlNode_Update_Thickness)updateObjct;
                                                    string pinTipShape = pinTipShapeThickness.blockRectXml.Left.ToString("0.00") + "," + pinTipShapeThickness.blockRectXml.Top.ToString("0.00") + "," + pinTipShapeThickness.blockRectXml.Width.ToString("0.00") + "," + pinTipShapeThickness.blockRectXml.Height.ToString("0.00");
                                                    blockNode.SetAttribute("rect", pinTipShape);

                                                    foreach (System.Xml.XmlNode box in blockNode.GetElementsByTagName("box"))
                                                    {
                                                        string boxOrigin = pinTipShapeThickness.boxOriginPointXml.X.ToString("0.00")
                                                            + "," + pinTipShapeThickness.boxOriginPointXml.Y.ToString("0.00");
                                                        box.Attributes["origin"].Value = boxOrigin;
                                                        box.Attributes["width"].Value = pinTipShapeThickness.boxWidth;
                                                        isXml = true;
                                                        break;
                                                    }
                                                    break;
                                                // A pasted-photo line stores its lead-line width as
                                                // the fourth photoRect field; "a:b:c:2" with
                                                // lineSize "4" becomes "a:b:c:4".
                                                case XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE:
                                                    XmlNode_Update_Thickness pinTipShapeThickness2 = (XmlNode_Update_Thickness)updateObjct;
                                                    string picPhotoRect2 = blockNode.GetAttribute("photoRect");
                                                    if (!(string.IsNullOrEmpty(picPhotoRect2)) && !(string.IsNullOrWhiteSpace(picPhotoRect2)))
                                                    {
                                                        string[] picPhotoRectStrs = picPhotoRect2.Split(':');
                                                        if (4 == picPhotoRectStrs.Count())
                                                        {
                                                            blockNode.SetAttribute("photoRect", picPhotoRectStrs[0] + ":" + picPhotoRectStrs[1] + ":" 
                                                                + picPhotoRectStrs[2] + ":" + pinTipShapeThickness2.lineSize);
                                                            isXml = true;
                                                        }
                                                    }
                                                    break;
                                            }
                                            break;
                                        case XMLNODE_UPDATE_TAG.STRING:
                                            // Every handled type rewrites the rectangle and the
                                            // first text's content.
                                            XmlNode_Update_String pinModel = (XmlNode_Update_String)updateObjct;
                                            switch (type)
                                            {
                                                case XMLNODE_UPDATE_TYPE.MEMO_MOJI_MOJI:
                                                case XMLNODE_UPDATE_TYPE.MEMO_MOJI_BALLOON:
                                                case XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN:
                                                case XMLNODE_UPDATE_TYPE.CAMERA_PIN:
                                                case XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE:
                                                    string pinModelBlockRect = pinModel.blockRectXml.Left.ToString("0.00") + "," + pinModel.blockRectXml.Top.ToString("0.00") + "," + pinModel.blockRectXml.Width.ToString("0.00") + "," + pinModel.blockRectXml.Height.ToString("0.00");
                                                    blockNode.SetAttribute("rect", pinModelBlockRect);

                                                    foreach (System.Xml.XmlNode text in blockNode.GetElementsByTagName("text"))
                                                    {
                                                        text.InnerText = pinModel.textValue;

                                                        // Pins also move the text origin; plain text and
                                                        // balloons keep their stored origin.
                                                        if ((type == XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN)
                                                            || (type == XMLNODE_UPDATE_TYPE.CAMERA_PIN)
                                                            || (type == XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE))
                                                        {
                                                            string pinModelOrigin = pinModel.textOrigin.X.ToString("0.00") + "," + pinModel.textOrigin.Y.ToString("0.00");
                                                            text.Attributes["origin"].Value = pinModelOrigin;
                                                        }
                                                        isXml = true;
                                                        break;
                                                    }
                                                    // Pins also rewrite the first fill line from the
                                                    // payload's points, in the same "x,y;" form.
                                                    if ((type == XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN)
                                                        || (type == XMLNODE_UPDATE_TYPE.CAMERA_PIN)
                                                        || (type == XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE))
                                                    {
                                                        string pinModelElement = "";
                                                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                                                        foreach (Point point in pinModel.fillLineValuePointsXml)
                                                        {
                                                            sb.Append(point.X.ToString("0.00") + "," + point.Y.ToString("0.00") + ";");
                                                        }
                                                        pinModelElement = sb.ToString();
                                                        foreach (System.Xml.XmlNode fillLine in blockNode.GetElementsByTagName("fillLine"))
                                                        {
                                                            fillLine.InnerText = pinModelElement;
                                                            break;
                                                        }
                                                    }
                                                    // A pasted-photo line moves its photo rectangle and
                                                    // lead line inside photoRect as in the size case.
                                                    if (type == XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE)
                                                    {
                                                        string pasteLinePhotoRect = blockNode.GetAttribute("photoRect");

                                                        if (!(string.IsNullOrEmpty(pasteLinePhotoRect)) && !(string.IsNullOrWhiteSpace(pasteLinePhotoRect)))
                                                        {
                                                            string[] picPhotoRectStrs = pasteLinePhotoRect.Split(':');
                                                            if (4 == picPhotoRectStrs.Count())
                                                            {
                                                                string blockValue = "";
                                                                string sideValue = "";
                                                                string[] picPhotoBlockStrs = picPhotoRectStrs[0].Split(',');
                                                                if (4 == picPhotoBlockStrs.Count())
                                                                {
                                                                    blockValue = pinModel.blockPhotoRect.X.ToString("0.00") + "," + pinModel.blockPhotoRect.Y.ToString("0.00") + "," + picPhotoBlockStrs[2] + "," + picPhotoBlockStrs[3];
                                                                }
                                                                else
                                                                {
                                                                    blockValue = picPhotoRectStrs[0];
                                                                }
                                                                string[] picPhotoSideStrs = picPhotoRectStrs[1].Split(';');
                                                                if (2 == picPhotoSideStrs.Count())
                                                                {
                                                                    foreach (Point point in pinModel.leadLinePoints)
                                                                    {
                                                                        sideValue = sideValue + point.X.ToString("0.00") + "," + point.Y.ToString("0.00") + ";";
                                                                    }
                                                                    sideValue = sideValue.Substring(0, sideValue.Length - 1);
                                                                }
                                                                else
                                                                {
                                                                    sideValue = picPhotoRectStrs[1];
                                                                }
                                                                blockNode.SetAttribute("photoRect", blockValue + ":" + sideValue + ":" + picPhotoRectStrs[2] + ":" + picPhotoRectStrs[3]);
                                                            }
                                                        }
                                                    }
                                                    break;
                                                default:
                                                    return;
                                            }
                                            break;
                                        case XMLNODE_UPDATE_TAG.DIRECTION:
                                            XmlNode_Update_Direction pinRotateModel = (XmlNode_Update_Direction)updateObjct;
                                            switch (type)
                                            {
                                                case XMLNODE_UPDATE_TYPE.CAMERA_FIRSTPIN:
                                                case XMLNODE_UPDATE_TYPE.CAMERA_PIN:
                                                case XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE:
                                                    // Holds the geometry from the first pass; without it
                                                    // there is nothing to write, and the call ends
                                                    // without saving.
                                                    if (pinRotateLastCoordinateRect == null)
                                                    {
                                                        return;
                                                    }
                                                    // Writes the rotated rectangle, the radian string
                                                    // and the rotation origin; pinTipPoint is absolute
                                                    // and is read back by ScanXml with GetAttPointReal.
                                                    string pinRotateBlockRect = pinRotateLastCoordinateRect.rotateBlockRect.Left.ToString("0.00") + "," 
                                                        + pinRotateLastCoordinateRect.rotateBlockRect.Top.ToString("0.00") + "," 
                                                        +pinRotateLastCoordinateRect.rotateBlockRect.Width.ToString("0.00") + "," 
                                                        + pinRotateLastCoordinateRect.rotateBlockRect.Height.ToString("0.00");
                                                    blockNode.SetAttribute("rect", pinRotateBlockRect);
                                                    blockNode.SetAttribute("radian", BelvoZoDocument.PinDirectionDic[pinRotateModel.direction]);

                                                    string pinRotateTipShape = pinRotateLastCoordinateRect.rotationRotateOrigin.X.ToString("0.00") 
                                                        + "," + pinRotateLastCoordinateRect.rotationRotateOrigin.Y.ToString("0.00");
                                                    blockNode.SetAttribute("pinTipPoint", pinRotateTipShape);
                                                    // A pasted-photo line moves its photo corner and
                                                    // lead line to the values computed for the rotated
                                                    // rectangle.
                                                    if (type == XMLNODE_UPDATE_TYPE.CAMERA_PASTELINE)
                                                    {
                                                        string flPhotoRect = blockNode.GetAttribute("photoRect");
                                                        if (!(string.IsNullOrEmpty(flPhotoRect)) && !(string.IsNullOrWhiteSpace(flPhotoRect)))
                                                        {
                                                            string[] picPhotoRectStrs = flPhotoRect.Split(':');
                                                            if (4 == picPhotoRectStrs.Count())
                                                            {
                                                                string blockValue = "";
                                                                string sideValue = "";
                                                                string[] picPhotoBlockStrs = picPhotoRectStrs[0].Split(',');
                                                                if (4 == picPhotoBlockStrs.Count())
                                                                {
                                                                    // photoRectPoint is already relative to the new
                                                                    // rectangle, while the stored width and height are
                                                                    // kept.
                                                                    blockValue = pinRotateLastCoordinateRect.photoRectPoint.X.ToString("0.00") + ","
                                                                        + pinRotateLastCoordinateRect.photoRectPoint.Y.ToString("0.00") + "," 
                                                                        + picPhotoBlockStrs[2] + "," + picPhotoBlockStrs[3];
                                                                }
                                                                else
                                                                {
                                                                    blockValue = picPhotoRectStrs[0];
                                                                }
                                                                string[] picPhotoSideStrs = picPhotoRectStrs[1].Split(';');
                                                                if (2 == picPhotoSideStrs.Count())
                                                                {
                                                                    // The first lead point is the rotation origin and
                                                                    // the second the old last lead point, both relative
                                                                    // to the new rectangle.
                                                                    foreach (Point point in pinRotateLastCoordinateRect.leadLinePoints)
                                                                    {
                                                                        sideValue = sideValue + point.X.ToString("0.00") 
                                                                            + "," + point.Y.ToString("0.00") + ";";
                                                                    }
                                                                    sideValue = sideValue.Substring(0, sideValue.Length - 1);
                                                                }
                                                                else
                                                                {
                                                                    sideValue = picPhotoRectStrs[1];
                                                                }
                                                                blockNode.SetAttribute("photoRect", blockValue + ":" + sideValue + ":" + picPhotoRectStrs[2] + ":" + picPhotoRectStrs[3]);
                                                            }
                                                        }
                                                    }
                                                    string pinRotateElement = "";
                                                    System.Text.StringBuilder sb2 = new System.Text.StringBuilder();
                                                    // The fill line is written relative to the new
                                                    // rectangle, unlike the first pass, which added the
                                                    // rectangle's corner back.
                                                    foreach (Point point in pinRotateLastCoordinateRect.rotationFillLine)
                                                    {
                                                        sb2.Append(point.X.ToString("0.00") + "," + point.Y.ToString("0.00") + ";");
                                                    }
                                                    pinRotateElement = sb2.ToString();
                                                    foreach (System.Xml.XmlNode fillLine in blockNode.GetElementsByTagName("fillLine"))
                                                    {
                                                        fillLine.InnerText = pinRotateElement;
                                                        break;
                                                    }
                                                    // The first text element gets the rotated origin,
                                                    // also relative to the new rectangle.
                                                    foreach (System.Xml.XmlNode text in blockNode.GetElementsByTagName("text"))
                                                    {
                                                        string pinRotateOrigin = pinRotateLastCoordinateRect.rotationTextOrigin.X.ToString("0.00") + "," 
                                                            + pinRotateLastCoordinateRect.rotationTextOrigin.Y.ToString("0.00");
                                                        text.Attributes["origin"].Value = pinRotateOrigin;
                                                        break;
                                                    }
                                                    isXml = true;


                                                    break;
                                                default:
                                                    return;
                                            }

                                            break;
                                    }

                                    // Blocks that carry a deleteFlg attribute also record the
                                    // edit: updateFlg "1", the current user's Id from
                                    // Class_fuc._WebApi.ThisUser in updater, and the local time as
                                    // "yyyy-MM-dd HH:mm:ss" in updateTime; each attribute is
                                    // created when missing except updateFlg, which is expected to
                                    // exist already.
                                    if (blockNode.GetAttributeNode("deleteFlg") != null)
                                    {
                                        blockNode.GetAttributeNode("updateFlg").Value = "1";
                                        if (blockNode.GetAttributeNode("updater") == null)
                                        {
                                            System.Xml.XmlAttribute attr = xmlDoc.CreateAttribute("updater");
                                            attr.Value = Class_fuc._WebApi.ThisUser.Id;
                                            blockNode.Attributes.Append(attr);
                                        }
                                        else
                                        {
                                            blockNode.GetAttributeNode("updater").Value = Class_fuc._WebApi.ThisUser.Id;
                                        }
                                        System.DateTime dt = System.DateTime.Now;

                                        if (blockNode.GetAttributeNode("updateTime") == null)
                                        {
                                            System.Xml.XmlAttribute attr = xmlDoc.CreateAttribute("updateTime");
                                            attr.Value = dt.ToString("yyyy-MM-dd HH:mm:ss");
                                            blockNode.Attributes.Append(attr);
                                        }
                                        else
                                        {
                                            blockNode.GetAttributeNode("updateTime").Value = dt.ToString("yyyy-MM-dd HH:mm:ss");
                                        }
                                    }
                                }
                            }
                        }

                        // The file is written only when the XML pass changed something.
                        if (isXml)
                        {
                            xmlDoc.Save(_fileName);
                        }
                    }
                }
            }
		}
		

		/// <summary>
		/// Removes the block with blockId from pageNo in the file and in memory and returns true
		/// only when a matching XML element was found and the file saved. An element without a
		/// deleteFlg attribute is removed outright, taking an emptied page and mark with it; one
		/// that has deleteFlg stays in the file with the flag set to "1" on it and on those direct
		/// children that have the flag.
		/// </summary>
		public bool DeleteNode(int blockId, int pageNo)
		{
			XmlDocument xmlDoc = new System.Xml.XmlDocument();
			xmlDoc.Load(_fileName);


			//ルートエレメント
			System.Xml.XmlElement root = xmlDoc.DocumentElement;


			// Only page elements directly under a mark child of the root element are searched, as
			// in UpdateNodeFromBlockId.
			XmlNodeList nodeList = xmlDoc.DocumentElement.SelectNodes("mark/page");
			string pageNoStr = pageNo.ToString();

			//条件と同じ文字列があるページまでスキップ
			XmlNode pageNode = null;
			foreach (System.Xml.XmlElement pagenode in nodeList)
			{
				if (pagenode.GetAttribute("no") == pageNoStr)
				{
					pageNode = pagenode;
					break;
				}
			}


			bool res = false;
			if (pageNode != null)
			{
				Page xmlTergetPage = this.PdfPages.GetPage(pageNoStr);

				//条件に指定したブロックIDがあるところまでスキップ
				foreach (Block block in xmlTergetPage.BlockList)
				{
					// Stops after the first block with this id whose rectangle is found in the
					// file; a block with the id but no matching element lets the loop go on to the
					// next one.
					if (blockId == block.Id)
					{
						Rect xmlTerget = block.BlockRect;

						System.Xml.XmlElement targetElement = null;

						//該当位置まできたら、処理
						foreach (System.Xml.XmlElement elem in pageNode.SelectNodes("block"))
						{
							string[] targetBlockRect = elem.GetAttribute("rect").Split(new char[] { ',' });
							if (4 == targetBlockRect.Length)
							{
								// Rounded to two decimals because the rect attribute is written
								// that way.
								Double LeftRound = Math.Round(block.BlockRect.Left, 2);
								Double TopRound = Math.Round(block.BlockRect.Top, 2);
								Double WidthRound = Math.Round(block.BlockRect.Width, 2);
								Double HeightRound = Math.Round(block.BlockRect.Height, 2);
								//同じ
								if (Double.Parse(targetBlockRect[0]) == LeftRound
									&& Double.Parse(targetBlockRect[1]) == TopRound
									&& Double.Parse(targetBlockRect[2]) == WidthRound
									&& Double.Parse(targetBlockRect[3]) == HeightRound)
								{
									//削除属性があるかチェック
									System.Xml.XmlAttribute deleteFlgNode = elem.GetAttributeNode("deleteFlg");
									// Without a deleteFlg attribute the element is only noted here
									// and removed after the loop.
									if (deleteFlgNode == null)
									{
										//削除属性がなければ、削除
										targetElement = elem;
									}
									else
									{
										//削除属性があったので、削除フラグを立てる
										deleteFlgNode.Value = "1";
										// Only direct children are flagged, and each child is
										// treated as an element.
										foreach (var child in elem.ChildNodes)
										{
											System.Xml.XmlAttribute childDeleteFlgNode = ((System.Xml.XmlElement)child).GetAttributeNode("deleteFlg");
											if (childDeleteFlgNode != null)
											{
												childDeleteFlgNode.Value = "1";
											}
										}
									}
									res = true;

								}
							}
							// Only the first matching element is handled.
							if (res)
							{
								break;
							}
						}


						if (targetElement != null)
						{
							// Removing the block may leave its page empty, which is then removed,
							// and that may leave mark empty, which is removed from the root as
							// well.
							pageNode.RemoveChild(targetElement);
							XmlNode markNode = root.SelectSingleNode("mark");
							XmlNodeList blockNodelist = pageNode.ChildNodes;
							if (blockNodelist == null || blockNodelist.Count == 0)
							{
								markNode.RemoveChild(pageNode);
							}
							if (markNode.ChildNodes == null || markNode.ChildNodes.Count == 0)
							{
								root.RemoveChild(markNode);
							}
						}


						// The in-memory clean-up runs only when the file held the block, so a
						// failed lookup leaves the model intact.
						if (res)
						{
							// For each photo entry of the block: its image is disposed, its
							// comment lists cleared and its child blocks freed through
							// DeleteBlockInner before the entries are removed.
							List<PhotoInfo> photoInfos = xmlTergetPage.PhotoList.FindAll(x => x.BlockId == blockId);
							foreach (PhotoInfo photoInfoOut in photoInfos)
							{
								foreach (KeyValuePair<PhotoImage, int> photoinfo in photoInfoOut.PhotoImageList)
								{
									if (photoinfo.Key.image != null)
									{
										photoinfo.Key.image.Dispose();
									}
									if (photoinfo.Key.LineComment != null)
									{
										photoinfo.Key.LineComment.Clear();
									}
									if (photoinfo.Key.CommentTitle != null)
									{
										photoinfo.Key.CommentTitle.Clear();
									}
									foreach (Block blockTarget in photoinfo.Key.BlockList)
									{
										DeleteBlockInner(blockTarget);
									}
								}
							}
							xmlTergetPage.PhotoList.RemoveAll(x => x.BlockId == blockId);
							xmlTergetPage.MojiList.RemoveAll(x => x.BlockId == blockId);

							// Line and shape entries have their point lists cleared before they
							// are removed from the page.
							List<LineInfo> lineInfos = xmlTergetPage.LineList.FindAll(x=>x.blockId == blockId);
							foreach (LineInfo lineinfo in lineInfos)
							{
								lineinfo.linePoint.Clear();
							}
							xmlTergetPage.LineList.RemoveAll(x => x.blockId == blockId);

							List<ShapeInfo> shapeInfos = xmlTergetPage.ShapeList.FindAll(x => x.blockId == blockId);
							foreach (ShapeInfo shape in shapeInfos)
							{
								shape.linePoint.Clear();
							}
							xmlTergetPage.ShapeList.RemoveAll(x => x.blockId == blockId);

							//ブロックを解放する並びにメンバー解放
							List<Block> blocks = xmlTergetPage.BlockList.FindAll(x => x.Id == blockId);
							// Frees the block itself and then drops every block with this id from
							// the page.
							foreach (Block blockTarget in blocks)
							{
								DeleteBlockInner(blockTarget);
							}
							xmlTergetPage.BlockList.RemoveAll(x => x.Id == blockId);
							break;
						}
					}
				}
			}

			// The file is saved for both a hard removal and a flag-only deletion.
			if (res)
			{
				xmlDoc.Save(_fileName);
				return true;
			}
			else
			{
				return false;
			}
		}

		//ブロックのメンバー解放
		private void DeleteBlockInner(Block delBlock)
        {
            // Recursive: clears the block's lead-line points and, for each photo, disposes its
            // image, clears its comment lists and frees its child blocks the same way before
            // emptying that list. Other vector kinds are not touched, and the block stays in
            // whatever list holds it; the caller removes it.
            if (delBlock.LeadLinePoints != null)
            {
                delBlock.LeadLinePoints.Clear();
            }
            foreach (var vector in delBlock.Vectors)
            {
                //Photoのみ特殊処理
                if (vector is Text) { continue; }
                if (vector is FillLine) { continue; }
                if (vector is PhotoImage)
                {
                    PhotoImage photoImageOut = (PhotoImage)vector;
                    if (photoImageOut.image != null)
                    {
                        photoImageOut.image.Dispose();
                    }
                    if (photoImageOut.LineComment != null)
                    {
                        photoImageOut.LineComment.Clear();
                    }
                    if (photoImageOut.CommentTitle != null)
                    {
                        photoImageOut.CommentTitle.Clear();
                    }
                    if (photoImageOut.BlockList != null)
                    {
                        foreach (Block blockOut in photoImageOut.BlockList)
                        {
                            DeleteBlockInner(blockOut);
                        }
                        photoImageOut.BlockList.Clear();
                    }
                }
            }
        }

		/// <summary>
		/// Reads an extra document into the page model and then appends its block elements to the
		/// file on disk under the matching pages, so both gain the new blocks. The document node is
		/// neither root nor mark, so ScanXml only recurses from it into the root element; photo
		/// names are not rebuilt here.
		/// </summary>
		public void ScanXmlPb(XmlDocument xmlDoc)
        {
            ScanXml(xmlDoc);
            AddBlockToXmlAndSave(xmlDoc);
        }

		/*
		 書類xmlを操作するメソッド
		 処理：全てのブロックをリストに登録
		 入力：nodeXML書類xmlデータ
		 */
		private void ScanXml(XmlNode node_)
		{
			//詳細
			XmlNode fileNode = node_.SelectSingleNode("file");
			// File metadata is read only when the node is the root element and has a file child.
			if (fileNode != null && node_.Name == "root")
			{
				foreach (XmlNode node in fileNode)
				{
					if (node.Name == "filePhysicalName")
					{
						FilePhysicalName = node.InnerText.Trim();
					}
					else if (node.Name == "fileDisplayName")
					{
						FileDisplayName = node.InnerText.Trim();
					}
					else if (node.Name == "fileType")
					{
						FileType = node.InnerText.Trim();
					}
					else if (node.Name == "version")
					{
						Version = node.InnerText.Trim();
						// NextVersion is computed as soon as the version is read; a version that
						// is not two integers separated by '.' throws from SetNextVersion and
						// makes Open return false.
						NextVersion = SetNextVersion();
					}
					else if (node.Name == "dateTime")
					{
						DateTime = node.InnerText.Trim();
					}
					else if (node.Name == "page")
					{
						// Missing or non-numeric page attributes fall back to 0 and 100 without a
						// warning.
						PageNo = GetIntAttribute(node, "no", 0);
						Scale = GetIntAttribute(node, "scale", 100);
					}
					else if (node.Name == "layer")
					{
						// Layers declared in the file become shared rows ("1") with empty author
						// and authorname; an id already in the table is not added again.
						string id = GetAttribute(node, LayerTableColumn_ID);
						if (LayerTable.AsEnumerable().Where(row => row.Field<string>(LayerTableColumn_ID) == id).ToArray().Count() == 0)
						{
							// データテーブルにデータを追加する
							LayerTable.Rows.Add(new object[] { 
								id, 
								GetAttribute(node, LayerTableColumn_NAME),
								"1",
								"",
								"",
							});
						}
						LayerTable.AcceptChanges();
					}
				}
			}

			// Pages and blocks are read only when the current node is a mark element; the
			// recursion at the end reaches marks at any depth.
			if (node_.Name == "mark")
			{
				foreach (XmlNode node in node_)
				{
					if (node.Name == "page")
					{
						//page番号
						string pageString = GetAttribute(node, "no");
						// The page object for this number comes from PdfPages, so several page
						// elements with the same number add to one page.
						Page tergetPage = PdfPages.GetPage(pageString);
						foreach (XmlNode blockNode in node)
						{
							if (blockNode.Name == "block")
							{
								Block curblock = new Block();
								// Block ids come from the page, so they are unique only within a
								// page, and blocks nested in photos draw from the same sequence.
								curblock.Id = tergetPage.GetBlockId();
								// The block is added before its rect is parsed; a malformed rect
								// makes GetRect throw XmlObjectsException, which escapes to Open
								// while the block stays in the list.
								tergetPage.BlockList.Add(curblock);

								// ブロックの矩形
								curblock.BlockRect = GetRect(GetAttribute(blockNode, "rect"));
								curblock.Time = GetAttribute(blockNode, "time");
								curblock.Author = GetAttribute(blockNode, LayerTableColumn_AUTHOR);

								string layerName = "";
								string layerId = "";
								// Resolves the layer and layerID attributes into a name, the
								// shared flag and the layer id; see GetLayerName.
								GetLayerName(GetAttributeLayer(blockNode), curblock.Author, ref layerName, ref curblock.IsSharedLayer, ref layerId);
								curblock.Layer = layerName;

								curblock.LayerID = layerId;
								// An empty or missing radian attribute becomes "-1", meaning the
								// pin has no direction.
								curblock.Direction = GetAttribute(blockNode, "radian");
								if (string.IsNullOrEmpty(curblock.Direction))
								{
									//空だったら-1とする
									curblock.Direction = "-1";
								}
								// A missing pinTipPoint makes GetAttPointReal throw
								// XmlObjectsException, which is turned into a null rotation
								// origin.
								try
								{
									curblock.RotationOrigin = GetAttPointReal(blockNode, "pinTipPoint");
								}
								catch (XmlObjectsException)
								{
									curblock.RotationOrigin = null;
								}
								// Keeps direction and rotation origin consistent: a block keeps
								// both only when it has a radian and a pinTipPoint; a radian
								// without a pinTipPoint becomes "-1", and a pinTipPoint without a
								// radian is dropped.
								if (!(curblock.Direction == "-1") || (curblock.RotationOrigin != null))
								{
									if (curblock.Direction == "-1")
									{
										curblock.RotationOrigin = null;
									}
									else if (curblock.RotationOrigin == null)
									{
										curblock.Direction = "-1";
									}
								}
								//一時的な写真張り付け
								try
								{
									// A missing or non-numeric photoPaste makes int.Parse throw,
									// which is ignored, so PhotoPaste keeps the value it already
									// had.
									curblock.PhotoPaste = int.Parse(GetAttribute(blockNode, "photoPaste"));
								}
								catch { }
								if (curblock.PhotoPaste != 0) this.IsPhotoPaste = true;

								//写真情報
								string[] photoRectStrs = GetAttribute(blockNode, "photoRect").Split(':');

								// Stamp flags default to 0 when the attribute is missing or not an
								// integer.
								curblock.StampFlg = GetIntAttribute(blockNode, "stampFlg", 0);
								curblock.CustomStampFlg = GetIntAttribute(blockNode, "customStampFlg", 0);
								// photoRect must have four colon-separated fields,
								// "rect:point;point:colour:width", with the rectangle and points
								// relative to the block; any other form leaves the block without a
								// photo rectangle.
								if (photoRectStrs.Length == 4)
								{
									int warningCount = 0;
									// 写真の矩形
									curblock.PhotoRect = GetRect(photoRectStrs[0]);
									// Stored absolute: block at (100, 50) and a photo field
									// "10,5,40,30" give PhotoRect Left 110 and Top 55.
									curblock.PhotoRect.Left = curblock.PhotoRect.Left + curblock.BlockRect.Left;
									curblock.PhotoRect.Top = curblock.PhotoRect.Top + curblock.BlockRect.Top;
									// 写真の引出線
									string[] pshotoLineStrs = photoRectStrs[1].Split(';');
									// Lead-line points are read only when exactly two are given; a
									// point that fails to parse is skipped silently.
									if (pshotoLineStrs.Length == 2)
									{
										string[] eachStrs = pshotoLineStrs[0].Split(',');
										if (eachStrs.Length == 2)
										{
											try
											{
												curblock.LeadLinePoints.Add(new Point(curblock.BlockRect.Left + Double.Parse(eachStrs[0]),
																	   curblock.BlockRect.Top + Double.Parse(eachStrs[1])));
											}
											catch
											{
											}
										}
										eachStrs = pshotoLineStrs[1].Split(',');
										if (eachStrs.Length == 2)
										{
											try
											{
												curblock.LeadLinePoints.Add(new Point(curblock.BlockRect.Left + Double.Parse(eachStrs[0]),
																	curblock.BlockRect.Top + Double.Parse(eachStrs[1])));
											}
											catch
											{
											}
										}
									}
									// Lead-line colour and width use defaults 1: a bad colour code
									// gives red, a bad width code gives 3.0.
									curblock.LeadLineColor = GetAttColor(photoRectStrs[2], 16, 1, ref warningCount);
									// 写真の引出線の太さ
									curblock.LeadLineWidth = GetAttWidth(photoRectStrs[3], 8, 1, ref warningCount);
									// Tells ReadPhotoImage and the rotation code to use PhotoRect
									// instead of the block rectangle.
									curblock.IsPhotoRect = true;
								}
								// Reads the block's child elements into its Vectors.
								ReadBlock(curblock, blockNode, tergetPage, true);

							}
						}
					}
				}
			}
			// Recurses into every child except file, so mark elements and their pages are found
			// wherever they sit under this node.
			foreach (XmlNode node in node_)
			{
				if (node.Name != "file")
				{
					ScanXml(node);
				}
			}



		}

		/// <summary>
		/// Resolves a block's layer and layerID attributes. Both empty means the main sheet: empty
		/// name, not shared, empty id. A layerID that matches a row with an empty author, which is
		/// how ScanXml stores layers declared in the file, makes the block shared with that row's
		/// name. Otherwise the layer is personal: it is looked up by name and author and added to
		/// the table when new.
		/// </summary>
		public void GetLayerName(Dictionary<string, string> layerDic, string author, ref string layerName, ref bool isShared, ref string outLayerId)
		{
			// Both keys are always present because GetAttributeLayer adds them, though either
			// value may be null.
			string layerOld = layerDic["layer"];
			string layerId = layerDic["layerID"];

			if (string.IsNullOrEmpty(layerOld) && string.IsNullOrEmpty(layerId))
			{
				//レイヤではない
				layerName = "";
				isShared = false;
				outLayerId = "";
				return;
			}

			// Shared rows have an empty author, so looking up with "" finds only layers declared
			// in the file.
			var idArray = FindLayerID(layerId, "");
			if (idArray.Count() == 0)
			{
                //共有ではない場合
				var nameArray = FindLayerID(layerOld, author);
				// An unknown personal layer is registered with its name as id: layer "A" by author
				// "u1" adds the row ("A", "A", "0", "u1", "").
				if (nameArray.Count() == 0)
				{
                    //同じ名前が無かったら新規登録する
					layerName = layerOld;
					LayerTable.Rows.Add(new object[] { 
						layerOld, 
						layerOld,
						"0",
						author,
						"",
					});
					LayerTable.AcceptChanges();
					isShared = false;
				}
				else
				{
					layerName = nameArray[0].Field<string>(LayerTableColumn_NAME);
					isShared = false;
				}
				// Personal layers report an empty id; only shared layers pass their id out.
				outLayerId = "";
				return;
			}
			else
			{
                //共有の場合
				layerName = idArray[0].Field<string>(LayerTableColumn_NAME);
				// A shared layer keeps the id from the block's layerID attribute.
				isShared = true;
				outLayerId = layerId;
				return;
			}
		}

		/*
		ピン回転ロジック
		 */
		private PinRotateParameter GetRectParameterForRotatePinEdit(Block block, Page page, PinDirectionNum direction, List<Point> pointList)
		{
			// Collects the block's fill line, text and photo; when a type occurs more than once,
			// the last one in Vectors is used.
			PinRotateParameter rotateParameter = null;
			FillLine fillLine = null;
            Text text = null;
			PhotoImage photoImage = null;
			Rect photoRect = null;
			List<Point> leadLinePoints = new List<Point>();

			foreach (var vector in block.Vectors)
			{
				if (vector is FillLine)
				{
					fillLine = (FillLine)vector;
				}
                if (vector is Text)
                {
                    text = (Text)vector;
                }
				if (vector is PhotoImage)
				{
					photoImage = (PhotoImage)vector;
				}

			}

			// Lead-line points are copied only for blocks with a photoRect; otherwise photoRect
			// stays null and no lead-line geometry is produced.
			if (block.IsPhotoRect)
			{
				photoRect = block.PhotoRect;
				leadLinePoints.AddRange(block.LeadLinePoints);
			}

			// Only a pin with a fill line, a text and a photo and no balloon is rotated; any other
			// block yields null.
			if (fillLine != null && text != null && photoImage != null && !block.HasBalloon)
			{
				List<Point> photoLinePoints = new List<Point>();
				photoLinePoints.AddRange(pointList);
				Point rotationOrigin = new Point();
				// Without a stored rotation origin, the bottom-left corner of the block is used: a
				// block at (100, 50) sized 20 by 12 rotates about (100, 62).
				if (block.RotationOrigin == null)
				{
					rotationOrigin.X = block.BlockRect.Left;
					rotationOrigin.Y = block.BlockRect.Top + block.BlockRect.Height;
				}
				else
				{
					rotationOrigin.X = block.RotationOrigin.X;
					rotationOrigin.Y = block.RotationOrigin.Y;
				}

				// The text size sets both the pin's scale and the font used to measure the text.
				rotateParameter = GetRectParameterForRotatePinCreate(block.BlockRect, page, direction, text.Size, ref photoLinePoints, text.Value, rotationOrigin, photoRect, leadLinePoints);
			}

			return rotateParameter;
		}

		/// <summary>
		/// Rotates a pin outline and fits its text beside it. GetPinRect scales and rotates
		/// pointList around rotationOrigin and returns its bounds, GetPhotoAllRectForPin widens
		/// those bounds by the measured text and the gap, GetTextOriginForPin places the text, and
		/// GetOffset makes outline and text origin relative to the combined rectangle. pointList is
		/// replaced in the caller's list as well; the result is null for PinDirectionNotSet.
		/// </summary>
		public PinRotateParameter GetRectParameterForRotatePinCreate(Rect blockRect, Page page, PinDirectionNum direction, Double size, ref List<Point> pointList, String moji, Point rotationOrigin, Rect photoRect = null, List<Point> leadLinePoints = null)
		{
			PinRotateParameter rotateParameter = null;
			Rect pinRect = GetPinRect(blockRect, direction, size, ref pointList, rotationOrigin);
			Point mojiPoint = new Point();
			// Overwritten by the out parameter of GetPhotoAllRectForPin, which always sets it to
			// PIN_TEXT_INTERVAL.
			Double interval = PIN_TEXT_INTERVAL;
			Rect photoAllRect = GetPhotoAllRectForPin(pinRect, direction, size, moji, page, out mojiPoint, out interval);
			// Null only when the direction is not one of the eight handled values.
			if (photoAllRect != null)
			{
				Point textOrigin = GetTextOriginForPin(photoAllRect, direction, mojiPoint);
				// After this call the outline points and the text origin are relative to
				// photoAllRect, while the rectangle itself stays absolute.
				GetOffset(photoAllRect, ref pointList, ref textOrigin);

				rotateParameter = new PinRotateParameter();
				rotateParameter.rotateBlockRect = photoAllRect;
				rotateParameter.rotationTextOrigin = textOrigin;
				// The rotation origin stays absolute; the XML pass writes it as pinTipPoint.
				rotateParameter.rotationRotateOrigin = rotationOrigin;
				rotateParameter.rotationFillLine = pointList;
                // Lead-line geometry is produced only when both a photo rectangle and lead points
                // are given.
                if (photoRect != null && leadLinePoints != null)
                {
                    rotateParameter.leadLinePoints = new List<Point>();
                    rotateParameter.photoRectPoint = new Point();
                    // Uses the last lead point, so the list needs at least one entry.
                    var index = leadLinePoints.Count() - 1;
                    // The new lead line runs from the rotation origin to the old last lead point,
                    // both made relative to the rectangle: origin (100, 62) in a rectangle at (95,
                    // 50) becomes (5, 12).
                    rotateParameter.leadLinePoints.Add(new Point(rotateParameter.rotationRotateOrigin.X - photoAllRect.Left
                                    , rotateParameter.rotationRotateOrigin.Y - photoAllRect.Top));
                    rotateParameter.leadLinePoints.Add(new Point(leadLinePoints[index].X - photoAllRect.Left
                                    , leadLinePoints[index].Y - photoAllRect.Top));
                    // The photo corner is made relative to the combined rectangle as well.
                    rotateParameter.photoRectPoint = new Point(photoRect.Left - photoAllRect.Left, photoRect.Top - photoAllRect.Top);
                }
			}

			return rotateParameter;
		}

		/// <summary>
		/// Turns absolute points into offsets from the rectangle's corner in place: with the corner
		/// at (95, 50), (100, 62) becomes (5, 12); every point in the list is changed, not copied.
		/// </summary>
		private void GetOffset(Rect rect, ref List<Point> fillPiont, ref Point origin)
		{
			foreach (Point point in fillPiont)
			{
				point.X = point.X - rect.Left;
				point.Y = point.Y - rect.Top;
			}
			origin.X = origin.X - rect.Left;
			origin.Y = origin.Y - rect.Top;
		}

		/// <summary>
		/// Scales the size-10 outline to the text size, rotates it about rotationOrigin and returns
		/// its bounding box; pointList is cleared and refilled with the rotated points, so the
		/// caller's list changes.
		/// </summary>
		private Rect GetPinRect(Rect blockRect, PinDirectionNum direction, double size, ref List<Point> pointList, Point rotationOrigin)
		{
			PinDirectionNum correctDegrees;
			// The requested direction is turned into the angle actually applied to the outline;
			// see GetCorrectDegrees.
			correctDegrees = GetCorrectDegrees(direction);

			// Scale factor is size / 10, so text size 14 enlarges every outline point by 1.4.
			List<Point> fillLineList = GetFillLinePinPointList(pointList, size.ToString());

			Rect pinRect = new Rect();
			Point origin = new Point();
			List<Point> rotatePinPointList = GetPinRotatePoint(blockRect, fillLineList, correctDegrees, rotationOrigin);
			pointList.Clear();
			pointList.AddRange(rotatePinPointList);
			// Bounding box of the rotated points: minimum X and Y give the corner, maximum minus
			// minimum the size.
			pinRect.Left = rotatePinPointList.Min(x => x.X);
			pinRect.Top = rotatePinPointList.Min(x => x.Y);
			pinRect.Width = rotatePinPointList.Max(x => x.X) - pinRect.Left;
			pinRect.Height = rotatePinPointList.Max(x => x.Y) - pinRect.Top;
			return pinRect;
		}


		/// <summary>
		/// Converts a requested direction into the rotation applied to the size-10 outline, which
		/// is the direction plus 45 degrees: 0 gives 45, 90 gives 135 and -90 gives -45.
		/// PinDirectionNotSet maps to -45.
		/// </summary>
		private static PinDirectionNum GetCorrectDegrees(PinDirectionNum direction)
		{
			PinDirectionNum ret = PinDirectionNum.PinDirectionM45;

			// 180 would give 225, which is not a member, so it is mapped to -135, the same angle.
			if (PinDirectionNum.PinDirectionNotSet != direction)
			{
				//180の場合、-135を設定する
				if (direction == PinDirectionNum.PinDirection180)
				{
					ret = PinDirectionNum.PinDirectionM135;
				}
				else
				{
					// Example: 135 - (-45) = 180, which is PinDirection180.
					int orgdirection = (int)direction - (int)PinDirectionNum.PinDirectionM45;
					try
					{
						ret = (PinDirectionNum)orgdirection;
					}
					catch (InvalidCastException)
					{
						//あり得ないが。
						ret = PinDirectionNum.PinDirectionM45;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Moves the outline so that its lowest point sits on the rotation origin, then rotates
		/// each point about that origin by the radian value of rotate; rotate must have an entry in
		/// PinDirectionDic.
		/// </summary>
		private List<Point> GetPinRotatePoint(Rect blockRect, List<Point> orgPoint, PinDirectionNum rotate, Point rotationOrigin)
		{
			List<Point> resPoint = new List<Point>(orgPoint.Count);
			// Largest Y in the outline; 11.93 for both size-10 tables, scaled with the outline.
			double y = orgPoint.Max(p => p.Y);
			Point origin = new Point();
			origin.X = rotationOrigin.X;
			origin.Y = rotationOrigin.Y;
			// The shift puts any point with X 0 and the largest Y exactly on the rotation origin;
			// in both tables at size 10 that is the row (0, 11.93).
			Point offset = new Point(rotationOrigin.X, rotationOrigin.Y - y);
			foreach (Point inPoint in orgPoint)
			{
				Point point = new Point(offset.X + inPoint.X, offset.Y + inPoint.Y);
				// Without a block rectangle the points are only shifted, not rotated.
				if (blockRect == null)
				{
					resPoint.Add(point);
				}
				else
				{
					Point calcPoint = new Point();
					// The point is made relative to the origin and then passed by reference, with
					// the origin and the parsed radian angle, to Func.Rotate.
					calcPoint.X = (point.X - origin.X);
					calcPoint.Y = (point.Y - origin.Y);
					Func.Rotate(origin, Double.Parse(PinDirectionDic[rotate]), ref calcPoint);
					resPoint.Add(calcPoint);
				}
			}
			return resPoint;
		}

		/// <summary>
		/// Widens the pin's bounds by the measured text plus PIN_TEXT_INTERVAL, on the right for
		/// directions -90 to 90 and on the left for 135, 180 and -135; the height is the taller of
		/// pin and text, with the bottoms aligned. Pin at (100, 50) sized 10 by 12 with text 20 by
		/// 8 gives height 12, width 33 and Left 100 on the right side or 77 on the left side.
		/// </summary>
		private Rect GetPhotoAllRectForPin(Rect pinRect, PinDirectionNum rotate, Double size, String moji, Page page, out Point mojiPoint, out Double interval)
		{
			Rect photoAllRect = new Rect();
			// The font uses the default control font family at the text size, so the measurement
			// matches text of that size.
			Font rounding = new Font(System.Windows.Forms.Control.DefaultFont.FontFamily, (float)size);
			mojiPoint = GetStringSize(rounding, moji, page);
			interval = PIN_TEXT_INTERVAL;

			switch (rotate)
			{
				case PinDirectionNum.PinDirectionM45:
				case PinDirectionNum.PinDirection0:
				case PinDirectionNum.PinDirection45:
				case PinDirectionNum.PinDirection90:
				case PinDirectionNum.PinDirectionM90:
					photoAllRect.Left = pinRect.Left;
					// A text taller than the pin pushes the rectangle's top up so that both
					// bottoms stay at the pin's bottom edge.
					if (pinRect.Height > mojiPoint.Y)
					{
						photoAllRect.Top = pinRect.Top;
						photoAllRect.Height = pinRect.Height;
					}
					else
					{
						photoAllRect.Top = pinRect.Top + pinRect.Height - mojiPoint.Y;
						photoAllRect.Height = mojiPoint.Y;
					}
					photoAllRect.Width = pinRect.Width + mojiPoint.X + interval;
					break;
				case PinDirectionNum.PinDirectionM135:
				case PinDirectionNum.PinDirection135:
				case PinDirectionNum.PinDirection180:
					photoAllRect.Left = pinRect.Left - mojiPoint.X - interval;
					if (pinRect.Height > mojiPoint.Y)
					{
						photoAllRect.Top = pinRect.Top;
						photoAllRect.Height = pinRect.Height;
					}
					else
					{
						photoAllRect.Top = pinRect.Top + pinRect.Height - mojiPoint.Y;
						photoAllRect.Height = mojiPoint.Y;
					}
					photoAllRect.Width = pinRect.Width + mojiPoint.X + interval;
					break;
				default:
					// PinDirectionNotSet and any other value give no rectangle.
					return null;
			}
			return photoAllRect;
		}

		/// <summary>
		/// Measures text with GDI+ and converts the width and height into XML lengths through
		/// page.TransLengthCanvasToXmlForMoji; X holds the width and Y the height.
		/// </summary>
		private Point GetStringSize(Font font, string text, Page page)
		{
			Point point = new Point();
			Bitmap dummyBitmap = null;
			Graphics dummyGraphics = null;
			try
			{
				using (StringFormat format = new StringFormat())
				{
					format.Alignment = StringAlignment.Near;
					// The bitmap only provides a Graphics object to measure with.
					dummyBitmap = new Bitmap(1000, 1000); // 文字描画時のサイズと同じにする
					dummyGraphics = Graphics.FromImage(dummyBitmap);//画像のメモリ管理のため解放の必要アリ
					dummyGraphics.DrawString(text, font, Brushes.Black, PointF.Empty, format);
					SizeF length = dummyGraphics.MeasureString(text, font, PointF.Empty, format);
					point.X = page.TransLengthCanvasToXmlForMoji(length.Width);
					point.Y = page.TransLengthCanvasToXmlForMoji(length.Height);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				// Graphics and bitmap are disposed even when measuring fails.
				if (dummyGraphics != null)
				{
					dummyGraphics.Dispose();
				}
				if (dummyBitmap != null)
				{
					dummyBitmap.Dispose();
				}
			}
			return point;
		}

		/// <summary>
		/// Places the text at the bottom of the combined rectangle: against its right edge for
		/// directions -90 to 90, at its left edge otherwise. A rectangle at (100, 50) sized 33 by
		/// 12 with text 20 wide gives (113, 62) on the right side.
		/// </summary>
		private Point GetTextOriginForPin(Rect allRect, PinDirectionNum rotate, Point mojiPoint)
		{
			Point point = new Point();
			switch (rotate)
			{
				case PinDirectionNum.PinDirectionM45:
				case PinDirectionNum.PinDirection0:
				case PinDirectionNum.PinDirection45:
				case PinDirectionNum.PinDirection90:
				case PinDirectionNum.PinDirectionM90:
					point.X = allRect.Left + allRect.Width - mojiPoint.X;
					point.Y = allRect.Top + allRect.Height;
					break;
				case PinDirectionNum.PinDirectionM135:
				case PinDirectionNum.PinDirection135:
				case PinDirectionNum.PinDirection180:
					point.X = allRect.Left;
					point.Y = allRect.Top + allRect.Height;
					break;
				// An unhandled direction leaves the point at its default.
				default:
					break;
			}
			return point;
		}

		/// <summary>
		//	ブロックを読み込む
		/// </summary>
		private void ReadBlock(Block paretBlock, XmlNode node, Page page, bool blockChild)
		{
			// Dispatches each child element by name to a Read method; unknown element names are
			// skipped, and an element that fails to parse is dropped without stopping the others.
			foreach (XmlNode chirldNode in node)
			{
				switch (chirldNode.Name)
				{
					case "line":
						ReadLine(chirldNode, paretBlock, new Line(page), page);
						break;
					case "text":
						ReadText(chirldNode, paretBlock, page);
						break;
					case "shape":
						ReadShape(chirldNode, paretBlock, page);
						break;
					case "curve":
						ReadLine(chirldNode, paretBlock, new Curve(page), page);
						break;
					case "fillLine":
						ReadLine(chirldNode, paretBlock, new FillLine(page), page);
						break;
					case "fillCurve":
						ReadLine(chirldNode, paretBlock, new FillCurve(page), page);
						break;
					case "photoImage":
						// The count is raised before the read, so each photo is numbered with the
						// count of photos in the block including itself.
						paretBlock.PhotoOfPin++;
						ReadPhotoImage(chirldNode, paretBlock, page, paretBlock.PhotoOfPin);
						break;
					case "bezier":
						ReadBezier(chirldNode, paretBlock, page);
						break;
					case "box":
						ReadBox(chirldNode, paretBlock, page);
						break;
				}
			}
		}

		/// <summary>
		//	直線、曲線、塗りつぶした直線、塗りつぶした曲線
		/// </summary>
		private void ReadLine(XmlNode node, Block paretBlock, Line line, Page page)
		{
			// Reads line, curve, fillLine and fillCurve elements into the vector object passed in,
			// which decides the kind.
			line.ParentBlock = paretBlock;


			// Warnings are counted but never reported.
			int warningCount = 0;
			try
			{
				// 線の色
				line.LineColor = GetAttColor(node, "color", 1, ref warningCount);
				// 線の太さ
				line.Width = GetAttWidth(node, "width", 1, ref warningCount);



				// 始点。矢印の種類
				int val = 0;
				// CheckIntAttr with max 11 accepts 0 to 10, and only 0, 1 and 10 are kept; "5"
				// becomes 0.
				line.StartLineCap = CheckIntAttr(node, "startLineCap", 11, 0, ref val);
				if (line.StartLineCap != 0 && line.StartLineCap != 1 && line.StartLineCap != 10)
				{
					line.StartLineCap = 0;
				}
				// 終点。矢印の種類
				line.EndLineCap = CheckIntAttr(node, "endLineCap", 11, 0, ref val);
				if (line.EndLineCap != 0 && line.EndLineCap != 1 && line.EndLineCap != 10)
				{
					line.EndLineCap = 0;
				}

				// 座標列情報
				line.AddPointString(paretBlock.BlockRect, node.InnerText.Trim());

				// 線の方向
				line.Reverse = CheckIntAttr(node, "reverse", 2, 0, ref val);

			}
			catch
			{
				// Any failure, such as a bad point string, drops this element silently while the
				// block keeps its other elements.
				return;
			}
			// Only a completely read line is added to the block.
			paretBlock.Vectors.Add(line);

			IsVector = true;
		}

		/// <summary>
		//	文字
		/// </summary>
		private void ReadText(XmlNode node, Block paretBlock, Page page)
		{
			// Reads a text element; origin is relative to the block and stored absolute.
			Text text = new Text(page);

			text.ParentBlock = paretBlock;

			int warningCount = 0;
			// font takes 0 to 3, border 0 or 1, and the size is a code for TextSizeArray or a
			// decimal value.
			try
			{
				// フォント
				text.Font = CheckIntAttr(node, "font", 4, 0, ref warningCount);
				// 色
				text.TextColor = GetAttColor(node, "color", 1, ref warningCount);
				// サイズ
				text.Size = GetAttSize(node, "size", 1, ref warningCount);
				// 基準点
				text.Origin = GetAttPoint(node, paretBlock.BlockRect, "origin");
				// 中身
				text.Value = node.InnerText.Trim();


				// 囲む/囲まない
				int tempInt = 0;
				// Border uses its own warning counter.
				text.Border = CheckIntAttr(node, "border", 2, 0, ref tempInt);
				// 位置
				text.position = GetAttPosition(node, "position", 0, ref warningCount);
			}
			catch
			{
				// A missing or malformed origin throws from GetAttPoint and drops the text.
				return;
			}
			paretBlock.Vectors.Add(text);
			IsVector = true;
		}

		/// <summary>
		//	図形
		/// </summary>
		private void ReadShape(XmlNode node, Block paretBlock, Page page)
		{
			// Reads a shape element; a failure in any attribute drops the whole shape.
			Shape shape = new Shape(page);

			shape.ParentBlock = paretBlock;

			int warningCount = 0;
			// origin is relative to the block, leader is read against an empty Rect instead of the
			// block rectangle, and box goes through GetAttSize, which ignores its Rect argument;
			// fillColor defaults to 14, half-transparent cyan.
			try
			{
				// 基準点
				shape.Origin = GetAttPoint(node, paretBlock.BlockRect, "origin");
				// 引出線
				shape.Leader = GetAttPoint(node, new Rect(), "leader");
				// 囲みのサイズ
				shape.Box = GetAttSize(node, new Rect(), "box");
				// 矢印の有無
				shape.Arrow = CheckIntAttr(node, "arrow", 3, 0, ref warningCount);
				// 図形の種類
				shape.ShapeNo = CheckIntAttr(node, "shape", 2, 1, ref warningCount);
				// フォント
				shape.Font = CheckIntAttr(node, "font", 4, 0, ref warningCount);
				// 色
				shape.TextColor = GetAttColor(node, "color", 1, ref warningCount);
				// サイズ
				shape.Size = GetAttSize(node, "size", 1, ref warningCount);
				// 塗りつぶしの色
				shape.Fillcolor = GetAttColor(node, "fillColor", 14, ref warningCount);
				// 線の太さ
				shape.LineWidth = GetAttWidth(node, "lineWidth", 1, ref warningCount);
				// 外枠の色
				shape.LineColor = GetAttColor(node, "lineColor", 1, ref warningCount);
				// 内容
				shape.Value = node.InnerText.Trim();
			}
			catch
			{
				return;
			}
			paretBlock.Vectors.Add(shape);

			IsVector = true;
		}


		/// <summary>
		/// 写真
		/// </summary>
		private void ReadPhotoImage(XmlNode node, Block paretBlock, Page page, int number)
		{
			// Reads a photoImage element: its attributes, its comment rows and any nested block
			// elements, then sets whether the parent block holds a photo or a balloon.
			PhotoImage rounding = new PhotoImage(page);

			// Photos take the directory set before Open; see SetPhotoPasteDir.
			rounding.photoPasteDir = this.GetPhotoPasteDir();
            rounding.ParentBlock = paretBlock;

			//写真インデックスを保存
			rounding.Number = number;

			//ブロックサイズを保存
			rounding.PhotoRect = paretBlock.BlockRect;
			// A block with a separate photoRect gives the photo that rectangle instead of the
			// block rectangle.
			if (paretBlock.IsPhotoRect)
			{
				rounding.PhotoRect = paretBlock.PhotoRect;
			}


			try
			{
				// 表題
				rounding.Title = this.GetAttribute(node, "title");
				// 添付ファイル名
				rounding.FileName = this.GetAttribute(node, "file");
				// 時刻
				rounding.Time = this.GetAttribute(node, "time");
				// 作成者
				rounding.Author = this.GetAttribute(node, LayerTableColumn_AUTHOR);
				//合議回数
				rounding.Sequence = this.GetAttribute(node, "sequence");

				// 拡張子
				rounding.Extension = GetAttribute(node, "extension");

				int warningCount = 0;
				// Counts comment elements so that an untitled comment gets its row number.
				int no = 0;
				foreach (XmlNode imageinfo in node)
				{
					if (imageinfo.Name == "comment")
					{
						no = no + 1;
						// Comment starts as null, so the first row adds no leading newline and
						// later rows are joined with '\n'.
						if (rounding.Comment != null)
						{
							rounding.Comment = rounding.Comment + "\n";
						}
						string comment = imageinfo.InnerText;
						// Text written as a formula has every '=' and '"' removed and each
						// &CHAR(10)& turned into a newline: ="A"&CHAR(10)&"B" becomes A, a newline
						// and B.
						if (comment.Contains("&CHAR(10)&"))
						{
							comment = comment.Replace("=", "");
							comment = comment.Replace("\"", "");
							comment = comment.Replace("&CHAR(10)&", "\n");
						}
						// コメント（複数ある場合は改行で結合）
						rounding.Comment = rounding.Comment + comment.Trim();
						// The trimmed row is also kept on its own in LineComment, the list the
						// comment update compares against.
						rounding.LineComment.Add(comment.Trim());

						bool bl = false;

						// An untitled comment is titled with the Comment resource plus its row
						// number, e.g. the third comment gets the resource followed by "3".
						string commentTitle = this.GetAttribute(imageinfo, "title", ref bl);
						if (bl)
						{
							commentTitle = Properties.Resources.Comment + no.ToString();
						}
						rounding.CommentTitle.Add(commentTitle);
					}
					else if (imageinfo.Name == "block")
					{
						// Nested blocks take ids from the page and are read like top-level blocks,
						// but they go into the photo's BlockList, not the page's.
						Block childBlock = new Block();
						childBlock.Id = page.GetBlockId();
						rounding.BlockList.Add(childBlock);


						// ブロックの矩形
						childBlock.BlockRect = GetRect(GetAttribute(imageinfo, "rect"));
						childBlock.Time = GetAttribute(imageinfo, "time");
						childBlock.Author = GetAttribute(imageinfo, LayerTableColumn_AUTHOR);

						string layerName = "";
						string layerId = "";
						GetLayerName(GetAttributeLayer(imageinfo), childBlock.Author, ref layerName, ref childBlock.IsSharedLayer, ref layerId);
						childBlock.Layer = layerName;
						childBlock.LayerID = layerId;

						ReadBlock(childBlock, imageinfo, page, false);
					}
				}

				//拡張子が.jpg=写真、txt=バルーン
				string fileExtention = System.IO.Path.GetExtension(rounding.FileName).ToLower();
				// Extension decides the kind: ".jpg" and ".nil" mark a photo, ".txt" a balloon;
				// any other extension leaves both flags as they were.
				if (fileExtention == ".jpg" || fileExtention == ".nil")
				{
					paretBlock.HasPhoto = true;
					paretBlock.HasBalloon = false;
				}
				if (fileExtention == ".txt")
				{
					paretBlock.HasPhoto = false;
					paretBlock.HasBalloon = true;
				}
			}
			catch
			{
				return;
			}
			// Only a completely read photo is added, though nested blocks read before a failure
			// stay in its BlockList.
			paretBlock.Vectors.Add(rounding);
			IsVector = true;
		}

		/// <summary>
		/// ベジェ曲線
		/// </summary>
		/// <param name="node"></param>
		/// <param name="paretBlock"></param>
		/// <param name="page"></param>
		private void ReadBezier(XmlNode node, Block paretBlock, Page page)
		{
			// Reads a bezier element; lineCap and lineJoint take 0 or 1 and default to 0.
			int warningCount = 0;

			Bezier bezier = new Bezier(page);

			bezier.ParentBlock = paretBlock;

			try
			{
				// 線の色
				bezier.LineColor = GetAttColor(node, "color", 1, ref warningCount);
				// 線の太さ
				bezier.Width = GetAttWidth(node, "width", 1, ref warningCount);
				// 線の端の形状
				bezier.LineCapType = CheckIntAttr(node, "lineCap", 2, 0, ref warningCount);
				// 折れ曲がる箇所の接続形状
				bezier.LineJoinType = CheckIntAttr(node, "lineJoint", 2, 0, ref warningCount);
				// 配置点情報（パスを表す文字列）
				bezier.AddPointString(paretBlock.BlockRect, node.InnerText.Trim());

			}
			catch
			{
				// A failure drops the curve silently.
				return;
			}
			paretBlock.Vectors.Add(bezier);

			IsVector = true;
		}

		/// <summary>
		//	矩形
		/// </summary>
		private void ReadBox(XmlNode node, Block paretBlock, Page page)
		{
			// Reads a box element; origin is relative to the block, and the size attribute gives
			// width and height as "w,h".
			int warningCount = 0;
			Box box = new Box(page);
			box.ParentBlock = paretBlock;

			try
			{
				// 基準点
				box.Origin = this.GetAttPoint(node, paretBlock.BlockRect, "origin");
				// 幅・高さ
				Size size = this.GetAttSize(node, paretBlock.BlockRect, "size");
				box.BoxWidth = size.X;
				box.BoxHeight = size.Y;
				// 枠線の色
				box.Color = this.GetAttColor(node, "color", 1, ref warningCount);
				// 枠線の太さ
				box.Width = this.GetAttWidth(node, "width", 1, ref warningCount);
				// 形状
				box.Shape = CheckIntAttr(node, "shape", 2, 0, ref warningCount);
				// 中を塗りつぶすか否か
				box.Fill = CheckIntAttr(node, "fill", 2, 0, ref warningCount);
			}
			catch
			{
				// A missing origin or size throws and drops the box.
				return;
			}
			paretBlock.Vectors.Add(box);
			IsVector = true;
		}




		/// <summary>
		/// 位置取得
		/// </summary>
		/// <param name="node"></param>
		/// <param name="key"></param>
		private int GetAttPosition(XmlNode node, string key, int def, ref int warningCount)
		{
			// Accepts positions 0, 1, 10 and 20; anything else gives 0 with an extra warning.
			int pos = 0;
			// With max int.MaxValue any non-negative integer passes CheckIntAttr; a missing or bad
			// value comes back as -1 and also gives 0.
			int num = CheckIntAttr(node, key, int.MaxValue, -1, ref warningCount);
			if (-1 != num)
			{
				if (num == 0 || num == 1 || num == 10 || num == 20)
				{
					pos = num;
				}
				else
				{
					//位置の種類が不明です。
					warningCount = warningCount + 1;
				}
			}
			return pos;
		}
		/// <summary>
		/// 座標取得
		/// </summary>
		/// <param name="node"></param>
		/// <param name="rect"></param>
		/// <param name="key"></param>
		/// <returns></returns>
		private Point GetAttPoint(XmlNode node, Rect rect, string key)
		{
			// Parses "x,y" and adds the rectangle's corner: "3.5,4" against a rectangle at (10,
			// 20) gives (13.5, 24). A missing attribute or a value without exactly one comma
			// throws XmlObjectsException with code -101.
			Point pt = new Point();
			string[] points = this.GetAttribute(node, key).Split(new char[] { ',' });
			if (points.Length != 2)
			{
				throw new XmlObjectsException(Properties.Resources.error_XmlTextOrigin, -101);
			}
			pt.X = rect.Left + Double.Parse(points[0]);
			pt.Y = rect.Top + Double.Parse(points[1]);
			return pt;
		}
		/// <summary>
		/// Same as GetAttPoint but returns the values as stored, without adding a rectangle's
		/// corner; used for the absolute pinTipPoint.
		/// </summary>
		private Point GetAttPointReal(XmlNode node, string key)
		{
			Point pt = new Point();
			string[] points = this.GetAttribute(node, key).Split(new char[] { ',' });
			if (points.Length != 2)
			{
				throw new XmlObjectsException(Properties.Resources.error_XmlTextOrigin, -101);
			}
			pt.X = Double.Parse(points[0]);
			pt.Y = Double.Parse(points[1]);
			return pt;
		}
		/// <summary>
		/// サイズ取得
		/// </summary>
		/// <param name="node"></param>
		/// <param name="rect"></param>
		/// <param name="key"></param>
		/// <returns></returns>
		private Size GetAttSize(XmlNode node, Rect rect, string key)
		{
			// Parses "w,h" into X and Y; the Rect argument is not used, so "3.5,2" gives X 3.5 and
			// Y 2 regardless of the rectangle.
			Size size = new Size();
			string[] sizes = this.GetAttribute(node, key).Split(new char[] { ',' });
			if (sizes.Length != 2)
			{
				throw new XmlObjectsException(Properties.Resources.error_XmlTextOrigin, -101);
			}
			size.X = Double.Parse(sizes[0]);
			size.Y = Double.Parse(sizes[1]);
			return size;
		}
		/// <summary>
		/// 線幅取得
		/// </summary>
		/// <param name="src"></param>
		/// <param name="max"></param>
		/// <param name="def"></param>
		/// <param name="warningCount"></param>
		/// <returns></returns>
		private double GetAttWidth(string src, int max, int def, ref int warningCount)
		{
			//小数点があればサイズ指定されているので小数点だと判断
			double wid;
			// A value with a '.' is a width in its own right; otherwise it is an index into
			// LineWidthArray: "2.5" gives 2.5, "2" gives 5.0, and "9" with max 8 gives the default
			// index 1, so 3.0, with one more warning.
			if (src.IndexOf(".") >= 0)
			{
				if (!Double.TryParse(src, out wid))
				{
					// An unparsable decimal falls back to the default index without counting a
					// warning.
					wid = LineWidthArray[def];
				}
			}
			else
			{
				int number;

				try
				{
					number = int.Parse(src);
					if (number < 0 || max <= number)
					{
						number = def;
						warningCount = warningCount + 1;
					}
				}
				catch
				{
					number = def;
					warningCount = warningCount + 1;
				}
				wid = LineWidthArray[number];
			}
			return wid;
		}
		/// <summary>
		/// Same rules as the string overload, with max fixed at 8; a missing attribute has no '.',
		/// so CheckIntAttr returns the default and counts a warning.
		/// </summary>
		private double GetAttWidth(XmlNode node, string key, int def, ref int warningCount)
		{
			double wid;
			string src = this.GetAttribute(node, key);
			//小数点があればサイズ指定されているので小数点だと判断
			if (src.IndexOf(".") >= 0)
			{
				if (!Double.TryParse(src, out wid))
				{
					wid = LineWidthArray[def];
				}
			}
			else
			{
				int number = this.CheckIntAttr(node, key, 8, def, ref warningCount);
				wid = LineWidthArray[number];
			}
			return wid;
		}
		/// <summary>
		/// 文字サイズ取得
		/// </summary>
		/// <param name="src"></param>
		/// <param name="max"></param>
		/// <param name="def"></param>
		/// <param name="warningCount"></param>
		/// <returns></returns>
		private double GetAttSize(string src, int max, int def, ref int warningCount)
		{
			// Same rules as GetAttWidth but indexing TextSizeArray: "3" gives 14.0, "12.5" gives
			// 12.5, and "-1" gives the default index 1, so 10.0, with a warning.
			double size;
			//小数点があればサイズ指定されているので小数点だと判断
			if (src.IndexOf(".") >= 0)
			{
				if (!Double.TryParse(src, out size))
				{
					size = TextSizeArray[def];
				}
			}
			else
			{
				int number;
				try
				{
					number = int.Parse(src);
					if (number < 0 || max <= number)
					{
						number = def;
						warningCount = warningCount + 1;
					}
				}
				catch
				{
					number = def;
					warningCount = warningCount + 1;
				}
				size = TextSizeArray[number];
			}
			return size;
		}
		/// <summary>
		/// Node overload with max fixed at 8 for the index form.
		/// </summary>
		private double GetAttSize(XmlNode node, string key, int def, ref int warningCount)
		{
			double size;
			string src = this.GetAttribute(node, key);

			//小数点があればサイズ指定されているので小数点だと判断
			if (src.IndexOf(".") >= 0)
			{
				if (!Double.TryParse(src, out size))
				{
					size = TextSizeArray[def];
				}
			}
			else
			{
				int number = this.CheckIntAttr(node, key, 8, def, ref warningCount);

				size = TextSizeArray[number];
			}
			return size;
		}

		/// <summary>
		/// 色取得
		/// </summary>
		/// <param name="src"></param>
		/// <param name="max"></param>
		/// <param name="def"></param>
		/// <param name="warningCount"></param>
		/// <returns></returns>
		private Color GetAttColor(string src, int max, int def, ref int warningCount)
		{
			//16進数ならＲＧＢ
			if (!String.IsNullOrEmpty(src))
				if ('#' == src[0])
				{
					// A value starting with '#' is read as eight hexadecimal digits of ARGB; fewer
					// than eight characters after the '#' make Substring throw
					// ArgumentOutOfRangeException.
					return Color.FromArgb( Convert.ToInt32(src.Substring(1, 8), 16));
				}
			//10進数ならそのままコード化
			int code;
			// Any other value is a colour code from 0 to max - 1; a non-integer or out-of-range
			// code gives def and counts a warning.
			try
			{
				code = int.Parse(src);
				if (code < 0 || max <= code)
				{
					code = def;
					warningCount = warningCount + 1;
				}
			}
			catch
			{
				code = def;
				warningCount = warningCount + 1;
			}
			// Codes 0 to 7 are opaque black, red, lime, blue, yellow, magenta, cyan and white; 8
			// to 15 are the same colours with alpha 128; anything else is black.
			switch (code)
			{
				case 0: return Color.Black;
				case 1: return Color.Red;
				case 2: return Color.Lime;
				case 3: return Color.Blue;
				case 4: return Color.Yellow;
				case 5: return Color.Magenta;
				case 6: return Color.Cyan;
				case 7: return Color.White;
				case 8: return Color.FromArgb(128, Color.Black);
				case 9: return Color.FromArgb(128, Color.Red);
				case 10: return Color.FromArgb(128, Color.Lime);
				case 11: return Color.FromArgb(128, Color.Blue);
				case 12: return Color.FromArgb(128, Color.Yellow);
				case 13: return Color.FromArgb(128, Color.Magenta);
				case 14: return Color.FromArgb(128, Color.Cyan);
				case 15: return Color.FromArgb(128, Color.White);
				default: return Color.Black;
			}
		}
		/// <summary>
		/// Same rules as the string overload, with max fixed at 16 and the code read through
		/// CheckIntAttr, so a missing attribute also counts a warning.
		/// </summary>
		private Color GetAttColor(XmlNode node, string key, int def, ref int warningCount)
		{
			string src = this.GetAttribute(node, key);
			//16進数ならＲＧＢ
			if (!String.IsNullOrEmpty(src))
				if ('#' == src[0])
				{
					return Color.FromArgb(Convert.ToInt32(src.Substring(1, 8), 16));
				}
			switch (this.CheckIntAttr(node, key, 16, def, ref warningCount))
			{
				case 0: return Color.Black;
				case 1: return Color.Red;
				case 2: return Color.Lime;
				case 3: return Color.Blue;
				case 4: return Color.Yellow;
				case 5: return Color.Magenta;
				case 6: return Color.Cyan;
				case 7: return Color.White;
				case 8: return Color.FromArgb(128, Color.Black);
				case 9: return Color.FromArgb(128, Color.Red);
				case 10: return Color.FromArgb(128, Color.Lime);
				case 11: return Color.FromArgb(128, Color.Blue);
				case 12: return Color.FromArgb(128, Color.Yellow);
				case 13: return Color.FromArgb(128, Color.Magenta);
				case 14: return Color.FromArgb(128, Color.Cyan);
				case 15: return Color.FromArgb(128, Color.White);
				default: return Color.Black;
			}
		}
		/// <summary>
		/// 数値属性取得
		/// </summary>
		/// <param name="node"></param>
		/// <param name="key"></param>
		/// <param name="max"></param>
		/// <param name="def"></param>
		/// <param name="warningCount"></param>
		/// <returns></returns>
		private int CheckIntAttr(XmlNode node, string key, int max, int def, ref int warningCount)
		{
			//宣言
			int num;
			//キーの値を代入する
			string val = GetAttribute(node, key);
			//数値型へ変換して下記条件へ
			if (val != "")
			{
				// Returns def and counts one warning when the attribute is missing or empty, is
				// not an integer, or lies outside 0 to max - 1; with max 8, "8" and "-1" both give
				// def.
				try
				{
					num = int.Parse(val);
					if (num < 0 || max <= num)
					{
						num = def;
						warningCount = warningCount + 1;
					}
				}
				catch
				{ 
					//xml属性取得に失敗。
					num = def;
					warningCount = warningCount + 1;
				}
			}
			else
			{
				//属性無し
				num = def;
				// A missing attribute and an empty one are treated the same, because GetAttribute
				// returns "" for both.
				warningCount = warningCount + 1;
			}
			return num;
		}

		/// <summary>
		/// Unlike CheckIntAttr, a missing or bad value falls back to def without a warning and with
		/// no range check.
		/// </summary>
		private int GetIntAttribute(XmlNode node, string key, int def)
		{
			int res = def;
			try
			{
				res = int.Parse(this.GetAttribute(node, key));
			}
			catch { }
			return res;
		}

		/// <summary>
		/// 属性取得
		/// </summary>
		/// <param name="node"></param>
		/// <param name="key"></param>
		/// <returns></returns>
		private string GetAttribute(XmlNode node, string key)
		{
			// 取得した属性値
			String val = "";
			// Linear search over the node's attributes; returns "" when the key is absent, so a
			// missing attribute and an empty one look alike here; the overload with a flag tells
			// them apart.
			foreach (XmlAttribute attr in node.Attributes)
			{
				// 属性が一致しているか
				if (attr.Name == key)
				{
					// 一致した場合は属性値を取得
					val = attr.Value;
					break;
				}
			}
			return val;
		}
        /// <summary>
        /// レイヤ属性取得
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetAttributeLayer(XmlNode node)
        {
            // Both keys are always added; a value stays null when its attribute is absent, which
            // GetLayerName treats like an empty string.
            Dictionary<string, string> layerDic = new Dictionary<string, string>();
            //属性作成
            string layerID = null;
            string layer = null;
            foreach (XmlAttribute attr in node.Attributes)
            {
                //レイヤID属性
                if (attr.Name == "layerID")
                {
                    layerID = attr.Value;
                }
                //レイヤの名前を設定
                if (attr.Name == "layer")
                {
                    layer = attr.Value;
                }
            }
            layerDic.Add("layer", layer);
            layerDic.Add("layerID", layerID);
            
            return layerDic;
        }

		/// <summary>
		/// 属性取得
		/// </summary>
		/// <param name="node"></param>
		/// <param name="key"></param>
		/// <returns></returns>
		private string GetAttribute(XmlNode node, string key, ref bool noneAttribute)
		{
			// Starts as "missing" and is cleared only when the attribute is found, even if its
			// value is empty.
			noneAttribute = true;
			// 取得した属性値
			String val = "";
			foreach (XmlAttribute attr in node.Attributes)
			{
				// 属性が一致しているか
				if (attr.Name == key)
				{
					noneAttribute = false;
					// 一致した場合は属性値を取得
					val = attr.Value;
					break;
				}
			}
			return val;
		}

		/// <summary>
		/// 矩形属性
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private Rect GetRect(string str)
		{
			// x,y,width,heightとコンマで区切られた文字列（コンマごとに分割）
			string[] strs = str.Split(new char[] { ',' });

			// 長さが4じゃない=タグが不正
			if (strs.Length != 4)
			{
				// The value must be "x,y,w,h"; another number of parts, or any part that is not a
				// number, throws XmlObjectsException with code -101.
				throw new XmlObjectsException(Properties.Resources.error_XmlBlockRect, -101);
			}

			// "10,20,30,40" gives Left 10, Top 20, Width 30 and Height 40.
			Rect rect = new Rect();
			try
			{
				// 座標に変換する
				rect.Left = Double.Parse(strs[0]);
				rect.Top = Double.Parse(strs[1]);
				rect.Width = Double.Parse(strs[2]);
				rect.Height = Double.Parse(strs[3]);
			}
			catch
			{
				// コンバートできない文字列が入っている。
				throw new XmlObjectsException(Properties.Resources.error_XmlBlockRect, -101);
			}
			return rect;
		}

		/// <summary>
		/// XMLファイルに登録されている写真画像から指定した写真を検索する
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public PhotoImage SearchPhotoImage(string fileName, bool MainSheetEnable = true, bool SharedSheetEnable = true, bool PersonalSheetEnable = true)
		{
			// ページ数分繰り返す
			foreach (Page page in this.PdfPages.pageList.Values)
			{
				// ブロック数分繰り返す
				foreach (var block in page.BlockList)
				{
					// レイヤが有効設定を確認する
					bool layerEnable = false;
					// A block counts as shared, personal (a non-empty layer name) or main sheet
					// (empty name), and each kind is searched only when its flag is set.
					if (block.IsSharedLayer)
					{
						if (SharedSheetEnable)
						{
							layerEnable = true;
						}
					}
					else if (!string.IsNullOrEmpty(block.Layer))
					{
						if (PersonalSheetEnable)
						{
							layerEnable = true;
						}
					}
					else
					{
						if (MainSheetEnable)
						{
							layerEnable = true;
						}
					}
					if (layerEnable)	// 有効のレイヤを表示
					{
						// ブロック配下の要素分繰り返す
						foreach (var vector in block.Vectors)
						{
							// 写真のみ検索対象
							if (vector.GetType().FullName == "BelvoZo.PhotoImage")
							{
								// Compares with the file name only, so any directory part of
								// fileName is ignored; the first photo found in page and block
								// order is returned, or null when none matches.
								if ((vector as PhotoImage).GetExtensionFileName() == System.IO.Path.GetFileName((fileName)))
								{
									return vector as PhotoImage;
								}
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// XMLファイルに登録されている写真画像から指定した写真を検索する
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public PhotoImage SearchPhotoImageFromLayer0(string fileName)
		{
			// ページ数分繰り返す
			foreach (Page page in this.PdfPages.pageList.Values)
			{
				// ブロック数分繰り返す
				foreach (var block in page.BlockList)
				{
					// レイヤはメインシートの場合のみ
					if (string.IsNullOrEmpty(block.Layer))
					{
						// ブロック配下の要素分繰り返す
						foreach (var vector in block.Vectors)
						{
							// 写真のみ検索対象
							if (vector.GetType().FullName == "BelvoZo.PhotoImage")
							{
								// Only main-sheet blocks are searched, matching by file name
								// without directory; the first hit is returned, or null.
								if ((vector as PhotoImage).GetExtensionFileName() == System.IO.Path.GetFileName(fileName))
								{
									return vector as PhotoImage;
								}
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// メインシートの写真画像を全て取得する
		/// </summary>
		/// <returns></returns>
		public List<PhotoImage> FindAllPhotoImageFromLayer0()
		{
			// Collects every photo on main-sheet blocks whatever its extension, in page and block
			// order.
			List<PhotoImage> photoList = new List<PhotoImage>();
			// ページ数分繰り返す
			foreach (Page page in this.PdfPages.pageList.Values)
			{
				// ブロック数分繰り返す
				foreach (var block in page.BlockList)
				{
					// レイヤはメインシートの場合のみ
					if (string.IsNullOrEmpty(block.Layer))
					{
						// ブロック配下の要素分繰り返す
						foreach (var vector in block.Vectors)
						{
							// 写真のみ検索対象
							if (vector.GetType().FullName == "BelvoZo.PhotoImage")
							{
								photoList.Add(vector as PhotoImage);
							}
						}
					}
				}
			}
			return photoList;
		}

		/// <summary>
		/// レイヤ0の写真を検索
		/// </summary>
		/// <returns></returns>
		public List<PhotoImage> FindAllPhotoFromLayer0()
		{
			// Like FindAllPhotoImageFromLayer0 but keeps only ".jpg" files, compared without
			// regard to case, which leaves out balloons.
			List<PhotoImage> photoList = new List<PhotoImage>();
			// ページ数分繰り返す
			foreach (Page page in this.PdfPages.pageList.Values)
			{
				// ブロック数分繰り返す
				foreach (var block in page.BlockList)
				{
					// レイヤはメインの場合
					if (string.IsNullOrEmpty(block.Layer))
					{
						// ブロック配下の要素分繰り返す
						foreach (var vector in block.Vectors)
						{
							if (vector.GetType().FullName == "BelvoZo.PhotoImage")
							{
								if (System.IO.Path.GetExtension((vector as PhotoImage).GetExtensionFileName()).ToLower() == ".jpg")
								{
									photoList.Add(vector as PhotoImage);
								}
							}
						}
					}
				}
			}
			return photoList;
		}

		/// <summary>
		/// 全ての写真を検索
		/// </summary>
		/// <returns></returns>
		public List<PhotoImage> FindAllPhoto(
					bool LayeringEnable,
					bool MainSheetEnable,
					bool SharedSheetEnable,
					bool PersonalSheetEnable
			)
		{
			// With LayeringEnable off, only main-sheet blocks are searched and the three sheet
			// flags are ignored; with it on, each flag switches its kind of block on or off.
			List<PhotoImage> photoList = new List<PhotoImage>();
			// ページ数分繰り返す
			foreach (Page page in this.PdfPages.pageList.Values)
			{
				if (LayeringEnable)
				{
					// ブロック数分繰り返す
					foreach (var block in page.BlockList)
					{
						// ブロック配下の要素分繰り返す
						foreach (var vector in block.Vectors)
						{
							// 他人の共有表示しないなら抜ける。
							if (!SharedSheetEnable && vector.ParentBlock.IsSharedLayer)
							{
								// Every vector's parent is the block being walked, so a break here
								// skips the rest of that block once its kind is switched off.
								break;
							}

							// データ共有を表示しないなら抜ける。
							if (!PersonalSheetEnable && !vector.ParentBlock.IsSharedLayer && !string.IsNullOrEmpty(vector.ParentBlock.Layer))
							{
								break;
							}

							// メインシートを表示しないなら抜ける。
							if (!MainSheetEnable && !vector.ParentBlock.IsSharedLayer && string.IsNullOrEmpty(vector.ParentBlock.Layer))
							{
								break;
							}


							// 写真のみ検索対象
							if (vector.GetType().FullName == "BelvoZo.PhotoImage")
							{
								// Only ".jpg" photos are collected, compared without regard to
								// case.
								if (System.IO.Path.GetExtension((vector as PhotoImage).GetExtensionFileName()).ToLower() == ".jpg")
								{
									photoList.Add(vector as PhotoImage);
								}
							}
						}
					}
				}
				else
				{
					// ブロック数分繰り返す
					foreach (var block in page.BlockList)
					{
						// レイヤがない
						if (string.IsNullOrEmpty(block.Layer))
						{
							// ブロック配下の要素分繰り返す
							foreach (var vector in block.Vectors)
							{
								if (vector.GetType().FullName == "BelvoZo.PhotoImage")
								{
									if (System.IO.Path.GetExtension((vector as PhotoImage).GetExtensionFileName()).ToLower() == ".jpg")
									{
										photoList.Add(vector as PhotoImage);
									}
								}
							}
						}
					}
				}
			}
			return photoList;
		}

		/// <summary>
		/// XMLファイルに登録されている写真画像から指定した写真を検索する
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public PhotoImage SearchPhotoImageFromSelectLayer(string fileName, string userID, List<string> layerList, List<string> layerIDList)
		{
			// ページ数分繰り返す
			foreach (Page page in this.PdfPages.pageList.Values)
			{
				// ブロック数分繰り返す
				foreach (var block in page.BlockList)
				{
					// 該当レイヤ確認
					bool layerTarget = false;
					// Shared blocks are selected by id through layerIDList; other blocks only when
					// their layer name is in layerList and their author equals userID. A
					// main-sheet block has an empty name and qualifies only if layerList holds an
					// empty string.
					if (!string.IsNullOrEmpty(block.LayerID))
					{
						// 共有レイヤから検索
						var layer = layerIDList.Find(x => x == block.LayerID);
						if (layer != null)
						{
							layerTarget = true;
						}
					}
					else
					{
						// レイヤ名から検索
						var layer = layerList.Find(x => x == block.Layer);
						if (userID == block.Author && layer != null)
						{
							layerTarget = true;
						}
					}

					// レイヤがヒットしたら
					if (layerTarget)
					{
						// ブロック配下の要素分繰り返す
						foreach (var vector in block.Vectors)
						{
							// 写真のみ検索対象
							if (vector.GetType().FullName == "BelvoZo.PhotoImage")
							{
								// First photo whose file name matches fileName without its
								// directory, or null.
								if ((vector as PhotoImage).GetExtensionFileName() == System.IO.Path.GetFileName((fileName)))
								{
									return vector as PhotoImage;
								}
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// 追加のノードをメインのXMLに追加して上書き保存するメソッド
		/// </summary>
		/// <param name="addDocument"></param>
		/// <returns></returns>
		private bool AddBlockToXmlAndSave(XmlDocument addDocument)
		{
            // Merges the block elements of addDocument into the file on disk: it gathers blocks
            // per page number from the added document, creates mark and any missing page elements
            // in the file, appends the blocks under their pages and saves. Always returns true;
            // failures are rethrown.
            List<AddXml> addXmlList = new List<AddXml>();
            XmlDocument mainXml = new System.Xml.XmlDocument();
			mainXml.Load(_fileName);

			// The added document is imported so its nodes belong to mainXml and can be appended to
			// it.
			foreach (XmlNode xnlist in mainXml.ImportNode(addDocument.DocumentElement, true).ChildNodes)
			{
				// For each page element under the added mark, its number and its list of child
				// nodes are recorded; those nodes already belong to mainXml but are not in its
				// tree yet.
				if (xnlist.Name == "mark")
				{
					foreach (XmlNode chirld in xnlist.ChildNodes)
					{
						if (chirld.Name == "page")
						{
							// ページ名が一致したら
							foreach (XmlAttribute attr in chirld.Attributes)
							{
								if (attr.Name == "no")
								{
                                    AddXml addXml = new AddXml();
                                    addXml.pageNo = attr.Value;
                                    addXml.blockList = chirld.ChildNodes;
                                    addXmlList.Add(addXml);
								}
							}
						}
					}
				}
			}

			// 保存先xmlファイルへの追加

			try
			{
				XmlElement root = mainXml.DocumentElement;
				XmlNode mark = root.SelectSingleNode("mark");
				// A file without mark gets an empty one so that pages can be added under it.
				if (mark == null)
				{
					XmlElement newElem_mark = mainXml.CreateElement("mark");
					root.AppendChild(newElem_mark);
				}
				// 追加対象ページの洗い出し
				List<string> pages = new List<string>();
                foreach (var addXml in addXmlList)
				{
                    pages.Add(addXml.pageNo);
				}
				pages.Distinct();
				// 追加対象のmark下に追加対象ページがあるか
				XmlNode node = root.SelectSingleNode("mark");
				// mark is looked up again so that a freshly created one is found too.
				XmlNodeList nodelist = node.SelectNodes("page");

				//選択したノード下の各ノードを走査するために使う
				if (nodelist != null && nodelist.Count > 0)
				{
					// 追加対象ページがあるか確認
					foreach (string pageStr in pages)
					{
						// A page number not yet in the file gets a new, empty page element, to
						// which the blocks are appended below.
						bool ChangeExistence = false;
						foreach (XmlNode pnode in nodelist)
						{
							if (pageStr == pnode.Attributes.GetNamedItem("no").Value)
							{
								ChangeExistence = true;
								break;
							}
						}
						if (!ChangeExistence)
						{
							XmlElement newElem_mark_page = mainXml.CreateElement("page");
							newElem_mark_page.SetAttribute("no", pageStr);
							node.AppendChild(newElem_mark_page);
						}
					}
				}
				else
				{
					// With no pages at all in the file, every collected page number gets a new
					// page element.
					foreach (string pageStr in pages)
					{
						XmlElement newElem_mark_page = mainXml.CreateElement("page");
						newElem_mark_page.SetAttribute("no", pageStr);
						node.AppendChild(newElem_mark_page);
					}
				}
				// Appends each recorded block list to every file page with the same no attribute.
				foreach (XmlNode xnlist in root)
				{
					if (xnlist.Name == "mark")
					{
						foreach (XmlNode chirld in xnlist.ChildNodes)
						{
							if (chirld.Name == "page")
							{
								// ページ名が一致したら
								foreach (XmlAttribute attr in chirld.Attributes)
								{
									if (attr.Name == "no")
									{
										foreach (AddXml ax in addXmlList)
										{
											if (ax.pageNo == attr.Value)
											{
                                                // AppendChild moves a node out of its old parent,
                                                // which shrinks the live ChildNodes list while it is
                                                // being walked, so the nodes are copied into a List
                                                // first.
                                                foreach (XmlNode chirldBlock in ax.blockList.Cast<XmlNode>().ToList())
												{
													chirld.AppendChild(chirldBlock);
												}
											}
										}
									}
								}
							}
						}
					}
				}
				// xmlファイルの上書き
				mainXml.Save(_fileName);
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return true;
		}


		/// <summary>
		/// Pairs a page number from the added document with that page's child nodes.
		/// </summary>
		private class AddXml
		{
			public string pageNo { get; set; }
			public XmlNodeList blockList { get; set; }
		};

		/// <summary>
		/// Raises the fractional part of Version by one with four digits, carrying into the integer
		/// part: "2.0041" gives "2.0042", "1.9999" gives "2.0000" and "2.5" gives "2.0006". A
		/// missing or empty version gives "1.0000", and a version without a '.' or with non-integer
		/// parts throws.
		/// </summary>
		private string SetNextVersion()
		{
			// 値が未記入ならデフォルト値
			if (Version == null || Version == "")
			{
				return "1.0000";
			}

			string[] strs = Version.Split(new char[] { '.' });
			int firstNum = int.Parse(strs[0]);
			int lastNum = int.Parse(strs[1]);

			// 小数部は4桁まで。超えたら繰り上げ
			lastNum++;
			if (lastNum > 9999)
			{
				lastNum = 0;
				firstNum++;
			}

			// 文字列で返却
			return firstNum.ToString() + "." + lastNum.ToString().PadLeft(4, '0');
		}

		/// <summary>
		/// Null until a version element has been read by ScanXml.
		/// </summary>
		public string GetNextVersion()
		{
			return NextVersion;
		}

		/// <summary>
		/// Edit kinds handled by UpdateNodeFromBlockId; END is not handled and ends the call at
		/// once.
		/// </summary>
		public enum XMLNODE_UPDATE_TAG
		{
			STRING,
			COLOR,
			SIZE,
			THICKNESS,
			COMMENT,
            DIRECTION,
			END
		}

		/// <summary>
		/// Markup kinds that decide which vectors and attributes an edit touches; END and any other
		/// unlisted kind end the call.
		/// </summary>
		public enum XMLNODE_UPDATE_TYPE
		{
			MEMO_LINE_LINE,
			MEMO_LINE_ARROW,
			MEMO_SHAPE_SQUARE,
			MEMO_MOJI_MOJI,
			MEMO_MOJI_BALLOON,
			CAMERA_FIRSTPIN,
			CAMERA_PIN,
			CAMERA_PASTELINE,
			END
		}

		/// <summary>
		/// UpdateNodeFromBlockId reads detail[0] as the record title and indexes 1 to 8 of both
		/// lists as the comment rows, so each list needs nine entries; the defaults hold eight
		/// titles from resources and eight empty texts.
		/// </summary>
		public class XmlNode_Update_Comment
		{
			public List<string> title = new List<string>(new string[] { Properties.Resources.Comment1_Half, 
                                                                        Properties.Resources.Comment2_Half, 
                                                                        Properties.Resources.Comment3_Half, 
                                                                        Properties.Resources.Comment4_Half, 
                                                                        Properties.Resources.Comment5_Half, 
                                                                        Properties.Resources.Comment6_Half, 
                                                                        Properties.Resources.Comment7_Half, 
                                                                        Properties.Resources.Comment8_Half });
            /// <summary>
            /// Each entry is compared with and written to one comment row's text.
            /// </summary>
            public List<string> detail = new List<string>(new string[] { "", "", "", "", "", "", "", "" });
			public XmlNode_Update_Comment()
			{

			}
		}

		/// <summary>
		/// Payload for size edits; points and origins are relative to blockRectXml, which is stored
		/// absolute.
		/// </summary>
		public class XmlNode_Update_Size
		{
			/// <summary>
			/// New block rectangle, written with two decimals into the rect attribute.
			/// </summary>
			public Rect blockRectXml;
			/// <summary>
			/// Fill-line width, parsed as a plain double in memory and written unchanged to the
			/// XML.
			/// </summary>
			public string fillLineSize;
			/// <summary>
			/// New fill-line outline, relative to the block.
			/// </summary>
			public List<Point> fillLineValuePointsXml;
			/// <summary>
			/// Size code or decimal string for balloons and pins, read through GetAttSize.
			/// </summary>
			public string textSize;
			/// <summary>
			/// Size as a plain number, used only for plain text.
			/// </summary>
			public string textRealSize;
			/// <summary>
			/// Text origin relative to the block.
			/// </summary>
			public Point textOriginPointXml;
            /// <summary>
            /// New photo corner inside photoRect, relative to the block.
            /// </summary>
            public Point blockPhotoRect;
            /// <summary>
            /// New lead-line points, relative to the block, used when the stored lead line has two
            /// points.
            /// </summary>
            public List<Point> leadLinePoints;
			public XmlNode_Update_Size()
			{

			}
		}

		/// <summary>
		/// Payload for width edits; lineSize and boxWidth are width codes or decimal strings read
		/// through GetAttWidth.
		/// </summary>
		public class XmlNode_Update_Thickness
		{
			/// <summary>
			/// New block rectangle, used only for squares.
			/// </summary>
			public Rect blockRectXml;
			public string lineSize;
			public List<Point> lineValuePointsXml;
			/// <summary>
			/// Box origin relative to blockRectXml.
			/// </summary>
			public Point boxOriginPointXml;
			public string boxSize;
			/// <summary>
			/// Width code or decimal string for a box, written unchanged to its width attribute.
			/// </summary>
			public string boxWidth;
			public XmlNode_Update_Thickness()
			{

			}
		}

		/// <summary>
		/// Payload for text edits; its rectangle replaces the block's and the other points are
		/// relative to it.
		/// </summary>
		public class XmlNode_Update_String
		{
			public Rect blockRectXml;
            /// <summary>
            /// New text, compared with each text's current value before anything changes.
            /// </summary>
            public string textValue;
            /// <summary>
            /// Text origin relative to blockRectXml; only pins write it to the XML.
            /// </summary>
            public Point textOrigin;
            /// <summary>
            /// New pin outline relative to the block.
            /// </summary>
            public List<Point> fillLineValuePointsXml;
            /// <summary>
            /// New photo corner inside photoRect, relative to the block.
            /// </summary>
            public Point blockPhotoRect;
            /// <summary>
            /// New lead-line points, relative to the block.
            /// </summary>
            public List<Point> leadLinePoints;
			public XmlNode_Update_String()
			{

			}
		}

        /// <summary>
        /// Payload for rotation; direction must be one of the eight entries of PinDirectionDic.
        /// </summary>
        public class XmlNode_Update_Direction
        {
            /// <summary>
            /// Target direction; PinDirectionNotSet has no radian string and cannot be used here.
            /// </summary>
            public PinDirectionNum direction;

            public XmlNode_Update_Direction()
			{

			}
        }


		/// <summary>
		/// Result of a pin rotation: rotateBlockRect and rotationRotateOrigin are absolute, while
		/// the outline, text origin, lead-line points and photo corner are relative to
		/// rotateBlockRect.
		/// </summary>
		public class PinRotateParameter
		{
			/// <summary>
			/// Combined rectangle of pin and text after rotation, absolute.
			/// </summary>
			public Rect rotateBlockRect = new Rect();
			/// <summary>
			/// Text origin relative to rotateBlockRect.
			/// </summary>
			public Point rotationTextOrigin = new Point();
			/// <summary>
			/// Absolute rotation origin, written as pinTipPoint.
			/// </summary>
			public Point rotationRotateOrigin = new Point();
			/// <summary>
			/// Rotated outline points relative to rotateBlockRect.
			/// </summary>
			public List<Point> rotationFillLine = new List<Point>();
            /// <summary>
            /// Two lead-line points relative to rotateBlockRect: the rotation origin and the old
            /// last lead point.
            /// </summary>
            public List<Point> leadLinePoints = new List<Point>();
            /// <summary>
            /// Photo corner relative to rotateBlockRect.
            /// </summary>
            public Point photoRectPoint = new Point();
		}


        #region "レイヤ情報取得テーブル作成"
        /// <summary>
        /// Column names of LayerTable; ScanXml also reads layer element attributes and block author
        /// attributes by these names.
        /// </summary>
        public const string LayerTableColumn_ID = "id";
        public const string LayerTableColumn_NAME = "name";
        public const string LayerTableColumn_SHARED = "shared";
        public const string LayerTableColumn_AUTHOR = "author";
        public const string LayerTableColumn_AUTHORNAME = "authorname";

        /// <summary>
        /// Values of the shared column: "1" for layers declared in the file, "0" for personal
        /// layers found on blocks.
        /// </summary>
        public const string LayerTableDEF_SHARED = "1";
        public const string LayerTableDEF_PERSONAL = "0";
        public const string LayerTableDEF_NONE = "";

        /// <summary>
        /// One row per known layer: shared rows come from layer elements in the file, personal rows
        /// from blocks whose layer is not shared.
        /// </summary>
        private DataTable LayerTable;

        /// <summary>
        /// Counts rows, shared and personal alike.
        /// </summary>
        public int GetLayerCount()
        {
            return this.LayerTable.Rows.Count;
        }

        /// <summary>
        /// Rows whose id and author both match exactly; an empty author finds only shared layers.
        /// </summary>
        public DataRow[] FindLayerID(string id, string author)
        {
            return this.LayerTable.AsEnumerable().Where(
                    row => row.Field<string>(LayerTableColumn_ID) == id 
                    && row.Field<string>(LayerTableColumn_AUTHOR) == author 
                    ).ToArray();
        }

        /// <summary>
        /// Name of the first row whose id and author match, or "" when none does.
        /// </summary>
        public string FindLayerIDToName(string id, string author)
        {
            var rows = this.LayerTable.AsEnumerable().Where(
                                    row => row.Field<string>(LayerTableColumn_ID) == id
                                    && row.Field<string>(LayerTableColumn_AUTHOR) == author
                                    ).ToArray();
            if (rows.Count() > 0)
            {
                return rows[0].Field<string>(LayerTableColumn_NAME);
            }
            return "";
        }

        /// <summary>
        /// Writes each user's Name into authorname on the personal rows whose author equals that
        /// user's Id; shared rows are never changed.
        /// </summary>
        public void UpadateLayerAuthorName(List<TCWebAPI.TerioUser> authors)
        {
            foreach (var author in authors)
            {
                var rows = this.LayerTable.AsEnumerable().Where(
                                    row => row.Field<string>(LayerTableColumn_SHARED) == "0"
                                    && row.Field<string>(LayerTableColumn_AUTHOR) == author.Id
                                    ).ToArray();
                foreach (var row in rows)
                {
                    // 表示名で書き換え
                    row.SetField<string>(LayerTableColumn_AUTHORNAME, author.Name);
                }
            }
            this.LayerTable.AcceptChanges();
        }

        #endregion "レイヤ情報取得テーブル作成"

        #region "キャッシュ用中間表テーブル関連"

        /// <summary>
        /// 共有レイヤの一覧を返す
        /// </summary>
        /// <returns></returns>
        public DataRow[] GetSharedLayerRow()
        {
            // Shared rows in table order, i.e. layers declared in the file.
            return this.LayerTable.AsEnumerable().Where(
                    row => row.Field<string>(LayerTableColumn_SHARED) == "1"
                    ).ToArray();
        }

        /// <summary>
        /// Names of the shared layers, one per id; for a repeated id the first row in table order
        /// supplies the name.
        /// </summary>
        public List<string> GetSharedLayerList()
        {
            var rows = GetSharedLayerRow();

            // 重複を除く(HashSet<T>を利用する)
            HashSet<string> hS = new HashSet<string>();
            List<string> layerList = new List<string>();
            foreach (DataRow row in rows)
            {
                // HashSet.Add returns false for an id already seen, so a duplicate id adds no
                // second name.
                if (hS.Add((string)row[LayerTableColumn_ID])) layerList.Add((string)row[LayerTableColumn_NAME]);
            }
            return layerList;
        }

        /// <summary>
        /// 共有レイヤでない書類独自の個人用レイヤだけの一覧を返す
        /// </summary>
        /// <returns></returns>
        public DataRow[] GetPersonalLayerRow()
        {
            // Personal rows of every author.
            return this.LayerTable.AsEnumerable().Where(
                    row => row.Field<string>(LayerTableColumn_SHARED) == "0"
                    ).ToArray();
        }

        /// <summary>
        /// Personal rows of one author.
        /// </summary>
        public DataRow[] GetPersonalLayerRow(string author)
        {
            return this.LayerTable.AsEnumerable().Where(
                    row => row.Field<string>(LayerTableColumn_SHARED) == "0" && row.Field<string>(LayerTableColumn_AUTHOR) == author
                    ).ToArray();
        }

        /// <summary>
        /// Distinct personal layer names of one author; HashSet gives no defined order for the
        /// result.
        /// </summary>
        public List<string> GetPersonalLayerList(string author)
        {
            var rows = GetPersonalLayerRow(author);
            
            // 重複を除く(HashSet<T>を利用する)
            HashSet<string> hS = new HashSet<string>();
            foreach (DataRow row in rows)
            {
                hS.Add((string)row[LayerTableColumn_NAME]);
            }

            return hS.ToList();
        }

        /// <summary>
        /// 自分以外も含めた個人用レイヤの一覧を返す
        /// </summary>
        /// <returns></returns>
        private DataRow[] GetAuthorLayerRow()
        {
            // Personal rows that have an author.
            return this.LayerTable.AsEnumerable().Where(
                      row => row.Field<string>(LayerTableColumn_SHARED) == "0"
                      && row.Field<string>(LayerTableColumn_AUTHOR) != ""
                      ).ToArray();
        }

        /// <summary>
        /// Distinct authors that own personal layers, in no defined order.
        /// </summary>
        public List<string> GetAuthorLayerList()
        {
            var rows = GetAuthorLayerRow();

            HashSet<string> hS = new HashSet<string>();
            foreach (DataRow row in rows)
            {
                hS.Add((string)row[LayerTableColumn_AUTHOR]);
            }
            return hS.ToList();
        }


        /// <summary>
        /// シート名からID取り出す。処理中に追加されたレイヤならnullを返す。
        /// </summary>
        /// <param name="sheetName"></param>
        /// <param name="author"></param>
        /// <returns></returns>
        public string FindLayerIDFromName(string sheetName, string author)
        {

            // Any non-empty author gives null at once, so only rows with an empty author, the
            // shared layers from the file, are searched by name; the id of the first such row is
            // returned, or null.
            if (!string.IsNullOrEmpty(author))
            {
                return null;
            }

            var rows = this.LayerTable.AsEnumerable().Where(
                row => row.Field<string>(LayerTableColumn_NAME) == sheetName && row.Field<string>(LayerTableColumn_AUTHOR) == author
                ).ToArray().AsEnumerable();

            var ids = rows.Select(row => row.Field<string>(LayerTableColumn_ID)).ToArray();

            if (ids.Length > 0)
            {
                return ids[0];
            }
            return null;
        }
        #endregion

        #region Disposeパターン
        /// <summary>
        /// The finalizer runs Dispose(false), which releases nothing, and then clears and disposes
        /// the layer table itself when it still has rows.
        /// </summary>
        ~BelvoZoDocument()
        {
            Dispose(false);

            if (LayerTable != null && LayerTable.Rows.Count != 0)
            {
                LayerTable.Clear();
                LayerTable.Dispose();
            }
        }

        /// <summary>
        /// Releases the layer table and removes the object from finalization, so the finalizer does
        /// not run afterwards.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A second call does nothing because disposed is already set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            if (disposing)
            {
                // The table is cleared and disposed only on an explicit Dispose.
                if (LayerTable != null)
                {
                    LayerTable.Clear();
                    LayerTable.Dispose();
                }
            }
            this.disposed = true;
        }
        #endregion
        /// <summary>
        /// Set by the first Dispose call so that later calls return early.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// Outline of the first pin, 36 rows in two closed runs of 18: the first run returns to (0,
        /// 11.93) and the second to (1.20, 10.80). Every coordinate is multiplied by size / 10, so
        /// "20" doubles them; a size that is not a number throws FormatException.
        /// </summary>
        public List<Point> GetFillLineFirstPinPointList(string size = "10")
        {
            List<Point> ret = new List<Point>();
            double scale = double.Parse(size) / 10;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.FillLine_FirstPin10.GetLength(0); i++)
            {
                Point point = new Point();
                point.X = FillLine_FirstPin10[i, 0] * scale;
                point.Y = FillLine_FirstPin10[i, 1] * scale;
                ret.Add(point);
            }

            return ret;
        }

        /// <summary>
        /// Outline of the plain pin from FillLine_Pin10, scaled the same way: "5" halves every
        /// coordinate.
        /// </summary>
        public List<Point> GetFillLinePinPointList(string size = "10")
        {
            List<Point> ret = new List<Point>();
            double scale = double.Parse(size) / 10;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.FillLine_Pin10.GetLength(0); i++)
            {
                Point point = new Point();
                point.X = FillLine_Pin10[i, 0] * scale;
                point.Y = FillLine_Pin10[i, 1] * scale;
                ret.Add(point);
            }

            return ret;
        }

        /// <summary>
        /// Scales any given points by size / 10 into new Point objects, leaving the input
        /// untouched; GetPinRect passes the text size, so "14" turns (5, 10) into (7, 14).
        /// </summary>
        public List<Point> GetFillLinePinPointList(List<Point> points, string size = "10")
        {
            List<Point> ret = new List<Point>();
            double scale = double.Parse(size) / 10;
            StringBuilder sb = new StringBuilder();
            foreach (Point p in points)
            {
                Point point = new Point();
                point.X = p.X * scale;
                point.Y = p.Y * scale;
                ret.Add(point);
            }

            return ret;
        }
    }
}
