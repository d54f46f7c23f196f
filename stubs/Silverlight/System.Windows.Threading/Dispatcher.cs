// Stand-in for Silverlight's System.Windows.Threading Dispatcher and DispatcherTimer (driven by the virtual clock).
using System;
using System.Collections.Generic;
using System.Windows.Interop;

namespace System.Windows.Threading
{
    public sealed class Dispatcher
    {
        internal static readonly Dispatcher Current = new Dispatcher();
        internal readonly Queue<Action> Pending = new Queue<Action>();

        private Dispatcher()
        {
        }

        public bool CheckAccess()
        {
            return true;
        }

        // Runs on the next frame of the virtual clock.
        public DispatcherOperation BeginInvoke(Action a)
        {
            Pending.Enqueue(a);
            return new DispatcherOperation();
        }

        public DispatcherOperation BeginInvoke(Delegate d, params object[] args)
        {
            Pending.Enqueue(() => d.DynamicInvoke(args));
            return new DispatcherOperation();
        }
    }

    public sealed class DispatcherOperation
    {
        internal DispatcherOperation()
        {
        }
    }

    public class DispatcherTimer
    {
        internal TimeSpan Due;

        public TimeSpan Interval { get; set; }

        public bool IsEnabled { get; private set; }

        public event EventHandler Tick;

        public void Start()
        {
            Due = PluginHost.Now + Interval;
            IsEnabled = true;
            if (!PluginHost.Timers.Contains(this))
                PluginHost.Timers.Add(this);
        }

        public void Stop()
        {
            IsEnabled = false;
            PluginHost.Timers.Remove(this);
        }

        internal void RaiseTick()
        {
            Due = PluginHost.Now + Interval;
            if (Tick != null)
                Tick(this, EventArgs.Empty);
        }
    }
}
