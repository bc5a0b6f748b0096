/*
 * Drives a WPF page for viewing and stepping device parameters grouped by type. The constructor
 * takes a map from type name to that type's parameter names, each with a ToolTip entry. It fills
 * the type combo box and shows up to seven rows, whose values come from CParams.ParamsDic and
 * reach the screen through bindings to the nested CDatas object. A repeating 100 ms timer redraws
 * the rows for the selected type, so displayed values follow changes in CParams.ParamsDic. A row's
 * plus and minus buttons add or subtract its increment from its displayed value and send a
 * set-value message through the parent window, while the refresh and save buttons send fixed
 * requests.
 */
using AntennaCtrCenter.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace AntennaCtrCenter.Pages
{
    /// <summary>
    /// PageParamsSet.xaml 的交互逻辑
    /// </summary>
    public partial class PageParamsSet : Page
    {
        /// <summary>
        /// Window whose _PortSend carries every outgoing message; it is assigned through
        /// ParentWindow, not the constructor, so it must be set before any button is used.
        /// </summary>
        private MainWindow _ParentWindow;
        /// <summary>
        /// Refresh timer created in TimerInit; cmb_param_types_DropDownClosed disables it while the
        /// rows are rebuilt and enables it again afterwards.
        /// </summary>
        private System.Timers.Timer _Timer = null;
        /// <summary>
        /// Maps a type name to a dictionary of parameter names, each mapping to a dictionary that
        /// must hold a ToolTip entry. Its keys fill the combo box and its inner order gives the row
        /// order.
        /// </summary>
        private Dictionary<string, object> _paramInfoDic = new Dictionary<string, object>();
        /// <summary>
        /// Binding source for the seven value TextBlocks; assigning Param1 to Param7 is how values
        /// reach the screen.
        /// </summary>
        private CDatas Params = new CDatas();

        /// <summary>
        /// Order matters: InitializeComponent creates the named controls that the following calls
        /// use, and TimerInit comes last so no tick runs before the combo box has a selection.
        /// </summary>
        public PageParamsSet(Dictionary<string, object> ParamsInfoDic)
        {
            InitializeComponent();
            _paramInfoDic = ParamsInfoDic;
            Binding();
            PageInit();
            TimerInit();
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

        private void PageInit()
        {
            foreach (KeyValuePair<string, object> kvp in _paramInfoDic)
            {
                cmb_param_types.Items.Add(kvp.Key);
            }
            // With no keys the selection stays null and the ToString call below throws, so the
            // dictionary must hold at least one type.
            cmb_param_types.SelectedIndex = 0;

            // All rows start hidden; ShowParamsNames reveals only as many as the selected type
            // has.
            ParamsCollapsed();
            ShowParamsNames(cmb_param_types.SelectedItem.ToString());
        }

        /// <summary>
        /// Binds txb_param_set_dataold1 to 7 one-to-one to Param1 to Param7 of Params. No Mode is
        /// given, so TextBlock.Text uses its default one-way binding, and the text that SetParams
        /// reads back is whatever CDatas last reported.
        /// </summary>
        private void Binding()
        {
            Binding ParamValue1 = new Binding
            {
                Source = Params,
                Path = new System.Windows.PropertyPath("Param1")
            };
            BindingOperations.SetBinding(txb_param_set_dataold1, TextBlock.TextProperty, ParamValue1);

            Binding ParamValue2 = new Binding
            {
                Source = Params,
                Path = new System.Windows.PropertyPath("Param2")
            };
            BindingOperations.SetBinding(txb_param_set_dataold2, TextBlock.TextProperty, ParamValue2);

            Binding ParamValue3 = new Binding
            {
                Source = Params,
                Path = new System.Windows.PropertyPath("Param3")
            };
            BindingOperations.SetBinding(txb_param_set_dataold3, TextBlock.TextProperty, ParamValue3);

            Binding ParamValue4 = new Binding
            {
                Source = Params,
                Path = new System.Windows.PropertyPath("Param4")
            };
            BindingOperations.SetBinding(txb_param_set_dataold4, TextBlock.TextProperty, ParamValue4);

            Binding ParamValue5 = new Binding
            {
                Source = Params,
                Path = new System.Windows.PropertyPath("Param5")
            };
            BindingOperations.SetBinding(txb_param_set_dataold5, TextBlock.TextProperty, ParamValue5);

            Binding ParamValue6 = new Binding
            {
                Source = Params,
                Path = new System.Windows.PropertyPath("Param6")
            };
            BindingOperations.SetBinding(txb_param_set_dataold6, TextBlock.TextProperty, ParamValue6);

            Binding ParamValue7 = new Binding
            {
                Source = Params,
                Path = new System.Windows.PropertyPath("Param7")
            };
            BindingOperations.SetBinding(txb_param_set_dataold7, TextBlock.TextProperty, ParamValue7);
        }

        /// <summary>
        /// Hides all seven rows and clears their name tooltips, so a type with fewer parameters or
        /// without tooltips shows nothing left over from the previous type. It runs on startup and
        /// on type change, not on timer ticks.
        /// </summary>
        private void ParamsCollapsed()
        {
            grd_param_set_1.Visibility = Visibility.Collapsed;
            grd_param_set_2.Visibility = Visibility.Collapsed;
            grd_param_set_3.Visibility = Visibility.Collapsed;
            grd_param_set_4.Visibility = Visibility.Collapsed;
            grd_param_set_5.Visibility = Visibility.Collapsed;
            grd_param_set_6.Visibility = Visibility.Collapsed;
            grd_param_set_7.Visibility = Visibility.Collapsed;

            txb_param_set_name1.ToolTip = null;
            txb_param_set_name2.ToolTip = null;
            txb_param_set_name3.ToolTip = null;
            txb_param_set_name4.ToolTip = null;
            txb_param_set_name5.ToolTip = null;
            txb_param_set_name6.ToolTip = null;
            txb_param_set_name7.ToolTip = null;
        }

        /// <summary>
        /// Walks the selected type's parameters in the order the dictionary enumerates them and
        /// gives each a row index 0, 1, 2 and so on. For example, a type with three entries fills
        /// rows 1 to 3 and leaves rows 4 to 7 as they were. Names and tooltips come from
        /// _paramInfoDic, while values are looked up separately in SetParamLineProperty.
        /// </summary>
        private void ShowParamsNames(string paramType)
        {
            int LineIndex = 0;
            Dictionary<string, object> ParamDic = (Dictionary<string, object>)_paramInfoDic[paramType];
            foreach (KeyValuePair<string, object> kvp in ParamDic)
            {
                string ParamName = kvp.Key;
                // Each parameter entry must be a dictionary with a non-null ToolTip value,
                // otherwise the cast, the lookup or ToString throws.
                string ToolTip = ((Dictionary<string, object>)kvp.Value)["ToolTip"].ToString();
                SetParamLineProperty(paramType, LineIndex, ParamName, ToolTip);
                LineIndex++;
            }
        }

        /// <summary>
        /// Fills one row: makes it visible, sets the name, and writes
        /// CParams.ParamsDic[ParamType][ParamName]["Value"] into the matching CDatas property as
        /// text with four decimals, so 3.14159 becomes "3.1416". An index above 6 matches no case
        /// and that parameter is not shown. A name absent from CParams.ParamsDic throws
        /// KeyNotFoundException.
        /// </summary>
        private void SetParamLineProperty(string ParamType, int LineIndex, string ParamName, string ToolTip)
        {
            string Name = ParamName;
            string ToolTips = ToolTip;
            
            Dictionary<string, object> TypeParamDic = (Dictionary<string, object>)CParams.ParamsDic[ParamType];
            Dictionary<string, object> ParamDic = (Dictionary<string, object>)TypeParamDic[ParamName];
            double ParamsValue = Convert.ToDouble(ParamDic["Value"]);
            switch (LineIndex)
            {
                case 0:
                    grd_param_set_1.Visibility = Visibility.Visible;
                    txb_param_set_name1.Text = Name;
                    Params.Param1 = ParamsValue.ToString("f4");
                    // The tooltip is set only when non-empty, so an empty one leaves whatever
                    // tooltip the control already has until ParamsCollapsed clears it.
                    if ((ToolTips != "") && (ToolTips != null))
                        txb_param_set_name1.ToolTip = ToolTips;
                    break;
                case 1:
                    grd_param_set_2.Visibility = Visibility.Visible;
                    txb_param_set_name2.Text = Name;
                    Params.Param2 = ParamsValue.ToString("f4");
                    if ((ToolTips != "") && (ToolTips != null))
                        txb_param_set_name2.ToolTip = ToolTips;
                    break;
                case 2:
                    grd_param_set_3.Visibility = Visibility.Visible;
                    txb_param_set_name3.Text = Name;
                    Params.Param3 = ParamsValue.ToString("f4");
                    if ((ToolTips != "") && (ToolTips != null))
                        txb_param_set_name3.ToolTip = ToolTips;
                    break;
                case 3:
                    grd_param_set_4.Visibility = Visibility.Visible;
                    txb_param_set_name4.Text = Name;
                    Params.Param4 = ParamsValue.ToString("f4");
                    if ((ToolTips != "") && (ToolTips != null))
                        txb_param_set_name4.ToolTip = ToolTips;
                    break;
                case 4:
                    grd_param_set_5.Visibility = Visibility.Visible;
                    txb_param_set_name5.Text = Name;
                    Params.Param5 = ParamsValue.ToString("f4");
                    if ((ToolTips != "") && (ToolTips != null))
                        txb_param_set_name5.ToolTip = ToolTips;
                    break;
                case 5:
                    grd_param_set_6.Visibility = Visibility.Visible;
                    txb_param_set_name6.Text = Name;
                    Params.Param6 = ParamsValue.ToString("f4");
                    if ((ToolTips != "") && (ToolTips != null))
                        txb_param_set_name6.ToolTip = ToolTips;
                    break;
                case 6:
                    grd_param_set_7.Visibility = Visibility.Visible;
                    txb_param_set_name7.Text = Name;
                    Params.Param7 = ParamsValue.ToString("f4");
                    if ((ToolTips != "") && (ToolTips != null))
                        txb_param_set_name7.ToolTip = ToolTips;
                    break;
            }
        }

        /// <summary>
        /// Computes and sends a new value for row ButtonIndex (1 to 7). It reads the row's name,
        /// its displayed value and the increment typed by the user, adds for PorM "+" and subtracts
        /// otherwise. Example: shown value "1.2500" with increment "0.1" gives 1.35 for "+" and
        /// 1.15 for "-". The result is not written to Params here; the display changes when a later
        /// redraw reads a new value from CParams.ParamsDic.
        /// </summary>
        private void SetParams(int ButtonIndex, string PorM)
        {
            try
            {
                string ParamType = cmb_param_types.SelectedItem.ToString();
                string Param_Name = "";
                double Param_Old = 0.0;
                double Param_Inc = 0.0;
                double Param_New = 0.0;
                switch (ButtonIndex)
                {
                    case 1:
                        Param_Name = txb_param_set_name1.Text;
                        // The old value is the four-decimal text from the binding, so each step
                        // starts from the rounded displayed value rather than the full stored one.
                        Param_Old = Convert.ToDouble(txb_param_set_dataold1.Text);
                        Param_Inc = Convert.ToDouble(txt_param_set_datainc1.Text);
                        break;
                    case 2:
                        Param_Name = txb_param_set_name2.Text;
                        Param_Old = Convert.ToDouble(txb_param_set_dataold2.Text);
                        Param_Inc = Convert.ToDouble(txt_param_set_datainc2.Text);
                        break;
                    case 3:
                        Param_Name = txb_param_set_name3.Text;
                        Param_Old = Convert.ToDouble(txb_param_set_dataold3.Text);
                        Param_Inc = Convert.ToDouble(txt_param_set_datainc3.Text);
                        break;
                    case 4:
                        Param_Name = txb_param_set_name4.Text;
                        Param_Old = Convert.ToDouble(txb_param_set_dataold4.Text);
                        Param_Inc = Convert.ToDouble(txt_param_set_datainc4.Text);
                        break;
                    case 5:
                        Param_Name = txb_param_set_name5.Text;
                        Param_Old = Convert.ToDouble(txb_param_set_dataold5.Text);
                        Param_Inc = Convert.ToDouble(txt_param_set_datainc5.Text);
                        break;
                    case 6:
                        Param_Name = txb_param_set_name6.Text;
                        Param_Old = Convert.ToDouble(txb_param_set_dataold6.Text);
                        Param_Inc = Convert.ToDouble(txt_param_set_datainc6.Text);
                        break;
                    case 7:
                        Param_Name = txb_param_set_name7.Text;
                        Param_Old = Convert.ToDouble(txb_param_set_dataold7.Text);
                        Param_Inc = Convert.ToDouble(txt_param_set_datainc7.Text);
                        break;
                }
                
                // Builds the key for CParams.ParamsIndexDic from type and name; for example, type
                // "TypeA" and name "Gain" give "TypeA_Gain".
                Param_Name = ParamType + "_" + Param_Name;
                // The stored object must be a boxed ushort exactly, or the unboxing cast throws; a
                // missing key also throws, and both end in the message box below.
                ushort ParamAddr = (ushort)CParams.ParamsIndexDic[Param_Name];

                Param_New = PorM == "+" ? Param_Old + Param_Inc : Param_Old - Param_Inc;
                byte[] Msg = null;
                // BuildMsg fills Msg through the ref parameter with the set-value request for this
                // address and value.
                CMsgs.BuildMsg(CMsgs.ParamsSetMode.SetValue, ParamAddr, Param_New, ref Msg);
                _ParentWindow._PortSend(Msg);
            }
            catch (Exception E)
            {
                // Any failure, including non-numeric increment text or an unset parent window, is
                // shown to the user instead of propagating out of the click handler.
                MessageBox.Show("设置参数发生异常，Exception：" + E.Message);
            }
        }

        /// <summary>
        /// Starts a repeating 100 ms timer; Elapsed runs on a thread-pool thread, which is why
        /// TimeOut moves its work onto the UI dispatcher.
        /// </summary>
        private void TimerInit()
        {
            _Timer = new System.Timers.Timer(100);
            _Timer.Elapsed += new ElapsedEventHandler(TimeOut);
            _Timer.AutoReset = true;
            _Timer.Enabled = true;
        }

        /// <summary>
        /// Redraws the rows for the current selection on each tick, so values changed in
        /// CParams.ParamsDic appear within about 100 ms. Dispatcher.Invoke blocks the timer thread
        /// until the UI thread has run the update. Rows are not collapsed here, so only visibility,
        /// names, values and non-empty tooltips are rewritten. Any exception, such as a null
        /// selection or a missing key, is dropped and the next tick tries again.
        /// </summary>
        public void TimeOut(System.Object source, ElapsedEventArgs e)
        {
            string ParamType = "";
            try
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ParamType = cmb_param_types.SelectedItem.ToString();
                    ShowParamsNames(ParamType);
                });
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// When the type list closes, pauses the timer, hides every row, shows the rows of the
        /// chosen type and restarts the timer. Collapsing first is what removes rows and tooltips
        /// that the new type does not use.
        /// </summary>
        private void cmb_param_types_DropDownClosed(object sender, EventArgs e)
        {
            _Timer.Enabled = false;
            string ParamType = cmb_param_types.SelectedItem.ToString();
            try
            {
                ParamType = cmb_param_types.SelectedItem.ToString();
            }
            catch
            {
                return;
            }

            ParamsCollapsed();
            ShowParamsNames(ParamType);
            _Timer.Enabled = true;
        }

        /// <summary>
        /// Each plus or minus handler passes its fixed row number (1 to 7) and direction to
        /// SetParams.
        /// </summary>
        private void btn_plus_1_Click(object sender, RoutedEventArgs e)
        {
            SetParams(1, "+");
        }

        private void btn_minus_1_Click(object sender, RoutedEventArgs e)
        {
            SetParams(1, "-");
        }

        private void btn_plus_2_Click(object sender, RoutedEventArgs e)
        {
            SetParams(2, "+");
        }

        private void btn_minus_2_Click(object sender, RoutedEventArgs e)
        {
            SetParams(2, "-");
        }

        private void btn_plus_3_Click(object sender, RoutedEventArgs e)
        {
            SetParams(3, "+");
        }

        private void btn_minus_3_Click(object sender, RoutedEventArgs e)
        {
            SetParams(3, "-");
        }

        private void btn_plus_4_Click(object sender, RoutedEventArgs e)
        {
            SetParams(4, "+");
        }

        private void btn_minus_4_Click(object sender, RoutedEventArgs e)
        {
            SetParams(4, "-");
        }

        private void btn_plus_5_Click(object sender, RoutedEventArgs e)
        {
            SetParams(5, "+");
        }

        private void btn_minus_5_Click(object sender, RoutedEventArgs e)
        {
            SetParams(5, "-");
        }

        private void btn_plus_6_Click(object sender, RoutedEventArgs e)
        {
            SetParams(6, "+");
        }

        private void btn_minus_6_Click(object sender, RoutedEventArgs e)
        {
            SetParams(6, "-");
        }

        private void btn_plus_7_Click(object sender, RoutedEventArgs e)
        {
            SetParams(7, "+");
        }

        private void btn_minus_7_Click(object sender, RoutedEventArgs e)
        {
            SetParams(7, "-");
        }
        /// <summary>
        /// Sends the FreshData request with address and value 0. Unlike SetParams there is no
        /// try/catch, so an unset parent window makes the exception leave the click handler.
        /// </summary>
        private void btn_fresh_param_Click(object sender, RoutedEventArgs e)
        {
            byte[] Msg = null;
            CMsgs.BuildMsg(CMsgs.ParamsSetMode.FreshData, 0, 0, ref Msg);
            _ParentWindow._PortSend(Msg);
        }

        /// <summary>
        /// Sends the SaveData request the same way, also with address and value 0 and no exception
        /// handling.
        /// </summary>
        private void btn_save_param_Click(object sender, RoutedEventArgs e)
        {
            byte[] Msg = null;
            CMsgs.BuildMsg(CMsgs.ParamsSetMode.SaveData, 0, 0, ref Msg);
            _ParentWindow._PortSend(Msg);
        }

        /// <summary>
        /// Holds the seven displayed values as strings. Each setter stores its value and raises
        /// PropertyChanged with its own property name so the bound TextBlock updates. The event
        /// fires on every set, even when the value is unchanged, which happens on each timer tick.
        /// </summary>
        public  class CDatas : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields stay null, so the bound text stays empty, until SetParamLineProperty
            /// first fills that row.
            /// </summary>
            private string _param1;
            private string _param2;
            private string _param3;
            private string _param4;
            private string _param5;
            private string _param6;
            private string _param7;

            public event PropertyChangedEventHandler PropertyChanged;

            public string Param1
            {
                get { return _param1; }
                set
                {
                    _param1 = value;
                    // The null check matters because invoking the event with no subscribers would
                    // throw NullReferenceException.
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Param1"));
                    }
                }
            }

            public string Param2
            {
                get { return _param2; }
                set
                {
                    _param2 = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Param2"));
                    }
                }
            }

            public string Param3
            {
                get { return _param3; }
                set
                {
                    _param3 = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Param3"));
                    }
                }
            }

            public string Param4
            {
                get { return _param4; }
                set
                {
                    _param4 = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Param4"));
                    }
                }
            }

            public string Param5
            {
                get { return _param5; }
                set
                {
                    _param5 = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Param5"));
                    }
                }
            }

            public string Param6
            {
                get { return _param6; }
                set
                {
                    _param6 = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Param6"));
                    }
                }
            }

            public string Param7
            {
                get { return _param7; }
                set
                {
                    _param7 = value;
                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs("Param7"));
                    }
                }
            }
        }
    }
}
