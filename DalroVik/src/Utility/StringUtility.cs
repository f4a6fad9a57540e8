/*
 * Re-encodes a string by way of its ASCII bytes.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Text;
using Utility;

namespace Utility {
    /// <summary>
    /// 種々の文字列操作のUtility
    /// </summary>
    public static class StringUtility {

        /// <summary>
        /// ASCIIから指定したエンコーディングへの文字列変換
        /// </summary>
        public static string ConvertEncoding(string src, Encoding destEnc) {

            // ASCII.GetBytes replaces each non-ASCII character with '?', so such characters are
            // lost before the conversion.
            byte[] srcBytes = Encoding.ASCII.GetBytes(src);
            byte[] destBytes = Encoding.Convert(Encoding.ASCII, destEnc, srcBytes);

            return destEnc.GetString(destBytes);
        }



    }
}
