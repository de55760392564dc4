using UnityEngine;

public class Goal : MonoBehaviour {
    CheckAreaManager cam;
    // Use this for initialization
    void Start()
    {
        cam = GameObject.Find("CheckAreaManager").GetComponent<CheckAreaManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Conductee" && cam.Clearable() == true)
        {
            GameObject.Find("StageManager").GetComponent<StageManager>().StageClear();
        }
    }
}
