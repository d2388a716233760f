// Stand-in for the Unity engine's object model (UnityEngine). Unity is the host and is not
// rebuilt: this does Unity's part so the game's scripts run. Objects and components, prefabs kept
// outside the scene, Instantiate's deep copy, Destroy at the end of the frame, the MonoBehaviour
// lifecycle, coroutines and invokes; and Engine, the host loop that the example and tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>
        /// Unity's rule: a destroyed object equals null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>
        /// A deep copy of the original's GameObject, its children and their components; a field
        /// that points inside the copied hierarchy points at the copy. The copy is live.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = Copier.CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            if (parent != null)
                copy.transform.Attach(parent);
            else
                copy.transform.localPosition = source.transform.position;
            Engine.Sync(copy);
            return (T)map[original];
        }

        /// <summary>
        /// Destroys the object at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
                Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the root here; Unity applies it only to root objects and warns for others.
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;
        internal bool keepOnLoad;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, typeof(Transform)) { }

        internal GameObject(string name, Type transformType)
        {
            this.name = name;
            Attach((Component)Activator.CreateInstance(transformType, true));
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject => this;

        public bool activeSelf => active;

        /// <summary>
        /// Active itself and in all its parents, and in the scene: a prefab kept as an asset is
        /// never active.
        /// </summary>
        public bool activeInHierarchy =>
            active && !destroyed && (transform.parentT == null ? !asset : transform.parentT.gameObject.activeInHierarchy);

        internal bool InScene => !destroyed && !transform.root.gameObject.asset;

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            Engine.Sync(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            if (c is Transform t)
            {
                if (transform != null)
                {
                    components.Remove(transform);
                    t.localPosition = transform.localPosition;
                    foreach (Transform child in transform.children.ToList())
                        child.Attach(t);
                    t.Attach(transform.parentT);
                    transform.Attach(null);
                }
                transform = t;
                components.Insert(0, t);
                return;
            }
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null)
                    AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb)
                mb.SyncState();
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        internal Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        /// <summary>
        /// Matches the whole name only; Unity also takes a path such as "Parent/Child".
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        /// <summary>
        /// Calls the method of that name on every MonoBehaviour of this object (the host sends
        /// physics messages so).
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // A method that no behaviour has is skipped silently here; Unity's default logs an
            // error when there is no receiver.
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                mb.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;

        public Transform transform => go.transform;

        public override string name { get => go.name; set => go.name = value; }

        public string tag { get => go.tag; set => go.tag = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// World position: the parent's position plus the local one.
        /// </summary>
        public Vector3 position
        {
            // Ignores the parent's rotation and scale, unlike Unity, whose world position applies
            // them.
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }

        /// <summary>
        /// Setting the parent keeps the world position.
        /// </summary>
        public Transform parent { get => parentT; set => SetParent(value); }

        public Transform root => parentT == null ? this : parentT.root;

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            Attach(p, true);
            Engine.Sync(gameObject);
        }

        internal void Attach(Transform p, bool keepWorld = false)
        {
            Vector3 world = position;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (keepWorld)
                position = world;
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                enabledValue = value;
                (this as MonoBehaviour)?.SyncState();
            }
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal int frame;
        internal float resumeAt;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        internal void SyncState()
        {
            if (destroyed || !go.InScene)
                return;
            if (!go.activeInHierarchy)
            {
                if (onEnabled)
                {
                    onEnabled = false;
                    Engine.coroutines.RemoveAll(c => c.owner == this);
                    Call("OnDisable");
                }
                return;
            }
            if (!awoken)
            {
                awoken = true;
                Engine.behaviours.Add(this);
                Call("Awake");
                if (destroyed || !go.activeInHierarchy)
                    return;
            }
            if (enabled != onEnabled)
            {
                onEnabled = enabled;
                Call(onEnabled ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>
        /// Calls the most derived method of that name, at any access level; an exception is
        /// logged, as Unity does, and the frame goes on.
        /// </summary>
        internal bool Call(string method, object arg = null)
        {
            MethodInfo m = Engine.FindMethod(GetType(), method);
            if (m == null)
                return false;
            try
            {
                m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(co);
            Engine.Advance(co);
            return co;
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    /// <summary>
    /// The host loop, the stand-in's own: it steps frames as Unity's player loop would.
    /// </summary>
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        // What outside services finish at the start of the next frame (an ad's load).
        internal static readonly List<Action> nextFrame = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame;

        /// <summary>
        /// The build index the program last asked the host to load, -1 when none.
        /// </summary>
        public static int RequestedScene = -1;

        /// <summary>
        /// Keeps a GameObject as an asset (a prefab): outside the scene, with no lifecycle, found
        /// by no Find call; Instantiate of it gives a live scene object.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            go.asset = true;
            return go;
        }

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => g.InScene).ToList();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = found;
        }

        internal static void Sync(GameObject root)
        {
            foreach (MonoBehaviour mb in Tree(root).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
                mb.SyncState();
        }

        static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        internal static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(co);
                return;
            }
            co.frame = frame;
            if (co.routine.Current is WaitForSeconds w)
                co.resumeAt = Time.time + w.seconds;
        }

        /// <summary>
        /// Unlike Unity, a yielded IEnumerator or Coroutine is neither run nor waited for here: any
        /// value but WaitForSeconds and AsyncOperation resumes the next frame.
        /// </summary>
        static bool Due(Coroutine co) => co.routine.Current switch
        {
            WaitForSeconds _ => Time.time >= co.resumeAt,
            AsyncOperation op => op.isDone,
            _ => frame > co.frame,
        };

        /// <summary>
        /// One frame: what outside services finished, Start of new behaviours, FixedUpdate, Update,
        /// due invokes and coroutines, then the destroys of the frame.
        /// </summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Action[] finished = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action done in finished)
                done();
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb.onEnabled && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    mb.Call("Start");
                }
            // FixedUpdate runs exactly once a frame here, and LateUpdate never runs; Unity runs
            // FixedUpdate on its fixed timestep, zero or more times a frame.
            foreach (string phase in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour mb in behaviours.ToList())
                    if (mb.onEnabled && mb.started && !mb.destroyed)
                        mb.Call(phase);
            foreach (Invocation inv in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(inv))
                    continue;
                if (inv.rate > 0f)
                    inv.at += inv.rate;
                else
                    invokes.Remove(inv);
                inv.owner.Call(inv.method);
            }
            foreach (Coroutine co in coroutines.ToList())
                if (coroutines.Contains(co) && Due(co))
                    Advance(co);
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += deltaTime)
                Step(deltaTime);
        }

        /// <summary>
        /// Steps frames until the condition holds, waiting on real time too for what runs outside
        /// the frame loop (web requests, sign-in tasks); false after the timeout.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, float timeoutSeconds = 10f)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > timeoutSeconds)
                    return false;
                Step();
                System.Threading.Thread.Sleep(1);
            }
            return true;
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList())
                    DestroyNow(child.gameObject);
                foreach (Component c in g.components.ToList())
                    DestroyNow(c);
                g.transform.Attach(null);
                objects.Remove(g);
            }
            else if (obj is MonoBehaviour mb)
            {
                if (mb.onEnabled)
                    mb.Call("OnDisable");
                if (mb.awoken)
                    mb.Call("OnDestroy");
                behaviours.Remove(mb);
                coroutines.RemoveAll(c => c.owner == mb);
                invokes.RemoveAll(i => i.owner == mb);
            }
            if (obj is Component comp && !(obj is Transform))
                comp.go.components.Remove(comp);
            obj.destroyed = true;
        }

        /// <summary>
        /// Unloads the scene's objects but the DontDestroyOnLoad ones.
        /// </summary>
        internal static void LoadScene(int sceneBuildIndex)
        {
            RequestedScene = sceneBuildIndex;
            Debug.Log("Loading scene " + sceneBuildIndex);
            foreach (GameObject g in SceneObjects().Where(g => g.transform.parentT == null && !g.keepOnLoad))
                Object.Destroy(g);
        }

        /// <summary>
        /// Empties the scene and the stand-ins' static state.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            nextFrame.Clear();
            frame = 0;
            RequestedScene = -1;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Random.InitState(Environment.TickCount);
            PlayerPrefs.values.Clear();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Social.Active = null;
            GooglePlayGames.PlayGamesPlatform.Reset();
            PhotonNetwork.Reset();
            BaseNetworkGameCharacter.Local = null;
            AudioController.Reset();
            Firebase.FirebaseApp.Reset();
            Firebase.Auth.FirebaseAuth.Reset();
            Firebase.Database.FirebaseDatabase.Reset();
        }
    }

    /// <summary>
    /// Instantiate's copy, by Unity's serialization rule: public fields are copied, references
    /// into the copied hierarchy point at the copy, [Serializable] classes are copied too.
    /// </summary>
    static class Copier
    {
        internal static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType()) { layer = source.layer, tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b)
                    ((Behaviour)cc).enabledValue = b.enabledValue;
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.Attach(copy.transform);
            foreach (Component c in source.components)
                CopyFields(c, map[c], map);
            return copy;
        }

        internal static object Copy(object source, Dictionary<object, object> map)
        {
            object copy = Activator.CreateInstance(source.GetType(), true);
            CopyFields(source, copy, map);
            return copy;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            // Only public fields are copied. Unity also copies private [SerializeField] fields,
            // which keep their constructor values here, and leaves out [NonSerialized] public
            // fields, which are copied here.
            foreach (FieldInfo f in source.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (!f.IsInitOnly)
                    f.SetValue(target, Remap(f.GetValue(source), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out object mapped) ? mapped : o;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++)
                        array.SetValue(Remap(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                        newList.Add(Remap(item, map));
                    return newList;
            }
            Type t = value.GetType();
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
                return Copy(value, map);
            return value;
        }
    }
}
