using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

// The updater's data helpers that no screen reaches yet: the SQLite layer (SqliteDatabase) and the folder
// archive (GzipFileArchive), called as their future callers would.
public class DataHelperTests
{
    // Commands, a batch and queries work; a failing open, command, batch or query reaches the
    // caller, and the failed batch leaves no change. No password: on Linux SQLite takes none.
    [Fact]
    public void SqliteDatabaseRunsCommandsAndReportsFailures()
    {
        string dir = TestSupport.NewFolder();
        // xunit runs shadow copies of the assemblies; SQLite's native part must sit beside its copy.
        string shadow = Path.GetDirectoryName(typeof(System.Data.SQLite.SQLiteConnection).Assembly.Location);
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SQLite.Interop.dll"), Path.Combine(shadow, "SQLite.Interop.dll"), true);
        Assert.ThrowsAny<Exception>(() => new SqliteDatabase(Path.Combine(dir, "missing", "db")).Open());
        using (SqliteDatabase db = new SqliteDatabase(Path.Combine(dir, "db")))
        {
            db.Open();
            db.Execute("CREATE TABLE t (a INTEGER, b TEXT)");
            db.ExecuteInTransaction("INSERT INTO t VALUES (1, 'x')");
            db.ExecuteBatch(new List<string> { "INSERT INTO t VALUES (2, 'y')" });
            Assert.Equal(2, db.QueryRows("SELECT a, b FROM t", 2).Count);
            Assert.ThrowsAny<Exception>(() => db.Execute("INSERT INTO missing VALUES (1)"));
            Assert.ThrowsAny<Exception>(() => db.ExecuteInTransaction("INSERT INTO missing VALUES (1)"));
            Assert.ThrowsAny<Exception>(() => db.ExecuteBatch(new List<string> { "INSERT INTO t VALUES (3, 'z')", "INSERT INTO missing VALUES (1)" }));
            Assert.ThrowsAny<Exception>(() => db.QueryRows("SELECT a FROM t", 2));
            Assert.ThrowsAny<Exception>(() => db.QueryScalarInt("SELECT COUNT(*) FROM missing"));
            Assert.Equal(2, db.QueryScalarInt("SELECT COUNT(*) FROM t"));
        }
    }

    // A file that cannot be read while the folder is archived is left out; the entries after it
    // unpack whole. Under the stand-ins the archive's base is cut at the separator token
    // -2132071077 and only files named by the pattern token -2132067472 are taken.
    [Fact]
    public void GzipFileArchiveSkipsAnUnreadableFile()
    {
        string dir = TestSupport.NewFolder();
        string source = Path.Combine(dir, "-2132071077", "data");
        Directory.CreateDirectory(Path.Combine(source, "sub"));
        File.WriteAllText(Path.Combine(source, "-2132067472"), "locked");
        File.WriteAllText(Path.Combine(source, "sub", "-2132067472"), "good");
        using (File.Open(Path.Combine(source, "-2132067472"), FileMode.Open, FileAccess.Read, FileShare.None))
        {
            GzipFileArchive.CompressDirectory(source, Path.Combine(dir, "archive"));
        }
        string target = Path.Combine(dir, "out");
        GzipFileArchive.DecompressDirectory(Path.Combine(dir, "archive"), target);
        Assert.Equal("good", File.ReadAllText(Path.Combine(target, "-2132071077", "data", "sub", "-2132067472")));
        Assert.False(File.Exists(Path.Combine(target, "-2132071077", "data", "-2132067472")));
    }
}
