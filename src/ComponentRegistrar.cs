/*
 * Removes a set of component entries: registry keys and values, files, folders, shared libraries,
 * and sections or items of a config file. It can back them up first and then logs the run to a
 * history record. The constructor sorts entries into three lists. Execute reads the backup
 * setting, runs the main phase (which ends by running the registry-value phase), then runs the
 * shared phase, and returns whether anything failed. Each phase sets its Done flag and calls
 * CheckCompleted, so Finish runs once all three are set. The phases share removedCount, report,
 * hasErrors, registryChanged and filesChanged, which Finish reads to decide what happens to the
 * backup file, the backup folder and the history record.
 */
using System;

using System.Collections.Generic;

using System.IO;

using System.Windows.Forms;

// The backup writers are the classes that read the backups back (AppConfig's saved items); the
// file checks are FilePathResolver's.
using FileBackup = ArchiveReader;
using HistoryLogger = ItemRepository;
using RegistryBackup = ScratchFile;
using FileHelper = FilePathResolver;



public sealed partial class ComponentRegistrar

{

	private RegistryAccessor registry;

	private HistoryLogger historyLogger;

	/// <summary>
	/// Writes registry backups as keys and values are deleted. Finish disposes it before the file
	/// named by registryBackupFile is deleted or moved.
	/// </summary>
	private RegistryBackup registryBackup;

	/// <summary>
	/// File name reported by registryBackup. Finish resolves it against Application.StartupPath.
	/// </summary>
	private string registryBackupFile;

	/// <summary>
	/// Folder name used as the copy target for file backups under Application.StartupPath. Derived
	/// from registryBackupFile in the constructor.
	/// </summary>
	private string backupFolder;

	private List<ComponentEntry> mainEntries;

	private List<ComponentEntry> registryValueEntries;

	private List<ComponentEntry> sharedEntries;

	private bool backupEnabled;

	private string configFolder;

	/// <summary>
	/// Lines describing each successful removal, joined by a resolved separator. It is passed to
	/// the history record in Finish.
	/// </summary>
	private string report;

	/// <summary>
	/// Counts successful removals across all three phases. Finish only logs a history record when
	/// it is above zero.
	/// </summary>
	private int removedCount;

	/// <summary>
	/// Set when any registry entry was attempted, whether or not removal succeeded. Finish uses it
	/// to decide the fate of the registry backup file.
	/// </summary>
	private bool registryChanged;

	/// <summary>
	/// Set when any file, folder or shared library entry was attempted. Without it, Finish deletes
	/// the backup folder when backups are on.
	/// </summary>
	private bool filesChanged;

	private bool mainDone;

	private bool registryValuesDone;

	private bool sharedDone;

	private bool finished;

	/// <summary>
	/// Reset by Execute and returned by it, so true means at least one backup or removal failed.
	/// </summary>
	private bool hasErrors;

	/// <summary>
	/// Splits the entries into three lists by category. Entries whose category is none of Main,
	/// RegistryValue or Shared are dropped and never processed. The three "Done" flags gate Finish, so
	/// each phase must set its flag even when its list is empty.
	/// </summary>
	public ComponentRegistrar(List<ComponentEntry> entries, string folder)

	{

		registry = new RegistryAccessor();

		configFolder = folder;

		report = string.Empty;

		removedCount = 0;

		registryChanged = false;

		filesChanged = false;

		historyLogger = new HistoryLogger();

		registryBackup = new RegistryBackup(false, null);

		registryBackupFile = registryBackup.GetFileName();

		// Takes the backup file name up to its last occurrence of the resolved delimiter. That
		// delimiter must be present, because LastIndexOf returns -1 and Substring(0, -1) throws in
		// the constructor.
		backupFolder = registryBackupFile.Substring(0, registryBackupFile.LastIndexOf(StringResolver.Resolve(-730713243)));

		mainDone = false;

		registryValuesDone = false;

		sharedDone = false;

		finished = false;

		mainEntries = new List<ComponentEntry>();

		registryValueEntries = new List<ComponentEntry>();

		sharedEntries = new List<ComponentEntry>();

		// Each entry lands in at most one list, and a list keeps the order of the input.
		foreach (ComponentEntry entry in entries)

		{

			if (entry.GetCategory() == ComponentEntry.Category.Main)

			{

				mainEntries.Add(entry);

			}

			else if (entry.GetCategory() == ComponentEntry.Category.RegistryValue)

			{

				registryValueEntries.Add(entry);

			}

			else if (entry.GetCategory() == ComponentEntry.Category.Shared)

			{

				sharedEntries.Add(entry);

			}

		}

	}

	/// <summary>
	/// Returns true when something failed, not when everything succeeded. Calling it again after
	/// Finish does not rerun Finish, because finished stays true.
	/// </summary>
	public bool Execute()

	{

		hasErrors = false;

		// A missing or empty setting enables backups. Only the one resolved value turns them off.
		string setting = AppState.Settings.ReadValue(StringResolver.Resolve(-730716704), StringResolver.Resolve(-730713598));

		if (string.IsNullOrEmpty(setting) || setting != StringResolver.Resolve(-730713086))

		{

			backupEnabled = true;

		}

		else

		{

			backupEnabled = false;

		}

		// The main phase runs the registry-value phase when it finishes, so registry values are
		// always handled after main entries and before shared entries.
		ProcessMainEntries();

		ProcessSharedEntries();

		return hasErrors;

	}

	private void ProcessMainEntries()

	{

		// With no main entries, the flag is set directly and the registry-value phase still runs.
		// Skipping those two steps would leave Finish waiting forever.
		if (mainEntries.Count > 0)

		{

			if (backupEnabled)

			{

				BackupMainFiles();

			}

			// The backup runs first so that files still exist when they are copied, before
			// RemoveMainEntries deletes or skips them.
			RemoveMainEntries(hasErrors);

			return;

		}

		mainDone = true;

		RemoveRegistryValues();

		CheckCompleted();

	}

	/// <summary>
	/// Builds a list of two-item lists, each a source path and the backup destination folder, and
	/// copies them in one call. Registry keys and config entries are not copied here. Exceptions
	/// are swallowed, so only a false result from Copy marks an error.
	/// </summary>
	private void BackupMainFiles()

	{

		try

		{

			List<object> pair;

			List<object> files = new List<object>();

			string fileName;

			List<object> filePair;

			foreach (ComponentEntry entry in mainEntries)

			{

				if (entry.GetEntryType() == ComponentEntry.EntryType.Folder || entry.GetEntryType() == ComponentEntry.EntryType.File)

				{

					filePair = new List<object>();

					filePair.Add(entry.GetPath());

					filePair.Add(Application.StartupPath + StringResolver.Resolve(-730716715) + backupFolder);

					files.Add(filePair);

				}

				else if (entry.GetEntryType() == ComponentEntry.EntryType.SharedLibrary)

				{

					pair = new List<object>();

					pair.Add(entry.GetPath());

					pair.Add(Application.StartupPath + StringResolver.Resolve(-730716715) + backupFolder);

					files.Add(pair);

					// The file name is the part of the path after the last occurrence of the
					// resolved delimiter. It is used to look up copies of the same name in the
					// system folders.
					fileName = entry.GetPath().Substring(entry.GetPath().LastIndexOf(StringResolver.Resolve(-730713384)) + 1);

					// The System folder copy is only considered on a 64-bit OS, while the
					// SystemX86 copy is checked on any OS. Each copy found is backed up alongside
					// the entry's own path.
					if (Environment.Is64BitOperatingSystem && FileHelper.Exists(Environment.GetFolderPath(Environment.SpecialFolder.System) + StringResolver.Resolve(-730716721) + fileName))

					{

						pair = new List<object>();

						pair.Add(Environment.GetFolderPath(Environment.SpecialFolder.System) + StringResolver.Resolve(-730716721) + fileName);

						pair.Add(Application.StartupPath + StringResolver.Resolve(-730716715) + backupFolder);

						files.Add(pair);

					}

					if (FileHelper.Exists(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) + StringResolver.Resolve(-730716721) + fileName))

					{

						pair = new List<object>();

						pair.Add(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) + StringResolver.Resolve(-730716721) + fileName);

						pair.Add(Application.StartupPath + StringResolver.Resolve(-730716715) + backupFolder);

						files.Add(pair);

					}

				}

			}

			// An empty list skips the copy, so no backup folder is made for a run with only
			// registry or config entries.
			if (files.Count > 0 && !new FileBackup(Application.StartupPath + StringResolver.Resolve(-730716715) + backupFolder).Copy(files))

			{

				hasErrors = true;

			}

		}

		catch

		{

		}

	}

	/// <summary>
	/// Removes main entries one by one and appends a localized line to report for each success.
	/// When backups are on, files, folders and shared libraries are not deleted here. They are
	/// counted as removed, relying on the earlier backup, which moves them into the backup folder.
	/// An entry whose removal throws counts as an error, and the loop goes on with the next.
	/// </summary>
	private void RemoveMainEntries(bool previousErrors)

	{

		foreach (ComponentEntry entry in mainEntries)

		{

			try

			{

				bool removed = false;

				// The chain is tested in order. Entry types not listed leave removed false, which
				// then counts as an error.
				if (entry.GetEntryType() == ComponentEntry.EntryType.RegistryKey)

				{

					registryChanged = true;

					removed = RemoveRegistryKey(entry);

				}

				else if ((entry.GetEntryType() == ComponentEntry.EntryType.Folder || entry.GetEntryType() == ComponentEntry.EntryType.File) && !backupEnabled)

				{

					filesChanged = true;

					removed = DeletePath(entry.GetPath());

				}

				else if ((entry.GetEntryType() == ComponentEntry.EntryType.Folder || entry.GetEntryType() == ComponentEntry.EntryType.File) && backupEnabled)

				{

					// With backups on, the entry is treated as removed without calling DeletePath
					// here.
					filesChanged = true;

					removed = true;

				}

				else if (entry.GetEntryType() == ComponentEntry.EntryType.SharedLibrary && !backupEnabled)

				{

					filesChanged = true;

					// Same name lookup as in BackupMainFiles. Deletions of the system-folder
					// copies do not affect the result; only the deletion of the entry's own path
					// decides removed.
					string fileName = entry.GetPath().Substring(entry.GetPath().LastIndexOf(StringResolver.Resolve(-730713384)) + 1);

					if (Environment.Is64BitOperatingSystem && FileHelper.Exists(Environment.GetFolderPath(Environment.SpecialFolder.System) + StringResolver.Resolve(-730716721) + fileName))

					{

						DeletePath(Environment.GetFolderPath(Environment.SpecialFolder.System) + StringResolver.Resolve(-730716721) + fileName);

					}

					if (FileHelper.Exists(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) + StringResolver.Resolve(-730716721) + fileName))

					{

						DeletePath(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) + StringResolver.Resolve(-730716721) + fileName);

					}

					removed = DeletePath(entry.GetPath());

				}

				else if (entry.GetEntryType() == ComponentEntry.EntryType.SharedLibrary && backupEnabled)

				{

					filesChanged = true;

					removed = true;

				}

				else if (entry.GetEntryType() == ComponentEntry.EntryType.ConfigSection || entry.GetEntryType() == ComponentEntry.EntryType.ConfigListEntry)

				{

					// Config edits do not set registryChanged or filesChanged, so on their own
					// they lead Finish to delete the registry backup file and the backup folder
					// when backups are on.
					removed = RemoveConfigEntry(entry);

				}

				if (removed)

				{

					removedCount++;

					// The first line has no leading separator. Later lines are prefixed with one,
					// so report never starts with a separator.
					if (string.IsNullOrEmpty(report))

					{

						report = AppState.Language.GetText(StringResolver.Resolve(-730713598), StringResolver.Resolve(-730716744)) + StringResolver.Resolve(-730716754) + entry.GetName();

					}

					else

					{

						report = report + StringResolver.Resolve(-730716784) + AppState.Language.GetText(StringResolver.Resolve(-730713598), StringResolver.Resolve(-730716744)) + StringResolver.Resolve(-730716754) + entry.GetName();

					}

				}

				else

				{

					hasErrors = true;

				}

			}

			catch

			{

				hasErrors = true;

			}

		}

		mainDone = true;

		RemoveRegistryValues();

		CheckCompleted();

	}

	/// <summary>
	/// Checks, backs up and deletes the key in each registry view that has it: the 64-bit view only
	/// on a 64-bit OS, the 32-bit view always. It returns true if any view's key was gone after its
	/// delete. A key present in neither view returns false.
	/// </summary>
	private bool RemoveRegistryKey(ComponentEntry entry)

	{

		bool removed = false;

		if (Environment.Is64BitOperatingSystem && registry.KeyExists(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), RegistryAccessor.RegistryArchitecture.x64))

		{

			if (backupEnabled)

			{

				// The architecture is set on the item before backing it up, so the backup records
				// which view the key came from.
				entry.GetRegistryItem().SetArchitecture(RegistryAccessor.RegistryArchitecture.x64);

				registryBackup.BackupKey(entry.GetRegistryItem());

			}

			registry.DeleteKey(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), RegistryAccessor.RegistryArchitecture.x64);

			// Success is judged by re-checking existence rather than by a result from DeleteKey.
			if (!registry.KeyExists(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), RegistryAccessor.RegistryArchitecture.x64))

			{

				removed = true;

			}

		}

		if (registry.KeyExists(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), RegistryAccessor.RegistryArchitecture.x86))

		{

			if (backupEnabled)

			{

				entry.GetRegistryItem().SetArchitecture(RegistryAccessor.RegistryArchitecture.x86);

				registryBackup.BackupKey(entry.GetRegistryItem());

			}

			registry.DeleteKey(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), RegistryAccessor.RegistryArchitecture.x86);

			if (!registry.KeyExists(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), RegistryAccessor.RegistryArchitecture.x86))

			{

				removed = true;

			}

		}

		return removed;

	}

	/// <summary>
	/// Directories and files use different FileDeleter overloads. The result is whatever
	/// FileDeleter reports.
	/// </summary>
	private bool DeletePath(string path)

	{

		bool removed = false;

		if (PathHelper.IsDirectory(path))

		{

			removed = FileDeleter.Delete(path, false);

		}

		else

		{

			removed = FileDeleter.Delete(path, false, false, false, null);

		}

		return removed;

	}

	/// <summary>
	/// ConfigSection entries first get an item removed, with a trailing character stripped from the
	/// entry text. The text is then rewritten into a section header and that whole section is
	/// removed. ConfigListEntry entries remove the matching list item. The result is whether the
	/// last edit wrote the file.
	/// </summary>
	private bool RemoveConfigEntry(ComponentEntry entry)

	{

		bool removed = false;

		try

		{

			if (entry.GetEntryType() == ComponentEntry.EntryType.ConfigSection)

			{

				string text = entry.GetText();

				// Only one trailing occurrence is stripped.
				if (text.EndsWith(StringResolver.Resolve(-730713450)))

				{

					text = text.Substring(0, text.Length - 1);

				}

				// The result of this item removal is discarded. Only the section removal below
				// sets the return value.
				EditConfigFile(entry, EditMode.RemoveItem, StringResolver.Resolve(-730716775), StringResolver.Resolve(-730716562), StringResolver.Resolve(-730713434), StringResolver.Resolve(-730717047) + text + StringResolver.Resolve(-730716591), StringResolver.Resolve(-730716604));

				text = text.Replace(StringResolver.Resolve(-730716598), string.Empty);

				text = text.Replace(StringResolver.Resolve(-730716615), string.Empty);

				// Only the first occurrence of the resolved delimiter is replaced.
				int index = text.IndexOf(StringResolver.Resolve(-730713243));

				if (index > -1)

				{

					text = text.Substring(0, index) + StringResolver.Resolve(-730713442) + text.Substring(index + 1);

				}

				removed = EditConfigFile(entry, EditMode.RemoveSection, StringResolver.Resolve(-730711341) + text, StringResolver.Resolve(-730711421), StringResolver.Resolve(-730713434), string.Empty, StringResolver.Resolve(-730716604));

			}

			else if (entry.GetEntryType() == ComponentEntry.EntryType.ConfigListEntry)

			{

				// Passes an empty item. EditConfigFile fills it from the matching segment inside
				// the block.
				removed = EditConfigFile(entry, EditMode.RemoveItem, StringResolver.Resolve(-730716625), StringResolver.Resolve(-730716422), StringResolver.Resolve(-730716436), string.Empty, StringResolver.Resolve(-730716604));

			}

		}

		catch

		{

		}

		return removed;

	}

	/// <summary>
	/// Closes the named window first, presumably so that program cannot overwrite the file. It then
	/// reads the config file and finds the first block from startMarker to endMarker, matched
	/// case-insensitively, and writes the edited content back. Nothing is written when either
	/// marker is missing. All errors are swallowed. The result is true when the file was written.
	/// </summary>
	private bool EditConfigFile(ComponentEntry entry, EditMode mode, string startMarker, string endMarker, string separator, string item, string windowName)

	{

		try

		{

			if (!string.IsNullOrEmpty(windowName))

			{

				WindowHandleHelper.CloseWindow(windowName);

			}

			// Both reading and writing use the same file under configFolder.
			StreamReader reader = new StreamReader(configFolder + StringResolver.Resolve(-730711480));

			string content = reader.ReadToEnd();

			// newContent keeps the original text with its case. content is cut down to the block
			// interior below, while replacements are applied to newContent.
			string newContent = (string)content.Clone();

			reader.Close();

			// Marker searches compare lower-cased copies. The block rebuilt afterwards uses the
			// marker arguments as given, joined around the file's own interior text.
			if (content.ToLower().Contains(startMarker.ToLower()))

			{

				string replacement, block, rest;

				int index;

				int start = content.ToLower().IndexOf(startMarker.ToLower());

				if (start > -1)

				{

					// For example, a start at index 10 and a marker of length 3 leave content
					// holding the text from index 13 on. The end marker is then searched from
					// there, so end is relative to that cut.
					content = content.Substring(start + startMarker.Length);

					int end = content.ToLower().IndexOf(endMarker.ToLower());

					if (end > -1)

					{

						content = content.Substring(0, end);

						block = startMarker + content + endMarker;

						replacement = string.Empty;

						string segment;

						ComponentEntry.EntryType type = entry.GetEntryType();

						if (type == ComponentEntry.EntryType.ConfigListEntry)

						{

							// For one resolved subtype, a global replacement is made in newContent
							// before the item is located.
							if (entry.GetSubType() == StringResolver.Resolve(-730710275))

							{

								newContent = WindowHelper.ReplaceText(newContent, StringResolver.Resolve(-730716458), StringResolver.Resolve(-730716502));

							}

							rest = (string)content.Clone();

							// Splits the interior into segments that each end with the resolved
							// terminator. The first segment whose text contains the entry name,
							// ignoring case, becomes the item to remove. If none matches, item
							// keeps its passed value.
							while (rest.Contains(StringResolver.Resolve(-730711684)))

							{

								index = rest.IndexOf(StringResolver.Resolve(-730711684));

								if (index > -1)

								{

									segment = rest.Substring(0, index + 1);

									rest = rest.Substring(index + 1);

									if (segment.ToLower().Contains(entry.GetName().ToLower()))

									{

										item = segment;

										break;

									}

								}

							}

						}

						if (mode != EditMode.RemoveSection)

						{

							if (mode == EditMode.RemoveItem)

							{

								// Removing the separator with the item, first before it and then
								// after it, keeps the list from gaining doubled or dangling
								// separators. The bare item is removed last for a lone entry.
								replacement = WindowHelper.ReplaceText(block, StringResolver.Resolve(-730713434) + item, string.Empty);

								replacement = WindowHelper.ReplaceText(replacement, item + StringResolver.Resolve(-730713434), string.Empty);

								replacement = WindowHelper.ReplaceText(replacement, item, string.Empty);

								newContent = WindowHelper.ReplaceText(newContent, block, replacement);

							}

						}

						else

						{

							replacement = block;

							// The block is removed together with a following resolved separator
							// when one is there, then on its own if it still appears.
							newContent = WindowHelper.ReplaceText(newContent, block + StringResolver.Resolve(-730716784), string.Empty);

							newContent = WindowHelper.ReplaceText(newContent, block, string.Empty);

						}

						StreamWriter writer = new StreamWriter(configFolder + StringResolver.Resolve(-730711480));

						writer.Write(newContent);

						writer.Close();

						// Returns true once the file is written, even if the replacements changed
						// nothing.
						return true;

					}

				}

			}

		}

		catch

		{

		}

		return false;

	}

	/// <summary>
	/// Deletes each key or value from both registry views, 64-bit first. An entry found in neither
	/// view counts as an error. registryChanged is set only when there is an entry.
	/// </summary>
	private void RemoveRegistryValues()

	{

		foreach (ComponentEntry entry in registryValueEntries)

		{

			bool removed = false;

			// Set before any existence check, so even an entry found in neither view marks the
			// registry as changed.
			registryChanged = true;

			// Keys use KeyExists, DeleteKey and BackupKey. Other kinds are treated as values and
			// use the value-name variants.
			if (entry.GetRegistryItem().GetItemKind() == RegistryItemKind.Key)

			{

				if (Environment.Is64BitOperatingSystem && registry.KeyExists(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), RegistryAccessor.RegistryArchitecture.x64))

				{

					if (backupEnabled)

					{

						entry.GetRegistryItem().SetArchitecture(RegistryAccessor.RegistryArchitecture.x64);

						registryBackup.BackupKey(entry.GetRegistryItem());

					}

					registry.DeleteKey(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), RegistryAccessor.RegistryArchitecture.x64);

					if (!registry.KeyExists(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), RegistryAccessor.RegistryArchitecture.x64))

					{

						removed = true;

					}

					else

					{

						removed = false;

					}

				}

				// When the key is also in the 32-bit view, this check's outcome replaces the
				// 64-bit result, so the last view handled decides removed.
				if (registry.KeyExists(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), RegistryAccessor.RegistryArchitecture.x86))

				{

					if (backupEnabled)

					{

						entry.GetRegistryItem().SetArchitecture(RegistryAccessor.RegistryArchitecture.x86);

						registryBackup.BackupKey(entry.GetRegistryItem());

					}

					registry.DeleteKey(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), RegistryAccessor.RegistryArchitecture.x86);

					if (!registry.KeyExists(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), RegistryAccessor.RegistryArchitecture.x86))

					{

						removed = true;

					}

					else

					{

						removed = false;

					}

				}

			}

			else

			{

				if (Environment.Is64BitOperatingSystem && registry.ValueExists(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), entry.GetRegistryItem().GetValueName(), RegistryAccessor.RegistryArchitecture.x64))

				{

					if (backupEnabled)

					{

						entry.GetRegistryItem().SetArchitecture(RegistryAccessor.RegistryArchitecture.x64);

						registryBackup.BackupValue(entry.GetRegistryItem());

					}

					registry.DeleteValue(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), entry.GetRegistryItem().GetValueName(), RegistryAccessor.RegistryArchitecture.x64);

					if (!registry.ValueExists(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), entry.GetRegistryItem().GetValueName(), RegistryAccessor.RegistryArchitecture.x64))

					{

						removed = true;

					}

					else

					{

						removed = false;

					}

				}

				if (registry.ValueExists(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), entry.GetRegistryItem().GetValueName(), RegistryAccessor.RegistryArchitecture.x86))

				{

					if (backupEnabled)

					{

						entry.GetRegistryItem().SetArchitecture(RegistryAccessor.RegistryArchitecture.x86);

						registryBackup.BackupValue(entry.GetRegistryItem());

					}

					registry.DeleteValue(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), entry.GetRegistryItem().GetValueName(), RegistryAccessor.RegistryArchitecture.x86);

					if (!registry.ValueExists(entry.GetRegistryItem().GetRoot(), entry.GetRegistryItem().GetKeyPath(), entry.GetRegistryItem().GetValueName(), RegistryAccessor.RegistryArchitecture.x86))

					{

						removed = true;

					}

					else

					{

						removed = false;

					}

				}

			}

			// Logged with its own localized text, separate from the main and shared phases.
			if (removed)

			{

				removedCount++;

				if (string.IsNullOrEmpty(report))

				{

					report = AppState.Language.GetText(StringResolver.Resolve(-730713598), StringResolver.Resolve(-730716305)) + StringResolver.Resolve(-730716754) + entry.GetName();

				}

				else

				{

					report = report + StringResolver.Resolve(-730716784) + AppState.Language.GetText(StringResolver.Resolve(-730713598), StringResolver.Resolve(-730716305)) + StringResolver.Resolve(-730716754) + entry.GetName();

				}

			}

			else

			{

				hasErrors = true;

			}

		}

		// Called from RemoveMainEntries or from ProcessMainEntries. The shared phase has not run
		// yet, so this CheckCompleted call does not reach Finish during Execute.
		registryValuesDone = true;

		CheckCompleted();

	}

	/// <summary>
	/// Runs last in Execute. Setting sharedDone here, or in RemoveSharedEntries, is what lets
	/// CheckCompleted call Finish.
	/// </summary>
	private void ProcessSharedEntries()

	{

		if (sharedEntries.Count > 0)

		{

			if (backupEnabled)

			{

				BackupSharedFiles();

			}

			RemoveSharedEntries(true);

			return;

		}

		sharedDone = true;

		CheckCompleted();

	}

	/// <summary>
	/// Pairs each shared entry path with the backup folder. Unlike the main backup, no
	/// system-folder copies are added. Exceptions are swallowed, and only a false result from Copy
	/// sets hasErrors.
	/// </summary>
	private void BackupSharedFiles()

	{

		try

		{

			List<object> files = new List<object>();

			foreach (ComponentEntry entry in sharedEntries)

			{

				List<object> pair = new List<object>();

				pair.Add(entry.GetPath());

				pair.Add(Application.StartupPath + StringResolver.Resolve(-730716715) + backupFolder);

				files.Add(pair);

			}

			if (files.Count > 0 && !new FileBackup(Application.StartupPath + StringResolver.Resolve(-730716715) + backupFolder).Copy(files))

			{

				hasErrors = true;

			}

		}

		catch

		{

		}

	}

	private void RemoveSharedEntries(bool unused)

	{

		foreach (ComponentEntry entry in sharedEntries)

		{

			try

			{

				// Set before the attempt, so a failed deletion still keeps the backup folder in
				// Finish.
				filesChanged = true;

				if (DeleteAndUnregister(entry.GetPath()))

				{

					removedCount++;

					if (string.IsNullOrEmpty(report))

					{

						report = AppState.Language.GetText(StringResolver.Resolve(-730713598), StringResolver.Resolve(-730716323)) + StringResolver.Resolve(-730716754) + entry.GetName();

					}

					else

					{

						report = report + StringResolver.Resolve(-730716784) + AppState.Language.GetText(StringResolver.Resolve(-730713598), StringResolver.Resolve(-730716323)) + StringResolver.Resolve(-730716754) + entry.GetName();

					}

				}

				else

				{

					hasErrors = true;

				}

			}

			catch

			{

				hasErrors = true;

			}

		}

		sharedDone = true;

		CheckCompleted();

	}

	/// <summary>
	/// The index file is updated only after a successful delete. An exception from that update
	/// reaches the caller's catch, so the entry counts as an error even though its file is already
	/// gone.
	/// </summary>
	private bool DeleteAndUnregister(string path)

	{

		bool removed = false;

		if (PathHelper.IsDirectory(path))

		{

			removed = FileDeleter.Delete(path, false);

		}

		else

		{

			removed = FileDeleter.Delete(path, false, false, false, null);

		}

		if (removed)

		{

			RemoveFromIndexFile(path);

		}

		return removed;

	}

	/// <summary>
	/// The index file sits one folder above the deleted file's folder. The method finds a line
	/// keyed by the file name and cuts from there to the line end after the following key marker,
	/// including a following separator character when one exists. A match within the first four
	/// characters has no separator before it. The file is rewritten only if text was cut. A missing
	/// index file throws to the caller.
	/// </summary>
	private void RemoveFromIndexFile(string path)

	{

		string content = string.Empty;

		int start, end;

		string removedText = string.Empty;

		string folder;

		int separatorIndex, lineEnd, lineEndAlt;

		int keyIndex, keyIndexAlt;

		// fileName is the text after the last resolved delimiter, and folder is the text before
		// it. The index file path is built from folder's parent plus a resolved name.
		string fileName = path.Substring(path.LastIndexOf(StringResolver.Resolve(-730713384)) + 1);

		folder = path.Substring(0, path.LastIndexOf(StringResolver.Resolve(-730713384)));

		// Shared read access lets the file be opened while another process holds it. The using
		// blocks close it before the rewrite below.
		using (FileStream stream = File.Open(folder.Substring(0, folder.LastIndexOf(StringResolver.Resolve(-730713384))) + StringResolver.Resolve(-730710871), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))

		using (BufferedStream buffered = new BufferedStream(stream))

		using (StreamReader reader = new StreamReader(buffered))

		{

			content = reader.ReadToEnd();

			// The search is lower-cased on both sides. start indexes into content, whose length is
			// the same as its lower-cased copy for ordinary text.
			start = content.ToLower().IndexOf(StringResolver.Resolve(-730710690) + fileName.ToLower());

			if (start > -1)

			{

				end = 0;

				// Looks for the last terminator at or before start minus 4. For example, a start
				// of 3 gives -1 and takes the second branch.
				separatorIndex = start < 4 ? -1 : content.LastIndexOf(StringResolver.Resolve(-730711684), start - 4);

				if (separatorIndex > -1)

				{

					keyIndex = content.ToLower().IndexOf(StringResolver.Resolve(-730710714), start);

					if (keyIndex > -1)

					{

						lineEnd = content.ToLower().IndexOf(StringResolver.Resolve(-730711684), keyIndex);

						if (lineEnd > -1)

						{

							// For example, with start 20, lineEnd 40 and the separator at 41, end
							// is 42 and the 22 characters from 20 through 41 are cut.
							if (lineEnd + 1 < content.Length && content.Substring(lineEnd + 1, 1) == StringResolver.Resolve(-730713434))

							{

								end = lineEnd + 2;

							}

							else

							{

								// When the text from that earlier terminator up to the match
								// begins with a second resolved marker, the cut is widened back to
								// just after the terminator.
								if (content.Substring(separatorIndex, start - separatorIndex).StartsWith(StringResolver.Resolve(-730716349)))

								{

									start = separatorIndex + 1;

								}

								end = lineEnd + 1;

							}

							// ReplaceText removes the cut text wherever it matches in content, not
							// only at start.
							removedText = content.Substring(start, end - start);

							content = WindowHelper.ReplaceText(content, removedText, string.Empty);

						}

					}

				}

				else

				{

					// Same cut without moving start back, used when no terminator lies far enough
					// before the match.
					keyIndexAlt = content.ToLower().IndexOf(StringResolver.Resolve(-730710714), start);

					if (keyIndexAlt > -1)

					{

						lineEndAlt = content.ToLower().IndexOf(StringResolver.Resolve(-730711684), keyIndexAlt);

						if (lineEndAlt > -1)

						{

							if (lineEndAlt + 1 < content.Length && content.Substring(lineEndAlt + 1, 1) == StringResolver.Resolve(-730713434))

							{

								end = lineEndAlt + 2;

							}

							else

							{

								end = lineEndAlt + 1;

							}

							removedText = content.Substring(start, end - start);

							content = WindowHelper.ReplaceText(content, removedText, string.Empty);

						}

					}

				}

			}

		}

		// Nothing is written when no line matched, so the file is left untouched.
		if (!string.IsNullOrEmpty(removedText))

		{

			File.WriteAllText(folder.Substring(0, folder.LastIndexOf(StringResolver.Resolve(-730713384))) + StringResolver.Resolve(-730710871), content);

		}

	}

	/// <summary>
	/// Called at the end of each phase. Finish runs on the first call that sees all three flags
	/// set.
	/// </summary>
	private void CheckCompleted()

	{

		if (registryValuesDone && mainDone && sharedDone)

		{

			Finish();

		}

	}

	private void Finish()

	{

		// Guards against a second run, since CheckCompleted can be reached more than once.
		if (!finished)

		{

			finished = true;

			try

			{

				// Disposed before the file is deleted or moved below, so its handle is released
				// first.
				registryBackup.Dispose();

				GC.SuppressFinalize(registryBackup);

			}

			catch

			{

			}

			GC.Collect();

			// With backups on and no registry change, the registry backup file is deleted. If
			// registry and files both changed, it is moved into the backup folder. If only the
			// registry changed, it stays in place and is named in the history record.
			if (!registryChanged && backupEnabled || !registryChanged && filesChanged && backupEnabled)

			{

				try

				{

					FileDeleter.Delete(Application.StartupPath + StringResolver.Resolve(-730716715) + registryBackupFile, false, false, false, null);

				}

				catch

				{

				}

			}

			else if (registryChanged && filesChanged && backupEnabled)

			{

				try

				{

					File.Move(Application.StartupPath + StringResolver.Resolve(-730716715) + registryBackupFile, Application.StartupPath + StringResolver.Resolve(-730716715) + backupFolder + StringResolver.Resolve(-730713384) + registryBackupFile);

				}

				catch

				{

				}

			}

			// With backups on and no file entries attempted, the backup folder is deleted.
			if (!filesChanged && backupEnabled)

			{

				FileDeleter.Delete(Application.StartupPath + StringResolver.Resolve(-730716715) + backupFolder, false);

			}

			if (removedCount > 0 && backupEnabled)

			{

				try

				{

					string backupName = string.Empty;

					// The backup folder is named when files changed, otherwise the registry backup
					// file. Config-only removals leave backupName empty.
					if (filesChanged)

					{

						backupName = backupFolder;

					}

					else if (registryChanged)

					{

						backupName = registryBackupFile;

					}

					// One resolved label is used for a count of 1 and another for 2 or more.
					string label = StringResolver.Resolve(-730716364);

					if (removedCount > 1)

					{

						label = StringResolver.Resolve(-730716359);

					}

					if (filesChanged)

					{

						historyLogger.AddRecord(Path.GetFileNameWithoutExtension(Application.ExecutablePath), HistoryRecord.BackupKind.Files, backupName, StringResolver.Resolve(-730716704), label, Convert.ToString(removedCount), report);

					}

					else

					{

						historyLogger.AddRecord(Path.GetFileNameWithoutExtension(Application.ExecutablePath), HistoryRecord.BackupKind.Registry, backupName, StringResolver.Resolve(-730716704), label, Convert.ToString(removedCount), report);

					}

				}

				catch

				{

				}

			}

			// Clears the backup objects and names, so this instance cannot back up again after
			// Finish.
			try

			{

				historyLogger = null;

				registryBackup = null;

				registryBackupFile = string.Empty;

				backupFolder = string.Empty;

				backupEnabled = false;

				GC.Collect();

			}

			catch

			{

			}

		}

	}

}
