using System;
using System.Threading;
using UnityEngine;

/// <summary>
/// The example's background task (the "task" command): waits off the frame loop, then finishes on it.
/// </summary>
public class SleepTask : AsyncTask
{
    public float seconds;

    protected override void BackgroundTask()
    {
        Thread.Sleep(TimeSpan.FromSeconds(seconds));
        Debug.Log("task: background work done on thread " + Environment.CurrentManagedThreadId);
    }

    protected override void OnFinishedTask()
    {
        Debug.Log("task: finished on thread " + Environment.CurrentManagedThreadId);
    }
}
