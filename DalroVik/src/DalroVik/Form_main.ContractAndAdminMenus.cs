/*
 * Handles the main form's contract, administration, settings, manual and tree-click actions, and
 * converts a raw drawing into an original document together with its photos. Most handlers follow
 * one order: fetch server data through the shared Class_fuc._WebApi object, often under the
 * singleton ProgressDialog and a wait cursor, then fill a dialog, show it modally and dispose it.
 * The user and project administration paths save first, pause auto-update through
 * pauseAutoUpdate_flg, sign in again afterwards to pick up changed rights, and redraw the list.
 * Viewer and print state methods marshal their button changes onto the form's thread with Invoke.
 * Properties.Settings.Default is read and written by several handlers and acts as shared state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;

using Ionic.Zip;
using Utility;
using WebAPI;
using DalroVik.fol_preview;
using DalroVik.fol_main;
using BMPCanvas;

namespace DalroVik
{
    public partial class Form_main : Form
    {
		/// <summary>
		/// Builds the list of user IDs whose memos are shown, chosen by the MemoType setting: the
		/// current login ID alone, null for the All case, or the MemoUser setting split on '/', so
		/// "u1/u2" gives ["u1", "u2"]. Any other setting value returns an empty list, which is not
		/// the same as null.
		/// </summary>
		private List<string> GetMemoFilter()
        {
            List<string> memoFilter = new List<string>();
            switch ((MemoType)Properties.Settings.Default.MemoType)
            {
                case MemoType.OneSelf:
                    // メモ表示ユーザー
                    memoFilter.Add(Class_fuc._WebApi.LoginId);
                    break;
                case MemoType.All:
                    // 将来機能（一旦Nullでオール）
                    memoFilter = null;
                    break;
                case MemoType.UserSelect:
                    // Split keeps empty entries, so a trailing or doubled '/' yields empty strings
                    // in the list, and an empty setting gives a one-item list holding "".
                    memoFilter = Properties.Settings.Default.MemoUser.Split(new char[] { '/' }).ToList<string>();
                    break;
                default:
                    break;
            }
            return memoFilter;
        }

        /// <summary>
        /// 生データからオリジナル変換を実施します。
        /// </summary>
        /// <param name="fromFile">生データ名</param>
        /// <param name="toFile">オリジナルデータ名</param>
        /// <param name="tempFolder">変換作業フォルダ</param>
        /// <param name="projectId">プロジェクトID</param>
        /// <param name="fileId">ファイルID</param>
        /// <returns>処理結果</returns>
        private int CopyFileWithAdditional(string fromFile, string toFile, string tempFolder, string projectId, string fileId)
        {
            // Returned early, before any file is touched, when the user list cannot be fetched; it
            // is this method's own failure code.
            const int NG_CONTINUE = 254;
            // xml 入力データ
            string rawDataXml = Path.ChangeExtension(fromFile, "xml");
            // xml 出力データ
            string originalDataXml = rawDataXml;
            string idToNameFile = null;
            string paperSize = null;

            // The setting is stored as text; after ToLower, Convert.ToBoolean accepts "true" or
            // "false" and throws on any other text.
            if (Convert.ToBoolean(Properties.Settings.Default.exportBooksLayeringEnable.ToLower()))
            {
                // The ID-to-name file sits next to the raw data and is deleted at the end of the
                // method; each line has the form "id=name".
                idToNameFile = Path.GetDirectoryName(fromFile) + @"\IDtoName.txt";

                // 名称リストファイル作成
                List<TCWebAPI.TerioUser> edit_user_lst = new List<TCWebAPI.TerioUser>();
                // Uses the project selected in ApplicationData, not the projectId parameter.
                TCWebAPI.WebApiRetern Ret = Class_fuc._WebApi.GetUserLastSignIn(ApplicationData.Instance.SelectProjectID, edit_user_lst);
                if (Ret.RetCode != 0)
                {
                    return NG_CONTINUE;
                }

                using (StreamWriter sw = new StreamWriter(idToNameFile, false))
                {
                    foreach (var name in edit_user_lst)
                    {
                        sw.WriteLine(String.Join("=", new[] { name.Id, name.Name }));
                    }
                }

                //印刷設定状態（用紙サイズ）を取得する
                EnvLang envLang = new EnvLang();
                // paperSize becomes "j" when EnvLang.getLang returns true, otherwise "e"; in the
                // other branch it stays null and is passed to MakeOriginal.Exec as null.
                paperSize = envLang.getLang() ? "j" : "e";
            }
            else
            {
                // そうでない場合は一層目のレイヤーをフィルタにしてオリジナル変換
                string tempRawData = Path.GetDirectoryName(fromFile) + @"\org.xml";
                // The raw XML is moved aside to org.xml so its original path can take the filtered
                // output; the temporary file is deleted once SaveXmlIsLayer0Filter has written
                // that output. File.Move throws if org.xml already exists.
                File.Move(rawDataXml, tempRawData);
                // sheetFilter is a form field that is passed to MakeOriginal.Exec below; it is
                // cleared here, while the layering branch leaves its current value as it is.
                sheetFilter = null;
                Class_fuc.SaveXmlIsLayer0Filter(tempRawData, originalDataXml);
                File.Delete(tempRawData);
            }

            int resultEvent = 0;

            // The shared PdfViewData singleton gets this file ID before the document and its
            // photos are processed.
            PdfViewData.Instance.FileID = fileId;

            // Opened read-only on the XML next to fromFile, which by now is the filtered version
            // when layering is off.
            BelvoZo.BelvoZoDocument doc = new BelvoZo.BelvoZoDocument(
                Path.ChangeExtension(fromFile, "xml"), BelvoZo.OpenMode.Read);
            List<string> renameList = new List<string>();
            DalroVik.fol_preview.PhotoControl photo = null;
            try
            {
                doc.Open();

                // 写真がある場合
                if (doc.IsPhotoPaste)
                {
                    // 写真のリネーム時の対象ファイル名称取得のために使用するため、
                    // ダウンロードのみ先に行う
                    photo = new PhotoControl(null, null, doc, projectId, fileId);
                    // The photos are downloaded first so the JPEG folder holds the files that the
                    // document search below matches against; the PhotoControl is kept until after
                    // conversion.
                    photo.DownloadPhotoJpeg();
                    foreach (var jpg in Directory.GetFiles(
                        PdfViewData.Instance.GetJpegFolder()).ToList<string>())
                    {
                        try
                        {
                            // ダウンロード中のファイルアクセスは例外を起こして見つける
                            System.IO.FileInfo fileInfo = new System.IO.FileInfo(jpg);
                            // A zero-length file, or one whose FileInfo cannot be read, counts as
                            // damaged; throwing sends both cases down the same delete-and-log
                            // path.
                            if (fileInfo.Length == 0)
                            {
                                throw new System.Exception();
                            }

                        }
                        catch (System.Exception)
                        {
                            // 損傷している写真は写真名を変更しないように削除しておく
                            File.Delete(jpg);
                            List<string> logErrorStrArray = new List<string>();
                            logErrorStrArray.Add("The damaged attached image has been deleted.");
                            logErrorStrArray.Add("File name:" + jpg);
                            Class_fuc.WriteLog(Class_fuc.log_lvl.Warn, logErrorStrArray.ToArray());
                            // A damaged photo is neither searched for in the document nor copied
                            // under a new name.
                            continue;
                        }

                        // When found, znode supplies the file name and extension under which the
                        // photo is copied for the conversion.
                        BelvoZo.PhotoImage znode = null;
                        if (Convert.ToBoolean(Properties.Settings.Default.exportBooksLayeringEnable.ToLower()))
                        {
                            // レイヤー設定を考慮して、図枠、ページイメージ上の写真が探しアップロード時のリネーム名を指定
                            znode = doc.SearchPhotoImage(jpg,
                                System.Convert.ToBoolean(Properties.Settings.Default.LayerEnable_MainSheet),
                                System.Convert.ToBoolean(Properties.Settings.Default.LayerEnable_SharedSheet),
                                System.Convert.ToBoolean(Properties.Settings.Default.LayerEnable_PersonalSheet));
                        }
                        else
                        {
                            // 強制オリジナルをONにしている場合
                            // 写真がレイヤー０に記述されている場合のみ写真のリネームを行う
                            znode = doc.SearchPhotoImageFromLayer0(jpg);
                        }
                        // A copy is made only when a matching image exists, its extension is not
                        // "BB" or the domain supports blackboards, and the extension is not empty.
                        // Example: extension "BB" on a domain without blackboard support gives no
                        // copy, and the photo keeps its downloaded name.
                        if (znode != null)
                        {
                            // ドメイン設定画面が使えない場合、ブラックボードに切り替えない
                            if (!znode.Extension.Equals("BB") ||
                                Class_fuc._WebApi.Domain.HasBlackboard())
                            {
                                // 取得した情報がリネームすべきファイル名と拡張子であるとき
                                if (!String.IsNullOrEmpty(znode.Extension))
                                {
                                    // The original JPEG stays; a copy lands in the same folder
                                    // under the document's file name, overwriting any existing
                                    // file, and its path is recorded so it can be deleted after
                                    // conversion.
                                    string newname = Path.Combine(Path.GetDirectoryName(jpg), znode.FileName);
                                    renameList.Add(newname);
                                    File.Copy(jpg, newname, true);
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Disposing in finally releases the document even when Open or the photo loop
                // throws; the exception still propagates, so conversion is not run.
                if (doc != null)
                {
                    doc.Dispose();
                }
            }

            // 生データからオリジナル変換
            resultEvent = MakeOriginal.Exec(
                fromFile, toFile, tempFolder, PdfViewData.Instance.GetJpegFolder(),
                idToNameFile, sheetFilter, paperSize);

            // The PhotoControl is disposed only after MakeOriginal.Exec has run over the JPEG
            // folder.
            if (photo != null)
            {
                photo.Dispose();
            }

            // Only the renamed copies made above are deleted here; the downloaded JPEGs themselves
            // are not touched by this loop.
            foreach (var file in renameList)
            {
                // 一時的に作ったアップロード用画像を削除
                File.Delete(file);
            }

            // File.Exists returns false for null, so this is skipped when layering is off and
            // idToNameFile was never set.
            if (File.Exists(idToNameFile))
            {
                File.Delete(idToNameFile);
            }

            // Returns the result of MakeOriginal.Exec unchanged.
            return resultEvent;
        }

        /// <summary>
        /// Renders a page onto a bitmap at zoom 1 with no rotation, deriving the page size in
        /// points from the canvas pixels and the given horizontal and vertical DPI.
        /// </summary>
        private void DrawVector(BelvoZo.Page page, Bitmap canvas, float xDpi, float fDpi)
        {
            // 縦横のpx設定
            page.BaseX = 0;
            page.BaseY = 0;
            page.CanvasWidth = canvas.Width;
            page.CanvasHeight = canvas.Height;
            page.RasterWidth = page.CanvasWidth;
            page.RasterHeight = page.CanvasHeight;

            // 解像度の設定
            // Pdf化するときにキャンパスサイズから元データレイアウトを復元しpdfレイアウトで生成する
            // PdfからCanvasに描画した場合、PagePixcelPerPointとCanvasPixcelPerPointの比は保持される
            page.PageWidth = page.RasterWidth / xDpi * 72;   //ポイント数
            page.PageHeight = page.RasterHeight / fDpi * 72; //ポイント数
            // Derived from the width only, so it equals xDpi / 72, for example 300 dpi gives about
            // 4.17 px per point; fDpi affects only PageHeight.
            page.PixcelPerPoint = page.RasterWidth / page.PageWidth;
            page.ZoomRate = 1;
            page.CanvasRotate = 0;

            // The Graphics wraps the bitmap itself, so page.Draw writes straight into canvas.
            Graphics g = Graphics.FromImage(canvas);
            page.Draw(g);
            g.Dispose();
        }

        /// <summary> 指定したMimeTypeを持つImageCodecInfoオブジェクトを返す </summary>
        private static ImageCodecInfo GetEncoderInfo(String mineType)
        {
            // GDI+ に組み込まれたイメージ エンコーダに関する情報をすべて取得
            foreach (ImageCodecInfo encoder in ImageCodecInfo.GetImageEncoders())
            {

                // String == compares ordinally and case-sensitively, so "image/jpeg" matches the
                // JPEG encoder but "IMAGE/JPEG" does not; the first match wins.
                if (encoder.MimeType == mineType)
                {
                    return encoder;
                }
            }
            // Returns null when no installed encoder has the MIME type, so callers must check the
            // result before use.
            return null;
        }

        /// <summary>
        /// Gathers the domain's contract data and shows it in a modal ContractInformation dialog:
        /// user count, storage, and either the trial expiry or the billing plan with the CAD option
        /// state. A failed server call shows an error and returns before the dialog is built.
        /// </summary>
        private void 契約内容ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// 契約内容[TeRauncherR-101,ST1,ST4]=================================================
			TCWebAPI.DomainInfo domainInfo = new TCWebAPI.DomainInfo();
            TCWebAPI.WebApiRetern Ret = Class_fuc._WebApi.GetDomainInfo(domainInfo);
            if (Ret.RetCode != 0)
            {
                MessageBox.Show(this, Properties.Resources.Msg_CouldNotGetDomainInfo, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // 納品物の使用容量集計
            Int32 deliverySize = 0;

            List<WebAPI.TerioProject> pListall = new List<WebAPI.TerioProject>();
            // Delivery folder usage needs the full project list, which is fetched only when the
            // domain uses delivery folders; otherwise deliverySize stays 0.
            if (domainInfo.IsDeliveryFolderUse())
            {
                Utility.ProgressDialog progress = Utility.ProgressDialog.Instance;
                progress.Show(this);
                progress.Title = Properties.Resources.ApplicationTitle;
                progress.Message = Properties.Resources.DuringInfomation;//読み込み中...
                Ret = Class_fuc._WebApi.GetProjectListAll(pListall);
                // The progress dialog is closed before the result is checked, so it is gone on
                // both the success and the failure path.
                progress.Close();

                if (Ret.RetCode != 0)
                {
                    MessageBox.Show(this, Properties.Resources.msg_CouldNotGetProjectInfo, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                foreach (var data in pListall)
                {
                    // Each project's delivery folder size is added to the total.
                    // The sum is later added to the physical size and treated as MB.
                    deliverySize += data.DeliveryFolderUsedSize;
                }
            }

            var contract = new ContractInformation.ContractInformation();
            
            // ユーザー
            if (!domainInfo.IsProjectUser())
            {
                contract.userPB.Visible = true;
                contract.userPB.Minimum = 0;
                // When the present count exceeds the limit, the bar is pinned full at 100 of 100
                // and the text reads "0 / 0". Example: limit 10 and present 12 give a full bar and
                // "0 / 0"; limit 10 and present 7 give "7 / 10".
                if (domainInfo.AccountLimit < domainInfo.AccountPresent)
                {
                    contract.userPB.Maximum = 100;
                    contract.userPB.Value = 100;
                    contract.userValue.Text = "0 / 0";
                }
                else
                {
                    contract.userPB.Maximum = domainInfo.AccountLimit;
                    contract.userPB.Value = domainInfo.AccountPresent;
                    contract.userValue.Text = domainInfo.AccountPresent.ToString() + " / " + domainInfo.AccountLimit.ToString();
                }
            }
            else
            {
                // Project users get no bar, only the present count followed by " ID".
                contract.userPB.Visible = false;
                contract.userValue.Text = domainInfo.AccountPresent.ToString() + " ID";
            }

            // 容量
            if (!domainInfo.IsProjectUser())
            {
                // The error state depends on the physical size against the quota alone, without
                // deliverySize, and starts at a ratio of 0.9.
                if ((domainInfo.PhysicalSizeM / domainInfo.QuotaSizeM) >= 0.9)
                {
                    contract.storagePB.State = ProgressBar.VistaProgressBar.vState.Error;
                }
                contract.storagePB.Minimum = 0;
                contract.storagePB.Maximum = (int)domainInfo.QuotaSizeM;
                // The bar value adds the delivery folder total to the physical size, treating both
                // as MB.
                contract.storagePB.Value = (int)domainInfo.PhysicalSizeM + deliverySize;
                string str_currentValue;
                double d_PhysicalSize = domainInfo.PhysicalSizeM + deliverySize;
                // Sizes of 1000 MB or more are shown in GB by dividing by 1024, with up to two
                // decimals and group separators: 1536 gives "1.5 GB", 1000 gives "0.98 GB" and 999
                // gives "999 MB".
                if (d_PhysicalSize >= 1000)
                {
                    d_PhysicalSize = d_PhysicalSize / 1024;
                    str_currentValue = (d_PhysicalSize).ToString("#,0.##") + " GB" + " / ";
                }
                else
                {
                    str_currentValue = (d_PhysicalSize).ToString("#,0.##") + " MB" + " / ";
                }
                string str_currentMax;
                double d_QuotaSize = domainInfo.QuotaSizeM;
                // The quota follows the same MB/GB rule as the current value.
                if (d_QuotaSize >= 1000)
                {
                    d_QuotaSize = d_QuotaSize / 1024;
                    str_currentMax = (d_QuotaSize).ToString("#,0.##") + " GB";
                }
                else
                {
                    str_currentMax = (d_QuotaSize).ToString("#,0.##") + " MB";
                }
                contract.storageValue.Text = str_currentValue + str_currentMax;
            }
            else
            {
                contract.storagePB.Visible = false;
                string str_currentValue;
                double d_PhysicalSize = domainInfo.PhysicalSizeM + deliverySize;
                if (d_PhysicalSize >= 1000)
                {
                    d_PhysicalSize = d_PhysicalSize / 1024;
                    str_currentValue = (d_PhysicalSize).ToString("#,0.##") + " GB";
                }
                else
                {
                    str_currentValue = (d_PhysicalSize).ToString("#,0.##") + " MB";
                }
                contract.storageValue.Text = str_currentValue;
                // With the bar hidden, the storage text is moved to the X position of the user
                // text so the two labels line up.
                Point p = contract.storageValue.Location;
                p.X = contract.userValue.Location.X;
                contract.storageValue.Location = p;
            }

            // 契約期限
            if (Class_fuc._WebApi.Trial == CloudClass.TrialStatus.Free)
            {
                // Only free-trial domains show the expiry box, coloured by the days left: 10 or
                // fewer red, 11 to 30 yellow, more than 30 unchanged.
                int deadli = Class_fuc._WebApi.TrialDays;
                if (deadli <= 10)
                {
                    contract.timeValue.BackColor = Color.Red;
                }
                else if (deadli <= 30)
                {
                    contract.timeValue.BackColor = Color.Yellow;
                }
                contract.timeValue.Text = domainInfo.EndDate;
                // The expiration box takes the CAD option box's position, and the dialog height is
                // set to fit it.
                contract.Height = 264;

                contract.groupBoxExpirationDate.Top = contract.groupBoxCadOption.Top;
                contract.groupBoxExpirationDate.Left = contract.groupBoxCadOption.Left;
                contract.groupBoxExpirationDate.Visible = true;
            }
            else
            {
                //レベルチェック(プリペイド・ポストペイはそれぞれの入ったらそのグループを表示。入ってないレベルであったらCAD変換オプションの情報を表示
                if (domainInfo.IsPripaidUser())
                {
                    //プリ
		            contract.groupBoxPripayed.Top = contract.groupBoxPostPayed.Top;
                    // The prepaid box is moved to the postpaid box's position so either plan box
                    // appears in the same place.
                    contract.groupBoxPripayed.Left = contract.groupBoxPostPayed.Left;
                    contract.groupBoxPripayed.Visible = true;
                    contract.Height = 341;
                    // The bar shows the remaining points out of the download limit;
                    // RemainingPoint() is called separately for the value, the text and the
                    // threshold check.
                    contract.PripayedPB.Minimum = 0;
                    contract.PripayedPB.Maximum = domainInfo.DownloadPointLimit;
                    contract.PripayedPB.Value = domainInfo.RemainingPoint();
                    contract.PripayedValue.Text = domainInfo.RemainingPoint().ToString() + " " + Properties.Resources.sheet1 + " / " + domainInfo.DownloadPointLimit.ToString() + " " + Properties.Resources.sheet1;
                    // At 100 remaining points or fewer the bar switches to the error state: 100
                    // gives the error state, 101 stays normal.
                    if(domainInfo.RemainingPoint() <= 100)//残り100ポイント以下になったら赤色に
                    {
                        contract.PripayedPB.State = ProgressBar.VistaProgressBar.vState.Error;
                    }
                }
                else if(domainInfo.IsPostpaidUser())
                {
                    //ポスト
                    contract.groupBoxPostPayed.Visible = true;
                    contract.Height = 341;
                    // Postpaid domains see only this month's point count, inserted into the
                    // exportSheet resource format.
                    contract.PostpayedValue.Text = String.Format(Properties.Resources.exportSheet, domainInfo.MonthlyPointPresent.ToString());
                }
                else
                {
                    //上記以外（ないはずだけど）
                    contract.groupBoxCadOption.Visible = true;
                    // When neither plan matches, only the CAD option box is shown, in its own
                    // place.
                    contract.Height = 265;
                }

                //CAD変換オプションの表示/非表示
                if(domainInfo.EnableCadHpglOption())
                {
                    //有効
                    contract.CadOptionEnable.BackColor = Color.Lime;
                    contract.CadOptionDisable.BackColor = SystemColors.Control;
                }
                else
                {
                    contract.CadOptionEnable.BackColor = SystemColors.Control;
                    contract.CadOptionDisable.BackColor = Color.Lime;
                }
                // Lime marks whichever of the Enable and Disable labels matches the domain's CAD
                // option; the CAD box is made visible for every domain that is not on a free
                // trial.
                contract.groupBoxCadOption.Visible = true;
            }

            // The dialog is disposed as soon as it closes, because nothing is read back from it.
            contract.ShowDialog(this);
            contract.Dispose();
		}

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Opens the SetConpatiCad dialog modally with no taskbar entry; DoEvents lets pending
            // window messages run before the modal loop starts.
            var frm = new SetConpatiCad()
            {
                ShowInTaskbar = false,
            };
            Application.DoEvents();
            frm.ShowDialog(this);
            frm.Dispose();
        }

        /// <summary>
        /// 外部参照エラーログの表示
        /// </summary>
        private void 外部参照エラーログの表示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The DWG log folder comes from settings, with Class_fuc.GetDefaultDwgLogFolder() used
            // when the setting is empty.
            string dwgLogPath = Properties.Settings.Default.Env_DwgLog_LogFolder;
            if (string.IsNullOrEmpty(dwgLogPath))
            {
                dwgLogPath = Class_fuc.GetDefaultDwgLogFolder();
            }
            if (!Directory.Exists(dwgLogPath))
            {
                // ログ出力ディレクトリがなければ何もしない
                return;
            }

            bool selectFolderID_ret = true;
            string selectFolderID_ret_msg = "";
            // The result flag and message filled by Get_ProjectID are not checked; the returned ID
            // goes straight to the log dialog.
            string projectID = this.Get_ProjectID(ref selectFolderID_ret, ref selectFolderID_ret_msg);
            
            var frm = new fol_kanri.DwgWarningLog(dwgLogPath, projectID)
            {
                ShowInTaskbar = false,
            };
            Application.DoEvents();
            frm.ShowDialog(this);
            frm.Dispose();
        }

        private void ToolStripMenuItem_setting_UserLastLoginDateTime_Click(object sender, EventArgs e)
        {
			// Both Cursor.Current and this.Cursor are set to the wait cursor; the form's cursor is
			// reset right after loading, the global one only after the dialog closes.
			Cursor.Current = Cursors.WaitCursor;

            Utility.ProgressDialog progress = Utility.ProgressDialog.Instance;
            progress.Show(this);
            progress.Title = Properties.Resources.ApplicationTitle;
            progress.Message = Properties.Resources.DuringGetUserInfo;//読み込み中...

            var userLastLogin = new fol_kanri.UserLastLogin()
            {
                WebApi = Class_fuc._WebApi,
            };
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            // Server data is loaded before the dialog is shown, while the progress dialog is up,
            // and the progress dialog is closed so it is not left open during the modal dialog.
            userLastLogin.LoadServerData();
            progress.Close();
            this.Cursor = Cursors.Default;

            // 画面表示
            userLastLogin.ShowDialog(this);
            userLastLogin.Dispose();

			Cursor.Current = Cursors.Default;
        }
        
        private void toolStripMenuItem_setting_projectLimit_Click(object sender, EventArgs e)
        {
            bool api_ret = true;
            string api_ret_msg = "";
            // As in the log handler, the result flag and message from Get_ProjectID are not
            // checked.
            string projectID = this.Get_ProjectID(ref api_ret, ref api_ret_msg);
            var projectLimit = new fol_main.ProjectLimit(projectID)
            {
                WebApi = Class_fuc._WebApi,
            };
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            // Loads the limits for the project before the dialog is shown; only the wait cursor is
            // used here, with no progress dialog.
            projectLimit.LoadServerData();
            this.Cursor = Cursors.Default;

            projectLimit.ShowDialog(this);
            projectLimit.Dispose();
        }

        private void ToolStripMenuItem_file_Click(object sender, EventArgs e)
        {

        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            // Only raises the cancel flag on the shared web API object; the handler returns at
            // once without waiting for any download to stop.
            Class_fuc._WebApi.CancelDownload = true;
        }

        private void toolStripMenuItem_setting_proxy_Click(object sender, EventArgs e)
        {
            // The dialog gets the stored user, the password decrypted with a key from the
            // resources, and a "not used" flag that is the inverse of the UseProxy setting.
            var proxySettings = new fol_kanri.ProxySettings(
                Properties.Settings.Default.ProxyCredentialUser,
                Aes.DecryptString(
                    Properties.Settings.Default.ProxyCredentialPassword,
                    Properties.Resources.AesPassword),
                !Properties.Settings.Default.UseProxy);

            proxySettings.Title = Properties.Resources.ApplicationTitle;

            if (proxySettings.ShowDialog(this) == DialogResult.OK)
            {
                Properties.Settings.Default.ProxyCredentialUser = proxySettings.User;
                // The password is stored only in encrypted form and the settings are saved; the
                // web API object receives the plain text from the dialog instead.
                Properties.Settings.Default.ProxyCredentialPassword = Aes.EncryptString(
                    proxySettings.Password,
                    Properties.Resources.AesPassword);
                Properties.Settings.Default.Save();

                Properties.Settings.Default.UseProxy = !proxySettings.ProxyNotUsed;

                // The web API object gets the new user and password at once; nothing here passes
                // the UseProxy change to it.
                Class_fuc._WebApi.ProxyCredentialUser = Properties.Settings.Default.ProxyCredentialUser;
                Class_fuc._WebApi.ProxyCredentialPassword = proxySettings.Password;
            }
        }

        /// <summary>
        /// 文書情報に記録されているリストを更新、Nullオブジェクトの場合は１度もリスト更新をしていない
        /// 一旦ワークに取得（更新した可能性もあるので比較用）して、無くなったオブジェクトがあれば削除）
        /// </summary>
        private bool UpdateDocument()
        {
            // Nothing is merged until the document list has been fully fetched; the method then
            // only reports that flag, and the tree click handler stops when it is false.
            if (ApplicationData.Instance.GetDocumentListCompletion)
            {
                // フォルダの文書リストを作成が終わっている場合
                // 文書情報を更新
                bool selectFolderID_ret = true;
                string selectFolderID_ret_msg = "";
                // The result flag and message are not checked; an empty or null folder ID skips
                // the merge.
                string documentListFolderId = this.GetSelectFolderID(ref selectFolderID_ret, ref selectFolderID_ret_msg);
                if (!string.IsNullOrEmpty(documentListFolderId))
                {
                    // ツリーのフォルダリスト生成済み（フォルダが存在）
                    // 文書を取得する必要があるかどうかチェックする
                    int index = Class_fuc.localProject.FolTUFile_lst.FindIndex(
                        delegate(Class_fuc.FolTUFile data) { return data.FolID == documentListFolderId; });
                    if (index >= 0)
                    {
                        // A fileNum of -1 marks a folder whose local list has not been built yet,
                        // and only such folders are merged.
                        if (Class_fuc.localProject.FolTUFile_lst[index].fileNum == -1)
                        {
                            // リストの作成が終わってない場合
                            // 文書リストを再取得
                            // ツリーのフォルダリストの中にオブジェクトが存在
                            // ワークにあらかじめ取得しておいた一覧を更新
                            Class_fuc.FolTUFile fol = Class_fuc.localProject.FolTUFile_lst.ElementAt(index);
                            // Only entries whose FolderId equals the folder are considered, and a
                            // FileId already in TUFile_lst is skipped, so repeated runs add no
                            // duplicates.
                            foreach (var user_file in ApplicationData.Instance.CloneDocumentList())
                            {
                                if (fol.FolID == user_file.FolderId)
                                {
                                    if (Class_fuc.localProject.FolTUFile_lst[index].TUFile_lst.Find(
                                        delegate(TCWebAPI.TerioUserFile x) { return x.FileId == user_file.FileId; }) == null)
                                    {
                                        // ワークにまだ取得していない情報がある場合、追加
                                        Class_fuc.localProject.FolTUFile_lst[index].TUFile_lst.Add(user_file);
                                        // The count starts from 0 with the first added file and
                                        // rises by one per file, so three new files take fileNum
                                        // from -1 to 3; after that the folder no longer counts as
                                        // unbuilt and later calls skip it. If nothing is added, it
                                        // stays -1.
                                        if (Class_fuc.localProject.FolTUFile_lst[index].fileNum == -1)
                                        {
                                            Class_fuc.localProject.FolTUFile_lst[index].fileNum = 0;
                                        }
                                        Class_fuc.localProject.FolTUFile_lst[index].fileNum++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return ApplicationData.Instance.GetDocumentListCompletion;
        }

        // 他のビューワから呼ばれるのでInvokeして処理を行スレッドに移譲する
        public void StartViewerSavePdf()
        {
            // Invoke runs the block on the form's UI thread and blocks the caller until it
            // finishes; closing the viewer, saving and printing stay disabled while the PDF is
            // saved.
            this.Invoke((MethodInvoker)(() =>
            {
                toolStripStatusLabel_state.Text = Properties.Resources.msg_BeginTakeOut;
                button_closeViewer.Enabled = false;
                pdfView1.savePdfButton.Enabled = false;
                pdfView1.buttonPrint.Enabled = false;
            }));
        }

        // 他のビューワから呼ばれるのでInvokeして処理を行スレッドに移譲する
        public void EndViewerSavePdf()
        {
            this.Invoke((MethodInvoker)(() =>
            {
                toolStripStatusLabel_state.Text = Properties.Resources.msg_TakingCompletion;
                button_closeViewer.Enabled = true;
                pdfView1.savePdfButton.Enabled = true;
                // Print is enabled again only when ApplicationData allows printing; save and close
                // are always enabled again.
                pdfView1.buttonPrint.Enabled = ApplicationData.Instance.CanPrint();
            }));
        }

        // 他のビューワから呼ばれるのでInvokeして処理を行スレッドに移譲する
        public void PrintStart()
        {
            this.Invoke((MethodInvoker)(() =>
            {
                // Locks the same buttons as StartViewerSavePdf, but without a status message.
                button_closeViewer.Enabled = false;
                pdfView1.savePdfButton.Enabled = false;
                pdfView1.buttonPrint.Enabled = false;
            }));
        }

        // 他のビューワから呼ばれるのでInvokeして処理を行スレッドに移譲する
        public void PrintEnd()
        {
            this.Invoke((MethodInvoker)(() =>
            {
                // PrintEnd and PrintCancel restore the same buttons; printing again depends on
                // CanPrint().
                button_closeViewer.Enabled = true;
                pdfView1.savePdfButton.Enabled = true;
                pdfView1.buttonPrint.Enabled = ApplicationData.Instance.CanPrint();
            }));
        }

        // 他のビューワから呼ばれるのでInvokeして処理を行スレッドに移譲する
        public void PrintCancel()
        {
            this.Invoke((MethodInvoker)(() =>
            {
                button_closeViewer.Enabled = true;
                pdfView1.savePdfButton.Enabled = true;
                pdfView1.buttonPrint.Enabled = ApplicationData.Instance.CanPrint();
            }));
        }

        private void ToolStripMenuItem_setting_MailDelivery_Click(object sender, EventArgs e)
        {

            // The dialog starts from the two stored mail settings.
            var mailDeliverySetting = new fol_kanri.MailDeliverySetting(
                Properties.Settings.Default.MailDeliveryProjectParticipation,
                Properties.Settings.Default.PasswordReset);

            if (mailDeliverySetting.ShowDialog(this) == DialogResult.OK)
            {
                // On OK both settings take the dialog's values; on Cancel they keep their current
                // values.
                Properties.Settings.Default.MailDeliveryProjectParticipation = mailDeliverySetting.SendMail;
                Properties.Settings.Default.PasswordReset = mailDeliverySetting.PasswordReset;
            }
        }

        private void buttonManagementUser_Click(object sender, EventArgs e)
        {
            managementUser();
        }

        private void buttonManagementProject_Click(object sender, EventArgs e)
        {
            managementProject();
        }


        /// <summary>
        /// ユーザー管理
        /// </summary>
        private void managementUser()
        {
            // 危険リストが１つでもある場合は確認を発信する
            if (noneFile_lst.Count > 0 || noneFileListRawData.Count > 0)
            {
                // Any entry in noneFile_lst or noneFileListRawData triggers a Yes/No prompt; No
                // leaves without saving or opening anything.
                if (MessageBox.Show(this, Properties.Resources.msg_ConfNoneFileUserManage,
                    Properties.Resources.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    DialogResult.No)
                {
                    return;
                }
            }
            // Saves and pauses auto-update before the admin form is loaded; the flag is cleared
            // only at the end, after the sign-in and list redraw.
            main_save();
            pauseAutoUpdate_flg = true;

			Utility.ProgressDialog progress = Utility.ProgressDialog.Instance;
			progress.Show(this);
			progress.Title = Properties.Resources.ApplicationTitle;
			progress.Message = Properties.Resources.DuringUserListMaking;//一覧作成中...

			var frm = new FormAdminUser()
			{
				WebApi = Class_fuc._WebApi,
			};
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
			// Loads the user list while the progress dialog is shown, then closes the progress
			// dialog before the modal form opens.
			frm.LoadServerData();
            this.Cursor = Cursors.Default;
            progress.Close();
			frm.ShowDialog(this);

            // 権限情報反映（再認証）
            string login_Msg = "";
            // Signing in again picks up rights changed in the admin form, and the message is not
            // used; the main panel is then shown and the list redrawn only when the TS1 right is
            // set.
            Class_fuc.ReSignIn(ref login_Msg);
            Panel_Select(FormPanelMode.main);
            if (Class_fuc._Auth_flg.TS1)
            {
                View_List();
            }

			// The form is disposed only after ShowDialog returns and the view has been refreshed.
			frm.Dispose();
            pauseAutoUpdate_flg = false;
        }

        /// <summary>
        /// 案件管理
        /// </summary>
        private void managementProject()
        {
            // 危険リストが１つでもある場合は確認を発信する
            if (noneFile_lst.Count > 0 || noneFileListRawData.Count > 0)
            {
                if (MessageBox.Show(this, Properties.Resources.msg_ConfNoneFileProjectManage,
                    Properties.Resources.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    DialogResult.No)
                {
                    return;
                }
            }

            main_save();
            pauseAutoUpdate_flg = true;

			Utility.ProgressDialog progress = Utility.ProgressDialog.Instance;
			progress.Show(this);
			progress.Title = Properties.Resources.ApplicationTitle;
			progress.Message = Properties.Resources.DuringProjectListMaking;//プロジェクト一覧読み込み中...

			// The current project ID is kept so the combo box can select it again after the form
			// closes.
			string projectId = Class_fuc.GetProjectID();
			var frm = new FormPrjUser()
			{
				UsedProjectId = projectId,
				WebApi = Class_fuc._WebApi,
			};
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
			frm.LoadServerData();
            this.Cursor = Cursors.Default;
            progress.Close();
			frm.ShowDialog(this);

            // 権限情報反映（再認証）
            string login_Msg = "";
            Class_fuc.ReSignIn(ref login_Msg);
            // Restores the project selection; if no project is left, the cloud tree is cleared.
            SetComboboxProject(projectId);
            if (comboBox_projectSelect.Items.Count == 0)
            {
                treeView_cloud.Nodes.Clear();
            }
            Panel_Select(FormPanelMode.main);
            if (Class_fuc._Auth_flg.TS1)
            {
                View_List();
            }
            frm.Dispose();
            pauseAutoUpdate_flg = false;
        }

        private void PhotoAlbumCampaignExpiration()
        {
            DateTime today = DateTime.Now;

            // Only domains not on a free trial that lack the photo album user-define right get the
            // notice.
            if (Class_fuc._WebApi.Domain.IsTrialUser() != CloudClass.TrialStatus.Free &&
                !Class_fuc._WebApi.Domain.HasPhotoAlbumUserDefine()
                )
            {
                // The notice appears only inside a fixed window, with the start included and the
                // end excluded, compared against local time including the time of day.
                DateTime since = new DateTime(2016, 8, 1);
                DateTime limit = new DateTime(2016, 8, 11);
                
                if (today >= since && today < limit)
                {
                    // The box is shown from a task with DefaultDesktopOnly, so this method does
                    // not wait for it to be closed.
                    Task.Factory.StartNew(() =>
                        MessageBox.Show(
                            this,
                            Properties.Resources.info_PhotoAlbumUserDefineExpired,
                            Properties.Resources.ApplicationTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Information,
                            MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly));
                }
            }

        }

        private void ToolStripMenuItem_Manual_PhotoAlbum_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the manual path from PhotoAlbumData through the shell; any failure, such
                // as a missing file or no program for it, shows the same error message.
                System.Diagnostics.Process.Start(PhotoAlbum.PhotoAlbumData.Instance.Manual2);
            }
            catch
            {
                MessageBox.Show(this, Properties.Resources.err_ShowManual, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ToolStripMenuItem_Manual_DWGtoPDF_Click(object sender, EventArgs e)
        {
            try
            {
                // The DWG and JW manuals are PDF files expected beside the executable; any
                // exception from Process.Start is caught and reported.
                System.Diagnostics.Process.Start(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "ManualDWG.pdf"));
            }
            catch
            {
                MessageBox.Show(this, Properties.Resources.err_ShowManual, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ToolStripMenuItem_Manual_JWtoPDF_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "ManualJW.pdf"));
            }
            catch
            {
                MessageBox.Show(this, Properties.Resources.err_ShowManual, Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void PhotoDLStart()
        {
            // These two methods set the label directly, without Invoke, so they must be called on
            // the UI thread.
            toolStripStatusLabel_state.Text = Properties.Resources.msg_PhotoDownloading;
        }

        public void PhotoDLComplete()
        {
            toolStripStatusLabel_state.Text = Properties.Resources.msg_PhotoDLComplete;
        }

        private void treeView_cloud_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Selects the node under the mouse so that a right click also changes the selection.
            Point p = new Point(e.X, e.Y);
            treeView_cloud.SelectedNode = this.treeView_cloud.GetNodeAt(p);

            bool isShowList = true;
            // Any list item whose text has an extension stops the refresh: "plan.pdf" blocks it,
            // while "folder" does not.
            foreach (ListViewItem item in listView_cloud.Items)
            {
                // リストに拡張子が付いてるファイルがあったらフォルダ内のプレビューを表示しない。
                if (!String.IsNullOrEmpty(Path.GetExtension(item.Text)))
                {
                    isShowList = false;
                    break;
                }

            }

            if (isShowList)
            {
                // クリックされた yPath
                string yPath = RemoveProjectName(treeView_cloud.SelectedNode.FullPath).Replace("\\", "/");
                // ノードからフォルダー ID を取得
                string documentListFolderId = "";

                WebAPI.TerioFolder searchFolder = Class_fuc.GetFolder_lst().Find(
                    delegate(WebAPI.TerioFolder data) { return data.Name == yPath; } );

                // An unmatched path leaves the ID empty, and the empty ID is still passed on.
                if (searchFolder != null)
                {
                    documentListFolderId = searchFolder.Id;
                }

                // パスをもとにIDを取得し、そのフォルダの待機ファイルを取得
                Class_fuc.Set_ConvertStaut(documentListFolderId, ref waitFile_lst);
                // waitFile_lst is filled for the folder before UpdateDocument runs; if the
                // document list is not complete, the view is left as it is.
                if (!UpdateDocument())
                {
                    return;
                }
                View_List();

                // The status label shows the Name of the clicked node from the event arguments,
                // not of SelectedNode.
                labelStatus.Text = e.Node.Name;

                this.EnableAddBtn(true);

                // The preview panel is cleared whenever a node is selected.
                if (treeView_cloud.SelectedNode != null)
                {
                    this.pdfView1.PreViewPanel.ClearDraw();
                }
            }
        }
    }
}
