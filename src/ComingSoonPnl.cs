/*
 * Shows this panel whenever LastLevelEvent is raised, listening only while enabled.
 */
using UnityEngine;

public class ComingSoonPnl : BasePanel {

    private void OnEnable()
    {
        GameMessager.LastLevelEvent += OnPanelShowing;

    }
    private void OnDisable()
    {
        GameMessager.LastLevelEvent -= OnPanelShowing;
    }
}
