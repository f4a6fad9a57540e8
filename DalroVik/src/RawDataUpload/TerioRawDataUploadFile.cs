/*
 * Carries the path, identifiers, name, size and raw-data ID of one file for upload; ErrorCode is
 * set to -1 when the object is created.
 */
namespace RawDataUpload
{
    public class TerioRawDataUploadFile
    {
        public int ErrorCode { get; set; }
        public string FilePath { get; set; }
        public string ProjectId { get; set; }
        public string GropuId { get; set; }
        public string FolderId { get; set; }
        public string FileName { get; set; }
        public long FileSize { get; set; }
        public string RawDataId { get; set; }

        public TerioRawDataUploadFile()
        {
            ErrorCode = -1;
        }
    }
}
