/*
 * Plays a scripted camera flyover before Stage 4 starts. Start sets a fixed overhead pose. Each
 * FixedUpdate then adds one to a counter and moves the camera by Speed along the x or z axis,
 * chosen by the counter's range. After 400 steps, or on Space or a Jump axis value of 1, Stage04
 * is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Stage4 : MonoBehaviour
{

    [SerializeField] GameObject Camera;
    private int Counter;
    [SerializeField] private float Speed = 0.2f;
    // Use this for initialization
    void Start()
    {
        Camera.transform.position = new Vector3(10, 9.25f, 10);
        Camera.transform.eulerAngles = new Vector3(90, 270, 0);
    }

    // Update is called once per frame
    void FixedUpdate()
    {

        Counter++;
        // With the default Speed of 0.2, steps 1 to 74 move the camera 14.8 units along -x.
        if (Counter < 75)
        {
            Camera.transform.position += new Vector3(-Speed, 0f, 0f);
        }
        if (Counter > 75 && Counter < 105)
        {
            Camera.transform.position += new Vector3(0f, 0f, -Speed);
        }
        if (Counter > 105 && Counter < 185)
        {
            Camera.transform.position += new Vector3(Speed, 0f, 0f);
        }

        if (Counter > 185 && Counter < 220)
        {
            Camera.transform.position += new Vector3(0f, 0f, -Speed);
        }
        if (Counter > 220 && Counter < 290)
        {
            Camera.transform.position += new Vector3(-Speed, 0f, 0f);
        }

        // The last leg ends at step 289, so the camera rests until step 401 unless skipped.
        if (Counter > 400 || Input.GetKeyDown(KeyCode.Space) || Input.GetAxis("Jump") == 1.0f)
        {

            SceneManager.LoadScene("Scenes/Stages/Stage04");
        }
    }
}
