/*
 * Pairs a label and a text box and exposes each one's text as a string property.
 */
namespace AntennaCtrCenter.UserCtrs
{
    /// <summary>LabelTextBox.xaml 的交互逻辑</summary>
    public partial class LabelTextBox : System.Windows.Controls.UserControl
    {
        public LabelTextBox()
        {
            InitializeComponent();
        }
        public string LabelText
        {
            // Throws if the label's Content is null.
            get { return c_lable.Content.ToString(); }
            set { c_lable.Content = value; }
        }
        public string TextBoxText
        {
            get { return c_textbox.Text; }
            set { c_textbox.Text = value; }
        }
    }
}
