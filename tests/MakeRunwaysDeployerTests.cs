/*
 * Checks the deployer program end to end on real files in a fresh temp folder.
 */
using System.IO;
using Xunit;

namespace STB.Tests
{
    public class MakeRunwaysDeployerTests
    {
        [Fact]
        public void CopiesTheFirstArgumentOverTheSecond()
        {
            string folder = TestSupport.TempFolder();
            string source = Path.Combine(folder, "MakeRwys.exe");
            string destination = Path.Combine(folder, "sim-MakeRwys.exe");
            File.WriteAllText(source, "new");
            // The destination already exists with other content, so the check shows it is
            // overwritten rather than only created.
            File.WriteAllText(destination, "old");

            TestSupport.RunProgram("STB_MakeRunways_Deployer.exe", source, destination);

            Assert.Equal("new", File.ReadAllText(destination));
        }
    }
}
