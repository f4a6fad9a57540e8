using System;

namespace CloudClass
{
	/// <summary>
	/// Process-wide settings in static mutable fields, so an assignment anywhere is seen by every
	/// later reader.
	/// </summary>
	public static class IniSettings {
		/// <summary>
		/// The integer switches all start at 0.
		/// </summary>
		public static Int32 UseLog = 0;
		/// <summary>
		/// Starts empty rather than null, so string calls on it do not throw before it is set.
		/// </summary>
		public static String LogPath = "";
		public static Int32 UseDownload = 0;
		public static Int32 UseDragDropMove = 0;
		public static Int32 AllPhotoDownload = 0;
	}

	#region 同期対象
	/// <summary>
	/// 同期対象
	/// </summary>
	public class SyncupdateFolder {
		// フォルダ状態
		public SyncFileState FolderState;
		// フォルダID
		public string FolderID = "";

		/// <summary>
		/// フォルダのサーバーパス
		/// </summary>
		public string FolderPath = "";
	}

	/// <summary>
	/// ローカルに対応するサーバーファイルがないファイル情報
	/// </summary>
	public class nonefile {
		// ファイル状態
		public ListViewFileState FileState;

		/// <summary>
		/// ローカルファイルのパス
		/// </summary>
		public string treeFilePath = "";

		/// <summary>
		/// ローカルファイルの元のパス
		/// </summary>
		public string ExistsFilePath = "";

		/// <summary>
		/// アップロード後のローカルファイルのパス
		/// </summary>
		public string UpFilePath = "";
		/// <summary>
		/// リモートファイルパス
		/// </summary>
		public string ServerSideName = "";
	}

	/// <summary>
	/// サーバー上の待機中ファイル情報
	/// </summary>
	public class waitfile {

		/// <summary>
		/// 生データ
		/// </summary>
		public Boolean IsRawData { get; set; }

		/// <summary>
		/// フォルダID
		/// </summary>
		public string FolID = "";

		/// <summary>
		/// ファイルID
		/// </summary>
		public string FilID = "";

		/// <summary>
		/// ローカルファイルパス
		/// </summary>
		public string treeFilePath = "";

		/// <summary>
		/// ローカルファイルの重複ファイルパス
		/// </summary>
		public string ExistsFilePath = "";

		/// <summary>
		/// ファイルステータス
		/// </summary>
		public string staus = "0";

		/// <summary>
		/// アップロードID
		/// </summary>
		public int uploadid = -1;

		/// <summary>
		/// リモートファイルパス
		/// </summary>
		public string ServerSideName = "";
	}

	/// <summary>
	/// ローカルフォルダのタグ情報
	/// </summary>
	public class localfile {
		// ファイル状態
		public ListViewFileState FileState;

		/// <summary>
		/// 生データ
		/// </summary>
		public Boolean IsRawData { get; set; }

		/// <summary>
		/// ファイルID
		/// </summary>
		public string FileID = "";

		/// <summary>
		///フォルダID
		/// </summary>
		public string FolderID = "";

		/// <summary>
		/// ローカルファイルパス
		/// </summary>
		public string LocalFilePath = "";
		/// <summary>
		/// リモートファイルパス
		/// </summary>
		public string ServerSideName = "";

	}
	#endregion
}
