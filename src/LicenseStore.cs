using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

/// <summary>
/// <para>This class provide functions to:</para>
/// <para>read the encrypted license file in the application directory</para>
/// <para>create the encrypted license file in the application directory</para>
/// <para>verify license keys through a Regex pattern</para>
/// </summary>
public static class LicenseStore
{
    /// <summary>
    /// Reads the license file and returns its info if there is one
    /// </summary>
    /// <returns>A LicenseData structure with all the information in the given file or Empty structure if not</returns>
    public static LicenseData LoadLicense()
    {
        // On a missing file, too few lines or a decrypt error, the remaining fields keep their
        // defaults: empty strings and SinRegistrar. Fields decoded before a failure keep their
        // values.
        string mayorClientID, minorClientID, Mac;
        LicenseEdition Status;
        mayorClientID = string.Empty;
        minorClientID = string.Empty;
        Mac = string.Empty;
        Status = LicenseEdition.SinRegistrar;
        try
        {
            // Check if license file exists
            if (FilePathResolver.aam(Application.StartupPath + ResourceStrings.yv(-2132068296)))
            {
                //Decryption Key
                string Key = MachineKeyProvider.pk();
                // Encoding.GetEncoding(0) is the system default code page, the same one
                // SaveLicense writes with; both must match.
                string[] Leer = File.ReadAllLines(Application.StartupPath + ResourceStrings.yv(-2132068296), Encoding.GetEncoding(0));
                // Line order is fixed: key, owner, save time, edition, as SaveLicense writes them.
                mayorClientID = StringCipher.Decrypt(Leer[0], Key);
                minorClientID = StringCipher.Decrypt(Leer[1], Key);
                Mac = StringCipher.Decrypt(Leer[2], Key);
                // The edition is stored as its integer; an unknown number casts without error to
                // an undefined enum value.
                Status = (LicenseEdition)Convert.ToInt32(StringCipher.Decrypt(Leer[3], Key));
            }
        }
        catch { }

        LicenseData data = new LicenseData();
        data.Key = mayorClientID;
        data.Owner = minorClientID;
        // The third line holds the save time written by SaveLicense, despite the local's name.
        data.IssuedAt = Mac;
        data.Edition = Status;

        return data;
    }

    /// <summary>
    /// Writes the license file to the application directory with the information passed as parameters
    /// </summary>
    /// <param name="majorClientID">The license key</param>
    /// <param name="minorClientID">The license owner</param>
    /// <param name="status">The license edition</param>
    /// <returns>True if the license file was created Succesfully</returns>
    public static bool SaveLicense(string majorClientID, string minorClientID, LicenseEdition status)
    {
        try
        {
            // The key is fetched before the old file is deleted, so a throw here leaves the old
            // file in place. The third field is always the current local time, not a parameter.
            string Key = MachineKeyProvider.pk();

            // If there is a previous file, remove it
            DeleteLicenseFile();

            // Create license file with the information passed as parameters
            File.WriteAllText(
                Application.StartupPath + ResourceStrings.yv(-2132068296), 
                StringCipher.Encrypt(majorClientID, Key) + ResourceStrings.yv(-2132066357) + StringCipher.Encrypt(minorClientID, Key) + ResourceStrings.yv(-2132066357) + 
                StringCipher.Encrypt(DateTime.Now.ToString(ResourceStrings.yv(-2132073554)), Key) + ResourceStrings.yv(-2132066357) + StringCipher.Encrypt(Convert.ToString((int)status), Key), 
                Encoding.GetEncoding(0));
            return true; // license creation succesfull
        }
        catch { }
        return false; // error creating license file
    }
    /// <summary>
    /// Verify if the key has the license key format, normalizing its separators first when needed
    /// </summary>
    public static bool NormalizeAndValidateKey(ref string key)
    {
        // Only 25- or 29-char keys reach the pattern; 25-char keys are rewritten first. A null key
        // throws.
        if (key.Length == 25)
        {
            // key is passed by ref, so the caller gets the rewritten form even when the match then
            // fails.
            key = Regex.Replace(key, ResourceStrings.yv(-2132066364), ResourceStrings.yv(-2132066348));
        }
        else if (key.Length != 29)
        {
            return false;
        }
        Regex r = new Regex(ResourceStrings.yv(-2132066322), RegexOptions.IgnoreCase);
        return r.IsMatch(key);
    }
    /// <summary>
    /// Verify if the pattern has the short key format
    /// </summary>
    public static bool IsValidKeyFormat(string pattern)
    {
        // The argument is the text tested, not a regex; a null one makes IsMatch throw.
        Regex r = new Regex(ResourceStrings.yv(-2132066407), RegexOptions.IgnoreCase);
        return r.IsMatch(pattern);
    }
    /// <summary>
    /// Deletes the license file in the application directory
    /// </summary>
    /// <returns>True if no license file is left</returns>
    public static bool DeleteLicenseFile()
    {
        if (FilePathResolver.aam(Application.StartupPath + ResourceStrings.yv(-2132068296)))
        {
            try { File.Delete(Application.StartupPath + ResourceStrings.yv(-2132068296)); }
            catch { }
            // The result comes from re-checking existence, since delete errors are swallowed.
            return !FilePathResolver.aam(Application.StartupPath + ResourceStrings.yv(-2132068296));
        }
        return true;
    }

    /// <summary>
    /// Structure for storing the license data
    /// </summary>
    public struct LicenseData
    {
        /// <summary>
        /// Key holds majorClientID and Owner holds minorClientID, as passed to SaveLicense.
        /// </summary>
        public string Key;
        public string Owner;
        public string IssuedAt;
        public LicenseEdition Edition;
    }
    /// <summary>
    /// All possible license editions.
    /// </summary>
    public enum LicenseEdition
    {
        /// <summary>
        /// Stored as int, so reordering members changes what existing files decode to.
        /// </summary>
        SinRegistrar, Gratuita, Completa, Ilimitada, Baneada
    }
} // End class
