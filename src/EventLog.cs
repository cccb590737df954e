/*
 * Stores records, each made of a numeric type, a name, a severity and a description, in one
 * database table under a given folder, and reads, deletes and finally releases them. The
 * constructor must run first: it creates the folder if needed, opens the database and creates the
 * default tables and the record table. The table name is kept in a field, and every later call
 * depends on it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Principal;
using System.IO;
using System.Management;
using System.Drawing.Imaging;
using System.Diagnostics;

public sealed class EventLog : IDisposable
{
    private Database database;
    private string threatTable;
    
    public EventLog(string path)
    {
        threatTable = StringTable.Get(343230614);
        // The database location joins the folder, a fixed string and the table name, so the table
        // name must be set on the line above first.
        string databasePath = path + StringTable.Get(343233268) + threatTable;
        if (!FileSystem.IsDirectory(path))
        {
            Directory.CreateDirectory(path);
        }
        database = new Database(databasePath, StringTable.Get(343230821));
        database.CreateDefaultTables();
        database.CreateTable(threatTable, StringTable.Get(343230793), false);
    }
    
    public void Commit()
    {
        database.InsertPreset();
    }

    public void AddEntry(Database.Edition threatType, string name, string severity, string description)
    {
        // The type goes in as its integer value and each text goes through EscapeSql, so a name
        // such as O'Neil is written as O''Neil.
        string sql = StringTable.Get(343230948) + (int)threatType + StringTable.Get(343230504) + EscapeSql(name) + StringTable.Get(343230514) + EscapeSql(severity) + StringTable.Get(343230514) + EscapeSql(description) + StringTable.Get(343230527);
        database.ExecuteNonQuery(threatTable, sql, null);
    }

    private static string EscapeSql(string value)
    {
        // A null value stays null, and string concatenation then adds nothing for it.
        return value == null ? null : value.Replace("'", "''");
    }

    public List<EventRecord> ReadEntries(string colName)
    {
        List<EventRecord> entries = new List<EventRecord>();
        string orderByColumn = StringTable.Get(343230939) + threatTable + StringTable.Get(343230873);
        foreach (string[] row in database.ComplexReader(orderByColumn, colName, 5))
        {
            EventRecord entry = new EventRecord();
            // Each row holds five columns: id, type, name, severity and description.
            // Convert.ToInt32 throws if id or type is not numeric.
            entry.SetThreatID(Convert.ToInt32(row[0]));
            entry.SetThreatType((Database.Edition)Convert.ToInt32(row[1]));
            entry.SetThreatName(row[2].ToString());
            entry.SetThreatSeverity(row[3].ToString());
            entry.SetThreatDescription(row[4].ToString());
            entries.Add(entry);
        }
        return entries;
    }
    
    public void DeleteEntry(int id)
    {
        database.RemoveField(threatTable, id);
    }
    
    public void Dispose()
    {
        ReleaseResources(true);
        GC.SuppressFinalize(this);
    }

    protected void ReleaseResources(bool disposing)
    {
        if (disposing)
        {
            database.Dispose();
            // Once disposed, the object should not be used again.
            threatTable = string.Empty;
        }
    }
}
