// Stand-in for the Unity engine, written for this project from what its scripts call: objects,
// components and 2D physics queries. Not the engine: no renderer, no audio, no physics solver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed, doomed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => (a is null || a.destroyed) && (b is null || b.destroyed) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only a GameObject can be copied here, and its children are left out; Unity's Instantiate
        /// also takes a component and clones the whole hierarchy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)((GameObject)(Object)original).Copy();

        public static void Destroy(Object obj) {
            if (obj is null || obj.destroyed || obj.doomed) {
                return;
            }
            obj.doomed = true;
            Engine.toDestroy.Add(obj);
        }

        /// <summary>
        /// Throws for a component, which Unity accepts.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool kept;

        // Joins the loaded scene; a prefab stays outside it, and only its copies join.
        public GameObject(string name, bool prefab = false) {
            this.name = name;
            transform = new Transform { owner = this };
            if (!prefab) {
                Engine.objects.Add(this);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component AddComponent(Type type) {
            // Unity allows one Rigidbody2D a GameObject.
            if (type == typeof(Rigidbody2D) && GetComponent<Rigidbody2D>() != null) {
                return null;
            }
            var component = (Component)Activator.CreateInstance(type);
            component.owner = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal GameObject Copy() {
            var copy = new GameObject(name) { tag = tag };
            copy.transform.localPosition = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            copy.components = components.Select(c => c.CopyTo(copy)).ToList();
            return copy;
        }
    }

    public class Component : Object {
        internal GameObject owner;
        internal bool awoken, started;

        public GameObject gameObject => destroyed ? throw new InvalidOperationException($"The object of type '{GetType().Name}' has been destroyed but you are still trying to access it.") : owner;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject copy) {
            var component = (Component)MemberwiseClone();
            component.owner = copy;
            component.awoken = component.started = false;
            return component;
        }
    }

    public class Transform : Component {
        public Vector3 localPosition, localScale = Vector3.one, eulerAngles;
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position {
            // Rotation is ignored here; Unity's world position also applies the parents'
            // rotations.
            get => parentTransform is null ? localPosition : parentTransform.position + Vector3.Scale(localPosition, parentTransform.lossyScale);
            set => localPosition = parentTransform is null ? value : Vector3.Scale(value - parentTransform.position, Inverse(parentTransform.lossyScale));
        }

        // Setting a parent keeps the world position and the world scale.
        public Transform parent {
            get => parentTransform;
            set {
                Vector3 world = position, scale = lossyScale;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                // A null parent throws here, while Unity moves the transform to the scene root.
                value.children.Add(this);
                position = world;
                localScale = Vector3.Scale(scale, Inverse(value.lossyScale));
            }
        }

        public int GetSiblingIndex() => parentTransform.children.IndexOf(this);

        static Vector3 Inverse(Vector3 v) => new Vector3(1 / v.x, 1 / v.y, 1 / v.z);
    }

    public class MonoBehaviour : Component {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float until;
        internal bool done;
    }

    public class Camera : Component {
        /// <summary>
        /// aspect starts at 1 here, rather than following the screen as in Unity.
        /// </summary>
        public float aspect = 1, orthographicSize = 5;
    }

    public class Sprite : Object {
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Component {
        public List<string> triggers = new List<string>();
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioSource : Component {
        public bool mute;
    }

    // A box of size times the lossy scale, around the world position.
    public class Collider2D : Component {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        /// <summary>
        /// Every collider, EdgeCollider2D included, is treated as this box, with no offset or
        /// rotation; Unity's edge collider is a line of points.
        /// </summary>
        internal bool Overlaps(Vector2 center, Vector2 otherSize) {
            Vector3 p = transform.position, s = Vector3.Scale(size, transform.lossyScale);
            return Math.Abs(p.x - center.x) * 2 < s.x + otherSize.x && Math.Abs(p.y - center.y) * 2 < s.y + otherSize.y;
        }

        internal bool Overlaps(Collider2D other) => Overlaps(other.transform.position, Vector3.Scale(other.size, other.transform.lossyScale));
    }

    public class BoxCollider2D : Collider2D {
    }

    public class EdgeCollider2D : Collider2D {
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        // An impulse on a body of mass 1: the force is added to the velocity.
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity = (Vector3)velocity + force;
    }

    public static class Physics2D {
        /// <summary>
        /// The angle is ignored.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle) => Engine.Colliders().Where(c => c.Overlaps(point, size)).ToArray();
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text;
        public int fontSize = 14;
        public Color color = Color.black;
    }

    public class Image : Component {
        public Sprite sprite;
    }
}
