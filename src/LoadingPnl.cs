/*
 * Startup sequence: the panel is visible from Awake and is hidden by an Invoke scheduled in Start,
 * which also raises FinishLoadingEvent. Half a second after Start, StartLoadingEvent is raised for
 * listeners such as LevelPickImg. Both events are static, so any object that has subscribed
 * receives them.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPnl : MonoBehaviour {

    public delegate void StartLoadingEventHandler();

    public static event StartLoadingEventHandler StartLoadingEvent;

    public delegate void FinishLoadingEventHandler();
    public static event FinishLoadingEventHandler FinishLoadingEvent;


    private void Awake()
    {
        GetComponent<CanvasGroup>().alpha = 1;
        GetComponent<CanvasGroup>().interactable = true;
        GetComponent<CanvasGroup>().blocksRaycasts = true;

    }
    void Start () {
        // Invoke defers the hide instead of running it inside Start; startload follows 0.5 s
        // later.
        Invoke("HideLoadingPnlDelay", 0f);
        Invoke("startload", 0.5f);
        
    }
  
    void HideLoadingPnlDelay()
    {
        GetComponent<CanvasGroup>().alpha = 0f;
        GetComponent<CanvasGroup>().interactable = false;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        // Raising an event with no subscribers would throw, hence the null checks.
        if (FinishLoadingEvent != null)
        {
            FinishLoadingEvent();
        }
    }
    void startload()
    {
        if (StartLoadingEvent != null)
        {
            StartLoadingEvent();
        }
    }
}
