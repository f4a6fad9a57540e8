namespace Utility
{
    /// <summary>
    /// キャンセル付き進捗フォームのコールバック
    /// </summary>
    public delegate void ProgressBarFormWithCancelCallBack();
}
