namespace DalroVik.Properties {
    internal partial class Resources {
        
        internal static string noPrintDialog {
            get {
                return ResourceManager.GetString("noPrintDialog", resourceCulture);
            }
        }
        
        internal static string noPrintJob {
            get {
                return ResourceManager.GetString("noPrintJob", resourceCulture);
            }
        }
        
        internal static string NotBeenSet {
            get {
                return ResourceManager.GetString("NotBeenSet", resourceCulture);
            }
        }
        
        internal static string NotCompleted {
            get {
                return ResourceManager.GetString("NotCompleted", resourceCulture);
            }
        }
        
        internal static string notDo {
            get {
                return ResourceManager.GetString("notDo", resourceCulture);
            }
        }
        
        internal static string NotEndSlash {
            get {
                return ResourceManager.GetString("NotEndSlash", resourceCulture);
            }
        }
        
        internal static string notes {
            get {
                return ResourceManager.GetString("notes", resourceCulture);
            }
        }
        
        internal static string nothing {
            get {
                return ResourceManager.GetString("nothing", resourceCulture);
            }
        }
        
        internal static string nothingLog {
            get {
                return ResourceManager.GetString("nothingLog", resourceCulture);
            }
        }
        
        internal static string NoticeID_001 {
            get {
                return ResourceManager.GetString("NoticeID_001", resourceCulture);
            }
        }
        
        internal static string NoticeID_002 {
            get {
                return ResourceManager.GetString("NoticeID_002", resourceCulture);
            }
        }
        
        internal static string NoticeID_003 {
            get {
                return ResourceManager.GetString("NoticeID_003", resourceCulture);
            }
        }
        
        internal static string NoticeID_004 {
            get {
                return ResourceManager.GetString("NoticeID_004", resourceCulture);
            }
        }
        
        internal static string NoticeID_005 {
            get {
                return ResourceManager.GetString("NoticeID_005", resourceCulture);
            }
        }
        
        internal static string NoticeID_006 {
            get {
                return ResourceManager.GetString("NoticeID_006", resourceCulture);
            }
        }
        
        internal static string notification {
            get {
                return ResourceManager.GetString("notification", resourceCulture);
            }
        }
        
        internal static string notSelected {
            get {
                return ResourceManager.GetString("notSelected", resourceCulture);
            }
        }
        
        internal static string NotStartSlash {
            get {
                return ResourceManager.GetString("NotStartSlash", resourceCulture);
            }
        }
        
        internal static string NotUse {
            get {
                return ResourceManager.GetString("NotUse", resourceCulture);
            }
        }
        
        internal static string notUseProxyServer {
            get {
                return ResourceManager.GetString("notUseProxyServer", resourceCulture);
            }
        }
        
        internal static string nowPassword {
            get {
                return ResourceManager.GetString("nowPassword", resourceCulture);
            }
        }
        
        internal static string objectName {
            get {
                return ResourceManager.GetString("objectName", resourceCulture);
            }
        }
        
        internal static string off {
            get {
                return ResourceManager.GetString("off", resourceCulture);
            }
        }
        
        internal static string ok {
            get {
                return ResourceManager.GetString("ok", resourceCulture);
            }
        }
        
        internal static string OldPhotoAlbumForm {
            get {
                return ResourceManager.GetString("OldPhotoAlbumForm", resourceCulture);
            }
        }
        
        internal static string on {
            get {
                return ResourceManager.GetString("on", resourceCulture);
            }
        }
        
        internal static string Oneself {
            get {
                return ResourceManager.GetString("Oneself", resourceCulture);
            }
        }
        
        internal static string oneSheet {
            get {
                return ResourceManager.GetString("oneSheet", resourceCulture);
            }
        }
        
        internal static string orderCreation {
            get {
                return ResourceManager.GetString("orderCreation", resourceCulture);
            }
        }
        
        internal static string otherWarning {
            get {
                return ResourceManager.GetString("otherWarning", resourceCulture);
            }
        }
        
        internal static string overwrite {
            get {
                return ResourceManager.GetString("overwrite", resourceCulture);
            }
        }
        
        internal static string Page {
            get {
                return ResourceManager.GetString("Page", resourceCulture);
            }
        }
        
        internal static string page1 {
            get {
                return ResourceManager.GetString("page1", resourceCulture);
            }
        }
        
        internal static string pageDisplay {
            get {
                return ResourceManager.GetString("pageDisplay", resourceCulture);
            }
        }
        
        internal static string pageLayout {
            get {
                return ResourceManager.GetString("pageLayout", resourceCulture);
            }
        }
        
        internal static string pageOperation {
            get {
                return ResourceManager.GetString("pageOperation", resourceCulture);
            }
        }
        
        internal static string pagePreview {
            get {
                return ResourceManager.GetString("pagePreview", resourceCulture);
            }
        }
        
        internal static string pan {
            get {
                return ResourceManager.GetString("pan", resourceCulture);
            }
        }
        
        internal static string panScroll {
            get {
                return ResourceManager.GetString("panScroll", resourceCulture);
            }
        }
        
        internal static string panZoom {
            get {
                return ResourceManager.GetString("panZoom", resourceCulture);
            }
        }
        
        internal static string parameter {
            get {
                return ResourceManager.GetString("parameter", resourceCulture);
            }
        }
        
        internal static string parsonalSetting {
            get {
                return ResourceManager.GetString("parsonalSetting", resourceCulture);
            }
        }
        
        internal static string partner {
            get {
                return ResourceManager.GetString("partner", resourceCulture);
            }
        }
        
        internal static string partnerUser {
            get {
                return ResourceManager.GetString("partnerUser", resourceCulture);
            }
        }
        
        internal static string partnerUserManagement {
            get {
                return ResourceManager.GetString("partnerUserManagement", resourceCulture);
            }
        }
        
        internal static string passwordChange {
            get {
                return ResourceManager.GetString("passwordChange", resourceCulture);
            }
        }
        
        internal static string passwordChangeFailed {
            get {
                return ResourceManager.GetString("passwordChangeFailed", resourceCulture);
            }
        }
        
        internal static string passwordPrint {
            get {
                return ResourceManager.GetString("passwordPrint", resourceCulture);
            }
        }
        
        internal static string passwordRenew {
            get {
                return ResourceManager.GetString("passwordRenew", resourceCulture);
            }
        }
        
        internal static string passwordReset {
            get {
                return ResourceManager.GetString("passwordReset", resourceCulture);
            }
        }
        
        internal static string passwordVerification {
            get {
                return ResourceManager.GetString("passwordVerification", resourceCulture);
            }
        }
        
        internal static string pathSetting {
            get {
                return ResourceManager.GetString("pathSetting", resourceCulture);
            }
        }
        
        internal static string pc {
            get {
                return ResourceManager.GetString("pc", resourceCulture);
            }
        }
        
        internal static string pdf2bmpFailed {
            get {
                return ResourceManager.GetString("pdf2bmpFailed", resourceCulture);
            }
        }
        
        internal static string pdfRegistMode {
            get {
                return ResourceManager.GetString("pdfRegistMode", resourceCulture);
            }
        }
        
        internal static string people {
            get {
                return ResourceManager.GetString("people", resourceCulture);
            }
        }
        
        internal static string periodDate {
            get {
                return ResourceManager.GetString("periodDate", resourceCulture);
            }
        }
        
        internal static string person {
            get {
                return ResourceManager.GetString("person", resourceCulture);
            }
        }
        
        internal static string personalSettingDetails {
            get {
                return ResourceManager.GetString("personalSettingDetails", resourceCulture);
            }
        }
        
        internal static string PersonalSettings {
            get {
                return ResourceManager.GetString("PersonalSettings", resourceCulture);
            }
        }
        
        internal static byte[] photo {
            get {
                object obj = ResourceManager.GetObject("photo", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static string photo1 {
            get {
                return ResourceManager.GetString("photo1", resourceCulture);
            }
        }
        
        internal static string photoAddition {
            get {
                return ResourceManager.GetString("photoAddition", resourceCulture);
            }
        }
        
        internal static string photoAdditionMarge {
            get {
                return ResourceManager.GetString("photoAdditionMarge", resourceCulture);
            }
        }
        
        internal static string photoBook {
            get {
                return ResourceManager.GetString("photoBook", resourceCulture);
            }
        }
        
        internal static string photoBookAdd {
            get {
                return ResourceManager.GetString("photoBookAdd", resourceCulture);
            }
        }
        
        internal static string photoBookDelete {
            get {
                return ResourceManager.GetString("photoBookDelete", resourceCulture);
            }
        }
        
        internal static string photoBookExport {
            get {
                return ResourceManager.GetString("photoBookExport", resourceCulture);
            }
        }
        
        internal static string photoBookForm {
            get {
                return ResourceManager.GetString("photoBookForm", resourceCulture);
            }
        }
        
        internal static string photoBookForm2 {
            get {
                return ResourceManager.GetString("photoBookForm2", resourceCulture);
            }
        }
        
        internal static string photoBookImport {
            get {
                return ResourceManager.GetString("photoBookImport", resourceCulture);
            }
        }
        
        internal static string photoBookOutput {
            get {
                return ResourceManager.GetString("photoBookOutput", resourceCulture);
            }
        }
        
        internal static string photoBookPictureSave {
            get {
                return ResourceManager.GetString("photoBookPictureSave", resourceCulture);
            }
        }
        
        internal static string photoBookRegist {
            get {
                return ResourceManager.GetString("photoBookRegist", resourceCulture);
            }
        }
        
        internal static string photoBookSave {
            get {
                return ResourceManager.GetString("photoBookSave", resourceCulture);
            }
        }
        
        internal static string photoBookSetting {
            get {
                return ResourceManager.GetString("photoBookSetting", resourceCulture);
            }
        }
        
        internal static string photoChoice {
            get {
                return ResourceManager.GetString("photoChoice", resourceCulture);
            }
        }
        
        internal static string photoCopy {
            get {
                return ResourceManager.GetString("photoCopy", resourceCulture);
            }
        }
        
        internal static string photoCount {
            get {
                return ResourceManager.GetString("photoCount", resourceCulture);
            }
        }
        
        internal static string Photographer {
            get {
                return ResourceManager.GetString("Photographer", resourceCulture);
            }
        }
        
        internal static string photoInfo {
            get {
                return ResourceManager.GetString("photoInfo", resourceCulture);
            }
        }
        
        internal static string photoMove {
            get {
                return ResourceManager.GetString("photoMove", resourceCulture);
            }
        }
        
        internal static string photoMoveBackward {
            get {
                return ResourceManager.GetString("photoMoveBackward", resourceCulture);
            }
        }
        
        internal static string photoMoveForward {
            get {
                return ResourceManager.GetString("photoMoveForward", resourceCulture);
            }
        }
        
        internal static string PhotoNumber {
            get {
                return ResourceManager.GetString("PhotoNumber", resourceCulture);
            }
        }
        
        internal static string photoOnly {
            get {
                return ResourceManager.GetString("photoOnly", resourceCulture);
            }
        }
        
        internal static string photoOtherAddition {
            get {
                return ResourceManager.GetString("photoOtherAddition", resourceCulture);
            }
        }
        
        internal static string PhotoPreview {
            get {
                return ResourceManager.GetString("PhotoPreview", resourceCulture);
            }
        }
        
        internal static string photoReduction {
            get {
                return ResourceManager.GetString("photoReduction", resourceCulture);
            }
        }
        
        internal static string photoRefine {
            get {
                return ResourceManager.GetString("photoRefine", resourceCulture);
            }
        }
        
        internal static string photoTakeOut {
            get {
                return ResourceManager.GetString("photoTakeOut", resourceCulture);
            }
        }
        
        internal static string PhotoType {
            get {
                return ResourceManager.GetString("PhotoType", resourceCulture);
            }
        }
        
        internal static string PhotoTypeOther {
            get {
                return ResourceManager.GetString("PhotoTypeOther", resourceCulture);
            }
        }
        
        internal static string PhotoTypeSphere {
            get {
                return ResourceManager.GetString("PhotoTypeSphere", resourceCulture);
            }
        }
        
        internal static string pinDirection {
            get {
                return ResourceManager.GetString("pinDirection", resourceCulture);
            }
        }
        
        internal static string PinName {
            get {
                return ResourceManager.GetString("PinName", resourceCulture);
            }
        }
        
        internal static string pinName1 {
            get {
                return ResourceManager.GetString("pinName1", resourceCulture);
            }
        }
        
        internal static string PinNumber {
            get {
                return ResourceManager.GetString("PinNumber", resourceCulture);
            }
        }
        
        internal static string PleaseSetTotalLessToFive {
            get {
                return ResourceManager.GetString("PleaseSetTotalLessToFive", resourceCulture);
            }
        }
        
        internal static string PleaseSpacifyCTBFolder {
            get {
                return ResourceManager.GetString("PleaseSpacifyCTBFolder", resourceCulture);
            }
        }
        
        internal static string PleaseSpacifyFontFolder {
            get {
                return ResourceManager.GetString("PleaseSpacifyFontFolder", resourceCulture);
            }
        }
        
        internal static string previewUpdate {
            get {
                return ResourceManager.GetString("previewUpdate", resourceCulture);
            }
        }
        
        internal static string previousFile {
            get {
                return ResourceManager.GetString("previousFile", resourceCulture);
            }
        }
        
        internal static string previousPage {
            get {
                return ResourceManager.GetString("previousPage", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Print_24x {
            get {
                object obj = ResourceManager.GetObject("Print_24x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Printer32 {
            get {
                object obj = ResourceManager.GetObject("Printer32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string printLayout {
            get {
                return ResourceManager.GetString("printLayout", resourceCulture);
            }
        }
        
        internal static string PripaidPointOver {
            get {
                return ResourceManager.GetString("PripaidPointOver", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap PriPayed {
            get {
                object obj = ResourceManager.GetObject("PriPayed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon private16 {
            get {
                object obj = ResourceManager.GetObject("private16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap private256 {
            get {
                object obj = ResourceManager.GetObject("private256", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string PrivateFolder {
            get {
                return ResourceManager.GetString("PrivateFolder", resourceCulture);
            }
        }
        
        internal static string PrivateFolderIsAutoGenerate {
            get {
                return ResourceManager.GetString("PrivateFolderIsAutoGenerate", resourceCulture);
            }
        }
        
        internal static string processing {
            get {
                return ResourceManager.GetString("processing", resourceCulture);
            }
        }
        
        internal static string progress {
            get {
                return ResourceManager.GetString("progress", resourceCulture);
            }
        }
        
        internal static string progressBarMessage {
            get {
                return ResourceManager.GetString("progressBarMessage", resourceCulture);
            }
        }
        
        internal static string prohibitedCharactersExist {
            get {
                return ResourceManager.GetString("prohibitedCharactersExist", resourceCulture);
            }
        }
        
        internal static string prohibitedCharactersReplace {
            get {
                return ResourceManager.GetString("prohibitedCharactersReplace", resourceCulture);
            }
        }
        
        internal static string ProhibitionCharacterIsContained {
            get {
                return ResourceManager.GetString("ProhibitionCharacterIsContained", resourceCulture);
            }
        }
        
        internal static string Project {
            get {
                return ResourceManager.GetString("Project", resourceCulture);
            }
        }
        
        internal static string project_UsageSituationRenew {
            get {
                return ResourceManager.GetString("project_UsageSituationRenew", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon project16 {
            get {
                object obj = ResourceManager.GetObject("project16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Project256 {
            get {
                object obj = ResourceManager.GetObject("Project256", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string projectAddUser {
            get {
                return ResourceManager.GetString("projectAddUser", resourceCulture);
            }
        }
        
        internal static string projectCreationWizard {
            get {
                return ResourceManager.GetString("projectCreationWizard", resourceCulture);
            }
        }
        
        internal static string projectDelete {
            get {
                return ResourceManager.GetString("projectDelete", resourceCulture);
            }
        }
        
        internal static string projectFolderList {
            get {
                return ResourceManager.GetString("projectFolderList", resourceCulture);
            }
        }
        
        internal static string ProjectId {
            get {
                return ResourceManager.GetString("ProjectId", resourceCulture);
            }
        }
        
        internal static string projectInfo {
            get {
                return ResourceManager.GetString("projectInfo", resourceCulture);
            }
        }
        
        internal static string projectInfoChange {
            get {
                return ResourceManager.GetString("projectInfoChange", resourceCulture);
            }
        }
        
        internal static string projectManagement {
            get {
                return ResourceManager.GetString("projectManagement", resourceCulture);
            }
        }
        
        internal static string ProjectMember {
            get {
                return ResourceManager.GetString("ProjectMember", resourceCulture);
            }
        }
        
        internal static string ProjectName {
            get {
                return ResourceManager.GetString("ProjectName", resourceCulture);
            }
        }
        
        internal static string projectNewCreate {
            get {
                return ResourceManager.GetString("projectNewCreate", resourceCulture);
            }
        }
        
        internal static string projectRename {
            get {
                return ResourceManager.GetString("projectRename", resourceCulture);
            }
        }
        
        internal static string projectUpperLimitCapacity {
            get {
                return ResourceManager.GetString("projectUpperLimitCapacity", resourceCulture);
            }
        }
        
        internal static string projectUpperLimitCapacitySetting {
            get {
                return ResourceManager.GetString("projectUpperLimitCapacitySetting", resourceCulture);
            }
        }
        
        internal static string projectUsageSituation {
            get {
                return ResourceManager.GetString("projectUsageSituation", resourceCulture);
            }
        }
        
        internal static string property {
            get {
                return ResourceManager.GetString("property", resourceCulture);
            }
        }
        
        internal static string proxySetting {
            get {
                return ResourceManager.GetString("proxySetting", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon public16 {
            get {
                object obj = ResourceManager.GetObject("public16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap public256 {
            get {
                object obj = ResourceManager.GetObject("public256", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string quality {
            get {
                return ResourceManager.GetString("quality", resourceCulture);
            }
        }
        
        internal static string ReadOnly {
            get {
                return ResourceManager.GetString("ReadOnly", resourceCulture);
            }
        }
        
        internal static string ReadPhotoAlbumLayout {
            get {
                return ResourceManager.GetString("ReadPhotoAlbumLayout", resourceCulture);
            }
        }
        
        internal static string ReadReportLayout {
            get {
                return ResourceManager.GetString("ReadReportLayout", resourceCulture);
            }
        }
        
        internal static string recovery {
            get {
                return ResourceManager.GetString("recovery", resourceCulture);
            }
        }
        
        internal static string reduction {
            get {
                return ResourceManager.GetString("reduction", resourceCulture);
            }
        }
        
        internal static string reference {
            get {
                return ResourceManager.GetString("reference", resourceCulture);
            }
        }
        
        internal static string refFolder {
            get {
                return ResourceManager.GetString("refFolder", resourceCulture);
            }
        }
        
        internal static string refine {
            get {
                return ResourceManager.GetString("refine", resourceCulture);
            }
        }
        
        internal static string refineClear {
            get {
                return ResourceManager.GetString("refineClear", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap RefreshArrow_Blue_32x32_72 {
            get {
                object obj = ResourceManager.GetObject("RefreshArrow_Blue_32x32_72", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string registDateTime {
            get {
                return ResourceManager.GetString("registDateTime", resourceCulture);
            }
        }
        
        internal static string registerAll {
            get {
                return ResourceManager.GetString("registerAll", resourceCulture);
            }
        }
        
        internal static string registerCover {
            get {
                return ResourceManager.GetString("registerCover", resourceCulture);
            }
        }
        
        internal static string registeredProject {
            get {
                return ResourceManager.GetString("registeredProject", resourceCulture);
            }
        }
        
        internal static string registID {
            get {
                return ResourceManager.GetString("registID", resourceCulture);
            }
        }
        
        internal static string registInfo {
            get {
                return ResourceManager.GetString("registInfo", resourceCulture);
            }
        }
        
        internal static string registInfoDispAndChg {
            get {
                return ResourceManager.GetString("registInfoDispAndChg", resourceCulture);
            }
        }
        
        internal static string registInfoDispChg {
            get {
                return ResourceManager.GetString("registInfoDispChg", resourceCulture);
            }
        }
        
        internal static string registProject {
            get {
                return ResourceManager.GetString("registProject", resourceCulture);
            }
        }
        
        internal static string registration {
            get {
                return ResourceManager.GetString("registration", resourceCulture);
            }
        }
        
        internal static string registrationEmailContent {
            get {
                return ResourceManager.GetString("registrationEmailContent", resourceCulture);
            }
        }
        
        internal static string registryInfoGet {
            get {
                return ResourceManager.GetString("registryInfoGet", resourceCulture);
            }
        }
        
        internal static string registSettingJpeg {
            get {
                return ResourceManager.GetString("registSettingJpeg", resourceCulture);
            }
        }
        
        internal static string RemainingPointWarning {
            get {
                return ResourceManager.GetString("RemainingPointWarning", resourceCulture);
            }
        }
        
        internal static string RemainingPointZoroWarning {
            get {
                return ResourceManager.GetString("RemainingPointZoroWarning", resourceCulture);
            }
        }
        
        internal static string remarks {
            get {
                return ResourceManager.GetString("remarks", resourceCulture);
            }
        }
        
        internal static string rename {
            get {
                return ResourceManager.GetString("rename", resourceCulture);
            }
        }
        
        internal static string rename_Error {
            get {
                return ResourceManager.GetString("rename_Error", resourceCulture);
            }
        }
        
        internal static string renameFolder {
            get {
                return ResourceManager.GetString("renameFolder", resourceCulture);
            }
        }
        
        internal static string replace {
            get {
                return ResourceManager.GetString("replace", resourceCulture);
            }
        }
        
        internal static string replaceAfterReplacement {
            get {
                return ResourceManager.GetString("replaceAfterReplacement", resourceCulture);
            }
        }
        
        internal static string replaceCharacters {
            get {
                return ResourceManager.GetString("replaceCharacters", resourceCulture);
            }
        }
        
        internal static string ReplaceCharIsBlank {
            get {
                return ResourceManager.GetString("ReplaceCharIsBlank", resourceCulture);
            }
        }
        
        internal static string replaceDependentCharacters {
            get {
                return ResourceManager.GetString("replaceDependentCharacters", resourceCulture);
            }
        }
        
        internal static string replaceHalf2FullKatakana {
            get {
                return ResourceManager.GetString("replaceHalf2FullKatakana", resourceCulture);
            }
        }
        
        internal static string report {
            get {
                return ResourceManager.GetString("report", resourceCulture);
            }
        }
        
        internal static string reportForm {
            get {
                return ResourceManager.GetString("reportForm", resourceCulture);
            }
        }
        
        internal static string reportJ {
            get {
                return ResourceManager.GetString("reportJ", resourceCulture);
            }
        }
        
        internal static string ReportLayoutType_StandardForm1 {
            get {
                return ResourceManager.GetString("ReportLayoutType_StandardForm1", resourceCulture);
            }
        }
        
        internal static string ReportLayoutType_StandardForm2 {
            get {
                return ResourceManager.GetString("ReportLayoutType_StandardForm2", resourceCulture);
            }
        }
        
        internal static string ReportLayoutType_StandardForm3 {
            get {
                return ResourceManager.GetString("ReportLayoutType_StandardForm3", resourceCulture);
            }
        }
        
        internal static string ReportLayoutType_StandardForm4 {
            get {
                return ResourceManager.GetString("ReportLayoutType_StandardForm4", resourceCulture);
            }
        }
        
        internal static string reportOutput {
            get {
                return ResourceManager.GetString("reportOutput", resourceCulture);
            }
        }
        
        internal static string reportSetting {
            get {
                return ResourceManager.GetString("reportSetting", resourceCulture);
            }
        }
        
        internal static string reportStorage {
            get {
                return ResourceManager.GetString("reportStorage", resourceCulture);
            }
        }
        
        internal static string required {
            get {
                return ResourceManager.GetString("required", resourceCulture);
            }
        }
        
        internal static string required2 {
            get {
                return ResourceManager.GetString("required2", resourceCulture);
            }
        }
        
        internal static string retryOver {
            get {
                return ResourceManager.GetString("retryOver", resourceCulture);
            }
        }
        
        internal static string returnCode {
            get {
                return ResourceManager.GetString("returnCode", resourceCulture);
            }
        }
        
        internal static string returnValue {
            get {
                return ResourceManager.GetString("returnValue", resourceCulture);
            }
        }
        
        internal static string rightRotation {
            get {
                return ResourceManager.GetString("rightRotation", resourceCulture);
            }
        }
        
        internal static string rotation {
            get {
                return ResourceManager.GetString("rotation", resourceCulture);
            }
        }
        
        internal static string rubber {
            get {
                return ResourceManager.GetString("rubber", resourceCulture);
            }
        }
        
        internal static string save {
            get {
                return ResourceManager.GetString("save", resourceCulture);
            }
        }
        
        internal static string saveAs {
            get {
                return ResourceManager.GetString("saveAs", resourceCulture);
            }
        }
        
        internal static string SaveFileSelected {
            get {
                return ResourceManager.GetString("SaveFileSelected", resourceCulture);
            }
        }
        
        internal static string saveId {
            get {
                return ResourceManager.GetString("saveId", resourceCulture);
            }
        }
        
        internal static string SavePhotoReportError {
            get {
                return ResourceManager.GetString("SavePhotoReportError", resourceCulture);
            }
        }
        
        internal static string search {
            get {
                return ResourceManager.GetString("search", resourceCulture);
            }
        }
        
        internal static string Search_notFound {
            get {
                return ResourceManager.GetString("Search_notFound", resourceCulture);
            }
        }
        
        internal static string searchItem {
            get {
                return ResourceManager.GetString("searchItem", resourceCulture);
            }
        }
        
        internal static string searchResult {
            get {
                return ResourceManager.GetString("searchResult", resourceCulture);
            }
        }
        
        internal static string searchResultClear {
            get {
                return ResourceManager.GetString("searchResultClear", resourceCulture);
            }
        }
        
        internal static string searchResultClose {
            get {
                return ResourceManager.GetString("searchResultClose", resourceCulture);
            }
        }
        
        internal static string searchResultList {
            get {
                return ResourceManager.GetString("searchResultList", resourceCulture);
            }
        }
        
        internal static string searchStart {
            get {
                return ResourceManager.GetString("searchStart", resourceCulture);
            }
        }
        
        internal static string Section {
            get {
                return ResourceManager.GetString("Section", resourceCulture);
            }
        }
        
        internal static string SelectedBalloonNotExists {
            get {
                return ResourceManager.GetString("SelectedBalloonNotExists", resourceCulture);
            }
        }
        
        internal static string SelectedPhotoNotExists {
            get {
                return ResourceManager.GetString("SelectedPhotoNotExists", resourceCulture);
            }
        }
        
        internal static string selectTarget {
            get {
                return ResourceManager.GetString("selectTarget", resourceCulture);
            }
        }
        
        internal static string SendMailNewAddMember {
            get {
                return ResourceManager.GetString("SendMailNewAddMember", resourceCulture);
            }
        }
        
        internal static string serverAdd {
            get {
                return ResourceManager.GetString("serverAdd", resourceCulture);
            }
        }
        
        internal static string serverNoResponse {
            get {
                return ResourceManager.GetString("serverNoResponse", resourceCulture);
            }
        }
        
        internal static string serverNoResponse2 {
            get {
                return ResourceManager.GetString("serverNoResponse2", resourceCulture);
            }
        }
        
        internal static string serverOperation {
            get {
                return ResourceManager.GetString("serverOperation", resourceCulture);
            }
        }
        
        internal static string serverPoweredName {
            get {
                return ResourceManager.GetString("serverPoweredName", resourceCulture);
            }
        }
        
        internal static string serverTimeout {
            get {
                return ResourceManager.GetString("serverTimeout", resourceCulture);
            }
        }
        
        internal static string serverVersion {
            get {
                return ResourceManager.GetString("serverVersion", resourceCulture);
            }
        }
        
        internal static string setting {
            get {
                return ResourceManager.GetString("setting", resourceCulture);
            }
        }
        
        internal static string settingType {
            get {
                return ResourceManager.GetString("settingType", resourceCulture);
            }
        }
        
        internal static string Sheet {
            get {
                return ResourceManager.GetString("Sheet", resourceCulture);
            }
        }
        
        internal static string sheet1 {
            get {
                return ResourceManager.GetString("sheet1", resourceCulture);
            }
        }
        
        internal static string SheetName {
            get {
                return ResourceManager.GetString("SheetName", resourceCulture);
            }
        }
        
        internal static string SheetSelect {
            get {
                return ResourceManager.GetString("SheetSelect", resourceCulture);
            }
        }
        
        internal static string ShotDate {
            get {
                return ResourceManager.GetString("ShotDate", resourceCulture);
            }
        }
        
        internal static string ShotDay {
            get {
                return ResourceManager.GetString("ShotDay", resourceCulture);
            }
        }
        
        internal static string ShowAll {
            get {
                return ResourceManager.GetString("ShowAll", resourceCulture);
            }
        }
        
        internal static string showDetails {
            get {
                return ResourceManager.GetString("showDetails", resourceCulture);
            }
        }
        
        internal static string showNextPage {
            get {
                return ResourceManager.GetString("showNextPage", resourceCulture);
            }
        }
        
        internal static string signIn {
            get {
                return ResourceManager.GetString("signIn", resourceCulture);
            }
        }
        
        internal static string SignIn_Failure {
            get {
                return ResourceManager.GetString("SignIn_Failure", resourceCulture);
            }
        }
        
        internal static string SignIn_Failure_auth {
            get {
                return ResourceManager.GetString("SignIn_Failure_auth", resourceCulture);
            }
        }
        
        internal static string SignIn_Failure_emptyIdPass {
            get {
                return ResourceManager.GetString("SignIn_Failure_emptyIdPass", resourceCulture);
            }
        }
        
        internal static string SigninMSG_901 {
            get {
                return ResourceManager.GetString("SigninMSG_901", resourceCulture);
            }
        }
        
        internal static string SigninMSG_903 {
            get {
                return ResourceManager.GetString("SigninMSG_903", resourceCulture);
            }
        }
        
        internal static string SigninMSG_904 {
            get {
                return ResourceManager.GetString("SigninMSG_904", resourceCulture);
            }
        }
        
        internal static string SigninMSG_905 {
            get {
                return ResourceManager.GetString("SigninMSG_905", resourceCulture);
            }
        }
        
        internal static string SigninMSG_908 {
            get {
                return ResourceManager.GetString("SigninMSG_908", resourceCulture);
            }
        }
        
        internal static string SigninMSG_911 {
            get {
                return ResourceManager.GetString("SigninMSG_911", resourceCulture);
            }
        }
        
        internal static string SigninMSG_961 {
            get {
                return ResourceManager.GetString("SigninMSG_961", resourceCulture);
            }
        }
        
        internal static string SigninMSG_hoka {
            get {
                return ResourceManager.GetString("SigninMSG_hoka", resourceCulture);
            }
        }
        
        internal static string signinUser {
            get {
                return ResourceManager.GetString("signinUser", resourceCulture);
            }
        }
        
        internal static string signOut {
            get {
                return ResourceManager.GetString("signOut", resourceCulture);
            }
        }
        
        internal static string SignOut_Conf {
            get {
                return ResourceManager.GetString("SignOut_Conf", resourceCulture);
            }
        }
        
        internal static string signOutNotDeleteLog {
            get {
                return ResourceManager.GetString("signOutNotDeleteLog", resourceCulture);
            }
        }
        
        internal static string size {
            get {
                return ResourceManager.GetString("size", resourceCulture);
            }
        }
        
        internal static string size2 {
            get {
                return ResourceManager.GetString("size2", resourceCulture);
            }
        }
        
        internal static string small {
            get {
                return ResourceManager.GetString("small", resourceCulture);
            }
        }
        
        internal static string sort {
            get {
                return ResourceManager.GetString("sort", resourceCulture);
            }
        }
        
        internal static string sortJ {
            get {
                return ResourceManager.GetString("sortJ", resourceCulture);
            }
        }
    }
}
