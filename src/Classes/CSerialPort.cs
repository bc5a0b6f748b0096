namespace AntennaCtrCenter.Classes
{
    /// <summary>
    /// Static and shared, as read from the [com] section; every value is a string and is parsed
    /// when the port is opened.
    /// </summary>
    public static class CSerialPort
    {
        static public string PortName { get; set; }
        static public string BaudRate { get; set; }
        static public string Parity { get; set; }
        static public string DataBits { get; set; }
        static public string StopBits { get; set; }
    }
}
