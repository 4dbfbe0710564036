/*
 * Pins the behaviour of MBase, the module base, and of the static GARVERALog channels. StartWork
 * runs a function either on the caller's thread or in the background, and reports the outcome
 * through pass and fail callbacks. A parent module passes StopWork and Stop down to its children,
 * and tips from a child bubble up to its parent. Waits on events set from worker threads use
 * ManualResetEventSlim with a bounded timeout, so a missed signal fails the test instead of
 * hanging it. The log test subscribes to shared static events and removes its handlers again in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using belnelix;
using SharedGarveraEntity.Entity;
using SharedGarveraEntity.Enum;
using Xunit;

namespace belnelix.Tests
{
    public class ModuleAndLogTests
    {
        /// <summary>
        /// Upper bound for waiting on a callback from a worker thread: generous enough for slow
        /// machines, but a signal that never comes still ends the test.
        /// </summary>
        private static readonly TimeSpan Long = TimeSpan.FromSeconds(10);

        [Fact]
        public void SynchronousWorkReturnsItsResultAndCallsPassOrFail()
        {
            var module = new MBase(null);
            var passed = new ManualResetEventSlim();
            var failed = new ManualResetEventSlim();

            // With false as the first argument the function runs on the calling thread, StartWork
            // returns the function's own result, and a true result calls the pass callback.
            Assert.True(module.StartWork(false, null, () => true, passed.Set, failed.Set));
            Assert.True(passed.Wait(Long));
            // A false result calls the fail callback instead, and afterwards isStart is false, so
            // a finished synchronous run does not leave the module marked as started.
            Assert.False(module.StartWork(false, null, () => false, passed.Set, failed.Set));
            Assert.True(failed.Wait(Long));
            Assert.False(module.isStart);

            // In synchronous mode an exception from the function reaches the caller rather than
            // the fail callback, and the next line shows the module can still be started after it.
            Assert.Throws<InvalidOperationException>(() => module.StartWork(false, null, () => throw new InvalidOperationException(), null, null));
            Assert.True(module.StartWork(false, null, () => true, null, null));
        }

        [Fact]
        public void AsynchronousWorkRefusesASecondStartAndStopWorkWakesItAndTheChildren()
        {
            var parent = new MBase(null);
            var child = new MBase(parent);
            var running = new ManualResetEventSlim();
            var passed = new ManualResetEventSlim();
            bool waitResult = true;

            // In asynchronous mode StartWork returns true at once while the work blocks in
            // WaitSecond(30) until the module is stopped.
            Assert.True(parent.StartWork(true, null, () =>
            {
                running.Set();
                waitResult = parent.WaitSecond(30);
                return true;
            }, passed.Set, null));
            Assert.True(running.Wait(Long));
            // A second asynchronous start while the first is still running is refused with false.
            Assert.False(parent.StartWork(true, null, () => true, null, null));

            // StopWork must wake the pending WaitSecond(30) long before its 30 seconds run out,
            // and the woken WaitSecond returns false.
            var started = DateTime.Now;
            Assert.True(parent.StopWork());
            Assert.True(DateTime.Now - started < TimeSpan.FromSeconds(10));
            Assert.False(waitResult);
            // Stopping the parent also marks its child as not running.
            Assert.False(child.IsModuleRunning());
            // A run ended by StopWork does not call the pass callback, even though its function
            // went on to return true.
            Assert.False(passed.Wait(200));

            var again = new ManualResetEventSlim();
            // Unlike Stop, StopWork allows a later start, and once the parent runs again its child
            // reports running too.
            Assert.True(parent.StartWork(true, null, () => true, again.Set, null));
            Assert.True(again.Wait(Long));
            Assert.True(child.IsModuleRunning());

            var failed = new ManualResetEventSlim();
            // In asynchronous mode an exception from the function goes to the fail callback
            // instead of propagating.
            Assert.True(child.StartWork(true, null, () => throw new InvalidOperationException(), null, failed.Set));
            Assert.True(failed.Wait(Long));
        }

        [Fact]
        public void StopIsForGoodForTheModuleAndItsChildren()
        {
            var parent = new MBase(null);
            var child = new MBase(parent);
            // Stop is final: StartWork still returns true but runs nothing, neither module reports
            // running, and Wait returns false at once instead of blocking.
            parent.Stop();
            var passed = new ManualResetEventSlim();
            Assert.True(parent.StartWork(false, null, () => true, passed.Set, null));
            Assert.False(parent.IsModuleRunning());
            Assert.False(child.IsModuleRunning());
            Assert.False(parent.Wait(5000));
            Assert.False(passed.Wait(200));
        }

        [Fact]
        public void ChildTipsReachTheParentAndDownloadsAreRaised()
        {
            var parent = new MBase(null);
            var child = new MBase(parent);
            var tips = new List<string>();
            // A tip raised on the child arrives at the parent's Event_Tip. The one-argument OnTip
            // uses INFO, and the tag overload joins tag and message with a hyphen.
            parent.Event_Tip += (msg, level) => tips.Add($"{level}:{msg}");
            child.OnTip("copying");
            child.OnTip("tool", "done", EnumMessageLevel.WARN);
            Assert.Equal(new[] { "INFO:copying", "WARN:tool-done" }, tips);

            DownloadInfo got = null;
            // Download progress is raised on the module it was fired on, and the handler receives
            // the very object that was passed in.
            child.Event_DownloadProcess += info => got = info;
            var sent = new DownloadInfo { Name = "tool.zip", CurrentSize = 5 };
            child.FireEvent_Download(sent);
            Assert.Same(sent, got);
        }

        [Fact]
        public void EachLogChannelReachesItsSubscribersInItsFormat()
        {
            var lines = new List<string>();
            Action<string, EnumMessageLevel> log = (m, l) => lines.Add($"log {l} {m}");
            Action<string, EnumMessageLevel> http = (m, l) => lines.Add($"http {l} {m}");
            Action<string, EnumMessageLevel> mq = (m, l) => lines.Add($"mq {l} {m}");
            Action<string, EnumMessageLevel> tmp = (m, l) => lines.Add($"tmp {l} {m}");
            // These events are static and shared by every test, so the handlers are removed in
            // finally to keep them from catching lines from other tests.
            GARVERALog.Event_Log += log;
            GARVERALog.Event_Http += http;
            GARVERALog.Event_MQ += mq;
            GARVERALog.Event_Tmp += tmp;
            try
            {
                GARVERALog.Log("a");
                GARVERALog.Log("tag", "b", EnumMessageLevel.WARN);
                GARVERALog.Error("c", (EnumErrorCode_Major)3, 7);
                GARVERALog.Error("tag", "d", (EnumErrorCode_Major)3, 7);
                GARVERALog.Log("e", new InvalidOperationException("boom"));
                GARVERALog.Http("f");
                GARVERALog.Http("tag", "g");
                GARVERALog.MQ("h");
                GARVERALog.Tmp("i");
                var module = new MBase(null);
                module.OnLog("j");
                module.OnLog("tag", "k");
                module.OnError("tag", "l", (EnumErrorCode_Major)3, 7);
            }
            finally
            {
                GARVERALog.Event_Log -= log;
                GARVERALog.Event_Http -= http;
                GARVERALog.Event_MQ -= mq;
                GARVERALog.Event_Tmp -= tmp;
            }

            Assert.Equal("log INFO a", lines[0]);
            Assert.Equal("log WARN tag-b", lines[1]);
            // GARVERALog.Error writes at ERROR level and puts the major and minor codes in the
            // text as "ERROR ( 3-7)", then a hyphen and the tag or message.
            Assert.Equal("log ERROR ERROR ( 3-7)-c", lines[2]);
            Assert.Equal("log ERROR ERROR ( 3-7)-tag-d", lines[3]);
            Assert.StartsWith("log INFO e-ex:", lines[4]);
            Assert.Contains("boom", lines[4]);
            // Module OnLog and OnError forward to Event_Log. The module's error line is expected
            // as "( 3-7 ) tag-l", with different spacing and no hyphen before the tag, so both
            // formats are pinned exactly.
            Assert.Equal(new[] { "http INFO f", "http INFO tag-g", "mq INFO h", "tmp INFO i", "log INFO j", "log INFO tag-k", "log ERROR ERROR ( 3-7 ) tag-l" }, lines.GetRange(5, 7));
            // Logging with no subscriber left must not throw.
            GARVERALog.Log("nobody listens");
        }
    }
}
