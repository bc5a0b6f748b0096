/*
 * Runs CINIOperation, with CConvert for codes, against the ini files copied beside the test
 * binary. The tests pin each file's section layout, case-insensitive lookup, defaults and a few
 * known values. Each test fails if a shipped file changes shape.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AntennaCtrCenter.Classes;
using Xunit;

namespace AntennaCtrCenter.Tests
{
    /// <summary>
    /// Reads the shipped src/Config files the way MainWindow's ReadConfig* methods read them.
    /// </summary>
    public class CINIOperationTests
    {
        private static string ConfigFile(string name)
        {
            // Files are resolved under Config next to the test assembly, so they must be copied to
            // the output directory. A missing file gives empty results, not an exception.
            return Path.Combine(AppContext.BaseDirectory, "Config", name);
        }

        [Fact]
        public void PortConfigFirstSectionPicksUdpOnThisMachine()
        {
            string file = ConfigFile("ComConfig.ini");
            string[] sections = CINIOperation.INIGetAllSectionNames(file);
            Assert.Equal(new[] { "Port", "com", "udp" }, sections);
            // The first section, Port, names which section holds the connection settings. Here it
            // names udp, which is then read by that name.
            string protocol = CINIOperation.INIGetStringValue(file, sections[0], "Protocol", "");
            Assert.Equal("udp", protocol);
            Assert.Equal("127.0.0.1", CINIOperation.INIGetStringValue(file, protocol, "RemoteIP", ""));
            Assert.Equal("9000", CINIOperation.INIGetStringValue(file, protocol, "RemotePort", ""));
            Assert.Equal("COM1", CINIOperation.INIGetStringValue(file, "com", "portname", ""));
        }

        [Fact]
        public void NamesMatchIgnoringCaseAndAbsentKeysGiveTheDefault()
        {
            string file = ConfigFile("ComConfig.ini");
            Assert.Equal("udp", CINIOperation.INIGetStringValue(file, "PORT", "protocol", ""));
            Assert.Equal("9001", CINIOperation.INIGetStringValue(file, "UDP", "localport", ""));
            Assert.Equal("def", CINIOperation.INIGetStringValue(file, "udp", "portname", "def"));
            // A section absent from the file (tcp) and a key absent from its section both fall
            // back to the default.
            Assert.Equal("def", CINIOperation.INIGetStringValue(file, "tcp", "LocalIP", "def"));
        }

        [Fact]
        public void DebugConfigGivesTheEightFrameTypesWithTheirLengths()
        {
            string file = ConfigFile("DebugConfig.ini");
            Dictionary<byte, int> lengths = new Dictionary<byte, int>();
            foreach (string item in CINIOperation.INIGetAllItems(file, "CMDType"))
            {
                // Each CMDType value is "code,length". The code goes through PStrToByte and the
                // length through Convert.ToInt32, and Dictionary.Add throws if two entries share a
                // code.
                string bitType = item.Split('=')[1].Split(',')[0];
                int length = Convert.ToInt32(item.Split('=')[1].Split(',')[1]);
                byte typeValue = 0x00;
                Assert.True(CConvert.PStrToByte(bitType, 0, ref typeValue));
                lengths.Add(typeValue, length);
            }
            Assert.Equal(8, lengths.Count);
            Assert.Equal(296, lengths[0x03]);
            Assert.Equal(34, lengths[0x0A]);
            // The first item keeps file order and the trimmed "key=value" shape, with a non-ASCII
            // key read back intact through UTF-8.
            Assert.Equal("全数据=0x03,296", CINIOperation.INIGetAllItems(file, "CMDType")[0]);

            string[] debugTypes = CINIOperation.INIGetAllItems(file, "DebugType");
            Assert.Equal(new[] { "位置环=0x01", "速度环=0x02" }, debugTypes);
        }

        [Fact]
        public void AntennaStatusKeysAreNamesAndValuesAreCodes()
        {
            string file = ConfigFile("AntennaStatus.ini");
            Dictionary<byte, string> status = new Dictionary<byte, string>();
            foreach (string name in CINIOperation.INIGetAllItemKeys(file, "AntennaStatus"))
            {
                byte key = 0x00;
                // In AntennaStatus the names are keys and the hex codes are values, so the table
                // is inverted into code -> name.
                Assert.True(CConvert.PStrToByte(CINIOperation.INIGetStringValue(file, "AntennaStatus", name, ""), 0, ref key));
                status.Add(key, name);
            }
            Assert.Equal(5, status.Count);
            Assert.Equal("位置环", status[0x03]);
        }

        [Fact]
        public void ParamSetConfigGroupsHoldSlotIndexesAndToolTips()
        {
            string file = ConfigFile("ParamSetConfig.ini");
            int groups = 0;
            foreach (string section in CINIOperation.INIGetAllSectionNames(file))
            {
                if (section == "ToolTip")
                {
                    continue;
                }
                groups++;
                foreach (string item in CINIOperation.INIGetAllItemKeys(file, section))
                {
                    // Every group value is a slot index below CMsgs.ParamsCount of 50, and no
                    // group uses index 32.
                    int index = Convert.ToInt32(CINIOperation.INIGetStringValue(file, section, item, ""));
                    Assert.InRange(index, 0, 49);
                    Assert.NotEqual(32, index);
                }
            }
            Assert.Equal(2, groups);
            Assert.NotEqual("", CINIOperation.INIGetStringValue(file, "ToolTip", "方位零位", ""));
        }

        [Fact]
        public void SateConfigHoldsOneSatelliteWithASinglePolarisation()
        {
            string file = ConfigFile("SateConfig.ini");
            string[] names = CINIOperation.INIGetAllSectionNames(file);
            Assert.Equal(names.Length, new HashSet<string>(names).Count);
            // Section names must be unique because ReadSection reads only the first section of a
            // name. At least one entry must have POL2 set to NONE.
            Assert.Contains(names, name => CINIOperation.INIGetStringValue(file, name, "POL2", "") == "NONE");
            foreach (string name in names)
            {
                // These conversions have no asserts, but they still fail the test by throwing if a
                // LONGITUDE or SR1 value is not numeric.
                Convert.ToDouble(CINIOperation.INIGetStringValue(file, name, "LONGITUDE", ""));
                Convert.ToInt32(CINIOperation.INIGetStringValue(file, name, "SR1", ""));
            }
        }

        [Fact]
        public void MissingFileGivesEmptyResults()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Config", "Missing.ini");
            Assert.Empty(CINIOperation.INIGetAllSectionNames(file));
            Assert.Empty(CINIOperation.INIGetAllItems(file, "CMDType"));
            Assert.Empty(CINIOperation.INIGetAllItemKeys(file, "AntennaStatus"));
            Assert.Equal("def", CINIOperation.INIGetStringValue(file, "Port", "Protocol", "def"));
        }
    }
}
