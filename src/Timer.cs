using UnityEngine;

/**
 * Simple level timer. Shows the remaining time of the level and
 * reports a game over when the set duration has passed.
 */
//==================================================
public class Timer : MonoBehaviour {
//==================================================
	 double start = -1;
	 /// <summary>
	 /// These stay -1 until Start calls reset().
	 /// </summary>
	 double startTime = -1;
	 double seconds = -1;
	
	double start_paused_seconds = -1;
	double paused_seconds = -1;
	private bool isStarted;
	
	private bool isPaused;
	private float timeDelay;
	
	private GameObject TimerDisplay;
	
	private float timeLeft;
	
	
	/**
	 * Reset the timer. 
	 */
	//==================================================
	public void reset(){ 
	//==================================================
		isStarted = false; 
		start_paused_seconds = 0; 
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime =0;
	}
	
	//==================================================
	public void Start(){ 
	//==================================================
		TimerDisplay = GameObject.Find("TimerText");
		SetTimeDuration(GameController.TimerPerlevel[Application.loadedLevel - 4]);
		reset();
		startTime= 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true; 
		isPaused = false;
		
	}
	//==================================================
	// Update is called once per frame
	void Update () {
	//==================================================
		
		
		timeLeft = GameController.TimerPerlevel[Application.loadedLevel - 4] - Mathf.RoundToInt((float)seconds);
		// `seconds` is recomputed only by Toggle below, so the display and saved value use the
		// previous frame's elapsed time.
		TimerDisplay.GetComponent<UnityEngine.UI.Text>().text = timeLeft.ToString();
		PlayerPrefs.SetInt("Seconds",Mathf.RoundToInt((float)seconds));
		// GameOverMessage code 2 is sent when the timer fires; dropDown sends 3 on collisions and
		// 1 on completion.
		if(Toggle() && !GameController.IsGameOver) 
		{
			GameObject.Find("Main Camera").SendMessage("GameOverMessage",2);
			PlayerPrefs.SetInt("Seconds",Mathf.RoundToInt((float)seconds));

		}
	}
	
	/**
	 * A utility function to <b>pause</b> the timer. 
	 */
	//==================================================
	public void pause(){
	//==================================================
		start_paused_seconds = Time.timeSinceLevelLoad; // remember when the pause started
		isPaused = true;		
	}
	/**
	 * A utility function to <b>resume</b> the timer. 
	 */
	//==================================================
	public void resume(){	
	//==================================================
		isPaused = false;
		// Pauses add up, so elapsed time leaves out every paused stretch, not just the last.
		paused_seconds += (Time.timeSinceLevelLoad - start_paused_seconds); /// add those paused seconds to our total paused seconds
		
	}
	
	
	/**
	 * A utility function to set duration(or delay) of the timer  
	 * 
	 * parameter t: set the timer's delay
	 */
	//==================================================
	public void SetTimeDuration(float t){ 
	//==================================================
		timeDelay = t;		
	}
	
	/**
	 * A utility function to increment the timer by a certain float value; 
	 * 
	 * parameter t: add/(subtract if you send a negative value) a certain time 
	 * from the timer. <b>USE WITH CAUTION</b>
	 */
	//==================================================
	public void Increment(float t){ 
	//==================================================		
		start += t;
		// A start later than now would give negative elapsed time, so the timer restarts instead.
		if(start > Time.timeSinceLevelLoad) { reset(); }
		
		
	}
	
	/**
	 * A utility function to decrement the timer by a certain float value; 
	 * 
	 * parameter t: subtract(or add if you send a negative value) a certain time 
	 * from the timer. <b>USE WITH CAUTION</b>
	 */
	//==================================================
	public void Decrement(float t){ 
	//==================================================		
		
		start -= t;
		// Pushing start below zero restarts the timer; reset() sets start to the current time.
		if(start < 0) { reset(); }
	}
	
	/**
	 * A utility function to Get the elapsed time
	 * @return seconds : an int, the elapsed whole seconds
	 */
	//==================================================
	public int GetElapsedTime(){
	//==================================================		
		if(!isPaused){			
			// While paused, the value from the last unpaused call is returned unchanged.
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;
		} else { return (int)seconds;}		
	}
    //==================================================
    public float GetElapsedSeconds()
    //==================================================	
	{
		if(!isPaused){			
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float)seconds;
		} else { return (float)seconds; }		
	}
	
	/**
	 * A utility function to Toggle the timer,  a getter to check the timer
	 * @return (bool) true if the timer ticks at the specified seconds
	 */
	//==================================================
	public bool Toggle(){
	//==================================================
		if(!isPaused){			
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			        
			
			// Fires once each timeDelay seconds. With timeDelay 30 it returns true at about 30, 60
			// and 90, because startTime moves to the time of each firing.
			if(seconds - startTime >= timeDelay) { 				
				startTime = seconds;
				return true; 
				
			}else {
			
				return false;}
			
		} else { return false;}		
	}


	
	
}
