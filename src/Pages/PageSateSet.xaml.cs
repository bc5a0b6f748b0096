/*
 * Lets the operator pick a satellite from a name-keyed dictionary handed in at construction and
 * send its settings to the antenna controller. Choosing a satellite fills the polarization,
 * receive-mode and longitude controls; choosing a polarization then fills the frequency and symbol
 * rate from that satellite's first or second entry. The save button reads those controls back,
 * packs them into a 26-byte frame and passes it to the parent window's `_PortSend`. A separate LNB
 * band list decides which local-oscillator values are offered, and the LNB save sends a frame
 * built by `CMsgs`. `ParentWindow` must be assigned before either save button is used.
 */
using AntennaCtrCenter.Classes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace AntennaCtrCenter.Pages
{
    /// <summary>
    /// 卫星参数配置
    /// </summary>
    public partial class PageSateSet : Page
    {
        // 存储所有卫星信息
        private Dictionary<string, CSatelliteInfo.DetailInfo> _sateInfoDic = new Dictionary<string, CSatelliteInfo.DetailInfo>();

        /// <summary>
        /// Null until the owner sets `ParentWindow`. Both save handlers dereference it inside try
        /// blocks, so a missing parent shows up as an exception message box.
        /// </summary>
        private MainWindow _ParentWindow;

        public PageSateSet(Dictionary<string, CSatelliteInfo.DetailInfo> SatelliteInfoDic)
        {
            InitializeComponent();
            // The page keeps the caller's dictionary rather than its own copy. Its keys become the
            // satellite combo items, and the same keys are used for lookups when a satellite or
            // polarization is chosen.
            this._sateInfoDic = SatelliteInfoDic;
            // Must run after `InitializeComponent`, because it writes to controls created there.
            this.PageInit();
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

        #region 函数

        /// <summary>
        /// 界面初始化
        /// </summary>
        private void PageInit()
        {
            // 通道信息
            this.labtxt_sate_longitude.LabelText = "卫星经度";
            this.labtxt_freq_fre.LabelText = "接收频率";
            this.labtxt_symbol_rate.LabelText = "   符码率";


            // 卫星名称
            foreach (KeyValuePair<string, CSatelliteInfo.DetailInfo> SatelliteInfo in this._sateInfoDic)
            {
                string SateName = SatelliteInfo.Key;

                // Items are added in the dictionary's enumeration order, so the list follows that
                // order rather than being sorted.
                this.cmb_sate_names.Items.Add(SateName);
            }

            // 射频通道极化方式
            this.cmb_lnb_pol_mode.Items.Add("Ku");
            // The position of each item matters. `Cmb_lnb_pol_mode_DropDownClosed` picks
            // oscillator lists by index 0, 1, 2 or anything else, and `btn_save_lnb_info_Click`
            // sends the selected index as the LNB type byte.
            this.cmb_lnb_pol_mode.Items.Add("Ka1");
            this.cmb_lnb_pol_mode.Items.Add("Ka2");
            this.cmb_lnb_pol_mode.Items.Add("KuDefault");
        }
        /// <summary>
        /// Turns the one-letter codes H, V and C into display text; any other value, including
        /// null, becomes "None". The save handler only compares against "水平", so every other entry,
        /// circular included, is sent as `Vertical`.
        /// </summary>
        private string GetPolMode(string param)
        {
            string polmode = "";
            switch (param)
            {
                case "H":
                    polmode = "水平";
                    break;
                case "V":
                    polmode = "垂直";
                    break;
                case "C":
                    polmode = "圆极化";
                    break;
                default:
                    polmode = "None";
                    break;
            }
            return polmode;
        }
        /// <summary>
        /// 构建卫星参数设置报文
        /// </summary>
        private void BuildACUMsgSata(double _Longitude, byte _RecvMode, CMsgs.PolMode _PolMode, Int32 _Fre, Int32 _SR,
                    Int32 _XINBIAO, byte roll, ref byte[] Msg)
        {
            // Any array passed in through `Msg` is replaced by a new 26-byte array, and every byte
            // not written below stays zero.
            Msg = new byte[26];
            Array.Clear(Msg, 0, Msg.Length);

            Msg[0] = 0xAA;
            Msg[1] = 0x55;
            Msg[3] = 0x14;

            Msg[4] = 0x10;

            // The enum value is cast straight to one byte, so the frame carries the underlying
            // number of `CMsgs.PolMode`.
            Msg[5] = (byte)_PolMode;

            Msg[6] = 0x00;

            // Longitude is scaled by 1000 and rounded, for example 110.5 gives 110500
            // (0x0001AFA4). A value too large for Int32 throws `OverflowException`, which the
            // caller's catch shows.
            Int32 Longitude = Convert.ToInt32(_Longitude * 1000);
            byte[] ReverseBuffer = BitConverter.GetBytes(Longitude);
            // `BitConverter` returns bytes in host order. On a little-endian host index 3 is the
            // most significant byte, so the value goes into the frame big-endian: 110500 becomes
            // 00 01 AF A4 in bytes 7 to 10. The three fields below use the same reversal.
            Msg[7] = ReverseBuffer[3];
            Msg[8] = ReverseBuffer[2];
            Msg[9] = ReverseBuffer[1];
            Msg[10] = ReverseBuffer[0];

            // This byte is the receive-mode combo index: 0 DVB, 1 检波, 2 信标.
            Msg[11] = _RecvMode;

            ReverseBuffer = BitConverter.GetBytes(_Fre);
            Msg[12] = ReverseBuffer[3];
            Msg[13] = ReverseBuffer[2];
            Msg[14] = ReverseBuffer[1];
            Msg[15] = ReverseBuffer[0];

            ReverseBuffer = BitConverter.GetBytes(_SR);
            Msg[16] = ReverseBuffer[3];
            Msg[17] = ReverseBuffer[2];
            Msg[18] = ReverseBuffer[1];
            Msg[19] = ReverseBuffer[0];

            ReverseBuffer = BitConverter.GetBytes(_XINBIAO);
            Msg[20] = ReverseBuffer[3];
            Msg[21] = ReverseBuffer[2];
            Msg[22] = ReverseBuffer[1];
            Msg[23] = ReverseBuffer[0];

            // The last two bytes are fixed at 00 01 whatever the inputs are.
            Msg[24] = 0x00;
            Msg[25] = 0x01;

        }
        #endregion

        #region 事件

        /// <summary>
        /// 设置卫星参数
        /// </summary>
        private void btn_save_sate_info_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Parsing uses the current culture's number format. Empty or non-numeric text
                // throws `FormatException`, which the catch below reports.
                double _longitude = Convert.ToDouble(this.labtxt_sate_longitude.TextBoxText);
                // If nothing is selected, the index is -1, and the unchecked cast sends it as 255.
                byte _recvmode = (byte)cmb_sate_recv_mode.SelectedIndex;
                // A null `SelectedItem`, when no polarization has been chosen, throws here and is
                // reported by the catch.
                CMsgs.PolMode _polmode = (cmb_sate_pol_mode.SelectedItem.ToString() == "水平") ? CMsgs.PolMode.Horizontal : CMsgs.PolMode.Vertical;
                // Frequency and symbol rate must be whole numbers, so text such as "12.5" throws
                // `FormatException`.
                Int32 _fre = Convert.ToInt32(this.labtxt_freq_fre.TextBoxText);
                Int32 _sr = Convert.ToInt32(this.labtxt_symbol_rate.TextBoxText);

                // These two values are fixed here rather than read from the page.
                Int32 _xinbiao = 200;
                byte _roll = 35;

                // 构造报文数据，并下发到MCU串口
                byte[] buffer = null;
                BuildACUMsgSata(_longitude, _recvmode, _polmode, _fre, _sr, _xinbiao, _roll, ref buffer);

                // Sends the finished frame through the parent window. Nothing is sent if any
                // earlier step threw.
                _ParentWindow._PortSend(buffer);

            }
            catch (Exception ex)
            {
                MessageBox.Show("设置卫星参数发生异常，Exception：" + ex.Message);
            }
        }

        private void Cmb_sate_recv_mode_DropDownClosed(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 射频接收模式改变
        /// </summary>
        private void Cmb_lnb_pol_mode_DropDownClosed(object sender, EventArgs e)
        {
            // With no selection the index is -1, which falls through to the final branch and
            // offers the KuDefault list.
            int _Item = cmb_lnb_pol_mode.SelectedIndex;
            if (_Item == 0)
            {
                // Ku
                cmb_locOsc.Items.Clear();
                // Items are strings; the save handler converts `cmb_locOsc.Text` back to an int.
                cmb_locOsc.Items.Add("8500000");
                cmb_locOsc.Items.Add("8950000");
            }
            else if (_Item == 1)
            {
                // Ka1
                cmb_locOsc.Items.Clear();
                cmb_locOsc.Items.Add("15500000");
                cmb_locOsc.Items.Add("16400000");
                cmb_locOsc.Items.Add("17400000");
            }
            else if (_Item == 2)
            {
                // Ka2
                cmb_locOsc.Items.Clear();
                cmb_locOsc.Items.Add("15500000");
                cmb_locOsc.Items.Add("16400000");
                cmb_locOsc.Items.Add("17400000");
            }
            else
            {
                // KuDefault
                cmb_locOsc.Items.Clear();
                cmb_locOsc.Items.Add("9750000");
                cmb_locOsc.Items.Add("10600000");
                cmb_locOsc.Items.Add("11300000");
            }
        }

        /// <summary>
        /// 设置LNB参数
        /// </summary>
        private void btn_save_lnb_info_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // As with the receive mode, no selection sends 255.
                byte _lnbtype = (byte)cmb_lnb_pol_mode.SelectedIndex;
                // If no oscillator is chosen, `Text` is empty and the conversion throws, so
                // nothing is sent.
                int _lnbfreq = Convert.ToInt32(cmb_locOsc.Text);

                byte[] buffer = null;
                CMsgs.BuildMsg(_lnbfreq, _lnbtype, ref buffer);

                _ParentWindow._PortSend(buffer);

            }
            catch (Exception ex)
            {
                MessageBox.Show("设置LNB参数发生异常，Exception：" + ex.Message);
            }
        }

        private void cmb_sate_names_DropDownClosed(object sender, EventArgs e)
        {
            // 选所不同的卫星，设置不同的极化方式，在设置不同的接收频率和符码率

            string sate_name = "";

            try
            {
                // `SelectedItem` is null when the drop-down closes without a choice; the resulting
                // exception is caught and the handler quits.
                sate_name = cmb_sate_names.SelectedItem.ToString();
            }
            catch
            {
                return;
            }

            // The indexer throws `KeyNotFoundException` for an unknown name. Names come from this
            // dictionary's keys in `PageInit`, so they are found as long as the shared dictionary
            // has not since lost them.
            CSatelliteInfo.DetailInfo _sate = _sateInfoDic[sate_name];


            // 极化方式
            cmb_sate_pol_mode.Items.Clear();
            // Only a count of exactly 1 gives a single entry; any other count lists both
            // polarizations, so list index 0 maps to `Fre1`/`SR1` and index 1 to `Fre2`/`SR2`.
            if (_sate.PolModeCount == 1)
            {
                cmb_sate_pol_mode.Items.Add(GetPolMode(_sate.PolMode1));
            }
            else
            {
                cmb_sate_pol_mode.Items.Add(GetPolMode(_sate.PolMode1));
                cmb_sate_pol_mode.Items.Add(GetPolMode(_sate.PolMode2));
            }

            // 接收模式
            cmb_sate_recv_mode.Items.Clear();
            cmb_sate_recv_mode.Items.Add("DVB");
            cmb_sate_recv_mode.Items.Add("检波");
            cmb_sate_recv_mode.Items.Add("信标");

            // 经度
            labtxt_sate_longitude.TextBoxText = _sate.Longitude.ToString();

            // Frequency and symbol rate are cleared until a polarization is picked, so values from
            // the previous satellite cannot be sent by mistake.
            labtxt_freq_fre.TextBoxText = "";
            labtxt_symbol_rate.TextBoxText = "";

        }

        /// <summary>
        /// 切换卫星极化是，接收频率和符码率随之改变
        /// </summary>
        private void cmb_sate_pol_mode_DropDownClosed(object sender, EventArgs e)
        {
            if (cmb_sate_names.SelectedItem == null)
                return;

            string sate_name = cmb_sate_names.SelectedItem.ToString();

            CSatelliteInfo.DetailInfo _sate = _sateInfoDic[sate_name];

            // Index -1 (no choice) matches neither case and leaves both text boxes unchanged.
            int _index = cmb_sate_pol_mode.SelectedIndex;
            switch (_index)
            {
                case 0:
                    labtxt_freq_fre.TextBoxText = _sate.Fre1.ToString();
                    labtxt_symbol_rate.TextBoxText = _sate.SR1.ToString();
                    break;
                case 1:
                    labtxt_freq_fre.TextBoxText = _sate.Fre2.ToString();
                    labtxt_symbol_rate.TextBoxText = _sate.SR2.ToString();
                    break;
            }
        }

        /// <summary>
        /// 选择LNB参数
        /// </summary>
        private void cmb_locOsc_DropDownClosed(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
