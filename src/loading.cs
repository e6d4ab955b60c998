/*
 * Starts loading the "Demo" scene asynchronously when this object starts.
 */
using UnityEngine;

public class loading : MonoBehaviour {

	void Start () {
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("Demo");
	}
}
