// Stand-in for the Windows API kernel32/shlwapi declarations of IniApi: the same calls as the
// NativeMethods stand-in (the INI, file and disk calls do the real work in managed code, ProfileApi).
internal sealed class IniApi : NativeMethods
{
    private IniApi() { }
}
