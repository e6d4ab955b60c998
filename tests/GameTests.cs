using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's Demo scene as a player would, with its own empty data folder.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Collects everything the game prints, so tests can look for the "Ad:", "Sound:" and
    /// "OpenURL:" lines.
    /// </summary>
    private readonly StringWriter log = new StringWriter();
    /// <summary>
    /// A new folder per test instance, so saved prefs and previews never carry over from one test
    /// to the next.
    /// </summary>
    private readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
    private Demo demo;

    public GameTests()
    {
        // Set before Restart: PlayerPrefs reloads whenever this path changes, so the game starts
        // with an empty store.
        Application.persistentDataPath = data;
        // English by default; the language test switches to Chinese itself.
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Console.SetOut(log);
        Restart();
    }

    /// <summary>
    /// Also removes the "first-launch" folder, which lies inside data.
    /// </summary>
    public void Dispose()
    {
        Directory.Delete(data, true);
    }

    private void Restart(int width = 1080, int height = 1920)
    {
        demo = new Demo(width, height);
        // One second lets start-up finish, so the loading panel is already hidden when a test
        // looks.
        Run("wait 1");
    }

    /// <summary>
    /// Joins what each command returns; only "show" is read here.
    /// </summary>
    private string Run(params string[] lines) => string.Concat(lines.Select(demo.Run));

    /// <summary>
    /// Throws a NullReferenceException when no active object has that name, since GameObject.Find
    /// then gives null.
    /// </summary>
    private static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    private static string TextOf(string name) => Find<Text>(name).text;
    private static string SpriteOf(string name) => Find<Image>(name).sprite.name;
    private static bool Showing(string panel) => Find<CanvasGroup>(panel).alpha == 1;
    /// <summary>
    /// False both for a missing object and for one that is inactive in the hierarchy.
    /// </summary>
    private static bool Active(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// 0 when the key is unset.
    /// </summary>
    private static int Pref(string key) => PlayerPrefs.GetInt(key);

    private void Win(string levelButton = "StartBtn", int strokes = 1)
    {
        Run("tap " + levelButton);
        // Each tap while playing counts one stroke.
        for (int i = 0; i < strokes; i++) Run("tap");
        Run("touch ball1 ball2", "wait 1");
    }

    /// <summary>
    /// A blank PNG named after the level, standing in for a preview the menu loads at start-up.
    /// </summary>
    private static void SavePreview(string level, int width, int height)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, level + ".png"), new Texture2D(width, height).EncodeToPNG());
    }

    [Fact]
    public void StartUpHidesLoadingShowsMenuAsksForAdsAndLoadsSavedPreviews()
    {
        // LevelPic (n) shows the preview of level 1000+n, so 1002.png belongs to LevelPic (2).
        SavePreview("1002", 165, 270);
        Restart();
        Assert.False(Showing("LoadingPnl"));
        Assert.True(Showing("MainMenuPnl"));
        Assert.Contains("Ad: interstitial", log.ToString());
        Assert.Contains("Ad: banner", log.ToString());
        // 165 is not wider than 200, so it keeps its size.
        Assert.Equal(165, Find<RawImage>("LevelPic (2)").texture.width);
        Assert.Null(Find<RawImage>("LevelPic (1)").texture);
    }

    [Fact]
    public void PreviewsWiderThan200PixelsAreScaledDown()
    {
        SavePreview("1001", 300, 400);
        Restart();
        Texture preview = Find<RawImage>("LevelPic (1)").texture;
        Assert.Equal((154, 259), (preview.width, preview.height));
    }

    [Fact]
    public void LanguageFollowsTheSystemThenTheLanguageButtonAcrossRestarts()
    {
        Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
        // A fresh folder: the constructor already started once under English, and the choice
        // outlives restarts, as the second Restart below shows.
        Application.persistentDataPath = Path.Combine(data, "first-launch");
        Restart();
        Assert.Equal("titleCHN", SpriteOf("TitleImg"));
        Assert.Equal("选择关卡", TextOf("TitleTxt"));
        Run("tap SettingBtn", "tap LanguageBtn");
        Assert.Equal("titleENG", SpriteOf("TitleImg"));
        Assert.Equal("Levels", TextOf("TitleTxt"));
        Restart();
        Assert.Equal("titleENG", SpriteOf("TitleImg"));
        Run("tap SettingBtn");
        Assert.Equal("ENG", GameObject.Find("LanguageBtn").GetComponentInChildren<Text>().text);
        Run("tap LanguageBtn");
        Assert.Equal("tapToStartCHN", SpriteOf("StartBtn"));
        Assert.Equal("是", GameObject.Find("YesBtn").GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void SettingButtonShowsAndHidesSoundAndLanguage()
    {
        Assert.False(Active("SoundBtn"));
        Run("tap SettingBtn");
        Assert.True(Active("SoundBtn") && Active("LanguageBtn"));
        Run("tap SettingBtn");
        Assert.False(Active("SoundBtn") || Active("LanguageBtn"));
    }

    [Fact]
    public void SoundButtonSwitchesItsSpriteAndTheSoundEffects()
    {
        Run("tap SettingBtn", "tap SoundBtn");
        Assert.Equal("soundOff", SpriteOf("SoundBtn"));
        Win();
        Assert.DoesNotContain("Sound:", log.ToString());
        Run("tap ContinueBtn", "back", "back", "tap SoundBtn");
        Assert.Equal("soundOn", SpriteOf("SoundBtn"));
        Win();
        Assert.Contains("Sound: gameWin", log.ToString());
    }

    [Fact]
    public void LevelPickerShowsLockedUnlockedAndPassedLevels()
    {
        // Set after start-up; the picker reads these when it opens.
        PlayerPrefs.SetInt("level1000Pass", 1);
        PlayerPrefs.SetInt("level1001Pass", 1);
        PlayerPrefs.SetInt("level1001Best", 2);
        Run("tap LevelsBtn");
        Assert.True(Showing("LevelPicPnl") && !Showing("MainMenuPnl"));
        LevelBtnLockControl passed = Find<LevelBtnLockControl>("LevelBtn (1)");
        Assert.True(passed.passImg.activeSelf);
        Assert.Equal("starRed starRed starBlack", Stars(passed.star1, passed.star2, passed.star3));
        LevelBtnLockControl open = Find<LevelBtnLockControl>("LevelBtn (2)");
        Assert.True(!open.passImg.activeSelf && open.star.activeSelf && !open.lockImg.activeSelf);
        Assert.True(Find<Button>("LevelBtn (2)").interactable);
        Assert.True(Find<LevelBtnLockControl>("LevelBtn (3)").lockImg.activeSelf);
        Assert.False(Find<Button>("LevelBtn (3)").interactable);
        Run("tap LevelPic (1)");
        Assert.Equal(new Color(228f / 255, 123f / 255, 91f / 255), Find<Image>("LevelPic (1)").color);
        Assert.Equal(Color.white, Find<Image>("LevelPic (2)").color);
        Assert.False(Find<Button>("LevelPic (3)").interactable);
    }

    private static string Stars(params Image[] stars) => string.Join(" ", stars.Select(s => s.sprite.name));

    [Fact]
    public void PlayingCountsStrokesGivesGravityAndLocksPauseInFlight()
    {
        Run("tap StartBtn");
        Assert.True(Showing("GamePnl") && !Showing("MainMenuPnl"));
        Assert.Equal(1.5f, GameObject.Find("ball2").transform.position.x);
        Assert.False(Active("block"));
        Assert.Equal("Best    -1", TextOf("BestTxt"));
        // A tap while paused is not a stroke, so the score stays 0.
        Run("tap PauseBtn", "tap");
        Assert.Equal("Level: 1000", TextOf("LevelTxt"));
        Assert.Equal("0", TextOf("ScoreTxt"));
        Run("tap ResumeBtn", "tap", "tap");
        Assert.Equal("2", TextOf("ScoreTxt"));
        Assert.Equal(1f, Find<Rigidbody2D>("ball2").gravityScale);
        Assert.False(Active("finger"));
        Assert.Contains("PauseBtn [button, greyed]", Run("show"));
    }

    [Fact]
    public void WinRatesStarsPaysCoinsSavesBestAndShowsTheWinAndRewardPanels()
    {
        PlayerPrefs.SetInt("level1000Pass", 1);
        Run("tap LevelsBtn");
        Win("LevelBtn (1)", 2);
        showStar stars = Find<showStar>("Stars");
        Assert.Equal("starRed starRed starRed", Stars(stars.star1, stars.star2, stars.star3));
        Assert.Equal("+50", TextOf("coinText2"));
        // First pass of level 1001: 50 coins, and two strokes still earn 3 stars.
        Assert.Equal((50, 1, 3), (Pref("CoinsNum"), Pref("level1001Pass"), Pref("level1001Best")));
        Assert.Equal("Score  2", TextOf("WinScoreTxt"));
        Assert.Equal(450, Find<RawImage>("WinSS").texture.width);
        Assert.True(Showing("GameWinPnl") && Showing("RewardPnl") && Active("VideoBtn"));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "1001.png")));
        Assert.Equal(165, Find<RawImage>("LevelPic (1)").texture.width);
        Run("wait 0.5");
        // Half a second into the pass animation, so the scale is between its start and end.
        Assert.InRange(GameObject.Find("PassImg").transform.localScale.x, 1.01f, 2.99f);
    }

    /// <summary>
    /// 6 and 7 strokes lie on either side of the line between two stars and one.
    /// </summary>
    [Theory]
    [InlineData(1, 3)]
    [InlineData(6, 2)]
    [InlineData(7, 1)]
    public void StarsFollowTheLevelsThreeStarStrokes(int strokes, int stars)
    {
        Win("StartBtn", strokes);
        Assert.Equal(stars, Pref("level1000Best"));
    }

    [Fact]
    public void CoinsPayTenAPointOverTheBestElseTwoAndATieSavesThePreviewAgain()
    {
        Win();
        Assert.Equal("+50", TextOf("coinText2"));
        string preview = Path.Combine(Application.persistentDataPath, "1000.png");
        File.Delete(preview);
        // The preview was deleted, so it can only exist again if a tie saves it.
        Run("tap ContinueBtn", "back", "back", "tap StartBtn", "tap", "touch ball1 ball2", "wait 1");
        Assert.Equal("+10", TextOf("coinText2"));
        Assert.True(File.Exists(preview));
        Run("tap ContinueBtn", "back", "back", "tap StartBtn", "tap", "tap", "touch ball1 ball2", "wait 1");
        Assert.Equal("+8", TextOf("coinText2"));
        // 50 + 10 + 8 = 68 coins; two strokes still rate 3 stars, so the best stays 3.
        Assert.Equal((68, 3), (Pref("CoinsNum"), Pref("level1000Best")));
    }

    [Fact]
    public void CoinVideoAndDoubleRewardAddCoinsAndCloseTheRewardPanel()
    {
        Win();
        // The video adds 200 (50 → 250); doubling the 50-coin win reward adds 50 more (250 → 300).
        Run("tap VideoBtn");
        Assert.Equal(250, Pref("CoinsNum"));
        Assert.True(Showing("RewardPnl"));
        Run("tap DoubleBtn");
        Assert.Equal(300, Pref("CoinsNum"));
        Assert.False(Showing("RewardPnl"));
        // With no video ready, the tap pays nothing and only tints the button.
        AdNetworks.AdNetwork.videoReady = false;
        Run("tap VideoBtn");
        Assert.Equal(300, Pref("CoinsNum"));
        Assert.NotEqual(Color.white, Find<Image>("VideoBtn").color);
    }

    [Fact]
    public void TouchingTheDieAreaShowsGameOverAfterASecondAndStopsTime()
    {
        Run("tap StartBtn", "tap", "touch ball1 dieArea");
        Assert.True(Find<ParticleSystem>("Sparks").isPlaying);
        Assert.Equal(RigidbodyType2D.Static, Find<Rigidbody2D>("ball2").bodyType);
        // The game over panel waits about a second: hidden at 0.5 s, shown at 1.5 s.
        Run("wait 0.5");
        Assert.False(Showing("GameOverPnl"));
        Run("wait 1");
        Assert.True(Showing("GameOverPnl"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(450, Find<RawImage>("OverSS").texture.width);
    }

    [Fact]
    public void NextLevelLoadsTheFollowingLevelAndComingSoonEndsTheGame()
    {
        Win();
        Run("tap ContinueBtn", "tap NextBtn");
        Assert.Equal("1001", Find<LevelOption>("LevelOption").levelName);
        Assert.True(Active("block") && !Showing("GameWinPnl"));
        Assert.Equal("0", TextOf("ScoreTxt"));
        PlayerPrefs.SetInt("level1002Pass", 1);
        Run("back", "tap LevelBtn (3)");
        Win("", 2);
        Run("tap ContinueBtn", "tap NextBtn");
        Assert.True(Showing("ComingSoonPnl"));
        Assert.Equal("1003", Find<LevelOption>("LevelOption").levelName);
        Assert.Equal("level1003Best", PlayerPrefs.GetString("Curlvl"));
        Assert.Equal(RigidbodyType2D.Static, Find<Rigidbody2D>("ball1").bodyType);
    }

    [Fact]
    public void BackKeyClosesTheFrontmostPanelInPanelManagersOrder()
    {
        PlayerPrefs.SetInt("level1000Pass", 1);
        Run("back");
        Assert.True(Showing("QuitPnl"));
        Run("tap ShopBtn", "back");
        Assert.True(!Showing("QuitPnl") && Showing("ShopPnl"));
        // 2 earlier clicks make the next GetCoinBtn tap the 3rd, which opens the rating prompt.
        PlayerPrefs.SetInt("videoBtnClicked", 2);
        Run("tap GetCoinBtn", "back");
        Assert.True(!Showing("RatingPnl") && Showing("ShopPnl"));
        Run("back", "back");
        Assert.True(!Showing("ShopPnl") && Showing("QuitPnl"));
        Run("back", "tap LevelsBtn", "back");
        Assert.True(Showing("MainMenuPnl") && !Showing("LevelPicPnl"));
        Run("tap StartBtn", "tap HintBtn", "back");
        Assert.True(!Showing("HintPnl") && Showing("GamePnl"));
        Run("back");
        Assert.True(Showing("LevelPicPnl") && !Showing("GamePnl"));
        Win("LevelBtn (1)");
        Run("back");
        Assert.True(Showing("LevelPicPnl") && !Showing("GameWinPnl") && !Showing("GamePnl"));
        Run("tap LevelBtn (1)", "tap", "touch ball1 dieArea", "wait 1.5", "back");
        Assert.True(Showing("LevelPicPnl") && !Showing("GameOverPnl"));
        Assert.Equal("1000", Find<LevelOption>("LevelOption").levelName);
    }

    [Fact]
    public void QuitPanelQuitsOrCloses()
    {
        Run("back", "tap NoBtn");
        Assert.False(Showing("QuitPnl"));
        // Yes on a hidden quit panel must not quit.
        Run("tap YesBtn");
        Assert.False(UnityEngine.Engine.quitRequested);
        Run("back", "tap YesBtn");
        Assert.True(UnityEngine.Engine.quitRequested);
    }

    [Fact]
    public void HintOpensAtOnceOnceEarnedElseAVideoEarnsIt()
    {
        // An earned hint opens without a rewarded video.
        PlayerPrefs.SetInt("level1000Hint", 1);
        Run("tap StartBtn", "tap HintBtn");
        Assert.True(Showing("HintPnl"));
        Assert.DoesNotContain("rewarded video", log.ToString());
        Assert.Equal(9, Find<RawImage>("HintImg").texture.width);
        Run("tap HideHintBtn");
        Assert.False(Showing("HintPnl"));
        // Hiding the hint swaps in a 1-pixel texture and records that it was tapped.
        Assert.Equal((1, 1), (Find<RawImage>("HintImg").texture.width, Pref("taped")));
        PlayerPrefs.SetInt("level1000Pass", 1);
        Run("back", "tap LevelBtn (1)", "tap HintBtn");
        Assert.Contains("rewarded video", log.ToString());
        Assert.True(Showing("HintPnl"));
        Assert.Equal(1, Pref("level1001Hint"));
    }

    [Fact]
    public void RatingPromptComesOnThe3rd10thAnd20thClickUntilRated()
    {
        Run("tap ShopBtn");
        // Where is lazy: these taps run only when ToArray enumerates it, one per n; enumerating
        // twice would tap 40 times.
        var prompts = Enumerable.Range(1, 20).Where(n =>
        {
            Run("tap GetCoinBtn");
            bool prompt = Showing("RatingPnl");
            if (prompt) Run("back");
            return prompt;
        });
        Assert.Equal(new[] { 3, 10, 20 }, prompts.ToArray());
        // The next click is the 3rd, so the prompt opens and RateBtn can be tapped.
        PlayerPrefs.SetInt("videoBtnClicked", 2);
        Run("tap ShopBtn", "tap GetCoinBtn", "tap RateBtn");
        Assert.Contains("OpenURL: market://", log.ToString());
        Assert.Equal(1, Pref("rated"));
        // The next click would be the 10th, but having rated stops the prompt.
        PlayerPrefs.SetInt("videoBtnClicked", 9);
        Run("tap GetCoinBtn");
        Assert.False(Showing("RatingPnl"));
    }

    [Fact]
    public void ShopBuysWithEnoughCoinsShakesWithoutAndSelectsOwnedSkins()
    {
        Run("tap ShopBtn", "tap Skin (1)");
        Assert.Equal(0, Pref("CoinsNum"));
        // With no coins, GetCoinBtn is shaken away from x = 0 and settles back within a second.
        Assert.NotEqual(0f, GameObject.Find("GetCoinBtn").transform.position.x);
        Run("wait 1");
        Assert.Equal(0f, GameObject.Find("GetCoinBtn").transform.position.x);
        Run("tap GetCoinBtn", "tap Skin (1)");
        // 3 = binary 11: skins 0 and 1 are owned.
        Assert.Equal((100, 3), (Pref("CoinsNum"), Pref("SkinBtnLockState")));
        Assert.False(Find<SkinBtn>("Skin (1)").skinLockedImg.gameObject.activeSelf);
        Run("tap Skin (1)");
        Assert.Equal(1, Pref("SelectedSkinIndex"));
        Assert.True(Find<SkinBtn>("Skin (1)").skinSelectedImg.gameObject.activeSelf);
        Assert.False(Find<SkinBtn>("Skin (0)").skinSelectedImg.gameObject.activeSelf);
    }

    [Fact]
    public void SkinLockStateIsABitmaskOfOwnedSkins()
    {
        PlayerPrefs.SetInt("SkinBtnLockState", 5);
        Restart();
        // 5 = binary 101: skins 0 and 2 are owned, so only 1 and 3 show the lock.
        Assert.Equal(new[] { false, true, false, true }, Enumerable.Range(0, 4).Select(n => Find<SkinBtn>($"Skin ({n})").skinLockedImg.gameObject.activeSelf));
    }

    [Fact]
    public void ReviveCountsDownThenFailsOnItsOwnOrByXAndAVideoRevives()
    {
        Run("tap StartBtn");
        GameMessager.Instance.GameToUI_TryToReviveEvent();
        // The panel shows after a delay; by 1.2 s the countdown has dropped from 5 to 4.
        Run("wait 1.2");
        Assert.True(Showing("RevivePnl"));
        Assert.Equal("4", TextOf("CountdownTxt"));
        Run("wait 4");
        Assert.True(Showing("GameOverPnl") && !Showing("RevivePnl"));
        Assert.Equal(DataController.GameState.GameOver, DataController.gameState);
        // A new revive restarts the countdown at 5 at once.
        GameMessager.Instance.GameToUI_TryToReviveEvent();
        Assert.Equal("5", TextOf("CountdownTxt"));
        Run("tap ReviveXBtn");
        Assert.False(Showing("RevivePnl"));
        GameMessager.Instance.GameToUI_TryToReviveEvent();
        Run("tap ReviveVideoBtn");
        Assert.False(Showing("RevivePnl"));
        Assert.Equal(DataController.GameState.Playing, DataController.gameState);
    }

    [Fact]
    public void InterstitialsWaitTheirIntervalAfterTheLastOne()
    {
        Run("tap StartBtn", "tap", "touch ball1 dieArea", "wait 1.5");
        // Start-up already showed one interstitial, so the game over within the interval adds
        // none. Occurrences = parts after Split − 1.
        Assert.Single(log.ToString().Split("Ad: interstitial").Skip(1));
        // After 60 s the interval has passed, so this game over shows a second one.
        Run("wait 60", "back", "tap LevelBtn (1)", "tap", "touch ball1 dieArea", "wait 1.5");
        Assert.Equal(2, log.ToString().Split("Ad: interstitial").Length - 1);
    }

    [Fact]
    public void TallScreensMoveTheTopEdgeOfTheMenuAndGamePanels()
    {
        Assert.Equal(0f, Find<RectTransform>("MainMenuPnl").offsetMax.y);
        Restart(1125, 2436);
        Assert.Equal(568f, Find<RectTransform>("MainMenuPnl").offsetMax.y);
        Assert.Equal(582f, Find<RectTransform>("GamePnl").offsetMax.y);
    }
}
