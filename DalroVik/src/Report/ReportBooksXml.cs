using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace XmlModel
{
    /// <summary>
    /// 帳票書式一覧（ReportBook.xml）
    /// </summary>
    [XmlRoot("ReportBooks")]
    public class ReportBooksXml
    {
        /// <summary>
        /// 書式一覧
        /// </summary>
        [XmlElement("ReportBook")]
        public List<ReportBookXml> reportBookList = new List<ReportBookXml>();
    }

    /// <summary>
    /// 帳票書式（ファイル名は拡張子なし）
    /// </summary>
    public class ReportBookXml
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
