// Stand-in for Silverlight's System.Windows.Documents namespace (imported by the games, no member used).
using System;

namespace System.Windows.Documents
{
    public abstract class Inline : DependencyObject
    {
    }
}
