// Stand-in for the game's Unity scene and prefabs (made in the editor, not kept here): builds them in code
// with blank placeholder art, every field set and every button wired as the editor would.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the objects, prefab templates and canvases that GameManager expects, fills their
/// fields and wires each button to its canvas handler. Build must run first: the helpers rely on
/// the static prefabs root and shader it sets. Every root is made inactive, then BuildCamera,
/// BuildManagers (which also makes the prefab templates) and BuildCanvases fill in fields. Only
/// then are the roots activated in list order: GameManager, camera, Hoops, ProjectileContainer,
/// TheGreatWall, then the canvases in the order BuildCanvases adds them. Art is blank 4x4 textures
/// and materials on the Standard shader.
/// </summary>
public static class GameScene
{
    static GameObject prefabs;
    static Shader shader;

    /// <summary>Clears the engine and plugins, loads the prefs file and builds the scene; frames run from the next Step.</summary>
    public static GameManager Build(string prefsPath)
    {
        EngineHost.Reset();
        PluginsHost.Reset();
        PlayerCommands.ResetForScene();
        // Unity's PlayerPrefs has no file path to set and no Load to call; it keeps values in a
        // platform store and reads them itself. Here the values come from the given file, loaded
        // before any scene object is built or woken.
        PlayerPrefs.FilePath = prefsPath;
        PlayerPrefs.Load();
        GooglePlayManager.FilePath = System.IO.Path.ChangeExtension(prefsPath, ".playgames");
        // A fixed 720 by 1280 portrait screen. In Unity, Screen.width and Screen.height are
        // read-only and report the real window or device size.
        Screen.width = 720;
        Screen.height = 1280;
        Physics.gravity = new Vector3(0, -75, 0);
        shader = Shader.Find("Standard");

        // In Unity, prefabs are assets outside the scene. Here they are children of this root,
        // which never goes into roots and so is never activated. The templates built under it
        // therefore never wake; only the copies the game makes from them do.
        prefabs = Root("Prefabs");
        var roots = new List<GameObject>();

        GameObject gmObject = Root("GameManager");
        roots.Add(gmObject);
        GameManager gm = gmObject.AddComponent<GameManager>();
        GameObject camObject = Root("Main Camera");
        roots.Add(camObject);
        roots.Add(Root("Hoops"));
        roots.Add(Root("ProjectileContainer"));
        roots.Add(Root("TheGreatWall"));

        BuildCamera(gm, camObject);
        BuildManagers(gm, gmObject);
        BuildCanvases(gm, roots);

        // Scene objects wake in order once every field is set, as a loaded scene does.
        foreach (GameObject root in roots) root.SetActive(true);
        return gm;
    }

    #region Helpers

    static GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Child(string name, GameObject parent, Vector3 localPosition = default(Vector3))
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.transform.localPosition = localPosition;
        return go;
    }

    static GameObject Prefab(string name)
    {
        return Child(name, prefabs);
    }

    static Material Mat(string name)
    {
        return new Material(shader) { name = name };
    }

    static Texture2D Tex(string name)
    {
        return new Texture2D(4, 4) { name = name };
    }

    static Sprite Spr(string name)
    {
        Sprite sprite = Sprite.Create(Tex(name), new Rect(0, 0, 4, 4), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    static MeshRenderer Renderer(GameObject go, Material material)
    {
        MeshRenderer renderer = go.AddComponent<MeshRenderer>();
        renderer.material = material;
        return renderer;
    }

    static T Box<T>(GameObject go, Vector3 size, bool trigger = false) where T : Collider
    {
        T collider = go.AddComponent<T>();
        if (collider is BoxCollider box) box.size = size;
        // Unity's MeshCollider has no size and collides with its assigned mesh. Here a
        // MeshCollider is given a box shape, and the hoop's cup adds further boxes through parts.
        if (collider is MeshCollider mesh) mesh.size = size;
        collider.isTrigger = trigger;
        return collider;
    }

    static ParticleSystem Particles(string name, GameObject parent)
    {
        return Child(name, parent).AddComponent<ParticleSystem>();
    }

    static GameObject UI(string name, GameObject parent)
    {
        GameObject go = Child(name, parent);
        go.AddComponent<RectTransform>();
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = UI(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Img(string name, GameObject parent)
    {
        return UI(name, parent).AddComponent<Image>();
    }

    static Button Btn(string name, GameObject parent, Action onClick, string label = null)
    {
        GameObject go = UI(name, parent);
        Image image = go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        button.image = image;
        if (onClick != null) button.onClick.AddListener(() => onClick());
        if (label != null) Label("Text", go, label);
        return button;
    }

    static FadeControl DarkPanel(GameObject canvas)
    {
        Image panel = Img("DarkPanel", canvas);
        panel.color = new Color(0, 0, 0, 0);
        return panel.gameObject.AddComponent<FadeControl>();
    }

    static GameObject Canvas(string name, List<GameObject> roots)
    {
        GameObject go = Root(name);
        go.AddComponent<RectTransform>();
        go.AddComponent<Canvas>();
        go.AddComponent<GraphicRaycaster>();
        roots.Add(go);
        return go;
    }

    #endregion

    #region World

    static void BuildCamera(GameManager gm, GameObject camObject)
    {
        camObject.tag = "MainCamera";
        camObject.transform.position = new Vector3(0, 0, -30);
        gm.mainCamera = camObject.AddComponent<Camera>();
        camObject.AddComponent<CameraManager>();
        CameraResizer resizer = camObject.AddComponent<CameraResizer>();
        GameObject blackFrame = Child("BlackFrame", camObject);
        UI("DarkPanel", UI("Canvas", blackFrame));
        blackFrame.SetActive(false);
        resizer.blackFrame = blackFrame;
        camObject.AddComponent<ColorChanger>();
        camObject.AddComponent<HSVColorChanger>();

        // Below the camera's view, at the ball's depth: a ball that falls out of the view lands here.
        GameObject death = Child("DeathTrigger", camObject, new Vector3(0, -22, 30));
        death.tag = "Obstacle";
        Box<BoxCollider>(death, new Vector3(60, 10, 10), true);
        death.AddComponent<DeathTrigger>();
    }

    static void BuildManagers(GameManager gm, GameObject go)
    {
        gm.dataManager = go.AddComponent<DataManager>();
        gm.statsManager = go.AddComponent<StatsManager>();
        gm.statsManager.androidStatsManager = go.AddComponent<AndroidStatsManager>();
        gm.statsManager.iosStatsManager = go.AddComponent<IOSStatsManager>();
        gm.levelManager = go.AddComponent<LevelManager>();
        gm.gemManager = go.AddComponent<GemManager>();
        gm.soundManager = go.AddComponent<SoundManager>();
        gm.canvasManager = go.AddComponent<CanvasManager>();
        gm.admobManager = go.AddComponent<AdmobManager>();
        gm.iapManager = go.AddComponent<IAPManager>();
        gm.iapManager.androidIAPManager = go.AddComponent<AndroidIAPManager>();
        gm.iapManager.iosIAPManager = go.AddComponent<IOSIAPManager>();
        gm.costumeManager = go.AddComponent<CostumeManager>();
        gm.blockTypeManager = go.AddComponent<BlockTypeManager>();
        gm.rateManager = go.AddComponent<RateManager>();
        gm.towerManager = go.AddComponent<TowerManager>();
        gm.wallManager = go.AddComponent<WallManager>();
        gm.ptController = go.AddComponent<ProjectileTrajectoryController>();
        go.AddComponent<AndroidQuit>();

        SoundManager sound = gm.soundManager;
        sound.soundSource = go.AddComponent<AudioSource>();
        sound.musicSource = go.AddComponent<AudioSource>();
        sound.musicSource.clip = new AudioClip { name = "music" };
        sound.musicSource.loop = true;
        sound.clips = new List<AudioClip>();
        foreach (string clip in new[] { "butonClick", "buy", "correctHit", "electroShock", "highScore", "itemCollected", "jump", "throwing" })
            sound.clips.Add(new AudioClip { name = clip });

        ParticleManager particles = go.AddComponent<ParticleManager>();
        particles.useItemParticle = Particles("UseItemParticle", prefabs);
        particles.itemFulfilledParticle = Particles("ItemFulfilledParticle", prefabs);
        particles.appleCollectParticle = Particles("AppleCollectParticle", prefabs);
        particles.giftCollectParticle = Particles("GiftCollectParticle", prefabs);

        GameObject popup = BuildScorePopup();
        BuildCostumes(gm.costumeManager, popup);
        BuildBlockTypes(gm.blockTypeManager);
        gm.gemManager.gemPrefab = BuildGem(popup);
        gm.levelManager.hoopPrefab = BuildHoop();
        BuildSections(gm.levelManager);

        gm.wallMaterial = Mat("wall");
        GameObject brick = Prefab("Brick");
        brick.tag = "Ground";
        Renderer(brick, gm.wallMaterial);
        // The ball passes into a brick, and PlayerManager turns it back on touching "Ground".
        Box<BoxCollider>(brick, new Vector3(2.5f, 2.5f, 2.5f), true);
        brick.AddComponent<Wall>();
        gm.wallManager.brickPrefab = brick;

        GameObject dot = Prefab("ProjectilePoint");
        Renderer(dot, Mat("projectilePoint"));
        gm.ptController.projectilePointPrefab = dot;
    }

    static GameObject BuildScorePopup()
    {
        GameObject popup = Prefab("ScorePopup");
        popup.AddComponent<TextMesh>();
        popup.AddComponent<TextMeshScript>();
        return popup;
    }

    static void BuildCostumes(CostumeManager costumes, GameObject popup)
    {
        costumes.charMat = Mat("char");
        costumes.eyesMat = Mat("eyes");
        foreach (var field in typeof(CostumeManager).GetFields())
            if (field.FieldType == typeof(Texture)) field.SetValue(costumes, Tex(field.Name.Replace("Tex", "")));

        GameObject player = Prefab("Player");
        player.tag = "Player";
        player.AddComponent<SphereCollider>().radius = 0.5f;
        player.AddComponent<Rigidbody>();
        Renderer(Child("bodyBall", player), costumes.charMat);
        Renderer(Child("eyes", player), costumes.eyesMat);
        Child("kaşes", player);
        GameObject accessories = Child("Costumes", player);
        Costume costume = player.AddComponent<Costume>();
        foreach (var field in typeof(Costume).GetFields())
            field.SetValue(costume, Child(field.Name, accessories));
        Particles("RocketParticle", player);
        player.AddComponent<SwipeController>();
        player.AddComponent<VectorGridForce>();
        player.AddComponent<PlayerManager>().gemCountTextMeshPrefab = popup;
        costumes.playerPrefab = player;
    }

    static void BuildBlockTypes(BlockTypeManager blocks)
    {
        foreach (var field in typeof(BlockTypeManager).GetFields())
            if (field.FieldType == typeof(Texture)) field.SetValue(blocks, Tex(field.Name.Replace("Tex", "")));
    }

    static GameObject BuildGem(GameObject popup)
    {
        GameObject gem = Prefab("Gem");
        Renderer(gem, Mat("gem"));
        Rigidbody rb = gem.AddComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.useGravity = false;
        // Spawned at scale 6-7, so this is about 0.6 units across.
        Box<BoxCollider>(gem, new Vector3(0.1f, 0.1f, 0.1f), true);
        Gem script = gem.AddComponent<Gem>();
        script.idleParticle = Particles("IdleParticle", gem);
        script.collectedParticle = Particles("CollectedParticle", gem);
        script.gemCountTextMeshPrefab = popup;
        return gem;
    }

    /// <summary>
    /// A basket: the solid bottom (Icosphere) and docking cushion catch the ball; the ring (Torus) is open.
    /// </summary>
    static GameObject BuildHoop()
    {
        GameObject hoop = Prefab("Hoop");
        hoop.AddComponent<Hoop>();
        GameObject basket = Child("Icosphere_001", hoop, new Vector3(0, -0.75f, 0));
        Renderer(basket, Mat("hoop"));
        // A cup: a bottom and two sides reaching above the dock's reach (PlayerManager's 0.69),
        // so a ball that reaches the dock is inside and stays; nothing outside or above reaches it.
        MeshCollider cup = Box<MeshCollider>(basket, new Vector3(2.8f, 0.3f, 2f));
        // Each part is an offset and a size, as box pieces added to the cup's bottom. This has no
        // counterpart on Unity's MeshCollider, which takes its shape from a mesh.
        cup.parts.Add((new Vector3(-1.3f, 0.75f, 0), new Vector3(0.2f, 1.2f, 2f)));
        cup.parts.Add((new Vector3(1.3f, 0.75f, 0), new Vector3(0.2f, 1.2f, 2f)));
        GameObject ring = Child("Torus_001", hoop);
        Renderer(ring, Mat("ring"));
        Box<MeshCollider>(ring, new Vector3(1.9f, 0.2f, 2f), true);
        // On the bottom: a ball resting anywhere on it is in reach.
        GameObject dock = Child("DockingCollider", hoop, new Vector3(0, -0.4f, 0));
        dock.tag = "dock";
        Box<BoxCollider>(dock, new Vector3(0.8f, 0.4f, 2f), true);
        Child("Vector Grid", hoop, new Vector3(0, 0, 1)).AddComponent<VectorGrid>();
        return hoop;
    }

    /// <summary>
    /// Placeholder sections for the four difficulty lists, as many as the levels' indices need.
    /// Some carry enemies: circling, on waypoints, sliding, or a pair with a timed laser.
    /// </summary>
    static void BuildSections(LevelManager levels)
    {
        Material line = Mat("endLine");
        line.SetColor("_TintColor", new Color(1, 1, 1, 1));
        var enemyMat = Mat("laser");
        var closedMat = Mat("laserClosed");
        int[] counts = { 5, 14, 22, 21 };
        var lists = new GameObject[4][];
        for (int d = 0; d < 4; d++)
        {
            lists[d] = new GameObject[counts[d]];
            for (int i = 0; i < counts[d]; i++)
            {
                GameObject section = Prefab("Section" + (d + 1) + "_" + i);
                Section script = section.AddComponent<Section>();
                script.dangerZoneHeight = 10 + (i % 3) * 5;
                Child("EndLine", section).AddComponent<LineRenderer>().material = line;
                switch (i % 5)
                {
                    case 1:
                        Enemy(section, new Vector3(0, 0, 0), enemyMat, closedMat).radius = 3 + d;
                        break;
                    case 2:
                        Enemy enemy = Enemy(section, new Vector3(-4, 0, 0), enemyMat, closedMat);
                        enemy.waypointList = new List<Vector3> { new Vector3(4, 0, 0), new Vector3(0, 4, 0) };
                        enemy.isSmoothMovement = true;
                        break;
                    case 3:
                        Enemy slider = Enemy(section, new Vector3(0, 2, 0), enemyMat, closedMat);
                        slider.moveSpeedOverrided = 2 + d;
                        slider.teleportFromX = 9;
                        break;
                    case 4:
                        Enemy left = Enemy(section, new Vector3(-6, 0, 0), enemyMat, closedMat);
                        Enemy right = Enemy(section, new Vector3(6, 0, 0), enemyMat, closedMat);
                        left.laserBuddy = right;
                        left.laserInterval = 2;
                        left.laserStartDelay = 1;
                        break;
                }
                lists[d][i] = section;
            }
        }
        levels.Dif1SectionPrefabsList = lists[0];
        levels.Dif2SectionPrefabsList = lists[1];
        levels.Dif3SectionPrefabsList = lists[2];
        levels.Dif4SectionPrefabsList = lists[3];
    }

    static Enemy Enemy(GameObject section, Vector3 localPosition, Material laserMat, Material closedMat)
    {
        GameObject go = Child("Enemy", section, localPosition);
        go.tag = "Obstacle";
        Rigidbody rb = go.AddComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.useGravity = false;
        go.AddComponent<SphereCollider>().radius = 0.6f;
        GameObject armor = Child("armor", go);
        Rigidbody armorRb = armor.AddComponent<Rigidbody>();
        armorRb.isKinematic = true;
        armorRb.useGravity = false;
        GameObject laser = Child("laser", go);
        laser.tag = "Obstacle";
        laser.AddComponent<LineRenderer>().enabled = false;
        CapsuleCollider beam = laser.AddComponent<CapsuleCollider>();
        beam.isTrigger = true;
        beam.enabled = false;
        Child("movementLine", go).AddComponent<LineRenderer>();
        Enemy enemy = go.AddComponent<Enemy>();
        enemy.laserMat = laserMat;
        enemy.laserClosedMat = closedMat;
        return enemy;
    }

    #endregion

    #region Canvases

    static void BuildCanvases(GameManager gm, List<GameObject> roots)
    {
        CanvasManager cm = gm.canvasManager;
        cm.HomeCanvas = BuildHome(Canvas("HomeCanvas", roots));
        cm.InGameCanvas = BuildInGame(Canvas("InGameCanvas", roots));
        cm.GameOverCanvas = BuildGameOver(Canvas("GameOverCanvas", roots));
        cm.PauseCanvas = BuildPause(Canvas("PauseCanvas", roots));
        cm.OptionsCanvas = BuildOptions(Canvas("OptionsCanvas", roots));
        cm.GiftCanvas = BuildGift(Canvas("GiftCanvas", roots));
        cm.MoreGamesCanvas = BuildMoreGames(Canvas("MoreGamesCanvas", roots));
        cm.ShopCanvas = BuildShop(Canvas("ShopCanvas", roots));
        cm.ModesCanvas = BuildModes(Canvas("ModesCanvas", roots));
        cm.UnlockLevelCanvas = BuildUnlock(Canvas("UnlockLevelCanvas", roots));
    }

    static HomeCanvas BuildHome(GameObject go)
    {
        HomeCanvas home = go.AddComponent<HomeCanvas>();
        home.darkPanelFade = DarkPanel(go);
        home.titleParticles = Particles("PFX_Title", go);
        GameObject menu = UI("UIP_Menu", go);
        home.buttonWindow = menu;
        home.playButton = Btn("PlayButton", menu, () => home.PlayButton_Click(), "Play").gameObject;
        home.playButton2 = Btn("PlayButton2", menu, () => GameManager.Current.canvasManager.ShowCanvas("ModesCanvas"), "Levels").gameObject;
        home.rateButton = Btn("RateButton", menu, () => home.RateButton_Click(), "Rate").gameObject;
        home.leaderBoardButton = Btn("LeaderBoardButton", menu, () => home.LeaderBoardButton_Click(), "Leaderboards").gameObject;
        home.achievementsButton = Btn("AchievementsButton", menu, () => home.AchievementsButton_Click(), "Achievements").gameObject;
        home.optionsButton = Btn("OptionsButton", menu, () => home.OptionsButton_Click(), "Options").gameObject;
        home.shopButton = Btn("ShopButton", menu, () => home.ShopButton_Click(), "Shop").gameObject;
        home.giftButton = Btn("GiftButton", menu, () => home.GiftButton_Click(), "Gift").gameObject;
        Particles("PFX_StageLight", home.giftButton).gameObject.SetActive(false);
        home.noAdsButton = Btn("NoAdsButton", menu, () => home.NoAdsButton_Click(), "No Ads").gameObject;
        GameObject moreGamesHolder = UI("MoreGamesHolder", menu);
        Button moreGames = Btn("MoreGamesButton", moreGamesHolder, () => home.MoreGamesButton_Click(), "More Games");
        moreGames.gameObject.AddComponent<ButtonActivateFix>();
        home.moreGamesButton = moreGames.gameObject;
        home.earnButton = Btn("EarnButton", menu, () => home.EarnButton_Click(), "Free Gems").gameObject;
        home.earnButtonShineParticle = Particles("PFX_EarnShine", home.earnButton).gameObject;
        home.highScoreText = Label("HighScoreText", go);
        return home;
    }

    static InGameCanvas BuildInGame(GameObject go)
    {
        InGameCanvas inGame = go.AddComponent<InGameCanvas>();
        inGame.scoreText = Label("ScoreText", go, "0");
        inGame.tutorialText = Label("TutorialText", go);
        inGame.tapImageTutorial = Img("TapTutorial", go).gameObject.AddComponent<Tutorial>();
        inGame.moveImageTutorial = Img("MoveTutorial", go).gameObject.AddComponent<Tutorial2>();
        inGame.pauseButton = Btn("PauseButton", go, () => inGame.PauseButton_Click(), "Pause");
        inGame.tutorialOKButton = Btn("TutorialOKButton", go, () => inGame.TutorialOKButton_Click(), "OK");
        inGame.blueButtonSprite = Spr("blueButton");
        inGame.greenButtonSprite = Spr("greenButton");
        inGame.redButtonSprite = Spr("redButton");
        inGame.healthSlider = UI("HealthSlider", go).AddComponent<Slider>();
        inGame.powerUpHealthSlider = UI("PowerUpHealthSlider", go).AddComponent<Slider>();
        inGame.powerUpSpeedSlider = UI("PowerUpSpeedSlider", go).AddComponent<Slider>();
        inGame.powerUpNuclearSlider = UI("PowerUpNuclearSlider", go).AddComponent<Slider>();
        inGame.blueStickCounter = Counter("BlueStickCounter", go, false);
        inGame.gemCounter = Counter("GemCounter", go, true);
        inGame.purpleStickCounter = Counter("PurpleStickCounter", go, false);
        inGame.yellowStickCounter = Counter("YellowStickCounter", go, false);
        foreach (Slider slider in new[] { inGame.healthSlider, inGame.powerUpHealthSlider, inGame.powerUpSpeedSlider, inGame.powerUpNuclearSlider })
            slider.gameObject.SetActive(false);
        return inGame;
    }

    static RectTransform Counter(string name, GameObject parent, bool shown)
    {
        GameObject counter = UI(name, parent);
        Label("Text", counter);
        // The gem counter's crystal icon spins.
        if (shown) Child("CrystalIcon", counter).AddComponent<cyrstalCounter>();
        counter.SetActive(shown);
        return counter.GetComponent<RectTransform>();
    }

    static GameOverCanvas BuildGameOver(GameObject go)
    {
        GameOverCanvas over = go.AddComponent<GameOverCanvas>();
        over.darkPanelFade = DarkPanel(go);
        over.konfetiParticle = Particles("PFX_Konfeti", go);
        over.titleText = Label("TitleText", go);
        over.scoreText = Label("ScoreText", go);
        over.bestScoreText = Label("BestScoreText", go);
        over.bestScoreText.gameObject.AddComponent<Shadow>();
        over.currencyText = Label("CurrencyText", go);
        over.newRecordObject = Label("NewRecord", go, "NEW RECORD").gameObject;
        over.medalGoldObject = Label("MedalGold", go, "Gold medal").gameObject;
        over.medalSilverObject = Label("MedalSilver", go, "Silver medal").gameObject;
        over.medalBronzeObject = Label("MedalBronze", go, "Bronze medal").gameObject;
        over.reviveButton = Btn("ReviveButton", go, () => over.ExtraLifeButton_Click(), "Revive");
        over.replayIcon = Spr("replayIcon");
        over.nextIcon = Spr("nextIcon");
        Button replayNext = Btn("ReplayNextButton", go, () => over.ReplayNextButton_Click());
        over.replayNextButtonImage = Img("Icon", replayNext.gameObject);
        Btn("ShareButton", go, () => over.ShareButton_Click(), "Share");
        Btn("BackButton", go, () => over.BackButton_Click(), "Home");
        return over;
    }

    static PauseCanvas BuildPause(GameObject go)
    {
        PauseCanvas pause = go.AddComponent<PauseCanvas>();
        pause.darkPanelFade = DarkPanel(go);
        Label("Title", go, "PAUSED");
        Btn("ResumeButton", go, () => pause.Resume_Click(), "Resume");
        Btn("HomeButton", go, () => pause.Home_Click(), "Home");
        Btn("ReplayButton", go, () => pause.RePlay_Click(), "Replay");
        return pause;
    }

    static OptionsCanvas BuildOptions(GameObject go)
    {
        OptionsCanvas options = go.AddComponent<OptionsCanvas>();
        options.darkPanelFade = DarkPanel(go);
        options.soundsOffButton = Btn("SoundsOffButton", go, () => options.Sound_Click(false), "Sound Off");
        options.soundsOnButton = Btn("SoundsOnButton", go, () => options.Sound_Click(true), "Sound On");
        options.musicOffButton = Btn("MusicOffButton", go, () => options.Music_Click(false), "Music Off");
        options.musicOnButton = Btn("MusicOnButton", go, () => options.Music_Click(true), "Music On");
        options.vibrateOffButton = Btn("VibrateOffButton", go, () => options.Vibrate_Click(false), "Vibrate Off");
        options.vibrateOnButton = Btn("VibrateOnButton", go, () => options.Vibrate_Click(true), "Vibrate On");
        options.blueButtonSprite = Spr("blueButton");
        options.greenButtonSprite = Spr("greenButton");
        options.restoreButton = Btn("RestoreButton", go, null, "Restore");
        options.restoreButton.gameObject.SetActive(false);
        options.okButton = Btn("OKButton", go, () => options.OK_Click(), "OK");
        return options;
    }

    static GiftCanvas BuildGift(GameObject go)
    {
        GiftCanvas gift = go.AddComponent<GiftCanvas>();
        gift.darkPanelFade = DarkPanel(go);
        GameObject window = UI("UIP_Window", go);
        GameObject box = UI("realgift", window);
        UI("TopParts", box).AddComponent<Rigidbody>().useGravity = false;
        UI("DownParts", box).AddComponent<Rigidbody>().useGravity = false;
        GameObject gifts = UI("Gifts", window);
        gifts.AddComponent<Rigidbody>().useGravity = false;
        Particles("PFX_StageLight", gifts);
        Particles("PFX_GiftCollect", gifts);
        Label("OpenText", window, "Tap to open");
        Label("ContinueText", window, "Tap to continue");
        Label("NextGiftTimeText", window);
        Label("NotAvailableText", window, "Gift not available");
        Img("NotAvailable", window);
        Particles("PFX_Fireworks", go);
        // Twelve gifts, worth 75 to 250 gems by their index.
        int[] gems = { 75, 75, 100, 100, 100, 125, 125, 125, 150, 150, 200, 250 };
        gift.GiftList = new List<GameObject>();
        for (int i = 0; i < gems.Length; i++)
            gift.GiftList.Add(Label("Gift" + i, gifts, gems[i] + " gems").gameObject);
        return gift;
    }

    static MoreGamesCanvas BuildMoreGames(GameObject go)
    {
        MoreGamesCanvas moreGames = go.AddComponent<MoreGamesCanvas>();
        moreGames.darkPanelFade = DarkPanel(go);
        Label("Title", go, "More Games");
        moreGames.contentPanel = UI("Content", go);
        moreGames.scrollBar = UI("Scrollbar", go).AddComponent<Scrollbar>();
        Btn("CloseButton", go, () => moreGames.Close_Click(), "Close");

        // Like every template under prefabs, this item stays inactive, so MoreGamesCanvas can only
        // fill its content panel with copies of it.
        GameObject item = UI("GameItem", prefabs);
        item.AddComponent<Image>();
        item.AddComponent<Button>();
        NorneliaGame game = item.AddComponent<NorneliaGame>();
        game.NameText = Label("Name", item);
        game.IconImage = Img("Icon", item);
        game.IconImage.sprite = Spr("defaultIcon");
        moreGames.gameItemPrefab = item;
        return moreGames;
    }

    static ShopCanvas BuildShop(GameObject go)
    {
        ShopCanvas shop = go.AddComponent<ShopCanvas>();
        shop.darkPanelFade = DarkPanel(go);
        GameObject window = UI("UIP_Window", go);
        Label("Text", UI("CurrencyBar", window));
        GameObject charsPanel = UI("CharsPanel", window);
        GameObject charsView = UI("Panel", charsPanel);
        GameObject packPanel = UI("PackPanel", window);
        GameObject packView = UI("Panel", packPanel);
        UI("CharsPanelScroll", window);
        Btn("CharsButton", window, () => shop.CharsButton_Click(false), "Balls");
        Btn("PackButton", window, () => shop.PackButton_Click(false), "Packs");
        for (int pack = 1; pack <= 2; pack++)
        {
            int packIndex = pack;
            GameObject packWindow = UI("PackWindow" + pack, packView);
            Label("Name", packWindow, pack == 1 ? "No Ads" : "No Ads + All Levels + All Balls");
            Btn("BuyButton", packWindow, () => shop.BuyPack_Click(packIndex), "-");
        }
        // One window a costume, CharWindowN for costume N; an owned one is worn from its background.
        for (int id = 1; id <= 20; id++)
        {
            int charID = id;
            GameObject charWindow = UI("CharWindow" + id, charsView);
            charWindow.tag = "CharWindow";
            Btn("ItemBackground", charWindow, () => shop.ChangeActiveChar_Click(charID), ((CostumeType)id).ToString());
            Img("QuestionBackground", charWindow);
            Btn("CharButton", charWindow, () => shop.BuyChar_Click(charID), "");
        }
        shop.restoreButton = Btn("RestoreButton", window, () => shop.RestoreIAP_Click(), "Restore").gameObject;
        shop.earnButton = Btn("EarnButton", window, () => shop.EarnButton_Click(), "Earn").gameObject;
        Btn("CloseButton", go, () => shop.Close_Click(), "Close");
        return shop;
    }

    static GameModesCanvas BuildModes(GameObject go)
    {
        GameModesCanvas modes = go.AddComponent<GameModesCanvas>();
        modes.darkPanelFade = DarkPanel(go);
        Label("Title", go, "Levels");
        modes.contentPanel = UI("Content", go);
        modes.lockedSprite = Spr("levelLocked");
        modes.openSprite = Spr("levelOpen");
        modes.completedSprite = Spr("levelCompleted");
        GameObject levelButton = UI("LevelButton", prefabs);
        levelButton.AddComponent<Button>().image = levelButton.AddComponent<Image>();
        Label("Text", levelButton);
        modes.levelButtonPrefab = levelButton;
        Btn("CloseButton", go, () => modes.Close_Click(), "Close");
        return modes;
    }

    static UnlockLevelCanvas BuildUnlock(GameObject go)
    {
        UnlockLevelCanvas unlock = go.AddComponent<UnlockLevelCanvas>();
        unlock.darkPanelFade = DarkPanel(go);
        Label("Text", go, "Watch a video to unlock this level?");
        Btn("UnlockButton", go, () => unlock.UnlockButton_Click(), "Unlock");
        Btn("CloseButton", go, () => unlock.Close_Click(), "Close");
        return unlock;
    }

    #endregion
}
