/*
 * Pages through a list of text messages in a panel laid over a canvas, one message at a time.
 * Callers Add messages, then Show places the panel at the canvas origin on top and displays the
 * current one; Continue and Back clicks move CurrentIndex, refresh the text and raise events for
 * the host. MessageChanged fires on every refresh, and Complete fires when Continue is clicked on
 * the last message.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace FarseerGames.DiverGame2.UI
{
    public partial class MessagePanel : UserControl
    {
        private List<string> messageList;

        public MessagePanel()
        {
            InitializeComponent();
            CurrentIndex = 0;
            messageList = new List<string>();
        }

        public event RoutedEventHandler Complete;

        public int CurrentIndex { get; private set; }

        public bool IsNext
        {
            // True while a later message exists; with three messages, indices 0 and 1 give true
            // and 2 gives false. An empty list gives false.
            get { return (CurrentIndex < messageList.Count - 1); }
        }

        public bool IsPrevious
        {
            get { return (CurrentIndex > 0); }
        }

        public string Title
        {
            get { return TitleBlock.Text; }
            set { TitleBlock.Text = value; }
        }

        public event RoutedEventHandler Continue;

        public event RoutedEventHandler Back;
        private SolidColorBrush yesBrush = new SolidColorBrush(Color.FromArgb(255, 102, 153, 0));
        private SolidColorBrush noBrush = new SolidColorBrush(Color.FromArgb(255, 200, 0, 0));
        private SolidColorBrush hoverBrush = new SolidColorBrush(Color.FromArgb(255, 102, 153, 0));
        private SolidColorBrush normalBrush = new SolidColorBrush(Colors.White);

        public void Show(Canvas canvas)
        {
            canvas.Children.Add(this);
            SetValue(Canvas.LeftProperty, 0.0);
            SetValue(Canvas.TopProperty, 0.0);
            SetValue(Canvas.ZIndexProperty, 1000);
            // Needs at least one added message, because indexing an empty list throws here.
            UpdateMessage();
        }

        public void Hide(Canvas canvas)
        {
            canvas.Children.Remove(this);
        }

        public void Add(string message)
        {
            messageList.Add(message);
        }

        public void NextMessage()
        {
            // On the last message nothing changes and MessageChanged is not raised.
            if (CurrentIndex < messageList.Count - 1)
            {
                CurrentIndex = CurrentIndex + 1;
                UpdateMessage();
            }
        }

        public void PreviousMessage()
        {
            if (CurrentIndex > 0)
            {
                CurrentIndex = CurrentIndex - 1;
                UpdateMessage();
            }
        }

        public void UpdateMessage()
        {
            MessageTextBlock.Text = messageList[CurrentIndex];
            if (MessageChanged != null) MessageChanged(this, new RoutedEventArgs());
        }

        public void Dispose()
        {
        }

        public event RoutedEventHandler MessageChanged;

        private void Continue_Click(object sender, RoutedEventArgs e)
        {
            // Continue or Complete is raised before the index moves, so handlers still see the
            // message that was on screen when clicked.
            if (IsNext)
            {
                if (Continue != null) Continue(this, new RoutedEventArgs());
            }
            else
            {
                if (Complete != null) Complete(this, new RoutedEventArgs());
            }
            
            NextMessage();
        }

        private void Back_Click(object sender, RoutedEventArgs e)
        {
            // Unlike Continue, Back moves first, so its handlers see the new index; Back is raised
            // even on the first message.
            PreviousMessage();
            if (Back != null) Back(this,new RoutedEventArgs());
        }

        



    }
}
