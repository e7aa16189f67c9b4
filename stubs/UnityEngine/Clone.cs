// Stand-in for Unity's Instantiate: copies the hierarchy and the serialized fields, remapping references into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Clone
    {
        static readonly object Skip = new object();

        internal static Object Make(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // A plain asset gets a shallow member copy here, so arrays, lists and other
                // reference-type fields stay shared with the original; Unity's Instantiate builds
                // the copy from the serialized data, so the copy gets its own arrays and lists.
                var asset = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                asset.name = original.name + "(Clone)";
                return asset;
            }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            Engine.deferDepth++;
            GameObject copy;
            try
            {
                copy = CopyTree(src, map, pairs);
                copy.name = src.name + "(Clone)";
                foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
                if (parent != null) copy.transform.SetParent(parent, false);
                if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            }
            finally { Engine.deferDepth--; }
            Engine.Sync(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            dst.activeSelfFlag = src.activeSelfFlag;
            Transform s = src.transform, d = dst.transform;
            d.localPosition = s.localPosition; d.localRotation = s.localRotation; d.localScale = s.localScale;
            map[src] = dst; map[s] = d;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(n);
                if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (var child in s.children)
            {
                var cc = CopyTree(child.gameObject, map, pairs);
                cc.transform.parentTransform = d;
                d.children.Add(cc.transform);
            }
            return dst;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool stub = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    bool serialized = !f.IsNotSerialized && (stub || (f.IsPublic && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField), false));
                    if (!serialized) continue;
                    object v = Value(f.GetValue(from), map, stub);
                    if (v != Skip) f.SetValue(to, v);
                }
            }
        }

        static object Value(object v, Dictionary<Object, Object> map, bool lenient)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var type = v.GetType();
            if (v is string || type.IsPrimitive || type.IsEnum || type.IsValueType) return v;
            // A delegate in a copied field, such as a public Action field or a listener added at
            // run time, is carried into the copy with its target remapped; Unity does not
            // serialize plain delegates, so its Instantiate leaves such fields at their initial
            // value and drops run-time listeners.
            if (v is Delegate d && d.Target != null)
            {
                object target = Captured(d.Target, map);
                return target == d.Target ? v : Delegate.CreateDelegate(type, target, d.Method);
            }
            if (v is Array a)
            {
                var copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Value(a.GetValue(i), map, true), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var e in (IList)v) list.Add(Value(e, map, true));
                return list;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
            {
                var copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
                // 基类的私有字段也算 (UnityEvent 的监听表)
                for (var t = type; t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        object fv = Value(f.GetValue(v), map, true);
                        if (fv != Skip) f.SetValue(copy, fv);
                    }
                return copy;
            }
            return lenient ? v : Skip;
        }

        // 监听 (UnityEvent 里的委托) 像 Unity 的持久监听: 目标和它捕获的物体指向副本
        static object Captured(object v, Dictionary<Object, Object> map)
        {
            if (v is Object || v is Delegate) return Value(v, map, true);
            if (v == null || !v.GetType().IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)) return v;
            var copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
            foreach (var f in v.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) f.SetValue(copy, Captured(f.GetValue(v), map));
            return copy;
        }
    }
}
