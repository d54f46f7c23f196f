// Stand-in for Silverlight's System.Windows routed event arguments and handlers.
using System;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }
}
