using System.IO;

/// <summary>
/// Start-up work of AppConfig once its settings are read: the theme folder it reads from exists,
/// as the base window's StartupHelper makes sure of for its own.
/// </summary>
public static class Bootstrapper
{
    public static void Initialize()
    {
        if (!string.IsNullOrEmpty(AppConfig.themeFolder) && !Directory.Exists(AppConfig.themeFolder))
            Directory.CreateDirectory(AppConfig.themeFolder);
    }
}
