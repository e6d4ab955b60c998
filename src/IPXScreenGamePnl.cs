/*
 * Same tall-screen check as IPXScreen but with a top offset of 582; a ratio of exactly 2, such as
 * 1080x2160, is left unchanged.
 */
using UnityEngine;

public class IPXScreenGamePnl : MonoBehaviour {

	void Start ()
    {
        float ratio = Screen.height * 1f / Screen.width;
        if (ratio > 2f)
        {
            GetComponent<RectTransform>().offsetMax = new Vector2(GetComponent<RectTransform>().offsetMax.x, 582);
        }
    }

}
