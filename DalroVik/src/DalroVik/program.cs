/*
 * Declares the main form's shared state and nested helper types. There are delegate signatures for
 * folder listing, sync updates, thumbnails and downloads, with "_return" variants that carry
 * results back. There are static paths under the roaming ApplicationData folder for the TerioCloud
 * takeout and registration resume and completed-list files. It also holds task and folder-state
 * constants, a TreeView comparer that orders folder nodes, and plain data holders for takeout and
 * registration work items.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net.Cache;
using System.IO.Pipes;
using System.Security.Cryptography;
using System.Windows.Forms;

using System.Runtime.Serialization.Json;


using Ionic.Zip;

using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Office2013.Word;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using O = DocumentFormat.OpenXml;
using OO = DocumentFormat.OpenXml.Spreadsheet;
using DdrawExcel = DocumentFormat.OpenXml.Drawing.Spreadsheet;


using System.Windows.Forms.DataVisualization.Charting;
using SpreadsheetLight;
using PdfSharp;
using PdfSharp.Drawing; 
using PdfSharp.Pdf;
using PdfSharp.Pdf.Content; 
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Security;


using DalroVik.Properties;

using WebAPI;

#pragma warning disable 1591
namespace DalroVik
{
    /// <summary>
    /// フォームクラス
    /// </summary>
    public partial class Form_main : Form
    {
        #region フォーム内共通変数

        /// <summary>
        /// Takes a root directory plus project and folder ids; its counterpart below carries back
        /// only a single message string.
        /// </summary>
        private delegate void delegate_get_files(string rootDir, string ProjectID, string folderId);
        private delegate void delegate_get_files_return(string E_MSG);
        private delegate void delegate_set_update();
        /// <summary>
        /// The result carries a list of messages, the list of sync folders and one flag, all in one
        /// call.
        /// </summary>
        private delegate void delegate_set_update_return(List<string> msg_lst, List<CloudClass.SyncupdateFolder> retList, bool upsate_cahge_flg);

        private delegate void delegate_set_thums(List<String> PDFFile_lst, string ProjectID);
        /// <summary>
        /// Pairs a thumbnail file path with an int index into a list of items.
        /// </summary>
        private delegate void delegate_set_thum_set(string thumfile, int lst_idx);

        private delegate void delegate_make_thum(List<TCWebAPI.TerioFile> TFile_lst, string ProjectID);
        private delegate void delegate_make_thum_return(string E_MSG);

        /// <summary>
        /// Evaluated once when the type is first used: the roaming ApplicationData folder joined
        /// with "TerioCloud".
        /// </summary>
        private static string tcTakeoutStatusPath = Path.Combine(
            System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TerioCloud");
        /// <summary>
        /// The file name comes from the resources, so changing the resource entry moves the resume
        /// file without any code change.
        /// </summary>
        private static string tcTakeouStatusFile = Path.Combine(tcTakeoutStatusPath, Resources.file_tcTakeout_resumedata);

        /// <summary>
        /// Task kind codes: takeout is 0 and registration is 1, so the two must stay distinct.
        /// </summary>
        private static int TCTAKEOUT = 0;           // TerioCloud取出し
        private static int TCREGIST = 1;            // TerioCloud登録

        /// <summary>
        /// A limit of 1 means takeout tasks run one at a time.
        /// </summary>
        private static int MAX_TCTAKEOUT_TASK = 1;  // 取り出し最大同時実行件数

        private static string tcTakeoutReadEndFile = Path.Combine(tcTakeoutStatusPath, Resources.file_tcTakeout_takenout_list);

        /// <summary>
        /// Resolves to the same folder as tcTakeoutStatusPath. The registration files below are
        /// combined with tcTakeoutStatusPath, which yields the same directory.
        /// </summary>
        private static string tcRegistStatusPath = Path.Combine(
            System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TerioCloud");
        private static string tcRegistStatusFile = Path.Combine(tcTakeoutStatusPath, Resources.file_tcRegist_resumedata);

        private static string tcRegistRegistEndFile = Path.Combine(tcTakeoutStatusPath, Resources.file_tcRegist_registerd_list);
        
        /// <summary>
        /// Folder states stored in TcRegistListInfo.inTrashforFolder: 0 ok, -1 error, 1 trash, 2
        /// duplicate.
        /// </summary>
        private static int FOLDER_OK = 0;
        private static int FOLDER_ERROR = -1;
        private static int FOLDER_TRASH = 1;
        private static int FOLDER_DUPLICATE = 2;

        /// <summary>
        /// A limit of 1 means registration tasks also run one at a time.
        /// </summary>
        private static int MAX_TCREGIST_TASK = 1;   // 登録最大同時実行件数

        #endregion

        #region クラス定義
        /// <summary>
        /// TreeView表示のソート用のクラス
        /// XProjectorAPIはソートできないようである。とりあえず自力でソートすることにした
        /// </summary>
        public class TreeViewSortName : System.Collections.IComparer
        {
            /// <summary>
            /// At level 1, nodes with TerioFolder tags sort by Type, then by Name. If either tag is
            /// missing, the pair counts as equal. At other levels, tagged nodes come before
            /// untagged ones, and untagged pairs sort by Text. Any exception, for example when an
            /// argument is not a TreeNode and nodeX is null, is written to the console and the pair
            /// is treated as equal.
            /// </summary>
            public int Compare(object x, object y)
            {
                try
                {
                    TreeNode nodeX = x as TreeNode;
                    TreeNode nodeY = y as TreeNode;

                    // The "as" cast turns a null tag or a tag of another type into null, which the
                    // branches below handle.
                    TerioFolder infoX = nodeX.Tag as TerioFolder;
                    TerioFolder infoY = nodeY.Tag as TerioFolder;

                    // Only nodeX's level is checked, so both nodes are assumed to be at the same
                    // depth.
                    if (nodeX.Level == 1)
                    {
                        if ((infoX == null) || (infoY == null))
                        {
                            return 0;
                        }
                        if (infoX.Type == infoY.Type)
                        {
                            // string.Compare without options uses the current culture, so the
                            // order can differ between locales.
                            return string.Compare(infoX.Name, infoY.Name);
                        }
                        else
                        {
                            // The difference of the Type values sets the order: Type 0 against
                            // Type 2 gives -2, so X sorts first.
                            return (int)infoX.Type - (int)infoY.Type;
                        }
                    }
                    else
                    {
                        if ((infoX == null) && (infoY == null))
                        {
                            return string.Compare(nodeX.Text, nodeY.Text);
                        }
                        else if ((infoX != null) && (infoY == null))
                        {
                            // A node that carries folder info sorts ahead of one without info,
                            // whatever their texts are.
                            return -1;
                        }
                        else if ((infoX == null) && (infoY != null))
                        {
                            return 1;
                        }
                        else
                        {
                            return string.Compare(infoX.Name, infoY.Name);
                        }
                    }
                }
                catch (Exception except)
                {
                    Console.WriteLine(except.Message);
                    return 0;
                }
            }
        }

        /// <summary>
        /// タスク型：TerioCloud取り出し
        /// フォルダ取り出し用情報
        /// </summary>
        private class TcTakeoutFolderInfo
        {
            /// <summary>
            /// fullPath is the absolute location and relativePath its location relative to the
            /// takeout root, paired with the cloud folder id.
            /// </summary>
            public string fullPath;
            public string relativePath;
            public string id;
        }

        /// <summary>
        /// タスク型：TerioCloud取り出し
        /// リストファイル読み込み情報
        /// </summary>
        private class TcTakeoutListInfo
        {
            public string filePath;
            public string projectId;
            public string folderId;
            public string fileId;
            public string orgNm;        // TCS平文ファイル名

            /// <summary>
            /// Photo count read from the list text file, per the field's own note.
            /// </summary>
            public int photoCount;      // photocount TXTに記載されている写真件数
        }

        /// <summary>
        /// タスク型：TerioCloud取り出し
        /// リストファイル読み込み情報
        /// </summary>
        private class TcTakeoutStatusIdInfo
        {
            public string projectId;
            /// <summary>
            /// Both lists are created with the object, so new instances never hold null lists.
            /// </summary>
            public List<String> folderIdList = new List<string>();
            public List<String> fileIdList = new List<string>();
        }

        /// <summary>
        /// タスク型：TerioCloud取り出し
        /// 取り出し結果
        /// </summary>
        private class TcTakeoutRegistResult
        {
            /// <summary>
            /// Pairs a path with a result string for reporting.
            /// </summary>
            public string path;
            public string result;
        }

        /// <summary>
        /// タスク型：TerioCloud登録
        /// フォルダ登録用情報
        /// </summary>
        public class TcRegistListInfo
        {
            public string filePath;
            public string projectId;
            public string folderId;
            public string relativeFolderPath;
            public string tcsPath;
            /// <summary>
            /// Starts as FOLDER_OK, so a folder counts as needing registration until it is marked
            /// with one of the other FOLDER_ states.
            /// </summary>
            public int inTrashforFolder = FOLDER_OK;        //登録の必要がないフォルダかどうか -1=エラー 0=正常 1=ゴミ箱 2=重複
        }

        #endregion

        #region フォーム内列挙型定義
        /// <summary>
        /// Selects which panel the form shows: the sign-in view or the main view.
        /// </summary>
        protected enum FormPanelMode
        {
            signin,
            main,
        }

        /// <summary>
        /// Separate menu modes for normal items and items in the trash box.
        /// </summary>
        private enum ContextMenuStrip_tree_Mode
        {
            Normal,
            TrashBox
        }

        private enum ContextMenuStrip_list_Mode
        {
            Normal,
            TrashBox
        }

        /// <summary>
        /// The explicit values 0 to 4 let a view mode be stored or compared as a plain int.
        /// </summary>
        private enum FileListViewMode
        {
            details = 0,
            list = 1,
            icon = 2,
            thumbnail = 3,
            contents = 4
        }

        #endregion
        #region TerioClientと同様に保存する場所を指定する

        /// <summary>
        /// リソース 
        /// </summary>
        private enum ReplaceTarget
        {
            /// <summary>
            /// 名前の置き換え対象はフォルダ
            /// </summary>
            ReplaceTarget_Folder,
            /// <summary>
            /// 名前の置き換え対象はファイル
            /// </summary>
            ReplaceTarget_File
        }
        #endregion TerioClientと同様に保存する場所を指定する

        #region default method

        //***** 電子署名機能
        private delegate void UpdatelistView_cloudDelegate();

        /// <summary>
        /// ダウンロード進捗率更新
        /// </summary>
        /// <param name="downSize">ダウンロード済みのデータ量</param>
        private delegate void ProgressDownloadDelegete(long downSize);

        /// <summary>
        /// ダウンロード終了処理呼び出し元に戻すデリゲート
        /// </summary>
        /// <param name="errorCode">エラー時のエラーコード</param>
        private delegate void EndDownloadDelegete(int errorCode);

        /// <summary>
        /// 引数が0でないときのエラー処理を呼ぶため
        /// </summary>
        /// <param name="errorCode">引数参照</param>
        private delegate void DownloadErrorDelegete(int errorCode);

        /// <summary>
        /// ダウンロードを実行し
        /// </summary>
        /// <returns></returns>
        private delegate int DownloadFileDelegate(
            TreeNode selectNode,
            string selectFolderId,
            string selectPath,
            List<string> selectFileList,
            List<string> selectFolderList);

        /// <summary>
        /// Takes no arguments and returns nothing, so whatever it acts on must come from the form's
        /// own fields.
        /// </summary>
        private delegate void CheckPoint100UnderDelegate();

        #endregion
    }
}
