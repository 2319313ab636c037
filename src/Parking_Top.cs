/*
 * Keeps ParkingTrigger.Isouter_topCollider true while a Player-tagged collider is inside this
 * trigger, and false after it leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Parking_Top : MonoBehaviour {

    public void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            ParkingTrigger.Isouter_topCollider = true;
        }
    }
    public void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            // Any Player exit clears the flag, even with another Player still inside.
            ParkingTrigger.Isouter_topCollider = false;
        }
    }
}
