using System;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using Xunit;

// The file checks of FileLocator and its twin FilePathResolver, and the FileTimeExtensions
// file-time join: no screen calls these yet.
public class FileLocatorTests
{
    [Fact]
    public void ClusterSizeIsWholeClustersAndZeroForAMissingFile()
    {
        string dir = TestSupport.NewFolder(), file = Path.Combine(dir, "5000.bin");
        File.WriteAllBytes(file, new byte[5000]);
        Assert.Equal(8192, FileLocator.GetSizeOnDisk(file));
        Assert.Equal(0, FileLocator.GetSizeOnDisk(Path.Combine(dir, "missing.bin")));
        Assert.Equal(0, FilePathResolver.GetClusterSize(Path.Combine(dir, "missing.bin")));
    }

    [Fact]
    public void FileTimeWithTheLowHalfTopBitSetGivesItsDate()
    {
        long ticks = 0x01D5000080000000;
        FILETIME time = new FILETIME { dwHighDateTime = (int)(ticks >> 32), dwLowDateTime = unchecked((int)ticks) };
        Assert.Equal(DateTime.FromFileTimeUtc(ticks), time.ToDateTime());
    }
}
