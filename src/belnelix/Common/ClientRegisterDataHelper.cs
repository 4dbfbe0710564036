/*
 * Reads client settings from fixed registry values under a LocalMachine key through one shared
 * static RegisterHelper: the task code, the client code, and the web server, file server and MQTT
 * broker addresses and ports. Each value name is the ToString of an EnumAppRegistKey member. The
 * string readers write any exception to the console and then return an empty string. The port
 * readers fall back to a fixed default whenever the value is missing or not an integer. The calls
 * are independent and need no order.
 */
using belnelix.Helper;
using System;

namespace belnelix.Common
{
    /// <summary>
    /// 客户端
    /// </summary>
    public class ClientRegisterDataHelper
    {
        /// <summary>
        /// Only the member names matter here: ToString turns them into registry value names, so
        /// renaming a member changes which value is read, while the numbers are never used.
        /// </summary>
        private enum EnumAppRegistKey
        {
            TestTaskCode =1,
            ClientUniqueCode =2,
            WebServerIp =3,
            WebServerPort =4,
            FileServerIp =5,
            FileServerPort =6,
            MqttBrokerIp =7,
            MqttBrokerPort = 8,
        }

        /// <summary>
        /// 默认的注册表读写助手
        /// </summary>
        static readonly RegisterHelper RegisterHelper = new RegisterHelper(@"Software\vLAB3", RegisterHelper.RegDomain.LocalMachine);


        #region 任务码 ReadTestTaskCode()


        /// <summary>
        /// 读取手动写入的TaskCode
        /// </summary>
        /// <returns></returns>
        private static string ReadTestTaskCode()
        {
            var rt = string.Empty;
            try
            {
                // If the read yields null, the null-conditional ToString sets rt to null rather
                // than empty, so callers can get null for a missing value and string.Empty only
                // when the read throws.
                rt = RegisterHelper.ReadRegeditKey(EnumAppRegistKey.TestTaskCode.ToString())?.ToString();
            }
            catch (Exception ex)
            {
                // The exception is written without a newline and swallowed; rt is still
                // string.Empty at this point.
                Console.Write(ex.Info());
            }
            return rt;
        } 
        #endregion

        #region 读取客户端唯一码
        /// <summary>
        /// 读取ClientCode
        /// </summary> 
        private static string ReadClientUniqueCode()
        {
            var rt = string.Empty;
            try
            {
                rt = RegisterHelper.ReadRegeditKey(EnumAppRegistKey.ClientUniqueCode.ToString())?.ToString();

            }
            catch (Exception ex)
            {
                Console.Write(ex.Info());
            }
            return rt;
        }
        #endregion


        #region Web_Server数据读取
        /// <summary>
        /// WebServerIp
        /// </summary> 
        public static string ReadWebServerIp()
        {
            var rt = string.Empty;
            try
            {
                rt = RegisterHelper.ReadRegeditKey(EnumAppRegistKey.WebServerIp.ToString())?.ToString();

            }
            catch (Exception ex)
            {
                Console.Write(ex.Info());
            }
            return rt;
        }

        /// <summary>
        /// WebServerPort
        /// </summary> 
        public static int ReadWebServerPort()
        {
            // 80 is returned whenever the value is missing, unparsable or the read throws; for
            // example "abc" gives 80 while "8081" gives 8081.
            int rt = 80;
            try
            {
                var sPort = RegisterHelper.ReadRegeditKey(EnumAppRegistKey.WebServerPort.ToString())?.ToString();
                if (sPort == null)
                {
                    // Throwing here sends a missing value into the same empty catch as a parse
                    // failure, so rt keeps its default.
                    throw new InvalidOperationException();
                }
                // int.Parse throws FormatException or OverflowException on bad text, and both are
                // caught below; any int it returns is kept as is.
                rt = int.Parse(sPort);
            }
            catch
            {


            }
            return rt;
        }


        #endregion
        #region File_Server数据读取
        /// <summary>
        /// FileServerIp
        /// </summary> 
        public static string ReadFileServerIp()
        {
            var rt = string.Empty;
            try
            {
                rt = RegisterHelper.ReadRegeditKey(EnumAppRegistKey.FileServerIp.ToString())?.ToString();

            }
            catch (Exception ex)
            {
                Console.Write(ex.Info());
            }
            return rt;
        }

        /// <summary>
        /// FileServerPort
        /// </summary> 
        public static int ReadFileServerPort()
        {
            // This default is used when the value is missing or unparsable, through the same
            // fallback path as the web server port.
            int rt = 8080;
            try
            {
                var sPort = RegisterHelper.ReadRegeditKey(EnumAppRegistKey.FileServerPort.ToString())?.ToString();
                if (sPort == null)
                {
                    throw new InvalidOperationException();
                }
                rt = int.Parse(sPort);
            }
            catch
            {


            }
            return rt;
        }
        #endregion

        #region MqttBroker数据读取
        /// <summary>
        /// MqttBrokerIp
        /// </summary> 
        public static string ReadMqttBrokerIp()
        {
            var rt = string.Empty;
            try
            {
                rt = RegisterHelper.ReadRegeditKey(EnumAppRegistKey.MqttBrokerIp.ToString())?.ToString();
            }
            catch (Exception ex)
            {
                Console.Write(ex.Info());
            }
            return rt;
        }

        /// <summary>
        /// MqttBrokerPort
        /// </summary> 
        public static int ReadMqttBrokerPort()
        {
            // This reader shares the 8080 default with the file server port.
            int rt = 8080;
            try
            {
                var sPort = RegisterHelper.ReadRegeditKey(EnumAppRegistKey.MqttBrokerPort.ToString())?.ToString();
                if (sPort == null)
                {
                    throw new InvalidOperationException();
                }
                rt = int.Parse(sPort);
            }
            catch
            {
            }
            return rt;
        }
        #endregion
    }
}
