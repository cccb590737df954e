/*
 * Runs a cleaning pass over HKEY_LOCAL_MACHINE. Run forces a garbage collection and checks for
 * cancellation, then ScanLocalMachine works through a fixed sequence of key sets, and a second
 * collection follows. Each key set comes from RegistryScanner.Instance and is handled in parallel
 * by a ScanKeys overload or, for the last set, by DeleteValues. RegistryStatus.CurrentKeyPath is
 * set before each step, and RunState.Cancellation is checked between steps and inside every
 * parallel body, so a cancellation ends the pass at the next check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public sealed partial class RegistryCleaner
{
    /// <summary>
    /// option is forwarded to RunCore, which does not read it.
    /// </summary>
    public void Run(bool option = false)
    {
        RunCore(option);
    }

    private void RunCore(bool option = false)
    {
        // Forces a full collection and blocks until pending finalizers have run, once before the
        // scan and once after it.
        GC.Collect();
        GC.WaitForPendingFinalizers();

        // If cancellation is already requested here, the status update, the scan and the final
        // collection are all skipped.
        if (RunState.Cancellation.IsCancellationRequested) { return; }
        RegistryStatus.CurrentKeyPath = RegistryHives.Hive.HKEY_LOCAL_MACHINE.ToString();
        ScanLocalMachine();

        GC.Collect();
        GC.WaitForPendingFinalizers();

    }




    private void ScanLocalMachine()
    {
        // Each step sets the status path to the hive name plus a looked-up suffix, then fetches
        // that step's keys. Steps run strictly in order, and each nested block is reached only if
        // the step before it did not see a cancellation.
        RegistryStatus.CurrentKeyPath = RegistryHives.Hive.HKEY_LOCAL_MACHINE.ToString() + StringLookup.Get(415190999);
        {
            var firstKeys = RegistryScanner.Instance.GetKeys(RegistryHives.Hive.HKEY_LOCAL_MACHINE, StringLookup.Get(415190801), false);
            // Setting the local to null drops this method's reference to the list once the list
            // has been scanned.
            ScanKeys(firstKeys, false, false); firstKeys = null;
            if (RunState.Cancellation.IsCancellationRequested) { return; }
            RegistryStatus.CurrentKeyPath = RegistryHives.Hive.HKEY_LOCAL_MACHINE.ToString() + StringLookup.Get(415190828);
            {
                var secondKeys = RegistryScanner.Instance.GetKeys(RegistryHives.Hive.HKEY_LOCAL_MACHINE, StringLookup.Get(415190675), false);
                // Of the sets handled by the bool overload, only this one passes reverse as true.
                ScanKeys(secondKeys, true, false); secondKeys = null;
                if (RunState.Cancellation.IsCancellationRequested) { return; }
                RegistryStatus.CurrentKeyPath = RegistryHives.Hive.HKEY_LOCAL_MACHINE.ToString() + StringLookup.Get(415190739);
                {
                    var thirdKeys = RegistryScanner.Instance.GetKeys(RegistryHives.Hive.HKEY_LOCAL_MACHINE, StringLookup.Get(415190557), false);
                    // This is the only set that passes isSharedDLLs as true.
                    ScanKeys(thirdKeys, false, true); thirdKeys = null;
                    if (RunState.Cancellation.IsCancellationRequested) { return; }
                    RegistryStatus.CurrentKeyPath = RegistryHives.Hive.HKEY_LOCAL_MACHINE.ToString() + StringLookup.Get(415190600);
                    {
                        List<RegistryKey> fourthKeys = RegistryScanner.Instance.GetSubKeys(RegistryHives.Hive.HKEY_LOCAL_MACHINE, StringLookup.Get(415189380), false);
                        // The string overload passes a looked-up skip value with retainUsed false;
                        // the fifth and sixth sets use the same skip value.
                        ScanKeys(fourthKeys, StringLookup.Get(415189441), false); fourthKeys = null;
                        if (RunState.Cancellation.IsCancellationRequested) { return; }
                        RegistryStatus.CurrentKeyPath = RegistryHives.Hive.HKEY_LOCAL_MACHINE.ToString() + StringLookup.Get(415189490);
                        {
                            var fifthKeys = RegistryScanner.Instance.GetSubKeys(RegistryHives.Hive.HKEY_LOCAL_MACHINE, StringLookup.Get(415189302), false);
                            ScanKeys(fifthKeys, StringLookup.Get(415189371), false); fifthKeys = null;
                            if (RunState.Cancellation.IsCancellationRequested) { return; }
                            RegistryStatus.CurrentKeyPath = RegistryHives.Hive.HKEY_LOCAL_MACHINE.ToString() + StringLookup.Get(415189349);
                            {
                                var sixthKeys = RegistryScanner.Instance.GetSubKeys(RegistryHives.Hive.HKEY_LOCAL_MACHINE, StringLookup.Get(415189203), false);
                                ScanKeys(sixthKeys, StringLookup.Get(415189371), false); sixthKeys = null;
                                if (RunState.Cancellation.IsCancellationRequested) { return; }
                                RegistryStatus.CurrentKeyPath = RegistryHives.Hive.HKEY_LOCAL_MACHINE.ToString() + StringLookup.Get(415189018);
                                {
                                    List<RegistryKey> seventhKeys = RegistryScanner.Instance.GetSubKeys(RegistryHives.Hive.HKEY_LOCAL_MACHINE, StringLookup.Get(415189075), false);
                                    ScanKeys(seventhKeys, StringLookup.Get(415189093), false); seventhKeys = null;
                                    if (RunState.Cancellation.IsCancellationRequested) { return; }
                                    RegistryStatus.CurrentKeyPath = RegistryHives.Hive.HKEY_LOCAL_MACHINE.ToString() + StringLookup.Get(415189904);
                                    {
                                        var eighthKeys = RegistryScanner.Instance.GetKeys(RegistryHives.Hive.HKEY_LOCAL_MACHINE, StringLookup.Get(415189974), false);
                                        ScanKeys(eighthKeys, false, false); eighthKeys = null;
                                        if (RunState.Cancellation.IsCancellationRequested) { return; }
                                        RegistryStatus.CurrentKeyPath = RegistryHives.Hive.HKEY_LOCAL_MACHINE.ToString() + StringLookup.Get(415189781);
                                        {
                                            var ninthKeys = RegistryScanner.Instance.GetSubKeys(RegistryHives.Hive.HKEY_LOCAL_MACHINE, StringLookup.Get(415189820), false);
                                            // The ninth and tenth sets pass a null skip and
                                            // retainUsed true.
                                            ScanKeys(ninthKeys, null, true); ninthKeys = null;
                                            if (RunState.Cancellation.IsCancellationRequested) { return; }
                                            RegistryStatus.CurrentKeyPath = RegistryHives.Hive.HKEY_LOCAL_MACHINE.ToString() + StringLookup.Get(415189828);
                                            {
                                                var tenthKeys = RegistryScanner.Instance.GetSubKeys(RegistryHives.Hive.HKEY_LOCAL_MACHINE, StringLookup.Get(415189650), false);
                                                ScanKeys(tenthKeys, null, true); tenthKeys = null;
                                                if (RunState.Cancellation.IsCancellationRequested) { return; }
                                                RegistryStatus.CurrentKeyPath = RegistryHives.Hive.HKEY_LOCAL_MACHINE.ToString() + StringLookup.Get(415189689);
                                                {
                                                    var eleventhKeys = RegistryScanner.Instance.GetSubKeys(RegistryHives.Hive.HKEY_LOCAL_MACHINE, StringLookup.Get(415189708), false);
                                                    // The last set does not go through CleanKey;
                                                    // DeleteValues removes one named value from each key
                                                    // and ignores its skip and retainUsed arguments.
                                                    DeleteValues(eleventhKeys, null, true); eleventhKeys = null;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

    }



    //-------------------------------------------------------------------------------



    private void ScanKeys(List<RegistryKey> keys, string skip, bool retainUsed)
    {
        // Keys are handled concurrently on pool threads, so their order within a set is not fixed
        // and CleanKey may run on several keys at once. Returning from the lambda ends only that
        // key's iteration; the remaining keys are still visited, and each returns at its first
        // check.
        System.Threading.Tasks.Parallel.ForEach<RegistryKey>(keys, key =>
        {
            if (RunState.Cancellation.IsCancellationRequested) { return; }
            CleanKey(skip, key, retainUsed);
            if (RunState.Cancellation.IsCancellationRequested) { return; }
        }
           );
    }




    private void DeleteValues(List<RegistryKey> keys, string skip, bool retainUsed)
    {
        System.Threading.Tasks.Parallel.ForEach(keys, key =>
        {
            if (RunState.Cancellation.IsCancellationRequested) { return; }
            // The value name is fetched from RunState once for each key, not once for the whole
            // set.
            key.NativeKey.DeleteValue(RunState.GetValueName(), false);
            if (RunState.Cancellation.IsCancellationRequested) { return; }
        });
    }



    private void ScanKeys(List<RegistryKey> keys, bool reverse, bool isSharedDLLs)
    {
        System.Threading.Tasks.Parallel.ForEach<RegistryKey>(keys, key =>
        {
            if (RunState.Cancellation.IsCancellationRequested) { return; }
            // The flags reach CleanKey in the order reverse, key, isSharedDLLs, the same layout
            // the string overload uses for skip, key, retainUsed.
            CleanKey(reverse, key, isSharedDLLs);
            if (RunState.Cancellation.IsCancellationRequested) { return; }
        }
           );
    }










}
