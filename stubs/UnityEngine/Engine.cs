// Stand-in for the Unity engine, written for this project from what its scripts call: the loaded
// scene and the frame loop that the host drives. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        public static int scene { get; private set; } = -1;
        internal static int pendingScene = -1;
        internal static List<Object> toDestroy = new List<Object>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int frame;

        public static void Reset() {
            objects.ToList().ForEach(Remove);
            toDestroy.Clear();
            coroutines.Clear();
            touching.Clear();
            scene = pendingScene = -1;
            frame = 0;
            Time.time = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            Input.pressed = false;
        }

        // Destroys every root object not kept by DontDestroyOnLoad, then builds the scene.
        public static void Load(int index) {
            objects.Where(o => !o.kept && o.transform.parent is null).ToList().ForEach(Remove);
            scene = index;
            builders[index]();
        }

        public static void Press() => Input.pressed = true;

        public static void Frame(float seconds) {
            frame++;
            Time.realtimeSinceStartup += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            // Awake runs here, at the start of the first frame after the component was added;
            // Unity calls Awake as soon as the component or object is created.
            foreach (var b in behaviours.Where(b => !b.awoken)) {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (var b in behaviours.Where(b => !b.started)) {
                b.started = true;
                Call(b, "Start");
            }
            behaviours.ForEach(b => Call(b, "Update"));

            coroutines.RemoveAll(c => c.owner.destroyed);
            foreach (var c in coroutines.Where(c => c.frame < frame).ToList()) {
                object wait = c.routine.Current;
                if (wait is WaitForSeconds ? Time.time >= c.until : !(wait is Coroutine inner) || inner.done) {
                    Step(c);
                }
            }
            coroutines.RemoveAll(c => c.done);

            // Bodies move by their velocity alone, with no gravity, drag or collisions, unlike
            // Unity's Rigidbody2D, which falls under a gravity scale of 1 by default.
            foreach (var body in objects.SelectMany(o => o.components).OfType<Rigidbody2D>().Where(r => !r.doomed).ToList()) {
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            }

            var colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    // Unity sends trigger messages only when one of the two objects has a
                    // Rigidbody2D; this pairing needs none, runs after Update, and sends only
                    // OnTriggerEnter2D.
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j])) {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)).ToList()) {
                Trigger(a, b);
                Trigger(b, a);
            }
            touching = now;

            toDestroy.Where(o => !o.destroyed).ToList().ForEach(Remove);
            toDestroy.Clear();
            if (pendingScene >= 0) {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
            Input.pressed = false;
        }

        internal static List<Collider2D> Colliders() => objects.SelectMany(o => o.components).OfType<Collider2D>().ToList();

        // Runs the body up to its first yield at once; the loop resumes it from the next frame on.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
            var c = new Coroutine { owner = owner, routine = routine, frame = frame };
            Step(c);
            if (!c.done) {
                coroutines.Add(c);
            }
            return c;
        }

        static void Step(Coroutine c) {
            c.done = !c.routine.MoveNext();
            if (c.routine.Current is WaitForSeconds wait) {
                c.until = Time.time + wait.seconds;
            }
        }

        static void Trigger(Collider2D self, Collider2D other) {
            foreach (var b in self.owner.components.OfType<MonoBehaviour>().ToList()) {
                Call(b, "OnTriggerEnter2D", other);
            }
        }

        static void Call(MonoBehaviour b, string name, params object[] args) {
            var method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void Remove(Object o) {
            o.destroyed = true;
            if (o is Component component) {
                component.owner.components.Remove(component);
                return;
            }
            var g = (GameObject)o;
            objects.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
            g.transform.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            g.transform.children.Select(t => t.owner).ToList().ForEach(Remove);
        }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}
