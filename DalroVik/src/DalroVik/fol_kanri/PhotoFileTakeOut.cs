using TCWebAPI;

namespace DalroVik.fol_kanri
{
    /// <summary>
    /// 持ち出す書類に貼られた写真1件(写真一覧 GetPhotoList の1件の写し)
    /// </summary>
    public class PhotoFileTakeOut
    {
        /// <summary>
        /// The three values are copied once; later changes to photo do not reach this object.
        /// </summary>
        public PhotoFileTakeOut(PhotoFile photo)
        {
            PhotoFileName = photo.PhotoFileName;
            DigestData = photo.DigestData;
            Exists = photo.Exists;
        }

        public string PhotoFileName { get; set; }
        public string DigestData { get; set; }
        public bool Exists { get; set; }
    }
}
