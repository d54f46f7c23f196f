// Stand-in for Silverlight's System.Windows.Documents text elements used as TextBlock content (Run, LineBreak).
using System;

namespace System.Windows.Documents
{
    public abstract class Inline : DependencyObject
    {
    }

    public sealed class Run : Inline
    {
        public string Text { get; set; }
    }

    public sealed class LineBreak : Inline
    {
    }
}
