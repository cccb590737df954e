using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Password-based AES encryption of strings: 256-bit key, 128-bit block, CBC mode, Base64 text.
/// </summary>
public static class StringCipher {

    public static string Encrypt(string text, string password) {
        try {
            byte[] data = Encoding.UTF8.GetBytes(text);
            byte[] passwordHash = Encoding.UTF8.GetBytes(password);
            // The password is reduced to a 32-byte SHA-256 digest, which then serves as the PBKDF2
            // password.
            passwordHash = SHA256.Create().ComputeHash(passwordHash);
            return Convert.ToBase64String(StringCipher.EncryptBytes(data, passwordHash));
        } catch {
        }
        // Any exception, including a null argument, ends here with an empty string.
        return string.Empty;
    }

    public static string Decrypt(string text, string password) {
        try {
            // Invalid Base64 or a wrong password, which shows up as a padding failure on Close,
            // also ends in the empty-string return.
            byte[] data = Convert.FromBase64String(text);
            byte[] passwordHash = Encoding.UTF8.GetBytes(password);
            passwordHash = SHA256.Create().ComputeHash(passwordHash);
            byte[] decrypted = StringCipher.DecryptBytes(data, passwordHash);
            return Encoding.UTF8.GetString(decrypted);
        } catch {
        }
        return string.Empty;
    }

    private static byte[] EncryptBytes(byte[] data, byte[] passwordHash) {
        byte[] result = null;
        using (MemoryStream buffer = new MemoryStream()) {

            using (RijndaelManaged cipher = new RijndaelManaged()) {

                cipher.KeySize = 256;
                cipher.BlockSize = 128;
                byte[] salt = Encoding.UTF8.GetBytes("REPLACE_WITH_SALT");
                // Must match DecryptBytes exactly: same salt, 1000 iterations, the first 32
                // derived bytes as the key, the next 16 as the IV.
                Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes(passwordHash, salt, 1000);
                cipher.Key = keyDerivation.GetBytes(cipher.KeySize / 8);
                cipher.IV = keyDerivation.GetBytes(cipher.BlockSize / 8);
                cipher.Mode = CipherMode.CBC;
                using (CryptoStream cryptoStream = new CryptoStream(buffer, cipher.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write)) {

                    cryptoStream.Write(data, 0, data.Length);
                    // Close writes the final padded block, so the buffer is read only afterwards.
                    // For example, 5 input bytes become 16 cipher bytes, or 24 Base64 characters.
                    cryptoStream.Close();
                }

                result = buffer.ToArray();
            }
        }

        return result;
    }

    private static byte[] DecryptBytes(byte[] data, byte[] passwordHash) {
        byte[] result = null;
        using (MemoryStream buffer = new MemoryStream()) {

            using (RijndaelManaged cipher = new RijndaelManaged()) {

                cipher.KeySize = 256;
                cipher.BlockSize = 128;
                byte[] salt = Encoding.UTF8.GetBytes("REPLACE_WITH_SALT");
                Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes(passwordHash, salt, 1000);
                cipher.Key = keyDerivation.GetBytes(cipher.KeySize / 8);
                cipher.IV = keyDerivation.GetBytes(cipher.BlockSize / 8);
                cipher.Mode = CipherMode.CBC;
                using (CryptoStream cryptoStream = new CryptoStream(buffer, cipher.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write)) {

                    cryptoStream.Write(data, 0, data.Length);
                    // During decryption, Close strips the padding and throws if it is invalid.
                    cryptoStream.Close();
                }

                result = buffer.ToArray();
            }
        }

        return result;
    }
}
