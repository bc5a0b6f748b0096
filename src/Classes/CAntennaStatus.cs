/*
 * A process-wide static map from a one-byte antenna status code to its text; it starts empty.
 */
using System.Collections.Generic;

namespace AntennaCtrCenter.Classes
{
    public static class CAntennaStatus
    {
        /// <summary>
        /// 天线状态
        /// </summary>
        public static Dictionary<byte, string> AntennaStatus = new Dictionary<byte, string>() { };
    }
}
