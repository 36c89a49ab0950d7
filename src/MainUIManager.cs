/*
 * Drives a vehicle customisation screen with four categories (hats, lights, back bumpers, tyres),
 * each holding seven items whose unlock state, price and current choice are stored in PlayerPrefs
 * alongside a shared TotalCurrency balance. Start rebuilds every category's buttons from those
 * keys, then calls that category's Slect...Internal method, which marks the stored choice as
 * selected and writes it back. The SelectOrPurchase... handlers either switch to an unlocked item
 * or spend currency to unlock it first, undoing the old choice's visuals before changing the
 * index. Separately, CamHandling swaps between the rotating and animated cameras, and Update polls
 * the static IsCamOn flag to run a delayed camera switch.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class MainUIManager : MonoBehaviour {
    /// <summary>
    /// Shared material whose main texture is replaced with an entry of TyreTexture, so every
    /// renderer using this material changes together; TyreTexture is indexed by tyre number minus
    /// one.
    /// </summary>
    public Material Tyre;
    public Texture[] TyreTexture;
    /// <summary>
    /// Set to true by CamHandling when it receives "Back"; nothing in this class sets it back to
    /// false.
    /// </summary>
    public static bool IsBackFromGarage;
    /// <summary>
    /// Only cleared here; whenever it is true, Update consumes it and starts CamraHandler.
    /// </summary>
    public static bool IsCamOn;
    public GameObject MainCam;
    public GameObject RotateCam;
    public GameObject AnimatedCam;
    public GameObject ButtonSound;
    /// <summary>
    /// Button arrays and object arrays are indexed by item number minus one, and each category loop
    /// in Start expects seven entries, so item 1 sits at index 0 and item 7 at index 6.
    /// </summary>
    public Button[] WitchHatBtns;
    public Button[] WhichLightButton;
    public Button[] WhichBackBumperButton;
    public Button[] WhichTyreButton;
    /// <summary>
    /// One object per hat, light or back bumper item; the selection code keeps the current item's
    /// object active and deactivates the previous one.
    /// </summary>
    public GameObject[] WitchHats;
    public GameObject[] WhichLight;
    public GameObject[] WhichBackBumper;
    public Text NotEnoughMoneyText;
    public Text TotalMoneyText;
    /// <summary>
    /// 1-based item numbers of the current choice in each category; Start overwrites them from
    /// PlayerPrefs, so the initial value of 1 only holds until then.
    /// </summary>
    int CurrentHatShowing = 1;
    int CurrentLightShowing = 1;
    int CurrentBackBumperShowing = 1;
    int CurrentTyreShowing = 1;
    // Use this for initialization
    void Start()
    {
        // The saved choice must be between 1 and 7, because it is used directly as a 1-based index
        // into WhichTyreButton and TyreTexture.
        CurrentTyreShowing = PlayerPrefs.GetInt("CurrentTyre");
        // Items are numbered 1 to 7 to match the PlayerPrefs keys; for example, i = 3 reads
        // Tyre3IsUnlocked and configures WhichTyreButton[2].
        for (int i = 1; i <= 7; i++)
        {
            // Unlock state is stored as the string "Yes"; any other value, including the empty
            // string returned for a missing key, counts as locked.
            if (PlayerPrefs.GetString("Tyre" + i + "IsUnlocked").Equals("Yes"))
            {
                WhichTyreButton[i - 1].transform.Find("Select").gameObject.SetActive(true);
                // Every unlocked item first gets the plain SELECT label; SlectTyreInternal, called
                // after the loop, relabels the current one SELECTED, so that call must stay after
                // the loop.
                WhichTyreButton[i - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
                WhichTyreButton[i - 1].transform.Find("Price").gameObject.SetActive(false);

                // Hides the outline on the saved choice's button on each unlocked pass;
                // SlectTyreInternal turns that outline back on afterwards.
                WhichTyreButton[CurrentTyreShowing - 1].transform.Find("Outline").gameObject.SetActive(false);
            }
            else
            {
                // Locked items show BUY with the price read from the TyreNPrice key; for example,
                // item 5 shows the value of Tyre5Price.
                WhichTyreButton[i - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "BUY";
                WhichTyreButton[i - 1].transform.Find("Price").gameObject.SetActive(true);
                WhichTyreButton[i - 1].transform.Find("Price").GetComponentInChildren<Text>().text = "" + PlayerPrefs.GetInt("Tyre" + i + "Price");
            }
        }
        // Applies the saved tyre's texture, disables its button so it cannot be re-picked, and
        // stores CurrentTyre again.
        SlectTyreInternal();
        // The same rebuild runs for back bumpers, lights and hats in turn, each with its own key
        // prefix, button array and Slect...Internal call.
        CurrentBackBumperShowing = PlayerPrefs.GetInt("CurrentBackBumper");
        for (int i = 1; i <= 7; i++)
        {
            if (PlayerPrefs.GetString("BackBumper" + i + "IsUnlocked").Equals("Yes"))
            {
                WhichBackBumperButton[i - 1].transform.Find("Select").gameObject.SetActive(true);
                WhichBackBumperButton[i - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
                WhichBackBumperButton[i - 1].transform.Find("Price").gameObject.SetActive(false);

                WhichBackBumperButton[CurrentBackBumperShowing - 1].transform.Find("Outline").gameObject.SetActive(false);
            }
            else
            {
                WhichBackBumperButton[i - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "BUY";
                WhichBackBumperButton[i - 1].transform.Find("Price").gameObject.SetActive(true);
                WhichBackBumperButton[i - 1].transform.Find("Price").GetComponentInChildren<Text>().text = "" + PlayerPrefs.GetInt("BackBumper" + i + "Price");
            }
        }
        SlectBackBumperInternal();
        CurrentLightShowing = PlayerPrefs.GetInt("CurrentLight");
        for (int i = 1; i <= 7; i++)
        {
            if (PlayerPrefs.GetString("Light" + i + "IsUnlocked").Equals("Yes"))
            {
                WhichLightButton[i - 1].transform.Find("Select").gameObject.SetActive(true);
                WhichLightButton[i - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
                WhichLightButton[i - 1].transform.Find("Price").gameObject.SetActive(false);

                WhichLightButton[CurrentLightShowing - 1].transform.Find("Outline").gameObject.SetActive(false);
            }
            else
            {
                WhichLightButton[i - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "BUY";
                WhichLightButton[i - 1].transform.Find("Price").gameObject.SetActive(true);
                WhichLightButton[i - 1].transform.Find("Price").GetComponentInChildren<Text>().text = "" + PlayerPrefs.GetInt("Light" + i + "Price");
            }
        }
        SlectLightInternal();
        CurrentHatShowing = PlayerPrefs.GetInt("CurrentHat");
        for (int i = 1; i <= 7; i++)
        {
            if (PlayerPrefs.GetString("Hat" + i + "IsUnlocked").Equals("Yes"))
            {
                WitchHatBtns[i - 1].transform.Find("Select").gameObject.SetActive(true);
                WitchHatBtns[i - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
                WitchHatBtns[i - 1].transform.Find("Price").gameObject.SetActive(false);

                WitchHatBtns[CurrentHatShowing - 1].transform.Find("Outline").gameObject.SetActive(false);
            }
            else
            {
                WitchHatBtns[i - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "BUY";
                WitchHatBtns[i - 1].transform.Find("Price").gameObject.SetActive(true);
                WitchHatBtns[i - 1].transform.Find("Price").GetComponentInChildren<Text>().text = "" + PlayerPrefs.GetInt("Hat" + i + "Price");
            }
        }
        SlectHatInternal();
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is cleared before CamraHandler starts, so each time it is set to true, exactly
        // one coroutine is started.
        if (IsCamOn)
        {
            IsCamOn = false;
            // Coroutines in this class are started by their name as a string, so each string must
            // match its method name exactly or nothing runs.
            StartCoroutine("CamraHandler");
        }
    }

    /// <summary>
    /// Called with a 1-based hat number. If the hat is already unlocked, it simply switches; if it
    /// is affordable, the cost is paid and then it switches; otherwise NotEnoughMoneyText flashes
    /// and the selection and balance stay as they were.
    /// </summary>
    public void SelectOrPurchaseHats(int hatnumber)
    {
        // The click sound plays in every branch, including a failed purchase.
        StartCoroutine("PressButton");
        if (PlayerPrefs.GetString("Hat" + hatnumber + "IsUnlocked").Equals("Yes"))
        {
            // The old choice is undone before CurrentHatShowing changes, because that index is
            // what locates the old hat object and its button.
            WitchHats[CurrentHatShowing - 1].SetActive(false);
            WitchHatBtns[CurrentHatShowing - 1].interactable = true;
            WitchHatBtns[CurrentHatShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
            WitchHatBtns[CurrentHatShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
            WitchHatBtns[CurrentHatShowing - 1].transform.Find("Outline").gameObject.SetActive(false);

            CurrentHatShowing = hatnumber;
            SlectHatInternal();
        }
        else if (PlayerPrefs.GetInt("TotalCurrency") >= PlayerPrefs.GetInt("Hat" + hatnumber + "Price"))
        {
            // The affordability check allows an exact match: with 300 coins and a price of 300,
            // the balance becomes 0; with 500 coins and a price of 300, the balance becomes 200,
            // which TotalMoneyText then shows.
            PlayerPrefs.SetInt("TotalCurrency", PlayerPrefs.GetInt("TotalCurrency") - PlayerPrefs.GetInt("Hat" + hatnumber + "Price"));
            // The unlock is saved before selecting, so a later Start shows this hat as SELECT or
            // SELECTED instead of BUY.
            PlayerPrefs.SetString("Hat" + hatnumber + "IsUnlocked", "Yes");
            TotalMoneyText.text = "" + PlayerPrefs.GetInt("TotalCurrency");
            // From here on, the steps match the unlocked branch: undo the old hat, then select the
            // new one.
            WitchHats[CurrentHatShowing - 1].SetActive(false);
            WitchHatBtns[CurrentHatShowing - 1].interactable = true;
            WitchHatBtns[CurrentHatShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
            WitchHatBtns[CurrentHatShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
            WitchHatBtns[CurrentHatShowing - 1].transform.Find("Outline").gameObject.SetActive(false);

            CurrentHatShowing = hatnumber;
            SlectHatInternal();
            Debug.Log("Purchase And Select");

        }
        else
        {

            Debug.Log("Not Enough Coins");
            // Nothing else changes on failure; the current hat and the balance stay as they were.
            StartCoroutine("NotEnoughMoney");
        }
    }
    /// <summary>
    /// Shows the hat for CurrentHatShowing, makes its button non-interactable with a black SELECTED
    /// label, turns the outline on and hides the price, then saves the number as CurrentHat.
    /// Callers must set CurrentHatShowing first and undo the previous hat's visuals themselves.
    /// </summary>
    void SlectHatInternal()
    {
        print("vv " + CurrentHatShowing);
        WitchHats[CurrentHatShowing - 1].SetActive(true);
        WitchHatBtns[CurrentHatShowing - 1].interactable = false;
        WitchHatBtns[CurrentHatShowing - 1].transform.Find("Select").gameObject.SetActive(true);
        WitchHatBtns[CurrentHatShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECTED";
        WitchHatBtns[CurrentHatShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.black;
        WitchHatBtns[CurrentHatShowing - 1].transform.Find("Outline").gameObject.SetActive(true);
        WitchHatBtns[CurrentHatShowing - 1].transform.Find("Price").gameObject.SetActive(false);

        // Because the choice is saved here, both Start and every selection persist the current
        // hat.
        PlayerPrefs.SetInt("CurrentHat", CurrentHatShowing);
    }
    /// <summary>
    /// Same three-way flow as SelectOrPurchaseHats, applied to lights, WhichLightButton and the
    /// WhichLight objects, with Light-prefixed keys.
    /// </summary>
    public void SelectOrPurchaseLight(int Lightnumber)
    {
        StartCoroutine("PressButton");
        if (PlayerPrefs.GetString("Light" + Lightnumber + "IsUnlocked").Equals("Yes"))
        {
            WhichLight[CurrentLightShowing - 1].SetActive(false);
            WhichLightButton[CurrentLightShowing - 1].interactable = true;
            WhichLightButton[CurrentLightShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
            WhichLightButton[CurrentLightShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
            WhichLightButton[CurrentLightShowing - 1].transform.Find("Outline").gameObject.SetActive(false);

            CurrentLightShowing = Lightnumber;
            SlectLightInternal();
        }
        else if (PlayerPrefs.GetInt("TotalCurrency") >= PlayerPrefs.GetInt("Light" + Lightnumber + "Price"))
        {
            PlayerPrefs.SetInt("TotalCurrency", PlayerPrefs.GetInt("TotalCurrency") - PlayerPrefs.GetInt("Light" + Lightnumber + "Price"));
            PlayerPrefs.SetString("Light" + Lightnumber + "IsUnlocked", "Yes");
            TotalMoneyText.text = "" + PlayerPrefs.GetInt("TotalCurrency");
            WhichLight[CurrentLightShowing - 1].SetActive(false);
            WhichLightButton[CurrentLightShowing - 1].interactable = true;
            WhichLightButton[CurrentLightShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
            WhichLightButton[CurrentLightShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
            WhichLightButton[CurrentLightShowing - 1].transform.Find("Outline").gameObject.SetActive(false);

            CurrentLightShowing = Lightnumber;
            SlectLightInternal();
            Debug.Log("Purchase And Select");

        }
        else
        {

            Debug.Log("Not Enough Coins");
            StartCoroutine("NotEnoughMoney");

        }
    }
    /// <summary>
    /// Shows the warning for one second by toggling the Text component itself, not its GameObject.
    /// </summary>
    IEnumerator NotEnoughMoney()
    {
        NotEnoughMoneyText.enabled = true;
        yield return new WaitForSeconds(1);
        NotEnoughMoneyText.enabled = false;
    }
    /// <summary>
    /// Light counterpart of SlectHatInternal; it saves the choice under CurrentLight.
    /// </summary>
    void SlectLightInternal()
    {
        WhichLight[CurrentLightShowing - 1].SetActive(true);
        WhichLightButton[CurrentLightShowing - 1].interactable = false;
        WhichLightButton[CurrentLightShowing - 1].transform.Find("Select").gameObject.SetActive(true);
        WhichLightButton[CurrentLightShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECTED";
        WhichLightButton[CurrentLightShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.black;
        WhichLightButton[CurrentLightShowing - 1].transform.Find("Outline").gameObject.SetActive(true);
        WhichLightButton[CurrentLightShowing - 1].transform.Find("Price").gameObject.SetActive(false);

        PlayerPrefs.SetInt("CurrentLight", CurrentLightShowing);
    }
    /// <summary>
    /// Same three-way flow for back bumpers, using BackBumper-prefixed keys and the WhichBackBumper
    /// objects.
    /// </summary>
    public void SelectOrPurchaseBackBumper(int BackBumpernumber)
    {
        StartCoroutine("PressButton");
        if (PlayerPrefs.GetString("BackBumper" + BackBumpernumber + "IsUnlocked").Equals("Yes"))
        {
            WhichBackBumper[CurrentBackBumperShowing - 1].SetActive(false);
            WhichBackBumperButton[CurrentBackBumperShowing - 1].interactable = true;
            WhichBackBumperButton[CurrentBackBumperShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
            WhichBackBumperButton[CurrentBackBumperShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
            WhichBackBumperButton[CurrentBackBumperShowing - 1].transform.Find("Outline").gameObject.SetActive(false);

            CurrentBackBumperShowing = BackBumpernumber;
            SlectBackBumperInternal();
        }
        else if (PlayerPrefs.GetInt("TotalCurrency") >= PlayerPrefs.GetInt("BackBumper" + BackBumpernumber + "Price"))
        {
            PlayerPrefs.SetInt("TotalCurrency", PlayerPrefs.GetInt("TotalCurrency") - PlayerPrefs.GetInt("BackBumper" + BackBumpernumber + "Price"));
            PlayerPrefs.SetString("BackBumper" + BackBumpernumber + "IsUnlocked", "Yes");
            TotalMoneyText.text = "" + PlayerPrefs.GetInt("TotalCurrency");
            WhichBackBumper[CurrentBackBumperShowing - 1].SetActive(false);
            WhichBackBumperButton[CurrentBackBumperShowing - 1].interactable = true;
            WhichBackBumperButton[CurrentBackBumperShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
            WhichBackBumperButton[CurrentBackBumperShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
            WhichBackBumperButton[CurrentBackBumperShowing - 1].transform.Find("Outline").gameObject.SetActive(false);

            CurrentBackBumperShowing = BackBumpernumber;
            SlectBackBumperInternal();
            Debug.Log("Purchase And Select");

        }
        else
        {

            Debug.Log("Not Enough Coins");
            StartCoroutine("NotEnoughMoney");

        }
    }
    /// <summary>
    /// Back bumper counterpart of SlectHatInternal; it saves the choice under CurrentBackBumper.
    /// </summary>
    void SlectBackBumperInternal()
    {
        WhichBackBumper[CurrentBackBumperShowing - 1].SetActive(true);
        WhichBackBumperButton[CurrentBackBumperShowing - 1].interactable = false;
        WhichBackBumperButton[CurrentBackBumperShowing - 1].transform.Find("Select").gameObject.SetActive(true);
        WhichBackBumperButton[CurrentBackBumperShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECTED";
        WhichBackBumperButton[CurrentBackBumperShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.black;
        WhichBackBumperButton[CurrentBackBumperShowing - 1].transform.Find("Outline").gameObject.SetActive(true);
        WhichBackBumperButton[CurrentBackBumperShowing - 1].transform.Find("Price").gameObject.SetActive(false);

        PlayerPrefs.SetInt("CurrentBackBumper", CurrentBackBumperShowing);
    }

    /// <summary>
    /// Tyres have no object per item; selecting one only swaps the texture on the shared Tyre
    /// material and updates the button states.
    /// </summary>
    public void SelectOrPurchaseTyre(int Tyrenumber)
    {
        StartCoroutine("PressButton");
        if (PlayerPrefs.GetString("Tyre" + Tyrenumber + "IsUnlocked").Equals("Yes"))
        {
            // This reapplies the outgoing tyre's texture; SlectTyreInternal below then sets the
            // new tyre's texture, so the final texture is always the newly chosen one.
            Tyre.SetTexture("_MainTex", TyreTexture[CurrentTyreShowing - 1]);
            WhichTyreButton[CurrentTyreShowing - 1].interactable = true;
            WhichTyreButton[CurrentTyreShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
            WhichTyreButton[CurrentTyreShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
            WhichTyreButton[CurrentTyreShowing - 1].transform.Find("Outline").gameObject.SetActive(false);

            CurrentTyreShowing = Tyrenumber;
            SlectTyreInternal();
        }
        else if (PlayerPrefs.GetInt("TotalCurrency") >= PlayerPrefs.GetInt("Tyre" + Tyrenumber + "Price"))
        {
            // The balance text is refreshed before the unlock is saved, unlike the other
            // categories; the order does not change the stored result.
            PlayerPrefs.SetInt("TotalCurrency", PlayerPrefs.GetInt("TotalCurrency") - PlayerPrefs.GetInt("Tyre" + Tyrenumber + "Price"));
            TotalMoneyText.text = "" + PlayerPrefs.GetInt("TotalCurrency");
            PlayerPrefs.SetString("Tyre" + Tyrenumber + "IsUnlocked", "Yes");
            Tyre.SetTexture("_MainTex", TyreTexture[CurrentTyreShowing - 1]);
            WhichTyreButton[CurrentTyreShowing - 1].interactable = true;
            WhichTyreButton[CurrentTyreShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
            WhichTyreButton[CurrentTyreShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
            WhichTyreButton[CurrentTyreShowing - 1].transform.Find("Outline").gameObject.SetActive(false);

            CurrentTyreShowing = Tyrenumber;
            SlectTyreInternal();
            Debug.Log("Purchase And Select");

        }
        else
        {

            Debug.Log("Not Enough Coins");
            StartCoroutine("NotEnoughMoney");

        }
    }
    /// <summary>
    /// Sets the material texture for CurrentTyreShowing, marks its button as selected, and saves
    /// the number as CurrentTyre.
    /// </summary>
    void SlectTyreInternal()
    {
        Tyre.SetTexture("_MainTex", TyreTexture[CurrentTyreShowing - 1]);
        WhichTyreButton[CurrentTyreShowing - 1].interactable = false;
        WhichTyreButton[CurrentTyreShowing - 1].transform.Find("Select").gameObject.SetActive(true);
        WhichTyreButton[CurrentTyreShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECTED";
        WhichTyreButton[CurrentTyreShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.black;
        WhichTyreButton[CurrentTyreShowing - 1].transform.Find("Outline").gameObject.SetActive(true);
        WhichTyreButton[CurrentTyreShowing - 1].transform.Find("Price").gameObject.SetActive(false);

        PlayerPrefs.SetInt("CurrentTyre", CurrentTyreShowing);
    }
    /// <summary>
    /// After a five-second delay, hands over from MainCam to RotateCam; nothing in this class
    /// cancels it once it has started.
    /// </summary>
    IEnumerator CamraHandler()
    {
        yield return new WaitForSeconds(5);

        MainCam.SetActive(false);
        RotateCam.SetActive(true);
    }
    /// <summary>
    /// Takes a button name string. Each part name activates AnimatedCam, deactivates RotateCam and
    /// raises a matching Animator bool; "Back" undoes that, and any other string does nothing.
    /// </summary>
    public void CamHandling(string WhichButton)
    {
        if (WhichButton == "BackBumper")
        {
            AnimatedCam.SetActive(true);
            RotateCam.SetActive(false);
            // The Animator bool that stays true is what the "Back" branch later inspects to tell
            // which close-up view is open.
            AnimatedCam.GetComponent<Animator>().SetBool("IsBackBumper", true);
        }
        else if (WhichButton == "FrontBumper")
        {
            AnimatedCam.SetActive(true);
            RotateCam.SetActive(false);
            AnimatedCam.GetComponent<Animator>().SetBool("IsFrontBumper", true);
        }
        else if (WhichButton == "Tyre")
        {
            AnimatedCam.SetActive(true);
            RotateCam.SetActive(false);
            AnimatedCam.GetComponent<Animator>().SetBool("IsTyre", true);
        }
        else if (WhichButton == "Light")
        {
            AnimatedCam.SetActive(true);
            RotateCam.SetActive(false);
            AnimatedCam.GetComponent<Animator>().SetBool("IsLight", true);
        }
        else if (WhichButton == "Back")
        {

            // All four bools are checked rather than stopping at the first, so several raised
            // bools are all cleared; the cameras are restored only if at least one was set, while
            // IsBackFromGarage is set regardless.
            if (AnimatedCam.GetComponent<Animator>().GetBool("IsTyre"))
            {
                AnimatedCam.GetComponent<Animator>().SetBool("IsTyre", false);
                AnimatedCam.SetActive(false);
                RotateCam.SetActive(true);
            }
            if (AnimatedCam.GetComponent<Animator>().GetBool("IsFrontBumper"))
            {
                AnimatedCam.GetComponent<Animator>().SetBool("IsFrontBumper", false);
                AnimatedCam.SetActive(false);
                RotateCam.SetActive(true);
            }
            if (AnimatedCam.GetComponent<Animator>().GetBool("IsBackBumper"))
            {
                AnimatedCam.GetComponent<Animator>().SetBool("IsBackBumper", false);
                AnimatedCam.SetActive(false);
                RotateCam.SetActive(true);
            }
            if (AnimatedCam.GetComponent<Animator>().GetBool("IsLight"))
            {
                AnimatedCam.GetComponent<Animator>().SetBool("IsLight", false);
                AnimatedCam.SetActive(false);
                RotateCam.SetActive(true);
            }
            IsBackFromGarage = true;
        }
    }
    /// <summary>
    /// Turns ButtonSound on for 0.7 seconds, then off again.
    /// </summary>
    IEnumerator PressButton()
    {
        ButtonSound.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        ButtonSound.SetActive(false);
        yield break;
    }
}
