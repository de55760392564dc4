/*
 * Plays a scripted camera flyover before Stage 2 starts. Start sets a fixed overhead pose. Each
 * FixedUpdate then adds one to a counter and shifts the camera by Speed along the x or z axis, as
 * chosen by which counter range it falls in. After 600 steps, or on Space or a Jump axis value of
 * 1, Stage02 is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Stage2 : MonoBehaviour {

    [SerializeField] GameObject Camera;
    private int Counter;
    [SerializeField] private float Speed = 0.2f;
    // Use this for initialization
    void Start()
    {
        Camera.transform.position = new Vector3(-10, 9.25f, 2);
        Camera.transform.eulerAngles = new Vector3(90, 270, 0);
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        Counter++;

        // With the default Speed of 0.2, steps 1 to 39 move the camera 7.8 units along +z.
        if (Counter < 40)
        {
            Camera.transform.position += new Vector3(0f, 0f, Speed);
        }

        if (Counter > 40 && Counter < 150)
        {
            Camera.transform.position += new Vector3(Speed, 0f, 0f);
        }

        if (Counter > 150 && Counter < 190)
        {
            Camera.transform.position += new Vector3(0f, 0f, -Speed);
        }

        if (Counter > 190 && Counter < 260)
        {
            Camera.transform.position += new Vector3(-Speed, 0f, 0f);
        }
        if (Counter > 260 && Counter < 290)
        {
            Camera.transform.position += new Vector3(0, 0, -Speed);
        }
        if (Counter > 290 && Counter < 360)
        {
            Camera.transform.position += new Vector3(Speed, 0, 0);
        }
        if (Counter > 360 && Counter < 390)
        {
            Camera.transform.position += new Vector3(0, 0, -Speed);
        }
        if (Counter > 390 && Counter < 510)
        {
            // This is the last leg; it ends at step 509, and the camera then waits until step 601.
            Camera.transform.position += new Vector3(-Speed, 0, 0);
        }

        if (Counter > 600 || Input.GetKeyDown(KeyCode.Space) || Input.GetAxis("Jump") == 1.0f)
        {
            SceneManager.LoadScene("Scenes/Stages/Stage02");
        }
    }
}
