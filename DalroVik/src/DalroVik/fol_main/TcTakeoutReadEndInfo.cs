using System.Collections.Generic;
using System.Xml.Serialization;


namespace DalroVik.fol_main
{
	/// <summary>
	/// TerioCloud取り出し済みファイルの一覧（取り出し再開用）
	/// </summary>

	[XmlRoot("tcTakeout")]
	public	class	TcTakeoutReadEndInfo
	{
		/// <summary>
		/// ファイル情報
		/// </summary>

		[XmlElement("file")]
		public	List<FileModel>		Files
		{
			get;
			set;
		}

		/// <summary>
		/// 取り出したファイル1件。値はすべて暗号化して保存する。
		/// </summary>
		public class FileModel
		{
			/// <summary>
			/// プロジェクトID
			/// </summary>

			[XmlAttribute("projectId")]
			public string ProjectId
			{
				get;
				set;
			}

			/// <summary>
			/// フォルダID
			/// </summary>

			[XmlAttribute("folderId")]
			public string FolderId
			{
				get;
				set;
			}

			/// <summary>
			/// ファイルID
			/// </summary>

			[XmlAttribute("fileId")]
			public string FileId
			{
				get;
				set;
			}

			/// <summary>
			/// 写真件数
			/// </summary>

			[XmlAttribute("photoCount")]
			public string PhotoCount
			{
				get;
				set;
			}

			/// <summary>
			/// ファイルパス
			/// </summary>

			[XmlText()]
			public string FullPath
			{
				get;
				set;
			}
		}
	}


	/// <summary>
	/// 取り出しリジューム(ファイル情報)
	/// </summary>

	[XmlRoot("tcTakeoutResumeData")]
	public class	TcTakeoutResumeData
	{
		/// <summary>
		/// ユーザID
		/// </summary>

		[XmlElement("userId")]
		public string UserId
		{
			get;
			set;
		}

		/// <summary>
		/// プロジェクトID
		/// </summary>

		[XmlElement("projectId")]
		public string ProjectId
		{
			get;
			set;
		}

		/// <summary>
		/// フォルダID（カンマ区切り）
		/// </summary>

		[XmlElement("folderId")]
		public string FolderId
		{
			get;
			set;
		}

		/// <summary>
		/// ファイルID（カンマ区切り）
		/// </summary>

		[XmlElement("fileId")]
		public string FileId
		{
			get;
			set;
		}

		/// <summary>
		/// 保存先フォルダ
		/// </summary>

		[XmlElement("winFolder")]
		public string WinFolder
		{
			get;
			set;
		}

		/// <summary>
		/// レイヤー出力（"true"/"false"）
		/// </summary>

		[XmlElement("layeringEnable")]
		public string LayeringEnable
		{
			get;
			set;
		}

		/// <summary>
		/// メインシート出力（"true"/"false"）
		/// </summary>

		[XmlElement("mainSheetEnable")]
		public string MainSheetEnable
		{
			get;
			set;
		}

		/// <summary>
		/// 共有シート出力（"true"/"false"）
		/// </summary>

		[XmlElement("sharedSheetEnable")]
		public string SharedSheetEnable
		{
			get;
			set;
		}

		/// <summary>
		/// 個人シート出力（"true"/"false"）
		/// </summary>

		[XmlElement("personalSheetEnable")]
		public string PersonalSheetEnable
		{
			get;
			set;
		}
	}
}
