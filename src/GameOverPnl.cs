/*
 * On game over or a failed revive, shows this panel and then asks Advertisement for an
 * interstitial; both handlers run for either event, in subscription order.
 */
using UnityEngine;

public class GameOverPnl : BasePanel {

    private void OnEnable()
    {
        GameMessager.GameOverEvent += OnPanelShowing;
        UIMessager.FailRevivingEvent += OnPanelShowing;
        GameMessager.GameOverEvent += showAD;
        UIMessager.FailRevivingEvent += showAD;

    }
    private void OnDisable()
    {
        GameMessager.GameOverEvent -= OnPanelShowing;
        UIMessager.FailRevivingEvent -= OnPanelShowing;
        GameMessager.GameOverEvent -= showAD;
        UIMessager.FailRevivingEvent -= showAD;

    }

    private void showAD()
    {
        Advertisement.Instance.ShowInterstitialInDuration();
    }
}
