/*
 * Turns the main menu camera around a target about the vertical axis at a set speed in degrees per
 * second of scaled time. It starts off, and ImageScript.endimage turns it on when the splash ends.
 */
using UnityEngine;

public class CamRotateAround : MonoBehaviour
{
    public Transform target;
    public float speed = 10;

    void Update()
    {
        transform.RotateAround(target.position, Vector3.up, speed * Time.deltaTime);
    }
}
