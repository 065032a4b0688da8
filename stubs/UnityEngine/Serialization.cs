// Stand-in for Unity's serialization rules (internal): which fields Instantiate copies and asset files hold; ScriptableObject <-> JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    internal static class Serialization
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly JsonSerializerOptions s_options = new JsonSerializerOptions
        {
            IncludeFields = true,
            WriteIndented = true,
            NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowNamedFloatingPointLiterals,
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        // Engine-side classes (this stand-in and the plug-in stand-ins) keep their state in private fields: all count.
        static bool IsEngineSide(Type t)
        {
            string an = t.Assembly.GetName().Name;
            return an == "UnityEngine" || an == "Plugins";
        }

        static bool IsSystemAssembly(Type t)
        {
            string an = t.Assembly.GetName().Name;
            return an.StartsWith("System", StringComparison.Ordinal) || an == "mscorlib" || an == "netstandard";
        }

        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral) return false;
            if (f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (IsEngineSide(f.DeclaringType)) return true;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
        }

        internal static bool IsUnityValueType(Type t)
        {
            return t.IsValueType && t.Assembly == typeof(Object).Assembly;
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPointer || t.IsByRef || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t == typeof(object) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
            if (IsUnityValueType(t)) return true;
            if (IsSystemAssembly(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static object New(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (Exception)
            {
                try { return RuntimeHelpers.GetUninitializedObject(t); } catch (Exception) { return null; }
            }
        }

        static List<FieldInfo> SerializedFields(Type type)
        {
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                chain.Insert(0, t);
            List<FieldInfo> res = new List<FieldInfo>();
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (IsSerializedField(f) && IsSerializableType(f.FieldType)) res.Add(f);
                }
            }
            return res;
        }

        // ---- ScriptableObject asset files ----

        internal static void WriteAsset(Object asset, string file)
        {
            JsonObject root = new JsonObject();
            root["type"] = asset.GetType().FullName;
            root["name"] = asset.name;
            root["fields"] = ToNode(asset, asset.GetType(), 0, true);
            string dir = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(file, root.ToJsonString(s_options));
        }

        internal static Object ReadAsset(string file)
        {
            JsonObject root = JsonNode.Parse(File.ReadAllText(file)) as JsonObject;
            if (root == null) return null;
            string typeName = (string)root["type"];
            Type t = Runtime.FindType(typeName, typeof(Object));
            if (t == null)
            {
                Debug.LogError("Asset " + file + ": type " + typeName + " not found");
                return null;
            }
            Object obj = (Object)New(t);
            FillObject(obj, t, root["fields"] as JsonObject);
            obj.name = root["name"] != null ? (string)root["name"] : Path.GetFileNameWithoutExtension(file);
            return obj;
        }

        static JsonNode ToNode(object v, Type declared, int depth, bool top)
        {
            if (v == null) return null;
            if (!top && v is Object) return null;   // references to other objects are not kept
            Type t = v.GetType();
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(v));
            if (t.IsPrimitive || v is string || v is decimal) return JsonSerializer.SerializeToNode(v, t, s_options);
            if (depth > 10) return null;
            if (v is IList)
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                JsonArray arr = new JsonArray();
                foreach (object item in (IList)v) arr.Add(ToNode(item, et, depth + 1, false));
                return arr;
            }
            JsonObject o = new JsonObject();
            foreach (FieldInfo f in SerializedFields(t)) o[f.Name] = ToNode(f.GetValue(v), f.FieldType, depth + 1, false);
            return o;
        }

        static void FillObject(object target, Type t, JsonObject o)
        {
            if (o == null) return;
            foreach (FieldInfo f in SerializedFields(t))
            {
                JsonNode n;
                if (!o.TryGetPropertyValue(f.Name, out n)) continue;
                f.SetValue(target, FromNode(n, f.FieldType, 0));
            }
        }

        static object FromNode(JsonNode n, Type t, int depth)
        {
            // A field of an Object type always reads back as null (or a default value type) in
            // this stub, whereas Unity's serializer restores references to other objects.
            if (n == null || typeof(Object).IsAssignableFrom(t)) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsEnum) return Enum.ToObject(t, n.GetValue<long>());
            if (t.IsPrimitive || t == typeof(string) || t == typeof(decimal)) return JsonSerializer.Deserialize(n, t, s_options);
            if (t.IsArray)
            {
                JsonArray arr = n.AsArray();
                Type et = t.GetElementType();
                Array a = Array.CreateInstance(et, arr.Count);
                for (int i = 0; i < arr.Count; i++) a.SetValue(FromNode(arr[i], et, depth + 1), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonNode item in n.AsArray()) list.Add(FromNode(item, et, depth + 1));
                return list;
            }
            object inst = New(t);
            if (inst == null) return null;
            FillObject(inst, t, n as JsonObject);
            return inst;
        }
    }
}
