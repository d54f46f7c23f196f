// Stand-in for Silverlight's System.Windows.Deployment (only its Dispatcher).
using System;
using System.Windows.Threading;

namespace System.Windows
{
    public sealed class Deployment : DependencyObject
    {
        private static readonly Deployment current = new Deployment();

        public static Deployment Current
        {
            get { return current; }
        }
    }
}
