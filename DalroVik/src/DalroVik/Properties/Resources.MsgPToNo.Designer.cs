namespace DalroVik.Properties {
    internal partial class Resources {
        
        internal static string msg_ProjectUserAdd {
            get {
                return ResourceManager.GetString("msg_ProjectUserAdd", resourceCulture);
            }
        }
        
        internal static string msg_Receive {
            get {
                return ResourceManager.GetString("msg_Receive", resourceCulture);
            }
        }
        
        internal static string msg_RefTakingHistoryFile {
            get {
                return ResourceManager.GetString("msg_RefTakingHistoryFile", resourceCulture);
            }
        }
        
        internal static string msg_RememberAuthentication {
            get {
                return ResourceManager.GetString("msg_RememberAuthentication", resourceCulture);
            }
        }
        
        internal static string msg_ReplaceFileName {
            get {
                return ResourceManager.GetString("msg_ReplaceFileName", resourceCulture);
            }
        }
        
        internal static string msg_ReplaceFolderName {
            get {
                return ResourceManager.GetString("msg_ReplaceFolderName", resourceCulture);
            }
        }
        
        internal static string msg_ReportOutputBook_ComboBox_Date {
            get {
                return ResourceManager.GetString("msg_ReportOutputBook_ComboBox_Date", resourceCulture);
            }
        }
        
        internal static string msg_ReportOutputBook_ComboBox_Date_Desc {
            get {
                return ResourceManager.GetString("msg_ReportOutputBook_ComboBox_Date_Desc", resourceCulture);
            }
        }
        
        internal static string msg_ReportOutputBook_ComboBox_ID {
            get {
                return ResourceManager.GetString("msg_ReportOutputBook_ComboBox_ID", resourceCulture);
            }
        }
        
        internal static string msg_ReportOutputBook_ComboBox_ID_Desc {
            get {
                return ResourceManager.GetString("msg_ReportOutputBook_ComboBox_ID_Desc", resourceCulture);
            }
        }
        
        internal static string msg_ReportOutputBook_ComboBox_NumName {
            get {
                return ResourceManager.GetString("msg_ReportOutputBook_ComboBox_NumName", resourceCulture);
            }
        }
        
        internal static string msg_ReportOutputBook_ComboBox_NumName_Desc {
            get {
                return ResourceManager.GetString("msg_ReportOutputBook_ComboBox_NumName_Desc", resourceCulture);
            }
        }
        
        internal static string msg_ReportOutputBook_Label_Sort {
            get {
                return ResourceManager.GetString("msg_ReportOutputBook_Label_Sort", resourceCulture);
            }
        }
        
        internal static string msg_Res_clearSecureId {
            get {
                return ResourceManager.GetString("msg_Res_clearSecureId", resourceCulture);
            }
        }
        
        internal static string msg_RightClickTree {
            get {
                return ResourceManager.GetString("msg_RightClickTree", resourceCulture);
            }
        }
        
        internal static string msg_SameFileNameNotFound {
            get {
                return ResourceManager.GetString("msg_SameFileNameNotFound", resourceCulture);
            }
        }
        
        internal static string msg_SameProcessing {
            get {
                return ResourceManager.GetString("msg_SameProcessing", resourceCulture);
            }
        }
        
        internal static string msg_SelectAddDest {
            get {
                return ResourceManager.GetString("msg_SelectAddDest", resourceCulture);
            }
        }
        
        internal static string msg_SelectSaveFile {
            get {
                return ResourceManager.GetString("msg_SelectSaveFile", resourceCulture);
            }
        }
        
        internal static string msg_separateStorageDestination {
            get {
                return ResourceManager.GetString("msg_separateStorageDestination", resourceCulture);
            }
        }
        
        internal static string msg_ServerCommunicationError {
            get {
                return ResourceManager.GetString("msg_ServerCommunicationError", resourceCulture);
            }
        }
        
        internal static string msg_serverErr {
            get {
                return ResourceManager.GetString("msg_serverErr", resourceCulture);
            }
        }
        
        internal static string msg_serverErr_addFolder {
            get {
                return ResourceManager.GetString("msg_serverErr_addFolder", resourceCulture);
            }
        }
        
        internal static string msg_serverErr_deldate {
            get {
                return ResourceManager.GetString("msg_serverErr_deldate", resourceCulture);
            }
        }
        
        internal static string msg_serverErr_deluser {
            get {
                return ResourceManager.GetString("msg_serverErr_deluser", resourceCulture);
            }
        }
        
        internal static string msg_serverErr_useradd {
            get {
                return ResourceManager.GetString("msg_serverErr_useradd", resourceCulture);
            }
        }
        
        internal static string msg_Shared_sheets {
            get {
                return ResourceManager.GetString("msg_Shared_sheets", resourceCulture);
            }
        }
        
        internal static string msg_Sheet_type {
            get {
                return ResourceManager.GetString("msg_Sheet_type", resourceCulture);
            }
        }
        
        internal static string msg_ShrinkThumbnail {
            get {
                return ResourceManager.GetString("msg_ShrinkThumbnail", resourceCulture);
            }
        }
        
        internal static string msg_SignIn {
            get {
                return ResourceManager.GetString("msg_SignIn", resourceCulture);
            }
        }
        
        internal static string msg_SignInListGet {
            get {
                return ResourceManager.GetString("msg_SignInListGet", resourceCulture);
            }
        }
        
        internal static string msg_SignOut {
            get {
                return ResourceManager.GetString("msg_SignOut", resourceCulture);
            }
        }
        
        internal static string msg_StartCanotUseFullSpace {
            get {
                return ResourceManager.GetString("msg_StartCanotUseFullSpace", resourceCulture);
            }
        }
        
        internal static string msg_StartCanotUseHalfSpace {
            get {
                return ResourceManager.GetString("msg_StartCanotUseHalfSpace", resourceCulture);
            }
        }
        
        internal static string msg_StartCanotUseHyphen {
            get {
                return ResourceManager.GetString("msg_StartCanotUseHyphen", resourceCulture);
            }
        }
        
        internal static string msg_StartCanotUsePeriod {
            get {
                return ResourceManager.GetString("msg_StartCanotUsePeriod", resourceCulture);
            }
        }
        
        internal static string msg_StartCanotUseSharp {
            get {
                return ResourceManager.GetString("msg_StartCanotUseSharp", resourceCulture);
            }
        }
        
        internal static string msg_Startup_Err_DeleteIni {
            get {
                return ResourceManager.GetString("msg_Startup_Err_DeleteIni", resourceCulture);
            }
        }
        
        internal static string msg_Startup_Err_ReadIni {
            get {
                return ResourceManager.GetString("msg_Startup_Err_ReadIni", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_Comment_DeemedTime {
            get {
                return ResourceManager.GetString("msg_Statistics_Comment_DeemedTime", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_File_Filter_BMP {
            get {
                return ResourceManager.GetString("msg_Statistics_File_Filter_BMP", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_File_Filter_CSV {
            get {
                return ResourceManager.GetString("msg_Statistics_File_Filter_CSV", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_Search {
            get {
                return ResourceManager.GetString("msg_Statistics_Search", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchKind {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchKind", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchKind_docnum {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchKind_docnum", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchKind_docnum_day {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchKind_docnum_day", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchKind_photonum {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchKind_photonum", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchKind_photonum_day {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchKind_photonum_day", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchKind_signin {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchKind_signin", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchKind_signout {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchKind_signout", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchKind_syncnum {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchKind_syncnum", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchKind_syncnum_day {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchKind_syncnum_day", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchKind_time {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchKind_time", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchObject {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchObject", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchObject_app {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchObject_app", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchObject_app_str {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchObject_app_str", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchObject_domain {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchObject_domain", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchObject_domain_str {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchObject_domain_str", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchObject_id {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchObject_id", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchObject_id_str {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchObject_id_str", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchObject_timeno_str {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchObject_timeno_str", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchObject_usergroup {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchObject_usergroup", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchObject_usergroup_str {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchObject_usergroup_str", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchPeriod {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchPeriod", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchPeriodKind {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchPeriodKind", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchPeriodKind_day {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchPeriodKind_day", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchPeriodKind_month {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchPeriodKind_month", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchPeriodKind_week {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchPeriodKind_week", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchPeriodKind_year {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchPeriodKind_year", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchTerminal_none {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchTerminal_none", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchTerminal_tcc {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchTerminal_tcc", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchTerminal_tcm {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchTerminal_tcm", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_SearchView {
            get {
                return ResourceManager.GetString("msg_Statistics_SearchView", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_Setting {
            get {
                return ResourceManager.GetString("msg_Statistics_Setting", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_Setting_deemedtime {
            get {
                return ResourceManager.GetString("msg_Statistics_Setting_deemedtime", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_Setting_deemedtimevalue {
            get {
                return ResourceManager.GetString("msg_Statistics_Setting_deemedtimevalue", resourceCulture);
            }
        }
        
        internal static string msg_Statistics_Setting_SaveOK {
            get {
                return ResourceManager.GetString("msg_Statistics_Setting_SaveOK", resourceCulture);
            }
        }
        
        internal static string msg_StatisticsGraph_none {
            get {
                return ResourceManager.GetString("msg_StatisticsGraph_none", resourceCulture);
            }
        }
        
        internal static string msg_StoppingTakeOut {
            get {
                return ResourceManager.GetString("msg_StoppingTakeOut", resourceCulture);
            }
        }
        
        internal static string msg_StopTakeOut {
            get {
                return ResourceManager.GetString("msg_StopTakeOut", resourceCulture);
            }
        }
        
        internal static string msg_StrengthenPasswords_error {
            get {
                return ResourceManager.GetString("msg_StrengthenPasswords_error", resourceCulture);
            }
        }
        
        internal static string msg_StrengthenPasswords_info1 {
            get {
                return ResourceManager.GetString("msg_StrengthenPasswords_info1", resourceCulture);
            }
        }
        
        internal static string msg_StrengthenPasswords_words {
            get {
                return ResourceManager.GetString("msg_StrengthenPasswords_words", resourceCulture);
            }
        }
        
        internal static string msg_StrengthenPasswords_words_as {
            get {
                return ResourceManager.GetString("msg_StrengthenPasswords_words_as", resourceCulture);
            }
        }
        
        internal static string msg_Sync2Server {
            get {
                return ResourceManager.GetString("msg_Sync2Server", resourceCulture);
            }
        }
        
        internal static string msg_syori {
            get {
                return ResourceManager.GetString("msg_syori", resourceCulture);
            }
        }
        
        internal static string msg_syori2 {
            get {
                return ResourceManager.GetString("msg_syori2", resourceCulture);
            }
        }
        
        internal static string msg_TakeOutDstNotExist {
            get {
                return ResourceManager.GetString("msg_TakeOutDstNotExist", resourceCulture);
            }
        }
        
        internal static string msg_TakeOutDstTargetFolderExist {
            get {
                return ResourceManager.GetString("msg_TakeOutDstTargetFolderExist", resourceCulture);
            }
        }
        
        internal static string msg_TakeOutExportConditionsUpdated {
            get {
                return ResourceManager.GetString("msg_TakeOutExportConditionsUpdated", resourceCulture);
            }
        }
        
        internal static string msg_TakeOutHere {
            get {
                return ResourceManager.GetString("msg_TakeOutHere", resourceCulture);
            }
        }
        
        internal static string msg_TakeOutNoFreeSpaceDisk {
            get {
                return ResourceManager.GetString("msg_TakeOutNoFreeSpaceDisk", resourceCulture);
            }
        }
        
        internal static string msg_TakeOutProjectUpdate {
            get {
                return ResourceManager.GetString("msg_TakeOutProjectUpdate", resourceCulture);
            }
        }
        
        internal static string msg_TakeOutSrcNotExist {
            get {
                return ResourceManager.GetString("msg_TakeOutSrcNotExist", resourceCulture);
            }
        }
        
        internal static string msg_TakingCompletion {
            get {
                return ResourceManager.GetString("msg_TakingCompletion", resourceCulture);
            }
        }
        
        internal static string msg_TakingDestinationNotExist {
            get {
                return ResourceManager.GetString("msg_TakingDestinationNotExist", resourceCulture);
            }
        }
        
        internal static string msg_TakingError {
            get {
                return ResourceManager.GetString("msg_TakingError", resourceCulture);
            }
        }
        
        internal static string msg_TakingWithoutContractBB {
            get {
                return ResourceManager.GetString("msg_TakingWithoutContractBB", resourceCulture);
            }
        }
        
        internal static string msg_TakingWithoutPhoto {
            get {
                return ResourceManager.GetString("msg_TakingWithoutPhoto", resourceCulture);
            }
        }
        
        internal static string msg_TamperDetectionLost {
            get {
                return ResourceManager.GetString("msg_TamperDetectionLost", resourceCulture);
            }
        }
        
        internal static string msg_TccProhibitedCharacters {
            get {
                return ResourceManager.GetString("msg_TccProhibitedCharacters", resourceCulture);
            }
        }
        
        internal static string msg_tcRegist_listview {
            get {
                return ResourceManager.GetString("msg_tcRegist_listview", resourceCulture);
            }
        }
        
        internal static string msg_tcRegist_progress {
            get {
                return ResourceManager.GetString("msg_tcRegist_progress", resourceCulture);
            }
        }
        
        internal static string msg_tcRegist_readError {
            get {
                return ResourceManager.GetString("msg_tcRegist_readError", resourceCulture);
            }
        }
        
        internal static string msg_tcRegist_resume {
            get {
                return ResourceManager.GetString("msg_tcRegist_resume", resourceCulture);
            }
        }
        
        internal static string msg_tcRegist_resume_errAuthority {
            get {
                return ResourceManager.GetString("msg_tcRegist_resume_errAuthority", resourceCulture);
            }
        }
        
        internal static string msg_tcRegist_resume_errPid {
            get {
                return ResourceManager.GetString("msg_tcRegist_resume_errPid", resourceCulture);
            }
        }
        
        internal static string msg_tcRegist_resume_errUid {
            get {
                return ResourceManager.GetString("msg_tcRegist_resume_errUid", resourceCulture);
            }
        }
        
        internal static string msg_tcRegist_selectFolder {
            get {
                return ResourceManager.GetString("msg_tcRegist_selectFolder", resourceCulture);
            }
        }
        
        internal static string msg_tcRegist_selectFolder_title {
            get {
                return ResourceManager.GetString("msg_tcRegist_selectFolder_title", resourceCulture);
            }
        }
        
        internal static string msg_tcRegist_start {
            get {
                return ResourceManager.GetString("msg_tcRegist_start", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeouot_resume {
            get {
                return ResourceManager.GetString("msg_tcTakeouot_resume", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeouot_resume_errAuthority {
            get {
                return ResourceManager.GetString("msg_tcTakeouot_resume_errAuthority", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeouot_resume_errPid {
            get {
                return ResourceManager.GetString("msg_tcTakeouot_resume_errPid", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeouot_resume_errUid {
            get {
                return ResourceManager.GetString("msg_tcTakeouot_resume_errUid", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeouot_start {
            get {
                return ResourceManager.GetString("msg_tcTakeouot_start", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeout_forceUnlock {
            get {
                return ResourceManager.GetString("msg_tcTakeout_forceUnlock", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeout_interruptOthers {
            get {
                return ResourceManager.GetString("msg_tcTakeout_interruptOthers", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeout_lockstatus_tcTakeout {
            get {
                return ResourceManager.GetString("msg_tcTakeout_lockstatus_tcTakeout", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeout_progress {
            get {
                return ResourceManager.GetString("msg_tcTakeout_progress", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeout_readError {
            get {
                return ResourceManager.GetString("msg_tcTakeout_readError", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeout_result_interruptOthers {
            get {
                return ResourceManager.GetString("msg_tcTakeout_result_interruptOthers", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeout_selectFolder {
            get {
                return ResourceManager.GetString("msg_tcTakeout_selectFolder", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeout_selectFolderDuplicateError {
            get {
                return ResourceManager.GetString("msg_tcTakeout_selectFolderDuplicateError", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeout_selectFolderError {
            get {
                return ResourceManager.GetString("msg_tcTakeout_selectFolderError", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeout_takeoutError {
            get {
                return ResourceManager.GetString("msg_tcTakeout_takeoutError", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeout_takeoutErrorStatusCrErr {
            get {
                return ResourceManager.GetString("msg_tcTakeout_takeoutErrorStatusCrErr", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeout_takeoutErrorStatusDlErr {
            get {
                return ResourceManager.GetString("msg_tcTakeout_takeoutErrorStatusDlErr", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeout_takeoutErrorStatusThmbErr {
            get {
                return ResourceManager.GetString("msg_tcTakeout_takeoutErrorStatusThmbErr", resourceCulture);
            }
        }
        
        internal static string msg_tcTakeout_takeoutPhotoError {
            get {
                return ResourceManager.GetString("msg_tcTakeout_takeoutPhotoError", resourceCulture);
            }
        }
        
        internal static string msg_TemporaryFolderCreateFailed {
            get {
                return ResourceManager.GetString("msg_TemporaryFolderCreateFailed", resourceCulture);
            }
        }
        
        internal static string msg_TodayExpiration {
            get {
                return ResourceManager.GetString("msg_TodayExpiration", resourceCulture);
            }
        }
        
        internal static string msg_Toolbar_Tooltip_Camera {
            get {
                return ResourceManager.GetString("msg_Toolbar_Tooltip_Camera", resourceCulture);
            }
        }
        
        internal static string msg_Toolbar_Tooltip_Check {
            get {
                return ResourceManager.GetString("msg_Toolbar_Tooltip_Check", resourceCulture);
            }
        }
        
        internal static string msg_Toolbar_Tooltip_ColorSize {
            get {
                return ResourceManager.GetString("msg_Toolbar_Tooltip_ColorSize", resourceCulture);
            }
        }
        
        internal static string msg_Toolbar_Tooltip_EditEnd {
            get {
                return ResourceManager.GetString("msg_Toolbar_Tooltip_EditEnd", resourceCulture);
            }
        }
        
        internal static string msg_Toolbar_Tooltip_Memo {
            get {
                return ResourceManager.GetString("msg_Toolbar_Tooltip_Memo", resourceCulture);
            }
        }
        
        internal static string msg_Toolbar_Tooltip_Pan {
            get {
                return ResourceManager.GetString("msg_Toolbar_Tooltip_Pan", resourceCulture);
            }
        }
        
        internal static string msg_Toolbar_Tooltip_Select {
            get {
                return ResourceManager.GetString("msg_Toolbar_Tooltip_Select", resourceCulture);
            }
        }
        
        internal static string msg_Toolbar_Tooltip_Sync {
            get {
                return ResourceManager.GetString("msg_Toolbar_Tooltip_Sync", resourceCulture);
            }
        }
        
        internal static string msg_TrashBox_DeleteLimitOver {
            get {
                return ResourceManager.GetString("msg_TrashBox_DeleteLimitOver", resourceCulture);
            }
        }
        
        internal static string msg_TrashBox_Timeout {
            get {
                return ResourceManager.GetString("msg_TrashBox_Timeout", resourceCulture);
            }
        }
        
        internal static string msg_TryAgain {
            get {
                return ResourceManager.GetString("msg_TryAgain", resourceCulture);
            }
        }
        
        internal static string msg_UnlockGroupSuccess {
            get {
                return ResourceManager.GetString("msg_UnlockGroupSuccess", resourceCulture);
            }
        }
        
        internal static string msg_unregistered_file {
            get {
                return ResourceManager.GetString("msg_unregistered_file", resourceCulture);
            }
        }
        
        internal static string msg_unregistered_signout {
            get {
                return ResourceManager.GetString("msg_unregistered_signout", resourceCulture);
            }
        }
        
        internal static string msg_UpdateFailed {
            get {
                return ResourceManager.GetString("msg_UpdateFailed", resourceCulture);
            }
        }
        
        internal static string msg_updateuser_err {
            get {
                return ResourceManager.GetString("msg_updateuser_err", resourceCulture);
            }
        }
        
        internal static string msg_updateuser_ok {
            get {
                return ResourceManager.GetString("msg_updateuser_ok", resourceCulture);
            }
        }
        
        internal static string msg_UploadCompressionError {
            get {
                return ResourceManager.GetString("msg_UploadCompressionError", resourceCulture);
            }
        }
        
        internal static string msg_UploadRetryError {
            get {
                return ResourceManager.GetString("msg_UploadRetryError", resourceCulture);
            }
        }
        
        internal static string msg_upperLimitIdNum {
            get {
                return ResourceManager.GetString("msg_upperLimitIdNum", resourceCulture);
            }
        }
        
        internal static string msg_UseAlphanumeric {
            get {
                return ResourceManager.GetString("msg_UseAlphanumeric", resourceCulture);
            }
        }
        
        internal static string msg_UseDetection {
            get {
                return ResourceManager.GetString("msg_UseDetection", resourceCulture);
            }
        }
        
        internal static string msg_UseOldPhotoAlbum {
            get {
                return ResourceManager.GetString("msg_UseOldPhotoAlbum", resourceCulture);
            }
        }
        
        internal static string msg_UseOldReport {
            get {
                return ResourceManager.GetString("msg_UseOldReport", resourceCulture);
            }
        }
        
        internal static string msg_usePhotobookInstall2010 {
            get {
                return ResourceManager.GetString("msg_usePhotobookInstall2010", resourceCulture);
            }
        }
        
        internal static string msg_user_err {
            get {
                return ResourceManager.GetString("msg_user_err", resourceCulture);
            }
        }
        
        internal static string msg_useReportInstall2010 {
            get {
                return ResourceManager.GetString("msg_useReportInstall2010", resourceCulture);
            }
        }
        
        internal static string msg_UserFolderSetting {
            get {
                return ResourceManager.GetString("msg_UserFolderSetting", resourceCulture);
            }
        }
        
        internal static string msg_UserInfoGet {
            get {
                return ResourceManager.GetString("msg_UserInfoGet", resourceCulture);
            }
        }
        
        internal static string msg_UserRegistrationList {
            get {
                return ResourceManager.GetString("msg_UserRegistrationList", resourceCulture);
            }
        }
        
        internal static string msg_UserSearch {
            get {
                return ResourceManager.GetString("msg_UserSearch", resourceCulture);
            }
        }
        
        internal static string msg_UserUpdateFailed {
            get {
                return ResourceManager.GetString("msg_UserUpdateFailed", resourceCulture);
            }
        }
        
        internal static string msg_UserUpperLimitNoSetting {
            get {
                return ResourceManager.GetString("msg_UserUpperLimitNoSetting", resourceCulture);
            }
        }
        
        internal static string msg_VersionUpMessage {
            get {
                return ResourceManager.GetString("msg_VersionUpMessage", resourceCulture);
            }
        }
        
        internal static string msg_VerticalBarScrolled {
            get {
                return ResourceManager.GetString("msg_VerticalBarScrolled", resourceCulture);
            }
        }
        
        internal static string msg_warning_copyDeleteTrash {
            get {
                return ResourceManager.GetString("msg_warning_copyDeleteTrash", resourceCulture);
            }
        }
        
        internal static string msg_warning_copyRetry {
            get {
                return ResourceManager.GetString("msg_warning_copyRetry", resourceCulture);
            }
        }
        
        internal static string msg_warning_copySameObject {
            get {
                return ResourceManager.GetString("msg_warning_copySameObject", resourceCulture);
            }
        }
        
        internal static string msg_warning_ExistsInTrashBox {
            get {
                return ResourceManager.GetString("msg_warning_ExistsInTrashBox", resourceCulture);
            }
        }
        
        internal static string msg_warning_getProcess {
            get {
                return ResourceManager.GetString("msg_warning_getProcess", resourceCulture);
            }
        }
        
        internal static string msg_warning_RecoverFromTrashBox_File {
            get {
                return ResourceManager.GetString("msg_warning_RecoverFromTrashBox_File", resourceCulture);
            }
        }
        
        internal static string msg_warning_RecoverFromTrashBox_Folder {
            get {
                return ResourceManager.GetString("msg_warning_RecoverFromTrashBox_Folder", resourceCulture);
            }
        }
        
        internal static string msg_warningLimitSize {
            get {
                return ResourceManager.GetString("msg_warningLimitSize", resourceCulture);
            }
        }
        
        internal static string msg_warningLimitUser {
            get {
                return ResourceManager.GetString("msg_warningLimitUser", resourceCulture);
            }
        }
        
        internal static string msg_WarningTakeOut {
            get {
                return ResourceManager.GetString("msg_WarningTakeOut", resourceCulture);
            }
        }
        
        internal static string msgSphereImageCannotOutput {
            get {
                return ResourceManager.GetString("msgSphereImageCannotOutput", resourceCulture);
            }
        }
        
        internal static string MsgSystemError {
            get {
                return ResourceManager.GetString("MsgSystemError", resourceCulture);
            }
        }
        
        internal static string name {
            get {
                return ResourceManager.GetString("name", resourceCulture);
            }
        }
        
        internal static string nameDuplicate {
            get {
                return ResourceManager.GetString("nameDuplicate", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Network_Drive {
            get {
                object obj = ResourceManager.GetObject("Network_Drive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string newAffiliation {
            get {
                return ResourceManager.GetString("newAffiliation", resourceCulture);
            }
        }
        
        internal static string newCreate {
            get {
                return ResourceManager.GetString("newCreate", resourceCulture);
            }
        }
        
        internal static string newFolderName {
            get {
                return ResourceManager.GetString("newFolderName", resourceCulture);
            }
        }
        
        internal static string newPassword {
            get {
                return ResourceManager.GetString("newPassword", resourceCulture);
            }
        }
        
        internal static string newPasswordCheck {
            get {
                return ResourceManager.GetString("newPasswordCheck", resourceCulture);
            }
        }
        
        internal static string newUserBatchAdd {
            get {
                return ResourceManager.GetString("newUserBatchAdd", resourceCulture);
            }
        }
        
        internal static string next {
            get {
                return ResourceManager.GetString("next", resourceCulture);
            }
        }
        
        internal static string nextFile {
            get {
                return ResourceManager.GetString("nextFile", resourceCulture);
            }
        }
        
        internal static string nextPage {
            get {
                return ResourceManager.GetString("nextPage", resourceCulture);
            }
        }
        
        internal static string nextPageJ {
            get {
                return ResourceManager.GetString("nextPageJ", resourceCulture);
            }
        }
        
        internal static string no {
            get {
                return ResourceManager.GetString("no", resourceCulture);
            }
        }
        
        internal static string noAttachments {
            get {
                return ResourceManager.GetString("noAttachments", resourceCulture);
            }
        }
        
        internal static string NoAvailableTimeLimit {
            get {
                return ResourceManager.GetString("NoAvailableTimeLimit", resourceCulture);
            }
        }
        
        internal static string noCover {
            get {
                return ResourceManager.GetString("noCover", resourceCulture);
            }
        }
        
        internal static string noFile {
            get {
                return ResourceManager.GetString("noFile", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap NoImage {
            get {
                object obj = ResourceManager.GetObject("NoImage", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string noJ {
            get {
                return ResourceManager.GetString("noJ", resourceCulture);
            }
        }
    }
}
