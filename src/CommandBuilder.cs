/*
 * Wraps one SqliteDatabase and builds SQL text by joining fixed fragments from ResourceStrings.yv
 * with the caller's table, values, condition, id or prefix strings in a set order. The text then
 * goes to the database's Execute, ExecuteInTransaction, ExecuteBatch, QueryRows or QueryScalarInt,
 * and the class keeps no state beyond that database object. The constructor only creates the
 * object, Open and Close are separate calls, and Dispose releases it.
 */
using System;
using System.Collections.Generic;

public sealed class CommandBuilder : IDisposable {
    public enum Category {
        FileSystem = 0
    }

    public enum Severity {
        Error = 0,
        Warning = 1
    }

    private SqliteDatabase database;

    /// <summary>
    /// The options string is appended after a fixed fragment, so an empty options value passes that
    /// fragment alone.
    /// </summary>
    public CommandBuilder(string path, string options = "") {
        database = new SqliteDatabase(path, ResourceStrings.yv(-2132069921) + options);
    }

    public void Open() {
        database.Open();
    }

    /// <summary>
    /// useFirstForm picks one of two fragment pairs placed around the table name, and both forms go
    /// through plain Execute.
    /// </summary>
    public void Execute(string table, string values, bool useFirstForm) {
        string sql = string.Empty;
        if (useFirstForm) {
            sql = ResourceStrings.yv(-2132069968) + table + ResourceStrings.yv(-2132070052) + values;
        } else {
            sql = ResourceStrings.yv(-2132070033) + table + ResourceStrings.yv(-2132071159) + values;
        }
        database.Execute(sql);
    }

    public void Execute(string table, string values) {
        database.Execute(ResourceStrings.yv(-2132070029) + table + ResourceStrings.yv(-2132070142) + values);
    }

    public void Close() {
        database.Close();
    }

    /// <summary>
    /// A null or empty condition leaves out the extra fragment. With condition "x", the text ends
    /// in that fragment followed by "x". ExecuteElevated, the query Execute and CountMatches add
    /// conditions the same way.
    /// </summary>
    public void Execute(string table, string values, string condition) {
        string sql = ResourceStrings.yv(-2132070114) + table + ResourceStrings.yv(-2132071159) + values;
        if (!string.IsNullOrEmpty(condition)) {
            sql = sql + ResourceStrings.yv(-2132070111) + condition;
        }
        database.ExecuteInTransaction(sql);
    }

    public void ExecuteElevated(string table, string values, string condition) {
        string sql = ResourceStrings.yv(-2132070081) + table + ResourceStrings.yv(-2132070195) + values;
        if (!string.IsNullOrEmpty(condition)) {
            sql = sql + ResourceStrings.yv(-2132070111) + condition;
        }
        database.ExecuteInTransaction(sql);
    }

    public void Execute(string table, int id) {
        database.ExecuteInTransaction(ResourceStrings.yv(-2132070183) + table + ResourceStrings.yv(-2132070164) + id);
    }

    public void Execute(string sql) {
        database.Execute(sql);
    }

    public void ExecuteInTransaction(string sql) {
        database.ExecuteInTransaction(sql);
    }

    public void Execute(List<string> statements) {
        database.ExecuteBatch(statements);
    }

    /// <summary>
    /// The caller supplies the query text, and this method joins only the condition. columnCount is
    /// passed to QueryRows unchanged.
    /// </summary>
    public List<object> Execute(string query, string condition, int columnCount) {
        string sql = query;
        if (!string.IsNullOrEmpty(condition)) {
            sql = sql + ResourceStrings.yv(-2132070111) + condition;
        }
        return database.QueryRows(sql, columnCount);
    }

    public int CountMatches(string query, string condition) {
        string sql = query;
        if (!string.IsNullOrEmpty(condition)) {
            sql = sql + ResourceStrings.yv(-2132070111) + condition;
        }
        return database.QueryScalarInt(sql);
    }

    public void ExecuteInDirectory(string first, string second, string target) {
        database.Execute(ResourceStrings.yv(-2132070158) + target + ResourceStrings.yv(-2132070252) + first + ResourceStrings.yv(-2132070225) + second + ResourceStrings.yv(-2132070216));
    }

    public void ExecuteTarget(string target) {
        database.Execute(ResourceStrings.yv(-2132070224) + target);
    }

    /// <summary>
    /// An empty prefix drops both optional pieces. A prefix p is inserted twice, once after one
    /// fragment and once before another. A null prefix does not equal string.Empty, so it takes the
    /// non-empty branch.
    /// </summary>
    public void ResetPermissions(string prefix) {
        database.Execute(ResourceStrings.yv(-2132070308) + (prefix == string.Empty ? string.Empty : ResourceStrings.yv(-2132071159) + prefix) + ResourceStrings.yv(-2132070295) + (prefix == string.Empty ? string.Empty : prefix + ResourceStrings.yv(-2132071120)) + ResourceStrings.yv(-2132070279));
    }

    public void ResetAcl(string prefix) {
        database.Execute(ResourceStrings.yv(-2132070400) + (prefix == string.Empty ? string.Empty : prefix + ResourceStrings.yv(-2132071120)) + ResourceStrings.yv(-2132070370));
    }

    public void Dispose() {
        DisposeCore(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Only disposing true releases the database, and Dispose passes true.
    /// </summary>
    protected void DisposeCore(bool disposing) {
        if (disposing) {
            database.Dispose();
        }
    }
}
