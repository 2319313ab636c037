/*
 * Keeps ParkingTrigger.Isouter_ButtomCollider true while a Player-tagged collider is inside this
 * trigger, and false after it leaves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Parking_Buttom : MonoBehaviour {

    public void OnTriggerEnter(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            ParkingTrigger.Isouter_ButtomCollider = true;
        }
    }
    public void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.tag == "Player")
        {
            // Any Player exit clears the flag, even with another Player still inside.
            ParkingTrigger.Isouter_ButtomCollider = false;
        }
    }
}
