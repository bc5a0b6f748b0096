/*
 * Lamp control whose color lives in a LampColors instance set as the DataContext. The Color
 * property forwards to that instance, which raises PropertyChanged so XAML bound to Color
 * repaints.
 */
namespace AntennaCtrCenter.UserCtrs
{
    /// <summary>Lamp.xaml 的交互逻辑</summary>
    public partial class Lamp : System.Windows.Controls.UserControl
    {
        public Lamp()
        {
            InitializeComponent();
            this.DataContext = _lampColors;
        }
        /// <summary>
        /// Field initializers run before the constructor body, so the DataContext assignment always
        /// receives this Silver-initialized instance.
        /// </summary>
        private LampColors _lampColors = new() { Color = System.Windows.Media.Colors.Silver };
        public System.Windows.Media.Color Color
        {
            get { return _lampColors.Color; }
            set { _lampColors.Color = value; }
        }
    }
    public class LampColors : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private System.Windows.Media.Color _color;

        public System.Windows.Media.Color Color
        {
            get { return _color; }
            // Raises the event on every assignment, even when the color is the same.
            set { _color = value;PropertyChanged?.Invoke(this,new System.ComponentModel.PropertyChangedEventArgs("Color")); }
        }
    }
}
