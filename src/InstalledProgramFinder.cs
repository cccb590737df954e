/*
 * Finds program entries under a registry key and checks whether they still hold up. FindPrograms
 * and FindProgramsUncached list subkey names in the x86 view and, on a 64-bit OS, also in the x64
 * view, then wrap each name in a RegistryKey tagged x86, x64 or All. HasRegistryEntry,
 * ReadRegistryValue and ExistsAtPath query the shared RegistryHives instance. When a check fails,
 * the check methods mutate the RegistryKey they were given and pass it to
 * RegistryScanner.AddResultItem. Exceptions thrown while reading or checking are swallowed instead
 * of reaching the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

public sealed class InstalledProgramFinder
{
	/// <summary>
	/// Every registry query in this class goes through this one instance, which is created in the
	/// constructor and never replaced.
	/// </summary>
	private RegistryHives registry;

	public InstalledProgramFinder()
	{
		registry = new RegistryHives();
	}

	/// <summary>
	/// Builds the path from aqr() and ahy() with StringLookup.ut(415187734) between them and asks
	/// registry.zn about it. For view All the result is true if either view has the path; x86 is
	/// tried first and x64 only when x86 fails.
	/// </summary>
	public bool HasRegistryEntry(RegistryKey program)
	{
		if (program.aqt() == RegistryHives.RegistryArch.All)
		{
			return registry.zn(program.xm(), program.aqr() + StringLookup.ut(415187734) + program.ahy(), RegistryHives.RegistryArch.x86) || registry.zn(program.xm(), program.aqr() + StringLookup.ut(415187734) + program.ahy(), RegistryHives.RegistryArch.x64);
		}
		return registry.zn(program.xm(), program.aqr() + StringLookup.ut(415187734) + program.ahy(), program.aqt());
	}

	/// <summary>
	/// The result is a lazy Intersect, so each enumeration runs it again; FindPrograms enumerates
	/// it several times (Count, Select, two Except calls).
	/// </summary>
	public IEnumerable<string> IntersectKeys(string[] first, string[] second)
	{
		return first.Intersect(second);
	}

	/// <summary>
	/// Union removes items that are equal under RegistryKey's equality and keeps the items of first
	/// before those of second.
	/// </summary>
	public List<RegistryKey> UnionPrograms(List<RegistryKey> first, List<RegistryKey> second)
	{
		return first.Union(second).ToList();
	}

	public bool IsHivePrefixed(string path)
	{
		return path.StartsWith(StringLookup.ut(415195562));
	}

	/// <summary>
	/// The first Replace produces the same lookup entry that IsHivePrefixed tests for, so a path
	/// that starts with the replaced text passes IsHivePrefixed afterwards.
	/// </summary>
	public string NormalizeRegistryPath(string path)
	{
		return path.Replace(StringLookup.ut(415195602), StringLookup.ut(415195562)).Replace(StringLookup.ut(415195609), StringLookup.ut(415195584));
	}

	public bool ExistsInView(RegistryHives.RegistryHive hive, string subKeyPath, RegistryHives.RegistryArch view)
	{
		return registry.zm(hive, subKeyPath, view);
	}

	/// <summary>
	/// Splits subkey names by view. With x86 names {A,B} and x64 names {B,C}, B becomes one entry
	/// tagged All, A is tagged x86 and C is tagged x64. On a 32-bit OS only the x86 view is read,
	/// and every name is tagged x86.
	/// </summary>
	public List<RegistryKey> FindPrograms(RegistryHives.RegistryHive hive, string subKeyPath, bool recursive)
	{
		List<RegistryKey> result = new List<RegistryKey>();
		string[] x86Keys = registry.zm(hive, subKeyPath, RegistryHives.RegistryArch.x86, recursive);
		if (Environment.Is64BitOperatingSystem)
		{
			string[] x64Keys = registry.zm(hive, subKeyPath, RegistryHives.RegistryArch.x64, recursive);
			IEnumerable<string> sharedKeys = IntersectKeys(x86Keys, x64Keys);
			List<RegistryKey> sharedPrograms = BuildProgramsFromKeys(hive, subKeyPath, RegistryHives.RegistryArch.All, sharedKeys);
			List<RegistryKey> x86Programs = BuildPrograms(hive, subKeyPath, RegistryHives.RegistryArch.x86, x86Keys.Except(sharedKeys).ToArray());
			List<RegistryKey> x64Programs = BuildPrograms(hive, subKeyPath, RegistryHives.RegistryArch.x64, x64Keys.Except(sharedKeys).ToArray());
			result = UnionPrograms(sharedPrograms, x86Programs);
			result = UnionPrograms(result, x64Programs);
		}
		else
		{
			result = BuildPrograms(hive, subKeyPath, RegistryHives.RegistryArch.x86, x86Keys);
		}
		return result;
	}

	/// <summary>
	/// An empty or null key array yields an empty list instead of an exception. Each entry gets
	/// null and string.Empty in the middle constructor arguments.
	/// </summary>
	public List<RegistryKey> BuildPrograms(RegistryHives.RegistryHive hive, string subKeyPath, RegistryHives.RegistryArch view, string[] keys)
	{
		if (keys == null || keys.Length == 0)
		{
			return new List<RegistryKey>();
		}
		return keys.Select((string key) => new RegistryKey(false, subKeyPath, key, null, string.Empty, hive, view)).ToList();
	}

	/// <summary>
	/// Takes an IEnumerable so that it can receive the lazy intersection directly; Count()
	/// enumerates that intersection once before Select enumerates it again.
	/// </summary>
	public List<RegistryKey> BuildProgramsFromKeys(RegistryHives.RegistryHive hive, string subKeyPath, RegistryHives.RegistryArch view, IEnumerable<string> keys)
	{
		if (keys == null || keys.Count() == 0)
		{
			return new List<RegistryKey>();
		}
		return keys.Select((string key) => new RegistryKey(false, subKeyPath, key, null, string.Format(string.Empty, key), hive, view)).ToList();
	}

	/// <summary>
	/// Splits names in the same way as FindPrograms, but lists them through registry.zn and builds
	/// the entries with the builders that pass true as the first constructor argument.
	/// </summary>
	public List<RegistryKey> FindProgramsUncached(RegistryHives.RegistryHive hive, string subKeyPath, bool recursive)
	{
		List<RegistryKey> result = new List<RegistryKey>();
		string[] x86Keys = registry.zn(hive, subKeyPath, RegistryHives.RegistryArch.x86, recursive);
		if (Environment.Is64BitOperatingSystem)
		{
			string[] x64Keys = registry.zn(hive, subKeyPath, RegistryHives.RegistryArch.x64, recursive);
			IEnumerable<string> sharedKeys = IntersectKeys(x86Keys, x64Keys);
			List<RegistryKey> sharedPrograms = BuildProgramsUncachedFromKeys(hive, subKeyPath, RegistryHives.RegistryArch.All, sharedKeys);
			List<RegistryKey> x86Programs = BuildProgramsUncached(hive, subKeyPath, RegistryHives.RegistryArch.x86, x86Keys.Except(sharedKeys).ToArray());
			List<RegistryKey> x64Programs = BuildProgramsUncached(hive, subKeyPath, RegistryHives.RegistryArch.x64, x64Keys.Except(sharedKeys).ToArray());
			result = UnionPrograms(sharedPrograms, x86Programs);
			result = UnionPrograms(result, x64Programs);
		}
		else
		{
			result = BuildProgramsUncached(hive, subKeyPath, RegistryHives.RegistryArch.x86, x86Keys);
		}
		return result;
	}

	public List<RegistryKey> BuildProgramsUncached(RegistryHives.RegistryHive hive, string subKeyPath, RegistryHives.RegistryArch view, string[] keys)
	{
		if (keys == null || keys.Length == 0)
		{
			return new List<RegistryKey>();
		}
		// The only difference from BuildPrograms is the first constructor argument, true here
		// instead of false.
		return keys.Select((string key) => new RegistryKey(true, subKeyPath, key, null, string.Empty, hive, view)).ToList();
	}

	public List<RegistryKey> BuildProgramsUncachedFromKeys(RegistryHives.RegistryHive hive, string subKeyPath, RegistryHives.RegistryArch view, IEnumerable<string> keys)
	{
		if (keys == null || keys.Count() == 0)
		{
			return new List<RegistryKey>();
		}
		return keys.Select((string key) => new RegistryKey(true, subKeyPath, key, null, string.Format(string.Empty, key), hive, view)).ToList();
	}

	/// <summary>
	/// Reports the program only when both lists are empty and its key still exists. The caller must
	/// pass the lists it gathered for this program.
	/// </summary>
	public void MarkEmptyProgram(List<RegistryKey> subKeys, List<RegistryKey> values, RegistryKey program)
	{
		if (subKeys.Count == 0 && values.Count == 0 && HasRegistryEntry(program))
		{
			program.xm(RegistryConstants.dj.Key);
			program.ahy(RegistryKey.ProgramStatus.KEY_EMPTY);
			RegistryScanner.AddResultItem(program);
		}
	}

	/// <summary>
	/// For view All, the value is read from both views. When the two values match, the program is
	/// checked once and keeps view All. When they differ, the program is retagged x86 and checked,
	/// then retagged x64 and checked again, so a single program can be reported twice.
	/// </summary>
	public void ValidateProgramEntry(RegistryKey program, RegistryHives.RegistryHive hive, string basePath, string valueName, bool normalize)
	{
		if (!HasRegistryEntry(program))
		{
			return;
		}
		try
		{
			if (program.aqt() == RegistryHives.RegistryArch.All)
			{
				string x86Value = ReadRegistryValue(program, valueName, RegistryHives.RegistryArch.x86, normalize);
				string x64Value = ReadRegistryValue(program, valueName, RegistryHives.RegistryArch.x64, normalize);
				// Both reads return null on failure, so if both views fail the values count as
				// equal and only one check runs.
				bool sameInBothViews = x86Value == x64Value;
				if (!sameInBothViews)
				{
					program.xm(RegistryHives.RegistryArch.x86);
				}
				ValidateReference(program, hive, basePath, valueName, x86Value);
				if (!sameInBothViews)
				{
					program.xm(RegistryHives.RegistryArch.x64);
					ValidateReference(program, hive, basePath, valueName, x64Value);
				}
			}
			else
			{
				string value = ReadRegistryValue(program, valueName, program.aqt(), normalize);
				ValidateReference(program, hive, basePath, valueName, value);
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Reports the program as REFERENCE_NOT_FOUND when value does not exist under basePath. The
	/// stored text is cleared to null when value equals valueName.
	/// </summary>
	public void ValidateReference(RegistryKey program, RegistryHives.RegistryHive hive, string basePath, string valueName, string value)
	{
		if (!ExistsAtPath(hive, basePath, value))
		{
			program.xm((valueName != value) ? value : null);
			program.ahy(RegistryKey.ProgramStatus.REFERENCE_NOT_FOUND);
			RegistryScanner.AddResultItem(program);
		}
	}

	/// <summary>
	/// Tries the x86 view first and queries x64 only on a 64-bit OS when x86 misses.
	/// </summary>
	public bool ExistsAtPath(RegistryHives.RegistryHive hive, string basePath, string name)
	{
		return registry.zm(hive, basePath + StringLookup.ut(415187734) + name, RegistryHives.RegistryArch.x86) || (Environment.Is64BitOperatingSystem && registry.zm(hive, basePath + StringLookup.ut(415187734) + name, RegistryHives.RegistryArch.x64));
	}

	/// <summary>
	/// Returns true unless a check fails, and also when the key is missing. An exception leaves
	/// whatever result was set before it was thrown. The value checked is the stored xn() when
	/// useStoredValue is set and xn() is non-empty; otherwise it is the value read from the
	/// registry. When report is set, the failure is stored on the program and added to the results.
	/// </summary>
	public bool CheckProgramIntegrity(RegistryKey program, bool useStoredValue, bool report, bool checkSubKeys)
	{
		bool result = true;
		if (!HasRegistryEntry(program))
		{
			return result;
		}
		try
		{
			if (program.aqt() == RegistryHives.RegistryArch.All)
			{
				string x86Value = ReadRegistryValue(program, null, RegistryHives.RegistryArch.x86, false);
				string x64Value = ReadRegistryValue(program, null, RegistryHives.RegistryArch.x64, false);
				bool sameInBothViews = x86Value == x64Value;
				if (!IsProgramValid(program, (!useStoredValue || string.IsNullOrEmpty(program.xn())) ? x86Value : program.xn(), checkSubKeys))
				{
					if (report)
					{
						program.xm(x86Value);
						// VALUE_NOT_FOUND when the checked value is empty, VALUE_MISMATCH
						// otherwise.
						program.ahy(string.IsNullOrEmpty((!useStoredValue || string.IsNullOrEmpty(program.xn())) ? x86Value : program.xn()) ? RegistryKey.ProgramStatus.VALUE_NOT_FOUND : RegistryKey.ProgramStatus.VALUE_MISMATCH);
						if (!sameInBothViews)
						{
							program.xm(RegistryHives.RegistryArch.x86);
						}
						RegistryScanner.AddResultItem(program);
					}
					result = false;
				}
				// The x64 value is checked separately only when no stored value is used and the
				// two views disagree, because otherwise the first check already covered it.
				if (!useStoredValue && !sameInBothViews && !IsProgramValid(program, x64Value, checkSubKeys))
				{
					if (report)
					{
						program.xm(x64Value);
						program.ahy(string.IsNullOrEmpty((!useStoredValue || string.IsNullOrEmpty(program.xn())) ? x64Value : program.xn()) ? RegistryKey.ProgramStatus.VALUE_NOT_FOUND : RegistryKey.ProgramStatus.VALUE_MISMATCH);
						if (!sameInBothViews)
						{
							program.xm(RegistryHives.RegistryArch.x64);
						}
						RegistryScanner.AddResultItem(program);
					}
					result = false;
				}
			}
			else
			{
				string value = ReadRegistryValue(program, null, program.aqt(), false);
				if (!IsProgramValid(program, (!useStoredValue || string.IsNullOrEmpty(program.xn())) ? value : program.xn(), checkSubKeys))
				{
					if (report)
					{
						program.xm(value);
						program.ahy(string.IsNullOrEmpty((!useStoredValue || string.IsNullOrEmpty(program.xn())) ? value : program.xn()) ? RegistryKey.ProgramStatus.VALUE_NOT_FOUND : RegistryKey.ProgramStatus.VALUE_MISMATCH);
						RegistryScanner.AddResultItem(program);
					}
					result = false;
				}
			}
		}
		catch
		{
		}
		return result;
	}

	/// <summary>
	/// Two conditions must both hold. When checkSubKeys is set and value is empty, the key must
	/// have at least one subkey under either listing. In addition, a non-empty value must pass
	/// PathValidator.apo or FileHelper.yj. For example, checkSubKeys true, an empty value and no
	/// subkeys gives false, while an empty value with checkSubKeys false gives true.
	/// </summary>
	public bool IsProgramValid(RegistryKey program, string value, bool checkSubKeys)
	{
		return (!checkSubKeys || !string.IsNullOrEmpty(value) || FindPrograms(program.xm(), program.aqr() + StringLookup.ut(415187734) + program.ahy(), true).Count() != 0 || FindProgramsUncached(program.xm(), program.aqr() + StringLookup.ut(415187734) + program.ahy(), true).Count() != 0) && (string.IsNullOrEmpty(value) || PathValidator.apo(value, false) || FileHelper.yj(value));
	}

	/// <summary>
	/// Returns null on any failure. That includes a missing value, a value that is neither a string
	/// nor a byte array (the cast throws), and normalizing a null value.
	/// </summary>
	public string ReadRegistryValue(RegistryKey program, string valueName, RegistryHives.RegistryArch view, bool normalize)
	{
		try
		{
			// The path leaves out the joining string when ahy() is empty. The value name falls
			// back to program.xn() when valueName is null or empty.
			object value = registry.arl(program.xm(), program.aqr() + (string.IsNullOrEmpty(program.ahy()) ? string.Empty : (StringLookup.ut(415187734) + program.ahy())), string.IsNullOrEmpty(valueName) ? program.xn() : valueName, view);
			// Binary values are decoded as UTF-8 so that they can be compared and normalized as
			// text.
			if (value is byte[])
			{
				value = Encoding.UTF8.GetString((byte[])value);
			}
			if (normalize)
			{
				value = NormalizeRegistryPath((string)value);
			}
			return (string)value;
		}
		catch
		{
		}
		return null;
	}
}
