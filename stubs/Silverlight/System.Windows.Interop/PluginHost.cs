// Stand-in for the Silverlight browser plug-in itself (not a Silverlight API): starts an Application, runs the
// virtual clock frame by frame and feeds it mouse, click and key input. Used by the host program and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace System.Windows.Interop
{
    public static class PluginHost
    {
        public const double FrameMilliseconds = 1000.0 / 60;

        internal static readonly List<Popup> OpenPopups = new List<Popup>();
        internal static readonly List<DispatcherTimer> Timers = new List<DispatcherTimer>();
        internal static readonly List<Storyboard> Storyboards = new List<Storyboard>();
        internal static readonly HashSet<MediaElement> Media = new HashSet<MediaElement>();
        private static readonly List<UIElement> pendingLoaded = new List<UIElement>();
        private static double nowMs;
        private static double pendingMs;
        private static Point mouse;

        public static TimeSpan Now
        {
            get { return TimeSpan.FromMilliseconds(Math.Round(nowMs, 3)); }
        }

        public static Application Application { get; private set; }

        public static UIElement RootVisual
        {
            get { return Application == null ? null : Application.RootVisual; }
        }

        // Raises Startup with the InitParams, shows RootVisual and raises Loaded on its tree.
        public static void Start(Application app, IDictionary<string, string> initParams)
        {
            Application = app;
            Application.Current = app;
            app.Host.InitParams = initParams ?? new Dictionary<string, string>();
            Guard(() =>
            {
                app.RaiseStartup(app.Host.InitParams);
                if (app.RootVisual != null)
                    UIElement.Attach(app.RootVisual);
                RaiseLoaded();
            });
        }

        // The page is closing: raises Application.Exit, then saves the application settings.
        public static void Exit()
        {
            if (Application != null)
                Application.RaiseExit();
            System.IO.IsolatedStorage.IsolatedStorageSettings.SaveOnExit();
        }

        // Moves the virtual clock in frames of 1000/60 ms.
        public static void Advance(int milliseconds)
        {
            pendingMs += milliseconds;
            while (pendingMs >= FrameMilliseconds - 1e-6)
            {
                pendingMs -= FrameMilliseconds;
                Guard(Frame);
            }
        }

        private static void Frame()
        {
            nowMs += FrameMilliseconds;
            RaiseLoaded();
            CompositionTarget.RaiseRendering();
            foreach (DispatcherTimer timer in Timers.ToArray())
                if (timer.IsEnabled && Now >= timer.Due)
                    timer.RaiseTick();
            foreach (Storyboard storyboard in Storyboards.ToArray())
                storyboard.Tick();
            foreach (MediaElement media in Media.ToArray())
                media.Tick();
        }

        internal static void QueueLoaded(UIElement element)
        {
            pendingLoaded.Add(element);
        }

        private static void RaiseLoaded()
        {
            UIElement[] loaded = pendingLoaded.ToArray();
            pendingLoaded.Clear();
            foreach (UIElement element in loaded)
                if (element.IsLive && element is FrameworkElement)
                    ((FrameworkElement)element).RaiseLoaded();
        }

        // Exceptions from the application's handlers go to Application.UnhandledException; rethrown when not handled.
        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                if (Application == null || !Application.RaiseUnhandledException(ex))
                    throw;
            }
        }

        #region input

        // A mouse move at page coordinates, raised on every live element with a MouseMove handler (innermost first).
        public static void MouseMove(double x, double y)
        {
            mouse = new Point(x, y);
            MouseEventArgs args = new MouseEventArgs { PagePosition = mouse };
            Guard(() =>
            {
                foreach (UIElement element in LiveTree(true).Where(e => e.HasMouseMoveHandlers).ToArray())
                {
                    element.RaiseMouseMove(args);
                    if (args.Handled)
                        break;
                }
            });
        }

        // Left button down and up on the first visible element of that name (or the first element inside it that
        // listens to the mouse), bubbling to its parents; a ButtonBase raises Click. False when no such element.
        public static bool Click(string name)
        {
            UIElement target = LiveTree(false).OfType<FrameworkElement>().FirstOrDefault(e => e.Name == name && e.IsVisibleInTree);
            if (target == null)
                return false;
            UIElement hit = Subtree(target).Skip(1).FirstOrDefault(e => e.IsVisibleInTree && (e.HasMouseButtonHandlers || e is ButtonBase)) ?? target;
            Guard(() =>
            {
                hit.RaiseMouseEnterLeave(new MouseEventArgs { PagePosition = mouse }, true);
                Bubble(hit, true);
                Bubble(hit, false);
            });
            return true;
        }

        private static void Bubble(UIElement hit, bool down)
        {
            MouseButtonEventArgs args = new MouseButtonEventArgs { PagePosition = mouse };
            for (UIElement e = hit; e != null && !args.Handled; e = e.VisualParent)
                e.RaiseMouseButton(args, down);
        }

        // KeyDown then KeyUp on every live element that listens to keys (innermost first), then the root visual.
        public static void Key(Key key)
        {
            Guard(() =>
            {
                foreach (bool down in new[] { true, false })
                {
                    KeyEventArgs args = new KeyEventArgs { Key = key };
                    foreach (UIElement element in LiveTree(true).Where(e => e.HasKeyHandlers).ToArray())
                    {
                        element.RaiseKey(args, down);
                        if (args.Handled)
                            break;
                    }
                }
            });
        }

        #endregion

        #region tree

        // The live tree: the root visual, then each open popup; pre-order, or children before parents.
        internal static IEnumerable<UIElement> LiveTree(bool childrenFirst)
        {
            List<UIElement> roots = new List<UIElement>();
            if (RootVisual != null)
                roots.Add(RootVisual);
            roots.AddRange(OpenPopups.Where(p => p.Child != null).Select(p => p.Child));
            return roots.SelectMany(r => childrenFirst ? PostOrder(r) : Subtree(r));
        }

        private static IEnumerable<UIElement> Subtree(UIElement root)
        {
            yield return root;
            foreach (UIElement child in root.VisualChildren().ToArray())
                foreach (UIElement e in Subtree(child))
                    yield return e;
        }

        private static IEnumerable<UIElement> PostOrder(UIElement root)
        {
            foreach (UIElement child in root.VisualChildren().ToArray())
                foreach (UIElement e in PostOrder(child))
                    yield return e;
            yield return root;
        }

        internal static DependencyObject FindLive(string name)
        {
            return LiveTree(false).OfType<FrameworkElement>().FirstOrDefault(e => e.Name == name);
        }

        // The visible screen as text: every visible TextBlock's text and every named control, indented by depth.
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            if (RootVisual != null)
                Dump(RootVisual, 0, sb);
            foreach (Popup popup in OpenPopups.ToArray())
                if (popup.Child != null)
                    Dump(popup.Child, 0, sb);
            return sb.ToString();
        }

        private static void Dump(UIElement element, int depth, StringBuilder sb)
        {
            if (element.Visibility != Visibility.Visible)
                return;
            TextBlock text = element as TextBlock;
            FrameworkElement fe = element as FrameworkElement;
            string line = null;
            if (text != null && text.Text.Length > 0)
                line = text.Text.Replace("\n", " ");
            else if (fe != null && fe.Name.Length > 0 && (element is ButtonBase || (element is UserControl && element.GetType() != typeof(UserControl))))
            {
                ContentControl cc = element as ContentControl;
                line = "[" + fe.Name + "]" + (cc != null && cc.Content is string ? " " + cc.Content : "");
            }
            if (line != null)
            {
                sb.Append(' ', depth * 2).Append(line).Append('\n');
                depth++;
            }
            foreach (UIElement child in element.VisualChildren().ToArray())
                Dump(child, depth, sb);
        }

        #endregion
    }
}
