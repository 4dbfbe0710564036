/*
 * Covers the extension helpers for strings, numbers, dates, objects, byte arrays and exceptions.
 * The tests check parsing with fallbacks, hex conversion, date and time formatting, text cutting
 * and URL rewriting, JSON and YAML conversion, four deep-copy methods and exception text. Inner,
 * Copyable and Node are small models for the conversion and copy tests. Node adds a static field,
 * a self-reference, a list and a Uri to probe how the reflection copy treats each kind of member.
 */
using System;
using System.Collections.Generic;
using System.IO;
using belnelix;
using Xunit;

namespace belnelix.Tests
{
    [Serializable]
    public class Inner
    {
        public string Label { get; set; }
    }

    [Serializable]
    public class Copyable
    {
        public string Name { get; set; }
        public int Score { get; set; }
        public Inner Child { get; set; }
    }

    public class Node : Copyable
    {
        /// <summary>
        /// Static, so the reflection copy must not replace it.
        /// </summary>
        public static Inner Shared = new Inner();
        /// <summary>
        /// Can point back at its own node to test how cycles are handled.
        /// </summary>
        public Node Next;
        public List<string> Tags = new List<string>();
        /// <summary>
        /// Once set, this Uri makes DeepCopyByReflect throw InvalidOperationException.
        /// </summary>
        public Uri Link;
    }

    public class ExtendTests
    {
        [Fact]
        public void NumbersAndHexParseWithFallbacks()
        {
            // A 0x prefix parses as hex, and 0xFFFFFFFF wraps to -1 rather than failing as an
            // overflow.
            Assert.Equal(26, "0x1A".AsInt());
            Assert.Equal(-1, "0xFFFFFFFF".AsInt());
            Assert.Equal(5, "0xZZ".AsInt(5));
            // Surrounding spaces are trimmed, but a thousands separator makes the text invalid, so
            // the fallback 4 comes back.
            Assert.Equal(12, " 12 ".AsInt());
            Assert.Equal(3, ((string)null).AsInt(3));
            Assert.Equal(4, "1,000".AsInt(4));
            Assert.Equal(9000000000L, "9000000000".AsLong());
            Assert.Equal(2L, "x".AsLong(2));
            Assert.Equal(1.5, "1.5".AsDouble());
            Assert.Equal(0.5, "".AsDouble(0.5));
            // HexStringAsInt accepts hex with or without the 0x prefix, and gives the fallback for
            // non-hex text.
            Assert.Equal(255, "ff".HexStringAsInt());
            Assert.Equal(255, "0xff".HexStringAsInt());
            Assert.Equal(7, "zz".HexStringAsInt(7));
            // AsHexStr pads to at least four hex digits after 0x, and a negative number shows its
            // full 32-bit pattern.
            Assert.Equal("0x0001", 1.AsHexStr());
            Assert.Equal("0xFFFFFFFF", (-1).AsHexStr());
        }

        [Fact]
        public void DatesTimestampsAndTimeSpans()
        {
            // Zero means no time and gives null. Other values are milliseconds since the Unix
            // epoch, converted to local time: 86400000 ms is one day, so 1970-01-02 UTC.
            Assert.Null(0L.AsDateTime());
            Assert.Equal(new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc).ToLocalTime(), 86400000L.AsDateTime());
            // TZ is set and the cached zone data cleared so local time is Berlin for this check;
            // finally restores both. 1697289119843 ms is 2023-10-14 13:11:59.843 UTC, which is
            // 15:11:59.843 in Berlin summer time.
            Environment.SetEnvironmentVariable("TZ", "Europe/Berlin");
            TimeZoneInfo.ClearCachedData();
            try
            {
                Assert.Equal(new DateTime(2023, 10, 14, 15, 11, 59, 843), 1697289119843L.AsDateTime());
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", null);
                TimeZoneInfo.ClearCachedData();
            }
            var when = new DateTime(2024, 3, 5, 6, 7, 8);
            // Without a format, only the yyyy-MM-dd HH:mm:ss shape parses, so a date-only string
            // gives the fallback.
            Assert.Equal(when, "2024-03-05 06:07:08".AsTime(DateTime.MinValue));
            Assert.Equal(new DateTime(2024, 3, 5), "05/03/2024".AsTime(DateTime.MinValue, "dd/MM/yyyy"));
            Assert.Equal(DateTime.MinValue, "2024-03-05".AsTime(DateTime.MinValue));
            Assert.True("2024-03-05 06:07:08".IsTime());
            Assert.False("yesterday".IsTime());

            Assert.Equal("2024-03-05 06:07:08", when.AsString());
            // AsFileNameString swaps the dashes, space and colons for underscores so the text can
            // be used as a file name.
            Assert.Equal("2024_03_05_06_07_08", when.AsFileNameString());
            Assert.Equal("", ((DateTime?)null).AsString());
            Assert.Equal("06:07", ((DateTime?)when).AsString("HH:mm"));
            // Only the two largest units are kept, so 1 day 2 h 30 m 15 s becomes 1d-2h:30m and
            // the seconds are dropped.
            Assert.Equal("1d-2h:30m", new TimeSpan(1, 2, 30, 15).TimeSpanAsStr());
            Assert.Equal("2h:5m", new TimeSpan(2, 5, 9).TimeSpanAsStr());
            Assert.Equal("3m:4s", new TimeSpan(0, 3, 4).TimeSpanAsStr());
        }

        [Fact]
        public void TextHelpersCutSplitAndReplace()
        {
            Assert.True("10.0.0.1".IsIP());
            Assert.False("host".IsIP());
            Assert.Equal("ab", "abcdef".Left(2));
            Assert.Equal("ef", "abcdef".Right(2));
            // Left and Right return the whole string when the count exceeds its length, and empty
            // for null.
            Assert.Equal("abc", "abc".Left(10));
            Assert.Equal("", ((string)null).Right(2));
            // Split breaks on CRLF and keeps the empty line between the two breaks.
            Assert.Equal(new[] { "a", "", "b" }, StringExtend.Split("a\r\n\r\nb"));
            Assert.Equal(new[] { "a", "b" }, "a;b".Split(";"));
            Assert.Equal("fallback", "".Null_To("fallback"));
            Assert.Equal("x", "x".Null_To("fallback"));
            Assert.True("Abc".IsSame("aBC"));
            Assert.False("abc".NotNull("ABC"));
            Assert.Equal("yes", true.AsString("yes", "no"));

            // Only the host and port of the authority change, and the same IP in the query stays.
            // When the URL has no port, nothing is replaced.
            Assert.Equal("http://127.0.0.1:9000/a?b=10.1.2.3", "http://10.1.2.3:8080/a?b=10.1.2.3".ReplaceIPAndPort("127.0.0.1", "9000"));
            Assert.Equal("http://10.1.2.3/a", "http://10.1.2.3/a".ReplaceIPAndPort("127.0.0.1", "9000"));
            // ReplaceDomainNameAndPort replaces the host whether it is a domain name or an IP
            // address.
            Assert.Equal("http://127.0.0.1:9000/x", "http://files.example.com:80/x".ReplaceDomainNameAndPort("127.0.0.1", "9000"));
            Assert.Equal("http://127.0.0.1:9000/x", "http://10.1.2.3:80/x".ReplaceDomainNameAndPort("127.0.0.1", "9000"));
            // Everything before the first ? is swapped for the new address and the query is kept;
            // a URL without ? comes back unchanged.
            Assert.Equal("http://new/d?x=1&y=?", "http://old/b?x=1&y=?".ReplaceStrBeforeChar("http://new/d"));
            Assert.Equal("http://old/b", "http://old/b".ReplaceStrBeforeChar("http://new/d"));
            Assert.Equal(Path.Combine("root", "sub"), "root".PathAppend("sub"));
            // An empty part leaves the root as it is, and an empty root gives empty.
            Assert.Equal("root", "root".PathAppend(""));
            Assert.Equal("", "".PathAppend("sub"));
        }

        [Fact]
        public void StringsBecomeModelsFromJsonAndYaml()
        {
            Assert.Equal(7, "{\"Name\":\"a\",\"Score\":7}".AsModel<Copyable>().Score);
            // Empty or malformed JSON gives null instead of throwing.
            Assert.Null("".AsModel<Copyable>());
            Assert.Null("{bad".JsonAsModel<Copyable>());
            Assert.Equal("b", "{\"Child\":{\"Label\":\"b\"}}".JsonAsModel<Copyable>().Child.Label);
            // Unknown YAML keys are skipped, and broken YAML gives null.
            Assert.Equal(3, "Name: a\nScore: 3\nExtra: ignored\n".YamlAsModel<Copyable>().Score);
            Assert.Null("Score: [unclosed".YamlAsModel<Copyable>());
        }

        [Fact]
        public void JsonHelpersFormatValidateAndParse()
        {
            // FormatJson indents by four spaces and uses the platform newline.
            Assert.Equal("{\n    \"a\": 1\n}".Replace("\n", Environment.NewLine), "{\"a\":1}".FormatJson());
            Assert.Equal("", "".FormatJson());
            // Properties come out in declaration order, and null members are written rather than
            // left out.
            Assert.Equal("{\"Name\":\"a\",\"Score\":2,\"Child\":null}", new Copyable { Name = "a", Score = 2 }.JsonAsString());
            Assert.Contains("Score: 2", new Copyable { Name = "a", Score = 2 }.JsonAsYamlString());
            Assert.True("{\"a\":1}".JsonStringValidate());
            // A bare number counts as valid JSON, but empty text does not.
            Assert.True("5".JsonStringValidate());
            Assert.False("{oops".JsonStringValidate());
            Assert.False("".JsonStringValidate());
            // Without a type argument the result is dynamic, so nested members can be read by
            // name.
            dynamic parsed = "{\"a\":{\"b\":4}}".JsonStringAsObject();
            Assert.Equal(4, (int)parsed.a.b);
            Assert.Equal(2, "{\"Score\":2}".JsonStringAsObject<Copyable>().Score);
        }

        [Fact]
        public void ObjectsConvertAndDeepCopiesAreEqualAndIndependent()
        {
            Assert.Equal(5, ((object)5).AsInt());
            Assert.Equal(7, ((object)"7").AsInt());
            // A boxed double does not convert, so the fallback 1 comes back.
            Assert.Equal(1, ((object)3.5).AsInt(1));
            Assert.Equal(2, ((object)null).AsInt(2));

            var original = new Copyable { Name = "unit", Score = 3, Child = new Inner { Label = "c" } };
            // Each of the four copy methods must build a separate object graph; changing a copy's
            // child must leave the original alone.
            foreach (var copy in new[] { original.DeepCopyByReflect(), original.DeepCopyByJson(), original.DeepCopyByXml(), original.DeepCopyByBinary() })
            {
                Assert.NotSame(original, copy);
                Assert.NotSame(original.Child, copy.Child);
                Assert.Equal(original.JsonAsString(), copy.JsonAsString());
                copy.Child.Label = "changed";
                Assert.Equal("c", original.Child.Label);
            }

            var node = new Node { Name = "n", Tags = { "a", "b" } };
            // With Next pointing at itself, the copy's Next must point at the copy, so the copier
            // reuses objects it has already copied instead of recursing forever.
            node.Next = node;
            var shared = Node.Shared;
            var copied = node.DeepCopyByReflect();
            Assert.Same(copied, copied.Next);
            Assert.Equal("n", copied.Name);
            Assert.Equal(new[] { "a", "b" }, copied.Tags);
            Assert.NotSame(node.Tags, copied.Tags);
            Assert.Same(shared, Node.Shared);
            node.Link = new Uri("http://localhost/");
            // With Link set, the reflection copier throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => node.DeepCopyByReflect());
        }

        [Fact]
        public void BytesAndExceptionInfo()
        {
            // Append joins the arrays; when one side is null, the other array itself is returned,
            // not a copy of it.
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, new byte[] { 1, 2, 3 }.Append(new byte[] { 4, 5 }));
            var only = new byte[] { 1 };
            Assert.Same(only, ((byte[])null).Append(only));
            Assert.Same(only, only.Append(null));
            // AsBytes and AsString round-trip non-ASCII text, and an empty array gives an empty
            // string.
            Assert.Equal("héllo", "héllo".AsBytes().AsString());
            Assert.Equal("", new byte[0].AsString());

            Exception error;
            try
            {
                try { throw new InvalidOperationException("inner fault"); }
                catch (Exception inner) { throw new ApplicationException("outer fault", inner); }
            }
            catch (Exception ex) { error = ex; }
            // Info lists the outer exception first and then the inner one, each with its type and
            // message.
            string info = error.Info();
            Assert.Contains("ExcetpitonType:System.ApplicationException", info);
            Assert.Contains("Messageouter fault", info);
            Assert.Contains("ExcetpitonType:System.InvalidOperationException", info);
            Assert.True(info.IndexOf("outer fault") < info.IndexOf("inner fault"));
        }
    }
}
