// Stand-in for the installer that the update server hands out (and for the program that
// AppSettings.LaunchInstaller starts). It installs nothing: it appends its own file name and the
// arguments it was given as one line to installer.log in its working folder.
using System;
using System.IO;

internal static class UpdateInstaller
{
    private static void Main(string[] args)
    {
        string name = Path.GetFileName(typeof(UpdateInstaller).Assembly.Location);
        File.AppendAllText("installer.log", name + " " + string.Join(" ", args) + Environment.NewLine);
    }
}
