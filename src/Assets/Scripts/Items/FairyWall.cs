/*
 * Chooses the wall's material once at start from the color set in the Inspector, using one of four
 * serialized materials.
 */
using UnityEngine;

public class FairyWall : MonoBehaviour
{
    public enum FairyWallColor
    {
        Red, Green, Blue, Yellow
    };
    [SerializeField] Material redMaterial;
    [SerializeField] Material greenMaterial;
    [SerializeField] Material blueMaterial;
    [SerializeField] Material yellowMaterial;

    /// <summary>
    /// Stays Blue unless changed in the Inspector.
    /// </summary>
    [SerializeField] FairyWallColor fairyWallColor = FairyWallColor.Blue;
    void Start()
    {

        // 各マテリアルを反映
        switch (fairyWallColor)
        {
            case FairyWallColor.Red:
                GetComponent<Renderer>().material = redMaterial;
                break;
            case FairyWallColor.Green:
                GetComponent<Renderer>().material = greenMaterial;
                break;
            case FairyWallColor.Blue:
                GetComponent<Renderer>().material = blueMaterial;
                break;
            case FairyWallColor.Yellow:
                GetComponent<Renderer>().material = yellowMaterial;
                break;
            // Reached only by a FairyWallColor value outside the four named members, such as a
            // cast integer, and the renderer then gets no material.
            default:
                GetComponent<Renderer>().material = null;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
