/*
 * Ends the run once this object rests on an untagged collider: the camera closes in on the impact
 * point, the car freezes a second later and the game-over message follows ten seconds later.
 */
using UnityEngine;

public class LoadFall : MonoBehaviour
{
    private bool collided;
    // Use this for initialization
    void Start ()
    {
        collided = false;
    }

    // Update is called once per frame
    void Update ()
    {		
    }

    void OnCollisionStay(Collision collision)
    {
        if (!GameController.IsGameOver && !collided)
        {
            foreach (ContactPoint contact in collision.contacts)
            {
                if (contact.otherCollider.tag == "Untagged")
                {
                    // Latched so the timers and camera changes run once, because this callback
                    // fires every physics step while contact lasts.
                    collided = true;
                    Invoke("callGameOver", 10);
                    Invoke("stopMovement", 1);
                    if(CameraSwitch.flag)
                    {
                        GameObject.Find("innerCamera").SetActive(false);
                        GameObject.Find("arrow").SetActive(false);
                    }
                    GameObject.Find("Main Camera").GetComponent<SmoothFollow>().SetTarget(GameObject.Find("RotatingObject").transform);
                    // Moves the follow target onto the impact point so the camera watches where it
                    // landed.
                    GameObject.Find("RotatingObject").transform.localPosition = contact.thisCollider.transform.position;
                    GameObject.Find("Main Camera").GetComponent<SmoothFollow>().distance = 1.0f;
                    break;
                }
            }
        }
    }

    void callGameOver()
    {
        GameObject.Find("Main Camera").SendMessage("GameOverMessage", 3);
    }

    void stopMovement()
    {
        // A kinematic body is no longer moved by physics, so the car stops in place.
        GameObject.FindWithTag("car").gameObject.GetComponent<Rigidbody>().isKinematic = true;
    }
}
