// Stand-in for Silverlight's System.Windows.Browser.HtmlPage / HtmlWindow: navigation is printed on stdout.
using System;

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        private static readonly HtmlWindow window = new HtmlWindow();

        public static HtmlWindow Window
        {
            get { return window; }
        }
    }

    public sealed class HtmlWindow
    {
        internal HtmlWindow()
        {
        }

        public HtmlWindow Navigate(Uri navigateToUri, string target)
        {
            return Navigate(navigateToUri, target, "");
        }

        /// <summary>
        /// The target and features are ignored here; Silverlight opens the page in the named
        /// window.
        /// </summary>
        public HtmlWindow Navigate(Uri navigateToUri, string target, string targetFeatures)
        {
            Console.WriteLine("navigate: " + navigateToUri.OriginalString);
            return this;
        }
    }
}
