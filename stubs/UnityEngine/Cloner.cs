// Stand-in for Unity's Instantiate (internal): copies a GameObject tree and its components' serialized field values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (ReferenceEquals(original, null) || original.m_destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject;
            if (srcRoot == null && original is Component) srcRoot = ((Component)original).m_gameObject;
            if (srcRoot == null)
            {
                Object copy = original.CloneAsset();
                copy.m_destroyed = false;
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneTree(srcRoot, map, pairs);
            clone.name = srcRoot.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs) CopyComponent(p.Key, p.Value, map);

            Transform ct = clone.m_transform, st = srcRoot.m_transform;
            if (parent != null && !parent.m_destroyed)
            {
                ct.SetParent(parent, false);
            }
            else
            {
                ct.m_localPosition = st.position;
                ct.m_localRotation = st.rotation;
            }
            if (setPose)
            {
                ct.position = position;
                ct.rotation = rotation;
            }

            List<GameObject> tree = new List<GameObject>();
            Runtime.CollectTree(clone, tree);
            foreach (GameObject go in tree)
            {
                if (go.activeInHierarchy) Runtime.ActiveChanged(go, true);
            }
            object result;
            return map.TryGetValue(original, out result) ? (Object)result : clone;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject dst = new GameObject(src.name, false);
            dst.m_activeSelf = src.m_activeSelf;
            dst.layer = src.layer;
            dst.tag = src.tag;
            dst.isStatic = src.isStatic;
            map[src] = dst;
            map[src.m_transform] = dst.m_transform;
            Transform s = src.m_transform, d = dst.m_transform;
            d.m_localPosition = s.m_localPosition;
            d.m_localRotation = s.m_localRotation;
            d.m_localScale = s.m_localScale;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                Component nc = Runtime.Attach(dst, c.GetType());
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (Transform child in s.m_children)
            {
                if (child.m_destroyed) continue;
                GameObject cc = CloneTree(child.m_gameObject, map, pairs);
                cc.m_transform.m_parent = d;
                d.m_children.Add(cc.m_transform);
            }
            return dst;
        }

        static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
        {
            Behaviour sb = src as Behaviour;
            if (sb != null) ((Behaviour)dst).m_enabled = sb.m_enabled;
            CopyFields(src, dst, src.GetType(), map, 0);
        }

        // Field-wise copy of an asset (ScriptableObject) the way Unity duplicates serialized data.
        internal static Object CloneSerialized(Object src)
        {
            Object dst = (Object)Serialization.New(src.GetType());
            CopyFields(src, dst, src.GetType(), new Dictionary<object, object>(ReferenceEqualityComparer.Instance), 0);
            return dst;
        }

        static bool IsBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object) || t == typeof(ValueType);
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map, int depth)
        {
            for (Type t = type; t != null && !IsBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!Serialization.IsSerializedField(f)) continue;
                    object nv;
                    if (TryClone(f.GetValue(src), f.FieldType, map, depth, out nv)) f.SetValue(dst, nv);
                }
            }
        }

        static bool TryClone(object v, Type declared, Dictionary<object, object> map, int depth, out object result)
        {
            result = null;
            if (!Serialization.IsSerializableType(declared)) return false;
            // A null value stays null in the copy, while Unity's serializer gives the copy a new
            // default instance for a null field of a plain serializable class and an empty array
            // or list for a null one.
            if (v == null) return true;
            Object uo = v as Object;
            if (!ReferenceEquals(uo, null))
            {
                object mapped;
                result = map.TryGetValue(uo, out mapped) ? mapped : uo;
                return true;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) { result = v; return true; }
            if (depth > 10) return false;
            if (t.IsArray)
            {
                Array a = (Array)v;
                Type et = t.GetElementType();
                Array na = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    if (TryClone(a.GetValue(i), et, map, depth + 1, out e)) na.SetValue(e, i);
                }
                result = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    object e;
                    nl.Add(TryClone(item, et, map, depth + 1, out e) ? e : null);
                }
                result = nl;
                return true;
            }
            if (t.IsValueType)
            {
                object copy = v;   // boxed copy
                if (!Serialization.IsUnityValueType(t))
                {
                    copy = RuntimeHelpers.GetUninitializedObject(t);
                    CopyFields(v, copy, t, map, depth + 1);
                }
                result = copy;
                return true;
            }
            object inst = Serialization.New(t);
            if (inst == null) return false;
            CopyFields(v, inst, t, map, depth + 1);
            result = inst;
            return true;
        }
    }
}
