using System.Windows.Forms;

namespace DalroVik
{
    /// <summary>
    /// ユーザー検索の条件入力。検索そのものは呼び出し側(FormAdminUser / FormAdminUserTs0p)が
    /// OK で閉じたあとに各入力欄を読んで行う
    /// </summary>
    public partial class SearchUser : Form
    {
        public SearchUser()
        {
            InitializeComponent();

            this.Text = Properties.Resources.userSearch;
            buttonSearch.Text = Properties.Resources.searchStart;
            buttonCancel.Text = Properties.Resources.cancel;

            // 権限の並びは呼び出し側が位置で読む：TS0, TS0P, TS0E, TS1, TS2, (印刷可のとき TS2P), TS6
            checkedListBoxAuth.Items.Add(Properties.Resources.auth_ts0);
            checkedListBoxAuth.Items.Add(Properties.Resources.auth_ts0P);
            checkedListBoxAuth.Items.Add(Properties.Resources.auth_ts0E);
            checkedListBoxAuth.Items.Add(Properties.Resources.auth_ts1);
            checkedListBoxAuth.Items.Add(Properties.Resources.auth_ts2);
            if (Class_fuc._WebApi.Domain.HasPossibleToPrint())
            {
                checkedListBoxAuth.Items.Add(Properties.Resources.auth_ts2p);
            }
            checkedListBoxAuth.Items.Add(Properties.Resources.auth_ts6);
        }
    }
}
