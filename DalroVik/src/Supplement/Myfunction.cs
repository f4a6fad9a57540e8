using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Supplement
{
   /// <summary>
   /// 文字列系の操作がいろいろ入っている
   /// </summary>
   static class Myfunction
   {
      /// <summary>
      /// 全角カタカナ：ァ ア    ヴ ヵ
      /// </summary>
      /// <param name="c"></param>
      /// <returns></returns>
      public static bool IsKatakanaC(char c)
      {
         // Covers the whole Katakana block (with ゠ and ー), the phonetic extensions and the
         // combining and spacing voiced sound marks.
         return '\u30A0' <= c && c <= '\u30FF' ||
                '\u31F0' <= c && c <= '\u31FF' ||
                '\u3099' <= c && c <= '\u309C';
      }
      /// <summary>
      /// 文字列が全角カタカナで表わされているかどうかを調べる
      /// </summary>
      /// <param name="s">調べたい文字列</param>
      /// <returns>カタカナである場合はtrue</returns>
      public static bool IsKatakanaStr(string s)
      {
         // Null and empty strings both count as katakana.
         if (s == null) return true;
         foreach (char c in s)
         {
            if (!IsKatakanaC(c)) return false;
         }
         return true;
      }
      /// <summary>
      /// 文字がひらがなかどうかを調べる
      ///   全角ひらがな
      ///      ぁ あ    ゔ ゕ゙ ゛ ゜
      ///   長音記号 ー と ゠
      /// </summary>
      /// <param name="c">調べたい文字</param>
      /// <returns>ひらがなである場合はtrue</returns>
      public static bool IsHiragana(char c)
      {
         // ー and ゠ are also accepted by IsKatakanaC, so a string of only ー passes both string
         // checks.
         return '\u3041' <= c && c <= '\u309F' ||
                c == '\u30FC' ||   // カタカナの長音記号
                c == '\u30A0';

      }
      public static bool IsHiraganaStr(string s)
      {
         if (s == null) return true;
         foreach (char c in s)
         {
            if (!IsHiragana(c)) return false;
         }
         return true;
      }
      /// <summary>
      /// ASCII digits 半角
      /// </summary>
      /// <param name="c"></param>
      /// <returns></returns>
      public static bool IsAsciiDigit(char c)
      {
         return '0' <= c && c <= '9';
      }
      /// <summary>
      /// Full-width digits 全角
      /// </summary>
      /// <param name="c"></param>
      /// <returns></returns>
      public static bool IsFullwidthDigit(char c)
      {
         return '\uFF10' <= c && c <= '\uFF19';
      }

      /// <summary>
      /// カタカナ・数字・英字・記号(- 空白 _)だけだったらtrue
      /// </summary>
      /// <param name="s"></param>
      /// <returns></returns>
      public static bool IsKataKana(string s)
      {
         // Empty passes here, but null goes on to Regex.IsMatch and throws.
         if (s == "") return true;

         // Also allows half-width katakana, ASCII and full-width letters and digits, space, hyphen
         // and underscore.
         return Regex.IsMatch(s, @"^[\-\ _\p{IsKatakana}\u31F0-\u31FF\u3099-\u309C\uFF65-\uFF9F0-9０-９a-zA-Zａ-ｚＡ-Ｚ]+$");
      }


      /// <summary>
      /// 文字列片の長さをチェックする
      /// </summary>
      /// <param name="min">最小長</param>
      /// <param name="max">最大長</param>
      /// <param name="str">チェック対象文字列</param>
      /// <returns></returns>
      public static bool CheckLength(int min, int max, string str)
      {
         // Both bounds are inclusive and measured after trimming, so "  ab " has length 2.
         if (min <= str.Trim().Length && str.Trim().Length <= max)
         {
            return true;
         }
         else
         {
            return false;
         }
      }

      /// <summary>
      /// 英数字のみかどうかの確認
      /// </summary>
      /// <param name="email"></param>
      /// <returns></returns>
      public static bool CheckEPasswordFormat(string email)
      {
         // Needs at least one ASCII letter or digit; outer whitespace is trimmed away, inner
         // whitespace fails.
         return Regex.IsMatch(email.Trim(), "^[0-9a-zA-Z]+$");
      }
      /// <summary>
      /// パスワード強化をチェックする
      /// パスワード桁数 大文字小文字を含む8文字以上32文字まで
      /// </summary>
      /// <param name="str"></param>
      /// <returns></returns>
      public static bool CheckStrengthenPasswords(string str)
      {
         // Length uses the trimmed text, but the patterns below see the raw text, so any space
         // fails the \x21-\x7E check.
         if (8 > str.Trim().Length || str.Trim().Length > 32)
         {
            return false;
         }
         else
         {
            // Needs a lower, an upper, a digit and a symbol; "Abcdef1!" passes.
            return Regex.IsMatch(str, "[a-z]") && Regex.IsMatch(str, "[A-Z]") && Regex.IsMatch(str, "[0-9]") && Regex.IsMatch(str, "[^a-zA-Z0-9]") && Regex.IsMatch(str, "^[\x21-\x7E]+$"); //アスキーコード表の!から~
         }
      }

      /// <summary>
      /// メールフォーマットの確認
      /// </summary>
      /// <param name="strIn"></param>
      /// <returns></returns>
      public static bool IsValidEmail(string strIn)
      {
         // Exactly one '@' is the only rule, so "a@" passes; null throws.
         if (strIn.Split('@').Length != 2)
         {
            return false;
         }

         return true;
      }

      private static string DomainMapper(Match match)
      {
         // IdnMapping class with default property values.
         IdnMapping idn = new IdnMapping();

         string domainName = match.Groups[2].Value;
         try
         {
            domainName = idn.GetAscii(domainName);
         }
         catch (ArgumentException)
         {
         }
         return match.Groups[1].Value + domainName;
      }
   }
}
