/*
 * Ends a level by parking. When a Player-tagged collider enters this trigger, the car's rigidbody
 * gets drag 2 and parked is set. After showing only panel 5 for three seconds,
 * GamePlay.LeveComplete decides pass or fail. Start resets the static flags in each scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ParkingTrigger : MonoBehaviour

{   
	public static bool Isouter_topCollider,Isouter_ButtomCollider,Isouter_LeftCollider,Isouter_RightCollider ;
	public bool IsinnerCollider ;
	public static GameObject PlayerCar ;
	private GamePlay gamePlay ;
	public static bool parked ;
	
    // Use this for initialization
    void Start () 
	{   

		IsinnerCollider = false ;
		Isouter_topCollider = false ;
		Isouter_ButtomCollider = false;
		Isouter_LeftCollider = false ;
		Isouter_RightCollider = false ;
		gamePlay = (GamePlay)FindObjectOfType(typeof(GamePlay));
		parked = false ;
	}
 
public void  OnTriggerEnter (Collider collider)
{   
	if(collider.gameObject.tag == "Player")
	{   
		// The rigidbody is on the collider's grandparent when one exists, otherwise on its parent.
		if(                       collider.gameObject.transform.parent.gameObject.transform.parent  !=null)
		{  Debug.Log ("true1");
			                       collider.gameObject.transform.parent.gameObject.transform.parent.gameObject.rigidbody.drag = 2f;
		
		}else{
			Debug.Log ("true2");
		      collider.gameObject.transform.parent.gameObject.rigidbody.drag = 2f;
			}
		    
	        parked = true ;
		    StartCoroutine(levelComplete());
	}
}

IEnumerator levelComplete (){
	
	 gamePlay.SetActiveItem(new int[]{ 5 });
	 yield return new WaitForSeconds (3);	
	 gamePlay.LeveComplete();
	
}
}
