// Stand-in for the Unity engine: objects, game objects, components and scripts, with only the
// members that the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => (object)o == null || o.destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0) => PlayerLoop.destroys.Add((obj, Time.time + t));

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

        public static T[] FindObjectsOfType<T>() where T : Object =>
            PlayerLoop.scene.SelectMany(o => o.components).OfType<T>().ToArray();

        /// <summary>
        /// Copies a prefab (a GameObject kept outside the scene, or one of its components) into the
        /// scene at the given place.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var copy = new GameObject(source.name);
            foreach (var component in source.components.Skip(1)) copy.Attach((Component)component.MemberwiseClone());
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            PlayerLoop.Wake();
            return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool keep;

        /// <summary>
        /// A prefab is kept outside the scene: not updated, not found, only copied by Instantiate.
        /// </summary>
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            Attach(new Transform());
            if (!prefab) PlayerLoop.scene.Add(this);
        }

        public Transform transform => (Transform)components[0];

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(this, routine);

        /// <summary>
        /// Calls the script's message by name, private or public; what it throws is logged.
        /// </summary>
        internal void Send(string message, params object[] args)
        {
            try
            {
                GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Application.LogException(e.InnerException);
            }
        }
    }

    public class ScriptableObject : Object { }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 right => rotation * new Vector3(1, 0);
        public void Translate(Vector3 translation) => position += rotation * translation;
    }
}
