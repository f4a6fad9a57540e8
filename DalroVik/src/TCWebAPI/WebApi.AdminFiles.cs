/*
 * Wraps administrative web API calls for folders and files. Each public method packs its arguments
 * into form fields, posts them through AdminApiCall to a PHP endpoint and, when RetCode is
 * success, passes the XML reply to a private parser that refills a caller-supplied list. The
 * parsers store the raw XML in the result and report -2006 when the XML cannot be parsed. When
 * _useException is set, most public methods throw WebApiException on a nonzero ErrorCode or
 * RetCode instead of returning. Compound deletes first list folders and files, then delete files
 * before folders. The file also fetches the TCC version and installer and holds static UI and file
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml.Linq;
using WebAPI;
using Utility;

namespace TCWebAPI
{
    public partial class WebApi : IDisposable
	{
		/// <summary>
		/// Parses folder rows into retList_. The XML is always stored in result and logged at full
		/// log level, even when retList_ is null and nothing is parsed. Absent elements become
		/// empty strings. Rows whose errorCode attribute is nonzero are counted in WarningCount.
		/// </summary>
		private void GetFolderInfo(string res_, WebApiRetern result, List<TerioFolder> retList_ = null)
		{
			result.XML = res_;

			if (CloudClass.IniSettings.UseLog >= 4)	// フルログ
			{
				result.WriteLog("");
			}

			if (retList_ == null)
			{
				return;
			}

			try
			{
				// The caller's list is emptied before parsing, so after malformed XML it stays
				// empty and ErrorCode is -2006.
				retList_.Clear();
				result.XML = res_;
				var query =
					from q in XElement.Parse(res_).Elements("row")
					select new
					{
						// Absent elements yield null XElement/XAttribute values, which the loop
						// turns into "" or 0.
						errorCode_ = q.Attribute("errorCode"),
						errorDetail_ = q.Element("errorDetail"),
						id_ = q.Element("category_cd"),
						name_ = q.Element("category_nm"),
						kana_ = q.Element("category_kn"),
						desc_ = q.Element("category_description"),
						prjId_ = q.Element("project_cd"),
						is_personal = q.Element("is_personal"),
						account_id = q.Element("account_id"),
					};

				result.WarningCount = 0;	// 警告有りの件数

				foreach (var e in query)
				{
					TerioFolder gd = new TerioFolder();
					// The object is added before it is filled; it is a reference, so the
					// assignments below still reach the list.
					retList_.Add(gd);
					// int.TryParse on a null string fails and writes 0, so a row without an
					// errorCode attribute counts as error-free.
					int.TryParse((string)e.errorCode_, out gd.ErrorCode);
					int.TryParse((string)e.is_personal, out gd.IsPersonal);
					gd.Id = (e.id_ == null ? "" : (string)e.id_);
					gd.ErrorDetail = (e.errorDetail_ == null ? "" : (string)e.errorDetail_);
					gd.Name = (e.name_ == null ? "" : (string)e.name_);
					gd.Kana = (e.kana_ == null ? "" : (string)e.kana_);
					gd.Description = (e.desc_ == null ? "" : (string)e.desc_);
					gd.ProjectId = (e.prjId_ == null ? "" : (string)e.prjId_);
					gd.UserID = (e.account_id == null ? "" : (string)e.account_id);

					if (gd.ErrorCode != 0)
					{
						result.WarningCount++;
					}
				}

			}
			catch
			{
				result.ErrorCode = -2006;
			}
		}

		//! フォルダ拡張情報の登録
		/*!
		 * @param folderId_ 共有フォルダID
		 * @param userId_ ユーザID 指定なしで呼ぶと、自分の設定になる
		 * @param readOnly_ 参照のみかどうか
		 * @param retList_ 結果
		 * @retval WebApiRetern 
		 */
		public WebApiRetern SetFolderExt(string folderId_,
									string userId_,
									int readOnly_,
									List<TerioFolderExtend> retList = null)
		{
			// Wraps one assignment into a one-element list so every overload ends in the list
			// version.
			List<TerioFolderExtend> folders = new List<TerioFolderExtend>();
			TerioFolderExtend folder = new TerioFolderExtend();
			folder.FolderId = folderId_;
			folder.AccountId = userId_;
			folder.ReadOnly = readOnly_;
			folders.Add(folder);
			return SetFolderExt(folders, retList);
		}

		//! フォルダ拡張情報の登録
		/*!
		 * @param folder 共有フォルダ拡張情報
		 * @param retList_ 結果
		 * @retval WebApiRetern 
		 */
		public WebApiRetern SetFolderExt(TerioFolderExtend folder,
									List<TerioFolderExtend> retList = null)
		{
			// Same funnel as above, for an already-built TerioFolderExtend.
			List<TerioFolderExtend> folders = new List<TerioFolderExtend>();
			folders.Add(folder);
			return SetFolderExt(folders, retList);
		}

		//! フォルダ拡張情報の登録
		/*!
		 * @param folders_ 共有フォルダ拡張情報
		 * @param retList_ 結果
		 * @retval WebApiRetern 
		 */
		public WebApiRetern SetFolderExt(List<TerioFolderExtend> folders, List<TerioFolderExtend> retList = null)
		{
			// Fields are indexed so entry i's folder, account and read flag line up. For example,
			// two folders send category_cd[0], category_cd[1], account_id[0], account_id[1] and so
			// on.
			NameValueCollection postData = new NameValueCollection();
			for (int i = 0; i < folders.Count(); i++)
			{
				postData.Add("category_cd[" + i + "]", folders[i].FolderId);
				postData.Add("account_id[" + i + "]", folders[i].AccountId);
				postData.Add("read_only[" + i + "]", folders[i].ReadOnly.ToString());
			}
			string res_ = null;
			// This overload does not consult _useException, so failures are always returned in the
			// result.
			var retCode = AdminApiCall(postData, "api/api_set_folder_extend.php", ref res_);
			if (retCode.RetCode == RESULT_CODE.SUCCESS)
			{
				// The parser's return value (0 or -2006) becomes the result's ErrorCode.
				retCode.ErrorCode = GetFolderExtInfo(res_, retCode, retList);
			}

			return retCode;
		}

		//! フォルダ拡張情報の取得(アサインされているユーザ一覧を取得)
		/*!
		 * @param folderId フォルダID
		 * @param retList_ 結果
		 * @retval WebApiRetern 
		 */
		public WebApiRetern GetFolderExt(string folderId, List<TerioFolderExtend> retList = null)
		{

			// Only the folder id is sent; the reply lists the users assigned to that folder.
			NameValueCollection postData = new NameValueCollection();
			postData.Add("category_cd", folderId);
			string res_ = null;
			var retCode = AdminApiCall(postData, "api/api_get_folder_extend.php", ref res_);
			if (retCode.RetCode == RESULT_CODE.SUCCESS)
			{
				retCode.ErrorCode = GetFolderExtInfo(res_, retCode, retList);
			}

			// Either a transport failure (RetCode) or a parse failure (ErrorCode) triggers the
			// throw.
			if (_useException)
			{
				if (retCode.ErrorCode != RESULT_CODE.SUCCESS || retCode.RetCode != RESULT_CODE.SUCCESS)
				{
					throw new WebApiException(retCode.ErrorStr, retCode);
				}
			}

			return retCode;
		}


		/// <summary>
		/// Unlike the other parsers, this one returns its status instead of writing
		/// result.ErrorCode, and it leaves WarningCount untouched. A null retList_ returns SUCCESS
		/// without parsing.
		/// </summary>
		private int GetFolderExtInfo(string res_, WebApiRetern result, List<TerioFolderExtend> retList_ = null)
		{
			result.XML = res_;

			if (CloudClass.IniSettings.UseLog >= 4)	// フルログ
			{
				result.WriteLog("");
			}

			if (retList_ == null)
			{
				return RESULT_CODE.SUCCESS;
			}

			try
			{
				retList_.Clear();
				result.XML = res_;
				var query =
					from q in XElement.Parse(res_).Elements("row")
					select new
					{
						errorCode_ = q.Attribute("errorCode"),
						folderId_ = q.Element("category_cd"),
						folderName_ = q.Element("category_nm"),
						contractId_ = q.Element("contractor_cd"),
						AccountId_ = q.Element("account_id"),
						UserName_ = q.Element("contractor_nm"),
						ReadOnly_ = q.Element("read_only"),
						ErrorDetail_ = q.Element("errorDetail"),
					};

				foreach (var e in query)
				{
					TerioFolderExtend gd = new TerioFolderExtend();
					retList_.Add(gd);
					// Writes into the field named ErrroCode as declared on TerioFolderExtend.
					int.TryParse((string)e.errorCode_, out gd.ErrroCode);
					gd.ErrorDetail = (e.ErrorDetail_ == null ? "" : (string)e.ErrorDetail_);
					gd.FolderId = (e.folderId_ == null ? "" : (string)e.folderId_);
					gd.FolderName = (e.folderName_ == null ? "" : (string)e.folderName_);
					gd.ContractId = (e.contractId_ == null ? "" : (string)e.contractId_);
					gd.AccountId = (e.AccountId_ == null ? "" : (string)e.AccountId_);
					gd.UserName = (e.UserName_ == null ? "" : (string)e.UserName_);
					// A missing or non-numeric read_only gives 0.
					int.TryParse((string)e.ReadOnly_, out gd.ReadOnly);
				}

			}
			catch
			{
				return -2006;
			}

			return RESULT_CODE.SUCCESS;
		}

		//! プロジェクト内のフォルダをすべて削除する
		/*!
		 * @param prjId_ プロジェクトID
		 * @param retList_ 削除したフォルダ情報を返すリスト（管理者API) 
		 * @retval WebApiRetern 戻り値
		 */
		public WebApiRetern DeleteProjectFolder(string prjId_, List<TerioFolder> retList_)
		{
			// Lists every folder of the project, then deletes them all in one DeleteAdminFolder
			// call.
			List<TerioFolder> delRetList_f = new List<TerioFolder>();
			WebApiRetern r = GetAdminFolder(prjId_, delRetList_f);
			// A listing failure is returned directly, before the _useException check, so it is not
			// thrown.
			if (!r.NoError())
			{
				return r;
			}

			List<string> delIds = new List<string>();
			delRetList_f.ForEach(y => delIds.Add(y.Id));

			// A project with no folders makes no delete request; the successful listing result is
			// returned and retList_ is left unchanged.
			if (delIds.Count() > 0)
			{
				r = DeleteAdminFolder(prjId_, delIds, retList_);
			}

			if (_useException)
			{
				if (r.ErrorCode != RESULT_CODE.SUCCESS || r.RetCode != RESULT_CODE.SUCCESS)
				{
					throw new WebApiException(r.ErrorStr, r);
				}
			}

			return r;
		}

		//! ファイルの更新を行う
		/*!
		 * @param files_ アップロードするファイル（管理者API)
		 * @param retList_ アップロードしたファイルの一覧 
		 * @retval WebApiRetern 戻り値
		 */
		public WebApiRetern ModifyAdminFile(List<TerioAdminFile> files_, List<TerioAdminFile> retList_ = null)
		{
			NameValueCollection postData = new NameValueCollection();
			// "p" is sent once for the whole batch, while method and ids are indexed per file.
			postData.Add("p", "pc");
			for (int i = 0; i < files_.Count(); i++)
			{
				postData.Add("method[" + i + "]", "modify");
				postData.Add("project_cd[" + i + "]", files_[i].ProjectId);
				postData.Add("category_cd[" + i + "]", files_[i].FolderId);
				postData.Add("group_cd[" + i + "]", files_[i].GroupId);
			}
			string res_ = null;
			var retCode = AdminApiCall(postData, "api/api_set_document.php", ref res_);
			if (retCode.RetCode == RESULT_CODE.SUCCESS)
			{
				// A parse failure here sets ErrorCode to -2006, which the exception check below
				// then sees.
				GetFileInfo(res_, retCode, retList_);
			}

			if (_useException)
			{
				if (retCode.ErrorCode != RESULT_CODE.SUCCESS || retCode.RetCode != RESULT_CODE.SUCCESS)
				{
					throw new WebApiException(retCode.ErrorStr, retCode);
				}
			}

			return retCode;
		}

		//! ファイル情報を取得する
		/*!
		 * @param prjId_ プロジェクトID
		 * @param folderId フォルダID
		 * @param retList_ 戻り値（管理者API)
		 * @retval WebApiRetern 戻り値
		 */
		public WebApiRetern GetAdminFile(string prjId_, string folderId, List<TerioAdminFile> retList_ = null)
		{
			// When folderId is null or empty, only project_cd is sent. DeleteProjectFile relies on
			// this by passing null to list files without a folder filter.
			NameValueCollection postData = new NameValueCollection();
			postData.Add("project_cd", prjId_);
			if (!String.IsNullOrEmpty(folderId))
			{
				postData.Add("category_cd", folderId);
			}

			string res_ = null;
			var retCode = AdminApiCall(postData, "api/api_get_document.php", ref res_);
			if (retCode.RetCode == RESULT_CODE.SUCCESS)
			{
				GetFileInfo(res_, retCode, retList_);
			}

			if (_useException)
			{
				if (retCode.ErrorCode != RESULT_CODE.SUCCESS || retCode.RetCode != RESULT_CODE.SUCCESS)
				{
					throw new WebApiException(retCode.ErrorStr, retCode);
				}
			}

			return retCode;
		}

		//! ファイル情報を取得する
		/*!
		 * @param prjId_ プロジェクトID
		 * @param fileIds_ ファイルのリスト
		 * @param retList_ 戻り値（管理者API)
		 * @retval WebApiRetern 戻り値
		 */
		public WebApiRetern GetAdminFiles(string prjId_, List<string> fileIds_, List<TerioAdminFile> retList_ = null)
		{
			// Sends one request per file id. ret holds the result of the last request made, and an
			// empty fileIds_ returns null.
			WebApiRetern ret = null;
			for (int i = 0; i < fileIds_.Count(); i++)
			{
				// A fresh list is needed for each call because GetFileInfo clears the list it
				// receives; the rows are then appended to retList_.
				List<TerioAdminFile> tempRetList_ = new List<TerioAdminFile>();
				NameValueCollection postData = new NameValueCollection();
				postData.Add("p", "pc");
				postData.Add("method", "list");
				postData.Add("project_cd", prjId_);
				postData.Add("fil_id", fileIds_[i]);
				string res_ = null;
				ret = AdminApiCall(postData, "api/api_get_document.php", ref res_);
				if (ret.RetCode == RESULT_CODE.SUCCESS)
				{
					GetFileInfo(res_, ret, tempRetList_);
					if (retList_ != null)
					{
						retList_.AddRange(tempRetList_);
					}
				}
				if (_useException)
				{
					if (ret.ErrorCode != RESULT_CODE.SUCCESS || ret.RetCode != RESULT_CODE.SUCCESS)
					{
						throw new WebApiException(ret.ErrorStr, ret);
					}
				}
				// The loop stops at the first transport failure. A parse failure (ErrorCode) alone
				// does not stop it unless _useException throws.
				if (ret.RetCode != RESULT_CODE.SUCCESS)
				{
					break;
				}
			}
			return ret;
		}

		//! ファイルを削除する
		/*!
		 * @param prjId_ プロジェクトID
		 * @param fileId_ ファイルID
		 * @param retList_ 戻り値（管理者API)
		 * @retval WebApiRetern 戻り値
		 */
		public WebApiRetern DeleteAdminFile(string prjId_, string fileId_, List<TerioAdminFile> retList_ = null)
		{
			// The empty folder and group ids are dropped by the list overload, so only fil_id is
			// sent.
			return DeleteAdminFile(prjId_, fileId_, "", "", retList_);
		}

		//! ファイルを削除する
		/*!
		 * @param prjId_ プロジェクトID
		 * @param fileId_ ファイルID
		 * @param retList_ 戻り値（管理者API)
		 * @retval WebApiRetern 戻り値
		 */
		public WebApiRetern DeleteAdminFile(string prjId_, List<string> fileIds_, List<TerioAdminFile> retList_ = null)
		{
			// Pads the folder and group lists with empty strings so their lengths match fileIds_,
			// which the list overload requires.
			List<string> folderIds = new List<string>();
			List<string> groupIds = new List<string>();
			for (int i = 0; i < fileIds_.Count(); i++)
			{
				folderIds.Add("");
				groupIds.Add("");
			}
			return DeleteAdminFile(prjId_, fileIds_, folderIds, groupIds, retList_);
		}

		//! ファイルを削除する
		/*!
		 * @param prjId_ プロジェクトID
		 * @param fileId_ ファイルID
		 * @param folderId_ フォルダID
		 * @param groupId_ アイテムID
		 * @param retList_ 戻り値（管理者API)
		 * @retval WebApiRetern 戻り値
		 */
		public WebApiRetern DeleteAdminFile(string prjId_, string fileId_,
				string folderId_, string groupId_,
				List<TerioAdminFile> retList_ = null)
		{
			List<string> fileIds = new List<string>();
			List<string> folderIds = new List<string>();
			List<string> groupIds = new List<string>();
			fileIds.Add(fileId_);
			folderIds.Add(folderId_);
			groupIds.Add(groupId_);

			return DeleteAdminFile(prjId_, fileIds, folderIds, groupIds, retList_);
		}

		//! ファイルを削除する
		/*!
		 * @param prjId_ プロジェクトID
		 * @param fileIds_ ファイルIDのリスト
		 * @param folderIds_ フォルダIDのリスト
		 * @param groupIds_アイテムIDのリスト
		 * @param retList_ 戻り値（管理者API)
		 * @retval WebApiRetern 戻り値
		 */
		public WebApiRetern DeleteAdminFile(string prjId_, List<string> fileIds_,
				List<string> folderIds_, List<string> groupIds_,
				List<TerioAdminFile> retList_ = null)
		{
			// Lists of different lengths throw ArgumentException before any request is made.
			if (fileIds_.Count() != folderIds_.Count() || fileIds_.Count() != groupIds_.Count())
			{
				throw new ArgumentException("Parameter cannot be null", "CreateAdminFolder");
			}

			NameValueCollection postData = new NameValueCollection();
			postData.Add("p", "pc");
			for (int i = 0; i < fileIds_.Count(); i++)
			{
				postData.Add("method[" + i + "]", "delete");
				postData.Add("project_cd[" + i + "]", prjId_);
				// Empty entries are omitted, so row i may carry only method and project_cd plus
				// whichever ids were given.
				if (!String.IsNullOrEmpty(fileIds_[i]))
				{
					postData.Add("fil_id[" + i + "]", fileIds_[i]);
				}
				if (!String.IsNullOrEmpty(folderIds_[i]))
				{
					postData.Add("category_cd[" + i + "]", folderIds_[i]);
				}
				if (!String.IsNullOrEmpty(groupIds_[i]))
				{
					postData.Add("group_cd[" + i + "]", groupIds_[i]);
				}
			}
			string res_ = null;
			var retCode = AdminApiCall(postData, "api/api_set_document.php", ref res_);
			if (retCode.RetCode == RESULT_CODE.SUCCESS)
			{
				GetFileInfo(res_, retCode, retList_);
			}

			if (_useException)
			{
				if (retCode.ErrorCode != RESULT_CODE.SUCCESS || retCode.RetCode != RESULT_CODE.SUCCESS)
				{
					throw new WebApiException(retCode.ErrorStr, retCode);
				}
			}

			return retCode;
		}

		//! プロジェクト内のファイルをすべて削除する
		/*!
		 * @param prjId_ プロジェクトID
		 * @param retList_ 戻り値(サービスAPI)
		 * @retval WebApiRetern 戻り値
		 */
		public WebApiRetern DeleteProjectFile(string prjId_, List<TerioServiceFile> retList_)
		{
			// The folder listing acts only as a gate: its failure is returned without throwing.
			// Its rows are not used afterwards.
			List<TerioFolder> delRetList_f = new List<TerioFolder>();
			WebApiRetern r = GetAdminFolder(prjId_, delRetList_f);
			if (!r.NoError())
			{
				return r;
			}

			List<TerioAdminFile> delRetList_a = new List<TerioAdminFile>();
			// An error from the file listing is only acted on when _useException is set. Otherwise
			// deletion proceeds with whatever rows were parsed, possibly none.
			r = GetAdminFile(prjId_, null, delRetList_a);

			List<string> delIds = new List<string>();		// サービスＡｐｉで使用するので文字列
			List<string> delFolderIds = new List<string>();
			foreach (var id in delRetList_a)
			{
				// IDs are parsed as int by GetFileInfo and turned back into strings, so a row
				// without fil_id sends "0".
				delIds.Add(id.ID.ToString());
				delFolderIds.Add(id.FolderId);
			}

			if (_useException)
			{
				if (r.ErrorCode != RESULT_CODE.SUCCESS || r.RetCode != RESULT_CODE.SUCCESS)
				{
					throw new WebApiException(r.ErrorStr, r);
				}
			}
			// Passes true for the same DeleteFile flag that DeleteAdminFolderAndFile forwards from
			// delFlg.
			return DeleteFile(prjId_, delIds, delFolderIds, true, retList_);
		}

		//! プロジェクト内の指定されたフォルダとファイルを削除する
		/*!
		 * @param prjId_ プロジェクトID
		 * @param delFlg 物理ファイルを削除する(true)/ごみ箱に移動(false)
		 * @param folderId_ 削除したいフォルダ
		 * @retval WebApiRetern 戻り値
		 */
		public WebApiRetern DeleteAdminFolderAndFile(string prjId_, bool delFlg, string folderId_)
		{
			WebApiRetern r;
			List<TerioFolder> retList_f = new List<TerioFolder>();
			// Both the target folder and its descendants are found from this project-wide folder
			// list.
			r = GetAdminFolder(prjId_, retList_f);
			if (r.RetCode != RESULT_CODE.SUCCESS)
			{
				return r;
			}

			// サブフォルダを先に削除するため降順で並び替えます
			retList_f.Sort((t, c) => string.Compare(c.Path, t.Path));
			// An unknown folderId returns the successful listing result, so nothing is deleted and
			// no error is reported.
			TerioFolder curFolder = retList_f.Find(x => x.Id == folderId_);
			if (curFolder == null)
			{
				return r;
			}

			List<string> delFolderIds = new List<string>();
			List<TerioServiceFile> retList_fi = new List<TerioServiceFile>();
			List<string> delFileIds = new List<string>();
			List<string> delFileFolderIds = new List<string>();

			// The target folder goes first in the folder list. Its own files are collected before
			// those of any descendants.
			delFolderIds.Add(folderId_);
			retList_fi.Clear();
			r = FindFolderFile(prjId_, folderId_, retList_fi);
			if (r.IsError())
			{
				return r;
			}
			foreach (var id in retList_fi)
			{
				delFileIds.Add(id.ID.ToString());
				delFileFolderIds.Add(folderId_);
			}
			string delLastFolder = curFolder.Name + "/";	// pathで判断するので末尾にスラッシュを入れる
			// Matching uses the start of the path below this folder, so a folder of the same
			// name elsewhere in the project is not picked up.
			string delPrefix = curFolder.Path.EndsWith(curFolder.Name) ? curFolder.Path + "/" : curFolder.Path + delLastFolder;
			// Example: Path "x/docs" with Name "docs" gives prefix "x/docs/", and Path "x/" with
			// Name "docs" gives "x/docs/". Either way "x/docs/old" matches but "x/docs2" does not.
			// Matches come in the descending path order set by the sort above.
			var r2 = retList_f.Where(x => x.Path.StartsWith(delPrefix));
			foreach (var ff in r2)
			{
				delFolderIds.Add(ff.Id);
				retList_fi.Clear();
				r = FindFolderFile(prjId_, ff.Id, retList_fi);
				if (r.IsError())
				{
					// Leaves r holding the error, which the check after the loop returns before
					// anything is deleted.
					break;
				}
				foreach (var id in retList_fi)
				{
					delFileIds.Add(id.ID.ToString());
					delFileFolderIds.Add(ff.Id);
				}
			}

			if (r.IsError())
			{
				return r;
			}

			// Files are deleted before folders, and folders are removed only if the file deletion
			// reported no error.
			r = DeleteFile(prjId_, delFileIds, delFileFolderIds, delFlg);
			if (r.NoError())
			{
				r = DeleteAdminFolder(prjId_, delFolderIds, null);
			}

			if (_useException)
			{
				if (r.ErrorCode != RESULT_CODE.SUCCESS || r.RetCode != RESULT_CODE.SUCCESS)
				{
					throw new WebApiException(r.ErrorStr, r);
				}
			}
			return r;
		}

		/// <summary>
		/// Parses file rows into retList_ in the same way as GetFolderInfo: it stores and logs the
		/// XML, returns early on a null list, clears the list, counts rows with a nonzero errorCode
		/// as warnings and sets -2006 on a parse failure.
		/// </summary>
		private void GetFileInfo(string res_, WebApiRetern result, List<TerioAdminFile> retList_ = null)
		{
			result.XML = res_;

			if (CloudClass.IniSettings.UseLog >= 4)	// フルログ
			{
				result.WriteLog("");
			}

			if (retList_ == null)
			{
				return;
			}

			try
			{
				retList_.Clear();
				var query =
					from q in XElement.Parse(res_).Elements("row")
					select new
					{
						errorCode_ = q.Attribute("errorCode"),
						errorDetail_ = q.Element("errorDetail"),
						line_no_ = q.Element("line_no"),
						file_id_ = q.Element("fil_id"),
						dwg_file_id_ = q.Element("dwg_fil_id"),
						project_cd_ = q.Element("project_cd"),
						category_cd_ = q.Element("category_cd"),
						group_cd_ = q.Element("group_cd"),
						fil_search_ = q.Element("fil_search"),
						fil_nm_ = q.Element("fil_nm"),
						version_revision_ = q.Element("version_revision"),
						org_nm_ = q.Element("org_nm"),
						phy_timestamp_ = q.Element("phy_timestamp"),
						phy_filesize_byte_ = q.Element("phy_filesize_byte"),
						digest_data_ = q.Element("digest_data")
					};

				result.WarningCount = 0;	// 警告有りの件数

				foreach (var e in query)
				{
					TerioAdminFile adminFileInfo = new TerioAdminFile();
					retList_.Add(adminFileInfo);
					// A missing fil_id leaves ID at 0.
					int.TryParse((string)e.file_id_, out adminFileInfo.ID);
					int.TryParse((string)e.errorCode_, out adminFileInfo.ErrorCode);
					int.TryParse((string)e.line_no_, out adminFileInfo.LineNo);
					int.TryParse((string)e.dwg_file_id_, out adminFileInfo.DwgFileId);
					int.TryParse((string)e.phy_timestamp_, out adminFileInfo.PhyTimeStamp);
					// Size and timestamp are parsed as int, so a value beyond the int range, such
					// as 3000000000 bytes, fails to parse and is stored as 0.
					int.TryParse((string)e.phy_filesize_byte_, out adminFileInfo.PhyFileSize);
					adminFileInfo.ErrorDetail = (e.errorDetail_ == null ? "" : (string)e.errorDetail_);
					adminFileInfo.ProjectId = (e.project_cd_ == null ? "" : (string)e.project_cd_);
					adminFileInfo.FolderId = (e.category_cd_ == null ? "" : (string)e.category_cd_);
					adminFileInfo.GroupId = (e.group_cd_ == null ? "" : (string)e.group_cd_);
					adminFileInfo.FileSearch = (e.fil_search_ == null ? "" : (string)e.fil_search_);
					adminFileInfo.Name = (e.fil_nm_ == null ? "" : (string)e.fil_nm_);
					adminFileInfo.VersionRevision = (e.version_revision_ == null ? "" : (string)e.version_revision_);
					adminFileInfo.OrgName = (e.org_nm_ == null ? "" : (string)e.org_nm_);
					adminFileInfo.DigestData = (e.digest_data_ == null ? "" : (string)e.digest_data_);

					if (adminFileInfo.ErrorCode != 0)
					{
						result.WarningCount++;
					}
				}
			}
			catch
			{
				result.ErrorCode = -2006;
			}
		}

		public WebApiRetern GetTccVersion(ref string version)
		{
			NameValueCollection postData = new NameValueCollection();
			postData.Add("method", "getVersion");
			string res_ = null;
			WebHeaderCollection header = new WebHeaderCollection();
			// Only the response header is used; the body in res_ is ignored.
			var retCode = AdminApiCall(postData, "api/api_get_tcc_info.php", ref res_, ref header, false);
			if (retCode.RetCode == RESULT_CODE.SUCCESS)
			{
				// Expects a header value like "version=abc", which splits into "version" and "abc"
				// and yields "abc". Any other form leaves version unchanged.
				var items = header.Get("X-Teriocloud-TCC").Split('=');
				if (items.Count() >= 2 && items[0] == "version")
				{
					version = items[1];
                }
			}

			return retCode;
		}

		//! インストーラーの取得
		/*!
		 * @param downloadFolder 保存先
		 * @retval WebApiRetern 戻り値
		 */
		public WebApiRetern GetTccInstaller(string downloadFolder)
		{
			// Streams the installer into downloadFolder. The saved path is returned in result.tag;
			// a rejected name or an I/O failure gives -2016.
			WebApiRetern result = new WebApiRetern();
			HttpWebResponse res = null;
			try
			{
				NameValueCollection postData = new NameValueCollection();
				postData.Add("method", "getInstaller");


				// When the request itself fails, AccesPage has already filled result, so it is
				// returned as is.
				if (!AccesPage(postData, "api/api_get_tcc_info.php", result, ref res, false))
				{
					return result;
				}

				// 結果コードチェック
				string wk = res.Headers["X-Teriocloud-Result"];
				result.retHeader = wk;
				// A nonzero server result code returns before any file is created.
				result.RetCode = GetRetcode(wk);
				if (result.RetCode != 0)
				{
					return result;
				}

				// ダウンロードファイル名の取得
				wk = res.Headers["Content-Disposition"];
				// The file name comes from the Content-Disposition header and is combined with the
				// target folder.
				string retFileName = Path.Combine(downloadFolder, AttachFileName(wk));
				// A name that resolves outside downloadFolder, for example through "..", is
				// rejected before anything is written.
				if (!IsPathInsideFolder(downloadFolder, retFileName))
				{
					result.ErrorCode = -2016;
					return result;
				}
				result.tag = retFileName;

				// サイズ
				wk = res.Headers["Content-Length"];
				Int64 len;
				try
				{
					// A missing, invalid or larger-than-int Content-Length gives -1, which is
					// passed on as the total size in progress notifications.
					len = int.Parse(wk);
				}
				catch
				{
					len = -1;
				}

				//バイナリファイルに書き出し
				Stream stream = res.GetResponseStream();
				// The flag is reset before the loop, so a cancel set during an earlier download
				// does not stop this one. Cancelling mid-way keeps the partial file.
				CancelDownload = false;
				int totalRead = 0;
				try
				{
					// 書き込み用のファイルを作成
					using (FileStream fs = new FileStream(retFileName, FileMode.Create, FileAccess.Write))
					{
						byte[] buffer = new byte[1024];     // 読み込んだデータを一時的に保持する配列
						int sizeRead = 0;                     // 読み込んだデータのサイズ
						int loopCount = 0;                     // ループ回数
						// The loop ends when Read returns 0. That last pass writes zero bytes and
						// reports the unchanged total.
						do
						{
							// キャンセルチェック
							if (CancelDownload)
							{
								break;
							}

							// 読み込み
							sizeRead = stream.Read(buffer, 0, buffer.Length);

							// 書き込み
							fs.Write(buffer, 0, sizeRead);

							// 経過を通知
							loopCount++;

							totalRead += sizeRead;
							NotifydownloadSize(totalRead, len);
						} while (sizeRead != 0);        // 返り値が0ならバイナリデータの読み込み終了
					}
				}
				catch (Exception)
				{
					// A read or write error inside the loop also gives -2016. The response stream
					// is still closed in the finally block.
					result.ErrorCode = -2016;
				}
				finally
				{
					// バイナリファイルのクローズ
					stream.Close();
				}
			}
			finally
			{
				// The response is closed on every path, including the early returns above.
				if (res != null)
				{
					res.Close();
				}
			}

			return result;
		}

		/// <summary>
		/// Checks that path resolves strictly below folder; an empty folder means the current
		/// directory. For example, folder "C:\dl" with path "C:\dl\..\a.exe" resolves to
		/// "C:\a.exe", which does not start with "C:\dl\", so the check returns false.
		/// </summary>
		private static bool IsPathInsideFolder(string folder, string path)
		{
			string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
			// The trailing separator stops a sibling such as "C:\dl2\a.exe" from matching "C:\dl".
			if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				baseFull += Path.DirectorySeparatorChar;
			}
			string full = Path.GetFullPath(path);
			// The length check rejects a path equal to the folder itself. The comparison ignores
			// case.
			return full.Length > baseFull.Length
				&& full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// ユーザー情報を取得し、契約情報をメンバーに持たせる
		/// </summary>
		/// <returns></returns>
		private WebApiRetern GetDomain()
		{
			// Returns null without calling the API when a domain id or name is already set.
			WebApiRetern ret = null;

			// 渡されていなかったら、ユーザー情報取得APIを呼ぶ
			if (String.IsNullOrEmpty(_domainId) && String.IsNullOrEmpty(_domainName))
			{
				List<TerioUser> userRetList = new List<TerioUser>();
				ret = GetUserByLoginId(_user, userRetList);
				// The first returned user supplies the contract fields. With no user found they
				// stay empty and the API result is returned.
				if (userRetList.Count() != 0)
				{
					_domainId = userRetList[0].CorporationId;
					_domainName = userRetList[0].CorporationName;
					_expirationDate = userRetList[0].ExpirationDate;
				}
			}

			return ret;
		}

		#region 【static】
		/// <summary>
		/// Returns true after showing an error dialog when ret holds any error, and false
		/// otherwise.
		/// </summary>
		public static bool IsApiResultError(WebApiRetern ret)
		{
			if (!ret.NoError())
			{
				//呼び出しもとでClose()が呼ばれないことがあるので、ここでもClose()しておく
				ProgressDialog.Instance.Close();

				// RetCode 926 gets a dedicated resource message; every other error shows
				// ret.ErrorStr.
				if (ret.RetCode == 926)
				{
					MessageBox.Show(DalroVik.Properties.Resources.msg_NoAuthChgUserData,
						DalroVik.Properties.Resources.ApplicationTitle,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(ret.ErrorStr,
						DalroVik.Properties.Resources.ApplicationTitle,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// 契約識別名からTS名を得る。
		/// </summary>
		/// <param name="tsNo"></param>
		/// <returns></returns>
		public static string GetTsName(string tsNo)
		{
			// Maps a fixed set of codes to resource strings; any other code, including null,
			// returns "".
			if (tsNo == "TS0")
			{ return DalroVik.Properties.Resources.TS0Name; }
			else if (tsNo == "TS0P")
			{ return DalroVik.Properties.Resources.TS0PName; }
			else if (tsNo == "TS1")
			{ return DalroVik.Properties.Resources.TS1Name; }
			else if (tsNo == "TS2")
			{ return DalroVik.Properties.Resources.TS2Name; }
			else if (tsNo == "TS2P")
			{ return DalroVik.Properties.Resources.TS2PName; }
			else if (tsNo == "TS3")
			{ return DalroVik.Properties.Resources.TS3Name; }
			else if (tsNo == "TS4")
			{ return DalroVik.Properties.Resources.TS4Name; }
			else if (tsNo == "TS5")
			{ return DalroVik.Properties.Resources.TS5Name; }
			return "";
		}

		/// <summary>
		/// 読み取り専用属性を外してフォルダを中身ごと削除する
		/// </summary>
		/// <param name="dir"></param>
		public static void DeleteDirectory(string dir)
		{
			// RemoveReadonlyAttribute is called on the directory before the recursive delete,
			// which removes all files and subfolders.
			DirectoryInfo dirInfo = new DirectoryInfo(dir);
			RemoveReadonlyAttribute(dirInfo);
			dirInfo.Delete(true);
		}
		#endregion
	}
}
