/*
 * Spins the object about its own Y axis at speed degrees per second.
 */
using UnityEngine;

public class RickshawRotate : MonoBehaviour
{
    public float speed = 25.0f;

    void Start()
    {
        
    }

    void Update()
    {
        transform.Rotate(0, Time.deltaTime * speed, 0, Space.Self);
    }
}
