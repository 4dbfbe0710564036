/*
 * Tells a window which power and device notifications to send and turns the matching Windows
 * messages into EventDefinedClass records passed to an optional callback. RegisterNotify must run
 * first with the window handle, so that Windows starts sending power-setting and device-interface
 * messages to that window. WndProc, whose signature fits a window-message hook, is then called for
 * each message. It fills a record, and only messages that set GeneralInfo reach the callback
 * stored at construction. A WM_QUERYENDSESSION record, once delivered, also logs and ends the
 * process.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace belnelix.Helper
{
    public class SystemNotifyEventHelper : IDisposable
    {
        /// <summary>
        /// Receives each event record that WndProc builds. It is called synchronously, on the
        /// thread that dispatched the window message.
        /// </summary>
        public delegate void CallBackEventMessage(EventDefinedClass eventMessage);
        /// <summary>
        /// Stays null when no callback is given, in which case WndProc still builds records but
        /// delivers them nowhere.
        /// </summary>
        private CallBackEventMessage callBackEventMessage;
        #region
        public SystemNotifyEventHelper(CallBackEventMessage callBackEvent = null)
        {
            callBackEventMessage = callBackEvent;
        }
        /// <summary>
        /// 注册电量、电源状态、液晶屏状态、USB Event 事件。
        /// 分别需要调用RegisterPowerSettingNotification、RegisterDeviceNotification
        /// </summary>
        /// <param name="hWnd">窗口句柄</param>
        public void RegisterNotify(IntPtr hWnd)
        {
            // With flag 0 the handle is a window. Each registered setting later arrives as
            // WM_POWERBROADCAST with PBT_POWERSETTINGCHANGE, and WndProc tells the three apart by
            // the GUID in the setting structure.
            NotifyWin32.RegisterPowerSettingNotification(hWnd, ref NotifyWin32.GUID_LID_ACTION, 0);//Lid底壳
            NotifyWin32.RegisterPowerSettingNotification(hWnd, ref NotifyWin32.GUID_ACDC_POWER_SOURCE, 0);//电源
            NotifyWin32.RegisterPowerSettingNotification(hWnd, ref NotifyWin32.GUID_BATTERY_PERCENTAGE_REMAINING, 0); //GUID_BATTERY_PERCENTAGE_REMAINING

            // USB变化检测,USB检测设备接入还需调用RegisterDeviceNotification
            var db = new NotifyWin32.DEV_BROADCAST_DEVICEINTERFACE()
            {
                dbcc_size = 0,
                dbcc_classguid = new Guid(),
                dbcc_devicetype = NotifyWin32.DBT_DEVTYP_DEVICEINTERFACE,
                dbcc_name = null,
                dbcc_reserved = 0
            };

            // The size has to be the marshaled size and has to be set before the copy below, so
            // that the unmanaged filter carries it.
            db.dbcc_size = Marshal.SizeOf(db);
            IntPtr devBroadcastDeviceinterface = Marshal.AllocHGlobal(db.dbcc_size);
            Marshal.StructureToPtr(db, devBroadcastDeviceinterface, true);

            // Arrivals and removals matching this interface-type filter reach the same window as
            // WM_DEVICECHANGE, which WndProc decodes. The flags value is passed as written.
            var rs =NotifyWin32.RegisterDeviceNotification(hWnd, devBroadcastDeviceinterface, 0x14);
            // The filter is only read during the call, so its buffer is freed right after.
            Marshal.FreeHGlobal(devBroadcastDeviceinterface);
        }

        /// <summary>
        /// Builds one default record per message and fills it in only for known message and code
        /// pairs. It always returns IntPtr.Zero and never changes handled.
        /// </summary>
        public IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            try
            {
                // EventSource is the message number in decimal. GeneralInfo is left unset, so any
                // message not matched below fails the check after the switch and is dropped.
                EventDefinedClass eventdefined = new EventDefinedClass
                {
                    EventType = EventTypeEnum.WndProcNotify,
                    TimeStamp = DateTime.Now,
                    Level = EventLogEntryType.Information.ToString(),
                    EventSource = msg.ToString(),
                    EventId = "0",
                    ParamInfo = ""
                };
                // EventTask numbering restarts within each message family, so "0" means different
                // things for power, device and system messages. Consumers need EventSource and
                // EventId to tell the cases apart.
                switch (msg)
                {
                    /* 
                    * 电源事件
                    */
                    case NotifyWin32.WM_POWERBROADCAST: // 电源广播事件
                        // For power messages EventId holds the PBT code in decimal.
                        eventdefined.EventId = wParam.ToInt32().ToString();
                        // PBT codes not listed here, including the resume-from-suspend code named
                        // in the comment below, leave GeneralInfo empty and raise no event.
                        switch (wParam.ToInt32())
                        {
                            /* 
                                * Windows 恢复时会促发PBT_APMRESUMEAUTOMATIC和PBT_APMRESUMESUSPEND。
                                * 因此不宜在此处进行需要用户响应的UI作业(可获取数据操作)
                                */
                            case NotifyWin32.PBT_APMSUSPEND: // 系统电源即将进入休眠或关机
                                eventdefined.EventTask = "0";
                                eventdefined.GeneralInfo = "System is entering to sleep or hibernation.";
                                break;
                            case NotifyWin32.PBT_APMRESUMEAUTOMATIC: // 休眠或关机后自动恢复
                                eventdefined.EventTask = "0";
                                eventdefined.GeneralInfo = "System is resuming from sleep or hibernation.";
                                break;
                            case NotifyWin32.PBT_POWERSETTINGCHANGE: //系统电源设置项事件改变
                                // lParam points to a setting structure only for this PBT code,
                                // which is why it is read inside this case and not earlier.
                                NotifyWin32.POWERBROADCAST_SETTING bs = (NotifyWin32.POWERBROADCAST_SETTING)Marshal.PtrToStructure(lParam, typeof(NotifyWin32.POWERBROADCAST_SETTING));

                                // Only the three GUIDs registered in RegisterNotify are
                                // recognised. Any other GUID leaves GeneralInfo empty.
                                if (bs.PowerSetting == NotifyWin32.GUID_LID_ACTION)
                                {
                                    // Data is compared by its string form, so values other than 0
                                    // and 1 produce no event. For example, Data 1 gives EventTask
                                    // "1" and "Lid status: Opened.".
                                    switch (bs.Data.ToString())
                                    {
                                        case "0":
                                            eventdefined.EventTask = "0";
                                            eventdefined.GeneralInfo = "Lid status: Closed.";
                                            break;
                                        case "1":
                                            eventdefined.EventTask = "1";
                                            eventdefined.GeneralInfo = "Lid status: Opened.";
                                            break;
                                    }
                                }//Lid底盖
                                else if(bs.PowerSetting == NotifyWin32.GUID_ACDC_POWER_SOURCE)
                                {
                                    // Lid outcomes use tasks 0 and 1, power source uses 2 and 3,
                                    // and battery uses 4, so all five setting outcomes have
                                    // distinct EventTask values.
                                    switch (bs.Data.ToString())
                                    {
                                        case "0":
                                            eventdefined.EventTask = "2";
                                            eventdefined.GeneralInfo = "Power source: AC.";
                                            break;
                                        case "1":
                                            eventdefined.EventTask = "3";
                                            eventdefined.GeneralInfo = "Power source: DC.";
                                            break;
                                    }
                                }//AC连接或断开
                                else if(bs.PowerSetting == NotifyWin32.GUID_BATTERY_PERCENTAGE_REMAINING)
                                {
                                    //剩余电池电量
                                    eventdefined.EventTask = "4";
                                    // For example, Data 57 gives "Battery percentage remaining
                                    // 57%." Every battery report is delivered, whatever its value.
                                    eventdefined.GeneralInfo = string.Format("Battery percentage remaining {0}%.", bs.Data.ToString());
                                } //Bettery
                                break;
                        }
                        break;
                    /*
                     * USB/设备事件
                     */
                    case NotifyWin32.WM_DEVICECHANGE: // 即插即用设备事件
                        // For device messages EventId holds the DBT code in decimal, which is what
                        // separates arrival from removal, since both share EventTask values.
                        eventdefined.EventId = wParam.ToInt32().ToString();
                        // lParam can be zero for some WM_DEVICECHANGE codes. The default header
                        // then has size 0, which the branches below treat as nothing to decode.
                        // Only the header is read first, to learn which larger structure lParam
                        // really holds.
                        var hdr = (lParam == IntPtr.Zero) ? new NotifyWin32.DEV_BROADCAST_HDR() : (NotifyWin32.DEV_BROADCAST_HDR)Marshal.PtrToStructure(lParam, typeof(NotifyWin32.DEV_BROADCAST_HDR));
                        // DBT codes other than arrival and remove-complete produce no event.
                        switch (wParam.ToInt32())
                        {
                            case NotifyWin32.DBT_DEVICEARRIVAL: // 激活新的设备
                                // A zero size means there was no structure at lParam, so no event
                                // is raised.
                                if (hdr.dbcc_size != 0)
                                {
                                    switch (hdr.dbcc_devicetype)
                                    {
                                        case NotifyWin32.DBT_DEVTYP_VOLUME: //新的逻辑卷被检测到
                                            // The full structure is re-read from the same lParam,
                                            // because each device-type structure begins with the
                                            // header read above.
                                            NotifyWin32.DEV_BROADCAST_VOLUME vol = (NotifyWin32.DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(lParam, typeof(NotifyWin32.DEV_BROADCAST_VOLUME));
                                            eventdefined.EventTask = "0";
                                            eventdefined.GeneralInfo = string.Format("Logical volume inserted.");
                                            // The mask is written in binary with bit 0 rightmost.
                                            // For example, a mask of 8 becomes "1000".
                                            eventdefined.ParamInfo = Convert.ToString(vol.dbch_Unitmask, 2);
                                            break;
                                        case NotifyWin32.DBT_DEVTYP_OEM: // OEM定义的设备
                                            NotifyWin32.DEV_BROADCAST_OEM oem = (NotifyWin32.DEV_BROADCAST_OEM)Marshal.PtrToStructure(lParam, typeof(NotifyWin32.DEV_BROADCAST_OEM));
                                            eventdefined.EventTask = "1";
                                            eventdefined.GeneralInfo = string.Format("OEM or IHV defined device enabled.");
                                            // Both values are written in uppercase hex. For
                                            // example, 26 becomes "1A".
                                            eventdefined.ParamInfo = string.Format("identifier:{0} suppfunc:{1}", oem.dbco_identifier.ToString("X"), oem.dbco_suppfunc.ToString("X"));
                                            break;
                                        case NotifyWin32.DBT_DEVTYP_PORT: // 设备串口被激活
                                            NotifyWin32.DEV_BROADCAST_PORT port = (NotifyWin32.DEV_BROADCAST_PORT)Marshal.PtrToStructure(lParam, typeof(NotifyWin32.DEV_BROADCAST_PORT));
                                            eventdefined.EventTask = "2";
                                            eventdefined.GeneralInfo = string.Format("Port device (serial or parallel) enabled.");
                                            // The fixed name buffer is decoded as UTF-16 and cut
                                            // at the first NUL, which drops the padding. If there
                                            // is no NUL, the whole decoded text is kept.
                                            eventdefined.ParamInfo = string.Format("{0}", System.Text.Encoding.Unicode.GetString(port.dbcp_name).Split('\0')[0]);
                                            break;
                                        case NotifyWin32.DBT_DEVTYP_HANDLE: // 文件系统句柄
                                            // Only the message is recorded for handles, and
                                            // ParamInfo stays empty.
                                            NotifyWin32.DEV_BROADCAST_HANDLE hnd = (NotifyWin32.DEV_BROADCAST_HANDLE)Marshal.PtrToStructure(lParam, typeof(NotifyWin32.DEV_BROADCAST_HANDLE));
                                            eventdefined.EventTask = "3";
                                            eventdefined.GeneralInfo = string.Format("File system handle increased.");
                                            break;
                                        case NotifyWin32.DBT_DEVTYP_DEVICEINTERFACE: // 设备接口类
                                            NotifyWin32.DEV_BROADCAST_DEVICEINTERFACE deviceInterface = (NotifyWin32.DEV_BROADCAST_DEVICEINTERFACE)Marshal.PtrToStructure(lParam, typeof(NotifyWin32.DEV_BROADCAST_DEVICEINTERFACE));
                                            eventdefined.EventTask = "4";
                                            eventdefined.GeneralInfo = string.Format("Device enabled.");
                                            // Gives a registry-derived friendly name when one can
                                            // be found, and otherwise the raw interface path.
                                            eventdefined.ParamInfo = string.Format("{0}", GetDeviceName(deviceInterface));
                                            break;
                                    }
                                }
                                break;
                            // Removal repeats the arrival branch with the same EventTask code for
                            // each device type. Only the EventId and the message wording differ.
                            case NotifyWin32.DBT_DEVICEREMOVECOMPLETE: // 当设备被移除时被调用
                                if (hdr.dbcc_size != 0)
                                {
                                    switch (hdr.dbcc_devicetype)
                                    {
                                        case NotifyWin32.DBT_DEVTYP_VOLUME: // 逻辑卷被移除
                                            NotifyWin32.DEV_BROADCAST_VOLUME vol = (NotifyWin32.DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(lParam, typeof(NotifyWin32.DEV_BROADCAST_VOLUME));
                                            eventdefined.EventTask = "0";
                                            eventdefined.GeneralInfo = string.Format("Logical volume removed."); //逻辑卷被移除.
                                            eventdefined.ParamInfo = string.Format("{0}", Convert.ToString(vol.dbch_Unitmask, 2));
                                            break;
                                        case NotifyWin32.DBT_DEVTYP_OEM: // OEM定义的设备
                                            NotifyWin32.DEV_BROADCAST_OEM oem = (NotifyWin32.DEV_BROADCAST_OEM)Marshal.PtrToStructure(lParam, typeof(NotifyWin32.DEV_BROADCAST_OEM)); //OEM定义的设备逻辑卷
                                            eventdefined.EventTask = "1";
                                            eventdefined.GeneralInfo = string.Format("OEM or IHV defined device disabled.");
                                            eventdefined.ParamInfo = string.Format("identifier:{0} suppfunc:{1}", oem.dbco_identifier.ToString("X"), oem.dbco_suppfunc.ToString("X"));
                                            break;
                                        case NotifyWin32.DBT_DEVTYP_PORT: // 串口设备被移除
                                            NotifyWin32.DEV_BROADCAST_PORT port = (NotifyWin32.DEV_BROADCAST_PORT)Marshal.PtrToStructure(lParam, typeof(NotifyWin32.DEV_BROADCAST_PORT));
                                            eventdefined.EventTask = "2";
                                            eventdefined.GeneralInfo = string.Format("Port device (serial or parallel) disabled."); //串行或并口设备被移除.
                                            eventdefined.ParamInfo = string.Format("{0}", System.Text.Encoding.Unicode.GetString(port.dbcp_name).Split('\0')[0]);
                                            break;
                                        case NotifyWin32.DBT_DEVTYP_HANDLE: // 文件系统句柄被移除
                                            NotifyWin32.DEV_BROADCAST_HANDLE hnd = (NotifyWin32.DEV_BROADCAST_HANDLE)Marshal.PtrToStructure(lParam, typeof(NotifyWin32.DEV_BROADCAST_HANDLE));
                                            eventdefined.EventTask = "3";
                                            eventdefined.GeneralInfo = string.Format("File system handle descresed.");
                                            break;
                                        case NotifyWin32.DBT_DEVTYP_DEVICEINTERFACE: // 设备接口类被移除
                                            NotifyWin32.DEV_BROADCAST_DEVICEINTERFACE deviceInterface = (NotifyWin32.DEV_BROADCAST_DEVICEINTERFACE)Marshal.PtrToStructure(lParam, typeof(NotifyWin32.DEV_BROADCAST_DEVICEINTERFACE));
                                            eventdefined.EventTask = "4";
                                            eventdefined.GeneralInfo = string.Format("Device disabled.");
                                            eventdefined.ParamInfo = string.Format("{0}", GetDeviceName(deviceInterface));
                                            break;
                                    }
                                }
                                break;
                        }
                        break;
                    /*
                     * Windows系统事件
                     */
                    case NotifyWin32.WM_DISPLAYCHANGE:
                        eventdefined.EventTask = "0";
                        eventdefined.GeneralInfo = string.Format("System display resolution changed.");
                        // The size is read from the current primary screen, not from the message
                        // parameters. For example, it gives "1920x1080".
                        eventdefined.ParamInfo = string.Format("{0}", System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width.ToString() + "x" + System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height.ToString());
                        break;
                    case NotifyWin32.WM_TIMECHANGE:
                        eventdefined.EventTask = "0";
                        eventdefined.GeneralInfo = string.Format("System time changed.");
                        break;
                    // The message number is written as a literal because no named constant is used
                    // for it.
                    case 0x41: // WM_COMPACTING
                        eventdefined.EventTask = "0";
                        eventdefined.GeneralInfo = string.Format("System memory too low.");
                        break;
                    // This is the only record that leads to process exit, further down.
                    case NotifyWin32.WM_QUERYENDSESSION:
                        eventdefined.EventTask = "0";
                        eventdefined.GeneralInfo = string.Format("System shutdown functions has been called.");
                        break;
                }
                // Records with no GeneralInfo are unmatched messages or codes and are silently
                // dropped.
                if (!string.IsNullOrEmpty(eventdefined.GeneralInfo))
                {
                    // The callback runs before the shutdown check, so it sees the shutdown record
                    // before the process ends.
                    callBackEventMessage?.Invoke(eventdefined);
                    // Shutdown is detected by comparing the decimal message number stored in
                    // EventSource. The case-insensitive comparison has no effect on digits.
                    if(eventdefined.EventSource.Equals(NotifyWin32.WM_QUERYENDSESSION.ToString(),StringComparison.CurrentCultureIgnoreCase))
                    {
                        GARVERALog.Log("System shutdown---client exist", SharedGarveraEntity.Enum.EnumMessageLevel.INFO);
                        // This ends the process with exit code 1 from inside the message handler,
                        // so the message never returns. The exit happens whether or not a callback
                        // is set.
                        Environment.Exit(1);
                    }                   
                }
            }
            catch (Exception e)
            {
                // Marshaling, registry and callback exceptions are all printed and swallowed, so
                // the hook keeps running. If the callback throws on a shutdown record, the exit is
                // skipped.
                Console.WriteLine(e.Info());
            }

            // Zero is returned for every message, handled or not.
            return IntPtr.Zero;
        }
        /// <summary>
        /// Decodes the UTF-16 name and cuts it at the first NUL. If no NUL is present, IndexOf
        /// returns -1 and Substring throws.
        /// </summary>
        private string Dbcc_Name(NotifyWin32.DEV_BROADCAST_DEVICEINTERFACE dvi)
        {
            string rs = System.Text.Encoding.Unicode.GetString(dvi.dbcc_name);
            return rs.Substring(0, rs.IndexOf("\0"));
        }
        /// <summary>
        /// 尝试获取设备名DeviceManage/properties/friendlyname
        /// </summary>
        /// <param name="dvi"></param>
        /// <returns></returns>
        private string GetDeviceName(NotifyWin32.DEV_BROADCAST_DEVICEINTERFACE dvi)
        {
            // Decoding happens before the try block, so the catch can still return the untruncated
            // text.
            string param = System.Text.Encoding.Unicode.GetString(dvi.dbcc_name);
            try
            {
                // If there is no NUL, Substring throws here and the catch returns the full decoded
                // buffer.
                param = param.Substring(0, param.IndexOf("\0"));
                // For example, "\\?\USB#VID_1234&PID_5678#ABC#{guid}" splits into four parts: the
                // prefixed enumerator, the device id, the instance id and the class GUID.
                string[] parts = param.Split('#');
                // Paths without at least three '#'-separated parts cannot form a registry key, so
                // they are returned unchanged.
                if (parts.Length < 3) return param;

                //peel out the registry key name we'll use to look up
                string enumerator = parts[0].Substring(parts[0].IndexOf("?\\") + 2);   //ignore the \\?\ part at the beginning
                // Given the example above, deviceId is "VID_1234&PID_5678" and instanceId is
                // "ABC".
                string deviceId = parts[1];
                string instanceId = parts[2];
                // The example gives SYSTEM\CurrentControlSet\Enum\USB\VID_1234&PID_5678\ABC under
                // HKEY_LOCAL_MACHINE.
                string keyPath = @"SYSTEM\CurrentControlSet\Enum\" + enumerator + "\\" + deviceId + "\\" + instanceId;
                // The key is opened read-only. A missing key gives null and leads to the raw path,
                // while access errors throw and end in the catch.
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath);
                string strValue = string.Empty;
                if (regKey != null)
                {
                    // FriendlyName is preferred, and DeviceDesc is read only when FriendlyName is
                    // absent.
                    object obj = regKey.GetValue("FriendlyName");
                    if (obj != null)
                        strValue += obj.ToString();
                    else
                    {
                        obj = regKey.GetValue("DeviceDesc");
                        if (obj != null)
                            strValue += string.IsNullOrEmpty(strValue) ? obj.ToString() : string.Format(",{0}", obj.ToString());
                    }
                    regKey.Close();
                }
                // Gives "Device:<name> Detail:<path>" when a name was found, and otherwise just
                // the truncated path.
                return string.IsNullOrEmpty(strValue) ? param : (string.Format("Device:{0} Detail:{1}", strValue, param));
            }
            catch
            {
                return param;
            }
        }


        #region IDisposable Support
        /// <summary>
        /// Makes Dispose idempotent, so later calls do nothing.
        /// </summary>
        private bool disposedValue = false; // 检测冗余的调用
        /// <summary>
        /// The disposing branch is empty, so disposal only sets the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// This is an explicit interface implementation, so callers must use a using block or cast
        /// to IDisposable to dispose.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
    }
}
