/*
 * A base class for worker modules arranged as a tree. A module built with a parent forwards its
 * tips to the parent's OnTip and joins the parent's ModuleTree, so StartWork, StopWork and Stop
 * also reach its children. StartWork runs a work function once, either inline or on a background
 * thread, then fires a pass or fail callback. Loops inside the work function pause with Wait or
 * WaitSecond, which wake early on SetOne and return false once the module is stopped. StopWork
 * sets stopFlag, which the next StartWork clears. Stop clears IsRunning, and no code sets it back,
 * so Stop is final for the instance.
 */
using SharedGarveraEntity.Entity;
using SharedGarveraEntity.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace belnelix
{
    public class MBase
    {
        /// <summary>
        /// Set only for asynchronous runs; StopWork and Stop join it and clear it under lockThread.
        /// </summary>
        public Thread thread = null;
        private readonly object lockThread = new object();
        /// <summary>
        /// Internal so that a parent can clear its children's flag in StartWork; it is read through
        /// GetStopFlag.
        /// </summary>
        internal bool stopFlag = false;
        private readonly object objLockStopFlag = new object();
        /// <summary>
        /// 获取stop标记
        /// </summary>
        /// <returns></returns>
        public bool GetStopFlag()
        {
            lock (objLockStopFlag)
            {
                return stopFlag;
            }
        }
        /// <summary>
        /// 模块,是否在运行
        /// </summary>
        /// <returns></returns>
        public bool IsModuleRunning()
        {
            // Running means Stop has not been called and no StopWork is pending.
            var result = IsRunning && !GetStopFlag();
            if (!result)
            {
                System.Diagnostics.Debug.Print($"{this.GetType()} ....has close...");
            }
            return result;
        }


        /// <summary>
        /// 开始执行
        /// </summary>
        public bool isStart { get; set; } = false;

        public string ModuleName = "";

        /// <summary>
        /// Created by the first child's constructor; null means the module has no children.
        /// </summary>
        private List<MBase> ModuleTree = null;

        /// <summary>
        /// The setter is private, so only Stop changes this, and only to false.
        /// </summary>
        private bool IsRunning { get; set; } = true;
        /// <summary>
        /// 模块状态事件
        /// </summary>
        public event Action<DownloadInfo> Event_DownloadProcess;
        /// <summary>
        /// 下载信息发布
        /// </summary>
        /// <param name="downloadInfo"></param>
        public void FireEvent_Download(DownloadInfo downloadInfo)
        {
            Event_DownloadProcess?.Invoke(downloadInfo);
        }
        /// <summary>
        /// One Set releases one waiting call and then resets. When nothing is waiting, the signal
        /// stays until the next wait consumes it.
        /// </summary>
        public AutoResetEvent waiter = new AutoResetEvent(false);
        public MBase(MBase parentModule)
        {
            if (parentModule != null)
            {
                // Removing before adding keeps exactly one subscription. The child's tips reach
                // the parent's OnTip, which raises the parent's own Event_Tip, so tips pass up to
                // the root unless an override changes OnTip.
                this.Event_Tip -= parentModule.OnTip;
                this.Event_Tip += parentModule.OnTip;
                if (parentModule.ModuleTree == null)
                {
                    parentModule.ModuleTree = new List<MBase>();
                }
                // Children are added here and never removed from the tree.
                parentModule.ModuleTree.Add(this);
            }
        }



        public void OnLog(string msg, EnumMessageLevel msgLevel = EnumMessageLevel.INFO)
        {
            GARVERALog.Log(msg, msgLevel);
        }

        public void OnError(string tag, string msg, EnumErrorCode_Major mainCode, int subCode)
        {
            // Example: mainCode with value 2 and subCode 7 give "ERROR ( 2-7 ) tag-msg" at ERROR
            // level.
            GARVERALog.Log($"ERROR ( {(int)mainCode}-{subCode} ) {tag}-{msg}", EnumMessageLevel.ERROR);
        }

        public void OnLog(string tag, string msg, EnumMessageLevel msgLevel = EnumMessageLevel.INFO)
        {
            GARVERALog.Log(tag + "-" + msg, msgLevel);
        }
        /// <summary>
        /// 状态事件
        /// </summary>
        public event Action<string, EnumMessageLevel> Event_Tip = null;
        /// <summary>
        /// 提示,该模块不往上抛事件
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="msgLevel"></param>
        public virtual void OnTip(string msg, EnumMessageLevel msgLevel = EnumMessageLevel.INFO)
        {
            Event_Tip?.Invoke(msg, msgLevel);
        }

        /// <summary>
        /// 提示,该模块不往上抛事件
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="msg"></param>
        public virtual void OnTip(string tag, string msg, EnumMessageLevel msgLevel = EnumMessageLevel.INFO)
        {
            Event_Tip?.Invoke(tag + "-" + msg, msgLevel);
        }


        /// <summary>
        /// 等待任务触发,true,继续运行,false,停止了
        /// </summary>
        /// <param name="sencond"></param>
        /// <returns></returns>
        public bool WaitSecond(int sencond)
        {
            // Example: 3 seconds gives a 3000 ms wait. The result is checked again after waking,
            // so a loop such as while (WaitSecond(n)) ends after StopWork or Stop.
            if (IsModuleRunning())
                waiter.WaitOne(sencond * 1000);
            return IsModuleRunning();
        }
        public bool Wait(int milsencond)
        {
            if (IsModuleRunning())
                waiter.WaitOne(milsencond);
            return IsModuleRunning();
        }

        /// <summary>
        /// Returns false when a run is already in progress. In async mode it returns true at once,
        /// and the outcome reaches the callbacks. In sync mode it returns fun's result. With a null
        /// fun it only clears the stop flags and returns true.
        /// </summary>
        public virtual bool StartWork(bool isAsync, object data, Func<bool> fun, Action actionPass, Action actionFail)
        {
            lock (lockThread)
            {
                if (isStart)
                {
                    return false;
                }
                // Clears this module's flag and that of its direct children; deeper descendants
                // are not reset here.
                stopFlag = false;
                // A SetOne left over from an earlier StopWork must not cut this run's first wait short.
                waiter.Reset();
                if (ModuleTree != null)
                {
                    foreach (var item in ModuleTree)
                    {
                        if (item != null)
                        {
                            item.stopFlag = false;
                        }
                    }
                }
                if (fun != null)
                {
                    // Set before the thread starts, so a second StartWork during the run returns
                    // false.
                    isStart = true;
                    if (isAsync)
                    {
                   
                        thread = new Thread(() =>
                        {
                            // A work function that throws counts as a failed run; on this thread
                            // the exception would otherwise end the process.
                            bool rst = false;
                            try
                            {
                                rst = fun();
                            }
                            catch (Exception)
                            {
                            }
                            // Cleared before the callbacks, so a callback can start the module
                            // again.
                            isStart = false;
                            // When a stop arrives during the run, neither callback is fired.
                            if (IsModuleRunning())
                            {
                                if (rst)
                                {
                                    // BeginInvoke runs the callback asynchronously instead of on
                                    // this thread.
                                    actionPass?.BeginInvoke(null, null);
                                }
                                else
                                {
                                    actionFail?.BeginInvoke(null, null);
                                }
                            }
                        });
                        // A background thread does not keep the process alive at exit.
                        thread.IsBackground = true;
                        thread.Start();
                    }
                    else
                    {
                        bool rst;
                        // The exception reaches the caller, and the module can be started again.
                        try
                        {
                            rst = fun();
                        }
                        finally
                        {
                            isStart = false;
                        }
                        if (IsModuleRunning())
                        {

                            if (rst)
                            {
                                actionPass?.BeginInvoke(null, null);
                            }
                            else
                            {
                                actionFail?.BeginInvoke(null, null);
                            }

                        }
                        return rst;
                    }
                }
                return true;
            }
        }

        public virtual bool StopWork()
        {
            System.Diagnostics.Debug.Print($"{this.GetType()} ....StopWork");
            // The flag is set before the wake-up, so a loop released from Wait sees it and ends.
            stopFlag = true;
            SetOne();
            if (ModuleTree != null)
            {
                foreach (var item in ModuleTree)
                {
                    if (item != null)
                    {
                        item.StopWork();
                    }
                }
            }
            lock (lockThread)
            {
                if (thread != null)
                {
                    // This waits for the work function to return; its callbacks are skipped
                    // because IsModuleRunning is now false.
                    thread.Join();
                    thread = null;
                }
            }
            System.Diagnostics.Debug.Print($"{this.GetType()} ....StopWork----end");
            return true;
        }
        /// <summary>
        /// 唤醒等待的线程
        /// </summary>
        public virtual void SetOne()
        {
            waiter.Set();
        }
        /// <summary>
        /// 关闭线程
        /// </summary>
        /// <param name="stopThread"></param>
        public virtual void Stop(bool stopThread = true)
        {
            // Only the first call does anything. With stopThread false it returns without waiting
            // for the worker thread.
            if (IsRunning)
            {
                IsRunning = false;
                // Wakes a pending Wait so that it can observe IsRunning being false.
                waiter.Set();
                if (ModuleTree != null)
                {
                    foreach (var item in ModuleTree)
                    {
                        if (item != null)
                        {
                            item.Stop(stopThread);
                        }
                    }
                }

                if (stopThread)
                {
                    lock (lockThread)
                    {
                        if (thread != null)
                        {
                            thread.Join();
                            thread = null;
                        }
                    }
                }
            }
        }


    }
}
