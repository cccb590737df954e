/*
 * Runs queued tasks on thread-pool work items while capping how many of those work items are
 * active at once. QueueTask appends to a shared linked list and starts a new pool work item only
 * while the active count is below the cap. Each work item takes tasks from the front until the
 * list is empty, then lowers the count and exits. A thread-static flag marks threads that are
 * draining the list, and inline execution is allowed only on those threads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

public sealed class LimitedConcurrencyScheduler : TaskScheduler
{
    /// <summary>
    /// True only while ProcessPendingTasks runs on this thread, so TryExecuteTaskInline can tell a
    /// draining worker from any other thread.
    /// </summary>
    [ThreadStatic]
    private static bool currentThreadIsProcessingItems;

    /// <summary>
    /// Pending tasks in FIFO order. The list is also the lock object that guards itself and
    /// delegatesQueuedOrRunning.
    /// </summary>
    private readonly LinkedList<Task> tasks = new LinkedList<Task>();
    private readonly int maxDegreeOfParallelism;   // maximum concurrency level

    /// <summary>
    /// Number of ProcessPendingTasks work items started and not yet exited. It changes only under
    /// the tasks lock and stays between 0 and maxDegreeOfParallelism.
    /// </summary>
    private int delegatesQueuedOrRunning;            // = 0



    public LimitedConcurrencyScheduler(int maxDegreeOfParallelism)
    {
        // With a cap below 1, no worker could ever start, so queued tasks would never run.
        if (maxDegreeOfParallelism < 1) { throw new ArgumentOutOfRangeException("maxDegreeOfParallelism"); }
        this.maxDegreeOfParallelism = maxDegreeOfParallelism;
    }



    protected sealed override void QueueTask(Task task)
    {
        // Add the task to the list of tasks to be processed.  
        // If there aren't enough delegates currently queued or running 
        // to process tasks, schedule another.
        lock (tasks)
        {
            tasks.AddLast(task);
            // Example: with a cap of 2 and two workers already draining, a third task is only
            // appended, and one of the running workers picks it up in its loop.
            if (delegatesQueuedOrRunning < maxDegreeOfParallelism)
            {
                // The count rises under the lock before the work item runs, so concurrent
                // QueueTask calls cannot start more workers than the cap.
                ++delegatesQueuedOrRunning;
                NotifyThreadPoolOfPendingWork();
            }
        }
    }


    private void NotifyThreadPoolOfPendingWork()
    {

        ThreadPool.UnsafeQueueUserWorkItem(ProcessPendingTasks, null);


    }



    protected sealed override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
    {
        // Threads that are not draining this scheduler get false, so their task goes through the
        // queue and the cap holds.
        if (!currentThreadIsProcessingItems) return false;

        // A previously queued task must first be removed from the list; if a worker already took
        // it, Remove fails and the task is not run twice.
        return taskWasPreviouslyQueued ? TryDequeue(task) && TryExecuteTask(task) :
               TryExecuteTask(task);
    }




    protected sealed override bool TryDequeue(Task task)
    {
        lock (tasks)
        {
            return tasks.Remove(task);
        }
    }


    public sealed override int MaximumConcurrencyLevel
    {
        get { return maxDegreeOfParallelism; }
    }


    protected sealed override IEnumerable<Task> GetScheduledTasks()
    {
        bool lockTaken = false;
        try
        {
            // The lock attempt does not block; if another thread holds it, NotSupportedException
            // is thrown. On success the list itself is returned, and the lock is released in
            // finally before the caller enumerates it.
            Monitor.TryEnter(tasks, ref lockTaken);
            if (lockTaken) return tasks;
            else throw new NotSupportedException();
        }
        finally
        {
            if (lockTaken) Monitor.Exit(tasks);
        }
    }
    private void ProcessPendingTasks(object state)
    {
        currentThreadIsProcessingItems = true;

        try
        {
            while (true)
            {
                Task item;
                lock (tasks)
                {

                    // The decrement and exit happen under the lock, so a racing QueueTask either
                    // adds its task before this check or sees the lowered count and starts a new
                    // worker.
                    if (tasks.Count == 0)
                    {
                        --delegatesQueuedOrRunning;
                        break;

                    }

                    item = tasks.First.Value;
                    tasks.RemoveFirst();
                }
                // The task runs outside the lock so other threads can queue or dequeue meanwhile.
                base.TryExecuteTask(item);
            }
        }
        finally { currentThreadIsProcessingItems = false; }
    }




















}
