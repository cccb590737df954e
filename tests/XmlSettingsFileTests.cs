using System.IO;
using System.Xml;
using Xunit;

// XmlSettingsFile: values saved as text under their element path.
public class XmlSettingsFileTests
{
    // A value with markup characters is saved as written, in an existing node or under a new parent.
    [Theory]
    [InlineData("/Settings/Window")]
    [InlineData("/Settings/Other")]
    public void SaveValueKeepsPlainText(string parent)
    {
        string file = Path.Combine(TestSupport.NewFolder(), "settings.xml");
        Assert.True(new XmlSettingsFile(file).SaveValue("/Settings/Window", "Title", "old"));
        Assert.True(new XmlSettingsFile(file).SaveValue(parent, "Title", "a & b < c"));
        XmlDocument saved = new XmlDocument();
        saved.Load(file);
        Assert.Equal("a & b < c", saved.SelectSingleNode(parent + "/Title").InnerText);
    }
}
