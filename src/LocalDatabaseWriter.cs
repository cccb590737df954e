using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

public sealed class LocalDatabaseWriter : IDisposable
{
	private DataStore database;

	private string tableName;

	private List<string> pendingStatements;

	public LocalDatabaseWriter()
	{
		tableName = StringLookup.ut(415195749);
		pendingStatements = new List<string>();
		string folder = Application.StartupPath + StringLookup.ut(415198614);
		string databasePath = folder + StringLookup.ut(415187734) + tableName;
		if (!FileHelper.yj(folder))
		{
			Directory.CreateDirectory(folder);
		}
		database = new DataStore(databasePath, StringLookup.ut(415198598));
		database.aee();
		database.aee(tableName, StringLookup.ut(415198625), false);
	}

	public void CommitChanges()
	{
		database.aef();
	}

	public void QueueInsertRecord(DataStore.StatementKind kind, string name, RegistryHives.RegistryHive hive, string keyPath, string subKey, string value, RegistryHives.RegistryArch view)
	{
		string statement = StringLookup.ut(415198544) + tableName + StringLookup.ut(415198579) + (int)kind + StringLookup.ut(415198350) + name + StringLookup.ut(415198388) + (int)hive + StringLookup.ut(415198350) + keyPath + StringLookup.ut(415198370) + subKey + StringLookup.ut(415198370) + value + StringLookup.ut(415198388) + (int)view + StringLookup.ut(415198383);
		lock (pendingStatements)
		{
			pendingStatements.Add(statement);
		}
	}

	public void QueueDeleteRecord(int id)
	{
		string statement = StringLookup.ut(415198422) + tableName + StringLookup.ut(415198411) + id + StringLookup.ut(415198461);
		lock (pendingStatements)
		{
			pendingStatements.Add(statement);
		}
	}

	public void CommitPending()
	{
		if (pendingStatements.Count > 0)
		{
			database.aee(pendingStatements);
		}
	}

	public void ReplaceRecord(DataStore.StatementKind kind, string name, RegistryHives.RegistryHive hive, string keyPath, string subKey, string value, RegistryHives.RegistryArch view)
	{
		string values = StringLookup.ut(415198437) + (int)kind + StringLookup.ut(415198350) + name + StringLookup.ut(415198388) + (int)hive + StringLookup.ut(415198350) + keyPath + StringLookup.ut(415198370) + subKey + StringLookup.ut(415198370) + value + StringLookup.ut(415198388) + (int)view + StringLookup.ut(415198241);
		database.aee(tableName, values, null);
	}

	public void UpdateRecord(DataStore.StatementKind kind, string name, RegistryHives.RegistryHive hive, string keyPath, string subKey, string value, RegistryHives.RegistryArch view, int id)
	{
		string assignments = StringLookup.ut(415198249) + (int)kind + StringLookup.ut(415198299) + name + StringLookup.ut(415198282) + (int)hive + StringLookup.ut(415198329) + keyPath + StringLookup.ut(415198319) + subKey + StringLookup.ut(415199132) + value + StringLookup.ut(415199154) + (int)view;
		string condition = StringLookup.ut(415199137) + id;
		database.aef(tableName, assignments, condition);
	}

	public void DeleteRecord(int id)
	{
		database.aee(tableName, id);
	}

	public List<SearchIndexEntry> LoadRecords(string filter)
	{
		List<SearchIndexEntry> records = new List<SearchIndexEntry>();
		foreach (string[] row in database.aee(StringLookup.ut(415199186) + tableName, filter, 8))
		{
			SearchIndexEntry entry = new SearchIndexEntry();
			entry.lz(Convert.ToInt32(row[0]));
			entry.lz((DataStore.StatementKind)Convert.ToInt32(row[1]));
			entry.lz(row[2].ToString());
			entry.lz((RegistryHives.RegistryHive)Convert.ToInt32(row[3]));
			entry.ma(row[4].ToString());
			entry.mb(row[5].ToString());
			entry.mc(row[6].ToString());
			entry.lz((RegistryHives.RegistryArch)Convert.ToInt32(row[7]));
			records.Add(entry);
		}
		return records;
	}

	public void Dispose()
	{
		DisposeResources(true);
		GC.SuppressFinalize(this);
	}

	protected void DisposeResources(bool disposing)
	{
		if (disposing)
		{
			database.Dispose();
			tableName = string.Empty;
		}
	}
}
