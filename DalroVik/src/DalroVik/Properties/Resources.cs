/*
 * Exposes localized text as read-only static string properties of the internal partial Resources
 * class, one property per resource key. Each getter passes a literal key and the class's
 * resourceCulture member to ResourceManager.GetString and returns the result directly. Nothing is
 * cached, so every read is a fresh lookup. Callers read a property such as Resources.msg_cancel
 * instead of repeating the key text, which keeps each key spelled in one place. The getters share
 * only ResourceManager and resourceCulture, need no order of calls among themselves, and are
 * listed alphabetically by key with case ignored.
 */
namespace DalroVik.Properties {
    internal partial class Resources {

        /// <summary>
        /// Every member below follows this pattern: a get accessor with no setter and no backing
        /// field. Since nothing is stored, each read calls GetString again. A change to
        /// resourceCulture therefore shows on the next read of any property, while strings a caller
        /// already holds stay as they were.
        /// </summary>
        internal static string msg_AlreadyDeleted {
            get {
                // The key is a string literal, not derived from the property name, so renaming the
                // property leaves the lookup untouched. Editing the literal instead needs a
                // resource entry spelled exactly the same, or GetString finds no match. For
                // example, changing "msg_AlreadyDeleted" to "msg_alreadyDeleted" here alone
                // detaches it from the existing entry.
                return ResourceManager.GetString("msg_AlreadyDeleted", resourceCulture);
            }
        }

        internal static string msg_AlreadyRestored {
            get {
                // If the underlying object is a System.Resources.ResourceManager, a null
                // resourceCulture makes GetString use the current thread's UI culture. A key
                // missing from that culture is sought in parent cultures and then the neutral
                // resources, and null comes back only when no resource set holds it. Callers that
                // concatenate or format the result should allow for that null.
                return ResourceManager.GetString("msg_AlreadyRestored", resourceCulture);
            }
        }

        /// <summary>
        /// msg_AlreadyDeleted, msg_AlreadyRestored and this property share the msg_Already prefix
        /// but are three unrelated entries. Each getter looks up only its own key, so rewording one
        /// message never alters the others.
        /// </summary>
        internal static string msg_AlreadyUsedId {
            get {
                return ResourceManager.GetString("msg_AlreadyUsedId", resourceCulture);
            }
        }

        /// <summary>
        /// msg_Authentication and the five keys after it add the suffixes _button, _code,
        /// _expiryWarning, _link and _ng. The suffix is simply part of one flat key string handed
        /// to GetString. It triggers no nested or grouped lookup, and removing the base entry would
        /// leave the five suffixed ones unaffected.
        /// </summary>
        internal static string msg_Authentication {
            get {
                return ResourceManager.GetString("msg_Authentication", resourceCulture);
            }
        }

        internal static string msg_Authentication_button {
            get {
                return ResourceManager.GetString("msg_Authentication_button", resourceCulture);
            }
        }

        internal static string msg_Authentication_code {
            get {
                return ResourceManager.GetString("msg_Authentication_code", resourceCulture);
            }
        }

        /// <summary>
        /// Like its siblings, this getter takes no arguments and does no formatting, so any value
        /// the text refers to has to be inserted by the caller after the read.
        /// </summary>
        internal static string msg_Authentication_expiryWarning {
            get {
                return ResourceManager.GetString("msg_Authentication_expiryWarning", resourceCulture);
            }
        }

        internal static string msg_Authentication_link {
            get {
                return ResourceManager.GetString("msg_Authentication_link", resourceCulture);
            }
        }

        internal static string msg_Authentication_ng {
            get {
                return ResourceManager.GetString("msg_Authentication_ng", resourceCulture);
            }
        }

        internal static string msg_AvailableFolderUserAdd {
            get {
                return ResourceManager.GetString("msg_AvailableFolderUserAdd", resourceCulture);
            }
        }

        /// <summary>
        /// Casing after the msg_ prefix varies, as with msg_batchExport beside msg_BeginTakeOut. C#
        /// identifiers are case-sensitive, so callers must write Resources.msg_batchExport exactly;
        /// Resources.msg_BatchExport would not compile.
        /// </summary>
        internal static string msg_batchExport {
            get {
                return ResourceManager.GetString("msg_batchExport", resourceCulture);
            }
        }

        internal static string msg_BeginTakeOut {
            get {
                return ResourceManager.GetString("msg_BeginTakeOut", resourceCulture);
            }
        }

        /// <summary>
        /// msg_BooksAdditionMargeFailed and msg_BooksCopyFailed precede msg_BothCheckTs6Ts1
        /// because, comparing letter by letter with case ignored, the 'k' in Books comes before the
        /// 't' in Both.
        /// </summary>
        internal static string msg_BooksAdditionMargeFailed {
            get {
                return ResourceManager.GetString("msg_BooksAdditionMargeFailed", resourceCulture);
            }
        }

        internal static string msg_BooksCopyFailed {
            get {
                return ResourceManager.GetString("msg_BooksCopyFailed", resourceCulture);
            }
        }

        /// <summary>
        /// This key and the msg_CanotCheckTs keys below differ only in trailing token groups such
        /// as Ts0p, Ts0 and Ts6. Because the whole literal is matched, swapping even one character
        /// selects a different entry, as Ts0Ts6 does in place of Ts0pTs6.
        /// </summary>
        internal static string msg_BothCheckTs6Ts1 {
            get {
                return ResourceManager.GetString("msg_BothCheckTs6Ts1", resourceCulture);
            }
        }

        internal static string msg_CadReferenceFileNotFound {
            get {
                return ResourceManager.GetString("msg_CadReferenceFileNotFound", resourceCulture);
            }
        }

        /// <summary>
        /// msg_cancel comes after msg_CadReferenceFileNotFound only because case is ignored when
        /// ordering: "cad" precedes "can". Under ordinal comparison its lowercase c would place it
        /// after every uppercase-initial key. New members should follow the same case-ignoring
        /// order so the list stays easy to search.
        /// </summary>
        internal static string msg_cancel {
            get {
                return ResourceManager.GetString("msg_cancel", resourceCulture);
            }
        }

        internal static string msg_CanotAdd {
            get {
                return ResourceManager.GetString("msg_CanotAdd", resourceCulture);
            }
        }

        /// <summary>
        /// The three msg_CanotCheckTs0 keys run Ts0pTs6, Ts0Ts0p, Ts0Ts6. After the shared
        /// msg_CanotCheckTs0, 'p' precedes 'T' with case ignored. Between the last two, the first
        /// differing character is '0' against '6', so Ts0Ts0p comes first.
        /// </summary>
        internal static string msg_CanotCheckTs0pTs6 {
            get {
                return ResourceManager.GetString("msg_CanotCheckTs0pTs6", resourceCulture);
            }
        }

        internal static string msg_CanotCheckTs0Ts0p {
            get {
                return ResourceManager.GetString("msg_CanotCheckTs0Ts0p", resourceCulture);
            }
        }

        internal static string msg_CanotCheckTs0Ts6 {
            get {
                return ResourceManager.GetString("msg_CanotCheckTs0Ts6", resourceCulture);
            }
        }

        internal static string msg_CanotCheckTs2p {
            get {
                return ResourceManager.GetString("msg_CanotCheckTs2p", resourceCulture);
            }
        }

        internal static string msg_CanotCheckTs2Ts2p {
            get {
                return ResourceManager.GetString("msg_CanotCheckTs2Ts2p", resourceCulture);
            }
        }

        /// <summary>
        /// The Contract and Id variants are separate keys that differ only in their last word.
        /// Nothing in this class maps a condition to a key, so the caller picks whichever property
        /// matches its case.
        /// </summary>
        internal static string msg_CanotCreateUserUpperLimitContract {
            get {
                return ResourceManager.GetString("msg_CanotCreateUserUpperLimitContract", resourceCulture);
            }
        }

        internal static string msg_CanotCreateUserUpperLimitId {
            get {
                return ResourceManager.GetString("msg_CanotCreateUserUpperLimitId", resourceCulture);
            }
        }

        internal static string msg_CanotDeleteManager {
            get {
                return ResourceManager.GetString("msg_CanotDeleteManager", resourceCulture);
            }
        }

        internal static string msg_CanotFileSave {
            get {
                return ResourceManager.GetString("msg_CanotFileSave", resourceCulture);
            }
        }

        internal static string msg_CanotHalfKatakana {
            get {
                return ResourceManager.GetString("msg_CanotHalfKatakana", resourceCulture);
            }
        }

        internal static string msg_CanotOpenTemplate {
            get {
                return ResourceManager.GetString("msg_CanotOpenTemplate", resourceCulture);
            }
        }

        /// <summary>
        /// msg_canotOperation is the only key in the Canot run with a lowercase c. It still sorts
        /// after msg_CanotOpenTemplate, since "open" precedes "oper" with case ignored.
        /// </summary>
        internal static string msg_canotOperation {
            get {
                return ResourceManager.GetString("msg_canotOperation", resourceCulture);
            }
        }

        internal static string msg_CanotReadXml {
            get {
                return ResourceManager.GetString("msg_CanotReadXml", resourceCulture);
            }
        }

        internal static string msg_CanotSaveTemplate {
            get {
                return ResourceManager.GetString("msg_CanotSaveTemplate", resourceCulture);
            }
        }

        /// <summary>
        /// The CanotUse getters (Characters, FullSpace, HalfSpace, Hyphen, Period) each return one
        /// fixed message and inspect no input. Deciding which message applies must happen in the
        /// caller, before the property is read.
        /// </summary>
        internal static string msg_CanotUseCharacters {
            get {
                return ResourceManager.GetString("msg_CanotUseCharacters", resourceCulture);
            }
        }

        internal static string msg_CanotUseFullSpace {
            get {
                return ResourceManager.GetString("msg_CanotUseFullSpace", resourceCulture);
            }
        }

        internal static string msg_CanotUseHalfSpace {
            get {
                return ResourceManager.GetString("msg_CanotUseHalfSpace", resourceCulture);
            }
        }

        internal static string msg_CanotUseHyphen {
            get {
                return ResourceManager.GetString("msg_CanotUseHyphen", resourceCulture);
            }
        }

        internal static string msg_CanotUsePeriod {
            get {
                return ResourceManager.GetString("msg_CanotUsePeriod", resourceCulture);
            }
        }

        /// <summary>
        /// msg_CanotUserNetwork sorts after msg_CanotUsePeriod because "user" follows "usep" at its
        /// fourth letter, where 'r' comes after 'p'. It is a key of its own, not a member of the
        /// CanotUse run.
        /// </summary>
        internal static string msg_CanotUserNetwork {
            get {
                return ResourceManager.GetString("msg_CanotUserNetwork", resourceCulture);
            }
        }

        internal static string msg_ChangeDisplayMethod {
            get {
                return ResourceManager.GetString("msg_ChangeDisplayMethod", resourceCulture);
            }
        }

        internal static string msg_CheckSavePhoto {
            get {
                return ResourceManager.GetString("msg_CheckSavePhoto", resourceCulture);
            }
        }

        internal static string msg_ClearLog {
            get {
                return ResourceManager.GetString("msg_ClearLog", resourceCulture);
            }
        }

        /// <summary>
        /// The four msg_close_ keys end in _cancel, _passchange, _register and _registerStop.
        /// msg_close_registerStop follows msg_close_register because a string that is a prefix of
        /// another sorts first.
        /// </summary>
        internal static string msg_close_cancel {
            get {
                return ResourceManager.GetString("msg_close_cancel", resourceCulture);
            }
        }

        internal static string msg_close_passchange {
            get {
                return ResourceManager.GetString("msg_close_passchange", resourceCulture);
            }
        }

        internal static string msg_close_register {
            get {
                return ResourceManager.GetString("msg_close_register", resourceCulture);
            }
        }

        internal static string msg_close_registerStop {
            get {
                return ResourceManager.GetString("msg_close_registerStop", resourceCulture);
            }
        }

        /// <summary>
        /// msg_Color and the eight msg_Color_ keys after it (Black, Blue, Green, Purple, Red,
        /// SkyBlue, White, Yellow) are all fetched by fixed literals. No getter builds a key from a
        /// color value, so code turning a color into a label must choose the property itself.
        /// </summary>
        internal static string msg_Color {
            get {
                return ResourceManager.GetString("msg_Color", resourceCulture);
            }
        }

        internal static string msg_Color_Black {
            get {
                return ResourceManager.GetString("msg_Color_Black", resourceCulture);
            }
        }

        internal static string msg_Color_Blue {
            get {
                return ResourceManager.GetString("msg_Color_Blue", resourceCulture);
            }
        }

        internal static string msg_Color_Green {
            get {
                return ResourceManager.GetString("msg_Color_Green", resourceCulture);
            }
        }

        internal static string msg_Color_Purple {
            get {
                return ResourceManager.GetString("msg_Color_Purple", resourceCulture);
            }
        }

        internal static string msg_Color_Red {
            get {
                return ResourceManager.GetString("msg_Color_Red", resourceCulture);
            }
        }

        internal static string msg_Color_SkyBlue {
            get {
                return ResourceManager.GetString("msg_Color_SkyBlue", resourceCulture);
            }
        }

        internal static string msg_Color_White {
            get {
                return ResourceManager.GetString("msg_Color_White", resourceCulture);
            }
        }

        internal static string msg_Color_Yellow {
            get {
                return ResourceManager.GetString("msg_Color_Yellow", resourceCulture);
            }
        }

        /// <summary>
        /// msg_ColorSize_Other and msg_ContextMenu_ColorSize_Other are distinct keys, so rewording
        /// the entry behind one leaves the other unchanged. This one sorts after msg_Color_Yellow
        /// because, with case ignored, '_' precedes 's'.
        /// </summary>
        internal static string msg_ColorSize_Other {
            get {
                return ResourceManager.GetString("msg_ColorSize_Other", resourceCulture);
            }
        }

        internal static string msg_Comment {
            get {
                return ResourceManager.GetString("msg_Comment", resourceCulture);
            }
        }

        internal static string msg_CommunicationError {
            get {
                return ResourceManager.GetString("msg_CommunicationError", resourceCulture);
            }
        }

        /// <summary>
        /// msg_completed is lowercase after the prefix, unlike its neighbors, and must be
        /// referenced with exactly that casing.
        /// </summary>
        internal static string msg_completed {
            get {
                return ResourceManager.GetString("msg_completed", resourceCulture);
            }
        }

        /// <summary>
        /// Keys from here to msg_ConfVirsuScan start with msg_Conf, but their casing and
        /// underscores vary, as in msg_Conf_clearSecureId, msg_conf_signout and
        /// msg_ConfChagePassword. Each literal is passed as written, so these spellings cannot be
        /// made uniform here without renaming the resource entries to match.
        /// </summary>
        internal static string msg_Conf_clearSecureId {
            get {
                return ResourceManager.GetString("msg_Conf_clearSecureId", resourceCulture);
            }
        }

        internal static string msg_conf_signout {
            get {
                return ResourceManager.GetString("msg_conf_signout", resourceCulture);
            }
        }

        internal static string msg_ConfChagePassword {
            get {
                return ResourceManager.GetString("msg_ConfChagePassword", resourceCulture);
            }
        }

        internal static string msg_ConfCleanUpTrash {
            get {
                return ResourceManager.GetString("msg_ConfCleanUpTrash", resourceCulture);
            }
        }

        internal static string msg_ConfCreatePhotoAlbum {
            get {
                return ResourceManager.GetString("msg_ConfCreatePhotoAlbum", resourceCulture);
            }
        }

        internal static string msg_ConfDeleteCover {
            get {
                return ResourceManager.GetString("msg_ConfDeleteCover", resourceCulture);
            }
        }

        internal static string msg_ConfDeleteCoverReport {
            get {
                return ResourceManager.GetString("msg_ConfDeleteCoverReport", resourceCulture);
            }
        }

        /// <summary>
        /// ConfDeleteFormat, ConfDeleteFormatBook and ConfDeleteFormatReport are three entries, not
        /// one entry with options. The shorter key sorts first because it is a prefix of the other
        /// two.
        /// </summary>
        internal static string msg_ConfDeleteFormat {
            get {
                return ResourceManager.GetString("msg_ConfDeleteFormat", resourceCulture);
            }
        }

        internal static string msg_ConfDeleteFormatBook {
            get {
                return ResourceManager.GetString("msg_ConfDeleteFormatBook", resourceCulture);
            }
        }

        internal static string msg_ConfDeleteFormatReport {
            get {
                return ResourceManager.GetString("msg_ConfDeleteFormatReport", resourceCulture);
            }
        }

        internal static string msg_ConfDeleteFromTrash {
            get {
                return ResourceManager.GetString("msg_ConfDeleteFromTrash", resourceCulture);
            }
        }

        internal static string msg_ConfDeletePhotoAlbum {
            get {
                return ResourceManager.GetString("msg_ConfDeletePhotoAlbum", resourceCulture);
            }
        }

        internal static string msg_ConfDeleteReport {
            get {
                return ResourceManager.GetString("msg_ConfDeleteReport", resourceCulture);
            }
        }

        internal static string msg_ConfDeleteSelectedExt {
            get {
                return ResourceManager.GetString("msg_ConfDeleteSelectedExt", resourceCulture);
            }
        }

        internal static string msg_ConfDuplicateKeyword {
            get {
                return ResourceManager.GetString("msg_ConfDuplicateKeyword", resourceCulture);
            }
        }

        internal static string msg_ConfNoneFileProjectManage {
            get {
                return ResourceManager.GetString("msg_ConfNoneFileProjectManage", resourceCulture);
            }
        }

        internal static string msg_ConfNoneFileUserManage {
            get {
                return ResourceManager.GetString("msg_ConfNoneFileUserManage", resourceCulture);
            }
        }

        internal static string msg_ConfNotUseDeliveryFolderAll {
            get {
                return ResourceManager.GetString("msg_ConfNotUseDeliveryFolderAll", resourceCulture);
            }
        }

        internal static string msg_ConfNotUseDeliveryFolderProject {
            get {
                return ResourceManager.GetString("msg_ConfNotUseDeliveryFolderProject", resourceCulture);
            }
        }

        /// <summary>
        /// The four ConfPhotoAlbumAdd keys pair a base form with a Report form for both Cover and
        /// Format. Each of the four is fetched independently, so a caller that wants the Report
        /// text must read the Report property explicitly.
        /// </summary>
        internal static string msg_ConfPhotoAlbumAddCover {
            get {
                return ResourceManager.GetString("msg_ConfPhotoAlbumAddCover", resourceCulture);
            }
        }

        internal static string msg_ConfPhotoAlbumAddCoverReport {
            get {
                return ResourceManager.GetString("msg_ConfPhotoAlbumAddCoverReport", resourceCulture);
            }
        }

        internal static string msg_ConfPhotoAlbumAddFormat {
            get {
                return ResourceManager.GetString("msg_ConfPhotoAlbumAddFormat", resourceCulture);
            }
        }

        internal static string msg_ConfPhotoAlbumAddFormatReport {
            get {
                return ResourceManager.GetString("msg_ConfPhotoAlbumAddFormatReport", resourceCulture);
            }
        }

        internal static string msg_ConfPhotoAlbumRestore {
            get {
                return ResourceManager.GetString("msg_ConfPhotoAlbumRestore", resourceCulture);
            }
        }

        internal static string msg_ConfPhotoTamperingDetection {
            get {
                return ResourceManager.GetString("msg_ConfPhotoTamperingDetection", resourceCulture);
            }
        }

        internal static string msg_ConfPrint {
            get {
                return ResourceManager.GetString("msg_ConfPrint", resourceCulture);
            }
        }

        internal static string msg_ConfProjectParticipationMailTrans {
            get {
                return ResourceManager.GetString("msg_ConfProjectParticipationMailTrans", resourceCulture);
            }
        }

        internal static string msg_ConfReportRestore {
            get {
                return ResourceManager.GetString("msg_ConfReportRestore", resourceCulture);
            }
        }

        internal static string msg_ConfSheetRead {
            get {
                return ResourceManager.GetString("msg_ConfSheetRead", resourceCulture);
            }
        }

        internal static string msg_ConfTakeOut {
            get {
                return ResourceManager.GetString("msg_ConfTakeOut", resourceCulture);
            }
        }

        /// <summary>
        /// The three ConfTakeOutResumeData keys differ only after the last underscore (_Before,
        /// _Project, _User). No getter accepts a selector, so the caller chooses among them by
        /// property.
        /// </summary>
        internal static string msg_ConfTakeOutResumeData_Before {
            get {
                return ResourceManager.GetString("msg_ConfTakeOutResumeData_Before", resourceCulture);
            }
        }

        internal static string msg_ConfTakeOutResumeData_Project {
            get {
                return ResourceManager.GetString("msg_ConfTakeOutResumeData_Project", resourceCulture);
            }
        }

        internal static string msg_ConfTakeOutResumeData_User {
            get {
                return ResourceManager.GetString("msg_ConfTakeOutResumeData_User", resourceCulture);
            }
        }

        internal static string msg_ConfVirsuScan {
            get {
                return ResourceManager.GetString("msg_ConfVirsuScan", resourceCulture);
            }
        }

        internal static string msg_ConnectError {
            get {
                return ResourceManager.GetString("msg_ConnectError", resourceCulture);
            }
        }

        internal static string msg_Contact2Manager {
            get {
                return ResourceManager.GetString("msg_Contact2Manager", resourceCulture);
            }
        }

        internal static string msg_ContentIllegal {
            get {
                return ResourceManager.GetString("msg_ContentIllegal", resourceCulture);
            }
        }

        /// <summary>
        /// Every key from here through msg_ContextMenu_PinNoSet starts with msg_ContextMenu_
        /// followed by a group segment such as Camera, Check, ColorSize, ItemSelect or Memo. These
        /// segments exist only inside the literal, and GetString treats each key as one flat name.
        /// This class therefore offers no way to fetch a whole group at once.
        /// </summary>
        internal static string msg_ContextMenu_Camera_BlackBoard {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_BlackBoard", resourceCulture);
            }
        }

        /// <summary>
        /// Paired entries such as BlackBoard and BlackBoardNone, or Date and DateNone, are separate
        /// keys. The None form is not derived from the other, and each needs its own resource
        /// entry.
        /// </summary>
        internal static string msg_ContextMenu_Camera_BlackBoardNone {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_BlackBoardNone", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Camera_Date {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_Date", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Camera_DateNone {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_DateNone", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Camera_FirstPin {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_FirstPin", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Camera_Paste {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_Paste", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Camera_Pin {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_Pin", resourceCulture);
            }
        }

        /// <summary>
        /// The eight PinDirection keys appear here as 0, 135, 180, 45, 90, m135, m45 and m90. This
        /// order comes from comparing the endings as text, not as numbers: _180 precedes _45
        /// because '1' comes before '4', and the m endings come last because letters follow digits.
        /// </summary>
        internal static string msg_ContextMenu_Camera_PinDirection_0 {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_PinDirection_0", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Camera_PinDirection_135 {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_PinDirection_135", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Camera_PinDirection_180 {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_PinDirection_180", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Camera_PinDirection_45 {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_PinDirection_45", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Camera_PinDirection_90 {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_PinDirection_90", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Camera_PinDirection_m135 {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_PinDirection_m135", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Camera_PinDirection_m45 {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_PinDirection_m45", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Camera_PinDirection_m90 {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_PinDirection_m90", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Camera_SetPinNo {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_SetPinNo", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Camera_WithLeader {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Camera_WithLeader", resourceCulture);
            }
        }

        /// <summary>
        /// msg_ContextMenu_Check_Check repeats the word Check because both the group segment and
        /// the final name are part of the key. The doubled word must stay in the literal for the
        /// lookup to match.
        /// </summary>
        internal static string msg_ContextMenu_Check_Check {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Check_Check", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Check_CheckRev {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Check_CheckRev", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Check_Circle {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Check_Circle", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Check_Cross {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Check_Cross", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Check_DateSet {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Check_DateSet", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Check_DateSetNone {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Check_DateSetNone", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Check_String {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Check_String", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Check_TimeSet {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Check_TimeSet", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Check_TimeSetNone {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Check_TimeSetNone", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Check_Triangle {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Check_Triangle", resourceCulture);
            }
        }

        /// <summary>
        /// The four ColorSize keys (Color, Other, Size, Thickness) are independent of the
        /// msg_Color_ and ItemSelect_Edit_ entries that use similar words. Changing one entry's
        /// text does not carry over to another.
        /// </summary>
        internal static string msg_ContextMenu_ColorSize_Color {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ColorSize_Color", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ColorSize_Other {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ColorSize_Other", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ColorSize_Size {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ColorSize_Size", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ColorSize_Thickness {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ColorSize_Thickness", resourceCulture);
            }
        }

        /// <summary>
        /// msg_ContextMenu_ItemSelect_Edit and the five ItemSelect_Edit_ keys after it (Color,
        /// Comment, PinDirection, Size, Thickness) are six distinct entries. The shorter key is not
        /// a prefix search, so reading it never returns the longer ones.
        /// </summary>
        internal static string msg_ContextMenu_ItemSelect_Delete {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_Delete", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ItemSelect_Edit {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_Edit", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ItemSelect_Edit_Color {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_Edit_Color", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ItemSelect_Edit_Comment {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_Edit_Comment", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ItemSelect_Edit_PinDirection {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_Edit_PinDirection", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ItemSelect_Edit_Size {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_Edit_Size", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ItemSelect_Edit_Thickness {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_Edit_Thickness", resourceCulture);
            }
        }

        /// <summary>
        /// The FirstPin_ and String_ groups under ItemSelect both have Author and DateTime keys.
        /// These are different literals, so the same wording has to be kept in each entry
        /// separately.
        /// </summary>
        internal static string msg_ContextMenu_ItemSelect_FirstPin_Author {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_FirstPin_Author", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ItemSelect_FirstPin_DateTime {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_FirstPin_DateTime", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ItemSelect_FirstPin_PinNo {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_FirstPin_PinNo", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ItemSelect_FirstPin_Title {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_FirstPin_Title", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ItemSelect_String_Author {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_String_Author", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ItemSelect_String_DateTime {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_String_DateTime", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ItemSelect_String_Line {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_String_Line", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ItemSelect_String_Shape {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_String_Shape", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_ItemSelect_String_String {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_String_String", resourceCulture);
            }
        }

        /// <summary>
        /// This key sorts after the ItemSelect_String_ keys. After the shared text
        /// msg_ContextMenu_ItemSelect_String, those continue with '_' and this one with 'B', and
        /// with case ignored '_' precedes 'b'.
        /// </summary>
        internal static string msg_ContextMenu_ItemSelect_StringBalloon_PinNo {
            get {
                return ResourceManager.GetString("msg_ContextMenu_ItemSelect_StringBalloon_PinNo", resourceCulture);
            }
        }

        /// <summary>
        /// The Memo keys build longer names by appending to shorter ones: Line gives LineArrow and
        /// LineLine, and String gives StringBalloon, StringBalloon_SetNo, StringEnclosure and
        /// StringString. Each is still one flat key, and here each shorter name sorts directly
        /// before its extensions.
        /// </summary>
        internal static string msg_ContextMenu_Memo_Line {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Memo_Line", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Memo_LineArrow {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Memo_LineArrow", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Memo_LineLine {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Memo_LineLine", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Memo_Shape {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Memo_Shape", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Memo_ShapeSquare {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Memo_ShapeSquare", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Memo_String {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Memo_String", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Memo_StringBalloon {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Memo_StringBalloon", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Memo_StringBalloon_SetNo {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Memo_StringBalloon_SetNo", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Memo_StringEnclosure {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Memo_StringEnclosure", resourceCulture);
            }
        }

        internal static string msg_ContextMenu_Memo_StringString {
            get {
                return ResourceManager.GetString("msg_ContextMenu_Memo_StringString", resourceCulture);
            }
        }

        /// <summary>
        /// msg_ContextMenu_PinNoSet is the last ContextMenu key. Despite the similar words, it is
        /// separate from msg_ContextMenu_Camera_SetPinNo and
        /// msg_ContextMenu_Memo_StringBalloon_SetNo.
        /// </summary>
        internal static string msg_ContextMenu_PinNoSet {
            get {
                return ResourceManager.GetString("msg_ContextMenu_PinNoSet", resourceCulture);
            }
        }

        internal static string msg_ControlCharacterNotUse {
            get {
                return ResourceManager.GetString("msg_ControlCharacterNotUse", resourceCulture);
            }
        }

        internal static string msg_ConversionStatusGet {
            get {
                return ResourceManager.GetString("msg_ConversionStatusGet", resourceCulture);
            }
        }

        /// <summary>
        /// msg_copy2clipboard is lowercase after the prefix and contains a digit. The digit is
        /// ordinary key text and needs no escaping in the literal.
        /// </summary>
        internal static string msg_copy2clipboard {
            get {
                return ResourceManager.GetString("msg_copy2clipboard", resourceCulture);
            }
        }

        /// <summary>
        /// Msg_CouldNotGetDomainInfo is the only member whose name and key begin with an uppercase
        /// Msg_. Because case is ignored in ordering, it still sits between msg_copy2clipboard and
        /// msg_CouldNotGetProjectInfo. Callers must spell the property with Msg_, and the literal
        /// keeps that casing for the lookup.
        /// </summary>
        internal static string Msg_CouldNotGetDomainInfo {
            get {
                return ResourceManager.GetString("Msg_CouldNotGetDomainInfo", resourceCulture);
            }
        }

        internal static string msg_CouldNotGetProjectInfo {
            get {
                return ResourceManager.GetString("msg_CouldNotGetProjectInfo", resourceCulture);
            }
        }

        internal static string msg_CreateForm {
            get {
                return ResourceManager.GetString("msg_CreateForm", resourceCulture);
            }
        }

        internal static string msg_CreateNewUserInfo {
            get {
                return ResourceManager.GetString("msg_CreateNewUserInfo", resourceCulture);
            }
        }

        /// <summary>
        /// msg_createParsonalFolder is lowercase after the prefix, unlike the neighboring
        /// msg_Create keys, so references must use exactly this spelling.
        /// </summary>
        internal static string msg_createParsonalFolder {
            get {
                return ResourceManager.GetString("msg_createParsonalFolder", resourceCulture);
            }
        }

        internal static string msg_CreatePictureFolder {
            get {
                return ResourceManager.GetString("msg_CreatePictureFolder", resourceCulture);
            }
        }

        /// <summary>
        /// msg_CreateReportTemporaryFileFailed and msg_CreateTemporaryFileFailed are separate
        /// entries. This getter passes only its own key, so a missing Report entry does not fall
        /// back to the shorter one.
        /// </summary>
        internal static string msg_CreateReportTemporaryFileFailed {
            get {
                return ResourceManager.GetString("msg_CreateReportTemporaryFileFailed", resourceCulture);
            }
        }

        internal static string msg_CreateTemporaryFileFailed {
            get {
                return ResourceManager.GetString("msg_CreateTemporaryFileFailed", resourceCulture);
            }
        }

        internal static string msg_CreateThumbnail {
            get {
                return ResourceManager.GetString("msg_CreateThumbnail", resourceCulture);
            }
        }

        internal static string msg_CreatingViewerImage {
            get {
                return ResourceManager.GetString("msg_CreatingViewerImage", resourceCulture);
            }
        }

        internal static string msg_CsvAdminIncluded {
            get {
                return ResourceManager.GetString("msg_CsvAdminIncluded", resourceCulture);
            }
        }

        /// <summary>
        /// msg_csvoutput_err mixes lowercase words with an underscore suffix. It sorts after
        /// msg_CsvAdminIncluded because 'a' precedes 'o' with case ignored.
        /// </summary>
        internal static string msg_csvoutput_err {
            get {
                return ResourceManager.GetString("msg_csvoutput_err", resourceCulture);
            }
        }

        /// <summary>
        /// The five msg_DataSaveFolder keys (Change, Delete, NewCreate, UpperLimitSetting, Use)
        /// each name a single entry. The getters hold no folder data and only return text.
        /// </summary>
        internal static string msg_DataSaveFolderChange {
            get {
                return ResourceManager.GetString("msg_DataSaveFolderChange", resourceCulture);
            }
        }

        internal static string msg_DataSaveFolderDelete {
            get {
                return ResourceManager.GetString("msg_DataSaveFolderDelete", resourceCulture);
            }
        }

        internal static string msg_DataSaveFolderNewCreate {
            get {
                return ResourceManager.GetString("msg_DataSaveFolderNewCreate", resourceCulture);
            }
        }

        internal static string msg_DataSaveFolderUpperLimitSetting {
            get {
                return ResourceManager.GetString("msg_DataSaveFolderUpperLimitSetting", resourceCulture);
            }
        }

        internal static string msg_DataSaveFolderUse {
            get {
                return ResourceManager.GetString("msg_DataSaveFolderUse", resourceCulture);
            }
        }

        internal static string msg_DeadlineSetting {
            get {
                return ResourceManager.GetString("msg_DeadlineSetting", resourceCulture);
            }
        }

        /// <summary>
        /// msg_delete_file and msg_delete_folder come before msg_DeleteCover because, with case
        /// ignored, '_' precedes every letter.
        /// </summary>
        internal static string msg_delete_file {
            get {
                return ResourceManager.GetString("msg_delete_file", resourceCulture);
            }
        }

        internal static string msg_delete_folder {
            get {
                return ResourceManager.GetString("msg_delete_folder", resourceCulture);
            }
        }

        internal static string msg_DeleteCover {
            get {
                return ResourceManager.GetString("msg_DeleteCover", resourceCulture);
            }
        }

        internal static string msg_DeleteLayoutType {
            get {
                return ResourceManager.GetString("msg_DeleteLayoutType", resourceCulture);
            }
        }

        internal static string msg_DeletePhotoAlbum {
            get {
                return ResourceManager.GetString("msg_DeletePhotoAlbum", resourceCulture);
            }
        }

        internal static string msg_DeleteReport {
            get {
                return ResourceManager.GetString("msg_DeleteReport", resourceCulture);
            }
        }

        /// <summary>
        /// msg_deleteUser and msg_delUser look alike but are different keys, as are
        /// msg_DeleteReport and msg_ConfDeleteReport. Each property reads only the entry named in
        /// its own literal.
        /// </summary>
        internal static string msg_deleteUser {
            get {
                return ResourceManager.GetString("msg_deleteUser", resourceCulture);
            }
        }

        internal static string msg_delProject {
            get {
                return ResourceManager.GetString("msg_delProject", resourceCulture);
            }
        }

        internal static string msg_delSection {
            get {
                return ResourceManager.GetString("msg_delSection", resourceCulture);
            }
        }

        /// <summary>
        /// The _pro and _signin endings on msg_delSection and msg_delUser mark further separate
        /// entries. The getters never combine a base message with a suffix message.
        /// </summary>
        internal static string msg_delSection_pro {
            get {
                return ResourceManager.GetString("msg_delSection_pro", resourceCulture);
            }
        }

        internal static string msg_delUser {
            get {
                return ResourceManager.GetString("msg_delUser", resourceCulture);
            }
        }

        internal static string msg_delUser_pro {
            get {
                return ResourceManager.GetString("msg_delUser_pro", resourceCulture);
            }
        }

        internal static string msg_delUser_signin {
            get {
                return ResourceManager.GetString("msg_delUser_signin", resourceCulture);
            }
        }

        /// <summary>
        /// msg_delUserfile precedes msg_delUserFolder because 'i' comes before 'o'. Both follow
        /// msg_delUser_signin since '_' precedes 'f' with case ignored.
        /// </summary>
        internal static string msg_delUserfile {
            get {
                return ResourceManager.GetString("msg_delUserfile", resourceCulture);
            }
        }

        internal static string msg_delUserFolder {
            get {
                return ResourceManager.GetString("msg_delUserFolder", resourceCulture);
            }
        }

        /// <summary>
        /// The property name and key literal match exactly here. Changing the literal alone loses
        /// the entry, and changing the name alone breaks every caller at compile time.
        /// </summary>
        internal static string msg_DesignaeTakingDestination {
            get {
                return ResourceManager.GetString("msg_DesignaeTakingDestination", resourceCulture);
            }
        }

        /// <summary>
        /// This is the last member in the case-ignoring key order. A new key that sorts after
        /// "msg_destinationfile" would go below it, before the closing braces.
        /// </summary>
        internal static string msg_DestinationFile {
            get {
                return ResourceManager.GetString("msg_DestinationFile", resourceCulture);
            }
        }
    }
}
