/*
 * Builds a console harness around the game. The constructor sets the screen size, registers a
 * loading scene and a Demo scene, asks for the loading scene and steps two frames. BuildDemo
 * builds the whole Demo scene in code and wires every component field and button listener while
 * the root objects are still inactive, then switches the roots on in a fixed order. Run parses one
 * command and hands it to Show, Tap, Touch or an Engine call. Show and the scene's button
 * callbacks use the canvas and panels fields, which only BuildDemo assigns.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: registers the loading and Demo scenes, builds every object of the Demo scene
/// with the fields the inspector sets and each button's onClick, and runs the player's commands.
/// </summary>
public class Demo
{
    /// <summary>
    /// Parent of every panel. Panel&lt;T&gt; adds new panels under it, and Show walks its direct
    /// children.
    /// </summary>
    private GameObject canvas;
    /// <summary>
    /// The PanelManager on MainUISystem. The button lambdas read it when they are clicked, not when
    /// they are built.
    /// </summary>
    private PanelManager panels;

    public Demo(int width = 1080, int height = 1920)
    {
        Engine.Reset();
        // The screen size is set before any scene is built because BuildDemo reads Screen.width
        // for the canvas scale factor.
        Screen.width = width;
        Screen.height = height;
        // The loading scene is a single object named Loading carrying the loading component. Add
        // creates it inactive, and it is switched on at once.
        Engine.RegisterScene("loading", () => Add("Loading").AddComponent<loading>().gameObject.SetActive(true));
        // BuildDemo is the builder the engine runs for the scene named Demo.
        Engine.RegisterScene("Demo", BuildDemo);
        SceneManager.LoadSceneAsync("loading");
        // The load is asynchronous, so two frames are stepped here before the first command is
        // read.
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>Runs one command line and returns what it shows.</summary>
    public string Run(string line)
    {
        // Splitting at the first space only keeps the rest intact: "touch ball1 ball2" gives the
        // command "touch" and the arg "ball1 ball2", which Touch splits again.
        string[] words = line.Trim().Split(' ', 2);
        // A bare command gets an empty arg, which is how "tap" on its own is told apart from "tap
        // NAME".
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "show": return Show();
            // This guarded case must stay above the plain "tap" case, or a bare tap would be sent
            // to Tap with an empty name.
            case "tap" when arg == "": Engine.Tap(); break;
            case "tap": return Tap(arg);
            case "back": Engine.Back(); break;
            case "touch": return Touch(arg.Split(' '));
            // The number is parsed with the invariant culture, so "0.5" reads the same in every
            // locale. A missing or unparsable number fails the guard and falls through to the help
            // text.
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Run(seconds);
                break;
            case "quit": Application.Quit(); break;
            // A blank or all-space line trims to an empty command, which does nothing and prints
            // nothing.
            case "": break;
            default: return "commands: show, tap NAME, tap, back, touch A B, wait S, quit\n";
        }
        // Commands that only change state print nothing.
        return "";
    }

    /// <summary>
    /// Finds the button by its object name and rejects it if it is absent or not interactable.
    /// Otherwise it invokes the onClick listeners directly, as a real click would, and then
    /// advances one frame before returning.
    /// </summary>
    private string Tap(string name)
    {
        // The null-conditional gives null both when no object has that name and when the object
        // has no Button, so both cases get the same message.
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null) return "no button " + name + " on screen\n";
        if (!button.IsInteractable()) return name + " is greyed\n";
        button.onClick.Invoke();
        Engine.Frame();
        return "";
    }

    /// <summary>
    /// Fakes a collision by sending OnCollisionEnter2D to the first object with a Collision2D built
    /// from the second. Only the first object's components receive it: "touch ball1 ball2" lets
    /// ball1's scripts react to ball2, not the other way round.
    /// </summary>
    private static string Touch(string[] names)
    {
        GameObject a = GameObject.Find(names[0]), b = GameObject.Find(names.Length > 1 ? names[1] : "");
        // Both objects must be found. Otherwise the usage text is returned and no message is sent.
        if (a == null || b == null) return "touch takes two objects on screen, e.g. touch ball1 ball2\n";
        a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
        Engine.Frame();
        return "";
    }

    /// <summary>
    /// Prints the visible part of the UI as an indented tree, one panel after another, in the order
    /// the panels sit under the canvas.
    /// </summary>
    private string Show()
    {
        StringBuilder screen = new StringBuilder();
        for (int i = 0; i < canvas.transform.childCount; i++)
        {
            Transform panel = canvas.transform.GetChild(i);
            CanvasGroup group = panel.GetComponent<CanvasGroup>();
            // Only children whose CanvasGroup alpha is exactly 1 count as visible. Panels made by
            // Panel<T> start at alpha 0, and objects with no CanvasGroup, such as ssArea, are
            // always skipped.
            if (group != null && group.alpha == 1) Describe(panel, 0, screen);
        }
        return screen.ToString();
    }

    /// <summary>
    /// Writes one line for each active object, indented two spaces per level, then recurses into
    /// its children. Because the return comes before the recursion, an inactive object hides its
    /// whole subtree.
    /// </summary>
    private static void Describe(Transform t, int depth, StringBuilder screen)
    {
        if (!t.gameObject.activeSelf) return;
        // For example, depth 2 gives four spaces of indentation before the name.
        screen.Append(new string(' ', depth * 2)).Append(t.gameObject.name);
        if (t.GetComponent<Button>() is Button b) screen.Append(b.IsInteractable() ? " [button]" : " [button, greyed]");
        // Newlines in the text become spaces, so each object stays on one output line.
        if (t.GetComponent<Text>() is Text text) screen.Append(" \"" + text.text.Replace("\n", " ") + "\"");
        // Buttons made by Btn get an Image with no sprite, so this prints nothing for them.
        if (t.GetComponent<Image>()?.sprite is Sprite sprite) screen.Append(" sprite " + sprite.name);
        // A RawImage with no texture prints " no image", and a 1x1 texture prints " image 1x1".
        if (t.GetComponent<RawImage>() is RawImage raw) screen.Append(raw.texture == null ? " no image" : $" image {raw.texture.width}x{raw.texture.height}");
        screen.AppendLine();
        for (int i = 0; i < t.childCount; i++) Describe(t.GetChild(i), depth + 1, screen);
    }

    /// <summary>
    /// An object with no parent is created inactive, so BuildDemo can finish setting fields before
    /// any Awake or OnEnable runs. A child stays active itself and shows or hides with its root.
    /// </summary>
    private static GameObject Add(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        if (parent == null) g.SetActive(false);
        else g.transform.parent = parent.transform;
        return g;
    }

    /// <summary>
    /// Sprites are made with only a name, which is what Show prints after "sprite".
    /// </summary>
    private static Sprite Art(string name) => new Sprite { name = name };

    private static Text Label(GameObject parent, string name, string text)
    {
        Text label = Add(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// With no sprite name the Image gets a null sprite, so Show prints no sprite for it.
    /// </summary>
    private static Image Picture(GameObject parent, string name, string sprite = null)
    {
        Image image = Add(name, parent).AddComponent<Image>();
        image.sprite = sprite == null ? null : Art(sprite);
        return image;
    }

    /// <summary>
    /// Each button is an Image plus a Button with onClick already wired. An optional label becomes
    /// a child Text named Label, which Show lists one level deeper. Several callers pass an empty
    /// action and add their real listener once the component it calls exists.
    /// </summary>
    private static Button Btn(GameObject parent, string name, Action onClick, string label = null)
    {
        GameObject g = Add(name, parent);
        g.AddComponent<Image>();
        Button button = g.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        if (label != null) Label(g, "Label", label);
        return button;
    }

    /// <summary>
    /// Every panel made here starts hidden and inert: alpha 0 keeps it out of Show, and
    /// interactable and blocksRaycasts are both off. The canvas is still inactive at this point, so
    /// T's Awake has not run when the component is added.
    /// </summary>
    private T Panel<T>(string name) where T : BasePanel, new()
    {
        GameObject g = Add(name, canvas);
        CanvasGroup group = g.AddComponent<CanvasGroup>();
        group.alpha = 0;
        group.interactable = group.blocksRaycasts = false;
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Makes three child Images, Star1 to Star3, each starting with the starBlack sprite.
    /// </summary>
    private static Image[] Stars(GameObject parent) =>
        Enumerable.Range(1, 3).Select(n => Picture(parent, "Star" + n, "starBlack")).ToArray();

    /// <summary>
    /// The click lambda captures video while it is still null. The click can only run after
    /// AddComponent below has assigned it, so onClick always receives the component. The caller
    /// picks which reward method the click calls.
    /// </summary>
    private static WatchVideoGetRewardBtn CoinVideoBtn(GameObject parent, string name, RatingPnl rating, Action<WatchVideoGetRewardBtn> onClick)
    {
        WatchVideoGetRewardBtn video = null;
        Button button = Btn(parent, name, () => onClick(video));
        video = button.gameObject.AddComponent<WatchVideoGetRewardBtn>();
        video.ratingPnl = rating;
        video.coinIconForPriceImg = Picture(button.gameObject, "CoinIcon", "coin");
        video.videoRewardNumTxt = Label(button.gameObject, "RewardTxt", "");
        return video;
    }

    /// <summary>
    /// Builds the scene in stages: the shared systems, then the camera, canvas and particle
    /// objects, then the level bodies, then each panel with its buttons, then the PanelManager and
    /// languageChange references, and last the root activation.
    /// </summary>
    private void BuildDemo()
    {
        // Built inactive and activated at the end, so every field is set before Awake runs.
        GameObject system = Add("MainUISystem");
        system.AddComponent<MainUISystemSingleton>();
        system.AddComponent<DataController>();
        system.AddComponent<GameMessager>();
        UIMessager uiMessager = system.AddComponent<UIMessager>();
        system.AddComponent<Advertisement>();
        system.AddComponent<AudioSource>();
        AudioController audio = system.AddComponent<AudioController>();
        // Each clip gets only a name, which is enough for AudioController to pass to PlayOneShot.
        audio.winTouchClip = new AudioClip { name = "winTouch" };
        audio.lostTouchClip = new AudioClip { name = "lostTouch" };
        audio.gameWinClip = new AudioClip { name = "gameWin" };
        audio.gameOverClip = new AudioClip { name = "gameOver" };
        // The button lambdas built below read this field when they are clicked.
        panels = system.AddComponent<PanelManager>();

        GameObject camera = Add("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        canvas = Add("Canvas2");
        // The scale factor is the screen width over 720: a 1080-wide screen gives 1.5, and a
        // 720-wide screen gives 1.
        canvas.AddComponent<Canvas>().scaleFactor = Screen.width / 720f;
        // The rect is centred on the canvas origin: x runs from -150 to 150 and y from -250 to
        // 250.
        Add("ssArea", canvas, "ssArea").GetComponent<RectTransform>().rect = new Rect(-150, -250, 300, 500);
        GameObject heart = Add("heart");
        heart.AddComponent<ParticleSystem>();
        GameObject sparks = Add("Sparks", null, "spark");
        sparks.AddComponent<ParticleSystem>();
        GameObject sparksRed = Add("SparksRed");
        sparksRed.AddComponent<ParticleSystem>();

        // The level's objects; MELoadLevelData shows and places the ones each level uses.
        GameObject level = Add("LevelOption");
        LevelOption levelOption = level.AddComponent<LevelOption>();
        // Starts as "1000", the same level StartBtn loads.
        levelOption.levelName = "1000";
        // MELoadLevelData reads the LevelOption on its own object and positions only that object's
        // children, so every level body below is parented to level.
        MELoadLevelData lvlLoader = level.AddComponent<MELoadLevelData>();
        GameObject ball1 = Add("ball1", level, "ball1");
        ball1.AddComponent<Rigidbody2D>();
        gameState ballGame = ball1.AddComponent<gameState>();
        ball1.AddComponent<rigBlock>();
        // BallStroke's gamePnl is assigned later, once the game panel exists.
        BallStroke stroke = ball1.AddComponent<BallStroke>();
        foreach (string name in new[] { "ball2", "block" })
        {
            // ball2 gets its own tag, while block stays Untagged.
            GameObject body = Add(name, level, name == "ball2" ? "ball2" : "Untagged");
            body.AddComponent<Rigidbody2D>();
            body.AddComponent<rigBlock>();
        }
        Add("pin", level).AddComponent<freezeXY>();
        Add("dieArea", level, "dieArea");
        Add("finger", level).AddComponent<onClickDestory>();
        uiMessager.levelOption = levelOption;
        // The same loader is shared by UIMessager, which uses it for the next level, and by the
        // PanelManager.
        uiMessager.lvlLoader = panels.lvlLoader = lvlLoader;

        // LoadingPnl is built without Panel<T>, so its CanvasGroup is left as created rather than
        // set hidden.
        GameObject loadingPnl = Add("LoadingPnl", canvas);
        loadingPnl.AddComponent<CanvasGroup>();
        loadingPnl.AddComponent<LoadingPnl>();
        Image loadingImg = Picture(loadingPnl, "LoadingImg");

        // These three are made before the menu because startLevel and the video buttons refer to
        // them. Panels sit under the canvas in creation order, which is the order Show lists them.
        RatingPnl ratingPnl = Panel<RatingPnl>("RatingPnl");
        BasePanel gamePnl = Panel<GamePnl>("GamePnl");
        BasePanel levelPicPnl = Panel<LevelPicPnl>("LevelPicPnl");
        // Returns a new handler for each level and source panel. It loads the level data, swaps
        // the source panel for the game panel, then raises StartGameEvent, so subscribers already
        // see the new levelName and Playing state. If the data file is missing, LoadLevel raises
        // LastLevelEvent instead, and the panels are still swapped.
        Action startLevel(string name, BasePanel from) => () =>
        {
            lvlLoader.LoadLevel(name);
            panels.ClosePanel(from);
            panels.OpenPanel(gamePnl);
            uiMessager.OnMainMenuPnlStartBtnClick();
        };

        MainMenuPnl menu = Panel<MainMenuPnl>("MainMenuPnl");
        GameObject m = menu.gameObject;
        m.AddComponent<IPXScreen>();
        Image title = Picture(m, "TitleImg");
        Button start = Btn(m, "StartBtn", startLevel("1000", menu));
        // The PLAY label is added here rather than through Btn so that BtnTextColorChange can be
        // put on it.
        Label(start.gameObject, "Label", "PLAY").gameObject.AddComponent<BtnTextColorChange>();
        Btn(m, "LevelsBtn", () =>
        {
            // SelectLevelEvent is raised before the menu is swapped for the level pick panel.
            uiMessager.OnMainMenuPnlSelectLevelBtnClick();
            panels.ClosePanel(menu);
            panels.OpenPanel(levelPicPnl);
        }, "LEVELS");
        // panels.shoppnl is assigned near the end of BuildDemo, so the lambda reads it at click
        // time, not when the button is built.
        Btn(m, "ShopBtn", () => panels.OpenPanel(panels.shoppnl), "SHOP");
        // The settingBtn component exists only after its button, so its method is added as a
        // second listener.
        settingBtn setting = Btn(m, "SettingBtn", () => { }, "SETTINGS").gameObject.AddComponent<settingBtn>();
        setting.GetComponent<Button>().onClick.AddListener(setting.onSettingClick);
        // The sound and language buttons sit beside the settings button under the menu, and
        // settingBtn holds references to both.
        setting.soundBtn = Btn(m, "SoundBtn", () => { });
        SoundBtn sound = setting.soundBtn.gameObject.AddComponent<SoundBtn>();
        sound.soundOnSprite = Art("soundOn");
        sound.soundOffSprite = Art("soundOff");
        setting.soundBtn.onClick.AddListener(sound.OnSoundBtnClick);
        setting.languageBtn = Btn(m, "LanguageBtn", () => { });
        LanguageBtn language = setting.languageBtn.gameObject.AddComponent<LanguageBtn>();
        language.text = Label(language.gameObject, "Label", "");
        setting.languageBtn.onClick.AddListener(language.languageBtnClick);
        // Both start inactive, so Show leaves them out until something activates them.
        setting.soundBtn.gameObject.SetActive(false);
        setting.languageBtn.gameObject.SetActive(false);
        Label(m, "CoinsTxt", "").gameObject.AddComponent<CoinsNumTxt>();

        Text selectLvl = Label(levelPicPnl.gameObject, "TitleTxt", "");
        // Three levels: n = 1 gives level "1001", a button "LevelBtn (1)" labelled "1", and a
        // picture "LevelPic (1)". Both the button and the picture start the same level.
        for (int n = 1; n <= 3; n++)
        {
            string name = (1000 + n).ToString();
            Button levelBtn = Btn(levelPicPnl.gameObject, $"LevelBtn ({n})", startLevel(name, levelPicPnl), n.ToString());
            LevelBtnLockControl lockControl = levelBtn.gameObject.AddComponent<LevelBtnLockControl>();
            lockControl.passImg = Picture(levelBtn.gameObject, "Pass", "pass").gameObject;
            lockControl.star = Add("Star", levelBtn.gameObject);
            lockControl.lockImg = Picture(levelBtn.gameObject, "Lock", "lock").gameObject;
            lockControl.grayMask = Picture(levelBtn.gameObject, "GrayMask").gameObject;
            lockControl.starIconBlack = Art("starBlack");
            lockControl.starIconRed = Art("starRed");
            // The three star images sit under the Star child that LevelBtnLockControl holds.
            Image[] stars = Stars(lockControl.star);
            (lockControl.star1, lockControl.star2, lockControl.star3) = (stars[0], stars[1], stars[2]);

            Button pic = Btn(levelPicPnl.gameObject, $"LevelPic ({n})", startLevel(name, levelPicPnl), name);
            // The RawImage has no texture yet, so Show prints "no image" for the picture.
            pic.gameObject.AddComponent<RawImage>();
            pic.gameObject.AddComponent<LevelPickImg>().levelName = name;
            pic.gameObject.AddComponent<levelPicBtnClickCtrl>();
        }

        GameObject g = gamePnl.gameObject;
        g.AddComponent<IPXScreenGamePnl>();
        disableGamePnl raycasts = g.AddComponent<disableGamePnl>();
        // BallStroke counts a tap as a stroke only while this group has alpha 1 and blocks
        // raycasts. disableGamePnl works on this same group, so what it changes decides whether
        // taps become strokes.
        raycasts.gamePnl = stroke.gamePnl = g.GetComponent<CanvasGroup>();
        Label(g, "ScoreTxt", "0").gameObject.AddComponent<GamePnlScoreTxt>();
        Label(g, "BestTxt", "").gameObject.AddComponent<BestScoreTxt>();
        Btn(g, "HintBtn", uiMessager.OnGamePnlHintBtnClick, "HINT");
        // PausePnl is a plain BasePanel that is never put in the PanelManager's fields. Only the
        // pause and resume buttons open and close it.
        BasePanel pausePnl = Panel<BasePanel>("PausePnl");
        Button pause = Btn(g, "PauseBtn", () => { }, "PAUSE");
        pause.gameObject.AddComponent<PauseBtnHide>();
        PauseCurLvl curLvl = pause.gameObject.AddComponent<PauseCurLvl>();
        curLvl.lvlText = Label(pausePnl.gameObject, "LevelTxt", "");
        // changeCurLvl fills LevelTxt before the pause panel opens.
        pause.onClick.AddListener(() =>
        {
            curLvl.changeCurLvl();
            panels.OpenPanel(pausePnl);
            raycasts.gamePnlUnblocksRaycasts();
        });
        Btn(pausePnl.gameObject, "ResumeBtn", () =>
        {
            panels.ClosePanel(pausePnl);
            raycasts.gamePnlBlocksRaycasts();
        }, "RESUME");
        Btn(g, "SSBtn", ballGame.takeSS, "SCREENSHOT");

        GameWinPnl win = Panel<GameWinPnl>("GameWinPnl");
        GameObject w = win.gameObject;
        Add("WinSS", w, "gamewinSS").AddComponent<RawImage>();
        showStar showStar = Add("Stars", w).AddComponent<showStar>();
        Image[] winStars = Stars(showStar.gameObject);
        (showStar.star1, showStar.star2, showStar.star3) = (winStars[0], winStars[1], winStars[2]);
        showStar.starIconBlack = Art("starBlack");
        showStar.starIconRed = Art("starRed");
        Picture(w, "PassImg", "passed").gameObject.AddComponent<winPassAnim>();
        GameOverScoreTxt winScore = Label(w, "WinScoreTxt", "").gameObject.AddComponent<GameOverScoreTxt>();
        Label(w, "coinText2", "");
        // Win's videoBtn holds the button's GameObject, which starts inactive.
        win.videoBtn = CoinVideoBtn(w, "VideoBtn", ratingPnl, v => v.OnWatchVideoGetCoinBtnClick()).gameObject;
        win.videoBtn.SetActive(false);
        // The win panel closes before the next level loads, and the next level is the current name
        // plus one: "1000" becomes "1001".
        Btn(w, "NextBtn", () =>
        {
            panels.ClosePanel(win);
            uiMessager.OnGameWinPnlNextLevelBtnClick();
        }, "NEXT");

        rewardPnl reward = Panel<rewardPnl>("RewardPnl");
        Text doubleTxt = Label(reward.gameObject, "DoubleTxt", "");
        // Unlike the other coin video buttons, the double button calls the second reward method.
        CoinVideoBtn(reward.gameObject, "DoubleBtn", ratingPnl, v => v.OnWatchVideoGetCoinBtnClick2());
        // The continue label starts empty, and languageChange receives it as TapToContinueText.
        Text continueText = Label(Btn(reward.gameObject, "ContinueBtn", () => panels.ClosePanel(reward)).gameObject, "Label", "");

        GameOverPnl over = Panel<GameOverPnl>("GameOverPnl");
        Add("OverSS", over.gameObject, "gameoverSS").AddComponent<RawImage>();
        GameOverScoreTxt overScore = Label(over.gameObject, "OverScoreTxt", "").gameObject.AddComponent<GameOverScoreTxt>();

        RevivePnl revive = Panel<RevivePnl>("RevivePnl");
        revive.revivingCdImg = Picture(revive.gameObject, "CountdownImg", "countdown");
        revive.revivingCdTxt = Label(revive.gameObject, "CountdownTxt", "");
        // Both revive buttons call UIMessager directly, and no panel is closed here.
        Btn(revive.gameObject, "ReviveXBtn", uiMessager.OnRevivePnlXBtnClick, "X");
        Btn(revive.gameObject, "ReviveVideoBtn", uiMessager.OnRevivePnlWatchVideoBtnClick, "REVIVE");

        HintPnl hint = Panel<HintPnl>("HintPnl");
        hint.level = levelOption;
        hint.ratingPnl = ratingPnl;
        hint.hintImg = Add("HintImg", hint.gameObject).AddComponent<RawImage>();
        // hide is captured while still null and assigned once its button exists, before any click
        // can happen.
        hideHint hide = null;
        Button hideBtn = Btn(hint.gameObject, "HideHintBtn", () =>
        {
            // The hint is cleared through hideHint before the panel closes.
            hide.hideHintBtn();
            panels.ClosePanel(hint);
        });
        Text hideText = Label(hideBtn.gameObject, "Label", "");
        hide = hideBtn.gameObject.AddComponent<hideHint>();
        hide.hintImg = hint.hintImg;
        // A 1x1 texture is what hideHint gets as its empty image.
        hide.emptySprite = new Texture2D(1, 1);

        Image rateImg = Picture(ratingPnl.gameObject, "RateImg");
        Button rate = Btn(ratingPnl.gameObject, "RateBtn", () => { });
        ratingBtn rateAction = rate.gameObject.AddComponent<ratingBtn>();
        // The rating action runs before the rating panel closes.
        rate.onClick.AddListener(() =>
        {
            rateAction.ratingBtnClicked();
            panels.ClosePanel(ratingPnl);
        });

        ShopPnl shop = Panel<ShopPnl>("ShopPnl");
        GameObject skins = Add("Skins", shop.gameObject);
        // All four skin buttons share this one GetCoinBtn.
        WatchVideoGetRewardBtn getCoin = CoinVideoBtn(shop.gameObject, "GetCoinBtn", ratingPnl, v => v.OnWatchVideoGetCoinBtnClick());
        Text getCoinText = Label(getCoin.gameObject, "Label", "");
        // The names run from Skin (0) to Skin (3), one for each of the four entries in
        // DataController.skinPriceArray.
        for (int n = 0; n < 4; n++)
        {
            Button skinBtn = Btn(skins, $"Skin ({n})", () => { });
            SkinBtn skin = skinBtn.gameObject.AddComponent<SkinBtn>();
            skinBtn.onClick.AddListener(skin.OnSkinBtnClick);
            skin.skinSelectedImg = Picture(skinBtn.gameObject, "Selected", "selected");
            skin.skinLockedImg = Picture(skinBtn.gameObject, "Locked", "lock");
            skin.skinPriceTxt = Label(skinBtn.gameObject, "Price", "");
            skin.getCoinBtn = getCoin.gameObject;
        }
        Btn(shop.gameObject, "CloseBtn", () => panels.ClosePanel(shop), "X");

        QuitPnl quit = Panel<QuitPnl>("QuitPnl");
        Text quitText = Label(quit.gameObject, "QuitTxt", "");
        // The yes and no labels start empty, and languageChange gets their Text components.
        Text yes = Label(Btn(quit.gameObject, "YesBtn", quit.QuitGame).gameObject, "Label", "");
        Text no = Label(Btn(quit.gameObject, "NoBtn", () => panels.ClosePanel(quit)).gameObject, "Label", "");

        // ComingSoonPnl, like PausePnl, is not put in the PanelManager's fields.
        ComingSoonPnl comingSoon = Panel<ComingSoonPnl>("ComingSoonPnl");
        Text comingSoonText = Label(comingSoon.gameObject, "ComingSoonTxt", "");
        Btn(comingSoon.gameObject, "OkBtn", () => panels.ClosePanel(comingSoon), "OK");

        (panels.levelpicpnl, panels.gamepnl, panels.mainmenupnl, panels.gameoverpnl, panels.gamewinpnl) = (levelPicPnl, gamePnl, menu, over, win);
        (panels.shoppnl, panels.hintpnl, panels.ratingpnl, panels.quitpnl) = (shop, hint, ratingPnl, quit);

        GameObject languageObj = Add("Language");
        languageChange lang = languageObj.AddComponent<languageChange>();
        (lang.mainMenuImg, lang.mainMenuImgCHN, lang.mainMenuImgENG) = (title, Art("titleCHN"), Art("titleENG"));
        (lang.TaptoStart, lang.TaptoStartCHN, lang.TaptoStartENG) = (start.GetComponent<Image>(), Art("tapToStartCHN"), Art("tapToStartENG"));
        (lang.RatePnlImg, lang.RatePnlImgCHN, lang.RatePnlImgENG) = (rateImg, Art("ratePnlCHN"), Art("ratePnlENG"));
        (lang.RateBtnImg, lang.RateBtnImgCHN, lang.RateBtnImgENG) = (rate.GetComponent<Image>(), Art("rateBtnCHN"), Art("rateBtnENG"));
        lang.LoadingImg = loadingImg;
        (lang.quitPnlText, lang.quitPnlYexText, lang.quitPnlNoText) = (quitText, yes, no);
        (lang.SelectLvlText, lang.comingSoon, lang.WatchVideoGet2xRewardText) = (selectLvl, comingSoonText, doubleTxt);
        (lang.TapToContinueText, lang.getCoinText) = (continueText, getCoinText);
        lang.HintXBtn = hideText;
        (lang.CHNFont, lang.Arial) = (new Font { name = "CHN" }, new Font { name = "Arial" });

        // Both score texts share languageChange's CHN font, but each gets its own FT57 Font
        // object.
        foreach (GameOverScoreTxt score in new[] { winScore, overScore })
            (score.CHNFont, score.FT57) = (lang.CHNFont, new Font { name = "FT57" });

        // MainUISystem first: the panels bind Advertisement.Instance in OnEnable.
        foreach (GameObject root in new[] { system, camera, canvas, heart, sparks, sparksRed, level, languageObj })
            root.SetActive(true);
    }
}
