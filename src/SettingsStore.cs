/*
 * Reads settings from an IniFile in the given folder, always from one fixed section, and turns
 * colour text into Color values. ReadValue swallows any exception and returns an empty string
 * instead. ConvertFromHTML sends trimmed text starting with "#" to ColorTranslator.FromHtml and
 * anything else, null included, to ParseColor. Any colour that fails to parse comes back as an
 * empty Color. The alias methods only forward to these two, and Dispose releases the IniFile.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Drawing;

public sealed class SettingsStore : IDisposable
{
    private IniFile store;
    public SettingsStore(string folder)
    {
        // The folder is joined to the fixed name with a backslash, so "C:\cfg" becomes
        // "C:\cfg\AAbout".
        store = new IniFile($"{folder}\\AAbout");
    }
    public string ReadValue(string key)
    {
        string result = string.Empty;
        try
        {
            result = store.ReadValue(@"__n36ce50187cd18637086a1642", key);
        }
        catch { }
        return result;
    }
    public string FormatColor(Color color)
    {
        return color.R.ToString() + @"__n863efc4503177f3f1a27fbc4" + color.G.ToString() + @"__n863efc4503177f3f1a27fbc4" + color.B.ToString();
    }
    public Color ParseColor(string text)
    {
        Color result = new Color();
        try
        {
            // Null text throws here, and the catch turns that into an empty Color.
            string[] parts = text.Split(new char[]{','});
            // "12,34,56" gives an opaque colour; missing parts, non-numbers or values outside
            // 0–255 throw.
            result = Color.FromArgb(255, Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]));
        }
        catch {}
        return result;
	}
    // The names the other programs' theme readers use for ReadValue and for the colour parsers;
    // a colour may be written "r,g,b" or "#rrggbb".
    public string Read(string key) { return ReadValue(key); }
    public string ReadColor(string key) { return ReadValue(key); }
    public string GetValue(string key) { return ReadValue(key); }
    public Color GetColor(string text) { return ConvertFromHTML(text); }
    public Color FixColorFromString(string text) { return ConvertFromHTML(text); }
    public Color getColorFromString(string text) { return ConvertFromHTML(text); }
    public Color ToColor(string text) { return ConvertFromHTML(text); }
    public string GetSetting(string key) { return ReadValue(key); }
    public string GetThemeValue(string key) { return ReadValue(key); }
    public string GetCode(string key) { return ReadValue(key); }
    public Color GetValidColorTheme(string text) { return ConvertFromHTML(text); }
    public Color ConvertFromHTML(string text)
    {
        if (text == null || !text.Trim().StartsWith("#"))
        {
            return ParseColor(text);
        }
        try
        {
            // Trimming lets " #FF0000" parse as red.
            return ColorTranslator.FromHtml(text.Trim());
        }
        catch { }
        return new Color();
    }
	public void Dispose()
	{
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}
	private void Dispose(bool disposing)
	{
		if(disposing)
		{
			this.store.Dispose();
		}
	}
}
