using System.Collections.Generic;
using System.Xml.Serialization;


namespace DalroVik.fol_main
{
	/// <summary>
	/// AlravioCloud拡張に渡す登録情報ファイル
	/// </summary>

	[XmlRoot("tcRegist")]
	public	class	TcRegistRegistEndInfo
	{
		/// <summary>
		/// ファイル情報
		/// </summary>

		[XmlElement("file")]
		public	List<FileModel>		Files
		{
			// With XmlElement on a list, each FileModel is written as a "file" element directly
			// under the root, with no wrapping element around the list.
			get;
			set;
		}

		/// <summary>
		/// Serialized as a file element that carries projectId and folderId as attributes and the
		/// path as its text.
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
	/// 登録リジューム(ファイル情報)
	/// </summary>

	[XmlRoot("tcRegistResumeData")]
	public class	TcRegistResumeData
	{
		/// <summary>
		/// ユーザID
		/// </summary>

		[XmlElement("userId")]
		public string UserId
		{
			// Each property becomes a child element of tcRegistResumeData; XmlSerializer leaves
			// out a property whose string is null.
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
		/// フォルダID
		/// </summary>

		[XmlElement("folderId")]
		public string FolderId
		{
			get;
			set;
		}

		/// <summary>
		/// 親ウインドウスタイル
		/// </summary>

		[XmlElement("winParent")]
		public string WinParent
		{
			get;
			set;
		}

		/// <summary>
		/// 保存先ウインドウスタイル
		/// </summary>

		[XmlElement("winFolder")]
		public string WinFolder
		{
			get;
			set;
		}

		/// <summary>
		/// 登録ファイルウインドウスタイル
		/// </summary>

		[XmlElement("winFile")]
		public string WinFile
		{
			get;
			set;
		}
	}
}
