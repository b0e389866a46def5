/*
 * Sends a NavMeshAgent at speed 8 through Targets in order, setting the destination again every
 * frame and looping back to the first.
 */
using UnityEngine;

public class Traffic : MonoBehaviour {

	const float agentspeed = 8;
	NavMeshAgent agent;

	public GameObject [] Targets;

	public GameObject temp;

	int counter;

	// Use this for initialization
	void Start () {

		agent = transform.GetComponent<NavMeshAgent> ();

		agent.speed = agentspeed;
		counter = 0;	
	}
	
	// Update is called once per frame
	void Update () {

		temp = Targets[counter];

		agent.SetDestination(temp.transform.position);
		
		if(Vector3.Distance(this.transform.position,temp.transform.position) < 2.0f)
		{
			// Inside 2 units the index advances; with 3 targets it runs 0, 1, 2, 0.
			if(counter == Targets.Length -1)
			{
				counter = 0;
			}
			else{
				counter ++;
			}
		}

	}
}
