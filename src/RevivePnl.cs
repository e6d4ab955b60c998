/*
 * Revive panel that opens on TryToReviveEvent and closes when reviving either succeeds or fails.
 * While the game state is RevivingCd, Update counts up to five seconds, draining the fill image
 * and showing the whole seconds left, then reports a close-button press.
 */
using UnityEngine;
using UnityEngine.UI;

public class RevivePnl : BasePanel
{
    public Image revivingCdImg;
    public Text revivingCdTxt;

    private float timeSinceRevive;

    void OnEnable()
    {
        //添加监听
        GameMessager.TryToReviveEvent += OnPanelShowing;
        UIMessager.SucceedRevivingEvent += OnPanelClosing;
        UIMessager.FailRevivingEvent += OnPanelClosing;
    }

    void OnDisable()
    {
        //移除监听
        GameMessager.TryToReviveEvent -= OnPanelShowing;
        UIMessager.SucceedRevivingEvent -= OnPanelClosing;
        UIMessager.FailRevivingEvent -= OnPanelClosing;
    }

    /// <summary>
    /// Resetting on every show restarts the countdown, so each revive attempt gets the full five
    /// seconds.
    /// </summary>
    public override void OnPanelShowing()
    {
        base.OnPanelShowing();
        ResetRevivePnlState();
    }

    void Update()
    {
        if (DataController.gameState == DataController.GameState.RevivingCd)
        {
            //复活计时
            if (timeSinceRevive < 5f)
            {
                timeSinceRevive += Time.deltaTime;
                // At 1.2 s elapsed, the fill is 3.8 / 5 = 0.76 and the text shows ceil(3.8) = 4.
                revivingCdImg.fillAmount = (5 - timeSinceRevive) / 5f;
                revivingCdTxt.text = (Mathf.Ceil(5 - timeSinceRevive)).ToString();
            }
            else
            {
                // This runs every frame after time is up until the game state leaves RevivingCd.
                UIMessager.Instance.OnRevivePnlXBtnClick();
            }
        }
    }

    void ResetRevivePnlState()
    {
        revivingCdImg.fillAmount = 1f;
        timeSinceRevive = 0f;
        revivingCdTxt.text = (Mathf.Ceil(5 - timeSinceRevive)).ToString();
    }
}
