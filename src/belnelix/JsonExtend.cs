/*
 * Converts between objects and JSON text with Json.NET, reformats JSON with indentation, checks
 * whether text parses, and writes objects as YAML with YamlDotNet's default serializer.
 */
using Newtonsoft.Json;
using System.IO;
using YamlDotNet.Serialization;

namespace belnelix
{
    public static class JsonExtend
    {
        public static string JsonAsString(this object vale)
        {
            return JsonConvert.SerializeObject(vale);
        }

        public static string FormatJson(this string str)
        {
            var jsonSer = new JsonSerializer();
            TextReader tr = new StringReader(str);
            JsonTextReader jtr = new JsonTextReader(tr);
            // Malformed text throws here; only input that parses to null, such as the literal
            // null, falls through to be returned unchanged.
            var obj = jsonSer.Deserialize(jtr);
            if (obj != null)
            {
                StringWriter textWriter = new StringWriter();
                JsonTextWriter jsonWriter = new JsonTextWriter(textWriter)
                {
                    Formatting = Formatting.Indented,
                    Indentation = 4,
                    IndentChar = ' '
                };
                // Re-serializing the parsed token through the indented writer gives four-space
                // indentation.
                jsonSer.Serialize(jsonWriter, obj);
                return textWriter.ToString();
            }
            else
            {
                return str;
            }
        }

        public static string JsonAsYamlString(this object vale)
        {
            var ser = new Serializer();
            return ser.Serialize(vale);
        }

        public static dynamic JsonStringAsObject(this string value)
        {
            // No target type is given, so the result is untyped and its members are resolved at
            // run time.
            return JsonConvert.DeserializeObject(value);
        }

        public static T JsonStringAsObject<T>(this string value)
        {
            return JsonConvert.DeserializeObject<T>(value);
        }

        public static bool JsonStringValidate(this string value)
        {
            try
            {
                // Parse errors are turned into false, and text that parses to null also counts as
                // invalid.
                return value.NotNull() && JsonConvert.DeserializeObject(value) != null;
            }catch
            {
                return false;
            }
        }
    }
}
