/*
 * Debug page that turns checkbox and text-box input into antenna debug messages, sends them
 * through the parent window's _PortSend, and drives capture on the parent through CacheStart and
 * CacheStop. The constructor fills two combo boxes from the dictionaries it is given and binds
 * three counters in Datas to text blocks. To send a debug message, GetObjects builds the axis bit
 * mask, GetParams reads the typed values, the mode is looked up from the selected debug type, and
 * CMsgs.BuildMsg assembles the message. While auto capture is checked, a two-minute timer restarts
 * capture and zeroes the error counters. ParentWindow must be assigned before any handler or the
 * timer runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Timers;
using AntennaCtrCenter.Classes;

namespace AntennaCtrCenter.Pages
{
    public partial class PageSystemDebug : Page
    {
        /// <summary>
        /// The three cache text blocks are bound to this counter model in Binding, so assigning any
        /// of its properties updates the matching text block.
        /// </summary>
        public CDatas Datas = new CDatas();

        #region === 公共属性 ===

        /// <summary>
        /// 父窗体
        /// </summary>
        private MainWindow _ParentWindow;
        /// <summary>
        /// The constructor does not set this. Every handler and TimeOut dereference it, so it must
        /// be assigned before the page is used. Otherwise a NullReferenceException is raised, and
        /// it is shown in a message box only where the handler has a try block.
        /// </summary>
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

        /// <summary>
        /// 是否自动抓取缓存
        /// </summary>
        public bool IsAutoCatche = false;

        #endregion

        #region === 创建页面 ===

        /// <summary>
        /// Maps a message-type name shown in cmb_debug_cmd_types to the ushort code passed to
        /// CMsgs.BuildMsg. The constructor replaces this empty instance with the caller's
        /// dictionary.
        /// </summary>
        private Dictionary<string, ushort> _cmdTypeDic = new Dictionary<string, ushort>();
        /// <summary>
        /// Supplies only the item texts of cmb_debug_types. The mode that is sent is looked up by
        /// that text in CDebugInfo.DebugType instead, so each key here has to exist there as well.
        /// </summary>
        private Dictionary<string, byte> _debugTypeDic = new Dictionary<string, byte>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="CMDTypeDic">报文类型字典</param>
        /// <param name="DebugTypeDic">调试类型字典</param>
        public PageSystemDebug(Dictionary<string, ushort> CMDTypeDic, Dictionary<string, byte> DebugTypeDic)
        {
            // Must run first, because Binding and PageInit touch the named controls it creates.
            InitializeComponent();

            // 数据申明
            _cmdTypeDic = CMDTypeDic;
            _debugTypeDic = DebugTypeDic;

            // 绑定数据
            Binding();

            // 页面装载
            PageInit();

            // 计时器初始化
            TimerInit();
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void Binding()
        {
            #region === 缓存计数器 ===

            // Each binding captures the instance currently held in Datas, so assigning a new
            // CDatas to Datas later leaves the text blocks on the old one. The path strings must
            // equal the names raised in PropertyChanged, or the text shows its first value and
            // never refreshes.
            Binding binding = new Binding();
            binding.Source = Datas;
            binding.Path = new PropertyPath("CacheCount");
            BindingOperations.SetBinding(txb_cache_count, TextBlock.TextProperty, binding); //设定绑定

            binding = new Binding();
            binding.Source = Datas;
            binding.Path = new PropertyPath("CacheErrCount");
            BindingOperations.SetBinding(txb_cache_err_count, TextBlock.TextProperty, binding); //设定绑定

            binding = new Binding();
            binding.Source = Datas;
            binding.Path = new PropertyPath("CheckErrCount");
            BindingOperations.SetBinding(txb_check_err_count, TextBlock.TextProperty, binding); //设定绑定

            #endregion
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        public class CDatas : INotifyPropertyChanged
        {
            /// <summary>
            /// Each setter raises PropertyChanged on every assignment, even when the value is
            /// unchanged, using a name string that must match the path bound in Binding.
            /// </summary>
            private int _cacheCount;
            public event PropertyChangedEventHandler PropertyChanged;
            public int CacheCount
            {
                get
                {
                    return _cacheCount;
                }
                set
                {
                    _cacheCount = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged.Invoke(this, new PropertyChangedEventArgs("CacheCount"));
                    }
                }
            }

            private int _cacheErrCount;
            public int CacheErrCount
            {
                get
                {
                    return _cacheErrCount;
                }
                set
                {
                    _cacheErrCount = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged.Invoke(this, new PropertyChangedEventArgs("CacheErrCount"));
                    }
                }
            }

            private int _checkErrCount;
            public int CheckErrCount
            {
                get
                {
                    return _checkErrCount;
                }
                set
                {
                    _checkErrCount = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged.Invoke(this, new PropertyChangedEventArgs("CheckErrCount"));
                    }
                }
            }
        }

        /// <summary>
        /// 页面装载
        /// </summary>
        private void PageInit()
        {
            #region === 报文类型 ===

            // Items are added in the dictionary's enumeration order. Only the keys are shown, and
            // the handlers map the selected text back to a value.
            foreach (var item in _cmdTypeDic)
            {
                cmb_debug_cmd_types.Items.Add(item.Key);
            }

            #endregion

            #region === 调试类型 ===

            // No initial selection is made for this box, so SelectedItem stays null until the user
            // picks one. Until then, the debug-send handlers throw on SelectedItem.ToString() and
            // report the exception in a message box.
            foreach (var item in _debugTypeDic)
            {
                cmb_debug_types.Items.Add(item.Key);
            }

            #endregion

            // Selects the first message type without sending anything, because sending happens
            // only in the DropDownClosed handler.
            cmb_debug_cmd_types.SelectedIndex = 0;
        }

        /// <summary>
        /// 计时器初始化
        /// </summary>
        private void TimerInit()
        {
            // 1000 * 60 * 2 = 120000 ms.
            _Timer = new System.Timers.Timer(1000 * 60 * 2);  //设置计时间隔为2分钟  
            _Timer.Elapsed += new System.Timers.ElapsedEventHandler(TimeOut);  //设置执行方法  
            _Timer.AutoReset = true;  //设置计算器在一次ELAPSED事件之后，应重置,即设置是计算多次  
            // Created disabled; only chb_catch_auto_Checked enables it, and
            // chb_catch_auto_Unchecked disables it again.
            _Timer.Enabled = false;  //是否执行  
        }

        #endregion

        #region === 计时器 ===

        private System.Timers.Timer _Timer;

        /// <summary>
        /// 计时方法
        /// </summary>
        public void TimeOut(object source, ElapsedEventArgs e)
        {
            #region === 清空缓存数据 ===

            // Runs on a thread-pool thread from System.Timers.Timer, so the capture is stopped and
            // started on the UI thread, where frames are added; this restarts caching every two
            // minutes and both error counters are zeroed, while CacheCount is left as it is.
            _ParentWindow.Dispatcher.Invoke(() =>
            {
                _ParentWindow.CacheStop();
                _ParentWindow.CacheStart();
            });
            // These are set on the timer thread, outside the Invoke block. Because
            // Dispatcher.Invoke waits for the UI thread, they are reset only after the restart has
            // finished.
            Datas.CacheErrCount = 0;
            Datas.CheckErrCount = 0;

            #endregion
        }

        #endregion

        #region === 公共函数 ===

        /// <summary>
        /// 获取待测对象
        /// </summary>
        private byte GetObjects()
        {
            // Builds a 4-bit axis mask (bit 0 az, bit 1 el, bit 2 roll, bit 3 pol), so the result
            // lies in 0..15.
            byte objects = 0;

            byte az = 0;
            byte el = 0;
            byte roll = 0;
            byte pol = 0;

            // IsChecked is bool?, so comparing with true treats an indeterminate (null) box as
            // unchecked.
            if (chb_az.IsChecked == true)
            {
                az = 1;
            }

            if (chb_el.IsChecked == true)
            {
                el = 1;
            }

            if (chb_roll.IsChecked == true)
            {
                roll = 1;
            }

            if (chb_pol.IsChecked == true)
            {
                pol = 1;
            }

            // Example: with az and roll checked, 1 | (0 << 1) | (1 << 2) | (0 << 3) = 5; with all
            // four checked, the result is 15.
            objects = (byte)(az | (el << 1) | (roll << 2) | (pol << 3));

            return objects;
        }

        /// <summary>
        /// 获取输入的参数值
        /// </summary>
        private bool GetParams(ref double param1, ref double param2, ref double param3, ref double param4)
        {
            // Only checked axes are parsed; an unchecked axis keeps the caller's value, which
            // every caller here sets to 0. Any exception, such as empty or non-numeric text,
            // returns false, and values parsed before the failure have already been written to the
            // ref parameters.
            bool res = false;

            try
            {
                if (chb_az.IsChecked == true)
                {
                    param1 = Convert.ToDouble(txt_debug_az.Text);
                }
                if (chb_el.IsChecked == true)
                {
                    param2 = Convert.ToDouble(txt_debug_el.Text);
                }
                if (chb_roll.IsChecked == true)
                {
                    param3 = Convert.ToDouble(txt_debug_roll.Text);
                }
                if (chb_pol.IsChecked == true)
                {
                    param4 = Convert.ToDouble(txt_debug_pol.Text);
                }

                res = true;
            }
            catch
            {
                res = false;
            }

            return res;
        }

        #endregion

        #region === 事件回调 ===

        /// <summary>
        /// 选择报文类型
        /// </summary>
        private void cmb_debug_cmd_types_DropDownClosed(object sender, EventArgs e)
        {
            // Runs each time the list closes, even if the selection did not change, so opening and
            // closing the list again resends the current message type. BuildMsg fills msg through
            // ref before it is sent.
            try
            {
                byte[] msg = null;
                CMsgs.BuildMsg(_cmdTypeDic[cmb_debug_cmd_types.SelectedItem.ToString()], ref msg);
                _ParentWindow._PortSend(msg);
            }
            catch (Exception ex)
            {
                MessageBox.Show("设置报文类型发生异常，Exception：" + ex.Message);
            }
        }

        /// <summary>
        /// 自动抓取缓存clicked
        /// </summary>
        private void chb_catch_auto_Checked(object sender, RoutedEventArgs e)
        {
            // Enables the two-minute restart and starts capture immediately instead of waiting for
            // the first tick. Only CacheErrCount is zeroed here, whereas TimeOut also zeroes
            // CheckErrCount. With no try block, exceptions from CacheStart propagate.
            _Timer.Enabled = true;
            IsAutoCatche = true;
            _ParentWindow.CacheStart();
            Datas.CacheErrCount = 0;
        }

        /// <summary>
        /// 自动抓取缓存unclicked
        /// </summary>
        private void chb_catch_auto_Unchecked(object sender, RoutedEventArgs e)
        {
            // Disables the timer so no further restart is scheduled, then stops capture.
            _Timer.Enabled = false;
            IsAutoCatche = false;
            _ParentWindow.CacheStop();
        }

        /// <summary>
        /// 开启调试
        /// </summary>
        private void btn_debug_start_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Unchecked axes still travel in the message, with bit 0 in objects and value 0.
                byte objects = GetObjects();
                double az = 0, el = 0, roll = 0, pol = 0;
                if (!GetParams(ref az, ref el, ref roll, ref pol))
                {
                    MessageBox.Show("输入调试值有误");
                    return;
                }
                // The selected text is looked up in CDebugInfo.DebugType and cast to
                // CMsgs.DebugMode; if nothing is selected, ToString throws and the catch below
                // handles it.
                CMsgs.DebugMode mode = (CMsgs.DebugMode)CDebugInfo.DebugType[cmb_debug_types.SelectedItem.ToString()];
                byte[] msg = null;
                CMsgs.BuildMsg(mode, objects, az, el, roll, pol, ref msg);
                _ParentWindow._PortSend(msg);
            }
            catch (Exception ex)
            {
                MessageBox.Show("发送调试报文发生异常，Exception：" + ex.Message);
            }
        }

        /// <summary>
        /// 停止调试
        /// </summary>
        private void btn_debug_stop_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                byte[] msg = null;
                // Stopping debug means sending the StandBy work mode, the same message sent by the
                // stand-by button on PageWorkModeSet.
                CMsgs.BuildMsg(CMsgs.WorkMode.StandBy, ref msg);
                _ParentWindow._PortSend(msg);
            }
            catch (Exception ex)
            {
                MessageBox.Show("发送停止调试报文发生异常，Exception：" + ex.Message);
            }
        }

        /// <summary>
        /// 开启缓存
        /// </summary>
        private void btn_cache_start_Click(object sender, RoutedEventArgs e)
        {
            // A manual start that leaves _Timer and IsAutoCatche untouched, so if auto capture is
            // on, the next tick still stops and restarts capture.
            _ParentWindow.CacheStart();
            Datas.CacheErrCount = 0;
        }

        /// <summary>
        /// 停止缓存
        /// </summary>
        private void btn_cache_stop_Click(object sender, RoutedEventArgs e)
        {
            // If auto capture is checked, _Timer keeps running, so its next tick calls CacheStart
            // again.
            _ParentWindow.CacheStop();
        }

        /// <summary>
        /// Elevation jog. It acts only when the parent's _MyData.AntennaStatus equals "位置环" and the
        /// elevation box is checked; otherwise the click does nothing. It sends the typed elevation
        /// plus 1, along with the other checked axes at their typed values. The text box is not
        /// updated, so with "10" typed every click sends 11.
        /// </summary>
        private void btn_el_plus_Click(object sender, RoutedEventArgs e)
        {
            if (_ParentWindow._MyData.AntennaStatus == "位置环")
            {
                if (chb_el.IsChecked == true)
                {
                    try
                    {
                        byte objects = GetObjects();
                        double az = 0, el = 0, roll = 0, pol = 0;
                        if (!GetParams(ref az, ref el, ref roll, ref pol))
                        {
                            MessageBox.Show("输入调试值有误");
                            return;
                        }
                        el++;
                        CMsgs.DebugMode mode = (CMsgs.DebugMode)CDebugInfo.DebugType[cmb_debug_types.SelectedItem.ToString()];
                        byte[] msg = null;
                        CMsgs.BuildMsg(mode, objects, az, el, roll, pol, ref msg);
                        _ParentWindow._PortSend(msg);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Same guards as the elevation plus button but subtracts 1; with "10" typed, every click
        /// sends 9.
        /// </summary>
        private void btn_el_minus_Click(object sender, RoutedEventArgs e)
        {
            if (_ParentWindow._MyData.AntennaStatus == "位置环")
            {
                if (chb_el.IsChecked == true)
                {
                    try
                    {
                        byte objects = GetObjects();
                        double az = 0, el = 0, roll = 0, pol = 0;
                        if (!GetParams(ref az, ref el, ref roll, ref pol))
                        {
                            MessageBox.Show("输入调试值有误");
                            return;
                        }
                        el--;
                        CMsgs.DebugMode mode = (CMsgs.DebugMode)CDebugInfo.DebugType[cmb_debug_types.SelectedItem.ToString()];
                        byte[] msg = null;
                        CMsgs.BuildMsg(mode, objects, az, el, roll, pol, ref msg);
                        _ParentWindow._PortSend(msg);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Azimuth jog by +1, guarded by the same status check and by chb_az.
        /// </summary>
        private void btn_az_plus_Click(object sender, RoutedEventArgs e)
        {
            if (_ParentWindow._MyData.AntennaStatus == "位置环")
            {
                if (chb_az.IsChecked == true)
                {
                    try
                    {
                        byte objects = GetObjects();
                        double az = 0, el = 0, roll = 0, pol = 0;
                        if (!GetParams(ref az, ref el, ref roll, ref pol))
                        {
                            MessageBox.Show("输入调试值有误");
                            return;
                        }
                        az++;
                        CMsgs.DebugMode mode = (CMsgs.DebugMode)CDebugInfo.DebugType[cmb_debug_types.SelectedItem.ToString()];
                        byte[] msg = null;
                        CMsgs.BuildMsg(mode, objects, az, el, roll, pol, ref msg);
                        _ParentWindow._PortSend(msg);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Azimuth jog by -1; like the other jog buttons, it never writes the result back to the
        /// text box.
        /// </summary>
        private void btn_az_minus_Click(object sender, RoutedEventArgs e)
        {
            if (_ParentWindow._MyData.AntennaStatus == "位置环")
            {
                if (chb_az.IsChecked == true)
                {
                    try
                    {
                        byte objects = GetObjects();
                        double az = 0, el = 0, roll = 0, pol = 0;
                        if (!GetParams(ref az, ref el, ref roll, ref pol))
                        {
                            MessageBox.Show("输入调试值有误");
                            return;
                        }
                        az--;
                        CMsgs.DebugMode mode = (CMsgs.DebugMode)CDebugInfo.DebugType[cmb_debug_types.SelectedItem.ToString()];
                        byte[] msg = null;
                        CMsgs.BuildMsg(mode, objects, az, el, roll, pol, ref msg);
                        _ParentWindow._PortSend(msg);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Roll moves in steps of 3 instead of 1: with "5" typed in txt_debug_roll, the message
        /// carries 8.
        /// </summary>
        private void btn_roll_plus_Click(object sender, RoutedEventArgs e)
        {
            if (_ParentWindow._MyData.AntennaStatus == "位置环")
            {
                if (chb_roll.IsChecked == true)
                {
                    try
                    {
                        byte objects = GetObjects();
                        double az = 0, el = 0, roll = 0, pol = 0;
                        if (!GetParams(ref az, ref el, ref roll, ref pol))
                        {
                            MessageBox.Show("输入调试值有误");
                            return;
                        }
                        roll += 3;
                        CMsgs.DebugMode mode = (CMsgs.DebugMode)CDebugInfo.DebugType[cmb_debug_types.SelectedItem.ToString()];
                        byte[] msg = null;
                        CMsgs.BuildMsg(mode, objects, az, el, roll, pol, ref msg);
                        _ParentWindow._PortSend(msg);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Roll step of -3; with "5" typed, the message carries 2.
        /// </summary>
        private void btn_roll_minus_Click(object sender, RoutedEventArgs e)
        {
            if (_ParentWindow._MyData.AntennaStatus == "位置环")
            {
                if (chb_roll.IsChecked == true)
                {
                    try
                    {
                        byte objects = GetObjects();
                        double az = 0, el = 0, roll = 0, pol = 0;
                        if (!GetParams(ref az, ref el, ref roll, ref pol))
                        {
                            MessageBox.Show("输入调试值有误");
                            return;
                        }
                        roll -= 3;
                        CMsgs.DebugMode mode = (CMsgs.DebugMode)CDebugInfo.DebugType[cmb_debug_types.SelectedItem.ToString()];
                        byte[] msg = null;
                        CMsgs.BuildMsg(mode, objects, az, el, roll, pol, ref msg);
                        _ParentWindow._PortSend(msg);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                        return;
                    }
                }
            }
        }

        #endregion
    }
}
