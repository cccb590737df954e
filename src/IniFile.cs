/*
 * Reads and writes an INI file through the Win32 profile-string calls in IniApi, keeping only the
 * file path between calls. Reads grow their buffer and retry until the result fits. Failures
 * become an empty string, an empty array or false instead of an exception. GetLanguageFileName
 * reads a stored language setting. When that setting is empty, DefaultLanguage picks a file from
 * the UI culture and writes the choice back through WriteValue, so the first call also stores the
 * setting.
 */
using System;
using System.Text;
using System.Globalization;

public sealed class IniFile : IDisposable
{
    /// <summary>
    /// The only state. The constructor sets it, Dispose clears it to "", and every IniApi call and
    /// ReadAll use it as the file name.
    /// </summary>
    private string filePath;
    /// <summary>
    /// Stores the name as given and checks or opens nothing, so a missing or unreadable file shows
    /// up later only as empty or false results.
    /// </summary>
    public IniFile(string fileName)
    {
        filePath = fileName;
    }
    /// <summary>
    /// Any exception from ReadValue is swallowed, so a failed read counts as a missing value. A
    /// stored name such as "abc" becomes "abc.xml". An empty one hands the choice to
    /// DefaultLanguage, which returns a full file name and writes its choice under the same section
    /// and key.
    /// </summary>
    public string GetLanguageFileName()
    {
        string fileName = null;
        string storedName = null;
        try
        {
            storedName = ReadValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109);
        }
        catch { }

        if (string.IsNullOrEmpty(storedName))
        {
            fileName = DefaultLanguage();
        }
        else
        {
            fileName = storedName + ".xml";
        }
        return fileName;
    }
    /// <summary>
    /// Exceptions are swallowed and the call's result is ignored, so the caller gets no sign that a
    /// write failed.
    /// </summary>
    public void WriteValue(string section, string key, string value)
    {
        try
        {
            IniApi.WritePrivateProfileString(section, key, value, filePath);
        }
        catch { }
    }

    /// <summary>
    /// Returns the value text, or "" when the key is missing or empty or the call throws. The loop
    /// ends only when charsRead equals size, which each non-truncated branch forces. A
    /// 249-character value read into a buffer of 250 returns 249, so size becomes 500. The reread
    /// returns 249 again, so the buffer is trimmed to 249, size is set to 249 and the loop ends.
    /// </summary>
    public string ReadValue(string section, string key)
    {
        int size, charsRead;
        charsRead = 0;
        size = 250;
        System.Text.StringBuilder buffer = new System.Text.StringBuilder(size);
        try
        {
            do
            {
                charsRead = IniApi.GetPrivateProfileString(section, key, string.Empty, buffer, size, filePath);
                // A result of the buffer size minus 1 means the value may have been cut off, so the
                // buffer doubles and the read repeats; 250 grows to 500, then 1000.
                if ((charsRead > 0) && (charsRead == size - 1))
                {
                    size = size * 2;
                    // The next pass gets a fresh builder of the doubled capacity, and the cut-off
                    // text is thrown away.
                    buffer = new StringBuilder(size);
                }
                else
                {
                    if ((charsRead > 0) && (charsRead <= size))
                    {
                        // Trims the builder to the count the call reports, so no padding past the
                        // value is returned.
                        buffer.Length = charsRead;
                        // Setting size to charsRead makes the loop condition true, so a complete read ends
                        // the loop.
                        size = charsRead;
                    }
                    else
                    {
                        // Zero characters read means missing or empty; size = charsRead = 0 also ends the
                        // loop.
                        buffer = new StringBuilder(0);
                        size = charsRead;
                    }
                }
            } while (charsRead != size);
        }
        catch
        {
            // Any exception from the call yields "" in place of partial text.
            buffer = new StringBuilder(0);
        }
        return buffer.ToString();
    }
    /// <summary>
    /// Passes 0 in the value position rather than a string. A zero result from the call, or any
    /// exception, is reported as false.
    /// </summary>
    public bool RemoveValue(string section, string key)
    {
        try
        {
            if (IniApi.WritePrivateProfileString(section, key, 0, filePath) == 0)
            {
                return false;
            }
        }
        catch
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Follows the same pattern as RemoveValue, with 0 in the key position and "" as the value. The
    /// result is true only when the call returns non-zero and nothing throws.
    /// </summary>
    public bool RemoveSection(string section)
    {
        try
        {
            if (IniApi.WritePrivateProfileString(section, 0, string.Empty, filePath) == 0)
            {
                return false;
            }
        }
        catch
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// With 0 as the section, the Win32 call fills the buffer with every section name, each ended
    /// by a null and the whole list by a second null. A result of size - 2 or more means the list
    /// may be cut off, so the buffer doubles (500, 1000, ...) and the read repeats. Bytes are
    /// decoded as ASCII, so non-ASCII characters come back as '?'. An empty file or any exception
    /// gives an empty array.
    /// </summary>
    public string[] ReadSectionNames()
    {
        int size, charsRead;
        string[] names;
        try
        {
            size = 500;
            while (true)
            {
                byte[] buffer = new byte[size];
                charsRead = IniApi.GetPrivateProfileString(0, string.Empty, string.Empty, buffer, size, filePath);
                if (charsRead >= (size - 2))
                {
                    size = size * 2;
                }
                else
                {
                    // Drops the last null before splitting so no trailing empty entry appears; for
                    // "a\0b\0\0", charsRead is 4 and "a\0b" splits into two names.
                    string nameList = System.Text.Encoding.ASCII.GetString(buffer, 0, (charsRead - (charsRead > 0 ? 1 : 0)));
                    if (string.IsNullOrEmpty(nameList))
                    {
                        names = new string[0];
                    }
                    else
                    {
                        names = nameList.Split('\0');
                    }
                    break;
                }
            }
        }
        catch
        {
            names = new string[0];
        }
        return names;
    }
    /// <summary>
    /// Works like ReadSectionNames but lists the key names of one section, with 0 in the key
    /// position. A missing section gives an empty array.
    /// </summary>
    public string[] ReadKeyNames(string section)
    {
        int size, charsRead;
        string[] names;
        try
        {
            size = 500;
            while (true)
            {
                byte[] buffer = new byte[size];
                charsRead = IniApi.GetPrivateProfileString(section, 0, string.Empty, buffer, size, filePath);
                if (charsRead >= (size - 2))
                {
                    size = size * 2;
                }
                else
                {
                    // The same trailing-null trim as in ReadSectionNames, so the split yields no
                    // empty last entry.
                    string nameList = System.Text.Encoding.ASCII.GetString(buffer, 0, (charsRead - (charsRead > 0 ? 1 : 0)));
                    if (string.IsNullOrEmpty(nameList))
                    {
                        names = new string[0];
                    }
                    else
                    {
                        names = nameList.Split('\0');
                    }
                    break;
                }
            }
        }
        catch
        {
            names = new string[0];
        }
        return names;
    }
    /// <summary>
    /// Tests the prefix of the current UI culture name in the order shown, so a culture such as
    /// "de-DE" takes the "de" branch. Each branch writes a value under the same section and key
    /// before choosing the file name, so the setting is stored even if the fallback below later
    /// replaces it.
    /// </summary>
    private string DefaultLanguage()
    {
        string fileName = string.Empty;
        if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("el"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark023);
            fileName = ClzEnvLangResDir.Ark024;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ar"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark003);
            fileName = ClzEnvLangResDir.Ark004;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("de"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark059);
            fileName = ClzEnvLangResDir.Ark056;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ro"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark066);
            fileName = ClzEnvLangResDir.Ark051;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("cs"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark033);
            fileName = ClzEnvLangResDir.Ark020;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("es"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark048);
            fileName = ClzEnvLangResDir.Ark058;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("nl"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark124);
            fileName = ClzEnvLangResDir.Ark132;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("pt"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark107);
            fileName = ClzEnvLangResDir.Ark090;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("zh"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark042);
            fileName = ClzEnvLangResDir.Ark030;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("fr"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark069);
            fileName = ClzEnvLangResDir.Ark062;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("sv"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark113);
            fileName = ClzEnvLangResDir.Ark099;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ru"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark081);
            fileName = ClzEnvLangResDir.Ark075;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("tr"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark118);
            fileName = ClzEnvLangResDir.Ark116;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("hu"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark036);
            fileName = ClzEnvLangResDir.Ark026;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("it"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark078);
            fileName = ClzEnvLangResDir.Ark070;
        }
        else
        {
            // Any culture not listed gets the same stored value and file as the "it" branch.
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark078);
            fileName = ClzEnvLangResDir.Ark070;
        }
        // If the chosen file is missing from the working directory, fall back to whichever of two
        // other files exists; if neither exists, fileName stays unchanged.
        if (!FilePathResolver.FileExists(System.Environment.CurrentDirectory + ClzEnvLangResDir.Ark014 + fileName))
        {
            // The path is built by plain concatenation onto CurrentDirectory, so the result
            // depends on the working directory at call time. The first fallback stores and returns
            // the same pair as the "it" branch, and the second the same pair as the "el" branch.
            if (FilePathResolver.FileExists(System.Environment.CurrentDirectory + ClzEnvLangResDir.Ark013))
            {
                WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark078);
                fileName = ClzEnvLangResDir.Ark070;
            }
            else
            {
                if (FilePathResolver.FileExists(System.Environment.CurrentDirectory + ClzEnvLangResDir.Ark002))
                {
                    WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark023);
                    fileName = ClzEnvLangResDir.Ark024;
                }
            }
        }
        return fileName;
    }
    /// <summary>
    /// The whole file as text, or "" when it cannot be read.
    /// </summary>
    public string ReadAll()
    {
        try
        {
            return System.IO.File.ReadAllText(filePath);
        }
        catch { }
        return string.Empty;
    }
    // The names the other programs' INI readers use for ReadValue, WriteValue and ReadAll.
    public string Read(string section, string key) { return ReadValue(section, key); }
    public string Read() { return ReadAll(); }
    public void Write(string section, string key, string value) { WriteValue(section, key, value); }
    public string GetValue(string section, string key) { return ReadValue(section, key); }
    public string Value(string section, string key) { return ReadValue(section, key); }
    /// <summary>
    /// Value is overloaded by argument count: two arguments read and three write.
    /// </summary>
    public void Value(string section, string key, string value) { WriteValue(section, key, value); }
    /// <summary>
    /// Only the path is cleared, since the object holds nothing unmanaged. Calls made after Dispose
    /// still run, with "" as the file name.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected void Dispose(bool disposing)
    {
        if (disposing)
        {
            filePath = string.Empty;
        }
    }
}
