/*
 * A yes/no prompt. Set fills in the message and both button captions, and the button handlers turn
 * clicks into YesClicked or NoClicked, with this view as the sender.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace FarseerGames.DiverGame.UI
{
    public partial class MessageBoxView : UserControl
    {
        public event EventHandler<EventArgs> YesClicked;
        public event EventHandler<EventArgs> NoClicked;

        public MessageBoxView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only replaces text, so one view can be reused for several prompts.
        /// </summary>
        public void Set(string message, string noButtonText, string yesButtonText)
        {
            Message.Text = message;
            btnNo.ButtonText = noButtonText;
            btnYes.ButtonText = yesButtonText;
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no one listens.
            if (NoClicked != null) NoClicked(this, EventArgs.Empty);
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            if (YesClicked != null) YesClicked(this, EventArgs.Empty);
        }
    }
}
