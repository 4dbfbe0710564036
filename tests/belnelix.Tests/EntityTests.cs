using System.Collections.Generic;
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
            var model = new ModelStatusEntity { RetryTimes = 2 };
            model.SetFinish(GarveraTaskResultEnum.FAIL, 5);
            Assert.True(model.TaskInRetry);
            model.SetFinish(GarveraTaskResultEnum.FAIL, 5);
            Assert.Equal(2, model.TaskInRetryTimes);
            Assert.Equal(0, model.FailureTimes);
            model.SetFinish(GarveraTaskResultEnum.FAIL, 5, "desc");
            Assert.False(model.TaskInRetry);
            Assert.Equal(1, model.FailureTimes);
            Assert.Equal(GarveraTaskStatusEnum.Finished, model.OperationStatus);
            Assert.Equal("desc", model.ErrorCodeDesc);

            model.SetFinish(GarveraTaskResultEnum.PASS, 0);
            Assert.Equal(1, model.PassTimes);
            Assert.True(model.HasFail);
            Assert.Equal(2, model.TaskInRetryTimes);
        }

        private static ModelStatusEntity Tree()
        {
            var leaf = new ModelStatusEntity { ModelNodeUuid = "leaf", ModelName = "leaf" };
            var branch = new ModelStatusEntity { ModelNodeUuid = "", Nodes = new List<ModelStatusEntity> { leaf } };
            var other = new ModelStatusEntity { ModelNodeUuid = "other" };
            return new ModelStatusEntity { ModelNodeUuid = "root", ModelName = "root", Nodes = new List<ModelStatusEntity> { branch, other } };
        }

        [Fact]
        public void CheckIdFillsOnlyMissingIdsAndCancleMarksTheMatchingSubtree()
        {
            var root = Tree();
            root.CheckId();
            var branch = root.Nodes[0];
            Assert.Equal(36, branch.ModelNodeUuid.Length);
            Assert.Equal("leaf", branch.Nodes[0].ModelNodeUuid);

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

            string yaml = task.JsonAsYamlString();
            Assert.Contains("test_task_no: T-1", yaml);
            Assert.Contains("retry_times: 3", yaml);

            var back = yaml.YamlAsModel<TestTaskEntity>();
            Assert.Equal("T-1", back.TestTaskNo);
            Assert.True(back.IsOnline);
            Assert.Equal("root", back.Model.ModelName);
            Assert.Equal("leaf", back.Model.Nodes[0].Nodes[0].ModelName);
            Assert.Equal(3, back.Model.Nodes[1].RetryTimes);
            Assert.Equal("tool.exe", back.Model.Nodes[1].ToolExecutable);
        }
    }
}
