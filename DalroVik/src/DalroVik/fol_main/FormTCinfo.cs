/*
 * Dialog that lists server notices as grouped, formatted rich text and lets the user opt out of
 * seeing it again. The caller sets WebApi and noticeList before the form loads, because
 * FormTCinfo_Load reads both to rebuild the text. The check box is loaded from the inverse of
 * Env_Env_ShowTcInfoDialog and written back inverted when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace DalroVik.fol_main
{
    public partial class FormTCinfo : Form
    {
        //定数
        private const int INDENT = 40;  //インデント
        private const string TITLE_FONT = "MS UI Gothic";   //タイトル(ボールド)
        private const string MESSAGE_FONT = "MS UI Gothic"; //メッセージ本文
        
        //プロパティ
        public TCWebAPI.WebApi WebApi
        {
            set { this._webApi = value; }
        }

        //メンバ
        private TCWebAPI.WebApi _webApi = null;
        /// <summary>
        /// Public and filled by the caller. Setting it to null leaves the constructor's resource
        /// message in place, while an empty list clears the box.
        /// </summary>
        public List<TCWebAPI.Notice> noticeList = new List<TCWebAPI.Notice>();

        //コンストラクタ
        public FormTCinfo()
        {
            InitializeComponent();

            //TCからのお知らせ
            richTextBoxTcInfo.Text = Properties.Resources.msg_VersionUpMessage;

            // 閉じる
            button1.Text = Properties.Resources.windowClose;

            // 次回からは表示しない
            checkBoxNextCheck.Text = Properties.Resources.donotShowAgain;

            //TCからのお知らせ
            this.Text = Properties.Resources.alravioCloudSignal;
        }

        public void ShowNextCheck(bool show)
        {
            // A hidden box keeps the Checked value set on load, so closing writes the setting back
            // unchanged.
            checkBoxNextCheck.Visible = show;
        }

        private void FormTCinfo_Load(object sender, EventArgs e)
        {
            checkBoxNextCheck.Checked = !Properties.Settings.Default.Env_Env_ShowTcInfoDialog;

            //情報を表示
            if (noticeList != null)
            {
                richTextBoxTcInfo.Text = "";

                string lastTypeName = "";
                foreach (TCWebAPI.Notice notice in noticeList)
                {
                    int noticeType = 0;
                    try
                    {
                        // Only the last digit selects the type, so "23" gives 3. A value that
                        // fails to parse stays 0, and "10" or a negative number give 0 or less, so
                        // all of these are skipped below.
                        noticeType = int.Parse(notice.Type);
                        noticeType = noticeType % 10;//下一桁の数字
                    }
                    catch
                    {
                    }

                    //解析エラーの場合や、非表示の場合
                    if (noticeType <= 0)
                    {
                        continue;
                    }
                    else
                    {
                        try
                        {
                            // Any failure here, such as WebApi not being set or there being no
                            // entry for this type, is caught below and drops just this notice.
                            string currentTypeName = _webApi.NoticeTypeList[noticeType];
                            // A heading is written only when the type differs from the previous
                            // shown notice, so adjacent notices of one type share it. The same
                            // type appearing again later gets a new heading.
                            if (lastTypeName != currentTypeName)
                            {
                                //前回のと異なるので、種別名を出力
                                richTextBoxTcInfo.SelectionIndent = 0;
                                richTextBoxTcInfo.SelectionFont = new Font(TITLE_FONT, 10, FontStyle.Bold);
                                // Assigning SelectedText inserts at the caret with the font and
                                // indent just set and leaves the caret after the insert, so
                                // successive writes append.
                                richTextBoxTcInfo.SelectedText = currentTypeName + "\r\n";
                                lastTypeName = currentTypeName;
                            }

                            //メッセージ表示
                            richTextBoxTcInfo.SelectionIndent = INDENT;
                            richTextBoxTcInfo.SelectionFont = new Font(MESSAGE_FONT, 9);
                            richTextBoxTcInfo.SelectedText = notice.Message + "\r\n\r\n";
                        }
                        catch (Exception ee)
                        {
                            Console.WriteLine(ee.Message);
                        }
                    }
                }

                //選択範囲更新
                richTextBoxTcInfo.Select(0, 0);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormTCinfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            Properties.Settings.Default.Env_Env_ShowTcInfoDialog = !checkBoxNextCheck.Checked;
        }

        private void richTextBoxTcInfo_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            Uri linkUri;
            // Only absolute http, https or mailto links are handed to the shell; any other link
            // text is ignored.
            if (Uri.TryCreate(e.LinkText, UriKind.Absolute, out linkUri)
                && (linkUri.Scheme == Uri.UriSchemeHttp || linkUri.Scheme == Uri.UriSchemeHttps || linkUri.Scheme == Uri.UriSchemeMailto))
            {
                System.Diagnostics.Process.Start(e.LinkText);
            }
        }
    }
}
