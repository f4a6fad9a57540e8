/*
 * Defines a per-file record for a list view, column-name constants and factory methods that return
 * empty DataTables whose columns are named by those constants. DT_ComboPro builds a two-column
 * table from FN_ComboPro, and DT_LViewFile builds a twelve-column table from FN_LViewFile. Every
 * column is typed string, so values such as sizes and dates must be turned into text before rows
 * are added.
 */
using System.Data;
using System.Web;
using DocumentFormat.OpenXml;


class Class_cls
{
	public struct Val_LViewFile
	{
		/// <summary>
		/// IsRawData is an auto-property while the other members are public fields; because this is
		/// a struct, changing a copy leaves the original unchanged.
		/// </summary>
		public bool IsRawData {
			get;
			set;
		}

		public int ECode;
		public string FoldeID;
		public string FileId;
		public string Base;
		public string Annot;
		public string FExt;
		public string VR;
		public string LstClass;
		public string OrgFileNM;
		public string DispFileNM;
		public string FSiz;
		/// <summary>
		/// FileSize holds the size as a number next to the text FSiz, but the filesize column of
		/// the list-view table is string-typed.
		/// </summary>
		public long FileSize;
		public string FDate;
		public string FState;
		/// <summary>
		/// ListView上で取り扱う為の常通概念テーブル未登録の独自のステータスは、CloudClass.ListViewFileState で定義される事になりました
		/// </summary>
		public CloudClass.ListViewFileState FState_flg;
		public string FolderPath;
		public string FilePath;
	}

	public struct FN_ComboPro
	{
		public const string ProId = "proid";
		public const string ProNM = "pronm";
	}
	public struct FN_LViewFile
	{
		public const string FileId = "fileid";
		public const string LstClass = "listclass";
		public const string FileNM = "filename";
		public const string FileVer = "filever";
		public const string FileRev = "filerev";
		public const string FoldeID = "folderid";
		public const string FoldeNM = "foldername";
		public const string FileSiz = "filesize";
		public const string FileDate = "filedate";
		public const string FileState = "filestate";
		public const string FolderPath = "folderpath";
		public const string FilePath = "filepath";
	}

	public static DataTable DT_ComboPro()
	{
		// Each call returns a new table with no rows, so two callers never share rows through it.
		var DT_ComPro = new DataTable{
			Columns = {
				{ FN_ComboPro.ProId , typeof(string) },
				{ FN_ComboPro.ProNM , typeof(string) }
			}
		};
		return DT_ComPro;
	}

	public static DataTable DT_LViewFile()
	{
		var DT_LViFile = new DataTable{
			Columns = {
				{ FN_LViewFile.FileId, typeof(string) },
				{ FN_LViewFile.LstClass, typeof(string) },
				{ FN_LViewFile.FileNM, typeof(string) },
				{ FN_LViewFile.FileVer, typeof(string) },
				{ FN_LViewFile.FileRev, typeof(string) },
				{ FN_LViewFile.FoldeID, typeof(string) },
				{ FN_LViewFile.FoldeNM, typeof(string) },
				{ FN_LViewFile.FileSiz, typeof(string) },
				{ FN_LViewFile.FileDate, typeof(string) },
				{ FN_LViewFile.FileState, typeof(string) },
				{ FN_LViewFile.FolderPath, typeof(string) },
				{ FN_LViewFile.FilePath, typeof(string) }
			}
		};
		return DT_LViFile;
	}

}
