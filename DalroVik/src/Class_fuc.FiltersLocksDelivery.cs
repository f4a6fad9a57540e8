/*
 * Static helpers shared across the application, each self-contained and resting on the shared
 * `_WebApi` client and the `localProject` cache. The DWG/JW-to-PDF setting checks work the same
 * way: the local settings file sits in the cloud folder, and when it is missing the default copy
 * is taken from the executable's folder. The XML filters load `src`, remove `block` elements under
 * `mark/page` by author, layer, layer ID and attachment type, and write the result to `dst`. The
 * lock helpers turn server results into lists or maps of groups still pending. The delivery-folder
 * helpers call the Web API first and then patch `localProject.TFolder_lst` and `FolTUFile_lst` to
 * match the server's reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using Utility;
using CloudClass;
using DalroVik;

using TCWebAPI;
using WebAPI;

internal partial class Class_fuc
{
    /// <summary>
    ///     全角・半角変換
    /// </summary>
    /// <param name="m"></param>
    /// <returns></returns>
    private static string MatchKanaEvaluator(System.Text.RegularExpressions.Match m)
    {
        // Used as a regex match evaluator: each matched substring is replaced by its full-width
        // form through `StrConv` with `Wide`, and the text outside the matches is left as it is.
        return Microsoft.VisualBasic.Strings.StrConv(m.Value, Microsoft.VisualBasic.VbStrConv.Wide, 0);
    }

    #region DWGtoPDF設定用フォーム

    /// <summary>
    /// DWGtoPDF変換ファイルの存在チェックを行います
    /// </summary>
    /// <returns>ファイルが無い場合は作成します。作成出来ない場合はエラーにします</returns>
    public static bool CheckDwgToPdfSettingFile()
    {
        // Only a missing file triggers the copy; an existing local file is kept as it is, even if
        // it differs from the default.
        if (!File.Exists(GetDwgToPdfSettingFileName()))
        {
            // The copy helper has already shown its own message box on failure, so this method
            // only passes `false` upward.
            if (!CopyDefaultDwgToPdfSettingFile())
            {
                return false;
            }
        }

        return true;
    }
    /// <summary>
    /// ローカルフォルダのDwgtoPdfファイルのフルパスを取得します
    /// </summary>
    public static string GetDwgToPdfSettingFileName()
    {
        // The local file lives in the cloud working folder, so user changes to it survive while
        // the executable's default copy stays untouched.
        return Path.Combine(Class_info.TerioCloudFolder(), DWGtoPDFSettingFileName);
    }
    /// <summary>
    /// 規定値フォルダのDwgtoPdfファイルのフルパスを取得します
    /// </summary>
    public static string GetDefaultDwgToPdfSettingFileName()
    {
        // Resolved next to the running assembly, so the default file must ship in the same folder
        // as the executable.
        return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), DWGtoPDFDefaultSettingFileName);
    }
    /// <summary>
    /// 規定値フォルダのファイルを、ローカルフォルダにコピーします
    /// </summary>
    /// <returns></returns>
    public static bool CopyDefaultDwgToPdfSettingFile()
    {
        string localDwgToPdfFileName = GetDwgToPdfSettingFileName();
        string defaultDwgToPdfFileName = GetDefaultDwgToPdfSettingFileName();

        // 規定値のファイルが無い場合は、おかしい。ありえないので、エラーメッセージを出す
        if (!File.Exists(defaultDwgToPdfFileName))
        {
            MessageBox.Show(global::DalroVik.Properties.Resources.DwgToPdfSettingFileNotFound, global::DalroVik.Properties.Resources.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
            return false;
        }

        try
        {
            // `overwrite` is `true`, so an existing local file is replaced. This method is also
            // usable to reset settings, not only to create them.
            File.Copy(defaultDwgToPdfFileName, localDwgToPdfFileName, true);
        }
        catch
        {
            // Any copy exception (locked file, missing folder, access denied) is reduced to this
            // message and a `false` result.
            MessageBox.Show(global::DalroVik.Properties.Resources.CouldNotCopyDwgToPdfSettingFile, global::DalroVik.Properties.Resources.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
            return false;
        }

        return true;
    }

    #endregion


    #region JWtoPDF設定用関数

    /// <summary>
    /// JWtoPDF変換ファイルの存在チェックを行います
    /// </summary>
    /// <returns>ファイルが無い場合は作成します。作成出来ない場合はエラーにします</returns>
    public static bool CheckJwToPdfSettingFile()
    {
        // Same pattern as the DWG check: the file is created from the default only when absent,
        // and `false` means the copy failed and the user has been told.
        if (!File.Exists(GetJwToPdfSettingFileName()))
        {
            if (!CopyDefaultJwToPdfSettingFile())
            {
                return false;
            }
        }

        return true;
    }
    /// <summary>
    /// ローカルフォルダのJwtoPdfファイルのフルパスを取得します
    /// </summary>
    public static string GetJwToPdfSettingFileName()
    {
        // Shares the cloud folder with the DWG settings but uses its own file name constant.
        return Path.Combine(Class_info.TerioCloudFolder(), JwtoPDFSettingFileName);
    }
    /// <summary>
    /// 規定値フォルダのJwtoPdfファイルのフルパスを取得します
    /// </summary>
    public static string GetDefaultJwToPdfSettingFileName()
    {
        // The default JW settings file is expected beside the executable, like the DWG default.
        return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), JwtoPDFDefaultSettingFileName);
    }
    /// <summary>
    /// 規定値フォルダのファイルを、ローカルフォルダにコピーします
    /// </summary>
    /// <returns></returns>
    public static bool CopyDefaultJwToPdfSettingFile()
    {
        string localDwgToPdfFileName = GetJwToPdfSettingFileName();
        string defaultDwgToPdfFileName = GetDefaultJwToPdfSettingFileName();

        // 規定値のファイルが無い場合は、おかしい。ありえないので、エラーメッセージを出す
        if (!File.Exists(defaultDwgToPdfFileName))
        {
            MessageBox.Show(global::DalroVik.Properties.Resources.DwgToPdfSettingFileNotFound, global::DalroVik.Properties.Resources.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
            return false;
        }

        try
        {
            // Overwrites any local file; the default is copied over unchanged.
            File.Copy(defaultDwgToPdfFileName, localDwgToPdfFileName, true);
        }
        catch
        {
            MessageBox.Show(global::DalroVik.Properties.Resources.CouldNotCopyJwToPdfSettingFile, global::DalroVik.Properties.Resources.ApplicationTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.None);
            return false;
        }

        return true;
    }

    #endregion




    /// <summary>
    /// 共通のWaitカーソル表示メソッド
    /// </summary>
    /// <returns></returns>
    public static IntPtr SetCousorWait()
    {
        //ポインタ
        IntPtr  _oldcur = Utility.NativeMethods.CopyIcon(Utility.NativeMethods.LoadCursor(IntPtr.Zero,
            (uint)Utility.NativeMethods.SystemCursorIDs.IDC_ARROW));
        // The returned handle is a copy of the standard arrow cursor, not of whatever cursor was
        // showing before, so restoring with it always yields the arrow. `Wait.ico` must be present
        // beside the executable.
        Utility.NativeMethods.SetCursor( Utility.NativeMethods.LoadCursorFromFile(
            Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                         "Wait.ico")));

        // The caller keeps this copied handle to put the cursor back after the wait.
        return _oldcur;
    }
    /// <summary>
    /// Same as the wait cursor helper but loads `CurrsolNo.ico`; the return value is again a copy
    /// of the arrow cursor for the caller to restore.
    /// </summary>
    public static IntPtr SetCousorNo()
    {
        //ポインタ
        IntPtr _oldcur = Utility.NativeMethods.CopyIcon(Utility.NativeMethods.LoadCursor(IntPtr.Zero,
            (uint)Utility.NativeMethods.SystemCursorIDs.IDC_ARROW));
        Utility.NativeMethods.SetCursor(Utility.NativeMethods.LoadCursorFromFile(
            Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
                         "CurrsolNo.ico")));

        return _oldcur;
    }

    /// <summary>
    /// アカウントＩＤの文字チェック
    /// </summary>
    /// <param name="id"></param>
    /// <param name="mes"></param>
    /// <returns></returns>
    public static bool CheckAccountId(string id, ref string mes)
    {
        bool ret = true;

        // `id` must not be null, because `Trim` is called on it. An all-space ID counts as blank.
        if (id.Trim().Equals(""))
        {
            //アカウントＩＤが未入力です
            mes = global::DalroVik.Properties.Resources.msg_IdBlank;
            return false;
        }

        // Length uses the untrimmed ID. The accepted range is 6 to 100 characters: "abcde" (5)
        // fails here, "abcdef" (6) moves on, and 101 characters fails.
        if (id.Length <= 5 || id.Length > 100)
        {
            //アカウントＩＤは６文字以上、１００文字以内で指定してください。
            mes = global::DalroVik.Properties.Resources.msg_idLength;
            return false;
        }

        // `StringCheck` fills `mes` with its own reason, and the account-ID item label is then
        // appended in brackets so the user sees which field failed.
        if (!StringCheck.Instance.CheckUserID(id, ref mes))
        {
            mes = mes + " [" + global::DalroVik.Properties.Resources.csv_item_acountId + "]";
            return false;
        }

        return ret;
    }

    /// <summary>
    /// メールアドレスの簡易チェック
    /// </summary>
    /// <returns></returns>
    public static bool CheckMail(string mail)
    {
        if (mail.Split(new char[] { '@' }).Length != 2)
        {
            return false;
        }
        // At least one '.' anywhere is required, before or after the '@': "a@b" fails, while
        // "a.b@c" passes.
        if (mail.Split(new char[] { '.' }).Length <= 1)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// 権限チェック
    /// List<Auth_flg>に規定権限が含まれているかチェックする
    /// </summary>
    /// <returns></returns>
    public static bool HasAuthor(string author)
    {
        Auth_flg f = new Auth_flg();
        // Passes when `_WebApi.Authoritys` holds an entry equal to `author`; the comparison is
        // ordinal string equality.
        if (_WebApi.Authoritys.Find(a=>a == author)!=null)
        {
            return true;
        }        
        return false;
    }
    /// <summary>
    /// アカウントユーザーのポイントが残り100以下かどうか
    /// デフォルトは部分印刷する		
    /// </summary>
    /// <param name="hwnd"></param>
    /// <returns></returns>
    public static bool CheckPoint100Under(IntPtr hwnd)
    {
        // 警告表示するための設定「Settings.Default.DontShowRemaining」を
        // 警告表示しないチェックを残っているリソースのチェックと入れ替え
        if (!global::DalroVik.Properties.Settings.Default.DontShowRemaining 
            && _WebApi.Domain.IsPripaidUser() 
            && _WebApi.Domain.RemainingPoint() <= 100
            && _WebApi.Domain.RemainingPoint() > 0)
        {
            // The warning appears only when the setting allows it, the user is prepaid, and the
            // cached remaining points are in 1 to 100. For example, 100 warns, 101 and 0 do not.
            // The cached `Domain` values are read without refreshing. The dialog's result is
            // ignored: `true` only reports that the point condition held.
            Utility.NativeMethods.SHMessageBoxCheck(hwnd,
                global::DalroVik.Properties.Resources.RemainingPointWarning + " " + _WebApi.Domain.RemainingPoint().ToString(),
                 global::DalroVik.Properties.Resources.ApplicationTitle, 48,
                1, "{F73FA197-1CF4-4003-8C4B-6FD646900D53}");
            return true;
        }
        return false;
    }
    /// <summary>
    /// アカウントユーザーのポイントが残り100以下かどうか
    /// </summary>
    /// <returns></returns>
    public static bool CheckPoint100Under()
    {
        // 警告表示するための設定「Settings.Default.DontShowRemaining」を
        // 警告表示しないチェックを残っているリソースのチェックと入れ替え
        if (!global::DalroVik.Properties.Settings.Default.DontShowRemaining 
            && _WebApi.Domain.IsPripaidUser())
        {
            // Unlike the overload above, the domain info is refreshed from the server before the
            // points are read, and no dialog is shown. The refresh happens only for prepaid users
            // with the warning enabled.
            _WebApi.GetDomainInfo();
            // The same 1–100 inclusive window applies: 0 remaining points returns `false`, so an
            // exhausted balance is not reported as "under 100".
            if (_WebApi.Domain.RemainingPoint() <= 100 && _WebApi.Domain.RemainingPoint() > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// <para>xmlファイルを更新者(author)でフィルタし、ファイル形式(showAdd)でフィルタをしてファイルを保存します。
    /// <para><paramref name="src"/>：フィルタ元のXMLファイル
    /// <para><paramref name="dst"/>：フィルタ後のXMLファイル
    /// <para><paramref name="authorFilter"/>：フィルタ条件の更新者
    /// <para><paramref name="showAdd"/>：等で追加された写真タイプ
    /// </summary>
    /// <returns>フィルタ後のファイルを保存できた場合は
    ///				<para>
    ///					true
    ///				</para></returns>
    public static bool SaveXmlIsAuthorFilter(string src, string dst, List<string> authorFilter, int showAdd)
    {
        // Any exception anywhere, such as an unreadable `src`, a block with no `author`, or a
        // failed save, makes the method return `false`; `dst` is then not written by this call.
        try
        {
            XmlDocument d = new XmlDocument();
            d.Load(src);

            // mark/page の小要素をスキャン
            foreach (XmlNode page in d.DocumentElement.SelectNodes("mark/page"))
            {
                // block の小要素をスキャン
                foreach (XmlNode block in page.SelectNodes("block").Cast<XmlNode>().ToList())
                {
                    // Blocks flagged as deleted are skipped before any test, so they stay in the
                    // output whatever their author or layer.
                    if (block.Attributes["deleteFlg"] != null && "1" == block.Attributes["deleteFlg"].Value)
                    {
                        continue;
                    }

                    // 更新者が異なるものは削除
                    string blockAuthor = block.Attributes["author"].InnerText;

                    // レイヤーが0以外だったら消す
                    string blockLayer = "";
                    try
                    {
                        // A missing `layer` attribute throws here and is swallowed, so
                        // `blockLayer` stays empty. Empty is the only layer value that survives
                        // the test below.
                        blockLayer = block.Attributes["layer"].InnerText;
                    }
                    catch
                    {
                        //例外読み捨てる
                    }

                    // A block is dropped when its author is not in `authorFilter` or it carries
                    // any non-empty layer value. The type filter then runs only on the blocks that
                    // survive.
                    if (authorFilter.Find(x => x == blockAuthor) == null || !string.IsNullOrEmpty(blockLayer))
                    {
                        // blockの要素から削除
                        page.RemoveChild(block);
                    }
                    else if (showAdd != 0)
                    {
                        // ファイル種別でフィルタ
                        XmlNodeList lst = block.SelectNodes("photoImage");

                        // `showAdd` selects the kind to keep: 0 keeps all, 1 keeps photos
                        // (.jpg/.nil), 2 keeps text (.txt), 3 drops text, and 4 drops photos. A
                        // block without `photoImage` is removed for 1 and 2 and kept for 3 and 4.
                        if (lst.Count == 0)
                        {
                            // 添付ファイルがないとき
                            if (showAdd == 1 || showAdd == 2)
                            {
                                // 写真orテキストのとき削除
                                page.RemoveChild(block);
                            }
                        }
                        else
                        {
                            // 添付ファイルがあるとき
                            string photoFileExt = Path.GetExtension(lst[0].Attributes["file"].InnerText);

                            // 写真
                            if (showAdd == 1)
                            {
                                // Only the first `photoImage`'s extension is checked, and the
                                // comparison is case-sensitive. For example, with `showAdd` 1,
                                // "a.jpg" is kept, while "a.JPG" and "a.png" are removed.
                                if (photoFileExt != ".jpg" && photoFileExt != ".nil")
                                {
                                    page.RemoveChild(block);
                                }
                            }
                            // テキスト
                            else if (showAdd == 2)
                            {
                                if (photoFileExt != ".txt")
                                {
                                    page.RemoveChild(block);
                                }
                            }
                            // 音声
                            else if (showAdd == 3)
                            {
                                // With `showAdd` 3, every attachment except ".txt" is kept, so
                                // ".jpg" photos also pass.
                                if (photoFileExt == ".txt")
                                {
                                    page.RemoveChild(block);
                                }
                            }
                            // 写真なし
                            else if (showAdd == 4)
                            {
                                // With `showAdd` 4, ".jpg" and ".nil" attachments are removed and
                                // any other extension is kept.
                                if (photoFileExt == ".jpg" || photoFileExt == ".nil")
                                {
                                    page.RemoveChild(block);
                                }
                            }
                        }
                    }

                }
            }
            // The filtered document goes to `dst`, and `src` is never modified. If `dst` equals
            // `src`, that file is overwritten.
            d.Save(dst);
        }
        catch
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// xmlファイルからレイヤー「0」のものだけを残す
    /// <para><paramref name="src"/>：フィルタ元のXMLファイル
    /// <para><paramref name="dst"/>：フィルタ後のXMLファイル
    /// </summary>
    /// <returns>フィルタ後のファイルを保存できた場合はtrue</returns>
    public static bool SaveXmlIsLayer0Filter(string src, string dst)
    {
        // Keeps only blocks whose `layer` attribute is missing or empty, plus blocks flagged as
        // deleted. No author or type filter applies here.
        try
        {
            XmlDocument d = new XmlDocument();
            d.Load(src);
            
            // mark/page の小要素をスキャン
            foreach (XmlNode page in d.DocumentElement.SelectNodes("mark/page"))
            {
                // block の小要素をスキャン
                foreach (XmlNode block in page.SelectNodes("block"))
                {
                    // Deleted-flagged blocks are left in place, as in the author filter.
                    if (block.Attributes["deleteFlg"] != null && "1" == block.Attributes["deleteFlg"].Value)
                    {
                        continue;
                    }

                    //Layer が 0 以外だったら消す
                    string blockLayer = "";
                    try
                    {
                        // A missing `layer` attribute is swallowed, leaving `blockLayer` empty,
                        // which keeps the block.
                        blockLayer = block.Attributes["layer"].InnerText;
                    }
                    catch
                    {
                    }

                    // Any non-empty layer value, including "0", removes the block.
                    if (!string.IsNullOrEmpty(blockLayer))
                    {
                        // blockの要素から削除
                        page.RemoveChild(block);
                    }

                }
            }
            // Saved to `dst`; a load or save exception returns `false`.
            d.Save(dst);
        }
        catch
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// xmlファイルから指定されたレイヤーのみに絞る
    /// <para><paramref name="src"/>：フィルタ元のXMLファイル
    /// <para><paramref name="dst"/>：フィルタ後のXMLファイル
    /// <para><paramref name="authorFilter"/>：フィルタ条件の更新者
    /// <para><paramref name="layerFilter"/>：フィルタ条件のレイヤー
    /// <para><paramref name="showAdd"/>：フィルタ条件の写真付加情報
    /// <para><paramref name="shared"/>：パーソナルか共有レイヤーか
    /// <para><paramref name="layerID"/>：共有レイヤーのID
    /// </summary>
    /// <returns>フィルタ後のファイルを保存できた場合はtrue</returns>
    public static bool SaveXmlIsLayerFilter(string src, string dst, string authorFilter, string layerFilter, int showAdd, DalroVik.fol_preview.LayerMode shared, string layerID )
    {
        // In shared-layer mode, blocks are selected by `layerID` alone. Otherwise a block must
        // match both `authorFilter` and `layerFilter` exactly. Surviving blocks then go through
        // the same `showAdd` type filter as in the author filter.
        try
        {
            XmlDocument d = new XmlDocument();
            d.Load(src);

            // mark/page の小要素をスキャン
            foreach (XmlNode page in d.DocumentElement.SelectNodes("mark/page"))
            {
                // block の小要素をスキャン
                foreach (XmlNode block in page.SelectNodes("block"))
                {
                    // Deleted-flagged blocks are skipped and stay in the output in either mode.
                    if (block.Attributes["deleteFlg"] != null && "1" == block.Attributes["deleteFlg"].Value)
                    {
                        continue;
                    }

                    // 更新者が異なるものは削除
                    string blockAuthor = block.Attributes["author"].InnerText;

                    // Layerが0以外だったら消す
                    string blockLayer = "";
                    try
                    {
                        // Missing `layer` leaves an empty string, so a `layerFilter` of "" selects
                        // blocks without the attribute.
                        blockLayer = block.Attributes["layer"].InnerText;
                    }
                    catch
                    {
                    }

                    // LayerIDが0以外だったら消す
                    string blockLayerID = "";
                    try
                    {
                        // Missing `layerID` also becomes "", so in shared mode a `layerID`
                        // argument of "" selects blocks without the attribute.
                        blockLayerID = block.Attributes["layerID"].InnerText;
                    }
                    catch
                    {
                    }

                    // Shared mode with a different layer ID removes the block. For example,
                    // argument "L2" with block "L1" is removed, and block "L2" falls through to
                    // the next branch.
                    if (shared == DalroVik.fol_preview.LayerMode.SharedLayer && layerID != blockLayerID)
                    {
                        // blockの要素から削除
                        page.RemoveChild(block);
                    }
                    else if (shared == DalroVik.fol_preview.LayerMode.SharedLayer || (authorFilter == blockAuthor  && layerFilter == blockLayer))
                    {
                        // Reached either in shared mode with a matching layer ID or in personal
                        // mode with matching author and layer. `showAdd` 0 keeps the block as it
                        // is.
                        if (showAdd != 0)
                        {
                            // ファイル種別でフィルタ
                            XmlNodeList lst = block.SelectNodes("photoImage");

                            // With no `photoImage` child, types 1 and 2 remove the block and types
                            // 3 and 4 keep it.
                            if (lst.Count == 0)
                            {
                                // 添付ファイルがないとき
                                if (showAdd == 1 || showAdd == 2)
                                {
                                    // 写真orテキストのとき削除
                                    page.RemoveChild(block);
                                }
                            }
                            else
                            {
                                // 添付ファイルがあるとき
                                string photoFileExt = Path.GetExtension(lst[0].Attributes["file"].InnerText);

                                // 写真
                                if (showAdd == 1)
                                {
                                    // Only the first attachment's extension is checked,
                                    // case-sensitively, against ".jpg" and ".nil" for photos.
                                    if (photoFileExt != ".jpg" && photoFileExt != ".nil")
                                    {
                                        page.RemoveChild(block);
                                    }
                                }
                                // テキスト
                                else if (showAdd == 2)
                                {
                                    if (photoFileExt != ".txt")
                                    {
                                        page.RemoveChild(block);
                                    }
                                }
                                // 音声
                                else if (showAdd == 3)
                                {
                                    // The audio choice keeps everything that is not ".txt".
                                    if (photoFileExt == ".txt")
                                    {
                                        page.RemoveChild(block);
                                    }
                                }
                                // 写真なし
                                else if (showAdd == 4)
                                {
                                    if (photoFileExt == ".jpg" || photoFileExt == ".nil")
                                    {
                                        page.RemoveChild(block);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // blockの要素から削除
                        page.RemoveChild(block);
                    }
                }
            }
            // Written to `dst` only if every step before it succeeded. Any exception returns
            // `false`.
            d.Save(dst);
        }
        catch
        {
            return false;
        }
        return true;
    }

    #region TreeView作成
    /// <summary>
    /// TS⇔業務テザリング
    /// TreeView Node作成
    /// </summary>
    /// <param name="path"></param>
    /// <param name="refNode"></param>
    public static void CreateNode(string path, ref TreeNode refNode)
    {
        // A path such as "A/B/C" becomes the chain A → B → C, and only the top node A is attached
        // to `refNode`. Existing children are not merged, so adding "A/D" later creates a second,
        // separate "A" node.
        string[] pathPart = path.Split(new char[] { '/' });

        if (pathPart.Length == 0)
        {
            return;
        }
        else
        {
            // The innermost node is built first from the last segment. For "A/B/C", this is C.
            TreeNode n = new TreeNode(pathPart[pathPart.Length - 1]);

            for (int i = pathPart.Length - 1; i > 0; i--)
            {
                // Walking backwards wraps the current node in its parent: for i = 2, B contains C;
                // for i = 1, A contains B. An empty segment, as from "/A", becomes a node with
                // empty text.
                n = new TreeNode(pathPart[i - 1]) { Nodes = { n } };
            }
            // Only the outermost node is added, so `refNode` gains exactly one child per call.
            refNode.Nodes.Add(n);
        }
    }
    #endregion

    /// <summary>
    /// WEB ダウンロード可能かどうかチェック
    /// </summary>
    /// <returns></returns>
    public static bool CheckPointCost(string projecuId, List<SyncFile> fileList)
    {
        bool ret = true;

        // An empty file list skips the server entirely and reports that the download is allowed.
        if (fileList.Count>0)
        {
            //ローカルと残り点数の不整合防止のため、最大３回試行
            for (int index = 0; index < 3; index++)
            {
                // Fresh `DomainInfo` for each attempt, so values from a failed attempt never leak
                // into the comparison.
                DomainInfo domainInfo = new DomainInfo();
                WebApiRetern retWeb = _WebApi.GetTakeOutCost(projecuId, fileList, domainInfo);
                if (retWeb.NoError())
                {
                    // Allowed when current usage plus this download's cost fits the limit. For
                    // example, present 900 + cost 200 = 1100 against a limit of 1000 gives
                    // `false`.
                    ret =  domainInfo.DownloadPointPresent + domainInfo.DownloadPointCost <= domainInfo.DownloadPointLimit;
                    // A nonzero cost ends the loop with the comparison result. A zero cost forces
                    // `true`.
                    if (domainInfo.DownloadPointCost != 0)
                        break;
                    else
                    {
                        ret = true;
                        break;
                    }
                }
            }
        }
        // If all three calls fail, `ret` is still its initial `true`.
        return ret;
    }
    /// <summary>
    /// ロック機能が存在するかどうか
    /// </summary>
    /// <returns></returns>
    public static bool LockFuncExsit()
    {
        // Probed with all-empty criteria; only an HTTP 404 counts as "no lock function". Any other
        // status, including other errors, returns `true`.
        if (_WebApi.LockGroupSearch("", "", "", "", "", "", "", "", "", null).StatusCode != System.Net.HttpStatusCode.NotFound)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// ユーザーのロック状態確認
    /// </summary>
    /// <param name="groupCds"></param>
    /// <returns>最終ロックユーザー</returns>
    public static Dictionary<string, string> GetLockUser(List<string> groupCds)
    {
        Dictionary<string, string> lockUser = new Dictionary<string, string>();
        List<TerioLockGroupCheck> lockStatus = new List<TerioLockGroupCheck>();
        // The call's return value is not checked; on failure the list stays as the API leaves it
        // and the loop may add nothing.
        _WebApi.LockGroupCheck(groupCds, lockStatus);
        foreach (TerioLockGroupCheck check in lockStatus)
        {
            if (check.ErrorCode == 0)
            {
                // Only locked groups (status other than "0") are recorded, and the first locked
                // entry for a group wins over later ones.
                if (check.LockStatus != "0" && !lockUser.ContainsKey(check.GroupCd))
                {
                    lockUser[check.GroupCd] = check.LastChangeUser;
                }
            }
            else
            {
                // Error entries overwrite any earlier entry for that group, so the value can be
                // either a user name or text such as "Error: 5".
                lockUser[check.GroupCd] = "Error: " + check.ErrorCode.ToString();
            }
        }
        return lockUser;
    }

    /// <summary>
    /// ロック対象ユーザー取得
    /// </summary>
    /// <param name="groupCd"></param>
    /// <param name="errCode"></param>
    /// <returns></returns>
    public static Dictionary<string, string> GetLockUserLockStatus(string groupCd, ref string errCode)
    {
        Dictionary<string, string> lockUser = new Dictionary<string, string>();
        List<TerioLockGroupCheck> lockStatus = new List<TerioLockGroupCheck>();
        List<string> list = new List<string>();
        list.Add(groupCd);

        // Unlike `GetLockUser`, a failed call is reported: `errCode` receives the return code and
        // the result is `null`, so callers must check for `null` before reading it.
        WebApiRetern ret = _WebApi.LockGroupCheck(list, lockStatus);
        if (ret.RetCode != 0)
        {
            errCode = ret.RetCode.ToString();
            return null;
        }
        foreach (TerioLockGroupCheck check in lockStatus)
        {
            if (check.ErrorCode == 0)
            {
                if (check.LockStatus != "0")
                {
                    // This map is keyed by the last-changing user with the lock status as value,
                    // not by group code. Error entries below are keyed by group code.
                    lockUser.Add(check.LastChangeUser, check.LockStatus);
                }
            }
            else
            {
                lockUser[check.GroupCd] = "Error: " + check.ErrorCode.ToString();
            }
        }
        return lockUser;
    }


    /// <summary>
    /// アンロック処理中のユーザー確認
    /// </summary>
    /// <param name="groupCds"></param>
    /// <returns>ロックステータスが checkStatus 以外の場合lockUser</returns>
    public static Dictionary<string, string> GetUnlockUser(List<string> groupCds, string checkStatus)
    {
        // 最大試行回数 (1sec sleep)
        int retryMax = GetChunkDownloadRetryCount();
        // `retryMax + 1` attempts are possible. For example, a retry count of 3 allows up to 4
        // calls with a 1-second pause after each failed one.
        int retryCount = 0;

        Dictionary<string, string> lockUser = new Dictionary<string, string>();
        List<TerioLockGroupCheck> lockStatus;

        while (retryCount <= retryMax)
        {
            lockStatus = new List<TerioLockGroupCheck>();
            // Only a zero return code is taken as a usable answer. Any other code pauses and
            // retries.
            if (_WebApi.LockGroupCheck(groupCds, lockStatus).RetCode == 0)
            {
                foreach (TerioLockGroupCheck check in lockStatus)
                {
                    if (check.ErrorCode == 0)
                    {
                        // Groups whose status differs from `checkStatus` are still pending. The
                        // first such entry per group sets the user, and an error entry overwrites
                        // it.
                        if (check.LockStatus != checkStatus)
                        {
                            if (!lockUser.ContainsKey(check.GroupCd))
                            {
                                lockUser[check.GroupCd] = check.LastChangeUser;
                            }
                        }
                    }
                    else
                    {
                        lockUser[check.GroupCd] = "Error: " + check.ErrorCode.ToString();
                    }
                }
                // One successful call is enough, so the loop ends even if groups are still
                // pending.
                break;
            }
            // The pause also runs after the final failed attempt, before the loop exits.
            Thread.Sleep(1000);
            retryCount++;
        }

        // An empty map comes back both when every group already has `checkStatus` and when every
        // attempt failed.
        return lockUser;
    }

    /// <summary>
    /// ロックグループ
    /// </summary>
    /// <param name="groupCds"></param>
    /// <returns></returns>
    public static List<string> LockGroup(List<string> groupCds, int lockStatus = 1)
    {
        // Starts from a copy of all requested codes and removes each one the server reports as
        // done, so the returned list holds the groups that were not locked.
        List<string> targetCds = new List<string>(groupCds);

        List<TerioLockGroup> results = new List<TerioLockGroup>();
        // `lockStatus` (default 1) is passed through to the server unchanged.
        _WebApi.LockGroup(groupCds, results, lockStatus);
        foreach (TerioLockGroup result in results)
        {
            if (result.ErrorCode == 0 && result.ExecResult == "1")
            {
                // Success needs both `ErrorCode` 0 and `ExecResult` "1". For example, for [A, B,
                // C], if A succeeds and B returns "0", the result is [B, C]; C, absent from the
                // results, also stays.
                targetCds.Remove(result.GroupCd);
            }
        }

        // An empty result means every group was locked. A group missing from the server results is
        // treated as failed.
        return targetCds;
    }
    
    /// <summary>
    /// ロック解除
    /// </summary>
    /// <param name="groupCds"></param>
    /// <returns></returns>
    public static List<string> UnlockGroup(List<string> groupCds, bool forceResult = false)
    {
        List<string> targetCds = new List<string>(groupCds);

        List<TerioLockGroup> results = new List<TerioLockGroup>();
        // `forceResult` is both sent to the server and used below to widen what counts as done.
        _WebApi.UnlockGroup(groupCds, results, forceResult);
        foreach (TerioLockGroup result in results)
        {
            // Normal success needs `ErrorCode` 0 and `ExecResult` "1", the same rule as for
            // locking.
            if (result.ErrorCode == 0 && result.ExecResult == "1")
            {
                targetCds.Remove(result.GroupCd);
            }
            else if (forceResult && result.ErrorCode == 917)
            {
                // Only when `forceResult` is set, error code 917 also counts as unlocked and the
                // group is dropped from the pending list.
                targetCds.Remove(result.GroupCd);
            }
        }

        // The returned list holds groups that are still not unlocked.
        return targetCds;
    }

    #region データ取扱い関連

    /// <summary>
    /// <para>指定したフォルダIDのフォルダ名をを変更します。
    /// <para><paramref name="folderId"/>：変更対象のフォルダID
    /// <para><paramref name="oldName"/>：変更元のフォルダ名
    /// <para><paramref name="newName"/>：変更先のフォルダ名
    /// <para><paramref name="errMsg"/>：API実行エラー文字列
    /// </summary>
    public static bool RenameDeliveryFolder(string projectId, string folderId, string oldName, string newName, ref string errMsg)
    {
        bool ret = false;

        lock (new object())
        {
            // retTSFolder receives the folders returned by the rename call, and the destFol lookup
            // below searches that list.
            List<TerioFolder> retTSFolder = new List<TerioFolder>();

            // The rename runs on the server first. The cache is touched only after it reports no
            // error.
            WebApiRetern ret1 = _WebApi.RenameDeliveryFolder(folderId, oldName, newName, retTSFolder);

            if (ret1.NoError())
            {
                // The unmodified `newName` is kept for the `destFol` lookup, because `newName` is
                // rewritten with forward slashes next.
                string strSaveDest = newName;

                #region 指定フォルダ名の、ローカルキャッシュ自フォルダ・自フォルダ以下を削除

                // Backslashes become slashes so LastIndexOf("/") finds the parent; a name with no
                // separator uses the name itself.
                newName = newName.Replace("\\", "/");
                // For "A/B/New" the parent path is "A/B". A name with no slash, such as "New",
                // uses the name itself as the parent path.
                string from_parentPath = newName.LastIndexOf("/") >= 0 ? newName.Substring(0, newName.LastIndexOf("/")) : newName;

                // `destFol` is found by exact name in the rename reply. If it is absent, the cache
                // is left unchanged and the method returns `false` without an error message.
                TerioFolder destFol = retTSFolder.Find(x => x.Name == strSaveDest);
                if (destFol != null)
                {
                    // Webから最新の情報を取得する
                    List<TerioFolder> retTUFolder = new List<TerioFolder>();
                    List<TerioGroup> retTUGroup = new List<TerioGroup>();
                    string errStr = "";

                    // The whole folder list is fetched again, so the cache is rebuilt from server
                    // data rather than patched by hand.
                    WebApiRetern retFolder = GetAPI_Folder(projectId, retTUFolder, retTUGroup, ref errStr);
                    if (retFolder.NoError())
                    {
                        // The parent and its descendants are taken, matched like the removals
                        // below, so a sibling such as "AB" of a parent "A" is not added twice.
                        List<TerioFolder> saveRetTUFolder = retTUFolder.FindAll(x => x.Name == from_parentPath || x.Name.StartsWith(from_parentPath + "/"));

                        // フォルダを更新前情報を削除
                        localProject.TFolder_lst.RemoveAll(x => x.Name == from_parentPath.Replace("\\", "/"));
                        // With parent "A/B", this clears "A/B/x" and deeper entries, but leaves a
                        // sibling such as "A/BC" untouched.
                        localProject.TFolder_lst.RemoveAll(x => x.Name.StartsWith(from_parentPath.Replace("\\", "/") + "/"));

                        // 変更先フォルダ
                        localProject.TFolder_lst.RemoveAll(x => x.Name == destFol.Name);
                        // The renamed folder and its subtree are cleared too, in case the renamed
                        // folder lies outside the parent path.
                        localProject.TFolder_lst.RemoveAll(x => x.Name.StartsWith(destFol.Name + "/"));

                        // ローカルキャッシュ保存
                        localProject.TFolder_lst.AddRange(saveRetTUFolder);

                        // `true` requires a successful rename, a found destination, and a
                        // successful refresh. A failed refresh returns `false` with `errMsg` left
                        // unchanged.
                        ret = true;
                    }
                }

                #endregion
            }
            else
            {
                // Only the rename call's error text is reported; the other failure paths leave
                // `errMsg` as passed in.
                errMsg = ret1.ErrorStr;
            }
        }
        return ret;
    }

    /// <summary>
    /// <para>指定したフォルダIDのフォルダ配下のすべてのフォルダを削除（納品物データも）します。
    /// <para><paramref name="folderIds"/>：削除対象フォルダID配列
    /// <para><paramref name="manageMode"/>：管理モード
    /// <para><paramref name="strMSG"/>：メッセージ
    /// </summary>
    public static bool DeleteDeliveryFolder(string projectId, List<string> folderIds, TerioRawData.ManageMode manageMode, ref string strMSG)
    {
        bool ret = true;

        // Each requested folder is handled in turn, and a search failure for one of them stops the
        // whole loop.
        for (int index = 0; index < folderIds.Count; index++)
        {
            string errMsg = "";

            List<TerioServiceFolder> searchFolderIds = new List<TerioServiceFolder>();
            // The search returns the folder and its descendants, including raw data, so the whole
            // subtree is deleted.
            if (GetAPI_SearchFolder(projectId, folderIds[index], TerioFolder.WithRawData.ON, ref searchFolderIds, ref errMsg))
            {
                // folderのPath階層の子から削除すること。
                searchFolderIds.Sort((x, y) => y.Id.CompareTo(x.Id));

                // After sorting by descending `Id`, the raw data of each folder is deleted before
                // the folder itself.
                foreach (TerioServiceFolder r in searchFolderIds)
                {
                    #region 削除データ取得

                    List<TerioRawData> rawdata_lst = new List<TerioRawData>();

                    // Raw data is fetched per folder with the given `manageMode`. A failed fetch
                    // or an empty folder skips straight to deleting the folder.
                    WebApiRetern ret1 = _WebApi.GetRawData(projectId, null, r.Id, null, manageMode, rawdata_lst);
                    if (ret1.NoError() && rawdata_lst.Count > 0)
                    {
                        List<string> rawDataIdList = TerioRawData.GetRawDataIdList(rawdata_lst);

                        // `rawdata_lst` is reused as the output list for the delete call.
                        ret1 = _WebApi.DeleteRawData(rawDataIdList, manageMode, rawdata_lst);
                        if (ret1.IsError())
                        {
                            strMSG = ret1.ErrorStr;
                            ret = false;
                            // This `break` leaves only the current folder's subtree loop. Later
                            // entries in `folderIds` are still processed, and `ret` stays `false`.
                            break;
                        }
                    }

                    #endregion

                    List<TerioFolder> retTSFolder = new List<TerioFolder>();
                    // A failed folder delete changes neither `ret` nor `strMSG`, and the loop
                    // moves on to the next folder.
                    ret1 = _WebApi.DeleteDeliveryFolder(r.Id, retTSFolder);
                    if (ret1.NoError())
                    {
                        #region フォルダ情報の更新情報を削除

                        // Each successful folder delete overwrites `strMSG` with the completion
                        // text, including any earlier error text from this call.
                        strMSG = global::DalroVik.Properties.Resources.DeleteComplete;

                        lock (new object())
                        {
                            foreach (TerioFolder retTSFolder1 in retTSFolder)
                            {
                                // フォルダ削除
                                int i = localProject.TFolder_lst.FindIndex(x => x.Id == retTSFolder1.Id);
                                // For each folder the server reports as deleted, the first cache
                                // entry with that `Id` is removed.
                                if (i >= 0) localProject.TFolder_lst.RemoveAt(i);

                                // 参照フォルダ削除
                                int j = localProject.FolTUFile_lst.FindIndex(x => x.FolID == retTSFolder1.Id);
                                // Only the first file-reference entry pointing at the folder is
                                // removed per returned folder.
                                if (j >= 0) localProject.FolTUFile_lst.RemoveAt(j);
                            }
                        }
                        #endregion
                    }
                }
            }
            else
            {
                // folderIdsのSearchしてfolderIdx取得できない。
                strMSG = errMsg;
                ret = false;
                // A folder that cannot be searched stops all remaining deletions, and its error
                // text is returned.
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// <para>納品物データを削除をします。
    /// <para><paramref name="rawDataIdList"/>：削除対象の納品物データID配列
    /// <para><paramref name="manageMode"/>：管理モード
    /// <para><paramref name="retRawDataList"/>：返却値として納品物データID、納品物データ名が返却されます
    /// <para><paramref name="E_MSG"/>：メッセージ
    /// </summary>
    public static bool DeleteRawData(List<string> rawDataIdList, TerioRawData.ManageMode manageMode, ref List<TerioRawData> retRawDataList, ref string E_MSG)
    {
        bool ret = false;

        // A thin wrapper: the server fills `retRawDataList` and the method reports only whether
        // the call succeeded.
        WebApiRetern ret1 = _WebApi.DeleteRawData(rawDataIdList, manageMode, retRawDataList);
        if (ret1.NoError())
        {
            ret = true;
        }
        else
        {
            // On failure only the numeric return code is given, in brackets. For example, code 3
            // yields "(3)".
            E_MSG = "(" + ret1.RetCode + ")";
        }
        return ret;
    }
    /// <summary>
    /// <para>納品物データをコピーの配下に送付格納をします。
    /// <para><paramref name="rawDataIds"/>：コピーの対象となる納品物データID配列(同時に複数指定可能です。)
    /// <para><paramref name="folderIdFroms"/>：コピー元のフォルダIDリスト
    /// <para><paramref name="folderIdTos"/>：コピー先のフォルダIDリスト
    /// <para><paramref name="E_MSG"/>：メッセージ
    /// </summary>
    public static bool CopyRawData(List<string> rawDataIds, List<string> folderIdFroms, List<string> folderIdTos, List<TerioRawData> retRawData, ref string E_MSG)
    {
        bool ret = false;

        // ---Web API
        WebApiRetern ret1 = _WebApi.CopyRawData(rawDataIds, folderIdFroms, folderIdTos, retRawData);
        // Copy results land in `retRawData`, which the caller must pass in already created.
        if (ret1.NoError())
        {
            ret = true;
        }
        else
        {
            // The failure message is just the bracketed return code, the same as for delete and
            // move.
            E_MSG = "(" + ret1.RetCode + ")";
        }
        return ret;
    }
    /// <summary>
    /// <para>納品物データを移動の配下に送付格納をします。
    /// <para><paramref name="rawDataIds"/>：移動の対象となる納品物データID配列(同時に複数指定可能です。)
    /// <para><paramref name="folderIdFroms"/>：移動元のフォルダIDリスト
    /// <para><paramref name="folderIdTos"/>：移動先のフォルダIDリスト
    /// <para><paramref name="E_MSG"/>：メッセージ
    /// </summary>
    public static bool MoveRawData(List<string> rawDataIds, List<string> folderIdFroms, List<string> folderIdTos, List<TerioRawData> retRawData, ref string E_MSG)
    {
        // Move follows the same pattern as copy: the caller supplies `retRawData`, and `false`
        // with `E_MSG` "(code)" means failure.
        bool ret = false;
        // ---Web API
        WebApiRetern ret1 = _WebApi.MoveRawData(rawDataIds, folderIdFroms, folderIdTos, retRawData);
        if (ret1.NoError())
        {
            ret = true;
        }
        else
        {
            E_MSG = "(" + ret1.RetCode + ")";
        }
        return ret;
    }

    #endregion

    /// <summary>
    /// XMLファイルの更新
    /// </summary>
    /// <param name="projectID"></param>
    /// <param name="fileID"></param>
    /// <param name="upFile"></param>
    /// <returns></returns>
    public static bool SyncXMLFile(string projectID, string fileID, TCWebAPI.UploadFile upFile, ref string errorMessage,
        ref TCWebAPI.TerioAdminFile syncFile)
    {
        // The server merges the uploaded XML and fills `syncFile` through the `ref` argument.
        TCWebAPI.WebApiRetern ret = _WebApi.SyncMobileDocument_XMLMerge(projectID, fileID, upFile, ref syncFile);

        if (ret.NoError())
        {
            return true;
        }
        else
        {
            // Error text is resolved in this order: server custom message, then the message for
            // `ErrorCode` when nonzero, then the text for `RetCode`.
            if (ret.CustomErrorMessage != null && ret.CustomErrorMessage != "")
            {
                errorMessage = ret.CustomErrorMessage;
            }
            else if (ret.ErrorCode != 0)
            {
                // Reached only when there is no custom message and `ErrorCode` is nonzero.
                errorMessage = TCWebAPI.WebApiErrorConst.GetErrorStr(ret.ErrorCode);
            }
            else
            {
                // The return code is the fallback when neither a custom message nor an error code
                // is present.
                errorMessage = TCWebAPI.WebApiErrorConst.GetApiErrorText(ret.RetCode);
            }
            return false;
        }

    }


    /// <summary>
    /// 利用時間の取得
    /// </summary>
    /// <param name="mcpCd"></param>
    /// <param name="method"></param>
    /// <param name="ctrCd"></param>
    /// <param name="fromDate"></param>
    /// <param name="toDate"></param>
    /// <param name="useTimeList">The result.</param>
    public static bool GetStatisticsUseTime(string mcpCd, string method, string ctrCd, string fromDate, string toDate,
        ref string errorMessage, ref List<TCWebAPI.WebApi.ApiGetStatisticsUseTime> useTimeList)
    {
        try
        {
            // `useTimeList` is filled by the API through `ref`. The date strings are passed
            // through unchanged.
            TCWebAPI.WebApiRetern ret = _WebApi.GetUseTimeList(mcpCd, method, ctrCd, fromDate, toDate, ref useTimeList);
            
            if (ret.NoError())
            {
                return true;
            }
            else
            {
                // The message priority matches `SyncXMLFile`: custom message, then error code,
                // then return code.
                if (ret.CustomErrorMessage != null && ret.CustomErrorMessage != "")
                {
                    errorMessage = ret.CustomErrorMessage;
                }
                else if (ret.ErrorCode != 0)
                {
                    errorMessage = TCWebAPI.WebApiErrorConst.GetErrorStr(ret.ErrorCode);
                }
                else
                {
                    errorMessage = TCWebAPI.WebApiErrorConst.GetApiErrorText(ret.RetCode);
                }
                return false;
            }
        }
        catch (Exception ex)
        {
            // An exception from the call is turned into its message, and the method falls through
            // to return `false`.
            errorMessage = ex.Message;
        }

        return false;
    }
}
