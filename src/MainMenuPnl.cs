/*
 * When loading finishes, shows the main menu, then asks Advertisement for a Chartboost
 * interstitial and an AdMob banner, in that order.
 */
using UnityEngine;

using UnityEngine.UI;

public class MainMenuPnl : BasePanel {

    private void OnEnable()
    {
        LoadingPnl.FinishLoadingEvent += OnPanelShowing;
        // Binds to the Advertisement instance present at OnEnable; the removal in OnDisable only
        // matches that same instance.
        LoadingPnl.FinishLoadingEvent += Advertisement.Instance.ShowChartboostInterstitial;
        LoadingPnl.FinishLoadingEvent += Advertisement.Instance.ShowAdmobBar;

    }
    private void OnDisable()
    {
        LoadingPnl.FinishLoadingEvent -= OnPanelShowing;
        LoadingPnl.FinishLoadingEvent -= Advertisement.Instance.ShowChartboostInterstitial;
        LoadingPnl.FinishLoadingEvent -= Advertisement.Instance.ShowAdmobBar;

    }
}
