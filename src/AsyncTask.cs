using System.Collections;
using UnityEngine;
using System.Threading;

/// <summary> An asynchronous task. </summary>
public class AsyncTask {
    /// <summary>
    /// Guards isFinished, which the worker thread writes and the main loop reads.
    /// </summary>
    readonly object _lock = new object();
    bool isFinished;
    Thread thread;

    /// <summary> Gets or sets a value indicating whether this instance is done. </summary>
    /// <value> true if this instance is done, false if not. </value>
    public bool IsDone {
        get {
            lock (_lock) {
                return isFinished;
            }
        }
        set {
            lock (_lock) {
                isFinished = value;
            }
        }
    }

    /// <summary> Executes this task. </summary>
    public void Execute() {
        // Both run on the calling thread before the worker starts, so the poller exists before the
        // task can finish.
        AttachProgress();
        OnTaskStarted();

        thread = new Thread(Run);
        thread.Start();
    }

    /// <summary> Executes task started action. </summary>
    protected virtual void OnTaskStarted() { }

    /// <summary> Executes the 'async task' action. </summary>
    protected virtual void BackgroundTask() { }

    /// <summary> Executes the finished task action. </summary>
    protected virtual void OnFinishedTask() { }

    /// <summary>
    /// Returns true and runs OnFinishedTask on every call once done; AsyncProgress drops its
    /// reference after the first true.
    /// </summary>
    public bool Update() {
        if (IsDone) {
            OnFinishedTask();
            return true;
        }

        return false;
    }

    /// <summary> Attaches a progress indicator. </summary>
    void AttachProgress() {
        GameObject asyncProgressObject = new GameObject();
        asyncProgressObject.name = "_asyncProgressObject";

        AsyncProgress asyncProgress = asyncProgressObject.AddComponent<AsyncProgress>();
        asyncProgress.asyncTask = this;
    }

    IEnumerator WaitFor() {
        while (!Update()) {
            yield return null;
        }
    }

    /// <summary> Executes the background task. </summary>
    void Run() {
        // IsDone is set only after BackgroundTask returns, so an exception there leaves the task
        // unfinished.
        BackgroundTask();
        IsDone = true;
    }
}
