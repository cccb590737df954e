using System.IO;
using System.Linq;

/// <summary>
/// Checks and sizes of file backup folders.
/// </summary>
public static class BundleLocator
{
    public static bool IsDirectory(string path)
    {
        return Directory.Exists(path);
    }

    /// <summary>
    /// The total length of the folder's files, with those of its subfolders when recursive.
    /// </summary>
    public static long GetZipSize(string path, bool recursive)
    {
        return new DirectoryInfo(path).GetFiles("*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).Sum(f => f.Length);
    }
}
