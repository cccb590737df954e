/*
 * Wraps Microsoft.Win32 registry calls in methods that each take a hive, a subkey path and a view,
 * open the base key for that view, act on the subkey and close what they opened. Every public
 * method swallows exceptions, so failure shows only as an empty array, false, null, Unknown or a
 * call that did nothing. GetValueNames and DeleteKey consult KeyExists first, DeleteValue consults
 * ValueExists, and ValueExists is built on GetValueNames.
 */
using System;
using Microsoft.Win32;

public sealed partial class RegistryAccessor
{
	private string value;

	public RegistryAccessor()
	{
		value = string.Empty;
	}

	/// <summary>
	/// Members are cast straight to Microsoft.Win32.RegistryHive, so each number must equal the
	/// framework's value for that hive; 0x80000000 is written in its signed form -2147483648.
	/// </summary>
	public enum RegistryHive
	{
		HKEY_CLASSES_ROOT = -2147483648,

		HKEY_CURRENT_USER = unchecked((int)0x80000001),

		HKEY_LOCAL_MACHINE = unchecked((int)0x80000002),

		HKEY_CURRENT_CONFIG = unchecked((int)0x80000005),

		HKEY_USERS = unchecked((int)0x80000003)
	}

	/// <summary>
	/// A missing subkey makes OpenSubKey return null and GetSubKeyNames throw, which the catch
	/// turns into the empty array set up front. The RegistryViewMode cast likewise relies on its
	/// numbers matching RegistryView.
	/// </summary>
	public string[] GetSubKeyNames(RegistryHive iHKeyBase, string iSubKey, RegistryViewMode iRegistryView, bool iWritable)
	{
		string[] result = new string[0];

		try
		{
			RegistryKey lRegKeyBase = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

			RegistryKey lRegKey = lRegKeyBase.OpenSubKey(iSubKey, iWritable);

			result = lRegKey.GetSubKeyNames();

			lRegKeyBase.Close();
			lRegKey.Close();
		}
		catch
		{
		}

		return result;
	}

	public string[] GetValueNames(RegistryHive iHKeyBase, string iSubKey, RegistryViewMode iRegistryView, bool iWritable)
	{
		string[] result = new string[0];

		try
		{
			// Checking first means a missing key yields the empty array without reaching a null
			// key.
			if (KeyExists(iHKeyBase, iSubKey, iRegistryView) == true)
			{
				RegistryKey lRegKeyBase = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

				RegistryKey lRegKey = lRegKeyBase.OpenSubKey(iSubKey, iWritable);

				result = lRegKey.GetValueNames();

				lRegKeyBase.Close();
				lRegKey.Close();
			}
		}
		catch
		{
		}

		return result;
	}

	/// <summary>
	/// Opens read-only, so this reports presence, not write access; any failure, such as denied
	/// access, also gives false.
	/// </summary>
	public bool KeyExists(RegistryHive iHKeyBase, string iSubKey, RegistryViewMode iRegistryView)
	{
		try
		{
			RegistryKey lRegKeyBase = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

			RegistryKey lRegKey = lRegKeyBase.OpenSubKey(iSubKey);

			if ((lRegKey == null) || (lRegKey.ToString() == string.Empty))
			{
				lRegKeyBase.Close();

				return false;
			}

			lRegKey.Close();

			lRegKeyBase.Close();

			return true;
		}
		catch
		{
		}

		return false;
	}

	public bool ValueExists(RegistryHive iHKeyBase, string iSubKey, string iValueName, RegistryViewMode iRegistryView)
	{
		try
		{
			string[] lValueNames = GetValueNames(iHKeyBase, iSubKey, iRegistryView, false);

			if (lValueNames.Length > 0)
			{
				for (int i = 0; i < lValueNames.Length; i++)
				{
					// Only the requested name is trimmed and both sides lowered, so " PATH "
					// matches a stored "path". A null name throws here and ends as false.
					if (lValueNames[i].ToLower() == iValueName.Trim().ToLower())
					{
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
	/// True only when the key exists and opens for writing: a missing key returns null and Close
	/// throws, and denied access throws from OpenSubKey; both reach the catch.
	/// </summary>
	public bool CanWriteKey(RegistryHive iHKeyBase, string iSubKey, RegistryViewMode iRegistryView)
	{
		try
		{
			RegistryKey lRegKeyBase = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

			RegistryKey lRegKeySubKey = lRegKeyBase.OpenSubKey(iSubKey, true);

			lRegKeySubKey.Close();

			lRegKeyBase.Close();

			return true;
		}
		catch
		{
		}

		return false;
	}

	public void CreateKey(RegistryHive iHKeyBase, string iSubKey, RegistryViewMode iRegistryView)
	{
		try
		{
			RegistryKey lRegKeyBase = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

			// CreateSubKey opens an existing key and creates any missing parents, so repeating the
			// call is harmless.
			lRegKeyBase.CreateSubKey(iSubKey).Close();

			lRegKeyBase.Close();
		}
		catch
		{
		}
	}

	public void SetValue(RegistryHive iHKeyBase, string iSubKey, string iValueName, object iValue, RegistryValueType iRegValueKind, RegistryViewMode iRegistryView)
	{
		try
		{
			RegistryKey lRegKeyBase = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

			// Creating the path first ensures the writable open below finds a key rather than
			// null.
			lRegKeyBase.CreateSubKey(iSubKey).Close();

			RegistryKey lRegKey = lRegKeyBase.OpenSubKey(iSubKey, true);

			// RegistryValueType is cast by number to RegistryValueKind; a value that does not fit
			// that kind throws and is dropped by the catch.
			lRegKey.SetValue(iValueName, iValue, (RegistryValueKind)iRegValueKind);

			lRegKey.Close();
			lRegKeyBase.Close();
		}
		catch
		{
		}
	}

	public void DeleteKey(RegistryHive iHKeyBase, string iSubKey, RegistryViewMode iRegistryView)
	{
		try
		{
			if (KeyExists(iHKeyBase, iSubKey, iRegistryView) == true)
			{
				RegistryKey lRegKeyBase = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

				RegistryKey lRegKeySubKey = lRegKeyBase.OpenSubKey(iSubKey, true);

				if (lRegKeySubKey != null)
				{
					// DeleteSubKeyTree removes the key together with every key beneath it.
					lRegKeyBase.DeleteSubKeyTree(iSubKey);
				}

				lRegKeySubKey.Close();

				lRegKeyBase.Close();
			}
		}
		catch
		{
		}
	}

	public void DeleteValue(RegistryHive iHKeyBase, string iSubKey, string iValueName, RegistryViewMode iRegistryView)
	{
		try
		{
			// The guard keeps DeleteValue from throwing on an absent name.
			if (ValueExists(iHKeyBase, iSubKey, iValueName, iRegistryView) == true)
			{
				RegistryKey lRegKeyBase = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

				RegistryKey lRegKeySubKey = lRegKeyBase.OpenSubKey(iSubKey, true);

				if (lRegKeySubKey != null)
				{
					lRegKeySubKey.DeleteValue(iValueName);
				}

				lRegKeySubKey.Close();

				lRegKeyBase.Close();
			}
		}
		catch
		{
		}
	}

	public RegistryValueKind GetValueKind(RegistryHive iHKeyBase, string iSubKey, string iValueName, RegistryViewMode iRegistryView)
	{
		RegistryKey lRegKey = null;

		try
		{
			RegistryKey lRegKeyBase = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

			lRegKey = lRegKeyBase.OpenSubKey(iSubKey, false);

			RegistryValueKind lRegValueKind;

			if (lRegKey != null)
			{
				lRegValueKind = lRegKey.GetValueKind(iValueName);
			}
			else
			{
				lRegValueKind = RegistryValueKind.Unknown;
			}

			lRegKey.Close();

			lRegKeyBase.Close();

			return lRegValueKind;
		}
		catch
		{
			// A missing value throws in GetValueKind; the opened key is closed here.
			if (lRegKey != null)
			{
				lRegKey.Close();
			}

			return RegistryValueKind.Unknown;
		}
	}

	public object GetValue(RegistryHive iHKeyBase, string iSubKey, string iValueName, RegistryViewMode iRegistryView)
	{
		try
		{
			RegistryKey lRegKeyBase = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

			RegistryKey lRegKey = lRegKeyBase.OpenSubKey(iSubKey, false);

			Object lValue = new Object();

			if (lRegKey != null)
			{
				// Passing null as the default makes a missing name return null, so callers cannot
				// tell it from a missing key or failed read.
				lValue = lRegKey.GetValue(iValueName, null);
			}
			else
			{
				lValue = null;
			}

			lRegKey.Close();

			lRegKeyBase.Close();

			return lValue;
		}
		catch
		{
			return null;
		}
	}
}
