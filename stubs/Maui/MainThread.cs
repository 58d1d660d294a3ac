using System.Collections.Concurrent;

namespace Microsoft.Maui.ApplicationModel;

/// <summary>
/// Stand-in for MAUI's MainThread: off a device there is no UI thread, so the stand-in device runs
/// a thread of its own as the main thread, which runs what is handed to it one at a time.
/// </summary>
public static class MainThread
{
    private static readonly BlockingCollection<Action> queue = new();
    private static readonly Thread thread = Start();

    public static bool IsMainThread => Thread.CurrentThread == thread;

    public static Task InvokeOnMainThreadAsync(Func<Task> funcTask)
    {
        TaskCompletionSource done = new();
        queue.Add(async () =>
        {
            try
            {
                await funcTask();
                done.SetResult();
            }
            catch (Exception ex)
            {
                done.SetException(ex);
            }
        });
        return done.Task;
    }

    private static Thread Start()
    {
        Thread main = new(() =>
        {
            // Awaits on the main thread go on there, as they do on a device.
            SynchronizationContext.SetSynchronizationContext(new Looper());
            foreach (var action in queue.GetConsumingEnumerable())
                action();
        });
        main.IsBackground = true;
        main.Start();
        return main;
    }

    private class Looper : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
    }
}
