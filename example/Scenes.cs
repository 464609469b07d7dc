// Plays the Unity editor's part: the three scenes, built in code as their scene files would hold them.
// Art is blank: the sprites and clips are named placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder empties the lists Host reads, makes the objects and wires the script fields.
/// Engine.Load wakes the scripts only after the builder returns, so every field set here is in
/// place by Awake.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Engine pairs colliders only on the same layer. The tiles and the dragger on layer 8
    /// therefore meet each other but never the blocks, platform or triggers on layer 0.
    /// </summary>
    const int skyLayer = 8;

    public static List<Button> buttons = new List<Button>();
    public static List<Text> texts = new List<Text>();
    /// <summary>The menus that slide in and out of view; their buttons are hidden while they are out.</summary>
    public static List<GameObject> menus = new List<GameObject>();
    public static List<GameObject> lives = new List<GameObject>();
    public static Slider volume;
    /// <summary>
    /// Land reads this, and AddBlock hands it to each block, so it must be set before AddBlock
    /// runs.
    /// </summary>
    public static BoxCollider2D platform;
    public static GameObject deathZone;

    public static void Register()
    {
        // Clearing first lets Register run again without duplicates. The order gives the build
        // indices: 0 splash, 1 menu, 2 game.
        Engine.scenes.Clear();
        Engine.scenes.Add(Splash);
        Engine.scenes.Add(Menu);
        Engine.scenes.Add(Game);
    }

    static void Splash()
    {
        Clear();
        GameObject splash = new GameObject("Splash");
        splash.AddComponent<SplashOverScript>();
        AudioManagerScript audio = splash.AddComponent<AudioManagerScript>();
        audio.mainMenuBackgroundSound = new AudioClip { name = "menu music" };
        audio.inGameBackgroundSound = new AudioClip { name = "game music" };
        audio.blockCollisionSound = new AudioClip { name = "block lands" };
        audio.blockDestroySound = new AudioClip { name = "block lost" };
        audio.buttonClickSound = new AudioClip { name = "click" };
    }

    static void Menu()
    {
        Clear();
        GameObject cam = new GameObject("Main Camera");
        cam.AddComponent<AudioSource>();
        MainMenuScript main = cam.AddComponent<MainMenuScript>();
        // Before SocialManagerScript, so the guest it shows at Start gives way to the signed-in player.
        IdManagerScript01 id = cam.AddComponent<IdManagerScript01>();
        SocialManagerScript social = cam.AddComponent<SocialManagerScript>();
        StartGameAdScript ad = cam.AddComponent<StartGameAdScript>();

        // Only MainMenu starts in view. The other menus start at 12.
        GameObject mainMenu = Menu("MainMenu", cam, true);
        // SendMessage lets any script on the camera with a method of that name take the click.
        AddButton(mainMenu, "Play", () => cam.SendMessage("PlayButtonClick"));
        // The click goes out as a message and also calls ShowLeaderboard directly. The button is
        // also handed to the social script.
        social.leaderBoardButton = AddButton(mainMenu, "Leaderboard", () => { cam.SendMessage("LeaderBoardButtonClick"); social.ShowLeaderboard(); });
        AddButton(mainMenu, "Achievements", social.ShowAchievement);
        AddButton(mainMenu, "Options", () => cam.SendMessage("OptionsButtonClick"));
        AddButton(mainMenu, "Credits", () => cam.SendMessage("CreditsButtonClick"));
        AddButton(mainMenu, "Quit", () => cam.SendMessage("QuitButtonClick"));
        id.nameHolderTextObject = AddText(mainMenu, "Player");
        id.scoreHolderTextObject = AddText(mainMenu, "Best score");
        ad.testText = AddText(mainMenu, "Ad test");

        GameObject options = Menu("Options", cam, false);
        main.soundSlider = Make("Volume", options, 0, 0);
        volume = main.soundSlider.AddComponent<Slider>();
        // Host's slide command sets volume.value, which reaches the menu script through this
        // listener.
        volume.onValueChanged.AddListener(main.VolumeSliderValueChange);
        AddButton(options, "Accept", main.OptionsAcceptButton);
        AddButton(options, "Cancel", main.OptionsCancelButton);
        AddButton(options, "Reset high score", main.HSResetButton);

        GameObject choice = Menu("Choice", cam, false);
        main.normalAcceptButton = AddButton(choice, "Accept", main.HSResetAcceptButton);
        // No script handles it: the high-score reset hides it.
        main.FBAcceptButton = AddButton(choice, "Facebook Accept", () => { });
        AddButton(choice, "Cancel", main.HSResetCancelButton);
        main.choiceDropDownCaption = AddText(choice, "Question");

        GameObject credits = Menu("Credits", cam, false);
        AddButton(credits, "Back", main.CreditsGoBackButton);

        GameObject message = Menu("Message", cam, false);
        AddButton(message, "OK", social.msgOkClick);
        social.msgDropDownMenuCaption = AddText(message, "Message");

        // Both scripts share the one main menu object.
        main.mainMenu = social.mainMenu = mainMenu;
        main.optionsDropDownMenu = options;
        main.choiceDropDown = choice;
        main.creditsDropDownMenu = credits;
        social.msgDropDownMenu = message;
    }

    static void Game()
    {
        Clear();
        GameObject cam = Make("MainCam", null, 0, 0);
        GameObject dropper = Make("RopeDropper", cam, 0, 4.5f);
        // Positions are local. Under the camera at 0, the dropper sits at 4.5 and the rope at 4.0.
        GameObject rope = Make("Rope", dropper, 0, -0.5f);
        rope.AddComponent<Rigidbody2D>();
        rope.AddComponent<PushScript>().forceAmount = 1;

        // Five tiles of 1.356 fill the view; the dragger moves the lowest to the top of the stack.
        GameObject sky = Make("BGSky", null, 0, 0);
        GameObject[] tiles = new GameObject[5];
        for (int i = 0; i < tiles.Length; i++)
        {
            // Tile i is centred at -4.322 + 1.356·i and is 1.356 high, so the tiles abut. Tile 0
            // spans -5.0 to -3.644, and tile 4 reaches 1.78.
            tiles[i] = Make("Sky" + i, sky, 0, -4.322f + i * 1.356f);
            tiles[i].tag = "SKY";
            tiles[i].layer = skyLayer;
            AddBox(tiles[i], 6, 1.356f, true);
        }

        // On layer 0 this trigger meets blocks, not sky tiles.
        GameObject cameraTrigger = Make("CameraTrigger", cam, 0, -0.8f);
        AddBox(cameraTrigger, 6, 0.2f, true);
        cameraTrigger.AddComponent<CameraMoverScript>().BGSky = sky;

        // The tiles have no body, so Engine never pairs two tiles. The dragger's kinematic body
        // lets it meet them. At -5.15 it spans -5.25 to -5.05, just under tile 0, until the camera
        // moves.
        GameObject dragger = Make("SkyDragger", cam, 0, -5.15f);
        dragger.layer = skyLayer;
        dragger.AddComponent<Rigidbody2D>().isKinematic = true;
        AddBox(dragger, 6, 0.2f, true);
        dragger.AddComponent<SkyDraggerScript>().sampleCollider = tiles[0];

        GameObject controller = Make("GameController", null, 0, 0);
        controller.AddComponent<AudioSource>();
        GameControllerScript game = controller.AddComponent<GameControllerScript>();
        game.admobManagerScript = controller.AddComponent<GoogleMobileAdsScript>();
        controller.AddComponent<FacebookShareScript>();

        // The platform is solid and has no body, so only a block's non-kinematic body makes a
        // collision with it.
        platform = AddBox(Make("Platform", null, 0, -4), 3, 1, false);
        platform.gameObject.tag = "PLATFORM";
        // The death zone and the destroyer sit at the same place and differ only by tag. Neither
        // has a body, so they never pair with each other.
        deathZone = Make("DeathZone", null, 0, -8);
        deathZone.tag = "DEATHZONE";
        AddBox(deathZone, 20, 1, true);
        GameObject destroyer = Make("Destroyer", null, 0, -8);
        destroyer.tag = "DESTROYER";
        AddBox(destroyer, 20, 1, true);

        // Only this first block gets UnstabilityControlScript.
        game.currentBlock = AddBlock("Block", game, rope, null);
        game.currentBlock.AddComponent<UnstabilityControlScript>();
        game.blockPrefab = AddBlock("Block prefab", game, rope, game.currentBlock);
        // Removing the prefab before Load wakes the built scripts means its scripts get no Awake,
        // no frames and no contacts.
        Engine.KeepOutOfScene(game.blockPrefab);

        // Built without Menu(), the pause menu has no DropDownScript. It is listed by hand so Host
        // hides its buttons while it sits at 12.
        GameObject pauseMenu = Make("PauseMenu", cam, 0, 12);
        menus.Add(pauseMenu);
        AddButton(pauseMenu, "Resume", () => controller.SendMessage("PauseButton"));
        AddButton(pauseMenu, "Restart", () => controller.SendMessage("RestartButton"));
        AddButton(pauseMenu, "Main menu", () => controller.SendMessage("MainMenuButton"));
        AddButton(pauseMenu, "Quit", () => controller.SendMessage("QuitButton"));

        GameObject highScoreMenu = Menu("HighScoreMenu", cam, false);
        AddButton(highScoreMenu, "Share", game.ShareHighScoreOnFaceBook);
        AddButton(highScoreMenu, "Don't share", game.DontShareHighScoreOnFaceBook);

        Text score = AddText(cam, "Score");
        score.gameObject.AddComponent<ScoreKeeperScript>().showBlockCountText = AddText(cam, "Blocks");
        // Host counts the active ones as lives.
        for (int i = 1; i <= 3; i++)
        {
            lives.Add(Make("Life" + i, cam, 0, 0));
            lives[i - 1].AddComponent<Image>();
        }
        // The Pause button sits on the camera, outside any menu, so Host shows it whenever it is
        // active.
        game.pauseButton = AddButton(cam, "Pause", () => controller.SendMessage("PauseButton"));
        game.pausePlayToggleSpritePlaceHolder = game.pauseButton.AddComponent<Image>();
        game.pauseSprite = new Sprite { name = "pause" };
        game.playSprite = new Sprite { name = "play" };

        game.ropeDropper = dropper;
        game.rope = rope;
        game.MainCam = cam;
        game.pauseMenu = pauseMenu;
        game.highScoreMenu = highScoreMenu;
        game.life1 = lives[0];
        game.life2 = lives[1];
        game.life3 = lives[2];
    }

    static void Clear()
    {
        buttons.Clear();
        texts.Clear();
        // Emptying the lists at each load keeps Host from reaching buttons or texts of the scene
        // just destroyed.
        menus.Clear();
        lives.Clear();
        volume = null;
    }

    static GameObject Make(string name, GameObject parent, float x, float y)
    {
        GameObject made = new GameObject(name);
        if (parent != null)
            made.transform.parent = parent.transform;
        // localPosition is set after parenting, so x and y are relative to the parent.
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    static GameObject Menu(string name, GameObject cam, bool inView)
    {
        // A hidden menu starts at its upPosition of 12, so goingUp stops at once. downPosition
        // stays 0, which sliding down reaches.
        GameObject menu = Make(name, cam, 0, inView ? 0 : 12);
        DropDownScript slide = menu.AddComponent<DropDownScript>();
        slide.upPosition = 12;
        slide.speed = 10;
        menus.Add(menu);
        return menu;
    }

    static GameObject AddButton(GameObject parent, string name, Action onClick)
    {
        Button button = Make(name, parent, 0, 0).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        buttons.Add(button);
        return button.gameObject;
    }

    static Text AddText(GameObject parent, string name)
    {
        Text text = Make(name, parent, 0, 0).AddComponent<Text>();
        texts.Add(text);
        return text;
    }

    static BoxCollider2D AddBox(GameObject owner, float width, float height, bool trigger)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static GameObject AddBlock(string name, GameControllerScript game, GameObject rope, GameObject firstBlock)
    {
        GameObject block = Make(name, null, 0, 3);
        block.tag = "BLOCK";
        block.AddComponent<Rigidbody2D>();
        AddBox(block, 1.2f, 0.6f, false);
        // This reads the rope's body, so the rope's Rigidbody2D must be added before any block is
        // made.
        block.AddComponent<HingeJoint2D>().connectedBody = rope.rigidbody2D;
        BlockScript script = block.AddComponent<BlockScript>();
        // The first block points at itself. The prefab, and so its copies, point at that first
        // block.
        script.firstBlock = firstBlock ?? block;
        script.platformCol = platform;
        script.gameControllerScr = game;
        return block;
    }
}
