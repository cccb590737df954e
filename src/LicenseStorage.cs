/*
 * Keeps a licence record in one file under the application's startup folder, with each field
 * encrypted by a per-machine key from MachineKeyProvider.pk. Save removes any old file and then
 * writes the key, owner, current timestamp and kind as encrypted text, joined by a separator from
 * StringTable. Load reads the first four lines back in that same order and decrypts each one. Both
 * methods swallow every exception, so Load returns whatever it decoded and Save returns false.
 * NormalizeKey and IsKeyWellFormed check key text against regex patterns from StringTable.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

public static partial class LicenseStorage
	{
	
	public struct LicenseRecord
		{
		public string Key;
		public string Owner;
		public string Timestamp;
		public LicenseKind Kind;
		}
	
	public static LicenseRecord Load()
		{
		string machineKey;
		string key;
		string owner;
		string timestamp;
		LicenseKind kind;
		LicenseRecord record;
		record = default(LicenseRecord);
		key = string.Empty;
		owner = string.Empty;
		timestamp = string.Empty;
		kind = default(LicenseKind);
		try
			{
			// If the file is missing, every field keeps its empty value and Kind keeps its
			// default.
			if(FilePathResolver.FileExists(Application.StartupPath + StringTable.adu(343228798)))
				{
				machineKey = MachineKeyProvider.pk();
				// This is the same encoding Save writes with, so the encrypted text reads back
				// unchanged.
				string[] lines = File.ReadAllLines(Application.StartupPath + StringTable.adu(343228798),Encoding.GetEncoding(0));
				key = StringCipher.Decrypt(lines[0],machineKey);
				owner = StringCipher.Decrypt(lines[1],machineKey);
				timestamp = StringCipher.Decrypt(lines[2],machineKey);
				// A file with fewer than four lines, or a kind that is not numeric, throws here;
				// the catch keeps the fields decoded so far and leaves the rest empty.
				kind = (LicenseKind)Convert.ToInt32(StringCipher.Decrypt(lines[3],machineKey));
				}
			}
		catch
			{
			}
		record.Key = key;
		record.Owner = owner;
		record.Timestamp = timestamp;
		record.Kind = kind;
		return record;
		}
	
	public static bool Save(string key, string owner, LicenseKind kind)
		{
		try
			{
			string machineKey = MachineKeyProvider.pk();
			// The delete result is not checked, and WriteAllText replaces the file either way.
			DeleteLicenseFile();
			File.WriteAllText(Application.StartupPath + StringTable.adu(343228798),
				StringCipher.Encrypt(key,machineKey) + StringTable.adu(343228755) +
				StringCipher.Encrypt(owner,machineKey) + StringTable.adu(343228755) +
				StringCipher.Encrypt(DateTime.Now.ToString(StringTable.adu(343228762)),machineKey) + StringTable.adu(343228755) +
				StringCipher.Encrypt(Convert.ToString((int)kind),machineKey),
				Encoding.GetEncoding(0));
			return true;
			}
		catch
			{
			}
		return false;
		}
	
	/// <summary>
	/// A 25-character key is rewritten by a regex replacement from StringTable, a 29-character key
	/// is kept as is, and any other length returns false at once. The rewritten key goes back to
	/// the caller through ref, and the result is whether it matches the full pattern, ignoring
	/// case.
	/// </summary>
	public static bool NormalizeKey(ref string key)
		{
		if(key.Length==25)
			{
			key = Regex.Replace(key,StringTable.adu(343228717),StringTable.adu(343228733));
			}
		else if(key.Length!=29)
			{
			return false;
			}
		Regex pattern = new Regex(StringTable.adu(343228679),RegexOptions.IgnoreCase);
		return pattern.IsMatch(key);
		}
	
	public static bool IsKeyWellFormed(string key)
		{
		Regex pattern = new Regex(StringTable.adu(343228912),RegexOptions.IgnoreCase);
		return pattern.IsMatch(key);
		}
	
	/// <summary>
	/// Returns true when the file is absent afterwards, including when it never existed; a delete
	/// that fails returns false instead of throwing.
	/// </summary>
	public static bool DeleteLicenseFile()
		{
		if(FilePathResolver.FileExists(Application.StartupPath + StringTable.adu(343228798)))
			{
			try
				{
				File.Delete(Application.StartupPath + StringTable.adu(343228798));
				}
			catch
				{
				}
			return !FilePathResolver.FileExists(Application.StartupPath + StringTable.adu(343228798));
			}
		return true;
		}
	}
