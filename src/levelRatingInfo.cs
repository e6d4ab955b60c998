using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stroke count that still earns three stars, one entry per level.
/// </summary>
public class levelRatingInfo : ScriptableObject
{
    public List<LevelRatingData> myData;

    [Serializable]
    public class LevelRatingData
    {
        public string levelNumber;
        public int level3Rating;
    }
}
