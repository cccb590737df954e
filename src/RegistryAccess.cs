/*
 * Wraps Microsoft.Win32 registry calls in methods that take a local hive enum and view enum and
 * cast them straight to the library's RegistryHive and RegistryView, so their numeric values must
 * match the library's. Every method opens the base key itself for each call and catches all
 * exceptions, returning an empty array, false, Unknown or null in place of an error. ValueExists
 * builds on ListValueNames and DeleteValue builds on ValueExists, while ListValueNames and
 * DeleteKey check KeyExists first.
 */
using System;
using Microsoft.Win32;

public partial class RegistryAccess
	{
	
	/// <summary>
	/// The values are the Win32 predefined key handles, which Microsoft.Win32.RegistryHive also
	/// uses, so the cast maps each one directly; for example, -2147483646 is 0x80000002, the local
	/// machine hive.
	/// </summary>
	public enum RegistryHive : int
		{
		
		HKEY_CLASSES_ROOT = -2147483648,
		HKEY_CURRENT_USER = -2147483647,
		HKEY_LOCAL_MACHINE = -2147483646,
		HKEY_CURRENT_CONFIG = -2147483643,
		HKEY_USERS = -2147483645,
		}
	
	private string name;
	
	public RegistryAccess()
		{
		name = string.Empty;
		}
	
	/// <summary>
	/// Returns an empty array when the subkey cannot be opened, because the failure is caught;
	/// writable only changes how the subkey is opened.
	/// </summary>
	public string[] ListSubKeys(RegistryHive hive, string subKey, RegistryViewKind view, bool writable)
		{
		string[] names = new string[0];
		try
			{
			RegistryKey baseKey = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)(hive),(RegistryView)(view));
			RegistryKey key = baseKey.OpenSubKey(subKey,writable);
			names = key.GetSubKeyNames();
			baseKey.Close();
			key.Close();
			}
		catch
			{
			}
		return names;
		}
	
	public string[] ListValueNames(RegistryHive hive, string subKey, RegistryViewKind view, bool writable)
		{
		string[] names = new string[0];
		try
			{
			// Checking first means a missing key gives an empty array without relying on the
			// catch.
			if(KeyExists(hive,subKey,view)==true)
				{
				RegistryKey baseKey = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)(hive),(RegistryView)(view));
				RegistryKey key = baseKey.OpenSubKey(subKey,writable);
				names = key.GetValueNames();
				baseKey.Close();
				key.Close();
				}
			}
		catch
			{
			}
		return names;
		}
	
	/// <summary>
	/// Opens the subkey read-only and returns true only if it opens and its text form is not empty.
	/// Any failure, such as an invalid view, reads as false.
	/// </summary>
	public bool KeyExists(RegistryHive hive, string subKey, RegistryViewKind view)
		{
		try
			{
			RegistryKey baseKey = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)(hive),(RegistryView)(view));
			RegistryKey key = baseKey.OpenSubKey(subKey);
			if(key==null || key.ToString()==string.Empty)
				{
				baseKey.Close();
				return false;
				}
			else
				{
				key.Close();
				baseKey.Close();
				return true;
				}
			}
		catch
			{
			}
		return false;
		}
	
	/// <summary>
	/// Only valueName is trimmed, and both sides are lowercased, so asking for " Path " matches a
	/// stored value named "path". A null valueName throws inside the loop, and the catch turns that
	/// into false.
	/// </summary>
	public bool ValueExists(RegistryHive hive, string subKey, string valueName, RegistryViewKind view)
		{
		string[] names;
		string name;
		try
			{
			names = ListValueNames(hive,subKey,view,false);
			if(names.Length>0)
				{
				for(int index=0;index < names.Length;index++)
					{
					name = names[index].ToLower();
					if(name==valueName.Trim().ToLower())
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
	/// Tests write access: a subkey that is missing or denied ends in the catch and returns false.
	/// </summary>
	public bool TryOpenKey(RegistryHive hive, string subKey, RegistryViewKind view)
		{
		try
			{
			RegistryKey baseKey = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)(hive),(RegistryView)(view));
			baseKey.OpenSubKey(subKey,true).Close();
			baseKey.Close();
			return true;
			}
		catch
			{
			}
		return false;
		}
	
	/// <summary>
	/// CreateSubKey opens an existing key instead of failing, so repeated calls leave the registry
	/// unchanged.
	/// </summary>
	public void CreateKey(RegistryHive hive, string subKey, RegistryViewKind view)
		{
		try
			{
			RegistryKey baseKey = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)(hive),(RegistryView)(view));
			baseKey.CreateSubKey(subKey);
			baseKey.Close();
			}
		catch
			{
			}
		}
	
	public void SetValue(RegistryHive hive, string subKey, string valueName, object value, RegistryValueType type, RegistryViewKind view)
		{
		RegistryKey baseKey;
		try
			{
			baseKey = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)(hive),(RegistryView)(view));
			// Creating the subkey first makes sure it exists for the writable open below; the type
			// cast relies on the local enum sharing RegistryValueKind's values.
			baseKey.CreateSubKey(subKey);
			RegistryKey key = baseKey.OpenSubKey(subKey,true);
			key.SetValue(valueName,value,(RegistryValueKind)(type));
			key.Close();
			baseKey.Close();
			}
		catch
			{
			}
		}
	
	public void DeleteKey(RegistryHive hive, string subKey, RegistryViewKind view)
		{
		RegistryKey key;
		try
			{
			if(KeyExists(hive,subKey,view)==true)
				{
				RegistryKey baseKey = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)(hive),(RegistryView)(view));
				key = baseKey.OpenSubKey(subKey,true);
				if (key !=null)
					{
					// DeleteSubKeyTree removes the subkey together with all of its children and
					// values.
					baseKey.DeleteSubKeyTree(subKey);
					}
				key.Close();
				baseKey.Close();
				}
			}
		catch
			{
			}
		}
	
	public void DeleteValue(RegistryHive hive, string subKey, string valueName, RegistryViewKind view)
		{
		RegistryKey key;
		try
			{
			// Deletion happens only after ValueExists confirms the name, so a missing value
			// changes nothing.
			if(ValueExists(hive,subKey,valueName,view)==true)
				{
				RegistryKey baseKey = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)(hive),(RegistryView)(view));
				key = baseKey.OpenSubKey(subKey,true);
				if (key !=null)
					{
					key.DeleteValue(valueName);
					}
				key.Close();
				baseKey.Close();
				}
			}
		catch
			{
			}
		}
	
	public RegistryValueKind GetValueKind(RegistryHive hive, string subKey, string valueName, RegistryViewKind view)
		{
		RegistryKey key;
		RegistryValueKind kind = RegistryValueKind.Unknown;
		try
			{
			RegistryKey baseKey = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)(hive),(RegistryView)(view));
			key = baseKey.OpenSubKey(subKey,false);
			if (key !=null)
				{
				// GetValueKind throws when the value is absent, and the catch turns that into
				// Unknown.
				kind = key.GetValueKind(valueName);
				}
			else
				{
				kind = RegistryValueKind.Unknown;
				}
			key.Close();
			baseKey.Close();
			}
		catch
			{
			kind = RegistryValueKind.Unknown;
			}
		return kind;
		}
	
	public object GetValue(RegistryHive hive, string subKey, string valueName, RegistryViewKind view)
		{
		RegistryKey key;
		object value = new object();
		try
			{
			RegistryKey baseKey = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)(hive),(RegistryView)(view));
			key = baseKey.OpenSubKey(subKey,false);
			if (key !=null)
				{
				// Passing null as the default makes a missing value return null instead of
				// throwing.
				value = key.GetValue(valueName,null);
				}
			else
				{
				value = null;
				}
			key.Close();
			baseKey.Close();
			}
		catch
			{
			value = null;
			}
		return value;
		}
	}
