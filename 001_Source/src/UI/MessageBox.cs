/*
 * A yes/no dialog built on Dialog: each Show creates a fresh MessageBoxView, wires its button
 * events and passes it to Dialog.Show, whose GetContent call picks up that new view. A button
 * click records DialogResult, closes the popup and then raises Closed, so handlers can read the
 * result.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace FarseerGames.DiverGame.UI
{
    public class MessageBox : Dialog
    {
        public enum YesNoDialogResult { Yes, No };
        
        private MessageBoxView messageBoxView;

        public event EventHandler Closed;

        /// <summary>
        /// Starts as Yes, the enum's default value, until a button is clicked.
        /// </summary>
        public YesNoDialogResult DialogResult { get; private set; }

        public void Show(string message, string noButtonText, string yesButtonText, DialogStyle style)
        {
            messageBoxView = new MessageBoxView();
            messageBoxView.YesClicked += new EventHandler<EventArgs>(messageBoxView_YesClicked);
            messageBoxView.NoClicked += new EventHandler<EventArgs>(messageBoxView_NoClicked);
            messageBoxView.Set(message, noButtonText, yesButtonText);
            base.Show(style);
        }

        public void Show(string message, string yesButtonText, DialogStyle style)
        {
            messageBoxView = new MessageBoxView();
            // In the single-button form the no button is collapsed and only YesClicked is handled,
            // so the result can only become Yes.
            messageBoxView.btnNo.Visibility = Visibility.Collapsed;
            messageBoxView.YesClicked += new EventHandler<EventArgs>(messageBoxView_YesClicked);
            messageBoxView.Set(message, "", yesButtonText);
            base.Show(style);
        }

        void messageBoxView_NoClicked(object sender, EventArgs e)
        {
            DialogResult = YesNoDialogResult.No;
            base.Close();
            if(Closed!=null) Closed(this,new EventArgs());
        }

        void messageBoxView_YesClicked(object sender, EventArgs e)
        {
            DialogResult = YesNoDialogResult.Yes;
            base.Close();
            if (Closed != null) Closed(this, new EventArgs());
        }

        protected override FrameworkElement GetContent()
        {
            return messageBoxView;
        }
    }
}
