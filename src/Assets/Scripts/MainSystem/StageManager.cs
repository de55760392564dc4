/*
 * Tracks the stage status and builds the result panel when the stage is cleared or lost. Start
 * calls StageStart, which hides the result canvas and sets status to Playing. StageClear and
 * GameOver each act only while Playing, so whichever runs first fixes the outcome and later calls
 * do nothing. Both stop the Fairy, compute points from the CheckAreaManager, VortexManager and
 * TimerManager found by name, fill the panel texts and show the canvas. Penalties build up through
 * DeductPoint during play.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// ステージを管理する
/// リセットも可能
/// </summary>
public class StageManager : MonoBehaviour
{
    public enum Status
    {
        Preparing, //準備完了
        Playing, //プレイ中
        Clear, //ゴール
        GameOver, //ゲームオーバー
    };
    /// <summary>
    /// Holds Preparing, the enum's default, until StageStart sets Playing; Space is read in Update
    /// only once this is Clear or GameOver.
    /// </summary>
    Status status;
    /// <summary>
    /// Grows with each DeductPoint call and is subtracted from the total on both clear and game
    /// over.
    /// </summary>
    int deductPointTotal; //減点の合計

    Canvas resultCanvas;
    [SerializeField] string stageName; //ステージの名前
    [SerializeField] string resultMessage = "Press space key to go back start scene."; //結果画面のメッセージ
    [SerializeField] int checkAreaBonus; //チェックエリア1個のボーナス
    [SerializeField] int vortexBonus;    //渦1個のボーナス
    [SerializeField] int expectedGoalTimeSecond; //想定タイム(秒)
    [SerializeField] int timeBonus;      //タイムアタックボーナス(1秒ごと) expectedGoalTimeSecond - (clearTime))* timeBonus
    [SerializeField] AudioClip ClearSound;  //クリアした時の音
    AudioSource source;

    // Use this for initialization
    void Start()
    {
        resultCanvas = GameObject.Find("ResultCanvas").GetComponent<Canvas>();
        source = gameObject.GetComponent<AudioSource>();
        StageStart(); //ステージ開始
    }

    // Update is called once per frame
    void Update()
    {
        //Escapeでタイトル
        if (Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Return))
        {
            // Escape or Return goes to the Opening scene in any status, including mid-play.
            SceneManager.LoadScene("Opening");
        }
        if (status == Status.Clear || status == Status.GameOver)
        {
            if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return))
            {
                SceneManager.LoadScene("Opening");
            }
        }
    }
    /// <summary>
    /// クリアした時のチェックエリアのボーナス見積
    /// </summary>
    /// <returns></returns>
    public int CheckAreaBonusPoint()
    {
        CheckAreaManager cam = GameObject.Find("CheckAreaManager").GetComponent<CheckAreaManager>();
        //チェックエリアボーナスPt = (取ったCheckArea数 - (全チェックArea数 - 取らなくてもいいArea数)) * 1Check分のボーナス
        int point = (int)(cam.Passed - (cam.Count - cam.nocheck)) * checkAreaBonus;
        // Example: with 5 areas and nocheck 1, 4 are required; passing 6 gives 2 * checkAreaBonus,
        // passing exactly 4 gives 0, and the clamp stops fewer passes from going negative.
        return point < 0 ? 0 : point;
    }
    /// <summary>
    /// クリアした時の渦のボーナス見積
    /// </summary>
    /// <returns></returns>
    public int VortexBonusPoint()
    {
        VortexManager vm = GameObject.Find("VortexManager").GetComponent<VortexManager>();
        // Example: Count 3 and Used 1 give 2 * vortexBonus; the clamp keeps the bonus at 0 if Used
        // exceeds Count.
        int point = (int)(vm.Count - vm.Used) * vortexBonus;
        return point < 0 ? 0 : point;
    }
    /// <summary>
    /// クリアした時のタイムのボーナス見積
    /// </summary>
    /// <returns></returns>
    public int TimeBonusPoint()
    {
        TimerManager tm =GameObject.Find("TimerManager").GetComponent<TimerManager>();
        // Example: expectedGoalTimeSecond 60, cleared at 0:45 and timeBonus 10 give (60 - 45) * 10
        // = 150; any time past 60 seconds is clamped to 0.
        int point = (expectedGoalTimeSecond - ((int)tm.Minute * 60 + (int)tm.Second)) * timeBonus;
        return point < 0 ? 0 : point;
    }
    /// <summary>
    /// ゲーム中か
    /// </summary>
    /// <returns></returns>
    public bool Playing()
    {
        // Advisor polls this to decide whether to change the hint.
        return status == StageManager.Status.Playing;
    }
    public bool Preparing()
    {
        return status == StageManager.Status.Preparing;
    }
    /// <summary>
    /// 減点する
    /// </summary>
    /// <param name="point"></param>
    public void DeductPoint(int point)
    {
        // The value is added as given, so a positive point lowers the final total.
        deductPointTotal += point;
    }
    public void StageStart()
    {
        resultCanvas.enabled = false;
        status = Status.Playing;
        // The Fairy is made movable here and frozen again by GameOver and StageClear.
        GameObject.Find("Fairy").GetComponent<Fairy>().Movable = true;
    }
    /// <summary>
    /// ゲームオーバー
    /// </summary>
    public void GameOver(string message = null, int deduct_point = 0)
    {
        // Guards against a second outcome: once Clear or GameOver is set, the panel is not
        // rewritten.
        if (Playing() == true)
        {
            GameObject.Find("Fairy").GetComponent<Fairy>().Movable = false;
            status = Status.GameOver;

            // deduct_point counts toward this result only; deductPointTotal itself is left
            // unchanged.
            int deduct_total_point = deductPointTotal + deduct_point;
            int check_area_bonus_point = CheckAreaBonusPoint();
            // Only the check-area bonus applies on game over; the vortex and time fields are shown
            // as dashes.
            int total_point = -deduct_total_point + check_area_bonus_point; //合計ポイント

            Transform result_panel = resultCanvas.transform.Find("ResultPanel");
            // StageClear does not set this colour.
            result_panel.GetComponent<Image>().color = Color.red;
            if (message == null)
            {
                result_panel.transform.Find("SubjectText").GetComponent<Text>().text = "Game Over";
            }
            else
            {
                result_panel.transform.Find("SubjectText").GetComponent<Text>().text = message;
            }
            result_panel.transform.Find("ClearTimeText").GetComponent<Text>().text = string.Format("-------");
            result_panel.transform.Find("CheckAreaBonusPointText").GetComponent<Text>().text = string.Format("{0} pt", check_area_bonus_point);
            result_panel.transform.Find("VortexBonusPointText").GetComponent<Text>().text = string.Format("-------");
            result_panel.transform.Find("DeductPointText").GetComponent<Text>().text = string.Format("△ {0} pt", deduct_total_point);
            result_panel.transform.Find("TimeBonusPointText").GetComponent<Text>().text = string.Format("-------");
            // Non-positive totals are shown with △ and their absolute value, so -30 becomes "△ 30
            // pt" and 0 becomes "△ 0 pt".
            if (total_point > 0)
            {
                result_panel.transform.Find("TotalPointText").GetComponent<Text>().text = string.Format("{0} pt", total_point);
            }
            else
            {
                result_panel.transform.Find("TotalPointText").GetComponent<Text>().text = string.Format("△ {0} pt", -total_point);
            }
            result_panel.transform.Find("ResultMessageText").GetComponent<Text>().text = resultMessage;

            resultCanvas.enabled = true;
        }
    }
    public void StageClear()
    {
        if (status == Status.Playing)
        {

            GameObject.Find("Fairy").GetComponent<Fairy>().Movable = false;
            status = Status.Clear;
            source.PlayOneShot(ClearSound);
            int check_area_bonus_point = CheckAreaBonusPoint();
            int vortex_bonus_point = VortexBonusPoint();
            int time_bonus_point = TimeBonusPoint();
            // Example: vortex 100, time 150, check area 50 and 30 deducted give a total of 270.
            int total_point = vortex_bonus_point + time_bonus_point - deductPointTotal + check_area_bonus_point; //合計ポイント
            TimerManager tm = GameObject.Find("TimerManager").GetComponent<TimerManager>();
            Transform result_panel = resultCanvas.transform.Find("ResultPanel");
            result_panel.transform.Find("SubjectText").GetComponent<Text>().text = string.Format("Stage {0}    Clear !!", stageName);
            // No format specifier is given, so a minute of 1 and a second of 5 show as "1:5".
            result_panel.transform.Find("ClearTimeText").GetComponent<Text>().text = string.Format("{0}:{1}", tm.Minute, tm.Second);
            result_panel.transform.Find("CheckAreaBonusPointText").GetComponent<Text>().text = string.Format("{0} pt", check_area_bonus_point);
            result_panel.transform.Find("VortexBonusPointText").GetComponent<Text>().text = string.Format("{0} pt", vortex_bonus_point);
            result_panel.transform.Find("DeductPointText").GetComponent<Text>().text = string.Format("△ {0} pt", deductPointTotal);
            result_panel.transform.Find("TimeBonusPointText").GetComponent<Text>().text = string.Format("{0} pt", time_bonus_point);
            if (total_point > 0)
            {
                result_panel.transform.Find("TotalPointText").GetComponent<Text>().text = string.Format("{0} pt", total_point);
            }
            else
            {
                result_panel.transform.Find("TotalPointText").GetComponent<Text>().text = string.Format("△ {0} pt", -total_point);
            }
            result_panel.transform.Find("ResultMessageText").GetComponent<Text>().text = resultMessage;

            resultCanvas.enabled = true;
        }
    }
}
