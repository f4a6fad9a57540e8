namespace DalroVik.Properties {
    /// <summary>
    ///   Strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal partial class Resources {
        
        internal static string msg_DetailsShowList {
            get {
                return ResourceManager.GetString("msg_DetailsShowList", resourceCulture);
            }
        }

internal static string msg_DisplayInfoProjectChoice
            {
            get
                {
                return ResourceManager.GetString("msg_DisplayInfoProjectChoice", resourceCulture);
            }
        }
        
        internal static string msg_domainInfoGet {
            get {
                return ResourceManager.GetString("msg_domainInfoGet", resourceCulture);
            }
        }
        
        internal static string msg_doubleCheckTs0e {
            get {
                return ResourceManager.GetString("msg_doubleCheckTs0e", resourceCulture);
            }
        }
        
        internal static string msg_doubleCheckTs0eOrTs2P {
            get {
                return ResourceManager.GetString("msg_doubleCheckTs0eOrTs2P", resourceCulture);
            }
        }
        
        internal static string msg_DownloadDiscontinued {
            get {
                return ResourceManager.GetString("msg_DownloadDiscontinued", resourceCulture);
            }
        }
        
        internal static string msg_DownloadEnd {
            get {
                return ResourceManager.GetString("msg_DownloadEnd", resourceCulture);
            }
        }
        
        internal static string msg_Downloading {
            get {
                return ResourceManager.GetString("msg_Downloading", resourceCulture);
            }
        }
        
        internal static string msg_Downloading2 {
            get {
                return ResourceManager.GetString("msg_Downloading2", resourceCulture);
            }
        }
        
        internal static string msg_DownloadingEnd {
            get {
                return ResourceManager.GetString("msg_DownloadingEnd", resourceCulture);
            }
        }
        
        internal static string msg_DragExcel2Photobook {
            get {
                return ResourceManager.GetString("msg_DragExcel2Photobook", resourceCulture);
            }
        }
        
        internal static string msg_DragExcel2Report {
            get {
                return ResourceManager.GetString("msg_DragExcel2Report", resourceCulture);
            }
        }
        
        internal static string msg_Dwg2pdfSettingDefault {
            get {
                return ResourceManager.GetString("msg_Dwg2pdfSettingDefault", resourceCulture);
            }
        }
        
        internal static string msg_DwgNotFoundExternalFile {
            get {
                return ResourceManager.GetString("msg_DwgNotFoundExternalFile", resourceCulture);
            }
        }
        
        internal static string msg_EmailAddressMalformed {
            get {
                return ResourceManager.GetString("msg_EmailAddressMalformed", resourceCulture);
            }
        }
        
        internal static string msg_EnlargeThumbnail {
            get {
                return ResourceManager.GetString("msg_EnlargeThumbnail", resourceCulture);
            }
        }
        
        internal static string msg_EnterCredentials {
            get {
                return ResourceManager.GetString("msg_EnterCredentials", resourceCulture);
            }
        }
        
        internal static string msg_environmentdependentcharacters {
            get {
                return ResourceManager.GetString("msg_environmentdependentcharacters", resourceCulture);
            }
        }
        
        internal static string msg_err_betupass {
            get {
                return ResourceManager.GetString("msg_err_betupass", resourceCulture);
            }
        }
        
        internal static string msg_err_passchange {
            get {
                return ResourceManager.GetString("msg_err_passchange", resourceCulture);
            }
        }
        
        internal static string msg_Error {
            get {
                return ResourceManager.GetString("msg_Error", resourceCulture);
            }
        }
        
        internal static string msg_ExistingUserBatchCorrection {
            get {
                return ResourceManager.GetString("msg_ExistingUserBatchCorrection", resourceCulture);
            }
        }
        
        internal static string msg_Export {
            get {
                return ResourceManager.GetString("msg_Export", resourceCulture);
            }
        }

internal static string msg_exportUserList2Csv
        {
            get {
                return ResourceManager.GetString("msg_exportUserList2Csv", resourceCulture);
            }
        }

internal static string msg_FailedDeleteFolder {
            get {
                return ResourceManager.GetString("msg_FailedDeleteFolder", resourceCulture);
            }
        }
        
        internal static string msg_FailedGetExpirationDate {
            get {
                return ResourceManager.GetString("msg_FailedGetExpirationDate", resourceCulture);
            }
        }
        
        internal static string msg_FailedRegistrationFolder {
            get {
                return ResourceManager.GetString("msg_FailedRegistrationFolder", resourceCulture);
            }
        }
        
        internal static string msg_FailedToStartTheBrowser {
            get {
                return ResourceManager.GetString("msg_FailedToStartTheBrowser", resourceCulture);
            }
        }
        
        internal static string msg_FailPhotoTakuout {
            get {
                return ResourceManager.GetString("msg_FailPhotoTakuout", resourceCulture);
            }
        }
        
        internal static string msg_FaliedCopy {
            get {
                return ResourceManager.GetString("msg_FaliedCopy", resourceCulture);
            }
        }
        
        internal static string msg_FaliedDelete {
            get {
                return ResourceManager.GetString("msg_FaliedDelete", resourceCulture);
            }
        }
        
        internal static string msg_FaliedMove {
            get {
                return ResourceManager.GetString("msg_FaliedMove", resourceCulture);
            }
        }
        
        internal static string msg_FaliedProjectDelete {
            get {
                return ResourceManager.GetString("msg_FaliedProjectDelete", resourceCulture);
            }
        }
        
        internal static string msg_FileDeleted {
            get {
                return ResourceManager.GetString("msg_FileDeleted", resourceCulture);
            }
        }
        
        internal static string msg_FileDeleted2 {
            get {
                return ResourceManager.GetString("msg_FileDeleted2", resourceCulture);
            }
        }
        
        internal static string msg_FileGet {
            get {
                return ResourceManager.GetString("msg_FileGet", resourceCulture);
            }
        }
        
        internal static string msg_FileListUpdate {
            get {
                return ResourceManager.GetString("msg_FileListUpdate", resourceCulture);
            }
        }
        
        internal static string msg_FileNotFound {
            get {
                return ResourceManager.GetString("msg_FileNotFound", resourceCulture);
            }
        }
        
        internal static string msg_FilePreparation {
            get {
                return ResourceManager.GetString("msg_FilePreparation", resourceCulture);
            }
        }
        
        internal static string msg_Filter_Color_NoColor {
            get {
                return ResourceManager.GetString("msg_Filter_Color_NoColor", resourceCulture);
            }
        }
        
        internal static string msg_Filter_Color_Other {
            get {
                return ResourceManager.GetString("msg_Filter_Color_Other", resourceCulture);
            }
        }
        
        internal static string msg_Filter_Color_Transparent {
            get {
                return ResourceManager.GetString("msg_Filter_Color_Transparent", resourceCulture);
            }
        }
        
        internal static string msg_FilterDescription_Partition {
            get {
                return ResourceManager.GetString("msg_FilterDescription_Partition", resourceCulture);
            }
        }
        
        internal static string msg_FinishUpload {
            get {
                return ResourceManager.GetString("msg_FinishUpload", resourceCulture);
            }
        }
        
        internal static string msg_FolderRegister {
            get {
                return ResourceManager.GetString("msg_FolderRegister", resourceCulture);
            }
        }
        
        internal static string msg_GetDocumentList {
            get {
                return ResourceManager.GetString("msg_GetDocumentList", resourceCulture);
            }
        }
        
        internal static string msg_GetFileList {
            get {
                return ResourceManager.GetString("msg_GetFileList", resourceCulture);
            }
        }
        
        internal static string msg_GetPhotoList {
            get {
                return ResourceManager.GetString("msg_GetPhotoList", resourceCulture);
            }
        }
        
        internal static string msg_GetThumbnail {
            get {
                return ResourceManager.GetString("msg_GetThumbnail", resourceCulture);
            }
        }
        
        internal static string msg_groupEmpty {
            get {
                return ResourceManager.GetString("msg_groupEmpty", resourceCulture);
            }
        }
        
        internal static string msg_HorizontalBarScrolled {
            get {
                return ResourceManager.GetString("msg_HorizontalBarScrolled", resourceCulture);
            }
        }
        
        internal static string msg_IdAlreadyUsed {
            get {
                return ResourceManager.GetString("msg_IdAlreadyUsed", resourceCulture);
            }
        }
        
        internal static string msg_IdBlank {
            get {
                return ResourceManager.GetString("msg_IdBlank", resourceCulture);
            }
        }
        
        internal static string msg_IdDifferent {
            get {
                return ResourceManager.GetString("msg_IdDifferent", resourceCulture);
            }
        }
        
        internal static string msg_idEmpty {
            get {
                return ResourceManager.GetString("msg_idEmpty", resourceCulture);
            }
        }
        
        internal static string msg_idEmptys {
            get {
                return ResourceManager.GetString("msg_idEmptys", resourceCulture);
            }
        }
        
        internal static string msg_IdIncludeAtMark {
            get {
                return ResourceManager.GetString("msg_IdIncludeAtMark", resourceCulture);
            }
        }
        
        internal static string msg_idLength {
            get {
                return ResourceManager.GetString("msg_idLength", resourceCulture);
            }
        }
        
        internal static string msg_idOrverlap {
            get {
                return ResourceManager.GetString("msg_idOrverlap", resourceCulture);
            }
        }
        
        internal static string msg_IdUseAtMark {
            get {
                return ResourceManager.GetString("msg_IdUseAtMark", resourceCulture);
            }
        }
        
        internal static string msg_InfoGetFailed {
            get {
                return ResourceManager.GetString("msg_InfoGetFailed", resourceCulture);
            }
        }
        
        internal static string msg_InputCoverName {
            get {
                return ResourceManager.GetString("msg_InputCoverName", resourceCulture);
            }
        }
        
        internal static string msg_InputLayoutType {
            get {
                return ResourceManager.GetString("msg_InputLayoutType", resourceCulture);
            }
        }
        
        internal static string msg_Install {
            get {
                return ResourceManager.GetString("msg_Install", resourceCulture);
            }
        }
        
        internal static string msg_interrupted {
            get {
                return ResourceManager.GetString("msg_interrupted", resourceCulture);
            }
        }
        
        internal static string msg_Issued {
            get {
                return ResourceManager.GetString("msg_Issued", resourceCulture);
            }
        }
        
        internal static string msg_item_empty {
            get {
                return ResourceManager.GetString("msg_item_empty", resourceCulture);
            }
        }
        
        internal static string msg_kanaCheck {
            get {
                return ResourceManager.GetString("msg_kanaCheck", resourceCulture);
            }
        }
        
        internal static string msg_kanaEmpty {
            get {
                return ResourceManager.GetString("msg_kanaEmpty", resourceCulture);
            }
        }
        
        internal static string msg_kanaEmptys {
            get {
                return ResourceManager.GetString("msg_kanaEmptys", resourceCulture);
            }
        }
        
        internal static string msg_kunin {
            get {
                return ResourceManager.GetString("msg_kunin", resourceCulture);
            }
        }
        
        internal static string msg_LastDayExpiration {
            get {
                return ResourceManager.GetString("msg_LastDayExpiration", resourceCulture);
            }
        }
        
        internal static string msg_loadcsv_cancel {
            get {
                return ResourceManager.GetString("msg_loadcsv_cancel", resourceCulture);
            }
        }
        
        internal static string msg_loadcsv_orverwrite {
            get {
                return ResourceManager.GetString("msg_loadcsv_orverwrite", resourceCulture);
            }
        }
        
        internal static string msg_LogAllClear {
            get {
                return ResourceManager.GetString("msg_LogAllClear", resourceCulture);
            }
        }
        
        internal static string msg_LogDelete {
            get {
                return ResourceManager.GetString("msg_LogDelete", resourceCulture);
            }
        }
        
        internal static string msg_logFolderCreateFailed {
            get {
                return ResourceManager.GetString("msg_logFolderCreateFailed", resourceCulture);
            }
        }
        
        internal static string msg_LogOutputFolderNotFound {
            get {
                return ResourceManager.GetString("msg_LogOutputFolderNotFound", resourceCulture);
            }
        }
        
        internal static string msg_MacroVBANotSupported {
            get {
                return ResourceManager.GetString("msg_MacroVBANotSupported", resourceCulture);
            }
        }
        
        internal static string msg_MacroVBANotSupportedReport {
            get {
                return ResourceManager.GetString("msg_MacroVBANotSupportedReport", resourceCulture);
            }
        }
        
        internal static string msg_mailCheck {
            get {
                return ResourceManager.GetString("msg_mailCheck", resourceCulture);
            }
        }
        
        internal static string msg_mailEmpty {
            get {
                return ResourceManager.GetString("msg_mailEmpty", resourceCulture);
            }
        }
        
        internal static string msg_mailEmptys {
            get {
                return ResourceManager.GetString("msg_mailEmptys", resourceCulture);
            }
        }
        
        internal static string msg_Main_sheet_Author {
            get {
                return ResourceManager.GetString("msg_Main_sheet_Author", resourceCulture);
            }
        }
        
        internal static string msg_makeFolder {
            get {
                return ResourceManager.GetString("msg_makeFolder", resourceCulture);
            }
        }
        
        internal static string msg_ManagementGroupHierarchical {
            get {
                return ResourceManager.GetString("msg_ManagementGroupHierarchical", resourceCulture);
            }
        }
        
        internal static string msg_MovedTrash {
            get {
                return ResourceManager.GetString("msg_MovedTrash", resourceCulture);
            }
        }
        
        internal static string msg_MovedTrash2 {
            get {
                return ResourceManager.GetString("msg_MovedTrash2", resourceCulture);
            }
        }
        
        internal static string msg_MoveHere {
            get {
                return ResourceManager.GetString("msg_MoveHere", resourceCulture);
            }
        }
        
        internal static string msg_nameEmpty {
            get {
                return ResourceManager.GetString("msg_nameEmpty", resourceCulture);
            }
        }
        
        internal static string msg_nameEmptys {
            get {
                return ResourceManager.GetString("msg_nameEmptys", resourceCulture);
            }
        }
        
        internal static string msg_nameOrverlap {
            get {
                return ResourceManager.GetString("msg_nameOrverlap", resourceCulture);
            }
        }
        
        internal static string msg_nameReservation {
            get {
                return ResourceManager.GetString("msg_nameReservation", resourceCulture);
            }
        }
        
        internal static string msg_NewTccDownload {
            get {
                return ResourceManager.GetString("msg_NewTccDownload", resourceCulture);
            }
        }
        
        internal static string msg_NewTccGet {
            get {
                return ResourceManager.GetString("msg_NewTccGet", resourceCulture);
            }
        }
        
        internal static string msg_NewUserAdd2Project {
            get {
                return ResourceManager.GetString("msg_NewUserAdd2Project", resourceCulture);
            }
        }
        
        internal static string msg_NoAccessInfo {
            get {
                return ResourceManager.GetString("msg_NoAccessInfo", resourceCulture);
            }
        }
        
        internal static string msg_NoAuthChgUserData {
            get {
                return ResourceManager.GetString("msg_NoAuthChgUserData", resourceCulture);
            }
        }
        
        internal static string msg_NoAvaliableServer {
            get {
                return ResourceManager.GetString("msg_NoAvaliableServer", resourceCulture);
            }
        }
        
        internal static string msg_noEndKeyword {
            get {
                return ResourceManager.GetString("msg_noEndKeyword", resourceCulture);
            }
        }
        
        internal static string msg_NoFile {
            get {
                return ResourceManager.GetString("msg_NoFile", resourceCulture);
            }
        }
        
        internal static string msg_NoPageServer {
            get {
                return ResourceManager.GetString("msg_NoPageServer", resourceCulture);
            }
        }
        
        internal static string msg_NoRegistExtension {
            get {
                return ResourceManager.GetString("msg_NoRegistExtension", resourceCulture);
            }
        }
        
        internal static string msg_NotColor {
            get {
                return ResourceManager.GetString("msg_NotColor", resourceCulture);
            }
        }
        
        internal static string msg_nothingError {
            get {
                return ResourceManager.GetString("msg_nothingError", resourceCulture);
            }
        }
        
        internal static string msg_nothingItem {
            get {
                return ResourceManager.GetString("msg_nothingItem", resourceCulture);
            }
        }
        
        internal static string msg_NotSelectedDeleteExt {
            get {
                return ResourceManager.GetString("msg_NotSelectedDeleteExt", resourceCulture);
            }
        }
        
        internal static string msg_NotSelectTakeOutSourceFolder {
            get {
                return ResourceManager.GetString("msg_NotSelectTakeOutSourceFolder", resourceCulture);
            }
        }
        
        internal static string msg_NotTakenOut {
            get {
                return ResourceManager.GetString("msg_NotTakenOut", resourceCulture);
            }
        }
        
        internal static string msg_ok_passchange {
            get {
                return ResourceManager.GetString("msg_ok_passchange", resourceCulture);
            }
        }
        
        internal static string msg_OldPhotoAlbumFormExport {
            get {
                return ResourceManager.GetString("msg_OldPhotoAlbumFormExport", resourceCulture);
            }
        }
        
        internal static string msg_OpenClosePreviewWindow {
            get {
                return ResourceManager.GetString("msg_OpenClosePreviewWindow", resourceCulture);
            }
        }
        
        internal static string msg_OtherAccoutAccess {
            get {
                return ResourceManager.GetString("msg_OtherAccoutAccess", resourceCulture);
            }
        }
        
        internal static string msg_OverwriteCheck {
            get {
                return ResourceManager.GetString("msg_OverwriteCheck", resourceCulture);
            }
        }
        
        internal static string msg_PartnerUserAlreadyExists {
            get {
                return ResourceManager.GetString("msg_PartnerUserAlreadyExists", resourceCulture);
            }
        }
        
        internal static string msg_PartnerUserCanotTs0 {
            get {
                return ResourceManager.GetString("msg_PartnerUserCanotTs0", resourceCulture);
            }
        }
        
        internal static string msg_PartnerUserCanotTs0p {
            get {
                return ResourceManager.GetString("msg_PartnerUserCanotTs0p", resourceCulture);
            }
        }
        
        internal static string msg_PartnerUserUpperLimit {
            get {
                return ResourceManager.GetString("msg_PartnerUserUpperLimit", resourceCulture);
            }
        }
        
        internal static string msg_passAlphabet {
            get {
                return ResourceManager.GetString("msg_passAlphabet", resourceCulture);
            }
        }
        
        internal static string msg_passCheack {
            get {
                return ResourceManager.GetString("msg_passCheack", resourceCulture);
            }
        }
        
        internal static string msg_passCheackNew {
            get {
                return ResourceManager.GetString("msg_passCheackNew", resourceCulture);
            }
        }
        
        internal static string msg_PassedExpiration {
            get {
                return ResourceManager.GetString("msg_PassedExpiration", resourceCulture);
            }
        }
        
        internal static string msg_PassedExpirationSignOut {
            get {
                return ResourceManager.GetString("msg_PassedExpirationSignOut", resourceCulture);
            }
        }
        
        internal static string msg_passEmpty {
            get {
                return ResourceManager.GetString("msg_passEmpty", resourceCulture);
            }
        }
        
        internal static string msg_passEmptys {
            get {
                return ResourceManager.GetString("msg_passEmptys", resourceCulture);
            }
        }
        
        internal static string msg_passLength {
            get {
                return ResourceManager.GetString("msg_passLength", resourceCulture);
            }
        }
        
        internal static string msg_Password_expiryWarning {
            get {
                return ResourceManager.GetString("msg_Password_expiryWarning", resourceCulture);
            }
        }
        
        internal static string msg_PdfInfoCanotRead {
            get {
                return ResourceManager.GetString("msg_PdfInfoCanotRead", resourceCulture);
            }
        }
        
        internal static string msg_PdfInfoGetFailed {
            get {
                return ResourceManager.GetString("msg_PdfInfoGetFailed", resourceCulture);
            }
        }
        
        internal static string msg_PdfInfoTimeout {
            get {
                return ResourceManager.GetString("msg_PdfInfoTimeout", resourceCulture);
            }
        }
        
        internal static string msg_PdfOutputFailed {
            get {
                return ResourceManager.GetString("msg_PdfOutputFailed", resourceCulture);
            }
        }
        
        internal static string msg_Personal_sheets {
            get {
                return ResourceManager.GetString("msg_Personal_sheets", resourceCulture);
            }
        }
        
        internal static string msg_pgmNotBinary {
            get {
                return ResourceManager.GetString("msg_pgmNotBinary", resourceCulture);
            }
        }
        
        internal static string msg_PhotoAdditionFailed {
            get {
                return ResourceManager.GetString("msg_PhotoAdditionFailed", resourceCulture);
            }
        }
        
        internal static string msg_PhotoAlbumOutputBook_ComboBox_Date {
            get {
                return ResourceManager.GetString("msg_PhotoAlbumOutputBook_ComboBox_Date", resourceCulture);
            }
        }
        
        internal static string msg_PhotoAlbumOutputBook_ComboBox_Date_Desc {
            get {
                return ResourceManager.GetString("msg_PhotoAlbumOutputBook_ComboBox_Date_Desc", resourceCulture);
            }
        }
        
        internal static string msg_PhotoAlbumOutputBook_ComboBox_ID {
            get {
                return ResourceManager.GetString("msg_PhotoAlbumOutputBook_ComboBox_ID", resourceCulture);
            }
        }
        
        internal static string msg_PhotoAlbumOutputBook_ComboBox_ID_Desc {
            get {
                return ResourceManager.GetString("msg_PhotoAlbumOutputBook_ComboBox_ID_Desc", resourceCulture);
            }
        }
        
        internal static string msg_PhotoAlbumOutputBook_ComboBox_NumName {
            get {
                return ResourceManager.GetString("msg_PhotoAlbumOutputBook_ComboBox_NumName", resourceCulture);
            }
        }
        
        internal static string msg_PhotoAlbumOutputBook_ComboBox_NumName_Desc {
            get {
                return ResourceManager.GetString("msg_PhotoAlbumOutputBook_ComboBox_NumName_Desc", resourceCulture);
            }
        }
        
        internal static string msg_PhotoAlbumOutputBook_Label_Sort {
            get {
                return ResourceManager.GetString("msg_PhotoAlbumOutputBook_Label_Sort", resourceCulture);
            }
        }
        
        internal static string msg_Photobook_Err_formInit {
            get {
                return ResourceManager.GetString("msg_Photobook_Err_formInit", resourceCulture);
            }
        }
        
        internal static string msg_Photobook_Err_formRead {
            get {
                return ResourceManager.GetString("msg_Photobook_Err_formRead", resourceCulture);
            }
        }
        
        internal static string msg_PhotoBookDuplication {
            get {
                return ResourceManager.GetString("msg_PhotoBookDuplication", resourceCulture);
            }
        }
        
        internal static string msg_PhotoBookFraud {
            get {
                return ResourceManager.GetString("msg_PhotoBookFraud", resourceCulture);
            }
        }
        
        internal static string msg_PhotoBookMissingNumber {
            get {
                return ResourceManager.GetString("msg_PhotoBookMissingNumber", resourceCulture);
            }
        }
        
        internal static string msg_PhotoBookMistake {
            get {
                return ResourceManager.GetString("msg_PhotoBookMistake", resourceCulture);
            }
        }
        
        internal static string msg_PhotoBookNoKeyword {
            get {
                return ResourceManager.GetString("msg_PhotoBookNoKeyword", resourceCulture);
            }
        }
        
        internal static string msg_PhotoBookReportCheckOn {
            get {
                return ResourceManager.GetString("msg_PhotoBookReportCheckOn", resourceCulture);
            }
        }
        
        internal static string msg_PhotoCopyFailed {
            get {
                return ResourceManager.GetString("msg_PhotoCopyFailed", resourceCulture);
            }
        }
        
        internal static string msg_PhotoDLComplete {
            get {
                return ResourceManager.GetString("msg_PhotoDLComplete", resourceCulture);
            }
        }
        
        internal static string msg_PhotoDownloading {
            get {
                return ResourceManager.GetString("msg_PhotoDownloading", resourceCulture);
            }
        }
        
        internal static string msg_PhotoFilter_Comment {
            get {
                return ResourceManager.GetString("msg_PhotoFilter_Comment", resourceCulture);
            }
        }
        
        internal static string msg_PhotoFilter_GridHeader_Check {
            get {
                return ResourceManager.GetString("msg_PhotoFilter_GridHeader_Check", resourceCulture);
            }
        }
        
        internal static string msg_PhotoFilter_GridHeader_Color {
            get {
                return ResourceManager.GetString("msg_PhotoFilter_GridHeader_Color", resourceCulture);
            }
        }
        
        internal static string msg_PhotoFilter_GridHeader_ColorName {
            get {
                return ResourceManager.GetString("msg_PhotoFilter_GridHeader_ColorName", resourceCulture);
            }
        }
        
        internal static string msg_PhotoFilter_GridHeader_Image {
            get {
                return ResourceManager.GetString("msg_PhotoFilter_GridHeader_Image", resourceCulture);
            }
        }
        
        internal static string msg_Popup_AdditionDiscarded {
            get {
                return ResourceManager.GetString("msg_Popup_AdditionDiscarded", resourceCulture);
            }
        }
        
        internal static string msg_Popup_BalloonnNo_Set {
            get {
                return ResourceManager.GetString("msg_Popup_BalloonnNo_Set", resourceCulture);
            }
        }
        
        internal static string msg_Popup_BalloonNo_Title {
            get {
                return ResourceManager.GetString("msg_Popup_BalloonNo_Title", resourceCulture);
            }
        }
        
        internal static string msg_Popup_Color_Set {
            get {
                return ResourceManager.GetString("msg_Popup_Color_Set", resourceCulture);
            }
        }
        
        internal static string msg_Popup_Color_Title {
            get {
                return ResourceManager.GetString("msg_Popup_Color_Title", resourceCulture);
            }
        }
        
        internal static string msg_Popup_DownloadFromServer {
            get {
                return ResourceManager.GetString("msg_Popup_DownloadFromServer", resourceCulture);
            }
        }
        
        internal static string msg_Popup_PinNo_Cancel {
            get {
                return ResourceManager.GetString("msg_Popup_PinNo_Cancel", resourceCulture);
            }
        }
        
        internal static string msg_Popup_PinNo_Error_None {
            get {
                return ResourceManager.GetString("msg_Popup_PinNo_Error_None", resourceCulture);
            }
        }
        
        internal static string msg_Popup_PinNo_Error_Value {
            get {
                return ResourceManager.GetString("msg_Popup_PinNo_Error_Value", resourceCulture);
            }
        }
        
        internal static string msg_Popup_PinNo_Set {
            get {
                return ResourceManager.GetString("msg_Popup_PinNo_Set", resourceCulture);
            }
        }
        
        internal static string msg_Popup_PinNo_Title {
            get {
                return ResourceManager.GetString("msg_Popup_PinNo_Title", resourceCulture);
            }
        }
        
        internal static string msg_Popup_Size_Cancel {
            get {
                return ResourceManager.GetString("msg_Popup_Size_Cancel", resourceCulture);
            }
        }
        
        internal static string msg_Popup_Size_Error_Value {
            get {
                return ResourceManager.GetString("msg_Popup_Size_Error_Value", resourceCulture);
            }
        }
        
        internal static string msg_Popup_Size_Set {
            get {
                return ResourceManager.GetString("msg_Popup_Size_Set", resourceCulture);
            }
        }
        
        internal static string msg_Popup_Size_Title {
            get {
                return ResourceManager.GetString("msg_Popup_Size_Title", resourceCulture);
            }
        }
        
        internal static string msg_Popup_Sync {
            get {
                return ResourceManager.GetString("msg_Popup_Sync", resourceCulture);
            }
        }
        
        internal static string msg_Popup_Sync_Title {
            get {
                return ResourceManager.GetString("msg_Popup_Sync_Title", resourceCulture);
            }
        }
        
        internal static string msg_Popup_Thickness_Error_Value {
            get {
                return ResourceManager.GetString("msg_Popup_Thickness_Error_Value", resourceCulture);
            }
        }
        
        internal static string msg_Popup_Thickness_Set {
            get {
                return ResourceManager.GetString("msg_Popup_Thickness_Set", resourceCulture);
            }
        }
        
        internal static string msg_Popup_Thickness_Title {
            get {
                return ResourceManager.GetString("msg_Popup_Thickness_Title", resourceCulture);
            }
        }
        
        internal static string msg_postEmptys {
            get {
                return ResourceManager.GetString("msg_postEmptys", resourceCulture);
            }
        }
        
        internal static string msg_ppmNotBinary {
            get {
                return ResourceManager.GetString("msg_ppmNotBinary", resourceCulture);
            }
        }
        
        internal static string msg_PreParation {
            get {
                return ResourceManager.GetString("msg_PreParation", resourceCulture);
            }
        }
        
        internal static string msg_PrePrint {
            get {
                return ResourceManager.GetString("msg_PrePrint", resourceCulture);
            }
        }
        
        internal static string msg_PreviewFilter_EditingTarget {
            get {
                return ResourceManager.GetString("msg_PreviewFilter_EditingTarget", resourceCulture);
            }
        }
        
        internal static string msg_PreviewFilter_EditingTarget_Myself {
            get {
                return ResourceManager.GetString("msg_PreviewFilter_EditingTarget_Myself", resourceCulture);
            }
        }
        
        internal static string msg_PreviewFilter_EditingTarget_Other {
            get {
                return ResourceManager.GetString("msg_PreviewFilter_EditingTarget_Other", resourceCulture);
            }
        }
        
        internal static string msg_PrintCancel {
            get {
                return ResourceManager.GetString("msg_PrintCancel", resourceCulture);
            }
        }
        
        internal static string msg_Printed {
            get {
                return ResourceManager.GetString("msg_Printed", resourceCulture);
            }
        }
        
        internal static string msg_PrintingWait {
            get {
                return ResourceManager.GetString("msg_PrintingWait", resourceCulture);
            }
        }
        
        internal static string msg_Processing {
            get {
                return ResourceManager.GetString("msg_Processing", resourceCulture);
            }
        }
        
        internal static string msg_ProhibitedCharacters {
            get {
                return ResourceManager.GetString("msg_ProhibitedCharacters", resourceCulture);
            }
        }
        
        internal static string msg_ProhibitedCharactersA {
            get {
                return ResourceManager.GetString("msg_ProhibitedCharactersA", resourceCulture);
            }
        }
        
        internal static string msg_ProhibitedCharactersAtSign {
            get {
                return ResourceManager.GetString("msg_ProhibitedCharactersAtSign", resourceCulture);
            }
        }
        
        internal static string msg_ProhibitedCharactersB {
            get {
                return ResourceManager.GetString("msg_ProhibitedCharactersB", resourceCulture);
            }
        }
        
        internal static string msg_ProhibitedCharactersHalfSpace {
            get {
                return ResourceManager.GetString("msg_ProhibitedCharactersHalfSpace", resourceCulture);
            }
        }
        
        internal static string msg_ProhibitedCharactersReplace {
            get {
                return ResourceManager.GetString("msg_ProhibitedCharactersReplace", resourceCulture);
            }
        }
        
        internal static string msg_ProjectAddFailed {
            get {
                return ResourceManager.GetString("msg_ProjectAddFailed", resourceCulture);
            }
        }
        
        internal static string msg_ProjectAddMemberSendMail {
            get {
                return ResourceManager.GetString("msg_ProjectAddMemberSendMail", resourceCulture);
            }
        }
        
        internal static string msg_ProjectAddUser {
            get {
                return ResourceManager.GetString("msg_ProjectAddUser", resourceCulture);
            }
        }
        
        internal static string msg_ProjectChoice {
            get {
                return ResourceManager.GetString("msg_ProjectChoice", resourceCulture);
            }
        }
        
        internal static string msg_ProjectDelete {
            get {
                return ResourceManager.GetString("msg_ProjectDelete", resourceCulture);
            }
        }
        
        internal static string msg_ProjectDeleteFailed {
            get {
                return ResourceManager.GetString("msg_ProjectDeleteFailed", resourceCulture);
            }
        }
        
        internal static string msg_ProjectDeleteUserFailed {
            get {
                return ResourceManager.GetString("msg_ProjectDeleteUserFailed", resourceCulture);
            }
        }
        
        internal static string msg_ProjectEdit {
            get {
                return ResourceManager.GetString("msg_ProjectEdit", resourceCulture);
            }
        }
        
        internal static string msg_ProjectInfogetFailed {
            get {
                return ResourceManager.GetString("msg_ProjectInfogetFailed", resourceCulture);
            }
        }
        
        internal static string msg_ProjectListGet {
            get {
                return ResourceManager.GetString("msg_ProjectListGet", resourceCulture);
            }
        }
        
        internal static string msg_ProjectNewCreate {
            get {
                return ResourceManager.GetString("msg_ProjectNewCreate", resourceCulture);
            }
        }
        
        internal static string msg_ProjectParticipationNotice {
            get {
                return ResourceManager.GetString("msg_ProjectParticipationNotice", resourceCulture);
            }
        }
        
        internal static string msg_ProjectUpperLimit {
            get {
                return ResourceManager.GetString("msg_ProjectUpperLimit", resourceCulture);
            }
        }
    }
}
