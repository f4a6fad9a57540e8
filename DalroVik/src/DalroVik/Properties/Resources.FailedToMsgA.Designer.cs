namespace DalroVik.Properties {
    /// <summary>
    ///   指定された型の厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    internal partial class Resources {
        
        internal static string FailedCreateReport {
            get {
                return ResourceManager.GetString("FailedCreateReport", resourceCulture);
            }
        }
        
        internal static string file {
            get {
                return ResourceManager.GetString("file", resourceCulture);
            }
        }
        
        internal static string file_tcRegist_registerd_list {
            get {
                return ResourceManager.GetString("file_tcRegist_registerd_list", resourceCulture);
            }
        }
        
        internal static string file_tcRegist_registered_result {
            get {
                return ResourceManager.GetString("file_tcRegist_registered_result", resourceCulture);
            }
        }
        
        internal static string file_tcRegist_registered_result_headerNG {
            get {
                return ResourceManager.GetString("file_tcRegist_registered_result_headerNG", resourceCulture);
            }
        }
        
        internal static string file_tcRegist_registered_result_headerOK {
            get {
                return ResourceManager.GetString("file_tcRegist_registered_result_headerOK", resourceCulture);
            }
        }
        
        internal static string file_tcRegist_resumedata {
            get {
                return ResourceManager.GetString("file_tcRegist_resumedata", resourceCulture);
            }
        }
        
        internal static string file_tcTakeout_resumedata {
            get {
                return ResourceManager.GetString("file_tcTakeout_resumedata", resourceCulture);
            }
        }
        
        internal static string file_tcTakeout_takenout_list {
            get {
                return ResourceManager.GetString("file_tcTakeout_takenout_list", resourceCulture);
            }
        }
        
        internal static string file_tcTakeout_takenout_result {
            get {
                return ResourceManager.GetString("file_tcTakeout_takenout_result", resourceCulture);
            }
        }
        
        internal static string file_tcTakeout_takenout_result_headerNG {
            get {
                return ResourceManager.GetString("file_tcTakeout_takenout_result_headerNG", resourceCulture);
            }
        }
        
        internal static string file_tcTakeout_takenout_result_headerOK {
            get {
                return ResourceManager.GetString("file_tcTakeout_takenout_result_headerOK", resourceCulture);
            }
        }
        
        internal static string fileAdd {
            get {
                return ResourceManager.GetString("fileAdd", resourceCulture);
            }
        }
        
        internal static string fileCopy {
            get {
                return ResourceManager.GetString("fileCopy", resourceCulture);
            }
        }
        
        internal static string fileDelete {
            get {
                return ResourceManager.GetString("fileDelete", resourceCulture);
            }
        }
        
        internal static string fileGetStatus {
            get {
                return ResourceManager.GetString("fileGetStatus", resourceCulture);
            }
        }
        
        internal static string fileMove {
            get {
                return ResourceManager.GetString("fileMove", resourceCulture);
            }
        }
        
        internal static string fileName {
            get {
                return ResourceManager.GetString("fileName", resourceCulture);
            }
        }
        
        internal static string filename_shared {
            get {
                return ResourceManager.GetString("filename_shared", resourceCulture);
            }
        }
        
        internal static string FileNameNotice {
            get {
                return ResourceManager.GetString("FileNameNotice", resourceCulture);
            }
        }
        
        internal static string FileNumNotice {
            get {
                return ResourceManager.GetString("FileNumNotice", resourceCulture);
            }
        }
        
        internal static string fileOpen {
            get {
                return ResourceManager.GetString("fileOpen", resourceCulture);
            }
        }
        
        internal static string fileOverwrite {
            get {
                return ResourceManager.GetString("fileOverwrite", resourceCulture);
            }
        }
        
        internal static string fileRegister {
            get {
                return ResourceManager.GetString("fileRegister", resourceCulture);
            }
        }
        
        internal static string fileRename {
            get {
                return ResourceManager.GetString("fileRename", resourceCulture);
            }
        }
        
        internal static string fileTransfer {
            get {
                return ResourceManager.GetString("fileTransfer", resourceCulture);
            }
        }
        
        internal static string filter {
            get {
                return ResourceManager.GetString("filter", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap filter_32x {
            get {
                object obj = ResourceManager.GetObject("filter_32x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap filter_32x1 {
            get {
                object obj = ResourceManager.GetObject("filter_32x1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string FilterPhotoAlbumFormat {
            get {
                return ResourceManager.GetString("FilterPhotoAlbumFormat", resourceCulture);
            }
        }
        
        internal static string finalPage {
            get {
                return ResourceManager.GetString("finalPage", resourceCulture);
            }
        }
        
        internal static string finalSignin {
            get {
                return ResourceManager.GetString("finalSignin", resourceCulture);
            }
        }
        
        internal static string finish {
            get {
                return ResourceManager.GetString("finish", resourceCulture);
            }
        }
        
        internal static string FinishSavePhotoAlbum {
            get {
                return ResourceManager.GetString("FinishSavePhotoAlbum", resourceCulture);
            }
        }
        
        internal static string FinishSaveReport {
            get {
                return ResourceManager.GetString("FinishSaveReport", resourceCulture);
            }
        }
        
        internal static string firstPage {
            get {
                return ResourceManager.GetString("firstPage", resourceCulture);
            }
        }
        
        internal static string firstPageDisplay {
            get {
                return ResourceManager.GetString("firstPageDisplay", resourceCulture);
            }
        }
        
        internal static string fit {
            get {
                return ResourceManager.GetString("fit", resourceCulture);
            }
        }
        
        internal static string fitDisplayScreen {
            get {
                return ResourceManager.GetString("fitDisplayScreen", resourceCulture);
            }
        }
        
        internal static string fitScreen {
            get {
                return ResourceManager.GetString("fitScreen", resourceCulture);
            }
        }
        
        internal static string fitScreen2 {
            get {
                return ResourceManager.GetString("fitScreen2", resourceCulture);
            }
        }
        
        internal static string folder {
            get {
                return ResourceManager.GetString("folder", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon Folder16 {
            get {
                object obj = ResourceManager.GetObject("Folder16", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Folder16_Plus {
            get {
                object obj = ResourceManager.GetObject("Folder16_Plus", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string folder2 {
            get {
                return ResourceManager.GetString("folder2", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Folder256 {
            get {
                object obj = ResourceManager.GetObject("Folder256", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Folder256_Plus {
            get {
                object obj = ResourceManager.GetObject("Folder256_Plus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string folderDelete {
            get {
                return ResourceManager.GetString("folderDelete", resourceCulture);
            }
        }
        
        internal static string FolderMember {
            get {
                return ResourceManager.GetString("FolderMember", resourceCulture);
            }
        }
        
        internal static string folderName {
            get {
                return ResourceManager.GetString("folderName", resourceCulture);
            }
        }
        
        internal static string folderName2 {
            get {
                return ResourceManager.GetString("folderName2", resourceCulture);
            }
        }
        
        internal static string folderNewCreate {
            get {
                return ResourceManager.GetString("folderNewCreate", resourceCulture);
            }
        }
        
        internal static string folderRename {
            get {
                return ResourceManager.GetString("folderRename", resourceCulture);
            }
        }
        
        internal static string folderUser {
            get {
                return ResourceManager.GetString("folderUser", resourceCulture);
            }
        }
        
        internal static string fontHgSoukaku {
            get {
                return ResourceManager.GetString("fontHgSoukaku", resourceCulture);
            }
        }
        
        internal static string fontMsGothic {
            get {
                return ResourceManager.GetString("fontMsGothic", resourceCulture);
            }
        }
        
        internal static string fontMsMincho {
            get {
                return ResourceManager.GetString("fontMsMincho", resourceCulture);
            }
        }
        
        internal static string fontPath {
            get {
                return ResourceManager.GetString("fontPath", resourceCulture);
            }
        }
        
        internal static string forceRaster {
            get {
                return ResourceManager.GetString("forceRaster", resourceCulture);
            }
        }
        
        internal static string fullKatakana {
            get {
                return ResourceManager.GetString("fullKatakana", resourceCulture);
            }
        }
        
        internal static string garbageCan {
            get {
                return ResourceManager.GetString("garbageCan", resourceCulture);
            }
        }
        
        internal static string garbageCanClear {
            get {
                return ResourceManager.GetString("garbageCanClear", resourceCulture);
            }
        }
        
        internal static string gb {
            get {
                return ResourceManager.GetString("gb", resourceCulture);
            }
        }
        
        internal static string getCountMinus {
            get {
                return ResourceManager.GetString("getCountMinus", resourceCulture);
            }
        }
        
        internal static string getfiles_Error {
            get {
                return ResourceManager.GetString("getfiles_Error", resourceCulture);
            }
        }
        
        internal static string getfolders_Error {
            get {
                return ResourceManager.GetString("getfolders_Error", resourceCulture);
            }
        }
        
        internal static string getPhotoListFailed {
            get {
                return ResourceManager.GetString("getPhotoListFailed", resourceCulture);
            }
        }
        
        internal static string getthumb_Error {
            get {
                return ResourceManager.GetString("getthumb_Error", resourceCulture);
            }
        }
        
        internal static string groupName {
            get {
                return ResourceManager.GetString("groupName", resourceCulture);
            }
        }
        
        internal static string HadProject {
            get {
                return ResourceManager.GetString("HadProject", resourceCulture);
            }
        }
        
        internal static string HasCommonFolder {
            get {
                return ResourceManager.GetString("HasCommonFolder", resourceCulture);
            }
        }
        
        internal static string HasPrivateFolder {
            get {
                return ResourceManager.GetString("HasPrivateFolder", resourceCulture);
            }
        }
        
        internal static string help {
            get {
                return ResourceManager.GetString("help", resourceCulture);
            }
        }
        
        internal static string Hidden {
            get {
                return ResourceManager.GetString("Hidden", resourceCulture);
            }
        }
        
        internal static string highCompression {
            get {
                return ResourceManager.GetString("highCompression", resourceCulture);
            }
        }
        
        internal static string highQuality {
            get {
                return ResourceManager.GetString("highQuality", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap horizontal8Up {
            get {
                object obj = ResourceManager.GetObject("horizontal8Up", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string icon {
            get {
                return ResourceManager.GetString("icon", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap icon_black {
            get {
                object obj = ResourceManager.GetObject("icon_black", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_blue {
            get {
                object obj = ResourceManager.GetObject("icon_blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_Camera_16x {
            get {
                object obj = ResourceManager.GetObject("icon_Camera_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_Camera_32xLG {
            get {
                object obj = ResourceManager.GetObject("icon_Camera_32xLG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_check {
            get {
                object obj = ResourceManager.GetObject("icon_check", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_color {
            get {
                object obj = ResourceManager.GetObject("icon_color", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_colormoji {
            get {
                object obj = ResourceManager.GetObject("icon_colormoji", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_colorsize_thickness1 {
            get {
                object obj = ResourceManager.GetObject("icon_colorsize_thickness1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_colorsize_thickness10 {
            get {
                object obj = ResourceManager.GetObject("icon_colorsize_thickness10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_colorsize_thickness12 {
            get {
                object obj = ResourceManager.GetObject("icon_colorsize_thickness12", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_colorsize_thickness14 {
            get {
                object obj = ResourceManager.GetObject("icon_colorsize_thickness14", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_colorsize_thickness16 {
            get {
                object obj = ResourceManager.GetObject("icon_colorsize_thickness16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_colorsize_thickness3 {
            get {
                object obj = ResourceManager.GetObject("icon_colorsize_thickness3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_colorsize_thickness5 {
            get {
                object obj = ResourceManager.GetObject("icon_colorsize_thickness5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_colorsize_thickness8 {
            get {
                object obj = ResourceManager.GetObject("icon_colorsize_thickness8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_cyan {
            get {
                object obj = ResourceManager.GetObject("icon_cyan", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_dustbox {
            get {
                object obj = ResourceManager.GetObject("icon_dustbox", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_dustbox16 {
            get {
                object obj = ResourceManager.GetObject("icon_dustbox16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_edit_end {
            get {
                object obj = ResourceManager.GetObject("icon_edit_end", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_green {
            get {
                object obj = ResourceManager.GetObject("icon_green", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_memo {
            get {
                object obj = ResourceManager.GetObject("icon_memo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_memo_line {
            get {
                object obj = ResourceManager.GetObject("icon_memo_line", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_memo_line_arrow {
            get {
                object obj = ResourceManager.GetObject("icon_memo_line_arrow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_memo_line_line {
            get {
                object obj = ResourceManager.GetObject("icon_memo_line_line", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_memo_moji_balloon {
            get {
                object obj = ResourceManager.GetObject("icon_memo_moji_balloon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_memo_shape {
            get {
                object obj = ResourceManager.GetObject("icon_memo_shape", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_memo_shape_square {
            get {
                object obj = ResourceManager.GetObject("icon_memo_shape_square", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_moji {
            get {
                object obj = ResourceManager.GetObject("icon_moji", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_moji10_0_67 {
            get {
                object obj = ResourceManager.GetObject("icon_moji10_0_67", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_moji12_0_67 {
            get {
                object obj = ResourceManager.GetObject("icon_moji12_0_67", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_moji14_0_67 {
            get {
                object obj = ResourceManager.GetObject("icon_moji14_0_67", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_moji16_0_67 {
            get {
                object obj = ResourceManager.GetObject("icon_moji16_0_67", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_moji20_0_67 {
            get {
                object obj = ResourceManager.GetObject("icon_moji20_0_67", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_moji26_0_67 {
            get {
                object obj = ResourceManager.GetObject("icon_moji26_0_67", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_moji34_0_67 {
            get {
                object obj = ResourceManager.GetObject("icon_moji34_0_67", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_moji8_0_67 {
            get {
                object obj = ResourceManager.GetObject("icon_moji8_0_67", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_mojimenu {
            get {
                object obj = ResourceManager.GetObject("icon_mojimenu", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_mojisize {
            get {
                object obj = ResourceManager.GetObject("icon_mojisize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_mojixxx {
            get {
                object obj = ResourceManager.GetObject("icon_mojixxx", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_pin_empty {
            get {
                object obj = ResourceManager.GetObject("icon_pin_empty", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_pin_empty_t {
            get {
                object obj = ResourceManager.GetObject("icon_pin_empty_t", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_pin_empty_t_0 {
            get {
                object obj = ResourceManager.GetObject("icon_pin_empty_t_0", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_pin_empty_t_135 {
            get {
                object obj = ResourceManager.GetObject("icon_pin_empty_t_135", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_pin_empty_t_180 {
            get {
                object obj = ResourceManager.GetObject("icon_pin_empty_t_180", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_pin_empty_t_315 {
            get {
                object obj = ResourceManager.GetObject("icon_pin_empty_t_315", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_pin_empty_t_45 {
            get {
                object obj = ResourceManager.GetObject("icon_pin_empty_t_45", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_pin_empty_t_90 {
            get {
                object obj = ResourceManager.GetObject("icon_pin_empty_t_90", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_pin_empty_t_m135 {
            get {
                object obj = ResourceManager.GetObject("icon_pin_empty_t_m135", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_pin_empty_t_m45 {
            get {
                object obj = ResourceManager.GetObject("icon_pin_empty_t_m45", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_pin_empty_t_m90 {
            get {
                object obj = ResourceManager.GetObject("icon_pin_empty_t_m90", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_purple {
            get {
                object obj = ResourceManager.GetObject("icon_purple", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_red {
            get {
                object obj = ResourceManager.GetObject("icon_red", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_select {
            get {
                object obj = ResourceManager.GetObject("icon_select", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_skyblue {
            get {
                object obj = ResourceManager.GetObject("icon_skyblue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_thickness {
            get {
                object obj = ResourceManager.GetObject("icon_thickness", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_update {
            get {
                object obj = ResourceManager.GetObject("icon_update", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_white {
            get {
                object obj = ResourceManager.GetObject("icon_white", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap icon_yellow {
            get {
                object obj = ResourceManager.GetObject("icon_yellow", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string identificationNumber {
            get {
                return ResourceManager.GetString("identificationNumber", resourceCulture);
            }
        }
        
        internal static string identificationNumber2 {
            get {
                return ResourceManager.GetString("identificationNumber2", resourceCulture);
            }
        }
        
        internal static string identificationNumberClear {
            get {
                return ResourceManager.GetString("identificationNumberClear", resourceCulture);
            }
        }
        
        internal static string idNum {
            get {
                return ResourceManager.GetString("idNum", resourceCulture);
            }
        }
        
        internal static string imageEnlarge {
            get {
                return ResourceManager.GetString("imageEnlarge", resourceCulture);
            }
        }
        
        internal static string imagePrint {
            get {
                return ResourceManager.GetString("imagePrint", resourceCulture);
            }
        }
        
        internal static string imageReduction {
            get {
                return ResourceManager.GetString("imageReduction", resourceCulture);
            }
        }
        
        internal static string importFailedSheet {
            get {
                return ResourceManager.GetString("importFailedSheet", resourceCulture);
            }
        }
        
        internal static string importUserListCsv {
            get {
                return ResourceManager.GetString("importUserListCsv", resourceCulture);
            }
        }
        
        internal static string info_PhotoAlbumUserDefineExpired {
            get {
                return ResourceManager.GetString("info_PhotoAlbumUserDefineExpired", resourceCulture);
            }
        }
        
        internal static string InputFolder {
            get {
                return ResourceManager.GetString("InputFolder", resourceCulture);
            }
        }
        
        internal static string inspectionResults {
            get {
                return ResourceManager.GetString("inspectionResults", resourceCulture);
            }
        }
        
        internal static string internalError {
            get {
                return ResourceManager.GetString("internalError", resourceCulture);
            }
        }
        
        internal static string InUpdatingPasswordIsBlank {
            get {
                return ResourceManager.GetString("InUpdatingPasswordIsBlank", resourceCulture);
            }
        }
        
        internal static string IsNotReceived {
            get {
                return ResourceManager.GetString("IsNotReceived", resourceCulture);
            }
        }
        
        internal static string IsReceived {
            get {
                return ResourceManager.GetString("IsReceived", resourceCulture);
            }
        }
        
        internal static string item {
            get {
                return ResourceManager.GetString("item", resourceCulture);
            }
        }
        
        internal static string JpegToPdfError {
            get {
                return ResourceManager.GetString("JpegToPdfError", resourceCulture);
            }
        }
        
        internal static string jw2PdfResetDefaultSetting {
            get {
                return ResourceManager.GetString("jw2PdfResetDefaultSetting", resourceCulture);
            }
        }
        
        internal static string JwInfoExeDoseNotExists {
            get {
                return ResourceManager.GetString("JwInfoExeDoseNotExists", resourceCulture);
            }
        }
        
        internal static string JwToPdfSettingFileDefaultNotFound {
            get {
                return ResourceManager.GetString("JwToPdfSettingFileDefaultNotFound", resourceCulture);
            }
        }
        
        internal static string Kana {
            get {
                return ResourceManager.GetString("Kana", resourceCulture);
            }
        }
        
        internal static string kanas {
            get {
                return ResourceManager.GetString("kanas", resourceCulture);
            }
        }
        
        internal static string kobetuFolder {
            get {
                return ResourceManager.GetString("kobetuFolder", resourceCulture);
            }
        }
        
        internal static string kobetuGroup {
            get {
                return ResourceManager.GetString("kobetuGroup", resourceCulture);
            }
        }
        
        internal static string lastPage {
            get {
                return ResourceManager.GetString("lastPage", resourceCulture);
            }
        }
        
        internal static string lastRevisionDate {
            get {
                return ResourceManager.GetString("lastRevisionDate", resourceCulture);
            }
        }
        
        internal static string lastSigninDateTime {
            get {
                return ResourceManager.GetString("lastSigninDateTime", resourceCulture);
            }
        }
        
        internal static string lastSigninDateTimeCheck {
            get {
                return ResourceManager.GetString("lastSigninDateTimeCheck", resourceCulture);
            }
        }
        
        internal static string LastSignTime {
            get {
                return ResourceManager.GetString("LastSignTime", resourceCulture);
            }
        }
        
        internal static string leadPage {
            get {
                return ResourceManager.GetString("leadPage", resourceCulture);
            }
        }
        
        internal static string leftRotation {
            get {
                return ResourceManager.GetString("leftRotation", resourceCulture);
            }
        }
        
        internal static string limitCapacity {
            get {
                return ResourceManager.GetString("limitCapacity", resourceCulture);
            }
        }
        
        internal static string limitCapacityMb {
            get {
                return ResourceManager.GetString("limitCapacityMb", resourceCulture);
            }
        }
        
        internal static string limitId {
            get {
                return ResourceManager.GetString("limitId", resourceCulture);
            }
        }
        
        internal static string limitIdNum {
            get {
                return ResourceManager.GetString("limitIdNum", resourceCulture);
            }
        }
        
        internal static string LimitUploadSize {
            get {
                return ResourceManager.GetString("LimitUploadSize", resourceCulture);
            }
        }
        
        internal static string LimitUploadSize250MB {
            get {
                return ResourceManager.GetString("LimitUploadSize250MB", resourceCulture);
            }
        }
        
        internal static string LimitUploadSize450MB {
            get {
                return ResourceManager.GetString("LimitUploadSize450MB", resourceCulture);
            }
        }
        
        internal static string list {
            get {
                return ResourceManager.GetString("list", resourceCulture);
            }
        }
        
        internal static string location {
            get {
                return ResourceManager.GetString("location", resourceCulture);
            }
        }
        
        internal static string logDelete {
            get {
                return ResourceManager.GetString("logDelete", resourceCulture);
            }
        }
        
        internal static string logFolderNothing {
            get {
                return ResourceManager.GetString("logFolderNothing", resourceCulture);
            }
        }
        
        internal static string logSaveTarget {
            get {
                return ResourceManager.GetString("logSaveTarget", resourceCulture);
            }
        }
        
        internal static string mag_authCheck {
            get {
                return ResourceManager.GetString("mag_authCheck", resourceCulture);
            }
        }
        
        internal static string mag_authChecks {
            get {
                return ResourceManager.GetString("mag_authChecks", resourceCulture);
            }
        }
        
        internal static string mag_authEmpty {
            get {
                return ResourceManager.GetString("mag_authEmpty", resourceCulture);
            }
        }
        
        internal static string mag_authEmptys {
            get {
                return ResourceManager.GetString("mag_authEmptys", resourceCulture);
            }
        }
        
        internal static string mailSetting {
            get {
                return ResourceManager.GetString("mailSetting", resourceCulture);
            }
        }
        
        internal static string makeCorrections {
            get {
                return ResourceManager.GetString("makeCorrections", resourceCulture);
            }
        }
        
        internal static string MakeDownload {
            get {
                return ResourceManager.GetString("MakeDownload", resourceCulture);
            }
        }
        
        internal static string MakeThum_error {
            get {
                return ResourceManager.GetString("MakeThum_error", resourceCulture);
            }
        }
        
        internal static string MakeThum_error_NotMake {
            get {
                return ResourceManager.GetString("MakeThum_error_NotMake", resourceCulture);
            }
        }
        
        internal static string MakeThum_OK {
            get {
                return ResourceManager.GetString("MakeThum_OK", resourceCulture);
            }
        }
        
        internal static string managementTool {
            get {
                return ResourceManager.GetString("managementTool", resourceCulture);
            }
        }
        
        internal static string ManageProject {
            get {
                return ResourceManager.GetString("ManageProject", resourceCulture);
            }
        }
        
        internal static string manual {
            get {
                return ResourceManager.GetString("manual", resourceCulture);
            }
        }
        
        internal static string max {
            get {
                return ResourceManager.GetString("max", resourceCulture);
            }
        }
        
        internal static string mb {
            get {
                return ResourceManager.GetString("mb", resourceCulture);
            }
        }
        
        internal static string MemberCount {
            get {
                return ResourceManager.GetString("MemberCount", resourceCulture);
            }
        }
        
        internal static string memo {
            get {
                return ResourceManager.GetString("memo", resourceCulture);
            }
        }
        
        internal static string menu_tcRegist {
            get {
                return ResourceManager.GetString("menu_tcRegist", resourceCulture);
            }
        }
        
        internal static string menu_tcTakeout {
            get {
                return ResourceManager.GetString("menu_tcTakeout", resourceCulture);
            }
        }
        
        internal static string MesProjectNameDuplicate {
            get {
                return ResourceManager.GetString("MesProjectNameDuplicate", resourceCulture);
            }
        }
        
        internal static string MesProjectNameNotInput {
            get {
                return ResourceManager.GetString("MesProjectNameNotInput", resourceCulture);
            }
        }
        
        internal static string MesRegistProjectError {
            get {
                return ResourceManager.GetString("MesRegistProjectError", resourceCulture);
            }
        }
        
        internal static string middleDot {
            get {
                return ResourceManager.GetString("middleDot", resourceCulture);
            }
        }
        
        internal static string mobile {
            get {
                return ResourceManager.GetString("mobile", resourceCulture);
            }
        }
        
        internal static string msg_8byteMore {
            get {
                return ResourceManager.GetString("msg_8byteMore", resourceCulture);
            }
        }
        
        internal static string msg_AccessInfo {
            get {
                return ResourceManager.GetString("msg_AccessInfo", resourceCulture);
            }
        }
        
        internal static string msg_AddCover {
            get {
                return ResourceManager.GetString("msg_AddCover", resourceCulture);
            }
        }
        
        internal static string msg_addGroup_err {
            get {
                return ResourceManager.GetString("msg_addGroup_err", resourceCulture);
            }
        }
        
        internal static string msg_AddLayoutType {
            get {
                return ResourceManager.GetString("msg_AddLayoutType", resourceCulture);
            }
        }
        
        internal static string msg_addUser_err {
            get {
                return ResourceManager.GetString("msg_addUser_err", resourceCulture);
            }
        }
        
        internal static string msg_addUsers_err {
            get {
                return ResourceManager.GetString("msg_addUsers_err", resourceCulture);
            }
        }
        
        internal static string msg_Adminuser_deleteUser {
            get {
                return ResourceManager.GetString("msg_Adminuser_deleteUser", resourceCulture);
            }
        }
    }
}
