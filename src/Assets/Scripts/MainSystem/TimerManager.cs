using UnityEngine;

/// <summary>
/// ステージのプレイ時間を計る
/// </summary>
public class TimerManager : MonoBehaviour
{
    float time;    //プレイ時間(秒)
    StageManager sm;   //ステージマネージャーのスクリプト
    /// <summary>
    /// The cast drops the fraction before dividing, so 125.7 seconds gives 2 minutes.
    /// </summary>
    public uint Minute { get { return (uint)time / 60; } }
    /// <summary>
    /// 125.7 seconds gives 5 here, so Minute and Second together read 2:05.
    /// </summary>
    public uint Second { get { return (uint)time % 60; } }
    // Use this for initialization
    void Start()
    {
        sm = GameObject.Find("StageManager").GetComponent<StageManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (sm.Playing()) // プレイ中だけ数える
        {
            time += Time.deltaTime;
        }
    }
}
