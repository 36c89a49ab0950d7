/*
 * Connects a ColorPicker to a car material: picker changes are written to the material's _Color,
 * and the material's color from before the swap is kept so it can be restored.
 */
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;

public class ColorPickerTester : MonoBehaviour
{
    public Material selectedCarMat;
    public ColorPicker picker;

    public Color carDefaultColor;
    public Color Color;

    public int a;

    private void Awake()
    {
        Color = carDefaultColor;
    }

    // Use this for initialization
    void Start () {

        // The listener reads the selectedCarMat field on each change, so after SetNextCarMaterial
        // edits go to the new material.
        picker.onValueChanged.AddListener(delegate (Color color) {
            Color = color;

            selectedCarMat.SetColor("_Color", Color);
            Debug.Log("asfafa");
        });
        picker.CurrentColor = Color;
	}

    public void SetNextCarMaterial(Material selectedCarMat)
    {
        // Captured before reassigning, so SetBackDefaultColor restores this material's own prior
        // color.
        carDefaultColor = selectedCarMat.GetColor("_Color");
        this.selectedCarMat = selectedCarMat;
        Color = carDefaultColor;
    }

    public void SetBackDefaultColor()
    {
        selectedCarMat.SetColor("_Color", carDefaultColor);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
