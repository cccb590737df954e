/*
 * Reads one registry value as uppercase hex byte pairs, each followed by a space, so bytes 0x0A
 * and 0xFF give "0A FF ". A missing key or any exception yields null.
 */
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

public sealed class RegistryReader : RegistryAccess
{
		public RegistryReader()
		{
		}

		public static string ReadRegistryValueAsString(RegistryAccess.RegistryHive _regRoot, string _keyName, string _valueName, RegistryAccess.RegistryViewKind _regEntryBitness)
		{
			string _sResult = string.Empty;
			RegistryKey _baseKey = null;
			RegistryKey _subKey = null;
			try
			{
				_baseKey = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)_regRoot, (Microsoft.Win32.RegistryView)_regEntryBitness);

				// Opened for reading only, so a key the process may read but not write is read too.
				_subKey = _baseKey.OpenSubKey(_keyName, false);
				if (_subKey != null)
				{
					int i;
					// An absent value, or one that is not a byte array, throws here or in the
					// loop, and the catch turns that into null. An empty array gives an empty
					// string.
					byte[] _bytes = (byte[])_subKey.GetValue(_valueName);

					for (i = 0; i <= _bytes.Length - 1; i++)
					{
						_sResult = _sResult + _bytes[i].ToString("X2") + " ";
					}
				}
				else
				{
					_sResult = null;
				}
			}
			catch
			{
				_sResult = null;
			}
			finally
			{
				if (_subKey != null)
				{
					_subKey.Close();
				}
				if (_baseKey != null)
				{
					_baseKey.Close();
				}
			}

			return _sResult;
		}
}
