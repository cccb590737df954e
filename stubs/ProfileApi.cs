// Stand-in for the Windows kernel32/shlwapi file API (private-profile INI functions, disk and
// path queries) that NativeMethods and IniApi declare. It does the real work in managed code:
// the INI calls read and write the file itself, the disk queries use System.IO.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal static class ProfileApi
{
    private static readonly object sync = new object();

    private static string Local(string path)
    {
        return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
    }

    private static List<string> ReadLines(string file, out Encoding encoding)
    {
        encoding = new UTF8Encoding(false);
        List<string> lines = new List<string>();
        if (string.IsNullOrEmpty(file) || !File.Exists(Local(file)))
            return lines;
        using (StreamReader reader = new StreamReader(Local(file), encoding, true))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
                lines.Add(line);
            encoding = reader.CurrentEncoding;
        }
        return lines;
    }

    private static string SectionOf(string line)
    {
        string t = line.Trim();
        if (t.StartsWith("[") && t.IndexOf(']') > 0)
            return t.Substring(1, t.IndexOf(']') - 1).Trim();
        return null;
    }

    private static string KeyOf(string line)
    {
        string t = line.TrimStart();
        if (t.Length == 0 || t[0] == ';' || t[0] == '[')
            return null;
        int eq = t.IndexOf('=');
        return eq < 0 ? t.Trim() : t.Substring(0, eq).Trim();
    }

    private static string ValueOf(string line)
    {
        int eq = line.IndexOf('=');
        string v = eq < 0 ? string.Empty : line.Substring(eq + 1).Trim();
        if (v.Length >= 2 && ((v[0] == '"' && v[v.Length - 1] == '"') || (v[0] == '\'' && v[v.Length - 1] == '\'')))
            v = v.Substring(1, v.Length - 2);
        return v;
    }

    private static bool Same(string a, string b)
    {
        return string.Equals(a.Trim(), b.Trim(), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>The value of section/key, or the default; null section or key list names instead.</summary>
    private static string Lookup(string section, string key, string def, string file, out bool isList)
    {
        Encoding enc;
        List<string> lines;
        lock (sync) lines = ReadLines(file, out enc);
        isList = section == null || key == null;
        List<string> names = new List<string>();
        string current = null;
        foreach (string line in lines)
        {
            string s = SectionOf(line);
            if (s != null)
            {
                current = s;
                if (section == null && !names.Exists(n => Same(n, s)))
                    names.Add(s);
                continue;
            }
            if (section == null || current == null || !Same(current, section))
                continue;
            string k = KeyOf(line);
            if (k == null)
                continue;
            if (key == null)
                names.Add(k);
            else if (Same(k, key))
                return ValueOf(line);
        }
        if (isList)
            return names.Count == 0 ? string.Empty : string.Join("\0", names.ToArray()) + "\0";
        return def ?? string.Empty;
    }

    /// <summary>GetPrivateProfileString into a character buffer: a cut value returns size - 1.</summary>
    public static int Get(string section, string key, string def, StringBuilder buffer, int size, string file)
    {
        bool isList;
        string v = Lookup(section, key, def, file, out isList);
        if (size <= 0)
            return 0;
        if (v.Length > size - 1)
            v = v.Substring(0, size - 1);
        buffer.Length = 0;
        buffer.Append(v);
        return v.Length;
    }

    /// <summary>GetPrivateProfileString into a byte buffer; a cut name list returns size - 2.</summary>
    public static int Get(string section, string key, string def, byte[] buffer, int size, string file)
    {
        bool isList;
        string v = Lookup(section, key, def, file, out isList);
        byte[] bytes = Encoding.Default.GetBytes(v);
        size = Math.Min(size, buffer.Length);
        if (size <= 0)
            return 0;
        if (isList && bytes.Length > size - 1)
        {
            if (size < 2)
                return 0;
            Array.Copy(bytes, buffer, size - 2);
            buffer[size - 2] = 0;
            buffer[size - 1] = 0;
            return size - 2;
        }
        int n = Math.Min(bytes.Length, size - 1);
        Array.Copy(bytes, buffer, n);
        buffer[n] = 0;
        return n;
    }

    /// <summary>WritePrivateProfileString: a null key removes the section, a null value the key.</summary>
    public static int Write(string section, string key, string value, string file)
    {
        if (section == null || string.IsNullOrEmpty(file))
            return 0;
        try
        {
            lock (sync)
            {
                Encoding enc;
                List<string> lines = ReadLines(file, out enc);
                int start = -1, end = lines.Count;
                for (int i = 0; i < lines.Count; i++)
                {
                    string s = SectionOf(lines[i]);
                    if (s == null)
                        continue;
                    if (start >= 0)
                    {
                        end = i;
                        break;
                    }
                    if (Same(s, section))
                        start = i;
                }
                if (key == null)
                {
                    if (start >= 0)
                        lines.RemoveRange(start, end - start);
                }
                else
                {
                    int found = -1, last = start;
                    for (int i = start + 1; start >= 0 && i < end; i++)
                    {
                        string k = KeyOf(lines[i]);
                        if (k != null)
                            last = i;
                        if (k != null && Same(k, key))
                        {
                            found = i;
                            break;
                        }
                    }
                    if (value == null)
                    {
                        if (found >= 0)
                            lines.RemoveAt(found);
                    }
                    else if (found >= 0)
                        lines[found] = KeyOf(lines[found]) + "=" + value;
                    else if (start >= 0)
                        lines.Insert(last + 1, key + "=" + value);
                    else
                    {
                        lines.Add("[" + section + "]");
                        lines.Add(key + "=" + value);
                    }
                }
                using (StreamWriter writer = new StreamWriter(Local(file), false, enc))
                    foreach (string line in lines)
                        writer.WriteLine(line);
            }
            return 1;
        }
        catch
        {
            return 0;
        }
    }

    public static int GetDiskFreeSpace(string root, out uint sectorsPerCluster, out uint bytesPerSector, out uint freeClusters, out uint totalClusters)
    {
        sectorsPerCluster = 8;
        bytesPerSector = 512;
        freeClusters = totalClusters = 0;
        try
        {
            DriveInfo drive = new DriveInfo(Local(root));
            freeClusters = (uint)Math.Min(uint.MaxValue, drive.AvailableFreeSpace / 4096);
            totalClusters = (uint)Math.Min(uint.MaxValue, drive.TotalSize / 4096);
            return 1;
        }
        catch
        {
            return Directory.Exists(Local(root)) ? 1 : 0;
        }
    }

    public static uint GetCompressedFileSize(string path, out uint high)
    {
        high = 0;
        try
        {
            long length = new FileInfo(Local(path)).Length;
            high = (uint)(length >> 32);
            return (uint)(length & 0xFFFFFFFF);
        }
        catch
        {
            return uint.MaxValue;
        }
    }

    public static bool PathFileExists(string path)
    {
        return !string.IsNullOrEmpty(path) && (File.Exists(Local(path)) || Directory.Exists(Local(path)));
    }

    /// <summary>SearchPath: the given folder, else the exe folder, the current folder and PATH.</summary>
    public static uint SearchPath(string folder, string fileName, string extension, uint size, StringBuilder buffer)
    {
        if (string.IsNullOrEmpty(fileName))
            return 0;
        string name = Local(fileName);
        if (!string.IsNullOrEmpty(extension) && !Path.HasExtension(name))
            name += extension;
        List<string> folders = new List<string>();
        if (folder != null)
            folders.Add(Local(folder));
        else
        {
            folders.Add(AppDomain.CurrentDomain.BaseDirectory);
            folders.Add(Environment.CurrentDirectory);
            folders.Add(Environment.SystemDirectory);
            folders.AddRange((Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator));
        }
        foreach (string dir in folders)
        {
            try
            {
                string full = Path.GetFullPath(Path.IsPathRooted(name) || string.IsNullOrEmpty(dir) ? name : Path.Combine(dir, name));
                if (!File.Exists(full))
                    continue;
                if (full.Length + 1 > size)
                    return (uint)full.Length + 1;
                buffer.Length = 0;
                buffer.Append(full);
                return (uint)full.Length;
            }
            catch { }
        }
        return 0;
    }
}
