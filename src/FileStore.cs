/*
 * Reads and writes one INI-style file whose path is fixed at construction, through NativeMethods'
 * profile-string calls, and picks the language file the program starts with. ReadValue,
 * GetSectionNames and GetKeyNames each retry with a doubled buffer until the result fits. Every
 * public method swallows exceptions and returns an empty string, an empty array or false instead.
 * GetLanguageFile falls back to GetDefaultLanguageFile when Language/@StartupLocation is empty,
 * and that fallback writes the key as a side effect.
 */
using System;
using System.Data;
using System.Text;

public sealed class FileStore : IDisposable
{
		/// <summary>
		/// Path of the INI file that every read and write uses; set by the constructor and cleared
		/// by ReleaseResources.
		/// </summary>
		private string m_iniPath;

		public FileStore(string _iniPath)
		{
			m_iniPath = _iniPath;
		}

		/// <summary>
		/// With a stored folder such as Languages\ this returns Languages\Language.ini; otherwise
		/// it returns only the bare file name from GetDefaultLanguageFile, such as French.lng, with
		/// no folder in front.
		/// </summary>
		public string GetLanguageFile()
		{
			string _Path = null;
			string _startupLocation = null;

			try
			{
				_startupLocation = ReadValue("Language", "@StartupLocation");
			}
			catch
			{
			}

			if (string.IsNullOrEmpty(_startupLocation))
			{
				_Path = GetDefaultLanguageFile();
			}
			else
			{
				_Path = _startupLocation + "Language.ini";
			}

			return _Path;
		}

		/// <summary>
		/// Failures are swallowed, so a write that does not happen is never reported to the caller.
		/// </summary>
		public void WriteValue(string Section, string Key, string Value)
		{
			try
			{
				NativeMethods.WritePrivateProfileString(Section, Key, Value, m_iniPath);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns an empty string, never null, when the key is absent, the call fails or anything
		/// throws.
		/// </summary>
		public string ReadValue(string Section, string Key)
		{
			int _length = 0;
			int _bufferSize = 250;
			StringBuilder _buffer = new StringBuilder(_bufferSize);
			try
			{
				// A returned length of exactly size minus one is treated as cut off: 249 from a
				// 250 buffer doubles the size to 500 and repeats, since 249 differs from 500. A
				// shorter length trims the buffer and sets the size equal to it, ending the loop
				// (12 leaves size 12). Zero or a negative length empties the buffer and also ends
				// it.
				do
				{
					_length = NativeMethods.GetPrivateProfileString(Section, Key, string.Empty, _buffer, _bufferSize, m_iniPath);

					if ((_length > 0) && (_length == _bufferSize - 1))
					{
						_bufferSize *= 2;
						_buffer = new StringBuilder(_bufferSize);
					}
					else if ((_length > 0) && (_length <= _bufferSize))
					{
						_buffer.Length = _length;
						_bufferSize = _length;
					}
					else
					{
						//error or empty value
						_buffer = new StringBuilder(0);
						_bufferSize = _length;
					}
				} while (_length != _bufferSize);
			}
			catch
			{
				_buffer = new StringBuilder(0);
			}

			return _buffer.ToString();
		}

		/// <summary>
		/// The trimmed Key is compared with each name, ignoring case; the names are not trimmed. A
		/// null Key throws only when names exist, and that is caught and returned as false.
		/// </summary>
		public bool KeyExists(string Section, string Key)
		{
			try
			{
				return Array.Exists(GetKeyNames(Section), _name => string.Equals(_name, Key.Trim(), StringComparison.OrdinalIgnoreCase));
			}
			catch
			{
			}
			return false;
		}

		public bool SectionExists(string Section)
		{
			try
			{
				return Array.Exists(GetSectionNames(), _name => string.Equals(_name, Section.Trim(), StringComparison.OrdinalIgnoreCase));
			}
			catch
			{
			}
			return false;
		}

		public string[] GetSectionNames()
		{
			int _bufferSize;
			int _length;

			string[] _rValue;
			try
			{
				//sections_buffer_size
				_bufferSize = 500;

				do
				{
					//sections_buffer
					byte[] _buffer = new byte[_bufferSize];

					// Passing 0 as the section asks for all section names at once. A length within
					// two bytes of the buffer end is taken as possibly truncated, so the buffer
					// doubles from 500 to 1000 to 2000 until the result fits.
					_length = NativeMethods.GetPrivateProfileString(0, string.Empty, string.Empty, _buffer, _bufferSize, m_iniPath);

					// The last counted byte is dropped as a trailing separator before splitting:
					// bytes A,0,B,C,0 with length 5 give A and BC. Non-ASCII bytes decode as '?',
					// and a length of 0 gives an empty array.
					if (_length < _bufferSize - 2)
					{
						//sectionsStr
						string _nameList = System.Text.Encoding.ASCII.GetString(_buffer, 0, _length - (_length > 0 ? 1 : 0));

						if (string.IsNullOrEmpty(_nameList))
						{
							_rValue = new string[0];
						}
						else
						{
							_rValue = _nameList.Split('\0');
						}

						break;
					}

					_bufferSize *= 2;
				} while (true);

			}
			catch
			{
				_rValue = new string[0];
			}

			return _rValue;
		}

		/// <summary>
		/// Uses the same doubling and splitting as GetSectionNames, but passes the section with 0
		/// as the key, so it lists that section's key names.
		/// </summary>
		public string[] GetKeyNames(String Section)
		{
			int _bufferSize;
			int _length;

			string[] _rValue;

			try
			{
				//keys_buffer_size
				_bufferSize = 500;

				do
				{
					//keys_buffer
					byte[] _buffer = new byte[_bufferSize];

					_length = NativeMethods.GetPrivateProfileString(Section, 0, string.Empty, _buffer, _bufferSize, m_iniPath);

					if (_length < _bufferSize - 2)
					{
						//keysStr
						string _nameList = System.Text.Encoding.ASCII.GetString(_buffer, 0, _length - (_length > 0 ? 1 : 0));

						if (string.IsNullOrEmpty(_nameList))
						{
							_rValue = new string[0];
						}
						else
						{
							_rValue = _nameList.Split('\0');
						}

						break;
					}

					_bufferSize *= 2;
				} while (true);

			}
			catch
			{
				_rValue = new string[0];
			}

			return _rValue;
		}

		// ***************************************************
		//			Language
		// ***************************************************

		private string GetDefaultLanguageFile()
		{
			// The file is chosen by the start of the current UI culture name. uk and any unmatched
			// name, including an empty one, get English (US).lng. Every branch writes Languages\
			// to @StartupLocation, so later GetLanguageFile calls take the stored-folder path.
			string _DefaultLang = string.Empty;

			if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("pt"))
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "Portuguese (Brazil).lng";
			}
			else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("fr"))
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "French.lng";
			}
			else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("tr"))
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "Turkish.lng";
			}
			else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ro"))
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "Romanian.lng";
			}
			else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ru"))
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "Russian.lng";
			}
			else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("sv"))
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "Swedish.lng";
			}
			else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("it"))
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "Italian.lng";
			}
			else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("es"))
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "Spanish.lng";
			}
			else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("zh"))
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "Chinese Simplified.lng";
			}
			else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ar"))
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "Arabic (Egypt).lng";
			}
			else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("de"))
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "German.lng";
			}
			else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ja"))
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "@Language_Japanese.lng";
			}
			else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("ko"))
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "@Language_Korean.lng";
			}
			else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("vi"))
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "@Language_Vietnamese.lng";
			}
			else if (System.Globalization.CultureInfo.CurrentUICulture.Name.StartsWith("uk"))
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "English (US).lng";
			}
			else
			{
				WriteValue("Language", "@StartupLocation", @"Languages\");

				_DefaultLang = "English (US).lng";
			}

			// If the chosen file is not found under Languages, the code looks for English and then
			// Portuguese directly in the current directory. If neither exists, the culture-based
			// name is kept.
			if (!FilePathResolver.IsExistingFile(Environment.CurrentDirectory + @"\Languages\" + _DefaultLang))
			{
				if (FilePathResolver.IsExistingFile(Environment.CurrentDirectory + @"\English (US).lng"))
				{
					WriteValue("Language", "@StartupLocation", @"Languages\");

					_DefaultLang = "English (US).lng";
				}
				else if (FilePathResolver.IsExistingFile(Environment.CurrentDirectory + @"\Portuguese (Brazil).lng"))
				{
					WriteValue("Language", "@StartupLocation", @"Languages\");

					_DefaultLang = "Portuguese (Brazil).lng";
				}
			}

			return _DefaultLang;
		}

		// ***************************************************
		//			IDisposable Implementation
		// ***************************************************

		public void Dispose()
		{
			ReleaseResources(true);
			GC.SuppressFinalize(this);
		}

		protected void ReleaseResources(bool _Disposing)
		{
			// Once the path is cleared, any later read or write on this instance passes an empty
			// file name.
			if (_Disposing)
			{
				// Free any other managed objects here.
				//
				m_iniPath = string.Empty;
			}
		}
}
