using UnityEngine;

public class disableGamePnl : MonoBehaviour {

    public CanvasGroup gamePnl;

    /// <summary>
    /// Pausing stops the game panel blocking raycasts and resuming turns it back on.
    /// </summary>
    public void gamePnlUnblocksRaycasts()
    {
        gamePnl.blocksRaycasts = false;
    }
    public void gamePnlBlocksRaycasts()
    {
        gamePnl.blocksRaycasts = true;
    }

}
