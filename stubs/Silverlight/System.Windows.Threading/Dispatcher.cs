// Stand-in for Silverlight's System.Windows.Threading.DispatcherTimer (driven by the virtual clock).
using System;
using System.Windows.Interop;

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        internal TimeSpan Due;

        /// <summary>
        /// Any value is accepted here, unlike Silverlight, which rejects a negative Interval.
        /// </summary>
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
