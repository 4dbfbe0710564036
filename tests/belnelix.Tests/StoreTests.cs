/*
 * Exercises the storage helpers. LiteDB_BaseHelper handles CRUD on a LiteDB file. The text helpers
 * save objects as YAML or JSON and read them back as objects or raw text. TXTLogHelper appends
 * timestamped lines. Each test works in its own TempDir, so files from one test never reach
 * another. Failure paths are checked through return values and the error events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using belnelix;
using Xunit;

namespace belnelix.Tests
{
    /// <summary>
    /// Entity stored in LiteDB; its Id comes from LiteDB_BaseEntity.
    /// </summary>
    public class Record : LiteDB_BaseEntity
    {
        public string Name { get; set; }
        public int Score { get; set; }
    }

    /// <summary>
    /// Plain class for the text stores; Tags checks that a list survives a round trip.
    /// </summary>
    public class Sample
    {
        public string Name { get; set; }
        public int Score { get; set; }
        public List<string> Tags { get; set; }
    }

    public class StoreTests
    {
        [Fact]
        public void LiteDbHelperInsertsFindsCountsUpdatesAndDeletes()
        {
            using (var dir = new TempDir())
            {
                // FullPath uses the given path as the database file.
                var db = new LiteDB_BaseHelper<Record>(dir.File("records.db"), EnumLiteDBFileType.FullPath);
                var first = new Record { Id = 9, Name = "a", Score = 1 };
                Assert.True(db.Insert(first));
                // The preset Id 9 is not kept: Insert assigns its own Id and writes it back onto
                // the object.
                Assert.NotEqual(9, first.Id);
                Assert.True(db.Insert(new[] { new Record { Name = "b", Score = 2 }, new Record { Name = "c", Score = 3 } }));
                db.EnsureIndex(r => r.Name);

                Assert.Equal(3, db.Count());
                Assert.Equal(2, db.Count(r => r.Score >= 2));
                Assert.True(db.Exist(r => r.Name == "c"));
                Assert.False(db.Exist(r => r.Name == "z"));
                Assert.True(db.Get(r => r.Name == "b", out Record b));
                Assert.Equal(2, b.Score);
                // Get returns true even when nothing matches and sets the result to null, so true
                // means the query ran, not that a row was found.
                Assert.True(db.Get(r => r.Name == "z", out Record none));
                Assert.Null(none);
                Assert.True(db.GetList(r => r.Score < 3, out var low));
                Assert.Equal(new[] { "a", "b" }, low.Select(r => r.Name).OrderBy(n => n));

                b.Score = 20;
                Assert.True(db.Update(b));
                Assert.True(db.Delete(first.Id));
                Assert.True(db.GetList(out var all));
                Assert.Equal(new[] { "b:20", "c:3" }, all.Select(r => $"{r.Name}:{r.Score}").OrderBy(n => n));
            }
        }

        [Fact]
        public void LiteDbHelperRaisesOnErrorForAFileThatCannotBeOpened()
        {
            // The folder does not exist, so the file cannot be opened and every operation fails.
            var db = new LiteDB_BaseHelper<Record>("/nonexistent-" + Guid.NewGuid().ToString("N") + "/records.db", EnumLiteDBFileType.FullPath);
            // The test waits for two onError calls, one per failed operation. CountdownEvent and
            // ConcurrentBag let those calls arrive on another thread.
            var raised = new CountdownEvent(2);
            var messages = new System.Collections.Concurrent.ConcurrentBag<string>();
            Exception error = null;
            db.onError += (msg, ex) => { error = ex; messages.Add(msg); raised.Signal(); };
            Assert.False(db.Insert(new Record { Name = "a" }));
            // Count reports failure as -1 instead of throwing.
            Assert.Equal(-1, db.Count());
            Assert.True(raised.Wait(TimeSpan.FromSeconds(10)));
            Assert.NotNull(error);
            // Each message ends with ",error:" followed by text naming the operation that failed.
            Assert.Contains(messages, m => m.EndsWith(",error:insert 失败"));
            Assert.Contains(messages, m => m.EndsWith(",error:get Count"));
        }

        [Fact]
        public void TextStoresSaveAndReadStringsYamlAndJson()
        {
            using (var dir = new TempDir())
            {
                var sample = new Sample { Name = "unit", Score = 7, Tags = new List<string> { "x", "y" } };

                var txt = new TXTBaseHelper<Sample>(dir.File("sample.yml"), false);
                Assert.True(txt.Save(sample));
                // Saving an object writes YAML, and Get(out string) returns the raw file text.
                Assert.True(txt.Get(out string yaml));
                Assert.Contains("Name: unit", yaml);
                Assert.True(txt.GetByYaml(out Sample fromYaml));
                Assert.Equal(new[] { "x", "y" }, fromYaml.Tags);
                // A string passed to Save is written as it is, not serialized.
                Assert.True(new TXTBaseHelper<object>(dir.File("raw.txt"), false).Save("plain text"));
                Assert.Equal("plain text", File.ReadAllText(dir.File("raw.txt")));

                // A file written by JsonHelper can be read by GetByJson, so both use a JSON form
                // each can read.
                Assert.True(JsonHelper.SaveJsonToFile(dir.File("sample.json"), sample));
                Assert.True(new TXTBaseHelper<Sample>(dir.File("sample.json"), false).GetByJson(out Sample fromJson));
                Assert.Equal(7, fromJson.Score);

                var json = new TXTJsonHelper<Sample>(dir.File("store.json"), false);
                Assert.True(json.Save(sample));
                Assert.True(json.Get(out Sample stored));
                Assert.Equal("unit", stored.Name);
                Assert.True(json.Get(out string storedText));
                // The stored text is exactly what JsonAsString produces for the same object.
                Assert.Equal(sample.JsonAsString(), storedText);
                // After Delete the file is gone, so Get fails.
                Assert.True(json.Delete());
                Assert.False(json.Get(out Sample _));
                Assert.True(txt.Delete());
                Assert.False(txt.Get(out string _));
            }
        }

        [Fact]
        public void YamlStoreReadsBackAndReportsAMissingFile()
        {
            using (var dir = new TempDir())
            {
                var yaml = new YAMLBaseHelper<Sample>(dir.File("sample.yml"), false);
                var errors = new List<string>();
                yaml.OnYAMLError += errors.Add;

                // For a missing file, Get returns false and raises OnYAMLError exactly once, with
                // a message starting "get error :".
                Assert.False(yaml.Get(out Sample missing));
                Assert.Single(errors);
                Assert.StartsWith("get error :", errors[0]);

                Assert.True(yaml.Save(new Sample { Name = "unit", Score = 3 }));
                Assert.True(yaml.Get(out Sample back));
                Assert.Equal(3, back.Score);
                Assert.True(yaml.Get(out string text));
                Assert.Contains("Score: 3", text);

                // An unclosed flow sequence is invalid YAML, and both YAML readers report it with
                // false instead of throwing.
                File.WriteAllText(dir.File("sample.yml"), "Score: [unclosed\n");
                Assert.False(yaml.Get(out Sample _));
                Assert.False(new TXTBaseHelper<Sample>(dir.File("sample.yml"), false).GetByYaml(out Sample _));
            }
        }

        [Fact]
        public void LogHelperAppendsLevelledLines()
        {
            using (var dir = new TempDir())
            {
                // Each line is "<time>|LEVEL|message". An exception adds an "|error:" part after
                // the message.
                var log = new TXTLogHelper(dir.File("run.log"), false);
                Assert.True(log.Info("started"));
                Assert.True(log.Error("failed"));
                Assert.True(log.Error("crashed", new InvalidOperationException("boom")));
                var lines = File.ReadAllLines(dir.File("run.log"));
                Assert.EndsWith("|INFO|started", lines[0]);
                Assert.EndsWith("|ERROR|failed", lines[1]);
                Assert.Contains("|ERROR|crashed|error:", lines[2]);
                // The line starts with a timestamp in AsString's format, so its first ten
                // characters match the current time formatted the same way, as long as the day has
                // not changed.
                Assert.True(DateTime.Now.AsString().Left(10) == lines[0].Left(10));
                // Info returns false when the folder is missing, rather than throwing or creating
                // the folder.
                Assert.False(new TXTLogHelper(dir.File("no/such/dir.log"), false).Info("x"));
            }
        }
    }
}
