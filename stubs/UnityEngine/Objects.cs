// Stand-in for the Unity engine's objects: Object, GameObject, Component, Behaviour, MonoBehaviour.
// A GameObject made with new is in the scene; a prefab (Engine.Prefab) is an asset that never runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>
        /// The copy keeps the original's name here, while Unity appends "(Clone)". Also, every
        /// instance field not marked NonSerialized is copied, private ones included, where Unity
        /// copies only serialized fields.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject go = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Copy(go, null, map);
            foreach (var pair in map)
                if (pair.Key is Component from)
                    for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            Engine.Wake();
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject go, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(go.name, go.transform.GetType());
            copy.active = go.active;
            copy.transform.SetParent(parent);
            map[go] = copy;
            map[go.transform] = copy.transform;
            foreach (Component c in go.components.Skip(1))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in go.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is not Array a) return value;
            var b = (Array)a.Clone();
            for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
            return b;
        }

        /// <summary>
        /// The object is removed at once and, for a component, takes its whole GameObject with it.
        /// Unity destroys only that component, and only at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.SetParent(null);
            go.Remove();
        }
    }

    public class GameObject : Object
    {
        internal bool active = true, prefab, destroyed;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject", params Type[] types)
        {
            this.name = name;
            Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.Wake();
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.scripts.Add(mb);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = (T)Attach(new T());
            Engine.Wake();
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        internal void Remove()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (var mb in components.OfType<MonoBehaviour>()) Engine.scripts.Remove(mb);
            foreach (Transform child in transform.children.ToList()) child.gameObject.Remove();
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject { get => owner; internal set => owner = value; }
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public T GetComponent<T>() where T : class => owner.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        /// <summary>
        /// Returns nothing here, while Unity's StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }
}
