using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace XmlModel
{
    /// <summary>
    /// 写真帳書式一覧（PhotoAlbumBook.xml）
    /// </summary>
    [XmlRoot("PhotoAlbumBooks")]
    public class PhotoAlbumBooksXml
    {
        /// <summary>
        /// 書式一覧
        /// </summary>
        [XmlElement("PhotoAlbumBook")]
        public List<PhotoAlbumBookXml> photoAlbumBookList = new List<PhotoAlbumBookXml>();
    }

    /// <summary>
    /// 写真帳書式（ファイル名は拡張子なし）
    /// </summary>
    public class PhotoAlbumBookXml
    {
        /// <summary>
        /// 書式ファイル名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 帳票シート名
        /// </summary>
        public string ReportSheet { get; set; }

        /// <summary>
        /// 表紙シート名
        /// </summary>
        public string CoverSheet { get; set; }
    }
}
