/*
 * Keeps one GameManager alive across scenes and, on its first Awake, sets device options and seeds
 * saved defaults for the garage items. Each of four categories (Hat, Light, BackBumper, Tyre) gets
 * seven items, each with an unlock flag and a price, plus a current selection for the category.
 * Only keys that are missing are written, so saved progress is never overwritten. The static ad
 * flags are shared by every caller, and nothing here resets them.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    private static GameManager instance;
    public static bool IsAdWatch;
    public static bool IsAdWatchForPetrol;
    public static bool IsAdNotAvailable;
    public static bool IsHomeAd;
    /// <summary>
    /// Reading Instance when no copy exists builds one. AddComponent runs Awake at once, which
    /// finds instance still null, claims it and seeds the defaults before the getter returns.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("GameManager").AddComponent<GameManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        // These two settings run before the duplicate check, so every copy applies them, including
        // one that is about to be destroyed.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;
        // The Unity object test is false for a missing or destroyed instance. A second copy loaded
        // with a scene is destroyed along with its whole GameObject, so any other components on it
        // go too.
        if (instance)
        {
            DestroyImmediate(this.gameObject);
        }

        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);

            #region HatOne
            // Items are numbered 1 to 7, and item 1 starts owned while the rest are locked. Keys
            // look like Hat3IsUnlocked and hold the string "Yes" or "No".
            for (int i =1; i<=7; i++)
            {
                if (!PlayerPrefs.HasKey("Hat"+i.ToString()+"IsUnlocked"))
                {
                    if (i != 1)
                    {
                        PlayerPrefs.SetString("Hat"+i.ToString()+"IsUnlocked", "No");
                    }
                    else
                    {
                        PlayerPrefs.SetString("Hat"+i.ToString()+"IsUnlocked", "Yes");
                    }

                }
                if (!PlayerPrefs.HasKey("Hat"+i.ToString()+"Price"))
                {
                    if (i != 1)//for No unlocked
                    {
                        // Price grows by 75 per step: item 2 costs 75, item 4 costs 225 and item 7
                        // costs 450.
                        PlayerPrefs.SetInt("Hat"+i.ToString()+"Price", 75*(i-1));
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Hat"+i.ToString()+"Price", 0);
                    }
                }
            }
            // CurrentHat holds the selected item number, starting at the free item 1.
            if (!PlayerPrefs.HasKey("CurrentHat"))
            {
                PlayerPrefs.SetInt("CurrentHat", 1);
            }
            #endregion
            #region Light
            // Same pattern and prices as the hats, under Light keys.
            for (int i = 1; i <= 7; i++)
            {
                if (!PlayerPrefs.HasKey("Light" + i.ToString() + "IsUnlocked"))
                {
                    if (i != 1)
                    {
                        PlayerPrefs.SetString("Light" + i.ToString() + "IsUnlocked", "No");
                    }
                    else
                    {
                        PlayerPrefs.SetString("Light" + i.ToString() + "IsUnlocked", "Yes");
                    }
                }
                if (!PlayerPrefs.HasKey("Light" + i.ToString() + "Price"))
                {
                    if (i != 1)//for No unlocked
                    {
                        PlayerPrefs.SetInt("Light" + i.ToString() + "Price", 75 * (i - 1));
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Light" + i.ToString() + "Price", 0);
                    }
                }
            }
            if (!PlayerPrefs.HasKey("CurrentLight"))
            {
                PlayerPrefs.SetInt("CurrentLight", 1);
            }
            #endregion
            #region Bumper
            // Same pattern for bumpers, with the key prefix BackBumper and the selection stored in
            // CurrentBackBumper.
            for (int i = 1; i <= 7; i++)
            {
                if (!PlayerPrefs.HasKey("BackBumper" + i.ToString() + "IsUnlocked"))
                {
                    if (i != 1)
                    {
                        PlayerPrefs.SetString("BackBumper" + i.ToString() + "IsUnlocked", "No");
                    }
                    else
                    {
                        PlayerPrefs.SetString("BackBumper" + i.ToString() + "IsUnlocked", "Yes");
                    }
                }
                if (!PlayerPrefs.HasKey("BackBumper" + i.ToString() + "Price"))
                {
                    if (i != 1)//for No unlocked
                    {
                        PlayerPrefs.SetInt("BackBumper" + i.ToString() + "Price", 75 * (i - 1));
                    }
                    else
                    {
                        PlayerPrefs.SetInt("BackBumper" + i.ToString() + "Price", 0);
                    }
                }
            }
            if (!PlayerPrefs.HasKey("CurrentBackBumper"))
            {
                PlayerPrefs.SetInt("CurrentBackBumper", 1);
            }

            #endregion
            #region tyre
            // Same pattern for tyres, with keys from Tyre1IsUnlocked to Tyre7Price and the
            // selection in CurrentTyre.
            for (int i = 1; i <= 7; i++)
            {
                if (!PlayerPrefs.HasKey("Tyre" + i.ToString() + "IsUnlocked"))
                {
                    if (i != 1)
                    {
                        PlayerPrefs.SetString("Tyre" + i.ToString() + "IsUnlocked", "No");
                    }
                    else
                    {
                        PlayerPrefs.SetString("Tyre" + i.ToString() + "IsUnlocked", "Yes");
                    }
                }
                if (!PlayerPrefs.HasKey("Tyre" + i.ToString() + "Price"))
                {
                    if (i != 1)//for No unlocked
                    {
                        PlayerPrefs.SetInt("Tyre" + i.ToString() + "Price", 75 * (i - 1));
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Tyre" + i.ToString() + "Price", 0);
                    }
                }
            }
            if (!PlayerPrefs.HasKey("CurrentTyre"))
            {
                PlayerPrefs.SetInt("CurrentTyre", 1);
            }
            #endregion

        }
    }
}
