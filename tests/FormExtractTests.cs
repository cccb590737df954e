using System.IO;
using Xunit;

public class FormExtractTests
{
    [Theory]
    [InlineData("/Auto", " /Install /AUninstall /Auto")]
    [InlineData("", " /Install /AUninstall")]
    public void ExtractsPayloadAndStartsSetup(string arg, string expected)
    {
        string tmp = TestSupport.NewFolder();
        TestSupport.RunMono(TestSupport.ProgramExe("formExtract"), arg, tmp);
        string setup = Path.Combine(tmp, "Mibetix_Setup");
        Assert.Equal(expected, TestSupport.WaitForFile(Path.Combine(setup, "ASetup.args.txt")));
        Assert.True(File.Exists(Path.Combine(setup, "ASetup.exe")));
        Assert.True(File.Exists(Path.Combine(setup, "docs", "readme.txt")));
    }
}
