// Example host: builds the game's scenes in code, the way the Unity scenes would hold them: objects,
// names, tags, components, inspector values, prefabs and blank placeholder art.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load while activation changes are ignored, so objects are fully
/// wired before Load wakes the active roots. Prefabs are pulled out of the scene as they are made.
/// </summary>
public static class Scenes {
    public const int Characters = 3, Maps = 2;

    /// <summary>
    /// Scene 0 is the menu. Scenes 1 to Maps share the Map builder, which tells them apart only
    /// through Application.loadedLevel.
    /// </summary>
    public static void Register() {
        Engine.AddScene(0, "Main Menu", MainMenu);
        for (int map = 1; map <= Maps; map++) Engine.AddScene(map, "Map " + map, Map);
    }

    /// <summary>
    /// The tag is set before parenting and SetActive comes last. While a scene builds, that call
    /// only records the flag.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged") {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// A Renderer is what Host's menu screen counts as shown, so only Art objects can appear there.
    /// </summary>
    static GameObject Art(string name, GameObject parent = null, bool active = true) {
        var go = Make(name, parent, active);
        go.AddComponent<Renderer>();
        return go;
    }

    /// <summary>
    /// Returns the component rather than the object, so a new component can be configured and
    /// stored in a field in one expression.
    /// </summary>
    static T With<T>(this GameObject go, Action<T> set = null) where T : Component, new() {
        var c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// With centerY at half the height, the box rests on the object's origin instead of straddling
    /// it.
    /// </summary>
    static Collider Box(GameObject go, Vector3 size, float centerY) =>
        go.With<Collider>(c => { c.size = size; c.center = new Vector3(0, centerY, 0); });

    // Buttons are named after the method their onClick calls.
    static GameObject Btn(GameObject panel, Action click, bool active = true) {
        // Host's click command matches this name and Child finds it through nameof. Two buttons
        // for one method get the same name.
        var go = Make(click.Method.Name, panel, active);
        go.With<Button>().onClick = click;
        return go;
    }

    static void MainMenu() {
        var menu = Make("Main Menu Screen").With<MainMenuScreen>();
        menu.gameObject.With<PurchaseCoins>().mainMenuScreen = menu;
        menu.loading = Art("Loading");
        // From here on this is an asset: out of Engine.Objects, never woken or listed. The
        // DestroySnowBall added next sits on the asset too.
        menu.snowBall = Engine.Prefab(Art("Snowball"));
        menu.snowBall.With<DestroySnowBall>();
        menu.ga = Make("GAv4").With<GoogleAnalyticsV4>();
        Make("_Controller").With<AndroidGoogleAdsExample>();
        Make("Controller").With<PlayServiceExample>();
        Make("TapButton").With<AudioSource>();
        // Built hidden, one per index, so none is shown until something activates it.
        menu.characters = Enumerable.Range(0, Characters).Select(i => Art("Character " + i, null, false)).ToArray();
        menu.maps = Enumerable.Range(0, Maps).Select(i => Art("Map " + i, null, false)).ToArray();

        // The canvas starts inactive. Under it only the main menu panel is active itself, since
        // Panel creates every other panel inactive.
        var canvas = menu.canvasUI = Make("Canvas", null, false);
        menu.totalCoinsText = Make("Total Coins", canvas).With<Text>();
        var shop = menu.GetComponent<PurchaseCoins>();

        menu.mainMenuPanel = Make("Main Menu Panel", canvas);
        Btn(menu.mainMenuPanel, menu.PlayButtonClicked);
        menu.removeAdsButton = Btn(menu.mainMenuPanel, menu.RemoveAdsPanel);
        Btn(menu.mainMenuPanel, menu.More);
        Btn(menu.mainMenuPanel, menu.Rate);

        var chars = menu.charSelectPanel = Panel(canvas, "Character Select Panel", menu.PreviousCharacter, menu.NextCharacter,
            menu.SelectLevelButton, menu.UnlockCharacterPanel, menu.BackButtonCharacterSelect);
        menu.characterLockedSprite = Make("Character Locked", chars, false);
        // nameof yields the same string Btn took from Method.Name, so renaming a handler keeps
        // this lookup in step.
        menu.selectLevelButton = Child(chars, nameof(menu.SelectLevelButton)).GetComponent<Button>();
        menu.unlockCharacterButton = Child(chars, nameof(menu.UnlockCharacterPanel));
        menu.unlockCharacterButton.SetActive(false);

        var maps = menu.mapSelectPanel = Panel(canvas, "Map Select Panel", menu.PreviousMap, menu.NextMap,
            menu.StartButton, menu.UnlockMapPanel, menu.BackButtonMapSelect);
        menu.mapLockedSprite = Make("Map Locked", maps, false);
        menu.startButton = Child(maps, nameof(menu.StartButton)).GetComponent<Button>();
        menu.unlockMapButton = Child(maps, nameof(menu.UnlockMapPanel));
        menu.unlockMapButton.SetActive(false);

        menu.unlockCharacterPanel = Panel(canvas, "Unlock Character Panel", menu.UnlockCharacter, menu.UnlockCharacterPanelBack);
        menu.unlockMapPanel = Panel(canvas, "Unlock Map Panel", menu.UnlockMap, menu.UnlockMapPanelBack);
        menu.removeAdsPanel = Panel(canvas, "Remove Ads Panel", menu.RemoveAds, menu.RemoveAdsPanelBack);
        // The three Cant panels each get their own BuyPanelButton and CantUnlockPanelBackButton.
        // With more than one visible, Host clicks the first in scene order.
        menu.cantUnlockCharacterPanel = Panel(canvas, "Cant Unlock Character Panel", menu.BuyPanelButton, menu.CantUnlockPanelBackButton);
        menu.cantUnlockMapPanel = Panel(canvas, "Cant Unlock Map Panel", menu.BuyPanelButton, menu.CantUnlockPanelBackButton);
        menu.cantRemoveAdsPanel = Panel(canvas, "Cant Remove Ads Panel", menu.BuyPanelButton, menu.CantUnlockPanelBackButton);
        // These four coin handlers belong to the PurchaseCoins component on the menu object, not
        // to the menu screen.
        menu.buyPanel = Panel(canvas, "Buy Panel", shop.BuyCoins3000, shop.BuyCoins5000, shop.BuyCoins10000,
            shop.BuyCoins3000DUMMY, menu.BuyPanelBackButton);
    }

    /// <summary>
    /// The buttons are active themselves and show as soon as their panel is activated.
    /// </summary>
    static GameObject Panel(GameObject canvas, string name, params Action[] buttons) {
        var panel = Make(name, canvas, false);
        foreach (var click in buttons) Btn(panel, click);
        return panel;
    }

    static GameObject Child(GameObject panel, string name) => panel.transform.FindChild(name).gameObject;

    static void Map() {
        var gm = Make("GameManager").With<GameManager>();
        // Three lanes 8 units apart. Host lists what lies ahead in each by matching x within one
        // unit.
        gm.lanePositions = new[] { -8f, 0, 8 };
        gm.platformCurveAmount = new Vector4(0, -3, 0, 0);
        gm.numberOfUpperCoins = 30;
        gm.damping = 2;

        var player = Make("Player", tag: "Player");
        var ps = player.With<PlayerScript>();
        // The runner's 2 by 4 by 2 box rests on its origin. The engine treats every collider under
        // a CharacterController as the runner's side of a trigger pair.
        ps.controller = player.With<CharacterController>(c => { c.size = new Vector3(2, 4, 2); c.center = new Vector3(0, 2, 0); });
        player.With<PlayerCollisionDetector>().coinPfx = Make("Coin Particles", player).With<ParticleEmitter>();
        player.With<PlayerPowerManager>().sc = player.With<SwipeControl>();
        ps.playerFBX = Make("FBX", player);
        ps.playerFBX.With<Animation>();
        ps.playerFBX.With<PlayerAnimationController>();
        ps.magnetObject = Art("Magnet", player);
        ps.jetPackObject = Art("Jetpack", player);
        // Centered 5 up and 30 by 60 in size, this box reaches 15 to each side and 30 ahead and
        // behind. That takes in coins in all three lanes (x of ±8, coins 2 wide).
        Box(Make("Coin Collector", player, tag: "CoinCollector"), new Vector3(30, 10, 60), 5);
        // One hidden character per index under the player, each with its own AudioSource and an
        // Animator on its Model child.
        gm.characters = Enumerable.Range(0, Characters).Select(i => {
            var c = Art("Character " + i, player, false);
            c.With<AudioSource>();
            Make("Model", c).With<Animator>();
            return c;
        }).ToArray();
        gm.coinObjects = Enumerable.Range(0, Characters).Select(Coin).ToArray();

        var camera = Make("Main Camera", tag: "MainCamera");
        camera.transform.position = new Vector3(0, 10, -10);
        camera.With<Camera>();
        camera.With<AudioSource>();
        camera.With<CameraFollowScript>().target = player.transform;

        var sounds = Make("Sound Fx").With<SoundFxManager>();
        sounds.jumpSound = Make("Jump Sound", sounds.gameObject).With<AudioSource>();
        sounds.coinCollectSound = Make("Coin Sound", sounds.gameObject).With<AudioSource>();
        sounds.gameMusic = Make("Game Music", sounds.gameObject).With<AudioSource>();
        sounds.gameMusic.Play();
        Make("Game Over Sound").With<AudioSource>();
        Make("Button Tap Sound").With<AudioSource>();
        Make("GAv4").With<GoogleAnalyticsV4>();
        Make("_Controller").With<AndroidGoogleAdsExample>();
        var pse = Make("Controller").With<PlayServiceExample>();

        var pools = Make("Object Pools").With<ObjectPoolingManager>();
        // Local helper: the pool object lives under Object Pools and holds the prefab it pools.
        ObjectPooling Pool(string name, GameObject prefab) => Make(name, pools.gameObject).With<ObjectPooling>(p => p.objectToPool = prefab);
        pools.coinPool = Make("Coin Pooling").With<ObjectPooling>();
        pools.redTrainPool = Pool("Red Trains", Obstacle("Red Train", "Train", new Vector3(4, 6, 20)));
        pools.greenTrainPool = Pool("Green Trains", Obstacle("Green Train", "Train", new Vector3(4, 6, 20)));
        pools.slantTrainPool = Pool("Slant Trains", Obstacle("Slant Train", "Train", new Vector3(4, 6, 20)));
        pools.smallBarigadePool = Pool("Small Barigades", Obstacle("Small Barigade", "SmallBarigade", new Vector3(4, 3, 1)));
        pools.largeBarigadePool = Pool("Large Barigades", Obstacle("Large Barigade", "LargeBarigade", new Vector3(4, 10, 1)));

        // The one per-map difference: the platform's name carries the loaded scene index, for
        // example Platform 2 in Map 2.
        var platform = Art("Platform " + Application.loadedLevel);
        platform.With<SetShaderOffsets>();
        // Placed while the platform is still at the origin, so the spawn point sits 100 ahead of
        // it and is copied with every clone.
        Make("Spwan Point", platform).transform.position = new Vector3(0, 0, 100);
        // Prefab marks the tree as it stands, so the children above must exist first.
        Engine.Prefab(platform);
        Make("Platforms").With<PlatformManager>(p => { p.platform = new[] { platform }; p.startPos = new Vector3(0, 0, 50); });

        // Short aliases let the block table below read as a grid.
        const ItemType o = ItemType.None, T = ItemType.Train, S = ItemType.SlantTrain, B = ItemType.Barigade;
        // Block takes the left, center and right lane's items in that order, three entries per
        // lane.
        Make("Blocks").With<BlockManager>().blocks = new[] {
            Block(new[] { T, o, o }, new[] { o, B, o }, new[] { o, o, T }),
            Block(new[] { o, B, o }, new[] { T, o, S }, new[] { o, o, B }),
            Block(new[] { B, o, T }, new[] { o, T, o }, new[] { o, B, o }),
        };
        Make("Power Ups").With<PowerUpGenerator>().powerUps = new[] { PowerUp("Magnet Power", "MagnetPower"), PowerUp("Jetpack Power", "JatPackPower") };
        Make("Upper Coins").With<UpperCoinsScript>();

        var gui = Make("GamePlayGUI").With<GamePlayGUI>();
        gui.pse = pse;
        var canvas = Make("Canvas");
        var hud = Make("HUD", canvas);
        gui.scoreText = Make("Score", hud, false).With<TextMesh>();
        gui.coinText = Make("Coins", hud).With<TextMesh>();
        gui.tapToStart = Make("Tap To Start", hud);
        gui.highscoreText = Make("New High Score", hud, false);
        gui.pauseButton = Btn(hud, gui.PauseGame);
        // PausePanel and pausePrefab are one scene object. The HUD and this panel both get a
        // button named PauseGame.
        gui.PausePanel = gui.pausePrefab = Make("Pause Panel", canvas, false);
        Btn(gui.PausePanel, gui.PauseGame);
        Btn(gui.PausePanel, gui.RestartButtonClicked);
        Btn(gui.PausePanel, gui.MainMenuButtonClicked);
        var over = gui.gameOverScreenPrefab = Make("Game Over Panel", canvas, false);
        gui.background = Enumerable.Range(0, Characters).Select(i => Art("Background " + i, over, false)).ToArray();
        Btn(over, gui.RestartButtonClicked);
        Btn(over, gui.MainMenuButtonClicked);
    }

    static GameObject Coin(int character) {
        var coin = Make("Coin " + character, tag: "Coin");
        // Centered on its origin, unlike obstacles and power-ups, whose boxes are lifted.
        Box(coin, new Vector3(2, 2, 2), 0);
        coin.With<CoinScript>().meshes = new[] { Art("Coin Mesh A", coin, false), Art("Coin Mesh B", coin, false) };
        return Engine.Prefab(coin);
    }

    // An obstacle plays its animation once passed (a train's by Animator, a barricade's by a legacy
    // Animation), and its disposer hands it back to the pool a second later. A train's sides send a
    // runner who steers into it back to the lane they left.
    static GameObject Obstacle(string name, string tag, Vector3 size) {
        var obstacle = Make(name, tag: tag);
        // The half-height lift puts the bottom at the origin: a small barigade, height 3, spans y
        // 0 to 3.
        Box(obstacle, size, size.y / 2);
        var mesh = Art("Mesh", obstacle);
        if (tag == "Train") mesh.With<Animator>(); else mesh.With<Animation>();
        obstacle.With<PlayObstacleAnimation>(a => { a.obstacleObject = mesh; a.stateName = "Passed"; });
        Make("Disposer", obstacle).With<DestroyObstacleWithAnimation>(d => { d.obstacleObject = mesh; d.stateName = "Passed"; });
        if (tag == "Train")
            foreach (var side in new[] { -2.5f, 2.5f }) {
                // Placed while the train is at the origin. Each side is 1 wide at x ±2.5, spanning
                // 2 to 3 just beyond the 4-wide body, and is as tall and long as the train.
                var s = Make("Side", obstacle, tag: "Side Collider");
                s.transform.position = new Vector3(side, 0, 0);
                Box(s, new Vector3(1, size.y, size.z), size.y / 2);
            }
        return Engine.Prefab(obstacle);
    }

    static GameObject Block(ItemType[] left, ItemType[] center, ItemType[] right) {
        var block = Make("Block");
        block.With<BlockScript>(b => { b.leftLaneItem = left; b.centerLaneItem = center; b.rightLaneItem = right; });
        block.With<GenerateCoinsInBlock>();
        return Engine.Prefab(block);
    }

    static GameObject PowerUp(string name, string tag) {
        // Made as a root through Art, which takes no tag, and tagged afterwards.
        var power = Art(name, null);
        power.tag = tag;
        Box(power, new Vector3(2, 2, 2), 1);
        power.With<Animation>();
        power.With<PlayAnimationScript>().stateName = "Spin";
        return Engine.Prefab(power);
    }
}
