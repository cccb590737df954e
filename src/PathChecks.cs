using System.IO;

/// <summary>
/// Path tests shared by FileLocator and FilePathResolver.
/// </summary>
public static class PathChecks {
	/// <summary>
	/// True only for an existing folder; a file, a missing path or an unreadable one gives false.
	/// </summary>
	public static bool IsDirectory(string path) {
		try {
			return (File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory;
		}
		catch { }
		return false;
	}
}
