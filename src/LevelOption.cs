using UnityEngine;

/// <summary>
/// Holds the name of the level being played, e.g. "1000".
/// </summary>
public class LevelOption : MonoBehaviour
{
    public string levelName;
}
