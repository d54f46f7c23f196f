/*
 * Shows content supplied by a subclass in a full-window Silverlight Popup, optionally over a
 * canvas that catches clicks outside the content. Show builds the popup on first use through
 * EnsurePopup, opens it and subscribes to host resizes, and Close hides it and unsubscribes. The
 * popup, grid and optional canvas are created once and reused, but the content element is fetched
 * again from GetContent on every Show. UpdateSize keeps the grid and canvas matched to the
 * plugin's current size.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

namespace FarseerGames.DiverGame.UI
{
    public abstract class Dialog
    {
        /// <summary>
        /// Set by Show and cleared by Close, so a second Show before Close throws.
        /// </summary>
        private bool _isShowing;
        private Popup _popup;
        private Grid _grid;
        private Canvas _canvas;
        private FrameworkElement _content;

        protected abstract FrameworkElement GetContent();

        public virtual void Show(DialogStyle style)
        {
            if (_isShowing)
                throw new InvalidOperationException(); // can't show same dialog twice

            _isShowing = true;

            EnsurePopup(style);

            _popup.IsOpen = true;
            
            // Subscribed on each Show and removed in Close; the removal matches because delegates
            // for the same target and method compare equal.
            Application.Current.Host.Content.Resized += new EventHandler(OnPluginSizeChanged);
        }

        public void Close()
        {
            _isShowing = false;

            if (_popup != null)
            {
                _popup.IsOpen = false;
                Application.Current.Host.Content.Resized -= new EventHandler(OnPluginSizeChanged);
            }
        }

        protected virtual void OnClickOutside()
        {
            
        }

        private void EnsurePopup(DialogStyle style)
        {
            // Later calls keep the canvas and background chosen by the first call, so a different
            // style passed afterwards has no effect.
            if (_popup != null)
            {
                // already been called: show the current content at the current size
                _grid.Children.Remove(_content);
                _grid.Children.Add(_content = GetContent());
                UpdateSize();
                return;
            }

            _popup = new Popup();

            _grid = new Grid();
            _popup.Child = _grid;

            if (style != DialogStyle.NonModal)
            {
                _canvas = new Canvas();

                // The canvas is added before the content, so it lies beneath it and only clicks
                // landing outside the content reach it.
                _canvas.MouseLeftButtonDown += (sender, args) => OnClickOutside();

                if (style == DialogStyle.Modal)
                {
                    _canvas.Background = new SolidColorBrush(Colors.Transparent);
                }
                else if (style == DialogStyle.ModalDimmed)
                {
                    _canvas.Background = new SolidColorBrush(Color.FromArgb(32, 128, 128, 128));
                }

                _grid.Children.Add(_canvas);
            }

            _grid.Children.Add(_content = GetContent());

            // setup size initially
            UpdateSize();
        }

        private void OnPluginSizeChanged(object sender, EventArgs e)
        {
            UpdateSize();
        }

        private void UpdateSize()
        {
            _grid.Width = Application.Current.Host.Content.ActualWidth;
            _grid.Height = Application.Current.Host.Content.ActualHeight;

            if (_canvas != null)
            {
                _canvas.Width = _grid.Width;
                _canvas.Height = _grid.Height;
            }
        }
    }
}
