/*
 * Change-notifying holder for a numeric angle and its display text. The two properties are
 * independent, so a caller such as DialPlate must set both to keep them consistent.
 */
namespace AntennaCtrCenter.UserCtrs
{
    public class DialPlateAngle : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private double _angle;
        public double Angle
        {
            get { return _angle; }
            set
            {
                _angle = value;
                // Notifies on every set, including when the value is unchanged.
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Angle"));
            }
        }
        private string _angle_str;

        public string Angle_Str
        {
            get { return _angle_str; }
            set
            {
                _angle_str = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Angle_Str"));
            }
        }
    }
}
