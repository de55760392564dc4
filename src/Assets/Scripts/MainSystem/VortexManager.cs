/*
 * Collects the objects tagged Vortex once at Start and counts them. Used counts those no longer
 * active in the hierarchy, so Start must run before either property is read.
 */
using UnityEngine;

/// <summary>
/// 渦の光を管理する
/// </summary>
public class VortexManager : MonoBehaviour
{
    GameObject[] lights;    //ステージの渦の光
    public uint Count { get { return (uint)lights.Length; } }
    public uint Used // 使った(もう無い)渦の光の数
    {
        get
        {
            uint used = 0;
            foreach (GameObject light in lights)
            {
                if (!light.activeInHierarchy)
                {
                    used++;
                }
            }
            return used;
        }
    }
    // Use this for initialization
    void Start()
    {
        lights = GameObject.FindGameObjectsWithTag("Vortex");
    }
}
