/*
 * Builds one frame per BuildMsg overload and compares every byte, pinning the header, length,
 * code, big-endian payload and trailer.
 */
using AntennaCtrCenter.Classes;
using Xunit;

namespace AntennaCtrCenter.Tests
{
    /// <summary>
    /// One test a command: the whole frame that goes to the ACU.
    /// </summary>
    public class CMsgsTests
    {
        [Fact]
        public void CmdTypeFrameCarriesTheTypeByte()
        {
            byte[] msg = null;
            Assert.True(CMsgs.BuildMsg((ushort)0x0A, ref msg));
            // Count 0x0002 covers the command code 0x01 and the one payload byte 0x0A.
            Assert.Equal(new byte[] { 0xAA, 0x55, 0x00, 0x02, 0x01, 0x0A, 0x00, 0x01 }, msg);
        }

        [Fact]
        public void WorkModeFrameCarriesTheMode()
        {
            byte[] msg = null;
            Assert.True(CMsgs.BuildMsg(CMsgs.WorkMode.Collection, ref msg));
            Assert.Equal(new byte[] { 0xAA, 0x55, 0x00, 0x02, 0x02, 0x02, 0x00, 0x01 }, msg);
        }

        [Fact]
        public void DebugFrameCarriesModeObjectsAndFourBigEndianSingles()
        {
            byte[] msg = null;
            Assert.True(CMsgs.BuildMsg(CMsgs.DebugMode.Position, 0x05, 1.5, -2, 0, 0.25, ref msg));
            // As singles, 1.5, -2, 0 and 0.25 are 3FC00000, C0000000, 00000000 and 3E800000. With
            // the code, mode and objects bytes, the count is 1 + 2 + 16 = 19 = 0x13.
            Assert.Equal(new byte[]
            {
                0xAA, 0x55, 0x00, 0x13, 0x03, 0x01, 0x05,
                0x3F, 0xC0, 0x00, 0x00, 0xC0, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x3E, 0x80, 0x00, 0x00,
                0x00, 0x01
            }, msg);
        }

        [Fact]
        public void ParamsFrameCarriesModeIndexAndUnscaledValue()
        {
            byte[] msg = null;
            Assert.True(CMsgs.BuildMsg(CMsgs.ParamsSetMode.SetValue, 32, 5.0, ref msg));
            // Index 32 goes out as 0x00 0x20, and 5.0 goes out as the single 40A00000, the value
            // sent as given.
            Assert.Equal(new byte[] { 0xAA, 0x55, 0x00, 0x08, 0x04, 0x01, 0x00, 0x20, 0x40, 0xA0, 0x00, 0x00, 0x00, 0x01 }, msg);
        }

        [Fact]
        public void ParamsIndexOutsideTheFiftySlotsBuildsNothing()
        {
            byte[] msg = null;
            // Index 49, the last slot, is accepted.
            Assert.True(CMsgs.BuildMsg(CMsgs.ParamsSetMode.SetValue, 49, 0, ref msg));
            msg = null;
            // Index 50 equals ParamsCount, so the overload returns false and msg stays null.
            Assert.False(CMsgs.BuildMsg(CMsgs.ParamsSetMode.SetValue, 50, 0, ref msg));
            Assert.Null(msg);
        }

        [Fact]
        public void HandControlEnableFrameCarriesOneOrZero()
        {
            byte[] msg = null;
            Assert.True(CMsgs.BuildMsg(true, ref msg));
            // The true and false frames differ only in the payload byte.
            Assert.Equal(new byte[] { 0xAA, 0x55, 0x00, 0x02, 0x05, 0x01, 0x00, 0x01 }, msg);
            Assert.True(CMsgs.BuildMsg(false, ref msg));
            Assert.Equal(new byte[] { 0xAA, 0x55, 0x00, 0x02, 0x05, 0x00, 0x00, 0x01 }, msg);
        }

        [Fact]
        public void HandControlFrameCarriesAxisAndSpeed()
        {
            byte[] msg = null;
            Assert.True(CMsgs.BuildMsg(CMsgs.HandCtrIndex.EL, -1.0, ref msg));
            // EL is 1, and -1.0 as a single is BF800000.
            Assert.Equal(new byte[] { 0xAA, 0x55, 0x00, 0x06, 0x06, 0x01, 0xBF, 0x80, 0x00, 0x00, 0x00, 0x01 }, msg);
        }

        [Fact]
        public void LnbFrameCarriesTypeAndFrequency()
        {
            byte[] msg = null;
            Assert.True(CMsgs.BuildMsg(9750000, (byte)3, ref msg));
            // 9750000 is 0x0094C5F0, sent as a big-endian int after the type byte 3.
            Assert.Equal(new byte[] { 0xAA, 0x55, 0x00, 0x06, 0x11, 0x03, 0x00, 0x94, 0xC5, 0xF0, 0x00, 0x01 }, msg);
        }
    }
}
