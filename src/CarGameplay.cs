/*
 * Reacts to the player car's physics contacts. Entering a Height_Limit trigger copies that
 * trigger's height and object into GamePlay's statics, which GamePlay uses to count the load and
 * to respawn the car. Hitting a Collision object spawns one effect and vibrates the device.
 * Hitting an Enemy destroys it and spawns another effect. Each effect is destroyed after a delay
 * by the killNow coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CarGameplay : MonoBehaviour {
	
	public GameObject partical_prefab;
	public GameObject partical_prefab2;
	private bool ispartical;	
	private bool ispartical2;
	private GameObject particalobject;
	private GameObject particalobject2;
	
	private bool carActive;
	// Use this for initialization
	void Start ()
	{  
		ispartical = false ;
		
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTriggerEnter (Collider collider)
	{
		if(collider.gameObject.tag == "Height_Limit")
		{   
			
		     Debug.Log (collider.gameObject.transform.position.y) ;
			 GamePlay.heightLimit = collider.gameObject.transform.position.y ;
			 GamePlay.respawnObject = collider.gameObject ;
		}
	}

	 void OnCollisionEnter (Collision collision)
      {   
		if(collision.gameObject.tag == "Collision")
		{   

			foreach(ContactPoint contact in collision.contacts)
			{
				// The flag lets only the first contact point of a collision spawn an effect; it is
				// cleared after the loop so the next collision can spawn one again.
				if(!ispartical)  
				{	
					particalobject = Instantiate (partical_prefab,contact.point,Quaternion.identity) as GameObject;
                    killSelf(2.0f);	
					ispartical = true ;
				}
			}
			Handheld.Vibrate ();
			ispartical = false ;
				
		 }
		else if(collision.gameObject.tag == "Enemy")
		{
			Destroy(collision.gameObject);
			
			foreach(ContactPoint contact in collision.contacts)
			{
				if(!ispartical2)
				{	
					particalobject = Instantiate (partical_prefab2,contact.point,Quaternion.identity) as GameObject;
                    killSelf(1.0f);	
					ispartical2 = true ;
				}
			}
		 ispartical2 = false ;	
		}
	  }
	 
	 
	 
	 
	 public void killSelf (float timeKill)
	 {
	 	StartCoroutine(killNow(timeKill));
	 }
	 
	 public IEnumerator killNow (float timeKill)
	 {   
		// Kept before the wait, so each delay destroys the clone it was started for.
		GameObject clone = particalobject;
		yield return new WaitForSeconds(timeKill);
		Destroy(clone);
		yield return new WaitForSeconds(0.5f);
		
	 }
}
