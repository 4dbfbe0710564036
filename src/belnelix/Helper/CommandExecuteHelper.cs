/*
 * Starts external processes: a script or executable with its own arguments, cmd.exe fed one or
 * more command lines through standard input, or explorer.exe given a URL. The script and cmd
 * runners build a Process with UseShellExecute off and standard output redirected. They start it
 * and begin reading its output asynchronously. The cmd runners wait for it to exit and the script
 * runner waits only on request, before reading the exit code. Only the script runner forwards
 * output lines to GARVERALog; the cmd runners read output just to drain the pipe. Exceptions
 * inside these runners are swallowed and show only as a fixed fallback return value, while the
 * explorer launcher lets them propagate.
 */
using belnelix.Common;
using SharedGarveraEntity.Enum;
using SharedGarveraEntity.Entity;
using System.Collections.Generic;
using System.Diagnostics;

namespace belnelix.Helper
{
    /// <summary>
    /// 运行系统命令行类
    /// </summary>
    public class CommandExecuteHelper
    {
        /// <summary>
        /// 执行应用
        /// </summary>
        /// <param name="script">脚本</param>
        /// <param name="arguments">参数</param>
        /// <param name="workingDir">脚本工作路径</param>
        public static int ExcuteScriptApp(string script, string arguments, string workingDir, bool WaitForExit, bool IsSetTimeout = false,int timeOut = 15000)
        {
            // The result stays at this error code unless the process is waited for and its
            // ExitCode read. A start failure, a process still running after the timeout, and a
            // WaitForExit of false all return it.
            int exitCode = GarveraErrorCodeEntity.PROCESS_EXCEPTION;

            try
            {
                Process process = new Process();
                process.StartInfo.FileName = script;
                process.StartInfo.WorkingDirectory = workingDir;
                // Must be false for RedirectStandardOutput to be allowed; Start throws otherwise.
                process.StartInfo.UseShellExecute = false; //是否指定操作系统外壳进程启动程序
                process.StartInfo.Arguments = arguments;  // 传入的参数
                process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo.RedirectStandardOutput = true;
                // Runs on a background thread once per output line. A null Data marks the end of
                // the stream, and it and empty lines are skipped by the check below.
                process.OutputDataReceived += (sender, e) =>
                {
                    Process p = sender as Process;
                    if (!string.IsNullOrEmpty(e.Data))
                    {
                        //进程随时可能退出或被关闭,此时取不到进程名,丢弃该行
                        try
                        {
                            if (!p.HasExited)
                            {
                                GARVERALog.Log(p.ProcessName + ":" + e.Data, EnumMessageLevel.INFO);
                            }
                        }
                        catch
                        {
                        }
                    }
                };
                //执行
                process.Start();
                // Must come after Start. Reading asynchronously keeps a full output pipe from
                // blocking the child while this thread waits.
                process.BeginOutputReadLine();

                if (WaitForExit)
                {
                    if (true == IsSetTimeout)
                    {
                        // The bool result is ignored and the child is not killed. If the timeout
                        // passes first, reading ExitCode below throws and the catch returns the
                        // initial error code.
                        process.WaitForExit(timeOut);
                    }
                    else
                    {
                        process.WaitForExit();
                    }
                    exitCode = process.ExitCode;
                    // Releases the process handle. When WaitForExit is false this line is never
                    // reached and the child runs on independently.
                    process.Close();
                }
            }
            catch
            {
            }
            return exitCode;
        }
        /// <summary>
        /// 运行指定命令行
        /// </summary>
        /// <param name="commandLines">命令行集合</param>
        /// <returns></returns>
        public static void ExcuteCommandLine(List<string> commandLines)
        {
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = "cmd.exe";
                process.StartInfo.UseShellExecute = false;
                //重定向标准输入
                process.StartInfo.RedirectStandardInput = true;
                //重定向标准输出
                process.StartInfo.RedirectStandardOutput = true;
                //是否创建窗口
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                //读走输出,以免输出填满管道后命令阻塞
                process.BeginOutputReadLine();

                // Each entry becomes one line on cmd's standard input, so the commands run in
                // order in the same shell and share its current directory and variables. A null
                // list throws here and is swallowed.
                foreach (var commandline in commandLines)
                {
                    process.StandardInput.WriteLine(commandline);
                }
                // Without this line cmd would keep waiting for input, and the unbounded
                // WaitForExit below would never return.
                process.StandardInput.WriteLine("exit");
                // Setting AutoFlush to true also flushes what is already buffered, which pushes
                // the lines written above into the pipe.
                process.StandardInput.AutoFlush = true;

                // No timeout here: a command that never finishes blocks the caller indefinitely.
                process.WaitForExit();
                process.Close();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 运行指定命令行
        /// </summary>
        /// <param name="commandLine">命令行</param>
        /// <returns></returns>
        public static int ExcuteCommandLine(string commandLine)
        {
            // -1 is returned when anything throws, including the ExitCode read.
            int exitCode = -1;
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = "cmd.exe";
                process.StartInfo.UseShellExecute = false;
                //重定向标准输入
                process.StartInfo.RedirectStandardInput = true;
                //重定向标准输出
                process.StartInfo.RedirectStandardOutput = true;
                //是否创建窗口
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                //读走输出,以免输出填满管道后命令阻塞
                process.BeginOutputReadLine();
                process.StandardInput.WriteLine(commandLine);
                process.StandardInput.WriteLine("exit");
                process.StandardInput.AutoFlush = true;
                process.WaitForExit();

                // This is the exit code cmd.exe itself reports after running the exit line.
                exitCode = process.ExitCode;

                process.Close();
            }
            catch
            {
            }
            return exitCode;
        }
        /// <summary>
        /// 运行指定命令行
        /// </summary>
        /// <param name="commandLine">命令行</param>
        /// <param name="waitTime">等待时间</param>
        /// <returns></returns>
        public static int ExcuteCommandLine(string commandLine, int waitTime)
        {
            int exitCode = -1;
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = "cmd.exe";
                process.StartInfo.UseShellExecute = false;
                //重定向标准输入
                process.StartInfo.RedirectStandardInput = true;
                //重定向标准输出
                process.StartInfo.RedirectStandardOutput = true;
                //是否创建窗口
                process.StartInfo.CreateNoWindow = true;
                process.Start();
                //读走输出,以免输出填满管道后命令阻塞
                process.BeginOutputReadLine();
                process.StandardInput.WriteLine(commandLine);
                process.StandardInput.WriteLine("exit");
                process.StandardInput.AutoFlush = true;

                // The bool result is ignored. If waitTime milliseconds pass first, ExitCode
                // throws, the catch leaves -1, and cmd is left running; a waitTime of -1 waits
                // without limit.
                process.WaitForExit(waitTime);
                exitCode = process.ExitCode;

                process.Close();
            }
            catch
            {
            }
            return exitCode;
        }


        /// <summary>
        /// 启动UWP应用
        /// </summary>
        /// <param name="url">应用地址</param>
        /// <returns></returns>
        public static void ExcuteUwpApp(string url)
        {
            // There is no try block, so a start failure reaches the caller. The method neither
            // waits for explorer.exe nor reads any result.
            Process process = new Process();
            process.StartInfo.FileName = "explorer.exe";
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.Arguments = url;
            process.Start();
        }
    }
}
