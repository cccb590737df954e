using System.IO;
using System.Linq;

/// <summary>
/// The size of a file backup folder.
/// </summary>
public static class BundleLocator
{
    /// <summary>
    /// The total length of the folder's files, with those of its subfolders when recursive.
    /// </summary>
    public static long GetFolderSize(string path, bool recursive)
    {
        return new DirectoryInfo(path).GetFiles("*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).Sum(f => f.Length);
    }
}
