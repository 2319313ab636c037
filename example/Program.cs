// The start: plays Unity's part for the game's scripts. It builds each scene's objects in code, loads
// the main menu, then reads one command a line (see README) and runs a frame after each.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// Level reads the three arrays in step by index, so they must keep the same length and order.
	/// For example, index 3, Paused, gets no text child and four buttons: Resume, Retry, Level and
	/// Menu.
	/// </summary>
	static readonly string[] panels = { "LevelComplete", "LevelFailed", "AllComplete", "Paused", "TimeUp", "HUD", "Countdown", "CameraBar" };
	static readonly string[] panelTexts = { "score_txt", "score_txt", "score_txt", null, "score_txt", "Target_txt", "countdown", "CAM" };
	static readonly string[] panelButtons = { "Next Retry Level Menu", "Retry Level Menu", "Level Menu", "Resume Retry Level Menu", "Retry Level Menu", "Pause carReset", "", "changeCamera" };
	/// <summary>
	/// Holds the Checkpoint1 whose first entry Run has already faked. A newly loaded level builds a
	/// new Checkpoint1 that differs by reference, so each level gets exactly one such entry.
	/// </summary>
	static GameObject spawnEntered;

	/// <summary>
	/// Prints the starting scene's report, then runs each input line until input ends. An exception
	/// from a command, such as a name Find cannot see or a number that does not parse, is printed
	/// after the line, and the loop goes on.
	/// </summary>
	static void Main()
	{
		Start();
		Console.Write(Report());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Console.Write(Do(line.Trim()));
			}
			catch (Exception e)
			{
				Console.WriteLine(line + ": " + e.Message);
			}
		}
	}

	/// <summary>
	/// Registers the scenes in build order: MainMenu at index 0, VehicleSelect 1, LevelSelection 2,
	/// and Level1 to Level20 at 3 to 22. Register drops a scene of the same name before adding it,
	/// so calling Start again, as each test does, keeps this order.
	/// </summary>
	public static void Start()
	{
		// Resets the scale in case an earlier run left the game paused at 0.
		Time.timeScale = 1;
		Host.Register("MainMenu", Menu);
		Host.Register("VehicleSelect", Vehicles);
		Host.Register("LevelSelection", Levels);
		for (int i = 1; i <= 20; i++) Host.Register("Level" + i, Level);
		// LoadLevel only marks the scene pending; the frame run next builds it and starts its
		// scripts.
		Application.LoadLevel("MainMenu");
		Run(1);
	}

	/// <summary>
	/// Splits on single spaces, so extra spaces between words leave empty words. Every command
	/// except wait runs one frame afterwards, so its effects, such as a scene load, appear in the
	/// returned report.
	/// </summary>
	public static string Do(string command)
	{
		string[] word = command.Split(' ');
		// Find sees only active objects, so a missing or hidden name gives null, and the commands
		// that use the target then throw.
		GameObject target = word.Length > 1 ? GameObject.Find(word[1]) : null;
		string shown = "";
		switch (word[0])
		{
			case "wait":
				// Seconds become 60 fps frames: wait 1.5 runs 90 frames and wait 0.1 runs 6. The
				// report follows directly, with no extra frame.
				Run((int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) * 60));
				return Report();
			case "slide":
				target.GetComponent<Slider>().normalizedValue = float.Parse(word[2], CultureInfo.InvariantCulture);
				// Any slider name other than Music sends OnApplySFX.
				Host.Send(GameObject.Find("MainMenu"), word[1] == "Music" ? "OnApply" : "OnApplySFX");
				break;
			case "enter":
				Touch(target, "OnTriggerEnter");
				break;
			case "exit":
				Touch(target, "OnTriggerExit");
				break;
			case "hit":
				// Builds one contact at the target's position. Only the truck object, parent of
				// the Player collider, hears of the hit; the target gets no message.
				Collision collision = new Collision { gameObject = target, contacts = new[] { new ContactPoint { point = target.transform.position } } };
				Host.Send(GameObject.FindWithTag("Player").transform.parent.gameObject, "OnCollisionEnter", collision);
				break;
			case "drop":
				Drop(int.Parse(word[1]));
				break;
			case "show":
				shown = Show(target);
				break;
			default:
				// Any other word is taken as the name of a button to press.
				Press(word[0]);
				break;
		}
		Run(1);
		return shown + Report();
	}

	static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			// Each frame is 1/60 s before Host applies Time.timeScale, so paused frames add no
			// game time.
			Host.Frame(1 / 60f);
			// A level's truck starts inside the first checkpoint: physics reports it on the first frame.
			GameObject spawn = GameObject.Find("Checkpoint1");
			if (spawn != null && spawn != spawnEntered)
			{
				spawnEntered = spawn;
				Touch(spawn, "OnTriggerEnter");
			}
		}
	}

	// The truck's Player collider and a trigger meet: both sides' scripts hear of it.
	static void Touch(GameObject trigger, string message)
	{
		// FindWithTag returns the first active Player-tagged object, which in a level is the
		// Collider child of the chosen truck. Where there is no Player, as in the menus, the next
		// line throws.
		GameObject player = GameObject.FindWithTag("Player");
		// The truck object receives the trigger's collider and the trigger receives the player's.
		// Each call reaches only a method of that name that takes one argument.
		Host.Send(player.transform.parent.gameObject, message, trigger.GetComponent<Collider>());
		Host.Send(trigger, message, player.GetComponent<Collider>());
	}

	static void Press(string name)
	{
		GameObject button = GameObject.Find(name);
		// An unknown name, or an object without a Button, prints a notice. A locked button is
		// ignored without one.
		if (button == null || button.GetComponent<Button>() == null)
		{
			Console.WriteLine("No button " + name);
			return;
		}
		if (!button.GetComponent<Button>().interactable) return;
		// The three vehicle-screen buttons map to handlers with other names; every other button's
		// handler shares its name.
		string handler = name == "Left_Bttn" ? "left_bttn" : name == "Right_Bttn" ? "right_bttn" : name == "Drive_Bttn" ? "Race_bttn" : name;
		// Every object gets the message, as a zero-argument call wherever a script has that
		// method. The copy keeps the loop valid when a handler adds or destroys objects.
		foreach (GameObject gameObject in Host.objects.ToArray()) Host.Send(gameObject, handler);
	}

	static void Drop(int count)
	{
		// Moves up to count children of the load container that sit above the height limit to one
		// unit below it, in child order. With five boxes above, drop 4 moves the first four and
		// leaves the fifth; fewer move if fewer are above.
		Transform load = GamePlay.objContainer.transform;
		for (int i = 0; i < load.childCount && count > 0; i++)
		{
			Transform item = load.GetChild(i);
			if (item.position.y > GamePlay.heightLimit)
			{
				item.position = new Vector3(item.position.x, GamePlay.heightLimit - 1, item.position.z);
				count--;
			}
		}
	}

	/// <summary>
	/// Builds one line with the world position and Euler angles, plus the camera state and texture
	/// name where the object has them.
	/// </summary>
	static string Show(GameObject target)
	{
		string text = target.name + " at " + target.transform.position + ", angles " + target.transform.eulerAngles;
		Camera camera = target.GetComponent<Camera>();
		if (camera != null) text += camera.enabled ? ", camera on" : ", camera off";
		if (target.renderer != null && target.renderer.material.mainTexture != null) text += ", texture " + target.renderer.material.mainTexture.name;
		return text + "\n";
	}

	/// <summary>
	/// Writes a header with the scene name and one line per active object that has a Text. A last
	/// line lists the active buttons in creation order, with locked ones marked.
	/// </summary>
	static string Report()
	{
		StringBuilder report = new StringBuilder("[" + Application.loadedLevelName + "]\n");
		StringBuilder buttons = new StringBuilder("  buttons:");
		foreach (GameObject gameObject in Host.objects)
		{
			if (!gameObject.activeInHierarchy) continue;
			Text label = gameObject.GetComponent<Text>();
			Button button = gameObject.GetComponent<Button>();
			if (label != null) report.Append("  " + gameObject.name + ": " + label.text + "\n");
			if (button != null) buttons.Append(" " + gameObject.name + (button.interactable ? "" : "(locked)"));
		}
		return report.Append(buttons).Append('\n').ToString();
	}

	/// <summary>
	/// The offset is added to the parent's world position and stored as a world position. For
	/// example, box1 under load2 at (10, 0, -20) with offset (0, 1, 0) ends at (10, 1, -20).
	/// </summary>
	static GameObject Make(string name, Vector3 position, GameObject parent = null)
	{
		GameObject made = new GameObject(name);
		if (parent != null) made.transform.parent = parent.transform;
		made.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + position;
		return made;
	}

	/// <summary>
	/// The new object sits at the origin or on its parent. The component's Awake has already run
	/// when this returns.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Make(name, Vector3.zero, parent).AddComponent<T>();
	}

	static GameObject Trigger(string name, Vector3 position, string tag = "Untagged")
	{
		GameObject trigger = Make(name, position);
		trigger.tag = tag;
		// A bare Collider is all that Touch and hit need; it has no shape or size.
		trigger.AddComponent<Collider>();
		return trigger;
	}

	static void Menu()
	{
		MainMenuBttn_Click menu = Add<MainMenuBttn_Click>("MainMenu");
		// The menu script is handed the Music and SFX slider objects through temp and temp1.
		menu.temp = Add<Slider>("Music").gameObject;
		menu.temp1 = Add<Slider>("SFX").gameObject;
		Add<Button>("play");
		Add<Button>("Moregames");
	}

	static void Vehicles()
	{
		CarSelection selection = Add<CarSelection>("CarSelection");
		selection.smooth = 5;
		selection._Camera = Make("Main Camera", new Vector3(0, 2, 492));
		foreach (string name in new[] { "Left_Bttn", "Right_Bttn", "Drive_Bttn", "Back_bttn" }) Add<Button>(name);
		Add<Text>("message");
	}

	static void Levels()
	{
		LevelSelection selection = Add<LevelSelection>("LevelSelection");
		selection.Levels = new GameObject[20];
		// Levels[0] holds the Level1 button and Levels[19] the Level20 button.
		for (int i = 0; i < 20; i++) selection.Levels[i] = Add<Button>("Level" + (i + 1)).gameObject;
		Add<Button>("LevelSelection_Back");
	}

	/// <summary>
	/// All twenty level scenes use this builder, so they share one layout.
	/// </summary>
	static void Level()
	{
		// This spawn point is also the GamePlay position and Checkpoint1's position.
		Vector3 spawn = new Vector3(0, 10, 0);
		GamePlay play = Add<GamePlay>("GamePlay");
		play.transform.position = spawn;
		play.UI = new GameObject[panels.Length];
		for (int i = 0; i < panels.Length; i++)
		{
			play.UI[i] = Make(panels[i], Vector3.zero);
			if (panelTexts[i] != null) Add<Text>(panelTexts[i], play.UI[i]);
			// RemoveEmptyEntries turns Countdown's empty entry into no buttons, instead of one
			// button with an empty name.
			foreach (string name in panelButtons[i].Split(' ', StringSplitOptions.RemoveEmptyEntries)) Add<Button>(name, play.UI[i]);
		}
		// Index 0 is the automatic camera and index 1 the manual one. Both start at (0, 12, -5)
		// with zero angles.
		play.cam_ = new[] { Make("CameraAutomatic", new Vector3(0, 12, -5)), Make("CameraManual", new Vector3(0, 12, -5)) };
		foreach (GameObject camera in play.cam_)
		{
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioListener>();
		}
		play.cam_[0].AddComponent<PlayerCameraATM>();
		play.cam_[1].AddComponent<PlayerCamera>();
		// Both prefabs are set inactive so that Find and FindWithTag skip them. Instantiate copies
		// only the name and tag, so each clone is a new active object with (Clone) added to its
		// name.
		GameObject explosion = Make("explosion_asteroid", Vector3.zero), fireworks = Make("Fireworks", Vector3.zero);
		explosion.SetActive(false);
		fireworks.SetActive(false);
		play.Players = new GameObject[3];
		play.D_obj = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			Vector3 showroom = new Vector3(10 * i, 0, -20);
			play.Players[i] = Make("car" + (i + 1), showroom);
			play.Players[i].AddComponent<Rigidbody>();
			CarGameplay car = play.Players[i].AddComponent<CarGameplay>();
			car.partical_prefab = explosion;
			car.partical_prefab2 = fireworks;
			// The Player tag sits on this child, which is why Touch and hit use transform.parent
			// to reach the truck object that holds the scripts.
			Add<Collider>("Collider", play.Players[i]).gameObject.tag = "Player";
			play.D_obj[i] = Make("load" + (i + 1), showroom);
			// Each load is a separate object at the truck's showroom spot, not a child of the
			// truck. It holds five boxes one unit up.
			for (int j = 1; j <= 5; j++) Make("box" + j, new Vector3(0, 1, 0), play.D_obj[i]);
		}
		GameObject forest = Make("forest", Vector3.zero);
		forest.AddComponent<MeshFilter>().mesh = new Mesh();
		forest.AddComponent<Renderer>();
		Add<timer>("timer");
		// Laid out along +z from the spawn: checkpoints at 0 and 100, the obstacle at 50, the
		// zombie at 70, and parking at 150, with its edges 3 units ahead and behind and 2 to each
		// side.
		Trigger("Checkpoint1", spawn, "Height_Limit");
		Trigger("Checkpoint2", spawn + new Vector3(0, 0, 100), "Height_Limit");
		Trigger("Obstacle", spawn + new Vector3(0, 0, 50), "Collision");
		Trigger("Zombie", spawn + new Vector3(0, 0, 70), "Enemy");
		Trigger("Parking", spawn + new Vector3(0, 0, 150)).AddComponent<ParkingTrigger>();
		Trigger("Parking_Top", spawn + new Vector3(0, 0, 153)).AddComponent<Parking_Top>();
		Trigger("Parking_Buttom", spawn + new Vector3(0, 0, 147)).AddComponent<Parking_Buttom>();
		Trigger("Parking_Left", spawn + new Vector3(-2, 0, 150)).AddComponent<Parking_Left>();
		Trigger("Parking_Right", spawn + new Vector3(2, 0, 150)).AddComponent<Parking_Right>();
		// The barrier starts tilted to 359 degrees about x.
		Make("Barrier", spawn + new Vector3(0, 0, 120)).AddComponent<BarielRotation>().transform.eulerAngles = new Vector3(359, 0, 0);
		GameObject sign = Make("Sign", spawn + new Vector3(5, 0, 20));
		sign.AddComponent<Renderer>();
		sign.AddComponent<ChangeTexture>().spriteName = new[] { "sign_on", "sign_off" };
	}
}
