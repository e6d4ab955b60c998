using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Sits on the LevelOption object and lays out a level from StreamingAssets/&lt;name&gt;.txt, a line
/// "objectName x y" for each of its children that the level uses.
/// </summary>
public class MELoadLevelData : MonoBehaviour
{
    public void LoadLevel(string name)
    {
        string filePath = Application.streamingAssetsPath + "/" + name + ".txt";
        // No data file means the game is past its last level.
        if (!File.Exists(filePath))
        {
            GameMessager.Instance.GameToUI_LastLevelEvent();
            return;
        }

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        foreach (string line in File.ReadAllLines(filePath))
        {
            string[] fields = line.Split(' ');
            if (fields.Length == 3)
            {
                PlaceObject(fields[0], float.Parse(fields[1], CultureInfo.InvariantCulture), float.Parse(fields[2], CultureInfo.InvariantCulture));
            }
        }

        GetComponent<LevelOption>().levelName = name;
        // gameState saves the level's best stars under this key.
        PlayerPrefs.SetString("Curlvl", "level" + name + "Best");
        DataController.Instance.GamePnlScore = 0;
        DataController.ballState = DataController.BallState.ready;
        DataController.gameState = DataController.GameState.Playing;
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Bodies wait without gravity for the first stroke.
    /// </summary>
    private void PlaceObject(string objectName, float x, float y)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.name == objectName)
            {
                child.position = new Vector3(x, y, child.position.z);
                child.gameObject.SetActive(true);
                Rigidbody2D body = child.GetComponent<Rigidbody2D>();
                if (body != null)
                {
                    body.bodyType = RigidbodyType2D.Dynamic;
                    body.gravityScale = 0f;
                }
            }
        }
    }
}
