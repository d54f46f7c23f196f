/*
 * Hosts content supplied by a subclass in a popup that covers the whole plugin area, optionally
 * above a backdrop that catches clicks. Show marks the dialog open, builds or refreshes the popup
 * through EnsurePopup, opens it and listens for host resizes; Close undoes the flag, the popup and
 * the subscription. The popup, grid and backdrop are built on the first Show and reused, while
 * GetContent is asked for fresh content on every Show.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace FarseerGames.DiverGame2.UI
{
    public abstract class Dialog
    {
        /// <summary>
        /// Set by Show and cleared by Close; a second Show before Close throws.
        /// </summary>
        private bool _isShowing;
        private Popup _popup;
        private Grid _grid;
        private Canvas _canvas;
        private FrameworkElement _content;

        /// <summary>
        /// Called on every Show; the returned element replaces the previous content in the grid.
        /// </summary>
        protected abstract FrameworkElement GetContent();

        public virtual void Show(DialogStyle style)
        {
            if (_isShowing)
                throw new InvalidOperationException();

            _isShowing = true;

            EnsurePopup(style);

            // Show dialog
            _popup.IsOpen = true;

            // Watch for parent plugin resize
            Application.Current.Host.Content.Resized += OnPluginSizeChanged;
        }

        public void Close()
        {
            _isShowing = false;

            if (_popup != null)
            {
                _popup.IsOpen = false;
                Application.Current.Host.Content.Resized -= OnPluginSizeChanged;
            }
        }

        protected virtual void OnClickOutside()
        {
        }

        private void EnsurePopup(DialogStyle style)
        {
            // Later shows skip building, so the style passed then has no effect; the backdrop, if
            // any, stays as the first Show created it.
            if (_popup != null)
            {
                // Show the current content at the current size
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
                // Create fullscreen canvas to hold "outside" area
                _canvas = new Canvas();
                _canvas.MouseLeftButtonDown += (sender, args) => OnClickOutside();

                // Configure dialog type
                switch (style)
                {
                    case DialogStyle.Modal:
                        // A non-null background, even a transparent one, makes the canvas
                        // hit-testable, so clicks beside the content reach OnClickOutside.
                        _canvas.Background = new SolidColorBrush(Colors.Transparent);
                        break;
                    case DialogStyle.ModalDimmed:
                        _canvas.Background = new SolidColorBrush(Color.FromArgb(32, 128, 128, 128));
                        break;
                }

                // Add to dialog
                _grid.Children.Add(_canvas);
            }

            // Add the dialog
            _grid.Children.Add(_content = GetContent());

            // Set current size
            UpdateSize();
        }

        private void OnPluginSizeChanged(object sender, EventArgs e)
        {
            UpdateSize();
        }

        private void UpdateSize()
        {
            // Sizes the grid, and the backdrop with it, to the host's actual size; runs on each
            // Show and on every host resize while open.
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
