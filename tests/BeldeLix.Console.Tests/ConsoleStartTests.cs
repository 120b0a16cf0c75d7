using BeldeLix.Console.Resources.Configuration;
using Xunit;

namespace BeldeLix.Console.Tests
{
    public class ConsoleStartTests
    {
        public ConsoleStartTests()
        {
            Harness.Init();
        }

        [Fact]
        public void ConfigFindsExeFolderAndStandInConfigHome()
        {
            Config.GetConfig("console");
            Assert.Equal(Harness.Bin, Config.DEFAULTCONFIGHOME);
            Assert.StartsWith(Harness.AppData, Config.CONFIGHOME);
        }
    }
}
