/*
 * Game panel with only BasePanel's show, close and escape behaviour.
 */
using UnityEngine;

public class GamePnl : BasePanel {

    void OnEnable () {
	
	}

    private void OnDisable()
    {

    }


}
