/*
 * The first instance to run Start keeps itself across scene loads; later ones remove themselves.
 */
using UnityEngine;

public class MainUISystemSingleton : MonoBehaviour {
    public static MainUISystemSingleton Instance;
    // Use this for initialization
    void Start () {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // Destroy(this) removes only this component, not its GameObject.
            Destroy(this);
        }
	}

}
