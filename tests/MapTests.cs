/*
 * Drives the game level through scripted play and checks what happens. Each test opens a level or
 * a map built from per-lane item rows, then feeds it commands such as waits, taps, keys, swipes
 * and clicks. It then inspects scene objects, pools, saved preferences and the text printed by
 * those commands. All tests share the game's static singletons and preferences, so each one opens
 * a scene before it reads any state. Positions follow one grid: lanes sit at x -8, 0 and 8, and
 * item slots lie along z.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Play;

public class MapTests {
    /// <summary>
    /// One-letter aliases let each three-slot lane row read as a small grid; o marks an empty slot.
    /// </summary>
    const ItemType o = ItemType.None, T = ItemType.Train, S = ItemType.SlantTrain, B = ItemType.Barigade;

    /// <summary>
    /// Finds the active object with a collider standing exactly at a lane x and slot z, or null if
    /// there is none. Coins are skipped, so a coin lying over a barricade doesn't hide it. The
    /// float comparison is exact, so only objects placed right on the grid point match.
    /// </summary>
    static GameObject At(float x, float z) => Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.tag != "Coin"
        && g.GetComponent<Collider>() != null && g.transform.position.x == x && g.transform.position.z == z);

    /// <summary>
    /// Spawns the given power-up prefab on the centre line, ahead units past the runner's current
    /// z, so the runner reaches it within the next few waits.
    /// </summary>
    static GameObject PowerUp(int kind, float ahead) =>
        Object.Instantiate(PowerUpGenerator.instance.powerUps[kind], new Vector3(0, 0, Runner.z + ahead), Quaternion.identity);

    /// <summary>
    /// The player model's legacy Animation component, used to ask which clip is playing.
    /// </summary>
    static Animation Fbx => PlayerScript.instance.playerFBX.GetComponent<Animation>();

    [Fact]
    public void LevelOpensWithTheChosenCharacterAndFourFilledPlatforms() {
        // The preference seeds the current character as 1, so only that model may show, and its
        // coin prefab must be the one the coin pool clones.
        Open(1, "CurrentCharacter=1");
        Do("wait 0.5");
        Assert.True(Shown("Character 1") && !Shown("Character 0"));
        Assert.Same(GameManager.instance.coinObjects[1], Pools.coinPool.objectToPool);
        Assert.Equal(Game.GameState.Start, Game.gameState);
        Assert.Equal("0", GamePlayGUI.instance.coinText.text);
        Assert.True(Advertisement.isInitialized);
        var platforms = Engine.Objects.Where(g => g.name == "Platform 1(Clone)").Select(g => g.transform.position.z);
        // The opening track is four platforms 100 apart starting at z 50, each holding a block at
        // the same z.
        Assert.Equal(new[] { 50f, 150, 250, 350 }, platforms);
        Assert.Equal(platforms, Engine.Objects.Where(g => g.name == "Block(Clone)").Select(g => g.transform.position.z));
        // The camera trails the runner by 10 units along z.
        Assert.Equal(Runner.z - 10, Camera.main.transform.position.z);
        var material = PlatformManager.instance.platform[0].GetComponent<Renderer>().sharedMaterial;
        Assert.Equal(GameManager.instance.platformCurveAmount, material.vectors["_QOffset"]);
        // Opening level 2 replaces the scene; its platform material carries no vectors at all, so
        // the curve offset checked above belongs to level 1 only.
        Open(2);
        Do("wait 0.1");
        Assert.Empty(PlatformManager.instance.platform[0].GetComponent<Renderer>().sharedMaterial.vectors);
    }

    [Fact]
    public void BlocksStandTheirItemsInLanesAndSlotsWithCoinsOnlyOnFreeOrBarricadedSlots() {
        // Each inner array is one lane from left to right, and its entries are slots along z, so
        // layout[0][2] is the left lane's third slot.
        var layout = new[] { new[] { T, o, B }, new[] { o, S, o }, new[] { B, o, T } };
        Map(layout[0], layout[1], layout[2]);
        // Slots land at z 60, 90 and 120 here: the left lane gives a train at 60 and a barricade
        // at 120, and the centre holds the slant train at 90.
        Assert.Equal("Train", At(-8, 60).tag);
        Assert.Contains(At(-8, 120).tag, new[] { "SmallBarigade", "LargeBarigade" });
        Assert.Equal("Slant Train(Clone)", At(0, 90).name);
        Assert.Contains(At(8, 60).tag, new[] { "SmallBarigade", "LargeBarigade" });
        Assert.Equal("Train", At(8, 120).tag);
        // The centre lane's first slot is o, so nothing solid stands there.
        Assert.Null(At(0, 60));
        var coins = Engine.Objects.Where(g => g.activeInHierarchy && g.CompareTag("Coin") && g.transform.position.z < 150).ToArray();
        Assert.NotEmpty(coins);
        foreach (var coin in coins) {
            var p = coin.transform.position;
            // Maps each coin back to its cell: x / 8 + 1 gives lane 0 to 2, and (z - 63) / 30
            // truncated gives the slot. For example, x -8 and z 95 give lane 0 and slot 1. Coins
            // may lie only on empty or barricaded cells, never on a train.
            Assert.Contains(layout[(int)(p.x / 8) + 1][(int)((p.z - 63) / 30)], new[] { o, B });
        }
    }

    [Fact]
    public void TapStartsARunThatScoresItsDistanceAndSpeedsUp() {
        Open(1);
        // Unlike the Map tests, this run waits for the explicit tap below, so the start prompt can
        // be checked first.
        Layout(Free, Free, Free);
        Do("wait 0.5");
        Assert.True(Shown("Tap To Start"));
        Do("tap");
        Assert.Equal(Game.GameState.Playing, Game.gameState);
        Assert.True(Shown("Score") && !Shown("Tap To Start"));
        Do("wait 0.5");
        // Half a second of running puts the runner between z 24 and 27, and the score is the
        // distance past z 2, truncated: z 25.7 scores 23.
        Assert.InRange(Runner.z, 24, 27);
        Assert.Equal((int)(Runner.z - 2), GamePlayGUI.instance.score);
        // Moving the runner just past each distance mark must raise the time scale step by step:
        // 2201.5 gives 1.1, 4201.5 gives 1.3 and 7301.5 gives 1.5.
        foreach (var (z, scale) in new[] { (2201.5f, 1.1f), (4201.5f, 1.3f), (7301.5f, 1.5f) }) {
            PlayerScript.instance.transform.position = new Vector3(0, 0, z);
            Do("wait 0.05");
            Assert.Equal(scale, Time.timeScale);
        }
    }

    [Fact]
    public void TheTrackIsEndlessAndPassedObstaclesReverseTheirAnimationAndGoBackToTheirPools() {
        // Trains fill the left lane and barricades the right, leaving the centre free, so ten
        // seconds straight down the middle cover several platforms without a crash.
        Map(new[] { T, T, T }, Free, new[] { B, B, B });
        Do("wait 10");
        Assert.Equal(Game.GameState.Playing, Game.gameState);
        Assert.True(Runner.z > 500);
        // Every platform's spawn point lying ahead of the camera shows that passed platforms get
        // moved forward rather than left behind.
        var ends = PlatformManager.instance.platformArrayList.Cast<GameObject>().Select(p => p.transform.FindChild("Spwan Point").position.z);
        Assert.All(ends, z => Assert.True(z > Camera.main.transform.position.z));
        Assert.True(PowerUpGenerator.instance.isPowerOnScreen);
        // Each block puts three trains in the left lane. Pools holding fewer trains than were
        // placed means some are out on the track, yet none stays active more than 150 behind the
        // runner.
        int placed = 3 * Engine.Objects.Count(g => g.name == "Block(Clone)");
        Assert.True(Pools.redTrainPool.objectArrayList.Count + Pools.greenTrainPool.objectArrayList.Count < placed);
        Assert.DoesNotContain(Engine.Objects, g => g.activeSelf && g.CompareTag("Train") && g.transform.position.z < Runner.z - 150);
        // Blocks still ahead of the runner keep a train in the left lane's first slot, 10 past the
        // block's z, matching the layout.
        foreach (var block in Engine.Objects.Where(g => g.name == "Block(Clone)" && g.transform.position.z > Runner.z))
            Assert.Equal("Train", At(-8, block.transform.position.z + 10).tag);
        // Mesh objects carry either an Animator or a legacy Animation. Those ahead of the camera
        // run forward at speed 1. Passed ones play their Passed clip backwards at speed -1,
        // starting from its last frame.
        var meshes = Engine.Objects.Where(g => g.name == "Mesh").ToArray();
        var reused = meshes.Select(m => m.GetComponent<Animator>())
            .Where(a => a != null && a.gameObject.activeInHierarchy && a.transform.position.z > Camera.main.transform.position.z).ToArray();
        Assert.NotEmpty(reused);
        Assert.All(reused, a => Assert.Equal(1, a.speed));
        var reversed = meshes.Select(m => m.GetComponent<Animation>()?["Passed"]).Where(s => s?.speed == -1).ToArray();
        Assert.NotEmpty(reversed);
        Assert.All(reversed, s => Assert.Equal(s.length, s.time));
    }

    [Fact]
    public void LanesChangeByKeyAndSwipeStopAtTheEdgesAndATrainsSideSendsTheRunnerBack() {
        Map(Free, Free, Free);
        // A and LEFT both move one lane left. The second press arrives in the leftmost lane 0, so
        // it has no effect.
        Do("key A", "wait 0.5");
        Assert.Equal(-8, Runner.x);
        Do("key LEFT");
        Assert.Equal(0, PlayerScript.instance.currentLane);
        // Three right moves from lane 0 stop at lane 2, the right edge.
        Do("key D", "key RIGHT", "swipe right");
        Assert.Equal(2, PlayerScript.instance.currentLane);
        Do("swipe left", "wait 0.5");
        Assert.Equal(1, PlayerScript.instance.currentLane);
        // A red train put in lane 0 just ahead blocks the left move from its side. The runner ends
        // back in lane 1 at x 0, and the run goes on instead of ending.
        Put(Pools.redTrainPool, 0, 5);
        Do("key A", "wait 0.5");
        Assert.Equal(1, PlayerScript.instance.currentLane);
        Assert.Equal(0, Runner.x);
        Assert.Equal(Game.GameState.Playing, Game.gameState);
    }

    [Fact]
    public void JumpRisesAndLandsAndARollInTheAirDropsFast() {
        Map(Free, Free, Free);
        // An upward swipe lifts the runner above y 3 within 0.2 seconds while the jump sound
        // plays; 0.6 seconds more bring it back to the ground.
        Do("wait 0.1", "swipe up", "wait 0.2");
        Assert.True(Runner.y > 3);
        Assert.True(SoundFxManager.instance.jumpSound.isPlaying);
        Do("wait 0.6");
        Assert.Equal(0, Runner.y);
        Do("key S");
        Assert.True(PlayerScript.instance.isRolling);
        Assert.True(Fbx.IsPlaying("Roll"));
        Do("wait 0.7");
        Assert.False(PlayerScript.instance.isRolling);
        // A roll started while airborne must bring the runner down to y 0 within 0.1 seconds.
        Do("key W", "wait 0.1", "key DOWN", "wait 0.1");
        Assert.Equal(0, Runner.y);
    }

    [Fact]
    public void CoinsCountWithSoundAndTheHighScoreTextWhenTheBestIsPassed() {
        // The saved best is 2 coins. Collecting the third coin passes it and shows the high-score
        // text, which hides again after about 3 seconds.
        Map(Free, Free, Free, "Highscore=2");
        Do("wait 0.4");
        // Coins at 10, 16 and 22 on the centre lane are reached one after another. After 0.3
        // seconds only the first two are counted and deactivated.
        var coins = new[] { 10, 16, 22 }.Select(z => Put(Pools.coinPool, 1, z)).ToArray();
        Do("wait 0.3");
        Assert.Equal(2, GamePlayGUI.instance.coinsCollected);
        Assert.False(Shown("New High Score"));
        Assert.True(SoundFxManager.instance.coinCollectSound.isPlaying);
        Assert.False(coins[0].activeSelf || coins[1].activeSelf);
        Do("wait 0.2");
        Assert.Equal("3", GamePlayGUI.instance.coinText.text);
        Assert.True(Shown("New High Score"));
        Do("wait 3");
        Assert.False(Shown("New High Score"));
    }

    [Fact]
    public void TheHighScoreTextNeedsASavedBest() {
        // With no Highscore entry saved, collecting a coin counts it but never shows the
        // high-score text.
        Map(Free, Free, Free);
        Put(Pools.coinPool, 1, 10);
        Do("wait 0.5");
        Assert.Equal(1, GamePlayGUI.instance.coinsCollected);
        Assert.False(Shown("New High Score"));
    }

    [Fact]
    public void TheMagnetPullsCoinsFromOtherLanesForItsDuration() {
        Map(Free, Free, Free);
        Do("wait 0.4");
        // Power-up 0 turns on the magnet and its indicator. A coin 50 ahead in the left lane then
        // gets collected while the runner stays in the centre.
        PowerUp(0, 5);
        Do("wait 0.2");
        Assert.True(PlayerPowerManager.instance.isMagnetEnabled);
        Assert.True(Shown("Magnet"));
        var coin = Put(Pools.coinPool, 0, 50);
        Do("wait 1");
        Assert.False(coin.activeSelf);
        // About seven seconds later the magnet and the on-screen power-up flag are both off, so a
        // new left-lane coin stays active at x -8.
        Do("wait 6");
        Assert.False(PlayerPowerManager.instance.isMagnetEnabled);
        Assert.False(PowerUpGenerator.instance.isPowerOnScreen);
        coin = Put(Pools.coinPool, 0, 50);
        Do("wait 1.5");
        Assert.True(coin.activeSelf && coin.transform.position.x == -8);
    }

    [Fact]
    public void TheJetpackFliesOverTrainsAlongUpperCoinsAndLands() {
        Map(Free, Free, Free);
        // Power-up 1 holds the runner at the manager's jetpack height over a red train in its
        // lane. It lays 30 coins at height 30, which are collected in flight. After about nine
        // seconds the runner is back on the ground and still playing.
        PowerUp(1, 5);
        Put(Pools.redTrainPool, 1, 18);
        Do("wait 1");
        Assert.True(PlayerPowerManager.instance.isJetpackEnabled);
        Assert.Equal(GameManager.instance.jetPackHeight, Runner.y);
        Assert.Equal(Game.GameState.Playing, Game.gameState);
        Assert.Equal(30, Engine.Objects.Count(g => g.CompareTag("Coin") && g.transform.position.y == 30));
        Do("wait 2");
        Assert.True(GamePlayGUI.instance.coinsCollected > 0);
        Do("wait 6");
        Assert.False(PlayerPowerManager.instance.isJetpackEnabled);
        Assert.Equal(0, Runner.y);
        Assert.Equal(Game.GameState.Playing, Game.gameState);
    }

    [Fact]
    public void ACrashEndsTheGameOnceSavesTheScoresAndShowsTheGameOverPanel() {
        // A train sits in every centre slot, so the run crashes after the two centre coins placed
        // before it are collected.
        Map(Free, new[] { T, T, T }, Free, "Highscore=1", "TotalCoins=10", "CurrentCharacter=2");
        Put(Pools.coinPool, 1, 5);
        Put(Pools.coinPool, 1, 10);
        var output = Do("wait 1.5");
        Assert.Equal(Game.GameState.GameOver, Game.gameState);
        Assert.True(Find<AudioSource>("Game Over Sound").isPlaying);
        Assert.True(Find<AudioSource>("Main Camera").mute);
        Assert.False(SoundFxManager.instance.gameMusic.isPlaying);
        Assert.Contains("Vibrate", output);
        Assert.Equal(Game.bestScore, PlayerPrefs.GetInt("BestScore"));
        // Calling GameIsOver again by hand and waiting must not add a second vibration line, so
        // the game-over path runs only once.
        GameManager.instance.GameIsOver();
        output += Do("wait 2");
        Assert.Single(output.Split("Vibrate")[1..]);
        Assert.True(Shown("Game Over Panel") && Shown("Background 2") && !Shown("Pause Button"));
        // Scores are saved on game over: the highscore rises from 1 to the 2 coins taken, and
        // total coins become 10 + 2 = 12. That same 2 is what the score submitter gets.
        Assert.Equal(2, PlayerPrefs.GetInt("Highscore"));
        Assert.Equal(12, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(2, GamePlayGUI.instance.pse.scoreToSubmit);
        Assert.Contains("Ad shown", output);
    }

    [Fact]
    public void OnlyRollingPassesALargeBarricadeAndOnlyJumpingASmallOne() {
        Map(Free, Free, Free);
        // Rolling passes a large barricade and jumping clears a small one. Rolling into a small
        // barricade, or running into a large one with no input, ends the game. The second Map call
        // starts a fresh run for that last case.
        Put(Pools.largeBarigadePool, 1, 10);
        Do("key S", "wait 0.5");
        Put(Pools.smallBarigadePool, 1, 15);
        Do("key W", "wait 1");
        Assert.Equal(Game.GameState.Playing, Game.gameState);
        Put(Pools.smallBarigadePool, 1, 10);
        Do("key S", "wait 0.5");
        Assert.Equal(Game.GameState.GameOver, Game.gameState);
        Map(Free, Free, Free);
        Put(Pools.largeBarigadePool, 1, 10);
        Do("wait 0.5");
        Assert.Equal(Game.GameState.GameOver, Game.gameState);
    }

    [Fact]
    public void PauseFreezesTheRunWithAnAdAndResumesAlsoAfterTheSpeedUp() {
        Map(Free, Free, Free);
        Do("wait 2.1");
        // Pausing prints an interstitial ad line, sets the time scale to 0 and holds the runner's
        // z still. Clicking pause again resumes at scale 1.
        var output = Do("click PauseGame");
        Assert.Contains("Ad shown: AdMob interstitial", output);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("Pause Panel"));
        float z = Runner.z;
        Do("wait 1");
        Assert.Equal(z, Runner.z);
        Do("click PauseGame");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Pause Panel"));
        // Even past the first speed-up mark, the pause toggle still sets the scale to 0, so the
        // speed-up doesn't override a pause.
        PlayerScript.instance.transform.position = new Vector3(0, 0, 2201.5f);
        Do("wait 0.05", "click PauseGame");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void RestartReloadsTheMapAndTheMenuButtonGoesBack() {
        Map(Free, new[] { T, T, T }, Free);
        // Restart after the crash reloads scene 1 in its start state with the runner at z 0. After
        // a tap, pause then main menu loads scene 0.
        Do("wait 3", "click RestartButtonClicked", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(Game.GameState.Start, Game.gameState);
        Assert.Equal(0, Runner.z);
        Do("tap", "click PauseGame", "click MainMenuButtonClicked");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void SwipesMapToTheirFortyFiveDegreeSectors() {
        Map(Free, Free, Free);
        // Host.Touch takes a swipe vector, and its 45-degree sector picks the action. Mostly down
        // rolls, mostly left moves left, mostly up jumps and mostly right moves right; (-64, -77)
        // counts as down.
        Host.Touch(new Vector3(-64, -77, 0));
        Assert.True(PlayerScript.instance.isRolling);
        Do("wait 0.8");
        Host.Touch(new Vector3(-90, 50, 0));
        Assert.Equal(0, PlayerScript.instance.currentLane);
        Host.Touch(new Vector3(50, 90, 0));
        Assert.True(PlayerScript.instance.hasJumpedFromGround);
        Do("wait 1");
        Host.Touch(new Vector3(90, -50, 0));
        Assert.Equal(1, PlayerScript.instance.currentLane);
        // A (10, 10) swipe lies on the sector boundary and must not move the runner to another
        // lane.
        Host.Touch(new Vector3(10, 10, 0));
        Assert.Equal(1, PlayerScript.instance.currentLane);
    }
}
