/*
 * Hand-control page that sends commands through the owning window's _PortSend. ParentWindow must
 * be assigned before any button is used, because both click paths call _ParentWindow._PortSend.
 * The enable button sends an enable or disable command depending on the current state. The
 * direction-button handler sends a signed speed for the selected axis when the button is pressed,
 * and zero for any other routed event it receives.
 */
using AntennaCtrCenter.Classes;

namespace AntennaCtrCenter.Pages
{
    /// <summary>PageHandCtr.xaml 的交互逻辑</summary>
    public partial class PageHandCtr : System.Windows.Controls.Page
    {
        private MainWindow _ParentWindow;
        /// <summary>
        /// Holds the state confirmed by the last successful send. It starts false, so the first
        /// click sends the enable command.
        /// </summary>
        private bool IsHandCtrEnable = false;
        public PageHandCtr()
        {
            InitializeComponent();
            labtxt_handctr_speed.LabelText = "角速度";
        }

        public MainWindow ParentWindow
        {
            get { return _ParentWindow; }
            set { _ParentWindow = value; }
        }
        private void HandCtrEnable(bool EnableBehavior)
        {
            byte[] MsgBytes = null;
            string CmdStr = "";
            if (EnableBehavior)
            {
                CmdStr = "手动控制使能";
                CMsgs.BuildMsg(true, ref MsgBytes);
                // A failed send shows a message box and returns before the flag or the button
                // label change. The page therefore stays in its previous state and the next click
                // retries the same command.
                if (!_ParentWindow._PortSend(MsgBytes))
                {
                    System.Windows.MessageBox.Show("指令[" + CmdStr + "]发送失败！");
                    return;
                }
                IsHandCtrEnable = true;
                btn_hand_ctr_enable.Content = "使能";
            }
            else
            {
                CmdStr = "手动控制去使能";
                CMsgs.BuildMsg(false, ref MsgBytes);
                if (!_ParentWindow._PortSend(MsgBytes))
                {
                    System.Windows.MessageBox.Show("指令[" + CmdStr + "]发送失败！");
                    return;
                }
                IsHandCtrEnable = false;
                btn_hand_ctr_enable.Content = "未使能";
            }
        }
        private void btn_hand_ctr_enable_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (IsHandCtrEnable)
            {
                HandCtrEnable(false);
            }
            else
            {
                HandCtrEnable(true);
            }
        }

        /// <summary>
        /// Axis comes from the radio buttons in the order AZ, EL, ROLL, POL. It stays AZ when none
        /// is checked.
        /// </summary>
        private void MyRoutedEventHandler(object sender, System.Windows.RoutedEventArgs e)
        {
            // This runs before the try block, so a button without a Tag throws here rather than
            // reaching the catch.
            string btnTag = ((System.Windows.Controls.Button)sender).Tag.ToString();
            string eventTag = e.RoutedEvent.Name;
            double speed = 0;
            CMsgs.HandCtrIndex handCtrIndex = CMsgs.HandCtrIndex.AZ;

            if (rad_hand_control_az.IsChecked == true)
                handCtrIndex = CMsgs.HandCtrIndex.AZ;
            else if (rad_hand_control_el.IsChecked == true)
                handCtrIndex = CMsgs.HandCtrIndex.EL;
            else if (rad_hand_control_roll.IsChecked == true)
                handCtrIndex = CMsgs.HandCtrIndex.ROLL;
            else if (rad_hand_control_pol.IsChecked == true)
                handCtrIndex = CMsgs.HandCtrIndex.POL;

            byte[] MsgBytes = null;

            try
            {
                if (eventTag == "PreviewMouseLeftButtonDown")
                {
                    speed = System.Convert.ToDouble(labtxt_handctr_speed.TextBoxText);
                    if (btnTag =="Left") 
                    {
                        speed = -1 * speed;
                    }
                }   
                else
                    speed = 0;
                CMsgs.BuildMsg(handCtrIndex, speed,ref MsgBytes);
                _ParentWindow._PortSend(MsgBytes);
            }
            catch 
            {
                // This covers failures in parsing, in BuildMsg and in _PortSend alike.
                System.Windows.MessageBox.Show("参数有误");
            }
        }
    }
}
