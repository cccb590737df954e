/*
 * Wraps Microsoft.Win32 registry calls so that most failures are swallowed and become a default: a
 * null key, an empty name array, RegistryValueKind.Unknown, a null value or no effect. Keys from
 * OpenBaseKey and OpenSubKey belong to the caller, who tests them with IsValidKey and closes them
 * with CloseKey or ReleaseKey. WriteValue closes the writable subkey it opens itself. The view and
 * value-type arguments reach the framework by plain numeric cast, so their members must keep the
 * numbers of RegistryView and RegistryValueKind.
 */
using System;
using Microsoft.Win32;

public sealed partial class RegistryHelper
{
    /// <summary>
    /// Each value is the number of the RegistryHive member for the same hive, which lets the cast
    /// in OpenBaseKey map one to the other.
    /// </summary>
    public enum RootKey
    {
        HKEY_CLASSES_ROOT = -2147483648,
        HKEY_CURRENT_USER = -2147483647,
        HKEY_LOCAL_MACHINE = -2147483646,
        HKEY_CURRENT_CONFIG = -2147483643,
        HKEY_USERS = -2147483645
    }


    private string _arrReg;

    public RegistryHelper()
    {
        _arrReg = string.Empty;
    }

    public RegistryKey OpenBaseKey(RegistryHelper.RootKey hKey, RegistryHelper.RegistryViewKind view)
    {
        try
        {
            return RegistryKey.OpenBaseKey((RegistryHive)hKey, (RegistryView)view);
        }
        catch
        {
        }
        return null;
    }

    /// <summary>
    /// The one-argument overload opens the key read-only. A missing path, a null rkBase or an
    /// access error all give null.
    /// </summary>
    public RegistryKey OpenSubKey(RegistryKey rkBase, string keyPath)
    {
        try
        {
            return rkBase.OpenSubKey(keyPath);
        }
        catch
        {
        }
        return null;
    }
    /// <summary>
    /// CloseKey and ReleaseKey do the same thing. A null key throws inside the try, and the
    /// exception is ignored.
    /// </summary>
    public void CloseKey(RegistryKey rkBase)
    {
        try
        {
            rkBase.Close();
        }
        catch
        {
        }
    }
    public void ReleaseKey(RegistryKey rkSub)
    {
        try
        {
            rkSub.Close();
        }
        catch { }
    }
    public string[] GetSubKeyNames(RegistryKey rkBase)
    {
        string[] names = new string[0];

        try
        {
            names = rkBase.GetSubKeyNames();
        }
        catch { }
        return names;
    }

    public string[] GetValueNames(RegistryKey rkBase)
    {
        string[] names = new string[0];

        try
        {
            names = rkBase.GetValueNames();
        }
        catch { }
        return names;
    }
    public bool IsValidKey(RegistryKey rkBase)
    {
        if (object.ReferenceEquals(rkBase, null))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Compares lower-cased names, so "Path" matches "PATH". valueName must not be null, because
    /// its ToLower call is not guarded. A key whose names cannot be listed yields false.
    /// </summary>
    public bool HasValueName(RegistryKey rkBase, string valueName)
    {
        foreach (string name in GetValueNames(rkBase))
        {
            if (name.ToLower() == valueName.ToLower())
            {
                return true;
            }
        }
        return false;
    }
    public void CreateSubKey(RegistryKey rkBase, string newKey)
    {
        try
        {
            rkBase.CreateSubKey(newKey);
        }
        catch { }
    }

    /// <summary>
    /// CreateSubKey makes the path if it is absent, and the key is then reopened writable for
    /// SetValue. Any failure on the way ends the call silently. The finally block closes the
    /// writable key whether or not the write succeeded.
    /// </summary>
    public void WriteValue(RegistryKey rkBase, string newKey, string valueName, object value, RegistryHelper.RegistryValueType kind)
    {
        RegistryKey rkSub = null;
        try
        {
            rkBase.CreateSubKey(newKey);
            rkSub = rkBase.OpenSubKey(newKey, true);
            rkSub.SetValue(valueName, value, (RegistryValueKind)kind);
            return;
        }
        catch { return; }
        finally
        {
            if (rkSub != null)
            {
                rkSub.Close();
            }
        }
    }
    /// <summary>
    /// rkBase must be open for writing. Keys from OpenSubKey here are read-only, so setting a value
    /// on them fails and the error is dropped.
    /// </summary>
    public void SetValue(RegistryKey rkBase, string valueName, object value, RegistryHelper.RegistryValueType kind)
    {
        try
        {
            rkBase.SetValue(valueName, value, (RegistryValueKind)kind);
        }
        catch { }
    }
    public void DeleteSubKeyTree(RegistryKey rkBase, string subKey)
    {
        try
        {
            rkBase.DeleteSubKeyTree(subKey);
        }
        catch { }
    }
    public void DeleteValue(RegistryKey rkBase, string valueName)
    {
        try
        {
            rkBase.DeleteValue(valueName);
        }
        catch { }
    }
    public RegistryValueKind GetValueKind(RegistryKey rkBase, string valueName)
    {
        RegistryValueKind kind = RegistryValueKind.Unknown;
        try
        {
            kind = rkBase.GetValueKind(valueName);
        }
        catch
        {
            kind = RegistryValueKind.Unknown;
        }
        return kind;
    }
    /// <summary>
    /// null stands for both a missing value and a failure, and the two cannot be told apart.
    /// </summary>
    public object GetValue(RegistryKey rkBase, string valueName)
    {
        object value = new object();
        try
        {
            value = rkBase.GetValue(valueName, null);
        }
        catch
        {
            value = null;
        }
        return value;
    }
    /// <summary>
    /// Splits the key's full name into hive, parent path and last segment.
    /// "HKEY_LOCAL_MACHINE\SOFTWARE\A\B" gives RootKey.HKEY_LOCAL_MACHINE, "SOFTWARE\A" and "B",
    /// while "HKEY_CURRENT_USER\Software" leaves the last slot null. Other hive names stay as
    /// strings, and a name with no backslash leaves all three slots null.
    /// </summary>
    public object[] SplitKeyPath(RegistryKey rkSub)
    {
        object[] parts = new object[3];
        int i = rkSub.Name.IndexOf("\\");
        if (i > -1)
        {
            parts[0] = rkSub.Name.Substring(0, i);
            if ((string)parts[0] == "HKEY_CURRENT_USER")
            {
                parts[0] = RegistryHelper.RootKey.HKEY_CURRENT_USER;
            }
            else if ((string)parts[0] == "HKEY_LOCAL_MACHINE")
            {
                parts[0] = RegistryHelper.RootKey.HKEY_LOCAL_MACHINE;
            }
            parts[1] = rkSub.Name.Substring(i + 1);
            i = parts[1].ToString().LastIndexOf("\\");
            if (i > -1)
            {
                parts[2] = parts[1].ToString().Substring(i + 1);
                parts[1] = parts[1].ToString().Substring(0, i);
            }
        }
        return parts;
    }
}
