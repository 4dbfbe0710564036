/*
 * Checks the shared entity types. It covers how ModelStatusEntity counts retries, passes and
 * failures, fills missing node ids and marks a subtree ignored. It also covers how a
 * TestTaskEntity with a model tree survives a YAML round trip, what CopyFrom carries over, when
 * MachineStatusEntity raises PropertyChanged, and which enum values IsValid accepts. Tree builds
 * the small tree several tests share: a root holding a branch with an empty id, which contains a
 * leaf, plus a sibling named other.
 */
using System.Collections.Generic;
using System.ComponentModel;
using belnelix;
using SharedGarveraEntity.Entity;
using SharedGarveraEntity.Enum;
using Xunit;

namespace belnelix.Tests
{
    public class EntityTests
    {
        [Fact]
        public void SetFinishRetriesUntilRetryTimesThenCountsAFailure()
        {
            // With RetryTimes 2, the first two failures only put the model into retry, and the
            // third is counted as a failure.
            var model = new ModelStatusEntity { RetryTimes = 2 };
            model.SetFinish(GarveraTaskResultEnum.FAIL, 5);
            Assert.True(model.TaskInRetry);
            model.SetFinish(GarveraTaskResultEnum.FAIL, 5);
            Assert.Equal(2, model.TaskInRetryTimes);
            Assert.Equal(0, model.FailureTimes);
            // The third failure exceeds RetryTimes 2, so retry ends, FailureTimes becomes 1, the
            // status is Finished and the description is kept.
            model.SetFinish(GarveraTaskResultEnum.FAIL, 5, "desc");
            Assert.False(model.TaskInRetry);
            Assert.Equal(1, model.FailureTimes);
            Assert.Equal(GarveraTaskStatusEnum.Finished, model.OperationStatus);
            Assert.Equal("desc", model.ErrorCodeDesc);

            // A later pass raises PassTimes, but HasFail stays set and the retry count is not
            // reset.
            model.SetFinish(GarveraTaskResultEnum.PASS, 0);
            Assert.Equal(1, model.PassTimes);
            Assert.True(model.HasFail);
            Assert.Equal(2, model.TaskInRetryTimes);
        }

        private static ModelStatusEntity Tree()
        {
            var leaf = new ModelStatusEntity { ModelNodeUuid = "leaf", ModelName = "leaf" };
            // The empty id marks the only node that CheckId has to fill.
            var branch = new ModelStatusEntity { ModelNodeUuid = "", Nodes = new List<ModelStatusEntity> { leaf } };
            var other = new ModelStatusEntity { ModelNodeUuid = "other" };
            return new ModelStatusEntity { ModelNodeUuid = "root", ModelName = "root", Nodes = new List<ModelStatusEntity> { branch, other } };
        }

        [Fact]
        public void CheckIdFillsOnlyMissingIdsAndCancleMarksTheMatchingSubtree()
        {
            var root = Tree();
            // CheckId gives only the empty id a 36-character GUID string and leaves ids that are
            // already set, such as leaf, untouched.
            root.CheckId();
            var branch = root.Nodes[0];
            Assert.Equal(36, branch.ModelNodeUuid.Length);
            Assert.Equal("leaf", branch.Nodes[0].ModelNodeUuid);

            // Cancle marks the node with the given id and all of its descendants as ignored,
            // leaving the parent and siblings alone.
            root.Cancle(branch.ModelNodeUuid);
            Assert.True(branch.Ignore);
            Assert.True(branch.Nodes[0].Ignore);
            Assert.False(root.Ignore);
            Assert.False(root.Nodes[1].Ignore);
        }

        [Fact]
        public void TestTaskRoundTripsThroughYamlWithItsModelTree()
        {
            var task = new TestTaskEntity { TestTaskNo = "T-1", IsOnline = true, Model = Tree() };
            task.Model.Nodes[1].RetryTimes = 3;
            task.Model.Nodes[1].ToolExecutable = "tool.exe";

            // Keys are written in snake_case, so TestTaskNo appears as test_task_no.
            string yaml = task.JsonAsYamlString();
            Assert.Contains("test_task_no: T-1", yaml);
            Assert.Contains("retry_times: 3", yaml);

            // Reading the YAML back restores nodes two levels deep along with settings on
            // individual nodes.
            var back = yaml.YamlAsModel<TestTaskEntity>();
            Assert.Equal("T-1", back.TestTaskNo);
            Assert.True(back.IsOnline);
            Assert.Equal("root", back.Model.ModelName);
            Assert.Equal("leaf", back.Model.Nodes[0].Nodes[0].ModelName);
            Assert.Equal(3, back.Model.Nodes[1].RetryTimes);
            Assert.Equal("tool.exe", back.Model.Nodes[1].ToolExecutable);
        }

        [Fact]
        public void CopyFromCopiesStateAndSharesTheStructuredData()
        {
            var source = Tree();
            source.RetryTimes = 2;
            // One FAIL with RetryTimes 2 leaves the source in retry; the copy must not take that
            // state over.
            source.SetFinish(GarveraTaskResultEnum.FAIL, 12, "bad", "note");
            source.ToolParam = "-x";
            var copy = new ModelStatusEntity();
            copy.CopyFrom(source);

            Assert.Equal("root", copy.ModelNodeUuid);
            Assert.Equal("-x", copy.ToolParam);
            Assert.Equal(12, copy.ErrorCode);
            Assert.Equal("note", copy.Comments);
            Assert.Equal(GarveraTaskResultEnum.FAIL, copy.OperationResult);
            Assert.Equal(source.GmtEnd, copy.GmtEnd);
            // StructuredDatas is shared by reference rather than copied, so a change made through
            // either object shows in both.
            Assert.Same(source.StructuredDatas, copy.StructuredDatas);
            // Child nodes, retry state and RetryTimes are not carried over, so the copy has no
            // nodes and a zero retry limit.
            Assert.Null(copy.Nodes);
            Assert.False(copy.TaskInRetry);
            Assert.Equal(0, copy.RetryTimes);
        }

        [Fact]
        public void MachineStatusRaisesPropertyChangedOnlyOnAChange()
        {
            var status = new MachineStatusEntity();
            var changed = new List<string>();
            status.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            status.PowerStatusKey = true;
            // Setting an equal value raises no event. The second serial number is built at run
            // time but has equal content, so the comparison is by value.
            status.PowerStatusKey = true;
            status.ShippingSerialNumber = "S1";
            status.ShippingSerialNumber = "S" + 1;
            status.BatteryRemain = "80";
            // WifiIP raises no PropertyChanged even though its value changes, so it is absent from
            // the expected list.
            status.WifiIP = "10.0.0.2";
            Assert.Equal(new[] { "PowerStatusKey", "ShippingSerialNumber", "BatteryRemain" }, changed);
            // In JSON, ShippingSerialNumber is written under the name shippingSn.
            Assert.Contains("\"shippingSn\":\"S1\"", status.JsonAsString());
        }

        [Fact]
        public void TaskStatusAndDeviceTypeAreValidOnlyForDeclaredValues()
        {
            Assert.True(GarveraTaskStatusEnum.Ready.IsValid());
            Assert.True(GarveraTaskStatusEnum.Error.IsValid());
            // 1 is not a declared GarveraTaskStatusEnum value, so the cast value is rejected.
            Assert.False(((GarveraTaskStatusEnum)1).IsValid());
            Assert.True(DeviceTypeEnum.TEST_MACHINE.IsValid());
            Assert.False(((DeviceTypeEnum)99).IsValid());
        }
    }
}
