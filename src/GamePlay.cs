/*
 * Runs one level of the load-carrying game. Start reads the chosen car from PlayerPrefs, keeps
 * only that car and its load object, and sets the camera distances and level timer from per-car
 * tables. It then starts a countdown coroutine that releases the car and checks the load target.
 * Each frame, Update counts how many load pieces still sit above heightLimit, a static that
 * CarGameplay updates. The end-of-level methods clear the static GameStart flag, which
 * LeveComplete and carReset check; they also write score and progress to PlayerPrefs and switch UI
 * panels, with interstitial ads requested and shown around these transitions.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;

public class GamePlay : MonoBehaviour
{
	public  static bool GameStart ;
	/// <summary>
	/// heightLimit and respawnObject are written by CarGameplay when the car enters a Height_Limit
	/// trigger, and both keep their last value until the next one.
	/// </summary>
	public static float heightLimit;
	public static float totalContainer;
	public static GameObject respawnObject;
	public static GameObject objContainer;
	public static float totalObject;
	public  GameObject[] cam_;
	
	private bool camA=true;
	/// <summary>
	/// Rows are indexed by CarNumber-1 and hold camera distance then height; loadGameAssets copies
	/// the pair into both camera scripts.
	/// </summary>
	float[,] cameraP = {{4.5f,1.3f},{5,1.5f},{9.3f,3f}};
	
	private Material skyBoxMaterial;

	private Text TargetText;
	public GameObject[] UI;
	public GameObject[] Players;
	public GameObject[] D_obj;

	private GameObject player ;
	private string player_name;
	private int CarNumber;

	private int currentlevel;
	private string levelname;

	private BannerView bannerView;
	private InterstitialAd interstitial;
	
	private string admobid;
	
	private int leveltime;
	
	/// <summary>
	/// Indexed by level number minus one: zero respawns the car facing the respawn point's
	/// direction, and any other value turns it 180 degrees in carReset.
	/// </summary>
	int[]  levelRespawnTurn = {0,0,1,0,0,0,1,0,1,0,11,12,13,14,15,16,17,18,19,20};
	/// <summary>
	/// Seconds allowed, indexed [car-1, level-1]; for example car 2 on Level5 gets levelTimer[1,4]
	/// = 120.
	/// </summary>
	int  [,]  levelTimer = { {90,90,90,100,100,110,140,175,210,200,190,170,225,230,220,320,340,270,460,650},{90,90,90,100,120,125,145,180,250,280,190,170,225,200,180,340,340,270,460,670},{100,100,100,130,120,150,230,250,380,370,320,260,320,320,370,460,550,550,550,900}};
		
	/// <summary>
	/// Percent of the load pieces that must still be carried, indexed the same way as levelTimer.
	/// </summary>
	int [,] levelObjTarget =  {{40,55,60,65,70,75,80,85,90,90,90,90,90,90,90,90,90,90,90,90},{40,55,60,65,70,75,80,85,90,90,90,90,90,90,90,90,90,90,90,90},{40,55,60,65,70,75,80,85,90,90,90,90,90,90,90,90,90,90,90,90}};
	
	void Start ()
	{   RequestInterstitial();
		
		GameStart = false;
		
		MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat ("VolumeLevel") ;
		MasterAudio.MasterVolumeLevel = PlayerPrefs.GetFloat ("SFXVolumeLevel");
		
		
		
		// camA starts true, so this first call enables cam_[0] and its listener.
		changeCamera();
		// loadCar must run first: it sets CarNumber, which loadGameAssets and Initialize index
		// with.
		loadCar();
		loadGameAssets();
		StartCoroutine(Initialize());
		
		skyBoxMaterial = (Resources.Load("sky5X5", typeof(Material)) as Material);
		RenderSettings.skybox = skyBoxMaterial;
		RenderSettings.ambientLight = new Color32(35 , 38 ,73,255);
	}
	
	void Update ()
	{
		// The load the truck still carries: objContainer's objects above the last Height_Limit.
		totalContainer = 0;
		for(int i=0; i<objContainer.transform.childCount; i++)
		{
			if(objContainer.transform.GetChild(i).position.y > heightLimit)
			{
				totalContainer++;
			}
		}
	}

	/// <summary>
	/// Shows only panel 6 and counts down 3, 2, 1, GO! one second apart. Only then is the car made
	/// non-kinematic and GameStart set, so carReset and LeveComplete do nothing during the
	/// countdown.
	/// </summary>
	IEnumerator Initialize ()
	{

		SetActiveItem(new int[]{6});

		UI[6].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = "3";
		yield return new WaitForSeconds (1);
		UI[6].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = "2";
		yield return new WaitForSeconds (1);
		UI[6].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = "1";
		yield return new WaitForSeconds (1);
		UI[6].gameObject.transform.GetChild(0).gameObject.GetComponent<Text>().text = "GO!";
		yield return new WaitForSeconds (1);				
		Players [CarNumber - 1].rigidbody.isKinematic = false;
		GameStart = true ;
		
		ShowInterstitial ();

		SetActiveItem(new int[]{5,7});

		// Target_txt is looked up only after panels 5 and 7 are shown, because GameObject.Find
		// does not find inactive objects.
		TargetText =  GameObject.Find("Target_txt").GetComponent<Text>();

		// Runs once, right after the start: if the load counted in Update is already below the
		// target, the level fails at once.
		CheckTarget();

		RequestInterstitial();
	}
	
	//Set wich is your car to this game.
	public void loadCar ()
	{   
		player_name = PlayerPrefs.GetString ("Carname");
		Debug.Log (player_name);
		// "car2" splits on 'r' into "ca" and "2", giving CarNumber 2. A name with no 'r' makes the
		// index throw, and non-digits after it make Parse throw.
		string[] tokens = player_name.Split ('r');

		CarNumber = int.Parse(tokens[1]);
		
		DeleteUnusedItem (Players);
		
		// The chosen car takes this object's position and rotation and stays kinematic until the
		// countdown ends. It also becomes this object's parent, which carReset relies on.
		Players [CarNumber - 1].transform.rotation = transform.rotation;
		Players [CarNumber - 1].transform.position = transform.position;
		Players [CarNumber - 1].rigidbody.isKinematic = true;
		this.transform.parent = Players[CarNumber-1].transform;
		
		// levelname is the next level this car has not completed; for example Car2Level 4 gives
		// "Level5". LeveComplete only raises progress when the loaded scene equals it.
		if (player_name == "car1")
		{
			levelname = "Level"+(PlayerPrefs.GetInt ("Car1Level")+1) ;
			Debug.Log (levelname);

		}
		else if (player_name == "car2")
		{
			levelname = "Level"+(PlayerPrefs.GetInt ("Car2Level")+1) ;
			Debug.Log (levelname);
		}
		else if (player_name == "car3")
		{
			levelname = "Level"+(PlayerPrefs.GetInt ("Car3Level")+1) ;
			Debug.Log (levelname);
		}else{
			levelname = "Level"+(PlayerPrefs.GetInt ("LevelCompleted")+1) ;
		}
	}
	
	public void loadGameAssets ()
	{   
		PlayerCameraATM._distance = cameraP[CarNumber-1,0];
		PlayerCameraATM._height = cameraP[CarNumber-1,1];
		PlayerCamera._distance = cameraP[CarNumber-1,0];
		PlayerCamera._height =  cameraP[CarNumber-1,1];
		
		string nameLevel = Application.loadedLevelName  ;
		// "Level12" splits on lowercase 'l' into "Leve" and "12", so currentlevel is 12 and the
		// table columns use currentlevel-1.
		string[] tokens = nameLevel.Split ('l');
		
		currentlevel = int.Parse(tokens[1]);

		timer.currentLevel=currentlevel;
		timer.timeLeft = levelTimer[CarNumber-1,currentlevel-1];
		leveltime = levelTimer[CarNumber-1,currentlevel-1];
		
		DeleteUnusedItem (D_obj);

		D_obj [CarNumber - 1].transform.position = Players[CarNumber-1].transform.position;
		D_obj [CarNumber - 1].transform.rotation = Players[CarNumber-1].transform.rotation;
		//total conunt all define Object
		totalObject = D_obj[CarNumber-1].transform.childCount;
		objContainer = D_obj[CarNumber-1];
		
		// The forest mesh is hidden and given a MeshCollider built from its own mesh, so it still
		// collides while not drawn.
		Mesh m = (GameObject.Find("forest").GetComponent ( typeof(MeshFilter) ) as MeshFilter).mesh;
		GameObject g = GameObject.Find("forest");
		g.renderer.enabled = false ;
		g.AddComponent<MeshCollider>();
		g.GetComponent<MeshCollider> ().sharedMesh = m;
		
	}
	
	public void temp ()
	{   Debug.Log(D_obj[CarNumber-1].transform.childCount);
		

	}
	
	public void CheckTarget ()
	{   
	    
		// This is totalObject / 100 times the percentage: 50 pieces at 90 percent gives 45, and
		// the int cast drops any fraction.
		float objtarget = (totalObject/100) * levelObjTarget[CarNumber-1,currentlevel-1];
		
		TargetText.text = "Target " + (int)objtarget + " / "+totalContainer ;
		
		if((int)objtarget > totalContainer)
		{
			levelFailed();
		}
	}
	
	/// <summary>
	/// Hides every UI panel, then shows those whose index is listed. Indices outside UI are
	/// ignored, so an empty array hides them all.
	/// </summary>
	public void SetActiveItem(int[] obj)
	{
		for(int i=0; i < UI.Length; i++)
		{
		    UI[i].SetActive(false);
			
			for(int j=0; j<obj.Length; j++)
			{
		      if(obj[j] == i)
			  {
				Debug.Log(obj[j]);
			    UI[i].SetActive(true);
			  }
			}
		}
	}
	// สำหรับเลือกซ่อน หรือ แสดง Item ใน UI
	
	public void DeleteUnusedItem(GameObject[] obj)
	{

		// Keeps the element at 1-based position CarNumber and destroys the rest, so later code
		// reads the survivor at CarNumber-1. The array keeps its length and still holds the
		// destroyed entries.
		int count=0;
		
		//loop through your game objects here
		foreach(GameObject item in obj)
		{   
		    count++;
			if(count == CarNumber)
			{
			  item.SetActive(true);
			}
			else
			{
			  Destroy(item);
			}
		}
	}

      //Reset car position;
	public void carReset()
	{   
	    // Ignored before the countdown ends and after an end state clears GameStart. The car,
	    // which is this object's parent, is stopped and placed 2 units above the respawn point,
	    // facing its yaw plus 0 or 180 degrees.
	    if(!GameStart){return;}
		float turn = 0;
		if(levelRespawnTurn[currentlevel-1]==0)
		{
			   turn = 0;
		}
		else
		{
		      turn = 180;
		}
		//Rotation
		gameObject.transform.parent.rigidbody.velocity =  Vector3.zero;
		gameObject.transform.parent.rigidbody.angularVelocity = Vector3.zero;
		gameObject.transform.parent.transform.eulerAngles = new Vector3 (0,respawnObject.transform.eulerAngles.y+turn,0);
		gameObject.transform.parent.transform.position = new Vector3 (respawnObject.transform.position.x, respawnObject.transform.position.y+2, respawnObject.transform.position.z);
	}
	
	//UI
	public void  Pause ()
	{   ShowInterstitial();
		Debug.Log ("Pause");
		// A timeScale of 0 freezes physics and WaitForSeconds coroutines until Resume, Retry,
		// Level or Menu sets it back to 1.
		Time.timeScale = 0;
		SetActiveItem(new int[]{ 3 });
	}

	public void Resume ()
	{
		Debug.Log ("Resume");
		Time.timeScale = 1;
		SetActiveItem(new int[]{5,7});
		RequestInterstitial();
	}

	public void Next ()
	{
		Debug.Log ("Next");
		// Loads the next scene in build order, not by level name.
		int _level = Application.loadedLevel ;
		Application.LoadLevel(_level+1);
	}

	public void Retry ()
	{
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevelName);
		Debug.Log ("Retry");
	}

    public void Level ()
	{   
		Debug.Log ("Level");
		Time.timeScale = 1;
		Application.LoadLevel("LevelSelection");
	}		


	public void Menu ()
	{   
		Debug.Log ("Menu");
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}
	
	/// <summary>
	/// The GameStart guard lets this run once per level, and ParkingTrigger calls it three seconds
	/// after parking. If the target is met, it freezes the car and raises the car's progress pref
	/// only when this is its furthest level. It then shows panel 2 on Level20 or panel 0 otherwise,
	/// and adds the time bonus to TotalScore.
	/// </summary>
	public void LeveComplete ()
	{   
	 if(!GameStart){return;}
	    GameStart = false ;
	 
		float objtarget = (totalObject/100) * levelObjTarget[CarNumber-1,currentlevel-1];
		
		if((int)objtarget > totalContainer)
		{
			levelFailed();
			Debug.Log ("levelFailed ");
		}
		else
		{
			Players[CarNumber-1].rigidbody.isKinematic = true ;

			if(levelname == Application.loadedLevelName)
			{
			  if(player_name == "car1")
				{
					int temp = (PlayerPrefs.GetInt ("Car1Level")) ;
					PlayerPrefs.SetInt("Car1Level",temp+1) ;
					Debug.Log (player_name);
					Debug.Log (PlayerPrefs.GetInt ("Car1Level")) ;
					
				}
				else if(player_name == "car2")
				{   int temp = PlayerPrefs.GetInt ("Car2Level") ;
					PlayerPrefs.SetInt("Car2Level",temp+1) ;
					Debug.Log (PlayerPrefs.GetInt ("Car2Level")) ;
				}
				else if(player_name == "car3")
				{   int temp = PlayerPrefs.GetInt ("Car3Level") ;
					PlayerPrefs.SetInt("Car3Level",temp+1) ;
					Debug.Log (PlayerPrefs.GetInt ("Car3Level")) ;
				}
				else{
					int temp = PlayerPrefs.GetInt ("LevelCompleted");
					PlayerPrefs.SetInt("LevelCompleted",temp+1) ;
				}
			
			}
			if(Application.loadedLevelName == "Level20")
			{
				SetActiveItem(new int[]{ 2 });
			}else{
				SetActiveItem(new int[]{ 0 });
			}
			
			ShowInterstitial();
			
			// The cast binds before the multiply: 37.8 seconds left gives 37*50 = 1850.
			int totalscore =  PlayerPrefs.GetInt("TotalScore") + (int)timer.timeLeft*50  ;

			PlayerPrefs.SetInt("TotalScore",totalscore) ;
			
			
			Text scoreText =  GameObject.Find("score_txt").GetComponent<Text>();
			scoreText.text = "Score : "+(int)timer.timeLeft*50;
		}
	}
	
	/// <summary>
	/// Clears GameStart without a guard and shows panel 4 with a zero score; nothing is added to
	/// TotalScore.
	/// </summary>
	public void Timeup ()
	{   ShowInterstitial();
	    GameStart = false ;
		SetActiveItem(new int[]{ 4 });
		Debug.Log ("Timeup");
		
		Text scoreText =  GameObject.Find("score_txt").GetComponent<Text>();
		scoreText.text = "Score : 00";
	}
	
	public void levelFailed ()
	{   ShowInterstitial();
		GameStart = false ;
		SetActiveItem(new int[]{ 1 });
		Debug.Log ("levelFailed");
		// Drag 2 slows the car after failure while it stays under physics.
		Players[CarNumber-1].rigidbody.drag =   2 ;
		
		
		Text scoreText =  GameObject.Find("score_txt").GetComponent<Text>();
		// Integer divide, then multiply: 90 / 40 = 2, times 30 gives 60. With under one second
		// left the divisor counts as 1.
		scoreText.text = "Score : "+leveltime/Mathf.Max(1,(int)timer.timeLeft)*30;
		
		int totalscore =  PlayerPrefs.GetInt("TotalScore") + leveltime/Mathf.Max(1,(int)timer.timeLeft)*30 ;
		
		PlayerPrefs.SetInt("TotalScore",totalscore) ;
		
	}
	
	/// <summary>
	/// Each call swaps which of cam_[0] and cam_[1] renders and listens, flips camA, and writes the
	/// new mode to the CAM text.
	/// </summary>
	public void changeCamera ()
	{
	    //Normal
		if(camA==true)
		{
		    cam_[0].GetComponent<Camera>().enabled = true;
		    cam_[1].GetComponent<Camera>().enabled = false;
			
			cam_[0].GetComponent<AudioListener>().enabled = true;
		    cam_[1].GetComponent<AudioListener>().enabled = false;
			camA=!camA ;
			
			Text camText =  GameObject.Find("CAM").GetComponent<Text>();
		    camText.text = "Camera Automatic";
		 }
		 else{
		      cam_[0].GetComponent<Camera>().enabled = false;
		      cam_[1].GetComponent<Camera>().enabled = true;
			  
			  cam_[0].GetComponent<AudioListener>().enabled = false;
		      cam_[1].GetComponent<AudioListener>().enabled = true;
			  camA=!camA ;
			  
			   Text camText =  GameObject.Find("CAM").GetComponent<Text>();
		    camText.text = "Camera Manual";
		 }
		
		
		
		Debug.Log ("chengeCamera");
	}

	
	/// <summary>
	/// Builds a banner at the top of the screen, registers the logging handlers below, then loads
	/// it.
	/// </summary>
	private void RequestBanner()
	{
		string adUnitId ="YOUR_BANNER_AD_UNIT_ID"  ;
			// Create a 320x50 banner at the top of the screen.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
			// Register for ad events.
		bannerView.AdLoaded += HandleAdLoaded;
		bannerView.AdFailedToLoad += HandleAdFailedToLoad;
		  bannerView.AdOpened += HandleAdOpened;
          bannerView.AdClosing += HandleAdClosing;
          bannerView.AdClosed += HandleAdClosed;
         bannerView.AdLeftApplication += HandleAdLeftApplication;
		// Load a banner ad.
		bannerView.LoadAd(createAdRequest());
	}
	
	
	private void RequestInterstitial()
	{
		// The Admob pref picks one of two interstitial units. ShowInterstitial flips the pref each
		// time an ad shows, so a later request uses the other unit.
		admobid = PlayerPrefs.GetString ("Admob") ;
		
		string adUnitId;
		if(admobid=="IC"){
			 adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID_1" ;
		}
		else
		{
		 	 adUnitId ="YOUR_INTERSTITIAL_AD_UNIT_ID_2";
		}
		// Release the earlier ad, then initialize an InterstitialAd.
		if(interstitial != null)
		{
			interstitial.Destroy();
		}
		interstitial = new InterstitialAd(adUnitId);
		// Register for ad events.
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdOpened += HandleInterstitialOpened;
		interstitial.AdClosing += HandleInterstitialClosing;
         interstitial.AdClosed += HandleInterstitialClosed;
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		// Load an interstitial ad.
		
		interstitial.LoadAd(createAdRequest());
	}
    // Returns an ad request with custom ad targeting.
	private AdRequest createAdRequest()
	{
		// Every request carries the same test devices, keyword, targeting values and extra.
		return new AdRequest.Builder()
		        //test device
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
			.AddKeyword("game")
			.SetGender(Gender.Male)
			.SetBirthday(new DateTime(1985,1,1))
			.TagForChildDirectedTreatment(false)
			.AddExtra("color_bg", "9B30FF")
			.Build();
	}
	
	
	/// <summary>
	/// Shows the ad only once it has finished loading; otherwise it just logs, and the caller
	/// carries on either way.
	/// </summary>
	private void ShowInterstitial()
	{   
		if (interstitial.IsLoaded())
		{
		   if(admobid=="IC")
		   {
			     PlayerPrefs.SetString ("Admob","Testing") ;
		   }
		   else{
			      PlayerPrefs.SetString ("Admob","IC") ;
		   }
			
			interstitial.Show();
		}
		else
		{
			print("Interstitial is not ready yet.");
		}
	}
	#region Banner callback handlers
	
	/// <summary>
	/// The banner and interstitial handlers only log their event.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print("HandleAdLoaded event received.");
	}
	
	public void  HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleFailedToReceiveAd event received with message: "  + args.Message);
	}
	public void HandleAdOpened(object sender, EventArgs args)
	{
		print("HandleAdOpened event received");
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		print("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, EventArgs args)
	{
		print("HandleAdClosed event received");
	}
	
	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print("HandleAdLeftApplication event received");
	}
	#endregion

	#region Interstitial callback handlers
	
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("HandleInterstitialFailedToLoad event received with message: "+ args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print("HandleInterstitialOpened event received");
	}
	
	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print("HandleInterstitialLeftApplication event received");
	}
	
	#endregion
}
