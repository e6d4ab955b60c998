/*
 * Passes button clicks to the game through static events, and most click methods only raise their
 * event if it has subscribers. Some act first: the next-level click loads the level numbered one
 * past the current one, and the revive buttons set the game state. The two video methods raise
 * their events only from the callback given to ShowRewardedVideo, which Advertisement passes on
 * only when a video is ready.
 */
using UnityEngine;

/// <summary>
/// UI-to-game events: the buttons call the On&lt;Panel&gt;&lt;Button&gt;Click methods here and the game
/// subscribes.
/// </summary>
public class UIMessager : SingletonBehaviour<UIMessager>
{
    public delegate void UIEventHandler();

    public static event UIEventHandler LanguageChangeEvent;
    public static event UIEventHandler SelectLevelEvent;
    public static event UIEventHandler StartGameEvent;
    public static event UIEventHandler NextLevelEvent;
    public static event UIEventHandler HintBtnClickedEvent;
    public static event UIEventHandler SucceedHintEvent;
    public static event UIEventHandler FailRevivingEvent;
    public static event UIEventHandler SucceedRevivingEvent;
    public static event UIEventHandler EscClickEvent;

    /// <summary>
    /// Both are assigned by the scene builder. The next-level click and the hint reward read them.
    /// </summary>
    public LevelOption levelOption;
    public MELoadLevelData lvlLoader;

    void Update()
    {
        // Escape is checked every frame, and GetKeyDown makes it fire once for each press.
        if (Input.GetKeyDown(KeyCode.Escape) && EscClickEvent != null)
        {
            EscClickEvent();
        }
    }

    public void OnMainMenuPnlLanguageBtnClick()
    {
        if (LanguageChangeEvent != null)
        {
            LanguageChangeEvent();
        }
    }

    public void OnMainMenuPnlSelectLevelBtnClick()
    {
        if (SelectLevelEvent != null)
        {
            SelectLevelEvent();
        }
    }

    public void OnMainMenuPnlStartBtnClick()
    {
        if (StartGameEvent != null)
        {
            StartGameEvent();
        }
    }

    public void OnGameWinPnlNextLevelBtnClick()
    {
        // The level name must parse as an integer: "1000" loads "1001". The level loads before
        // NextLevelEvent, so subscribers see the new level.
        lvlLoader.LoadLevel((int.Parse(levelOption.levelName) + 1).ToString());
        if (NextLevelEvent != null)
        {
            NextLevelEvent();
        }
    }

    public void OnGamePnlHintBtnClick()
    {
        if (HintBtnClickedEvent != null)
        {
            HintBtnClickedEvent();
        }
    }

    /// <summary>
    /// The hint is earned once the video finishes and stays earned for the level.
    /// </summary>
    public void OnGamePnlWatchVideoHintBtnClick()
    {
        Advertisement.Instance.ShowRewardedVideo(() =>
        {
            // The flag is stored per level, e.g. under "level1000Hint" for level "1000".
            PlayerPrefs.SetInt("level" + levelOption.levelName + "Hint", 1);
            if (SucceedHintEvent != null)
            {
                SucceedHintEvent();
            }
        });
    }

    public void OnRevivePnlXBtnClick()
    {
        // GameOver is set before FailRevivingEvent, so its handlers already see the final state.
        DataController.gameState = DataController.GameState.GameOver;
        if (FailRevivingEvent != null)
        {
            FailRevivingEvent();
        }
    }

    public void OnRevivePnlWatchVideoBtnClick()
    {
        Advertisement.Instance.ShowRewardedVideo(() =>
        {
            DataController.gameState = DataController.GameState.Playing;
            if (SucceedRevivingEvent != null)
            {
                SucceedRevivingEvent();
            }
        });
    }
}
