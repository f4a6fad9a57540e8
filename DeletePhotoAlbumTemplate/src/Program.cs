/*
 * Deletes the downloaded data.xlsx from the roaming app-data folder and reports progress; any
 * exception only prints its message.
 */
using System;
using System.IO;

namespace DeletePhotoAlbumTemplate {
	class Program {
		static void Main(string[] args) {
			try {
				Console.WriteLine("写真帳を初期化中です。");
				Console.WriteLine("しばらくお待ちください。");

			
				string app_data = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				app_data += @"\SII\TerioCloudClient";

				//ダウンロード済みファイル
				string target = Path.Combine(app_data, "data.xlsx");


				//ローカルファイル削除
				File.Delete(target);

				Console.WriteLine("写真帳の初期化が完了しました。");
				Console.ReadLine();

			} catch(Exception ex) {
				// The ReadLine pause is skipped on this path.
				Console.WriteLine(ex.Message);
			}
		}
	}
}
