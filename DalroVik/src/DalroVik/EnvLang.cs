using System.Globalization;
using System.Threading;

namespace DalroVik
{
    /// <summary>
    /// 表示言語の判定
    /// </summary>
    public class EnvLang
    {
        /// <summary>
        /// 表示言語が日本語かどうか（カナ欄、日本語のマニュアル、用紙サイズ "j" の切替に使う）
        /// </summary>
        /// <returns>日本語のとき true</returns>
        public bool getLang()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            return culture.TwoLetterISOLanguageName == "ja";
        }
    }
}
