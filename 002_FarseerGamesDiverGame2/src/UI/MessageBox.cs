/*
 * A yes/no or single-button message dialog built on Dialog. Each Show overload builds a new
 * MessageBoxView, wires its click events to the handlers here, fills in the text and then calls
 * the base Show, whose EnsurePopup asks GetContent for the view just built. A click records
 * DialogResult, closes the dialog and raises Closed, so listeners read the result from their
 * Closed handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace FarseerGames.DiverGame2.UI
{
    public class MessageBox : Dialog
    {
        public enum YesNoDialogResult {Yes, No}

        /// <summary>
        /// Replaced on every Show; GetContent returns whichever view the latest Show built.
        /// </summary>
        private MessageBoxView messageBoxView;

        public YesNoDialogResult DialogResult { get; private set; }
        public event EventHandler Closed;

        public void Show(string message, String noButtonText, String yesButtonText, DialogStyle style)
        {
            messageBoxView = new MessageBoxView();
            messageBoxView.YesClicked += messageBoxView_YesClicked;
            messageBoxView.NoClicked += messageBoxView_NoClicked;

            messageBoxView.Set(message, noButtonText, yesButtonText);
            Show(style);
        }

        //No message box version
        public void Show(string message, String yesButtonText, DialogStyle style)
        {
            // The No button is collapsed and NoClicked is left unsubscribed, so Yes is the only
            // click that closes this dialog and DialogResult ends as Yes.
            messageBoxView = new MessageBoxView();
            //hide the "No" button
            messageBoxView.btnNo.Visibility = System.Windows.Visibility.Collapsed;            
            messageBoxView.YesClicked += messageBoxView_YesClicked;
                       
            messageBoxView.Set(message, "", yesButtonText);
            Show(style);
        }

        //No message box version
        public void Show(string message, String yesButtonText, DialogStyle style, TextAlignment textAlignment, int fontSize, int width, int height)
        {
            messageBoxView = new MessageBoxView();
            //hide the "No" button
            messageBoxView.btnNo.Visibility = System.Windows.Visibility.Collapsed;
            messageBoxView.YesClicked += messageBoxView_YesClicked;
                       
            messageBoxView.Set(message, "", yesButtonText);
            messageBoxView.Message.FontSize = fontSize;
            messageBoxView.Message.TextAlignment = textAlignment;
            // Width and height size the view only; the surrounding grid still spans the whole
            // host.
            messageBoxView.Width = width;
            messageBoxView.Height = height;
            Show(style);
        }

        public void Show(string message, String noButtonText, String yesButtonText, DialogStyle style, TextAlignment textAlignment, int fontSize, int width, int height)
        {
            messageBoxView = new MessageBoxView();
            messageBoxView.YesClicked += messageBoxView_YesClicked;
            messageBoxView.NoClicked += messageBoxView_NoClicked;

            messageBoxView.Set(message, noButtonText, yesButtonText);
            messageBoxView.Message.FontSize = fontSize;
            messageBoxView.Message.TextAlignment = textAlignment;
            messageBoxView.Width = width;
            messageBoxView.Height = height;
            Show(style);
        }



        void messageBoxView_NoClicked(object sender, EventArgs e)
        {
            DialogResult = YesNoDialogResult.No;
            Close();
            // Close runs before Closed is raised, so a handler may call Show again without hitting
            // the already-showing exception.
            if (Closed != null) Closed(this, new EventArgs());
        }

        void messageBoxView_YesClicked(object sender, EventArgs e)
        {
            DialogResult = YesNoDialogResult.Yes;
            Close();
            if (Closed != null) Closed(this, new EventArgs());
        }

        protected override FrameworkElement GetContent()
        {
            return (messageBoxView);
        }
    }
}
