using System.Collections.Generic;

namespace DalroVik
{
    /// <summary>
    /// 環境設定ダイアログ(EnvSetting)へ渡す設定
    /// </summary>
    public class EnvSettingModel
    {
        /// <summary>
        /// 表示するタブ。写真帳・帳票の画面から開いたときはそのタブだけを出す
        /// </summary>
        public enum TabMode
        {
            All,
            PhotoAlbumOnly,
            ReportOnly
        }

        public TabMode tabMode { get; set; } = TabMode.All;

        // 保存データ削減フォルダに登録しないファイル(拡張子)の設定
        public BlackListModel deliveryFolderRegistFileSettingsModel { get; set; } = new BlackListModel();
    }

    /// <summary>
    /// 保存データ削減フォルダへ登録しない拡張子の一覧。
    /// システムの一覧は変更できず、ドメインの一覧だけを編集する
    /// </summary>
    public class BlackListModel
    {
        private readonly List<string> _system = new List<string>();
        private readonly List<string> _domain = new List<string>();

        public BlackListModel()
        {
        }

        /// <summary>
        /// Copies both lists, so editing the copy leaves the source unchanged.
        /// </summary>
        public BlackListModel(BlackListModel src)
        {
            _system.AddRange(src._system);
            _domain.AddRange(src._domain);
        }

        public void AddSystem(List<string> list)
        {
            AddTo(_system, list);
        }

        public void AddDomain(List<string> list)
        {
            AddTo(_domain, list);
        }

        /// <summary>
        /// Returns a copy, so changes to the result do not reach this model.
        /// </summary>
        public List<string> GetSystem()
        {
            return new List<string>(_system);
        }

        public List<string> GetDomain()
        {
            return new List<string>(_domain);
        }

        /// <summary>
        /// Only the domain list is replaced. The system list is kept as it is.
        /// </summary>
        public void SetDomain(List<string> list)
        {
            _domain.Clear();
            AddTo(_domain, list);
        }

        /// <summary>
        /// Null and empty entries are skipped, and so are entries already present, so first-seen
        /// order is kept. Matching is case-sensitive, so ".JPG" and ".jpg" are both kept. A null
        /// list throws.
        /// </summary>
        private static void AddTo(List<string> dst, List<string> list)
        {
            foreach (string ext in list)
            {
                if (!string.IsNullOrEmpty(ext) && !dst.Contains(ext))
                {
                    dst.Add(ext);
                }
            }
        }
    }
}
