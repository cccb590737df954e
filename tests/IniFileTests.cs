using System.IO;
using Xunit;

public class IniFileTests
{
    // The INI stand-in behind IniFile really reads and writes the file: values round-trip, a value
    // longer than the first 250-character buffer comes back whole, names are listed, and the
    // remove calls delete a key and a section.
    [Fact]
    public void ValuesRoundTripThroughTheFile()
    {
        string path = Path.Combine(TestSupport.NewFolder(), "settings.ini");
        string longValue = new string('x', 300);
        using (IniFile ini = new IniFile(path))
        {
            ini.WriteValue("Source", "WorkingDirectory", "Resource");
            ini.WriteValue("Source", "Long", longValue);
            ini.WriteValue("Links", "Help", "file:///help");
            Assert.Equal("Resource", new IniFile(path).ReadValue("source", "workingdirectory"));
            Assert.Equal(longValue, ini.ReadValue("Source", "Long"));
            Assert.Equal(new[] { "Source", "Links" }, ini.ReadSectionNames());
            Assert.Equal(new[] { "WorkingDirectory", "Long" }, ini.ReadKeyNames("Source"));
            Assert.True(ini.RemoveValue("Source", "Long"));
            Assert.True(ini.RemoveSection("Links"));
            Assert.Equal(string.Empty, ini.ReadValue("Source", "Long"));
            Assert.Equal("[Source]\nWorkingDirectory=Resource\n", File.ReadAllText(path).Replace("\r", ""));
        }
    }
}
