using System.Globalization;

namespace AntennaCtrCenter.Classes
{
    public static class CConvert
    {
        /// <summary>
        /// Parses the hex byte written in str from position index, with or without "0x": "0x0A",
        /// "0A" and "A" all give 0x0A. Text that is no hex byte returns false and leaves value
        /// as it was.
        /// </summary>
        public static bool PStrToByte(string str, int index, ref byte value)
        {
            if (str == null || index < 0 || index > str.Length)
            {
                return false;
            }
            string hex = str.Substring(index).Trim();
            if (hex.StartsWith("0x") || hex.StartsWith("0X"))
            {
                hex = hex.Substring(2);
            }
            byte result;
            if (!byte.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out result))
            {
                return false;
            }
            value = result;
            return true;
        }
    }
}
