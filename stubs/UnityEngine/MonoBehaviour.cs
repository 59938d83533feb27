// Stand-in for the Unity engine: scripts, coroutines and the player loop that sends their messages frame by frame.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        /// <summary>
        /// This returns nothing, while Unity's StartCoroutine returns a Coroutine. As in Unity, the
        /// routine runs at once up to its first yield.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Run(this, routine);
        public void StopAllCoroutines() => PlayerLoop.routines.RemoveAll(r => r.owner == this);
        public static void print(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class PlayerLoop//the host calls NewScene, builds its objects, then Step once a frame
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void NewScene()
        {
            scene.Clear();
            routines.Clear();
            touching.Clear();
            Time.time = 0;
            Input.SetKeys();
            Input.NextFrame();
        }

        public static void Step(float deltaTime)
        {
            // FixedUpdate runs exactly once a frame, with fixedDeltaTime equal to deltaTime. Unity
            // instead steps FixedUpdate on its own fixed interval, zero or more times a frame.
            Time.deltaTime = Time.fixedDeltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (MonoBehaviour script in Scripts()) Send(script, "FixedUpdate");
            Triggers();
            foreach (MonoBehaviour script in Scripts()) Send(script, "Update");
            foreach (var due in routines.FindAll(r => r.resumeAt <= Time.time))
                if (routines.Remove(due)) Run(due.owner, due.routine);//not if stopped by one resumed before it
            Input.NextFrame();
        }

        public static void Send(Component target, string message, params object[] args)//by name, private methods too
        {
            target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)//runs up to the next yield
        {
            if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        private static List<MonoBehaviour> Scripts() =>//the enabled ones
            scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();

        private static void Triggers()//enter and exit messages to both sides of each pair where one is a trigger
        {
            var colliders = scene.SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            // No OnTriggerStay2D is ever sent here, unlike Unity.
            foreach (var (a, b) in now.Except(touching)) Pair(a, b, "OnTriggerEnter2D");
            foreach (var (a, b) in touching.Except(now)) Pair(a, b, "OnTriggerExit2D");
            touching = now;
        }

        private static void Pair(Collider2D a, Collider2D b, string message)
        {
            foreach (MonoBehaviour script in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(script, message, b);
            foreach (MonoBehaviour script in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(script, message, a);
        }
    }
}
