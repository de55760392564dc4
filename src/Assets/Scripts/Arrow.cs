using UnityEngine;

public class Arrow : MonoBehaviour {
    GameObject target;

	// Use this for initialization
	void Start () {
        target = GameObject.Find("StrayTurtle");
	}
	
	// Update is called once per frame
	void Update () {
        transform.LookAt(target.transform.position);
        transform.Rotate(new Vector3(90, 0, 0));
	}
}
