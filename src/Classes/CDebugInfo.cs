using System.Collections.Generic;

namespace AntennaCtrCenter.Classes
{
    /// <summary>
    /// Tables read from DebugConfig.ini; the indexers throw on an absent key.
    /// </summary>
    public static class CDebugInfo
    {
        /// <summary>
        /// 报文类型：名称 -> 类型码
        /// </summary>
        public static Dictionary<string, ushort> CMDType = new Dictionary<string, ushort>();

        /// <summary>
        /// 报文长度：类型码 -> 总字节数
        /// </summary>
        public static Dictionary<byte, int> CMDLength = new Dictionary<byte, int>();

        /// <summary>
        /// 调试类型：名称 -> 调试模式码
        /// </summary>
        public static Dictionary<string, byte> DebugType = new Dictionary<string, byte>();
    }
}
