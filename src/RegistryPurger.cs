/*
 * Runs a purge pass over HKEY_LOCAL_MACHINE. After a forced garbage collection and a cancellation
 * check, it sets the status path, fetches one key set from RegistryScanner.Instance and disposes
 * every key in parallel, then collects again. The option argument is not read.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public sealed class RegistryPurger
{
    public void Run(bool option = false)
    {
        RunCore(option);
    }



    private void RunCore(bool option = false)
    {
        GC.Collect();
        GC.WaitForPendingFinalizers();

        // If cancellation was already requested, the method returns before the status update and
        // the second collection.
        if (RunState.Cancellation.IsCancellationRequested) { return; }
        RegistryStatus.CurrentKeyPath = RegistryHives.Hive.HKEY_LOCAL_MACHINE.ToString();
        PurgeLocalMachine();

        GC.Collect();
        GC.WaitForPendingFinalizers();

      
    }



    private void PurgeLocalMachine()
    {
        RegistryStatus.CurrentKeyPath = RegistryHives.Hive.HKEY_LOCAL_MACHINE.ToString() + StringLookup.Get(415193008);
        {
            List<RegistryKey> keys = RegistryScanner.Instance.GetKeys(RegistryHives.Hive.HKEY_LOCAL_MACHINE, StringLookup.Get(415192850), false);
            DisposeKeys(keys); keys = null;

        }
    }



    //-------------------------------------------------------------------------------



    private void DisposeKeys(List<RegistryKey> keys)
    {
        // Keys are disposed concurrently with no cancellation check, so once this starts every key
        // in the list is disposed.
        System.Threading.Tasks.Parallel.ForEach<RegistryKey>(keys, key => key.Dispose());
    }



}
