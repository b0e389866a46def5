/*
 * One static flag, set by the host and the tests; scene loads keep it.
 */
using UnityEngine;

public class PickUp : MonoBehaviour {

	public static bool shiftControl;
}
