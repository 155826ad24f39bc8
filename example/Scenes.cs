using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes "start", "menu" and "hexgame": the game's own components with their inspector
/// values, blank placeholder sprites and clips. "blockgame" has no code in the project.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Application.identifier = "com.fmg.maketen";
        Application.version = "1.0";
        Engine.RegisterScene("start", Start);
        Engine.RegisterScene("menu", Menu);
        Engine.RegisterScene("hexgame", HexGame);
    }

    private static void Start()
    {
        var app = new GameObject("App");
        InAppPurchases inApps = app.AddComponent<InAppPurchases>();
        app.AddComponent<AppProcessor>().inApps = inApps;
        app.AddComponent<AdsManager>().Set("fsInterval", 30f);
        var numbers = new AudioClip[10];
        for (int i = 0; i < numbers.Length; i++)
        {
            numbers[i] = Ui.Clip("number" + i);
        }
        app.AddComponent<AudioManager>()
            .Set("click", Ui.Clip("click"))
            .Set("square", Ui.Clip("square"))
            .Set("numbers", numbers)
            .Set("numbersTenUp", Ui.Clip("numbersTenUp"))
            .Set("gameover", Ui.Clip("gameover"));

        StartMenu startMenu = Ui.Add<StartMenu>("StartMenu", null);
        SceneLoadAnimation anim = startMenu.gameObject.AddComponent<SceneLoadAnimation>();
        startMenu.Set("sceneLoader", startMenu.gameObject.AddComponent<SceneLoader>().Set("loadingAnimation", anim));
    }

    private static void Menu()
    {
        Transform canvas = Ui.Node("Menu", null).transform;
        Image background = Ui.Add<Image>("Background", canvas);
        Text best = Ui.Label(canvas, "Best: 0");

        RectTransform logoRt = Ui.Rect("MenuScreen.OnLogoClick", canvas, 400, 400);
        logoRt.gameObject.AddComponent<Button>();
        LogoAnimation logo = logoRt.gameObject.AddComponent<LogoAnimation>()
            .Set("circleRt", Ui.Rect("Circle", logoRt, 400, 400))
            .Set("hexagonRt", Ui.Rect("Hexagon", logoRt, 400, 400, false))
            .Set("pulseCurve", Ui.Linear());
        ButtonAnimation click = logoRt.gameObject.AddComponent<ButtonAnimation>();
        click.mask = logoRt.gameObject.AddComponent<RectMask2D>();
        click.transitImage = Ui.Add<Image>("Transit", logoRt, false);
        click.transitRt = click.transitImage.rectTransform;
        click.clickColorFrom = new Color(1, 1, 1, 0.6f);
        click.clickColorTo = new Color(1, 1, 1, 0);
        click.duration = 0.2f;

        Button play = Ui.Button(canvas, "MenuScreen.OnPlayClick");
        Button playTimed = Ui.Button(canvas, "MenuScreen.OnPlayTimedClick");
        playTimed.interactable = false;
        GameObject timeLock = Ui.Label(playTimed.transform, "locked: best number 9 unlocks timed play").gameObject;
        Button help = Ui.Button(canvas, "MenuScreen.OnHelpClick");
        Toggle sound = Ui.Toggle(canvas, "MenuScreen.OnSoundToggleClick");
        Button removeAds = Ui.Button(canvas, "MenuScreen.OnRemoveAdsClick");
        Button rate = Ui.Button(canvas, "MenuScreen.OnRateClick", false);
        Button moreApps = Ui.Button(canvas, "MenuScreen.OnMoreAppsClick");

        GameMod gameMod = Ui.Add<GameMod>("GameMod", canvas)
            .Set("blockModeBgColor", new Color(0.2f, 0.2f, 0.3f))
            .Set("hexModeBgColor", new Color(0.15f, 0.25f, 0.3f))
            .Set("backgroundImage", background)
            .Set("blockLargeButtonSprite", Ui.Sprite("blockLarge"))
            .Set("hexLargeButtonSprite", Ui.Sprite("hexLarge"))
            .Set("blockSmallButtonSprite", Ui.Sprite("blockSmall"))
            .Set("hexSmallButtonSprite", Ui.Sprite("hexSmall"))
            .Set("buttonImages", new[] { play.GetComponent<Image>(), playTimed.GetComponent<Image>() })
            .Set("smallButtonImages", new[] { help.GetComponent<Image>(), sound.GetComponent<Image>(), removeAds.GetComponent<Image>(), rate.GetComponent<Image>(), moreApps.GetComponent<Image>() })
            .Set("logo", logo)
            .Set("scoreText", best);

        ScaleFadePopup helpPopup = Ui.Popup<ScaleFadePopup>("HelpPopup", canvas);
        MenuHelpPopup helpContent = helpPopup.scaleTransform.gameObject.AddComponent<MenuHelpPopup>();
        helpContent.blockExample = new[] { Ui.Label(helpContent.transform, "Tap a group of equal squares to merge them into one higher number.").gameObject };
        helpContent.hexExample = new[] { Ui.Label(helpContent.transform, "Tap a group of equal hexagons to merge them into one higher number. Make 10!").gameObject };
        Ui.Button(helpContent.transform, "MenuPopupManager.CloseActive");
        ScaleFadePopup adsRemoved = Ui.Popup<ScaleFadePopup>("AdsRemovedPopup", canvas, "Ads removed. Thank you!");
        Ui.Button(adsRemoved.scaleTransform, "MenuPopupManager.CloseActive");
        MenuPopupManager popups = Ui.Add<MenuPopupManager>("PopupManager", canvas)
            .Set("helpPopup", helpPopup)
            .Set("adsRemovedPopup", adsRemoved);

        Ui.Add<MenuScreen>("MenuScreen", canvas)
            .Set("timeModeLockButtonContent", timeLock)
            .Set("timeModePlayButton", playTimed)
            .Set("soundToggle", sound)
            .Set("adsButton", removeAds.gameObject)
            .Set("rateButton", rate.gameObject)
            .Set("popupManager", popups)
            .Set("gameMod", gameMod)
            .Set("sceneLoader", Ui.Loader(canvas));
    }

    private static void HexGame()
    {
        Transform canvas = Ui.Node("Game", null).transform;

        Score score = Ui.Add<Score>("Score", canvas)
            .Set("numHighScore", Ui.Label(canvas, "0"))
            .Set("pointsScore", Ui.Label(canvas, "0"));
        ScoreAnimation scoreAnimation = Ui.Add<ScoreAnimation>("ScoreAnimation", canvas);
        scoreAnimation.canvas = Ui.Add<CanvasGroup>("Logo", canvas);
        scoreAnimation.scoreRt = Ui.Rect("ScorePanel", canvas, 300, 120);
        scoreAnimation.scoreRt.gameObject.AddComponent<RectMask2D>();
        scoreAnimation.labelRt = Ui.Rect("Label", scoreAnimation.scoreRt, 300, 40);
        scoreAnimation.valueRt = Ui.Rect("Value", scoreAnimation.scoreRt, 300, 80);
        scoreAnimation.scoreMoveCurve = Ui.Linear();
        scoreAnimation.scoreMoveDuration = 0.3f;
        scoreAnimation.textSlideDuration = 0.2f;
        scoreAnimation.scorePosition = new Vector2(0, 500);
        scoreAnimation.labelOffset = new Vector2(0, 40);
        scoreAnimation.valueOffset = new Vector2(0, -40);

        Toggle sound = Ui.Toggle(canvas, "HexGameScreen.OnSoundToggleClick");
        Ui.Button(canvas, "HexGameScreen.OnPauseClick");
        Toggle remove = Ui.Toggle(canvas, "HexGameboard.OnRemoveSingleToggleClick");
        Ui.Button(canvas, "HexGameboard.OnRevertClick");
        Ui.Button(canvas, "HexGameboard.OnCreateClick");

        ColorTheme theme = Ui.Add<ColorTheme>("ColorTheme", canvas);
        theme.colors = new Color[12];
        for (int i = 0; i < theme.colors.Length; i++)
        {
            theme.colors[i] = ColorGenerator.HsvToRgb(i * 30, 0.7f, 0.95f);
        }
        theme.textOneToNine = new Color(1, 1, 1);
        theme.textTenPlus = new Color(1, 0.9f, 0.3f);

        RectTransform area = Ui.Rect("BoardArea", canvas, 720, 900);
        RectTransform boardRt = Ui.Rect("Board", area, 780, 780);
        area.gameObject.AddComponent<LayoutConfig>().gameboard = boardRt;
        GameObject blocks = Ui.Node("Blocks", boardRt);
        HexGrid grid = boardRt.gameObject.AddComponent<HexGrid>();
        HexGameboard board = boardRt.gameObject.AddComponent<HexGameboard>();
        grid.radius = 3;
        grid.unsortedGrid = new HexItem[37];
        for (int i = 0; i < grid.unsortedGrid.Length; i++)
        {
            HexItem item = Ui.Add<HexItem>("Cell", boardRt);
            item.Set("squareRoot", blocks);
            item.OnClick.AddListener(() => board.OnGridClick(item));
            grid.unsortedGrid[i] = item;
        }

        GameObject prefabs = Ui.Node("Prefabs", canvas, false);
        RectTransform hexRt = Ui.Rect("Hexagon", prefabs.transform, 120, 104);
        Image body = Ui.Add<Image>("Body", hexRt);
        Image transit = Ui.Add<Image>("Transit", hexRt, false);
        Hexagon hexagon = hexRt.gameObject.AddComponent<Hexagon>().Set("pointsText", Ui.Label(hexRt, ""));
        hexagon.gravityCurve = Ui.Linear();
        hexRt.gameObject.AddComponent<HexAnimation>()
            .Set("rootRt", hexRt)
            .Set("mask", hexRt.gameObject.AddComponent<RectMask2D>())
            .Set("bodyImg", body)
            .Set("bodyTransit", transit)
            .appearCurve = Ui.Linear();
        Ui.Add<HexContainer>("HexContainer", canvas)
            .Set("entity", hexRt.gameObject)
            .Set("entityArray", new List<Hexagon>());

        // Popups, in the order they stack on screen.
        ScaleFadePopup pause = Ui.Popup<ScaleFadePopup>("PausePopup", canvas);
        PausePopup pauseContent = pause.scaleTransform.gameObject.AddComponent<PausePopup>();
        pauseContent.content = pause.scaleTransform;
        pauseContent.iosContentHeight = 600;
        pauseContent.adsButton = Ui.Button(pause.scaleTransform, "HexGameScreen.OnRemoveAdsClick");
        pauseContent.adsImg = pauseContent.adsButton.GetComponent<Image>();
        pauseContent.adsText = Ui.Label(pauseContent.adsButton.transform, "Remove Ads");
        foreach (string handler in new[] { "GamePopupManager.CloseActive", "HexGameScreen.OnRestartClick", "HexGameScreen.OnMenuClick", "HexGameScreen.OnHelpClick", "HexGameScreen.OnRateClick", "HexGameScreen.OnShareClick" })
        {
            Ui.Button(pause.scaleTransform, handler);
        }
        ScaleFadePopup help = Ui.Popup<ScaleFadePopup>("HelpPopup", canvas, "Tap a group of equal neighbours: it merges into the tapped cell, one higher. Make 10!");
        ScaleFadePopup complete = Ui.Popup<ScaleFadePopup>("CompletePopup", canvas, "You made 10!");
        ScaleFadePopup adsRemoved = Ui.Popup<ScaleFadePopup>("AdsRemovedPopup", canvas, "Ads removed. Thank you!");
        ScaleFadePopup timeMode = Ui.Popup<ScaleFadePopup>("TimeModePopup", canvas, "Time mode: 2 seconds for each move.");
        foreach (ScaleFadePopup popup in new[] { help, complete, adsRemoved, timeMode })
        {
            Ui.Button(popup.scaleTransform, "GamePopupManager.CloseActive");
        }
        ScaleFadePopup adsBlock = Ui.Popup<ScaleFadePopup>("AdsBlockPopup", canvas, "Advertisement");
        adsBlock.IsAutoclosingPopup = true;
        adsBlock.showTime = 1.5f;
        GameoverPopup gameover = Ui.Popup<GameoverPopup>("GameoverPopup", canvas);
        gameover.titleText = Ui.Label(gameover.scaleTransform, "Game over");
        gameover.timeoutTitle = "Time is up!";
        gameover.pointsText = Ui.Label(gameover.scaleTransform, "0");
        gameover.numberText = Ui.Label(gameover.scaleTransform, "0");
        gameover.openDelay = 1f;
        Ui.Button(gameover.scaleTransform, "HexGameScreen.OnRestartClick");
        Ui.Button(gameover.scaleTransform, "HexGameScreen.OnMenuClick");
        GamePopupManager popups = Ui.Add<GamePopupManager>("PopupManager", canvas)
            .Set("pausePopup", pause)
            .Set("helpPopup", help)
            .Set("completePopup", complete)
            .Set("adsRemovedPopup", adsRemoved)
            .Set("timeModePopup", timeMode)
            .Set("adsBlockPopup", adsBlock)
            .Set("gameoverPopup", gameover);

        TimerController timer = Ui.Add<TimerController>("Timer", canvas, false);
        timer.popupManager = popups;
        timer.timeImage = Ui.Add<Image>("Bar", timer.transform);
        timer.from = new Color(0.3f, 0.9f, 0.4f);
        timer.to = new Color(0.9f, 0.2f, 0.2f);

        board.timerController = timer;
        board.Set("hexGridCreator", grid)
            .Set("removeToggle", remove)
            .Set("randomSpreadCurve", Ui.Linear())
            .Set("score", score);

        Ui.Add<HexGameScreen>("HexGameScreen", canvas)
            .Set("soundToggle", sound)
            .Set("gameoverPopup", gameover)
            .Set("sceneLoader", Ui.Loader(canvas))
            .Set("timerController", timer)
            .Set("popupManager", popups)
            .Set("gameboard", board);
    }
}
