/*
 * Checks PStrToByte on accepted hex forms, including reading from an offset inside a comma list.
 * For rejected text, the ref value must keep its earlier 0x42.
 */
using AntennaCtrCenter.Classes;
using Xunit;

namespace AntennaCtrCenter.Tests
{
    public class CConvertTests
    {
        [Theory]
        [InlineData("0x0A", 0, 0x0A)]
        [InlineData("0a", 0, 0x0A)]
        [InlineData("A", 0, 0x0A)]
        [InlineData("0x03,0XFF", 5, 0xFF)]
        public void PStrToByteParsesTheHexByteFromIndex(string str, int index, int expected)
        {
            byte value = 0x00;
            Assert.True(CConvert.PStrToByte(str, index, ref value));
            Assert.Equal((byte)expected, value);
        }

        /// <summary>
        /// Index 3 on "0A" is past the length of 2, so the range check fails before any parsing.
        /// </summary>
        [Theory]
        [InlineData("0x100", 0)]
        [InlineData("0xZZ", 0)]
        [InlineData("0x", 0)]
        [InlineData("0A", 3)]
        public void PStrToByteRefusesTextThatIsNoHexByteAndKeepsTheValue(string str, int index)
        {
            byte value = 0x42;
            Assert.False(CConvert.PStrToByte(str, index, ref value));
            Assert.Equal(0x42, value);
        }
    }
}
