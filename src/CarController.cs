using UnityEngine;

// The lifter's and the truck's driving, switched on and off by dropDown.truckSet.
public class CarController : MonoBehaviour {
}
