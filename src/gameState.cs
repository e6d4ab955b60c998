/*
 * Ends a level when a ball touches the other ball or the death area. It freezes the bodies, blocks
 * the game panel, and plays sound and particles; on a win it also turns the score into stars and
 * coins. After a delay, either outcome captures a screen-centred rectangle into the win or
 * game-over image, then re-enables the panel and raises the UI event. A win that matches or beats
 * the stored best rating also saves a 165x270 PNG of the capture. Start must find every scene
 * object by tag or name before any collision arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gameState : MonoBehaviour {

    public RawImage gamewinSS, gameoverSS;
    public RectTransform ssarea;
    private Canvas canvas;
    public LevelOption levelOption;
    private GameObject ball1, ball2;
    private ParticleSystem spark;
    private ParticleSystem sparkRed;
    private Texture2D screenShot;
    private GameObject gamePnl;
    private ParticleSystem heart;
    public Text winCoins;

    /// <summary>
    /// Each lookup calls GetComponent on a found object, so a missing tag or name throws here and
    /// leaves later fields unset.
    /// </summary>
    void Start () {
        gamewinSS = GameObject.FindGameObjectWithTag("gamewinSS").GetComponent<RawImage>();
        gameoverSS = GameObject.FindGameObjectWithTag("gameoverSS").GetComponent<RawImage>();
        ssarea = GameObject.FindGameObjectWithTag("ssArea").GetComponent<RectTransform>();
        canvas = GameObject.Find("Canvas2").GetComponent<Canvas>();
        levelOption = GameObject.Find("LevelOption").GetComponent<LevelOption>();
        winCoins = GameObject.Find("coinText2").GetComponent<Text>();
        heart = GameObject.Find("heart").GetComponent<ParticleSystem>();

        ball1 = GameObject.FindGameObjectWithTag("ball1");
        ball2 = GameObject.FindGameObjectWithTag("ball2");
        gamePnl = GameObject.Find("GamePnl");

        spark = GameObject.FindGameObjectWithTag("spark").GetComponent<ParticleSystem>();
        sparkRed = GameObject.Find("SparksRed").GetComponent<ParticleSystem>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "ball2"){
            Debug.Log("WIN!");
            AudioController.Instance.PlayWinTouchSoundEffect();
            // Static bodies stop physics from moving either ball while the delayed win capture
            // runs.
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            collision.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;

            // Input stays off until the end-of-sequence coroutine sets interactable back to true.
            gamePnl.GetComponent<CanvasGroup>().interactable = false;

            // The heart burst is placed at the midpoint between the two colliding bodies.
            heart.transform.position = new Vector3(
                    (this.gameObject.transform.position.x + collision.transform.position.x) / 2,
                    (this.gameObject.transform.position.y + collision.transform.position.y) / 2,
                    0);
            heart.Play();

            int starrate;
            starrate = new rating().rateStars(levelOption.levelName);
            // The coin rate is 2 per unit, or 10 when the stars strictly beat the stored best;
            // total is (stars + 2) * rate, e.g. 3 stars over a best of 2 gives 5 * 10 = 50,
            // otherwise 5 * 2 = 10.
            int addedCoins = 2;            
            if (starrate > PlayerPrefs.GetInt("level" + levelOption.levelName + "Best", 0))
            {
                addedCoins = 10;
            }
            int totalCoins = (starrate + 2) * addedCoins;
            winCoins.text = "+" + totalCoins.ToString();
            //Stores the info so we can use it for the coins counting (actual adding them to the player)
            PlayerPrefs.SetInt("CoinsThisTurn", totalCoins);

            GameMessager.Instance.GameToUI_GetCoinEvent(totalCoins);
            GameMessager.Instance.updateGameWinRating(starrate);
            PlayerPrefs.SetInt("level"+levelOption.levelName+"Pass", 1);
            // The capture rectangle is computed now from the current screen size and canvas scale,
            // not when the coroutine fires.
            StartCoroutine(winning(translateRect(ssarea), starrate));
        }
        else if(collision.gameObject.tag == "dieArea"){
            Debug.Log("DIE!");
            
            ball1.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            ball2.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            gamePnl.GetComponent<CanvasGroup>().interactable = false;

            AudioController.Instance.PlayLostTouchSoundEffect();

            // The spark colour follows the tag of the ball carrying this script; any other tag
            // plays no sparks.
            if(gameObject.tag == "ball1"){
                spark.transform.position = gameObject.transform.position;
                spark.Play();
            }
            else if(gameObject.tag == "ball2"){
                sparkRed.transform.position = gameObject.transform.position;
                sparkRed.Play();
            }
            StartCoroutine(WaitToDie(1.0f, translateRect(ssarea)));
        }
    }

    /// <summary>
    /// Only the RectTransform's size is used, scaled to pixels by the canvas scale factor, and the
    /// result is centred on the screen. For example, 300x400 at scale 2 on a 1080x1920 screen gives
    /// 600x800 at left 240, bottom 560.
    /// </summary>
    public Rect translateRect(RectTransform rectT)
    {       
        float width = rectT.rect.width * canvas.scaleFactor;
        float height = rectT.rect.height * canvas.scaleFactor;
        float halfScreenWidth= Screen.width * 0.5f;
        float halfScreenHeight = Screen.height * 0.5f;
        float left = halfScreenWidth - width * 0.5f;
        float bottom = halfScreenHeight - height * 0.5f;
        Rect rect = new Rect{
            x = left,
            y = bottom,
            width = width,
            height = height,
        };
        return rect;
    }

    /// <summary>
    /// Writes the scaled capture to the streaming assets folder, named after the current level.
    /// </summary>
    public void takeSS(){
        StartCoroutine(sstake2(translateRect(ssarea)));
    }

    /// <summary>
    /// A tie with the stored best (default 0) still rewrites it and returns true, so an equal
    /// rating also triggers a save.
    /// </summary>
    bool compareAndSaveBestStars(int stars, string levelNumber)
    {
        if (stars >= PlayerPrefs.GetInt("level" + levelNumber + "Best", 0))
        {
            PlayerPrefs.SetInt("level" + levelNumber + "Best", stars);
            return true;           
        }
        return false;
    }

    /// <summary>
    /// The heart is offset 0.8 units from the midpoint along a perpendicular whose y is never
    /// negative, and it is turned to the line between the balls. Adding 180 degrees when that line
    /// points left keeps it upright. With balls at (2,0) and (0,0), it lands at (1,0.8) with angle
    /// 0.
    /// </summary>
    void playAnim(GameObject ball1, GameObject ball2){
        Vector2 oldOrigin = new Vector2(ball1.transform.position.x - ball2.transform.position.x, ball1.transform.position.y - ball2.transform.position.y);
        oldOrigin.Normalize();
        Vector2 center = new Vector2((ball1.transform.position.x + ball2.transform.position.x) / 2, (ball1.transform.position.y + ball2.transform.position.y) / 2);
        float rotation = Mathf.Atan2(ball1.transform.position.y - ball2.transform.position.y,
         ball1.transform.position.x - ball2.transform.position.x);
        rotation = rotation / Mathf.PI * 180;
        float oU = oldOrigin.x;
        float oV = oldOrigin.y;
        Vector2 newOrigin;
        if (oU >= 0)
        {
            newOrigin = new Vector2(-oV, oU);
            heart.transform.eulerAngles = new Vector3(0,0,rotation);
        }
        else
        {
            newOrigin = new Vector2(oV, -oU);
            heart.transform.eulerAngles = new Vector3(0, 0, rotation + 180);
        }
        var middle = 0.8f * newOrigin + center;
        heart.transform.position = new Vector3(middle.x, middle.y, -5f);
    }

    /// <summary>
    /// Waiting for end of frame makes ReadPixels read the fully rendered frame.
    /// </summary>
    IEnumerator WaitToDie(float waitTime, Rect rect) 
    {
        yield return new WaitForSeconds(waitTime);
        yield return new WaitForEndOfFrame();
        screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();        
        gameoverSS.texture = screenShot;

        gamePnl.GetComponent<CanvasGroup>().interactable = true;
        // Time is frozen only after the wait, because WaitForSeconds counts scaled time and would
        // never finish at time scale 0.
        Time.timeScale = 0f;
        GameMessager.Instance.GameToUI_GameOverEvent();
        AudioController.Instance.PlayGameOverSoundEffect();
        screenShot = null;
        Resources.UnloadAsset(screenShot);
    }

    IEnumerator sstake2(Rect rect) 
    {
        yield return new WaitForEndOfFrame();
        screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();
        screenShot= ScaleTexture(screenShot, 165, 270);

        string filename = Application.streamingAssetsPath + "/" +levelOption.levelName+".png";
        File.WriteAllBytes(filename, screenShot.EncodeToPNG());
    }

    public Texture2D CaptureScreen(Rect rect)
    {
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();
        return screenShot;
    }
    
    /// <summary>
    /// Waits 0.7 s of scaled time, then captures at end of frame as the lose path does.
    /// </summary>
    IEnumerator winning(Rect rect, int stars) 
    {
        yield return new WaitForSeconds(0.7f);   
        yield return new WaitForEndOfFrame();
        screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();
        gamewinSS.texture = screenShot;

        if (compareAndSaveBestStars(stars, levelOption.levelName))
        {
            // The texture is passed as an argument, so clearing the shared field below does not
            // affect the save.
            StartCoroutine(saveSS(screenShot));
        }
        gamePnl.GetComponent<CanvasGroup>().interactable = true;
        GameMessager.Instance.GameToUI_GameWinEvent();
        AudioController.Instance.PlayGameWinSoundEffect();

        screenShot = null;
        Resources.UnloadAsset(screenShot);
    }

    IEnumerator saveSS(Texture2D screenShot1) {
        // Yields one frame so the resize and PNG encode run after this frame's win UI work.
        yield return null;
        screenShot = ScaleTexture(screenShot1, 165, 270);
        byte[] bytes = screenShot.EncodeToPNG();
        string filename = Application.persistentDataPath + "/" + levelOption.levelName + ".png";
        File.WriteAllBytes(filename, bytes);
        // Tells the level picker to reload this level's picture from the file just written.
        GameMessager.Instance.updateLevelPickImg(levelOption.levelName);
        screenShot1 = null;
        screenShot= null;
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

 /// <summary>
 /// Resamples bilinearly into a mipmapped texture of the source format.
 /// </summary>
 Texture2D ScaleTexture(Texture2D source,int targetWidth,int targetHeight) {
        Texture2D result=new Texture2D(targetWidth,targetHeight,source.format,true);        
        Color[] rpixels=result.GetPixels(0);        
        float incX=((float)1/source.width)*((float)source.width/targetWidth);        
        float incY=((float)1/source.height)*((float)source.height/targetHeight);        
        for(int px=0; px<rpixels.Length; px++)        
        {            
            // Each output index maps to column px % targetWidth and row px / targetWidth, sampled
            // at normalised (column/targetWidth, row/targetHeight). For width 165, index 170
            // samples (5/165, 1/270).
            rpixels[px] = source.GetPixelBilinear(incX*((float)px%targetWidth),incY*Mathf.Floor(px/targetWidth));                    
        }        
        result.SetPixels(rpixels,0);        
        result.Apply();        
        return result;
    }
}
