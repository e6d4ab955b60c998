/*
 * Fills a level thumbnail RawImage from a PNG named after levelName in persistentDataPath. Loading
 * starts the first time the thumbnail is visible to the main camera, at StartLoadingEvent for
 * levels below 1040, and whenever UpdateLevelPickImgEvent names this level. The loaded flag stops
 * the visibility check from loading again. Images wider than 200 pixels are resampled to 154x259
 * before display.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;

public class LevelPickImg : MonoBehaviour {
    public string levelName;

    /// <summary>
    /// Set once any load starts; Update loads only while this is false, and nothing here clears it.
    /// </summary>
    private bool loaded;

    private Texture2D m_myTexture;


    private void Awake()
    {
        
    }

    private void OnEnable()
    {
        LoadingPnl.StartLoadingEvent += initialLoad ;
        GameMessager.UpdateLevelPickImgEvent += updateImg;
    }
    private void OnDisable()
    {
        LoadingPnl.StartLoadingEvent -= initialLoad;
        GameMessager.UpdateLevelPickImgEvent -= updateImg;
    }
    private void Update()
    {
        // Checked each frame until a load starts; Camera.main must exist.
        if (!loaded && gameObject.GetComponent<RectTransform>().IsVisibleFrom(Camera.main))
        {
            loaded = true;
            loadSS2();
        }

    }

    private void initialLoad()
    {
        int levelInt;
        int.TryParse(levelName,out levelInt);
        // Example: "1025" parses to 1025 and loads now; "1040" or later waits until visible. A
        // non-numeric name parses to 0 and also loads here.
        if (levelInt < 1040)
        {
            loaded = true;
            loadSS2();
        }

    }

    private void initialLoad2()
    {
        int levelNameInt;
        int.TryParse(levelName,out levelNameInt);
        if (levelNameInt >= 1020)
        {
            loaded = true;
            loadSS();
        }
    }

    public void updateImg(string Level)
    {
        // Culture-sensitive compare; a match reloads even when loaded is already true, so a
        // replaced file on disk is picked up.
        if (string.Compare(Level,levelName) == 0)
        {
            Debug.Log("update pick Img:" + Level);
            loadSS2();
            loaded = true;
        }
    }

    public void loadSS2()
    {

        string fileName = Application.persistentDataPath + "/" + levelName + ".png";
        // A missing file leaves the image unchanged with no error, and since callers have set
        // loaded it isn't retried on visibility.
        if (File.Exists(fileName))
        {
            loadPersisImg(fileName);
        }
        

    }

    public void loadSS()
    {
        
            string fileName = Application.persistentDataPath + "/" + levelName + ".png";
        if (File.Exists(fileName))
            {
                string path = "file://" + fileName;
                StartCoroutine(loadStreamingImg(path));
            }
        
        
    }

    public void loadPersisImg(string Path)
    {
        // LoadImage resizes this 1x1 texture to the PNG's real dimensions.
        Texture2D texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
        ImageConversion.LoadImage(texture, File.ReadAllBytes(Path));
        // A 750-pixel-wide image becomes 154x259 whatever its aspect ratio; one 200 wide or less
        // is shown as loaded.
        if(texture.width > 200)
        {
            texture = ScaleTexture(texture, 154, 259);
        }
        gameObject.GetComponent<RawImage>().texture = texture;
        texture = null;
        // Frees textures nothing references any more, such as the thumbnail this RawImage held
        // before.
        Resources.UnloadUnusedAssets();


    }

    public IEnumerator loadStreamingImg(string Path)
    {

        
        WWW localFile = new WWW(Path);
        yield return localFile;
        StartCoroutine(copyTextureAsync(localFile.texture, false, finishedCopying));
    }



    /// <summary>
    /// Copies pixel by pixel, yielding a frame every 5000 pixels. A 154x259 image (39,886 pixels)
    /// yields 7 times, then calls Apply once, assigns the RawImage and invokes the callback.
    /// </summary>
    private IEnumerator copyTextureAsync(Texture2D source, bool useMipMap = false, System.Action callBack = null)
    {
        int loopCounter = 0;
        int heightSize = source.height;
        int widthSize = source.width;

        m_myTexture = new Texture2D(widthSize, heightSize, source.format, useMipMap);

        for (int y = 0; y < heightSize; y++)
        {
            for (int x = 0; x < widthSize; x++)
            {
                Color tempSourceColor = source.GetPixel(x, y);
                m_myTexture.SetPixel(x, y, tempSourceColor);
                loopCounter++;
                if (loopCounter % 5000 == 0)
                {
                    yield return null;
                }
            }
        }
        m_myTexture.Apply();
        this.gameObject.GetComponent<RawImage>().texture = m_myTexture;

        if (callBack != null)
        {
            callBack();
        }
    }

    private void finishedCopying()
    {
        Resources.UnloadUnusedAssets();
        Debug.Log("Finished Copying Texture");
    }
    /// <summary>
    /// Bilinear resample: incX simplifies to 1/targetWidth, so pixel px samples u = (px %
    /// targetWidth)/targetWidth and v = row/targetHeight. For 154x259, px 155 is column 1, row 1,
    /// giving u ≈ 0.0065 and v ≈ 0.0039.
    /// </summary>
    private Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
    {
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);
        // Supplies only an array of targetWidth*targetHeight entries, laid out row by row from the
        // bottom.
        Color[] rpixels = result.GetPixels(0);
        float incX = (1.0f / source.width) * ((float)source.width / targetWidth);
        float incY = (1.0f / source.height) * ((float)source.height / targetHeight);
        for (int px = 0; px < rpixels.Length; px++)
        {
            rpixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth),
                                                   incY * Mathf.Floor(px / targetWidth));
        }
        result.SetPixels(rpixels, 0);
        result.Apply();
        return result;

    }

}
