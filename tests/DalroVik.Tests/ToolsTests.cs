using System.IO;
using Xunit;

namespace DalroVik.Tests
{
    public class ToolsTests
    {
        // T1: 001 deletes the downloaded data.xlsx and waits for Enter; an absent file is no error.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DeletePhotoAlbumTemplate_DeletesDataXlsxAndWaitsForEnter(bool present)
        {
            using (var tool = new ToolRunner())
            {
                var folder = tool.AppData("SII/TerioCloudClient");
                Directory.CreateDirectory(folder);
                var data = Path.Combine(folder, "data.xlsx");
                if (present) File.WriteAllText(data, "x");

                tool.Start("DeletePhotoAlbumTemplate.exe");
                Assert.False(tool.Process.WaitForExit(3000), "the tool must wait for Enter");
                var output = tool.PressEnterAndRead();

                Assert.True(tool.Process.HasExited);
                Assert.Contains("写真帳の初期化が完了しました。", output);
                Assert.False(File.Exists(data));
            }
        }
    }
}
