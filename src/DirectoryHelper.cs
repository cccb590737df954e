using System.IO;

/// <summary>
/// Folder checks of the base window and the archive reader.
/// </summary>
public static class DirectoryHelper
{
	/// <summary>
	/// Creates the base window's data folder (AppBase.DataFolder) when it is missing.
	/// </summary>
	public static void EnsureDirectories()
	{
		if (!string.IsNullOrEmpty(AppBase.DataFolder) && !DirectoryExists(AppBase.DataFolder))
		{
			Directory.CreateDirectory(AppBase.DataFolder);
		}
	}

	/// <summary>
	/// True when the folder exists.
	/// </summary>
	public static bool DirectoryExists(string _path)
	{
		return Directory.Exists(_path);
	}
}
