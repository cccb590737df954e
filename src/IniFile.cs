using System;
using System.Text;
using System.Globalization;

/// <summary>
/// Wraps the Win32 profile API for one INI file; every method swallows failures and returns an
/// empty or false result instead of throwing.
/// </summary>
public sealed class IniFile : IDisposable
{
    private string data1;
    public IniFile(string fileName)
    {
        data1 = fileName;
    }
    /// <summary>
    /// Returns the language file name; a stored name gets ".xml" appended, and an empty or
    /// unreadable setting falls back to the culture-based default.
    /// </summary>
    public string ResolveLocation()
    {
        string r = null;
        string result = null;
        try
        {
            result = ReadValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109);
        }
        catch { }

        if (string.IsNullOrEmpty(result))
        {
            r = DefaultLanguage();
        }
        else
        {
            r = result + ".xml";
        }
        return r;
    }
    public void WriteValue(string section, string key, string value)
    {
        try
        {
            IniApi.WritePrivateProfileString(section, key, value, data1);
        }
        catch { }
    }

    /// <summary>
    /// Returns an empty string when the key is missing, the file is unreadable or the call fails.
    /// </summary>
    public string ReadValue(string skt, string kss)
    {
        int ci, rd;
        rd = 0;
        ci = 250;
        System.Text.StringBuilder resu = new System.Text.StringBuilder(ci);
        try
        {
            do
            {
                // GetPrivateProfileString returns the count of characters copied, excluding the
                // terminator.
                rd = IniApi.GetPrivateProfileString(skt, kss, string.Empty, resu, ci, data1);
                // A result of the buffer size minus 1 means the value may have been cut off, so the
                // buffer doubles and the read repeats; 250 grows to 500, then 1000.
                if ((rd > 0) && (rd == ci - 1))
                {
                    ci = ci * 2;
                    resu = new StringBuilder(ci);
                }
                else
                {
                    if ((rd > 0) && (rd <= ci))
                    {
                        resu.Length = rd;
                        // Setting ci to rd makes the loop condition true, so a complete read ends
                        // the loop.
                        ci = rd;
                    }
                    else
                    {
                        // Zero characters read means missing or empty; ci = rd = 0 also ends the
                        // loop.
                        resu = new StringBuilder(0);
                        ci = rd;
                    }
                }
            } while (rd != ci);
        }
        catch
        {
            resu = new StringBuilder(0);
        }
        return resu.ToString();
    }
    public bool RemoveValue(string section, string key)
    {
        try
        {
            // Passing 0 as the value asks the profile API to delete the key; a zero return means
            // the write failed.
            if (IniApi.WritePrivateProfileString(section, key, 0, data1) == 0)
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
    public bool RemoveSection(string section)
    {
        try
        {
            // Passing 0 as the key removes the whole section with all its keys.
            if (IniApi.WritePrivateProfileString(section, 0, string.Empty, data1) == 0)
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
    /// Reads all section names, which the API returns as a list separated by nulls and ended by two
    /// nulls.
    /// </summary>
    public string[] ReadSectionNames()
    {
        int size, rd;
        string[] split;
        try
        {
            size = 500;
            while (true)
            {
                byte[] buf = new byte[size];
                // A 0 section asks the API for the section names rather than a value.
                rd = IniApi.GetPrivateProfileString(0, string.Empty, string.Empty, buf, size, data1);
                // A count of size - 2 signals the list was truncated, so the buffer doubles from
                // 500 until the list fits.
                if (rd >= (size - 2))
                {
                    size = size * 2;
                }
                else
                {
                    // Drops the last null before splitting so no trailing empty entry appears; for
                    // "a\0b\0\0", rd is 4 and "a\0b" splits into two names.
                    string alls = System.Text.Encoding.ASCII.GetString(buf, 0, (rd - (rd > 0 ? 1 : 0)));
                    if (string.IsNullOrEmpty(alls))
                    {
                        split = new string[0];
                    }
                    else
                    {
                        split = alls.Split('\0');
                    }
                    break;
                }
            }
        }
        catch
        {
            split = new string[0];
        }
        return split;
    }
    /// <summary>
    /// Same buffer-growing scheme as ReadSectionNames, but a 0 key asks for the key names of one
    /// section.
    /// </summary>
    public string[] ReadKeyNames(string skt)
    {
        int size, rd;
        string[] split;
        try
        {
            size = 500;
            while (true)
            {
                byte[] buf = new byte[size];
                rd = IniApi.GetPrivateProfileString(skt, 0, string.Empty, buf, size, data1);
                if (rd >= (size - 2))
                {
                    size = size * 2;
                }
                else
                {
                    string alls = System.Text.Encoding.ASCII.GetString(buf, 0, (rd - (rd > 0 ? 1 : 0)));
                    if (string.IsNullOrEmpty(alls))
                    {
                        split = new string[0];
                    }
                    else
                    {
                        split = alls.Split('\0');
                    }
                    break;
                }
            }
        }
        catch
        {
            split = new string[0];
        }
        return split;
    }
    /// <summary>
    /// Matches the two-letter prefix of the UI culture, stores the choice in the INI file and
    /// returns the file name to load; unmatched cultures get the same choice as "it".
    /// </summary>
    private string DefaultLanguage()
    {
        string r = string.Empty;
        if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("el"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark023);
            r = ClzEnvLangResDir.Ark024;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ar"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark003);
            r = ClzEnvLangResDir.Ark004;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("de"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark059);
            r = ClzEnvLangResDir.Ark056;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ro"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark066);
            r = ClzEnvLangResDir.Ark051;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("cs"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark033);
            r = ClzEnvLangResDir.Ark020;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("es"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark048);
            r = ClzEnvLangResDir.Ark058;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("nl"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark124);
            r = ClzEnvLangResDir.Ark132;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("pt"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark107);
            r = ClzEnvLangResDir.Ark090;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("zh"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark042);
            r = ClzEnvLangResDir.Ark030;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("fr"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark069);
            r = ClzEnvLangResDir.Ark062;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("sv"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark113);
            r = ClzEnvLangResDir.Ark099;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ru"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark081);
            r = ClzEnvLangResDir.Ark075;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("tr"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark118);
            r = ClzEnvLangResDir.Ark116;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("hu"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark036);
            r = ClzEnvLangResDir.Ark026;
        }
        else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("it"))
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark078);
            r = ClzEnvLangResDir.Ark070;
        }
        else
        {
            WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark078);
            r = ClzEnvLangResDir.Ark070;
        }
        // If the chosen file is missing from the working directory, fall back to whichever of two
        // other files exists; if neither exists, r stays unchanged.
        if (!FilePathResolver.FileExists(System.Environment.CurrentDirectory + ClzEnvLangResDir.Ark014 + r))
        {
            if (FilePathResolver.FileExists(System.Environment.CurrentDirectory + ClzEnvLangResDir.Ark013))
            {
                WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark078);
                r = ClzEnvLangResDir.Ark070;
            }
            else
            {
                if (FilePathResolver.FileExists(System.Environment.CurrentDirectory + ClzEnvLangResDir.Ark002))
                {
                    WriteValue(ClzEnvLangResDir.Ark001, ClzEnvLangResDir.Ark109, ClzEnvLangResDir.Ark023);
                    r = ClzEnvLangResDir.Ark024;
                }
            }
        }
        return r;
    }
    /// <summary>
    /// The whole file as text, or "" when it cannot be read.
    /// </summary>
    public string ReadAll()
    {
        try
        {
            return System.IO.File.ReadAllText(data1);
        }
        catch { }
        return string.Empty;
    }
    // The names the other programs' INI readers use for ReadValue, WriteValue and ReadAll.
    public string Read(string section, string key) { return ReadValue(section, key); }
    public string Read() { return ReadAll(); }
    public void Write(string section, string key, string value) { WriteValue(section, key, value); }
    public string GetValue(string section, string key) { return ReadValue(section, key); }
    public string di(string section, string key) { return ReadValue(section, key); }
    public string Value(string section, string key) { return ReadValue(section, key); }
    public void Value(string section, string key, string value) { WriteValue(section, key, value); }
    public void Dispose()
    {
        Dispose2(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only clears the stored path; no unmanaged handle is held.
    /// </summary>
    protected void Dispose2(bool disposing)
    {
        if (disposing)
        {
            data1 = string.Empty;
        }
    }
}
