/*
 * Checks INIHelper reading and writing typed values, both in named sections and in its default
 * section. It also checks AppSetHelper changing the thread execution state that keeps the system
 * and display awake. HeldState reads back the flags currently in force, using the value
 * SetThreadExecutionState returns.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using belnelix;
using belnelix.Helper;
using Xunit;

namespace belnelix.Tests
{
    public class IniAndKeepAwakeTests
    {
        [Fact]
        public void IniValuesRoundTripInSectionsAndMissingOrBadValuesGiveTheDefault()
        {
            // A GUID in the name gives each run its own file, and the finally block deletes it.
            string name = "test-" + Guid.NewGuid().ToString("N") + ".ini";
            var ini = new INIHelper(name);
            try
            {
                Assert.True(ini.WriteStringEx("Settings", "Hostname", "127.0.0.1"));
                Assert.True(ini.WriteInt("Server", "Port", 8080));
                Assert.True(ini.WriteDouble("Server", "Ratio", 0.25));
                Assert.True(ini.WriteBool("Flags", "Enabled", true));
                // Writes without a section name go to the default section, INIHelper.strSection.
                Assert.True(ini.WriteString("Name", "station 1"));
                Assert.True(ini.WriteInt("Slots", 4));
                Assert.True(ini.WriteDouble("Scale", 1.5));
                Assert.True(ini.WriteBool("Debug", true));
                // Writing Port again replaces the earlier entry, so only one Port= line remains.
                Assert.True(ini.WriteInt("Server", "Port", 9090));
                Assert.True(ini.WriteStringEx("Server", "Text", "abc"));

                // Section and key names match regardless of case.
                Assert.Equal("127.0.0.1", ini.ReadStringEx("settings", "hostname"));
                Assert.Equal(9090, ini.ReadIntEx("Server", "Port"));
                Assert.Equal(0.25, ini.ReadDouble("Server", "Ratio", 1));
                Assert.True(ini.ReadBoolEx("Flags", "Enabled", false));
                Assert.Equal("station 1", ini.ReadString("Name"));
                Assert.Equal(4, ini.ReadInt("Slots"));
                Assert.Equal(1.5, ini.ReadDouble("Scale", 0));
                Assert.True(ini.ReadBool("Debug"));
                Assert.Equal(4, ini.ReadIntEx(INIHelper.strSection, "slots"));
                Assert.Equal("none", ini.ReadStringEx("Server", "Missing", "none"));
                // A value that does not parse as an int, or a missing section, gives the fallback
                // 7.
                Assert.Equal(7, ini.ReadIntEx("Server", "Text", 7));
                Assert.Equal(7, ini.ReadIntEx("NoSection", "Port", 7));
                Assert.Single(File.ReadAllLines(ini.m_IniFile), line => line.StartsWith("Port="));

                // Rewriting the file by hand shows that reads and writes use the file on disk and
                // that the default section is SysPara.
                File.WriteAllText(ini.m_IniFile, "[SysPara]\r\nB=2");
                Assert.True(ini.WriteString("C", "3"));
                Assert.Equal("2", ini.ReadString("B"));
                Assert.Equal("3", ini.ReadString("C"));
            }
            finally
            {
                File.Delete(ini.m_IniFile);
            }
        }

        [DllImport("kernel32")]
        private static extern uint SetThreadExecutionState(uint esFlags);

        private static uint HeldState()
        {
            return SetThreadExecutionState(0);
        }

        [Fact]
        public void KeepAwakeSetsTheThreadExecutionState()
        {
            // These are the continuous, system-required and display-required flags of
            // SetThreadExecutionState.
            const uint continuous = 0x80000000, system = 1, display = 2;
            AppSetHelper.PreventForCurrentThread();
            Assert.Equal(continuous | system | display, HeldState());
            // Passing false keeps the system awake but lets the display sleep.
            AppSetHelper.PreventForCurrentThread(false);
            Assert.Equal(continuous | system, HeldState());
            // Restore keeps only the continuous flag and clears both requirements; ResetIdle
            // leaves the held state unchanged.
            AppSetHelper.RestoreForCurrentThread();
            Assert.Equal(continuous, HeldState());
            AppSetHelper.ResetIdle();
            Assert.Equal(continuous, HeldState());
        }
    }
}
