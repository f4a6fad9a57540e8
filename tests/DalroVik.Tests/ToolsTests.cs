using System.Collections.Generic;
using System.IO;
using Utility;
using Xunit;

namespace DalroVik.Tests
{
    public class ToolsTests
    {
        // 001 deletes the downloaded data.xlsx and waits for Enter.
        [Fact]
        public void DeletePhotoAlbumTemplate_DeletesDataXlsxAndWaitsForEnter()
        {
            using (var tool = new ToolRunner())
            {
                var folder = tool.AppData("SII/TerioCloudClient");
                Directory.CreateDirectory(folder);
                var data = Path.Combine(folder, "data.xlsx");
                File.WriteAllText(data, "x");

                tool.Start("DeletePhotoAlbumTemplate.exe");
                Assert.False(tool.Process.WaitForExit(3000), "the tool must wait for Enter");
                var output = tool.PressEnterAndRead();

                Assert.True(tool.Process.HasExited);
                Assert.Contains("写真帳の初期化が完了しました。", output);
                Assert.False(File.Exists(data));
            }
        }

        /// <summary>The shipped data.xlsx with a custom layout sheet added the way format registration adds one.</summary>
        private static void DataWithCustomSheet(string path)
        {
            File.Copy(OfficeTests.Shipped("data.xlsx"), path, true);
            Assert.True(ExcelUtility.CopySheet(OfficeTests.Shipped("Vertical6Up.xlsx"), "Vertical6Up", path, "MyLayout", true));
        }

        private static string RunToEnd(ToolRunner tool, string exe)
        {
            tool.Start(exe);
            var output = tool.Process.StandardOutput.ReadToEnd();
            Assert.True(tool.Process.WaitForExit(30000));
            return output;
        }

        // Each custom layout sheet of data.xlsx becomes PhotoAlbumTemplate/<sheet>.xlsx (the new book's Sheet1,
        // the layout as "Report", then the covers), the standard layouts and covers get no book, data.xlsx goes.
        [Fact]
        public void ConvertPhotoAlbumTemplate_SplitsCustomSheetsIntoBooks()
        {
            using (var tool = new ToolRunner())
            {
                var data = Path.Combine(tool.AppData("SII/TerioCloudClient"), "data.xlsx");
                Directory.CreateDirectory(Path.GetDirectoryName(data));
                DataWithCustomSheet(data);
                var layout = OfficeTests.Describe(data, "MyLayout");
                var cover = OfficeTests.Describe(data, "Cover_標準");

                RunToEnd(tool, "ConvertPhotoAlbumTemplate.exe");

                Assert.False(File.Exists(data));
                var books = Directory.GetFiles(tool.AppData("SII/PhotoAlbumTemplate"));
                var book = Assert.Single(books);
                Assert.Equal("MyLayout.xlsx", Path.GetFileName(book));
                Assert.Equal(new[] { "Sheet1", "Report", "Cover_標準" }, OfficeTests.SheetNames(book));
                Assert.Equal(layout, OfficeTests.Describe(book, "Report"));
                Assert.Equal(cover, OfficeTests.Describe(book, "Cover_標準"));
            }
        }

        // The four standard sheets of the user's PhotoAlbumTemplate.xlsx are replaced by the shipped ones
        // (appended in order after the user's own sheets, which stay); a missing workbook is made from data.xlsx.
        [Theory]
        [InlineData("PhotoAlbumTemplate.xlsx")]
        [InlineData("data.xlsx")]
        public void PhotoAlbumTemplateSetting_RefreshesTheStandardSheets(string userFile)
        {
            using (var tool = new ToolRunner())
            {
                var folder = tool.AppData("SII/TerioCloudClient");
                Directory.CreateDirectory(folder);
                var user = Path.Combine(folder, userFile);
                DataWithCustomSheet(user);
                // an outdated standard sheet: another layout under its name
                Assert.True(ExcelUtility.DeleteSheet(user, "Vertical3Left"));
                Assert.True(ExcelUtility.CopySheet(OfficeTests.Shipped("Horizontal8Up.xlsx"), "Horizontal8Up", user, "Vertical3Left", false));
                var custom = OfficeTests.Describe(user, "MyLayout");

                var output = RunToEnd(tool, "PhotoAlbumTemplateSetting.exe");

                var template = Path.Combine(folder, "PhotoAlbumTemplate.xlsx");
                Assert.Equal(new[] { "Cover_標準", "MyLayout", "Vertical3Left", "Vertical3Right", "Vertical6Up", "Horizontal8Up" },
                    OfficeTests.SheetNames(template));
                Assert.Equal(OfficeTests.Describe(OfficeTests.Shipped("PhotoAlbumTemplate.xlsx"), "Vertical3Left"),
                    OfficeTests.Describe(template, "Vertical3Left"));
                Assert.Equal(custom, OfficeTests.Describe(template, "MyLayout"));
                Assert.False(File.Exists(OfficeTests.Shipped("CopyPhotoAlbumTemplate.xlsx")), output);
            }
        }
    }
}
