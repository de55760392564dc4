// Stand-in for the Unity engine (Unityエンジンの代役): オブジェクトとコンポーネント
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// 名前を持つものすべての基底
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// GameObjectを複製してシーンに置く (コンポーネントも複製)
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject from = original as GameObject;
            // The clone is always active and takes no children, whereas Unity keeps the original's
            // active state and copies its whole hierarchy.
            GameObject to = new GameObject(from.name + "(Clone)") { tag = from.tag, layer = from.layer };
            to.transform.position = from.transform.position;
            to.transform.rotation = from.transform.rotation;
            foreach (Component c in from.components.Skip(1))
            {
                // MemberwiseClone shares reference fields such as lists with the original, where
                // Unity gives the clone its own copies of serialized fields.
                to.components.Add(c.CopyTo(to));
            }
            return to as T;
        }

        public static void Destroy(Object obj)
        {
            // Only GameObjects are accepted and removal is immediate, while Unity also destroys
            // components and waits until the end of the frame.
            GameObject o = (GameObject)obj;
            o.SetActive(false);
            Engine.scene.Remove(o);
        }
    }

    /// <summary>
    /// シーンに置かれる物
    /// </summary>
    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;
        public Transform transform { get; private set; }
        public string tag { get; set; }
        public int layer { get; set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.scene.Add(this);
        }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name)
        {
            return Engine.scene.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.scene.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
        }
    }

    /// <summary>
    /// GameObjectに付く部品
    /// </summary>
    public class Component : Object
    {
        internal bool started;  // Start済みか
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject to)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = to;
            c.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Start(this, routine);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// コルーチンで指定秒数 (ゲーム時間) 待つ
    /// </summary>
    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// 位置と向き。親子はホストが設定する
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);

        public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform = value;
                // A null parent throws here, though Unity accepts null to unparent.
                value.children.Add(this);
            }
        }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position);
        }

        // 自分の軸で回す
        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }

        public Transform Find(string name)
        {
            return children.FirstOrDefault(t => t.gameObject.name == name);
        }
    }
}
