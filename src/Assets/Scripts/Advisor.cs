/*
 * Shows a random gameplay hint in the scene's "Advice" text every adviceSpan seconds, but only
 * while the stage is being played. Start looks up the text and StageManager by object name and
 * shows a start message. It then runs an endless coroutine that waits, asks StageManager whether
 * play is on, and only then picks a new hint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// プレイ中、一定間隔でアドバイスを表示する。
/// </summary>
public class Advisor : MonoBehaviour {
    Text advice;
    StageManager stageManager;
    [SerializeField] float adviceSpan = 5;  // アドバイスの時間間隔
    string[] basicAdvices =
    {
        "渦でウミガメを引き寄せてゴールを目指そう。",
        "ステージ毎に目標ゴール時間が設定されています。",
        "白い光に触れると渦が発生し，ウミガメを引き寄せます。",
        "大きな光から生まれる渦は通常の10倍の吸引力です。",
        "黄色の四角形のエリアはチェックエリアです。",
        "ウミガメが指定数のチェックエリアを通らないとゴールできません。",
        "ゴールは青の四角形のエリアです。",
        "青の壁は、プレイヤーは通ることはできませんが，ウミガメは通ることができます。",
        "赤の壁は、ウミガメは通ることはできませんが，プレイヤーは通ることができます。",
        "チェックエリアを通ると消えたり現れたりする壁もあります。",
        "短い時間でゴールすると高得点!",
        "渦を使わずに残しておくと高得点!",
        "チェックエリアを指定数以上取るとボーナスポイントがもらえるぞ！",
        "渦は同時に3つまでしか発生せず、4つ目を発生させると最初の渦が消えます。",
        "ウミガメがゴミに当たると減点です。",
        "ESCキーでタイトル画面に戻れます。",
        "徳島県鳴門市の渦潮は世界3大潮流のひとつです!",
        "回遊しているサメに当たると食べられてしまうぞ！"
    };

    // Use this for initialization
    void Start () {
        this.advice = GameObject.Find("Advice").GetComponent<Text> ();
        this.advice.text = "Let's start!!";
        this.stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();
        StartCoroutine(loop());
    }
	
	// Update is called once per frame
	void Update () {
    }

    // adviceSpan秒ごとに、プレイ中ならアドバイスを更新
    IEnumerator loop()
    {
        while(true)
        {
            // Waiting before the first check keeps the start message up for one full span.
            yield return new WaitForSeconds(adviceSpan);
            if(this.stageManager.Playing())
            {
                onTimer();
            }
        }
    }

    // フェアリーにアドバイスを表示
    void onTimer()
    {
        // The int overload of Random.Range excludes its upper bound, so the index stays inside the
        // array, and the same hint may come up twice in a row.
        this.advice.text = this.basicAdvices[Random.Range(0,basicAdvices.Length)];
    }
}
