using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

public sealed class RegistryReader : RegistryHelper2
{
		public RegistryReader()
		{
		}

		/// <summary>
		/// Returns a binary value as uppercase hex pairs, each followed by a space; for example,
		/// {0x01, 0xAB} gives "01 AB ". Any exception, including a missing key or a non-byte[]
		/// value, yields null.
		/// </summary>
		public static string ReadRegistryValueAsString(RegistryHelper2.RegistryHive _regRoot, string _keyName, string _valueName, RegistryHelper2.RegistryViewKind _regEntryBitness)
		{
			string _sResult = string.Empty;
			try
			{
				// The hive and view are cast directly, so their numeric values must match the
				// Microsoft.Win32 enums.
				RegistryKey _baseKey = RegistryKey.OpenBaseKey((Microsoft.Win32.RegistryHive)_regRoot, (Microsoft.Win32.RegistryView)_regEntryBitness);

				// Opened with write access, so a key the process may only read ends in null.
				RegistryKey _sk1 = _baseKey.OpenSubKey(_keyName, true);
				if (_sk1 != null)
				{
					int i;
					byte[] _hexString = (byte[])_sk1.GetValue(_valueName);

					for (i = 0; i <= _hexString.Length - 1; i++)
					{
						_sResult = _sResult + _hexString[i].ToString("X2") + " ";
					}
				}

				_sk1.Close();
				_baseKey.Close();
			}
			catch
			{
				_sResult = null;
			}

			return _sResult;
		}
}
