/*
 * Stand-in for Unity: JsonUtility. It writes and reads the fields Unity serializes (public or
 * [SerializeField], nested [Serializable] classes, lists, arrays, enums as numbers), whatever
 * interfaces the class has; the JSON text itself goes through System.Text.Json.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Writes an object's serialized fields as JSON and reads them back into a new instance,
    /// recursing through nested classes, lists and arrays. A field that references a
    /// UnityEngine.Object is written as an empty JSON object and skipped on reading, where Unity
    /// writes and reads such a reference as an instance ID.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            var stream = new MemoryStream();
            using (var w = new Utf8JsonWriter(stream))
                WriteObject(w, obj);
            return Encoding.UTF8.GetString(stream.ToArray());
        }

        static void WriteObject(Utf8JsonWriter w, object obj)
        {
            w.WriteStartObject();
            foreach (var f in Scene.SerializedFields(obj.GetType()))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type type)
        {
            var item = Scene.ListItem(type);
            if (typeof(Object).IsAssignableFrom(type))
            {
                w.WriteStartObject();
                w.WriteEndObject();
            }
            else if (type == typeof(string))
                w.WriteStringValue((string)v ?? "");
            else if (type == typeof(bool))
                w.WriteBooleanValue((bool)v);
            else if (v is float f)
                w.WriteNumberValue(f);
            else if (type.IsEnum || type.IsPrimitive)
                w.WriteNumberValue(Convert.ToDouble(v));
            else if (item != null)
            {
                w.WriteStartArray();
                foreach (var x in (IEnumerable)v ?? Array.Empty<object>())
                    WriteValue(w, x, item);
                w.WriteEndArray();
            }
            else
                WriteObject(w, v ?? Scene.New(type));
        }

        public static T FromJson<T>(string json) => (T)ReadObject(JsonDocument.Parse(json).RootElement, typeof(T));

        static object ReadObject(JsonElement e, Type type)
        {
            var obj = Scene.New(type);
            foreach (var f in Scene.SerializedFields(type))
                if (e.TryGetProperty(f.Name, out var p) && !typeof(Object).IsAssignableFrom(f.FieldType))
                    f.SetValue(obj, ReadValue(p, f.FieldType));
            return obj;
        }

        static object ReadValue(JsonElement e, Type type)
        {
            var item = Scene.ListItem(type);
            if (type == typeof(string))
                return e.GetString();
            if (type == typeof(bool))
                return e.GetBoolean();
            if (type.IsEnum)
                return Enum.ToObject(type, e.GetInt64());
            if (type.IsPrimitive)
                return Convert.ChangeType(e.GetDouble(), type);
            if (item == null)
                return ReadObject(e, type);
            var list = (IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(item));
            foreach (var x in e.EnumerateArray())
                list.Add(ReadValue(x, item));
            if (!type.IsArray)
                return list;
            var array = Array.CreateInstance(item, list.Count);
            list.CopyTo(array, 0);
            return array;
        }
    }
}
