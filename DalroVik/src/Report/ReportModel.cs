/*
 * Holds the template workbook path, the manual paths and two temporary folders, and renders
 * workbook sheets to bitmaps. Each sheet is exported to PDF through ExcelUtility, converted to
 * bitmap files through PDFtoBMP and loaded, and the files are then removed. While this runs, a
 * timer hides windows whose title matches the msg_Issued resource. The Create*Image methods put
 * the results into the ThumbnailCustom column of ReportFormatManagement's tables, and the Get*Obj
 * methods build analysed album or cover objects from the template. Failures set ErrorCode, which
 * also sets ErrorMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using Utility;
using System.Timers;
using System.Data;
using System.Threading;
using PhotoAlbum;

namespace Report
{
	class ReportModel : IDisposable
	{
		private bool disposed = false;
		private static ReportModel instance = null;

		public const string COVER = "Cover_";
		public const string COVER_NONE = "なし";
		#region プロパティ
		private int errorCode = 0;

		public String Template { get; set; }

		private String TempReportFolder { get; set; }
		private String TempWorkFolder { get; set; }
		public String Manual { get; set; }
		public String Manual2 { get; set; }
		#endregion

		#region Dispose
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only an explicit Dispose deletes the temporary folders; the finalizer path leaves them.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed == true)
				return;

			if (disposing == true)
			{
				DeleteTmpFolder();
			}
			disposed = true;
		}

		#endregion

		#region シングルトン

		public static ReportModel Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ReportModel();
				}
				return instance;
			}
		}
		/// <summary>
		/// コンストラクタ（シングルトン）
		/// </summary>
		private ReportModel()
		{
			// Manuals sit next to the executable; the temporary folders sit under the user's temp
			// path and are created on demand by the getters below.
			Manual = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ReportManual.pdf");
			Manual2 = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ReportManual2.pdf");
			TempReportFolder = Path.Combine(Path.GetTempPath(), "TerioGUI\\Report");
			TempWorkFolder = Path.Combine(Path.GetTempPath(), "TerioGUI\\PreView");
		}
		/// <summary>
		/// デストラクタ
		/// </summary>
		~ReportModel()
		{
			Dispose(false);
		}
		#endregion

		public int ErrorCode
		{
			get { return errorCode; }
			set
			{
				errorCode = value;
				Instance.ErrorMessage = PhotoAlbumErrorConst.ErrorMessageList[errorCode];
			}
		}
		public String ErrorMessage { get; set; }

		#region テンポラリフォルダ取得
		/// <summary>
		/// レポートテンポラリフォルダ取得
		/// フォルダが無ければ作成する（作成不可時はエラーコードを設定しブランクを返す）
		/// </summary>
		/// <returns>
		/// テンポラリフォルダ
		/// </returns>
		public String GetTempReportFolder()
		{
			// On failure ErrorCode becomes 1 and an empty string is returned; CreateSheetImage
			// ignores this return and uses TempReportFolder directly.
			try
			{
				if (Directory.Exists(TempReportFolder) != true)
				{
					Directory.CreateDirectory(TempReportFolder);
				}
			}
			catch (Exception ex)
			{
				ErrorCode = 1;
				return "";
			}
			return TempReportFolder;
		}

        /// <summary>
        /// テンポラリフォルダ取得
        /// フォルダが無ければ作成する（作成不可時はエラーコードを設定しブランクを返す）
        /// </summary>
        /// <returns>
        /// テンポラリフォルダ
        /// </returns>
		public String GetTempWorkFolder()
		{
			try
			{
				if (Directory.Exists(TempWorkFolder) != true)
				{
					Directory.CreateDirectory(TempWorkFolder);
				}
			}
			catch (Exception ex)
			{
				ErrorCode = 1;
				return "";
			}
			return TempWorkFolder;
		}

		/// <summary>
		/// テンポラリフォルダ削除
		/// </summary>
		public void DeleteTmpFolder()
		{
			// Deletes recursively, removing everything left in both folders.
			if (Directory.Exists(TempReportFolder) == true)
			{
				Directory.Delete(TempReportFolder, true);
			}
			if (Directory.Exists(TempWorkFolder) == true)
			{
				Directory.Delete(TempWorkFolder, true);
			}
		}
		#endregion

        /// <summary>
        /// Replaces LayoutType of the two standard sheets with display names from resources and
        /// resets all others to their sheet name. LayoutType is the table's primary key, so after
        /// this call Rows.Find for a standard layout needs the display name.
        /// </summary>
        public void SetLayoutName()
        {
            foreach (DataRow Row in ReportFormatManagement.Instance.photoAlbumFormatTable.Rows)
            {
                switch ((string)Row["SheetName"])
                {
                    case ReportFormatManagement.DrawingLeft:
                        Row["LayoutType"] = DalroVik.Properties.Resources.ReportLayoutType_StandardForm1;
                        break;
                    case ReportFormatManagement.DrawingRight:
                        Row["LayoutType"] = DalroVik.Properties.Resources.ReportLayoutType_StandardForm2;
                        break;
                    default:
                        Row["LayoutType"] = Row["SheetName"];
                        break;
                }
            }
            ReportFormatManagement.Instance.photoAlbumFormatTable.AcceptChanges();
        }

		/// <summary>
		/// レイアウトキャプチャ
		/// </summary>
		public bool CreateSheetImage(
			String fileName,
			List<String> sheetNames,
			ref Dictionary<String, Bitmap> bmpMap
			)
		{
			GetTempReportFolder();
			GetTempWorkFolder();
				// A new timer is made on each call and ticks every 100 ms; setting Enabled already
				// starts it, and StartTimer resets the tick count.
				output_timer = new System.Timers.Timer();
				output_timer.Enabled = true;
				output_timer.AutoReset = true;
				output_timer.Interval = 100;
				output_timer.Elapsed += new ElapsedEventHandler(OnTimerEvent);
				StartTimer();

			// One PDF path, named after the workbook, is reused for every sheet;
			// PhotoAlbumTemplate.xlsx gives PhotoAlbumTemplate.pdf in the report folder. It is
			// deleted after each sheet.
			String outPdf = Path.Combine(
				TempReportFolder, 
                Path.ChangeExtension(Path.GetFileName(fileName),"pdf")
				);

			// The map is cleared so it holds only this call's sheets, keyed by sheet name. An
			// empty sheetNames list returns true with an empty map.
			bmpMap.Clear();

			foreach (String sheetName in sheetNames)
			{
				if (ExcelUtility.OutputPdf(fileName, sheetName, outPdf) == true)
				{
					try
					{
						List<String> bmpPaths = new List<string>();
						int bmp_width = 1024;
						// Converts with a page count of 1, so only the first bitmap is read and
						// any others are just deleted.
						bmpPaths = PDFtoBitmap.PDFtoBMP.PDFtoBMPFile(
						outPdf, 
							1, 
							TempReportFolder, 
							96, 
							bmp_width, 
							PPMReader.PpmColorMode.pcmColor,
							TempWorkFolder,
							Class_info.xpdfDir, false);
						if (bmpPaths.Count > 0)
						{
							// The stream is closed and the bitmap files are deleted right after
							// loading; a sheet whose conversion yields no file gets no map entry.
							FileStream bmpFileStream = new FileStream(bmpPaths[0], FileMode.Open, FileAccess.Read);
							Bitmap bmp = ImageUtility.CopyFromStream(bmpFileStream);
							bmpFileStream.Close();
							bmpMap[sheetName] = bmp;

							foreach (String path in bmpPaths)
							{
								if (File.Exists(path) == true)
								{
									File.Delete(path);
								}
							}
						}
					}
					catch (Exception ex)
					{
						// Returning from inside the loop skips StopTimer, so the timer stops
						// itself through OnTimerEvent's count limit or a found window. The finally
						// block still removes the PDF.
						ErrorCode = 5;
						return false;
					}
					finally
					{
						if (File.Exists(outPdf) == true)
						{
							File.Delete(outPdf);
						}
					}
				}
				else
				{
					ErrorCode = 4;
					return false;
				}
			}
			if (File.Exists(outPdf) == true)
			{
				File.Delete(outPdf);
			}
			StopTimer();
			// Success resets ErrorCode to 0, which also resets ErrorMessage.
			ErrorCode = 0;
			return true;
		}
		/// <summary>
		/// 写真帳レイアウトのキャプチャ
		/// </summary>
		public bool CreateFormatImage()
		{
			// Captures every layout row, matched by SheetName, and returns true even when the
			// capture fails.
			List<String> captureTarget = new List<string>();
			foreach (DataRow row in ReportFormatManagement.Instance.photoAlbumFormatTable.Rows)
			{
				captureTarget.Add((String)row["SheetName"]);
			}
			Dictionary<String, Bitmap> bmpMap = new Dictionary <string,Bitmap>();
			if(CreateSheetImage(Template, captureTarget,ref bmpMap) == true)
			{
				foreach (DataRow row in ReportFormatManagement.Instance.photoAlbumFormatTable.Rows)
				{
					foreach (KeyValuePair<String, Bitmap> item in bmpMap)
					{
						if ((string)row["SheetName"] == item.Key)
						{
							row["ThumbnailCustom"] = item.Value;
						}
					}
				}
				ReportFormatManagement.Instance.photoAlbumFormatTable.AcceptChanges();
			}
			return true;
		}
		/// <summary>
		/// 写真帳レイアウトのキャプチャ
		/// </summary>
		public bool CreateAddFormatImage()
		{
			// Picks the user-added rows; only those without a thumbnail are captured.
			DataRow[] formatAddRows = ReportFormatManagement.Instance.photoAlbumFormatTable
				.AsEnumerable()
				.Select((DataRow row)=>{
						return new{ row = row, coulumnMountingType = row.Field<PhotoAlbumFormatMountingType>("MountingType")};
					})
				.Where((a)=>{
						return a.coulumnMountingType == PhotoAlbumFormatMountingType.TYPE_USER_ADD;
					})
				.Select((a)=>{
						return a.row;
					})
				.ToArray()
				;
			if (formatAddRows != null)
			{
				List<String> captureTarget = new List<string>();
				foreach (DataRow row in formatAddRows)
				{
					Bitmap bmp = null;
					try
					{
						// An empty cell holds DBNull, whose cast to Bitmap throws; the empty catch
						// leaves bmp null, so the sheet is queued for capture.
						bmp = (Bitmap)row["ThumbnailCustom"];
					}
					catch
					{
					}
					if (bmp == null)
					{
						captureTarget.Add((String)row["SheetName"]);
					}
				}
				Dictionary<String, Bitmap> bmpMap = new Dictionary<string, Bitmap>();
				// With nothing queued, CreateSheetImage still returns true and no row changes.
				if (CreateSheetImage(Template, captureTarget, ref bmpMap) == true)
				{
					foreach (DataRow row in formatAddRows)
					{
						foreach (KeyValuePair<String, Bitmap> item in bmpMap)
						{
							if ((string)row["SheetName"] == item.Key)
							{
								row["ThumbnailCustom"] = item.Value;
							}
						}
					}
					ReportFormatManagement.Instance.photoAlbumFormatTable.AcceptChanges();
				}
			}
			return true;
		}

		/// <summary>
		/// Does the same as CreateAddFormatImage for every cover row; rows are matched on the full
		/// sheet name, prefix included.
		/// </summary>
		public bool CreateCoverImage()
		{
			List<String> captureTarget = new List<string>();
			foreach (DataRow row in ReportFormatManagement.Instance.photoAlbumCoverTable.Rows)
			{
				Bitmap bmp = null;
				try
				{
					bmp = (Bitmap)row["ThumbnailCustom"];
				}
				catch
				{
				}
				if (bmp == null)
				{
					captureTarget.Add((String)row["SheetName"]);
				}
			}
			Dictionary<String, Bitmap> bmpMap = new Dictionary<string,Bitmap>();
			if(CreateSheetImage(Template, captureTarget,ref bmpMap) == true)
			{
				foreach (DataRow row in ReportFormatManagement.Instance.photoAlbumCoverTable.Rows)
				{
					foreach (KeyValuePair<String, Bitmap> item in bmpMap)
					{
						if ((string)row["SheetName"] == item.Key)
						{
							row["ThumbnailCustom"] = item.Value;
						}
					}
				}
				ReportFormatManagement.Instance.photoAlbumFormatTable.AcceptChanges();
			}
			return true;
		}
		/// <summary>
		/// レイアウトキャプチャ
		/// </summary>
		public bool CreateSheetImageAllPage(
			String fileName,
			String sheetName,
			ref SortedList<int, Bitmap> bmpMap
			)
		{
			GetTempReportFolder();
			GetTempWorkFolder();
				output_timer = new System.Timers.Timer();
				output_timer.Enabled = true;
				output_timer.AutoReset = true;
				output_timer.Interval = 100;
				output_timer.Elapsed += new ElapsedEventHandler(OnTimerEvent);
				StartTimer();

			String outPdf = Path.Combine(
				TempReportFolder, 
                Path.ChangeExtension(Path.GetFileName(fileName), "pdf")
				);

			if (ExcelUtility.OutputPdf(fileName, sheetName, outPdf) == true)
			{
				bmpMap.Clear();
				try
				{
					int page_count = -1;
					PPMReader.PdfInfo pdfInfo = new PPMReader.PdfInfo();
					pdfInfo.OwnerPassword = "";
					pdfInfo.UserPassword = "";
					pdfInfo.XpdfPath = Class_info.xpdfDir;
					if (pdfInfo.ReadInfo(outPdf, 1) == false)
					{
						ErrorCode = 6;
						return false;
					}
					else
					{
						page_count = pdfInfo.Pages;
					}
					List<String> bmpPaths = new List<string>();
					int bmp_width = 1024;
					bmpPaths = PDFtoBitmap.PDFtoBMP.PDFtoBMPFile(
					outPdf, 
						page_count, 
						TempReportFolder, 
						96, 
						bmp_width, 
						PPMReader.PpmColorMode.pcmColor,
						TempWorkFolder,
						Class_info.xpdfDir, true);
					// Pages land in bmpMap under 0-based keys in the order of bmpPaths, so a
					// 3-page sheet gives keys 0, 1 and 2.
					for (int i = 0; i < bmpPaths.Count; i++)
					{
						FileStream bmpFileStream = new FileStream(bmpPaths[i], FileMode.Open, FileAccess.Read);
						Bitmap bmp = ImageUtility.CopyFromStream(bmpFileStream);
						bmpFileStream.Close();
						bmpMap[i] = bmp;
						if (File.Exists(bmpPaths[i]) == true)
						{
							File.Delete(bmpPaths[i]);
						}
					}
				}
				catch (Exception ex)
				{
					ErrorCode = 5;
					return false;
				}
				finally
				{
					if (File.Exists(outPdf) == true)
					{
						File.Delete(outPdf);
					}
				}
			}
			else
			{
				ErrorCode = 4;
				return false;
			}
			if (File.Exists(outPdf) == true)
			{
				File.Delete(outPdf);
			}
			StopTimer();
			ErrorCode = 0;
			return true;
		}

		/// <summary>
		/// Runs on a thread-pool thread at each tick. It stops on the tick that finds matching
		/// windows, after hiding them. Otherwise it stops once 51 ticks have found none, about 5
		/// seconds at 100 ms.
		/// </summary>
		private void OnTimerEvent(object sender,ElapsedEventArgs e)
		{
			Process[] myProcess = null;
			if (output_count > 50)
			{
				StopTimer();
				return;
			}
			myProcess = WindowUtility.GetProcessesByWindowTitle(DalroVik.Properties.Resources.msg_Issued);
			{
				foreach (Process prc in myProcess)
				{
					NativeMethods.ShowWindow(prc.MainWindowHandle, NativeMethods.SW_HIDE);
				}
			}
			if (myProcess.Length != 0)
			{
				StopTimer();
				return;
			}
			output_count += 1;
		}
		private System.Timers.Timer output_timer;
		private int output_count;
		private void StartTimer()
		{
			if (output_timer != null)
			{
				output_count = 0;
				output_timer.Start();
			}
		}
		private void StopTimer()
		{
			if (output_timer != null)
			{
				output_timer.Stop();
			}
		}
		/// <summary>
		/// Copies the file under a random name into the report folder, overwriting; on failure it
		/// sets ErrorCode 3 and returns an empty string.
		/// </summary>
		public String CopyTempFile(String file)
		{
			String tempFile = "";
			try
			{
				GetTempReportFolder();
				tempFile = System.IO.Path.Combine(TempReportFolder, System.IO.Path.GetRandomFileName());
				System.IO.File.Copy(file, tempFile, true);
			}
			catch (Exception ex)
			{
				ErrorCode = 3;
				return "";
			}
			return tempFile;
		}

		public PhotoAlbumBase GetPhotoAlbumObj(string sheetName, float dpi)
		{
			return CreatePhotoAlbumCustom(sheetName, dpi);
		}

		/// <summary>
		/// Builds the object for the template sheet, gives its checker the same dpi, and returns
		/// null when FormatAnalysis fails.
		/// </summary>
		private PhotoAlbumCustom CreatePhotoAlbumCustom(string sheetName, float dpi)
		{
			PhotoAlbumCustom cusom = new PhotoAlbumCustom(Template, sheetName, dpi);
			cusom.photoAlbumCheckFormat.Dpi = dpi;
			if (!cusom.FormatAnalysis(Template, sheetName))
			{
				return null;
			}
			return cusom;
		}

		public PhotoAlbumBase GetCoverObj(string sheetName, float dpi)
		{
			return CreateCover(sheetName, dpi);
		}

		/// <summary>
		/// Cover counterpart of CreatePhotoAlbumCustom, with the same null-on-failure rule.
		/// </summary>
		private PhotoAlbumCover CreateCover(string sheetName, float dpi)
		{
			PhotoAlbumCover cover = new PhotoAlbumCover(Template, sheetName, dpi);
			cover.photoAlbumCheckFormat.Dpi = dpi;
			if (!cover.FormatAnalysis(Template, sheetName))
			{
				return null;
			}
			return cover;
		}
	}
}
