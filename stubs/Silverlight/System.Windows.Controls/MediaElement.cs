// Stand-in for Silverlight's System.Windows.Controls.MediaElement (play state on the virtual clock, no decoding).
using System;
using System.Windows.Interop;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class MediaElement : FrameworkElement
    {
        private Uri source;
        private bool openPending;
        private TimeSpan offset;
        private TimeSpan startedAt;

        public MediaElement()
        {
            AutoPlay = true;
            Volume = 0.5;
            // Every source lasts one second here; Silverlight reads the duration from the media
            // when it opens.
            NaturalDuration = new Duration(TimeSpan.FromSeconds(1));
            CurrentState = MediaElementState.Closed;
        }

        public Uri Source
        {
            get { return source; }
            set
            {
                source = value;
                offset = TimeSpan.Zero;
                openPending = value != null;
                SetState(value != null ? MediaElementState.Opening : MediaElementState.Closed);
                PluginHost.Media.Add(this);
            }
        }

        public bool AutoPlay { get; set; }
        public double Volume { get; set; }
        public bool IsMuted { get; set; }
        public TimeSpan BufferingTime { get; set; }
        public Duration NaturalDuration { get; internal set; }
        public MediaElementState CurrentState { get; private set; }

        public TimeSpan Position
        {
            get { return CurrentState == MediaElementState.Playing ? offset + (PluginHost.Now - startedAt) : offset; }
            set
            {
                offset = value;
                startedAt = PluginHost.Now;
            }
        }

        public event RoutedEventHandler MediaOpened;
        public event RoutedEventHandler MediaEnded;
        public event RoutedEventHandler CurrentStateChanged;

        public void Play()
        {
            if (CurrentState == MediaElementState.Playing)
                return;
            startedAt = PluginHost.Now;
            SetState(MediaElementState.Playing);
        }

        public void Stop()
        {
            offset = TimeSpan.Zero;
            SetState(source == null ? MediaElementState.Closed : MediaElementState.Stopped);
        }

        private void SetState(MediaElementState state)
        {
            if (CurrentState == state)
                return;
            CurrentState = state;
            if (CurrentStateChanged != null)
                CurrentStateChanged(this, new RoutedEventArgs());
        }

        // Called by the host each frame.
        internal void Tick()
        {
            if (openPending)
            {
                openPending = false;
                if (CurrentState == MediaElementState.Opening)
                    SetState(MediaElementState.Stopped);
                if (MediaOpened != null)
                    MediaOpened(this, new RoutedEventArgs());
                if (AutoPlay && IsLive)
                    Play();
            }
            if (CurrentState == MediaElementState.Playing && Position >= NaturalDuration.TimeSpan)
            {
                offset = TimeSpan.Zero;
                SetState(MediaElementState.Stopped);
                if (MediaEnded != null)
                    MediaEnded(this, new RoutedEventArgs());
            }
        }
    }
}
