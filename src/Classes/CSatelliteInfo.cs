/*
 * Keeps one process-wide table from string keys to DetailInfo records; it starts empty, and
 * indexing a key not yet added throws.
 */
using System.Collections.Generic;

namespace AntennaCtrCenter.Classes
{
    public static class CSatelliteInfo
    {
        /// <summary>
        /// 卫星参数信息
        /// </summary>
        public static Dictionary<string, DetailInfo> SatelliteInfo = new Dictionary<string, DetailInfo>();

        /// <summary>
        /// Mutable record whose members ending in 1 and 2 form two parallel groups of PolMode, Fre,
        /// SR and SearchRange values.
        /// </summary>
        public class DetailInfo
        {
            public double Longitude { get; set; }

            public string LMode { get; set; }

            public string Band { get; set; }

            public int PolModeCount { get; set; }

            public string PolMode1 { get; set; }

            public double Fre1 { get; set; }

            public int SR1 { get; set; }

            public double SearchRange1 { get; set; }

            public string PolMode2 { get; set; }

            public double Fre2 { get; set; }

            public int SR2 { get; set; }

            public double SearchRange2 { get; set; }
        }
    }
}
