/*
 * Runs the player car in a mission-driven driving scene. Start restores bought parts, fuel and
 * per-type mission tiers from PlayerPrefs. Tagged trigger volumes open gift, diamond and passenger
 * missions, count collected items and pay rewards into custmizer.TotalMoney. Update polls flags
 * set by triggers, UI buttons and shared statics on GameManager, passengerPickUp and
 * MainSceneHandler, so most hand-offs take effect on a later frame rather than through direct
 * calls. Pausing sets Time.timeScale to 0.00001 and makes the Rigidbody kinematic. The resume
 * paths in OnWhichMission undo both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
public class ScoreCollector : MonoBehaviour {
public GameObject Snow;
public GameObject Rain;
public GameObject HeadLight;
public GameObject RewardText;
public GameObject FuelEndPanel;
public GameObject AdjustmentButton;
public GameObject AdNotAvailablePanel;
public GameObject WeatherPanel;
public GameObject ButtonSound;
public GameObject GateOpenSound;
public GameObject WatchAdButton;
/// <summary>
/// Seconds counted by Update while IsWeather is set. It drives the rain, snow and clear cycle and
/// is reset to 0 near 360.
/// </summary>
float TimerForWeather;

public Light DirecLight;

	public GameObject[] MapMarkerMissionsPoint;
	public GameObject[] MissionsThingsOnMap;
	public Image SliderImage;
	private RCC_CustomizerExample custmizer;

	private bool IsPetrol;
	private bool IsTime;
	private bool IsHeadLight;
	public static bool IsDestination;
	public static bool IsDrop;

public GameObject[] Destination;
public GameObject[] PicKUpPoint;

public GameObject[] GiftPackMission;
public GameObject[] DiamondMissionList;
public GameObject[] PassengerPickUpList;
public GameObject[] TotalMissionList;

public GameObject[] PassJoan;

	public GameObject[] CarBackBumper;
	public GameObject[] CarFrontBumper;
	public GameObject[] Light;
	

	public Texture[] TyreTexture;

    	/// <summary>
    	/// Part choices are 1-based. Start subtracts 1 before indexing the part arrays.
    	/// </summary>
    	int WhichTyreNo=1;
	int WhichFrontBumper=1;
	
	int WhichBackBumper=1;
    	int	WhichLight=1;
     



	public GameObject MissionList;
	public GameObject OkMenu;
	public GameObject Checkpoint;
	public GameObject MissionDiscriptionMenu;

	public GameObject Passenger;
	public GameObject Gift;
	public GameObject Diamond;

	public GameObject MissionFailScreen;
	public GameObject PetrolScreen;
	public GameObject NotEnoughMoney;

	public GameObject RemaningCheckPoints;
	public GameObject TimerBox;

	public GameObject MusicCkPoint;
	public GameObject Door;
	public GameObject SittingPossition;
	public GameObject CoinImage;
	/// <summary>
	/// Items collected, or drops reached, in the current mission. Update completes the mission when
	/// this equals TotalCounter. Only the "Ok" button resets it to 0.
	/// </summary>
	int objectCounter;

	int TotalCounter;
	/// <summary>
	/// Counts down from TotalCounter for the "remaining/total" HUD text, while objectCounter counts
	/// up.
	/// </summary>
	int CollectPointCounter;
	bool ISSelectMission;
	bool IsWeather;

	public static bool IsPickupPoint;
	public static bool IsPassengerPick;

	passengerPickUp PP;
	/// <summary>
	/// Seconds left, decremented by TimerForLevel.
	/// </summary>
	int Timer;

	public Text MinText;
	public Text SecText;
	public Text TotalMissionsObject;
	public Text TotalMissionsObjectDiscription;
	public Text CashRewarded;

	public Material Tyre;
	int MissionReward;
	/// <summary>
	/// Current tier of each mission type. Each is used as an array index and persisted under its
	/// own PlayerPrefs key.
	/// </summary>
	int GiftPackMissionNo;
	int DiamondMissionNo;
	int PassengerMissionNo;
	int	TotalGiftPack;
	bool IsGiftPAckMission;
	bool IsDiamondMission;
	bool IsPassengerMission;
	bool PossitonOfPassenger;
	bool IsAdForPetrol;
	bool IsAdForCoins;

	public static bool IsFirstLevel;
	public static bool IsSkipLevel;


	RCC_CarControllerV3 Rcc;



    // Use this for initialization
    void Start () {

			// Other paths leave Time.timeScale at 0.00001 when they pause, so the scene starts at
			// normal speed.
			Time.timeScale = 1f;
		Rcc=(RCC_CarControllerV3)FindObjectOfType (typeof(RCC_CarControllerV3));

		// While MainSceneHandler.WhichLevel is false, the mission map markers are hidden.
		if(!MainSceneHandler.WhichLevel){
			StartCoroutine("OnMapObjects");
		}
	WhichTyreNo=PlayerPrefs.GetInt("CurrentTyre");
	WhichFrontBumper=PlayerPrefs.GetInt("CurrentHat");
	WhichLight=PlayerPrefs.GetInt("CurrentLight");
	WhichBackBumper=PlayerPrefs.GetInt("CurrentBackBumper");


	// A stored part number of 1 activates element 0.
	CarBackBumper [WhichBackBumper-1].SetActive (true);
	CarFrontBumper [WhichFrontBumper-1].SetActive (true);
	Light [WhichLight-1].SetActive (true);
	Tyre.SetTexture("_MainTex",TyreTexture[WhichTyreNo-1]);

		custmizer=(RCC_CustomizerExample)FindObjectOfType (typeof(RCC_CustomizerExample));
		PP=(passengerPickUp)FindObjectOfType (typeof(passengerPickUp));
		// Fuel is restored only when it was saved before; otherwise the fill amount set on the
		// image is kept.
		if(PlayerPrefs.HasKey("Fuel")){
		SliderImage.fillAmount = PlayerPrefs.GetFloat ("Fuel");}


		// Each tier counter is written as 0 on first run and loaded on later runs.
		if(!PlayerPrefs.HasKey("PassengerMissionNo"))
		{
			PassengerMissionNo=0;
			PlayerPrefs.SetInt("PassengerMissionNo",PassengerMissionNo);
		}
		else
		{
			PassengerMissionNo=PlayerPrefs.GetInt("PassengerMissionNo");
		}

		if(!PlayerPrefs.HasKey("GiftPackMissionNo"))
		{
			GiftPackMissionNo=0;
			PlayerPrefs.SetInt("GiftPackMissionNo",GiftPackMissionNo);
		}
		else
		{
			GiftPackMissionNo=PlayerPrefs.GetInt("GiftPackMissionNo");

		}
		if(!PlayerPrefs.HasKey("DiamondPackMissionNo"))
		{
			DiamondMissionNo=0;
			PlayerPrefs.SetInt("DiamondPackMissionNo",DiamondMissionNo);
		}
		else
		{
			DiamondMissionNo=PlayerPrefs.GetInt("DiamondPackMissionNo");
		}

    }
	
	// Update is called once per frame
	void Update () {
		// Each step fires inside a one-second window, so it is reapplied on every frame in that
		// window. For example, at 15.3 s rain starts and the light goes dark; at 125.5 s snow
		// replaces it; at 260.2 s the sky clears; at 360.4 s the timer wraps to 0 and the cycle
		// repeats.
		if (IsWeather) {
			TimerForWeather += Time.deltaTime;
			if (TimerForWeather > 15f&&TimerForWeather<16f) {
				Rain.SetActive (true);
				Snow.SetActive (false);
					DirecLight.intensity = 0f;
					RenderSettings.ambientIntensity = 0f;
			}
				else if (TimerForWeather > 125f&&TimerForWeather<126f) {
					Rain.SetActive (false);
					Snow.SetActive (true);
					DirecLight.intensity = 0f;
				}
				else if (TimerForWeather >260&&TimerForWeather<261f) {
					Rain.SetActive (false);
					Snow.SetActive (false);
					DirecLight.intensity = 1f;
				}
				else if (TimerForWeather>360f&&TimerForWeather<361f) {
					TimerForWeather = 0f;
				}

		}

		// Tier limits are 5 for gifts, 5 for diamonds and 4 for passengers. Reaching one resets
		// that counter and loads scene 1 with WhichLevel true, so the new scene's Start skips
		// OnMapObjects.
		if (PlayerPrefs.GetInt ("DiamondPackMissionNo") >=5) {
			DiamondMissionNo = 0;
			MainSceneHandler.WhichLevel = true;
			Application.LoadLevel (1);
			PlayerPrefs.SetInt ("DiamondPackMissionNo", DiamondMissionNo);
		}
		if (PlayerPrefs.GetInt ("GiftPackMissionNo") >=5) {
			GiftPackMissionNo=0;
			MainSceneHandler.WhichLevel = true;
			Application.LoadLevel (1);
			PlayerPrefs.SetInt ("GiftPackMissionNo", GiftPackMissionNo);
			print ("fffffffffffffffffffffffffffffffffffff");
		}
		if (PlayerPrefs.GetInt ("PassengerMissionNo") >=4) {
			PassengerMissionNo=0;
			MainSceneHandler.WhichLevel = true;
			Application.LoadLevel (1);
			PlayerPrefs.SetInt ("PassengerMissionNo", PassengerMissionNo);
		}
		// A new PetrolSlider coroutine starts every frame. The fuel drain in PetrolSlider
		// therefore adds up per frame, not per coroutine.
		StartCoroutine ("PetrolSlider");
		if (ISSelectMission) {
			// ISSelectMission is cleared at the end of this block, so the reward is paid once even
			// though objectCounter keeps its value until "Ok".
			if (objectCounter == TotalCounter) {
				
				if(IsGiftPAckMission){
					IsGiftPAckMission=false;
					GiftPackMissionNo++;
					PlayerPrefs.SetInt ("GiftPackMissionNo", GiftPackMissionNo);
				}
				if(IsDiamondMission){
					IsDiamondMission=false;
					DiamondMissionNo++;
					PlayerPrefs.SetInt ("DiamondPackMissionNo", DiamondMissionNo);
				}
				if(IsPassengerMission){
					IsPassengerMission=false;
					PassengerMissionNo++;
					PlayerPrefs.SetInt ("PassengerMissionNo", PassengerMissionNo);
					IsDrop=true;
					print ("fffffffdddddddddfffffffff");
				}
				// A near-zero timeScale stalls physics and WaitForSeconds coroutines while frames
				// and UI keep running.
				Time.timeScale = 0.00001f;
				OkMenu.SetActive (true);
						AdsManager.Instance.ShowInterstitial ();
				CashRewarded.text = "CASH REWARDED: " + MissionReward;
				custmizer.TotalMoney += MissionReward;
				PlayerPrefs.SetInt ("TotalCurrency", custmizer.TotalMoney);
				custmizer.MoneyText.text = PlayerPrefs.GetInt ("TotalCurrency", 0).ToString("F0");



				ISSelectMission = false;


			}
			// World distance is shown divided by 10, so 1234 units reads "Dist 123". Before pickup
			// it measures to PicKUpPoint. After pickup, when PossitonOfPassenger is true, it
			// measures to Destination.
			if (IsPassengerMission) {
				if (PossitonOfPassenger) {
					Destination [PassengerMissionNo].SetActive (true);


					float distance = Vector3.Distance (Destination [PassengerMissionNo].transform.position, transform.position) / 10;

					TotalMissionsObject.text = "Dist "+ distance.ToString ("F0");

				}
				else
				{
					float distance = Vector3.Distance (PicKUpPoint[PassengerMissionNo].transform.position, transform.position) / 10;

					TotalMissionsObject.text = "Dist "+ distance.ToString ("F0");
				}
			}
			// passengerPickUp.IsPassengerSit is a static signal. Clearing it here starts the
			// boarding sequence only once.
			if (passengerPickUp.IsPassengerSit) {
				passengerPickUp.IsPassengerSit = false;
				StartCoroutine ("PassengerCont");
			}
		}

		// IsTime allows one countdown start once TimerBox is visible. OnMissionAccept and
		// OnRewardedAd set it.
		if (TimerBox.activeInHierarchy&&IsTime) {
			IsTime = false;
			StartCoroutine("TimerForLevel");
		}
		if (GameManager.IsAdNotAvailable) {
			GameManager.IsAdNotAvailable = false;

			StartCoroutine ("NoAdAvailablePanel");
		}

		// GameManager.IsAdWatch reports a watched ad. The IsAdFor flags, set when the ad was
		// requested, choose the reward. The signal is then cleared either way.
		if (GameManager.IsAdWatch) {
			if (IsAdForCoins) {
				IsAdForCoins = false;
				OnRewardedAd ();
			} else if (IsAdForPetrol) {
				IsAdForPetrol = false;
				IsPetrol = true;
				PetrolScreen.SetActive (false);
				Rcc.StartEngine ();
			}
			GameManager.IsAdWatch = false;
		}
	}

	/// <summary>
	/// Counts down in scaled seconds, so a paused game stops the clock. Timer 125 shows "02:" and
	/// "05". At 0 it shows the fail screen and freezes the car.
	/// </summary>
	IEnumerator TimerForLevel(){


		while (Timer>0) {


			yield return new WaitForSeconds (1f);
			Timer--;

			SecText.text = (Timer % 60).ToString ("00");
			MinText.text = ((Timer / 60) % 60).ToString ("00") +":";
}
		MissionFailScreen.SetActive (true);
		GetComponent<Rigidbody> ().isKinematic = true;
		AdsManager.Instance.ShowInterstitial ();

	}
	/// <summary>
	/// Flashes the reward text and the coin animation for one second.
	/// </summary>
	IEnumerator RewardTextEnable()
	{
		RewardText.SetActive (true);
		CoinImage.GetComponent<Animator> ().SetBool ("IsCoin", true);
		yield return new WaitForSeconds (1f);
		CoinImage.GetComponent<Animator> ().SetBool ("IsCoin", false);
		RewardText.SetActive (false);
	}

	/// <summary>
	/// Each tag is tested in its own if, not in an else-if chain.
	/// </summary>
	void OnTriggerEnter(Collider other){



		// Deactivating the checkpoint stops the 100 payout from repeating.
		if (other.gameObject.tag == "CheckPoint") {
			StartCoroutine("MusicCheckPoint");
					StartCoroutine("RewardTextEnable");

					other.gameObject.SetActive(false);
					custmizer.TotalMoney += 100;
					PlayerPrefs.SetInt ("TotalCurrency", custmizer.TotalMoney);
					custmizer.MoneyText.text = PlayerPrefs.GetInt ("TotalCurrency", 0).ToString("F0");
					print( PlayerPrefs.GetInt ("TotalCurrency"));
		
		}
        // Freezes the car and offers fuel but leaves time running.
        if (other.gameObject.tag == "Petrol")
        {
            PetrolScreen.SetActive(true);
            GetComponent<Rigidbody>().isKinematic = true;
        }
		if (other.gameObject.tag == "Destination") {
			IsDestination = true;
		}
        if (other.gameObject.tag == "Water")
        {
            // Disabling the water collider stops the failure from firing again. Hiding
            // WatchAdButton removes the ad continue.
            other.GetComponent<BoxCollider>().enabled = false;
			AdsManager.Instance.ShowInterstitial ();
            MissionFailScreen.SetActive(true);
			WatchAdButton.SetActive (false);
            Time.timeScale=0.00001f;
        }

		// GiftPackMissionNo (0-4) picks the tier. The reward is 300 per item, so tier 2 with 5 items
		// pays 1500.
		if (other.gameObject.tag == "GiftPack") {

			// Shows the current tier's gift set and holds the car until the mission is accepted or
			// declined. Tier 4, for example, needs 8 items within 600 seconds.
			GiftPackMission[GiftPackMissionNo].SetActive (true);

			GetComponent<Rigidbody> ().isKinematic = true;
			IsGiftPAckMission = true;
			Gift.SetActive (true);
			if (GiftPackMissionNo==0) {
				IsFirstLevel=true;
				TotalCounter = 2;
				Timer = 100;
			}
			if (GiftPackMissionNo==1) {
				TotalCounter = 4;
				Timer = 250;

			}
			if (GiftPackMissionNo==2) {

				TotalCounter = 5;
				Timer = 350;
			}
			if (GiftPackMissionNo==3) {
				TotalCounter = 6;
				Timer = 450;
			}
			if (GiftPackMissionNo==4) {
				TotalCounter = 8;
				Timer = 600;
			}
			CollectPointCounter = TotalCounter;
			MinText.enabled = true;
			SecText.enabled = true;
			TotalMissionsObject.enabled = true;
			MissionDiscriptionMenu.SetActive (true);
			if (GiftPackMissionNo==0) {
				TotalMissionsObjectDiscription.text = "Collect GiftPack Within Given Time  " + TotalCounter.ToString("0")+"\n\n REWARD   " +300 * TotalCounter ;
			}
			else
			{
				TotalMissionsObjectDiscription.text = "Find GiftPack Within Given Time " + TotalCounter.ToString("0")+"\n\n REWARD   " +300 * TotalCounter ;
			}
			TotalMissionsObject.text = CollectPointCounter.ToString("0") + "/" + TotalCounter.ToString("0");
			MissionReward = 300 * TotalCounter;
			ISSelectMission = true;
		}
		// Same flow as gift packs, with its own table. Tier 3 needs 7 diamonds in 550 seconds and
		// pays 2100.
		if (other.gameObject.tag == "Diamond") {
			Diamond.SetActive (true);
			GetComponent<Rigidbody> ().isKinematic = true;
			DiamondMissionList[DiamondMissionNo].SetActive (true);
			IsDiamondMission = true;
			if (DiamondMissionNo==0) {
				TotalCounter = 2;
				IsFirstLevel=true;
				Timer = 90;
			}
			if (DiamondMissionNo==1) {
				TotalCounter = 3;
				Timer = 250;

			}
			if (DiamondMissionNo==2) {

				TotalCounter = 5;
				Timer = 400;
			}
			if (DiamondMissionNo==3) {
				TotalCounter = 7;
				Timer = 550;
			}
			if (DiamondMissionNo==4) {
				TotalCounter = 9;
				Timer = 700;
			}
			CollectPointCounter = TotalCounter;

			MinText.enabled = true;
			SecText.enabled = true;
			TotalMissionsObject.enabled = true;
			MissionDiscriptionMenu.SetActive (true);
			if (DiamondMissionNo==0) {
				TotalMissionsObjectDiscription.text = "Collect Diamond Within Given Time in City  " + TotalCounter.ToString("0")+"\n\nREWARD   " +300 * TotalCounter ;
			}
			else
			{
				TotalMissionsObjectDiscription.text = "Find Diamond Within Given Time In City " + TotalCounter.ToString("0")+"\n\nREWARD   " +300 * TotalCounter ;
			}
			TotalMissionsObject.text = CollectPointCounter.ToString("0") + "/" + TotalCounter.ToString("0");
			MissionReward = 300 * TotalCounter;
			ISSelectMission = true;

		}

		// TotalCounter is always 1, so a single drop completes the mission. The reward is fixed
		// per tier, from 1000 to 2500, rather than 300 per item.
		if (other.gameObject.tag == "Passenger") {
			
			GetComponent<Rigidbody>().isKinematic=true;
			PassengerPickUpList[PassengerMissionNo].SetActive (true);
			IsPassengerMission = true;
			Passenger.SetActive (true);
			print ("Pasggggg "+PassengerMissionNo);
			if (PassengerMissionNo==0) {
				TotalCounter = 1;
				TotalMissionsObjectDiscription.text = "Pick And Drop passenger In City\nRemaning Distance From Passenger Is Mention OnScreen :Dist: \n\nREWARD  : 1000 ";
				MissionReward = 1000;
				Timer = 250;
			}
			if (PassengerMissionNo==1) {

				TotalCounter = 1;
				TotalMissionsObjectDiscription.text ="Pick Passenger From The City.\nDrop Passenger On Highway\n\nREWARD  : 1500 ";
				MissionReward = 1500;
Timer = 350;

			}
			if (PassengerMissionNo==2) {

				TotalCounter = 1;
				TotalMissionsObjectDiscription.text = "Pick Passenger From The Highway.\nDrop Passenger In City\n\nREWARD  : 2000 ";
				MissionReward = 2000;
				Timer = 450;
			}
			if (PassengerMissionNo==3) {

				TotalCounter = 1;
				TotalMissionsObjectDiscription.text = "Flight Is about to TakeOff.Pick Passenger From City.\nDrive As fast As You Can Drop Passenger On Station\n\nREWARD  : 2500 ";
				MissionReward = 2500;
				Timer = 550;
			}


			TotalMissionsObject.enabled = true;
			MissionDiscriptionMenu.SetActive (true);
		
			ISSelectMission = true;

		}

		if (other.gameObject.tag == "Mission") {
			// Pauses and opens the mission list. The trigger and the free-roam checkpoint are
			// hidden so they cannot fire again.
			Time.timeScale = 0.00001f;

		 

			
			MissionList.SetActive (true);
			other.gameObject.SetActive(false);
			Checkpoint.SetActive(false);

		}
		if (other.gameObject.tag == "MissionsThings") {
			// After two pickups on a 5-item tier, the HUD reads "3/5".
			objectCounter++;

			CollectPointCounter--;



			TotalMissionsObject.text = CollectPointCounter.ToString("0") + "/" + TotalCounter.ToString("0");
StartCoroutine("MusicCheckPoint");

			PossitonOfPassenger = false;

			passengerPickUp.IsGateOpen = false;
		}

		if (other.gameObject.tag == "PickUpPossition") {
			// Marks the passenger as aboard, which switches the distance readout to the
			// destination. Only the first object found with this tag is deactivated.
			IsPassengerPick = true;
			PossitonOfPassenger = true;
			GameObject.FindGameObjectWithTag ("PickUpPossition").SetActive (false);
			AdjustmentButton.SetActive (false);

		}
		if (other.gameObject.tag == "DropPoint") {

			OkMenu.SetActive (true);
	
			// This brings objectCounter to 1, which meets the passenger TotalCounter, so Update
			// pays the reward and shows the interstitial.
			objectCounter++;
			Destination [PassengerMissionNo].SetActive (true);
			PossitonOfPassenger = false;

			passengerPickUp.IsGateOpen = false;
			GetComponent<Rigidbody> ().isKinematic = true;
			PassJoan [PassengerMissionNo].SetActive (false);
			// Only saves and shows the current balance. Update adds the reward on the next frame.
			PlayerPrefs.SetInt ("TotalCurrency", custmizer.TotalMoney);
			custmizer.MoneyText.text = PlayerPrefs.GetInt ("TotalCurrency", 0).ToString ("F0");
		}
}
	void OnCollisionEnter(Collision Other)
	{
		// Hitting a CityThing faster than 10 units/s relative speed costs 30. No lower bound is
		// applied to the balance.
		if (Other.relativeVelocity.magnitude > 10 && Other.gameObject.tag == "CityThing") {
			custmizer.TotalMoney -= 30;
			PlayerPrefs.SetInt ("TotalCurrency", custmizer.TotalMoney);
			custmizer.TotalMoney = PlayerPrefs.GetInt ("TotalCurrency");
			custmizer.MoneyText.text = PlayerPrefs.GetInt ("TotalCurrency", 0).ToString ("F0");
		}
	}

	/// <summary>
	/// Entry point for UI buttons, keyed by string. Unknown strings do nothing. Most cases first
	/// play the button sound.
	/// </summary>
	public void OnWhichMission(string WhichMission)
	{
		switch (WhichMission) {


		case "TimeTrial": 
			{


				// Only sets the count and time and shows the clock texts. The countdown starts
				// only when IsTime is set elsewhere.
				TotalCounter = 8;
				Timer = 100;
				
				MinText.enabled = true;
				SecText.enabled = true;
				break;
			}
		case "Restart":
			{
				StartCoroutine ("PressButton");

				// Reloads scene 1, which starts fresh.
				Application.LoadLevel (1);

				break;
			}
		case "Ok":
			{
				StartCoroutine ("PressButton");
				// Clears every mission, stops its countdown and restores the map markers, controls
				// and checkpoint to the free-roam state.
				StopCoroutine ("TimerForLevel");
				for (int i = 0; i < TotalMissionList.Length; i++) {
					TotalMissionList [i].SetActive (false);
				}
				for (int j = 0; j < MapMarkerMissionsPoint.Length; j++) {

					MapMarkerMissionsPoint [j].GetComponent<MapMarker> ().isActive = true;
					MapMarkerMissionsPoint[j].SetActive (true);
				}
				IsFirstLevel = false;


				GetComponent<Rigidbody> ().isKinematic = false;
				Time.timeScale = 1f;
				print ("fg "+Time.timeScale);
				Passenger.SetActive (false);
				Diamond.SetActive (false);
				Gift.SetActive (false);
				IsPassengerMission = false;
				objectCounter = 0;
				OkMenu.SetActive (false);
				MissionFailScreen.SetActive (false);
				Checkpoint.SetActive (true);
				RemaningCheckPoints.SetActive (false);
				TimerBox.SetActive (false);
				break;
			}
		case "OnMissionAccept":
			{
				StartCoroutine ("PressButton");
				MissionDiscriptionMenu.SetActive (false);
				Checkpoint.SetActive (false);
				Time.timeScale = 1f;
				RemaningCheckPoints.SetActive (true);
				TimerBox.SetActive (true);
				GetComponent<Rigidbody> ().isKinematic = false;
				StartCoroutine("OnMapObjects");
				IsTime = true;
				ISSelectMission = true;
				// On the first tier of either collect mission, the map markers for collectibles
				// are switched on.
				if (DiamondMissionNo==0 || GiftPackMissionNo==0) {
					for (int j = 0; j < MissionsThingsOnMap.Length; j++) {

						MissionsThingsOnMap [j].GetComponent<MapMarker> ().isActive = true;
					}
				}
				break;
			}
		case "OnNoMissionClick":
			{
				StartCoroutine ("PressButton");
				Time.timeScale = 1f;
				Checkpoint.SetActive (true);
				MissionDiscriptionMenu.SetActive (false);
				Passenger.SetActive (false);
				Diamond.SetActive (false);
				Gift.SetActive (false);
				IsPassengerMission = false;
				IsGiftPAckMission = false;
				IsDiamondMission = false;
				GetComponent<Rigidbody> ().isKinematic = false;
				IsFirstLevel = false;
				IsSkipLevel = true;
				StartCoroutine ("NomissThings");
				break;
			}
		

		case "OnPetrolClose":
			{
				StartCoroutine ("PressButton");
				PetrolScreen.SetActive(false);
				GetComponent<Rigidbody>().isKinematic = false;
       			 Time.timeScale=1f;


				break;
			}
		case "OnBuyPetrol":
			{
				StartCoroutine ("PressButton");

				if (custmizer.TotalMoney >= 1000) {
					custmizer.TotalMoney -= 1000;
					PlayerPrefs.SetInt ("TotalCurrency", custmizer.TotalMoney);
					custmizer.MoneyText.text = PlayerPrefs.GetInt ("TotalCurrency", 0).ToString ("F0");

					IsPetrol = true;
					Time.timeScale = 1f;
					GetComponent<Rigidbody> ().isKinematic = false;
					PetrolScreen.SetActive (false);
					Rcc.StartEngine ();
				} else {
					PetrolScreen.SetActive (false);
					Time.timeScale = 1f;
					GetComponent<Rigidbody> ().isKinematic = false;
					StartCoroutine("NotEnoughMoneyC");
				}
				break;
			}
		

			case "OnHeadLightClick":
		{
			StartCoroutine ("PressButton");
			if (!IsHeadLight) {
				IsHeadLight = true;
				HeadLight.SetActive (true);

			} else {
				IsHeadLight = false;
				HeadLight.SetActive (false);
			}
			break;
		}
			case "RewardedAd":
			{
				StartCoroutine ("PressButton");
				IsAdForCoins=true;

				AdsManager.Instance.ShowRewardedAdChartBoost ();

				break;
			}
			case "WatchAdForPetrol":
			{
				StartCoroutine ("PressButton");
				IsAdForPetrol=true;

			AdsManager.Instance.ShowRewardedAdChartBoost ();

				break;
			}

			case "Rain":
			{
				StartCoroutine ("PressButton");

				Rain.SetActive (true);

				DirecLight.intensity=0f;

				WeatherPanel.SetActive (false);
				break;
			}
			case "Snow":
			{
				StartCoroutine ("PressButton");
				Snow.SetActive (true);

				DirecLight.intensity=0f;

				WeatherPanel.SetActive (false);
				break;
			}

			case "Auto":
			{
				StartCoroutine ("PressButton");
				IsWeather=true;
				WeatherPanel.SetActive (false);
				break;
			}
			case "NotInterested":
			{
				StartCoroutine ("PressButton");
					Snow.SetActive (false);
					Rain.SetActive (false);
					DirecLight.intensity=1f;
				WeatherPanel.SetActive (false);
				break;
			}
		}
	}
	/// <summary>
	/// Continue after failing. It unfreezes the car and gives 100 more seconds. IsTime lets Update
	/// start a new TimerForLevel, since the previous one ended at 0.
	/// </summary>
	public void OnRewardedAd()
	{
		
		MissionFailScreen.SetActive(false);
		GetComponent<Rigidbody>().isKinematic=false;
		Timer=100;
		IsTime=true;
	}




	/// <summary>
	/// Plays the checkpoint sound object for 0.6 seconds.
	/// </summary>
	IEnumerator MusicCheckPoint()
	{

		MusicCkPoint.SetActive (true);
		yield return new WaitForSeconds (0.6f);
		MusicCkPoint.SetActive (false);
	}
	/// <summary>
	/// Turns off each MapMarker component first, then deactivates the marker objects after one
	/// second.
	/// </summary>
	IEnumerator OnMapObjects()
	
		{


		for (int i = 0; i < MapMarkerMissionsPoint.Length; i++) {

			MapMarkerMissionsPoint [i].GetComponent<MapMarker> ().isActive = false;
		}
		
		yield return new WaitForSeconds (1f);
		for (int i = 0; i < MapMarkerMissionsPoint.Length; i++) {


			MapMarkerMissionsPoint [i].SetActive (false);
		}


		}

	/// <summary>
	/// Disables the collectible map markers, then hides every mission list after one second.
	/// </summary>
	IEnumerator NomissThings()
	{
		for (int j = 0; j < MissionsThingsOnMap.Length; j++) {

			MissionsThingsOnMap [j].GetComponent<MapMarker> ().isActive = false;
		}
		yield return new WaitForSeconds (1f);
		for (int i = 0; i < TotalMissionList.Length; i++) {
			TotalMissionList [i].SetActive (false);
		}
	}

	IEnumerator NotEnoughMoneyC()
	{
		
		NotEnoughMoney.SetActive (true);
		yield return new WaitForSeconds (1f);
		NotEnoughMoney.SetActive (false);
	}
	IEnumerator NoAdAvailablePanel()
	{

		AdNotAvailablePanel.SetActive (true);
		yield return new WaitForSeconds (1f);
		AdNotAvailablePanel.SetActive (false);
	}
	/// <summary>
	/// The code before the first yield runs immediately on the frame the coroutine starts, and it
	/// saves fuel each frame. Draining deltaTime/320 per frame empties a full tank in about 320
	/// seconds. At 60 fps each frame removes about 0.00005.
	/// </summary>
	IEnumerator PetrolSlider()
	{
		PlayerPrefs.SetFloat ("Fuel", SliderImage.fillAmount);
		if (IsPetrol) {
			// With IsPetrol set, every coroutine started during the next 2.5 seconds adds one
			// frame's deltaTime after its 0.5 s wait. The refill therefore builds over many frames
			// until IsPetrol is cleared.
			yield return new WaitForSeconds(0.5f);
			SliderImage.fillAmount += Time.deltaTime;

			yield return new WaitForSeconds (2f);
			IsPetrol=false;

		}
		else
		{
			SliderImage.fillAmount-=Time.deltaTime/320;
		
		}
		// At 2% or less, the engine is killed and the fuel screen opens.
		if (SliderImage.fillAmount <= 0.02f) {
			Rcc.KillEngine();
			PetrolScreen.SetActive(true);
		}
	}
	/// <summary>
	/// Shows the current gift and diamond tier objects for 0.4 seconds.
	/// </summary>
	IEnumerator MisionMapShow(){

		GiftPackMission[GiftPackMissionNo].SetActive (true);

			DiamondMissionList[DiamondMissionNo].SetActive (true);
		 	

		yield return new WaitForSeconds (0.4f);
		GiftPackMission [GiftPackMissionNo].SetActive (false);

			DiamondMissionList[DiamondMissionNo].SetActive (false);
	}

	/// <summary>
	/// Boarding sequence in scaled time. The door opens after 1 s. After 1.5 s more the gate opens
	/// with sound. After 3 s the passenger is seated at SittingPossition. After 1.5 s the gate
	/// closes and the car is released, about 7 s in all.
	/// </summary>
	IEnumerator PassengerCont()
	{
		PassJoan[PassengerMissionNo].SetActive(true);
		yield return new WaitForSeconds (1f);
		Door.GetComponent<Animator>().SetBool ("IsDoorOpen", true);

		yield return new WaitForSeconds(1.5f);

		GateOpenSound.SetActive (true);

		Door.GetComponent<Animator> ().SetBool ("IsGateRight", true);

		yield return new WaitForSeconds(3f);
		PassJoan[PassengerMissionNo].GetComponent<Animator>().SetBool ("IsSit", true);
		PassJoan[PassengerMissionNo].transform.position = SittingPossition.transform.position;
		PassJoan[PassengerMissionNo].transform.rotation = SittingPossition.transform.rotation;


		yield return new WaitForSeconds(1.5f);
		Door.GetComponent<Animator> ().SetBool ("IsGateRight", false);

		GateOpenSound.SetActive (false);
		GetComponent<Rigidbody>().isKinematic=false;
		AdjustmentButton.SetActive(true);
	}


/// <summary>
/// Plays the button sound object for 0.7 seconds.
/// </summary>
IEnumerator PressButton()
	{
		ButtonSound.SetActive (true);
		yield return new WaitForSeconds (0.7f);
		ButtonSound.SetActive (false);
	}
}
