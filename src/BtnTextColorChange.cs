/*
 * Swaps the attached Text's colour to targetColor and back to the colour it had at Start.
 */
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;

public class BtnTextColorChange : MonoBehaviour
{
    Color initialColor;
    public Color targetColor;
    // Use this for initialization
    void Start()
    {
        // Captured only here; rollbackColor called before Start would apply the default Color
        // (0,0,0,0).
        initialColor = GetComponent<Text>().color;
        
    }


    public void changeColor()
    {
        GetComponent<Text>().color = targetColor;
    }

    public void rollbackColor()
    {
        GetComponent<Text>().color = initialColor;
        
    }

}
