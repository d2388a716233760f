// Stand-in for the game's Firebase packages: App, Auth (a plain sign-in stand-in, no server)
// and Database (a small working in-memory replacement of the Realtime Database server).
// Only the members the game scripts call, plus Reset hooks for the test host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public sealed class AppOptions { public Uri DatabaseUrl { get; internal set; } }

    public sealed class FirebaseApp
    {
        static readonly object Gate = new object();
        static FirebaseApp instance;

        public static FirebaseApp DefaultInstance { get { lock (Gate) return instance ??= new FirebaseApp(); } }
        public AppOptions Options { get; } = new AppOptions();

        /// <summary>
        /// Always reports Available at once in this stub. The real Firebase call checks Google Play
        /// services and tries to fix them on Android, and it can report other statuses.
        /// </summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);

        internal static void Reset() { lock (Gate) instance = null; }
    }
}

namespace Firebase.Unity.Editor
{
    public static class FirebaseEditorExtensions
    {
        public static void SetEditorDatabaseUrl(this FirebaseApp app, string url) => app.Options.DatabaseUrl = new Uri(url);
        public static void SetEditorDatabaseUrl(this FirebaseApp app, Uri url) => app.Options.DatabaseUrl = url;
    }
}

namespace Firebase.Auth
{
    public sealed class Credential
    {
        internal readonly string Code;
        internal Credential(string code) { Code = code; }
    }

    public static class PlayGamesAuthProvider
    {
        public static Credential GetCredential(string serverAuthCode) => new Credential(serverAuthCode);
    }

    public sealed class FirebaseUser
    {
        internal FirebaseUser(string userId) { UserId = userId; }
        public string UserId { get; }
        /// <summary>
        /// Always empty in this stub, whereas Firebase Auth returns the user's profile name when it
        /// has one.
        /// </summary>
        public string DisplayName => "";
    }

    public sealed class FirebaseAuth
    {
        static readonly object Gate = new object();
        static FirebaseAuth instance;
        FirebaseUser user;

        public static FirebaseAuth DefaultInstance { get { lock (Gate) return instance ??= new FirebaseAuth(); } }
        public FirebaseUser CurrentUser { get { lock (Gate) return user; } }

        public Task<FirebaseUser> SignInAnonymouslyAsync() => SignIn(Guid.NewGuid().ToString("N"));

        /// <summary>One UserId per server auth code; a null or empty code is refused (faulted task).</summary>
        public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential)
        {
            string code = credential?.Code;
            if (string.IsNullOrEmpty(code))
                return Task.FromException<FirebaseUser>(new InvalidOperationException("Sign-in refused: no auth code."));
            // Here the UserId is derived from the auth code itself, so the same code always gives
            // the same user and nothing is verified. Firebase Auth checks the code with its
            // server, and the server issues the id.
            return SignIn("pg" + Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(code)))[..26]);
        }

        public void SignOut() { lock (Gate) user = null; }

        Task<FirebaseUser> SignIn(string userId) { lock (Gate) return Task.FromResult(user = new FirebaseUser(userId)); }

        internal static void Reset() { lock (Gate) instance = null; }
    }
}

namespace Firebase.Database
{
    using static FirebaseDatabase;

    public sealed class DatabaseError { public string Message { get; internal set; } }

    public sealed class ValueChangedEventArgs : EventArgs
    {
        internal ValueChangedEventArgs(DataSnapshot snapshot) { Snapshot = snapshot; }
        public DataSnapshot Snapshot { get; }
        /// <summary>
        /// Always null in this stub, so no read ever reports an error. Firebase passes a
        /// DatabaseError when a listener is refused, for example by security rules.
        /// </summary>
        public DatabaseError DatabaseError => null;
    }

    /// <summary>One JSON tree (null when empty; no empty objects) and its listeners.</summary>
    public sealed class FirebaseDatabase
    {
        readonly object gate = new object();
        readonly List<(Query Query, EventHandler<ValueChangedEventArgs> Handler)> listeners = new();
        JsonNode root;

        /// <summary>
        /// One database serves the whole process and ignores the FirebaseApp and its DatabaseUrl.
        /// In Firebase, DefaultInstance belongs to the default app's database URL.
        /// </summary>
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();
        public DatabaseReference RootReference => new DatabaseReference(this, new string[0]);
        public DatabaseReference GetReference(string path) => RootReference.Child(path);

        internal static void Reset() { var d = DefaultInstance; lock (d.gate) { d.root = null; d.listeners.Clear(); } }

        internal static string[] Split(string path) => (path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries);

        internal static JsonNode Find(JsonNode node, IEnumerable<string> path)
        {
            foreach (string key in path)
                node = node is JsonObject o && o.TryGetPropertyValue(key, out JsonNode c) ? c : null;
            return node;
        }

        internal void AddListener(Query query, EventHandler<ValueChangedEventArgs> handler)
        {
            DataSnapshot snapshot;
            lock (gate) { listeners.Add((query, handler)); snapshot = Snapshot(query); }
            Raise(handler, query, snapshot);
        }

        /// <summary>A handler's exception is logged and the others still run, as in the game.</summary>
        static void Raise(EventHandler<ValueChangedEventArgs> handler, Query query, DataSnapshot snapshot)
        {
            try { handler?.Invoke(query, new ValueChangedEventArgs(snapshot)); }
            catch (Exception e) { UnityEngine.Debug.LogError(e); }
        }

        internal void RemoveListener(Query query, EventHandler<ValueChangedEventArgs> handler)
        {
            lock (gate) { int i = listeners.FindLastIndex(l => l.Query.SameAs(query) && Equals(l.Handler, handler)); if (i >= 0) listeners.RemoveAt(i); }
        }

        internal void Write(string[] path, JsonNode value)
        {
            var calls = new List<(Query Q, EventHandler<ValueChangedEventArgs> H, DataSnapshot S)>();
            lock (gate)
            {
                root = SetAt(root, path, 0, Clean(value));
                foreach (var l in listeners)
                {
                    int n = Math.Min(l.Query.Path.Length, path.Length);
                    if (l.Query.Path.Take(n).SequenceEqual(path.Take(n))) calls.Add((l.Query, l.Handler, Snapshot(l.Query)));
                }
            }
            foreach (var c in calls) Raise(c.H, c.Q, c.S);
        }

        DataSnapshot Snapshot(Query q) => new DataSnapshot(q.Path.Length == 0 ? null : q.Path[^1], Find(root, q.Path)?.DeepClone(), q.OrderBy, q.Limit);

        /// <summary>A detached copy of a written value without nulls and empty objects.</summary>
        static JsonNode Clean(JsonNode n)
        {
            if (n is not JsonObject src) return n?.DeepClone();
            var o = new JsonObject();
            foreach (var kv in src) { JsonNode c = Clean(kv.Value); if (c != null) o[kv.Key] = c; }
            return o.Count == 0 ? null : o;
        }

        /// <summary>The node after putting value at path below it; null if nothing is left.</summary>
        static JsonNode SetAt(JsonNode node, string[] path, int i, JsonNode value)
        {
            if (i == path.Length) return value;
            if (value == null && node is not JsonObject) return node;
            var obj = node as JsonObject ?? new JsonObject();
            if (obj.TryGetPropertyValue(path[i], out JsonNode child)) obj.Remove(path[i]);
            JsonNode result = SetAt(child, path, i + 1, value);
            if (result != null) obj[path[i]] = result;
            return obj.Count == 0 ? null : obj;
        }
    }

    public class Query
    {
        internal readonly FirebaseDatabase Db;
        internal readonly string[] Path;
        internal readonly string OrderBy;
        internal readonly int? Limit;

        internal Query(FirebaseDatabase db, string[] path, string orderBy, int? limit) { Db = db; Path = path; OrderBy = orderBy; Limit = limit; }

        public Query OrderByChild(string path) => new Query(Db, Path, path, Limit);
        public Query LimitToLast(int limit) => new Query(Db, Path, OrderBy, limit);

        /// <summary>Gets the data when added, then after each write at, above or below this path.</summary>
        public event EventHandler<ValueChangedEventArgs> ValueChanged
        {
            add { Db.AddListener(this, value); }
            remove { Db.RemoveListener(this, value); }
        }

        internal bool SameAs(Query q) => Db == q.Db && Path.SequenceEqual(q.Path) && OrderBy == q.OrderBy && Limit == q.Limit;
    }

    public sealed class DatabaseReference : Query
    {
        internal DatabaseReference(FirebaseDatabase db, string[] path) : base(db, path, null, null) { }

        public FirebaseDatabase Database => Db;
        public DatabaseReference Child(string path) => new DatabaseReference(Db, Path.Concat(Split(path)).ToArray());

        /// <summary>Replaces the node here (null or {} deletes it) before returning.</summary>
        public Task SetRawJsonValueAsync(string json) { Db.Write(Path, JsonNode.Parse(json)); return Task.CompletedTask; }
        public Task SetValueAsync(object value) => SetRawJsonValueAsync(JsonSerializer.Serialize(value));
    }

    /// <summary>A copy of the data at one path, children in query order, cut to the query's limit.</summary>
    public sealed class DataSnapshot
    {
        readonly JsonNode node;
        readonly string orderBy;

        internal DataSnapshot(string key, JsonNode node, string orderBy = null, int? limit = null)
        {
            Key = key; this.node = node; this.orderBy = orderBy;
            if (limit is int n && node is JsonObject o)
                foreach (var kv in Ordered().SkipLast(n).ToList()) o.Remove(kv.Key);
        }

        public string Key { get; }
        public object Value => ToValue(node);
        public long ChildrenCount => node is JsonObject o ? o.Count : 0;
        public IEnumerable<DataSnapshot> Children => Ordered().Select(kv => new DataSnapshot(kv.Key, kv.Value)).ToList();

        public DataSnapshot Child(string path)
        {
            string[] p = Split(path);
            return new DataSnapshot(p.Length == 0 ? Key : p[^1], Find(node, p));
        }

        List<KeyValuePair<string, JsonNode>> Ordered()
        {
            var list = node is JsonObject o ? o.ToList() : new List<KeyValuePair<string, JsonNode>>();
            string[] by = orderBy == null ? null : Split(orderBy);
            list.Sort((a, b) =>
            {
                int c = by == null ? 0 : CompareValues(Find(a.Value, by), Find(b.Value, by));
                return c != 0 ? c : CompareKeys(a.Key, b.Key);
            });
            return list;
        }

        // Missing, false, true, numbers, strings, objects.
        static int Rank(JsonNode n) => n == null ? 0 : n is JsonObject ? 5
            : n.GetValueKind() switch { JsonValueKind.False => 1, JsonValueKind.True => 2, JsonValueKind.Number => 3, _ => 4 };

        static int CompareValues(JsonNode a, JsonNode b)
        {
            int ra = Rank(a), c = ra.CompareTo(Rank(b));
            if (c != 0) return c;
            if (ra == 3) return a.GetValue<double>().CompareTo(b.GetValue<double>());
            return ra == 4 ? string.CompareOrdinal(a.GetValue<string>(), b.GetValue<string>()) : 0;
        }

        static int CompareKeys(string a, string b)
        {
            bool ia = IsInt(a, out int x), ib = IsInt(b, out int y);
            int c = ia != ib ? (ia ? -1 : 1) : ia ? x.CompareTo(y) : 0;
            return c != 0 ? c : string.CompareOrdinal(a, b);
        }

        static bool IsInt(string k, out int v) => int.TryParse(k, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out v);

        static object ToValue(JsonNode n)
        {
            if (n == null) return null;
            if (n is JsonObject o) return o.ToDictionary(kv => kv.Key, kv => ToValue(kv.Value));
            JsonValueKind k = n.GetValueKind();
            if (k == JsonValueKind.String) return n.GetValue<string>();
            if (k != JsonValueKind.Number) return k == JsonValueKind.True;
            if (n.AsValue().TryGetValue(out long l)) return l;
            double d = n.GetValue<double>();
            return d == Math.Floor(d) && Math.Abs(d) < 9e18 ? (object)(long)d : d;
        }
    }
}
