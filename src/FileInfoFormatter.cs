using System;
using System.IO;
using System.Xml.Linq;

/// <summary>
/// Texts made from files: an executable's fingerprint, a group's display name and a readable size.
/// </summary>
public static class FileInfoFormatter
{
    private static readonly string[] SizeSuffixes = { "bytes", "KB", "MB", "GB", "TB", "PB", "EB" };

    /// <summary>
    /// The fingerprint VerifyExecutable compares: the file's MD5 hash, as its sibling programs check it.
    /// </summary>
    public static string Format(string exePath)
    {
        return FileChecker.GetMD5Hash(exePath);
    }

    /// <summary>
    /// The Name attribute of a group's group.xml (&lt;Group Name="..."/&gt;), else its folder's name.
    /// </summary>
    public static string GetGroupName(string xmlPath)
    {
        using (FileStream stream = File.OpenRead(xmlPath))
        {
            return (string)XDocument.Load(stream).Root.Attribute("Name") ?? new DirectoryInfo(Path.GetDirectoryName(xmlPath.Replace('\\', Path.DirectorySeparatorChar))).Name;
        }
    }

    /// <summary>
    /// A size in the largest unit that keeps it at 1 or more, e.g. 1536 with 1 decimal gives "1.5 KB".
    /// </summary>
    public static string SizeSuffix(long value, int decimalPlaces)
    {
        int unit = 0;
        decimal size = value;
        while (Math.Round(size, decimalPlaces) >= 1024 && unit < SizeSuffixes.Length - 1)
        {
            size /= 1024;
            unit++;
        }
        return string.Format("{0:N" + decimalPlaces + "} {1}", size, SizeSuffixes[unit]);
    }
}
