/*
 * Gathers the program's user-facing text and display colours in one place. The static fields copy
 * fixed strings from the resource class when msgLst is first initialised, so they keep the text of
 * the culture in effect at that moment. The methods read resources on each call and build dynamic
 * messages: most add ":" and a detail to a resource prefix. PermitExtensionList turns the
 * permitted extensions from Class_info into a file-dialog pattern list, StateFile and StateColor
 * map a CloudClass.ListViewFileState to a label and a colour, and SigninMSG maps a numeric sign-in
 * error code to its message.
 */
using System;
using DalroVik.Properties;
using Properties = DalroVik.Properties;

/// <summary>
/// Holds only static members and keeps no state between calls, so callers use it without creating
/// an instance.
/// </summary>
class Class_MSG
{
    //静的な文言は、それぞれのクラス内でローカライズする
    //動的なメッセージは、Class_MSGへまとめる
    //2212 エラーID917(システムエラー)を使用しなくなった

    public class msgLst
    {
        //共通
        public static string SignIn_Failure_emptyIdPass = Properties.Resources.SignIn_Failure_emptyIdPass;
        /// <summary>
        /// Builds the sign-in failure text from the resource prefix and an optional detail. For
        /// example, "timeout" gives the prefix followed by ":timeout", while null or "" gives the
        /// prefix alone with no trailing colon.
        /// </summary>
        public static string SignIn_Failure(string error_msg)
        {
            
            return string.Format("{0}{1}", Properties.Resources.SignIn_Failure, string.IsNullOrEmpty(error_msg) ? "" : ":" + error_msg);
        }
        public static string SignOut_Conf = Properties.Resources.SignOut_Conf;
        /// <summary>
        /// Puts the searched value in front of the resource text with no separator between them, so
        /// any spacing or quoting has to come from the resource string. A null value is formatted
        /// as an empty string.
        /// </summary>
        public static string Search_notFound(string val)
        {
            return string.Format("{0}{1}", val, Properties.Resources.Search_notFound);
        }
        //マルチデータ_add
        public static string MakeThum_OK = Properties.Resources.MakeThum_OK;
        public static string MakeThum_error_NotMake = Properties.Resources.MakeThum_error_NotMake;
        /// <summary>
        /// Uses the same rule as SignIn_Failure: the colon and the detail are added only when
        /// error_msg is neither null nor empty.
        /// </summary>
        public static string MakeThum_error(string error_msg)
        {
            return string.Format("{0}{1}", Properties.Resources.MakeThum_error, string.IsNullOrEmpty(error_msg) ? "" : ":"+error_msg);
        }
        /// <summary>
        /// Resources here is the same resource class as Properties.Resources, reached through the
        /// namespace using, so the two spellings in this class are interchangeable.
        /// </summary>
        public static string serverUpload_wait = Resources.Upload_wait;
        public static string serverUpload_OK = Resources.Upload_OK;
        public static string serverSynchronism_start = Resources.Synchronism_start;
        public static string serverSynchronism_OK = Resources.Synchronism_OK;
        public static string serverSynchronism_Error(string error_msg)
        {
            return string.Format("{0}{1}", Properties.Resources.Synchronism_Error, string.IsNullOrEmpty(error_msg) ? "" : ":" + error_msg);
        }
        //ダウンロード
        public static string MakeDownload = Properties.Resources.MakeDownload;

        /// <summary>
        /// 必須入力
        /// </summary>
        public static string err_emptyProject = Properties.Resources.err_emptyProject;
        /// <summary>
        /// プロジェクトを選択してください
        /// </summary>
        public static string err_selectProject = Properties.Resources.err_selectProject;
        /// <summary>
        /// フォルダを選択してください
        /// </summary>
        public static string err_selectFolder = Properties.Resources.err_selectFolder;
        /// <summary>
        /// ファイルを選択してください
        /// </summary>
        public static string err_selectFile = Properties.Resources.err_selectFile;
        /// <summary>
        /// ファイルを選択してください
        /// </summary>
        public static string err_selectUpFile = Properties.Resources.err_selectUpFile;
        public static string err_getProject = Properties.Resources.err_getProject;
        public static string err_getGroup = Properties.Resources.err_getGroup;
        /// <summary>
        /// "フォルダ情報の取得に失敗しました。"
        /// </summary>
        public static string err_getFolder = Properties.Resources.err_getFolder;
        /// <summary>
        /// This method and the three that follow (files, thumbnails, rename) share one pattern and
        /// differ only in the resource prefix. An empty detail leaves the bare prefix.
        /// </summary>
        public static string getfolders_Error(string error_msg)
        {
            return string.Format("{0}{1}", Properties.Resources.getfolders_Error, string.IsNullOrEmpty(error_msg) ? "" : ":" + error_msg);
        }
        public static string getfiles_Error(string error_msg)
        {
            return string.Format("{0}{1}", Properties.Resources.getfiles_Error, string.IsNullOrEmpty(error_msg) ? "" : ":" + error_msg);
        }
        public static string getthumb_Error(string error_msg)
        {
            return string.Format("{0}{1}", Properties.Resources.getthumb_Error, string.IsNullOrEmpty(error_msg) ? "" : ":" + error_msg);
        }
        /// <summary>
        /// ファイルのダウンロードに失敗しました。
        /// </summary>
        public static string err_file_download = Properties.Resources.err_file_download;
        public static string rename_Error(string error_msg)
        {
            return string.Format("{0}{1}", Properties.Resources.rename_Error, string.IsNullOrEmpty(error_msg) ? "" : ":" + error_msg);
        }
        /// <summary>
        /// "フォルダの登録に失敗しました。"
        /// </summary>
        public static string err_folder_add = Resources.err_folder_add;
        /// <summary>
        /// "フォルダの移動に失敗しました。"
        /// </summary>
        public static string err_folder_del_status = Resources.err_FolderDeleteFail;
        /// <summary>
        /// "ファイルの登録に失敗しました。"
        /// </summary>
        public static string err_file_add = Resources.err_file_add;
        /// <summary>
        /// "dwgファイルの登録に失敗しました。"
        /// </summary>
        public static string err_dwgfile_add = Resources.err_dwgfile_add;
        /// <summary>
        /// ファイル拡張子エラー
        /// </summary>
        public static string err_file_ext = Properties.Resources.err_file_ext;
        /// <summary>
        /// フォルダ名・ファイル名の条件が不正です。
        /// </summary>
        public static string err_folderInfo_ext = Properties.Resources.err_folderInfo_ext;
        /// <summary>
        /// 取込対象の拡張子が設定されていません
        /// </summary>
        public static string err_fileExt_err = Properties.Resources.err_fileExt_err;
        /// <summary>
        /// 全ファイルを対象とした自動同期設定は不可です。
        /// </summary>
        public static string err_logfile_ext = Properties.Resources.err_logfile_ext;
        /// <summary>
        /// Like the other fields, this value is fixed at type initialisation. It does not follow a
        /// later change of UI culture, unlike the strings built by the methods.
        /// </summary>
        public static string SignIn_Failure_auth = Resources.SignIn_Failure_auth;
        public static string err_fileBan_err = Properties.Resources.err_fileBan_err;//fileBan = 11

        /// <summary>自動同期設定でコード10発生</summary>
        public static string err_autosync_10err = Resources.err_autosync_10err;

        //pdf対応_s
        /// <summary>
        /// pdf_xpdf.exeが見つかりません
        /// </summary>
        public static string err_notfind_xpdf = Resources.err_notfind_xpdf;
        //pdf対応_e
        //アップロード処理エラー_s
        /// <summary>アクセス権なし、ユー>ザーに「管理者の権限を付与されていません」、管理者に「ユーザーにフォルダアクセス権を付与してください」</summary>
        public static string err_NoAuthority = Resources.err_NoAuthority;
        //アップロード処理エラー_e

        //Start add fttpsynchfstate
        public static string syncFState_FileUpdateOK = Resources.syncFState_FileUpdateOK;
        /// <summary>
        /// Labels for the synchronisation state of files and folders, one per kind of change, plus
        /// a separate label for no change.
        /// </summary>
        public static string syncFState_FileAdd = Resources.syncFState_FileAdd;
        public static string syncFState_FileUpdate = Resources.syncFState_FileUpdate;
        public static string syncFState_FileDelete = Resources.syncFState_FileDelete;
        public static string syncFState_FolderAdd = Resources.syncFState_FolderAdd;
        public static string syncFState_FolderUpdate = Resources.syncFState_FolderUpdate;
        public static string syncFState_FolderDelete = Resources.syncFState_FolderDelete;
        public static string syncFState_none = Resources.syncFState_none;
        //End add fttpsynchfstate


        /// <summary>
        /// ネットワークエラーのため処理を終了します。
        /// </summary>
        public static string err_network = Resources.err_network;
        /// <summary>"サーバとの通信に失敗しました。以降の操作を継続できない可能性があります。処理を中断しますか？"</summary>
        public static string err_serverconect = Resources.err_serverconect;
        /// <summary>
        /// Dialog titles, button captions and labels also live here as static text, alongside the
        /// messages.
        /// </summary>
        public static string err_serverconect_resign = Resources.err_serverconect_resign;
        public static string Dialog_FileDown_Title = Resources.Dialog_FileDown_Title;
        public static string addFolder = Resources.addFolder;
        public static string refFolder = Resources.refFolder;
        public static string size = Resources.size;
        public static string ButtonTxt_FullViewer = Resources.ButtonTxt_FullViewer;
        public static string ButtonTxt_FullViewer_return = Resources.ButtonTxt_FullViewer_return;
        public static string Dialog_FileAdd_Title = Resources.Dialog_FileAdd_Title;


        /// <summary>
        /// 取込対象の拡張子をすべて取得
        /// </summary>
        /// <returns></returns>
        public static string PermitExtensionList()
        {
            // Starts empty so the first pattern gets no leading ";". The emptiness check in each
            // loop depends on this.
            string extList = "";

            //PDF
            foreach (string ext in Class_info.PermitExtensionPDF())
            {
                // Normalises each extension to a lower-case wildcard pattern. TrimStart removes
                // every leading dot, so ".PDF", "PDF" and "..pdf" all become "*.pdf".
                string strval = "*." + ext.ToLower().TrimStart('.');
                // Adds ";" only between entries. With "pdf" followed by "tif", the list grows from
                // "*.pdf" to "*.pdf;*.tif".
                extList += (string.IsNullOrEmpty(extList) ? "" : ";") + strval;
            }

            //TIF
            foreach (string ext in Class_info.PermitExtensionTIF())
            {
                // Each category repeats the same normalisation, and the order of the loops sets
                // the order of the patterns in the result. Extensions listed in more than one
                // category are not deduplicated.
                string strval = "*." + ext.ToLower().TrimStart('.');
                extList += (string.IsNullOrEmpty(extList) ? "" : ";") + strval;
            }

            //DWG
            foreach (string ext in Class_info.PermitExtensionDWG())
            {
                string strval = "*." + ext.ToLower().TrimStart('.');
                extList += (string.IsNullOrEmpty(extList) ? "" : ";") + strval;
            }

            //HPGL
            foreach (string ext in Class_info.PermitExtensionHPGL())
            {
                string strval = "*." + ext.ToLower().TrimStart('.');
                extList += (string.IsNullOrEmpty(extList) ? "" : ";") + strval;
            }

            //OFFICE
            foreach (string ext in Class_info.PermitExtensionOFFICE())
            {
                string strval = "*." + ext.ToLower().TrimStart('.');
                extList += (string.IsNullOrEmpty(extList) ? "" : ";") + strval;
            }

            //JW
            foreach (string ext in Class_info.PermitExtensionJW())
            {
                string strval = "*." + ext.ToLower().TrimStart('.');
                extList += (string.IsNullOrEmpty(extList) ? "" : ";") + strval;
            }

            //Jpeg
            foreach (string ext in Class_info.PermitExtensionJpeg())
            {
                string strval = "*." + ext.ToLower().TrimStart('.');
                extList += (string.IsNullOrEmpty(extList) ? "" : ";") + strval;
            }

            //tfas
            foreach (string ext in Class_info.PermitExtensionTfas())
            {
                string strval = "*." + ext.ToLower().TrimStart('.');
                extList += (string.IsNullOrEmpty(extList) ? "" : ";") + strval;
            }

            //Rebro
            foreach (string ext in Class_info.PermitExtensionRebro())
            {
                string strval = "*." + ext.ToLower().TrimStart('.');
                extList += (string.IsNullOrEmpty(extList) ? "" : ";") + strval;
            }

            // If every Class_info list is empty, the result is the empty string.
            return extList;
        }
        public static string Dialog_FileAdd_Filtter()
        {
            // Joins the resource text and the pattern list with nothing in between, so any
            // delimiter the dialog filter needs has to be at the end of the resource text.
            return Properties.Resources.Dialog_FileAdd_Filtter + PermitExtensionList();
        }

        //ファイル関連
        public static string StateFile(CloudClass.ListViewFileState state)
        {
            //fileStateを文言に変換
            string str = "";
            // Several states share one label. NotFind shows the NotUP text, and all four
            // conversion-error states show the JPEG error text.
            switch (state)
            {
                // NEW has a label here but no case in StateColor, so it is shown with the empty
                // colour.
                case CloudClass.ListViewFileState.NEW:
                    str = Properties.Resources.F_state_NEW;
                    break;
                case CloudClass.ListViewFileState.NONE:
                    str = Properties.Resources.F_state_NONE;
                    break;
                case CloudClass.ListViewFileState.NotUP:
                    str = Properties.Resources.F_state_NotUP;
                    break;
                case CloudClass.ListViewFileState.CONVERT:
                    str = Properties.Resources.F_state_CONVERT;
                    break;
                case CloudClass.ListViewFileState.ERROR:
                    str = Properties.Resources.F_state_ERROR;
                    break;
                case CloudClass.ListViewFileState.NotFind:
                    // NotFind is treated like a file that has not been uploaded. It matches the
                    // Blue that StateColor gives both states.
                    str = Properties.Resources.F_state_NotUP;
                    break;
                case CloudClass.ListViewFileState.JPEGERROR:
                    str = Properties.Resources.F_state_JpegError;
                    break;
                case CloudClass.ListViewFileState.EXCELERROR:
                    // The Excel, Word and PowerPoint errors have no labels of their own and reuse
                    // the JPEG error resource.
                    str = Properties.Resources.F_state_JpegError;
                    break;
                case CloudClass.ListViewFileState.WORDERROR:
                    str = Properties.Resources.F_state_JpegError;
                    break;
                case CloudClass.ListViewFileState.POWERPOINTERROR:
                    str = Properties.Resources.F_state_JpegError;
                    break;
                default:
                    // Any state not listed above, including values outside the enum, gets an empty
                    // label rather than an exception.
                    str = "";
                    break;
            }
            return str;
        }
        public static System.Drawing.Color StateColor(CloudClass.ListViewFileState state)
        {
            //fileStateを色に変換
            System.Drawing.Color cl = new System.Drawing.Color();
            // NONE and all four conversion-error states map to Red. NotUP and NotFind both map to
            // Blue, CONVERT to Green and ERROR to Gray.
            switch (state)
            {
                case CloudClass.ListViewFileState.NONE://エラー
                    cl = System.Drawing.Color.Red;
                    break;
                case CloudClass.ListViewFileState.NotUP://未変換
                    cl = System.Drawing.Color.Blue;
                    break;
                case CloudClass.ListViewFileState.CONVERT:
                    cl = System.Drawing.Color.Green;
                    break;
                case CloudClass.ListViewFileState.ERROR://変換失敗
                    cl = System.Drawing.Color.Gray;
                    break;
                case CloudClass.ListViewFileState.NotFind://DB未登録（未変換扱い）
                    cl = System.Drawing.Color.Blue;
                    break;
                case CloudClass.ListViewFileState.JPEGERROR://エラー
                    cl = System.Drawing.Color.Red;
                    break;
                case CloudClass.ListViewFileState.EXCELERROR://エラー
                    cl = System.Drawing.Color.Red;
                    break;
                case CloudClass.ListViewFileState.WORDERROR://エラー
                    cl = System.Drawing.Color.Red;
                    break;
                case CloudClass.ListViewFileState.POWERPOINTERROR://エラー
                    cl = System.Drawing.Color.Red;
                    break;
                default:
                    // A default-constructed Color is the empty colour, with IsEmpty true. Callers
                    // can therefore tell an unmapped state, such as NEW, from a real colour.
                    cl = new System.Drawing.Color();
                    break;
            }
            return cl;
        }

        //ボタンhover
        public static System.Drawing.Color hoverInColor()
        {
            // Colours for button hover. The in and out methods are meant to be used as pairs:
            // background HotTrack with White text on entry, and the empty colour with WindowText
            // on exit.
            return System.Drawing.SystemColors.HotTrack;
        }
        public static System.Drawing.Color hoverOutColor()
        {
            // Returns the empty colour, the same value StateColor gives for unmapped states,
            // rather than a fixed background.
            return new System.Drawing.Color();
        }
        public static System.Drawing.Color hoverInForeColor()
        {
            return System.Drawing.Color.White;
        }
        public static System.Drawing.Color hoverOutForeColor()
        {
            return System.Drawing.SystemColors.WindowText;
        }
    }
    /// <summary>
    /// サインインエラー表示
    /// </summary>
    /// <param name="e_code"></param>
    /// <returns></returns>
    public static string SigninMSG(int e_code)
    {
        string msg = "";
        // Maps a sign-in error code to its message. Codes 901 and 902 share one message, and every
        // code without its own case falls to default.
        switch (e_code)
        {
            case 901:
            case 902:
                msg = Properties.Resources.SigninMSG_901;
                break;
            case 903:
                //"ユーザーIDまたはログインIDが正しくありません。"
                //"ユーザーIDまたはログインIDが正しくありません。もしくは、サーバに接続できないためログイン出来ませんでした。"
                msg = Properties.Resources.SigninMSG_903;
                break;
            case 904:
                msg = Properties.Resources.SigninMSG_904;
                break;
            case 905:
                msg = Properties.Resources.SigninMSG_905;
                break;
            case 908:
                msg = Properties.Resources.SigninMSG_908;
                break;
            case 911:
                msg = Properties.Resources.SigninMSG_911;
                break;
            case 961:
                msg = Properties.Resources.SigninMSG_961;
                break;
            default:
                // For an unknown code such as 950, the communication-error text is followed by
                // err_Popup_MessageCode formatted with 950 as its only argument. The code appears
                // only if that resource contains a {0} placeholder.
                msg = Properties.Resources.msg_CommunicationError + string.Format(Properties.Resources.err_Popup_MessageCode, e_code);
                break;
        }
        return msg;
    }
}
