using System.Collections.Generic;

namespace Utility {
    /// <summary>
    /// Comma text (as the web API sends lists) to and from a list.
    /// </summary>
    public static class Common {

        public static string GetCommaText(List<string> list) {
            if (list == null) {
                return "";
            }
            return string.Join(",", list);
        }

        /// <summary>
        /// Replaces the contents of list with the trimmed, non-empty items of commaText.
        /// </summary>
        public static void SetCommaText(string commaText, List<string> list) {
            list.Clear();
            if (string.IsNullOrEmpty(commaText)) {
                return;
            }
            foreach (string item in commaText.Split(',')) {
                string value = item.Trim();
                if (value != "") {
                    list.Add(value);
                }
            }
        }
    }
}
