namespace DalroVik
{
    /// <summary>
    /// 表示するメモの種別（設定 MemoType の値）
    /// </summary>
    public enum MemoType
    {
        /// <summary>自分のメモのみ</summary>
        OneSelf = 0,
        /// <summary>全員のメモ</summary>
        All = 1,
        /// <summary>選択したユーザー(設定 MemoUser)のメモ</summary>
        UserSelect = 2,
    }
}
