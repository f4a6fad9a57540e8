/*
 * Runs two command-line tools from the folder in XpdfPath. PdfInfo runs pdfinfo.exe on one page
 * and parses its text report into properties; PDFtoPPM runs pdftoppm.exe to render a page range
 * into PPM, PGM or PBM image files. Before pdfinfo starts, ReadInfo creates a PDFtoPPM only to
 * call MakeXpdfRC, which rewrites the xpdfrc font and encoding file in that folder. Each tool run
 * is polled every 100 ms, and when a time limit passes the process is killed and PDFtoBMPException
 * is thrown. After a run, Convert renames or collects the numbered files the tool wrote and lists
 * them in OutputNames.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DalroVik;
using DalroVik.Properties;
using PDFtoBitmap;

namespace PPMReader
{
	/// <summary>
	/// Holds the metadata of one PDF as parsed from pdfinfo output; XpdfPath, UsePassword and the
	/// password fields must be set before ReadInfo is called.
	/// </summary>
	public class PdfInfo
	{
		public string PdfName { get; set; }
		/// <summary>
		/// Width and Height are in points. They are filled only when the page size value matches
		/// the "W x H pts" pattern in ReadStdOut, and otherwise stay 0.
		/// </summary>
		public double Width { get; set; }
		public double Height { get; set; }
		public List<string> Keywords { get; set; }//Keywords:        xpdf, pdf, rendering, Acrobat, PDF, portable, format
		public string Title { get; set; }//Title：
		public string Author { get; set; }//Author：
		public string Subject { get; set; }//Subject：
		public string Creater { get; set; }//Creater：
		public string Producer { get; set; }//Producer：
		public string Owner { get; set; }
		public string CreationDate { get; set; }//CreationDate：Mon May 24 14:31:22 2004 jst
		public string ModDate { get; set; }//ModDate：
		public string Tagged { get; set; }//Tagged：no
		public int Pages { get; set; }
		public string Encrypted { get; set; }
		public string PageSize { get; set; }
		public string FileSize { get; set; }
		public string Optimaize { get; set; }
		public string PdfVersion { get; set; }
		public bool UsePassword { get; set; }
		public string OwnerPassword { get; set; }
		public string UserPassword { get; set; }
		public string XpdfPath { get; set; }
		public int TimeOUT { get; set; }
		public int RetCode { get; set; }
		public int ExitCode { get; set; }
		/// <summary>
		/// Raw pdfinfo output, each report line ending in "\n". ReadInfo appends to it and never
		/// clears it, so two ReadInfo calls on one instance leave both reports here for ReadStdOut.
		/// </summary>
		public string StdOut;

		public PdfInfo()
		{
			this.Keywords = new List<string>();
			this.StdOut = "";
		}

		/// <summary>
		/// Runs pdfinfo for the single page FirstPage, since -f and -l both get that value, and
		/// then parses the result. Returns false without starting anything when pdfinfo.exe or the
		/// PDF is missing, and true once the tool has exited. For page 2 of a.pdf with no
		/// passwords, options become " -enc Shift-JIS  -f 2 -l 2 \"a.pdf\"".
		/// </summary>
		public bool ReadInfo(String AFileName, int FirstPage)
		{
			lock (new object())
			{
				// MakeXpdfRC writes xpdfrc into XpdfPath, which is also the working directory
				// given to pdfinfo below, so the font and Japanese encoding settings exist before
				// the tool starts.
				PDFtoPPM pdf = new PDFtoPPM();
				pdf.XpdfPath = this.XpdfPath;
				pdf.MakeXpdfRC();
				GC.Collect();
				string options = "";
				this.PdfName = AFileName;
				string PDFINIFO_EXE = IncludeTrailingPathDelimiter(XpdfPath) + "pdfinfo.exe";
				if (!File.Exists(PDFINIFO_EXE))
				{
					return false;
				}
				if (!File.Exists(PdfName))
				{
					return false;
				}

				options += " " + "-enc Shift-JIS ";
				options = options + " " + "-f " + FirstPage + " " + "-l " + FirstPage + "";
				// When UsePassword is set, both passwords are sent, each wrapped by QuoteArgument;
				// a null password becomes an empty quoted argument.
				if (this.UsePassword)
				{
					options = options + " " + "-upw " + PDFtoPPM.QuoteArgument(this.UserPassword) + " " + "-opw " + PDFtoPPM.QuoteArgument(this.OwnerPassword);
				}
				options = options + " " + "\"" + AFileName + "\"";
				DateTime StartTime = DateTime.Now;
				ProcessStartInfo Info = new ProcessStartInfo(PDFINIFO_EXE, options);
				// Output must be redirected with UseShellExecute off so that the handler below can
				// receive it line by line.
				Info.RedirectStandardOutput = true;
				Info.UseShellExecute = false;
				Info.WindowStyle = ProcessWindowStyle.Hidden;
				Info.CreateNoWindow = true;
				Info.WorkingDirectory = XpdfPath;

				Process task = Process.Start(Info);
				if (task != null)
				{
					// Called for each line the tool prints; a null Data marks the end of output
					// and is skipped.
					task.OutputDataReceived += delegate (object sender, DataReceivedEventArgs e)
					{
						if (e.Data != null)
						{
							StdOut += e.Data + "\n";
						}
					};
				}
				task.BeginOutputReadLine();

				// Polls every 100 ms so that the elapsed-time check can run while the tool is
				// still busy.
				while (!task.WaitForExit(100))
				{
					if (task.HasExited)
					{
						break;
					}
					// Past the limit the tool is killed and the call ends with PDFtoBMPException
					// rather than a false return.
					if ((DateTime.Now - StartTime).Seconds > 30)
					{
						task.Kill();
						throw new PDFtoBMPException(global::DalroVik.Properties.Resources.msg_PdfInfoTimeout);
					}
				}
				// The parameterless WaitForExit also waits for the asynchronous output reads to
				// finish, so StdOut is complete before ReadStdOut parses it.
				task.WaitForExit();
				ReadStdOut();
				return true;
			}
		}
		/// <summary>
		/// Appends a backslash unless the path already ends in one; used here to build the
		/// pdfinfo.exe path.
		/// </summary>
		private string IncludeTrailingPathDelimiter(String Path)
		{
			if (Path.EndsWith("\\"))
			{
				return Path;
			}
			else
			{
				return Path + "\\";
			}
		}
		/// <summary>
		/// Parses the report on the assumption that each line is a label padded to 16 characters,
		/// followed by the value up to "\n". For "Pages:          3\n", param is the first 15
		/// characters ("Pages:" plus padding), all 16 are removed, and value is "3", so Pages
		/// becomes 3. Labels that match no branch are skipped.
		/// </summary>
		public void ReadStdOut()
		{
			int start = 0;
			int pos = 0;
			string param = "";
			string value = "";
			// The replacement works on a copy: StdOut itself is left unchanged, and only its
			// length bounds the loop.
			String text = this.StdOut.Replace("  橡", "  ");
			while (start < StdOut.Length)
			{
				// Fewer than 16 remaining characters cannot hold a label field, so parsing stops
				// here.
				if (text.Length < 16) break;

				param = text.Substring(0, 15);
				text = text.Remove(0, 16);
				start += 16;
				pos = text.IndexOf('\n');
				// If no newline follows the label, value keeps what it held for the previous line.
				if (pos >= 0)
				{
					value = text.Substring(0, pos);
					text = text.Remove(0, pos + 1);
					start += pos;
				}

				if (param.StartsWith("Title:"))
				{
					this.Title = value;
				}
				else if (param.StartsWith("Subject:"))
				{
					this.Subject = value;
				}
				else if (param.StartsWith("Keywords:"))
				{
					// Splits on commas only, so items keep their leading spaces: "xpdf, pdf" gives
					// "xpdf" and " pdf".
					this.Keywords = value.Split(',').ToList<string>();
				}
				else if (param.StartsWith("Author:"))
				{
					this.Author = value;
				}
				else if (param.StartsWith("Creator:"))
				{
					this.Creater = value;
				}
				else if (param.StartsWith("Producer:"))
				{
					this.Producer = value;
				}
				else if (param.StartsWith("Owner:"))
				{
					this.Owner = value;
				}
				else if (param.StartsWith("CreationDate:"))
				{
					this.CreationDate = value;
				}
				else if (param.StartsWith("ModDate:"))
				{
					this.ModDate = value;
				}
				else if (param.StartsWith("Tagged:"))
				{
					this.Tagged = value;
				}
				else if (param.StartsWith("Pages:"))
				{
					// int.Parse throws FormatException on a non-numeric value; that ends parsing
					// and the exception propagates out of ReadInfo.
					this.Pages = int.Parse(value);
				}
				else if (param.StartsWith("Encrypted:"))
				{
					this.Encrypted = value;
				}
				else if ((param.StartsWith("Page")) && (param.EndsWith(" size:")))
				{
					// This label holds a page number, as in "Page    1 size:", so it is matched by
					// its start and its end rather than by a fixed prefix.
					this.PageSize = value;
					// For a value such as "612 x 792 pts (letter)", the groups capture "612" and
					// "792", giving Width 612 and Height 792. PageSize keeps the whole text
					// whether or not the pattern matches.
					Regex regSize = new Regex("(?<width>[0-9\\.]*)(\\ x\\ )(?<height>[0-9\\.]*)(\\ pts)");
					if (regSize.IsMatch(value))
					{
						var mr = regSize.Match(value);
						this.Width = double.Parse(mr.Groups["width"].Value.ToString());
						this.Height = double.Parse(mr.Groups["height"].Value.ToString());
					}
				}
				else if (param.StartsWith("File size:"))
				{
					this.FileSize = value;
				}
			}

		}
	}


	// http://www.xpdfreader.com/doc.html
	//   pdftopbm  - convert PDF to single NetPBM file 
	//   pdftoppm - convert PDF to multiple PGM/PPM/PBM files
	//   file-root is the root of the PGM/PPM/PBM file name(s)
	class PDFtoPPM
	{
		//  6．Return values（戻り値)
		//  終了値	意味	詳細
		//	0	OK	正常終了
		//	1	ファイルエラー	指定されたファイルがなかったり、ノーアクセス等
		//	2	形式エラー	PDFファイルでなかったり、ファイルが破損している等
		//	3	権限エラー	暗号化されたPDFファイルで権限を与えられていない等
		//	99	その他のエラー	未実装
		private const int XPDF_NOERROR = 0;
		private const int XPDF_ERROR_OPENING_PDF = 1;
		private const int XPDF_ERROR_OPENING_OUTPUT = 2;
		private const int XPDF_ERROR_PDF_PERMISSIONS = 3;
		private const int XPDF_ERROR_OTHER = 99;

		private const string PDFTOPPM_EXE = "pdftoppm.exe";
		private const string EXT_COLOR = ".ppm";
		private const string EXT_GRAY = ".pgm";
		private const string EXT_MONO = ".pbm";
		//オプション
		private const string OPTION_COLOR = "-color";
		private const string OPTION_GRAY = "-gray";
		private const string OPTION_MONO = "-mono";
		private const string OPTION_USERPASSWORD = "-upw";
		private const string OPTION_OWNERPASSWORD = "-opw";
		private const string OPTION_FIRSTPAGE = "-f";
		private const string OPTION_LASTPAGE = "-l";
		private const string OPTION_DPI = "-r";
		private const string OPTION_QUIET_MESSAGE = "-"; //メッセージを表示しない
														 //デフォルトDPI
		private const int DEFAULT_DPI = 72;
		private const int DEFAULT_TimeOut = 600;
		private const int DEFAULT_FirstPage = 1;
		private const int DEFAULT_LastPage = 1;
		//
		public PpmColorMode ColorMode { get; set; }
		public string PdfName { get; set; } //対象PDF名称
		/// <summary>
		/// When non-empty, this is the base for the output name; ExtractFileName keeps only its
		/// file name without extension, so any folder in it is dropped.
		/// </summary>
		public string PpmName { get; set; } //PPM名称
		public double Width { get; set; }
		public double Height { get; set; }
		public List<string> Keywords { get; set; } //Keywords:        xpdf, pdf, rendering, Acrobat, PDF, portable, format
		public string Title { get; set; } //Title：
		public string Author { get; set; } //Author：
		public string Subject { get; set; } //Subject：
		public string Creater { get; set; } //Creater：
		public string Producer { get; set; } //Producer：
		public string CreationDate { get; set; } //CreationDate：Mon May 24 14:31:22 2004 jst
		public string ModDate { get; set; } //ModDate：
		public string Tagged { get; set; } //Tagged：no
		public int Pages { get; set; }
		public bool UseEncrypt { get; set; }
		public string PageSize { get; set; }
		public string FileSize { get; set; }
		public string Optimaize { get; set; }
		public string PdfVersion { get; set; }
		public bool UsePassword { get; set; }
		public string OwnerPassword { get; set; }
		public string UserPassword { get; set; }
		public string XpdfPath { get; set; } //XPDF　インストール先
		public string XPdfRcName { get; set; }
		/// <summary>
		/// Folder for the output images and for ABORT.TMP. Convert creates it when it is missing;
		/// when it is empty, the output name carries no folder.
		/// </summary>
		public string TempPath { get; set; } //作業ディレクトリ
		public double DPI { get; set; } //DPI
		public int RetCode { get; set; }
		public int Exitcode { get; set; }
		public int TimeOut { get; set; }
		public int FirstPage { get; set; }
		public int LastPage { get; set; }
		/// <summary>
		/// False renames the FirstPage image to the unnumbered name. True keeps the numbered files
		/// for every page from FirstPage to LastPage.
		/// </summary>
		public bool MultiPage { get; set; }
		public bool UseSimplePpmName { get; set; }

		/// <summary>
		/// Cleared at the start of each Convert, and filled only after a zero exit code, with
		/// output paths that exist on disk.
		/// </summary>
		public List<string> OutputNames { get; set; }//return output file names

		/// <summary>
		/// Static, so it is shared by all instances: an interrupt stops whichever Convert is
		/// waiting next.
		/// </summary>
		private static bool _InterruptFlag = false;
		/// <summary>
		/// Only true is stored and false is ignored, so the flag is cleared only by a Convert that
		/// acts on it.
		/// </summary>
		public static void SetInterrupt(bool value)
		{
			if (value)
			{
				_InterruptFlag = true;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public PDFtoPPM()
		{
			// These defaults render page 1 alone at 72 DPI, and its numbered output is then
			// renamed to a plain name.
			DPI = DEFAULT_DPI;
			TimeOut = DEFAULT_TimeOut;
			FirstPage = DEFAULT_FirstPage;
			LastPage = DEFAULT_LastPage;
			UseSimplePpmName = false;
			OutputNames = new List<string>();
			MultiPage = false;
			PpmName = "";
		}

		/// <summary>
		/// Wraps a value in double quotes for a command line, escaping inner quotes with a
		/// backslash and treating null as empty: ab"c becomes "ab\"c".
		/// </summary>
		internal static string QuoteArgument(string value)
		{
			return "\"" + (value ?? "").Replace("\"", "\\\"") + "\"";
		}

		/// <summary>
		/// Renders pages FirstPage to LastPage of AFileName into image files. Returns 0 on success,
		/// the tool's non-zero exit code on failure, or 9999 after an interrupt. The tool's output
		/// is looked up as root-NNNNNN plus the color extension for each page; afterwards these
		/// files are renamed or collected into OutputNames, or deleted on failure.
		/// </summary>
		public int Convert(String AFileName)
		{
			lock (new object())
			{
				OutputNames.Clear();
				PdfName = AFileName;
				Exitcode = 0;
				RetCode = 0;

				// The output root is the bare file name without extension: with PpmName empty,
				// "C:\in\report.pdf" gives "report".
				string OutputName = "";
				if (PpmName == "")
				{
					OutputName = ExtractFileName(PdfName);
				}
				else
				{
					OutputName = ExtractFileName(PpmName);
				}

				if (TempPath != "")
				{
					if (!Directory.Exists(TempPath))
					{
						ForceDirectories(TempPath);
					}
					OutputName = IncludeTrailingPathDelimiter(TempPath) + OutputName;
					//PPM型式　固定ファイル名　１ページ対応キャッシュ
					if (File.Exists(OutputName + ColorExt()))
					{
						// Removes the previous unnumbered result, so that an old image is not
						// taken as this run's output.
						File.Delete(OutputName + ColorExt());
					}
				}

				string PdftoppmPath = IncludeTrailingPathDelimiter(XpdfPath) + PDFTOPPM_EXE;

				// With the defaults this gives "-f 1 -l 1 -r 72 "; DPI is truncated, so 150.7 is
				// sent as 150.
				string options = "" + "-f " + FirstPage + " " + "-l " + LastPage + " " + "-r " + Math.Truncate(DPI) + " ";
				// Color mode adds no flag; gray and mono add the quoted -gray or -mono flag.
				if (this.ColorMode != PpmColorMode.pcmColor)
				{
					options += " " + "\"" + GetColorMode() + "\"";
				}
				// Only the empty string is excluded, so a null password also passes this test and
				// is sent as an empty quoted value.
				if (this.OwnerPassword != "")
				{
					options = options + " " + "-opw " + QuoteArgument(this.OwnerPassword);
				}
				if (this.UserPassword != "")
				{
					options = options + " " + "-upw " + QuoteArgument(this.UserPassword);
				}
				options = options + " " + "\"" + PdfName + "\"" + " " + "\"" + OutputName + "\"";

				DateTime StartTime = DateTime.Now;
				// UseShellExecute is true here, so output is not captured; success is judged only
				// by the exit code and the files left behind.
				Process task = Process.Start(new ProcessStartInfo(PdftoppmPath, options)
				{
					RedirectStandardOutput = false,
					UseShellExecute = true,
					WindowStyle = ProcessWindowStyle.Hidden,
					WorkingDirectory = XpdfPath,
				});
				// Each 100 ms wait checks, in this order, the abort file, the fixed three-minute
				// limit and the static interrupt flag.
				while (!task.WaitForExit(100))
				{
					// Any process can create ABORT.TMP in TempPath to stop the render. The file is
					// deleted and the tool killed, with errors ignored, and the loop then keeps
					// waiting until the killed process exits.
					string AbortPath = IncludeTrailingPathDelimiter(TempPath) + "ABORT.TMP";
					if (File.Exists(AbortPath))
					{
						try
						{
							File.Delete(AbortPath);
							task.Kill();
						}
						catch
						{
						}
					}
					if (DateTime.Now - StartTime > new TimeSpan(0, 3, 0)) //3分
					{
						task.Kill();
						throw new PDFtoBMPException(global::DalroVik.Properties.Resources.error_Timeout);
					}
					// Returns 9999 without deleting partial image files, and clears the flag first
					// so the next Convert runs normally.
					if (_InterruptFlag)
					{
						task.Kill();
						_InterruptFlag = false;
						return 9999;
					}
				}
				// ExitCode is read before Dispose, after which the process object can no longer
				// report it.
				int processExitCode = task.ExitCode;
				task.Dispose();
				if (processExitCode == 0)//成功した場合は
				{
					if (!MultiPage)
					{
						// The numbered name for FirstPage, e.g. "report-000001.ppm" for page 1 in
						// color, is moved to "report.ppm". When LastPage is above FirstPage, only
						// that first page is renamed.
						String removePath = OutputName + NumberExtentionExt(FirstPage) + ColorExt(); //ここはページが連番になるかもしれない
						// File.Move fails when the target exists, so an older unnumbered image is
						// deleted first.
						if (File.Exists(OutputName + ColorExt()))
						{
							File.Delete(OutputName + ColorExt());
						}
						var RenamedOK = false;
						// The retry has no delay or limit. It stops once the move succeeds or the
						// source file is missing.
						while (!RenamedOK)
						{
							try
							{
								File.Move(removePath, OutputName + ColorExt());
								// After the move, removePath switches to the new name, and the
								// path is listed only if that file is really there.
								removePath = OutputName + ColorExt();
								if (File.Exists(removePath))
								{
									OutputNames.Add(removePath);
								}
								RenamedOK = true;
							}
							catch
							{
								// A failed move is retried only while the numbered source still
								// exists; once it is gone the loop ends and OutputNames stays
								// empty.
								if (!File.Exists(removePath))
								{
									break;
								}
							}
						}
					}
					else //複数ページの場合は複数ファイル名で対応する
					{
						// Only pages whose numbered file exists are listed, in page order, so a
						// missing page leaves no entry.
						for (var i = FirstPage; i <= LastPage; i++)
						{
							String removePath = OutputName + NumberExtentionExt(i) + ColorExt(); //ここはページが連番になるかもしれない
							if (File.Exists(removePath))
							{
								OutputNames.Add(removePath);
							}
						}
					}
				}

				// On failure every numbered file in the page range is removed, skipping files that
				// cannot be deleted, and the exit code is returned with OutputNames empty.
				if (processExitCode != 0)
				{
					for (var i = FirstPage; i <= LastPage; i++)
					{
						String removePath = OutputName + NumberExtentionExt(i) + ColorExt(); //ここはページが連番になるかもしれない
						if (File.Exists(removePath))
						{
							try
							{
								File.Delete(removePath);
							}
							catch
							{
							}
						}
					}
					return processExitCode;
				}
			}
			return 0;
		}

		/// <summary>
		/// Extension for the current mode; a mode not listed gives "", so file names then end with
		/// the page number.
		/// </summary>
		private String ColorExt()
		{
			switch (this.ColorMode)
			{
				case PpmColorMode.pcmColor: return EXT_COLOR;
				case PpmColorMode.pcmGray: return EXT_GRAY;
				case PpmColorMode.pcmMono: return EXT_MONO;
				default: return "";
			}
		}
		/// <summary>
		/// Tool flag for the current mode; Convert uses it only for modes other than color.
		/// </summary>
		private String GetColorMode()
		{
			switch (this.ColorMode)
			{
				case PpmColorMode.pcmColor: return OPTION_COLOR;
				case PpmColorMode.pcmGray: return OPTION_GRAY;
				case PpmColorMode.pcmMono: return OPTION_MONO;
				default: return "";
			}
		}

		/// <summary>
		/// Six-digit zero-padded page suffix: 12 gives "-000012". Longer numbers are kept whole, so
		/// 1234567 gives "-1234567".
		/// </summary>
		private String NumberExtentionExt(Int32 ANo)
		{
			return "-" + ANo.ToString("D6");
		}
		/// <summary>
		/// Rebuilds the xpdfrc file in XpdfPath on each call. fontDir points at the Windows fonts
		/// folder, Japanese maps use paths relative to xpdf-japanese, and named fonts map to
		/// TrueType files in the fonts folder or to ipa*.ttf files in XpdfPath. Any exception is
		/// swallowed, so a failed call can leave no xpdfrc at all.
		/// </summary>
		public void MakeXpdfRC()
		{
			XPdfRcName = IncludeTrailingPathDelimiter(XpdfPath) + "xpdfrc";
			string CommonAppData = IncludeTrailingPathDelimiter(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
			List<string> RcFileContents = new List<string>();
			String LineString = "";
			try
			{
				// Paths in xpdfrc are written with forward slashes, so C:\Windows\Fonts becomes
				// C:/Windows/Fonts.
				string WinFontPath = Environment.GetFolderPath(Environment.SpecialFolder.Fonts).Replace("\\", "/");
				LineString = "fontDir\t\t" + WinFontPath + "";
				RcFileContents.Add(LineString);
				LineString = "enableT1lib\t\tyes";
				RcFileContents.Add(LineString);
				LineString = "enableFreeType\t\tyes";
				RcFileContents.Add(LineString);
				LineString = "antialias\t\tyes";
				RcFileContents.Add(LineString);
				LineString = "textEncoding\t\tShift-JIS";
				RcFileContents.Add(LineString);
				LineString = "fontFile  Adobe-Japan1 \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipag.ttf\"";
				RcFileContents.Add(LineString); //読めるはず
				LineString = "fontFile  MS-Gothic \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipag.ttf\"";
				RcFileContents.Add(LineString); //読めるはず
				LineString = "fontFile  Century \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipag.ttf\"";
				RcFileContents.Add(LineString); //読めるはず
				LineString = "textEncoding\t\tShift-JIS";
				RcFileContents.Add(LineString);
				LineString = "cidToUnicode Adobe-Japan1 xpdf-japanese/Adobe-Japan1.cidToUnicode";
				RcFileContents.Add(LineString);
				LineString = "unicodeMap ISO-2022-JP xpdf-japanese/ISO-2022-JP.unicodeMap";
				RcFileContents.Add(LineString);
				LineString = "unicodeMap EUC-JP xpdf-japanese/EUC-JP.unicodeMap";
				RcFileContents.Add(LineString);
				LineString = "unicodeMap Shift-JIS xpdf-japanese/Shift-JIS.unicodeMap";
				RcFileContents.Add(LineString);
				LineString = "cMapDir Adobe-Japan1 xpdf-japanese/CMap";
				RcFileContents.Add(LineString);
				LineString = "toUnicodeDir xpdf-japanese/CMap";
				RcFileContents.Add(LineString);
				LineString = "fontFile  Adobe-Japan1 \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipag.ttf\"";
				RcFileContents.Add(LineString);  //読めるはず
				LineString = "fontFile   Helvetica \"" + WinFontPath + "/Arial.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Helvetica-Bold \"" + WinFontPath + "/Arialbd.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Helvetica-BoldOblique \"" + WinFontPath + "/Arialbi.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Helvetica-Oblique \"" + WinFontPath + "/Ariali.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Courier \"" + WinFontPath + "/Cour.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Courier-Bold \"" + WinFontPath + "/Courbd.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Courier-BoldOblique \"" + WinFontPath + "/Courbi.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Courier-Oblique \"" + WinFontPath + "/Couri.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Times-Roman \"" + WinFontPath + "/Times.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Times-Bold \"" + WinFontPath + "/Timesbd.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Times-BoldItalic \"" + WinFontPath + "/Timesbi.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Times-Italic \"" + WinFontPath + "/Timesi.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Symbol \"" + WinFontPath + "/symbol.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   ZapfDingbats \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ZapfDingbats.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   MS-Gothic  \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipag.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   MS-PGothic \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipagp.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   GothicBBB-Medium  \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipagp.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   GothicBBB-Medium-H  \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipagp.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   GothicBBB-Medium-V  \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipagp.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   GothicBBB-Medium-Identity \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipagp.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   GothicBBB-Medium-Identity-H \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipagp.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   GothicBBB-Medium-Identity-V \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipagp.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   MS-Mincho  \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipam.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   MS-PMincho  \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipamp.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Ryumin-Light \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipamp.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Ryumin-Light-H  \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipamp.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Ryumin-Light-V  \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipamp.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Ryumin-Light-Identity    \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipamp.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Ryumin-Light-Identity-H   \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipamp.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Ryumin-Light-Identity-V   \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipamp.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   GothicV    \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipag.ttf\"";
				RcFileContents.Add(LineString);
				LineString = "fontFile   Gothic    \"" + IncludeTrailingPathDelimiter(XpdfPath).Replace("\\", "/") + "ipag.ttf\"";
				RcFileContents.Add(LineString);
				// The old file is deleted before the new one is written; File.Delete does not
				// throw when the file is missing.
				File.Delete(XPdfRcName);
				// Code page 932 is Shift-JIS, the same encoding the textEncoding lines name.
				StreamWriter sw = new StreamWriter(XPdfRcName, false, System.Text.Encoding.GetEncoding(932));
				foreach (string s in RcFileContents)
				{
					sw.WriteLine(s);
				}
				sw.Flush();
				sw.Close();
				sw.Dispose();
			}
			catch { }
		}

		/// <summary>
		/// Appends a backslash unless one is already present: "C:\xpdf" becomes "C:\xpdf\". A
		/// trailing forward slash does not count.
		/// </summary>
		public String IncludeTrailingPathDelimiter(String Path)
		{
			if (Path.EndsWith("\\"))
			{
				return Path;
			}
			else
			{
				return Path + "\\";
			}
		}
		/// <summary>
		/// Drops everything up to the last \ or /, then the last extension: "C:\docs\report.v2.pdf"
		/// gives "report.v2". ".hidden" stays as it is, because a dot at index 0 is kept.
		/// </summary>
		public String ExtractFileName(String Path)
		{
			String s = Path.Substring(Path.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
			if (s.LastIndexOf('.') > 0)
			{
				s = s.Remove(s.LastIndexOf('.'));
			}
			return s;
		}
		/// <summary>
		/// Trims trailing backslashes, then returns true if the folder already exists or was
		/// created along with any missing parents, and false if creation throws.
		/// </summary>
		public Boolean ForceDirectories(String Path)
		{
			String p = Path.EndsWith("\\") ? Path.TrimEnd('\\') : Path;
			Boolean ret;
			if (!Directory.Exists(p))
			{
				try
				{
					Directory.CreateDirectory(p);
					ret = true;
				}

				catch
				{
					// When CreateDirectory fails, false is returned.
					ret = false;
				}
			}
			else
			{
				return true;
			}
			return ret;
		}
	}
}
