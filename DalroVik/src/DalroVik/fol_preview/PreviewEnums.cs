namespace DalroVik.fol_preview
{
    /// <summary>
    /// 表示フィルタ種別
    /// </summary>
    public enum FilterType
    {
        /// <summary>自分のみ</summary>
        Oneself = 0,
        /// <summary>全て表示</summary>
        ShowAll = 1,
        /// <summary>非表示</summary>
        Hidden = 2,
        /// <summary>ユーザー選択</summary>
        UserSelect = 3,
        /// <summary>シート選択</summary>
        SheetSelect = 4,
    }

    /// <summary>
    /// レイヤーモード
    /// </summary>
    public enum LayerMode
    {
        /// <summary>レイヤー0</summary>
        Layer0 = 0,
        /// <summary>選択レイヤー</summary>
        SelectLayer = 1,
        /// <summary>共有レイヤー</summary>
        SharedLayer = 2,
    }

    /// <summary>
    /// 写真表示モード
    /// </summary>
    public enum PhotoMode
    {
        /// <summary>写真と書き込み</summary>
        PhotoAndDrawing = 0,
        /// <summary>写真のみ</summary>
        PurePhoto = 1,
        /// <summary>保存先の写真</summary>
        SavePath = 2,
    }

    /// <summary>
    /// 写真種別フィルタ
    /// </summary>
    public enum PhotoTypeFilterMode
    {
        /// <summary>全天球画像</summary>
        SphereImage = 0,
        /// <summary>その他の画像</summary>
        OtherImage = 1,
    }

    /// <summary>
    /// 撮影者フィルタ
    /// </summary>
    public enum PhotographerFilterMode
    {
        /// <summary>自分のみ</summary>
        Oneself = 0,
        /// <summary>ユーザー選択</summary>
        UserSelect = 1,
    }

    /// <summary>
    /// 追加表示対象
    /// </summary>
    public enum ShowAdd
    {
        /// <summary>全て</summary>
        All = 0,
        /// <summary>写真</summary>
        Photo = 1,
        /// <summary>吹き出し</summary>
        Balloon = 2,
        /// <summary>覚書付き写真</summary>
        PhotoWithMemo = 3,
        /// <summary>覚書付き吹き出し</summary>
        BalloonWithMemo = 4,
    }
}
