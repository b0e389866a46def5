using UnityEngine;

public class SelectLevel : MonoBehaviour {

	public AudioClip clickSound;
	public GameObject loading;
	// Use this for initialization
	void Start () {
		// Adds the AudioSource that the `audio` shortcut in OnMouseDown plays through.
		transform.gameObject.AddComponent<AudioSource>();
		transform.gameObject.AddComponent<AudioListener>();
		clickSound = Resources.Load<AudioClip> ("Sounds/click");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown()
	{
		audio.PlayOneShot (clickSound);
	}
	
	void OnMouseUp()
	{	
		// The loading object is shown before the load begins so it is visible during it.
		loading.SetActive (true);
		Application.LoadLevel (3);
	}
}
