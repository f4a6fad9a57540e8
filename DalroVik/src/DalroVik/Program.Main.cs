using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;

namespace DalroVik
{
    /// <summary>
    /// アプリケーションの開始
    /// </summary>
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ApplicationData data = ApplicationData.Instance;
            data.ServicePointManagerInit();
            // 前回バージョンの設定の取り込み（user.config が壊れていれば終了）
            if (!data.SettingUpgrade())
            {
                return;
            }
            data.ChangeWorkingFolder();
            data.InitStringCheck();
            data.InitSphereImageSetting();
            data.InitExportBooksSetting();
            data.SetExcelVersion();
            data.SetWordVersion();
            data.SetPowerPointVersion();
            data.SetAdobeAcrobatReaderPath();
            data.SetAdobeAcrobatPath();
            // 写真帳・報告書のテンプレートを作業フォルダへ
            data.InitPhotoAlbumForm();
            data.InitReport();
            data.InitPhotoAlbumFormBook();
            data.InitReportBook();

            Application.Run(new Form_main());
        }

        /// <summary>
        /// 設定ファイル(user.config)が読めないときの処理。
        /// 壊れたファイルを削除して知らせ、今回の起動は止める（次の起動は既定値で始まる）。
        /// </summary>
        /// <returns>起動を続けるときは true</returns>
        internal static bool ErrorUserConfig(ConfigurationErrorsException cee)
        {
            string file = cee.Filename;
            if (string.IsNullOrEmpty(file) && cee.InnerException is ConfigurationErrorsException)
            {
                file = ((ConfigurationErrorsException)cee.InnerException).Filename;
            }
            try
            {
                if (!string.IsNullOrEmpty(file) && File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            catch (Exception)
            {
            }
            MessageBox.Show(Properties.Resources.bootFailed + Environment.NewLine + file + Environment.NewLine + cee.Message,
                Properties.Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }
}
