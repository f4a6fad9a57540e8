/*
 * Plain data holder for a folder's ids, read-only value, server error code and detail, and the
 * folder, user and section names.
 */
using DalroVik;

namespace TCWebAPI
{
    public class TerioFolderExtend
    {
        public string FolderId;
        public string ContractId;
        public string AccountId;
        public int ReadOnly;


        public int ErrroCode; //サーバー側から返ってくるエラーコード

        public string ErrorDetail; //エラー詳細

        public string FolderName;
        public string UserName;
        public string SectionName;
    }
}
