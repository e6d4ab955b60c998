/*
 * Disables its own Button while DataController reports the ball in flight and re-enables it once
 * the ball is ready; other ball states leave it as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseBtnHide : MonoBehaviour
{
    void Update()
    {
        if (DataController.ballState == DataController.BallState.flight)
        {
            gameObject.GetComponent<Button>().interactable = false;
        }

        if (DataController.ballState == DataController.BallState.ready)
        {
            gameObject.GetComponent<Button>().interactable = true;
        }
    }
}
