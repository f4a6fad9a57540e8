namespace DalroVik
{
    /// <summary>写真のダウンロード開始時に呼ばれる</summary>
    public delegate void PhotoDLStartCallBack();

    /// <summary>写真のダウンロード(1回分)の終了時に呼ばれる</summary>
    public delegate void PhotoDLEndCallBack();

    /// <summary>写真のダウンロードが全て完了した時に呼ばれる</summary>
    public delegate void PhotoDLCompleteCallBack();

    /// <summary>サムネイルのダウンロード開始時に呼ばれる</summary>
    public delegate void ThumbnailDLStartCallBack();

    /// <summary>サムネイルのダウンロード(1回分)の終了時に呼ばれる</summary>
    public delegate void ThumbnailDLEndCallBack();

    /// <summary>サムネイルのダウンロードが全て完了した時に呼ばれる</summary>
    public delegate void ThumbnailDLCompleteCallBack();
}
