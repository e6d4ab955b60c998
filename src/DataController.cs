using UnityEngine;

/// <summary>
/// Game data shared by the panels: the level's stroke score, the skin prices and the ball and game
/// states.
/// </summary>
public class DataController : SingletonBehaviour<DataController>
{
    public enum BallState { ready, flight }

    public enum GameState { Playing, RevivingCd, GameOver }

    public static BallState ballState;

    public static GameState gameState;

    public int GamePnlScore;

    /// <summary>
    /// One price per skin button, indexed by the number in the button's name.
    /// </summary>
    public int[] skinPriceArray = { 0, 100, 200, 300 };
}
