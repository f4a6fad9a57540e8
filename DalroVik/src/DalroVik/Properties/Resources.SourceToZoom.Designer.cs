namespace DalroVik.Properties {
    using System;
    
    
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    internal partial class Resources {
        
        static internal string source {
            get {
                return ResourceManager.GetString("source", resourceCulture);
            }
        }
        
        static internal string speechBubble {
            get {
                return ResourceManager.GetString("speechBubble", resourceCulture);
            }
        }
        
        static internal string speechBubbleAddition {
            get {
                return ResourceManager.GetString("speechBubbleAddition", resourceCulture);
            }
        }
        
        static internal string speechBubbleChoise {
            get {
                return ResourceManager.GetString("speechBubbleChoise", resourceCulture);
            }
        }
        
        static internal string speechBubbleInfo {
            get {
                return ResourceManager.GetString("speechBubbleInfo", resourceCulture);
            }
        }
        
        static internal string speechBubbleMove {
            get {
                return ResourceManager.GetString("speechBubbleMove", resourceCulture);
            }
        }
        
        static internal string speechBubbleOnly {
            get {
                return ResourceManager.GetString("speechBubbleOnly", resourceCulture);
            }
        }
        
        static internal string SphereImageSetting {
            get {
                return ResourceManager.GetString("SphereImageSetting", resourceCulture);
            }
        }
        
        static internal string SphereImageSettingAddString {
            get {
                return ResourceManager.GetString("SphereImageSettingAddString", resourceCulture);
            }
        }
        
        static internal string SphereImageSettingCanotUse {
            get {
                return ResourceManager.GetString("SphereImageSettingCanotUse", resourceCulture);
            }
        }
        
        static internal string SphereImageSettingDefault {
            get {
                return ResourceManager.GetString("SphereImageSettingDefault", resourceCulture);
            }
        }
        
        static internal string SphereImageSettingEnable {
            get {
                return ResourceManager.GetString("SphereImageSettingEnable", resourceCulture);
            }
        }
        
        static internal string SphereImageSettingLimit {
            get {
                return ResourceManager.GetString("SphereImageSettingLimit", resourceCulture);
            }
        }
        
        static internal string SphereImageSettingSample {
            get {
                return ResourceManager.GetString("SphereImageSettingSample", resourceCulture);
            }
        }
        
        static internal string splitSheet {
            get {
                return ResourceManager.GetString("splitSheet", resourceCulture);
            }
        }
        
        static internal string standard {
            get {
                return ResourceManager.GetString("standard", resourceCulture);
            }
        }
        
        static internal string standardSetting {
            get {
                return ResourceManager.GetString("standardSetting", resourceCulture);
            }
        }
        
        static internal string Start {
            get {
                return ResourceManager.GetString("Start", resourceCulture);
            }
        }
        
        static internal string startDate {
            get {
                return ResourceManager.GetString("startDate", resourceCulture);
            }
        }
        
        static internal string startDotProcessing {
            get {
                return ResourceManager.GetString("startDotProcessing", resourceCulture);
            }
        }
        
        static internal string status {
            get {
                return ResourceManager.GetString("status", resourceCulture);
            }
        }
        
        static internal string storage {
            get {
                return ResourceManager.GetString("storage", resourceCulture);
            }
        }
        
        static internal string String {
            get {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }
        
        static internal string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        static internal string switching {
            get {
                return ResourceManager.GetString("switching", resourceCulture);
            }
        }
        
        static internal string symbol_ArrowDown {
            get {
                return ResourceManager.GetString("symbol_ArrowDown", resourceCulture);
            }
        }
        
        static internal string symbol_ArrowUp {
            get {
                return ResourceManager.GetString("symbol_ArrowUp", resourceCulture);
            }
        }
        
        static internal string symbol_BlackTriangleDown {
            get {
                return ResourceManager.GetString("symbol_BlackTriangleDown", resourceCulture);
            }
        }
        
        static internal string symbol_BlackTriangleUp {
            get {
                return ResourceManager.GetString("symbol_BlackTriangleUp", resourceCulture);
            }
        }
        
        static internal string symbol_GreaterThan {
            get {
                return ResourceManager.GetString("symbol_GreaterThan", resourceCulture);
            }
        }
        
        static internal string symbol_LessThan {
            get {
                return ResourceManager.GetString("symbol_LessThan", resourceCulture);
            }
        }
        
        static internal string syncFState_FileAdd {
            get {
                return ResourceManager.GetString("syncFState_FileAdd", resourceCulture);
            }
        }
        
        static internal string syncFState_FileDelete {
            get {
                return ResourceManager.GetString("syncFState_FileDelete", resourceCulture);
            }
        }
        
        static internal string syncFState_FileUpdate {
            get {
                return ResourceManager.GetString("syncFState_FileUpdate", resourceCulture);
            }
        }
        
        static internal string syncFState_FileUpdateOK {
            get {
                return ResourceManager.GetString("syncFState_FileUpdateOK", resourceCulture);
            }
        }
        
        static internal string syncFState_FolderAdd {
            get {
                return ResourceManager.GetString("syncFState_FolderAdd", resourceCulture);
            }
        }
        
        static internal string syncFState_FolderDelete {
            get {
                return ResourceManager.GetString("syncFState_FolderDelete", resourceCulture);
            }
        }
        
        static internal string syncFState_FolderUpdate {
            get {
                return ResourceManager.GetString("syncFState_FolderUpdate", resourceCulture);
            }
        }
        
        static internal string syncFState_none {
            get {
                return ResourceManager.GetString("syncFState_none", resourceCulture);
            }
        }
        
        static internal string Synchronism_Error {
            get {
                return ResourceManager.GetString("Synchronism_Error", resourceCulture);
            }
        }
        
        static internal string Synchronism_OK {
            get {
                return ResourceManager.GetString("Synchronism_OK", resourceCulture);
            }
        }
        
        static internal string Synchronism_start {
            get {
                return ResourceManager.GetString("Synchronism_start", resourceCulture);
            }
        }
        
        static internal string syncServer {
            get {
                return ResourceManager.GetString("syncServer", resourceCulture);
            }
        }
        
        static internal string syozoku_group {
            get {
                return ResourceManager.GetString("syozoku_group", resourceCulture);
            }
        }
        
        static internal string TakeingBegin {
            get {
                return ResourceManager.GetString("TakeingBegin", resourceCulture);
            }
        }
        
        static internal string TakingCompletion {
            get {
                return ResourceManager.GetString("TakingCompletion", resourceCulture);
            }
        }
        
        static internal string TakingStop {
            get {
                return ResourceManager.GetString("TakingStop", resourceCulture);
            }
        }
        
        static internal string targetBuilding {
            get {
                return ResourceManager.GetString("targetBuilding", resourceCulture);
            }
        }
        
        static internal string tccFunctionName {
            get {
                return ResourceManager.GetString("tccFunctionName", resourceCulture);
            }
        }
        
        static internal string tccVersion {
            get {
                return ResourceManager.GetString("tccVersion", resourceCulture);
            }
        }
        
        static internal string renvaTra {
            get {
                return ResourceManager.GetString("renvaTra", resourceCulture);
            }
        }
        
        static internal string alravioCloudSignal {
            get {
                return ResourceManager.GetString("alravioCloudSignal", resourceCulture);
            }
        }
        
        static internal string thisProjectInfo {
            get {
                return ResourceManager.GetString("thisProjectInfo", resourceCulture);
            }
        }
        
        static internal string ThisProjectMember {
            get {
                return ResourceManager.GetString("ThisProjectMember", resourceCulture);
            }
        }
        
        static internal string thumbnail {
            get {
                return ResourceManager.GetString("thumbnail", resourceCulture);
            }
        }
        
        static internal string timeUnitH {
            get {
                return ResourceManager.GetString("timeUnitH", resourceCulture);
            }
        }
        
        static internal string timeUnitM {
            get {
                return ResourceManager.GetString("timeUnitM", resourceCulture);
            }
        }
        
        static internal string timeUnitS {
            get {
                return ResourceManager.GetString("timeUnitS", resourceCulture);
            }
        }
        
        static internal string timeUnitSS {
            get {
                return ResourceManager.GetString("timeUnitSS", resourceCulture);
            }
        }
        
        static internal string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        static internal string title_auth {
            get {
                return ResourceManager.GetString("title_auth", resourceCulture);
            }
        }
        
        static internal string Title_DWGtoPDFsetting {
            get {
                return ResourceManager.GetString("Title_DWGtoPDFsetting", resourceCulture);
            }
        }
        
        static internal string title_email {
            get {
                return ResourceManager.GetString("title_email", resourceCulture);
            }
        }
        
        static internal string Title_JWtoPDFsetting {
            get {
                return ResourceManager.GetString("Title_JWtoPDFsetting", resourceCulture);
            }
        }
        
        static internal string title_kana {
            get {
                return ResourceManager.GetString("title_kana", resourceCulture);
            }
        }
        
        static internal string title_limit {
            get {
                return ResourceManager.GetString("title_limit", resourceCulture);
            }
        }
        
        static internal string title_post {
            get {
                return ResourceManager.GetString("title_post", resourceCulture);
            }
        }
        
        static internal string title_Statistics {
            get {
                return ResourceManager.GetString("title_Statistics", resourceCulture);
            }
        }
        
        static internal string title_StatisticsGraph {
            get {
                return ResourceManager.GetString("title_StatisticsGraph", resourceCulture);
            }
        }
        
        static internal string title_StatisticsGraph_X_day {
            get {
                return ResourceManager.GetString("title_StatisticsGraph_X_day", resourceCulture);
            }
        }
        
        static internal string title_StatisticsGraph_X_month {
            get {
                return ResourceManager.GetString("title_StatisticsGraph_X_month", resourceCulture);
            }
        }
        
        static internal string title_StatisticsGraph_X_week {
            get {
                return ResourceManager.GetString("title_StatisticsGraph_X_week", resourceCulture);
            }
        }
        
        static internal string title_StatisticsGraph_X_year {
            get {
                return ResourceManager.GetString("title_StatisticsGraph_X_year", resourceCulture);
            }
        }
        
        static internal string title_StatisticsGraph_Y_Title {
            get {
                return ResourceManager.GetString("title_StatisticsGraph_Y_Title", resourceCulture);
            }
        }
        
        static internal string title_userid {
            get {
                return ResourceManager.GetString("title_userid", resourceCulture);
            }
        }
        
        static internal string title_username {
            get {
                return ResourceManager.GetString("title_username", resourceCulture);
            }
        }
        
        static internal string ToPdfError {
            get {
                return ResourceManager.GetString("ToPdfError", resourceCulture);
            }
        }
        
        static internal string total {
            get {
                return ResourceManager.GetString("total", resourceCulture);
            }
        }
        
        static internal string touroku_joho {
            get {
                return ResourceManager.GetString("touroku_joho", resourceCulture);
            }
        }
        
        static internal string touroku_user {
            get {
                return ResourceManager.GetString("touroku_user", resourceCulture);
            }
        }
        
        static internal string TrialFinisy {
            get {
                return ResourceManager.GetString("TrialFinisy", resourceCulture);
            }
        }
        
        static internal string TrialLimit10_1 {
            get {
                return ResourceManager.GetString("TrialLimit10_1", resourceCulture);
            }
        }
        
        static internal string TrialLimit10_2 {
            get {
                return ResourceManager.GetString("TrialLimit10_2", resourceCulture);
            }
        }
        
        static internal string TrialLimit30Days {
            get {
                return ResourceManager.GetString("TrialLimit30Days", resourceCulture);
            }
        }
        
        static internal string TS0EName {
            get {
                return ResourceManager.GetString("TS0EName", resourceCulture);
            }
        }
        
        static internal string TS0Name {
            get {
                return ResourceManager.GetString("TS0Name", resourceCulture);
            }
        }
        
        static internal string TS0PName {
            get {
                return ResourceManager.GetString("TS0PName", resourceCulture);
            }
        }
        
        static internal string TS1Name {
            get {
                return ResourceManager.GetString("TS1Name", resourceCulture);
            }
        }
        
        static internal string TS2Name {
            get {
                return ResourceManager.GetString("TS2Name", resourceCulture);
            }
        }
        
        static internal string TS2PName {
            get {
                return ResourceManager.GetString("TS2PName", resourceCulture);
            }
        }
        
        static internal string TS3Name {
            get {
                return ResourceManager.GetString("TS3Name", resourceCulture);
            }
        }
        
        static internal string TS4Name {
            get {
                return ResourceManager.GetString("TS4Name", resourceCulture);
            }
        }
        
        static internal string TS5Name {
            get {
                return ResourceManager.GetString("TS5Name", resourceCulture);
            }
        }
        
        static internal string TS6Name {
            get {
                return ResourceManager.GetString("TS6Name", resourceCulture);
            }
        }
        
        static internal string updateDate {
            get {
                return ResourceManager.GetString("updateDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        static internal System.Drawing.Bitmap upgif {
            get {
                object obj = ResourceManager.GetObject("upgif", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        static internal string Upload_OK {
            get {
                return ResourceManager.GetString("Upload_OK", resourceCulture);
            }
        }
        
        static internal string Upload_wait {
            get {
                return ResourceManager.GetString("Upload_wait", resourceCulture);
            }
        }
        
        static internal string uploading {
            get {
                return ResourceManager.GetString("uploading", resourceCulture);
            }
        }
        
        static internal string uploadSplitSize {
            get {
                return ResourceManager.GetString("uploadSplitSize", resourceCulture);
            }
        }
        
        static internal string uploadStartDateTime {
            get {
                return ResourceManager.GetString("uploadStartDateTime", resourceCulture);
            }
        }
        
        static internal string Use {
            get {
                return ResourceManager.GetString("Use", resourceCulture);
            }
        }
        
        static internal string useCad {
            get {
                return ResourceManager.GetString("useCad", resourceCulture);
            }
        }
        
        static internal string UseCapacity {
            get {
                return ResourceManager.GetString("UseCapacity", resourceCulture);
            }
        }
        
        static internal string useCapacity1 {
            get {
                return ResourceManager.GetString("useCapacity1", resourceCulture);
            }
        }
        
        static internal string useCapacity2 {
            get {
                return ResourceManager.GetString("useCapacity2", resourceCulture);
            }
        }
        
        static internal string useCapacityMB {
            get {
                return ResourceManager.GetString("useCapacityMB", resourceCulture);
            }
        }
        
        static internal string useIdVolume {
            get {
                return ResourceManager.GetString("useIdVolume", resourceCulture);
            }
        }
        
        static internal string useOldPhotoBookReport {
            get {
                return ResourceManager.GetString("useOldPhotoBookReport", resourceCulture);
            }
        }
        
        static internal string useOldSpecification {
            get {
                return ResourceManager.GetString("useOldSpecification", resourceCulture);
            }
        }
        
        static internal string useProxyServer {
            get {
                return ResourceManager.GetString("useProxyServer", resourceCulture);
            }
        }
        
        static internal string userAdd {
            get {
                return ResourceManager.GetString("userAdd", resourceCulture);
            }
        }
        
        static internal string UserAndFolderSetting {
            get {
                return ResourceManager.GetString("UserAndFolderSetting", resourceCulture);
            }
        }
        
        static internal string UserCount {
            get {
                return ResourceManager.GetString("UserCount", resourceCulture);
            }
        }
        
        static internal string userDelete {
            get {
                return ResourceManager.GetString("userDelete", resourceCulture);
            }
        }
        
        static internal string userDelete2 {
            get {
                return ResourceManager.GetString("userDelete2", resourceCulture);
            }
        }
        
        static internal string userEdit {
            get {
                return ResourceManager.GetString("userEdit", resourceCulture);
            }
        }
        
        static internal string userGroup {
            get {
                return ResourceManager.GetString("userGroup", resourceCulture);
            }
        }
        
        static internal string UserId {
            get {
                return ResourceManager.GetString("UserId", resourceCulture);
            }
        }
        
        static internal string UserInfo {
            get {
                return ResourceManager.GetString("UserInfo", resourceCulture);
            }
        }
        
        static internal string userInfoEdit {
            get {
                return ResourceManager.GetString("userInfoEdit", resourceCulture);
            }
        }
        
        static internal string userListGet {
            get {
                return ResourceManager.GetString("userListGet", resourceCulture);
            }
        }
        
        static internal string userManagement {
            get {
                return ResourceManager.GetString("userManagement", resourceCulture);
            }
        }
        
        static internal string UserManagement_AffiliationProject {
            get {
                return ResourceManager.GetString("UserManagement_AffiliationProject", resourceCulture);
            }
        }
        
        static internal string userManagementGroup {
            get {
                return ResourceManager.GetString("userManagementGroup", resourceCulture);
            }
        }
        
        static internal string userManagementGroup2 {
            get {
                return ResourceManager.GetString("userManagementGroup2", resourceCulture);
            }
        }
        
        static internal string userManagementGroupCreate {
            get {
                return ResourceManager.GetString("userManagementGroupCreate", resourceCulture);
            }
        }
        
        static internal string userManagementGroupDelete {
            get {
                return ResourceManager.GetString("userManagementGroupDelete", resourceCulture);
            }
        }
        
        static internal string userManagementGroupList {
            get {
                return ResourceManager.GetString("userManagementGroupList", resourceCulture);
            }
        }
        
        static internal string userManagementGroupReName {
            get {
                return ResourceManager.GetString("userManagementGroupReName", resourceCulture);
            }
        }
        
        static internal string userManagementUserList {
            get {
                return ResourceManager.GetString("userManagementUserList", resourceCulture);
            }
        }
        
        static internal string UserName {
            get {
                return ResourceManager.GetString("UserName", resourceCulture);
            }
        }
        
        static internal string userNum {
            get {
                return ResourceManager.GetString("userNum", resourceCulture);
            }
        }
        
        static internal string userRegist {
            get {
                return ResourceManager.GetString("userRegist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        static internal System.Drawing.Bitmap Users2008 {
            get {
                object obj = ResourceManager.GetObject("Users2008", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        static internal System.Drawing.Bitmap users256 {
            get {
                object obj = ResourceManager.GetObject("users256", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        static internal string userSearch {
            get {
                return ResourceManager.GetString("userSearch", resourceCulture);
            }
        }
        
        static internal string UserSetting {
            get {
                return ResourceManager.GetString("UserSetting", resourceCulture);
            }
        }
        
        static internal string userTitle {
            get {
                return ResourceManager.GetString("userTitle", resourceCulture);
            }
        }
        
        static internal string userUpperLimit {
            get {
                return ResourceManager.GetString("userUpperLimit", resourceCulture);
            }
        }
        
        static internal string userUpperLimitSetting {
            get {
                return ResourceManager.GetString("userUpperLimitSetting", resourceCulture);
            }
        }
        
        static internal string useserChoice {
            get {
                return ResourceManager.GetString("useserChoice", resourceCulture);
            }
        }
        
        static internal string versionInfo {
            get {
                return ResourceManager.GetString("versionInfo", resourceCulture);
            }
        }
        
        static internal string versionInfoTcc {
            get {
                return ResourceManager.GetString("versionInfoTcc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        static internal System.Drawing.Bitmap Vertical3Left {
            get {
                object obj = ResourceManager.GetObject("Vertical3Left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        static internal System.Drawing.Bitmap Vertical3Right {
            get {
                object obj = ResourceManager.GetObject("Vertical3Right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        static internal System.Drawing.Bitmap Vertical6Up {
            get {
                object obj = ResourceManager.GetObject("Vertical6Up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        static internal string viewerDisplay {
            get {
                return ResourceManager.GetString("viewerDisplay", resourceCulture);
            }
        }
        
        static internal string warning_DomainOwnerRemoveTs0 {
            get {
                return ResourceManager.GetString("warning_DomainOwnerRemoveTs0", resourceCulture);
            }
        }
        
        static internal string warning_Ts0AndTs0pCheck {
            get {
                return ResourceManager.GetString("warning_Ts0AndTs0pCheck", resourceCulture);
            }
        }
        
        static internal string warning_Ts0AndTs6Check {
            get {
                return ResourceManager.GetString("warning_Ts0AndTs6Check", resourceCulture);
            }
        }
        
        static internal string warning_Ts0eAndTs0AndTs2Check {
            get {
                return ResourceManager.GetString("warning_Ts0eAndTs0AndTs2Check", resourceCulture);
            }
        }
        
        static internal string warning_Ts0eAndTs0AndTs2pCheck {
            get {
                return ResourceManager.GetString("warning_Ts0eAndTs0AndTs2pCheck", resourceCulture);
            }
        }
        
        static internal string warning_Ts0pAndTs6Check {
            get {
                return ResourceManager.GetString("warning_Ts0pAndTs6Check", resourceCulture);
            }
        }
        
        static internal string warning_Ts1AndTs6Check {
            get {
                return ResourceManager.GetString("warning_Ts1AndTs6Check", resourceCulture);
            }
        }
        
        static internal string warning_Ts2AndTs2pCheck {
            get {
                return ResourceManager.GetString("warning_Ts2AndTs2pCheck", resourceCulture);
            }
        }
        
        static internal string warning_UploadOfficeFile {
            get {
                return ResourceManager.GetString("warning_UploadOfficeFile", resourceCulture);
            }
        }
        
        static internal string windowClose {
            get {
                return ResourceManager.GetString("windowClose", resourceCulture);
            }
        }
        
        static internal string withCover {
            get {
                return ResourceManager.GetString("withCover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        static internal System.Drawing.Bitmap WriteOFF {
            get {
                object obj = ResourceManager.GetObject("WriteOFF", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        static internal System.Drawing.Bitmap WriteOn {
            get {
                object obj = ResourceManager.GetObject("WriteOn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        static internal string xxx_DontUse1 {
            get {
                return ResourceManager.GetString("xxx_DontUse1", resourceCulture);
            }
        }
        
        static internal string xxx_DontUse2 {
            get {
                return ResourceManager.GetString("xxx_DontUse2", resourceCulture);
            }
        }
        
        static internal string yes {
            get {
                return ResourceManager.GetString("yes", resourceCulture);
            }
        }
        
        static internal string yesJ {
            get {
                return ResourceManager.GetString("yesJ", resourceCulture);
            }
        }
        
        static internal string zoomArea {
            get {
                return ResourceManager.GetString("zoomArea", resourceCulture);
            }
        }
        
        static internal string zoomIn {
            get {
                return ResourceManager.GetString("zoomIn", resourceCulture);
            }
        }
        
        static internal string zoomOut {
            get {
                return ResourceManager.GetString("zoomOut", resourceCulture);
            }
        }
        
        static internal string zoomRateDisplay {
            get {
                return ResourceManager.GetString("zoomRateDisplay", resourceCulture);
            }
        }
        
        static internal string zoomSpecifyingRange {
            get {
                return ResourceManager.GetString("zoomSpecifyingRange", resourceCulture);
            }
        }
    }
}
