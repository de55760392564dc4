using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チェックエリアを指定数取得するとゴールできる。
/// チェックエリアに入るとスクリプトのOnTriggerEnterが呼び出される
/// </summary>
public class CheckArea : MonoBehaviour
{
    [SerializeField] List<GameObject> disappears = null;   //消えるオブジェクト
    [SerializeField] List<GameObject> appears = null; //現れるオブジェクト
    public List<GameObject> Disappears { get { return disappears; } }
    public List<GameObject> Appears { get { return appears; } }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Conductee")
        {
            FindObjectOfType<CheckAreaManager>().PassCheckArea(this);
        }
    }
}
