/*
 * Plays a scripted camera flyover before Stage 3 starts. Start sets a fixed overhead pose. Each
 * FixedUpdate then adds one to a counter and moves the camera by Speed along the x or z axis,
 * according to the counter's range. After 600 steps, or on Space or a Jump axis value of 1,
 * Stage03 is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Stage3 : MonoBehaviour
{

    [SerializeField] GameObject Camera;
    private int Counter;
    [SerializeField] private float Speed=0.2f;
    // Use this for initialization
    void Start()
    {
        Camera.transform.position = new Vector3(0, 9.25f, -1);
        Camera.transform.eulerAngles = new Vector3(90, 270, 0);
    }

    // Update is called once per frame
    void FixedUpdate()
    {

        Counter++;
        // With the default Speed of 0.2, steps 1 to 49 move the camera 9.8 units along -z.
        if (Counter < 50)
        {
            Camera.transform.position += new Vector3(0, 0, -Speed);
        }
        if (Counter > 50 && Counter < 100)
        {
            Camera.transform.position += new Vector3(Speed, 0, 0);
        }
        if (Counter > 100 && Counter < 205)
        {
            Camera.transform.position += new Vector3(0, 0, Speed);
        }

        if (Counter > 205 && Counter < 310)
        {
            Camera.transform.position += new Vector3(-Speed, 0, 0);
        }

        if (Counter > 310 && Counter < 410)
        {
            Camera.transform.position += new Vector3(0, 0, -Speed);
        }

        // The last leg ends at step 409, so the camera rests until step 601 unless skipped.
        if (Counter > 600 || Input.GetKeyDown(KeyCode.Space) || Input.GetAxis("Jump") == 1.0f)
        {

            SceneManager.LoadScene("Scenes/Stages/Stage03");
        }
    }
}
