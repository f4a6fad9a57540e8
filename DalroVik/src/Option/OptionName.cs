/*
 * Holds the option name strings as constants, plus a shared, lazily created list of them that
 * callers read through OptionNames or GetOptionNames. The private constructor fills the list once,
 * in a fixed order, and nothing else in the class adds to it.
 */
using System.Collections.Generic;

namespace Option
{
    public class OptionName
    {
        private static OptionName instance;

        /// <summary>
        /// ファイルコピー時のファイルロック解除
        /// </summary>
        public const string FileCopyLock = "FileCopyLock";

        /// <summary>
        /// スペースが使用可能であることと同義
        /// </summary>
        public const string EnableSpace = "EnableSpace";

        /// <summary>
        /// メール受信及びホワイトリスト/ブラックリスト追加/変更
        /// </summary>
        public const string EmailNotification = "EmailNotification";

        /// <summary>
        /// URLスキーム
        /// </summary>
        public const string UrlScheme = "UrlScheme";

        /// <summary>
        /// パスワードの強化
        /// </summary>
        public const string StrengthenPasswords = "StrengthenPasswords";

        /// <summary>
        /// パスワードの強化への移行期間オプション
        /// </summary>
        public const string StrengthenPasswordsTransitionPeriod = "StrengthenPasswordsTransitionPeriod";

        /// <summary>
        /// 二要素認証
        /// </summary>
        public const string MultiFactorAuthentication = "MultiFactorAuthentication";

        /// <summary>
        /// 二要素認証への移行期間オプション
        /// </summary>
        public const string MultiFactorAuthenticationTransitionPeriod = "MultiFactorAuthenticationTransitionPeriod";

        /// <summary>
        /// Created on first read and reused afterwards, so the list is built once per process.
        /// </summary>
        public static OptionName Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OptionName();
                }

                return instance;
            }
        }

        public List<string> OptionNames { get { return _OptionNames; } }

        private List<string> _OptionNames = new List<string>();

        /// <summary>
        /// Six names go in; the two transition-period constants are defined but not added, so a
        /// search of this list will not find them.
        /// </summary>
        private OptionName()
        {
            this.OptionNames.Add(FileCopyLock);
            this.OptionNames.Add(EnableSpace);
            this.OptionNames.Add(EmailNotification);
            this.OptionNames.Add(UrlScheme);
            this.OptionNames.Add(StrengthenPasswords);
            this.OptionNames.Add(MultiFactorAuthentication);
        }

        public List<string> GetOptionNames()
        {
            // Returns the same list object each time, not a copy, so an Add or Remove by any
            // caller changes it for everyone.
            return this.OptionNames;
        }
    }
}
