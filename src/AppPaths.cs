/// <summary>The files of the About window's folder that may be sibling programs.</summary>
public static class OsDirectoryFiles
{
    public const string SearchPattern = "*.exe";
}

/// <summary>Fixed parts of paths under the program's folder.</summary>
public static class ProgramFolderPaths
{
    /// <summary>The option INI beside the program.</summary>
    public const string IniOptions = "\\Options.ini";
    /// <summary>Between the program's folder and a configured data folder name.</summary>
    public const string PersonalData = "\\PersonalData\\";
}

/// <summary>Section and key of the configured data folder in the option INI.</summary>
public static class OsIniPath
{
    public const string LocalData = "LocalData";
    public const string LocalDataPath = "LocalDataPath";
}
