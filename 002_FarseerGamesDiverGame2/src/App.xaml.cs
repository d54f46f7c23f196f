/*
 * Starts the application: shows the single shared Page as the root visual, applies a display scale
 * read from the "scale" startup parameter (default .87), and rethrows unhandled exceptions.
 */
using System;
using System.Windows;
using System.Threading;
using System.Globalization;

namespace FarseerGames.DiverGame2
{
    public partial class App : Application
    {
        private bool isLoaded = false;

        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Both the default and any supplied value use '.' as the decimal separator.
            string scale = ".87";
            if(e.InitParams.Keys.Contains("scale"))
            {
                scale = e.InitParams["scale"];
            }
            this.RootVisual = Page.Instance;
            System.Globalization.CultureInfo defaultCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Switch to the invariant culture only for the conversion, so ".87" parses as 0.87
            // under any user locale, then restore the previous culture. Page_Loaded reads Scale
            // later, when it builds the scale transform.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            Page.Instance.Scale = Convert.ToDouble(scale);
            System.Threading.Thread.CurrentThread.CurrentCulture = defaultCulture;
            isLoaded = true;
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            throw e.ExceptionObject;
        }
    }
}
