// Stand-in for the suite's setup program (ASetup.exe) that formExtract unpacks and starts.
// It does no installing: it writes the arguments it was given to ASetup.args.txt beside itself.
using System;
using System.IO;

internal static class ASetup
{
    private static void Main()
    {
        string line = Environment.CommandLine;
        string exe = typeof(ASetup).Assembly.Location;
        int at = line.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
        string args = at < 0 ? "" : line.Substring(at + 4).TrimStart('"');
        File.WriteAllText(Path.Combine(Path.GetDirectoryName(exe), "ASetup.args.txt"), args);
    }
}
