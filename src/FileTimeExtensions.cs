/*
 * Joins a FILETIME's two halves into a UTC DateTime, reading the low half as unsigned.
 */
using System;
using System.Runtime.InteropServices.ComTypes;

public static class FileTimeExtensions
{
    public static DateTime ToDateTime(this FILETIME fileTime) {
        long high = fileTime.dwHighDateTime;
        ulong low = (uint)fileTime.dwLowDateTime;
        return DateTime.FromFileTimeUtc((high << 32) + (long)low);
    }
}
