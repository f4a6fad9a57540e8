namespace DalroVik.Properties {
    using System;
    
    
    /// <summary>
    ///   厳密に型指定されたリソース クラスなどを検索するメソッドが含まれます。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されてるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DalroVik.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   すべてに対して、現在のスレッドの CurrentUICulture プロパティをオーバーライドします
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   (ビットマップ) に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap _1380_wall_clockFINAL {
            get {
                object obj = ResourceManager.GetObject("_1380_wall_clockFINAL", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   アカウントID に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string AcountID {
            get {
                return ResourceManager.GetString("AcountID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   追加 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string add {
            get {
                return ResourceManager.GetString("add", resourceCulture);
            }
        }
        
        /// <summary>
        ///   追加… に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string add2 {
            get {
                return ResourceManager.GetString("add2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   拡張子を追加 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string addExtension {
            get {
                return ResourceManager.GetString("addExtension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォルダを追加 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string addFolder {
            get {
                return ResourceManager.GetString("addFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォルダ追加依頼 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string AddFoler {
            get {
                return ResourceManager.GetString("AddFoler", resourceCulture);
            }
        }
        
        /// <summary>
        ///   追加 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string additionChange {
            get {
                return ResourceManager.GetString("additionChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   加筆表示 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string additionDisplay {
            get {
                return ResourceManager.GetString("additionDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   加筆しない に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string additionOff {
            get {
                return ResourceManager.GetString("additionOff", resourceCulture);
            }
        }
        
        /// <summary>
        ///   加筆する に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string additionOn {
            get {
                return ResourceManager.GetString("additionOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   新規フォルダを作成 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string addNewFolder {
            get {
                return ResourceManager.GetString("addNewFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロジェクトを追加 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string AddProject {
            get {
                return ResourceManager.GetString("AddProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票作成 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string addReportForm {
            get {
                return ResourceManager.GetString("addReportForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   チームに追加 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string addReporTo {
            get {
                return ResourceManager.GetString("addReporTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   画像に追加 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string AddToUser {
            get {
                return ResourceManager.GetString("AddToUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変更差分と現行の幅を全角合わせます に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string adjustWidth {
            get {
                return ResourceManager.GetString("adjustWidth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   現行と変更差分の幅を合わせます に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string adjustWidth2 {
            get {
                return ResourceManager.GetString("adjustWidth2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   登録しようとしているユーザID数が１契約あたりのユーザID登録数上限を超えています。
        ///管理者設定を確認してください。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string AdminUserIDCountLimit {
            get {
                return ResourceManager.GetString("AdminUserIDCountLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CSVに記載のアカウントIDは契約毎のIDの上限を超えています。
        ///%s に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string AdminUserLoadCsvMsgOverAccountId {
            get {
                return ResourceManager.GetString("AdminUserLoadCsvMsgOverAccountId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CSVに記載の共通部以外の可変部（アカウントID）が使用できない文字for情報が含まれます。
        ///for
        ///（文字が）下記の条件を満たしていません。
        ///・英字/半角、数字/半角からのみの組み合わせ
        ///・20文字以内 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string AdminUserMsgIsInvalidUserId {
            get {
                return ResourceManager.GetString("AdminUserMsgIsInvalidUserId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string AesPassword {
            get {
                return ResourceManager.GetString("AesPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ご利用開始日に＞＜＞ご利用締日 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string agreementInfo {
            get {
                return ResourceManager.GetString("agreementInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   %u ユーザ数に％s容量の制限 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string agreementLimitIdCapacity {
            get {
                return ResourceManager.GetString("agreementLimitIdCapacity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   %u ユーザ数の制限 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string agreementLimitIdNum {
            get {
                return ResourceManager.GetString("agreementLimitIdNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全て に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string all {
            get {
                return ResourceManager.GetString("all", resourceCulture);
            }
        }
        
        /// <summary>
        ///   すべて選択 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string allChoice {
            get {
                return ResourceManager.GetString("allChoice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全て選択解除 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string allClear {
            get {
                return ResourceManager.GetString("allClear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全て折りたたみ に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string allCollapse {
            get {
                return ResourceManager.GetString("allCollapse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全て配布 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string allDeployment {
            get {
                return ResourceManager.GetString("allDeployment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全てのプロジェクトをExcel用CSVで出力する に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string allProjectExportCsv {
            get {
                return ResourceManager.GetString("allProjectExportCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロジェクト参加者のCADの使用を許可する に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string AllProjectMemberCanUse {
            get {
                return ResourceManager.GetString("AllProjectMemberCanUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全てのプロジェクトと容量 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string allProjectSum {
            get {
                return ResourceManager.GetString("allProjectSum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全て解除 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string allRelease {
            get {
                return ResourceManager.GetString("allRelease", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全て置換 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string allReplace {
            get {
                return ResourceManager.GetString("allReplace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全てのセクションメンバー に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string AllSectionMember {
            get {
                return ResourceManager.GetString("AllSectionMember", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全ユーザの追加 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string allUserAdd {
            get {
                return ResourceManager.GetString("allUserAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アカウント情報を表示 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string allUserList {
            get {
                return ResourceManager.GetString("allUserList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全部 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string allYes {
            get {
                return ResourceManager.GetString("allYes", resourceCulture);
            }
        }
        
        /// <summary>
        ///  に類似したローカライズされた文字列を検索します。
        /// 英字/半角、数字/半角
        /// </summary>
        internal static string alphanumericCharacters {
            get {
                return ResourceManager.GetString("alphanumericCharacters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   0-9a-zA-Z に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string alphanumericCharactersRange {
            get {
                return ResourceManager.GetString("alphanumericCharactersRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   申請をした端末で同じアカウントIDが使用済みです。
        ///申請内容を確認してください。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string alreadyUsedId {
            get {
                return ResourceManager.GetString("alreadyUsedId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   AntivirusSoftwareIsNotRunning に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string AntivirusSoftwareIsNotRunning {
            get {
                return ResourceManager.GetString("AntivirusSoftwareIsNotRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///    に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string ApplicationTitle {
            get {
                return ResourceManager.GetString("ApplicationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sushi_TC に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string AppName {
            get {
                return ResourceManager.GetString("AppName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   作成済ユーザID登録数 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string assignedIdNum {
            get {
                return ResourceManager.GetString("assignedIdNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   加筆表示とプレビュー表示 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string assitionDisplay {
            get {
                return ResourceManager.GetString("assitionDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サインアカウントID：ＹＹＹＹＹＹＹさんからのお知らせです。
        ///ファイル：ＸＸＸＸＸＸＸＸを書き込みました。
        /// に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string auth_ts0 {
            get {
                return ResourceManager.GetString("auth_ts0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サインアカウントID：ＹＹＹＹＹＹＹさんからのお知らせです。
        ///ファイル：ＸＸＸＸＸＸＸＸを書き込み、承認をしました。
        /// に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string auth_ts0E {
            get {
                return ResourceManager.GetString("auth_ts0E", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サインアカウントID：ＹＹＹＹＹＹＹさんからのお知らせです。
        ///ファイル：ＸＸＸＸＸＸＸＸを書き込み、承認済を書きました。
        /// に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string auth_ts0P {
            get {
                return ResourceManager.GetString("auth_ts0P", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サインアカウントID：ＹＹＹＹＹＹＹさんからのお知らせです。
        ///ファイルXＸＸＸＸＸＸＸを書き込みました。
        ///サインをお願いします。
        /// に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string auth_ts1 {
            get {
                return ResourceManager.GetString("auth_ts1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サインアカウントID：ＹＹＹＹＹＹＹさんからのお知らせです。
        ///ファイル：ＸＸＸＸＸＸＸＸが承認済みになりました。
        /// に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string auth_ts2 {
            get {
                return ResourceManager.GetString("auth_ts2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サインアカウントID：ＹＹＹＹＹＹＹさんからのお知らせです。
        ///ファイル：ＸＸＸＸＸＸＸＸの第２回以降のサインをお願いします。
        /// に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string auth_ts2p {
            get {
                return ResourceManager.GetString("auth_ts2p", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サインアカウントID：ＹＹＹＹＹＹＹさんからのお知らせです。
        ///ファイル：ＸＸＸＸＸＸＸＸにコメントを書き込みました。
        /// に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string auth_ts6 {
            get {
                return ResourceManager.GetString("auth_ts6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   作者 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Author {
            get {
                return ResourceManager.GetString("Author", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サインアカウントID：ＹＹＹＹＹＹＹさんからのお知らせです。
        ///ファイル：ＸＸＸＸＸＸＸＸの承認結果が×になりました。
        /// に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string authts3 {
            get {
                return ResourceManager.GetString("authts3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サインアカウントID：ＹＹＹＹＹＹＹさんからのお知らせです。
        ///ファイル：ＸＸＸＸＸＸＸＸのサインが全て完了しました。
        /// に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string authts4 {
            get {
                return ResourceManager.GetString("authts4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サインアカウントID：ＹＹＹＹＹＹＹさんからのお知らせです。
        ///ファイル：ＸＸＸＸＸＸＸＸの承認結果が◎になりました。
        /// に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string authts5 {
            get {
                return ResourceManager.GetString("authts5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   自動：OFF に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string autoOFF {
            get {
                return ResourceManager.GetString("autoOFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   自動：ON に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string autoON {
            get {
                return ResourceManager.GetString("autoON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   契約可能容量 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string availableCapacityLimit {
            get {
                return ResourceManager.GetString("availableCapacityLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   次の日付まで使用可能です。$s に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string availableUntil {
            get {
                return ResourceManager.GetString("availableUntil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   戻る に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string backPage {
            get {
                return ResourceManager.GetString("backPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   balloon に類似した System.Byte[] 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static byte[] balloon {
            get {
                object obj = ResourceManager.GetObject("balloon", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        /// <summary>
        ///   基本設定 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string basicSetting {
            get {
                return ResourceManager.GetString("basicSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   一括エクスポート に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string batchExport {
            get {
                return ResourceManager.GetString("batchExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   大 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string big {
            get {
                return ResourceManager.GetString("big", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ブラックリスト設定 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string blackListSetting {
            get {
                return ResourceManager.GetString("blackListSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   本名 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string bookName {
            get {
                return ResourceManager.GetString("bookName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   製本No. に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string bookNum {
            get {
                return ResourceManager.GetString("bookNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   冊 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string books {
            get {
                return ResourceManager.GetString("books", resourceCulture);
            }
        }
        
        /// <summary>
        ///   起動に失敗しました。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string bootFailed {
            get {
                return ResourceManager.GetString("bootFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   戻る に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_Back {
            get {
                return ResourceManager.GetString("button_Back", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ソートクリア に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_ClearSortorder {
            get {
                return ResourceManager.GetString("button_ClearSortorder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   続行 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_continue {
            get {
                return ResourceManager.GetString("button_continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CSV に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_CSV {
            get {
                return ResourceManager.GetString("button_CSV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   グラフ に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_Graph {
            get {
                return ResourceManager.GetString("button_Graph", resourceCulture);
            }
        }
        
        /// <summary>
        ///   コピー に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_GraphCopy {
            get {
                return ResourceManager.GetString("button_GraphCopy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   印刷 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_GraphPrint {
            get {
                return ResourceManager.GetString("button_GraphPrint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_GraphSave {
            get {
                return ResourceManager.GetString("button_GraphSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   中断 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_interrupt {
            get {
                return ResourceManager.GetString("button_interrupt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   新規 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_new {
            get {
                return ResourceManager.GetString("button_new", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_Save {
            get {
                return ResourceManager.GetString("button_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   検索 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_Statistics_Search {
            get {
                return ResourceManager.GetString("button_Statistics_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   閲覧期間を変更する に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_Statistics_Setting {
            get {
                return ResourceManager.GetString("button_Statistics_Setting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   上の階層のフォルダに移動 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_tcRegist_folderUp {
            get {
                return ResourceManager.GetString("button_tcRegist_folderUp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   更新 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string button_Update {
            get {
                return ResourceManager.GetString("button_Update", resourceCulture);
            }
        }
        
        /// <summary>
        ///   登録 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string ButtonCaptionRegist {
            get {
                return ResourceManager.GetString("ButtonCaptionRegist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   全画面表示 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string ButtonTxt_FullViewer {
            get {
                return ResourceManager.GetString("ButtonTxt_FullViewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   通常画面に戻る に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string ButtonTxt_FullViewer_return {
            get {
                return ResourceManager.GetString("ButtonTxt_FullViewer_return", resourceCulture);
            }
        }
        
        /// <summary>
        ///   本名 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string byName {
            get {
                return ResourceManager.GetString("byName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CAD 変換オプション に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string cad_ConversionOptions {
            get {
                return ResourceManager.GetString("cad_ConversionOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CADのPDF変換設定 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string cad2pdfConvSettings {
            get {
                return ResourceManager.GetString("cad2pdfConvSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変換に失敗したCADファイルがあります。
        ///再変換を行う場合は一度削除してから実行してください。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string cad2pdfConvWarning {
            get {
                return ResourceManager.GetString("cad2pdfConvWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CAD 互換性設定 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string cadCompatibleSettings {
            get {
                return ResourceManager.GetString("cadCompatibleSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CADの外部参照エラーがあります。外部参照CADが添付されているか確認してください。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string cadExternalReferenceError {
            get {
                return ResourceManager.GetString("cadExternalReferenceError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変換対象のファイルが存在しません。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string CadFileDoseNotExists {
            get {
                return ResourceManager.GetString("CadFileDoseNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (ビットマップ) に類似した System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap CadOption {
            get {
                object obj = ResourceManager.GetObject("CadOption", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   キャンセル に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string cancel {
            get {
                return ResourceManager.GetString("cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サインを取消す に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Cancellation {
            get {
                return ResourceManager.GetString("Cancellation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   登録取消 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string cancelRegistration {
            get {
                return ResourceManager.GetString("cancelRegistration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォルダの作成に失敗しました に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string CanNotCreateFolder {
            get {
                return ResourceManager.GetString("CanNotCreateFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   %s が取得できませんでした。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string canotGetId {
            get {
                return ResourceManager.GetString("canotGetId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルを開けませんでした。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string canotOpenFile {
            get {
                return ResourceManager.GetString("canotOpenFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   「{ ¥ }」の文字は使用できません。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string canotUseDependentCharacters {
            get {
                return ResourceManager.GetString("canotUseDependentCharacters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   容量の制限 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string capacityLimit {
            get {
                return ResourceManager.GetString("capacityLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   容量に制限はありません に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string capacityLimitNoSetting {
            get {
                return ResourceManager.GetString("capacityLimitNoSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変更 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string change {
            get {
                return ResourceManager.GetString("change", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変更 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string changes {
            get {
                return ResourceManager.GetString("changes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変更を保存しますか？ に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string changesSave {
            get {
                return ResourceManager.GetString("changesSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変更差分表示 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string changeThumbnailDisplay {
            get {
                return ResourceManager.GetString("changeThumbnailDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   選択 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string choice {
            get {
                return ResourceManager.GetString("choice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   選択解除 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string clear {
            get {
                return ResourceManager.GetString("clear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   閉じる に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string close {
            get {
                return ResourceManager.GetString("close", resourceCulture);
            }
        }
        
        /// <summary>
        ///   \  :  に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Colon {
            get {
                return ResourceManager.GetString("Colon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   電話番号

        ///電話番号/半角
        ///X-X は不可 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment {
            get {
                return ResourceManager.GetString("Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   所属プロジェクト に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment1 {
            get {
                return ResourceManager.GetString("Comment1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   所属プロジェクトG 所属プロジェクト

        ///全角/半角混在
        ///10文字　英数字/半角 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment1_Half {
            get {
                return ResourceManager.GetString("Comment1_Half", resourceCulture);
            }
        }
        
        /// <summary>
        ///   電話番号

        ///電話番号/半角
        ///090-12345678 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment2 {
            get {
                return ResourceManager.GetString("Comment2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   090-12345678 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment2_Half {
            get {
                return ResourceManager.GetString("Comment2_Half", resourceCulture);
            }
        }
        
        /// <summary>
        ///   本名
        ///全角
        /// に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment3 {
            get {
                return ResourceManager.GetString("Comment3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   090-12345678 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment3_Half {
            get {
                return ResourceManager.GetString("Comment3_Half", resourceCulture);
            }
        }
        
        /// <summary>
        ///   所属組織

        ///全角
        ///サービスセンター に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment4 {
            get {
                return ResourceManager.GetString("Comment4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   090-12345678 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment4_Half {
            get {
                return ResourceManager.GetString("Comment4_Half", resourceCulture);
            }
        }
        
        /// <summary>
        ///   部署

        ///全角
        ///カスタマーサクセス部 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment5 {
            get {
                return ResourceManager.GetString("Comment5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   090-12345678 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment5_Half {
            get {
                return ResourceManager.GetString("Comment5_Half", resourceCulture);
            }
        }
        
        /// <summary>
        ///   部署
        ///全角/半角混在
        ///10文字　英数字/半角
        /// に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment6 {
            get {
                return ResourceManager.GetString("Comment6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   090-12345678 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment6_Half {
            get {
                return ResourceManager.GetString("Comment6_Half", resourceCulture);
            }
        }
        
        /// <summary>
        ///   役職
        ///全角
        ///プロダクトチーム部長、顧客責任者 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment7 {
            get {
                return ResourceManager.GetString("Comment7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   090-12345678 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment7_Half {
            get {
                return ResourceManager.GetString("Comment7_Half", resourceCulture);
            }
        }
        
        /// <summary>
        ///   社内処理コード connect_terminal_number

        ///数字
        ///1個～999個/半角
        /// に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment8 {
            get {
                return ResourceManager.GetString("Comment8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   090-123 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Comment8_Half {
            get {
                return ResourceManager.GetString("Comment8_Half", resourceCulture);
            }
        }
        
        /// <summary>
        ///   コメント に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string CommentFolder {
            get {
                return ResourceManager.GetString("CommentFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   コメント一覧 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string commentList {
            get {
                return ResourceManager.GetString("commentList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   共通フォルダ に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string commonFolder {
            get {
                return ResourceManager.GetString("commonFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CAD 互換性 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string compatibleCad {
            get {
                return ResourceManager.GetString("compatibleCad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロキシ経由で接続する に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string connectProxyNetwork {
            get {
                return ResourceManager.GetString("connectProxyNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        ///   端末連番設定 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string ConnectTerminalNumSetting {
            get {
                return ResourceManager.GetString("ConnectTerminalNumSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   内容 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string content {
            get {
                return ResourceManager.GetString("content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   配布する資料の格納先に使用するフォルダー名（折衝資料等） に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string contentFolderName {
            get {
                return ResourceManager.GetString("contentFolderName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   内容 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string contentJ {
            get {
                return ResourceManager.GetString("contentJ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   第１回サイン未受領のお知らせです に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string continuationOfPrevious {
            get {
                return ResourceManager.GetString("continuationOfPrevious", resourceCulture);
            }
        }
        
        /// <summary>
        ///   （前回　の続き） に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string continuedPrevious {
            get {
                return ResourceManager.GetString("continuedPrevious", resourceCulture);
            }
        }
        
        /// <summary>
        ///   次の日付からは標準容量であったとして算出されます $s に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string continues {
            get {
                return ResourceManager.GetString("continues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変換ログ に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string conversionLog {
            get {
                return ResourceManager.GetString("conversionLog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変換設定 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string conversionSettings {
            get {
                return ResourceManager.GetString("conversionSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   変換に失敗しました。変換対象外となります。logフォルダ内のPdfToThumnailout.logを確認してください。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string convertFailed {
            get {
                return ResourceManager.GetString("convertFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   コピー に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string copy {
            get {
                return ResourceManager.GetString("copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ここへコピー に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string copyHere {
            get {
                return ResourceManager.GetString("copyHere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   コピー中 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string copying {
            get {
                return ResourceManager.GetString("copying", resourceCulture);
            }
        }
        
        /// <summary>
        ///   コピー．ペーストを使用した場合、リンク情報が失われます。
        ///コピー目的のフォルダ以下にあるリンクファイルの移動をご注意ください。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string copyNotice {
            get {
                return ResourceManager.GetString("copyNotice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   他のプロジェクトからコピー に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string copyOtherProject {
            get {
                return ResourceManager.GetString("copyOtherProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   他のプロジェクトからの割付選択 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string copyOtherProjectWindow {
            get {
                return ResourceManager.GetString("copyOtherProjectWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   コピーパスは半角英数で入力してください。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string copyPass {
            get {
                return ResourceManager.GetString("copyPass", resourceCulture);
            }
        }
        
        /// <summary>
        ///   設定をコピー に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string copyScheme {
            get {
                return ResourceManager.GetString("copyScheme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   コピー開始 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string copyStart {
            get {
                return ResourceManager.GetString("copyStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   dwgToPDF_drag.ctb が正しいパスにないので、コピーできません。
        ///設定とキャッシュクリアを実施して下さい。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string CouldNotCopyDwgToPdfSettingFile {
            get {
                return ResourceManager.GetString("CouldNotCopyDwgToPdfSettingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   jawToPDF_drag.ctb が正しいパスにないので、コピーできません。
        ///設定とキャッシュクリアを実施して下さい。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string CouldNotCopyJwToPdfSettingFile {
            get {
                return ResourceManager.GetString("CouldNotCopyJwToPdfSettingFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   表紙 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string cover {
            get {
                return ResourceManager.GetString("cover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   作成 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string create {
            get {
                return ResourceManager.GetString("create", resourceCulture);
            }
        }
        
        /// <summary>
        ///   作成日 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string CreatedDate {
            get {
                return ResourceManager.GetString("CreatedDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   申請IDの作成 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string createdIdNum {
            get {
                return ResourceManager.GetString("createdIdNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   作成済ユーザID登録数 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string createdIdNum2 {
            get {
                return ResourceManager.GetString("createdIdNum2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォルダ作成数 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string createFolderNum {
            get {
                return ResourceManager.GetString("createFolderNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string createIdNum {
            get {
                return ResourceManager.GetString("createIdNum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   共有グループの作成に失敗しました。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string createSharingGroupFailed {
            get {
                return ResourceManager.GetString("createSharingGroupFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォルダを作成します に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string creatingFolder {
            get {
                return ResourceManager.GetString("creatingFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   |.csv に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_dialog_filter {
            get {
                return ResourceManager.GetString("csv_dialog_filter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   読み取るCSVファイルの選択 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_dialog_inTitle {
            get {
                return ResourceManager.GetString("csv_dialog_inTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   output.csv に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_dialog_output {
            get {
                return ResourceManager.GetString("csv_dialog_output", resourceCulture);
            }
        }
        
        /// <summary>
        ///   出力を行うCSVファイルの選択 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_dialog_outTitle {
            get {
                return ResourceManager.GetString("csv_dialog_outTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   アカウントID  に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_acountId {
            get {
                return ResourceManager.GetString("csv_item_acountId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   所属プロジェクト  に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_AffiliationProject {
            get {
                return ResourceManager.GetString("csv_item_AffiliationProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   認証 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_auth {
            get {
                return ResourceManager.GetString("csv_item_auth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   利用有効時間（分）  に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_AvailableTimeLimit {
            get {
                return ResourceManager.GetString("csv_item_AvailableTimeLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   会社コード に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_companyCode {
            get {
                return ResourceManager.GetString("csv_item_companyCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   会社名 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_companyName {
            get {
                return ResourceManager.GetString("csv_item_companyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DeviceMobile に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_DeviceMobile {
            get {
                return ResourceManager.GetString("csv_item_DeviceMobile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DevicePC に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_DevicePC {
            get {
                return ResourceManager.GetString("csv_item_DevicePC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   配布メール に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_DocMailType {
            get {
                return ResourceManager.GetString("csv_item_DocMailType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   グループID に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_GroupId {
            get {
                return ResourceManager.GetString("csv_item_GroupId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   グループ名 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_GroupName {
            get {
                return ResourceManager.GetString("csv_item_GroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   部署 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_kana {
            get {
                return ResourceManager.GetString("csv_item_kana", resourceCulture);
            }
        }
        
        /// <summary>
        ///   メールアドレス に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_mailAdd {
            get {
                return ResourceManager.GetString("csv_item_mailAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   本名 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_name {
            get {
                return ResourceManager.GetString("csv_item_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   新着メール に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_NewDocRegistMail {
            get {
                return ResourceManager.GetString("csv_item_NewDocRegistMail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   番号 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_no {
            get {
                return ResourceManager.GetString("csv_item_no", resourceCulture);
            }
        }
        
        /// <summary>
        ///   申請パスワード に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_password {
            get {
                return ResourceManager.GetString("csv_item_password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   部署 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_post {
            get {
                return ResourceManager.GetString("csv_item_post", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロジェクトID に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_projectId {
            get {
                return ResourceManager.GetString("csv_item_projectId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロジェクト名 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_projectName {
            get {
                return ResourceManager.GetString("csv_item_projectName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ステータス に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_status {
            get {
                return ResourceManager.GetString("csv_item_status", resourceCulture);
            }
        }
        
        /// <summary>
        ///   社内処理コード に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_item_tantoCode {
            get {
                return ResourceManager.GetString("csv_item_tantoCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CSVファイルの項目数が正しくありません。テンプレートに従った形式のCSVを読み込ませてください。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_itemCount_err {
            get {
                return ResourceManager.GetString("csv_itemCount_err", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サインの最終更新日時 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv_LastSignTime {
            get {
                return ResourceManager.GetString("csv_LastSignTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   csv2.期限再設定(棒グラフ)Stastics後 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv2BatchCorrection {
            get {
                return ResourceManager.GetString("csv2BatchCorrection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   csv2.ユーザ一括登録後 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csv2NewUsersRegist {
            get {
                return ResourceManager.GetString("csv2NewUsersRegist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CSVを正しい形式で読み込めませんでした。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csvError {
            get {
                return ResourceManager.GetString("csvError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   CSVデータ出力 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csvOutput {
            get {
                return ResourceManager.GetString("csvOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   サーバからCSVデータ再取得 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string csvReload {
            get {
                return ResourceManager.GetString("csvReload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ctbパスが正しくありません に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string CtbPathIsNotRight {
            get {
                return ResourceManager.GetString("CtbPathIsNotRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   alravioCAD ctbstbパス に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string ctbstbPath {
            get {
                return ResourceManager.GetString("ctbstbPath", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string cursor_Arrow1 {
            get {
                return ResourceManager.GetString("cursor_Arrow1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string cursor_Arrow2 {
            get {
                return ResourceManager.GetString("cursor_Arrow2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string cursor_Camera {
            get {
                return ResourceManager.GetString("cursor_Camera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string cursor_Cross1 {
            get {
                return ResourceManager.GetString("cursor_Cross1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string cursor_Cross2 {
            get {
                return ResourceManager.GetString("cursor_Cross2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string cursor_Hand {
            get {
                return ResourceManager.GetString("cursor_Hand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ローカライズされた文字列を検索します。
        /// </summary>
        internal static string cursor_SpeechBalloon {
            get {
                return ResourceManager.GetString("cursor_SpeechBalloon", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データ保存先 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string dataSaveFolder {
            get {
                return ResourceManager.GetString("dataSaveFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   追加 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string dataSaveFolderAdd {
            get {
                return ResourceManager.GetString("dataSaveFolderAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   削除 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string dataSaveFolderDelete {
            get {
                return ResourceManager.GetString("dataSaveFolderDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データ保存先設定 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string dataSaveFolderSetting {
            get {
                return ResourceManager.GetString("dataSaveFolderSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存先フォルダは最大10個までです に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string dataSaveFolderUpperLimit {
            get {
                return ResourceManager.GetString("dataSaveFolderUpperLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   yy/MM/dd に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string DateFormat {
            get {
                return ResourceManager.GetString("DateFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   時刻を確定 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string dateTimeAssignment {
            get {
                return ResourceManager.GetString("dateTimeAssignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   yyyy/MM/dd HH:mm:ss に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string DateTimeFormat {
            get {
                return ResourceManager.GetString("DateTimeFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   日 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string dateUnitD {
            get {
                return ResourceManager.GetString("dateUnitD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   月 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string dateUnitM {
            get {
                return ResourceManager.GetString("dateUnitM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   年 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string dateUnitY {
            get {
                return ResourceManager.GetString("dateUnitY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   削除 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string delete {
            get {
                return ResourceManager.GetString("delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   削除… に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string delete2 {
            get {
                return ResourceManager.GetString("delete2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データ削除完了 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string DeleteComplete {
            get {
                return ResourceManager.GetString("DeleteComplete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルを削除 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string deleteFile {
            get {
                return ResourceManager.GetString("deleteFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォルダ削除依頼 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string DeleteFoldeer {
            get {
                return ResourceManager.GetString("DeleteFoldeer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォルダを削除 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string deleteFolder {
            get {
                return ResourceManager.GetString("deleteFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   プロジェクトを削除 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string DeleteProject {
            get {
                return ResourceManager.GetString("DeleteProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   帳票を削除 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string deleteReportForm {
            get {
                return ResourceManager.GetString("deleteReportForm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   行を削除 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string deleteRow {
            get {
                return ResourceManager.GetString("deleteRow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   共有グループの削除に失敗しました。 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string deleteSharingGroupFailed {
            get {
                return ResourceManager.GetString("deleteSharingGroupFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォルダ：ＸＸＸＸＸＸのフォルダ配下をすべて削除します。
        ///よろしいですか？ に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string deleteTheFolder {
            get {
                return ResourceManager.GetString("deleteTheFolder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (アイコン) に類似した System.Drawing.Icon のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Icon DeliveryFolder16 {
            get {
                object obj = ResourceManager.GetObject("DeliveryFolder16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   メール説明欄 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string description {
            get {
                return ResourceManager.GetString("description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   選択解除 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string deselect {
            get {
                return ResourceManager.GetString("deselect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   フォルダ名入力 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string designationFolderName {
            get {
                return ResourceManager.GetString("designationFolderName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   詳細 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string details {
            get {
                return ResourceManager.GetString("details", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルアップロード | 添付ファイルを選択してください に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Dialog_FileAdd_Filtter {
            get {
                return ResourceManager.GetString("Dialog_FileAdd_Filtter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルアップロード に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Dialog_FileAdd_Title {
            get {
                return ResourceManager.GetString("Dialog_FileAdd_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルダウンロード に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string Dialog_FileDown_Title {
            get {
                return ResourceManager.GetString("Dialog_FileDown_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルアップロード | 添付ファイルを選択してください に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string DialogFileAddFiltterDelivery {
            get {
                return ResourceManager.GetString("DialogFileAddFiltterDelivery", resourceCulture);
            }
        }
        
        /// <summary>
        ///   一覧に表示 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string display {
            get {
                return ResourceManager.GetString("display", resourceCulture);
            }
        }
        
        /// <summary>
        ///   別ウィンドウで表示 に類似したローカライズされた文字列を検索します。
        /// </summary>
        internal static string displayAnotherWindow {
            get {
                return ResourceManager.GetString("displayAnotherWindow", resourceCulture);
            }
        }
    }
}
