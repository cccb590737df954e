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
    private Database oDB;
    private string THREATLIST;
    
    public EventLog(string path)
    {
        THREATLIST = StringTable.Get(343230614);
        string oFileNameDB = path + StringTable.Get(343233268) + THREATLIST;
        // The folder is created if it is missing, before the database file is opened inside it.
        if (!FileSystem.IsDirectory(path))
        {
            Directory.CreateDirectory(path);
        }
        oDB = new Database(oFileNameDB, StringTable.Get(343230821));
        // The default tables are created first, then the threat table. The final false argument is
        // passed through to CreateTable unchanged.
        oDB.CreateDefaultTables();
        oDB.CreateTable(THREATLIST, StringTable.Get(343230793), false);
    }
    
    public void Commit()
    {
        oDB.InsertPreset();
    }

    public void AddEntry(Database.Edition threatSev, string name, string sev, string desc)
    {
        // Text values are wrapped in quotes and escaped by doubling single quotes, so names
        // containing an apostrophe keep valid SQL. A null value is still concatenated as empty
        // text.
        string strSQL = StringTable.Get(343230948) + (int)threatSev + StringTable.Get(343230504) + EscapeSql(name) + StringTable.Get(343230514) + EscapeSql(sev) + StringTable.Get(343230514) + EscapeSql(desc) + StringTable.Get(343230527);
        oDB.ExecuteNonQuery(THREATLIST, strSQL, null);
    }

    private static string EscapeSql(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }

    public List<EventRecord> ReadEntries(string colName)
    {
        List<EventRecord> oValue = new List<EventRecord>();
        string orderByColumn = StringTable.Get(343230939) + THREATLIST + StringTable.Get(343230873);
        // Every row must have at least five columns in this order: id, type, name, severity,
        // description. A null or non-numeric id or type makes Convert throw.
        foreach (string[] column in oDB.ComplexReader(orderByColumn, colName, 5))
        {
            EventRecord oData = new EventRecord();
            oData.SetThreatID(Convert.ToInt32(column[0]));
            oData.SetThreatType((Database.Edition)Convert.ToInt32(column[1]));
            oData.SetThreatName(column[2].ToString());
            oData.SetThreatSeverity(column[3].ToString());
            oData.SetThreatDescription(column[4].ToString());
            oValue.Add(oData);
        }
        return oValue;
    }
    
    public void DeleteEntry(int id)
    {
        oDB.RemoveField(THREATLIST, id);
    }
    
    public void Dispose()
    {
        ReleaseResources(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The managed database is released only when disposing is true. The class has no finalizer, so
    /// disposing comes only from Dispose.
    /// </summary>
    protected void ReleaseResources(bool disposing)
    {
        if (disposing)
        {
            oDB.Dispose();
            THREATLIST = string.Empty;
        }
    }
}
