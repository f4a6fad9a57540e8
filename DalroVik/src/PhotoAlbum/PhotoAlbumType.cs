using DocumentFormat.OpenXml.Presentation;

namespace PhotoAlbum
{
	/// <summary>
	/// 工事写真の種類
	/// </summary>
	public enum PhotoAlbumType
	{
		Color2x2,		// カラー写真帳 2x2
		Color2x3,		// カラー写真帳 2x3
		Monochrome2x3,	// 白黒写真帳 2x3
		/// <summary>
		/// Layout follows the template's keywords and not a fixed grid.
		/// </summary>
		Custom,			// 汎用（エクセルのフォーマットに準拠させる）
		Nomal			// 標準（固定レイアウト）
	}
}
