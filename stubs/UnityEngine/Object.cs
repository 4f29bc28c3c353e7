// Stands in for the Unity engine (not the real one): Object, its lifetime, search and cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object tests false and equals null, like the engine's objects.
        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null || (object)b == null)
            {
                return !a && !b;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && !this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                Engine.DestroyObject(go);
            }
            else if (obj is Component c)
            {
                Engine.DestroyComponent(c);
            }
            else if ((object)obj != null)
            {
                // Only an object that is neither a GameObject nor a Component reaches this line,
                // and it reads as destroyed at once; Unity defers the destruction to the end of
                // the current frame's update.
                obj.destroyed = true;
            }
        }

        /// <summary>
        /// This does nothing here, while Unity keeps the object through scene loads;
        /// Application.LoadLevel in these stubs only records and logs the level name, so nothing is
        /// unloaded either way.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        // The first live component (creation order) on an object active in hierarchy.
        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in Engine.components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.activeInHierarchy)
                {
                    return c;
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Serialization.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored here, while Unity gives the clone that rotation;
            // the position goes to localPosition, and the cloned root has no parent.
            return Serialization.Clone(original, position);
        }
    }

    // What the engine's serializer does for the scripts: fills null fields at AddComponent and copies
    // fields into clones, pointing references into the cloned hierarchy at their clones.
    internal static class Serialization
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static bool IsEngine(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        static bool IsBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component)
                || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsArray)
            {
                return IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            return IsEngine(t) || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly);
        }

        // Script fields: public or [SerializeField], of a serializable type. Engine types keep all their state.
        static bool IsSerialized(FieldInfo f, bool engine)
        {
            if (f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (engine)
            {
                return true;
            }
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && IsSerializable(f.FieldType);
        }

        internal static void Fill(object obj, int depth = 0)
        {
            for (Type t = obj.GetType(); !IsBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (IsSerialized(f, false) && f.GetValue(obj) == null)
                    {
                        object value = NewValue(f.FieldType, depth);
                        if (value != null)
                        {
                            f.SetValue(obj, value);
                        }
                    }
                }
            }
        }

        static object NewValue(Type t, int depth)
        {
            if (t == typeof(string))
            {
                return "";
            }
            if (t.IsArray)
            {
                return Array.CreateInstance(t.GetElementType(), 0);
            }
            if (typeof(Object).IsAssignableFrom(t) || depth > 7 || t.GetConstructor(Declared, Type.EmptyTypes) == null)
            {
                return null;
            }
            object value = Activator.CreateInstance(t, true);
            Fill(value, depth + 1);
            return value;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); !IsBase(t); t = t.BaseType)
            {
                bool engine = IsEngine(t);
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (IsSerialized(f, engine))
                    {
                        f.SetValue(dst, CopyValue(f.GetValue(src), map));
                    }
                }
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null)
            {
                // A null field stays null in the clone here, while Unity's serializer gives the
                // clone an empty string, array or list, or a new instance of a serializable class,
                // in place of null.
                return null;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out Object clone) ? clone : o;
            }
            Type t = v.GetType();
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(CopyValue(a.GetValue(i), map), i);
                }
                return copy;
            }
            if (v is IList list && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in list)
                {
                    copy.Add(CopyValue(e, map));
                }
                return copy;
            }
            if (t.IsClass && t != typeof(string) && IsSerializable(t) && t.GetConstructor(Declared, Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(t, true);
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }

        internal static T Clone<T>(T original, Vector3? position) where T : Object
        {
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(root, null, map);
            clone.name = root.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, pair.Value, map);
                    if (c is Behaviour b)
                    {
                        ((Behaviour)pair.Value).enabled = b.enabled;
                    }
                }
            }
            if (position.HasValue)
            {
                clone.transform.localPosition = position.Value;
            }
            Engine.Wake(clone);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.active = src.activeSelf;
            go.tag = src.tag;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localEulerAngles = src.transform.localEulerAngles;
            if (parent != null)
            {
                go.transform.parentTransform = parent;
                parent.children.Add(go.transform);
            }
            foreach (Component c in src.components)
            {
                if (!(c is Transform))
                {
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    go.Attach(copy);
                    map[c] = copy;
                }
            }
            foreach (Transform child in src.transform.children)
            {
                CloneTree(child.gameObject, go.transform, map);
            }
            return go;
        }
    }
}
