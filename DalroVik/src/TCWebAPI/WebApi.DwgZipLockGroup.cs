/*
 * Packs drawing files and the files they reference into nested zip archives for upload, and wraps
 * the server calls for project listing, member mails and group locking. The two zip builders walk
 * a DwgInfo list. For each error-free drawing they put its xref, image, ctb and setting files
 * under a "refNNNNN" folder in a reference archive, store each shx font once under "shx", and copy
 * the drawing into a temp folder. They then write filelist.txt mapping folders to drawing names
 * and save drawings, filelist.txt and tcrref.zip together in tcr.zip. Each lock and mail method
 * builds form fields, posts them through AdminApiCall and, on RetCode 0 or 800, passes the raw
 * response to a Get... parser that fills the caller's list. Dispose removes the paths recorded in
 * tempPathList and tempFileList.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Drawing.Imaging;
using System.Xml.Linq;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ionic.Zip;
using Microsoft.VisualBasic.FileIO;

using WebAPI;
using DwgTool;
using System.Text;

namespace TCWebAPI
{
    public partial class WebApi : IDisposable
    {
        /// <summary>
        /// Clears the read-only flag across a whole tree: first the directory itself, then the
        /// files directly inside it, then each subdirectory through recursion. Only entries that
        /// actually carry ReadOnly are changed.
        /// </summary>
        public static void RemoveReadonlyAttribute( DirectoryInfo dirInfo )
        {
            //base case
            if ( ( dirInfo.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
            {
                // Assigning Normal replaces the whole attribute set rather than removing only the
                // ReadOnly bit, so other flags on the same entry are dropped as well.
                dirInfo.Attributes = FileAttributes.Normal;
            }

            // Only files at this level are handled here; files in deeper folders are reached
            // through the recursive call below.
            foreach ( var fi in dirInfo.GetFiles() )
            {
                if ( ( fi.Attributes & FileAttributes.ReadOnly ) == FileAttributes.ReadOnly )
                {
                    fi.Attributes = FileAttributes.Normal;
                }
            }

            foreach ( var di in dirInfo.GetDirectories() )
            {
                RemoveReadonlyAttribute( di );
            }
        }

        //アップロード処理サブルーチンです
        public int MakeDwgZip2( List<DwgTool.DwgInfo> dwgInfoList, ref string zipPath )
        {
            // The ref output is set first, to tcr.zip inside its own random folder. That folder is
            // separate from tempFolder, so the finished archive survives the cleanup in the
            // finally block. The method returns 0 on success, -1 on any exception and -2999 when
            // the user cancels a copy.
            zipPath = Path.Combine(GetTerioRandomFolderName(), "tcr.zip");
            try
            {
                // Removes a leftover archive at the same path. Any failure is ignored, for example
                // when the file does not exist.
                File.Delete( zipPath );
            }
            catch { }

            //いらなくなった古いコードを .tcrに残している人がいるかもしれないので
            //とりあえず tcr.zip内には、使われないtcr.zip と filelist.txt も入れておこう.
            string tempFolder = GetTerioRandomFolderName();
            // Manifest name. The file is written into tempFolder and later stored at the root of
            // tcr.zip.
            string TXT = "filelist.txt";

            //ファイル名一覧.
            NameValueCollection filelist = new NameValueCollection();

            // txtZip collects the reference files and is later saved as tcrref.zip. Shift_JIS
            // makes Japanese entry names in the archive use that encoding.
            ZipFile txtZip = new ZipFile( Encoding.GetEncoding("Shift_JIS"));
            // tcrZip is the outer archive that holds the copied drawings, filelist.txt and the
            // saved tcrref.zip.
            ZipFile tcrZip = new ZipFile(Encoding.GetEncoding("Shift_JIS"));

            // ini.viewファイルを同梱するとソースパスが書き換わってしまうので何もしない除外ファイルをzipファイルに入れる.
            txtZip.AddEntry("shx/dummy.txt", " ");

            try
            {
                // The list index, not a count of packaged drawings, drives the folder number. So
                // if item 1 has an error, items 0 and 2 become ref00001 and ref00003, leaving a
                // gap.
                for ( int i = 0; i < dwgInfoList.Count(); ++i )
                {
                    // Drawings with a non-zero ErrorNo are skipped completely: no reference files,
                    // no copy and no filelist line.
                    if ( dwgInfoList[i].ErrorNo == 0 )
                    {
                        string navDir = "ref";
                        // The "00000" format pads to five digits, so i = 11 gives "ref00012".
                        // Numbers above 99999 simply grow longer.
                        navDir += ( i + 1 ).ToString("00000");

                        //ファイルを追加する.
                        foreach ( var x in dwgInfoList[i].XrefFileNames )
                        {
                            // AddFile with a directory argument stores the file under navDir with
                            // only its file name kept. In DotNetZip, adding two entries with the
                            // same name to one folder throws, which ends in the catch that returns
                            // -1.
                            txtZip.AddFile( x, navDir );
                        }
                        foreach ( var x in dwgInfoList[i].ImageFileNames )
                        {
                            txtZip.AddFile( x, navDir );
                        }
                        foreach ( var x in dwgInfoList[i].CtbFileNames )
                        {
                            txtZip.AddFile( x, navDir );
                        }

                        // The setting file is added without checking for it; the sibling method
                        // below relies on DWG info always supplying one.
                        txtZip.AddFile( dwgInfoList[i].SettingFileName, navDir );

                        foreach ( var x in dwgInfoList[i].ShxFileNames )
                        {
                            // Fonts are shared by all drawings, so the check is on the archive
                            // path "shx/<name>". A font used by several drawings is stored once,
                            // and the first source file with that name wins.
                            string path = "shx/" + Path.GetFileName( x );

                            if ( !txtZip.EntryFileNames.Contains( path ) )
                            {
                                txtZip.AddFile( x, "shx" );
                            }
                        }

                        //アップロードする図面ファイルを対象フォルダへコピーする.
                        //サーバ側ファイル名が重複する場合があるため(親DWGだが［\］が含まれてしまう場合)
                        string fileName = Path.Combine( tempFolder, dwgInfoList[i].ServerSideName);
                        try
                        {
                            // UIOption.AllDialogs shows the shell's progress and error dialogs for
                            // the copy. If the user cancels, OperationCanceledException is raised.
                            FileSystem.CopyFile( dwgInfoList[i].DwgFileName, fileName, UIOption.AllDialogs );
                        }
                        catch ( System.OperationCanceledException )
                        {
                            Class_fuc._WebApi.CancelDownload = true; //キャンセルへ変更.
                            // This return still runs the finally block, so tempFolder is deleted
                            // and tcrZip is disposed on cancel too.
                            return -2999;
                        }
                        // The drawing copy goes to the root of tcr.zip under its ServerSideName.
                        tcrZip.AddFile( fileName, "" );

                        // Keys are built from distinct indices, so each Add creates its own key
                        // instead of appending to an existing one.
                        filelist.Add( navDir, fileName );
                    }
                }

                //ファイルのパスを取得する.
                string text_File = Path.Combine(tempFolder, TXT);

                //ファイルの内容を作成する
                StreamWriter writer = new StreamWriter(text_File, false, Encoding.GetEncoding("shift_jis"));
                string str = "";
                for ( int i = 0; i < filelist.Count; ++i )
                {
                    // filelist[i] reads the value at index i. GetFileName drops the temp folder
                    // part, so only the name stored in tcr.zip is written.
                    str += filelist.Keys[i] + "=" + Path.GetFileName( filelist[i] ) + "\n";
                }

                //書出し
                writer.Write( str );
                // The writer must be closed before tcrZip.Save reads this file from disk.
                writer.Close();

                //参照ファイルのアーカイブが重いので、参照ファイルだけのアーカイブを作る
                string refpath = Path.Combine(tempFolder, "tcrref.zip");
                try
                {
                    // The reference archive is written to disk first so it can be added to the
                    // outer archive as a single nested zip file.
                    txtZip.Save( refpath );
                }
                finally
                {
                    // txtZip is disposed whether or not Save succeeded.
                    txtZip.Dispose();
                }

                //本体ファイルのアーカイブを作る.
                tcrZip.AddFile( text_File, "" );
                // tcrref.zip sits at the root of tcr.zip next to filelist.txt and the drawings.
                tcrZip.AddFile( refpath, "" );

                // DotNetZip reads the added source files at Save time. That is why the temp folder
                // is deleted only in the finally block that runs after this call.
                tcrZip.Save(zipPath);
            }
            catch ( Exception ex )
            {
                // Any failure returns -1. zipPath still holds the target path, but the file may be
                // missing or incomplete.
                return -1;
            }
            finally
            {
                // Deletion errors are swallowed so that tcrZip is still disposed.
                try
                {
                    // カレントフォルダの削除
                    DeleteDirectory( tempFolder );
                }
                catch { }
                tcrZip.Dispose();
            }

            // Reached only when both archives were saved without an exception.
            return 0;
        }
        /// <summary>
        /// Same packaging as MakeDwgZip2, but progress lives in control.RoopValue. The loop starts
        /// from its current value and moves it past every item, whether packaged or skipped, so a
        /// caller can watch or resume the progress. Output files go to control.TempPath, and
        /// control.ZipName is updated to the new tcr.zip on success. Returns 0 on success and -1 on
        /// failure.
        /// </summary>
        public static int MakeDwgZip( List<DwgTool.DwgInfo> dwgInfoList, DwgZipControl control )
        {
            try
            {
                //干渉データの適用などのために、前回アップロードしたzipファイルを削除しておきましょう
                try
                {
                    // Removes the archive named by the previous run before building a new one. A
                    // missing file or a null ZipName only raises an exception that is ignored
                    // here.
                    File.Delete( control.ZipName );
                }
                catch { }

                //いらなくなった古いコードを .tcrに残している人がいるかもしれないので
                //とりあえず tcr.zip内には、使われないtcr.zip と filelist.txt も入れておこう.
                string TXT = "filelist.txt";

                //ファイル名一覧.
                NameValueCollection filelist = new NameValueCollection();

                ZipFile txtZip = new ZipFile( Encoding.GetEncoding("Shift_JIS"));
                ZipFile allZip = new ZipFile(Encoding.GetEncoding("Shift_JIS"));

                // ini.viewファイルを同梱するとソースパスが書き換わってしまうので何もしない除外ファイルをzipファイルに入れる.
                txtZip.AddEntry("shx/dummy.txt", " ");

                // Counts drawings that were actually copied and added, which excludes those
                // skipped for a non-zero ErrorNo.
                int entryCount = 0;

                string tempFolder;
                try
                {
                    // Unlike MakeDwgZip2, this uses a fixed "TCCUpload" folder under the user's
                    // temp path. CreateDirectory does nothing if the folder already exists.
                    tempFolder = Path.Combine( Path.GetTempPath(), "TCCUpload" );
                    Directory.CreateDirectory( tempFolder );
                }
                catch ( System.Exception ex )
                {
                    // Reports the failure with a dialog that includes the exception message, then
                    // returns -1 without changing RoopValue.
                    MessageBox.Show(DalroVik.Properties.Resources.FaiedlCreateTempFolder + "[" + ex.Message + "]", DalroVik.Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return -1;
                }

                try
                {
                    // If RoopValue already equals or exceeds the list count, nothing is packaged.
                    // The archives then hold only the dummy entry, filelist.txt and tcrref.zip.
                    while ( control.RoopValue < dwgInfoList.Count() )
                    {
                        if ( dwgInfoList[control.RoopValue].ErrorNo == 0 )
                        {
                            string navDir = "ref";
                            // Numbering comes from RoopValue + 1, so a resumed run keeps folder
                            // numbers in line with the list indices.
                            navDir += ( control.RoopValue + 1 ).ToString("00000");

                            //外部参照ファイルを圧縮ファイルに格納する
                            foreach ( var x in dwgInfoList[control.RoopValue].XrefFileNames )
                            {
                                txtZip.AddFile( x, navDir );
                            }

                            //貼込み画像を圧縮ファイルに格納する
                            foreach ( var x in dwgInfoList[control.RoopValue].ImageFileNames )
                            {
                                txtZip.AddFile( x, navDir );
                            }

                            //Layoutタブの印刷設定があれば圧縮ファイルに格納する
                            foreach ( var x in dwgInfoList[control.RoopValue].CtbFileNames )
                            {
                                txtZip.AddFile( x, navDir );
                            }

                            //印刷設定は指定されているものと決め打ちして圧縮ファイルに格納する（ない場合はDWG情報でreturnされない）.
                            txtZip.AddFile( dwgInfoList[control.RoopValue].SettingFileName, navDir );

                            //SHXフォント名を圧縮ファイルに格納する//圧縮ファイルにSHXファイルがある場合は格納しない
                            foreach ( var x in dwgInfoList[control.RoopValue].ShxFileNames )
                            {
                                string path = "shx/" + Path.GetFileName(x);

                                if ( !txtZip.EntryFileNames.Contains( path ) )
                                {
                                    txtZip.AddFile( x, "shx" );
                                }
                            }

                            //配置した図面ファイルに同じ名前がある場合、エラーが発生するので、ユニークな名前を付与する
                            string fileName = Path.Combine(tempFolder, dwgInfoList[control.RoopValue].ServerSideName);
                            // File.Copy without overwrite throws if a file with the same
                            // ServerSideName is already in TCCUpload. That exception lands in the
                            // catch below.
                            File.Copy( dwgInfoList[control.RoopValue].DwgFileName, fileName );
                            allZip.AddFile( fileName, "" );

                            filelist.Add( navDir, fileName );

                            ++entryCount;
                        }
                        // The counter advances for every index, so the while loop ends even when
                        // drawings are skipped.
                        control.RoopValue++;
                    }
                }
                catch
                {
                    // カレントフォルダの削除
                    DeleteDirectory(tempFolder);

                    // Returning from this inner catch skips the outer catch, so RoopValue stays at
                    // the index that failed instead of being set to the list count.
                    return -1;
                }

                //Zip添付ファイル名を搾取する.
                string text_File = Path.Combine(control.TempPath, TXT);

                //ファイルが日本語の時のため、Shift_JISで出力する
                StreamWriter writer = new StreamWriter( text_File, false, Encoding.GetEncoding("shift_jis") );
                string str = "";

                //リストを１件ずつ配列に移し変えている.
                for ( int cnt = 0; cnt < filelist.Count; cnt++ )
                {
                    // Same line format as MakeDwgZip2. An example is "ref00003=<name>\n" for the
                    // third list item.
                    str += filelist.Keys[cnt] + "=" + Path.GetFileName( filelist[cnt] ) + "\n";
                }

                //書き出す
                try
                {
                    writer.Write(str);
                    writer.Close();

                    //参照ファイルをまとめる.ＺＩＰアーカイブを分けている.
                    string tcr_pathref = System.IO.Path.Combine(control.TempPath, "tcrref.zip");
                    // tcrref.zip is saved in control.TempPath, and the cleanup below leaves it in
                    // place.
                    txtZip.Save(tcr_pathref);
                    txtZip.Dispose();

                    //図面の.zipアーカイブを作る
                    allZip.AddFile(text_File, "");
                    allZip.AddFile(tcr_pathref, "");

                    string zipPath = System.IO.Path.Combine(control.TempPath, "tcr.zip");
                    allZip.Save(zipPath);
                    // ZipName changes only after a successful Save. On failure it still names the
                    // earlier path, whose file was deleted at the start.
                    control.ZipName = zipPath;

                    FileInfo fi = new FileInfo( zipPath );
                    long fsize = fi.Length;
                }
                catch ( Exception ex )
                {
                    return -1;
                }
                finally
                {
                    try
                    {
                        File.Delete( text_File );

                        // カレントフォルダの削除
                        DeleteDirectory( tempFolder );
                    }
                    catch
                    {
                    }

                    // allZip is disposed on success and on failure within this block.
                    allZip.Dispose();
                }
            }
            catch
            {

                // Reached by exceptions outside the inner handlers, for example while creating the
                // manifest writer. Setting RoopValue to the count makes any loop driven by it
                // stop.
                control.RoopValue = dwgInfoList.Count();

                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Deletes every recorded temp folder and temp file. Each deletion has its own try, so one
        /// failure does not stop the rest, and the outer try covers errors while enumerating the
        /// lists. The lists are not cleared, so a later call, such as the one from the finalizer,
        /// tries the same paths again.
        /// </summary>
        public void Dispose()
        {
            try
            {
                foreach ( string s in tempPathList )
                {
                    try
                    {
                        DeleteFolderAndFile( s );
                    }
                    catch { }
                }

                foreach ( string s in tempFileList )
                {
                    try
                    {
                        File.Delete( s );
                    }
                    catch { }
                }
            }
            catch { }
        }

        ~WebApi()
        {
            // Runs the same cleanup when the garbage collector finalizes an instance that was
            // never disposed.
            Dispose();
        }

        /// <summary>
        /// Fetches the project list from project_List.php with no form fields. If AccesPage returns
        /// false, ret is returned as AccesPage left it. Otherwise the response is parsed, and on
        /// retcode 0 retList_ is refilled with one TerioProject per "project" element. Parse
        /// failures give ErrorCode -2006.
        /// </summary>
        public WebApiRetern Project_List(List<TerioProject> retList_)
        {
            var ret = new WebApiRetern();

            HttpWebResponse res = null;
            NameValueCollection nvc = new NameValueCollection();
            try
            {
                if ( !AccesPage( nvc, "project_List.php", ret, ref res, false, 0 ) )
                {
                    // The response is closed by the finally block even on this early return.
                    return ret;
                }

                string res_str = "";

                try
                {
                    using ( StreamReader ans = new StreamReader( res.GetResponseStream(), Encoding.GetEncoding( "Shift_JIS" ) ) )
                    {
                        // The body is read as Shift_JIS and wrapped in an XML declaration and a
                        // <root> element, because the server's output is a fragment with several
                        // top-level elements.
                        res_str = "<?xml version=\"1.0\" encoding=\"shift_jis\"?>\n<root>\n" + ans.ReadToEnd() + "\n</root>";
                    }

                    ret.XML = res_str;

                    if ( CloudClass.IniSettings.UseLog >= 3 )
                    {
                        ret.WriteLog( DalroVik.Properties.Resources.msg_ProjectListGet );
                    }

                    XElement xml_doc = XElement.Parse( res_str );

                    //戻り値
                    int tmp = 0;
                    // A missing retcode element makes .Value throw, which the catch turns into
                    // ErrorCode -2006.
                    int.TryParse( xml_doc.Element( "retcode" ).Value, out tmp );
                    ret.RetCode = tmp;

                    //正常取得
                    if (ret.RetCode != 0)
                    {
                        // On a non-zero retcode the caller's list is left untouched, because Clear
                        // only runs after this check.
                        return ret;
                    }

                    // Reads root/projects/project. project_cd becomes the Id and project_nm
                    // becomes the Name.
                    var files = from prj in xml_doc.Elements("projects").Elements("project")
                                select new
                                {
                                    project_code = prj.Element("project_cd"),
                                    project_name = prj.Element("project_nm"),
                                };

                    retList_.Clear();

                    foreach ( var value in files )
                    {
                        TerioProject t = new TerioProject();
                        // The object is added before its fields are set. This works because the
                        // list holds a reference to the same object.
                        retList_.Add( t );
                        t.Id = value.project_code == null ? "" : (string)value.project_code;
                        t.Name = value.project_name == null ? "" : (string)value.project_name;
                    }
                }
                catch
                {
                    ret.ErrorCode = -2006;
                    return ret;
                }

                return ret;
            }
            finally
            {
                // Closes the response on every exit path, including exceptions and early returns.
                if ( res != null )
                    res.Close();
            }
        }

        /// <summary>
        /// Sends a mail request for adding each user to one project. Fields are indexed per user,
        /// so two users give method[0], method[1], accountId[0], accountId[1] and so on, all with
        /// the same projectId. passwordReset_ must have at least as many items as userId_, or
        /// indexing it throws.
        /// </summary>
        public WebApiRetern SendMailAddProjectMember(string prjidId_, List<string> userId_, List<bool> passwordReset_, List<TerioAddProjectMemberMail> retList_ = null)
        {
            var vars = new NameValueCollection();

            vars.Add("p", "pc");

            for ( int i = 0; i < userId_.Count(); ++i )
            {
                vars.Add("method[" + i + "]", "addProjectMember");
                vars.Add("projectId[" + i + "]", prjidId_);
                vars.Add("accountId[" + i + "]", userId_[i]);
                // true is sent as "1" and false as "0".
                vars.Add("isPasswordResetAtFirst[" + i + "]", !passwordReset_[i] ? "0" : "1");
            }

            string res = null;
            var res_ = AdminApiCall(vars, "service/service_send_mail.php", ref res);
            // RetCode 800 is handled like 0: the response is parsed and, below, no exception is
            // raised for it.
            if ( res_.RetCode == 0 || res_.RetCode == 800 )
            {
                GetMailAddProjectMember(res, res_, retList_);
            }

            if ( _useException )
            {
                // With _useException set, a non-zero ErrorCode, or a RetCode other than 0 and 800,
                // becomes a WebApiException that carries the result.
                if ( res_.ErrorCode  != 0 || ( res_.RetCode != 0 && res_.RetCode != 800 ))
                {
                    throw new WebApiException( res_.ErrorStr, res_ );
                }
            }
            return res_;
        }
        //Webアクセス時のメール送信結果を格納するメソッド
        private void GetMailAddProjectMember(string res_, WebApiRetern result, List<TerioAddProjectMemberMail> mailList_ = null)
        {
            // The raw response is stored and, at log level 4 or higher, logged before the null
            // check. So this happens even when the caller asked for no list.
            result.XML = res_;

            if ( CloudClass.IniSettings.UseLog >= 4 )
            {
                result.WriteLog("");
            }
            if(mailList_ == null)
            {
                return;
            }

            try
            {
                XElement xml_doc = XElement.Parse(res_);

                // Each "row" element becomes one entry. Missing child elements become empty
                // strings below.
                var files = from q in xml_doc.Elements( "row" )
                            select new
                            {
                                errorDetail = q.Element( "errorDetail" ),
                                prectCode = q.Element("project_cd"),
                                id = q.Element("account_id"),
                                isPasswordResetAtFirst = q.Element("isPasswordResetAtFirst"),
                                dynamic = q.Element("dynamic"),
                        };

                // The caller's list is cleared only once parsing has succeeded, so on malformed
                // XML it keeps its old content.
                mailList_.Clear();

                // Reset to 0; nothing in this method increases it.
                result.WarningCount = 0;

                foreach(var value in files)
                {
                    TerioAddProjectMemberMail tamail = new TerioAddProjectMemberMail();
                    mailList_.Add(tamail);
                    tamail.ErrorDetail					= value.errorDetail					== null ? "":(string)value.errorDetail;
                    tamail.ProjectID					= value.prectCode					== null ? "":(string)value.prectCode;
                    tamail.UserID						= value.id							== null ? "":(string)value.id;
                    tamail.IsPasswordResetAtFirst		= value.isPasswordResetAtFirst		== null ? "":(string)value.isPasswordResetAtFirst;
                    tamail.Dynamic						= value.dynamic						== null ? "":(string)value.dynamic;

                }
            }
            catch
            {
                result.ErrorCode = -2006;
                return;
            }
        }

        // ダウンロード・編集中グループのロック
        public WebApiRetern LockGroup(List<string> groupIds_, List<TerioLockGroup> retList_ = null, int lockStatus = 1)
        {
            // Locks each group in groupIds_ with the same lockStatus, which defaults to 1. For
            // ["G1", "G2"] the fields are method[0]=lock, group_cd[0]=G1, lock_status[0]=1, and
            // the same with index 1 for G2.
            var vars = new NameValueCollection();

            vars.Add("p", "pc");

            for ( int i = 0; i < groupIds_.Count(); ++i )
            {
                vars.Add("method[" + i + "]", "lock");
                vars.Add("group_cd[" + i + "]", groupIds_[i]);
                vars.Add("lock_status[" + i + "]", lockStatus.ToString());
            }

            string res = null;
            var res_ = AdminApiCall(vars, "api/api_lock_group.php", ref res);
            if ( res_.RetCode == 0 || res_.RetCode == 800 )
            {
                GetLockGroup(res, res_, retList_);
            }

            if ( _useException )
            {
                if ( res_.ErrorCode  != 0 || ( res_.RetCode != 0 && res_.RetCode != 800 ))
                {
                    throw new WebApiException( res_.ErrorStr, res_ );
                }
            }
            return res_;
        }

        // ダウンロード・編集中グループのアンロック
        public WebApiRetern UnlockGroup( List<string> groupIds_, List<TerioLockGroup> retList_ = null, bool forceResult = false)
        {
            // Unlocks each listed group through the same endpoint as LockGroup, using method
            // "unlock" and no lock_status field.
            var vars = new NameValueCollection();
            vars.Add("p", "pc");

            for ( int i = 0; i < groupIds_.Count(); ++i )
            {
                vars.Add("method[" + i + "]", "unlock");
                vars.Add("group_cd[" + i + "]", groupIds_[i]);
            }

            string res = null;
            var res_ = AdminApiCall(vars, "api/api_lock_group.php", ref res);
            // With forceResult true, the response is parsed into retList_ whatever the RetCode is.
            // The exception check below still applies.
            if ((res_.RetCode == 0 || res_.RetCode == 800) || forceResult == true )
            {
                GetLockGroup(res, res_, retList_);
            }

            if ( _useException )
            {
                if ( res_.ErrorCode  != 0 || ( res_.RetCode != 0 && res_.RetCode != 800 ))
                {
                    throw new WebApiException( res_.ErrorStr, res_ );
                }
            }
            return res_;
        }

        //ダウンロード・編集中グループのロック/アンロック結果を格納するメソッド
        private void GetLockGroup(string res_, WebApiRetern result, List<TerioLockGroup> lockGroupList_ = null)
        {
            // Shared parser for the lock and unlock responses. It stores and logs the raw XML, and
            // fills lockGroupList_ only when a list was passed.
            result.XML = res_;

            if ( CloudClass.IniSettings.UseLog >= 4 )
            {
                result.WriteLog("");
            }
            if(lockGroupList_ == null)
            {
                return;
            }

            try
            {
                XElement xml_doc = XElement.Parse(res_);

                var files = from q in xml_doc.Elements( "row" )
                            select new
                            {
                                // errorCode is read from an attribute of the row, while the other
                                // fields come from child elements.
                                errorCode   = q.Attribute( "errorCode" ),
                                group_cd = q.Element("group_cd"),
                                ctr_cd = q.Element("ctr_cd"),
                                exec_result = q.Element("exec_result"),
                                ErrorDetail = q.Element("errorDetail"),
                            };

                lockGroupList_.Clear();

                result.WarningCount = 0;

                foreach(var value in files)
                {
                    TerioLockGroup tlg = new TerioLockGroup();
                    lockGroupList_.Add(tlg);

                    var errorCode = 0;
                    // Casting a missing attribute to string gives null. TryParse then fails, so
                    // the error code is 0.
                    int.TryParse((string)value.errorCode, out errorCode);
                    tlg.ErrorCode		= errorCode;
                    tlg.GroupCd			= value.group_cd				== null ? "":(string)value.group_cd;
                    tlg.CtrCd			= value.ctr_cd					== null ? "":(string)value.ctr_cd;
                    tlg.ExecResult		= value.exec_result				== null ? "":(string)value.exec_result;
                    tlg.ErrorDetail		= value.ErrorDetail				== null ? "":(string)value.ErrorDetail;
                }
            }
            catch
            {
                result.ErrorCode = -2006;
                return;
            }
        }

        // グループロックの可否確認
        public WebApiRetern LockGroupCheck(List<string> groupIds_, List<TerioLockGroupCheck> retList_ = null)
        {
            // Asks whether each listed group can be locked, using method "check" with one indexed
            // group_cd per group.
            var vars = new NameValueCollection();
            vars.Add("p", "pc");

            for ( int i = 0; i < groupIds_.Count(); ++i )
            {
                vars.Add("method[" + i + "]", "check");
                vars.Add("group_cd[" + i + "]", groupIds_[i]);
            }

            string res = null;
            var res_ = AdminApiCall(vars, "api/api_lock_group.php", ref res);
            if ( res_.RetCode == 0 || res_.RetCode == 800 )
            {
                GetLockGroupCheck(res, res_, retList_);
            }

            if ( _useException )
            {
                if ( res_.ErrorCode  != 0 || ( res_.RetCode != 0 && res_.RetCode != 800 ))
                {
                    throw new WebApiException( res_.ErrorStr, res_ );
                }
            }
            return res_;
        }

        //グループロックの可否確認結果を格納するメソッド
        private void GetLockGroupCheck(string res_, WebApiRetern result, List<TerioLockGroupCheck> lockGroupCheckList_ = null)
        {
            // Fills the check results. lock_status and last_change_user are kept as raw strings.
            result.XML = res_;

            if ( CloudClass.IniSettings.UseLog >= 4 )
            {
                result.WriteLog("");
            }
            if(lockGroupCheckList_ == null)
            {
                return;
            }

            try
            {
                XElement xml_doc = XElement.Parse(res_);

                var files = from q in xml_doc.Elements( "row" )
                            select new
                            {
                                errorCode   = q.Attribute( "errorCode" ),
                                group_cd = q.Element("group_cd"),
                                lock_status = q.Element("lock_status"),
                                last_chenge_user = q.Element("last_change_user"),
                                ErrorDetail = q.Element("errorDetail"),
                            };

                lockGroupCheckList_.Clear();

                result.WarningCount = 0;

                foreach(var value in files)
                {
                    TerioLockGroupCheck tlgc = new TerioLockGroupCheck();
                    lockGroupCheckList_.Add(tlgc);

                    // エラー出力
                    var errorCode = 0;
                    // A missing or non-numeric errorCode attribute leaves the value at 0.
                    int.TryParse((string)value.errorCode, out errorCode);
                    tlgc.ErrorCode			= errorCode;
                    tlgc.GroupCd			= value.group_cd				== null ? "":(string)value.group_cd;
                    tlgc.LockStatus			= value.lock_status				== null ? "":(string)value.lock_status;
                    tlgc.LastChangeUser		= value.last_chenge_user		== null ? "":(string)value.last_chenge_user;
                    tlgc.ErrorDetail		= value.ErrorDetail		== null ? "":(string)value.ErrorDetail;
                }
            }
            catch
            {
                result.ErrorCode = -2006;
                return;
            }
        }

        // グループロック状態の取得
        public WebApiRetern LockGroupSearch( string projectId, string groupID, string lockStatus, 
                                                string lastLockUser, string lastUnlockUser, 
                                                string lastLockTimeFrom, string lastLockTimeTo, 
                                                string lastUnlockTimeFrom, string lastUnlockTimeTo, 
                                                List<TerioLockGroupSearch> retList_ = null)
        {
            // Unlike the other lock calls, this sends a single non-indexed "search" method. Each
            // filter is sent only when it is non-empty, and the time bounds pass through exactly
            // as given.
            var vars = new NameValueCollection();
            vars.Add("p", "pc");
            vars.Add("method", "search");

            if (!string.IsNullOrEmpty(projectId)) vars.Add("project_cd", projectId);
            if (!string.IsNullOrEmpty(groupID)) vars.Add("group_cd", groupID);
            if (!string.IsNullOrEmpty(lockStatus)) vars.Add("lock_status", lockStatus);
            if (!string.IsNullOrEmpty(lastLockUser)) vars.Add("last_lock_user", lastLockUser);
            if (!string.IsNullOrEmpty(lastUnlockUser)) vars.Add("last_unlock_user", lastUnlockUser);
            if (!string.IsNullOrEmpty(lastLockTimeFrom)) vars.Add("last_lock_time_from", lastLockTimeFrom);
            if (!string.IsNullOrEmpty(lastLockTimeTo)) vars.Add("last_lock_time_to", lastLockTimeTo);
            if (!string.IsNullOrEmpty(lastUnlockTimeFrom)) vars.Add("last_unlock_time_from", lastUnlockTimeFrom);
            if (!string.IsNullOrEmpty(lastUnlockTimeTo)) vars.Add("last_unlock_time_to", lastUnlockTimeTo);

            string res = null;
            var res_ = AdminApiCall(vars, "api/api_lock_group.php", ref res);
            if ( res_.RetCode == 0 || res_.RetCode == 800 )
            {
                GetLockGroupSearch(res, res_, retList_);
            }

            if ( _useException )
            {
                if ( res_.ErrorCode  != 0 || ( res_.RetCode != 0 && res_.RetCode != 800 ))
                {
                    throw new WebApiException( res_.ErrorStr, res_ );
                }
            }
            return res_;
        }
        //グループロック状態検索結果を格納するメソッド
        private void GetLockGroupSearch(string res_, WebApiRetern result, List<TerioLockGroupSearch> lockGroupSearchList_ = null)
        {
            // Fills the search results, one TerioLockGroupSearch per "row" element.
            result.XML = res_;

            if ( CloudClass.IniSettings.UseLog >= 4 )
            {
                result.WriteLog("");
            }
            if(lockGroupSearchList_ == null)
            {
                return;
            }

            try
            {
                XElement xml_doc = XElement.Parse(res_);

                var files = from q in xml_doc.Elements( "row" )
                            select new
                            {
                                // corporation_cd, like errorCode, is read as an attribute of the
                                // row rather than as a child element.
                                errorCode   = q.Attribute( "errorCode" ),
                                corporation_cd = q.Attribute("corporation_cd"),
                                project_cd = q.Element("project_cd"),
                                group_cd = q.Element("group_cd"),
                                lock_status = q.Element("lock_status"),
                                last_lock_user = q.Element("last_lock_user"),
                                last_unlock_user = q.Element("last_unlock_user"),
                                last_lock_time = q.Element("last_lock_time"),
                                last_unlock_time = q.Element("last_unlock_time"),
                                ErrorDetail = q.Element("errorDetail"),
                            };

                lockGroupSearchList_.Clear();

                result.WarningCount = 0;

                foreach(var value in files)
                {
                    TerioLockGroupSearch tlgs = new TerioLockGroupSearch();
                    lockGroupSearchList_.Add(tlgs);

                    // エラー出力
                    var errorCode = 0;
                    // A missing errorCode attribute results in 0, the same as in the other lock
                    // parsers.
                    int.TryParse((string)value.errorCode, out errorCode);
                    tlgs.ErrorCode			= errorCode;
                    tlgs.CorporationCd		= value.corporation_cd		== null ? "":(string)value.corporation_cd;
                    tlgs.ProjectCd			= value.project_cd			== null ? "":(string)value.project_cd;
                    tlgs.GroupCd			= value.group_cd			== null ? "":(string)value.group_cd;
                    tlgs.LockStatus			= value.lock_status			== null ? "":(string)value.lock_status;
                    tlgs.LastLockUser		= value.last_lock_user		== null ? "":(string)value.last_lock_user;
                    tlgs.LastUnlockUser		= value.last_unlock_user	== null ? "":(string)value.last_unlock_user;
                    tlgs.LastLockTime		= value.last_lock_time		== null ? "":(string)value.last_lock_time;
                    tlgs.LastUnlockTime		= value.last_unlock_time	== null ? "":(string)value.last_unlock_time;
                    tlgs.ErrorDetail		= value.ErrorDetail			== null ? "":(string)value.ErrorDetail;
                }
            }
            catch
            {
                // Any parse failure marks the shared result with -2006, the same code used by the
                // other parsers in this class.
                result.ErrorCode = -2006;
                return;
            }
        }
    }
}
