/*
 * Penalises the turtle for touching garbage: when it collides with an object named StrayTurtle, it
 * spawns the sound object, deducts deductPoint through StageManager and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Garbage : MonoBehaviour {

    public GameObject GabegeSEManeger; //ゴミに当たったらしなるSE

    StageManager sm;   //ステージマネージャーのスクリプト
    [SerializeField] private int deductPoint = 1;  //接触時減点ポイント（Inspectorで設定）

    // Use this for initialization
    void Start ()
    {
        sm = GameObject.Find("StageManager").GetComponent<StageManager>();
	}
    //ゴミはRigidBodyにCollderを設定して使いましょう。
    private void OnCollisionEnter(Collision collision)
    {
        //接触した物体
        if (collision.gameObject.name == "StrayTurtle")
        {
            //ゴミに接触した時のSEの設定
            Instantiate(GabegeSEManeger);

            sm.DeductPoint(deductPoint);
            // Destroying itself keeps one garbage item from deducting twice.
            Destroy(this.gameObject);
        }
    }
    //減点ポイント
    public int DeductPoint { get { return deductPoint; } }
}
