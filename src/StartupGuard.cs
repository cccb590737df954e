using System;

/// <summary>
/// Decides whether a program may start at all: the suite is made for 64-bit systems
/// ("Personal Use - 64 Bit"), so it starts only on a 64-bit operating system.
/// </summary>
public static class StartupGuard
{
    public static bool Check64Bit()
    {
        return Environment.Is64BitOperatingSystem;
    }

    public static bool CanStart()
    {
        return Check64Bit();
    }
}
