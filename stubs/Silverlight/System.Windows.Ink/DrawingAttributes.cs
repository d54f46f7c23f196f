// Stand-in for Silverlight's System.Windows.Ink namespace (imported by the games, no member used).
using System;

namespace System.Windows.Ink
{
    public sealed class DrawingAttributes : DependencyObject
    {
    }
}
