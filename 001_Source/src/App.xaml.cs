using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Globalization;
using System.Threading;

namespace FarseerGames.DiverGame
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private bool isLoaded = false;

        public App()
        {
            this.Startup += new StartupEventHandler(Application_Startup);
            this.Exit += new EventHandler(Application_Exit);
            this.UnhandledException += new EventHandler<ApplicationUnhandledExceptionEventArgs>(Application_UnhandledException);
            
            InitializeComponent();
        }

        /// <summary>
        /// A host-supplied "scale" init parameter replaces the default. It is parsed under the
        /// invariant culture, so it must use a dot as the decimal separator.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            //set scale
            string scale = ".87"; //default scale
            if (e.InitParams.Keys.Contains("scale")) { scale = e.InitParams["scale"]; }
            // RootVisual is assigned before Scale, so Page.Instance already exists when it is
            // scaled.
            this.RootVisual = Page.Instance;

            // need to set to invariant culture so that 0.87 doesn't convert to 0,87 if user's charset is different from en-US
            CultureInfo origCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            Page.Instance.Scale = System.Convert.ToDouble(scale);

            // change back to original culture
            Thread.CurrentThread.CurrentCulture = origCulture;

            isLoaded = true;
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // This rethrows rather than setting Handled, so the exception still reaches the host.
            throw e.ExceptionObject;
        }
    }
}
