// The host's part: the four scenes by build index, built in code from the game's scripts with blank
// sprites, what each button's onClick calls, and the host's wait, tap and click.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder makes one scene from new objects and wires the game's scripts together by hand. The
/// static fields point at the last game scene built, and at destroyed objects once another scene
/// has loaded.
/// </summary>
public static class Scenes {

    /// <summary>
    /// Maps each clickable name to what its onClick runs; filled by the builder of the loaded
    /// scene.
    /// </summary>
    public static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();
    public static player_script player;
    public static Text score;
    public static TimeController clock;

    public static void Register() {
        Action[] builders = { Splash, Menu, Game, Highscores };
        for (int i = 0; i < builders.Length; i++) {
            Action build = builders[i];
            // The array position is the build index: 0 Splash, 1 Menu, 2 Game, 3 Highscores.
            // Clearing first drops the previous scene's buttons, whose closures hold removed
            // objects. build is a fresh local on each pass, so each closure keeps its own builder.
            Engine.builders[i] = () => {
                buttons.Clear();
                build();
            };
        }
    }

    // Runs frames of 1/60 s.
    public static void Wait(float seconds) {
        // The count is the rounded number of 60 Hz frames: 0.3 s gives 18 and 0.9 s gives 54.
        for (int i = 0; i < Math.Round(seconds * 60); i++) {
            Engine.Frame(1 / 60f);
        }
    }

    public static void Tap() {
        // Engine.Frame clears the press at its end, so the tap is seen by exactly this frame's
        // Update calls.
        Engine.Press();
        Engine.Frame(1 / 60f);
    }

    public static void Click(string button) {
        // The action runs between frames, like a UI event; the frame after it lets Start,
        // coroutines, destroys and a pending scene load happen. An unknown name throws here, which
        // is why Program checks the name first.
        buttons[button]();
        Engine.Frame(1 / 60f);
    }

    static void Splash() {
        new GameObject("splash").AddComponent<ChangeScene>();
    }

    static void Menu() {
        var music = new GameObject("music").AddComponent<AudioSource>();
        music.gameObject.AddComponent<stayOnLoad>();

        var sound = new GameObject("sound button").AddComponent<soundToggle>();
        sound.music = music;
        sound.musicOn = new Sprite { name = "musicOn" };
        sound.musicOff = new Sprite { name = "musicOff" };
        // The image starts on the same Sprite object as musicOn.
        sound.gameObject.AddComponent<Image>().sprite = sound.musicOn;
        // On each click the toggle runs before ChangeSprite, and both run before the frame that
        // Click adds.
        buttons["sound"] = () => {
            sound.SoundToggle();
            sound.ChangeSprite();
        };

        // Button registers play as a plain scene change; the entry set just below replaces it, so
        // that a play is counted first.
        var play = Button("play", 2);
        var count = play.gameObject.AddComponent<CountPlay>();
        buttons["play"] = () => {
            count.CountPlayTime();
            play.AfterButtonTrigger(2);
        };
        Button("scores", 3);
    }

    static void Game() {
        // Built as a prefab, so it is not in the scene itself; only its copies join, and they
        // carry the tag that the status line counts.
        var background = new GameObject("background", true) { tag = "backgrounds" };
        background.transform.localPosition = new Vector3(0, -20, 2);
        background.transform.localScale = new Vector3(7, 52, 1);
        background.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "background" };
        // Narrow, so that it reaches into no tile's spawn box.
        background.AddComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.01f);

        var camera = new GameObject("camera").AddComponent<Camera>();
        camera.aspect = 0.5f;
        var manageSize = camera.gameObject.AddComponent<ManageSize>();
        // ScaleBackground sits on the prefab, so each copy gets its own instance. At this aspect
        // the tests expect camera size 6.25 and background y scale 65, both 1.25 times their
        // starting 5 and 52.
        manageSize.background = background.AddComponent<ScaleBackground>();

        // The first collider in the scene: Tiles takes the first one found at a spawn point as the
        // spawner itself.
        var tile = new GameObject("tile") { tag = "tiles" };
        // The template has a renderer and a collider but no InstantiatedTiles, so the status line
        // does not count it.
        tile.AddComponent<SpriteRenderer>();
        tile.AddComponent<BoxCollider2D>();

        score = new GameObject("score").AddComponent<Text>();
        // player_script parses this text as an integer and adds to it, so it must start as a
        // number.
        score.text = "0";

        // Its trigger sits just under the screen: each clone that reaches it adds one below.
        var controller = new GameObject("game controller");
        // With the default 1 by 1 box, the trigger spans y -7 to -6.
        controller.transform.localPosition = new Vector3(0, -6.5f);
        controller.AddComponent<BoxCollider2D>().isTrigger = true;
        // Every script below takes this one TimeController, so pausing it reaches all of them.
        clock = controller.AddComponent<TimeController>();

        var scroll = controller.AddComponent<BackgroundScroll>();
        scroll.background = background;
        scroll.mainCamera = manageSize;
        // Background, tiles and walls all scroll at 3.
        scroll.backgroundScrollSpeed = 3;
        scroll.timeController = clock;

        var tiles = controller.AddComponent<Tiles>();
        tiles.mainCamera = camera;
        tiles.distanceFromOriginX = 2.5f;
        tiles.scrollSpeed = 3;
        tiles.tile = tile;
        tiles.score = score;
        tiles.timeController = clock;
        // Each public Sprite field of Tiles gets a blank sprite named after the field, so a tile's
        // sprite name shows which field it came from.
        foreach (var field in typeof(Tiles).GetFields()) {
            if (field.FieldType == typeof(Sprite)) {
                field.SetValue(tiles, new Sprite { name = field.Name });
            }
        }

        // The particle template waits off the screen until the first hit.
        var particle = new GameObject("particle");
        // At y -30, far below the controller's trigger at -6.5.
        particle.transform.localPosition = new Vector3(0, -30);
        particle.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "particle" };
        var particles = controller.AddComponent<CreateParticles>();
        particles.numberOfParticles = 8;
        particles.sizeOfParticles = 0.2f;
        particles.particleLifeTime = 0.5f;
        particles.radiusOfOrientation = 0.5f;
        particles.forceOnParticles = 2;
        particles.renderingParticle = particle;
        particles.timeController = clock;

        var popups = controller.AddComponent<OnCollisionText>();
        popups.textLifeTime = 1;
        popups.timeController = clock;
        // Each public Text field becomes its own text object named after the field and reading +
        // and the name from its fifth character on, so text150 shows +150. Size 2 and x -243 are
        // the resting values that the pop-up test expects it to return to.
        foreach (var field in typeof(OnCollisionText).GetFields()) {
            if (field.FieldType == typeof(Text)) {
                var text = new GameObject(field.Name).AddComponent<Text>();
                text.text = "+" + field.Name.Substring(4);
                text.fontSize = 2;
                text.transform.localPosition = new Vector3(-243, -569);
                field.SetValue(popups, text);
            }
        }

        var animators = controller.AddComponent<SetAnimators>();
        // These Animators only record trigger names, which Show and the tests read.
        animators.sceneTransition = new GameObject("scene transition");
        animators.sceneTransition.AddComponent<Animator>();
        animators.deathPanel = new GameObject("death panel");
        animators.deathPanel.AddComponent<Animator>();

        var saver = controller.AddComponent<ScoreSaver>();
        // Five, the same count the high-score scene reads.
        saver.numberOfHighscores = 5;

        // High enough that the oldest clone is off the screen, and the next one added, when it goes.
        var top = new GameObject("delete trigger");
        top.transform.localPosition = new Vector3(0, 60);
        top.AddComponent<BoxCollider2D>().isTrigger = true;
        top.AddComponent<DeleteImageOnTrigger>().gamecontroller = controller;

        // The walls end below the tiles' spawn points.
        foreach (float x in new[] { -2.5f, 2.5f }) {
            var wall = new GameObject("wall");
            wall.transform.localPosition = new Vector3(x, -0.5f);
            // Centred at y -0.5, the 1 by 12 box spans -6.5 to 5.5.
            wall.AddComponent<EdgeCollider2D>().size = new Vector2(1, 12);
            var script = wall.AddComponent<Wall>();
            script.scrollSpeed = 3;
            script.mainCamera = camera;
            script.timeController = clock;
        }

        // At the height that the first tiles reach when the walls drop their colliders.
        var body = new GameObject("player");
        // At x -1.6 the first tap sends the player right, since player_script heads left only from
        // x 0 or more.
        body.transform.localPosition = new Vector3(-1.6f, -2);
        body.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "player" };
        // A trigger collider, so its overlaps with the plain colliders of tiles and walls produce
        // OnTriggerEnter2D.
        body.AddComponent<BoxCollider2D>().isTrigger = true;
        player = body.AddComponent<player_script>();
        player.speed = 20;
        player.scoreText = score;
        player.timeController = clock;
        player.createParticles = particles;
        player.onCollisionText = popups;
        player.setAnimators = animators;
        player.scoreSaver = saver;
        var color = body.AddComponent<ChangePlayerColor>();
        color.scoreText = score;
        color.colorChangeTime = 1;
        color.timeController = clock;

        var pause = new GameObject("pause button").AddComponent<PauseUnpause>();
        pause.timeController = clock;
        // The click calls the pause script's method directly.
        buttons["pause"] = pause.changeStatus;
        var resume = new GameObject("resume button").AddComponent<ResumeButton>();
        resume.player = body;
        resume.sceneTransition = animators.sceneTransition;
        resume.timeController = clock;
        buttons["resume"] = resume.Triggered;
        // Button registers menu as a change to scene 1.
        Button("menu", 1);
    }

    // HighscoreDisplay reads Score(5 - sibling index): under the title, Score4 comes first.
    static void Highscores() {
        var panel = new GameObject("highscore panel");
        var title = new GameObject("title").AddComponent<Text>();
        title.text = "High scores";
        // The title is the panel's first child, at sibling index 0, so the rows added below get
        // indices 1 to 5.
        title.transform.parent = panel.transform;
        for (int i = 1; i <= 5; i++) {
            var row = new GameObject("highscore " + i);
            row.transform.parent = panel.transform;
            row.AddComponent<Text>();
            var display = row.AddComponent<HighscoreDisplay>();
            display.numberOfHighscores = 5;
            // Called at build time, before any frame, so it reads whatever PlayerPrefs holds when
            // the scene loads.
            display.showScores();
        }
        Button("back", 1);
    }

    /// <summary>
    /// Registers name as a click that asks the trigger for the given scene, and returns the trigger
    /// so a caller can replace that click with its own.
    /// </summary>
    static OnTrigger Button(string name, int scene) {
        var trigger = new GameObject(name + " button").AddComponent<OnTrigger>();
        buttons[name] = () => trigger.AfterButtonTrigger(scene);
        return trigger;
    }
}
