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
	/// These values equal Microsoft.Win32.RegistryHive's, which the casts below rely on. They must
	/// stay in step.
	/// </summary>
	public enum RegistryHive
	{
		HKEY_CLASSES_ROOT = -2147483648,

		HKEY_CURRENT_USER = unchecked((int)0x80000001),

		HKEY_LOCAL_MACHINE = unchecked((int)0x80000002),

		HKEY_CURRENT_CONFIG = unchecked((int)0x80000005),

		HKEY_USERS = unchecked((int)0x80000003)
	}

	public string[] GetSubKeyNames(RegistryHive iHKeyBase, string iSubKey, RegistryViewMode iRegistryView, bool iWritable)
	{
		// Any failure, including a missing subkey, ends in the catch and returns this empty array,
		// never null.
		string[] result = new string[0];

		try
		{
			// RegistryViewMode is cast straight to RegistryView, so its numeric values must match.
			RegistryKey lRegKeyLocalMachine = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

			RegistryKey lRegKey = lRegKeyLocalMachine.OpenSubKey(iSubKey, iWritable);

			result = lRegKey.GetSubKeyNames();

			lRegKeyLocalMachine.Close();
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
			// A key that does not exist yields the empty array without opening it.
			if (KeyExists(iHKeyBase, iSubKey, iRegistryView) == true)
			{
				RegistryKey lRegKeyLocalMachine = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

				RegistryKey lRegKey = lRegKeyLocalMachine.OpenSubKey(iSubKey, iWritable);

				result = lRegKey.GetValueNames();

				lRegKeyLocalMachine.Close();
				lRegKey.Close();
			}
		}
		catch
		{
		}

		return result;
	}

	/// <summary>
	/// The key is opened read-only. A missing key or any failure to open it reports false.
	/// </summary>
	public bool KeyExists(RegistryHive iHKeyBase, string iSubKey, RegistryViewMode iRegistryView)
	{
		try
		{
			RegistryKey lRegKeyLocalMachine = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

			RegistryKey lRegKey = lRegKeyLocalMachine.OpenSubKey(iSubKey);

			if ((lRegKey == null) || (lRegKey.ToString() == string.Empty))
			{
				lRegKeyLocalMachine.Close();

				return false;
			}

			lRegKey.Close();

			lRegKeyLocalMachine.Close();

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
			string[] lSubKeys = GetValueNames(iHKeyBase, iSubKey, iRegistryView, false);

			if (lSubKeys.Length > 0)
			{
				for (int i = 0; i < lSubKeys.Length; i++)
				{
					// Names are compared case-insensitively; only iValueName is trimmed. A null
					// iValueName ends in the catch and gives false.
					if (lSubKeys[i].ToLower() == iValueName.Trim().ToLower())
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

	public bool CanWriteKey(RegistryHive iHKeyBase, string iSubKey, RegistryViewMode iRegistryView)
	{
		try
		{
			RegistryKey lRegKeyLocalMachine = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

			// A missing key gives null and Close then throws; a denied write access also throws.
			// Both report false.
			RegistryKey lRegKeySubKey = lRegKeyLocalMachine.OpenSubKey(iSubKey, true);

			lRegKeySubKey.Close();

			lRegKeyLocalMachine.Close();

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
			RegistryKey lRegKeyLocalMachine = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

			// CreateSubKey opens an existing key instead of failing, so this call can be repeated.
			lRegKeyLocalMachine.CreateSubKey(iSubKey).Close();

			lRegKeyLocalMachine.Close();
		}
		catch
		{
		}
	}

	public void SetValue(RegistryHive iHKeyBase, string iSubKey, string iValueName, object iValue, RegistryValueType iRegValueKind, RegistryViewMode iRegistryView)
	{
		try
		{
			RegistryKey lRegKeyLocalMachine = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

			// The path is created first so a write to a new key succeeds. Failures are swallowed
			// silently.
			lRegKeyLocalMachine.CreateSubKey(iSubKey).Close();

			RegistryKey lRegKey = lRegKeyLocalMachine.OpenSubKey(iSubKey, true);

			// RegistryValueType is cast to RegistryValueKind and must match it numerically.
			lRegKey.SetValue(iValueName, iValue, (RegistryValueKind)iRegValueKind);

			lRegKey.Close();
			lRegKeyLocalMachine.Close();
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
				RegistryKey lRegKeyLocalMachine = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

				RegistryKey lRegKeySubKey = lRegKeyLocalMachine.OpenSubKey(iSubKey, true);

				if (lRegKeySubKey != null)
				{
					// DeleteSubKeyTree removes the key together with all its subkeys and values.
					lRegKeyLocalMachine.DeleteSubKeyTree(iSubKey);
				}

				lRegKeySubKey.Close();

				lRegKeyLocalMachine.Close();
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
			if (ValueExists(iHKeyBase, iSubKey, iValueName, iRegistryView) == true)
			{
				RegistryKey lRegKeyLocalMachine = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

				RegistryKey lRegKeySubKey = lRegKeyLocalMachine.OpenSubKey(iSubKey, true);

				if (lRegKeySubKey != null)
				{
					lRegKeySubKey.DeleteValue(iValueName);
				}

				lRegKeySubKey.Close();

				lRegKeyLocalMachine.Close();
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// A missing key, missing value or any other failure returns RegistryValueKind.Unknown.
	/// </summary>
	public RegistryValueKind GetValueKind(RegistryHive iHKeyBase, string iSubKey, string iValueName, RegistryViewMode iRegistryView)
	{
		RegistryKey lRegKey = null;

		try
		{
			RegistryKey lRegKeyLocalMachine = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

			lRegKey = lRegKeyLocalMachine.OpenSubKey(iSubKey, false);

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

			lRegKeyLocalMachine.Close();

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

	/// <summary>
	/// Any failure, including a missing key or value, returns null.
	/// </summary>
	public object GetValue(RegistryHive iHKeyBase, string iSubKey, string iValueName, RegistryViewMode iRegistryView)
	{
		try
		{
			RegistryKey lRegKeyLocalMachine = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)iHKeyBase, (RegistryView)iRegistryView);

			RegistryKey lRegKey = lRegKeyLocalMachine.OpenSubKey(iSubKey, false);

			Object lObject = new Object();

			if (lRegKey != null)
			{
				// GetValue without options expands environment variables in expandable string
				// values.
				lObject = lRegKey.GetValue(iValueName, null);
			}
			else
			{
				lObject = null;
			}

			lRegKey.Close();

			lRegKeyLocalMachine.Close();

			return lObject;
		}
		catch
		{
			return null;
		}
	}
}
