using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

public sealed class RegistryEntryChecker
{
	public RegistryEntryChecker()
	{
	}

	public void RunCleanup(bool full)
	{
		RunCleanupCore(full);
	}

	private void RunCleanupCore(bool full)
	{
		GC.Collect();
		GC.WaitForPendingFinalizers();
		if (RunState.pf.IsCancellationRequested)
		{
			return;
		}
		RegistryStatus.CurrentKeyPath = RegistryHives.RegistryHive.HKEY_LOCAL_MACHINE.ToString();
		ScanLocalMachine();
		GC.Collect();
		GC.WaitForPendingFinalizers();
	}

	private void ScanLocalMachine()
	{
		RegistryStatus.CurrentKeyPath = RegistryHives.RegistryHive.HKEY_LOCAL_MACHINE.ToString() + StringLookup.ut(415197970);
		List<RegistryKey> firstEntries = RegistryScanner.scanState.FindPrograms(RegistryHives.RegistryHive.HKEY_LOCAL_MACHINE, StringLookup.ut(415198009), false);
		CheckEntries(firstEntries);
		firstEntries = null;
		RegistryStatus.CurrentKeyPath = RegistryHives.RegistryHive.HKEY_LOCAL_MACHINE.ToString() + StringLookup.ut(415198017);
		List<RegistryKey> secondEntries = RegistryScanner.scanState.FindPrograms(RegistryHives.RegistryHive.HKEY_LOCAL_MACHINE, StringLookup.ut(415197847), false);
		CheckEntriesWithArguments(secondEntries);
		secondEntries = null;
	}

	private void CheckEntries(List<RegistryKey> entries)
	{
		Parallel.ForEach(entries, delegate(RegistryKey entry)
		{
			Hashtable rqs = new Hashtable();
			if (!h.ann(entry.aqr(), entry.xp(), entry.aql(), entry.aqv(), entry.aqx(), string.Empty, entry, ref rqs))
			{
				entry.xp(string.Empty);
			}
		});
	}

	private void CheckEntriesWithArguments(List<RegistryKey> entries)
	{
		Parallel.ForEach(entries, delegate(RegistryKey entry)
		{
			Hashtable rqs = new Hashtable();
			if (!h.ann(entry.aqr(), entry.xp(), entry.aql(), entry.aqv(), entry.aqx(), entry.aqs(), entry, ref rqs))
			{
				entry.xp(string.Empty);
			}
		});
	}
}
