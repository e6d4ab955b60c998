/*
 * Empty plain class, not a MonoBehaviour, with no state or behaviour.
 */
using UnityEngine;

using UnityEngine.UI;

public class LevelPickShowStar {
    
}
