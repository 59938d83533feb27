// Stand-in for the Unity engine: objects, components and transforms of the one scene that PlayerLoop runs.
namespace UnityEngine
{
    public class Object
    {
        public static void Destroy(Object obj)
        {
            // Removes the component at once, while Unity waits until the current Update loop ends.
            if (obj is Component component) component.gameObject.components.Remove(component);//Destroy(null) does nothing
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;

        public GameObject()
        {
            transform = AddComponent<Transform>();
            PlayerLoop.scene.Add(this);//every object made belongs to the running scene
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            PlayerLoop.Send(component, "OnEnable");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool was = isEnabled;
                isEnabled = value;
                // Unlike Unity, this stub sends no OnDisable.
                if (value && !was) PlayerLoop.Send(this, "OnEnable");
            }
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position//a child moves and flips with its parent
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(localPosition, parent.localScale);
            set => localPosition = value;//the scripts set it only on objects with no parent
        }
    }
}
