// Stand-in for Unity's UI (UnityEngine.UI): the members the game's scripts read and set; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Button : Behaviour { public bool interactable = true; }
	public class Slider : Behaviour { public float normalizedValue; }
}
