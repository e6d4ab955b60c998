/*
 * Handles the hint button. Each press first counts toward a rating prompt; if no prompt is shown,
 * it loads the level's hint image from StreamingAssets, or reuses the cached one for the same
 * level. It then shows the panel straight away if that level's hint is already unlocked, or
 * otherwise asks UIMessager to start the video-for-hint flow, and SucceedHintEvent later shows the
 * panel.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class HintPnl : BasePanel {
    public LevelOption level;

    public RawImage hintImg;

    public RatingPnl ratingPnl;

    /// <summary>
    /// lastTexture and loadedTexturename cache the last hint loaded, so repeat presses on the same
    /// level skip the file load.
    /// </summary>
    private Texture2D lastTexture;

    private string loadedTexturename;

    private int videoBtnClicked;

    void OnEnable()
    {
        UIMessager.HintBtnClickedEvent += watchADBeforeHint;
        UIMessager.SucceedHintEvent += OnPanelShowing;

    }
    private void OnDisable()
    {
        UIMessager.HintBtnClickedEvent -= watchADBeforeHint;
        UIMessager.SucceedHintEvent -= OnPanelShowing;


    }
    
    /// <summary>
    /// Increments the persistent "videoBtnClicked" counter on every call; when "rated" is 0 and the
    /// count reaches 3, 10 or 20, it shows the rating panel and returns true. Example: the third
    /// press ever shows the rating panel instead of a hint.
    /// </summary>
    private bool mayShowRating()
    {
        videoBtnClicked = PlayerPrefs.GetInt("videoBtnClicked");
        videoBtnClicked = videoBtnClicked + 1;
        PlayerPrefs.SetInt("videoBtnClicked", videoBtnClicked);
        if (PlayerPrefs.GetInt("rated") == 0) {
            if (videoBtnClicked == 3 || videoBtnClicked == 10 || videoBtnClicked == 20)
            {
                ratingPnl.OnPanelShowing();
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// A press that shows the rating panel does nothing else; the next press goes on to the hint.
    /// </summary>
    private void watchADBeforeHint()
    {
        if (!mayShowRating())
        {
            // string.Equals accepts null, so on the first press, with nothing cached, the image is
            // loaded from disk.
            if (string.Equals(loadedTexturename, level.levelName))
            {
                hintImg.texture = lastTexture;
            }
            else
            {
                updateHintImg();
            }
            // For a levelName of 1005 the key is "level1005Hint"; a value of 1 means the hint is
            // unlocked and no video is needed.
            int isHinted = PlayerPrefs.GetInt("level" + level.levelName + "Hint", 0);
            if (isHinted == 1)
            {
                this.OnPanelShowing();
            }
            else
            {
                UIMessager.Instance.OnGamePnlWatchVideoHintBtnClick();
            }
        }
           
        
    }


    private void updateHintImg()
    {
        string filePath = Application.streamingAssetsPath + "/" + level.levelName + "h.png";
        StartCoroutine(loadStreamingImg(filePath));


    }

    public IEnumerator loadStreamingImg(string Path)
    {
        WWW localFile = new WWW(Path);
        // The load is asynchronous, so a panel shown straight away by the caller still displays
        // the previous texture until this completes.
        yield return localFile;
        Texture2D texture = localFile.texture;
        localFile.Dispose();
        hintImg.texture = texture;
        lastTexture = texture;
        loadedTexturename = level.levelName;
        texture = null;
        // Frees assets nothing references any more, which can include a hint texture this call
        // just replaced.
        Resources.UnloadUnusedAssets();
    }

    private void changeImg()
    {
        int levelUnityResourceint;
        int.TryParse(level.levelName,out levelUnityResourceint);
        levelUnityResourceint = levelUnityResourceint - 1000;
    }
}
