// Stand-in for Silverlight's System.Windows.Controls Button, HyperlinkButton and ClickMode.
using System;
using System.Windows.Browser;
using System.Windows.Controls.Primitives;

namespace System.Windows.Controls
{
    public enum ClickMode
    {
        Release = 0,
        Press = 1,
        Hover = 2
    }

    public class Button : ButtonBase
    {
    }

    public class HyperlinkButton : ButtonBase
    {
        public Uri NavigateUri { get; set; }
        public string TargetName { get; set; }

        protected override void OnClick()
        {
            base.OnClick();
            if (NavigateUri != null)
                HtmlPage.Window.Navigate(NavigateUri, TargetName);
        }
    }
}
