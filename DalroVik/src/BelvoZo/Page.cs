using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace BelvoZo
{
	/// <summary>
	/// 書類のページ一覧(ページ番号は1から。無いページは参照時に作る)
	/// </summary>
	public class Pages
	{
		public Dictionary<int, Page> pageList = new Dictionary<int, Page>();

		public Page this[int pageNo]
		{
			get
			{
				Page page;
				// Reading a missing page number creates and stores that page.
				if (!pageList.TryGetValue(pageNo, out page))
				{
					page = new Page();
					page.PageNo = pageNo;
					pageList.Add(pageNo, page);
				}
				return page;
			}
		}

		public Page GetPage(string pageNo)
		{
			int no;
			// An unparsable value leaves no at 0, so page 0 is returned and created.
			int.TryParse(pageNo, out no);
			return this[no];
		}
	}

	/// <summary>
	/// 1ページ分の書き込み。キャンバスへの描画と座標変換を行い、描画時に当たり判定の一覧を作る
	/// </summary>
	public class Page
	{
		// 文字の計測(96dpiのピクセル)からXML座標(ポイント)への換算
		private const double MOJI_PIXEL_TO_POINT = 72.0 / 96.0;

		public int PageNo;
		public List<Block> BlockList = new List<Block>();

		// 当たり判定(最後に描画した時のキャンバス座標)
		public List<PhotoInfo> PhotoList = new List<PhotoInfo>();
		public List<MojiInfo> MojiList = new List<MojiInfo>();
		public List<LineInfo> LineList = new List<LineInfo>();
		public List<ShapeInfo> ShapeList = new List<ShapeInfo>();

		// ページの大きさ(ポイント)
		public double PageWidth;
		public double PageHeight;
		public int Rotate;
		public int UserUnit;

		// キャンバスの状態: 描画位置(-X,-Y)、大きさ、回転(0/90/180/270)、回転後のラスタの大きさ
		public int BaseX;
		public int BaseY;
		public int CanvasWidth;
		public int CanvasHeight;
		public int CanvasRotate;
		public double RasterWidth;
		public double RasterHeight;
		// ラスタの1ポイントあたりのピクセル数と表示倍率
		public double PixcelPerPoint = 1.0;
		public double ZoomRate = 1.0;

		private int lastBlockId = 0;

		public int GetBlockId()
		{
			// Ids start at 1 and grow by one per call.
			lastBlockId++;
			return lastBlockId;
		}

		#region 座標変換

		/// <summary>XML座標1あたりの回転前キャンバスのピクセル数</summary>
		private double Scale()
		{
			double ppp = PixcelPerPoint;
			// PDFのページサイズは回転前の向きなので、90度回転した表示ではラスタの高さが回転前の幅になる
			if ((NormalRotate() == 90 || NormalRotate() == 270) && PageWidth > 0 && PageHeight > 0 && RasterWidth > 0 && RasterHeight > 0)
			{
				// Picks the raster-to-page pairing whose ratios agree. Example: page 600x800,
				// raster 1600x1200 gives swapped 0 and kept about 1.17, so 2 pixels per point.
				double swapped = Math.Abs(RasterHeight / PageWidth - RasterWidth / PageHeight);
				double kept = Math.Abs(RasterWidth / PageWidth - RasterHeight / PageHeight);
				if (swapped < kept)
				{
					ppp = RasterHeight / PageWidth;
				}
			}
			return ppp * ZoomRate;
		}

		private int NormalRotate()
		{
			// Maps any angle into 0-359, so -90 becomes 270.
			return ((CanvasRotate % 360) + 360) % 360;
		}

		/// <summary>回転前キャンバス座標から表示キャンバス座標への変換</summary>
		private Matrix CanvasMatrix()
		{
			bool quarter = NormalRotate() == 90 || NormalRotate() == 270;
			// Unrotated canvas size: the raster is measured after rotation, so quarter turns swap
			// its sides.
			float w0 = (float)((quarter ? RasterHeight : RasterWidth) * ZoomRate);
			float h0 = (float)((quarter ? RasterWidth : RasterHeight) * ZoomRate);
			Matrix m;
			switch (NormalRotate())
			{
				// For 90, x' = h0 - y and y' = x, which keeps the turned image in positive
				// coordinates.
				case 90: m = new Matrix(0, 1, -1, 0, h0, 0); break;
				case 180: m = new Matrix(-1, 0, 0, -1, w0, h0); break;
				case 270: m = new Matrix(0, -1, 1, 0, 0, w0); break;
				default: m = new Matrix(); break;
			}
			// Appended so the offset applies in display coordinates, after rotation.
			m.Translate(-BaseX, -BaseY, MatrixOrder.Append);
			return m;
		}

		public Point TransPointCanvasToXml(double x, double y)
		{
			double s = Scale();
			using (Matrix m = CanvasMatrix())
			{
				// The inverse undoes offset and rotation; dividing by the scale afterwards turns
				// unrotated pixels into points.
				m.Invert();
				PointF[] p = { new PointF((float)x, (float)y) };
				m.TransformPoints(p);
				return new Point(p[0].X / s, p[0].Y / s);
			}
		}

		public float TransPointXmlToCanvasFX(double x)
		{
			// Scale and offset only; CanvasMatrix's rotation is not applied here.
			return (float)(x * Scale() - BaseX);
		}

		public float TransPointXmlToCanvasFY(double y)
		{
			return (float)(y * Scale() - BaseY);
		}

		public float TransLengthXmlToCanvasF(double length)
		{
			return (float)(length * Scale());
		}

		public double TransLengthCanvasToXmlForMoji(float length)
		{
			// Example: 40 pixels become 30 points.
			return length * MOJI_PIXEL_TO_POINT;
		}

		public int TransLengthCanvasToXmlForMoji(int length)
		{
			// Truncates: 10 pixels give 7.5, returned as 7.
			return (int)(length * MOJI_PIXEL_TO_POINT);
		}

		private static Rectangle ToCanvasRect(Matrix m, RectangleF r)
		{
			// All four corners are transformed because a quarter turn changes which corner ends up
			// top-left.
			PointF[] p = { new PointF(r.Left, r.Top), new PointF(r.Right, r.Top), new PointF(r.Right, r.Bottom), new PointF(r.Left, r.Bottom) };
			m.TransformPoints(p);
			RectangleF b = Vector.Bounds(p, 0);
			// Floor and ceiling widen the box so the integer rectangle covers the fractional one.
			return Rectangle.FromLTRB((int)Math.Floor(b.Left), (int)Math.Floor(b.Top), (int)Math.Ceiling(b.Right), (int)Math.Ceiling(b.Bottom));
		}

		#endregion 座標変換

		#region 描画

		/// <summary>写真上の描画など、別のページの要素をこのページの座標で描けるようにする</summary>
		public void ChageOwner(List<Block> blocks)
		{
			foreach (Block block in blocks)
			{
				foreach (Vector vector in block.Vectors)
				{
					vector.OwnerPage = this;
				}
			}
		}

		/// <summary>全てのブロックを描画する</summary>
		public void Draw(Graphics g)
		{
			DrawBlocks(g, BlockList);
		}

		/// <summary>
		/// レイヤの無いブロックのうち、作成者が authorFilter にあり添付の種類が showAdd に合うものを描画する
		/// </summary>
		public void DrawAuthorFilter(Graphics g, List<string> authorFilter, int showAdd)
		{
			// Blocks on any layer are excluded here, whatever their author.
			DrawBlocks(g, BlockList.FindAll(b => authorFilter.Contains(b.Author) && string.IsNullOrEmpty(b.Layer) && IsShowAdd(b, showAdd)));
		}

		/// <summary>
		/// 共有レイヤ(layerId指定)ならそのIDのブロックを、個人レイヤなら作成者とレイヤ名が一致するブロックを描画する
		/// </summary>
		public void DrawLayerFilter(Graphics g, string author, string layer, int showAdd, string layerId)
		{
			// An empty layerId switches matching from layer ID to author and layer name.
			DrawBlocks(g, BlockList.FindAll(b =>
				(string.IsNullOrEmpty(layerId) ? (b.Author == author && b.Layer == layer) : b.LayerID == layerId)
				&& IsShowAdd(b, showAdd)));
		}

		/// <summary>
		/// 添付の種類での絞り込み(0:全て 1:写真 2:吹き出し 3:写真+メモ 4:吹き出し+メモ)
		/// </summary>
		private static bool IsShowAdd(Block block, int showAdd)
		{
			if (showAdd == 0)
			{
				return true;
			}
			// Only the block's first PhotoImage is checked. Blocks without one pass every filter
			// except 1 and 2.
			PhotoImage photo = (PhotoImage)block.Vectors.Find(v => v is PhotoImage);
			if (photo == null)
			{
				return showAdd != 1 && showAdd != 2;
			}
			string ext = Path.GetExtension(photo.FileName);
			// Extensions compare case-sensitively; .nil counts as a photo.
			bool isPhoto = ext == ".jpg" || ext == ".nil";
			switch (showAdd)
			{
				case 1: return isPhoto;
				case 2: return ext == ".txt";
				case 3: return ext != ".txt";
				case 4: return !isPhoto;
				default: return true;
			}
		}

		private void DrawBlocks(Graphics g, List<Block> blocks)
		{
			// Hit lists hold only the blocks of the latest call, so a filtered draw replaces hits
			// from a full draw.
			PhotoList.Clear();
			MojiList.Clear();
			LineList.Clear();
			ShapeList.Clear();

			double s = Scale();
			GraphicsState state = g.Save();
			using (Matrix m = CanvasMatrix())
			{
				g.MultiplyTransform(m);
				g.SmoothingMode = SmoothingMode.AntiAlias;
				foreach (Block block in blocks)
				{
					PhotoInfo photoInfo = null;
					foreach (Vector vector in block.Vectors)
					{
						// Reassigned on every draw, overriding any owner set earlier by
						// ChageOwner.
						vector.OwnerPage = this;
						RectangleF r = vector.Draw(g, s);
						if (vector is PhotoImage)
						{
							// One hit entry per block, even when it holds several attachments.
							if (photoInfo == null)
							{
								photoInfo = new PhotoInfo();
								photoInfo.BlockId = block.Id;
								Rect pr = block.IsPhotoRect ? block.PhotoRect : block.BlockRect;
								photoInfo.PhotoRect = ToCanvasRect(m, new RectangleF((float)(pr.Left * s), (float)(pr.Top * s), (float)(pr.Width * s), (float)(pr.Height * s)));
								PhotoList.Add(photoInfo);
							}
							photoInfo.PhotoImageList[(PhotoImage)vector] = ((PhotoImage)vector).Number;
						}
					}
					// 写真・吹き出しのブロック内の文字や線はピンの一部なので、個別の当たり判定を作らない
					if (photoInfo != null)
					{
						continue;
					}
					foreach (Vector vector in block.Vectors)
					{
						AddHitInfo(m, s, block, vector);
					}
				}
			}
			g.Restore(state);
		}

		private void AddHitInfo(Matrix m, double s, Block block, Vector vector)
		{
			if (vector is Text)
			{
				Text text = (Text)vector;
				MojiInfo mi = new MojiInfo();
				mi.BlockId = block.Id;
				mi.author = block.Author;
				mi.moji = text.Value;
				mi.size = text.Size.ToString();
				mi.textColor = text.TextColor;
				mi.stampFlg = block.StampFlg;
				mi.customStampFlg = block.CustomStampFlg;
				// The 1x1 bitmap only supplies a Graphics for measuring.
				using (Bitmap bmp = new Bitmap(1, 1))
				using (Graphics mg = Graphics.FromImage(bmp))
				using (Font font = Vector.MakeFont(text.Font, text.Size, s))
				{
					SizeF sz = mg.MeasureString(text.Value, font);
					PointF o = Vector.ToCanvas(text.Origin, s);
					// The origin is taken as the text's bottom-left, so the box extends upward by
					// the measured height.
					mi.MojiRect = ToCanvasRect(m, new RectangleF(o.X, o.Y - sz.Height, sz.Width, sz.Height));
				}
				MojiList.Add(mi);
			}
			else if (vector is Line && !(vector is FillLine) && !(vector is FillCurve))
			{
				Line line = (Line)vector;
				LineInfo li = new LineInfo();
				li.blockId = block.Id;
				li.author = block.Author;
				if (vector is Curve)
				{
					// A translucent curve counts as a marker, an opaque one as a pen.
					li.lineKind = line.LineColor.A < 255 ? LineInfoEnum.Marker : LineInfoEnum.Pen;
				}
				else
				{
					li.lineKind = (line.StartLineCap == TccLineCap.Arrow || line.EndLineCap == TccLineCap.Arrow) ? LineInfoEnum.Arrow : LineInfoEnum.Line;
				}
				PointF[] pts = line.CanvasPoints(s);
				m.TransformPoints(pts);
				li.linePoint.AddRange(pts);
				RectangleF b = Vector.Bounds(pts, 0);
				li.lineRect = Rectangle.FromLTRB((int)Math.Floor(b.Left), (int)Math.Floor(b.Top), (int)Math.Ceiling(b.Right), (int)Math.Ceiling(b.Bottom));
				// width is in canvas pixels; setWidth keeps the XML value.
				li.width = line.Width * s;
				li.setWidth = line.Width;
				li.lineColor = line.LineColor;
				li.stampFlg = block.StampFlg;
				li.customStampFlg = block.CustomStampFlg;
				LineList.Add(li);
			}
			else if (vector is Box)
			{
				Box box = (Box)vector;
				ShapeInfo si = new ShapeInfo();
				si.blockId = block.Id;
				si.author = block.Author;
				// Shape 1 is an ellipse and Fill 1 filled; any other value gives a rectangle or an
				// unfilled shape.
				if (box.Shape == 1)
				{
					si.shapeKind = box.Fill == 1 ? ShapeInfoEnum.FillEllipse : ShapeInfoEnum.Ellipse;
				}
				else
				{
					si.shapeKind = box.Fill == 1 ? ShapeInfoEnum.FillRectangle : ShapeInfoEnum.Rectangle;
				}
				PointF o = Vector.ToCanvas(box.Origin, s);
				RectangleF r = new RectangleF(o.X, o.Y, (float)(box.BoxWidth * s), (float)(box.BoxHeight * s));
				si.lineRect = ToCanvasRect(m, r);
				PointF[] corners = { new PointF(r.Left, r.Top), new PointF(r.Right, r.Top), new PointF(r.Right, r.Bottom), new PointF(r.Left, r.Bottom) };
				m.TransformPoints(corners);
				si.linePoint.AddRange(corners);
				// Unlike LineInfo.width, this stays in XML units.
				si.width = box.Width;
				si.lineColor = box.Color;
				si.stampFlg = block.StampFlg;
				si.customStampFlg = block.CustomStampFlg;
				ShapeList.Add(si);
			}
		}

		#endregion 描画

		#region 写真検索

		/// <summary>"ブロック番号_要素番号" で指定した添付を返す</summary>
		public PhotoImage SearchPhotoImage(string sequence)
		{
			string[] idx = (sequence ?? "").Split('_');
			int b, v;
			// Both numbers are zero-based positions in BlockList and Vectors, not Block.Id;
			// anything else returns null.
			if (idx.Length == 2 && int.TryParse(idx[0], out b) && int.TryParse(idx[1], out v)
				&& 0 <= b && b < BlockList.Count && 0 <= v && v < BlockList[b].Vectors.Count)
			{
				return BlockList[b].Vectors[v] as PhotoImage;
			}
			return null;
		}

		/// <summary>メインシート(レイヤ無し)のブロックから写真を探す</summary>
		public PhotoImage SearchPhotoImageFromLayer0(string fileName)
		{
			return FindPhoto(fileName, b => string.IsNullOrEmpty(b.Layer));
		}

		/// <summary>
		/// 指定レイヤのブロックから写真を探す。共有レイヤはIDで、個人レイヤは名前と作成者で一致させる
		/// </summary>
		public PhotoImage SearchPhotoImageFromSelectLayer(string fileName, string userID, List<string> layerList, List<string> layerIDList)
		{
			// Blocks with a LayerID never match by layer name and author.
			return FindPhoto(fileName, b => !string.IsNullOrEmpty(b.LayerID)
				? layerIDList.Contains(b.LayerID)
				: (userID == b.Author && layerList.Contains(b.Layer)));
		}

		private PhotoImage FindPhoto(string fileName, Predicate<Block> match)
		{
			// Only the file name part is compared, and the first match in list order wins.
			string name = Path.GetFileName(fileName);
			foreach (Block block in BlockList)
			{
				if (!match(block))
				{
					continue;
				}
				foreach (Vector vector in block.Vectors)
				{
					PhotoImage photo = vector as PhotoImage;
					if (photo != null && photo.GetExtensionFileName() == name)
					{
						return photo;
					}
				}
			}
			return null;
		}

		#endregion 写真検索
	}
}
