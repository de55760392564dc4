// Stand-in for the Unity engine (Unityエンジンの代役): 時間、入力、物理、音、見た目、UI、シーン
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed here, while Unity's deltaTime varies from frame to frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }  // 1フレーム = 固定ステップ1回
        public static float time { get { return Engine.frames * deltaTime; } }
    }

    public enum KeyCode
    {
        Space, Return, Escape, Mouse0
    }

    /// <summary>
    /// ホストが押しているキー (Engine.Hold) とマウス (Engine.Mouse) を読む
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition { get { return Engine.Mouse; } }
        public static bool GetKey(string name) { return Engine.held.Contains(name); }
        public static bool GetKeyDown(string name) { return Engine.down.Contains(name); }
        public static bool GetKeyUp(string name) { return Engine.up.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString().ToLower()); }
        public static bool GetKeyUp(KeyCode key) { return GetKeyUp(key.ToString().ToLower()); }

        public static float GetAxis(string axis)
        {
            // Only Jump is mapped here, to the space key, and every other axis reads 0, whereas
            // Unity reads the axes set up in its Input Manager.
            return axis == "Jump" && GetKey("space") ? 1 : 0;
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }  // エディタと同じ
    }

    public static class LayerMask
    {
        public static int NameToLayer(string name) { return Array.IndexOf(Engine.LayerNames, name); }
    }

    /// <summary>
    /// オブジェクトの位置を中心とする箱 (回転なし)
    /// </summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position;
            Vector3 s = (size + other.size) * 0.5f;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// 音の装置の代わりに鳴らした音の名前を表示する
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;  // 現れた時に鳴らす音 (playOnAwake)

        void Start()
        {
            if (clip != null)
            {
                PlayOneShot(clip);
            }
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // フレームの終わりに読み込む
        public static void LoadScene(string sceneName) { Engine.pending = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
    }
}
