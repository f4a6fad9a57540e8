using System.Collections.Generic;
using TCWebAPI;
using WebAPI;

namespace DalroVik
{
    /// <summary>
    /// プロジェクト管理画面のツリーノードの種類
    /// </summary>
    public enum TreePrjNodeType
    {
        Cloud,          // ドメイン(全プロジェクト)
        Project,        // プロジェクト
        ProjectUser,    // プロジェクトメンバー
        PrivateFolder,  // 個人フォルダ
        CommonFolder,   // 共通フォルダ
        UserFolder,     // 任意フォルダ
        DeliveryFolder  // 保存データ削減フォルダ
    }

    /// <summary>
    /// プロジェクトツリーのノード(Tag)の基底。NodeType でノードの種類を見分ける
    /// </summary>
    public abstract class TreeBaseData
    {
        protected TreeBaseData(TreePrjNodeType nodeType)
        {
            NodeType = nodeType;
        }

        public TreePrjNodeType NodeType { get; private set; }
    }

    /// <summary>
    /// ドメインのノード
    /// </summary>
    public class TreeCloudData : TreeBaseData
    {
        public TreeCloudData() : base(TreePrjNodeType.Cloud) { }
    }

    /// <summary>
    /// プロジェクトのノード。各リストは null のとき未取得
    /// </summary>
    public class TreePrjData : TreeBaseData
    {
        public TreePrjData() : base(TreePrjNodeType.Project) { }

        public TreePrjData(TerioProject project) : this()
        {
            Project = project;
        }

        public TerioProject Project { get; set; }
        public List<TerioFolder> FolderList { get; set; }
        public List<TerioGroup> GroupList { get; set; }
        public List<TerioUser> UserList { get; set; }
        public List<TerioUser> Ts0pUserList { get; set; }
        public string CommonFolderId { get; set; }
        public string CommonGroupId { get; set; }
        // メンバー一覧の並び順 (true:昇順)
        public bool ListOrder { get; set; } = true;
    }

    /// <summary>
    /// プロジェクトメンバーのノード
    /// </summary>
    public class TreeUserData : TreeBaseData
    {
        public TreeUserData() : base(TreePrjNodeType.ProjectUser) { }
    }

    /// <summary>
    /// フォルダ(個人・共通・任意・保存データ削減)のノード
    /// </summary>
    public class TreeFolderData : TreeBaseData
    {
        public TreeFolderData(TreePrjNodeType nodeType) : base(nodeType) { }

        public TerioFolder Folder { get; set; }
        public string GroupId { get; set; }
        public List<TerioUser> UserList { get; set; }
        // 参照専用状態(GetFolderExt)を取得済みか
        public bool ExtLoaded { get; set; }
        // メンバー一覧の並び順 (true:昇順)
        public bool ListOrder { get; set; } = true;
    }

    /// <summary>
    /// 組織(所属)ツリーのノード
    /// </summary>
    public class TreeData
    {
        public TerioSection Section { get; set; }
        public List<TerioUser> UserList { get; set; } = new List<TerioUser>();
    }
}
