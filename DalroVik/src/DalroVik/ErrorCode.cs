namespace DalroVik
{
    /// <summary>
    /// ダウンロード処理の結果コード
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>正常終了</summary>
        ResultOK = 0,
        /// <summary>-2011 も正常終了として扱う</summary>
        ResultOK_2011 = -2011,
    }
}
