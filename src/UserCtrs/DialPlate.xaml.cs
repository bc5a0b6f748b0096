/*
 * Dial that shows an angle. The Angle setter writes both the number and its text into one
 * DialPlateAngle, which serves as the DataContext and as the source of the text block's binding.
 */
namespace AntennaCtrCenter.UserCtrs
{
    /// <summary>DialPlate.xaml 的交互逻辑</summary>
    public partial class DialPlate : System.Windows.Controls.UserControl
    {
        private DialPlateAngle dataContext = new();

        private int AngleOffset = 270;
        public DialPlate()
        {
            InitializeComponent();
            this.DataContext = dataContext;
            SetBinding();
        }
        private void SetBinding()
        {
            System.Windows.Data.Binding myBinding = new()
            {
                Source = dataContext,
                Path = new System.Windows.PropertyPath("Angle_Str"),
            };
            System.Windows.Data.BindingOperations.SetBinding(txb_value, System.Windows.Controls.TextBlock.TextProperty, myBinding);

        }
        public double Angle
        {
            get { return dataContext.Angle; }
            set
            {
                // Only one 360 is subtracted: 370 is stored as 10, but 730 is stored as 370. The
                // text uses the unadjusted value, so 370 displays "370.00°".
                dataContext.Angle = value > 360 ? value - 360 : value;
                dataContext.Angle_Str = value.ToString("f2") + "°";
            }
        }
    }
}
