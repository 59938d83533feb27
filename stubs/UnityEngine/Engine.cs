// Stand-in for the Unity engine: animator parameters, keys, time, gizmos and the inspector's attributes.
namespace UnityEngine
{
    public class Animator : Behaviour//keeps the parameters; there is no state machine, so a trigger stays set
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object value) ? (int)value : 0;
    }

    public enum KeyCode { A, D, Space, Mouse0 }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
        public static void SetKeys(params KeyCode[] keys) => held = new HashSet<KeyCode>(keys);//the host: keys held in the coming frame
        internal static void NextFrame() => heldBefore = held;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; internal set; }
        public static float time { get; internal set; }//game time, for WaitForSeconds
    }

    public static class Gizmos//no renderer: one line to the console
    {
        public static void DrawWireSphere(Vector3 center, float radius) => Console.WriteLine($"Gizmos.DrawWireSphere {center} radius {radius}");
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
