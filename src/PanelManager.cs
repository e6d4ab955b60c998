/*
 * Routes the Escape event from UIMessager to a back-navigation handler that closes or swaps
 * BasePanel instances depending on which ones are showing. Panels are assigned in the inspector,
 * and OpenPanel and ClosePanel just forward to each panel's own show and close methods. The back
 * handler checks panels in a fixed priority order and acts only on the first match, so the quit,
 * rating and shop overlays close before anything beneath them is touched.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PanelManager : MonoBehaviour
{
    public BasePanel levelpicpnl;
    public BasePanel gamepnl;
    public BasePanel mainmenupnl;
    public BasePanel gameoverpnl;
    public BasePanel gamewinpnl;
    public BasePanel shoppnl;
    public BasePanel hintpnl;
    public BasePanel ratingpnl;
    public BasePanel quitpnl;

    public MELoadLevelData lvlLoader;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means a disabled manager leaves no handler
    /// attached to the static event.
    /// </summary>
    private void OnEnable()
    {
        UIMessager.EscClickEvent += backBtn;
    }

    private void OnDisable()
    {
        UIMessager.EscClickEvent -= backBtn;
    }

    public void OpenPanel(BasePanel panel)
    {
        panel.OnPanelShowing();
    }

    public void ClosePanel(BasePanel panel)
    {
        panel.OnPanelClosing();
    }

    /// <summary>
    /// Overlays are tested before the main menu, so pressing Escape on the main menu while the quit
    /// panel is open closes that panel instead of showing it again.
    /// </summary>
    private void backBtn()
    {
        if (quitpnl.isShowing())
        {
            quitpnl.OnPanelClosing();
            return;
        }

        if(ratingpnl.isShowing())
        {
            ratingpnl.OnPanelClosing();
            return;
        }

        if(shoppnl.isShowing())
        {
            shoppnl.OnPanelClosing();
            return;
        }

        if(mainmenupnl.isShowing())
        {
            quitpnl.OnPanelShowing();
            return;
        }

        if(levelpicpnl.isShowing())
        {
            levelpicpnl.OnPanelClosing();
            mainmenupnl.OnPanelShowing();
            return;
        }

        // Inside the game panel, an open hint overlay just closes; win, game-over or plain play
        // all notify UIMessager, close the game panel, load level "1000" and show the level
        // picker.
        if(gamepnl.isShowing())
        {
            if (hintpnl.isShowing())
            {
                hintpnl.OnPanelClosing();
                return;
            }
            else if(gamewinpnl.isShowing())
            {
                UIMessager.Instance.OnMainMenuPnlSelectLevelBtnClick();
                gamewinpnl.OnPanelClosing();
                gamepnl.OnPanelClosing();
                lvlLoader.LoadLevel("1000");
                levelpicpnl.OnPanelShowing();
                return;
            }
            else if(gameoverpnl.isShowing())
            {
                UIMessager.Instance.OnMainMenuPnlSelectLevelBtnClick();
                gameoverpnl.OnPanelClosing();
                gamepnl.OnPanelClosing();
                lvlLoader.LoadLevel("1000");
                levelpicpnl.OnPanelShowing();
                return;
            }

            UIMessager.Instance.OnMainMenuPnlSelectLevelBtnClick();
            gamepnl.OnPanelClosing();
            lvlLoader.LoadLevel("1000");
            levelpicpnl.OnPanelShowing();
            return;
        }

    }

}
