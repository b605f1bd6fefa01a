// Stand-in for the Unity player's frame loop: not Unity. The host (example/ or a test) builds the
// scene, then calls Frame for each frame; Reset clears the scene before the next one is built.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly HashSet<Component> awoken = new HashSet<Component>(), started = new HashSet<Component>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Routine> invokes = new List<Routine>();

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string method;
            public int frame;
            public float until, rate;
        }

        public static void Reset()
        {
            objects.Clear(); components.Clear(); awoken.Clear(); started.Clear(); routines.Clear(); invokes.Clear();
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Application.quitRequested = false;
        }

        // One frame of dt seconds: Awake for new components, Start before the first Update, then
        // FixedUpdate (one physics step), Update, invokes, coroutines, LateUpdate and the audio.
        public static void Frame(float dt)
        {
            Time.frameCount++;
            // FixedUpdate runs exactly once a frame, with this same deltaTime; Unity runs it on a
            // fixed timestep, zero or several times a frame, with fixedDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            for (int i = 0; i < components.Count; i++)
                if (components[i].gameObject.activeSelf && awoken.Add(components[i])) Call(components[i], "Awake");
            Each(c => { if (started.Add(c)) Call(c, "Start"); });
            foreach (Rigidbody b in components.OfType<Rigidbody>()) b.force = b.torque = Vector3.zero;
            Each(c => Call(c, "FixedUpdate"));
            Each(c => Call(c, "Update"));
            foreach (Routine r in invokes.ToArray())
                while (r.owner.gameObject.activeSelf && Time.time >= r.until)
                {
                    Call(r.owner, r.method);
                    r.until += r.rate;
                }
            // A coroutine on an inactive object waits here and resumes on reactivation, whereas
            // Unity stops it when the object is deactivated.
            foreach (Routine r in routines.ToArray())
                if (r.owner.gameObject.activeSelf && Time.frameCount > r.frame && Time.time >= r.until)
                {
                    routines.Remove(r);
                    Step(r);
                }
            Each(c => Call(c, "LateUpdate"));
            foreach (AudioSource s in components.OfType<AudioSource>()) s.Advance(dt);
        }

        // Only enabled MonoBehaviours on active objects are called.
        static void Each(System.Action<MonoBehaviour> call)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && ((MonoBehaviour)c).enabled && c.gameObject.activeSelf) call((MonoBehaviour)c);
        }

        static readonly Dictionary<(System.Type, string, int), MethodInfo> methods = new Dictionary<(System.Type, string, int), MethodInfo>();

        internal static void Call(Component c, string method, params object[] args)
        {
            var key = (c.GetType(), method, args.Length);
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
                methods[key] = m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(f => f.Name == method && f.GetParameters().Length == args.Length);
            if (m == null) return;
            // The script's exception propagates and ends the rest of the frame; Unity logs it and
            // goes on calling the other scripts.
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        // Runs at once up to the first yield; null or a number waits a frame, WaitForSeconds game time.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Step(new Routine { owner = owner, steps = steps });
        }

        static void Step(Routine r)
        {
            if (!r.steps.MoveNext()) return;
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.frame = Time.frameCount;
            r.until = Time.time + (wait == null ? 0 : wait.seconds);
            routines.Add(r);
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Routine { owner = owner, method = method, until = Time.time + time, rate = rate });
        }
    }
}
