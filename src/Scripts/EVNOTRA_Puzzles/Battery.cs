/*
 * Holds a counter that Increment steps, lighting the first currentValue child rows and wrapping
 * past maxValue. CheckAnswer compares the counter with answerValue. Every child is read as a
 * BatteryLightRow.
 */
using UnityEngine;

public class Battery : MonoBehaviour
{

    public int answerValue;
    public int maxValue;
    public int currentValue;


    /// <summary>
    /// Set through SetDefaultColor. ResetLights gives each row this color before turning it off.
    /// </summary>
    Color defaultColor;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ActiveAllLights()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.GetComponent<BatteryLightRow>().LightOn();
        }
    }
    public void Increment()
    {
        // Example: with maxValue 3 and currentValue 3, the counter becomes 4 and exceeds the
        // maximum, so it wraps to 0, every row goes dark, and the loop below lights none.
        currentValue++;
        if (currentValue > maxValue)
        {
            currentValue = 0;
            ResetLights();
        }
        // Each row with index below currentValue is lit, so maxValue must not exceed the number of
        // child rows.
        for (int i = 0; i < currentValue; i++)
        {
            Transform child = transform.GetChild(i);
            child.GetComponent<BatteryLightRow>().LightOn();
        }
    }

    void ResetLights()
    {
        currentValue = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.GetComponent<BatteryLightRow>().SetColor(defaultColor);
            child.GetComponent<BatteryLightRow>().LightOff();
        }
    }

    /// <summary>
    /// Invoke finds ResetLights by its name, so renaming that method silently stops the reset.
    /// </summary>
    public void ResetValue(float time)
    {
        Invoke("ResetLights", time);
    }

    public bool CheckAnswer()
    {
        return currentValue == answerValue;
    }

    public void SetColor(Color color)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.GetComponent<BatteryLightRow>().SetColor(color);
        }
        // A row's SetColor only stores the color, so relighting the first currentValue rows is
        // what shows it. Unlit rows keep their gray until they are lit again.
        for (int i = 0; i < currentValue; i++)
        {
            Transform child = transform.GetChild(i);
            child.GetComponent<BatteryLightRow>().LightOn();
        }
    }

    public void SetDefaultColor(Color color)
    {
        defaultColor = color;
    }
}
