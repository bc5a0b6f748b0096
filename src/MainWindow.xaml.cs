/*
 * Runs the antenna control window. At startup it makes sure the Config files exist, loads port,
 * satellite, debug, parameter and antenna-status settings into shared static tables, builds the
 * function pages and binds the display controls to one CDatas object. Frames come in from the
 * serial DataReceived handler, which rebuilds them byte by byte, or from a UDP worker thread that
 * takes one datagram per frame. Both paths check the header and the type nibble, then hand the
 * frame to AnalysisMsg on the UI thread for decoding. Commands go out through _PortSend, and
 * CacheStart/CacheStop save captured frames as hex text.
 */
using AntennaCtrCenter.Classes;
using AntennaCtrCenter.MyWindows;
using AntennaCtrCenter.Pages;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

using System.IO;
namespace AntennaCtrCenter
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        // 缓存数据
        private static List<byte> arrList = new List<byte>();
        /// <summary>
        /// Only CacheStart sets this and only CacheStop clears it. While it is true, AnalysisMsg
        /// appends each accepted frame to arrList, and the receive paths count rejected frames in
        /// the debug page's CacheErrCount.
        /// </summary>
        private bool _IsCacheStart = false;
        /// <summary>
        /// Starts a capture. It clears leftover bytes and zeroes the page counter before raising
        /// the flag, so the saved file holds only frames decoded after this call. It reads
        /// _PageSystemDebug, so it must not run before PagesInit.
        /// </summary>
        public void CacheStart()
        {
            // arrList is static, so every MainWindow instance shares one capture buffer.
            arrList.Clear();
            _PageSystemDebug.Datas.CacheCount = 0;
            _IsCacheStart = true;
        }
        /// <summary>
        /// Ends a capture and writes every cached byte to a new numbered text file in a per-day
        /// folder. The flag drops first, so AnalysisMsg stops appending while the list is being
        /// written. Every outcome (written, empty or failed) shows a dialog unless the debug page's
        /// IsAutoCatche is set; with it set, the method stays silent.
        /// </summary>
        public void CacheStop()
        {
            _IsCacheStart = false;
            _PageSystemDebug.Datas.CacheCount = 0;
            // Root folder for capture files. Each run of CacheStop writes into a subfolder named
            // after the current date.
            string catcheFile = @"E:\antenna test data\504";
            try
            {
                // The date names the folder and the time goes into the file name. Both use '-'
                // separators, so they contain no characters that Windows forbids in paths.
                string strDate = DateTime.Now.ToString("yyyy-MM-dd");
                string strTime = DateTime.Now.ToString("HH-mm-ss");
                string folderPath = catcheFile + "\\" + strDate;
                // CreateDirectory also builds any missing parent folders, so the first capture on
                // a new machine creates the whole chain.
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
                // 统计存在的文件数
                int count = 0;
                // Works out the next free sequence number in today's folder by reading the numbers
                // already in use.
                DirectoryInfo folder = new DirectoryInfo(folderPath);
                // Expects names shaped like "[NNN]type(time).txt". The part before the first ']'
                // loses its first character and is parsed as an integer. With "[001]..." and
                // "[004]..." present, count ends at 4. A name with no '.' or with a non-numeric
                // bracket throws; the catch below reports that and writes no file.
                foreach (FileInfo file in folder.GetFiles())
                {
                    string fileName = file.Name;
                    string[] temp1 = fileName.Split('.');
                    // Only the text between the first and second '.' is compared with "txt", so
                    // other files in the folder are skipped.
                    if (temp1[1] == "txt")
                    {
                        // For "[012]全数据(10-00-00).txt", temp2 is "[012]" and the Substring below
                        // yields "012", which parses to 12.
                        string temp2 = fileName.Split(']')[0];
                        string temp4 = temp2.Substring(1, temp2.Length - 1);
                        int num = Convert.ToInt32(temp4);
                        if (num > count)
                        {
                            count = num;
                        }
                    }
                }
                // The next number is padded to three digits: count 4 gives "005", and an empty
                // folder (count 0) gives "001". Past 999 the text simply grows to four digits.
                string str = string.Format("{0:D3}", count + 1);

                // The name carries the type of the last decoded message, e.g.
                // "[005]全数据(14-03-27).txt". A second capture in the same second still gets a
                // different number, so names do not collide.
                catcheFile = folderPath + "\\[" + str + "]" + _MyData.RecvMsgType + "(" + strTime + ").txt";
                // /* 存储文件 */
                long count2 = arrList.Count;
                // An empty buffer writes no file. It counts as a failure only in the message
                // shown.
                if (count2 != 0)
                {

                    // Copies the bytes out of the list, so the list can be cleared independently
                    // afterwards.
                    byte[] ByteTemp = arrList.ToArray();
                    // Each byte becomes two hex digits separated by spaces: {0xEB, 0x3A, 0x01}
                    // gives "EB-3A-01", which becomes "EB 3A 01".
                    string strByteTemp = BitConverter.ToString(ByteTemp).Replace('-', ' ');
                    using FileStream FStemp = new FileStream(catcheFile, FileMode.Create);
                    // The text holds only hex digits and spaces, which every common
                    // Encoding.Default produces as the same single bytes.
                    byte[] bt = Encoding.Default.GetBytes(strByteTemp);
                    FStemp.Write(bt, 0, bt.Length);
                    FStemp.Flush();
                    FStemp.Close();
                    // The list is cleared only after a successful write. If writing throws, the
                    // bytes stay until the next CacheStart clears them.
                    arrList.Clear();
                    // IsAutoCatche suppresses every dialog in this method, so automatic captures
                    // run without user interaction.
                    if (!_PageSystemDebug.IsAutoCatche)
                    {
                        MessageBox.Show("存储完成,总字节数：" + count2.ToString() + "\r\n文件名：" + catcheFile);
                    }
                }
                else
                {
                    if (!_PageSystemDebug.IsAutoCatche)
                    {
                        MessageBox.Show("无数据，存储失败");
                    }
                }
            }
            catch (Exception e)
            {
                if (!_PageSystemDebug.IsAutoCatche)
                {
                    MessageBox.Show("存储失败，errMsg：" + e.Message);
                }
            }
        }

        // 软件配置信息
        private PageWorkModeSet _PageWorkModeSet = null;
        private PageSateSet _PageSateSet = null;
        /// <summary>
        /// Built in PagesInit. The cache methods, both receive paths and the function switch all
        /// read its Datas counters or combo box, so none of them may run before PagesInit.
        /// </summary>
        private PageSystemDebug _PageSystemDebug = null;
        private PageParamsSet _PageParamsSet = null;
        private PageHandCtr _PageHandControl = null;
        private PageSoftwareConfig _PageSWConfig = null;
        /// <summary>
        /// Filled by GetPath. Every ReadConfig method and PagesInit read their paths from it, so
        /// GetPath must run first.
        /// </summary>
        private CPath MyPath = null;
        private bool IOSeted = false;
        private bool IsFirstAllData = true;
        /// <summary>
        /// The one data object behind every text block binding in this window; it is also passed to
        /// two pages. The decoders overwrite its properties as frames arrive. These initial strings
        /// and counts are what the bound text blocks show until the first frame of each kind is
        /// decoded.
        /// </summary>
        public CDatas _MyData = new CDatas()
        {
            AntennaStatus = "0",
            AGC = "1",
            RecvBytesCount = 2,
            RecvMsgsCount = 3,
            RecvMsgType = "4",
            AzBP = "5",
            ElBP = "6",
            RollBP = "7",
            AzB = "51",
            ElB = "61",
            RollB = "71",
            PolP = "8",
            Pol = "9",
            PolErr = "10",
            SpeedAz = "11",
            SpeedEl = "12",
            SpeedRoll = "13",
            SpeedPol = "14",
            SpeedAzP = "11x",
            SpeedElP = "12x",
            SpeedRollP = "13x",
            SpeedPolP = "14x",
            SateName = "15",
            SateLongitude = "16",
            SatePolMode = "17",
            SateAzG = "18",
            SateElG = "19",
            DVBFre = "20",
            DVBSr = "21",
            DVBLostErrCount = "22/23",
            DVBXINBIAO = "33",
            DVBRECVMODE = "34",
            MemsStatus = "24",
            MemsLongitude = "25",
            MemsLatitude = "26",
            MemsHeight = "27",
            MemsHead = "28",
            MemsPitch = "29",
            MemsRoll = "30",
            MemsLostCount = "31/32",
            MemsTemp = "haha"
        };
        // 绑定的属性
        public MainWindow()
        {
            // Must come before WinInit, because WinInit sets properties on named controls such as
            // the dials, which exist only after the XAML loads.
            InitializeComponent();
            WinInit();
        }
        //配置文件整理及加载
        private void WinInit()
        {
            // The order matters. Paths come first, then the tables built from the INI files, then
            // the pages that take those tables. The combo box uses _PageSystemDebug, and the
            // bindings use _MyData. The dials are reset last.
            GetPath();
            ReadConfig();
            PagesInit();
            ComboBoxInit_FunChoose();
            Binding();
            // Puts all three dials at zero until the first frame carrying angles is decoded.
            dplate_az.Angle = 0;
            dplate_el.Angle = 0;
            dplate_roll.Angle = 0;
        }
        // 读取配置串口属性值函数
        private void ReadConfig()
        {
            // ReadConfigPort sets _Protocol and the endpoint settings used by the open button and
            // _PortSend. The other four fill the static tables that PagesInit passes to the pages.
            ReadConfigPort();
            ReadConfigSate();
            ReadConfigDebug();
            ReadConfigParamSet();
            ReadConfigAntennaStatus();
        }
        /// <summary>
        /// Reads the first section of the port config to pick a protocol, then reads that
        /// protocol's settings from the section with the same name. For example, Protocol=udp in
        /// the first section means the addresses come from the [udp] section. Values are stored as
        /// strings. Numeric checks happen only when the port is opened, so a bad baud rate or port
        /// number shows up then.
        /// </summary>
        private void ReadConfigPort()
        {
            //获取端口配置文件
            string[] StrTemp = CINIOperation.INIGetAllSectionNames(MyPath.PathIni_PortConfig);
            try
            {
                // Only the first section name returned is used for the Protocol key. An exception
                // while reading is reported by the catch below, and whatever the fields held
                // before is kept.
                _Protocol = CINIOperation.INIGetStringValue(MyPath.PathIni_PortConfig, StrTemp[0], "Protocol", "");
                if (_Protocol == "com")
                {
                    //根据配置文件设置各个属性
                    CSerialPort.PortName = CINIOperation.INIGetStringValue(MyPath.PathIni_PortConfig, _Protocol, "portname", "");
                    // The port name is upper-cased, so "com3" in the file becomes "COM3".
                    CSerialPort.PortName = CSerialPort.PortName.ToUpper();
                    CSerialPort.BaudRate = CINIOperation.INIGetStringValue(MyPath.PathIni_PortConfig, _Protocol, "baudrate", "");
                    CSerialPort.Parity = CINIOperation.INIGetStringValue(MyPath.PathIni_PortConfig, _Protocol, "parity", "");
                    CSerialPort.DataBits = CINIOperation.INIGetStringValue(MyPath.PathIni_PortConfig, _Protocol, "databits", "");
                    CSerialPort.StopBits = CINIOperation.INIGetStringValue(MyPath.PathIni_PortConfig, _Protocol, "stopbits", "");
                }
                else if (_Protocol == "udp")
                {
                    //根据配置文件设置各个属性
                    PortIPConfig.LocalIP = CINIOperation.INIGetStringValue(MyPath.PathIni_PortConfig, _Protocol, "LocalIP", "");
                    PortIPConfig.LocalPort = CINIOperation.INIGetStringValue(MyPath.PathIni_PortConfig, _Protocol, "LocalPort", "");
                    PortIPConfig.RemoteIP = CINIOperation.INIGetStringValue(MyPath.PathIni_PortConfig, _Protocol, "RemoteIP", "");
                    PortIPConfig.RemotePort = CINIOperation.INIGetStringValue(MyPath.PathIni_PortConfig, _Protocol, "RemotePort", "");
                }
                else if (_Protocol == "tcp")
                {
                    //根据配置文件设置各个属性
                    PortIPConfig.LocalIP = CINIOperation.INIGetStringValue(MyPath.PathIni_PortConfig, _Protocol, "LocalIP", "");
                    PortIPConfig.LocalPort = CINIOperation.INIGetStringValue(MyPath.PathIni_PortConfig, _Protocol, "LocalPort", "");
                    PortIPConfig.RemoteIP = CINIOperation.INIGetStringValue(MyPath.PathIni_PortConfig, _Protocol, "RemoteIP", "");
                    PortIPConfig.RemotePort = CINIOperation.INIGetStringValue(MyPath.PathIni_PortConfig, _Protocol, "RemotePort", "");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("读取配置文件失败：" + e.Message);
            }
        }
        /// <summary>
        /// Builds one DetailInfo per section of the satellite config; the section name is the
        /// satellite name. Every numeric key that fails to parse shows a message and falls back to
        /// 0, so one bad value never drops the whole satellite. Later, AnalysisAllData matches
        /// decoded longitudes against this table to name the current satellite.
        /// </summary>
        private void ReadConfigSate()
        {
            //获取端口配置文件
            string[] StrTemp = CINIOperation.INIGetAllSectionNames(MyPath.PathIni_SateConfig);
            // Each section name becomes a key in the static CSatelliteInfo.SatelliteInfo table.
            foreach (string i in StrTemp)
            {
                CSatelliteInfo.DetailInfo ctemp = new CSatelliteInfo.DetailInfo();
                // The check runs against the static table itself. A name already present ends the
                // whole process through Environment.Exit after the message, with no chance to
                // continue.
                if (CSatelliteInfo.SatelliteInfo.ContainsKey(i) == true)
                {
                    MessageBox.Show("读取卫星信息配置文件，发现重名的卫星设置" + "\r\n" + "程序即将退出");
                    Environment.Exit(0);
                }
                else
                {
                    try
                    {
                        ctemp.Longitude = Convert.ToDouble(CINIOperation.INIGetStringValue(MyPath.PathIni_SateConfig, i, "LONGITUDE", ""));

                    }
                    catch
                    {
                        MessageBox.Show("读取卫星[" + i + "]-经度参数时发生异常");
                        ctemp.Longitude = 0;
                    }
                    // The text fields (LMODE, BAND, POL1) are stored as read, with no validation.
                    ctemp.LMode = CINIOperation.INIGetStringValue(MyPath.PathIni_SateConfig, i, "LMODE", "");
                    ctemp.Band = CINIOperation.INIGetStringValue(MyPath.PathIni_SateConfig, i, "BAND", "");
                    ctemp.PolMode1 = CINIOperation.INIGetStringValue(MyPath.PathIni_SateConfig, i, "POL1", "");
                    try
                    {
                        ctemp.Fre1 = Convert.ToDouble(CINIOperation.INIGetStringValue(MyPath.PathIni_SateConfig, i, "FRE1", ""));

                    }
                    catch
                    {
                        MessageBox.Show("读取卫星[" + i + "]-极化方式(" + ctemp.PolMode1 + ")接收频率参数时发生异常");
                        ctemp.Fre1 = 0;
                    }
                    try
                    {
                        ctemp.SR1 = Convert.ToInt32(CINIOperation.INIGetStringValue(MyPath.PathIni_SateConfig, i, "SR1", ""));
                    }
                    catch
                    {
                        MessageBox.Show("读取卫星[" + i + "]-极化方式(" + ctemp.PolMode1 + ")符码率参数时发生异常");
                        ctemp.SR1 = 0;
                    }
                    try
                    {
                        ctemp.SearchRange1 = Convert.ToDouble(CINIOperation.INIGetStringValue(MyPath.PathIni_SateConfig, i, "XINBIAO1", ""));
                    }
                    catch
                    {
                        MessageBox.Show("读取卫星[" + i + "]-极化方式(" + ctemp.PolMode1 + ")搜索范围参数时发生异常");
                        ctemp.SearchRange1 = 0;
                    }
                    ctemp.PolMode2 = CINIOperation.INIGetStringValue(MyPath.PathIni_SateConfig, i, "POL2", "");
                    // A second polarization counts only when POL2 is present and not "NONE". Its
                    // frequency, symbol rate and search range are then parsed, and PolModeCount is
                    // set to 2.
                    if ((ctemp.PolMode2 != "NONE") && (ctemp.PolMode2 != ""))
                    {
                        try
                        {
                            ctemp.Fre2 = Convert.ToDouble(CINIOperation.INIGetStringValue(MyPath.PathIni_SateConfig, i, "FRE2", ""));
                        }
                        catch
                        {
                            MessageBox.Show("读取卫星[" + i + "]-极化方式(" + ctemp.PolMode2 + ")载波频率参数时发生异常");
                            ctemp.Fre2 = 0;
                        }
                        try
                        {
                            ctemp.SR2 = Convert.ToInt32(CINIOperation.INIGetStringValue(MyPath.PathIni_SateConfig, i, "SR2", ""));
                        }
                        catch
                        {
                            MessageBox.Show("读取卫星[" + i + "]-极化方式(" + ctemp.PolMode2 + ")符码率参数时发生异常");
                            ctemp.SR2 = 0;
                        }
                        try
                        {
                            ctemp.SearchRange2 = Convert.ToDouble(CINIOperation.INIGetStringValue(MyPath.PathIni_SateConfig, i, "XINBIAO2", ""));

                        }
                        catch
                        {
                            MessageBox.Show("读取卫星[" + i + "]-极化方式(" + ctemp.PolMode1 + ")信标频率参数时发生异常");
                            ctemp.SearchRange2 = 0;
                        }
                        ctemp.PolModeCount = 2;
                    }
                    else
                    {
                        // A single-polarization satellite gets Fre2 and SR2 forced to 0 and
                        // PolModeCount 1.
                        ctemp.Fre2 = 0;
                        ctemp.SR2 = 0;
                        ctemp.PolModeCount = 1;
                    }
                }
                // The indexer adds the entry; the duplicate check above has already handled an
                // existing key.
                CSatelliteInfo.SatelliteInfo[i] = ctemp;
            }
        }
        /// <summary>
        /// Builds the command-type tables the receive paths depend on. CMDType maps a name to its
        /// code, CMDLength maps that code to the frame length in bytes, and DebugType maps names to
        /// codes for the debug page. Both dictionaries are replaced on each call, so any earlier
        /// contents are discarded.
        /// </summary>
        private void ReadConfigDebug()
        {
            // Each item is split on '='; items in this section carry two comma-separated values
            // after it.
            string[] cmdTypeItems = CINIOperation.INIGetAllItems(MyPath.PathIni_Debug, "CMDType");
            CDebugInfo.CMDType = new Dictionary<string, ushort>();
            CDebugInfo.CMDLength = new Dictionary<Byte, int>();
            for (int i = 0; i < cmdTypeItems.Length; i++)
            {
                // For an item "NAME=0A,40", Key is "NAME", BitType is "0A" and Length is 40. The
                // Split and Convert calls sit outside the try, so an exception from a malformed
                // item leaves this method.
                string Key = (cmdTypeItems[i].Split('=')[0]);
                string BitType = (cmdTypeItems[i].Split('=')[1]).Split(',')[0];
                int Length = Convert.ToInt32(cmdTypeItems[i].Split('=')[1].Split(',')[1]);
                Byte typeValue = 0x00;
                // typeValue starts at 0 and is filled by reference from BitType.
                CConvert.PStrToByte(BitType, 0, ref typeValue);
                try
                {
                    // Add throws on a repeated key. If the name is new but its code repeats, the
                    // CMDType entry is kept while the CMDLength entry fails. The receive paths
                    // compare CMDLength keys against a 4-bit nibble, so only codes 0 to 15 can
                    // ever match a frame.
                    CDebugInfo.CMDType.Add(Key, typeValue);
                    CDebugInfo.CMDLength.Add(typeValue, Length);
                }
                catch (Exception e)
                {
                    MessageBox.Show("读取调试配置文件出现问题！\r\nmsg[" + e.Message + "]", "Option！");
                    continue;
                }
            }
            // Items in this section carry one value after '='. It goes through the same
            // conversion, but no length is read.
            string[] debugTypeItems = CINIOperation.INIGetAllItems(MyPath.PathIni_Debug, "DebugType");
            CDebugInfo.DebugType = new Dictionary<string, byte>();
            for (int i = 0; i < debugTypeItems.Length; i++)
            {
                string Key = (debugTypeItems[i].Split('=')[0]);
                string BitType = debugTypeItems[i].Split('=')[1];
                Byte typeValue = 0x00;
                CConvert.PStrToByte(BitType, 0, ref typeValue);
                try
                {
                    CDebugInfo.DebugType.Add(Key, typeValue);
                }
                catch (Exception e)
                {
                    MessageBox.Show("读取调试配置文件出现问题！\r\nmsg[" + e.Message + "]", "Option！");
                    continue;
                }
            }
        }
        /// <summary>
        /// Groups the parameter config into nested dictionaries. For each section, item name maps
        /// to {Index, ToolTip, Value}. It also builds a flat "section_item" to index map. Index is
        /// the parameter's slot in the all-data frame. AnalysisAllData later replaces each Value
        /// with the decoded number.
        /// </summary>
        private void ReadConfigParamSet()
        {
            string strPath = MyPath.PathIni_ParamsSet;
            string[] sections = CINIOperation.INIGetAllSectionNames(strPath);
            // Provisional Values are numbered from 41 upward across all sections, in reading
            // order. The increment runs before the Add, so the first parameter gets 41, the next
            // 42, and so on.
            int NameIndex = 40;
            foreach (string section in sections)
            {
                // "ToolTip" is not a parameter group. It holds tooltip text keyed by item name,
                // shared by every section.
                if (section != "ToolTip")
                {
                    string[] names = CINIOperation.INIGetAllItemKeys(strPath, section);
                    Dictionary<string, Object> itemDic = new Dictionary<string, Object>();
                    foreach (string item in names)
                    {
                        try
                        {
                            // The item's value must be an integer slot index. Anything else lands
                            // in the catch and the parameter is left out.
                            int index = Convert.ToInt32(CINIOperation.INIGetStringValue(strPath, section, item, ""));
                            // The tooltip is looked up under the same item name, so two sections
                            // with a same-named item share one tooltip.
                            string ToolTip = CINIOperation.INIGetStringValue(strPath, "ToolTip", item, "");
                            Dictionary<string, Object> detail = new Dictionary<string, Object>();
                            detail.Add("Index", index);
                            detail.Add("ToolTip", ToolTip);
                            NameIndex++;
                            detail.Add("Value", NameIndex);
                            itemDic.Add(item, detail);
                            string pkey = section + "_" + item;
                            // The flat key joins section and item with '_': section "S" and item
                            // "K" give "S_K". ParamsIndexDic is static, so a key already present
                            // makes Add throw, which the catch reports as a discarded parameter.
                            CParams.ParamsIndexDic.Add(pkey, index);
                        }
                        catch
                        {
                            MessageBox.Show("读取[" + section + "]下的参数[" + item + "]的索引发生异常，舍弃该参数");
                        }

                    }
                    // ParamsDic is static, and Add throws if a section with this name is already
                    // in it.
                    CParams.ParamsDic.Add(section, itemDic);
                }

            }
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> param in CParams.ParamsDic)
            {
                sb.Append("[" + param.Key + "]" + "\r\n");
                Dictionary<string, Object> details = (Dictionary<string, object>)param.Value;

                foreach (KeyValuePair<string, object> d in details)
                {
                    sb.Append("    " + d.Key + "\r\n");
                    Dictionary<string, Object> temp = (Dictionary<string, object>)d.Value;
                    int Index = (int)temp["Index"];
                    string ToolTip = (string)temp["ToolTip"];
                    double Value = Convert.ToDouble(temp["Value"]);
                    sb.Append("        index = " + Index.ToString() + "\r\n");
                    sb.Append("        ToolTip = " + ToolTip + "\r\n");
                    sb.Append("        Value = " + Value.ToString("f2") + "\r\n");
                }
            }
        }
        /// <summary>
        /// Builds the lookup from status code to display name. In the INI file, each key is the
        /// display name and each value is the code, so the dictionary is the reverse of the file.
        /// AnalysisMsg indexes this table with the low nibble of every frame's second byte. A
        /// nibble with no entry makes that lookup throw. Two names with the same code make Add
        /// throw here.
        /// </summary>
        private void ReadConfigAntennaStatus()
        {
            string strPath = MyPath.PathIni_AntennaStatus;
            //获取端口配置文件
            string[] names = CINIOperation.INIGetAllItemKeys(strPath, "AntennaStatus");
            foreach (string name in names)
            {
                Byte key = 0x00;
                CConvert.PStrToByte(CINIOperation.INIGetStringValue(strPath, "AntennaStatus", name, ""), 0, ref key);
                CAntennaStatus.AntennaStatus.Add(key, name);
            }
        }
        //获取配置文件路径
        private void GetPath()
        {
            // Sets every config path relative to the folder holding the running assembly, then
            // creates any missing folder or file. The readers therefore always find a file, empty
            // at worst.
            MyPath = new CPath();
            System.Reflection.Assembly thisExe;
            thisExe = System.Reflection.Assembly.GetExecutingAssembly();
            string[] strTemp = thisExe.Location.Split('\\');

            // Removing the file name from the assembly path leaves the folder with its trailing
            // backslash: "C:\App\Antenna.exe" gives "C:\App\".
            MyPath.PathBase = thisExe.Location.Replace(strTemp[strTemp.Length - 1], "");
            MyPath.PathIni = MyPath.PathBase + "Config\\";
            MyPath.PathIni_PortConfig = MyPath.PathBase + "Config\\ComConfig.ini";
            MyPath.PathIni_SateConfig = MyPath.PathBase + "Config\\SateConfig.ini";
            MyPath.PathIni_Debug = MyPath.PathBase + "Config\\DebugConfig.ini";
            MyPath.PathIni_ParamsSet = MyPath.PathBase + "Config\\ParamSetConfig.ini";
            MyPath.PathIni_AntennaStatus = MyPath.PathBase + "Config\\AntennaStatus.ini";

            BuildFolder(MyPath.PathIni);
            BuildFile(MyPath.PathIni_PortConfig);
            BuildFile(MyPath.PathIni_SateConfig);
            BuildFile(MyPath.PathIni_Debug);
            BuildFile(MyPath.PathIni_ParamsSet);
            BuildFile(MyPath.PathIni_AntennaStatus);

        }
        /// <summary>
        /// Does nothing when the folder already exists.
        /// </summary>
        private void BuildFolder(string folderPath)
        {
            if (!System.IO.Directory.Exists(folderPath))
            {
                System.IO.Directory.CreateDirectory(folderPath);
            }
        }
        /// <summary>
        /// Creates a missing INI file as an empty file and leaves an existing one untouched.
        /// </summary>
        private void BuildFile(string filePath)
        {
            if (!System.IO.File.Exists(filePath))
            {
                // File.Create returns an open stream; it is disposed so the empty file can be read.
                System.IO.File.Create(filePath).Dispose();
            }
        }

        /* 绑定参数 */
        private void Binding()
        {
            // Each helper gives a binding _MyData as its source and one property name as its path.
            // TextBlock.Text binds one-way by default, so the blocks only show values. Only
            // BindingIO sets TwoWay explicitly.
            BindingStatus();
            BindingDVBRecvData();
            BindingAngleData();
            BindingSpeedData();
            BindingSatelliteData();
            BindingMemsData();
            BindingIO();
        }
        /// <summary>
        /// Binds the four header readouts: antenna status, byte count, frame count and last message
        /// type.
        /// </summary>
        private void BindingStatus()
        {
            System.Windows.Data.Binding bindingAntennaStatus = new System.Windows.Data.Binding();
            bindingAntennaStatus.Source = _MyData;
            bindingAntennaStatus.Path = new System.Windows.PropertyPath("AntennaStatus");
            BindingOperations.SetBinding(txb_antenna_status, TextBlock.TextProperty, bindingAntennaStatus);

            System.Windows.Data.Binding bindingRecvBytesCount = new System.Windows.Data.Binding();
            bindingRecvBytesCount.Source = _MyData;
            bindingRecvBytesCount.Path = new System.Windows.PropertyPath("RecvBytesCount");
            BindingOperations.SetBinding(txb_recv_bytes_count, TextBlock.TextProperty, bindingRecvBytesCount);

            System.Windows.Data.Binding bindingRecvMsgsCount = new System.Windows.Data.Binding();
            bindingRecvMsgsCount.Source = _MyData;
            bindingRecvMsgsCount.Path = new System.Windows.PropertyPath("RecvMsgsCount");
            BindingOperations.SetBinding(txb_recv_msgs_count, TextBlock.TextProperty, bindingRecvMsgsCount);

            System.Windows.Data.Binding bindingRecvMsgType = new System.Windows.Data.Binding();
            bindingRecvMsgType.Source = _MyData;
            bindingRecvMsgType.Path = new System.Windows.PropertyPath("RecvMsgType");
            BindingOperations.SetBinding(txb_recv_msg_type, TextBlock.TextProperty, bindingRecvMsgType);

        }
        /// <summary>
        /// Each axis has a target value and an actual value. The target binding goes to two text
        /// blocks, so both always show the same AzBP, ElBP or RollBP. The decoders set the dial
        /// angles directly, and these blocks show the matching strings.
        /// </summary>
        private void BindingAngleData()
        {
            #region 方位
            //方位目标角
            System.Windows.Data.Binding bindingAzBP = new System.Windows.Data.Binding();
            bindingAzBP.Source = _MyData;
            bindingAzBP.Path = new System.Windows.PropertyPath("AzBP");
            BindingOperations.SetBinding(txb_az_b_perset, TextBlock.TextProperty, bindingAzBP);
            BindingOperations.SetBinding(txb_az_perset, TextBlock.TextProperty, bindingAzBP);
            //方位实际角
            System.Windows.Data.Binding bindingAzB = new System.Windows.Data.Binding();
            bindingAzB.Source = _MyData;
            bindingAzB.Path = new System.Windows.PropertyPath("AzB");
            BindingOperations.SetBinding(txb_az, TextBlock.TextProperty, bindingAzB);
            #endregion

            #region 俯仰
            //俯仰目标角
            System.Windows.Data.Binding bindingElBP = new System.Windows.Data.Binding();
            bindingElBP.Source = _MyData;
            bindingElBP.Path = new System.Windows.PropertyPath("ElBP");
            BindingOperations.SetBinding(txb_el_b_perset, TextBlock.TextProperty, bindingElBP);
            BindingOperations.SetBinding(txb_el_perset, TextBlock.TextProperty, bindingElBP);
            //俯仰实际角
            System.Windows.Data.Binding bindingElB = new System.Windows.Data.Binding();
            bindingElB.Source = _MyData;
            bindingElB.Path = new System.Windows.PropertyPath("ElB");
            BindingOperations.SetBinding(txb_el, TextBlock.TextProperty, bindingElB);
            #endregion

            #region 横滚
            //横滚目标角
            System.Windows.Data.Binding bindingRollBP = new System.Windows.Data.Binding();
            bindingRollBP.Source = _MyData;
            bindingRollBP.Path = new System.Windows.PropertyPath("RollBP");
            BindingOperations.SetBinding(txb_roll_b_perset, TextBlock.TextProperty, bindingRollBP);
            BindingOperations.SetBinding(txb_roll_perset, TextBlock.TextProperty, bindingRollBP);
            //横滚实际角
            System.Windows.Data.Binding bindingRollB = new System.Windows.Data.Binding();
            bindingRollB.Source = _MyData;
            bindingRollB.Path = new System.Windows.PropertyPath("RollB");
            BindingOperations.SetBinding(txb_roll, TextBlock.TextProperty, bindingRollB);
            #endregion

            #region 极化
            //极化目标角
            System.Windows.Data.Binding bindingPolP = new System.Windows.Data.Binding();
            bindingPolP.Source = _MyData;
            bindingPolP.Path = new System.Windows.PropertyPath("PolP");
            BindingOperations.SetBinding(txb_pol_perset, TextBlock.TextProperty, bindingPolP);
            //极化实际角
            System.Windows.Data.Binding bindingPol = new System.Windows.Data.Binding();
            bindingPol.Source = _MyData;
            bindingPol.Path = new System.Windows.PropertyPath("Pol");
            BindingOperations.SetBinding(txb_pol, TextBlock.TextProperty, bindingPol);
            #endregion
        }
        /// <summary>
        /// Each axis has two speed readouts. The plain name and the name ending in "P" are separate
        /// CDatas properties, filled from different byte pairs by the decoders.
        /// </summary>
        private void BindingSpeedData()
        {
            #region 方位
            //方位角速度
            System.Windows.Data.Binding bindingSpeedAz = new System.Windows.Data.Binding();
            bindingSpeedAz.Source = _MyData;
            bindingSpeedAz.Path = new System.Windows.PropertyPath("SpeedAz");
            BindingOperations.SetBinding(txb_speed_az, TextBlock.TextProperty, bindingSpeedAz);

            //俯仰角速度
            System.Windows.Data.Binding bindingSpeedEl = new System.Windows.Data.Binding();
            bindingSpeedEl.Source = _MyData;
            bindingSpeedEl.Path = new System.Windows.PropertyPath("SpeedEl");
            BindingOperations.SetBinding(txb_speed_el, TextBlock.TextProperty, bindingSpeedEl);

            //横滚角速度
            System.Windows.Data.Binding bindingSpeedRoll = new System.Windows.Data.Binding();
            bindingSpeedRoll.Source = _MyData;
            bindingSpeedRoll.Path = new System.Windows.PropertyPath("SpeedRoll");
            BindingOperations.SetBinding(txb_speed_roll, TextBlock.TextProperty, bindingSpeedRoll);

            //极化角速度
            System.Windows.Data.Binding bindingSpeedPol = new System.Windows.Data.Binding();
            bindingSpeedPol.Source = _MyData;
            bindingSpeedPol.Path = new System.Windows.PropertyPath("SpeedPol");
            BindingOperations.SetBinding(txb_speed_pol, TextBlock.TextProperty, bindingSpeedPol);

            //方位角速度-PMD
            System.Windows.Data.Binding bindingSpeedAzP = new System.Windows.Data.Binding();
            bindingSpeedAzP.Source = _MyData;
            bindingSpeedAzP.Path = new System.Windows.PropertyPath("SpeedAzP");
            BindingOperations.SetBinding(txb_speed_az_p, TextBlock.TextProperty, bindingSpeedAzP);

            //俯仰角速度-PMD
            System.Windows.Data.Binding bindingSpeedElP = new System.Windows.Data.Binding();
            bindingSpeedElP.Source = _MyData;
            bindingSpeedElP.Path = new System.Windows.PropertyPath("SpeedElP");
            BindingOperations.SetBinding(txb_speed_el_p, TextBlock.TextProperty, bindingSpeedElP);

            //横滚角速度-PMD
            System.Windows.Data.Binding bindingSpeedRollP = new System.Windows.Data.Binding();
            bindingSpeedRollP.Source = _MyData;
            bindingSpeedRollP.Path = new System.Windows.PropertyPath("SpeedRollP");
            BindingOperations.SetBinding(txb_speed_roll_p, TextBlock.TextProperty, bindingSpeedRollP);

            //极化角速度-PMD
            System.Windows.Data.Binding bindingSpeedPolP = new System.Windows.Data.Binding();
            bindingSpeedPolP.Source = _MyData;
            bindingSpeedPolP.Path = new System.Windows.PropertyPath("SpeedPolP");
            BindingOperations.SetBinding(txb_speed_pol_p, TextBlock.TextProperty, bindingSpeedPolP);
            #endregion
        }
        /// <summary>
        /// SateAzG and SateElG go to the "g_perset" text blocks, separate from the az/el target
        /// blocks bound in BindingAngleData.
        /// </summary>
        private void BindingSatelliteData()
        {
            //星名
            System.Windows.Data.Binding bindingSateName = new System.Windows.Data.Binding();
            bindingSateName.Source = _MyData;
            bindingSateName.Path = new System.Windows.PropertyPath("SateName");
            BindingOperations.SetBinding(txb_sate_name, TextBlock.TextProperty, bindingSateName);

            //星经度
            System.Windows.Data.Binding bindingSateLongitude = new System.Windows.Data.Binding();
            bindingSateLongitude.Source = _MyData;
            bindingSateLongitude.Path = new System.Windows.PropertyPath("SateLongitude");
            BindingOperations.SetBinding(txb_sate_longitude, TextBlock.TextProperty, bindingSateLongitude);

            //极化方式
            System.Windows.Data.Binding bindingSatePolMode = new System.Windows.Data.Binding();
            bindingSatePolMode.Source = _MyData;
            bindingSatePolMode.Path = new System.Windows.PropertyPath("SatePolMode");
            BindingOperations.SetBinding(txb_sate_pol_mode, TextBlock.TextProperty, bindingSatePolMode);

            //方位目标角
            System.Windows.Data.Binding bindingSateAzG = new System.Windows.Data.Binding();
            bindingSateAzG.Source = _MyData;
            bindingSateAzG.Path = new System.Windows.PropertyPath("SateAzG");
            BindingOperations.SetBinding(txb_az_g_perset, TextBlock.TextProperty, bindingSateAzG);

            //俯仰目标角
            System.Windows.Data.Binding bindingSateElG = new System.Windows.Data.Binding();
            bindingSateElG.Source = _MyData;
            bindingSateElG.Path = new System.Windows.PropertyPath("SateElG");
            BindingOperations.SetBinding(txb_el_g_perset, TextBlock.TextProperty, bindingSateElG);

        }
        /// <summary>
        /// Binds the receiver readouts. DVBLostErrCount is already a "lost/err" string built by the
        /// decoders, so the block shows it as is.
        /// </summary>
        private void BindingDVBRecvData()
        {
            //自动增益
            System.Windows.Data.Binding bindingAGC = new System.Windows.Data.Binding();
            bindingAGC.Source = _MyData;
            bindingAGC.Path = new System.Windows.PropertyPath("AGC");
            BindingOperations.SetBinding(txb_agc, TextBlock.TextProperty, bindingAGC);

            //频率
            System.Windows.Data.Binding bindingDVBFre = new System.Windows.Data.Binding();
            bindingDVBFre.Source = _MyData;
            bindingDVBFre.Path = new System.Windows.PropertyPath("DVBFre");
            BindingOperations.SetBinding(txb_dvb_fre, TextBlock.TextProperty, bindingDVBFre);

            //符码率
            System.Windows.Data.Binding bindingDVBSr = new System.Windows.Data.Binding();
            bindingDVBSr.Source = _MyData;
            bindingDVBSr.Path = new System.Windows.PropertyPath("DVBSr");
            BindingOperations.SetBinding(txb_dvb_symbol_rate, TextBlock.TextProperty, bindingDVBSr);

            //信标频率
            System.Windows.Data.Binding bindingDVBXINBIAO = new System.Windows.Data.Binding();
            bindingDVBXINBIAO.Source = _MyData;
            bindingDVBXINBIAO.Path = new System.Windows.PropertyPath("DVBXINBIAO");
            BindingOperations.SetBinding(txb_dvb_xinbiao, TextBlock.TextProperty, bindingDVBXINBIAO);

            //dvb模式 or 信标
            System.Windows.Data.Binding bindingDVBRECVMODE = new System.Windows.Data.Binding();
            bindingDVBRECVMODE.Source = _MyData;
            bindingDVBRECVMODE.Path = new System.Windows.PropertyPath("DVBRECVMODE");
            BindingOperations.SetBinding(txb_dvb_recv_mode, TextBlock.TextProperty, bindingDVBRECVMODE);

            //失锁/错包
            System.Windows.Data.Binding bindingDVBLostErrCount = new System.Windows.Data.Binding();
            bindingDVBLostErrCount.Source = _MyData;
            bindingDVBLostErrCount.Path = new System.Windows.PropertyPath("DVBLostErrCount");
            BindingOperations.SetBinding(txb_dvb_lost_err_count, TextBlock.TextProperty, bindingDVBLostErrCount);
        }
        /// <summary>
        /// Binds the inertial readouts filled by AnalysisAllData, the single-axis decoders and
        /// AnalysisTrack2.
        /// </summary>
        private void BindingMemsData()
        {
            System.Windows.Data.Binding bindingMemsStatus = new System.Windows.Data.Binding();
            bindingMemsStatus.Source = _MyData;
            bindingMemsStatus.Path = new System.Windows.PropertyPath("MemsStatus");
            BindingOperations.SetBinding(txb_mems_status, TextBlock.TextProperty, bindingMemsStatus);

            System.Windows.Data.Binding bindingMemsLongitude = new System.Windows.Data.Binding();
            bindingMemsLongitude.Source = _MyData;
            bindingMemsLongitude.Path = new System.Windows.PropertyPath("MemsLongitude");
            BindingOperations.SetBinding(txb_mems_longitude, TextBlock.TextProperty, bindingMemsLongitude);

            System.Windows.Data.Binding bindingMemsLatitude = new System.Windows.Data.Binding();
            bindingMemsLatitude.Source = _MyData;
            bindingMemsLatitude.Path = new System.Windows.PropertyPath("MemsLatitude");
            BindingOperations.SetBinding(txb_mems_latitude, TextBlock.TextProperty, bindingMemsLatitude);

            System.Windows.Data.Binding bindingMemsHeight = new System.Windows.Data.Binding();
            bindingMemsHeight.Source = _MyData;
            bindingMemsHeight.Path = new System.Windows.PropertyPath("MemsHeight");
            BindingOperations.SetBinding(txb_mems_height, TextBlock.TextProperty, bindingMemsHeight);

            System.Windows.Data.Binding bindingMemsHead = new System.Windows.Data.Binding();
            bindingMemsHead.Source = _MyData;
            bindingMemsHead.Path = new System.Windows.PropertyPath("MemsHead");
            BindingOperations.SetBinding(txb_mems_head, TextBlock.TextProperty, bindingMemsHead);

            System.Windows.Data.Binding bindingMemsPitch = new System.Windows.Data.Binding();
            bindingMemsPitch.Source = _MyData;
            bindingMemsPitch.Path = new System.Windows.PropertyPath("MemsPitch");
            BindingOperations.SetBinding(txb_mems_pitch, TextBlock.TextProperty, bindingMemsPitch);

            System.Windows.Data.Binding bindingMemsRoll = new System.Windows.Data.Binding();
            bindingMemsRoll.Source = _MyData;
            bindingMemsRoll.Path = new System.Windows.PropertyPath("MemsRoll");
            BindingOperations.SetBinding(txb_mems_roll, TextBlock.TextProperty, bindingMemsRoll);

            System.Windows.Data.Binding bindingMemsLostCount = new System.Windows.Data.Binding();
            bindingMemsLostCount.Source = _MyData;
            bindingMemsLostCount.Path = new System.Windows.PropertyPath("MemsLostCount");
            BindingOperations.SetBinding(txb_mems_lost_count, TextBlock.TextProperty, bindingMemsLostCount);
        }
        /// <summary>
        /// The only two-way binding. Checking the box writes _MyData.CircleIO. Any change of
        /// IsChecked, by a click or through the binding, raises chb_circle_io_Checked or Unchecked,
        /// and both send the switch word through SetIOData.
        /// </summary>
        private void BindingIO()
        {
            //开关机
            System.Windows.Data.Binding bindingCircleIO = new System.Windows.Data.Binding();
            bindingCircleIO.Source = _MyData;
            bindingCircleIO.Path = new System.Windows.PropertyPath("CircleIO");
            bindingCircleIO.Mode = System.Windows.Data.BindingMode.TwoWay;
            BindingOperations.SetBinding(chb_circle_io, CheckBox.IsCheckedProperty, bindingCircleIO);
        }

        //初始化功能区页面
        private void ComboBoxInit_FunChoose()
        {
            // The item order has to match the indices in cmb_fun_choose_DropDownClosed: 0 debug, 1
            // parameters, 2 manual control, 3 satellites, 4 software config, 5 the work-mode page.
            cmb_fun_choose.Items.Add("系统调试");
            cmb_fun_choose.Items.Add("参数设置");
            cmb_fun_choose.Items.Add("手动控制");
            cmb_fun_choose.Items.Add("卫星设置");
            cmb_fun_choose.Items.Add("系统配置");
            cmb_fun_choose.Items.Add("天线信息");
            cmb_fun_choose.SelectedIndex = 0;
            // The first page is shown directly. DropDownClosed is not raised here, so no command
            // is sent at startup.
            myContent.Content = new Frame() { Content = _PageSystemDebug };
        }
        /// <summary>
        /// Each page gets the data it edits and a ParentWindow back-reference. The satellite, debug
        /// and parameter pages get the static tables filled by ReadConfig, so this must run after
        /// ReadConfig.
        /// </summary>
        private void PagesInit()
        {
            //协议设置页面初始化
            _PageWorkModeSet = new PageWorkModeSet(_MyData);
            _PageWorkModeSet.ParentWindow = this;

            //卫星设置页面初始化
            _PageSateSet = new PageSateSet(CSatelliteInfo.SatelliteInfo);
            _PageSateSet.ParentWindow = this;

            //调试页面初始化
            _PageSystemDebug = new PageSystemDebug(CDebugInfo.CMDType, CDebugInfo.DebugType);
            _PageSystemDebug.ParentWindow = this;

            //参数设置页面初始化
            _PageParamsSet = new PageParamsSet(CParams.ParamsDic);
            _PageParamsSet.ParentWindow = this;

            //手动控制页面初始化
            _PageHandControl = new PageHandCtr();
            _PageHandControl.ParentWindow = this;

            //软件配置页面初始化
            _PageSWConfig = new PageSoftwareConfig(MyPath.PathIni, _MyData);
            _PageSWConfig.ParentWindow = this;
        }

        /// <summary>
        /// Set only by the open/close button after a successful open or close. _PortSend refuses to
        /// send while it is false.
        /// </summary>
        private bool _IsPortOpened = false;
        /// <summary>
        /// True while the serial handler is draining bytes. The open button waits for it to drop
        /// before opening a port.
        /// </summary>
        private bool _IsPortDataReceivedOprating = false;
        #region 串口操作函数
        //串口操作
        private SerialPort _MyPort = null;
        /// <summary>
        /// Builds a new SerialPort from the string settings ReadConfigPort stored and opens it. The
        /// receive handler is attached only after Open succeeds. A non-numeric baud rate or
        /// data-bit count throws inside the try and returns false.
        /// </summary>
        private bool PortOpen(ref SerialPort SerPort)
        {
            try
            {
                SerPort = new SerialPort();
                //获取串口名称
                SerPort.PortName = CSerialPort.PortName;
                //获取串口波特率
                SerPort.BaudRate = Convert.ToInt32(CSerialPort.BaudRate);
                //获取串口校验方式
                SerPort.Parity = _GetSelectedParity(CSerialPort.Parity);
                //获取串口数据位
                SerPort.DataBits = Convert.ToInt32(CSerialPort.DataBits);
                //获取串口停止位
                SerPort.StopBits = _GetSelectedStopBits(CSerialPort.StopBits);
                //打开串口
                SerPort.Open();

            }
            catch (Exception e)
            {
                MessageBox.Show("配置串口发生异常" + "\r\n" + "异常信息：" + e.Message);
                // On failure the ref still points at the unopened SerialPort instance and no
                // handler is attached.
                return false;
            }
            //关联串口数据接收函数
            SerPort.DataReceived += SerPort_DataReceived;
            return true;//串口配置成功

        }

        /// <summary>
        /// Detaches the handler, closes the port and clears the caller's field. A null port makes
        /// the first statement throw, which reports a failed close.
        /// </summary>
        private bool PortClose(ref SerialPort SerPort)
        {
            try
            {
                // Detaching before Close stops further DataReceived calls into this window.
                SerPort.DataReceived -= SerPort_DataReceived;
                SerPort.Close();
                SerPort = null;
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("关闭串口发生异常" + "\r\n" + "异常信息：" + e.Message);
                return false;
            }

        }


        #region UDP接收部分
        /// <summary>
        /// Static, so every window instance shares the one receive thread. UdpOpen replaces it and
        /// UdpClose aborts it.
        /// </summary>
        static private Thread thrRecv;
        /// <summary>
        /// Loop for the UDP worker thread. Each datagram counts as one whole frame; nothing is
        /// carried over from one datagram to the next. The loop never exits by itself and stops
        /// only when UdpClose aborts the thread.
        /// </summary>
        private void ReceiveMessage(object obj)
        {
            // Receive overwrites this endpoint with the actual sender of each datagram, so the
            // configured remote address does not filter anything.
            IPEndPoint remote = new IPEndPoint(IPAddress.Parse(PortIPConfig.RemoteIP), Convert.ToInt32(PortIPConfig.RemotePort));//端口远端IP端口设置

            while (true)
            {
                try
                {
                    // Blocks until a datagram arrives on the UdpClient that UdpOpen bound to the
                    // local endpoint.
                    byte[] recvBytes = _MyUDPPort.Receive(ref remote);
                    // This runs on the worker thread, so the byte counter is updated off the UI
                    // thread.
                    _MyData.RecvBytesCount += recvBytes.Length;
                    // The first byte must be 0xEB. Other datagrams only set the type text and are
                    // dropped.
                    if (recvBytes[0] == 0xEB)
                    {
                        // The shared frame-buffer field is pointed at this datagram's array, so
                        // AnalysisMsg below decodes this exact datagram.
                        SerialPortRecvBuff = recvBytes;
                    }
                    else
                    {
                        _MyData.RecvMsgType = "Head Err!";
                        continue;
                    }

                    // The type is the high nibble of the second byte: 0x3A gives 3, which selects
                    // the all-data decoder in AnalysisMsg.
                    Byte cmdType = (Byte)((recvBytes[1] & 0xF0) >> 4);

                    if (!CDebugInfo.CMDLength.ContainsKey(cmdType))
                    {
                        _MyData.RecvMsgType = "Type Err!";
                        if (_IsCacheStart)
                        {
                            _PageSystemDebug.Datas.CacheErrCount++;
                        }
                        continue;
                    }
                    else
                    {
                        // The expected frame length comes from the debug config's entry for this
                        // type.
                        RecvBuffLength = CDebugInfo.CMDLength[cmdType];
                    }

                    // A datagram shorter than the configured length is dropped without a message.
                    // A longer one is decoded with the configured length, so its extra bytes are
                    // neither checksummed nor cached.
                    if (recvBytes.Length >= (RecvBuffLength))
                    {
                        // Invoke waits for the decode to finish on the UI thread before this loop
                        // takes the next datagram.
                        Dispatcher.Invoke(() => AnalysisMsg(SerialPortRecvBuff, RecvBuffLength));
                    }
                }
                catch (Exception e)
                {
                    // This compares against the localized text of the thread-abort message, so
                    // only the abort raised by UdpClose is ignored. Any other receive error shows
                    // a message, and the loop goes on with the next datagram.
                    if (e.Message != "正在中止线程。")
                    {
                        MessageBox.Show("接收异常：" + e.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Re-reads the port config first, so edits to the INI file since startup take effect,
        /// including a changed Protocol value. It binds a UdpClient to the local address and port,
        /// then starts the receive thread. A bad address or a port already in use lands in the
        /// catch and returns false.
        /// </summary>
        private bool UdpOpen(ref UdpClient UdpPort)
        {

            try
            {
                ReadConfigPort();
                // 创建udp客户端对象，并绑定指定的接收端口
                IPEndPoint local = new IPEndPoint(IPAddress.Parse(PortIPConfig.LocalIP), Convert.ToInt32(PortIPConfig.LocalPort));//“本机IP和端口号”
                // The new client goes into the caller's field, which ReceiveMessage and _PortSend
                // both read through _MyUDPPort.
                UdpPort = new UdpClient(local);

                //开启一个线程，实时接收发送端的数据
                thrRecv = new Thread(ReceiveMessage);
                thrRecv.Start();
            }
            catch (Exception e)
            {
                MessageBox.Show("打开端口发生异常" + "\r\n" + "异常信息：" + e.Message);
                return false;

            }
            return true;

        }

        /// <summary>
        /// Aborts the receive thread and waits only while its state reads Running, then closes and
        /// clears the client. If thrRecv was never started, it is null and the catch reports a
        /// failed close.
        /// </summary>
        private bool UdpClose(ref UdpClient UdpPort)
        {
            try
            {
                thrRecv.Abort();
                while (thrRecv.ThreadState == System.Threading.ThreadState.Running) {; }
                UdpPort.Close();//关闭端口
                UdpPort = null;
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("关闭端口发生异常" + "\r\n" + "异常信息：" + e.Message);
                return false;
            }

        }

        /// <summary>
        /// Maps the config digit to Parity: "0" None, "1" Even, "2" Odd, "3" Space, "4" Mark. Any
        /// other text falls back to None.
        /// </summary>
        private Parity _GetSelectedParity(string _Parity)
        {
            Parity parit = Parity.None;
            switch (_Parity)
            {
                case "0":
                    parit = Parity.None;
                    break;
                case "1":
                    parit = Parity.Even;
                    break;
                case "2":
                    parit = Parity.Odd;
                    break;
                case "3":
                    parit = Parity.Space;
                    break;
                case "4":
                    parit = Parity.Mark;
                    break;
                default:
                    parit = Parity.None;
                    break;
            }
            return parit;
        }

        /// <summary>
        /// Maps "1", "2" and "1.5" to StopBits; anything else, including "0", falls back to One.
        /// </summary>
        private StopBits _GetSelectedStopBits(string _StopBits)
        {
            StopBits stopBit = StopBits.One;
            switch (_StopBits)
            {
                case "1":
                    stopBit = StopBits.One;
                    break;
                case "2":
                    stopBit = StopBits.Two;
                    break;
                case "1.5":
                    stopBit = StopBits.OnePointFive;
                    break;
                default:
                    stopBit = StopBits.One;
                    break;
            }
            return stopBit;
        }

        #endregion

        /// <summary>
        /// Number of bytes stored so far for the frame being assembled. It also serves as the write
        /// position, one past the last stored byte. The open/close button resets it, and so does
        /// every completed or rejected frame.
        /// </summary>
        private int SerialPortRecvCount = 0;
        /// <summary>
        /// Shared frame buffer. The serial handler writes into it by position, and the UDP path
        /// points it at each received datagram.
        /// </summary>
        private Byte[] SerialPortRecvBuff = new byte[400];
        /// <summary>
        /// Expected length of the current frame. The second byte of a serial frame sets it, and so
        /// does each UDP datagram.
        /// </summary>
        private int RecvBuffLength = 0;
        /// <summary>
        /// Runs on the serial port's event thread and rebuilds frames one byte at a time. Byte 1
        /// must be 0xEB. The high nibble of byte 2 selects the frame length from CMDLength. Bytes
        /// are then collected until the count reaches that length, and the frame is decoded. With a
        /// length of 20, bytes 3 to 19 are only stored, and the 20th byte triggers
        /// AnalysisMsg(buffer, 20). A rejected byte resets the count, so the next byte is checked
        /// as a header again.
        /// </summary>
        private void SerPort_DataReceived(object sender, SerialDataReceivedEventArgs arg)
        {
            try
            {
                try
                {
                    _IsPortDataReceivedOprating = true;
                    // Drains every byte the driver holds in this call, so several frames can
                    // finish in one event.
                    while (_MyPort.BytesToRead > 0)
                    {
                        Byte receivebyte = (byte)(_MyPort.ReadByte());
                        _MyData.RecvBytesCount++;
                        SerialPortRecvCount++;
                        SerialPortRecvBuff[SerialPortRecvCount - 1] = receivebyte;
                        // The first byte of a frame must be 0xEB. Any other byte resets the count;
                        // only with caching active is it also counted as an error.
                        if (SerialPortRecvCount == 1)
                        {
                            if (receivebyte != 0xEB)
                            {
                                SerialPortRecvCount = 0;
                                _MyData.RecvMsgType = "Head Err!";
                                if (_IsCacheStart)
                                {
                                    _PageSystemDebug.Datas.CacheErrCount++;
                                }
                            }
                        }
                        else if (SerialPortRecvCount == 2)
                        {
                            // Same nibble rule as the UDP path: a second byte of 0x5C gives type
                            // 5, the elevation frame.
                            Byte cmdType = (Byte)((receivebyte & 0xF0) >> 4);
                            if (!CDebugInfo.CMDLength.ContainsKey(cmdType))
                            {
                                SerialPortRecvCount = 0;
                                _MyData.RecvMsgType = "Type Err!";
                                if (_IsCacheStart)
                                {
                                    _PageSystemDebug.Datas.CacheErrCount++;
                                }
                            }
                            else
                            {
                                // The length is taken as soon as the type is known and used for
                                // every following byte of this frame.
                                RecvBuffLength = CDebugInfo.CMDLength[cmdType];
                            }
                            // A second byte of exactly 0x83 restarts the search even though type 8
                            // may be configured. Other type-8 bytes, such as 0x80, go on normally.
                            if (receivebyte == 0x83)
                            {
                                SerialPortRecvCount = 0;
                                _MyData.RecvMsgType = "Type Err!";
                            }
                        }
                        else if (SerialPortRecvCount >= (RecvBuffLength))
                        {
                            // Decoding sets window controls, so it runs on the UI thread.
                            Dispatcher.Invoke(() => AnalysisMsg(SerialPortRecvBuff, SerialPortRecvCount));
                            // Invoke is synchronous, so the count resets only after the UI thread
                            // has finished decoding. The next frame's bytes cannot overwrite a
                            // buffer that is still being read.
                            SerialPortRecvCount = 0;
                        }

                    }
                }
                catch (Exception)
                {
                    // Any exception, including one raised by AnalysisMsg through Invoke, ends the
                    // drain for this event and only sets this type text. The partial frame count
                    // is kept.
                    _MyData.RecvMsgType = "Recv Exception!";
                }
            }
            finally
            {
                // Cleared in finally, so the open button never waits forever after an exception.
                _IsPortDataReceivedOprating = false;
            }
        }
        /// <summary>
        /// Holds "com", "udp" or "tcp" as read by ReadConfigPort. The open button and _PortSend
        /// compare it as exact lower-case text.
        /// </summary>
        private string _Protocol = null;
        private UdpClient _MyUDPPort = null;
        private TcpClient _MyTCPPort = null;
        /// <summary>
        /// Simple busy flag. While it is set, another call to _PortSend sends nothing.
        /// </summary>
        private bool IsSendLocked = false;
        /// <summary>
        /// Sends a whole command over the configured protocol. It returns false only when sending
        /// throws. It returns true in every other case, including when the port is closed (after a
        /// message), when a send is already in progress, and when the protocol is "tcp", where no
        /// branch sends anything. SendMsg relies on this return value.
        /// </summary>
        public bool _PortSend(byte[] CommandByte)
        { //发送处理函数,发送字符串

            /* UDP协议 */
            IPEndPoint point = null;
            // For any protocol other than "com", the remote endpoint is rebuilt from PortIPConfig
            // on every call.
            if (_Protocol != "com")
            {
                point = new IPEndPoint(IPAddress.Parse(PortIPConfig.RemoteIP), Convert.ToInt32(PortIPConfig.RemotePort));//端口远端IP端口设置
            }
            try
            {
                if (_IsPortOpened)
                {
                    // A call made while another send holds the flag skips sending entirely and
                    // still reaches the final return true.
                    if (!IsSendLocked)
                    {
                        IsSendLocked = true;
                        /* 串口发送protocol 类型 com */
                        if (_Protocol == "com")
                        {
                            // Serial commands go out one byte per Write call, followed by a fixed
                            // busy-wait loop of 10000 iterations before the flag is released.
                            for (int i = 0; i < CommandByte.Length; i++)
                            {
                                _MyPort.Write(new byte[] { CommandByte[i] }, 0, 1);
                            }
                            //延时
                            int i2 = 0;
                            while (i2 < 10000) { i2++; }
                        }
                        /* UDP 发送protocol 类型 udp */
                        else if (_Protocol == "udp")
                        {
                            // UDP sends the whole command as one datagram to the configured remote
                            // endpoint.
                            _MyUDPPort.Send(CommandByte, CommandByte.Length, point);
                        }
                        IsSendLocked = false;
                    }
                }
                else
                {
                    MessageBox.Show("发送数据发生异常，端口未打开");
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("发送数据发生异常，Exception：" + e.Message);
                // The flag is released here too, so a failed send does not block every later send.
                IsSendLocked = false;
                return false;
            }

            return true;
        }



        /* 发送单个字节 */
        private bool _PortSend(byte CommandByte)
        {
            // Writes one byte to the serial port only, with no check of _IsPortOpened or
            // _Protocol. A null port or a closed port throws, and the method returns false.
            try
            {
                _MyPort.Write(new byte[] { CommandByte }, 0, 1);
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion
        #region 发送数据函数
        /* 发送函数（成功在公共发送函数发送 */
        private void SendMsg(bool CmdBuildResult, string CmdType, Byte[] Cmd)
        {
            // Reports a failed command build and returns without sending. Otherwise it sends and
            // reports a send failure. Given _PortSend's return rules, the send message appears
            // only when sending threw.
            if (!CmdBuildResult)
            {
                MessageBox.Show("生成[" + CmdType + "]指令异常！");
                return;
            }
            if (!_PortSend(Cmd))
            {
                MessageBox.Show("指令[" + CmdType + "]发送失败！");
                return;
            }
        }
        #endregion


        /// <summary>
        /// Decodes one frame on the UI thread. Byte 0 must be 0xEB. Byte 1 holds the message type
        /// in its high nibble and the antenna status in its low nibble. For type 0x0A only, the
        /// frame must pass the checksum. An accepted frame is cached if capture is on, sent to the
        /// decoder for its type, and counted. A rejected frame is neither cached nor counted.
        /// </summary>
        private void AnalysisMsg(byte[] msg, int CMDLen)
        {

            /* 格式 */
            if (msg[0] != 0xEB) //格式错误
            {
                return;
            }
            Byte CtrlByte = msg[1];
            Byte CmdType = (Byte)((CtrlByte & 0xF0) >> 4);
            Byte AntennaStatus = (Byte)(CtrlByte & 0x0F);
            // The status nibble is looked up in the table from ReadConfigAntennaStatus. A nibble
            // with no entry throws KeyNotFoundException, which ends this call before any counting.
            _MyData.AntennaStatus = CAntennaStatus.AntennaStatus[AntennaStatus];
            if(CmdType == 0x0a)
            {
                Byte SumCheck = 0;
                // The checksum is the byte-wise sum of every byte but the last, wrapping at 256,
                // and it must equal the last byte. For the frame EB A0 01 8C: 0xEB + 0xA0 + 0x01 =
                // 0x18C, which wraps to 0x8C and matches.
                for (int i = 0; i < CMDLen - 1; i++)
                {
                    SumCheck += msg[i];
                }
                if (SumCheck != msg[CMDLen - 1])
                {
                    _PageSystemDebug.Datas.CheckErrCount++;
                    return;
                }
            }

            //缓存数据进队列
            if (_IsCacheStart)
            {
                // Exactly CMDLen bytes are cached. Frames of unknown type still reach here, so
                // they are saved as well.
                for (int i = 0; i < CMDLen; i++)
                {
                    arrList.Add(msg[i]);
                }
            }
            // Each case sets the displayed message type, then decodes. Types with no case only set
            // "Undefine Type!" but are still counted below.
            switch (CmdType)
            {
                case 0x03:/* 全数据 */
                    _MyData.RecvMsgType = "全数据";
                    AnalysisAllData(msg);
                    break;

                case 0x04:/* 方位 */
                    _MyData.RecvMsgType = "方位数据";
                    AnalysisAZData(msg);
                    break;

                case 0x05:/* 俯仰 */
                    _MyData.RecvMsgType = "俯仰数据";
                    AnalysisELData(msg);
                    break;

                case 0x06:/* 横滚 */
                    _MyData.RecvMsgType = "横滚数据";
                    AnalysisROLLData(msg);
                    break;

                case 0x07:/* 极化 */
                    _MyData.RecvMsgType = "极化数据";
                    AnalysisPOLData(msg);
                    break;

                case 0x08:/* DVB原始数据 */
                    _MyData.RecvMsgType = "DVB原始数据";
                    AnalysisDVBData(msg);
                    break;

                case 0x09:/* 跟踪监视1 */
                    _MyData.RecvMsgType = "跟踪监视1";
                    AnalysisTrack1(msg);
                    break;

                case 0x0a:/* 惯导数据 */
                    _MyData.RecvMsgType = "惯导数据";
                    AnalysisTrack2(msg);
                    break;

                default:/* 非定义 */
                    _MyData.RecvMsgType = "Undefine Type!";
                    break;
            }
            // Counts every frame that passed the header and checksum checks, whatever its type.
            _MyData.RecvMsgsCount++;
            if (_IsCacheStart)
            {
                _PageSystemDebug.Datas.CacheCount++;
            }
        }

        #region 数据解析函数
        /* 解析ALL数据 */
        private void AnalysisAllData(byte[] msg)
        {
            // Decodes the type-3 frame, the only one that fills every readout, the parameter
            // values and the switch flags. Each field sits at a fixed byte position, and the last
            // parameter needs 96 + 4 × CMsgs.ParamsCount bytes. A frame too short for any read
            // throws IndexOutOfRangeException. The catch shows a message, and fields set before
            // the failure keep their new values.
            try
            {
                Byte LByte, HByte;
                LByte = msg[2];
                HByte = msg[3];
                // The decoders pass the later byte of each pair first, so the byte at the lower
                // position becomes the high byte. AGC bytes 0x04 0xD2 give 1234, which × 0.01
                // shows as "12.34".
                _MyData.AGC = _BytesToFloat(HByte, LByte, false, 0.01).ToString("f2");
                LByte = msg[4];
                HByte = msg[5];

                // Angles scale a 16-bit count by 360/65536: bytes 0x40 0x00 give 16384, which is
                // 90.00 degrees. The dial is set first, and the text is made from the dial's
                // value.
                dplate_az.Angle = _BytesToFloat(HByte, LByte, false, (360.0 / 65536));
                _MyData.AzB = dplate_az.Angle.ToString("f2");

                LByte = msg[6];
                HByte = msg[7];
                // Elevation values are offset by 180: bytes 0xC0 0x00 give 49152, which is 270.00,
                // and minus 180 gives 90.00.
                dplate_el.Angle = _BytesToFloat(HByte, LByte, false, (360.0 / 65536))-180;
                _MyData.ElB = dplate_el.Angle.ToString("f2");

                LByte = msg[8];
                HByte = msg[9];
                // Roll is read as signed, so the dial can show negative angles without an offset.
                dplate_roll.Angle = _BytesToFloat(HByte, LByte, true, (360.0 / 65536));
                _MyData.RollB = dplate_roll.Angle.ToString("f2");

                LByte = msg[10];
                HByte = msg[11];
                _MyData.Pol = _BytesToFloat(HByte, LByte, false, (360.0 / 65536)).ToString("f2");

                LByte = msg[12];
                HByte = msg[13];
                _MyData.AzBP = _BytesToFloat(HByte, LByte, false, (360.0 / 65536)).ToString("f2");

                LByte = msg[14];
                HByte = msg[15];
                _MyData.ElBP = (_BytesToFloat(HByte, LByte, false, (360.0 / 65536))-180).ToString("f2");

                LByte = msg[16];
                HByte = msg[17];
                _MyData.RollBP = _BytesToFloat(HByte, LByte, true, (360.0 / 65536)).ToString("f2");

                LByte = msg[18];
                HByte = msg[19];
                _MyData.PolP = _BytesToFloat(HByte, LByte, false, (360.0 / 65536)).ToString("f2");

                // The polarization error is worked out from the two strings just formatted, so it
                // carries their two-decimal rounding.
                double polErr = Convert.ToDouble(_MyData.PolP) - Convert.ToDouble(_MyData.Pol);
                _MyData.PolErr = polErr.ToString("f2");

                LByte = msg[20];
                HByte = msg[21];
                // Speeds are signed with a scale of 0.01: bytes 0xFF 0x9C give -100, which shows
                // as "-1.00".
                _MyData.SpeedAz = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[22];
                HByte = msg[23];
                _MyData.SpeedEl = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[24];
                HByte = msg[25];
                _MyData.SpeedRoll = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[26];
                HByte = msg[27];
                _MyData.SpeedPol = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                // The "P" speed pairs sit after the 20-byte parameter block that starts after byte
                // 62, at bytes 63 to 70, not next to the other speeds.
                LByte = msg[63];
                HByte = msg[64];
                _MyData.SpeedAzP = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[65];
                HByte = msg[66];
                _MyData.SpeedElP = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[67];
                HByte = msg[68];
                _MyData.SpeedRollP = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[69];
                HByte = msg[70];
                _MyData.SpeedPolP = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[28];
                HByte = msg[29];
                // The satellite longitude is a signed value in hundredths: 11000 gives "110.00".
                _MyData.SateLongitude = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");
                string CurSatellite = "";
                foreach (var item in CSatelliteInfo.SatelliteInfo)
                {
                    CSatelliteInfo.DetailInfo dinfo = item.Value;
                    // The satellite is found by comparing two-decimal text. A configured longitude
                    // of 110 formats as "110.00" and matches. The first match in dictionary order
                    // wins, so two satellites at the same longitude always resolve to the same
                    // name.
                    if ((dinfo.Longitude.ToString("f2") == _MyData.SateLongitude))
                    {
                        CurSatellite = item.Key;
                        break;
                    }
                }
                if (CurSatellite != "")
                {
                    _MyData.SateName = CurSatellite;
                }
                else
                {
                    _MyData.SateName = "UNKnown";
                }

                LByte = msg[30];
                // Any non-zero polarization byte counts as vertical; only 0 means horizontal.
                _MyData.SatePolMode = (LByte == 0) ? "水平极化" : "垂直极化";
                LByte = msg[31];
                HByte = msg[32];
                _MyData.SateAzG = _BytesToFloat(HByte, LByte, false, (360.0 / 65536)).ToString("f2");
                LByte = msg[33];
                HByte = msg[34];
                _MyData.SateElG = _BytesToFloat(HByte, LByte, false, (360.0 / 65536)).ToString("f2");

                // The frequency is four bytes with the most significant first. They are reversed
                // for the little-endian BitConverter: bytes 00 01 00 00 at positions 35 to 38 give
                // 65536.
                _MyData.DVBFre = BitConverter.ToUInt32(new byte[] { msg[38], msg[37], msg[36], msg[35] }, 0).ToString();
                LByte = msg[39];
                HByte = msg[40];
                _MyData.DVBSr = _BytesToFloat(HByte, LByte, false, 1).ToString();
                LByte = msg[41];
                HByte = msg[42];
                string lostCount = _BytesToFloat(HByte, LByte, false, 1).ToString();
                LByte = msg[43];
                HByte = msg[44];
                string errCount = _BytesToFloat(HByte, LByte, false, 1).ToString();
                _MyData.DVBLostErrCount = lostCount + "/" + errCount;

                LByte = msg[91];
                // The receive-mode byte sits at position 91, after the ASCII block, and the beacon
                // frequency follows at 92 to 95 in the same byte order as the DVB frequency.
                _MyData.DVBRECVMODE = (LByte == 0) ? "DVB模式" : "信标模式";
                _MyData.DVBXINBIAO = BitConverter.ToUInt32(new byte[] { msg[95], msg[94], msg[93], msg[92] }, 0).ToString();


                LByte = msg[45];
                // Only the high nibble of byte 45 carries the inertial status.
                HByte = (byte)(LByte >> 4);
                switch (HByte)
                {
                    case (0x01):
                        _MyData.MemsStatus = "对准";
                        break;
                    case (0x02):
                        _MyData.MemsStatus = "传感器零位标定";
                        break;
                    case (0x03):
                        _MyData.MemsStatus = "传感器标定失败";
                        break;
                    case (0x04):
                        _MyData.MemsStatus = "罗差校正";
                        break;
                    case (0x05):
                        _MyData.MemsStatus = "罗差校正复验中";
                        break;
                    case (0x06):
                        _MyData.MemsStatus = "罗差校正复验失败";
                        break;
                    case (0x07):
                        _MyData.MemsStatus = "纯惯性导航状态";
                        break;
                    case (0x09):
                        _MyData.MemsStatus = "与GPS组合导航";
                        break;
                    default:
                        // Codes without a name, such as 8 or 0, show as their decimal number.
                        _MyData.MemsStatus = HByte.ToString();
                        break;
                }
                LByte = msg[46];
                HByte = msg[47];
                _MyData.MemsLongitude = _BytesToFloat(HByte, LByte, false, 0.01).ToString("f2");
                LByte = msg[48];
                HByte = msg[49];
                _MyData.MemsLatitude = _BytesToFloat(HByte, LByte, false, 0.01).ToString("f2");
                LByte = msg[50];
                HByte = msg[51];
                _MyData.MemsHeight = _BytesToFloat(HByte, LByte, false, 0.01).ToString("f2");
                LByte = msg[52];
                HByte = msg[53];
                _MyData.MemsHead = _BytesToFloat(HByte, LByte, false, 0.01).ToString("f2");
                LByte = msg[54];
                HByte = msg[55];
                _MyData.MemsPitch = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");
                LByte = msg[56];
                HByte = msg[57];
                _MyData.MemsRoll = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");
                int TEMP1 = 0;
                int TEMP2 = 0;
                LByte = msg[58];
                HByte = msg[59];
                // Both loss counters are unsigned 16-bit values shown as "lost/total" without
                // scaling.
                TEMP1 = (int)_BytesToFloat(HByte, LByte, false, 1);
                LByte = msg[60];
                HByte = msg[61];
                TEMP2 = (int)_BytesToFloat(HByte, LByte, false, 1);
                _MyData.MemsLostCount = TEMP1.ToString() + "/" + TEMP2.ToString();



                LByte = msg[62];
                // Bits 0 to 3 of byte 62 drive the azimuth, elevation, roll and polarization
                // lamps. A set bit turns the lamp red, a clear bit green.
                lamp_az.Color = ((LByte & 0x01) == 0x01) ? Colors.Red : Colors.Green;
                lamp_el.Color = ((LByte & 0x02) == 0x02) ? Colors.Red : Colors.Green;
                lamp_roll.Color = ((LByte & 0x04) == 0x04) ? Colors.Red : Colors.Green;
                lamp_pol.Color = ((LByte & 0x08) == 0x08) ? Colors.Red : Colors.Green;

                // Bytes 71 to 90 are read as 20 ASCII characters. They are passed on only while a
                // DVB message window has been opened.
                Byte[] bytes = new Byte[20];
                for (int i = 0; i < 20; ++i)
                {
                    bytes[i] = msg[71 + i];
                }
                string tempStr = System.Text.Encoding.ASCII.GetString(bytes);
                if (_WinDVBMsgView != null)
                {
                    _WinDVBMsgView.AddMsg(tempStr);
                }

                // Parameter values start at byte 96, four bytes each with the most significant
                // first, signed and scaled by 0.0001. Parameter i starts at 96 + 4i.
                int stIndex = 96;
                for (int i = 0; i < CMsgs.ParamsCount; i++)
                {
                    Byte value0 = msg[i * 4 + stIndex];
                    Byte value1 = msg[i * 4 + stIndex + 1];
                    Byte value2 = msg[i * 4 + stIndex + 2];
                    Byte value3 = msg[i * 4 + stIndex + 3];
                    // Bytes 00 00 C3 50 give 50000, which becomes 5.0.
                    int valueTemp = BitConverter.ToInt32(new byte[] { value3, value2, value1, value0 }, 0);
                    double Value = (valueTemp * 0.0001);

                    //setValue
                    foreach (KeyValuePair<string, object> KVP_area in CParams.ParamsDic)
                    {
                        Dictionary<string, object> tempDic = (Dictionary<string, object>)CParams.ParamsDic[KVP_area.Key];
                        foreach (KeyValuePair<string, object> KVP_name in tempDic)
                        {
                            Dictionary<string, object> temp = (Dictionary<string, object>)KVP_name.Value;
                            // Every entry whose Index equals i gets the value, at most one per
                            // section because of the break. This replaces the whole-number Value
                            // set by ReadConfigParamSet with a double.
                            if ((int)temp["Index"] == i)
                            {
                                temp["Value"] = Value;
                                break;
                            }
                        }
                    }

                    // Slot 32 is the switch word, so this branch needs ParamsCount above 32.
                    if (i == 32)
                    {
                        // The raw value is divided by 10000 as integers before its bits are split:
                        // 50000 becomes 5, binary 101.
                        valueTemp = valueTemp / 10000;
                        _MyData.MemsTemp = valueTemp.ToString();
                        byte valueIOTemp = (byte)(valueTemp & 0x0001);
                        // Bits 0 to 4 map to CircleIO, XBRateIO, LNBIO, AutoSearchIO and
                        // AutoTrackIO. For the value 5: CircleIO true, XBRateIO false, LNBIO true,
                        // the rest false. This bit layout is the one GetIOData builds when
                        // sending.
                        _MyData.CircleIO = (valueIOTemp == 0) ? false : true;
                        valueIOTemp = (byte)((valueTemp >> 1) & 0x0001);
                        _MyData.XBRateIO = (valueIOTemp == 0) ? false : true;
                        valueIOTemp = (byte)((valueTemp >> 2) & 0x0001);
                        _MyData.LNBIO = (valueIOTemp == 0) ? false : true;
                        valueIOTemp = (byte)((valueTemp >> 3) & 0x0001);
                        _MyData.AutoSearchIO = (valueIOTemp == 0) ? false : true;
                        valueIOTemp = (byte)((valueTemp >> 4) & 0x0001);
                        _MyData.AutoTrackIO = (valueIOTemp == 0) ? false : true;
                        IsFirstAllData = false;
                        IOSeted = false;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("解析全数据报文发生异常，Exception:" + e.Message);
            }
        }
        /* 解析 方位 数据 */
        private void AnalysisAZData(byte[] msg)
        {
            // Decodes the type-4 azimuth frame by reading consecutive byte pairs from position 2.
            // The pointer advances on every read, so skipped pairs still move it. Layout: AGC at
            // 2-3, satellite azimuth at 4-5, target azimuth at 8-9, actual azimuth at 10-11,
            // speeds at 12-15, heading, pitch and roll at 38-43. The frame must hold at least 44
            // bytes.
            ushort RawMsgPoint = 2;
            try
            {
                byte LByte, HByte;
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                // Here AGC is scaled by 360/65535 rather than the 0.01 used in AnalysisAllData.
                _MyData.AGC = (_BytesToFloat(HByte, LByte, false, 1) * 360 / 65535).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.SateAzG = _BytesToFloat(HByte, LByte, false, (360.0 / 65536)).ToString("f2");

                // This pair is read only to move the pointer past bytes 6-7.
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];

                /* 方位 */
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.AzBP = _BytesToFloat(HByte, LByte, false, (360.0 / 65536)).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                dplate_az.Angle = _BytesToFloat(HByte, LByte, false, (360.0 / 65536));
                _MyData.AzB = dplate_az.Angle.ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.SpeedAzP = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.SpeedAz = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");
                //无效

                LByte = msg[RawMsgPoint++];
                // Eleven pairs, bytes 16 to 37, are read without being used so that the pointer
                // reaches the inertial fields at 38.
                HByte = msg[RawMsgPoint++];
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                //以下惯导信息
                LByte = msg[RawMsgPoint++];
                // Heading is unsigned in hundredths, while pitch and roll below are signed: a
                // pitch of 0xFC18 gives -10.00.
                HByte = msg[RawMsgPoint++];
                _MyData.MemsHead = _BytesToFloat(HByte, LByte, false, 0.01).ToString("f2");


                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.MemsPitch = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.MemsRoll = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");
            }
            catch (Exception e)
            {
                MessageBox.Show("解析全数据报文发生异常，Exception:" + e.Message);
            }

        }
        /* 解析 俯仰 数据 */
        private void AnalysisELData(byte[] msg)
        {
            // Decodes the type-5 elevation frame from fixed positions. Target comes before actual:
            // target at 2-3, actual at 4-5, the P speed at 6-7, the speed at 8-9, AGC at 26-27,
            // and heading, pitch and roll at 34-39. The frame needs at least 40 bytes.
            try
            {
                Byte LByte, HByte;
                LByte = msg[26];
                HByte = msg[27];
                // This frame's AGC is scaled like an angle, by 360/65536.
                _MyData.AGC = _BytesToFloat(HByte, LByte, false, (360.0 / 65536)).ToString("f2");

                /* 目标位置 */
                LByte = msg[4];
                // Both elevation values drop 180 after scaling, as in AnalysisAllData.
                HByte = msg[5];
                dplate_el.Angle = _BytesToFloat(HByte, LByte, false, (360.0 / 65536))-180;
                _MyData.ElB = dplate_el.Angle.ToString("f2");

                LByte = msg[2];
                HByte = msg[3];
                _MyData.ElBP = (_BytesToFloat(HByte, LByte, false, (360.0 / 65536))-180).ToString("f2");

                LByte = msg[8];
                HByte = msg[9];
                _MyData.SpeedEl = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[6];
                HByte = msg[7];
                _MyData.SpeedElP = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                /* 惯导数据 */
                LByte = msg[34];
                // Same positions and scaling as in AnalysisPOLData and AnalysisROLLData.
                HByte = msg[35];
                _MyData.MemsHead = _BytesToFloat(HByte, LByte, false, 0.01).ToString("f2");

                LByte = msg[36];
                HByte = msg[37];
                _MyData.MemsPitch = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[38];
                HByte = msg[39];
                _MyData.MemsRoll = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");
            }
            catch (Exception e)
            {
                MessageBox.Show("解析全数据报文发生异常，Exception:" + e.Message);
            }

        }
        /* 解析 极化 数据 */
        private void AnalysisPOLData(byte[] msg)
        {
            // Decodes the type-7 polarization frame using the same positions as the elevation
            // frame. Here the actual polarization at 4-5 and the target at 2-3 are both unsigned
            // minus 180, while AnalysisAllData shows them without the offset. PolErr is not
            // updated here.
            try
            {
                Byte LByte, HByte;
                LByte = msg[26];
                HByte = msg[27];
                _MyData.AGC = _BytesToFloat(HByte, LByte, false, (360.0 / 65536)).ToString("f2");

                LByte = msg[4];
                HByte = msg[5];
                _MyData.Pol = (_BytesToFloat(HByte, LByte, false, (360.0 / 65536))-180).ToString("f2");

                LByte = msg[2];
                HByte = msg[3];
                _MyData.PolP = (_BytesToFloat(HByte, LByte, false, (360.0 / 65536))-180).ToString("f2");

                LByte = msg[8];
                HByte = msg[9];
                _MyData.SpeedPol = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[6];
                HByte = msg[7];
                _MyData.SpeedPolP = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                /* 惯导数据 */
                LByte = msg[34];
                HByte = msg[35];
                _MyData.MemsHead = _BytesToFloat(HByte, LByte, false, 0.01).ToString("f2");

                LByte = msg[36];
                HByte = msg[37];
                _MyData.MemsPitch = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[38];
                HByte = msg[39];
                _MyData.MemsRoll = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");
            }
            catch (Exception e)
            {
                MessageBox.Show("解析全数据报文发生异常，Exception:" + e.Message);
            }

        }
        /* 解析 横滚 数据 */
        private void AnalysisROLLData(byte[] msg)
        {
            // Decodes the type-6 roll frame using the same positions as the elevation frame. Roll
            // is read as unsigned minus 180 here: bytes 0x80 0x00 give 180.00 minus 180, which is
            // 0.00. AnalysisAllData reads roll as signed with no offset instead.
            try
            {
                Byte LByte, HByte;
                LByte = msg[26];
                HByte = msg[27];
                _MyData.AGC = _BytesToFloat(HByte, LByte, false, (360.0 / 65536)).ToString("f2");

                /* 目标位置 */
                LByte = msg[4];
                HByte = msg[5];
                dplate_roll.Angle = _BytesToFloat(HByte, LByte, false, (360.0 / 65536))-180;
                _MyData.RollB = dplate_roll.Angle.ToString("f2");

                LByte = msg[2];
                HByte = msg[3];
                _MyData.RollBP = (_BytesToFloat(HByte, LByte, false, (360.0 / 65536))-180).ToString("f2");

                LByte = msg[8];
                HByte = msg[9];
                _MyData.SpeedRoll = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[6];
                HByte = msg[7];
                _MyData.SpeedRollP = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                /* 惯导数据 */
                LByte = msg[34];
                HByte = msg[35];
                _MyData.MemsHead = _BytesToFloat(HByte, LByte, false, 0.01).ToString("f2");

                LByte = msg[36];
                HByte = msg[37];
                _MyData.MemsPitch = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[38];
                HByte = msg[39];
                _MyData.MemsRoll = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");
            }
            catch (Exception e)
            {
                MessageBox.Show("解析全数据报文发生异常，Exception:" + e.Message);
            }

        }
        /* 解析 DVB 数据 */
        private void AnalysisDVBData(byte[] msg)
        {
            // Decodes the type-8 receiver frame. AGC is at 2-3 in hundredths. The frequency is at
            // 4-7, most significant byte first, as in the all-data frame. Symbol rate and the two
            // counters follow at 8-13, the mode byte at 14, the beacon frequency at 15-18, and 20
            // ASCII characters at 19-38. The frame needs at least 39 bytes.
            try
            {
                Byte LByte, HByte;
                LByte = msg[2];
                HByte = msg[3];
                _MyData.AGC = _BytesToFloat(HByte, LByte, false, 0.01).ToString("f2");


                /* DVB */
                _MyData.DVBFre = BitConverter.ToUInt32(new byte[] { msg[7], msg[6], msg[5], msg[4] }, 0).ToString();
                LByte = msg[8];
                HByte = msg[9];
                _MyData.DVBSr = _BytesToFloat(HByte, LByte, false, 1).ToString();
                LByte = msg[10];
                HByte = msg[11];
                string lostCount = _BytesToFloat(HByte, LByte, false, 1).ToString();
                LByte = msg[12];
                HByte = msg[13];
                string errCount = _BytesToFloat(HByte, LByte, false, 1).ToString();
                _MyData.DVBLostErrCount = lostCount + "/" + errCount;

                LByte = msg[14];
                _MyData.DVBRECVMODE = (LByte == 0) ? "DVB模式" : "信标模式";
                _MyData.DVBXINBIAO = BitConverter.ToUInt32(new byte[] { msg[18], msg[17], msg[16], msg[15] }, 0).ToString();


                // These characters go only to the most recently opened DVB message window, if
                // there is one.
                Byte[] bytes = new Byte[20];
                for(int i =0;i<20;++i)
                {
                    bytes[i] = msg[19+i];
                }
                string tempStr = System.Text.Encoding.ASCII.GetString(bytes);

                if (_WinDVBMsgView != null)
                {
                    _WinDVBMsgView.AddMsg(tempStr);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("解析全数据报文发生异常，Exception:" + e.Message);
            }
        }
        /* 解析 跟踪监视1 数据 */
        private void AnalysisTrack1(byte[] msg)
        {
            // Decodes the type-9 tracking frame from consecutive pairs starting at position 2. The
            // layout is AGC in thousandths, the satellite azimuth and elevation with one unused
            // pair before each, then the target/actual pairs for azimuth, elevation, roll and
            // polarization, then the P speed and the speed for each axis, then heading, pitch and
            // roll at 46-51. A final unused pair at 52-55 means the frame must hold 56 bytes or
            // more.
            ushort RawMsgPoint = 2;
            try
            {
                Byte LByte, HByte;
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                // AGC uses thousandths here: 12340 shows as "12.34".
                _MyData.AGC = _BytesToFloat(HByte, LByte, false, 0.001).ToString("f2");

                // Skipped pair; it only moves the pointer to the satellite azimuth at 6-7.
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.SateAzG = _BytesToFloat(HByte, LByte, false, (360.0 / 65536)).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.SateElG = _BytesToFloat(HByte, LByte, false, (360.0 / 65536)).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.AzBP = _BytesToFloat(HByte, LByte, false, (360.0 / 65536)).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                dplate_az.Angle = _BytesToFloat(HByte, LByte, false, (360.0 / 65536));
                _MyData.AzB = dplate_az.Angle.ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.ElBP = (_BytesToFloat(HByte, LByte, false, (360.0 / 65536))-180).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                dplate_el.Angle = _BytesToFloat(HByte, LByte, false, (360.0 / 65536))-180;
                _MyData.ElB = dplate_el.Angle.ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.RollBP = (_BytesToFloat(HByte, LByte, false, (360.0 / 65536))-180).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                dplate_roll.Angle = _BytesToFloat(HByte, LByte, false, (360.0 / 65536))-180;
                _MyData.RollB = dplate_roll.Angle.ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.PolP = (_BytesToFloat(HByte, LByte, false, (360.0 / 65536))-180).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.Pol = (_BytesToFloat(HByte, LByte, false, (360.0 / 65536))-180).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.SpeedAzP = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.SpeedAz = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.SpeedElP = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.SpeedEl = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.SpeedRollP = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.SpeedRoll = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.SpeedPolP = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.SpeedPol = _BytesToFloat(HByte, LByte, true, 0.01).ToString("f2");

                //惯导

                double memsAngleRatio = 360.0 / 65535;
                // Inertial angles here are scaled by 360/65535, not by hundredths: an unsigned
                // 16384 gives 90.00.
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.MemsHead = _BytesToFloat(HByte, LByte, false, memsAngleRatio).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.MemsPitch = _BytesToFloat(HByte, LByte, true, memsAngleRatio).ToString("f2");

                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
                _MyData.MemsRoll = _BytesToFloat(HByte, LByte, true, memsAngleRatio).ToString("f2");
                //----------------------------------------------------------------------

                LByte = msg[RawMsgPoint++];
                // These trailing reads decode nothing. A frame shorter than 56 bytes still throws
                // here, after every readout above has been set.
                HByte = msg[RawMsgPoint++];
                LByte = msg[RawMsgPoint++];
                HByte = msg[RawMsgPoint++];
            }
            catch (Exception e)
            {
                MessageBox.Show("解析【跟踪监视1】报文发生异常!\r\nException:" + e.Message);
            }
        }
        /* 解析 跟踪监视2 数据 */
        private void AnalysisTrack2(byte[] msg)
        {
            // Decodes the type-0x0A inertial frame, which AnalysisMsg has already checksummed. AGC
            // keeps the usual order, high byte first. The inertial fields reverse it: the byte at
            // the lower position is the low byte. The status is in the high nibble of byte 12. The
            // frame needs at least 33 bytes.
            try
            {
                Byte LByte, HByte;
                LByte = msg[2];
                HByte = msg[3];
                _MyData.AGC = _BytesToFloat(HByte, LByte, false, 0.001).ToString("f2");
                // Same status names as in the all-data frame, taken from byte 12 instead of byte
                // 45.
                HByte = (byte)(msg[12] >> 4);
                switch (HByte)
                {
                    case (0x01):
                        _MyData.MemsStatus = "对准";
                        break;
                    case (0x02):
                        _MyData.MemsStatus = "传感器零位标定";
                        break;
                    case (0x03):
                        _MyData.MemsStatus = "传感器标定失败";
                        break;
                    case (0x04):
                        _MyData.MemsStatus = "罗差校正";
                        break;
                    case (0x05):
                        _MyData.MemsStatus = "罗差校正复验中";
                        break;
                    case (0x06):
                        _MyData.MemsStatus = "罗差校正复验失败";
                        break;
                    case (0x07):
                        _MyData.MemsStatus = "纯惯性导航状态";
                        break;
                    case (0x09):
                        _MyData.MemsStatus = "与GPS组合导航";
                        break;
                    default:
                        _MyData.MemsStatus = HByte.ToString();
                        break;
                }
                // Here LByte holds the higher position. Passed second, it becomes the high byte,
                // so heading bytes 0x10 at 23 and 0x27 at 24 give 0x2710 = 10000, which is 100.00.
                double memsAngleRatio = 0.01;
                // Heading is at 23-24, pitch at 19-20 and roll at 21-22. Pitch and roll are
                // signed: 0x18 then 0xFC gives -1000, which is -10.00.
                LByte = msg[24];
                HByte = msg[23];
                _MyData.MemsHead = _BytesToFloat(HByte, LByte, false, memsAngleRatio).ToString("f2");

                LByte = msg[20];
                HByte = msg[19];
                _MyData.MemsPitch = _BytesToFloat(HByte, LByte, true, memsAngleRatio).ToString("f2");

                LByte = msg[22];
                HByte = msg[21];
                _MyData.MemsRoll = _BytesToFloat(HByte, LByte, true, memsAngleRatio).ToString("f2");

                LByte = msg[26];
                HByte = msg[25];
                _MyData.MemsLongitude = _BytesToFloat(HByte, LByte, false, 0.01).ToString("f2");

                LByte = msg[28];
                HByte = msg[27];
                _MyData.MemsLatitude = _BytesToFloat(HByte, LByte, false, 0.01).ToString("f2");

                LByte = msg[30];
                HByte = msg[29];
                _MyData.MemsHeight = _BytesToFloat(HByte, LByte, false, 1).ToString("f2");

                // The temperature is the single byte at 32 with a zero high byte, so the range is
                // 0 to 255 before the offset. A byte of 105 shows as "25.00".
                LByte = 0x00;
                HByte = msg[32];
                _MyData.MemsTemp = (_BytesToFloat(HByte, LByte, false, 1) - 80).ToString("f2");

                int TEMP1 = 0;
                int TEMP2 = 0;
                // Each loss counter is one byte, 0 to 255, taken from positions 8 and 9.
                LByte = 0x00;
                HByte = msg[8];
                TEMP1 = (int)_BytesToFloat(HByte, LByte, false, 1);
                LByte = 0x00;
                HByte = msg[9];
                TEMP2 = (int)_BytesToFloat(HByte, LByte, false, 1);
                _MyData.MemsLostCount = TEMP1.ToString() + "/" + TEMP2.ToString();
            }
            catch (Exception e)
            {
                MessageBox.Show("解析【惯导数据】报文发生异常!\r\nException:" + e.Message);
            }
        }
        #region 数值转换函数
        /// <summary>
        /// Combines two bytes into a scaled number. Signed reads build a 16-bit value in the range
        /// -32768 to 32767. Unsigned reads pad to 32 bits, so the range is 0 to 65535. On the usual
        /// little-endian machine the first argument is the low byte. The decoders mostly pass the
        /// later frame byte first, so the earlier byte becomes the high byte.
        /// </summary>
        private double _BytesToFloat(Byte LBYTE, Byte HBYTE, bool isSigned, double ratio)
        {
            double value = 0;
            if (isSigned)/* 有符号数 */
            {
                short valueShort = 0;
                byte[] bytes = new byte[2];
                bytes[0] = LBYTE;
                bytes[1] = HBYTE;
                // Low 0x9C and high 0xFF give 0xFF9C = -100; with a ratio of 0.01 the result is
                // -1.00.
                valueShort = BitConverter.ToInt16(bytes, 0);
                value = valueShort * ratio;
            }
            else/* 无符号数 */
            {
                int value32 = 0;
                byte[] bytes = new byte[4];
                bytes[0] = LBYTE;
                bytes[1] = HBYTE;
                // Low 0x00 and high 0x40 give 16384; with a ratio of 360/65536 the result is 90.0.
                value32 = BitConverter.ToInt32(bytes, 0);
                value = value32 * ratio;
            }
            return value;
        }
        #endregion
        #endregion




        /// <summary>
        /// Environment.Exit ends the process at once, including the UDP receive thread, without
        /// closing the ports first.
        /// </summary>
        private void btn_exit_Click(object sender, RoutedEventArgs e)
        {
            Environment.Exit(0);
        }

        /// <summary>
        /// Only minimizes the window; ports and receive threads keep running.
        /// </summary>
        private void btn_win_min_Click(object sender, RoutedEventArgs e)
        {
            //窗口最小化操作
            this.WindowState = WindowState.Minimized;
        }



        /// <summary>
        /// DragMove works only while the left mouse button is held, so this handler belongs on a
        /// left-button-down event.
        /// </summary>
        private void DragWindow(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// Runs each time the list closes, even when the selection has not changed, so reopening
        /// the list on the same item shows the page again and resends its command. Each switch
        /// wraps the page in a new Frame. The pages themselves are the instances built once in
        /// PagesInit, so their state is kept.
        /// </summary>
        private void cmb_fun_choose_DropDownClosed(object sender, EventArgs e)
        {
            Byte[] CMD = null;
            switch (cmb_fun_choose.SelectedIndex)
            {
                case (0):
                    // The debug page also sends a command asking the device for the message type
                    // currently selected in that page's combo box.
                    myContent.Content = new Frame() { Content = _PageSystemDebug };
                    try
                    {
                        // A null selection, or a name missing from CMDType, throws here and is
                        // reported by the catch without sending.
                        string cmdTypeName = _PageSystemDebug.cmb_debug_cmd_types.SelectedItem.ToString();
                        ushort cmdType = CDebugInfo.CMDType[cmdTypeName];
                        CMsgs.BuildMsg(cmdType, ref CMD);
                        _PortSend(CMD);
                    }
                    catch (Exception es)
                    {
                        MessageBox.Show("设置报文类型发生异常，Exception：" + es.Message);
                    }
                    break;
                case (1):
                    myContent.Content = new Frame() { Content = _PageParamsSet };
                    // The parameter and satellite pages send a FreshData request with zero
                    // arguments. Its reply is expected to update the values those pages show.
                    CMsgs.BuildMsg(CMsgs.ParamsSetMode.FreshData, 0, 0, ref CMD);
                    _PortSend(CMD);
                    break;
                case (2):
                    myContent.Content = new Frame() { Content = _PageHandControl };
                    break;
                case (3):
                    myContent.Content = new Frame() { Content = _PageSateSet };
                    CMsgs.BuildMsg(CMsgs.ParamsSetMode.FreshData, 0, 0, ref CMD);
                    _PortSend(CMD);
                    break;
                case (4):
                    myContent.Content = new Frame() { Content = _PageSWConfig };
                    break;
                case (5):
                    myContent.Content = new Frame() { Content = _PageWorkModeSet };
                    break;
                default:
                    break;
            }


        }

        private void btn_serial_port_on_off_Click(object sender, RoutedEventArgs e)
        {
            // Any partly assembled serial frame is dropped on every open or close, so the next
            // byte is treated as a header.
            SerialPortRecvCount = 0;
            if (_IsPortOpened)
            {
                bool res = false;
                // Closing follows the stored protocol. Under "tcp" no branch runs, res stays
                // false, and the port is reported as not closed.
                if (_Protocol == "com")
                {
                    res = PortClose(ref _MyPort);
                }
                else if (_Protocol == "udp")
                {
                    res = UdpClose(ref _MyUDPPort);
                }
                if (res)
                {
                    btn_serial_port_on_off.Content = "端口关闭";
                    btn_serial_port_on_off.Foreground = Brushes.White;
                    _IsPortOpened = false;
                    MessageBox.Show("端口关闭成功");
                }
                else
                {
                    MessageBox.Show("端口关闭失败");
                }
            }
            else
            {
                // Before opening, the UI thread pumps messages until the serial handler has
                // finished draining. Only "com" and "udp" can open; any other protocol reports a
                // failure.
                bool res = false;
                while (_IsPortDataReceivedOprating != false) System.Windows.Forms.Application.DoEvents();

                if (_Protocol == "com")
                {
                    res = PortOpen(ref _MyPort);
                }
                else if (_Protocol == "udp")
                {
                    res = UdpOpen(ref _MyUDPPort);
                }
                if (res)
                {
                    _IsPortOpened = true;
                    btn_serial_port_on_off.Content = "端口打开";
                    btn_serial_port_on_off.Foreground = Brushes.LightGreen;
                    MessageBox.Show("端口打开成功");
                }
                else
                {
                    MessageBox.Show("端口打开失败！");
                }
            }
        }
        /// <summary>
        /// Holds only the most recently opened DVB message window. The decoders send text to it
        /// whenever it is not null.
        /// </summary>
        private WinDVBMsg _WinDVBMsgView = null;

        /// <summary>
        /// Each click opens a new window and replaces the reference, so earlier windows stop
        /// receiving text but stay open.
        /// </summary>
        private void txb_title_dvb_info_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _WinDVBMsgView = new WinDVBMsg();
            _WinDVBMsgView.Show();
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            byte[] CMD = null;
            // The command sends the switch word with bit 0 cleared when the flag is true and set
            // when it is false, and the flag is flipped afterwards, so each click toggles power
            // and keeps the other switch bits.
            if (CircleIO)
            {
                CMsgs.BuildMsg(CMsgs.ParamsSetMode.SetValue, 32, (int)GetIOData() & ~0x01, ref CMD);
            }
            else
            {
                CMsgs.BuildMsg(CMsgs.ParamsSetMode.SetValue, 32, (int)GetIOData() | 0x01, ref CMD);
            }
            CircleIO = !CircleIO;
            _PortSend(CMD);
        }

        /// <summary>
        /// Starts true, so the first click sends the current switch word with bit 0 cleared. This
        /// flag is kept apart from _MyData.CircleIO, which GetIOData reads.
        /// </summary>
        private bool CircleIO = true;

        /// <summary>
        /// Builds the standby command and sends it. Build errors are caught here; send errors are
        /// reported inside _PortSend.
        /// </summary>
        private void btn_stand_by_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Byte[] TXCmd = null;
                CMsgs.BuildMsg(CMsgs.WorkMode.StandBy, ref TXCmd);
                _PortSend(TXCmd);
            }
            catch (Exception es)
            {
                MessageBox.Show("发送待机报文发生异常，Exception：" + es.Message);
            }
        }

        /// <summary>
        /// Same as the standby button, but sends the work-mode command.
        /// </summary>
        private void btn_work_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Byte[] TXCmd = null;
                CMsgs.BuildMsg(CMsgs.WorkMode.Work, ref TXCmd);
                _PortSend(TXCmd);
            }
            catch (Exception es)
            {
                MessageBox.Show("发送工作报文发生异常，Exception：" + es.Message);
            }
        }

        #region 开关机
        /* 发送IO控制指令 */
        public double GetIOData()
        {
            // Packs the five switch flags into one byte: bit 0 power, bit 1 rate, bit 2 LNB, bit 3
            // auto search, bit 4 auto track. With power and LNB on, the result is 0x01 + 0x04 = 5.
            // It returns a double for SetIOData's BuildMsg call, and TextBlock_MouseLeftButtonUp
            // casts it to int to change bit 0.
            byte CircleIOTemp = (byte)(_MyData.CircleIO ? 0x01 : 0x00);
            byte XBRateIOTemp = (byte)(_MyData.XBRateIO ? 0x02 : 0x00);
            byte LNBIOTemp = (byte)(_MyData.LNBIO ? 0x04 : 0x00);
            byte AutoSearchIOTemp = (byte)(_MyData.AutoSearchIO ? 0x08 : 0x00);
            byte AutoTrackIOTemp = (byte)(_MyData.AutoTrackIO ? 0x10 : 0x00);
            Byte ParaValue = (byte)(CircleIOTemp + XBRateIOTemp + LNBIOTemp + AutoSearchIOTemp + AutoTrackIOTemp);
            return ParaValue;
        }
        /// <summary>
        /// Sends the current switch word as parameter slot 32, the slot AnalysisAllData decodes
        /// into the same flags.
        /// </summary>
        public void SetIOData()
        {
            byte[] CMD = null;
            double Value = GetIOData();
            CMsgs.BuildMsg(CMsgs.ParamsSetMode.SetValue, 32, Value, ref CMD);
            _PortSend(CMD);
            IOSeted = true;
        }
        /// <summary>
        /// Runs on a user click and also whenever the binding changes IsChecked, so decoded switch
        /// words can cause this command to be sent as well.
        /// </summary>
        private void chb_circle_io_Checked(object sender, RoutedEventArgs e)
        {
            txb_circle_on.Foreground = Brushes.White;
            txb_circle_off.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#051002"));
            SetIOData();
        }
        /// <summary>
        /// Mirrors the Checked handler: it swaps the on/off label colours and sends the switch
        /// word.
        /// </summary>
        private void chb_circle_io_Unchecked(object sender, RoutedEventArgs e)
        {
            txb_circle_on.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#051002"));
            txb_circle_off.Foreground = Brushes.White;
            SetIOData();
        }


        #endregion

        #region 协议设置
        /* 由功能选择界面切换 */
        private void Cmb_fun_protocol_DropDownClosed(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
