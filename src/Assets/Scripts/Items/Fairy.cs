/*
 * Moves the fairy on the X–Z plane while Movable is true, using arrow or WASD keys or mouse
 * flicks. Flick records where the left button goes down and up, and GetDirection turns that drag
 * into direction flags that Update reads each frame. The flags stay set between frames, so one
 * flick keeps the fairy moving. Debug builds also get keys to change its layer and to pull
 * StrayTurtle into line with it.
 */
using UnityEngine;

public class Fairy : MonoBehaviour
{
    bool flickRight;
    bool flickLeft;
    bool flickUp;
    bool flickDown;
    bool touch;
    Vector3 touchStartPos;
    Vector3 touchEndPos;
    [SerializeField] float moveSpeed=0.2f;
    public bool Movable { get; set;}
    void Flick()
    {
        //マウスでのフリック動作

        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            touchStartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
        }

        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
            GetDirection();
        }
    }
    /// <summary>
    /// Uses whichever of the X or Y drag is larger, in screen pixels, and needs more than 30
    /// pixels; e.g. a drag from (100,100) to (150,110) gives dx 50 and dy 10, so flickRight. When
    /// |dx| equals |dy| no flag changes.
    /// </summary>
    void GetDirection()
    {
        //フリックの方向を判定

        float directionX = touchEndPos.x - touchStartPos.x;
        float directionY = touchEndPos.y - touchStartPos.y;

        //横
        if (Mathf.Abs(directionY) < Mathf.Abs(directionX))
        {
            if (30 < directionX)
            {
                flickRight = true;
                flickLeft = false;
            }
            else if (-30> directionX)
            {
                flickRight = false;
                flickLeft = true;
            }
            else
            {
                flickRight = false;
                flickLeft = false;
            }
        }
        //縦
        if (Mathf.Abs(directionX) < Mathf.Abs(directionY))
        {
            if (30 < directionY)
            {
                flickUp = true;
                flickDown = false;
            }
            else if (-30 > directionY)
            {
                flickUp = false;
                flickDown = true;
            }
            else
            {
                flickUp = false;
                flickDown = false;
            }
        }

        touch = flickLeft || flickRight || flickUp || flickDown;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //フェアリーの移動

        if(Movable)
        {
            Flick(); //マウスのフリック
            // Down moves along +X and up along -X, while right and left move along +Z and -Z, each
            // at moveSpeed units per second.
            if (Input.GetKey("s") ||
                Input.GetKey("down") ||
                flickDown)
            {
                transform.position += new Vector3(moveSpeed * Time.deltaTime, 0, 0);
            }
            if (Input.GetKey("w") ||
                Input.GetKey("up") ||
                flickUp) 
            {
                transform.position += new Vector3(-moveSpeed * Time.deltaTime, 0, 0);
            }
            if (Input.GetKey("d") ||
                Input.GetKey("right") ||
                flickRight)
            {
                transform.position += new Vector3(0, 0, moveSpeed * Time.deltaTime);
            }
            if (Input.GetKey("a") ||
                Input.GetKey("left") ||
                flickLeft)
            {
                transform.position += new Vector3(0, 0, -moveSpeed * Time.deltaTime);
            }
            //消えなくなる
            if (Debug.isDebugBuild && Input.GetKeyDown("p"))
            {
                // Holding p swaps to the Phantom layer and releasing p restores FairyLayer, both
                // only in debug builds.
                gameObject.layer = LayerMask.NameToLayer("Phantom");
            }
            //消える
            if (Debug.isDebugBuild && Input.GetKeyUp("p"))
            {
                gameObject.layer = LayerMask.NameToLayer("FairyLayer");
            }
            //フェアリーの直線状に亀移動
            if (Debug.isDebugBuild && Input.GetKeyDown("o"))
            {
                Vector3 before = GameObject.Find("StrayTurtle").transform.position;
                // Keeps the turtle's own height and copies the fairy's X and Z.
                GameObject.Find("StrayTurtle").transform.position = new Vector3(this.transform.position.x, before.y, this.transform.position.z);
            }
        }
    }
}
