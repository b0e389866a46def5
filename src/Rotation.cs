using UnityEngine;

// The vehicle's steering, switched on and off by dropDown.truckSet.
public class Rotation : MonoBehaviour {
}
