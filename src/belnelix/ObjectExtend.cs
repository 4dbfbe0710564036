/*
 * Converts objects to int and deep-copies objects either by reflection over fields or by a round
 * trip through JSON, XML or binary serialization. The reflection copy recurses into instance
 * fields and array elements, passing one identity table down so shared references and cycles map
 * to a single copy. The serialization copies keep only what their serializer writes.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace belnelix
{
    public static class ObjectExtend
    {
        public static int AsInt(this object obj, int ret=0)
        {
            if (obj == null)
            {
                return ret;
            }
            if (obj is int)
            {
                return (int)obj;
            }
            int value;
            // Other values go through ToString, so the string "42" or a long 42 gives 42, while
            // 3.7 fails to parse and yields ret.
            if (int.TryParse(obj.ToString(), out value))
            {
                return value;
            }
            return ret;
        }

        /// <summary>
        /// 对象深度克隆 
        /// </summary>
        public static T DeepCopyByReflect<T>(this T obj, ConditionalWeakTable<object, object> copies = null)
        {
            // Null, strings and value types come back unchanged, which ends the recursion.
            if (obj == null || obj is string || obj.GetType().IsValueType) return obj;
            // An object met again through a back-reference or a cycle gets the copy already made.
            if (copies == null) copies = new ConditionalWeakTable<object, object>();
            // The table compares keys by reference, so two equal but distinct objects each get
            // their own copy.
            if (copies.TryGetValue(obj, out object copied)) return (T)copied;
            if (obj is Array array)
            {
                // Arrays have no parameterless constructor: clone, then copy one-dimensional
                // arrays' reference elements.
                Array newArray = (Array)array.Clone();
                copies.Add(obj, newArray);
                // Multi-dimensional arrays and arrays of value types keep the shallow clone.
                if (array.Rank == 1 && !array.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(DeepCopyByReflect(array.GetValue(i), copies), i);
                return (T)(object)newArray;
            }
            // This needs a parameterless constructor on the runtime type; Activator throws
            // otherwise.
            var newObj = System.Activator.CreateInstance(obj.GetType());
            // The copy is registered before its fields are filled, so a field leading back to obj
            // receives newObj rather than recursing forever.
            copies.Add(obj, newObj);
            // Instance fields of the type and of each base type are set; static fields are shared
            // and stay as they are.
            for (Type type = obj.GetType(); type != null; type = type.BaseType)
            foreach (FieldInfo fi in type.GetFields(
                BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic))
            {
                try
                {
                    fi.SetValue(newObj, DeepCopyByReflect(fi.GetValue(obj), copies));
                }
                catch (Exception ex)
                {
                    // A field that fails to copy fails the whole copy.
                    throw new InvalidOperationException($"{type.Name}.{fi.Name} could not be copied.", ex);
                }
            }
            return (T)newObj;
        }

        /// <summary>
        /// 对象深度克隆 
        /// </summary>
        public static T DeepCopyByJson<T>(this T source)
        {
            if (source == null) return default(T);
            // Deserializing as T builds a T, not the runtime type of source, and only members that
            // Json.NET serializes are carried over.
            return JsonConvert.DeserializeObject<T>(
                JsonConvert.SerializeObject(source),
                new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Serialize });
        }

        /// <summary>
        /// 对象深度克隆 
        /// </summary>
        public static T DeepCopyByXml<T>(this T t)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            using (Stream stream = new MemoryStream())
            {
                xmlSerializer.Serialize(stream, t);
                // Rewinding is required because writing left the position at the end, where
                // reading would otherwise start.
                stream.Position = 0;
                return (T)xmlSerializer.Deserialize(stream);
            }
        }

        public static T DeepCopyByBinary<T>(this T t)
        {
            BinaryFormatter bFormatter = new BinaryFormatter();
            using (Stream stream = new MemoryStream())
            {
                bFormatter.Serialize(stream, t);
                stream.Position = 0;
                return (T)bFormatter.Deserialize(stream);
            }

        }
    }
}
