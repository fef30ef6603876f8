// Stand-in for the Unity engine (UnityEngine), which can't run here: a plain scene of GameObjects,
// components and transforms, Unity's own calls (AddComponent calls Awake, coroutines, a host tick that
// calls FixedUpdate) and blank assets. No rendering, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int nextInstanceId = 1;
        private readonly int instanceId = nextInstanceId++;
        internal bool destroyed;
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID()
        {
            return instanceId;
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.Copy(parent);
            copy.name = source.name + "(Clone)";
            if (original is Component component)
            {
                int index = source.components.IndexOf(component);
                return (T)(Object)copy.components[index];
            }
            return (T)(Object)copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = Instantiate(original, parent);
            Transform transform = (copy as GameObject ?? (copy as Component).gameObject).transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // The object is destroyed at once here, as with DestroyImmediate. Unity's Destroy
            // waits until after the current Update loop, so in Unity the object still reads as
            // alive for the rest of that frame.
            DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                gameObject.transform.parent = null;
                Scene.roots.Remove(gameObject);
                gameObject.MarkDestroyed();
            }
            else if (obj is Component component && !(obj is Transform))
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else
            {
                // A Transform ends up here and is only flagged, while its GameObject stays in the
                // scene. Unity refuses to destroy a Transform and logs an error instead.
                obj.destroyed = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Scene.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    internal static class Scene
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();

        internal static IEnumerable<GameObject> All()
        {
            return roots.ToList().SelectMany(r => r.SelfAndDescendants());
        }
    }

    public class ScriptableObject : Object
    {
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        internal bool isAsset;

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            Scene.roots.Add(this);
        }

        internal static GameObject CreateAsset(string name)
        {
            GameObject asset = new GameObject(name);
            Scene.roots.Remove(asset);
            asset.isAsset = true;
            return asset;
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            // Awake runs here whether or not the GameObject is active, and OnEnable and Start
            // never run. Unity calls Awake only on an active object, then OnEnable, then Start
            // before its first update.
            if (!isAsset)
            {
                component.CallUnity("Awake");
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            // Components on inactive children are found too. Unity's GetComponentInChildren,
            // without includeInactive, skips inactive GameObjects.
            return SelfAndDescendants().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Scene.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform child in transform.children.ToList())
            {
                foreach (GameObject g in child.gameObject.SelfAndDescendants())
                {
                    yield return g;
                }
            }
        }

        internal void MarkDestroyed()
        {
            foreach (GameObject g in SelfAndDescendants().ToList())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.active = active;
            Transform t = copy.transform;
            t.localPosition = transform.localPosition;
            t.localRotation = transform.localRotation;
            t.localScale = transform.localScale;
            foreach (Component component in components.Skip(1))
            {
                // A memberwise copy shares lists and other reference fields with the source.
                // Unity's Instantiate gives the clone its own copies of serialized fields and
                // leaves unserialized ones at their defaults.
                Component c = (Component)component.MemberwiseCopy();
                c.gameObject = copy;
                copy.components.Add(c);
            }
            foreach (Transform child in transform.children.ToList())
            {
                GameObject childCopy = child.gameObject.Copy(null);
                childCopy.transform.SetParent(t, false);
            }
            if (parent != null)
            {
                t.SetParent(parent, false);
            }
            foreach (Component c in copy.components.Skip(1))
            {
                // Awake runs on every copied component, even on inactive ones. Unity calls Awake
                // on a clone only for objects that are active in the hierarchy.
                c.CallUnity("Awake");
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }

        internal object MemberwiseCopy()
        {
            return MemberwiseClone();
        }

        internal void CallUnity(string methodName)
        {
            for (Type type = GetType(); type != null && type != typeof(Component); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(this, null);
                    return;
                }
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        public WaitForSeconds(float seconds)
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the coroutine to its end at once, nested IEnumerators included.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Unity runs the routine only up to its first yield during this call and resumes it on
            // later frames. Here every yield, WaitForSeconds included, is passed over at once.
            HostLoop.Run(routine);
            return new Coroutine();
        }
    }

    // Stand-in only: what Unity's player loop does for the host here.
    public static class HostLoop
    {
        public static void Run(IEnumerator routine)
        {
            Stack<IEnumerator> stack = new Stack<IEnumerator>();
            stack.Push(routine);
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                }
                else if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                }
            }
        }

        // One fixed-update tick: FixedUpdate on every live, enabled behaviour; what one throws is logged.
        public static void Tick()
        {
            foreach (Behaviour behaviour in Object.FindObjectsOfType<Behaviour>())
            {
                if (!behaviour.enabled || !behaviour)
                {
                    continue;
                }
                try
                {
                    behaviour.CallUnity("FixedUpdate");
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine("[Error  : Unity Log] " + e.InnerException);
                }
            }
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                Scene.roots.Remove(gameObject);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            else if (!gameObject.isAsset)
            {
                Scene.roots.Add(gameObject);
            }
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public Vector3 position
        {
            // Only the parents' positions are added. Unity also applies each parent's rotation and
            // scale, so the results differ under a rotated or scaled parent.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            // This is the local rotation. Unity's rotation is the world rotation, combined with
            // every parent's rotation.
            get { return localRotation; }
            set { localRotation = value; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string n)
        {
            // Only a direct child with exactly this name is found. Unity's Transform.Find also
            // accepts a path such as "a/b" through descendants.
            return children.FirstOrDefault(c => c.gameObject.name == n);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        // Unity's order: z, then x, then y, in degrees.
        public static Quaternion Euler(float x, float y, float z)
        {
            double r = Math.PI / 360.0;
            double cx = Math.Cos(x * r), sx = Math.Sin(x * r);
            double cy = Math.Cos(y * r), sy = Math.Sin(y * r);
            double cz = Math.Cos(z * r), sz = Math.Sin(z * r);
            return new Quaternion(
                (float)(sx * cy * cz + cx * sy * sz),
                (float)(cx * sy * cz - sx * cy * sz),
                (float)(cx * cy * sz - sx * sy * cz),
                (float)(cx * cy * cz + sx * sy * sz));
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black
        {
            get { return new Color(0f, 0f, 0f); }
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f); }
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class AnimationCurve
    {
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public class Texture : Object
    {
        public int width;
        public int height;
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Reads the width and height of a PNG; no pixels are kept.
        public bool LoadImage(byte[] data)
        {
            // Unity decodes PNG or JPG pixels and returns false for data it can't read. Here the
            // result is always true, the PNG signature is never checked, and an array shorter than
            // 24 bytes throws.
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            // rect, pivot and pixelsPerUnit are dropped. Unity's sprite covers only that rect of
            // the texture, with that pivot and scale.
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        private readonly HashSet<string> keywords = new HashSet<string>();
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture mainTexture;

        public void EnableKeyword(string keyword)
        {
            keywords.Add(keyword);
        }

        public void DisableKeyword(string keyword)
        {
            keywords.Remove(keyword);
        }

        public bool IsKeywordEnabled(string keyword)
        {
            return keywords.Contains(keyword);
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            return colors.TryGetValue(propertyName, out Color color) ? color : Color.black;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    // Blank asset bundle: the real one holds the Mox models and sounds, art that can't be made here.
    public class AssetBundle : Object
    {
        // As in Unity, the bundle reads its assets from the stream it was loaded from, which must stay open.
        public Stream stream;

        public static AssetBundle LoadFromStream(Stream stream)
        {
            return new AssetBundle { stream = stream, name = "bundle" };
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            stream.Seek(0, SeekOrigin.Begin);
            // Any name gives a new blank asset. Unity returns null when the bundle holds no asset
            // of that name and type.
            return Resources.Blank<T>(name);
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            // Any path gives a blank asset, a new one on each call. Unity returns null for a path
            // with no asset under a Resources folder.
            T asset = Blank<T>(path.Split('/', '\\').Last());
            if (asset is GameObject pile && path.Replace('\\', '/') == "prefabs/cards/CardPile_Grimora")
            {
                GameObject child = new GameObject("CardPile");
                child.AddComponent<DiskCardGame.CardPile>();
                child.AddComponent<BoxCollider>().enabled = false;
                child.transform.SetParent(pile.transform, false);
            }
            return asset;
        }

        // An empty asset of type T under that name, in no scene.
        internal static T Blank<T>(string name) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                return (T)(Object)GameObject.CreateAsset(name);
            }
            T asset = typeof(T) == typeof(Texture2D) || typeof(T) == typeof(Texture) ? (T)(Object)new Texture2D(1, 1) : Activator.CreateInstance<T>();
            asset.name = name;
            return asset;
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
        }
    }
}
