using System;
using System.Collections.Generic;

namespace AntennaCtrCenter.Classes
{
    /// <summary>
    /// Commands sent to the ACU. Every frame is 0xAA 0x55, a 2-byte big-endian count of the bytes
    /// from the command code to the end of the payload, the command code, the payload, then
    /// 0x00 0x01. Multi-byte numbers are big-endian, and a double goes out as an IEEE-754 single.
    /// </summary>
    public static class CMsgs
    {
        public enum WorkMode { StandBy = 0, Work = 1, Collection = 2, RebootAnt = 3 }

        /// <summary>
        /// The codes of [DebugType] in DebugConfig.ini.
        /// </summary>
        public enum DebugMode : byte { Position = 0x01, Speed = 0x02 }

        public enum ParamsSetMode { FreshData = 0, SetValue = 1, SaveData = 2 }

        public enum HandCtrIndex { AZ = 0, EL = 1, ROLL = 2, POL = 3 }

        public enum PolMode { Horizontal = 0, Vertical = 1 }

        /// <summary>
        /// 参数槽个数
        /// </summary>
        public const int ParamsCount = 50;

        /// <summary>
        /// 设置上报报文类型
        /// </summary>
        public static bool BuildMsg(ushort cmdType, ref byte[] msg)
        {
            msg = BuildFrame(0x01, (byte)cmdType);
            return true;
        }

        /// <summary>
        /// 设置工作模式
        /// </summary>
        public static bool BuildMsg(WorkMode mode, ref byte[] msg)
        {
            msg = BuildFrame(0x02, (byte)mode);
            return true;
        }

        /// <summary>
        /// 调试：objects 的 bit0..bit3 依次为方位、俯仰、横滚、极化
        /// </summary>
        public static bool BuildMsg(DebugMode mode, byte objects, double az, double el, double roll, double pol, ref byte[] msg)
        {
            List<byte> payload = new List<byte>() { (byte)mode, objects };
            payload.AddRange(ToBigEndian(az));
            payload.AddRange(ToBigEndian(el));
            payload.AddRange(ToBigEndian(roll));
            payload.AddRange(ToBigEndian(pol));
            msg = BuildFrame(0x03, payload.ToArray());
            return true;
        }

        /// <summary>
        /// 参数刷新、设置、保存；index 超出参数槽时不生成报文
        /// </summary>
        public static bool BuildMsg(ParamsSetMode mode, ushort index, double value, ref byte[] msg)
        {
            if (index >= ParamsCount)
            {
                return false;
            }
            List<byte> payload = new List<byte>() { (byte)mode, (byte)(index >> 8), (byte)index };
            payload.AddRange(ToBigEndian(value));
            msg = BuildFrame(0x04, payload.ToArray());
            return true;
        }

        /// <summary>
        /// 手动控制使能
        /// </summary>
        public static bool BuildMsg(bool enable, ref byte[] msg)
        {
            msg = BuildFrame(0x05, (byte)(enable ? 1 : 0));
            return true;
        }

        /// <summary>
        /// 手动控制：轴及角速度
        /// </summary>
        public static bool BuildMsg(HandCtrIndex axis, double speed, ref byte[] msg)
        {
            List<byte> payload = new List<byte>() { (byte)axis };
            payload.AddRange(ToBigEndian(speed));
            msg = BuildFrame(0x06, payload.ToArray());
            return true;
        }

        /// <summary>
        /// LNB 类型及本振频率
        /// </summary>
        public static bool BuildMsg(int lnbFreq, byte lnbType, ref byte[] msg)
        {
            List<byte> payload = new List<byte>() { lnbType };
            payload.AddRange(ToBigEndian(lnbFreq));
            msg = BuildFrame(0x11, payload.ToArray());
            return true;
        }

        private static byte[] BuildFrame(byte code, params byte[] payload)
        {
            int count = payload.Length + 1;
            List<byte> frame = new List<byte>() { 0xAA, 0x55, (byte)(count >> 8), (byte)count, code };
            frame.AddRange(payload);
            frame.Add(0x00);
            frame.Add(0x01);
            return frame.ToArray();
        }

        private static byte[] ToBigEndian(double value)
        {
            return Reverse(BitConverter.GetBytes((float)value));
        }

        private static byte[] ToBigEndian(int value)
        {
            return Reverse(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// BitConverter gives the host order, so a little-endian host is reversed.
        /// </summary>
        private static byte[] Reverse(byte[] bytes)
        {
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }
    }
}
