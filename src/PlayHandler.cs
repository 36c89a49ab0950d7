/*
 * Runs the in-game level flow and its UI for the driving scene. Start restores the sound setting
 * and the saved mission number, then shows either the city or one off-road track with the player
 * car at that track's spawn point. Update watches a static arrival flag on ScoreCollector to show
 * the completion screen and save the next mission number. UI buttons call OnPlaySceneButtonClick,
 * which reloads scenes, pauses or resumes, and plays a short click through PressButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayHandler : MonoBehaviour
{
    /// <summary>
    /// Levels and PlayerPosition are indexed in parallel by MissionNumber, which Start keeps
    /// between 0 and 3 for the off-road run.
    /// </summary>
    public GameObject[] Levels;
    public Transform[] PlayerPosition;
    public GameObject LevelCompleteScreen;


    public GameObject OffRoadTracks, City;
    public GameObject PausePanel;
    public GameObject PlayerCar;
    public GameObject AdjustmentPanel, ScenePanel;
    public GameObject SettingPanel;
    public GameObject ButtonSound;
    


    private int MissionNumber;

    public Image SoundOnImage, SoundOffImage;

    void Start()
    {
        // A missing key is treated as sound on and saved, so later runs take the first branch.
        if (PlayerPrefs.HasKey("Sound"))
        {
            if (PlayerPrefs.GetString("Sound").Equals("On"))
            {
                AudioListener.pause = false;
                SoundOnImage.GetComponent<Image>().color = new Color32(00, 255, 55, 255);
                SoundOffImage.GetComponent<Image>().color = new Color32(00,255,244,255);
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

        if (!PlayerPrefs.HasKey("OffroadMissionNo"))
        {
            MissionNumber = 0;
            PlayerPrefs.SetInt("OffroadMissionNo", MissionNumber);
        }
        else
        {
            MissionNumber = PlayerPrefs.GetInt("OffroadMissionNo");
        }
        Time.timeScale = 1;
        if (MainSceneHandler.WhichLevel)
        {
            OffRoadTracks.SetActive(false);
            City.SetActive(true);
        }
        else
        {
            // Only the local copy is reset here, not the saved value. For example, a saved 4 loads
            // track 0, and finishing it saves 1.
            if (MissionNumber >= 4)
            {
                MissionNumber = 0;
            }
            City.SetActive(false);
            OffRoadTracks.SetActive(true);
            Levels[MissionNumber].SetActive(true);
            PlayerCar.transform.position = PlayerPosition[MissionNumber].transform.position;
            PlayerCar.transform.rotation = PlayerPosition[MissionNumber].transform.rotation;
        }
    }



    void Update()
    {
        // The flag is cleared first so this block runs once per arrival, not on every frame.
        if (ScoreCollector.IsDestination)
        {
            ScoreCollector.IsDestination = false;
            AdsManager.Instance.ShowInterstitial();
            LevelCompleteScreen.SetActive(true);
            // The very small time scale slows gameplay almost to a stop without reaching zero.
            // Coroutine waits started now stretch by the same factor.
            Time.timeScale = 0.000001f;
            MissionNumber += 1;
            PlayerPrefs.SetInt("OffroadMissionNo", MissionNumber);
            print(MissionNumber);
        }
    }

    public void SoundOFf()
    {
        PlayerPrefs.SetString("Sound", "Off");
        AudioListener.pause = true;
        SoundOffImage.GetComponent<Image>().color = new Color32(00, 255, 55, 255);
        SoundOnImage.GetComponent<Image>().color = new Color32(00, 255, 244, 255);
    }

    public void SoundON()
    {
        PlayerPrefs.SetString("Sound", "On");

        AudioListener.pause = false;
        SoundOnImage.GetComponent<Image>().color = new Color32(00, 255, 55, 255);
        SoundOffImage.GetComponent<Image>().color = new Color32(00, 255, 244, 255);
    }


    public void OnPlaySceneButtonClick(string WhichButton)
    {
        switch (WhichButton)
        {
            // The saved number was already raised on arrival, so reloading scene 1 makes Start
            // pick up the next track.
            case "OnNextLeve":
                StartCoroutine(PressButton());
                // MissionNumber was already raised by one when the destination was reached, so
                // minus one is the track just finished. For example, finishing track 2 saves 3,
                // and this line hides Levels[2]. A city run keeps the saved number uncapped, so it
                // wraps over the four tracks.
                Levels[(MissionNumber - 1) % Levels.Length].SetActive(false); 
                Application.LoadLevel(1);
                break;
            case "OnHome":
                StartCoroutine(PressButton());
                GameManager.IsHomeAd = true;
                Application.LoadLevel(0);
                break;
            case "OnPause":
                StartCoroutine(PressButton());
                PausePanel.SetActive(true);
                Time.timeScale = 0.0001f;
                break;
            // The saved mission number is unchanged here, so the same track loads again.
            case "OnRestart":
                StartCoroutine(PressButton());
                Application.LoadLevel(1);
                break;
            case "OnResume":
                // Time scale is restored before the click coroutine starts, so its wait runs in
                // normal time.
                PausePanel.SetActive(false);
                Time.timeScale = 1;
                StartCoroutine(PressButton());
                break;
            case "SettingPanel":
                StartCoroutine(PressButton());
                SettingPanel.SetActive(true);
                break;
            case "SettingPanelClose":
                StartCoroutine(PressButton());
                SettingPanel.SetActive(false);
                break;
            case "OnPse":
                break;
            case "Oause":
                break;
            case "RateUs":
                StartCoroutine(PressButton());
                FeedbackMoreGamesGenericShareManager.Instance.OpenFeedback();
                break;
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time. At the pause scale of 0.0001, the 0.00001-second wait lasts
    /// about 0.1 real seconds before the sound object is turned off.
    /// </summary>
    IEnumerator PressButton()
    {
        ButtonSound.SetActive(true);
        yield return new WaitForSeconds(0.00001f);
        ButtonSound.SetActive(false);
    }

}
