/*
 * On screens more than twice as tall as wide (1125x2436 gives about 2.17), sets the top offset to
 * 568 and keeps the right offset.
 */
using UnityEngine;

public class IPXScreen : MonoBehaviour {

    void Start()
    {
        float ratio = Screen.height * 1f / Screen.width;
        if (ratio > 2f)
        {
            GetComponent<RectTransform>().offsetMax = new Vector2(GetComponent<RectTransform>().offsetMax.x, 568);
        }
    }
}
