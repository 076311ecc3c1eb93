/*
 * endimage turns CamRotateAround back on for the main camera, then destroys this object and the
 * loading image.
 */
using UnityEngine;

public class ImageScript : MonoBehaviour {
	public GameObject loadingimg;
	// Use this for initialization
	void Start () {
		
	}
	public void endimage(){
		Camera.main.GetComponent<CamRotateAround> ().enabled = true;
		Destroy (this.gameObject);
		Destroy (loadingimg);
	}
}
