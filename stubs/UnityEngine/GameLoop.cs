// Stand-in for the Unity engine's host loop (not Unity): a game clock in fixed frames that runs
// Awake, Start (once, before the first Update), Update and OnGUI of active behaviours, then the
// coroutines, tweens and delayed destroys that are due. Game time is simulated, never slept.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class GameLoop
    {
        private const float frameTime = 1f / 60f;

        private class Routine
        {
            public GameObject owner;
            public IEnumerator body;
            public float wake;
            public int frame;
        }

        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static int frame;

        /// <summary>
        /// True while a behaviour waits for its Start or a coroutine, tween or destroy is running.
        /// </summary>
        public static bool pending
        {
            get { return unstarted.Count > 0 || routines.Count > 0; }
        }

        /// <summary>
        /// Drops the whole scene and sets the clock back to 0, as loading a new scene would.
        /// </summary>
        public static void Clear()
        {
            behaviours.Clear();
            unstarted.Clear();
            routines.Clear();
            Time.time = 0f;
        }

        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end)
            {
                Frame();
            }
        }

        /// <summary>
        /// Runs one frame at least, so that Update shows what the last call changed; afterFrame,
        /// where given, runs after each frame, as drawing the screen would.
        /// </summary>
        public static void RunUntilIdle(System.Action afterFrame = null)
        {
            do
            {
                Frame();
                afterFrame?.Invoke();
            }
            while (pending);
        }

        public static void Frame()
        {
            frame++;
            Time.time += frameTime;
            foreach (MonoBehaviour behaviour in unstarted.ToArray())
            {
                unstarted.Remove(behaviour);
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.gameObject.activeSelf && behaviours.Contains(behaviour))
                {
                    Call(behaviour, "Update");
                    Call(behaviour, "OnGUI");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routines.Contains(routine) && routine.frame != frame && Time.time >= routine.wake)
                {
                    Step(routine);
                }
            }
        }

        internal static void Add(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            unstarted.Add(behaviour);
            Call(behaviour, "Awake");
        }

        internal static void Remove(GameObject owner)
        {
            behaviours.RemoveAll(behaviour => behaviour.gameObject == owner);
            unstarted.RemoveAll(behaviour => behaviour.gameObject == owner);
            routines.RemoveAll(routine => routine.owner == owner);
        }

        /// <summary>
        /// Runs the routine now up to its first yield. A WaitForSeconds resumes it once that much
        /// game time has passed; any other yield, on the next frame.
        /// </summary>
        internal static void Start(GameObject owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine routine)
        {
            routine.frame = frame;
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.wake = Time.time + (wait == null ? 0f : wait.seconds);
        }

        private static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();

        /// <summary>
        /// Calls the behaviour's own Awake, Start, Update or OnGUI, public or not, where it has one.
        /// </summary>
        private static void Call(MonoBehaviour behaviour, string message)
        {
            System.Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (System.Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                }
                messages[(type, message)] = method;
            }
            method?.Invoke(behaviour, null);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Game time in seconds, moved on by GameLoop one frame at a time.
        /// </summary>
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
