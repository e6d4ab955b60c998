/*
 * On a win, activates the video button, shows this panel and requests an interstitial, in that
 * subscription order.
 */
using UnityEngine;

public class GameWinPnl : BasePanel {
    public GameObject videoBtn;

    void OnEnable () {
        GameMessager.GameWinEvent += showVideoBtn;
        GameMessager.GameWinEvent += OnPanelShowing;
        // The method group binds to the Advertisement instance present at OnEnable; the removal in
        // OnDisable only matches if Instance is still that object.
        GameMessager.GameWinEvent += Advertisement.Instance.ShowInterstitialInDuration;


    }
    private void OnDisable()
    {
        GameMessager.GameWinEvent -= showVideoBtn;
        GameMessager.GameWinEvent -= OnPanelShowing;
        GameMessager.GameWinEvent -= Advertisement.Instance.ShowInterstitialInDuration;

    }

    private void showVideoBtn()
    {
        videoBtn.SetActive(true);
    }
}
