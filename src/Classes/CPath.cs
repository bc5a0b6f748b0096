/*
 * Groups settable path strings: a base path, an ini path and five more ini paths, each null until
 * assigned.
 */
namespace AntennaCtrCenter.Classes
{
    public class CPath
    {
        public string PathBase { get; set; }
        public string PathIni { get; set; }

        public string PathIni_PortConfig { get; set; }
        public string PathIni_SateConfig { get; set; }
        public string PathIni_Debug { get; set; }
        public string PathIni_ParamsSet { get; set; }
        public string PathIni_AntennaStatus { get; set; }
    }
}
