using UnityEngine;

public class SmoothFollow : MonoBehaviour {

	public float distance = 10.0f;
	public float height = 5.0f;
	Transform target;

	public void SetTarget (Transform t) {
		target = t;
	}

	// Places the camera distance behind and height above its target, looking at it.
	void LateUpdate () {
		if(target == null)
		{
			return;
		}
		transform.position = new Vector3(target.position.x, target.position.y + height, target.position.z - distance);
		transform.LookAt(target);
	}
}
