/*
 * Checks that the cover pages offered to users are the files of the folder named by the
 * UMSClientUserConfig.CoverPageFolder setting. The test rebuilds that folder with two files and
 * expects them in name order, with the first as the default. It then reads one file's bytes back
 * while also requesting a name that has no file.
 */
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace ConfigModule.Tests
{
    public class CoverPageTests
    {
        [Fact]
        public void CoverPagesAreTheFilesOfTheFolderTheSettingsNameTheFirstTheDefault()
        {
            string folder = ConfigurationManager.AppSettings["UMSClientUserConfig.CoverPageFolder"];
            if (Directory.Exists(folder))
            {
                // The recursive delete removes files left by earlier runs, so the folder holds
                // only the two files written below.
                Directory.Delete(folder, true);
            }

            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Urgent.cov"), "urgent");
            File.WriteAllText(Path.Combine(folder, "Standard.cov"), "standard");

            bool allowChange = false;
            string defaultPage = null;
            // Standard.cov is expected first although Urgent.cov is written first, so the order is
            // by name.
            Assert.Equal(new[] { "Standard.cov", "Urgent.cov" }, ModuleHost.Explorer.GetUserCoverpageInfos(ref allowChange, ref defaultPage).Select(c => c.Guid));
            Assert.Equal("Standard.cov", defaultPage);

            // Missing.cov has no file; only the Urgent.cov entry is checked, and Single fails if
            // it is absent or doubled.
            var files = ModuleHost.Explorer.GetUserCoverpageFileDatas(new[] { "Urgent.cov", "Missing.cov" });
            Assert.Equal("urgent", Encoding.UTF8.GetString(files.Single(f => f.Key == "Urgent.cov").Value));
        }
    }
}
