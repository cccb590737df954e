using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

// The About window (AppListForm) run from a folder each test makes: AppListForm.exe, the driver
// (tests/ProgramDriver.cs.txt) and two sibling exes, one of the suite's company and one not.
public class AboutWindowTests
{
    private static readonly string Cache = Prepare();

    private static string Prepare()
    {
        string dir = TestSupport.DriverFolder("AppListForm");
        foreach (var sibling in new[] { "Alpha|rennenoKHA", "Beta|Other" })
        {
            string[] p = sibling.Split('|');
            string src = Path.Combine(dir, p[0] + ".cs");
            File.WriteAllText(src, "[assembly: System.Reflection.AssemblyCompany(\"" + p[1] + "\")]" +
                "[assembly: System.Reflection.AssemblyTitle(\"" + p[0] + " tool\")]" +
                "[assembly: System.Reflection.AssemblyInformationalVersion(\"1.2.3\")] static class P { static void Main() { } }");
            TestSupport.Mcs(src, Path.Combine(dir, p[0] + ".exe"));
        }
        return dir;
    }

    private static string Folder()
    {
        string dir = TestSupport.NewFolder();
        foreach (string exe in Directory.GetFiles(Cache, "*.exe"))
            File.Copy(exe, Path.Combine(dir, Path.GetFileName(exe)));
        return dir;
    }

    private static string Write(string dir, string file, string text)
    {
        string path = Path.Combine(dir, file);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
        return path;
    }

    // Runs the driver; returns its exit code and the report lines as key=value pairs.
    private static int Run(string dir, string args, out ILookup<string, string> report)
    {
        int code = TestSupport.RunMono(Path.Combine(dir, "driver.exe"), args, dir);
        report = TestSupport.Report(Path.Combine(dir, "report.txt"));
        return code;
    }

    [Fact]
    public void StartShowsTheIntegrityErrorAndEnds()
    {
        int code = Run(Folder(), "start AppListForm", out var report);
        Assert.Equal(new[] { "ErrorDialog|Error" }, report["open"]);
        Assert.Empty(report["returned"]);
        Assert.NotEqual(0, code);
    }

    [Theory]
    [InlineData(null, "FENVARO")]
    [InlineData("blue", "PersonalData/blue")]
    public void OptionIniChoosesTheThemeWhoseColoursApply(string localData, string themeFolder)
    {
        string dir = Folder();
        if (localData != null)
            Write(dir, "Options.ini", "[LocalData]\nLocalDataPath=" + localData + "\n");
        Write(dir, themeFolder + "/AAbout", "[__n36ce50187cd18637086a1642]\nForm=10,20,30\nListView_Text=40,50,60\n");
        Run(dir, "parts", out var report);
        Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb().ToString(), report["form.BackColor"].Single());
        Assert.Equal(Color.FromArgb(40, 50, 60).ToArgb().ToString(), report["listView1.ForeColor"].Single());
        Assert.Equal(Color.SlateGray.ToArgb().ToString(), report["title.BackColor"].Single());
    }

    [Fact]
    public void TextsComeFromTheLanguageFileElseTheirKey()
    {
        string dir = Folder();
        Write(dir, "Languages/ar.ini", "[Label]\nProduct Info=AR title\nChecking=AR checking\nAbout=AR about\n");
        Run(dir, "parts ar-SA", out var report);
        Assert.Equal("AR about", report["form.Text"].Single());
        Assert.Equal("AR title", report["title"].Single());
        Assert.Equal("Icons Info  :  AR checking", report["labelEdition"].Single());
        Assert.Equal("OK", report["buttonOK"].Single());
        Assert.Equal("True", report["HasLocale"].Single());
    }

    [Fact]
    public void ListShowsTheSiblingsOfTheCompanyInTwoColumns()
    {
        Run(Folder(), "parts", out var report);
        int width = int.Parse(report["listView1.Width"].Single());
        int narrow = Convert.ToInt32(width / 3.5);
        Assert.Equal(new[] { "Alpha tool|1.2.3|Applications Information|" + SystemFonts.MessageBoxFont.Height }, report["item"]);
        Assert.Equal(new[] { "Application|" + Convert.ToInt32(width / 1.5), "Version|" + narrow }, report["column"]);
        Assert.Equal(narrow + "|True", report["narrowed"].Single());
    }

    // Without a licence file the edition line shows its "Unknown" text; OK then ends the process.
    [Fact]
    public void EditionLineWithoutALicenceAndOkEndsTheProcess()
    {
        Assert.Equal(0, Run(Folder(), "parts", out var report));
        Assert.Equal("Icons Info  :  Unknown", report["edition"].Single());
        Assert.Empty(report["returned"]);
    }
}
