/*
 * Sets this body's gravity scale to 1 on any score event, listening only while the component is
 * enabled.
 */
using UnityEngine;

public class rigBlock : MonoBehaviour {

	private void OnEnable()
    {
        GameMessager.GetScoreEvent += new GameMessager.GetScoreEventHandler(addgravity);
    }

    private void OnDisable()
    {
        GameMessager.GetScoreEvent -= new GameMessager.GetScoreEventHandler(addgravity);
    }

    void addgravity(int x)
    {
        this.GetComponent<Rigidbody2D>().gravityScale = 1;
    }
}
