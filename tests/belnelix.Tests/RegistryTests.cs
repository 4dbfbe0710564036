/*
 * Checks that ClientRegisterDataHelper reads server address and ports from the machine registry,
 * with a fallback port, and that AppSetHelper adds and removes a per-user Run entry. Both tests
 * write to the real registry; writing under LocalMachine needs administrator rights on Windows.
 */
using belnelix.Common;
using belnelix.Helper;
using Microsoft.Win32;
using Xunit;

namespace belnelix.Tests
{
    public class RegistryTests
    {
        [Fact]
        public void ServerSettingsComeFromTheRegistryWithDefaultPorts()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\vLAB3"))
            {
                key.SetValue("WebServerIp", "127.0.0.1");
                key.SetValue("WebServerPort", "8088");
                // A value that is not a number and a value that is missing both fall back to port
                // 8080.
                key.SetValue("FileServerPort", "not a number");
                key.DeleteValue("MqttBrokerPort", false);
            }

            Assert.Equal("127.0.0.1", ClientRegisterDataHelper.ReadWebServerIp());
            Assert.Equal(8088, ClientRegisterDataHelper.ReadWebServerPort());
            Assert.Equal(8080, ClientRegisterDataHelper.ReadFileServerPort());
            Assert.Equal(8080, ClientRegisterDataHelper.ReadMqttBrokerPort());
        }

        [Fact]
        public void RegisterAutoStartAddsAndRemovesTheRunValue()
        {
            const string run = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
            AppSetHelper.RegisterAutoStart(true, "belnelixTest", "/opt/app/client.exe", "-silent");
            using (var key = Registry.CurrentUser.OpenSubKey(run))
            {
                // The Run value is the executable path in quotes, followed by a space and the
                // arguments.
                Assert.Equal("\"/opt/app/client.exe\" -silent", key.GetValue("belnelixTest"));
            }

            // Passing false removes the value, and the arguments can be left out.
            AppSetHelper.RegisterAutoStart(false, "belnelixTest");
            using (var key = Registry.CurrentUser.OpenSubKey(run))
            {
                Assert.Null(key.GetValue("belnelixTest"));
            }
        }
    }
}
