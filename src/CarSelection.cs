/*
 * Runs a vehicle selection screen. Start caches the camera's x and y, the arrow, Drive and message
 * UI and the saved volume levels, then sets the static carNumber to 1. The left and right handlers
 * only step carNumber, and Update calls changeStat every frame to turn it into a camera target
 * along z, button states, an unlock message and the stored car name. The camera eases toward its
 * target instead of jumping.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour {

	Button carButton1, carButton2, Drive_bttn1;
	void Awake ()
	{

	}

	public GameObject _Camera;
	float posX;
	float posY;
	float posZ;
	Vector3 newPosition;

	// the speed at which the camera moves
	public float smooth ;
	
	public static string player_car;
	
	public static int  carNumber;
	
	Text Message;
	void Start()
	{
	

		posX=_Camera.transform.position.x;
		posY=_Camera.transform.position.y;

		MasterAudio.PlaylistMasterVolume = PlayerPrefs.GetFloat("VolumeLevel");
		MasterAudio.MasterVolumeLevel= PlayerPrefs.GetFloat("SFXVolumeLevel");
		carButton1 = GameObject.Find("Left_Bttn").GetComponent<Button>();
		carButton2 = GameObject.Find("Right_Bttn").GetComponent<Button>();
		Message = GameObject.Find("message").GetComponent<Text>();

		carNumber = PlayerPrefs.GetInt("PlayerCar");

		carNumber = 1;


		Drive_bttn1 = GameObject.Find("Drive_Bttn").GetComponent<Button>();
	}
	void Update()
	{

		changeStat();
	}
	
	
	void changeStat()
	{
		// Each car has a fixed z. The x and y come from Start, which runs before the first Update.
		Vector3 pos1=new Vector3(posX,posY,492);
		Vector3 pos2=new Vector3(posX,posY,500.8F);
		Vector3 pos3=new Vector3(posX,posY,510);



		if(carNumber==1)
		{
			
			newPosition=pos1;
			carButton1.interactable = false;
			carButton2.interactable = true;
			Drive_bttn1.interactable=true;
			PlayerPrefs.SetString ("Carname","car1");
			Message.text=string.Empty;
			
		}		
		else if(carNumber==2)
		{
			newPosition=pos2;
			carButton1.interactable = true;
			carButton2.interactable = true;
			int car2Level=PlayerPrefs.GetInt("Car1Level");
			// Needs at least 10 finished levels with the truck before it; an unset key reads 0, so the
			// car starts locked.
			if(car2Level>9)
			{
				PlayerPrefs.SetString ("Carname","car2");		
				Drive_bttn1.interactable=true;
				Message.text=string.Empty;
			}
			else
			{
				// While the car is locked, Carname keeps its previous value and Drive stays
				// disabled.
				Message.text="To Unlock This vehicle Complete 10 level with Mini Truck";
				Drive_bttn1.interactable=false;
			}
		}
		
		else if(carNumber==3)
		{
			newPosition=pos3;
			carButton1.interactable = true;
			carButton2.interactable = false;
			int car3Level=PlayerPrefs.GetInt("Car2Level");
			if(car3Level>9)
			{
				PlayerPrefs.SetString ("Carname","car3");		
				Drive_bttn1.interactable=true;
				Message.text=string.Empty;
			}
			else
			{
				Message.text="To Unlock This vehicle Complete 10 level with Pickup Truck";
				Drive_bttn1.interactable=false;
			}
		}
		// The factor is applied each frame, so the camera covers a share of the remaining gap.
		// With smooth 2 and a 0.016 s frame, it moves 3.2% closer per frame.
		_Camera.transform.position = Vector3.Lerp(_Camera.transform.position,newPosition, smooth*Time.deltaTime);
	}
	public void left_bttn()
	{
		if(carNumber>1)
		{
			carNumber=carNumber-1;	
			Debug.Log("left_bttn");
		}		
	}
	
	
	public void right_bttn()
	{
		if(carNumber<7)
		{
			carNumber=carNumber+1;	
			Debug.Log("right_bttn");
		}		
	}

	public void Race_bttn()
	{
		Application.LoadLevel ("LevelSelection");
	}

	public void Back_bttn()
	{
		Application.LoadLevel ("MainMenu");
	}

}
