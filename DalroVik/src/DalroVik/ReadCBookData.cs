/*
 * Declares CsvMode, where append is 0 and modify is 1, and two parameterless void delegate types
 * named for the start and end of a document list.
 */
using System.Windows.Forms;
using System.Net.Security;
using Microsoft.Win32;
using System.Security.Cryptography;
using Utility;
using System.Xml.XPath;

namespace DalroVik
{
    /// <summary>
    /// CSV出力モード
    /// </summary>
    public enum CsvMode
    {
        /// <summary>追加</summary>
        append = 0,
        /// <summary>更新</summary>
        modify = 1,
    }

    public delegate void DocumentListStartCallBack();

    public delegate void DocumentListEndCallBack();
}
