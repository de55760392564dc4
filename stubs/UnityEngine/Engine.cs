// Stand-in for the Unity engine (Unityエンジンの代役): ホスト側の窓口。シーン、フレーム、入力、箱の重なり
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// エンジンの代役。ホストがシーンを組み、キーを押し、フレームを進める
    /// </summary>
    public static class Engine
    {
        public static string[] LayerNames = { "Default" };  // レイヤー名 (番号順)
        public static Action<string> SceneLoader;  // シーンを組み立てるホストの処理
        public static Vector3 Mouse;  // マウスの位置
        internal static List<GameObject> scene = new List<GameObject>();  // 今のシーンのオブジェクト
        internal static string sceneName;
        internal static string pending;  // フレームの終わりに読むシーン
        internal static int frames;  // 済んだフレーム数
        internal static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();  // 重なっている組

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wake;  // 再開する時刻
        }

        /// <summary>
        /// 押しているキーを替える (Unityのキー名)
        /// </summary>
        public static void Hold(params string[] keys)
        {
            HashSet<string> next = new HashSet<string>(keys);
            down.UnionWith(next.Except(held));
            up.UnionWith(held.Except(next));
            held = next;
        }

        /// <summary>
        /// シーンを捨てて、ホストに組み立てさせる
        /// </summary>
        public static void Load(string name)
        {
            scene.Clear();
            routines.Clear();
            touching.Clear();
            down.Clear();
            up.Clear();
            sceneName = name;
            if (SceneLoader != null)
            {
                SceneLoader(name);
            }
        }

        /// <summary>
        /// シーン読込のようにスクリプトの [SerializeField] を名前で設定する (名前, 値, 名前, 値, ...)
        /// </summary>
        public static T Set<T>(T target, params object[] fields) where T : Component
        {
            for (int i = 0; i < fields.Length; i += 2)
            {
                target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
            }
            return target;
        }

        /// <summary>
        /// 1フレーム: Start, FixedUpdate, 物理イベント, Update, コルーチン, シーン読込
        /// </summary>
        public static void Step()
        {
            // No Awake or OnEnable is sent here, unlike Unity, so Start is the first call a script
            // gets.
            foreach (Component c in Components())
            {
                if (!c.started && Alive(c))
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            Send(Components(), "FixedUpdate");
            Physics();
            Send(Components(), "Update");
            foreach (Routine r in routines.ToArray())
            {
                // Here a coroutine whose object is inactive or whose behaviour is disabled just
                // waits and resumes once alive again. Unity instead stops coroutines when the
                // object is deactivated and keeps running them when only the behaviour is
                // disabled.
                if (Alive(r.owner) && Time.time >= r.wake - 0.001f)
                {
                    Next(r);
                }
            }
            frames++;
            down.Clear();
            up.Clear();
            if (pending != null)
            {
                string name = pending;
                pending = null;
                Load(name);
            }
        }

        internal static void Start(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Next(r);
        }

        // コルーチンを次のyieldまで進める
        static void Next(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.wake = Time.time + (wait == null ? Time.deltaTime : wait.seconds);
        }

        // 箱が重なり始めた組にイベントを送る
        static void Physics()
        {
            Collider[] colliders = Components().OfType<Collider>().Where(Alive).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a.Overlaps(b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    // Any overlapping pair gets an event here with no Rigidbody needed, and only
                    // Enter is sent, never Stay or Exit, unlike Unity.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a.gameObject.components, "OnTriggerEnter", b);
                        Send(b.gameObject.components, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Send(a.gameObject.components, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        Send(b.gameObject.components, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            }
            touching = now;
        }

        static IEnumerable<Component> Components()
        {
            return scene.ToArray().SelectMany(o => o.components.ToArray());
        }

        static bool Alive(Component c)
        {
            Behaviour b = c as Behaviour;
            return c.gameObject.activeInHierarchy && (b == null || b.enabled);
        }

        // Start済みで動いているコンポーネントに送る
        static void Send(IEnumerable<Component> components, string method, params object[] args)
        {
            foreach (Component c in components.ToArray())
            {
                if (c.started && Alive(c))
                {
                    Call(c, method, args);
                }
            }
        }

        // スクリプトのメソッドを名前で呼ぶ (privateも)
        static void Call(Component c, string method, params object[] args)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
            {
                // An exception thrown by a script goes straight up through Step and stops the
                // host, where Unity logs it and goes on with the other scripts.
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }
}
