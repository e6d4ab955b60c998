/*
 * On a game win, hides its Image by zeroing the alpha, then after half a second makes it opaque
 * and scales it from 3 down to 1 over one second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class winPassAnim : MonoBehaviour
{

    void OnEnable()
    {
        GameMessager.GameWinEvent += playAnim;
    }

    void OnDisable()
    {
        GameMessager.GameWinEvent -= playAnim;
    }

    private void playAnim()
    {
        // Hiding the image right away keeps it out of view during the 0.5 s delay.
        gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        StartCoroutine(PassAnim());

    }

     public IEnumerator PassAnim()
    {
        // 解决：会在动画未播放前出现奖励ui
        yield return new WaitForSeconds(0.5f);      
        gameObject.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        transform.localScale = new Vector3(3, 3, 3);
        transform.DOScale(new Vector3(1, 1, 1), 1f);      
    }
}
