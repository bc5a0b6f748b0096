/*
 * Holds one static protocol setting plus remote and local IP and port, all as strings, null until
 * assigned.
 */
namespace AntennaCtrCenter.Classes
{
    public static class PortIPConfig
    {
        static public string Protocol { get; set; }
        static public string RemoteIP { get; set; }
        static public string RemotePort { get; set; }
        static public string LocalIP { get; set; }
        static public string LocalPort { get; set; }

    }
}
