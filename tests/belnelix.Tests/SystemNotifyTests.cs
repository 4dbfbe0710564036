/*
 * Drives SystemNotifyEventHelper.WndProc directly with hand-built window messages and checks the
 * event records it hands to its callback. Feed copies a Win32 broadcast structure into unmanaged
 * memory as lParam, runs one message through a fresh helper, and returns whatever was recorded.
 * Lid, volume, port, display and unknown messages are each covered.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using belnelix.Helper;
using Xunit;

namespace belnelix.Tests
{
    public class SystemNotifyTests
    {
        /// <summary>
        /// One helper per call, with records.Add as its callback, so each call returns only the
        /// records that single message produced.
        /// </summary>
        private static List<EventDefinedClass> Feed(int msg, int wParam, object lParamStruct)
        {
            var records = new List<EventDefinedClass>();
            var helper = new SystemNotifyEventHelper(records.Add);
            IntPtr lParam = IntPtr.Zero;
            if (lParamStruct != null)
            {
                // The structure is copied into unmanaged memory because WndProc reads lParam as a
                // pointer. The memory is freed in finally even when the assertion fails.
                lParam = Marshal.AllocHGlobal(Marshal.SizeOf(lParamStruct));
                Marshal.StructureToPtr(lParamStruct, lParam, false);
            }
            bool handled = false;
            try
            {
                // WndProc returns IntPtr.Zero for every message fed here.
                Assert.Equal(IntPtr.Zero, helper.WndProc(new IntPtr(1), msg, new IntPtr(wParam), lParam, ref handled));
            }
            finally
            {
                if (lParam != IntPtr.Zero) Marshal.FreeHGlobal(lParam);
            }
            return records;
        }

        [Fact]
        public void WndProcDecodesLidVolumeAndIgnoresUnknownMessages()
        {
            // Lid data 0 is reported as "Closed". EventSource and EventId are the message and
            // wParam numbers as strings.
            var lid = Feed(NotifyWin32.WM_POWERBROADCAST, NotifyWin32.PBT_POWERSETTINGCHANGE,
                new NotifyWin32.POWERBROADCAST_SETTING { PowerSetting = NotifyWin32.GUID_LID_ACTION, DataLength = 4, Data = 0 });
            Assert.Single(lid);
            Assert.Equal("Lid status: Closed.", lid[0].GeneralInfo);
            Assert.Equal(NotifyWin32.WM_POWERBROADCAST.ToString(), lid[0].EventSource);
            Assert.Equal(NotifyWin32.PBT_POWERSETTINGCHANGE.ToString(), lid[0].EventId);
            Assert.Equal(EventTypeEnum.WndProcNotify, lid[0].EventType);

            // The unit mask 20 is 10100 in binary, and ParamInfo reports the mask in that binary
            // form.
            var volume = new NotifyWin32.DEV_BROADCAST_VOLUME { dbch_Unitmask = 20, dbcv_devicetype = NotifyWin32.DBT_DEVTYP_VOLUME };
            // The size field is set to the marshalled size of the structure before it is sent.
            volume.dbcv_size = Marshal.SizeOf(volume);
            var arrival = Feed(NotifyWin32.WM_DEVICECHANGE, NotifyWin32.DBT_DEVICEARRIVAL, volume);
            Assert.Single(arrival);
            Assert.Equal("Logical volume inserted.", arrival[0].GeneralInfo);
            Assert.Equal("10100", arrival[0].ParamInfo);
            Assert.Equal("0", arrival[0].EventTask);

            // The port name is UTF-16 in a zero-filled 255-byte buffer, and the expected "COM7"
            // has no trailing padding.
            var name = new byte[255];
            System.Text.Encoding.Unicode.GetBytes("COM7").CopyTo(name, 0);
            var port = new NotifyWin32.DEV_BROADCAST_PORT { dbcp_devicetype = NotifyWin32.DBT_DEVTYP_PORT, dbcp_name = name };
            port.dbcp_size = Marshal.SizeOf(port);
            Assert.Equal("COM7", Feed(NotifyWin32.WM_DEVICECHANGE, NotifyWin32.DBT_DEVICEARRIVAL, port)[0].ParamInfo);
            // Arrival and completed removal both report the port name.
            Assert.Equal("COM7", Feed(NotifyWin32.WM_DEVICECHANGE, NotifyWin32.DBT_DEVICEREMOVECOMPLETE, port)[0].ParamInfo);

            // A message the helper does not handle produces no record.
            Assert.Empty(Feed(0x0400, 0, null));
        }

        [Fact]
        public void RegisterNotifyOnAWindowAndDisplayChangeReportsTheScreenSize()
        {
            // Registering for notifications on an arbitrary handle value must not throw.
            new SystemNotifyEventHelper().RegisterNotify(new IntPtr(0x1234));

            // A display change reports the primary screen size as width x height.
            var display = Feed(NotifyWin32.WM_DISPLAYCHANGE, 24, null);
            Assert.Equal("System display resolution changed.", display[0].GeneralInfo);
            Assert.Equal($"{Screen.PrimaryScreen.Bounds.Width}x{Screen.PrimaryScreen.Bounds.Height}", display[0].ParamInfo);
            Assert.Equal("1280x1024", display[0].ParamInfo);
        }
    }
}
