// Stand-ins for the store assets the scripts call: the car controller and customizer of a
// realistic car controller kit, a colour picker and a minimap marker. Each keeps only the state
// and members the game's scripts use.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>The garage's money holder: it starts from the saved balance and shows it.</summary>
public class RCC_CustomizerExample : MonoBehaviour
{
    public int TotalMoney;
    public Text MoneyText;

    void Start()
    {
        TotalMoney = PlayerPrefs.GetInt("TotalCurrency");
        MoneyText.text = TotalMoney.ToString();
    }
}

/// <summary>The car's engine switch; a line is written when the engine starts or stops.</summary>
public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool engineRunning = true;

    public void StartEngine()
    {
        if (!engineRunning) Debug.Log("Engine started");
        engineRunning = true;
    }

    public void KillEngine()
    {
        if (engineRunning) Debug.Log("Engine stopped");
        engineRunning = false;
    }
}

public class ColorPicker : MonoBehaviour
{
    Color current;
    public UnityEvent<Color> onValueChanged = new UnityEvent<Color>();

    public Color CurrentColor
    {
        get => current;
        set
        {
            current = value;
            onValueChanged.Invoke(value);
        }
    }
}

public class MapMarker : MonoBehaviour
{
    public bool isActive = true;
}
