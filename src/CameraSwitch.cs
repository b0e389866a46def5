using UnityEngine;

public class CameraSwitch : MonoBehaviour {

	// On while the inner camera view is on.
	public static bool flag;
	public GameObject innerCamera;
	public GameObject arrow;

	// Use this for initialization
	void Start () {
		// Statics keep their values across scene loads, so the flag follows this scene's camera.
		flag = innerCamera.activeSelf;
	}

	void OnMouseUp () {
		flag = !flag;
		innerCamera.SetActive(flag);
		arrow.SetActive(flag);
	}
}
