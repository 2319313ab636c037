using UnityEngine;

public class ChangeTexture : MonoBehaviour {

	public string[] spriteName;
	public float changeInterval = 0.33f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Guards the modulo below against a zero length.
	    if (spriteName.Length == 0) return;
    	// At Time.time 1.0 with interval 0.33 this gives 3, which three names wrap to 0.
    	int index = Mathf.FloorToInt(Time.time / changeInterval);
    	index = index % spriteName.Length;
    	renderer.material.mainTexture = (Resources.Load(spriteName[index], typeof(Texture)) as Texture);
	}
}
