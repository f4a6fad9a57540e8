using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CloudClass;

namespace DalroVik
{
    /// <summary>
    /// 保存データ削減フォルダのファイル除外設定(登録しない拡張子)
    /// </summary>
    public partial class BlackList : Form
    {
        // 呼び出し側が複製を渡し、OK のときだけ書き戻す
        public BlackListModel model { get; set; }

        public BlackList()
        {
            InitializeComponent();
            buttonAdd.Text = Properties.Resources.add;
            buttonDelete.Text = Properties.Resources.delete;
            buttonOk.Text = Properties.Resources.ok;
            buttonCancel.Text = Properties.Resources.cancel;
            labelExtension.Text = Properties.Resources.addExtension;
        }

        private void BlackList_Load(object sender, EventArgs e)
        {
            listBoxSystem.Items.Clear();
            listBoxDomain.Items.Clear();
            foreach (string ext in model.GetSystem())
            {
                listBoxSystem.Items.Add(ext);
            }
            foreach (string ext in model.GetDomain())
            {
                listBoxDomain.Items.Add(ext);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            string ext = textBoxExtension.Text.Trim().TrimStart('.');
            if (ext == "")
            {
                MessageBox.Show(this, Properties.Resources.msg_NoRegistExtension, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string mes = "";
            if (!StringCheck.Instance.CheckBlackListDomain(ext, ref mes))
            {
                MessageBox.Show(this, mes, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // 既にある拡張子は追加しない(大文字小文字は区別しない)
            foreach (string item in listBoxDomain.Items)
            {
                if (string.Equals(item, ext, StringComparison.OrdinalIgnoreCase))
                {
                    textBoxExtension.Text = "";
                    return;
                }
            }
            listBoxDomain.Items.Add(ext);
            textBoxExtension.Text = "";
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (listBoxDomain.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, Properties.Resources.msg_NotSelectedDeleteExt, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (MessageBox.Show(this, Properties.Resources.msg_ConfDeleteSelectedExt, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            List<object> selected = new List<object>();
            foreach (object item in listBoxDomain.SelectedItems)
            {
                selected.Add(item);
            }
            selected.ForEach(x => listBoxDomain.Items.Remove(x));
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            List<string> list = new List<string>();
            foreach (string item in listBoxDomain.Items)
            {
                list.Add(item);
            }
            model.SetDomain(list);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
