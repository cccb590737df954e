using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class FileChecker
{
    /// <summary>MD5 of the file's bytes as 32 lower-case hex digits.</summary>
    public static string GetMD5Hash(string path)
    {
        using (MD5 md5 = MD5.Create())
        using (FileStream stream = File.OpenRead(path))
        {
            StringBuilder hex = new StringBuilder();
            foreach (byte b in md5.ComputeHash(stream))
            {
                hex.Append(b.ToString("x2"));
            }
            return hex.ToString();
        }
    }
}
