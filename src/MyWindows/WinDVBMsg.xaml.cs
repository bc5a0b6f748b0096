namespace AntennaCtrCenter.MyWindows
{
    /// <summary>WinDVBMsg.xaml 的交互逻辑</summary>
    public partial class WinDVBMsg : System.Windows.Window
    {
        /// <summary>
        /// Fires every 5 ms on a thread-pool thread, not the UI thread, so its handler has to
        /// marshal onto the Dispatcher.
        /// </summary>
        private System.Timers.Timer _Timer;
        private CDatas _MyData = new();
        public WinDVBMsg()
        {
            InitializeComponent();
            Binding();
            TimerInit();
        }
        private void Binding()
        {
            System.Windows.Data.Binding myBinding = new()
            {
                Source = _MyData,
                Path = new System.Windows.PropertyPath("Msg"),
            };
            System.Windows.Data.BindingOperations.SetBinding(txt_msg, System.Windows.Controls.TextBox.TextProperty, myBinding);
        }
        private void TimerInit()
        {
            _Timer = new(5);
            this._Timer.Elapsed += new System.Timers.ElapsedEventHandler(TimeOut);
            this._Timer.AutoReset = true;
            this._Timer.Enabled = true;
            // The timer is released with the window, so a closed window stops scrolling.
            this.Closed += (s, e) => _Timer.Dispose();
        }
        public void TimeOut(object source, System.Timers.ElapsedEventArgs e)
        {
            // Invoke blocks the timer thread until the UI has scrolled the box to the end, keeping
            // the newest line in view.
            this.Dispatcher.Invoke(new System.Action(() =>
            {
                txt_msg.ScrollToEnd();
            }));
        }
        System.Text.StringBuilder StrBuilder = new ();
        int count = 0;
        /// <summary>
        /// Once 200 calls have been counted the whole log is wiped and the count restarts, so at
        /// most 200 messages are ever shown. A null msg throws at EndsWith.
        /// </summary>
        public void AddMsg(string msg)
        {
            count++;
            if (count > 200)
            {
                StrBuilder.Clear();
                count = 0;
            }

            StrBuilder.Append(msg);
            // A message that already ends with a CR/LF pair gets no extra line break.
            if (!msg.EndsWith("\r\n"))
                StrBuilder.Append("\r\n");
            // Setting Msg raises PropertyChanged, and the binding replaces the whole TextBox text.
            _MyData.Msg = StrBuilder.ToString();
        }

        private void btn_stop_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _Timer.Enabled = false;
        }

        private class CDatas : System.ComponentModel.INotifyPropertyChanged
        {
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            private string _msg;
            public string Msg
            {
                get { return _msg; }
                set { _msg = value; PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Msg")); }
            }
        }
    }
}
