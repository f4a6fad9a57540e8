using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace BelvoZo
{
	/// <summary>
	/// ブロック内の描画要素の基底。Draw はページの倍率(XML座標×scale)で、回転前のキャンバス座標に描く
	/// </summary>
	public abstract class Vector
	{
		public Block ParentBlock;
		// 所属するページ
		public Page OwnerPage;

		protected Vector(Page page)
		{
			OwnerPage = page;
		}

		/// <summary>描画し、回転前のキャンバス座標での外接矩形を返す</summary>
		internal abstract RectangleF Draw(Graphics g, double scale);

		internal static PointF ToCanvas(Point p, double scale)
		{
			return new PointF((float)(p.X * scale), (float)(p.Y * scale));
		}

		internal static RectangleF Bounds(PointF[] pts, float margin)
		{
			// Empty input gives RectangleF.Empty. The margin widens every side.
			if (pts.Length == 0)
			{
				return RectangleF.Empty;
			}
			float l = pts[0].X, t = pts[0].Y, r = l, b = t;
			foreach (PointF p in pts)
			{
				l = Math.Min(l, p.X);
				t = Math.Min(t, p.Y);
				r = Math.Max(r, p.X);
				b = Math.Max(b, p.Y);
			}
			return RectangleF.FromLTRB(l - margin, t - margin, r + margin, b + margin);
		}

		internal static Pen MakePen(Color color, double width, double scale)
		{
			// Width is clamped to at least 1 px so thin lines stay visible at small scales. Width
			// 0.5 at scale 1.2 gives 0.6, which is drawn as 1.
			return new Pen(color, (float)Math.Max(width * scale, 1.0));
		}

		// "x,y;x,y;…"(ブロック矩形からの相対座標)を絶対座標の点列にする
		internal static List<Point> ParsePoints(Rect rect, string src, bool strict)
		{
			List<Point> ret = new List<Point>();
			if (strict)
			{
				// Empty entries are dropped, so a trailing ";" is allowed. Any entry not holding
				// exactly one comma throws.
				foreach (string pair in src.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] xy = pair.Split(',');
					if (xy.Length != 2)
					{
						throw new XmlObjectsException(DalroVik.Properties.Resources.error_XmlTextOrigin, XmlObjectsError.XmlValueInvalid);
					}
					ret.Add(new Point(rect.Left + double.Parse(xy[0]), rect.Top + double.Parse(xy[1])));
				}
			}
			else
			{
				// Every "x,y" pair is taken whatever separates the pairs, and surrounding text is
				// skipped. A match such as "1.2.3" still reaches double.Parse and throws.
				foreach (Match m in Regex.Matches(src, @"(-?[0-9.]+)\s*,\s*(-?[0-9.]+)"))
				{
					ret.Add(new Point(rect.Left + double.Parse(m.Groups[1].Value), rect.Top + double.Parse(m.Groups[2].Value)));
				}
			}
			return ret;
		}

		// 線の終点に矢じりを描く
		internal static void DrawArrowHead(Graphics g, Color color, float penWidth, PointF from, PointF to)
		{
			float dx = to.X - from.X, dy = to.Y - from.Y;
			float len = (float)Math.Sqrt(dx * dx + dy * dy);
			// A zero-length segment has no direction and gets no head.
			if (len == 0)
			{
				return;
			}
			dx /= len;
			dy /= len;
			// Head length is four pen widths, never under 8 px.
			float head = Math.Max(penWidth * 4, 8f);
			// b is the centre of the head's base, one head length back from the tip. The base
			// corners sit head/2 to either side, so the base is as wide as the head is long. With
			// penWidth 1 the head is 8 px long and 8 px wide, and its point lies 1 px past the
			// line end to cover the cap.
			PointF b = new PointF(to.X - dx * head, to.Y - dy * head);
			PointF[] tri = {
				new PointF(to.X + dx * penWidth, to.Y + dy * penWidth),
				new PointF(b.X - dy * head / 2, b.Y + dx * head / 2),
				new PointF(b.X + dy * head / 2, b.Y - dx * head / 2) };
			using (SolidBrush br = new SolidBrush(color))
			{
				g.FillPolygon(br, tri);
			}
		}

		internal static Font MakeFont(int font, double size, double scale)
		{
			FontFamily family;
			switch (font)
			{
				// 1 selects serif and 3 monospace; every other value uses the default control font
				// family. Size is in pixels, at least 1.
				case 1: family = FontFamily.GenericSerif; break;
				case 3: family = FontFamily.GenericMonospace; break;
				default: family = System.Windows.Forms.Control.DefaultFont.FontFamily; break;
			}
			return new Font(family, (float)Math.Max(size * scale, 1.0), GraphicsUnit.Pixel);
		}
	}

	/// <summary>直線(折れ線)</summary>
	public class Line : Vector
	{
		public Color LineColor = Color.Red;
		public double Width = 1.0;
		public int StartLineCap;
		public int EndLineCap;
		public int Reverse;
		public List<Point> Points = new List<Point>();

		public Line(Page page) : base(page)
		{
		}

		public void AddPointString(Rect rect, string src)
		{
			Points.AddRange(ParsePoints(rect, src, true));
		}

		internal PointF[] CanvasPoints(double scale)
		{
			return Points.ConvertAll(p => ToCanvas(p, scale)).ToArray();
		}

		internal override RectangleF Draw(Graphics g, double scale)
		{
			PointF[] pts = CanvasPoints(scale);
			// Fewer than two points draws nothing but still returns their bounds, which are empty
			// when there are no points.
			if (pts.Length < 2)
			{
				return Bounds(pts, 0);
			}
			using (Pen pen = MakePen(LineColor, Width, scale))
			{
				// Only Butt gives a flat cap. Arrow and every other value get a round cap, with
				// the arrow head drawn on top.
				pen.StartCap = StartLineCap == TccLineCap.Butt ? LineCap.Flat : LineCap.Round;
				pen.EndCap = EndLineCap == TccLineCap.Butt ? LineCap.Flat : LineCap.Round;
				pen.LineJoin = LineJoin.Round;
				g.DrawLines(pen, pts);
				if (StartLineCap == TccLineCap.Arrow)
				{
					// Direction runs from the second point to the first, so the start head points
					// outward.
					DrawArrowHead(g, LineColor, pen.Width, pts[1], pts[0]);
				}
				if (EndLineCap == TccLineCap.Arrow)
				{
					DrawArrowHead(g, LineColor, pen.Width, pts[pts.Length - 2], pts[pts.Length - 1]);
				}
				return Bounds(pts, 0);
			}
		}
	}

	/// <summary>曲線</summary>
	public class Curve : Line
	{
		public Curve(Page page) : base(page)
		{
		}

		internal override RectangleF Draw(Graphics g, double scale)
		{
			PointF[] pts = CanvasPoints(scale);
			if (pts.Length >= 2)
			{
				using (Pen pen = MakePen(LineColor, Width, scale))
				{
					// Curves always use round caps and joins; StartLineCap and EndLineCap are not
					// read here.
					pen.StartCap = LineCap.Round;
					pen.EndCap = LineCap.Round;
					pen.LineJoin = LineJoin.Round;
					g.DrawCurve(pen, pts);
				}
			}
			return Bounds(pts, 0);
		}
	}

	/// <summary>塗りつぶした多角形(ピン、吹き出しの外形)</summary>
	public class FillLine : Line
	{
		public FillLine(Page page) : base(page)
		{
		}

		internal override RectangleF Draw(Graphics g, double scale)
		{
			PointF[] pts = CanvasPoints(scale);
			if (pts.Length >= 3)
			{
				using (SolidBrush br = new SolidBrush(LineColor))
				{
					// In Alternate mode, overlapping areas of a self-crossing outline switch
					// between filled and empty.
					g.FillPolygon(br, pts, FillMode.Alternate);
				}
			}
			return Bounds(pts, 0);
		}
	}

	/// <summary>塗りつぶした閉曲線</summary>
	public class FillCurve : Line
	{
		public FillCurve(Page page) : base(page)
		{
		}

		internal override RectangleF Draw(Graphics g, double scale)
		{
			PointF[] pts = CanvasPoints(scale);
			if (pts.Length >= 3)
			{
				using (SolidBrush br = new SolidBrush(LineColor))
				{
					g.FillClosedCurve(br, pts, FillMode.Alternate);
				}
			}
			return Bounds(pts, 0);
		}
	}

	/// <summary>文字。Origin は文字列の左下</summary>
	public class Text : Vector
	{
		public int Font;
		public int Border;
		public int position;
		public Color TextColor = Color.Red;
		public double Size = 10.0;
		public Point Origin = new Point();
		public string Value = "";

		public Text(Page page) : base(page)
		{
		}

		internal override RectangleF Draw(Graphics g, double scale)
		{
			using (Font font = MakeFont(Font, Size, scale))
			using (SolidBrush br = new SolidBrush(TextColor))
			{
				SizeF sz = g.MeasureString(Value, font);
				PointF o = ToCanvas(Origin, scale);
				// Origin is the bottom-left corner, so the text box extends upward by the measured
				// height.
				RectangleF r = new RectangleF(o.X, o.Y - sz.Height, sz.Width, sz.Height);
				g.DrawString(Value, font, br, r.Location);
				if (Border == 1)
				{
					// The border is 1 px wide whatever the scale.
					using (Pen pen = new Pen(TextColor, 1f))
					{
						g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
					}
				}
				return r;
			}
		}
	}

	/// <summary>引出線付きの囲み文字</summary>
	public class Shape : Vector
	{
		public Point Origin = new Point();
		// 基準点からの引出線の先(相対)
		public Point Leader = new Point();
		public Size Box = new Size();
		public int Arrow;
		public int ShapeNo;
		public int Font;
		public Color TextColor = Color.Red;
		public Color Fillcolor = Color.Transparent;
		public Color LineColor = Color.Red;
		public double Size = 10.0;
		public double LineWidth = 1.0;
		public string Value = "";

		public Shape(Page page) : base(page)
		{
		}

		internal override RectangleF Draw(Graphics g, double scale)
		{
			PointF o = ToCanvas(Origin, scale);
			RectangleF box = new RectangleF(o.X, o.Y, (float)(Box.X * scale), (float)(Box.Y * scale));
			RectangleF bounds = box;
			using (Pen pen = MakePen(LineColor, LineWidth, scale))
			{
				if (Leader.X != 0 || Leader.Y != 0)
				{
					PointF center = new PointF(box.X + box.Width / 2, box.Y + box.Height / 2);
					PointF tip = new PointF(o.X + (float)(Leader.X * scale), o.Y + (float)(Leader.Y * scale));
					// The leader runs from the box centre to Origin plus Leader. It is drawn
					// before the fill, so the part inside the box is covered.
					g.DrawLine(pen, center, tip);
					if (Arrow != 0)
					{
						DrawArrowHead(g, LineColor, pen.Width, center, tip);
					}
					bounds = RectangleF.Union(bounds, Bounds(new PointF[] { tip }, 0));
				}
				using (SolidBrush fill = new SolidBrush(Fillcolor))
				{
					g.FillRectangle(fill, box);
				}
				if (ShapeNo != 0)
				{
					g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
				}
			}
			using (Font font = MakeFont(Font, Size, scale))
			using (SolidBrush br = new SolidBrush(TextColor))
			{
				// Text wraps inside the box.
				g.DrawString(Value, font, br, box);
			}
			return bounds;
		}
	}

	/// <summary>ベジェ曲線</summary>
	public class Bezier : Vector
	{
		public Color LineColor = Color.Red;
		public double Width = 1.0;
		public int LineCapType;
		public int LineJoinType;
		public List<Point> Points = new List<Point>();

		public Bezier(Page page) : base(page)
		{
		}

		public void AddPointString(Rect rect, string src)
		{
			Points.AddRange(ParsePoints(rect, src, false));
		}

		internal override RectangleF Draw(Graphics g, double scale)
		{
			PointF[] pts = Points.ConvertAll(p => ToCanvas(p, scale)).ToArray();
			if (pts.Length >= 2)
			{
				using (Pen pen = MakePen(LineColor, Width, scale))
				{
					pen.StartCap = pen.EndCap = LineCapType == TccLineCap.Butt ? LineCap.Flat : LineCap.Round;
					pen.LineJoin = LineJoinType == TccLineJoin.Butt ? LineJoin.Bevel : LineJoin.Round;
					// DrawBeziers needs 3n+1 points (4, 7, 10…). Any other count of two or more is
					// drawn as a polyline instead; for example, 5 points give four straight
					// segments.
					if (pts.Length >= 4 && (pts.Length - 1) % 3 == 0)
					{
						g.DrawBeziers(pen, pts);
					}
					else
					{
						g.DrawLines(pen, pts);
					}
				}
			}
			return Bounds(pts, 0);
		}
	}

	/// <summary>矩形・楕円</summary>
	public class Box : Vector
	{
		public Point Origin = new Point();
		public double BoxWidth;
		public double BoxHeight;
		public double Width = 1.0;
		public Color Color = Color.Red;
		// 0:矩形 1:楕円
		public int Shape;
		// 1:塗りつぶす
		public int Fill;

		public Box(Page page) : base(page)
		{
		}

		internal override RectangleF Draw(Graphics g, double scale)
		{
			PointF o = ToCanvas(Origin, scale);
			RectangleF r = new RectangleF(o.X, o.Y, (float)(BoxWidth * scale), (float)(BoxHeight * scale));
			// Filled shapes get no outline, and Width is used only for the outline.
			if (Fill == 1)
			{
				using (SolidBrush br = new SolidBrush(Color))
				{
					if (Shape == 1) g.FillEllipse(br, r); else g.FillRectangle(br, r);
				}
			}
			else
			{
				using (Pen pen = MakePen(Color, Width, scale))
				{
					if (Shape == 1) g.DrawEllipse(pen, r); else g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
				}
			}
			return r;
		}
	}

	/// <summary>
	/// 添付(写真・吹き出しのテキスト)。拡張子 .jpg/.nil は写真ピン、.txt は吹き出し
	/// </summary>
	public class PhotoImage : Vector
	{
		// ブロック内の写真の番号(1から)
		public int Number;
		public Rect PhotoRect;
		public string Title = "";
		public string FileName = "";
		public string Time = "";
		public string Author = "";
		public string Sequence = "";
		// "SI":全天球画像 "BB":黒板画像
		public string Extension = "";
		public string PdfName;
		public string PhtoName;
		public string JpegFullPath;
		public string photoPasteDir;
		public string Comment;
		public List<string> LineComment = new List<string>();
		public List<string> CommentTitle = new List<string>();
		// 写真上の描画
		public List<Block> BlockList = new List<Block>();
		// 貼り付け表示用に読み込んだ写真
		public Image image;

		public PhotoImage(Page page) : base(page)
		{
		}

		/// <summary>ピン番号(ブロックの文字)</summary>
		public string GetFlagNo()
		{
			if (ParentBlock != null)
			{
				foreach (Vector v in ParentBlock.Vectors)
				{
					if (v is Text)
					{
						return (v as Text).Value;
					}
				}
			}
			return "";
		}

		public int GetPhotoNo()
		{
			return Number;
		}

		/// <summary>ピン(吹き出し)の色</summary>
		public Color GetPinColor()
		{
			if (ParentBlock != null)
			{
				foreach (Vector v in ParentBlock.Vectors)
				{
					// is Line also matches Curve, FillLine and FillCurve. The first such item
					// wins, then the first Text, then red.
					if (v is Line)
					{
						return (v as Line).LineColor;
					}
				}
				foreach (Vector v in ParentBlock.Vectors)
				{
					if (v is Text)
					{
						return (v as Text).TextColor;
					}
				}
			}
			return Color.Red;
		}

		/// <summary>
		/// サーバ上・ダウンロード先でのファイル名。拡張属性があれば "名前_拡張属性.拡張子"
		/// </summary>
		public string GetExtensionFileName()
		{
			if (string.IsNullOrEmpty(Extension))
			{
				return FileName;
			}
			// For FileName "a.jpg" and Extension "SI" this gives "a_SI.jpg".
			return Path.GetFileNameWithoutExtension(FileName) + "_" + Extension + Path.GetExtension(FileName);
		}

		internal override RectangleF Draw(Graphics g, double scale)
		{
			// Only the block's first photo (Number 1 or less) draws the frame, so a block holding
			// several photos draws it once.
			if (ParentBlock == null || !ParentBlock.IsPhotoRect || Number > 1)
			{
				return RectangleF.Empty;
			}
			Rect pr = ParentBlock.PhotoRect;
			RectangleF r = new RectangleF((float)(pr.Left * scale), (float)(pr.Top * scale), (float)(pr.Width * scale), (float)(pr.Height * scale));
			using (Pen pen = MakePen(ParentBlock.LeadLineColor, ParentBlock.LeadLineWidth, scale))
			{
				if (ParentBlock.LeadLinePoints.Count >= 2)
				{
					g.DrawLines(pen, ParentBlock.LeadLinePoints.ConvertAll(p => ToCanvas(p, scale)).ToArray());
				}
				if (image == null)
				{
					// The pasted copy under photoPasteDir, named with the extension tag, is tried
					// first. JpegFullPath is the fallback.
					string path = Path.Combine(photoPasteDir ?? "", GetExtensionFileName());
					if (!File.Exists(path))
					{
						path = JpegFullPath;
					}
					if (path != null && File.Exists(path))
					{
						try
						{
							using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
							using (Image src = Image.FromStream(fs))
							{
								// Image.FromStream needs its stream for the image's whole
								// lifetime, so the picture is copied into a new Bitmap before the
								// stream closes.
								image = new Bitmap(src);
							}
						}
						catch
						{
							// A failed load leaves image null, so the next Draw tries the file
							// again.
							image = null;
						}
					}
				}
				if (image != null)
				{
					g.DrawImage(image, r);
				}
				// The frame is drawn after the image so it stays visible on top.
				g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
			}
			return r;
		}
	}
}
