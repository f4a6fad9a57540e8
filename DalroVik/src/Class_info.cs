/*
 * Builds local folder paths under the roaming application-data folder and the system temp folder,
 * creating some of them, and holds process-wide settings as constants, fixed-value methods and
 * mutable static flags. Most app-data paths start from TerioCloudFolder, which creates its folder
 * on every call. Temp paths start from GetTerioTempFolder, which also creates its in, out, Thumb
 * and Filter subfolders. Permitted extensions are split into per-format lists. The dwg, HPGL, JW,
 * Tfas and Rebro lists depend on EnableCadHpglOption, and PermitExtensionFull merges all the
 * lists.
 */
using System;
using System.IO;

internal class Class_info
{
	public static string TerioCloudFolder() {
		// Resolves to <app data>\TerioCloud\TerioCloudClient; CreateDirectory also creates the
		// intermediate TerioCloud folder, so every path built on this root has an existing parent.
		var terioCloudFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		terioCloudFolder = Path.Combine(terioCloudFolder, "TerioCloud");
		terioCloudFolder = Path.Combine(terioCloudFolder, "TerioCloudClient");
		if (!Directory.Exists (terioCloudFolder)) {
			Directory.CreateDirectory (terioCloudFolder);
		}
		return terioCloudFolder;
	}

	public static string TreioCloud_tmp()
	{
		var One =TerioCloudFolder ();
		// Joins with a literal backslash rather than Path.Combine; unlike the up, thum and account
		// folders, this subfolder is created here.
		One = One + "\\teriocloudclient_tmp";
		if (!Directory.Exists (One)) {
			Directory.CreateDirectory (One);
		}
		return One;
	}

	public static string fileSynchronism(string acountID)
	{
		var One = TerioCloudFolder ();
		// A null or empty account ID returns the bare root: "" gives ...\TerioCloudClient and "A1"
		// gives ...\TerioCloudClient\A1; the result is not created.
		if(!string.IsNullOrEmpty(acountID  )) 
		{
			One = One + "\\" +acountID;
		}
		return One;

	}

	public static string TreioCloud_up()
	{
		var One = TerioCloudFolder ();
		// The path is only built, not created, so callers must create teriocloudclient_up before
		// writing to it.
		One = Path.Combine (One, "teriocloudclient_up");
		return One;
	}

	public static string fileThumbnail_thum()
	{
		var One = TerioCloudFolder ();
		One = One + "\\thum";
		return One;

	}

	public static string fileThumbnail_out(string acountID, string projectID)
	{
		var One = fileThumbnail_thum();
		// Each null or empty segment is skipped, so ("A1", null) yields ...\thum\A1 and (null,
		// "P2") yields ...\thum\P2; no folder is created.
		if(!string.IsNullOrEmpty(acountID  )) 
		{
			One = One + "\\" +acountID;
		}
		if(!string.IsNullOrEmpty(projectID)) 
		{
			One = One + "\\" +projectID ;
		}

		return One;

	}

	public const string TempFolderName = "TerioGUI";
	// テリオ実行ファイルの格納ディレクトリ
	
	static public string xpdfDir = Path.GetDirectoryName (System.Reflection.Assembly.GetEntryAssembly ().Location) + @"\xpdf";
	
	// テリオ用 Tempフォルダ
	public static string GetTerioTempFolder() {
		// Every call re-checks and creates TerioGUI and its four subfolders, then returns only the
		// TerioGUI path; the getters below depend on this to find their subfolders in place.
		var path = Path.Combine(Path.GetTempPath(), TempFolderName);

		if (!System.IO.Directory.Exists(path)) {
			System.IO.Directory.CreateDirectory (path);
		}

		// inPath is reused for each subfolder in turn.
		var inPath = Path.Combine(path, "in");
		if (!System.IO.Directory.Exists(inPath)) {
			System.IO.Directory.CreateDirectory (inPath);
		}

		inPath = Path.Combine(path, "out");
		if (!System.IO.Directory.Exists(inPath)) {
			System.IO.Directory.CreateDirectory (inPath);
		}
		inPath = Path.Combine(path, "Thumb");
		if (!System.IO.Directory.Exists(inPath)) {
			System.IO.Directory.CreateDirectory (inPath);
		}
		inPath = Path.Combine (path, "Filter");
		if (!System.IO.Directory.Exists (inPath)) {
			System.IO.Directory.CreateDirectory (inPath);
		}

		return path;
	}

	public static string GetFilterTempPath() {
		// The trailing backslash lets callers append a file name directly.
		var path = Path.Combine(GetTerioTempFolder(), @"Filter\");
		return path;
	}
	
	public static string fileThumbnail_tmp()
	{
		return GetTerioTempFolder();
	}

	public static string previewThumbnail_out()
	{
		// Also ends in a backslash, pointing at the out subfolder created by GetTerioTempFolder.
		return Path.Combine (GetTerioTempFolder (), "out\\");
	}
	public static string previewThumbnail_tmp()
	{
		return GetTerioTempFolder();
	}

	public const int WarningRemainingPoint = 100;

	public static int previewThumbnail_maxwidth()
	{

		return 4096; 
	}
	public static bool list_DoubleClickFullviewer()
	{
		//リストビュー上のダブルクリックでプレビュー表示するか。
		return true;
	}

	/// <summary>
	/// These flags are mutable statics shared by the whole process, so a change made anywhere is
	/// seen by every reader.
	/// </summary>
	public static bool viewer_flg = false;
	public static bool make_thum = false;
	public static int syncMinute(){
		return 1;
	}

	public static bool AutoSync_FLG = true;
	public static bool cpype_off = false;
	public static bool dropFile_off = false;
    public static bool enterFile_off = false;
    public static bool dragEffect_off = true;
	public static bool view_allinfo = false;


	public static string[] PermitExtensionPDF ()
	{
		// Extensions are lowercase and carry no leading dot, so callers must strip the dot before
		// comparing.
		return new string[] { "pdf" };
	}

	public static string[] PermitExtensionTIF ()
	{
		return new string[] { "tif", "tiff" };
	}

	public static string[] PermitExtensionOFFICE ()
	{
		return new string[] { "xls", "xlsx", "doc", "docx", "ppt", "pptx" };
	}

	public static string[] PermitExtensionDWG ()
	{
		if (
			Class_fuc._WebApi.Domain.EnableCadHpglOption () 		
		)
		{
			return new string[] { "dwg", "dxf" };
		} else {
			return new string[] { };
		}
	}

	public static string[] PermitExtensionHPGL ()
	{
		if (
			Class_fuc._WebApi.Domain.EnableCadHpglOption () 		
		)
		{
			return new string[] { "hp", "hp2", "plt", "prn" };
		} else {
			return new string[] { };
		}
	}

	public static string[] PermitExtensionJW()
	{
		if (
			Class_fuc._WebApi.Domain.EnableCadHpglOption () 		
		)
		{
			return new string[] { "jww", "jwc" };
		} else {
			return new string[] { };
		}
	}

	// クライアント2.5であらたに変換対象となった拡張子
	public static string[] PermitExtensionJpeg()
	{
		return new string[] {"jpg", "jpeg"};
	}

	public static string[] PermitExtensionTfas()
	{
		if (
			Class_fuc._WebApi.Domain.EnableCadHpglOption () 		
		)
		{
			return new string[] { "tfs", "tfx" };
		} else {
			return new string[] { };
		}
	}

	public static string[] PermitExtensionRebro()
	{
		if (
			Class_fuc._WebApi.Domain.EnableCadHpglOption () 		
		)
		{
			return new string[] {"reb"};
		} else {
			return new string[] { };
		}
	}

	public static System.Collections.Generic.List<string> PermitExtensionFull () {
		// Appends the lists in a fixed order (PDF, TIF, DWG, HPGL, OFFICE, JW, Jpeg, Tfas, Rebro),
		// querying the option separately in five of them. With the option off the result has 11
		// entries: pdf, tif, tiff, the six office types, jpg and jpeg. With it on, 11 more are
		// added, for 22, with no duplicates.
		var retList = new System.Collections.Generic.List<string>();
		foreach (var ret in PermitExtensionPDF()) {
            retList.Add(ret.ToLower());
        }
        foreach (var ret in PermitExtensionTIF()) {
            retList.Add(ret.ToLower());
        }
        foreach (var ret in PermitExtensionDWG()) {
            retList.Add(ret.ToLower());
        }
        foreach (var ret in PermitExtensionHPGL()) {
            retList.Add(ret.ToLower());
        }
        foreach (var ret in PermitExtensionOFFICE()) {
            retList.Add(ret.ToLower());
        }
        foreach (var ret in PermitExtensionJW()) {
            retList.Add(ret.ToLower());
        }
        foreach (var ret in PermitExtensionJpeg()) {
            retList.Add(ret.ToLower());
        }
        foreach (var ret in PermitExtensionTfas()) {
            retList.Add(ret.ToLower());
        }
        foreach (var ret in PermitExtensionRebro()) {
            retList.Add(ret.ToLower());
        }
		return retList;
	}




}
