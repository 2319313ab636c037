using UnityEngine;

public class timer : MonoBehaviour {

	public static int currentLevel;
	public static float timeLeft;

	// Counts down only while the level runs, so Pause (time scale 0) holds it.
	void Update ()
	{
		if(!GamePlay.GameStart){return;}
		timeLeft -= Time.deltaTime;
		if(timeLeft <= 0)
		{
			// Timeup clears GameStart, so it is called once.
			timeLeft = 0;
			((GamePlay)FindObjectOfType(typeof(GamePlay))).Timeup();
		}
	}
}
