/*
 * Turns the object to face the way it moved since the last frame, then adds a fixed rotation
 * offset from rx, ry and rz.
 */
using UnityEngine;

public class Conductee : MonoBehaviour
{
    Vector3 prev;
    [SerializeField] float rx;
    [SerializeField] float ry;
    [SerializeField] float rz;
    // Use this for initialization
    void Start()
    {
        this.prev = this.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 velocity;

        velocity = transform.position - prev;
        // Movements of 0.01 units or less keep the previous facing.
        if (velocity.magnitude > 0.01)
        {
            transform.rotation = Quaternion.LookRotation(velocity);
            transform.Rotate(new Vector3(rx, ry, rz));
        }

        this.prev = transform.position;
    }

}
