namespace BMPCanvas
{
    /// <summary>
    /// ビューアで表示するファイル(ダウンロード先のパスと表示名、書き込みXML、所属フォルダ)
    /// </summary>
    public class FileInfo
    {
        /// <summary>ローカルのファイルパス</summary>
        public string FileName { get; set; }

        /// <summary>表示名</summary>
        public string ViewName { get; set; }

        /// <summary>書き込みXMLのパス</summary>
        public string XmlName { get; set; }

        /// <summary>
        /// Identifier of the folder this file belongs to; may be unset, since no value is required.
        /// </summary>
        public string FolderId { get; set; }

        /// <summary>
        /// Name of the folder identified by FolderId.
        /// </summary>
        public string FolderName { get; set; }

        public string GroupId { get; set; }

        /// <summary>ローカルにファイルがあるか</summary>
        public bool Exists { get; set; }
    }
}
