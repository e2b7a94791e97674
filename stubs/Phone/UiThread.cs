// Stand-in for the phone's UI thread: MAUI's dispatcher (and its timers), the thread's SynchronizationContext
// and Essentials' main thread all run their work here, one item at a time, from one queue. A throw from
// that work (an async void handler's too) is shown as a [crash] line instead of ending the process.
using Microsoft.Maui.Dispatching;

namespace PhoneStandIn;

sealed class UiThread : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    readonly Queue<Action> queue = new();
    readonly HashSet<UiTimer> timers = [];
    readonly Thread thread;
    readonly Action<string> show;
    int busy, operations;
    bool stopped;

    public UiThread(Action<string> show)
    {
        this.show = show;
        thread = new Thread(Run) { IsBackground = true, Name = "UI" };
        thread.Start();
    }

    /// <summary>Nothing queued or running, and every async void method started here has finished.</summary>
    public bool Idle => busy == 0 && operations == 0;
    public bool Quiet => busy == 0;

    void Run()
    {
        SetSynchronizationContext(this);
        while (true)
        {
            Action work;
            lock (queue)
            {
                while (queue.Count == 0 && !stopped) Monitor.Wait(queue);
                if (stopped) return;
                work = queue.Dequeue();
            }
            try { work(); }
            catch (Exception e) { show($"[crash] {e.Message}"); }
            finally { Interlocked.Decrement(ref busy); }
        }
    }

    public void Stop()
    {
        lock (queue) { stopped = true; Monitor.Pulse(queue); }
        lock (timers) foreach (var t in timers.ToList()) t.Stop();
    }

    /// <summary>Runs the function on this thread and returns its result (or its exception).</summary>
    public T Invoke<T>(Func<T> func)
    {
        if (!IsDispatchRequired) return func();
        var done = new TaskCompletionSource<T>();
        Dispatch(() => { try { done.SetResult(func()); } catch (Exception e) { done.SetException(e); } });
        return done.Task.GetAwaiter().GetResult();
    }

    public bool IsDispatchRequired => Thread.CurrentThread != thread;

    public bool Dispatch(Action action)
    {
        lock (queue)
        {
            if (stopped) return false;
            Interlocked.Increment(ref busy);
            queue.Enqueue(action);
            Monitor.Pulse(queue);
        }
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => new UiTimer(this);

    public IDispatcher GetForCurrentThread() => this;

    public override void Post(SendOrPostCallback d, object state) => Dispatch(() => d(state));
    public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return 0; });
    public override SynchronizationContext CreateCopy() => this;
    public override void OperationStarted() => Interlocked.Increment(ref operations);
    public override void OperationCompleted() => Interlocked.Decrement(ref operations);

    sealed class UiTimer(UiThread ui) : IDispatcherTimer
    {
        Timer timer;

        public TimeSpan Interval { get; set; }
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => timer != null;
        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            lock (ui.timers) ui.timers.Add(this);
            timer = new Timer(_ => ui.Dispatch(OnTick), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
            lock (ui.timers) ui.timers.Remove(this);
        }

        void OnTick()
        {
            if (timer == null) return;
            if (!IsRepeating) Stop();
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
