using UnityEngine;

/// <summary>
/// Holds the car's paint material and puts back the colour bought in the garage, which
/// MainSceneHandler saves under the car object's name.
/// </summary>
public class MetirialPicker : MonoBehaviour
{
    public Material carMat;

    void Awake()
    {
        Color color;
        if (PlayerPrefs.GetInt(gameObject.name + "ColorApplied") == 1
            && ColorUtility.TryParseHtmlString("#" + PlayerPrefs.GetString(gameObject.name + "ColorValue"), out color))
        {
            carMat.SetColor("_Color", color);
        }
    }
}
