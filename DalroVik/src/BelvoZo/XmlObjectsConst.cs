/*
 * Sets the vocabulary for reading and writing vector annotation XML. XmlKey holds element and
 * attribute names. Other parts hold negative error codes, enums for open mode and for vector, line
 * and shape kinds, integer codes for line caps, line joins and text positions, and the upper
 * limits and defaults for each styling value. Every member is a const or an enum member, so C#
 * compiles the values into each place that reads them, and nothing here holds state or runs.
 * Classes with no access modifier are internal, so only this assembly can name them. XML names are
 * case-sensitive, so each tag string must match exactly.
 */
namespace BelvoZo
{
    /// <summary>
    /// テリオクラウドXMLオブジェクト　定数クラス
    /// </summary>
    static class XmlKey
    {
        #region XMLタグ定義
        /// <summary>簡易マーク</summary>
        public const string Mark = "mark";
        /// <summary>ページ</summary>
        public const string Page = "page";
        /// <summary>ブロック</summary>
        public const string Block = "block";
        /// <summary>シール</summary>
        public const string Seal = "seal";
        /// <summary>線</summary>
        public const string Line = "line";
        /// <summary>テキスト</summary>
        public const string Text = "text";
        /// <summary>図形</summary>
        public const string Shape = "shape";
        /// <summary>曲線</summary>
        public const string Curve = "curve";
        /// <summary>番号</summary>
        public const string No = "no";
        /// <summary>長方形</summary>
        public const string Rect = "rect";
        /// <summary>時刻</summary>
        public const string Time = "time";
        /// <summary>色</summary>
        public const string Color = "color";
        /// <summary>線幅</summary>
        public const string Width = "width";
        /// <summary>座標</summary>
        public const string Origin = "origin";
        /// <summary>フォント</summary>
        public const string Font = "font";
        /// <summary>サイズ</summary>
        public const string Size = "size";
        /// <summary>リーダー</summary>
        public const string Leader = "leader";
        /// <summary>矢印</summary>
        public const string Arrow = "arrow";
        /// <summary>塗りつぶしの色</summary>
        public const string FillColor = "fillColor";
        /// <summary>テキストの方向</summary>
        public const string Direction = "direction";
        /// <summary>付加情報</summary>
        public const string Box = "box";
        /// <summary>リーダー色</summary>
        public const string LineColor = "lineColor";
        /// <summary>リーダー線幅</summary>
        public const string LineWidth = "lineWidth";
        /// <summary>画像ベクトル</summary>
        public const string PhotoImage = "photoImage";
        /// <summary>被覆線</summary>
        public const string FillLine = "fillLine";
        /// <summary>被覆曲線</summary>
        public const string FillCurve = "fillCurve";
        /// <summary>線始端キャップ</summary>
        public const string StartLineCap = "startLineCap";
        /// <summary>線終端キャップ</summary>
        public const string EndLineCap = "endLineCap";
        /// <summary>反転</summary>
        public const string Reverse = "reverse";
        /// <summary>枠</summary>
        public const string Border = "border";
        /// <summary>線端様式</summary>
        public const string LineCap = "lineCap";
        /// <summary>線結合様式</summary>
        public const string LineJoint = "lineJoint";
        /// <summary>塗りつぶし</summary>
        public const string Fill = "fill";
        /// <summary>ベジェ曲線</summary>
        public const string Bezier = "bezier";
        /// <summary>作者名</summary>
        public const string Author = "author";
        /// <summary>貼り付け書式</summary>
        public const string PhotoPaste = "photoPaste";
        /// <summary>外接矩形</summary>
        public const string PhotoRect = "photoRect";
        /// <summary>位置</summary>
        public const string Layer = "layer";
        /// <summary>位置情報付写真管理</summary>
        public const string Position = "position";
        /// <summary>位置情報付写真管理</summary>
        public const string Radian = "radian";
        /// <summary>位置情報付写真管理</summary>
        public const string PinTipPoint = "pinTipPoint";
        /// <summary>写真ID</summary>
        public const string Id = "id";
        /// <summary>写真名</summary>
        public const string Name = "name";
        /// <summary>レイヤーID</summary>
        public const string LayerId = "layerID";
        /// <summary>印影フラグ</summary>
        public const string StampFlg = "stampFlg";
        /// <summary>印影フラグ</summary>
        public const string CustomStampFlg = "customStampFlg";

        #endregion XMLタグ定義
    }

    #region enum定義
    /// <summary>
    /// XMLデータ読み込みで使用するエラーコードです。
    /// </summary>
    static class XmlObjectsError
    {
        /// <summary>ファイルが無い</summary>
        public const int FileDoseNotExists = -100;
        /// <summary>XMLパス値無効</summary>
        public const int XmlValueInvalid = -101;
    }
    /// <summary>
    /// 開閉モード enum
    /// </summary>
    public enum OpenMode
    {
        /// <summary>読み込み</summary>
        Read = 0,
        /// <summary>書き込み</summary>
        Write = 1,
        /// <summary>サーバ上の書類の閲覧(ファイルが必要)</summary>
        Server_Browsing = 2
    }

    /// <summary>
    /// Kinds of vector object. Each member after Seal takes the previous value plus one, so Seal is
    /// 0 and Box is 10. Inserting or reordering members shifts the number of every later kind.
    /// </summary>
    internal enum VectorType
    {
        /// <summary>
        /// The explicit 0 anchors the implicit numbering. Seal shares its name with the XmlKey.Seal
        /// tag.
        /// </summary>
        Seal = 0,
        /// <summary>
        /// Line is implicitly 1. Like most members here, it has a tag of the same name in XmlKey.
        /// </summary>
        Line,
        /// <summary>
        /// Text is 2 because it follows Line at 1.
        /// </summary>
        Text,
        /// <summary>
        /// Shape is 3.
        /// </summary>
        Shape,
        Curve,
        /// <summary>
        /// FillLine is 5 and FillCurve is 6, the filled forms placed right after Curve at 4.
        /// </summary>
        FillLine,
        FillCurve,
        /// <summary>
        /// PhotoImage is 7, and its tag string in XmlKey is photoImage.
        /// </summary>
        PhotoImage,
        /// <summary>
        /// Comment, value 8, is the one kind in this enum with no tag constant of the same name in
        /// XmlKey.
        /// </summary>
        Comment,
        /// <summary>
        /// Bezier is 9, and XmlKey.Bezier holds the bezier tag of the same name.
        /// </summary>
        Bezier,
        /// <summary>
        /// Box is the last member at 10, so valid values run from 0 through 10.
        /// </summary>
        Box,
    };

    /// <summary>
    /// LineType
    /// </summary>
    public enum LineInfoEnum
    {
        /// <summary>
        /// Pen is pinned to 0 and the members after it count up by one, ending with Arrow at 4.
        /// </summary>
        Pen = 0,
        Marker,
        Line,
        /// <summary>
        /// LineMarker is 3, one above Line at 2.
        /// </summary>
        LineMarker,
        /// <summary>
        /// Arrow, value 4, is the largest line kind.
        /// </summary>
        Arrow,
    }

    /// <summary>
    /// ShapeType
    /// </summary>
    public enum ShapeInfoEnum
    {
        /// <summary>
        /// Rectangle is pinned to 0, and the six members run from 0 to 5. Each filled variant sits
        /// three above its outline form: Ellipse is 1 and FillEllipse is 4.
        /// </summary>
        Rectangle = 0,
        Ellipse,
        Polygon,
        /// <summary>
        /// FillRectangle is 3, the first filled shape, so every value below 3 in this enum is an
        /// outline shape.
        /// </summary>
        FillRectangle,
        FillEllipse,
        /// <summary>
        /// FillPolygon is 5, three above Polygon at 2, and the highest value.
        /// </summary>
        FillPolygon,
    }
    #endregion


    /// <summary>テリオクラウド XML オブジェクトの LineCap の値を指定します。</summary>
    internal static class TccLineCap
    {
#pragma warning disable 21108
        /// <summary>端が丸くなります</summary>
        public const int Round = 0;
        /// <summary>端が直角です</summary>
        public const int Butt = 1;
        /// <summary>矢印</summary>
        public const int Arrow = 10;
#pragma warning restore 21108
    }

    /// <summary>テリオクラウド XML オブジェクトの LineJoin の値を指定します。</summary>
    internal static class TccLineJoin
    {
#pragma warning disable 21108
        /// <summary>線の結合部分は丸みを帯びます。</summary>
        public const int Round = 0;
        /// <summary>線の結合部分は丸みを帯びません。</summary>
        public const int Butt = 1;
#pragma warning restore 21108
    }

    /// <summary>
    /// テキスト座標
    /// </summary>
    internal static class TextPosition
    {
        /// <summary>通常</summary>
        public const int NORMAL = 0;
        /// <summary>日付</summary>
        public const int DATE = 1;
        /// <summary>ピン番号</summary>
        public const int PINNO = 10;
        /// <summary>表題</summary>
        public const int MARK = 20;
    };

    #region 値域定義
    /// <summary>
    /// 値域の最大値を定義します。
    /// </summary>
    static class Max
    {
        /// <summary>線幅最大値</summary>
        public const int LineWidth = 8;
        /// <summary>テキストサイズ最大値</summary>
        public const int TextSize = 8;
        /// <summary>色最大値</summary>
        public const int Color = 16;
        /// <summary>フォント最大値</summary>
        public const int Font = 4;
        /// <summary>矢印最大値</summary>
        public const int Arrow = 3;
        /// <summary>図形最大値</summary>
        public const int Shape = 2;
        /// <summary>線端様式の最大値</summary>
        public const int LineCap = 2;
        /// <summary>線結合様式の最大値</summary>
        public const int LineJoin = 2;
        /// <summary>最大</summary>
        public const int BoxShape = 2;
        /// <summary>最大</summary>
        public const int BoxFill = 2;
    }

    /// <summary>
    /// 値域のデフォルト値を定義します。
    /// </summary>
    static class DefaultValue
    {
        #region enum LineInfo(線情報)
        /// <summary>デフォルト値</summary>
        public const int LineColor = 1;

        /// <summary>デフォルト値</summary>
        public const int LineWidth = 1;

        /// <summary>デフォルト値</summary>
        public const int TextSize = 1;

        /// <summary>デフォルト値</summary>
        public const int TextColor = 1;

        /// <summary>デフォルト値</summary>
        public const int Font = 0;
        #endregion

        #region enum ShapeInfo(図形情報)
        /// <summary>デフォルト値</summary>
        public const int ShapeTextSize = 1;

        /// <summary>デフォルト値</summary>
        public const int ShapeTextColor = 1;

        /// <summary>デフォルト値</summary>
        public const int Shape = 1;

        /// <summary>デフォルト値</summary>
        public const int ShapeArrow = 0;

        /// <summary>デフォルト値</summary>
        public const int ShapeLineWidth = 1;

        /// <summary>デフォルト値</summary>
        public const int ShapeFillColor = 14;
        #endregion
        #region ShapeDirection(テキストの方向)

        /// <summary>デフォルト値</summary>
        public const int Direction = 1;
        #endregion

        #region LineCap(線端様式)

        /// <summary>デフォルト値</summary>
        public const int LineCap = 0;
        #endregion

        #region LinueJoin(線結合様式)

        /// <summary>デフォルト値</summary>
        public const int LineJoin = 0;
        #endregion

        #region BoxShape(枠形状)

        /// <summary>デフォルト値</summary>
        public const int BoxShape = 0;
        #endregion

        #region BoxFill(塗りつぶし)

        /// <summary>デフォルト値</summary>
        public const int BoxFill = 0;
        #endregion
    }
    #endregion
}
