/*
 * Drives the main menu scene. It keeps the coin balance and sound choice in PlayerPrefs, and
 * routes the menu buttons through one string switch that toggles panels, car door animations and
 * colour purchases. Awake restores the balance and sound state, then Start binds the colour picker
 * to the car's material and finds the customizer. Each frame Update polls static flags set
 * elsewhere (MainUIManager.IsBackFromGarage and the GameManager ad flags), clears each one and
 * reacts once. It then starts the two loading coroutines, which act only while their own flag is
 * set. Several short coroutines switch a sound or message object on for a fixed time and then off
 * again.
 */
using ChartboostSDK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene references are assigned in the Inspector. The arrays are read by fixed index, so CarGates
/// needs at least six entries, Screens four and HighLightModButtons four.
/// </summary>
public class MainSceneHandler : MonoBehaviour
{

    public GameObject MainPanel;
    public GameObject GaragePanel;
    public GameObject DownSubMainPanel;
    public GameObject MidPanel;
    public GameObject CarFrontBumperPanel;
    public GameObject CarLightsPanel;
    public GameObject CarBackBumperPanel;
    public GameObject TyrePanel;
    public GameObject UpgradesPanel;
    public GameObject ModsPanel;
    public GameObject STARTBUTTON;
    public GameObject AdjustmentPanel;
    public GameObject SettingPanel;
    public GameObject[] CarGates;
    public GameObject[] Screens;
    public GameObject[] HighLightModButtons;
    public GameObject ColorPickerScreen;
    public GameObject Car;
    public GameObject AdNotAvailablePanel;
    public GameObject LoadingPanel;
    public GameObject LoadingBar;
    public GameObject LoadingLogo;
    public GameObject GateOpenSound;
    public GameObject ButtonSound;

  

    /// <summary>
    /// Set by the TuningMenu and MainMenu buttons. Because it is static, the value is shared by
    /// every instance and is kept after the scene changes.
    /// </summary>
    public static bool IsTuning;
    public ColorPickerTester colorPicker;
    /// <summary>
    /// Holds the last bought colour as an RGBA hex string until it is saved under the car's name.
    /// </summary>
    string colorString;
    public Text ModDiscriptionText;
    public Text WhichMissionText;
    public Text TotalMoenyTExt;
    public Text NoMoneyText;
    public Image SoundOnImage;
    public Image SoundOffImage;
    /// <summary>
    /// True selects the city mode and false the off-road mode. Start resets it to true, the city
    /// button sets it true and the off-road button sets it false.
    /// </summary>
    public static bool WhichLevel;
    /// <summary>
    /// Raised when the upgrades panel opens; this class never clears it.
    /// </summary>
    public static bool IsRaceAnim;
    /// <summary>
    /// Starts true so that only the first MainLoading run shows the opening load screen. Nothing
    /// sets it true again, so that screen appears once per instance of this component.
    /// </summary>
    private bool ISLoading = true;
    /// <summary>
    /// Set by the StartMisions button. While it is set, each SceneLoading started from Update shows
    /// the loading panel and then loads scene index 1.
    /// </summary>
    private bool IsSceneLoading;
    /// <summary>
    /// Found in Start. Its TotalMoney is the balance OnSetPrice spends, which is separate from the
    /// TotalCurrency pref.
    /// </summary>
    private RCC_CustomizerExample custmizer;
    /// <summary>
    /// OnSetPrice charges only when this equals 1; its default is 0.
    /// </summary>
    private int BumperNo;

    private void Awake()
    {
        // A first launch gets 1000 coins. The balance label shows the saved balance on every
        // launch.
        if (!PlayerPrefs.HasKey("TotalCurrency"))
        {
            PlayerPrefs.SetInt("TotalCurrency", 1000);
        }
        TotalMoenyTExt.text = PlayerPrefs.GetInt("TotalCurrency").ToString();

        // With no saved choice, sound defaults to On and that choice is stored, so later launches
        // take the first branch.
        if (PlayerPrefs.HasKey("Sound"))
        {
            if (PlayerPrefs.GetString("Sound").Equals("On"))
            {

                // Pausing AudioListener silences all audio. The selected button gets the first
                // tint and the other button the second, so the active choice stands out.
                AudioListener.pause = false;
                SoundOnImage.GetComponent<Image>().color = new Color32(00, 255, 55, 255);
                SoundOffImage.GetComponent<Image>().color = new Color32(00, 255, 244, 255);

            }
            else
            {

                AudioListener.pause = true;
                SoundOffImage.GetComponent<Image>().color = new Color32(00, 255, 55, 255);
                SoundOnImage.GetComponent<Image>().color = new Color32(00, 255, 244, 255);
            }
        }
        else
        {
            PlayerPrefs.SetString("Sound", "On");
            AudioListener.pause = false;
            SoundOnImage.GetComponent<Image>().color = new Color32(00, 255, 55, 255);
            SoundOffImage.GetComponent<Image>().color = new Color32(00, 255, 244, 255);

        }
    }

    void Start()
    {

        // Points the picker at the car's material, so colour previews and purchases change the car
        // shown in the scene.
        colorPicker.SetNextCarMaterial(Car.GetComponent<MetirialPicker>().carMat);
        // A timeScale of 1 keeps animations and the scaled WaitForSeconds delays below running at
        // normal speed, whatever value was set before this scene.
        Time.timeScale = 1;
        // Takes the first active RCC_CustomizerExample found in the scene.
        custmizer = (RCC_CustomizerExample)FindObjectOfType(typeof(RCC_CustomizerExample));
        // City mode is the default selection each time the scene starts.
        WhichLevel = true;
        


    }
    void Update()
    {
       

        // The flag is cleared first so it is handled once. If any parts panel is open, all four
        // close and the garage panel comes back.
        if(MainUIManager.IsBackFromGarage)
        {
            MainUIManager.IsBackFromGarage = false;
            if (CarFrontBumperPanel.activeInHierarchy || CarBackBumperPanel.activeInHierarchy || CarLightsPanel.activeInHierarchy || TyrePanel.activeInHierarchy)
            {
                print("ghghghghghghghghghghgh");
                 CarFrontBumperPanel.SetActive(false);
				CarBackBumperPanel.SetActive(false);
				CarLightsPanel.SetActive(false);
				TyrePanel.SetActive(false);
                GaragePanel.SetActive(true);
            }
        }

        // Each ad flag is cleared before acting, so one event gives one response: a one-second
        // notice, or a reward of 600 coins.
        if (GameManager.IsAdNotAvailable)
        {
            GameManager.IsAdNotAvailable = false;
            StartCoroutine("NoAdAvailablePanel");
        }
        if (GameManager.IsAdWatch)
        {
            GameManager.IsAdWatch = false;
            OnRewardedAd();
        }

        // Update starts both coroutines on every frame; the ISLoading and IsSceneLoading flags are
        // what make the others do nothing. Each SceneLoading that passes the check before its flag
        // is cleared shows the panel and waits again.
        StartCoroutine("MainLoading");
        StartCoroutine("SceneLoading");

    }

    /// <summary>
    /// Shows the opening load screen: first an interstitial if the home-ad flag is set, then the
    /// panel for about three seconds. After that, MainUIManager.IsCamOn is raised and the panel is
    /// hidden.
    /// </summary>
    IEnumerator MainLoading()
    {
        if (ISLoading)
        {
            // Cleared at once, so only the first coroutine shows the loading and raises IsCamOn.
            ISLoading = false;

            // The home-ad flag is consumed here, so each raise of it shows at most one
            // interstitial.
            if (GameManager.IsHomeAd)
            {
                GameManager.IsHomeAd = false;
                AdsManager.Instance.ShowChartBoostInterstitial();
            }
            LoadingPanel.SetActive(true);

            yield return new WaitForSeconds(1);

            // This adds a single frame's deltaTime to the fill, about 0.016 at 60 fps, so the bar
            // barely moves until the subtraction further down.
            LoadingBar.GetComponent<Image>().fillAmount += Time.deltaTime;

            yield return new WaitForSeconds(2f);
            // IsCamOn goes up only after the panel has covered the screen for the full one plus
            // two seconds.
            MainUIManager.IsCamOn = true;
            LoadingPanel.SetActive(false);

            // Frame times differ, so this subtraction need not return the fill exactly to its
            // starting value.
            LoadingBar.GetComponent<Image>().fillAmount -= Time.deltaTime;
        }


    }
    /// <summary>
    /// Once StartMisions has set IsSceneLoading, this shows the loading panel for about three
    /// seconds and then loads scene build index 1.
    /// </summary>
    IEnumerator SceneLoading()
    {
        if (IsSceneLoading)
        {
            LoadingPanel.SetActive(true);

            yield return new WaitForSeconds(1);

            LoadingBar.GetComponent<Image>().fillAmount += Time.deltaTime;

            yield return new WaitForSeconds(2f);
            
            IsSceneLoading = false;
            // The mode choice is not passed to the load; it stays in the static WhichLevel.
            Application.LoadLevel(1);

        }
    }

    /// <summary>
    /// Shows the ad-not-available notice for one second of scaled time.
    /// </summary>
    IEnumerator NoAdAvailablePanel()
    {
        AdNotAvailablePanel.SetActive(true);

        yield return new WaitForSeconds(1);

        AdNotAvailablePanel.SetActive(false);
    }

    /// <summary>
    /// Adds 600 coins to the saved balance and refreshes the label; for example, 1000 becomes 1600.
    /// Update calls it when GameManager reports a watched ad.
    /// </summary>
    public void OnRewardedAd()
    {

        PlayerPrefs.SetInt("TotalCurrency", PlayerPrefs.GetInt("TotalCurrency") + 600);
        TotalMoenyTExt.text = PlayerPrefs.GetInt("TotalCurrency").ToString();

    }

    /// <summary>
    /// Deducts Price from the customizer's money only when BumperNo is 1 and the balance covers it.
    /// Otherwise nothing happens and no message appears. For example, a TotalMoney of 500 with
    /// Price 300 leaves 200, while Price 600 leaves 500 unchanged.
    /// </summary>
    public void OnSetPrice(int Price)
    {

        if(BumperNo == 1  && custmizer.TotalMoney >= Price)
        {
            custmizer.TotalMoney -= Price;
        }
    }


    /// <summary>
    /// One handler serves the menu buttons: each button passes its name. Names must match the cases
    /// exactly, spelling and capitals included. A name with no case falls through with no effect.
    /// </summary>
    public void OnGateButtonClick(string ButtonName)
    {

        switch (ButtonName)
    {

            case "LeftFrontButton":

                // Each door case toggles its animator bool, opening when it is false and closing
                // when it is true, and plays the door sound either way. The left doors use
                // IsGateLeft, the right doors IsGateRight, the bonnet IsBonut and the rear IsBack,
                // on CarGates 0 to 5 in that order.
                if (!CarGates[0].GetComponent<Animator>().GetBool("IsGateLeft"))
                {

                    CarGates[0].GetComponent<Animator>().SetBool("IsGateLeft", true);
                    StartCoroutine("GateOpenS");
                
                }
                else {
                    
                    CarGates[0].GetComponent<Animator>().SetBool("IsGateLeft", false);
                    StartCoroutine("GateOpenS");

                }
                break;
            case "LeftBackButton":

                if (!CarGates[1].GetComponent<Animator>().GetBool("IsGateLeft"))
                {

                    CarGates[1].GetComponent<Animator>().SetBool("IsGateLeft", true);
                    StartCoroutine("GateOpenS");
                    
                }
                else
                {
                    CarGates[1].GetComponent<Animator>().SetBool("IsGateLeft", false);
                    StartCoroutine("GateOpenS");

                }
                break;
            

	        case "RightFrontButton":
                if (!CarGates[2].GetComponent<Animator>().GetBool("IsGateRight"))
                {
                    CarGates[2].GetComponent<Animator>().SetBool("IsGateRight", true);
                    StartCoroutine("GateOpenS");
                    
                }
                else
                {
                    CarGates[2].GetComponent<Animator>().SetBool("IsGateRight", false);
                    StartCoroutine("GateOpenS");

                }
                break;
            case "RightBackButton":
                if (!CarGates[3].GetComponent<Animator>().GetBool("IsGateRight"))
                {
                    CarGates[3].GetComponent<Animator>().SetBool("IsGateRight", true);
                    StartCoroutine("GateOpenS");
                    
                }
                else
                {
                    CarGates[3].GetComponent<Animator>().SetBool("IsGateRight", false);
                    StartCoroutine("GateOpenS");

                }
                break;

            case "Bonut":
                if (!CarGates[4].GetComponent<Animator>().GetBool("IsBonut"))
                {
                    CarGates[4].GetComponent<Animator>().SetBool("IsBonut", true);
                    StartCoroutine("GateOpenS");
                    
                }
                else
                {
                    CarGates[4].GetComponent<Animator>().SetBool("IsBonut", false);
                    StartCoroutine("GateOpenS");

                }
                break;

            case "BackBonut":
                if (!CarGates[5].GetComponent<Animator>().GetBool("IsBack"))
                {
                    CarGates[5].GetComponent<Animator>().SetBool("IsBack", true);
                    StartCoroutine("GateOpenS");
                    
                }
                else
                {
                    CarGates[5].GetComponent<Animator>().SetBool("IsBack", false);
                    StartCoroutine("GateOpenS");

                }
                break;


	    case "TuningMenu":
                // Only hides the car and sets IsTuning; no screen changes here.
                IsTuning = true;
                Car.SetActive(false);

                break;
            case "MainMenu":
                // Returns to Screens[0] and shows the car again, undoing TuningMenu.
                Screens[0].SetActive(true);
                Screens[1].SetActive(false);
                Screens[2].SetActive(false);
                Screens[3].SetActive(false);
                Car.SetActive(true);
                IsTuning = false;
                break;

	    case "UpgradeMenu":
                // Shows Screens 2 and 3 together and hides Screens 0 and 1.
                Screens[0].SetActive(false);
                Screens[1].SetActive(false);
                Screens[2].SetActive(true);
                Screens[3].SetActive(true);
                StartCoroutine("PressButton");
                break;

            case "ColorChangeButton":
                ColorPickerScreen.SetActive(true);
                GaragePanel.SetActive(false);
                StartCoroutine("PressButton");
                break;

            case "OnBuyColorButton":

                // A colour costs 100 coins from the saved balance. A balance of 150 leaves 50. A
                // balance of 99 only flashes the no-coins text and leaves the picker open with the
                // preview still on the car.
                if (PlayerPrefs.GetInt("TotalCurrency") >= 100)
                {
                    PlayerPrefs.SetInt("TotalCurrency", PlayerPrefs.GetInt("TotalCurrency") - 100);
                    TotalMoenyTExt.text = PlayerPrefs.GetInt("TotalCurrency").ToString();
                    colorPicker.selectedCarMat.SetColor("_Color", colorPicker.Color);

                    // The colour is saved as an RGBA hex string, along with a ColorApplied flag of
                    // 1. Both keys are built from the car object's name, so each car keeps its own
                    // saved colour.
                    colorString = ColorUtility.ToHtmlStringRGBA(colorPicker.Color);

                    PlayerPrefs.SetString(Car.gameObject.name + "ColorValue", colorString);
                    PlayerPrefs.SetInt(Car.gameObject.name + "ColorApplied", 1);

                    ColorPickerScreen.SetActive(false);
                    GaragePanel.SetActive(true);
                    StartCoroutine("PressButton");
                }
                else
                {
                    StartCoroutine("NoCoins");
                    StartCoroutine("PressButton");
                }
                break;
            case "OnColorPickclose":
                // Closing the picker puts the default colour back, undoing the unpaid preview, and
                // reopens GaragePanel as the back button does.
                colorPicker.selectedCarMat.SetColor("_Color", colorPicker.carDefaultColor);
                ColorPickerScreen.SetActive(false);
                GaragePanel.SetActive(true);
                StartCoroutine("PressButton");
                break;
            case "OnPlayCityButton":
                // Each mode button hides every highlight, shows only its own, and sets the title
                // and description. City and off-road also set WhichLevel and show START, while the
                // two coming-soon modes hide START.
                STARTBUTTON.SetActive(true);
                StartCoroutine("PressButton");
 
                for(int i =0; i<HighLightModButtons.Length; i++)
                {
                    HighLightModButtons[i].SetActive(false);
                }
                HighLightModButtons[0].SetActive(true);
                WhichMissionText.text = "CITY";
                ModDiscriptionText.text = "IN THIS MODE YOU HAVE TO CLEAR ALL\nDIFFIRENT MISSIONS LIKE PICK PASSENGERS,\nFIND DIAMONDS,GIFTPACKS THAT WILL HELP \nYOU TO EARN MONEY,\n\nSO TO PLAY PRESS START BUTTON";
                WhichLevel = true;
                break;
            case "OnPlayOffRoadButton":
                StartCoroutine("PressButton");
                
                STARTBUTTON.SetActive(true);
                for (int i = 0; i < HighLightModButtons.Length; i++)
                {
                    HighLightModButtons[i].SetActive(false);
                }
                HighLightModButtons[1].SetActive(true);
                WhichMissionText.text = "JUNGLE";
                ModDiscriptionText.text = "IN THIS MODE YOU HAVE TO  CLEAR ALL\nOFFROAD TRICKY TRACKS. COLLECT\nCHECKPOINTS ON THE TRACK THAT\nWILL HELP YOU TO EARN MONEY:-\n\nSO TO PLAY PRESS START BUTTON";
                WhichLevel = false;
                break;

            case "StartMisions":
                StartCoroutine("PressButton");
                // Only raises the flag; the next Update starts SceneLoading, which performs the
                // load.
                IsSceneLoading = true;

                break;

            case "ComingSoon":
                STARTBUTTON.SetActive(false);
                StartCoroutine("PressButton");
                for (int i = 0; i < HighLightModButtons.Length; i++)
                {
                    HighLightModButtons[i].SetActive(false);
                }
                HighLightModButtons[2].SetActive(true);
                WhichMissionText.text = "MOUNTAIN";
                ModDiscriptionText.text = "COMING SOON";
                break;

            case "ComingSoon2":
                StartCoroutine("PressButton");
                STARTBUTTON.SetActive(false);
                for (int i = 0; i < HighLightModButtons.Length; i++)
                {
                    HighLightModButtons[i].SetActive(false);
                }
                HighLightModButtons[3].SetActive(true);
                WhichMissionText.text = "DESERT";
                ModDiscriptionText.text = "COMING SOON";
                break;

            case "OnGarageClick":
                StartCoroutine("PressButton");
                // Replaces the main and middle panels with the garage sub-menu that Visual and
                // Upgrade branch from.
                DownSubMainPanel.SetActive(true);
                MainPanel.SetActive(false);
                MidPanel.SetActive(false);
                break;
            case "OnVisualClick":
                StartCoroutine("PressButton");
                GaragePanel.SetActive(true);
                DownSubMainPanel.SetActive(false);

                break;
            case "OnUpgradeClick":
                StartCoroutine("PressButton");
                UpgradesPanel.SetActive(true);
                DownSubMainPanel.SetActive(false);
                // Opening upgrades also raises IsRaceAnim.
                IsRaceAnim = true;
                break;
            case "OnPlayModsClick":
                StartCoroutine("PressButton");
                ModsPanel.SetActive(true);
                MidPanel.SetActive(false);
                MainPanel.SetActive(false);
                break;
            case "OnBackClick":
                
                // Back closes the settings panel first when it is open. Otherwise each check below
                // steps back one level: sub-menu to main, upgrades or garage to sub-menu, modes to
                // main, and colour picker to garage.
                if(!SettingPanel.activeInHierarchy){
                    if(MainPanel.activeInHierarchy)
                    {
                        // Quits when the main panel is visible. Application.Quit is ignored in the
                        // editor, and the checks below still run in the same call.
                        Application.Quit();
                    }
                StartCoroutine("PressButton");
                if (DownSubMainPanel.activeInHierarchy)
                {
                    MainPanel.SetActive(true);
                    DownSubMainPanel.SetActive(false);
                    MidPanel.SetActive(true);
                }
                if (UpgradesPanel.activeInHierarchy || GaragePanel.activeInHierarchy )
                {
                    print("gggggggggggggggggggg");
                    DownSubMainPanel.SetActive(true);
                    UpgradesPanel.SetActive(false);
                        GaragePanel.SetActive(false);
                }
                if (ModsPanel.activeInHierarchy)
                {
                    MainPanel.SetActive(true);
                    MidPanel.SetActive(true);
					ModsPanel.SetActive(false);
                }
                if(ColorPickerScreen.activeInHierarchy)
                {
                    // As with OnColorPickclose, the unpaid preview colour is reset before the
                    // picker closes.
                    colorPicker.selectedCarMat.SetColor("_Color", colorPicker.carDefaultColor);
                    ColorPickerScreen.SetActive(false);
                    GaragePanel.SetActive(true);
                }

                }

                else
                {
                    SettingPanel.SetActive(false);
                }
                break;

            case "FrontBumper":
                // Each part button swaps GaragePanel for its own parts panel. Update closes these
                // again when MainUIManager reports a return from the garage.
                StartCoroutine("PressButton");
                CarFrontBumperPanel.SetActive(true);
                GaragePanel.SetActive(false);
                break;

            case "CarLight":
                StartCoroutine("PressButton");
                CarLightsPanel.SetActive(true);
                GaragePanel.SetActive(false);
                break;

            case "CarBackBumper":
                StartCoroutine("PressButton");
                CarBackBumperPanel.SetActive(true);
                GaragePanel.SetActive(false);
                break;

            case "Tyre":
                StartCoroutine("PressButton");
                TyrePanel.SetActive(true);
                GaragePanel.SetActive(false);
                break;
            case "SettingPanel":
                StartCoroutine("PressButton");
                SettingPanel.SetActive(true);
                break;
            case "RateUs":
                StartCoroutine("PressButton");
                // Feedback and sharing are handed to the FeedbackMoreGamesGenericShareManager
                // singleton.
                FeedbackMoreGamesGenericShareManager.Instance.OpenFeedback();
                break;
            case "pRIVACY":
                StartCoroutine("PressButton");

                     Application.OpenURL("https://studio.example/privacy-policy");

                break;
            case "Share":
                StartCoroutine("PressButton");
                FeedbackMoreGamesGenericShareManager.Instance.OpenShareIt();
                break;
            case "RewrdedAd":
                StartCoroutine("PressButton");
                // No reward is given here; coins are added only when Update later sees
                // GameManager.IsAdWatch.
                AdsManager.Instance.ShowRewardedAdChartBoost();
                break;
        }
    }

    /// <summary>
    /// The door sound plays while its object is active, and it is switched off after 0.7 seconds of
    /// scaled time.
    /// </summary>
    IEnumerator GateOpenS()
    {
        GateOpenSound.SetActive(true);

        yield return new WaitForSeconds(0.7f);

        GateOpenSound.SetActive(false);

    }

    /// <summary>
    /// Plays the click sound by the same 0.7-second pattern; most buttons start it.
    /// </summary>
    IEnumerator PressButton()
    {
        ButtonSound.SetActive(true);

        yield return new WaitForSeconds(0.7f);

        ButtonSound.SetActive(false);
    }

    /// <summary>
    /// Shows the not-enough-coins text for one second.
    /// </summary>
    IEnumerator NoCoins()
    {
        NoMoneyText.enabled = true ;
        yield return new WaitForSeconds(1);
        NoMoneyText.enabled = false ;
    }

    /// <summary>
    /// Saves the choice so Awake restores it on the next launch, and swaps the two button tints.
    /// </summary>
    public void SoundOFf()
    {
        PlayerPrefs.SetString("Sound", "Off");
        AudioListener.pause = true;
        SoundOffImage.GetComponent<Image>().color = new Color32(00, 255, 55, 255);
        SoundOnImage.GetComponent<Image>().color = new Color32(00, 255, 244, 255);
    }
    /// <summary>
    /// The reverse of SoundOFf: it saves On, unpauses audio and swaps the tints back.
    /// </summary>
    public void SoundON()
    {
        PlayerPrefs.SetString("Sound", "On");
        AudioListener.pause = false;
        SoundOnImage.GetComponent<Image>().color = new Color32(00, 255, 55, 255);
        SoundOffImage.GetComponent<Image>().color = new Color32(00, 255, 244, 255);
    }



}
