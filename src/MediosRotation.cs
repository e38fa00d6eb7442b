/*
 * Spins the object at speed degrees per second on each axis. Each axis's sign is chosen at random
 * once, at start.
 */
using UnityEngine;

public class MediosRotation : MonoBehaviour
{
    float xRot = 1.0f;
    float yRot = 1.0f;
    float zRot = 1.0f;
    public float speed = 1.0f;

    void Start()
    {
        // Each axis flips to -1 independently, with about even odds.
        if (Random.value >= 0.5)
        {
            xRot = -1.0f;
        }
        if (Random.value >= 0.5)
        {
            yRot = -1.0f;
        }
        if (Random.value >= 0.5)
        {
            zRot = -1.0f; 
        }
    }

    void Update ()
    {
        // Scaling by deltaTime keeps the turning rate the same at any frame rate.
        transform.Rotate(Time.deltaTime * speed * xRot,
                         Time.deltaTime * speed * yRot,
                         Time.deltaTime * speed * zRot);
    }
}
