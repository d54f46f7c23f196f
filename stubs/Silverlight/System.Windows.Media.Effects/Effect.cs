// Stand-in for Silverlight's System.Windows.Media.Effects (no pixels are drawn headless).
using System;

namespace System.Windows.Media.Effects
{
    public abstract class Effect : DependencyObject
    {
    }
}
