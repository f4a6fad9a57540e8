using System.Collections.Generic;
using System.Drawing;

namespace BelvoZo
{
	/// <summary>
	/// 書類xmlの &lt;block&gt; 1つ分。座標はXML座標(ポイント)の絶対値で持つ
	/// </summary>
	public class Block
	{
		// ページ内で読込時に振られる番号(ファイルには保存されない)
		public int Id;
		public Rect BlockRect = new Rect();
		// photoRect属性がある場合の写真の矩形
		public Rect PhotoRect = null;
		/// <summary>
		/// Page.DrawBlocks reads PhotoRect instead of BlockRect when this is true, so PhotoRect
		/// must be set whenever it is.
		/// </summary>
		public bool IsPhotoRect;
		public string Time = "";
		public string Author = "";
		public string Layer = "";
		/// <summary>
		/// When not empty, Page filters match by this ID and ignore Author and Layer.
		/// </summary>
		public string LayerID = "";
		// ピンの方向(ラジアン文字列)、"-1"は回転なし
		public string Direction = "-1";
		public bool IsSharedLayer;
		public Point RotationOrigin = null;
		public int PhotoPaste;
		public int StampFlg;
		public int CustomStampFlg;
		// ブロック内の写真の数
		public int PhotoOfPin;
		public List<Point> LeadLinePoints = new List<Point>();
		public Color LeadLineColor = Color.Red;
		public double LeadLineWidth = 1.0;
		public bool HasPhoto;
		public bool HasBalloon;
		/// <summary>
		/// Drawn in list order. Only the first PhotoImage here decides the attachment filter in
		/// Page.IsShowAdd.
		/// </summary>
		public List<Vector> Vectors = new List<Vector>();
	}

	/// <summary>
	/// 写真・吹き出し・ピンの当たり判定情報(矩形はキャンバス座標)
	/// </summary>
	public class PhotoInfo
	{
		public int BlockId;
		/// <summary>
		/// One key per attachment drawn in the block, mapped to its Number; a repeated image
		/// overwrites its entry.
		/// </summary>
		public Dictionary<PhotoImage, int> PhotoImageList = new Dictionary<PhotoImage, int>();
		public Rectangle PhotoRect;
	}

	/// <summary>
	/// 文字の当たり判定情報(矩形はキャンバス座標)
	/// </summary>
	public class MojiInfo
	{
		public int BlockId;
		public string author;
		public string moji;
		// XMLの文字サイズ
		public string size;
		public Color textColor;
		public int stampFlg;
		public int customStampFlg;
		public Rectangle MojiRect;
	}

	/// <summary>
	/// 線の当たり判定情報(lineRect, width, linePoint はキャンバス座標、setWidth はXMLの線幅)
	/// </summary>
	public class LineInfo
	{
		public int blockId;
		public string author;
		public LineInfoEnum lineKind;
		public Rectangle lineRect;
		public double width;
		public double setWidth;
		public Color lineColor;
		public int stampFlg;
		public int customStampFlg;
		public List<PointF> linePoint = new List<PointF>();
	}

	/// <summary>
	/// 図形の当たり判定情報(lineRect, linePoint はキャンバス座標、width はXMLの線幅)
	/// </summary>
	public class ShapeInfo
	{
		public int blockId;
		public string author;
		public ShapeInfoEnum shapeKind;
		public Rectangle lineRect;
		public double width;
		public Color lineColor;
		public int stampFlg;
		public int customStampFlg;
		public List<PointF> linePoint = new List<PointF>();
	}
}
