using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

/// <summary>
/// Resolves file references found in command lines and similar entries to existing files on disk.
/// </summary>
public static class FilePathResolver
{
    /// <summary>
    /// Gets the space a file takes on disk, rounded up to whole clusters.
    /// </summary>
    ///
    /// <param name="path">Full pathname of the file.</param>
    ///
    /// <returns>The allocated size in bytes.</returns>
    public static Int64 GetClusterSize(string path)
    {
        UInt32 clusterSize;
        try
        {
            FileInfo fInfo = new FileInfo(path);
            UInt32 dummy;
            // The call returns zero on failure, and then the method falls through and returns 0.
            if (IniApi.GetDiskFreeSpace(fInfo.Directory.Root.FullName, out UInt32 sectorsPerCluster, out UInt32 bytesPerSector, out dummy, out dummy) != 0)
            {
                // Cluster size is sectors per cluster times bytes per sector: 8 sectors of 512
                // bytes give 4096 bytes.
                clusterSize = sectorsPerCluster * bytesPerSector;
                // The compressed size is used, so a compressed or sparse file is measured by what
                // it actually occupies rather than by its logical length.
                UInt32 lowSize = IniApi.GetCompressedFileSize(path, out UInt32 highSize);
                // 0xFFFFFFFF with no high part is the failure value of a missing or unreadable file.
                if (lowSize == UInt32.MaxValue && highSize == 0)
                {
                    return 0;
                }
                Int64 fileSize;
                // Adding clusterSize - 1 before the integer division rounds up, so any partial
                // cluster counts as a whole one: with 4096-byte clusters, a 5000-byte file gives
                // (5000 + 4095) / 4096 = 2 clusters, or 8192 bytes.
                fileSize = (Int64)((((UInt64)highSize) << 32 | lowSize) + (clusterSize - 1));
                return (fileSize / clusterSize) * clusterSize;
            }
        }
        catch { }
        // A return of 0 covers both a failed lookup and a thrown exception, so callers cannot tell
        // an error from an empty file.
        return 0;
    }

    /// <summary>
    /// Gets the length of a file.
    /// </summary>
    ///
    /// <param name="path">Full pathname of the file.</param>
    ///
    /// <returns>The size of the file.</returns>
    public static Int64 GetFileLength(string path)
    {
        try
        {
            FileInfo fileinfo = new FileInfo(path);
            return fileinfo.Length;
        }
        catch { }
        // A missing file or an access error gives 0, the same as a real zero-length file.
        return 0;
    }
    
    /// <summary>
    /// Queries if a given file exists.
    /// </summary>
    ///
    /// <param name="path">Full pathname of the file.</param>
    ///
    /// <returns>True if the file exists, false if not.</returns>
    public static bool FileExists(string path)
    {
        try
        {
            string expandedPath = MachineKeyProvider.ExpandPath(path);
            // The second test uses the raw path and rejects directories, because a directory would
            // also make PathFileExists report true.
            if (File.Exists(expandedPath) || (IniApi.PathFileExists(path) && !PathChecks.IsDirectory(expandedPath)))
            {
                return true;
            }
        }
        catch { }
        return false;
    }
    
    /// <summary>
    /// Finds the files referenced by a path or command line.
    /// </summary>
    ///
    /// <param name="path">Full pathname of the file.</param>
    /// <param name="isWinDir">Whether the path is taken as it is when nothing else is found.</param>
    ///
    /// <returns>The resolved paths, or an empty list.</returns>
    public static List<string> FindPaths(string path, bool isWinDir)
    {
        List<string> files = new List<string>();
        int layer = 1;
        try
        {
            path = MachineKeyProvider.ExpandPath(path);
            // When the pattern matches, everything from the last match of the separator onward is
            // cut off before the search starts.
            if (Regex.Match(path, StringTable.Get(343233252)).Success)
            {
                path = path.Substring(0, path.LastIndexOf(StringTable.Get(343233268)));
            }
            FindRealFileName(ref path, ref files, ref layer, false);
            // The 64-bit retries run only when the first pass found nothing. They swap the native
            // Program Files and System folders for their x86 counterparts.
            if (files.Count == 0 && Environment.Is64BitOperatingSystem)
            {
                // Layer is reset so that the retry is counted from scratch and not on top of the
                // failed pass.
                layer = 1;
                if (path.ToLower().Contains(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles).ToLower()) && !path.ToLower().Contains(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86).ToLower()))
                {
                    path = MachineKeyProvider.ReplaceText(path, Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86));
                    FindRealFileName(ref path, ref files, ref layer, false);
                }
                if (path.ToLower().Contains(Environment.GetFolderPath(Environment.SpecialFolder.System).ToLower()))
                {
                    path = MachineKeyProvider.ReplaceText(path, Environment.GetFolderPath(Environment.SpecialFolder.System), Environment.GetFolderPath(Environment.SpecialFolder.SystemX86));
                    FindRealFileName(ref path, ref files, ref layer, false);
                }
                // A bare name with no drive is looked up in a folder built under the System
                // directory, unless isWinDir is set, in which case a path that the retries did not
                // find either is kept exactly as given.
                if (!ContainsAnyDrive(path) && !isWinDir)
                {
                    string systemFile = string.Empty;
                    if (DoesFileExist(path, MachineKeyProvider.ReplaceText(Environment.GetFolderPath(Environment.SpecialFolder.System), StringTable.Get(343233276), StringTable.Get(343233229)), out systemFile))
                    {
                        files.Add(systemFile);
                    }
                }
                else if (isWinDir && files.Count == 0)
                {
                    files.Add(path);
                }
            }
            // Each path segment that gets followed raises layer by one. The result is kept only
            // when every layer produced exactly one file, so a partial match returns an empty
            // list.
            if (files.Count != layer)
            {
                files = new List<string>();
            }
        }
        catch { }
        return files;
    }
    
    /// <summary>
    /// Queries if a path or command line refers to existing files.
    /// </summary>
    ///
    /// <param name="path">Full pathname of the file.</param>
    ///
    /// <returns>True if the file exists, false if not.</returns>
    public static bool HasPaths(string path, bool isWinDir)
    {
        try
        {
            if (FindPaths(path, isWinDir).Count > 0)
            {
                return true;
            }
        }
        catch { }
        return false;
    }
    
    /// <summary>
    /// Finds real file name.
    /// </summary>
    ///
    /// <param name="path">  Full pathname of the file.</param>
    /// <param name="files">[in,out] The files.</param>
    /// <param name="layer">[in,out] The layer.</param>
    /// <param name="isLast">(Optional) the is last.</param>
    private static void FindRealFileName(ref string path, ref List<string> files, ref int layer, bool isLast = false)
    {
        if (string.IsNullOrEmpty(path))
        {
            return;
        }
        if (ContainsAnyDrive(path.Substring(0, Math.Min(3, path.Length))))
        {
            // A drive-like text that does not start the path, or that names a drive which is not
            // ready, stops the search with no result.
            if (!StartsWithAnyDrive(path))
            {
                return;
            }
            FindRealFileNameFromDrive(ref path, ref files, ref layer);
        }
        else if (!isLast)
        {
            FindRealFileNameWithoutDrive(ref path, ref files, ref layer);
        }
    }
    
    /// <summary>
    /// Finds the real file name of a path that starts with a drive.
    /// </summary>
    ///
    /// <param name="path">  Full pathname of the file.</param>
    /// <param name="files">[in,out] The files.</param>
    /// <param name="layer">[in,out] The layer.</param>
    private static void FindRealFileNameFromDrive(ref string path, ref List<string> files, ref int layer)
    {
        string shortenPath = string.Empty;
        string longFile = string.Empty;
        string subFolder = string.Empty;
        if (DoesFileExist(ref path))
        {
            files.Add(path);
            return;
        }
        // A directory is accepted only after an earlier file has been found, so that it is treated
        // as an argument of that file rather than as a result of its own.
        if (PathChecks.IsDirectory(path) && files.Count > 0)
        {
            files.Add(path);
            return;
        }
        if (path.Contains(StringTable.Get(343233268)))
        {
            // This splits off the leading candidate file and leaves the remainder, as subFolder,
            // to be searched as the next layer.
            FindFirstPath(ref path, ref shortenPath);
            subFolder = MachineKeyProvider.ReplaceText(path, shortenPath, string.Empty);
            if (DoesFileExist(ref shortenPath))
            {
                files.Add(shortenPath);
                FindNextLayer(ref subFolder, ref files, ref layer);
                return;
            }
            else if (DoesFileExist(shortenPath, null, out longFile))
            {
                files.Add(longFile);
                FindNextLayer(ref subFolder, ref files, ref layer);
                return;
            }
        }
        if (path.Contains(StringTable.Get(343233242)))
        {
            int firstBackSlash = path.IndexOf(StringTable.Get(343233242));
            shortenPath = path.Substring(0, firstBackSlash);
            subFolder = path.Substring(firstBackSlash + 1);
            if (DoesFileExist(ref shortenPath))
            {
                files.Add(shortenPath);
                FindNextLayer(ref subFolder, ref files, ref layer);
                return;
            }
            else if (DoesFileExist(shortenPath, null, out longFile))
            {
                files.Add(longFile);
                FindNextLayer(ref subFolder, ref files, ref layer);
                return;
            }
        }
    }
    
    /// <summary>
    /// Cuts the first file path out of a command line.
    /// </summary>
    ///
    /// <param name="path">     Full pathname of the file.</param>
    /// <param name="firstPath">[in,out] Full pathname of the first file.</param>
    private static void FindFirstPath(ref string path, ref string firstPath)
    {
        int lastSlash = path.LastIndexOf(StringTable.Get(343233268));
        if (lastSlash > -1)
        {
            // This finds the first separator after the last path separator, which is usually the
            // boundary between the file name and its arguments.
            int firstSlash = path.IndexOf(StringTable.Get(343233186), lastSlash + 1);
            if (firstSlash > -1)
            {
                firstPath = path.Substring(0, firstSlash).Trim();
                // When a second drive reference appears past the first two characters, the
                // candidate is cut at that drive and trailing ';' characters are removed, so a
                // list of several paths yields only its first entry.
                if (ContainsAnyDrive(path.Substring(2)))
                {
                    int newSlash = IndexOfAnyDrive(path.Substring(2)) + 2;
                    firstPath = path.Substring(0, newSlash).Trim(new char[]
                    {
                        ';'
                    });
                    lastSlash = firstPath.LastIndexOf(StringTable.Get(343233268));
                    if (lastSlash > -1)
                    {
                        firstSlash = firstPath.IndexOf(StringTable.Get(343233186), lastSlash + 1);
                        if (firstSlash > -1)
                        {
                            firstPath = firstPath.Substring(0, firstSlash).Trim();
                            return;
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                firstSlash = path.IndexOf(StringTable.Get(343233242), lastSlash + 1);
                if (firstSlash > -1)
                {
                    firstPath = path.Substring(0, firstSlash).Trim();
                    if (ContainsAnyDrive(firstPath.Substring(2)))
                    {
                        int newSlash = IndexOfAnyDrive(firstPath.Substring(2)) + 2;
                        firstPath = firstPath.Substring(0, newSlash).Trim(new char[]
                        {
                            ';'
                        });
                        lastSlash = firstPath.LastIndexOf(StringTable.Get(343233268));
                        if (lastSlash > -1)
                        {
                            firstSlash = firstPath.IndexOf(StringTable.Get(343233186), lastSlash + 1);
                            if (firstSlash > -1)
                            {
                                firstPath = firstPath.Substring(0, firstSlash).Trim();
                                return;
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                if (path.Contains(StringTable.Get(343233194)))
                {
                    int illegal = path.IndexOf(StringTable.Get(343233194));
                    if (illegal > -1)
                    {
                        firstPath = path.Substring(0, illegal).Trim();
                        return;
                    }
                }
                // This fallback takes the text before the last separator. It uses only the
                // drive-split part, and otherwise leaves firstPath unchanged.
                string subFolder = path.Substring(0, lastSlash);
                if (ContainsAnyDrive(subFolder.Substring(2)))
                {
                    int newSlash = IndexOfAnyDrive(subFolder.Substring(2)) + 2;
                    firstPath = subFolder.Substring(0, newSlash).Trim(new char[]
                    {
                        ';'
                    });
                    lastSlash = firstPath.LastIndexOf(StringTable.Get(343233268));
                    if (lastSlash > -1)
                    {
                        firstSlash = firstPath.IndexOf(StringTable.Get(343233186), lastSlash + 1);
                        if (firstSlash > -1)
                        {
                            firstPath = firstPath.Substring(0, firstSlash).Trim();
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Finds the real file name of a path that starts with no drive.
    /// </summary>
    ///
    /// <param name="path">  Full pathname of the file.</param>
    /// <param name="files">[in,out] The files.</param>
    /// <param name="layer">[in,out] The layer.</param>
    private static void FindRealFileNameWithoutDrive(ref string path, ref List<string> files, ref int layer)
    {
        string shortenPath = string.Empty;
        int backSlash;
        string subFolder = string.Empty;
        string longFile = string.Empty;
        longFile = string.Empty;
        if (DoesFileExist(path, null, out longFile))
        {
            files.Add(longFile);
            return;
        }
        // The text before the first separator is treated as a bare file name, and the rest is
        // passed on as the next layer.
        backSlash = path.IndexOf(StringTable.Get(343233186));
        if (backSlash > -1)
        {
            shortenPath = path.Substring(0, backSlash).Trim();
            subFolder = path.Substring(backSlash + 1);
            if (DoesFileExist(shortenPath, null, out longFile))
            {
                files.Add(longFile);
                FindNextLayer(ref subFolder, ref files, ref layer);
                return;
            }
        }
        if (path.Contains(StringTable.Get(343233242)))
        {
            int firstBackSlash = path.IndexOf(StringTable.Get(343233242));
            if (firstBackSlash > -1)
            {
                shortenPath = path.Substring(0, firstBackSlash);
                subFolder = path.Substring(firstBackSlash + 1);
                if (DoesFileExist(shortenPath, null, out longFile))
                {
                    files.Add(longFile);
                    FindNextLayer(ref subFolder, ref files, ref layer);
                    return;
                }
                else if (shortenPath.Contains(StringTable.Get(343233186)))
                {
                    // When the whole prefix is not found, only its last word is tried, which lets
                    // a file name after leading words still resolve.
                    backSlash = shortenPath.LastIndexOf(StringTable.Get(343233186));
                    if (DoesFileExist(shortenPath.Substring(backSlash + 1), null, out longFile))
                    {
                        files.Add(longFile);
                        FindNextLayer(ref subFolder, ref files, ref layer);
                        return;
                    }
                }
            }
        }
        if (path.Contains(StringTable.Get(343233268)))
        {
            int lastSlash = path.LastIndexOf(StringTable.Get(343233268));
            if (lastSlash > -1)
            {
                backSlash = path.IndexOf(StringTable.Get(343233186), lastSlash + 1);
                if (backSlash > -1)
                {
                    shortenPath = path.Substring(lastSlash + 1, backSlash - (lastSlash + 1));
                    if (DoesFileExist(shortenPath, null, out longFile))
                    {
                        files.Add(longFile);
                        try
                        {
                            subFolder = path.Substring(backSlash + 1);
                            FindNextLayer(ref subFolder, ref files, ref layer);
                        }
                        catch { }
                        return;
                    }
                }
                else
                {
                    shortenPath = path.Substring(lastSlash + 1);
                    if (DoesFileExist(shortenPath, null, out longFile))
                    {
                        files.Add(longFile);
                        return;
                    }
                    // This walks backward through separators and tries ever longer tail segments,
                    // so a name that itself contains separators can still match.
                    int previousSlash = lastSlash;
                    do
                    {
                        previousSlash = previousSlash > 0 ? path.LastIndexOf(StringTable.Get(343233268), previousSlash - 1) : -1;
                        if (previousSlash > -1)
                        {
                            shortenPath = path.Substring(previousSlash + 1);
                            if (DoesFileExist(shortenPath, null, out longFile))
                            {
                                files.Add(longFile);
                                return;
                            }
                        }
                    }
                    while (previousSlash > -1);
                }
            }
        }
        // Text that starts with either of these markers is accepted as it stands without checking
        // the disk.
        if (path.Trim().StartsWith(StringTable.Get(343233194)) || path.Trim().StartsWith(StringTable.Get(343233202)))
        {
            files.Add(path);
        }
    }

    /// <summary>
    /// Continues the search with the rest of a path after a part was found.
    /// </summary>
    ///
    /// <param name="path">  The remaining part of the path.</param>
    /// <param name="files">[in,out] The files.</param>
    /// <param name="layer">[in,out] The layer.</param>
    private static void FindNextLayer(ref string path, ref List<string> files, ref int layer)
    {
        // A drive found in the remainder starts a new absolute search from that drive, and that
        // search counts as one more layer.
        if (ContainsAnyDrive(path))
        {
            layer++;
            int driveIndex = IndexOfAnyDrive(path);
            path = path.Substring(driveIndex);
            FindRealFileName(ref path, ref files, ref layer, false);
            return;
        }
        // Leading separators are stripped so that the next layer does not begin with an empty
        // segment.
        while (path.StartsWith(StringTable.Get(343233242)))
        {
            path = path.Substring(1);
        }
        if (path.Contains(StringTable.Get(343233242)))
        {
            layer++;
            FindRealFileName(ref path, ref files, ref layer, false);
        }
    }
    
    /// <summary>
    /// Searches for a file and returns its full name.
    /// </summary>
    ///
    /// <param name="path">Name of the file.</param>
    /// <param name="subFolder">Folder to search in, or null for the default search path.</param>
    /// <param name="longFile">The full name of the file found.</param>
    ///
    /// <returns>True if the file exists, false if not.</returns>
    private static bool DoesFileExist(string path, string subFolder, out string longFile)
    {
        IntPtr oldValue = IntPtr.Zero;
        // Redirection is switched off so that a 64-bit system path resolves to the native folder
        // rather than the 32-bit one. It must be reverted below on every path, which is why the
        // searches sit inside try.
        IniApi.Wow64DisableWow64FsRedirection(ref oldValue);
        StringBuilder resolvedPath = new StringBuilder(1000);
        longFile = string.Empty;
        bool success = false;
        try
        {
            // A zero return means not found. The 1000-character buffer bounds the name that can be
            // returned.
            if (IniApi.SearchPath(!string.IsNullOrEmpty(subFolder) ? subFolder : null, path, null, (uint)resolvedPath.Capacity, resolvedPath, null) != 0)
            {
                longFile = resolvedPath.ToString();
                success = true;
            }        
            else if (!path.ToLower().EndsWith(StringTable.Get(343233210)) && !path.ToLower().EndsWith(StringTable.Get(343233159)))
            {
                if (IniApi.SearchPath(!string.IsNullOrEmpty(subFolder) ? subFolder : null, path, StringTable.Get(343233159), (uint)resolvedPath.Capacity, resolvedPath, null) != 0)
                {
                    longFile = resolvedPath.ToString();
                    success = true;
                }
                else if (IniApi.SearchPath(!string.IsNullOrEmpty(subFolder) ? subFolder : null, path, StringTable.Get(343233210), (uint)resolvedPath.Capacity, resolvedPath, null) != 0)
                {
                    longFile = resolvedPath.ToString();
                    success = true;
                }
            }
        }    
        catch { }
        IniApi.Wow64RevertWow64FsRedirection(oldValue);
        return success;
    }
    
    /// <summary>
    /// Queries if a given file exists.
    /// </summary>
    ///
    /// <param name="path">Full pathname of the file.</param>
    ///
    /// <returns>True if the file exists, false if not.</returns>
    private static bool DoesFileExist(ref string path)
    {
        try
        {
            if (FileExists(path))
            {
                return true;
            }
        }
        catch { }
        try
        {
            // On success the ref path is extended with the extension that matched, so callers
            // continue with the real file name.
            if (!path.ToLower().EndsWith(StringTable.Get(343233159)) && FileExists(path + StringTable.Get(343233159)))
            {
                path += StringTable.Get(343233159);
                return true;
            }
        }
        catch { }
        try
        {
            if (!path.ToLower().EndsWith(StringTable.Get(343233210)) && FileExists(path + StringTable.Get(343233210)))
            {
                path += StringTable.Get(343233210);
                return true;
            }
        }
        catch { }
        try
        {
            string longFile = string.Empty;
            if (DoesFileExist(path, null, out longFile))
            {
                path = longFile;
                return true;
            }
        }
        catch { }
        return false;
    }
    
    /// <summary>
    /// Query if 'path' contains any drive.
    /// </summary>
    ///
    /// <param name="path">Full pathname of the file.</param>
    ///
    /// <returns>True if any drive, false if not.</returns>
    static bool ContainsAnyDrive(string path)
    {
        try
        {
            // The match is a plain substring test against roots such as drive letters, so a drive
            // root appearing anywhere in the text counts.
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (path.ToLower().Contains(drive.Name.ToLower()))
                {
                    return true;
                }
            }
        }
        catch { }
        return false;
    }
    
    /// <summary>
    /// Position of the first drive found in the path.
    /// </summary>
    ///
    /// <param name="path">Full pathname of the file.</param>
    ///
    /// <returns>The index of the drive, or -1.</returns>
    static int IndexOfAnyDrive(string path)
    {
        int index = -1;
        try
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (path.ToLower().Contains(drive.Name.ToLower()))
                {
                    // The drives are checked in enumeration order and the first drive that matches
                    // wins, so the index returned is not always the earliest position in the
                    // string.
                    index = path.IndexOf(drive.Name, StringComparison.OrdinalIgnoreCase);
                    break;
                }
            }
        }
        catch { }
        return index;
    }

    /// <summary>
    /// Starts with any drive.
    /// </summary>
    ///
    /// <param name="path">Full pathname of the file.</param>
    ///
    /// <returns>True if it succeeds, false if it fails.</returns>
    static bool StartsWithAnyDrive(string path)
    {
        try
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // Drives that are not ready are skipped, unlike in ContainsAnyDrive.
                if (drive.IsReady && path.ToLower().StartsWith(drive.Name.ToLower()))
                {
                    return true;
                }
            }
        }
        catch { }
        return false;
    }

    // The names other callers use for FileExists (their missing FileHelper).
    public static bool IsExistingFile(string path) { return FileExists(path); }
    public static bool Exists(string path) { return FileExists(path); }
    public static bool IsFile(string path) { return FileExists(path); }
    public static bool aam(string path) { return FileExists(path); }
}
