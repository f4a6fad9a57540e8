namespace Report
{
    /// <summary>
    /// 環境設定画面での帳票書式の変更状態（シングルトン）
    /// </summary>
    public class ReportSettingData
    {
        /// <summary>
        /// Created on first access and never replaced, so every caller shares the same instance and
        /// its three flags.
        /// </summary>
        private static ReportSettingData instance;

        public static ReportSettingData Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ReportSettingData();
                }
                return instance;
            }
        }

        /// <summary>
        /// 選択書式を変更した
        /// </summary>
        public bool ChangeFormat { get; set; }

        /// <summary>
        /// 書式を追加した
        /// </summary>
        public bool AddFormat { get; set; }

        /// <summary>
        /// 書式を削除した
        /// </summary>
        public bool DeleteFormat { get; set; }

        /// <summary>
        /// Resets the flags only; the instance itself is kept.
        /// </summary>
        public void Clear()
        {
            ChangeFormat = false;
            AddFormat = false;
            DeleteFormat = false;
        }
    }
}
