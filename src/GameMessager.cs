/*
 * Passes game-side happenings to the UI through static events. Each raise method checks its event
 * for subscribers and invokes it with the given argument. Because the events are static, panels
 * subscribe without an instance, while raising goes through GameMessager.Instance. Two methods do
 * more than relay: a win is always followed by DoubleRewardEvent, and TryToRevive sets the revive
 * countdown state before notifying.
 */
using UnityEngine;

/// <summary>
/// Game-to-UI events: the game raises them through the methods here and the panels subscribe.
/// </summary>
public class GameMessager : SingletonBehaviour<GameMessager>
{
    public delegate void GameEventHandler();
    public delegate void GetCoinEventHandler(int coinsNum);
    public delegate void GetScoreEventHandler(int score);
    public delegate void GameWinRateStarEventHandler(int stars);
    public delegate void UpdateLevelPickImgEventHandler(string level);

    public static event GetCoinEventHandler GetCoinEvent;
    public static event GetScoreEventHandler GetScoreEvent;
    public static event GameWinRateStarEventHandler GameWinRateStarEvent;
    public static event GameEventHandler GameWinEvent;
    public static event GameEventHandler GameOverEvent;
    public static event UpdateLevelPickImgEventHandler UpdateLevelPickImgEvent;
    public static event GameEventHandler LastLevelEvent;
    public static event GameEventHandler TryToReviveEvent;
    public static event GameEventHandler DoubleRewardEvent;

    public void GameToUI_GetCoinEvent(int coinsNum)
    {
        // The null check skips raising when nothing has subscribed, since invoking a null event
        // would throw.
        if (GetCoinEvent != null)
        {
            GetCoinEvent(coinsNum);
        }
    }

    public void GameToUI_GetScoreEvent(int score)
    {
        if (GetScoreEvent != null)
        {
            GetScoreEvent(score);
        }
    }

    public void updateGameWinRating(int stars)
    {
        if (GameWinRateStarEvent != null)
        {
            GameWinRateStarEvent(stars);
        }
    }

    /// <summary>
    /// The double reward is offered after the win, so its panel opens over the win panel.
    /// </summary>
    public void GameToUI_GameWinEvent()
    {
        if (GameWinEvent != null)
        {
            GameWinEvent();
        }
        // This runs even when GameWinEvent has no subscribers, and always after the win handlers
        // have finished.
        GameToUI_DoubleRewardEvent();
    }

    public void GameToUI_GameOverEvent()
    {
        if (GameOverEvent != null)
        {
            GameOverEvent();
        }
    }

    public void updateLevelPickImg(string level)
    {
        if (UpdateLevelPickImgEvent != null)
        {
            UpdateLevelPickImgEvent(level);
        }
    }

    public void GameToUI_LastLevelEvent()
    {
        if (LastLevelEvent != null)
        {
            LastLevelEvent();
        }
    }

    public void GameToUI_TryToReviveEvent()
    {
        // The state is set before the event, so the revive handlers already see RevivingCd.
        DataController.gameState = DataController.GameState.RevivingCd;
        if (TryToReviveEvent != null)
        {
            TryToReviveEvent();
        }
    }

    public void GameToUI_DoubleRewardEvent()
    {
        if (DoubleRewardEvent != null)
        {
            DoubleRewardEvent();
        }
    }
}
