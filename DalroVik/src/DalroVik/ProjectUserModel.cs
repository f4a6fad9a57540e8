using System;
using System.Collections;
using System.Windows.Forms;
using WebAPI;

namespace DalroVik
{
    /// <summary>
    /// プロジェクト管理画面で画面をまたいで保持する状態
    /// </summary>
    public class ProjectUserModel
    {
        public enum TreeSortType
        {
            Name,
            Id
        }

        private static readonly ProjectUserModel instance = new ProjectUserModel();

        public static ProjectUserModel Instance
        {
            get { return instance; }
        }

        private ProjectUserModel() { }

        // フォルダメンバー一覧の「参照専用」列の幅
        public int ColumnReadOnlyWidth { get; set; }

        // プロジェクトツリーの並び順
        public TreeSortType TreeSort { get; set; }

        /// <summary>
        /// フォルダ一覧を名前順に並べる
        /// </summary>
        public static int CompareFolder(TerioFolder x, TerioFolder y)
        {
            return string.Compare(x.Name, y.Name, StringComparison.CurrentCulture);
        }
    }

    /// <summary>
    /// プロジェクトツリーの並べ替え。メンバー・個人・共通フォルダは決まった位置に置いたまま、
    /// 同じ種類のノード(プロジェクト同士、任意・保存データ削減フォルダ同士)だけを比べる
    /// </summary>
    public abstract class NodeSorterBase : IComparer
    {
        public int Compare(object x, object y)
        {
            TreeNode nx = (TreeNode)x;
            TreeNode ny = (TreeNode)y;
            int rx = Rank(nx.Tag as TreeBaseData);
            int ry = Rank(ny.Tag as TreeBaseData);
            if (rx != ry)
            {
                return rx.CompareTo(ry);
            }
            return CompareSameRank(nx, ny);
        }

        private static int Rank(TreeBaseData data)
        {
            if (data == null)
            {
                return int.MaxValue;
            }
            // 任意フォルダと保存データ削減フォルダは同じ並びで扱う
            if (data.NodeType == TreePrjNodeType.DeliveryFolder)
            {
                return (int)TreePrjNodeType.UserFolder;
            }
            return (int)data.NodeType;
        }

        protected abstract int CompareSameRank(TreeNode x, TreeNode y);
    }

    /// <summary>
    /// 名前順
    /// </summary>
    public class NodeSorterName : NodeSorterBase
    {
        protected override int CompareSameRank(TreeNode x, TreeNode y)
        {
            return string.Compare(x.Text, y.Text, StringComparison.CurrentCulture);
        }
    }

    /// <summary>
    /// ID順(プロジェクトID・フォルダID)
    /// </summary>
    public class NodeSorterId : NodeSorterBase
    {
        protected override int CompareSameRank(TreeNode x, TreeNode y)
        {
            return string.CompareOrdinal(IdOf(x), IdOf(y));
        }

        private static string IdOf(TreeNode node)
        {
            TreePrjData prj = node.Tag as TreePrjData;
            if (prj != null && prj.Project != null)
            {
                return prj.Project.Id;
            }
            TreeFolderData folder = node.Tag as TreeFolderData;
            if (folder != null && folder.Folder != null)
            {
                return folder.Folder.Id;
            }
            return node.Text;
        }
    }
}
