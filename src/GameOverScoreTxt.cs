/*
 * On a win or a failed revive, writes the session score from DataController with a label and font
 * chosen by the stored language.
 */
using UnityEngine;

using UnityEngine.UI;

public class GameOverScoreTxt : MonoBehaviour {

    public Font CHNFont;

    public Font FT57;

    private void OnEnable()
    {
        GameMessager.GameWinEvent += UpdateScoreText;
        UIMessager.FailRevivingEvent += UpdateScoreText;

    }
    private void OnDisable()
    {
        GameMessager.GameWinEvent -= UpdateScoreText;
        UIMessager.FailRevivingEvent-= UpdateScoreText;

    }

    /// <summary>
    /// Language 0 picks "Score" and FT57, 1 picks the Chinese label and CHNFont; any other value
    /// leaves the label empty and the font unchanged.
    /// </summary>
    private void UpdateScoreText()
    {
        string scoreText = string.Empty;
        Text thisText = GetComponent<Text>();
        if (PlayerPrefs.GetInt("language") == 0)
        {
            scoreText = "Score  ";
            thisText.font = FT57;
        }
        else if (PlayerPrefs.GetInt("language") == 1)
        {
            scoreText = "杆数  ";
            thisText.font = CHNFont;
        }
        thisText.text = scoreText + DataController.Instance.GamePnlScore;
    }
}
