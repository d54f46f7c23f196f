// Stand-in for Silverlight's System.Windows.Interop.SilverlightHost and Content (the plug-in area).
using System;
using System.Collections.Generic;

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        internal SilverlightHost()
        {
            Content = new Content();
            InitParams = new Dictionary<string, string>();
        }

        public Content Content { get; private set; }

        public IDictionary<string, string> InitParams { get; internal set; }
    }

    public class Content
    {
        private bool isFullScreen;

        internal Content()
        {
        }

        // The plug-in size: the root visual's Width/Height when set, else 800 x 600.
        public double ActualWidth
        {
            get
            {
                FrameworkElement root = Application.Current == null ? null : Application.Current.RootVisual as FrameworkElement;
                return root != null && !double.IsNaN(root.Width) ? root.Width : 800;
            }
        }

        public double ActualHeight
        {
            get
            {
                FrameworkElement root = Application.Current == null ? null : Application.Current.RootVisual as FrameworkElement;
                return root != null && !double.IsNaN(root.Height) ? root.Height : 600;
            }
        }

        public bool IsFullScreen
        {
            get { return isFullScreen; }
            set
            {
                if (isFullScreen == value)
                    return;
                // Setting this to true takes effect at once here, whereas Silverlight honours it
                // only inside a user-initiated handler.
                isFullScreen = value;
                if (FullScreenChanged != null)
                    FullScreenChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler FullScreenChanged;
        /// <summary>
        /// This stub never raises Resized, whereas Silverlight raises it when the plug-in area
        /// changes size.
        /// </summary>
        public event EventHandler Resized;
    }
}
