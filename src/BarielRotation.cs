/*
 * Waits 40 frames, then turns the object about its local X axis at -10 degrees per second while
 * Euler X stays at or above 325.
 */
using UnityEngine;
using UnityEngine.UI;


public class BarielRotation : MonoBehaviour {

    int waitNumber = 40;

    void Start () {
    }

    void Update () {

        if (waitNumber != 0)
        {
            // Counts frames, not seconds, so the delay depends on frame rate.
            waitNumber--;
        }

        if (this.gameObject.transform.rotation.eulerAngles.x >= 325f && waitNumber == 0) //クレーンの開閉停止位置になるまで
        {
            this.gameObject.transform.Rotate(Vector3.left * 10f * Time.deltaTime);
        }
      
    }
}
