/*
 * Keeps the in-game score label equal to DataController.GamePnlScore: score events add to it, and
 * starting a game or the next level redraws it.
 */
using UnityEngine;

using UnityEngine.UI;

public class GamePnlScoreTxt : MonoBehaviour {

    private void OnEnable()
    {
        GameMessager.GetScoreEvent += GetScore;
        UIMessager.StartGameEvent += ShowGameScoreWhenStartGame;
        UIMessager.NextLevelEvent += ShowGameScoreWhenStartGame;

    }
    private void OnDisable()
    {
        GameMessager.GetScoreEvent -= GetScore;
        UIMessager.StartGameEvent -= ShowGameScoreWhenStartGame;
        UIMessager.NextLevelEvent -= ShowGameScoreWhenStartGame;

    }

    void GetScore(int score)
    {
        // Adds to the shared total in DataController; nothing here resets it, so a new game shows
        // whatever that total holds.
        DataController.Instance.GamePnlScore += score;

        GetComponent<Text>().text = DataController.Instance.GamePnlScore.ToString();
    }

    void ShowGameScoreWhenStartGame()
    {
        GetComponent<Text>().text = DataController.Instance.GamePnlScore.ToString();


    }
}
