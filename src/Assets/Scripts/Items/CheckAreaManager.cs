/*
 * Counts the CheckArea-tagged objects at startup and resets each area's linked objects, then
 * records each pass that a CheckArea trigger reports. PassCheckArea swaps the area's Disappears
 * and Appears objects, plays the check sound and hides the area, while Goal asks Clearable whether
 * enough areas have been taken.
 */
using UnityEngine;

/// <summary>
/// チェックエリアを管理する
/// </summary>
public class CheckAreaManager : MonoBehaviour
{
    uint count;    //チェックエリアの数
    uint passed;    //取ったチェックの数
    [SerializeField] AudioClip CheckSound;  //取る時の音
    AudioSource source;
    public uint Count { get { return count; } }
    public uint Passed { get { return passed; } }
    public int nocheck = 0; // 取らなくても良いチェックエリアの数
    // Use this for initialization
    void Start()
    {
        // Counted once in Start, so areas tagged or activated later are not included in count.
        count = (uint)(GameObject.FindGameObjectsWithTag("CheckArea").Length);
        source = gameObject.GetComponent<AudioSource>();
        foreach (GameObject area in GameObject.FindGameObjectsWithTag("CheckArea"))
        {
            CheckArea component = area.GetComponent<CheckArea>();
            foreach (GameObject obj in component.Disappears) // 消えるオブジェクトを可視化
            {
                if (obj != null)
                {
                    obj.SetActive(true);
                }
            }
            foreach (GameObject obj in component.Appears) // 現れるオブジェクトを不可視化
            {
                if (obj != null)
                {
                    obj.SetActive(false);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void PassCheckArea(CheckArea area)
    {
        passed++;
        source.PlayOneShot(CheckSound);
        foreach (GameObject obj in area.Disappears)
        {
            if (obj != null)
            {
                obj.SetActive(false);
            }
        }
        foreach (GameObject obj in area.Appears)
        {
            if (obj != null)
            {
                obj.SetActive(true);
            }
        }
        // Deactivating the area stops any further trigger calls from it, so each area adds to
        // passed once.
        area.gameObject.SetActive(false);   //消す
    }
    public bool Clearable()
    {
        // uint minus int is evaluated as long, so a nocheck above count gives a negative value
        // instead of wrapping; e.g. count 5 and nocheck 1 need passed 4.
        return (count - nocheck) <= passed;
    }
}
