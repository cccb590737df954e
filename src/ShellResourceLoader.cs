/*
 * Loads localized strings from Windows resources in two ways. LoadStringFromModule reads a
 * string-table entry from a module named in a comma-separated "path,-id" reference.
 * ResolveLocalizedPath asks SHLoadIndirectString to resolve a built indirect reference, trying
 * three forms in turn. Failures are swallowed and become null or an empty string.
 */
using System;
using System.Text;
using System.Windows.Forms;

public static class ShellResourceLoader
{
    public static string LoadStringFromModule(string resource)
    {
        resource = ControlHelper.StripReference(resource);
        string[] parts = ControlHelper.ExpandEnvironmentVariables(resource).Split(',');
        string modulePath = String.Empty;
        uint resourceId = 0;
        IntPtr module = IntPtr.Zero;
        try
        {
            modulePath = parts[0];
            // The second comma part is negated to get the id, e.g. "-123" gives 123; a missing
            // part or a non-number throws, and the method returns null.
            resourceId = Convert.ToUInt32(-Convert.ToInt32(parts[1]));
            // The path is passed with a trailing null character, and the handle is freed in
            // finally on every way out.
            module = Win32Api.LoadLibrary(modulePath + Convert.ToChar(0));
            String handleText = null;
            try
            {
                handleText = module.ToString();
            }
            catch
            {
            }
            if (handleText.Length > 0 && module != IntPtr.Zero)
            {
                return ReadResourceString(module, resourceId);
            }
            else
            {
                return null;
            }
        }
        catch
        {
            return null;
        }
        finally
        {
            Win32Api.FreeLibrary(module);
        }
    }
    public static string ResolveLocalizedPath(string path, string resourceReference, string alternate)
    {
        StringBuilder result = new StringBuilder(1024);
        try
        {
            string reference = resourceReference;
            // The reference text gets a substitution only when it lacks a given piece.
            if (!resourceReference.Contains(TextLookup.aav(-1440962977)))     {
                reference = resourceReference.Replace(TextLookup.aav(-1440963166),     TextLookup.aav(-1440962977));
            }
            // Each attempt counts as success only when the call returns zero, and all attempts
            // reuse the same 1024-character buffer.
            if (Win32Api.SHLoadIndirectString(TextLookup.aav(-1440963145) + System.IO.Path.GetFileName(path) + TextLookup.aav(-1440963186) + reference + TextLookup.aav(-1440963195), result, result.Capacity, IntPtr.Zero) == 0)
            {
                return result.ToString();
            }
        }
        catch    {
        }
        try    {
            // This fallback uses the text after the first colon of the reference; with no colon
            // the indexer throws and the next form is tried.
            if (Win32Api.SHLoadIndirectString(TextLookup.aav(-1440963145) + System.IO.Path.GetFileName(path) + TextLookup.aav(-1440963171) + alternate + TextLookup.aav(-1440963098) + resourceReference.Split(':')[1] + TextLookup.aav(-1440963195), result, result.Capacity, IntPtr.Zero) == 0)    {
                return result.ToString();
            }
        }
        catch    {
        }
        try    {
            // The last form uses the full path rather than the file name, together with the
            // unmodified reference.
            if (Win32Api.SHLoadIndirectString(TextLookup.aav(-1440963145) + path + TextLookup.aav(-1440963084) + resourceReference + TextLookup.aav(-1440963195), result, result.Capacity, IntPtr.Zero) == 0)    {
                return result.ToString();
            }
        }    catch    {
        }
        // An empty string means all three attempts failed.
        return String.Empty;
    }
    static string ReadResourceString(IntPtr module, uint resourceId)
    {
        // Starts at 250 characters and doubles while a read fills the buffer exactly, because a
        // full buffer may mean the string was cut off.
        int size = 250;
        System.Text.StringBuilder buffer = new System.Text.StringBuilder(size);
        do
        {
            try
            {
                Win32Api.LoadString(module, resourceId, buffer, buffer.Capacity + 1);
                // Example: a 300-character string fills 250, so size becomes 500 with a new
                // buffer; the next read gives 300, size is set to 300 and the loop ends.
                if ((buffer.Length > 0) && (buffer.Length == size))
                {
                    size *= 2;
                    buffer = new System.Text.StringBuilder(size);
                }
                else if ((buffer.Length > 0) && (buffer.Length <= size))
                {
                    size = buffer.Length;
                }
                else
                {
                    // An empty read sets size to 0, which matches the length and ends the loop
                    // with an empty string.
                    size = buffer.Length;
                }
            }
            catch
            {
                size = buffer.Length;
            }
        }
        while (buffer.Length != size);
        return buffer.ToString();
    }
}
