/*
 * Turns a path string that may name several files into the paths of those files, and reports file
 * sizes and existence. ResolveInstalledPaths expands the string and calls ResolvePart, which sends
 * drive-rooted text to ResolveOnDrive and other text to ResolveWithoutDrive. Each of those finds a
 * leading file, adds it to a shared list and passes the leftover text to ResolveRemainder.
 * ResolveRemainder raises a shared expected count for each further part and recurses into
 * ResolvePart. A file is found as given, with an extension appended, or through TrySearchPath, and
 * the list is kept only if its length equals the expected count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

public static class FileLocator {
	/// <summary>
	/// Size on disk is the size GetCompressedFileSize reports, rounded up to whole clusters of the
	/// file's root drive. Any failure, including a zero cluster size, returns 0.
	/// </summary>
	public static long GetSizeOnDisk(string path) {
		try {
			FileInfo info = new FileInfo(path);
			uint sectorsPerCluster, bytesPerSector, freeClusters, totalClusters;
			if (NativeMethods.GetDiskFreeSpace(info.Directory.Root.FullName, out sectorsPerCluster, out bytesPerSector, out freeClusters, out totalClusters) != 0) {
				uint clusterSize = sectorsPerCluster * bytesPerSector;
				uint highSize;
				uint lowSize = NativeMethods.GetCompressedFileSize(path, out highSize);
				// 0xFFFFFFFF with no high part is the failure value of a missing or unreadable file.
				if (lowSize == uint.MaxValue && highSize == 0) {
					return 0;
				}
				// Joins the two 32-bit halves, then rounds up: 5000 bytes with 4096-byte clusters
				// gives (5000 + 4095) / 4096 = 2 clusters, so 8192.
				return (long)(((ulong)highSize << 32 | lowSize) + clusterSize - 1) / clusterSize * clusterSize;
			}
		}
		catch { }
		return 0;
	}

	/// <summary>
	/// Returns 0 for a missing file or any error, so 0 does not tell an empty file from a failure.
	/// </summary>
	public static long GetFileSize(string path) {
		try {
			return new FileInfo(path).Length;
		}
		catch { }
		return 0;
	}

	/// <summary>
	/// A path counts if its expanded form is a file, or if PathFileExists accepts the unexpanded
	/// form and the expanded form is not a directory. Exceptions give false.
	/// </summary>
	public static bool FileExists(string path) {
		try {
			string expanded = MachineKeyProvider.ExpandPath(path);
			if (File.Exists(expanded) || (NativeMethods.PathFileExists(path) && !PathChecks.IsDirectory(expanded))) {
				return true;
			}
		}
		catch { }
		return false;
	}

	/// <summary>
	/// Returns the files the string names, or an empty list when any counted part is unresolved.
	/// expectedCount starts at 1 for the leading path.
	/// </summary>
	public static List<string> ResolveInstalledPaths(string path, bool acceptUnresolved) {
		List<string> paths = new List<string>();
		int expectedCount = 1;
		try {
			path = MachineKeyProvider.ExpandPath(path);
			if (Regex.Match(path, StringTable.Get(-365112192)).Success) {
				path = path.Substring(0, path.LastIndexOf(StringTable.Get(-365112176)));
			}
			ResolvePart(ref path, ref paths, ref expectedCount, false);
			// Fallbacks run only on a 64-bit OS when the first pass found nothing. Each one edits
			// path in place, so a later retry sees the earlier replacement.
			if (paths.Count == 0 && Environment.Is64BitOperatingSystem) {
				expectedCount = 1;
				// The x86 test stops a path already under the x86 Program Files folder from being
				// rewritten, as that folder's path can contain the plain ProgramFiles text.
				if (path.ToLower().Contains(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles).ToLower()) &&
				!path.ToLower().Contains(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86).ToLower())) {
					path = MachineKeyProvider.ReplaceText(path,
					Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86));
					ResolvePart(ref path, ref paths, ref expectedCount, false);
				}
				if (path.ToLower().Contains(Environment.GetFolderPath(Environment.SpecialFolder.System).ToLower())) {
					path = MachineKeyProvider.ReplaceText(path, Environment.GetFolderPath(Environment.SpecialFolder.System),
					Environment.GetFolderPath(Environment.SpecialFolder.SystemX86));
					ResolvePart(ref path, ref paths, ref expectedCount, false);
				}
				// Without a drive, a plain name is looked up in a folder derived from the System
				// folder. With acceptUnresolved a path that the retries did not find either is kept
				// as given.
				if (!ContainsDrive(path) && !acceptUnresolved) {
					string found = string.Empty;
					if (TrySearchPath(path, MachineKeyProvider.ReplaceText(Environment.GetFolderPath(Environment.SpecialFolder.System),
						StringTable.Get(-365112168), StringTable.Get(-365112151)), out found)) {
						paths.Add(found);
					}
				}
				else if (acceptUnresolved && paths.Count == 0) {
					paths.Add(path);
				}
			}
			// All or nothing: a string with two drive paths raises expectedCount to 2, and if only
			// the first resolves, the one found path is dropped.
			if (paths.Count != expectedCount) {
				paths = new List<string>();
			}
		}
		catch { }
		return paths;
	}

	/// <summary>
	/// Passes acceptUnresolved through, so on a 64-bit OS a string that nothing resolves is
	/// returned unresolved and this reports true.
	/// </summary>
	public static bool HasInstalledPath(string path, bool acceptUnresolved) {
		try {
			if (ResolveInstalledPaths(path, acceptUnresolved).Count > 0) {
				return true;
			}
		}
		catch { }
		return false;
	}

	/// <summary>
	/// Text whose first three characters hold a drive root goes to ResolveOnDrive only if that
	/// drive is ready. Other text goes to ResolveWithoutDrive unless driveOnly is set. Null or
	/// empty text adds nothing.
	/// </summary>
	private static void ResolvePart(ref string path, ref List<string> paths, ref int count, bool driveOnly) {
		if (string.IsNullOrEmpty(path)) {
			return;
		}
		if (ContainsDrive(path.Substring(0, Math.Min(3, path.Length)))) {
			if (!StartsWithReadyDrive(path)) {
				return;
			}
			ResolveOnDrive(ref path, ref paths, ref count);
			return;
		}
		if (!driveOnly) {
			ResolveWithoutDrive(ref path, ref paths, ref count);
		}
	}

	/// <summary>
	/// Tries the whole text as a file first, and accepts a directory only as a later part, once the
	/// list already holds a path. Otherwise a first piece is split off, by ExtractFirstPath or else
	/// at the first -365112134 entry. On a hit the rest goes to ResolveRemainder; if nothing hits,
	/// nothing is added.
	/// </summary>
	private static void ResolveOnDrive(ref string path, ref List<string> paths, ref int count) {
		string first = string.Empty;
		string rest = string.Empty;
		string found = string.Empty;
		if (TryResolveFile(ref path)) {
			paths.Add(path);
			return;
		}
		if (PathChecks.IsDirectory(path) && paths.Count > 0) {
			paths.Add(path);
			return;
		}
		if (path.Contains(StringTable.Get(-365112176))) {
			ExtractFirstPath(ref path, ref first);
			rest = MachineKeyProvider.ReplaceText(path, first, string.Empty);
			// rest was cut from the text as written, so an extension TryResolveFile appends to
			// first does not affect it.
			if (TryResolveFile(ref first)) {
				paths.Add(first);
				ResolveRemainder(ref rest, ref paths, ref count);
				return;
			}
			if (TrySearchPath(first, null, out found)) {
				paths.Add(found);
				ResolveRemainder(ref rest, ref paths, ref count);
				return;
			}
		}
		if (path.Contains(StringTable.Get(-365112134))) {
			int separator = path.IndexOf(StringTable.Get(-365112134));
			first = path.Substring(0, separator);
			rest = path.Substring(separator + 1);
			if (TryResolveFile(ref first)) {
				paths.Add(first);
				ResolveRemainder(ref rest, ref paths, ref count);
				return;
			}
			if (TrySearchPath(first, null, out found)) {
				paths.Add(found);
				ResolveRemainder(ref rest, ref paths, ref count);
				return;
			}
		}
	}

	/// <summary>
	/// Sets first to the leading path of a multi-path string and leaves it as passed in when no
	/// rule applies. After the last -365112176 entry it cuts at the next -365112126 entry, else at
	/// the next -365112134 entry, else before the first -365112118 entry. Wherever a second drive
	/// root lies in the text being cut, first instead ends before that root and loses any ';' at
	/// its ends. It is then cut again at a -365112126 entry after its own last -365112176 entry.
	/// </summary>
	private static void ExtractFirstPath(ref string path, ref string first) {
		int slash = path.LastIndexOf(StringTable.Get(-365112176));
		if (slash > -1) {
			int space = path.IndexOf(StringTable.Get(-365112126), slash + 1);
			string head;
			int separator, quote;
			if (space > -1) {
				first = path.Substring(0, space).Trim();
				// Substring(2) skips the first two characters, the leading drive letter and colon
				// here, so the path's own root is not found. The +2 maps the index back, so 10 in
				// the substring is 12 in path.
				if (ContainsDrive(path.Substring(2))) {
					int driveIndex = IndexOfDrive(path.Substring(2)) + 2;
					first = path.Substring(0, driveIndex).Trim(new char[] {
					';'});
					slash = first.LastIndexOf(StringTable.Get(-365112176));
					if (slash > -1) {
						space = first.IndexOf(StringTable.Get(-365112126), slash + 1);
						if (space > -1) {
							first = first.Substring(0, space).Trim();
							return;
						}
					}
				}
				else {
					return;
				}
			}
			else {
				separator = path.IndexOf(StringTable.Get(-365112134), slash + 1);
				if (separator > -1) {
					first = path.Substring(0, separator).Trim();
					if (ContainsDrive(first.Substring(2))) {
						int driveIndex = IndexOfDrive(first.Substring(2)) + 2;
						first = first.Substring(0, driveIndex).Trim(new char[] {
						';'});
						slash = first.LastIndexOf(StringTable.Get(-365112176));
						if (slash > -1) {
							space = first.IndexOf(StringTable.Get(-365112126), slash + 1);
							if (space > -1) {
								first = first.Substring(0, space).Trim();
								return;
							}
						}
					}
					else {
						return;
					}
				}
				if (path.Contains(StringTable.Get(-365112118))) {
					quote = path.IndexOf(StringTable.Get(-365112118));
					if (quote > -1) {
						first = path.Substring(0, quote).Trim();
						return;
					}
				}
				head = path.Substring(0, slash);
				if (ContainsDrive(head.Substring(2))) {
					int driveIndex = IndexOfDrive(head.Substring(2)) + 2;
					first = head.Substring(0, driveIndex).Trim(new char[] {
					';'});
					slash = first.LastIndexOf(StringTable.Get(-365112176));
					if (slash > -1) {
						space = first.IndexOf(StringTable.Get(-365112126), slash + 1);
						if (space > -1) {
							first = first.Substring(0, space).Trim();
							return;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Looks pieces up with TrySearchPath: the whole text, then the text before the first
	/// -365112126 entry, then the text before the first -365112134 entry or its last
	/// -365112126-separated word, then the text after the last -365112176 entry. The first hit is
	/// added, and any text after that piece goes to ResolveRemainder.
	/// </summary>
	private static void ResolveWithoutDrive(ref string path, ref List<string> paths, ref int count) {
		string part = string.Empty;
		int index;
		string found;
		int slash, previous;
		string rest = string.Empty;
		found = string.Empty;
		if (TrySearchPath(path, null, out found)) {
			paths.Add(found);
			return;
		}
		index = path.IndexOf(StringTable.Get(-365112126));
		if (index > -1) {
			part = path.Substring(0, index).Trim();
			rest = path.Substring(index + 1);
			if (TrySearchPath(part, null, out found)) {
				paths.Add(found);
				ResolveRemainder(ref rest, ref paths, ref count);
				return;
			}
		}
		if (path.Contains(StringTable.Get(-365112134))) {
			int separator = path.IndexOf(StringTable.Get(-365112134));
			if (separator > -1) {
				part = path.Substring(0, separator);
				rest = path.Substring(separator + 1);
				if (TrySearchPath(part, null, out found)) {
					paths.Add(found);
					ResolveRemainder(ref rest, ref paths, ref count);
					return;
				}
				if (part.Contains(StringTable.Get(-365112126))) {
					index = part.LastIndexOf(StringTable.Get(-365112126));
					if (TrySearchPath(part.Substring(index + 1), null, out found)) {
						paths.Add(found);
						ResolveRemainder(ref rest, ref paths, ref count);
						return;
					}
				}
			}
		}
		if (path.Contains(StringTable.Get(-365112176))) {
			slash = path.LastIndexOf(StringTable.Get(-365112176));
			if (slash > -1) {
				index = path.IndexOf(StringTable.Get(-365112126), slash + 1);
				if (index > -1) {
					part = path.Substring(slash + 1, index - (slash + 1));
					if (TrySearchPath(part, null, out found)) {
						paths.Add(found);
						try {
							rest = path.Substring(index + 1);
							ResolveRemainder(ref rest, ref paths, ref count);
						}
						catch { }
						return;
					}
				}
				else {
					part = path.Substring(slash + 1);
					if (TrySearchPath(part, null, out found)) {
						paths.Add(found);
						return;
					}
					// Walks back through earlier -365112176 entries, trying longer tails: for
					// segments a, b, c it tries c above, then b with c. The whole text was already
					// tried at the start.
					previous = slash;
					do {
						previous = previous > 0 ? path.LastIndexOf(StringTable.Get(-365112176), previous - 1) : -1;
						if (previous > -1) {
							part = path.Substring(previous + 1);
							if (TrySearchPath(part, null, out found)) {
								paths.Add(found);
								return;
							}
						}
					}
					while (previous > -1);
				}
			}
		}
		// Text starting with the -365112118 or -365112110 entry is kept unresolved, so it still
		// counts toward the expected total.
		if (path.Trim().StartsWith(StringTable.Get(-365112118)) || path.Trim().StartsWith(StringTable.Get(-365112110))) {
			paths.Add(path);
		}
	}

	/// <summary>
	/// Decides whether leftover text holds another path, raising count once for each one it passes
	/// on. Text containing any drive root restarts at that root and drops what comes before it.
	/// Otherwise leading -365112134 entries are stripped one character at a time, and the rest is
	/// resolved only if another -365112134 entry remains. Anything else is ignored and count stays
	/// unchanged.
	/// </summary>
	private static void ResolveRemainder(ref string rest, ref List<string> paths, ref int count) {
		if (ContainsDrive(rest)) {
			count++;
			// IndexOfDrive uses the first root in GetDrives order that occurs, which is not always
			// the leftmost one in the text.
			int driveIndex = IndexOfDrive(rest);
			rest = rest.Substring(driveIndex);
			ResolvePart(ref rest, ref paths, ref count, false);
			return;
		}
		while (rest.StartsWith(StringTable.Get(-365112134))) {
			rest = rest.Substring(1);
		}
		if (rest.Contains(StringTable.Get(-365112134))) {
			count++;
			ResolvePart(ref rest, ref paths, ref count, false);
			return;
		}
	}

	/// <summary>
	/// Looks fileName up with SearchPath in searchPath, or in the default order when that is null
	/// or empty, and returns the full path in found. WOW64 redirection is off during the search so
	/// a 32-bit process sees the real System folder, and it is restored even after a throw. A name
	/// ending in neither -365112102 nor -365112089 is retried with each as the default extension,
	/// -365112089 first.
	/// </summary>
	private static bool TrySearchPath(string fileName, string searchPath, out string found) {
		IntPtr redirection = IntPtr.Zero;
		NativeMethods.Wow64DisableWow64FsRedirection(ref redirection);
		StringBuilder buffer = new StringBuilder(1000);
		found = string.Empty;
		bool result = false;
		try {
			if (NativeMethods.SearchPath(string.IsNullOrEmpty(searchPath) ? null : searchPath, fileName, null, (uint)buffer.Capacity, buffer, null) != 0) {
				found = buffer.ToString();
				result = true;
			}
			else if (!fileName.ToLower().EndsWith(StringTable.Get(-365112102)) && !fileName.ToLower().EndsWith(StringTable.Get(-365112089))) {
				if (NativeMethods.SearchPath(string.IsNullOrEmpty(searchPath) ? null : searchPath, fileName, StringTable.Get(-365112089), (uint)buffer.Capacity, buffer, null) != 0) {
					found = buffer.ToString();
					result = true;
				}
				else if (NativeMethods.SearchPath(string.IsNullOrEmpty(searchPath) ? null : searchPath, fileName, StringTable.Get(-365112102), (uint)buffer.Capacity, buffer, null) != 0) {
					found = buffer.ToString();
					result = true;
				}
			}
		}
		catch { }
		NativeMethods.Wow64RevertWow64FsRedirection(redirection);
		return result;
	}

	/// <summary>
	/// May append an extension to path. A hit found only on the search path sets path to the file
	/// found there.
	/// </summary>
	private static bool TryResolveFile(ref string path) {
		// The name as written beats an appended -365112089 entry, which beats -365112102, and the
		// search path is tried last. Separate catches let each step run even after an earlier one
		// throws.
		try {
			if (FileExists(path)) {
				return true;
			}
		}
		catch { }
		try {
			if (!path.ToLower().EndsWith(StringTable.Get(-365112089)) && FileExists(path + StringTable.Get(-365112089))) {
				path += StringTable.Get(-365112089);
				return true;
			}
		}
		catch { }
		try {
			if (!path.ToLower().EndsWith(StringTable.Get(-365112102)) && FileExists(path + StringTable.Get(-365112102))) {
				path += StringTable.Get(-365112102);
				return true;
			}
		}
		catch { }
		try {
			string found = string.Empty;
			if (TrySearchPath(path, null, out found)) {
				path = found;
				return true;
			}
		}
		catch { }
		return false;
	}

	private static bool ContainsDrive(string path) {
		try {
			DriveInfo[] drives = DriveInfo.GetDrives();
			for (int i = 0; i < drives.Length; i++) {
				DriveInfo drive = drives[i];
				if (path.ToLower().Contains(drive.Name.ToLower())) {
					return true;
				}
			}
		}
		catch { }
		return false;
	}

	private static int IndexOfDrive(string path) {
		int index = -1;
		try {
			DriveInfo[] drives = DriveInfo.GetDrives();
			for (int i = 0; i < drives.Length; i++) {
				DriveInfo drive = drives[i];
				if (path.ToLower().Contains(drive.Name.ToLower())) {
					index = path.IndexOf(drive.Name, StringComparison.OrdinalIgnoreCase);
					break;
				}
			}
		}
		catch { }
		return index;
	}

	/// <summary>
	/// Unlike ContainsDrive, the root must start the text and the drive must be ready, so a
	/// removable drive with no media is skipped.
	/// </summary>
	private static bool StartsWithReadyDrive(string path) {
		try {
			DriveInfo[] drives = DriveInfo.GetDrives();
			for (int i = 0; i < drives.Length; i++) {
				DriveInfo drive = drives[i];
				if (drive.IsReady && path.ToLower().StartsWith(drive.Name.ToLower())) {
					return true;
				}
			}
		}
		catch { }
		return false;
	}
}
