using UnityEngine;

public class Select : MonoBehaviour {
	
	public AudioClip clickSound;
	// Use this for initialization
	void Start () {
	// The `audio` shortcut used in OnMouseDown needs this AudioSource to exist.
	transform.gameObject.AddComponent<AudioSource>();
		transform.gameObject.AddComponent<AudioListener>();    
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
		// GetInt returns 0 when "selectedLevel" was never saved, which loads scene 0.
		Application.LoadLevel (PlayerPrefs.GetInt("selectedLevel"));
	}
}
