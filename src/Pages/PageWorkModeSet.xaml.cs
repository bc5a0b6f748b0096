/*
 * Work-mode page: each of its three buttons builds a CMsgs work-mode message (StandBy, Collection
 * or Work) and sends it through the parent window's _PortSend. A text block shows the
 * AntennaVersion property of the data object handed to the constructor. The constructor does not
 * set ParentWindow, so it must be assigned before any button is clicked; otherwise the handler's
 * catch shows the resulting NullReferenceException.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using AntennaCtrCenter.Classes;

namespace AntennaCtrCenter.Pages
{
    public partial class PageWorkModeSet : Page
    {
        #region === 公共属性 ===

        /// <summary>
        /// 父窗体
        /// </summary>
        private MainWindow _ParentWindow;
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

        #endregion

        #region === 数据模型 ===

        /// <summary>
        /// The object passed to the constructor; the version text block is bound to it.
        /// </summary>
        CDatas _MyData;

        #endregion

        #region === 创建页面 ===

        public PageWorkModeSet(CDatas cdatas)
        {
            InitializeComponent();

            _MyData = cdatas;

            Binding();
        }

        #endregion

        #region === 数据绑定 ===

        private void Binding()
        {
            #region === 天线版本号 ===

            // After the first read, the text refreshes only if the source object raises a change
            // notification for "AntennaVersion".
            Binding binding = new Binding();
            binding.Source = _MyData;
            binding.Path = new PropertyPath("AntennaVersion");
            BindingOperations.SetBinding(txb_ante_version, TextBlock.TextProperty, binding); //设定绑定

            #endregion
        }

        #endregion

        #region === 页面回调 ===

        private void btn_stand_by_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                byte[] msg = null;
                // The same StandBy message that the stop-debug button on PageSystemDebug sends.
                CMsgs.BuildMsg(CMsgs.WorkMode.StandBy, ref msg);
                _ParentWindow._PortSend(msg);
            }
            catch (Exception ex)
            {
                MessageBox.Show("发送停止调试报文发生异常，Exception：" + ex.Message);
            }
        }

        private void btn_collect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                byte[] msg = null;
                CMsgs.BuildMsg(CMsgs.WorkMode.Collection, ref msg);
                _ParentWindow._PortSend(msg);
            }
            catch (Exception ex)
            {
                MessageBox.Show("发送停止调试报文发生异常，Exception：" + ex.Message);
            }
        }

        private void btn_work_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                byte[] msg = null;
                CMsgs.BuildMsg(CMsgs.WorkMode.Work, ref msg);
                _ParentWindow._PortSend(msg);
            }
            catch (Exception ex)
            {
                MessageBox.Show("发送停止调试报文发生异常，Exception：" + ex.Message);
            }
        }

        #endregion
    }
}
