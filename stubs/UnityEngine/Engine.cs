// Stand-in for the game engine's player loop, which is not on these machines and is not rebuilt:
// scene loads, the scripts' lifecycle calls, frames, coroutines, and a text print of the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time a frame plays at time scale 1.</summary>
        public const float Step = 0.02f;
        /// <summary>The build's scenes by index: each builds its objects.</summary>
        public static Action[] scenes;
        public static bool quit;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static int load = -1;
        internal static AsyncOperation async;
        static float time;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
        }

        /// <summary>The loaded scene's components on active objects.</summary>
        public static IEnumerable<Component> Active =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToArray();

        /// <summary>One frame: a pending load, Start, Update, coroutines, then the background load.</summary>
        public static void Frame()
        {
            if (load >= 0) Load();
            foreach (var behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                if (Call(behaviour, "Start") is IEnumerator routine) StartRoutine((MonoBehaviour)behaviour, routine);
            }
            foreach (var behaviour in Live()) if (behaviour.on) Call(behaviour, "Update");
            foreach (var routine in routines.ToArray())
            {
                var wait = routine.body.Current;
                if (routines.Contains(routine) && time >= routine.until && !(wait is AsyncOperation operation && operation.progress < 1))
                    Advance(routine);
            }
            if (async != null && (async.progress = Math.Min(1, async.progress + 0.25f)) >= 1) load = async.level;
            time += Step * Time.timeScale;
        }

        /// <summary>Prints the loaded scene's active objects, a line each, under their parent.</summary>
        public static void Show()
        {
            foreach (var root in objects.Where(o => o.transform.parent == null)) Print(root, "");
        }

        static void Print(GameObject shown, string indent)
        {
            if (!shown.activeSelf) return;
            Console.WriteLine(indent + shown.name + string.Concat(shown.components.Select(c => c.Shows()).Where(s => s != null).Select(s => ", " + s)));
            foreach (var child in shown.transform.children) Print(child.gameObject, indent + "  ");
        }

        static void Load()
        {
            int index = load;
            load = -1;
            async = null;
            foreach (var behaviour in Behaviours(null).Where(b => b.on))
            {
                behaviour.on = false;
                Call(behaviour, "OnDisable");
            }
            foreach (var behaviour in Behaviours(null).Where(b => b.awoken)) Call(behaviour, "OnDestroy");
            objects.Clear();
            routines.Clear();
            Application.loadedLevel = index;
            Console.WriteLine("Scene " + index + " loaded");
            scenes[index]();
            foreach (var behaviour in Behaviours(null).Where(b => b.gameObject.activeInHierarchy)) Wake(behaviour);
            Refresh(null);
        }

        /// <summary>Calls Awake and OnEnable, or OnDisable, where an object under root changed state.</summary>
        internal static void Refresh(GameObject root)
        {
            foreach (var behaviour in Behaviours(root))
            {
                bool active = behaviour.gameObject.activeInHierarchy;
                if (active == behaviour.on) continue;
                if (active) Wake(behaviour);
                behaviour.on = active;
                Call(behaviour, active ? "OnEnable" : "OnDisable");
            }
        }

        static void Wake(Behaviour behaviour)
        {
            if (behaviour.awoken) return;
            behaviour.awoken = true;
            Call(behaviour, "Awake");
        }

        static Behaviour[] Behaviours(GameObject root) =>
            objects.Where(o => root == null || Under(o.transform, root.transform)).SelectMany(o => o.components.OfType<Behaviour>()).ToArray();

        static bool Under(Transform child, Transform root) => child == root || child.parent != null && Under(child.parent, root);

        static Behaviour[] Live() => Behaviours(null).Where(b => b.on && b.enabled).ToArray();

        static object Call(Behaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);

        /// <summary>Runs a routine to its first yield; owner null keeps it to the end of the scene.</summary>
        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext()) routines.Remove(routine);
            else if (routine.body.Current is WaitForSeconds wait) routine.until = time + wait.seconds;
        }
    }
}
