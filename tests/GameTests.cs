// One test for each thing the game does, through the example's scenes, then the rules they rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test opens a scene afresh and drives it only through Scenes and Engine, as the host does.
/// The assembly attribute above keeps the tests from running at once, since they all share static
/// state.
/// </summary>
public class GameTests {

    /// <summary>
    /// Resets every static the scenes use: engine objects and time, saved prefs, and the random
    /// seed, fixed at 1 so tile colours repeat from run to run. Register comes after Reset and
    /// before Load, which needs the builders.
    /// </summary>
    static void Open(int scene) {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Random.InitState(1);
        Scenes.Register();
        Engine.Load(scene);
    }

    /// <summary>
    /// Throws if no object has the name; with several, the first one created wins.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    static List<InstantiatedTiles> Tiles() => Engine.objects.Select(o => o.GetComponent<InstantiatedTiles>()).Where(t => t != null).ToList();

    // Score0 to Score4: 100 to 500.
    static void SaveScores() {
        for (int i = 0; i < 5; i++) {
            PlayerPrefs.SetInt("Score" + i, (i + 1) * 100);
        }
    }

    // Gives every tile on one side (-1 left, 1 right) the colour index, then taps across to it.
    static void TapOnto(int side, int index) {
        // Mathf.Sign gives 1 at x 0, so a tile there counts as right. The 0.3 s wait, 18 frames,
        // leaves time for the crossing at speed 20.
        Tiles().Where(t => Mathf.Sign(t.transform.position.x) == side).ToList().ForEach(t => t.index = index);
        Scenes.Tap();
        Scenes.Wait(0.3f);
    }

    [Fact]
    public void SplashOpensTheMenuAfterOneSecond() {
        Open(0);
        // 0.9 s is 54 frames, still in the splash; 0.2 s more brings the count to 66, and with it
        // the menu.
        Scenes.Wait(0.9f);
        Assert.Equal(0, Engine.scene);
        Scenes.Wait(0.2f);
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void ButtonsOpenTheirScenesAfterARealTimeDelay() {
        Open(1);
        // With the game clock stopped, the scene still changes within 0.2 s, and timeScale is back
        // to 1 by the first 0.1 s.
        Time.timeScale = 0;
        Scenes.Click("play");
        Scenes.Wait(0.1f);
        Assert.Equal(1, Engine.scene);
        Assert.Equal(1, Time.timeScale);
        Scenes.Wait(0.1f);
        Assert.Equal(2, Engine.scene);
        foreach (var (button, scene) in new[] { ("menu", 1), ("scores", 3), ("back", 1) }) {
            Scenes.Click(button);
            Scenes.Wait(0.2f);
            Assert.Equal(scene, Engine.scene);
        }
    }

    [Fact]
    public void PlayCountsAPlay() {
        Open(1);
        PlayerPrefs.SetInt("playTime", 4);
        Scenes.Click("play");
        // Counted within the click itself, before any frame.
        Assert.Equal(5, PlayerPrefs.GetInt("playTime"));
    }

    [Fact]
    public void SoundFlipsMuteAndTheButtonSprite() {
        Open(1);
        // One frame first, so that the menu's scripts have started.
        Scenes.Wait(0.1f);
        var image = Find("sound button").GetComponent<Image>();
        foreach (var (mute, sprite) in new[] { (true, "musicOff"), (false, "musicOn") }) {
            Scenes.Click("sound");
            Assert.Equal(mute, Find("music").GetComponent<AudioSource>().mute);
            Assert.Equal(sprite, image.sprite.name);
        }
    }

    [Fact]
    public void OneMusicObjectIsLeftTheNewest() {
        Open(1);
        Scenes.Wait(0.1f);
        var first = Find("music");
        Scenes.Click("scores");
        Scenes.Wait(0.2f);
        Scenes.Click("back");
        Scenes.Wait(0.2f);
        // Assert.Single finds the only object with an AudioSource, and NotSame shows that it is
        // not the one from the first menu.
        Assert.NotSame(first, Assert.Single(Engine.objects, o => o.GetComponent<AudioSource>() != null));
    }

    [Fact]
    public void CameraAndBackgroundGrowWithTheAspect() {
        Open(2);
        Scenes.Wait(0.1f);
        Assert.Equal(6.25f, Find("camera").GetComponent<Camera>().orthographicSize);
        var scale = Find("background").transform.localScale;
        Assert.Equal((7f, 65f), (scale.x, scale.y));
    }

    // Also shows that a clone already on the screen stays in place when the next one is added.
    [Fact]
    public void BackgroundClonesScrollUpAreAddedBelowAndGoAtTheTop() {
        Open(2);
        var seen = new Dictionary<GameObject, float>();
        // 3600 frames, a minute of game time.
        for (int i = 0; i < 60 * 60; i++) {
            Engine.Frame(1 / 60f);
            var clones = Engine.objects.Where(o => o.tag == "backgrounds").ToList();
            Assert.InRange(clones.Count, 1, 3);
            foreach (var clone in clones) {
                float y = clone.transform.position.y;
                // A clone seen before must be higher than in the last frame; a new one must start
                // below -60, except the very first.
                Assert.True(seen.TryGetValue(clone, out float last) ? y > last : seen.Count == 0 || y < -60);
                seen[clone] = y;
            }
        }
        // A removed clone compares equal to null through the stub's ==, while the dictionary keys
        // by reference, so the clone stays a key.
        Assert.Contains(seen.Keys, clone => clone == null);
        Assert.True(seen.Count >= 3);
    }

    [Fact]
    public void TilesFillBothWallsFromTheTopScrollDownAndGoBelow() {
        Open(2);
        // Ten seconds, 600 frames.
        Scenes.Wait(10);
        string[] rows = { "Red", "Green", "Blue", "Purple", "Yellow", "Black" };
        var tiles = Tiles();
        Assert.InRange(tiles.Count, 20, 34);
        // Each wall, at x exactly -2.5 or 2.5, has a tile above y 6.
        Assert.All(new[] { -2.5f, 2.5f }, x => Assert.Contains(tiles, t => t.transform.position.x == x && t.transform.position.y > 6));
        Assert.All(tiles, t => Assert.StartsWith(rows[t.index], t.GetComponent<SpriteRenderer>().sprite.name));
        // None is left below -6.8, so tiles that go down are removed.
        Assert.All(tiles, t => Assert.True(t.transform.position.y > -6.8f));
        // At a low score, black tiles number at least one and at most half.
        Assert.InRange(tiles.Count(t => t.index == 5), 1, tiles.Count / 2);
        // At a high score, at least half of the tiles are black after 5 s.
        Scenes.score.text = "100000";
        Scenes.Wait(5);
        Assert.InRange(Tiles().Count(t => t.index == 5), Tiles().Count / 2, 34);
    }

    [Fact]
    public void WallsDropTheirCollidersWhenTheFirstTilesReachThePlayer() {
        Open(2);
        var walls = Engine.objects.Where(o => o.name == "wall").ToList();
        // 3.2 s is 192 frames; the colliders are gone by frame 198.
        Scenes.Wait(3.2f);
        Assert.All(walls, wall => Assert.NotNull(wall.GetComponent<EdgeCollider2D>()));
        Scenes.Wait(0.1f);
        // The removed component leaves the object's list, so GetComponent gives a true null here.
        Assert.All(walls, wall => Assert.Null(wall.GetComponent<EdgeCollider2D>()));
        // By then a tile is within one unit of the player's height.
        Assert.Contains(Tiles(), t => System.Math.Abs(t.transform.position.y - Scenes.player.transform.position.y) < 1);
    }

    [Fact]
    public void TapCrossesToATileThatAddsItsPoints() {
        Open(2);
        Scenes.Wait(3.5f);
        // Index 3 is worth 300 and index 0 is worth 50, so the score reads 300 and then 350.
        TapOnto(1, 3);
        Assert.True(Scenes.player.transform.position.x > 1);
        Assert.Equal("300", Scenes.score.text);
        TapOnto(-1, 0);
        Assert.True(Scenes.player.transform.position.x < -1);
        Assert.Equal("350", Scenes.score.text);
    }

    [Fact]
    public void PopUpGrowsOnTheSideHitThenShrinksAside() {
        Open(2);
        Scenes.Wait(3.5f);
        TapOnto(1, 1);
        var text = Find("text150").GetComponent<Text>();
        // The right-hand hit puts text150 at x 268, in green.
        Assert.Equal((268f, Color.green), (text.transform.localPosition.x, text.color));
        int size = text.fontSize;
        Scenes.Wait(0.3f);
        Assert.InRange(text.fontSize, size + 5, 39);
        Scenes.Wait(0.7f);
        // One second after the hit, it is back at the size 2 and x -243 that the scene gave it.
        Assert.Equal((2, -243f), (text.fontSize, text.transform.localPosition.x));
    }

    [Fact]
    public void BurstFliesOutInTheTileColourAndIsGatheredAfterItsLifeTime() {
        Open(2);
        // 4800 plus 200 for a blue tile (index 2) makes exactly 5000.
        Scenes.score.text = "4800";
        Scenes.Wait(3.5f);
        TapOnto(1, 2);
        var template = Find("particle").transform;
        // The burst's copies are children of the template.
        var clones = Engine.objects.Where(o => o.transform.parent == template).ToList();
        // Eight, the numberOfParticles set in the scene.
        Assert.Equal(8, clones.Count);
        Assert.Equal(Scenes.player.transform.position.x, template.position.x);
        Assert.All(clones, c => Assert.Equal(Color.blue, c.GetComponent<SpriteRenderer>().color));
        Assert.All(clones, c => Assert.True(c.GetComponent<Rigidbody2D>().velocity.x != 0));
        Scenes.Wait(0.5f);
        // After the 0.5 s lifetime the template's x scale is 0 and the copies' Rigidbody2D
        // components are removed.
        Assert.Equal(0, template.localScale.x);
        Assert.All(clones, c => Assert.Null(c.GetComponent<Rigidbody2D>()));
        // From 5000 points each particle takes a random colour.
        TapOnto(-1, 0);
        // Eight distinct colours among the eight copies.
        Assert.Equal(8, clones.Select(c => c.GetComponent<SpriteRenderer>().color).Distinct().Count());
    }

    [Fact]
    public void EachNewThousandFadesThePlayerToANewColour() {
        Open(2);
        Scenes.Wait(0.1f);
        var sprite = Scenes.player.GetComponent<SpriteRenderer>();
        // 1000 is the first new thousand; the colour is read at 0.5 s, 1.1 s and 1.6 s after it.
        Scenes.score.text = "1000";
        Scenes.Wait(0.5f);
        var half = sprite.color;
        Scenes.Wait(0.6f);
        var end = sprite.color;
        Scenes.Wait(0.5f);
        Assert.NotEqual(Color.white, half);
        Assert.NotEqual(half, end);
        Assert.Equal(end, sprite.color);
    }

    // A death after a hit also ends that hit's pop-up, whose text is gone.
    [Fact]
    public void BlackTileKillsRunsTheDeathAnimationsAndSavesTheScore() {
        Open(2);
        Scenes.Wait(3.5f);
        TapOnto(1, 0);
        // A black tile scores nothing, so the score stays 50.
        TapOnto(-1, 5);
        Assert.True(Scenes.player.dead);
        Assert.Equal("50", Scenes.score.text);
        Assert.Equal(new[] { "Dead" }, Find("scene transition").GetComponent<Animator>().triggers);
        Assert.Equal(new[] { "Open" }, Find("death panel").GetComponent<Animator>().triggers);
        // The text object remains, but its Text component is removed.
        Assert.Null(Find("text50").GetComponent<Text>());
        // With no scores saved before, the 50 goes into Score4, the top slot.
        Assert.Equal(50, PlayerPrefs.GetInt("Score4"));
        float x = Scenes.player.transform.position.x;
        // After death a tap no longer moves the player.
        TapOnto(1, 0);
        Scenes.Wait(1);
        Assert.Equal(x, Scenes.player.transform.position.x);
    }

    [Fact]
    public void HighScoresShowHighestFirst() {
        Open(1);
        SaveScores();
        Scenes.Click("scores");
        Scenes.Wait(0.2f);
        // Rows come in the order they were built, highest score first.
        var texts = Engine.objects.Where(o => o.GetComponent<HighscoreDisplay>() != null).Select(o => o.GetComponent<Text>().text);
        Assert.Equal(new[] { "500", "400", "300", "200", "100" }, texts);
    }

    [Fact]
    public void PauseStopsTheGameAfterARealTimeDelay() {
        Open(2);
        Scenes.Wait(3.5f);
        TapOnto(1, 0);
        Scenes.Click("pause");
        // The pause takes effect after more than 0.1 s but within 0.2 s.
        Scenes.Wait(0.1f);
        Assert.Equal(1, Scenes.clock.timeScale);
        Scenes.Wait(0.1f);
        Assert.Equal(0, Scenes.clock.timeScale);
        // Particles in flight drift on, as their bodies do in Unity; their burst is not gathered.
        var still = Engine.objects.Where(o => o.GetComponent<Rigidbody2D>() == null);
        var before = still.Select(o => (o.transform.position, o.transform.lossyScale, o.GetComponent<Text>()?.fontSize)).ToList();
        TapOnto(-1, 0);
        // Nothing without a body moves, scales or changes font size, not even the player after a
        // tap.
        Assert.Equal(before, still.Select(o => (o.transform.position, o.transform.lossyScale, o.GetComponent<Text>()?.fontSize)));
    }

    [Fact]
    public void ResumeFreesTheGameOrRestartsAfterDeath() {
        Open(2);
        Scenes.Click("pause");
        Scenes.Wait(0.2f);
        Scenes.Click("resume");
        // Resume waits too: the game is still stopped at 0.1 s and running by 0.2 s.
        Scenes.Wait(0.1f);
        Assert.Equal(0, Scenes.clock.timeScale);
        Scenes.Wait(0.1f);
        Assert.Equal(1, Scenes.clock.timeScale);
        Scenes.Wait(3.5f);
        TapOnto(1, 5);
        var transition = Find("scene transition").GetComponent<Animator>();
        var dead = Scenes.player;
        Scenes.Click("resume");
        // Open cleared the prefs, so this restart is the first play counted.
        Assert.Equal(1, PlayerPrefs.GetInt("playTime"));
        Assert.Contains("Restart", transition.triggers);
        // The reload happens at the end of the frame that Click runs, and the builder sets a new
        // player.
        Assert.Equal(2, Engine.scene);
        Assert.NotSame(dead, Scenes.player);
        Assert.False(Scenes.player.dead);
    }

    [Fact]
    public void ScoreSaverKeepsTheTopScoresLowestFirst() {
        Open(2);
        SaveScores();
        Scenes.Wait(0.1f);
        var saver = Find("game controller").GetComponent<ScoreSaver>();
        // 250 pushes out the lowest score, 100; 50 is below all five and changes nothing.
        foreach (string score in new[] { "250", "50" }) {
            Scenes.score.text = score;
            saver.SaveScore(Scenes.score);
        }
        Assert.Equal(new[] { 200, 250, 300, 400, 500 }, Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetInt("Score" + i)));
    }

    [Fact]
    public void ParticlesSpreadAtEvenAnglesForACountThatDoesNotDivide360() {
        Open(2);
        // Set before the first frame, so the script starts with 7.
        Find("game controller").GetComponent<CreateParticles>().numberOfParticles = 7;
        Scenes.Wait(0.1f);
        var template = Find("particle").transform;
        var clones = Engine.objects.Where(o => o.transform.parent == template).ToList();
        for (int i = 0; i < 7; i++) {
            var p = clones[i].transform.localPosition;
            // Copy i should lie at 360/7 times i degrees, within 0.01, so copy 1 is at about
            // 51.43. Adding 360 before the modulo maps the negative angles from Atan2 into the
            // range 0 to 360.
            Assert.Equal(360.0 / 7 * i, (System.Math.Atan2(p.y, p.x) * 180 / System.Math.PI + 360) % 360, 0.01);
        }
    }
}
