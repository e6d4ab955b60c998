using UnityEngine;

/// <summary>
/// Sits on ball1: a tap on the play area while the game panel takes input and the ball can move
/// is one stroke.
/// </summary>
public class BallStroke : MonoBehaviour
{
    public CanvasGroup gamePnl;

    void Update()
    {
        if (Input.GetMouseButtonUp(0) && gamePnl.alpha == 1 && gamePnl.blocksRaycasts
            && GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Dynamic)
        {
            GameMessager.Instance.GameToUI_GetScoreEvent(1);
            DataController.ballState = DataController.BallState.flight;
        }
    }
}
