// Stand-in for the device's main thread: one loop that runs the app's work in order, as MAUI's
// dispatcher and the UI thread's SynchronizationContext do on Android.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace SunCalc.Device;

/// <summary>
/// The main thread's queue. What the app leaves unhandled (an async void that throws) is printed
/// as one line and the loop goes on, as a device keeps the app alive for its next tap.
/// </summary>
public class MainLoop : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    readonly BlockingCollection<(SendOrPostCallback, object)> queue = new();

    public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

    /// <summary>
    /// Queues the action, then runs the queue on this thread until it stays empty.
    /// </summary>
    public void Run(Action action)
    {
        Post(_ => action(), null);
        var outer = Current;
        SetSynchronizationContext(this);
        try
        {
            while (queue.TryTake(out var item, 50))
            {
                try { item.Item1(item.Item2); }
                catch (Exception ex) { Console.WriteLine($"unhandled: {ex.GetType().FullName}: {ex.Message}"); }
            }
        }
        finally { SetSynchronizationContext(outer); }
    }

    public bool IsDispatchRequired => Current != this;

    public bool Dispatch(Action action)
    {
        Post(_ => action(), null);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => throw new NotSupportedException("the device stand-in has no dispatcher timers");

    public IDispatcher GetForCurrentThread() => this;
}
