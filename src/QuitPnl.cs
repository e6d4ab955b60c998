/*
 * Quit panel whose button handler ends the application through Application.Quit.
 */
using UnityEngine;

public class QuitPnl : BasePanel
{
    void OnEnable(){}

    void OnDisable(){}

    public void QuitGame()
    {
        Application.Quit();
    }
}
