// Stand-in for Silverlight's System.Windows.Controls.Primitives.ButtonBase and Popup.
using System;
using System.Windows.Input;
using System.Windows.Interop;

namespace System.Windows.Controls.Primitives
{
    public abstract class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        protected virtual void OnClick()
        {
            if (Click != null)
                Click(this, new RoutedEventArgs());
        }

        internal override void RaiseMouseButton(MouseButtonEventArgs e, bool down)
        {
            base.RaiseMouseButton(e, down);
            if (!IsEnabled)
                return;
            e.Handled = true;
            // Any button-up raises Click here, with no check that the press began on this button;
            // Silverlight's default Release mode raises Click only when a press captured by the
            // button is released.
            if (!down)
                OnClick();
        }
    }

    public class Popup : FrameworkElement
    {
        private UIElement child;
        private bool isOpen;

        public UIElement Child
        {
            get { return child; }
            set
            {
                if (isOpen && child != null)
                    UIElement.Detach(child);
                if (child != null)
                    child.VisualParent = null;
                child = value;
                if (child != null)
                {
                    child.VisualParent = this;
                    if (isOpen)
                        UIElement.Attach(child);
                }
            }
        }

        public bool IsOpen
        {
            get { return isOpen; }
            set
            {
                if (isOpen == value)
                    return;
                isOpen = value;
                if (value)
                {
                    PluginHost.OpenPopups.Add(this);
                    if (child != null)
                        UIElement.Attach(child);
                    if (Opened != null)
                        Opened(this, EventArgs.Empty);
                }
                else
                {
                    PluginHost.OpenPopups.Remove(this);
                    if (child != null)
                        UIElement.Detach(child);
                    if (Closed != null)
                        Closed(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler Opened;
        public event EventHandler Closed;
    }
}
