// Stand-in for the Unity engine: objects, components, scenes and the frame loop, with only what
// the game's scripts use, plus EngineHost for the host program that plays the engine's part.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine holds; Instantiate copies a component's whole object.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)(Object)EngineHost.Copy(original as Component);
        }
    }

    /// <summary>
    /// An object of the scene, or a prefab that only serves as an original for Instantiate.
    /// </summary>
    public class GameObject : Object
    {
        public bool Prefab { get; set; }
        public List<Component> Components { get; } = new List<Component>();
        public Transform transform { get; }

        public GameObject()
        {
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// A behaviour added to a scene object joins the current scene.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Components.Add(component);

            if(!Prefab && component is MonoBehaviour behaviour)
            {
                EngineHost.Join(behaviour);
            }

            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    /// <summary>
    /// Position in world units; a child's position is its parent's plus its local position.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1.0f, 1.0f, 1.0f);
        public Transform parent { get; set; }

        public Vector3 position
        {
            get
            {
                Vector3 p = Origin;
                return new Vector3(p.x + localPosition.x, p.y + localPosition.y, p.z + localPosition.z);
            }
            set
            {
                Vector3 p = Origin;
                localPosition = new Vector3(value.x - p.x, value.y - p.y, value.z - p.z);
            }
        }

        private Vector3 Origin
        {
            get { return parent == null ? new Vector3() : parent.position; }
        }
    }

    /// <summary>
    /// A script; the engine calls its Awake, Start and Update by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
    }

    /// <summary>
    /// The host's side of the engine: loads scenes through the host's builder and runs frames.
    /// </summary>
    public static class EngineHost
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Builds the objects of the scene with the given name.
        /// </summary>
        public static Action<string> Builder { get; set; }
        public static string Scene { get; private set; }
        public static int Frame { get; private set; }
        internal static string Pending { get; set; }

        private static List<MonoBehaviour> Live { get; set; } = new List<MonoBehaviour>();
        private static List<MonoBehaviour> Unstarted { get; set; } = new List<MonoBehaviour>();

        /// <summary>
        /// Drops the current scene's objects, builds the named scene, then wakes its behaviours.
        /// </summary>
        public static void Load(string scene)
        {
            Live = new List<MonoBehaviour>();
            Unstarted = new List<MonoBehaviour>();
            Pending = null;
            Scene = scene;
            Builder(scene);

            foreach(MonoBehaviour behaviour in Live.ToArray())
            {
                Call(behaviour, "Awake");
            }
        }

        /// <summary>
        /// Starts new behaviours, updates every live one, ends the frame's input, then loads the
        /// scene that the frame asked for.
        /// </summary>
        public static void RunFrame()
        {
            MonoBehaviour[] unstarted = Unstarted.ToArray();
            Unstarted.Clear();

            foreach(MonoBehaviour behaviour in unstarted)
            {
                Call(behaviour, "Start");
            }

            foreach(MonoBehaviour behaviour in Live.ToArray())
            {
                Call(behaviour, "Update");
            }

            Input.EndFrame();
            Frame++;

            if(Pending != null)
            {
                Load(Pending);
            }
        }

        internal static void Join(MonoBehaviour behaviour)
        {
            Live.Add(behaviour);
            Unstarted.Add(behaviour);
        }

        /// <summary>
        /// Copies the original's object with all its components into the current scene. A field
        /// that pointed at a component of the original points at the copy's own; the copy's
        /// behaviours wake at once.
        /// </summary>
        internal static Component Copy(Component original)
        {
            GameObject copy = new GameObject();
            Dictionary<Component, Component> copies = new Dictionary<Component, Component>();

            foreach(Component component in original.gameObject.Components)
            {
                copies[component] = component is Transform ? copy.transform : copy.AddComponent(component.GetType());
            }

            foreach(KeyValuePair<Component, Component> pair in copies)
            {
                for(Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach(FieldInfo field in type.GetFields(Members | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);

                        if(value is Component component && copies.ContainsKey(component))
                        {
                            value = copies[component];
                        }

                        field.SetValue(pair.Value, value);
                    }
                }
            }

            foreach(Component component in copy.Components)
            {
                if(component is MonoBehaviour behaviour)
                {
                    Call(behaviour, "Awake");
                }
            }

            return copies[original];
        }

        private static void Call(MonoBehaviour behaviour, string name)
        {
            behaviour.GetType().GetMethod(name, Members)?.Invoke(behaviour, null);
        }
    }
}
