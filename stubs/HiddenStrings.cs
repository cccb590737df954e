// Stand-ins for the code's hidden-string tables (PLAN.md §3). No text is decoded here: every
// member returns a fixed token made from its argument, the id's decimal text, or for a named
// field its own name, so distinct ids stay distinct keys and file names.

internal static class Strs
{
    public const string rennenoKHA = nameof(rennenoKHA);
}

internal static class StringLookup
{
    public static string Get(int id) => id.ToString();
    public static string ut(int id) => id.ToString();
}

internal static class StringResolver
{
    public static string Get(int id) => id.ToString();
    public static string Resolve(int id) => id.ToString();
}

internal static class TextLookup
{
    public static string Get(int id) => id.ToString();
    public static string aav(int id) => id.ToString();
}

internal static class StringTable
{
    public static string Get(int id) => id.ToString();
    public static string adu(int id) => id.ToString();
}

internal static class ResourceStrings
{
    public static string Get(int id) => id.ToString();
    public static string yv(int id) => id.ToString();
    public static string lr(int id) => id.ToString();
}
