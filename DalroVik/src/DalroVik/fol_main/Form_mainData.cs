using System.Collections.Generic;
using CloudClass;

namespace DalroVik.fol_main
{
    /// <summary>
    /// メイン画面で共有するデータ（最後にサインインしたユーザー、登録処理の状態）
    /// </summary>
    public class Form_mainData
    {
        private static readonly Form_mainData instance = new Form_mainData();
        private readonly List<waitfile> registFileList = new List<waitfile>();

        /// <summary>
        /// Private so Instance stays the only object.
        /// </summary>
        private Form_mainData()
        {
        }

        public static Form_mainData Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// 最後にサインイン/サインアウトしたログインID
        /// </summary>
        public string LsatSignUser { get; set; }

        /// <summary>
        /// 実行中の登録(アップロード)の識別子
        /// </summary>
        public string GuidUpload { get; set; }

        /// <summary>
        /// 登録処理中（サーバー側の処理待ち）のファイルを追加する
        /// </summary>
        public void AddWaitFile(List<waitfile> list)
        {
            // The list is its own lock, so AddWaitFile and RemoveRegistFile never interleave.
            lock (registFileList)
            {
                foreach (waitfile file in list)
                {
                    // Contains uses waitfile equality, so each file is held at most once, even if
                    // list repeats it.
                    if (!registFileList.Contains(file))
                    {
                        registFileList.Add(file);
                    }
                }
            }
        }

        /// <summary>
        /// 登録処理中のファイルから外す（登録のキャンセル）
        /// </summary>
        public void RemoveRegistFile(List<waitfile> list)
        {
            lock (registFileList)
            {
                // Drops every entry equal to any item in list; an empty list removes nothing.
                registFileList.RemoveAll(x => list.Contains(x));
            }
        }
    }
}
