using System;
using System.IO;

using Microsoft.Win32;

using Utility;

namespace PhotoAlbumTemplateSetting
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                Console.WriteLine("アプリケーション構成中です。");
                Console.WriteLine("しばらくお待ちください。");

                // 各シートをExceleファイルからコピー
                string createExcelFilePath = System.IO.Path.Combine(
                  System.IO.Path.GetDirectoryName(AppDomain.CurrentDomain.SetupInformation.ApplicationBase),
                  @"PhotoAlbumTemplate.xlsx");

                string resultCreateExcelFilePath = System.IO.Path.Combine(
                  System.IO.Path.GetDirectoryName(AppDomain.CurrentDomain.SetupInformation.ApplicationBase),
                  @"CopyPhotoAlbumTemplate.xlsx");

                // The template is worked on through a copy, with overwrite allowed, so an earlier
                // run's leftover copy does not make this run fail.
                System.IO.File.Copy(createExcelFilePath, resultCreateExcelFilePath, true);
                //ApplicationData下のメンバを参照する
                string appFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

                //保存フォルダパス
                appFolderPath += @"\SII" + @"\TerioCloudClient";

                string resultExcelFilePath = System.IO.Path.Combine(
                    appFolderPath, "PhotoAlbumTemplate.xlsx");

                // An existing user workbook is kept, and only its four layout sheets are replaced;
                // otherwise it is created from data.xlsx in the same folder.
                if (!System.IO.File.Exists(resultExcelFilePath))
                {
                    string baseExcelFilePath = System.IO.Path.Combine(
                      appFolderPath, "data.xlsx");

                    string useExcelFilePath = System.IO.Path.Combine(
                        appFolderPath, "PhotoAlbumTemplate.xlsx");

                    System.IO.File.Copy(baseExcelFilePath, useExcelFilePath, true);
                    resultExcelFilePath = useExcelFilePath;
                }
                bool noError = true;

                //縦3枚・左
                if (noError)
                {
                    // Each sheet is deleted before copying so the copy lands under the same name;
                    // once any step returns false, every later step is skipped.
                    noError = Utility.ExcelUtility.DeleteSheet(resultExcelFilePath, "Vertical3Left");
                }
                if (noError)
                {
                    noError = Utility.ExcelUtility.CopySheet(resultCreateExcelFilePath, "Vertical3Left", resultExcelFilePath, "Vertical3Left", true);
                }

                //縦3枚・右
                if (noError)
                {
                    noError = Utility.ExcelUtility.DeleteSheet(resultExcelFilePath, "Vertical3Right");
                }
                if (noError)
                {
                    noError = Utility.ExcelUtility.CopySheet(resultCreateExcelFilePath, "Vertical3Right", resultExcelFilePath, "Vertical3Right", true);
                }

                //縦6枚・上
                if (noError)
                {
                    noError = Utility.ExcelUtility.DeleteSheet(resultExcelFilePath, "Vertical6Up");
                }
                if (noError)
                {
                    noError = Utility.ExcelUtility.CopySheet(resultCreateExcelFilePath, "Vertical6Up", resultExcelFilePath, "Vertical6Up", true);
                }

                //横8枚・上
                if (noError)
                {
                    noError = Utility.ExcelUtility.DeleteSheet(resultExcelFilePath, "Horizontal8Up");
                }
                if (noError)
                {
                    noError = Utility.ExcelUtility.CopySheet(resultCreateExcelFilePath, "Horizontal8Up", resultExcelFilePath, "Horizontal8Up", true);
                }

                if (!noError)
                {
                    // Only the user's workbook is removed on failure; a later run finds no file
                    // and rebuilds it from data.xlsx before replacing the sheets again.
                    System.IO.File.Delete(resultExcelFilePath);
                }

                // The temporary copy is removed on both success and failure, but an exception
                // thrown earlier skips this line and leaves it behind.
                System.IO.File.Delete(resultCreateExcelFilePath);

            }
            catch (Exception e)
            {
                // Any exception only prints its message, so a run that fails partway still ends
                // normally.
                System.Console.WriteLine(e.Message);
            }

        }
    }
}
