/*
 * Writes comma-separated rows to a file through one StreamWriter that the constructor opens and
 * Dispose closes. WriteRow is the only place where values are quoted and joined. Write passes each
 * inner list of a nested list to it, and WriteUseTime first turns each usage record into four
 * string columns. NewLine is both the line ending and one of the triggers for quoting, so set it
 * before writing rows.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace DalroVik.fol_main
{
    /// <summary>
    /// CSVファイルを1行ずつ書き出すためのクラス
    /// </summary>
    class StatisticsCSVWriter : IDisposable
    {
        /// <summary>
        /// 書き込みに使用するストリーム
        /// </summary>
        StreamWriter stream = null;

        /// <summary>
        /// インスタンスの初期化
        /// </summary>
        /// <param name="path">書き込み先のファイルパス</param>
        public StatisticsCSVWriter(string path)
            : this(path, Encoding.Default)
        { }
        /// <summary>
        /// インスタンスの初期化
        /// </summary>
        /// <param name="path">書き込み先のファイルパス</param>
        /// <param name="encoding">文字コードの指定</param>
        public StatisticsCSVWriter(string path, Encoding encoding)
        {
            // FileMode.Create replaces any existing file at the path, so its earlier contents are
            // lost.
            var _file = new FileStream(path, FileMode.Create, FileAccess.ReadWrite);
            stream = new StreamWriter(_file, encoding);
        }

        /// <summary>
        /// 文字コードを取得
        /// </summary>
        public Encoding Encoding { get { return stream.Encoding; } }

        /// <summary>
        /// 改行コードの取得または設定
        /// </summary>
        public string NewLine
        {
            get { return stream.NewLine; }
            set { stream.NewLine = value; }
        }

        /// <summary>
        /// ストリームを閉じる
        /// </summary>
        public void Dispose()
        {
            // A second call finds stream null and returns. Flush, WriteRow and the properties use
            // stream without a check, so they fail with a null reference after disposal.
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
                stream = null;
            }
        }

        /// <summary>
        /// ストリームのバッファをファイルへ書き出す
        /// </summary>
        public void Flush()
        {
            stream.Flush();
        }

        /// <summary>
        /// 複数行を書き込む
        /// </summary>
        /// <typeparam name="T">「1」の型</typeparam>
        /// <param name="data">「行 (string配列)」の配列</param>
        public void Write<T>(List<List<T>> data)
        {
            // 2次元データの出力
            foreach (List<T> row in data)
            {
                // Rows go out in list order, one line each.
                WriteRow<T>(row);
            }
        }

        /// <summary>
        /// 1行を書き込む
        /// </summary>
        /// <typeparam name="T">「1」の型</typeparam>
        /// <param name="row">区切られた「1」の一行</param>
        public void WriteRow<T>(List<T> row)
        {
            // 文字列に変換
            var sb = new StringBuilder();

            // 1列目から書いていく
            foreach (T column in row)
            {
                // 改行 と 「,」 と 「"」 が入っているか？
                var value = column.ToString();
                // Only the exact NewLine string triggers quoting: with NewLine "\r\n", a value
                // holding a lone "\n" is written unquoted. Example: the value 5"5 contains a
                // quote, so it becomes "5""5" in the output.
                if (value.Contains(NewLine)
                    || value.Contains(",")
                    || value.Contains("\""))
                {
                    // 「”」置き換え
                    value = value.Replace("\"", "\"\"");

                    // 「"」で囲って出力
                    sb.Append("\"");
                    sb.Append(value);
                    sb.Append("\"");
                }
                else
                {
                    // そのまま
                    sb.Append(value);
                }
                // 区切り記号
                sb.Append(",");
            }
            // オーバーランした区切り記号を取る
            sb.Remove(sb.Length - 1, 1);

            // 書き出す
            stream.WriteLine(sb.ToString());
        }

        public void WriteUseTime(List<StatisticsUseTimeSort> data)
        {
            string _strTime;

            // 2次元データの出力
            foreach (StatisticsUseTimeSort row in data)
            {
                List<string> _list = new List<string>();

                _list.Add(row.unit);

                // The cast assumes signInTime has a value; a null one throws here. In this custom
                // format, / and : are replaced by the current culture's date and time separators.
                _list.Add(((DateTime)row.signInTime).ToString("yyyy/MM/dd HH:mm:ss"));

                // A missing sign-out writes an empty third column, so every row keeps four
                // columns.
                if(row.signOutTime != null)
                    _list.Add(((DateTime)row.signOutTime).ToString("yyyy/MM/dd HH:mm:ss"));
                else
                    _list.Add("");

                // Hours are Days*24 plus Hours, so spans longer than a day do not wrap. Example: 1
                // day 2 h 5 min 9 s gives "26" plus ":05:09", written as 26:05:09, and 3 h gives
                // 03:00:00.
                _strTime = ((24*(row.useTime).Days) + (row.useTime).Hours).ToString("D2") + ((row.useTime).ToString("\\:mm\\:ss"));
                _list.Add(_strTime);

                WriteRow<string>(_list);
            }
        }

        /// <summary>
        /// ファイル名に出来る現在の時刻の文字列を返す
        /// </summary>
        /// <returns>.csv付きで</returns>
        public static string CreateDateTimeFileName()
        {
            // hh is the 12-hour hour field and no AM/PM marker is added. The stamp has no
            // separators, so it can be used directly in a file name.
            return DateTime.Now.ToString("yyyyMMddhhmmss") + ".csv";
        }
    }
}
