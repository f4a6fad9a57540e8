/*
 * Shared enumerations with explicit integer values: where a drag starts and its current stage,
 * recognised file formats with NONE as 0, and per-file list states covering conversion, new,
 * not-uploaded, not-found, not-downloaded and format-specific errors.
 */
namespace CloudClass
{
    public enum DragSource
    {
        ListItem = 0,
        TreeItem = 1,
        NoneItem = 2,
    }

    public enum DragState
    {
        EnterItem = 0,
        DownItem = 1,
        CopyMoveItem = 2,
        NoneItem = 3,
    }

    public enum FileType
    {
        NONE = 0,
        PDF = 1,
        DWG = 2,
        HPGL = 3,
        OFFICE = 4,
        TIF = 5,
        JW = 6,
        JPEG = 7,
        TFAS = 8,
        REBRO = 9,
    }

    public enum ListViewFileState
    {
        NONE = 0,
        NotUP = 1,
        CONVERT = 2,
        NEW = 3,
        ERROR = 4,
        JPEGERROR = 5,
        NotFind = 6,
        EXCELERROR = 7,
        WORDERROR = 8,
        POWERPOINTERROR = 9,
        NotDownload = 10,
    }
}
