/*
 * Spins the object about its own up axis at 30 degrees per second of scaled time.
 */
using UnityEngine;

public class BusRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(Vector3.up * Time.deltaTime * 30);
	}
}
