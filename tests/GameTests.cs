using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the start does and plays it with the start's own commands.
public class GameTests
{
	readonly StringWriter log = new StringWriter();

	public GameTests()
	{
		Console.SetOut(log);
		// Clearing the prefs before Start lets the first-run defaults be written again, which the
		// first test checks.
		PlayerPrefs.DeleteAll();
		Game.Start();
	}

	static string Do(string command) { return Game.Do(command); }
	/// <summary>
	/// These helpers throw when the object is missing or inactive, because Find then returns null.
	/// </summary>
	static string Label(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	static bool Open(string name) { return GameObject.Find(name).GetComponent<Button>().interactable; }
	static Transform Place(string name) { return GameObject.Find(name).transform; }
	static GamePlay Play { get { return (GamePlay)UnityEngine.Object.FindObjectOfType(typeof(GamePlay)); } }

	static void Near(Vector3 expected, Vector3 actual)
	{
		// Passes when the absolute differences of the three axes add up to less than 0.01.
		Assert.True(Math.Abs(expected.x - actual.x) + Math.Abs(expected.y - actual.y) + Math.Abs(expected.z - actual.z) < 0.01f, expected + " != " + actual);
	}

	// From the main menu to a level with the car-th truck; the progress keys are set beforehand.
	static void Drive(int car, int level)
	{
		// Each press is one command and one frame. The truck and the level must already be open,
		// or Press ignores the locked button and the scene stays where it was.
		Do("play");
		for (int i = 1; i < car; i++) Do("Right_Bttn");
		Do("Drive_Bttn");
		Do("Level" + level);
	}

	[Fact]
	public void MainMenuSavesFirstRunDefaultsAndTheSlidersVolumes()
	{
		Assert.Equal("True", PlayerPrefs.GetString("_isLoginOnce"));
		Assert.Equal("IC", PlayerPrefs.GetString("Admob"));
		Assert.Equal(1f, GameObject.Find("Music").GetComponent<Slider>().normalizedValue);
		Assert.Equal(1f, GameObject.Find("SFX").GetComponent<Slider>().normalizedValue);
		Do("slide Music 0.25");
		Do("slide SFX 0.5");
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("VolumeLevel"));
		Assert.Equal(0.25f, MasterAudio.PlaylistMasterVolume);
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("SFXVolumeLevel"));
		Assert.Equal(0.5f, MasterAudio.MasterVolumeLevel);
	}

	[Fact]
	public void MoregamesOpensTheStoreAndPlayTheVehicles()
	{
		Do("Moregames");
		Assert.Contains("Sound button", log.ToString());
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer", log.ToString());
		Do("play");
		Assert.Equal("VehicleSelect", Application.loadedLevelName);
	}

	[Fact]
	public void EachTruckUnlocksAfterTenLevelsWithTheOneBefore()
	{
		Do("play");
		Do("Right_Bttn");
		// With Car1Level at 0 the second truck is locked, so Drive_Bttn is locked and pressing it
		// changes nothing: Carname still names car1.
		Assert.Equal("To Unlock This vehicle Complete 10 level with Mini Truck", Label("message"));
		Assert.False(Open("Drive_Bttn"));
		Do("Drive_Bttn");
		Assert.Equal("car1", PlayerPrefs.GetString("Carname"));
		Do("Back_bttn");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		PlayerPrefs.SetInt("Car1Level", 10);
		Do("play");
		Do("Right_Bttn");
		Assert.Equal("car2", PlayerPrefs.GetString("Carname"));
		Do("Right_Bttn");
		Assert.Equal("To Unlock This vehicle Complete 10 level with Pickup Truck", Label("message"));
		PlayerPrefs.SetInt("Car2Level", 10);
		// Car2Level is set while car3 is already shown. The six frames of wait 0.1 are enough for
		// car3 to be stored as chosen without another press.
		Do("wait 0.1");
		Assert.Equal("car3", PlayerPrefs.GetString("Carname"));
		Do("Drive_Bttn");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void LevelsOpenUpToTheTrucksProgress()
	{
		PlayerPrefs.SetInt("Car1Level", 3);
		Do("play");
		Do("Drive_Bttn");
		// Progress 3 opens Level1 to Level4, one past the last level completed. Pressing the
		// locked Level5 leaves the scene unchanged.
		Assert.True(Open("Level4"));
		Assert.False(Open("Level5"));
		Do("Level5");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Do("LevelSelection_Back");
		Assert.Equal("VehicleSelect", Application.loadedLevelName);
		PlayerPrefs.SetInt("Car1Level", 20);
		// Pressing Drive again rebuilds LevelSelection, which then reads the new progress of 20.
		Do("Drive_Bttn");
		Assert.True(Open("Level20"));
		Assert.DoesNotContain("Exception", log.ToString());
		Do("Level4");
		Assert.Equal("Level4", Application.loadedLevelName);
	}

	[Fact]
	public void LevelStartsWithTheChosenTruckAfterTheCountdown()
	{
		PlayerPrefs.SetInt("Car1Level", 10);
		PlayerPrefs.SetInt("Car2Level", 4);
		// Car1Level 10 unlocks the second truck, and Car2Level 4 opens its level 5.
		Drive(2, 5);
		Assert.Null(GameObject.Find("car1"));
		Assert.Null(GameObject.Find("car3"));
		// The chosen truck is placed at Checkpoint1, the spawn at (0, 10, 0), and car1 and car3
		// can no longer be found.
		Assert.Equal(Place("Checkpoint1").position, Place("car2").position);
		Assert.Equal(120f, timer.timeLeft);
		Assert.Equal("3", Label("countdown"));
		// The countdown shows 3, 2 and 1 about a second apart and GO! near 3.5 s. The truck stays
		// kinematic until about a second after GO!.
		Do("wait 1.5");
		Assert.Equal("2", Label("countdown"));
		Do("wait 1");
		Assert.Equal("1", Label("countdown"));
		Do("wait 1");
		Assert.Equal("GO!", Label("countdown"));
		Assert.True(GameObject.Find("car2").rigidbody.isKinematic);
		Do("wait 1");
		Assert.False(GameObject.Find("car2").rigidbody.isKinematic);
		Assert.Equal("Target 3 / 5", Label("Target_txt"));
	}

	[Fact]
	public void TimerRunsAfterGoButNotWhilePausedAndEndsTheLevelAtZero()
	{
		Drive(1, 1);
		// In level 1 the clock still reads 90 at 3.5 s and has started by 4.5 s.
		Do("wait 3.5");
		Assert.Equal(90f, timer.timeLeft);
		Do("wait 1");
		// Pause sets the time scale to 0, so frames add no deltaTime and the clock holds.
		Do("Pause");
		float left = timer.timeLeft;
		Assert.True(left < 90f);
		Do("wait 1");
		Assert.Equal(left, timer.timeLeft);
		Do("Resume");
		// Ninety more seconds runs past zero; the clock stops at 0 and the TimeUp panel shows.
		Do("wait 90");
		Assert.Equal(0f, timer.timeLeft);
		Assert.NotNull(GameObject.Find("TimeUp"));
		Assert.Equal("Score : 00", Label("score_txt"));
	}

	[Fact]
	public void LostLoadCountsAndParkingWithTooLittleFailsWithTheFailedScoreAlone()
	{
		Drive(1, 1);
		Do("wait 4.5");
		// The load holds five boxes at the start. Dropping four below the height limit leaves a
		// count of one.
		Assert.Equal(5f, GamePlay.totalContainer);
		Do("drop 4");
		Assert.Equal(1f, GamePlay.totalContainer);
		Do("enter Parking");
		Do("wait 3.1");
		// The expected score uses integer division: with 84.x seconds left, 90 / 84 = 1, so the
		// failed score is 30, and TotalScore holds that score alone.
		int score = 90 / (int)timer.timeLeft * 30;
		Assert.NotNull(GameObject.Find("LevelFailed"));
		Assert.Equal("Score : " + score, Label("score_txt"));
		Assert.Equal(score, PlayerPrefs.GetInt("TotalScore"));
	}

	[Fact]
	public void LoadLostBeforeGoFailsTheLevelAtGo()
	{
		Drive(1, 1);
		Do("drop 4");
		// Losing load before GO fails the level at GO, and GameStart stays false.
		Do("wait 4.5");
		Assert.NotNull(GameObject.Find("LevelFailed"));
		Assert.False(GamePlay.GameStart);
	}

	[Fact]
	public void CarResetPutsTheTruckAboveTheLastCheckpointOnlyAfterGo()
	{
		PlayerPrefs.SetInt("Car1Level", 2);
		Drive(1, 3);
		// Called directly before GO, the reset leaves the truck at the spawn (0, 10, 0). After GO
		// and Checkpoint2 at (0, 10, 100), the reset puts it 2 units above that checkpoint, turned
		// to 180 degrees about y.
		Play.carReset();
		Assert.Equal(new Vector3(0, 10, 0), Place("car1").position);
		Do("wait 4.5");
		Do("enter Checkpoint2");
		Do("carReset");
		Assert.Equal(new Vector3(0, 12, 100), Place("car1").position);
		Assert.Equal(180f, Place("car1").eulerAngles.y);
	}

	[Fact]
	public void ObstaclesExplodeAndZombiesMakeFireworksEachGoneInTime()
	{
		Drive(1, 1);
		Do("hit Obstacle");
		Assert.NotNull(GameObject.Find("explosion_asteroid(Clone)"));
		Assert.Contains("Vibrate", log.ToString());
		Do("hit Zombie");
		// The hit Zombie is destroyed at once, while the obstacle's explosion clone outlives the
		// fireworks clone by about a second.
		Assert.Null(GameObject.Find("Zombie"));
		Assert.NotNull(GameObject.Find("Fireworks(Clone)"));
		Do("wait 1.1");
		Assert.Null(GameObject.Find("Fireworks(Clone)"));
		Assert.NotNull(GameObject.Find("explosion_asteroid(Clone)"));
		Do("wait 1");
		Assert.Null(GameObject.Find("explosion_asteroid(Clone)"));
	}

	[Fact]
	public void ParkingCompletesTheLevelAndCountsTheFrontierLevelOnly()
	{
		PlayerPrefs.SetInt("Car1Level", 19);
		Drive(1, 20);
		Do("wait 4.5");
		Do("enter Parking");
		// Parking must be held: at 2.9 s the level is still running, and by 3.1 s it is done.
		Do("wait 2.9");
		Assert.True(GamePlay.GameStart);
		Do("wait 0.2");
		// A completed level scores 50 per whole second left.
		int score = (int)timer.timeLeft * 50;
		Assert.NotNull(GameObject.Find("AllComplete"));
		Assert.Equal("Score : " + score, Label("score_txt"));
		Assert.Equal(score, PlayerPrefs.GetInt("TotalScore"));
		// Completing level 20 records progress 20. Replaying level 1 later adds its score to
		// TotalScore but leaves the progress at 20.
		Assert.Equal(20, PlayerPrefs.GetInt("Car1Level"));
		Assert.Equal(2f, Place("car1").rigidbody.drag);
		Do("Level");
		Do("Level1");
		Do("wait 4.5");
		Do("enter Parking");
		Do("wait 3.1");
		Assert.Equal(20, PlayerPrefs.GetInt("Car1Level"));
		Assert.NotNull(GameObject.Find("LevelComplete"));
		Assert.Equal(score + (int)timer.timeLeft * 50, PlayerPrefs.GetInt("TotalScore"));
		Do("Next");
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void ParkingEdgesAreFlaggedWhileTouched()
	{
		Drive(1, 1);
		string[] edges = { "Parking_Top", "Parking_Buttom", "Parking_Left", "Parking_Right" };
		// The flag getters are listed in the same order as the edges.
		Func<bool>[] flags = { () => ParkingTrigger.Isouter_topCollider, () => ParkingTrigger.Isouter_ButtomCollider, () => ParkingTrigger.Isouter_LeftCollider, () => ParkingTrigger.Isouter_RightCollider };
		for (int i = 0; i < edges.Length; i++)
		{
			Do("enter " + edges[i]);
			Assert.True(flags[i]());
			Do("exit " + edges[i]);
			Assert.False(flags[i]());
		}
	}

	[Fact]
	public void LevelFailedInItsLastSecondGivesAScore()
	{
		Drive(1, 1);
		Do("wait 4.5");
		Do("drop 4");
		// Waits until 3.6 s remain, so about half a second is left after parking and its 3.1 s.
		// 2700 is 90 × 30, which the rule of the earlier test gives for one whole second, although
		// (int)timeLeft is 0 here.
		Do(string.Format(CultureInfo.InvariantCulture, "wait {0}", timer.timeLeft - 3.6f));
		Do("enter Parking");
		Do("wait 3.1");
		Assert.True(timer.timeLeft > 0 && timer.timeLeft < 1);
		Assert.Equal("Score : 2700", Label("score_txt"));
		Assert.Equal(2700, PlayerPrefs.GetInt("TotalScore"));
	}

	[Fact]
	public void PauseResumeAndTheWaysOutOfALevel()
	{
		Drive(1, 1);
		Do("wait 4.5");
		Do("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.Find("Paused"));
		Assert.Null(GameObject.Find("HUD"));
		Do("Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(GameObject.Find("HUD"));
		foreach (string exit in new[] { "Retry", "Level", "Menu" })
		{
			Do("Pause");
			Do(exit);
			Assert.Equal(1f, Time.timeScale);
			// Retry reloads Level1, Level goes to LevelSelection and Menu to MainMenu, each with
			// the time scale back at 1. After Level the test enters Level1 again, so the next
			// Pause has a level.
			Assert.Equal(exit == "Retry" ? "Level1" : exit == "Level" ? "LevelSelection" : "MainMenu", Application.loadedLevelName);
			if (exit == "Level") Do("Level1");
			Do("wait 4.5");
		}
	}

	[Fact]
	public void ChangeCameraSwitchesAndEachCameraFollowsTheTruck()
	{
		PlayerPrefs.SetInt("Car1Level", 10);
		PlayerPrefs.SetInt("Car2Level", 10);
		PlayerPrefs.SetInt("Car3Level", 2);
		Drive(3, 3);
		Do("wait 4.5");
		Assert.Equal("Camera Automatic", Label("CAM"));
		Do("changeCamera");
		Assert.Equal("Camera Manual", Label("CAM"));
		Assert.False(GameObject.Find("CameraAutomatic").GetComponent<Camera>().enabled);
		Assert.True(GameObject.Find("CameraManual").GetComponent<Camera>().enabled);
		Assert.False(GameObject.Find("CameraAutomatic").GetComponent<AudioListener>().enabled);
		Assert.True(GameObject.Find("CameraManual").GetComponent<AudioListener>().enabled);
		Do("enter Checkpoint2");
		Do("carReset");
		Vector3 truck = Place("car3").position;
		// After the reset the truck faces y 180, so the automatic camera's offset (-sin 180° × d,
		// h, -cos 180° × d) is (0, h, d); the expected (0, 3, 9.3) means d is 9.3 and h is 3 for
		// this truck. The manual camera keeps its starting angle 0, which gives (0, 3, -9.3).
		Near(truck + new Vector3(0, 3, 9.3f), Place("CameraAutomatic").position);
		Near(truck + new Vector3(0, 3, -9.3f), Place("CameraManual").position);
	}

	[Fact]
	public void AnInterstitialShowsAtGoAndEachShowFlipsTheAdUnit()
	{
		Drive(1, 1);
		Do("wait 4.5");
		// The first interstitial, at GO, uses unit 1 and switches Admob from IC to Testing. The
		// next one, at Pause, uses unit 2 and switches it back.
		Assert.Contains("Ad shown: YOUR_INTERSTITIAL_AD_UNIT_ID_1", log.ToString());
		Assert.Equal("Testing", PlayerPrefs.GetString("Admob"));
		Do("Pause");
		Assert.Contains("Ad shown: YOUR_INTERSTITIAL_AD_UNIT_ID_2", log.ToString());
		Assert.Equal("IC", PlayerPrefs.GetString("Admob"));
	}

	[Fact]
	public void BarrierWaitsFortyFramesThenTiltsUntilBelow325()
	{
		Drive(1, 1);
		Do("wait 0.6");
		// At 0.6 s (36 frames) the barrier has not moved. Five seconds later it has tilted to just
		// under 325, and then it holds.
		Assert.Equal(359f, Place("Barrier").eulerAngles.x);
		Do("wait 5");
		float x = Place("Barrier").eulerAngles.x;
		Assert.True(x < 325 && x > 324.8f, x.ToString());
		Do("wait 1");
		Assert.Equal(x, Place("Barrier").eulerAngles.x);
	}

	[Fact]
	public void SignTextureFollowsTheClock()
	{
		Drive(1, 1);
		string[] names = { "sign_on", "sign_off" };
		for (int i = 0; i < 3; i++)
		{
			Do("wait 0.33");
			// The index is floor(Time.time / 0.33) mod 2: at Time.time 0.7 it is 2 mod 2 = 0,
			// which gives sign_on.
			Assert.Equal(names[Mathf.FloorToInt(Time.time / 0.33f) % 2], GameObject.Find("Sign").renderer.material.mainTexture.name);
		}
	}
}
