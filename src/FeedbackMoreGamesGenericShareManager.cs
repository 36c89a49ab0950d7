using UnityEngine;

/// <summary>
/// Persistent singleton for the store-review, more-games and share actions.
/// </summary>
public class FeedbackMoreGamesGenericShareManager : MonoBehaviour
{
    private static FeedbackMoreGamesGenericShareManager instance;
    public string DeveloperPageLinkAndroid = "https://play.google.com/store/apps/dev?id=0000000000000000000";
    [Header("Android")]
    public string FeedbackAndroidPackageName;
    public string GameTitleAndroid = "'Game Title' Here For Generic Share";
    public string GameSubjectAndroid = "'Game Subject' For Generic Share";
    public string GameMessageToShareAndroid = "Message + Game Link";

    [Header("IOS")]
    public string FeedbackIDIOS;
    public string DeveloperPageLinkIOS = "https://itunes.apple.com/us/developer/sample-developer/id0000000000";
    public string GameTitleIOS = "'Game Title' Here For Generic Share";
    public string GameSubjectIOS = "'Game Subject' For Generic Share";
    public string GameMessageToShareIOS = "Message + Game Link";

    public static FeedbackMoreGamesGenericShareManager Instance
    {
        get
        {
            // Lazily creates a host object when none exists yet, so callers never get null.
            if (instance == null)
            {
                instance = new GameObject("FeedbackMoreGamesGenericShareManager").AddComponent<FeedbackMoreGamesGenericShareManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        // If a second copy is loaded with a scene, it destroys itself so that only the first
        // instance survives scene changes.
        if (instance)
        {
            DestroyImmediate(this.gameObject);
        }

        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }


    public void OpenFeedback()
    {
        // Builds the store page address from the package name; if the name is empty, the address
        // has no id.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + FeedbackAndroidPackageName);
    }

    public void OpenMoreGames()
    {
        // Always uses the Android link, even though iOS fields exist.
        Application.OpenURL(DeveloperPageLinkAndroid);
    }

    /// <summary>
    /// Opens the Android chooser with a plain-text send intent. This is JNI-only, so it is built
    /// for the Android player alone and does nothing on other platforms.
    /// </summary>
    public void OpenShareIt()
    {
        #if UNITY_ANDROID
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // Intent setters return the intent itself, so Call<AndroidJavaObject> is used to match
        // that return type.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), GameSubjectAndroid);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), GameTitleAndroid);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), GameMessageToShareAndroid);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // startActivity has to be called on the current Unity activity, because it is the context
        // that owns the task.
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
        #endif
    }
}
