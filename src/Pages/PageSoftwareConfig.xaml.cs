/*
 * Handles the software configuration page. It can open an .ini file in Notepad, choose the serial
 * port name stored in the static `CSerialPort.PortName`, and send parameter-reset, save and reboot
 * commands through the parent window's `_PortSend`. The constructor stores the .ini folder and a
 * `CDatas` instance. `ParentWindow` must be set before any command button is pressed.
 */
using AntennaCtrCenter.Classes;
using System;
using System.Windows;
using System.Windows.Controls;

namespace AntennaCtrCenter.Pages
{
    /// <summary>
    /// PageSoftwareConfig.xaml 的交互逻辑
    /// </summary>
    public partial class PageSoftwareConfig : Page
    {
        /// <summary>
        /// Used as the starting folder of the open-file dialog.
        /// </summary>
        private string _PathIniFile = "";
        private MainWindow _ParentWindow;
        private CDatas _MyData;

        public PageSoftwareConfig(string PathIniFile, CDatas cdatas)
        {
            InitializeComponent();
            _PathIniFile = PathIniFile;
            _MyData = cdatas;

            this.Binding();
        }

        public MainWindow ParentWindow
        {
            get
            {
                return _ParentWindow;
            }
            set
            {
                _ParentWindow = value;
            }
        }

        private void Binding()
        {
        }

        /// <summary>
        /// 查看软件配置文件
        /// </summary>
        private void btn_read_ini_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.OpenFileDialog open_dialog = new System.Windows.Forms.OpenFileDialog();

                open_dialog.InitialDirectory = this._PathIniFile;
                open_dialog.Filter = "txt files (*.ini)|*.ini|All files (*.*)|*.*";
                open_dialog.FilterIndex = 1;
                // Puts the process working directory back after the dialog closes.
                open_dialog.RestoreDirectory = true;
                // Only Cancel stops here; any other result goes on to open the chosen file.
                if (open_dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;
                string file_name = open_dialog.FileName;

                // Starts Notepad as a separate process with the file path as its argument; the
                // page does not wait for it.
                System.Diagnostics.Process.Start("notepad.exe", file_name);

            }
            catch (Exception ex)
            {
                MessageBox.Show("打开配置文件夹发生异常，Exception：" + ex.Message);
            }
        }
        /// <summary>
        /// 恢复出厂设置
        /// </summary>
        private void btn_params_ini_Click(object sender, RoutedEventArgs e)
        {
            // Writes value 0 to every parameter index from 0 to `ParamsCount - 1`, one message
            // each, pausing 200 ms between sends. This runs on the UI thread, so the window stays
            // unresponsive for about `ParamsCount` × 0.2 s; with 50 parameters that is 10 s.
            for (int i = 0; i < CMsgs.ParamsCount; i++)
            {
                byte[] buffer = null;
                CMsgs.BuildMsg(CMsgs.ParamsSetMode.SetValue, (UInt16)i, 0, ref buffer);
                _ParentWindow._PortSend(buffer);
                System.Threading.Thread.Sleep(200);
            }
            MessageBox.Show("参数初始化完成!");
        }

        /// <summary>
        /// 储存修改的配置
        /// </summary>
        private void btn_save_config_Click(object sender, RoutedEventArgs e)
        {
            // 保存
            byte[] buffer = null;
            // Sends a single `SaveData` command with index and value both 0.
            CMsgs.BuildMsg(CMsgs.ParamsSetMode.SaveData, 0, 0, ref buffer);
            _ParentWindow._PortSend(buffer);
        }


        #region  此页面的轮询串口 最新代码

        private void cmb_config_port_DropDownClosed(object sender, EventArgs e)
        {
            try
            {
                // A null selection throws here; the empty catch swallows it and leaves the port
                // name unchanged.
                CSerialPort.PortName = cmb_config_port.SelectedItem.ToString();
                // The stored name is forced to upper case.
                CSerialPort.PortName = CSerialPort.PortName.ToUpper();
            }
            catch (Exception)
            {
            }
        }

        private void cmb_config_port_DropDownOpened(object sender, EventArgs e)
        {
            // The list is rebuilt from the ports present each time it opens, so newly attached
            // ports appear.
            cmb_config_port.Items.Clear();
            foreach (string ComPort in System.IO.Ports.SerialPort.GetPortNames())
            {
                cmb_config_port.Items.Add(ComPort);
            }
            cmb_config_port.SelectedIndex = 0;
           
        }

        #endregion

        /// <summary>
        /// 重启天馈，类似于下电上电功能
        /// </summary>
        private void btn_reboot_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.DialogResult Re1;
            // The same Yes/No question is asked three times with No as the default button. The
            // reboot command is sent only if all three answers are Yes.
            Re1 = System.Windows.Forms.MessageBox.Show("确定重启吗？", "提示", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2);
            if (Re1 == System.Windows.Forms.DialogResult.Yes)
            {
                System.Windows.Forms.DialogResult Re2;
                Re2 = System.Windows.Forms.MessageBox.Show("确定重启吗？", "提示", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                if (Re2 == System.Windows.Forms.DialogResult.Yes)
                {
                    System.Windows.Forms.DialogResult Re3;
                    Re3 = System.Windows.Forms.MessageBox.Show("确定重启吗？", "提示", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning, System.Windows.Forms.MessageBoxDefaultButton.Button2);
                    if (Re3 == System.Windows.Forms.DialogResult.Yes)
                    {
                        byte[] buffer = null;
                        CMsgs.BuildMsg(CMsgs.WorkMode.RebootAnt, ref buffer);
                        _ParentWindow._PortSend(buffer);
                    }
                }
            }
        }

    }
}
