// Stands in for the references a Unity scene file holds (no Unity counterpart by this name): the
// Inspector wiring of each script's public fields. Engine.EndSceneLoad calls Fill after the start has
// made the objects and before any Awake; what the start set is kept, the rest is filled here.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class SceneWiring
    {
        // "Class.field" of references the scene leaves empty: runtime state that scripts test for null.
        public static readonly HashSet<string> Unwired = new HashSet<string>();

        static List<MonoBehaviour> scripts;
        static Queue<MonoBehaviour> todo;

        public static void Fill(IEnumerable<GameObject> loaded)
        {
            scripts = new List<MonoBehaviour>();
            todo = new Queue<MonoBehaviour>();
            foreach (var go in loaded)
                foreach (var mb in go.GetComponents<MonoBehaviour>())
                    if (IsScript(mb.GetType())) { scripts.Add(mb); todo.Enqueue(mb); }
            while (todo.Count > 0) Wire(todo.Dequeue());
            scripts = null;
            todo = null;
        }

        // A script is any MonoBehaviour outside the engine's own namespaces (the game's and the plugins').
        static bool IsScript(Type t)
        {
            var ns = t.Namespace ?? "";
            return typeof(MonoBehaviour).IsAssignableFrom(t) && ns != "UnityEngine" && !ns.StartsWith("UnityEngine.");
        }

        static void Wire(MonoBehaviour mb)
        {
            foreach (var f in mb.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !IsScript(f.DeclaringType)) continue;
                if (Unwired.Contains(f.DeclaringType.Name + "." + f.Name)) continue;
                if (f.GetValue(mb) != null) continue;
                var made = Make(f.FieldType, f.Name, mb);
                if (made != null) f.SetValue(mb, made);
            }
        }

        static object Make(Type t, string name, MonoBehaviour owner)
        {
            // What Unity serializes comes out of the scene: a string as "", a list or array of a
            // serializable element as empty; anything else keeps its null.
            if (t == typeof(string)) return "";
            if (t.IsArray && t.GetArrayRank() == 1) return Serialized(t.GetElementType()) ? Array.CreateInstance(t.GetElementType(), 0) : null;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Serialized(t.GetGenericArguments()[0]) ? Activator.CreateInstance(t) : null;
            if (t == typeof(GameObject))
            {
                var g = Child(name, owner);
                g.AddComponent<Image>();
                return g;
            }
            if (!typeof(Component).IsAssignableFrom(t))
                return typeof(Object).IsAssignableFrom(t) && !t.IsAbstract ? Asset(t, name) : null;
            if (t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
            if (IsScript(t))
            {
                // The scene's object of that class: an active one before an inactive one.
                MonoBehaviour found = null;
                foreach (var s in scripts)
                    if (t.IsInstanceOfType(s) && (found == null || (!found.gameObject.activeInHierarchy && s.gameObject.activeInHierarchy))) found = s;
                if (found != null) return found;
                if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            }
            var child = Child(name, owner);
            if (t == typeof(Transform)) return child.transform;
            // uGUI's default button and toggle carry their Image beside them.
            if (typeof(Selectable).IsAssignableFrom(t)) child.AddComponent<Image>();
            var c = child.AddComponent(t);
            if (c is MonoBehaviour m && IsScript(t)) { scripts.Add(m); todo.Enqueue(m); }
            return c;
        }

        static bool Serialized(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            bool marked = t.IsDefined(typeof(SerializableAttribute), false);
            if (t.IsValueType) return t.Namespace == "UnityEngine" || marked;
            return marked && !t.IsGenericType && !(t.Namespace ?? "").StartsWith("System");
        }

        static GameObject Child(string name, MonoBehaviour owner)
        {
            // Scene parts are UI: they sit on a RectTransform.
            var g = new GameObject(name);
            g.AddComponent<RectTransform>();
            g.transform.SetParent(owner.transform, false);
            return g;
        }

        // Material, Sprite, AudioClip, Texture2D…: a blank asset of that name.
        static object Asset(Type t, string name)
        {
            Object a;
            if (t == typeof(Texture2D)) a = new Texture2D(2, 2);
            else if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                a = (Object)Activator.CreateInstance(t, true);
            else return null;
            a.name = name;
            return a;
        }
    }
}
