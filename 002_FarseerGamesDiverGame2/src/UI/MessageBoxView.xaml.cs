/*
 * A yes/no prompt for the second game. Set fills in the message and both captions, and the two
 * button handlers re-raise the clicks as YesClicked or NoClicked, sent from this view.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace FarseerGames.DiverGame2.UI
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
        /// Only sets text, so the same view can be shown again with another prompt.
        /// </summary>
        public void Set(string message, string noText, string yesText)
        {
            Message.Text = message;
            btnNo.ButtonText = noText;
            btnYes.ButtonText = yesText;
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
