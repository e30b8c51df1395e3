/*
 * When enabled, moves this object's x to the world x of the screen's left edge seen by mainCamera.
 */
using UnityEngine;

public class leftScreen : MonoBehaviour {

    public Camera mainCamera;
    private float xPoz;
	// Use this for initialization
	void OnEnable () {
        xPoz = mainCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        this.transform.position = new Vector3(xPoz, this.transform.position.y, this.transform.position.z);

    }
	


}
