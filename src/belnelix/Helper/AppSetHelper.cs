/*
 * Windows-only settings. The code adds or removes a per-user Run registry entry for start at
 * logon, writes shortcut files through the Windows Script Host COM object, and calls
 * SetThreadExecutionState to keep the system or display awake. The power methods act on the
 * calling thread. PreventForCurrentThread sets a lasting request by including Continuous, and
 * RestoreForCurrentThread clears it. ResetIdle only resets the idle timers once.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace belnelix.Helper
{
    public class AppSetHelper
    {
        /// <summary>
        /// The ExecutionState bit values are passed straight through as the native flags; the
        /// returned previous state is not used.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "SetThreadExecutionState")]
        static extern ExecutionState SetThreadExecutionState(ExecutionState esFlags);

        /// <summary>
        /// 设置或取消开机自动启动
        /// </summary>
        /// <param name="setEnable"></param>
        /// <param name="keyValue"></param>
        /// <param name="bootPath"></param>
        /// <param name="bootCommand"></param>
        public static void RegisterAutoStart(bool setEnable,string keyValue ,string bootPath = "", string bootCommand = "")
        {
            // Commands listed under this current-user key are started when that user logs on.
            using (var regist = new RegisterHelper(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", RegisterHelper.RegDomain.CurrentUser))
            {
                if (regist != null)
                {
                    if (setEnable)
                    {
                        // The path is quoted so that spaces stay inside one token. Example:
                        // bootPath "C:\App\a b.exe" and bootCommand "-min" give "\"C:\App\a
                        // b.exe\" -min". An empty bootCommand leaves a trailing space.
                        regist.WriteRegeditKey(keyValue, $"\"{bootPath}\" {bootCommand}");
                    }
                    else
                    {
                        regist.DeleteRegeditKey(keyValue);
                    }
                }
            }
        }
        /// <summary>
        /// 创建快捷键
        /// </summary>
        /// <param name="shortcutPath"></param>
        /// <param name="filePath"></param>
        /// <param name="arguments"></param>
        /// <param name="workingDirectory"></param>
        public static void CreateShortcut(string shortcutPath, string filePath, string arguments = null, string workingDirectory = null)
        {
            // initialize COM objects
            var shell = new IWshRuntimeLibrary.WshShell();
            IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);

            // configure shortcut
            shortcut.TargetPath = filePath;
            // With no working directory given, the target's own folder is used.
            shortcut.WorkingDirectory = workingDirectory ?? Path.GetDirectoryName(filePath);
            // Style 1 opens the target in a normal window.
            shortcut.WindowStyle = 1;
            shortcut.Arguments = arguments ?? "";
            shortcut.Save();
        }




        /// <summary>使用指定的标志通知系统，为 Win32 调用线程按需要修改执行状态。阻止系统休眠或关闭显示器</summary>
        /// <param name="keepDisplayOn">false，则进程唯一需要的执行状态为 <see cref="ExecutionState.SystemRequired" />，保持在运行状态；
        /// true，还设置执行状态值 <see cref="ExecutionState.DisplayRequired" />，保持显示器开启</param>
        public static void PreventForCurrentThread(bool keepDisplayOn = true)
        {
            // Continuous keeps the request in force until this thread changes it. With
            // keepDisplayOn false only SystemRequired is set, so the display may still turn off.
            SetThreadExecutionState(ExecutionState.Continuous | (keepDisplayOn ? (ExecutionState.DisplayRequired | ExecutionState.SystemRequired) : ExecutionState.SystemRequired));
        }

        /// <summary>清除此线程之前通过调用 <see cref="PreventForCurrentThread" /> 所设置的首选项，允许系统休眠或者关闭显示器</summary>
        public static void RestoreForCurrentThread()
        {
            // Continuous alone clears the required flags this thread set earlier.
            SetThreadExecutionState(ExecutionState.Continuous);
        }

        /// <summary>覆盖系统在无操作情况下睡眠超时时间配置，阻止系统空闲时睡眠或者关闭显示器</summary>
        /// <param name="keepDisplayOn">false，则进程唯一需要的执行状态为 <see cref="ExecutionState.SystemRequired" />，保持在运行状态；
        /// true，还设置执行状态值 <see cref="ExecutionState.DisplayRequired" />，保持显示器开启</param>
        public static void ResetIdle(bool keepDisplayOn = true)
        {
            // Without Continuous this only resets the idle timers once, so it must be called again
            // before each timeout to keep the system awake.
            SetThreadExecutionState((keepDisplayOn ? (ExecutionState.DisplayRequired | ExecutionState.SystemRequired) : ExecutionState.SystemRequired));
        }



        /// <summary>
        /// A Flags enum so that values can be combined with |; it is based on uint so that
        /// 0x80000000 fits.
        /// </summary>
        [Flags]
        enum ExecutionState : uint
        {
            /// <summary>
            /// 进程唯一需要的执行状态是 SystemRequired，保持在运行状态
            /// </summary>
            SystemRequired = 0x00000001,
            /// <summary>
            /// 还设置执行状态值 DisplayRequired，保持显示器开启
            /// </summary>
            DisplayRequired = 0x00000002,
            /// <summary>
            /// 与 ES_DISPLAY_REQUIRED 一起使用，打开用户远程会话
            /// </summary>
            [Obsolete("This value is not supported.")]
            UserPresent = 0x00000004,
            /// <summary>
            /// 启用离开模式
            /// </summary>
            AwaymodeRequired = 0x00000040,
            /// <summary>
            /// 要求通过调用 SetThreadExecutionState 来设置新的执行状态之前持续保持设置（除非连同该状态指定 ES_CONTINUOUS 值）
            /// </summary>
            Continuous = 0x80000000,
        }
    }
}
