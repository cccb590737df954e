using System.Diagnostics;
using System.IO;

/// <summary>
/// Name and version-resource reads for a file path, used by the base window's start check and
/// title and by the report header.
/// </summary>
public static class NameHelper
{
	public static string GetFileName(string _path)
	{
		return Path.GetFileName(_path);
	}

	/// <summary>
	/// The file version of the version resource, or an empty string when there is none.
	/// </summary>
	public static string GetFileVersion(string _path)
	{
		try
		{
			return FileVersionInfo.GetVersionInfo(_path).FileVersion ?? string.Empty;
		}
		catch
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// The window title of a program: PathHelper.GetFileTitle.
	/// </summary>
	public static string GetAssemblyProduct(string _path)
	{
		return PathHelper.GetFileTitle(_path);
	}
}
