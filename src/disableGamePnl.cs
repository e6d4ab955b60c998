using UnityEngine;

public class disableGamePnl : MonoBehaviour {

    public CanvasGroup gamePnl;

    /// <summary>
    /// Both methods are empty, so gamePnl is never changed through them.
    /// </summary>
    public void gamePnlUnblocksRaycasts()
    {
    }
    public void gamePnlBlocksRaycasts()
    {
    }

}
