using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// The texts of the user-interface language, read from the INI file
/// <c>Languages\&lt;two-letter language code&gt;.ini</c> beside the program ([section] key=text).
/// A text the file lacks comes back as its key, so the key is the default text. The programs call
/// this one class under several names and members.
/// </summary>
public class Localizer
{
    private readonly IniFile texts;
    private readonly bool rightToLeft;

    public Localizer()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        string file = Path.Combine(Application.StartupPath, "Languages", culture.TwoLetterISOLanguageName + ".ini");
        texts = new IniFile(file);
        // Right to left only when a file of a right-to-left language is really there.
        rightToLeft = culture.TextInfo.IsRightToLeft && File.Exists(file);
    }

    public string GetText(string section, string key)
    {
        string text = texts.ReadValue(section, key);
        return string.IsNullOrEmpty(text) ? key : text;
    }

    public string GetString(string section, string key) { return GetText(section, key); }
    public string Translate(string section, string key) { return GetText(section, key); }
    public string toArabicMessageBox(string section, string key) { return GetText(section, key); }
    public string Read(string section, string key) { return GetText(section, key); }
    public string GetResValue(string section, string key) { return GetText(section, key); }

    /// <summary>The loaded language is written right to left.</summary>
    public bool IsRightToLeft() { return rightToLeft; }
    public bool isItArabic() { return rightToLeft; }
    public bool IsLoaded() { return rightToLeft; }
    public bool HasLocalTexts() { return rightToLeft; }
}

public class EnvironmentInfo : Localizer { }

public class Translator : Localizer { }
