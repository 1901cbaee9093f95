// Stand-in for the Unity engine: JsonUtility over System.Text.Json, with Unity's rules: fields
// only (public or [SerializeField]), missing keys keep their defaults, a null string is written as
// "" and a null array or list as [], enums as numbers, engine object references are skipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj)
        {
            return ToJson(obj, false);
        }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return string.Empty;
            JsonNode node = Write(obj, obj.GetType());
            return node.ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }

        public static T FromJson<T>(string json)
        {
            return (T)FromJson(json, typeof(T));
        }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            // Unity's FromJson rejects MonoBehaviour and ScriptableObject types and points to
            // FromJsonOverwrite, but this stub creates either.
            object target = typeof(ScriptableObject).IsAssignableFrom(type)
                ? ScriptableObject.CreateInstance(type)
                : Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, target);
            return target;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonObject root = JsonNode.Parse(json) as JsonObject;
            if (root == null) throw new ArgumentException("JSON must represent an object type.");
            ReadInto(root, objectToOverwrite);
        }

        private static JsonNode Write(object value, Type type)
        {
            if (typeof(Object).IsAssignableFrom(type) && !(value is ScriptableObject) && !(value is MonoBehaviour)) return null;
            if (type == typeof(string)) return JsonValue.Create((string)value ?? string.Empty);
            if (type.IsEnum) return JsonValue.Create(Convert.ToInt64(value, CultureInfo.InvariantCulture));
            if (type == typeof(bool)) return JsonValue.Create((bool)value);
            if (type.IsPrimitive || type == typeof(decimal)) return JsonNode.Parse(Convert.ToString(value, CultureInfo.InvariantCulture));
            Type element = ElementType(type);
            if (element != null)
            {
                var array = new JsonArray();
                if (value != null)
                {
                    foreach (object item in (IEnumerable)value) array.Add(Write(item, element));
                }
                return array;
            }
            var obj = new JsonObject();
            // A null object field is written as a default instance, as in Unity, but with no depth
            // limit. A type holding a field of its own type recurses without end, where Unity
            // stops at depth 10.
            if (value == null) value = Activator.CreateInstance(type, true);
            if (value is ISerializationCallbackReceiver receiver) receiver.OnBeforeSerialize();
            foreach (FieldInfo field in Serialization.SerializedFields(value.GetType()))
            {
                if (typeof(Object).IsAssignableFrom(field.FieldType)) continue;
                obj[field.Name] = Write(field.GetValue(value), field.FieldType);
            }
            return obj;
        }

        private static void ReadInto(JsonObject json, object target)
        {
            foreach (FieldInfo field in Serialization.SerializedFields(target.GetType()))
            {
                if (typeof(Object).IsAssignableFrom(field.FieldType)) continue;
                if (!json.TryGetPropertyValue(field.Name, out JsonNode node)) continue;
                field.SetValue(target, Read(node, field.FieldType, field.GetValue(target)));
            }
            if (target is ISerializationCallbackReceiver receiver) receiver.OnAfterDeserialize();
        }

        private static object Read(JsonNode node, Type type, object current)
        {
            if (type == typeof(string)) return node == null ? string.Empty : node.ToString();
            if (node == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : (ElementType(type) != null ? Read(new JsonArray(), type, null) : Serialization.New(type));
            }
            if (type.IsEnum) return Enum.ToObject(type, node.GetValue<JsonElement>().GetInt64());
            if (type == typeof(bool)) return node.GetValue<JsonElement>().ValueKind == JsonValueKind.True;
            if (type.IsPrimitive || type == typeof(decimal))
            {
                return Convert.ChangeType(node.GetValue<JsonElement>().GetDouble(), type, CultureInfo.InvariantCulture);
            }
            Type element = ElementType(type);
            if (element != null)
            {
                var items = new List<object>();
                if (node is JsonArray array)
                {
                    foreach (JsonNode item in array) items.Add(Read(item, element, null));
                }
                if (type.IsArray)
                {
                    Array result = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) result.SetValue(items[i], i);
                    return result;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in items) list.Add(item);
                return list;
            }
            object target = current ?? Serialization.New(type);
            if (node is JsonObject obj) ReadInto(obj, target);
            return target;
        }

        private static Type ElementType(Type type)
        {
            if (type.IsArray) return type.GetElementType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return type.GetGenericArguments()[0];
            return null;
        }
    }
}
