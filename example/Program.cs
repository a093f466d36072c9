// The host's part: what Unity does when it loads a scene and runs it. Loads scene 0 and reads
// commands from standard input, one a line; after each it prints one status line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Makes float.TryParse on wait, and every number printed, use a dot as the decimal separator
// whatever the machine's culture.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
Engine.Load(0);
string line;
while ((line = Console.ReadLine()) != null) {
    // Runs of spaces count as one separator, so a blank line gives no words and command is null.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string command = words.FirstOrDefault();
    // A wait needs exactly one number after it, as in "wait 0.5"; any other form falls through to
    // the unknown-command line.
    if (command == "wait" && words.Length == 2 && float.TryParse(words[1], out float seconds)) {
        Scenes.Wait(seconds);
    } else if (command == "tap") {
        Scenes.Tap();
    } else if (command != null && Scenes.buttons.ContainsKey(command)) {
        Scenes.Click(command);
    } else if (command == "show") {
        Show();
    } else {
        Console.WriteLine("unknown command: " + line);
    }
    // A status line follows every input line, also after show and after an unknown command.
    Console.WriteLine(Status());
}

static string Status() {
    string status = "scene " + Engine.scene;
    if (Engine.scene == 2) {
        // Tiles are counted by their InstantiatedTiles component, so the tile template, which has
        // none, is left out. The background template is not in Engine.objects, so only its copies
        // count.
        status += $" | score {Scenes.score.text} | {(Scenes.player.dead ? "dead" : "alive")} | game clock {Scenes.clock.timeScale}"
            + $" | player x {Scenes.player.transform.position.x:0.##} | tiles {Engine.objects.Count(o => o.GetComponent<InstantiatedTiles>() != null)}"
            + $" | backgrounds {Engine.objects.Count(o => o.tag == "backgrounds")}";
    }
    return status;
}

static void Show() {
    foreach (var o in Engine.objects) {
        string line = $"{o.name} at {o.transform.position} scale {o.transform.lossyScale}";
        var renderer = o.GetComponent<SpriteRenderer>();
        if (renderer != null) {
            // A renderer without a sprite prints none.
            line += $" sprite {renderer.sprite?.name ?? "none"} {renderer.color}";
        }
        var image = o.GetComponent<Image>();
        if (image != null) {
            line += " sprite " + image.sprite.name;
        }
        var text = o.GetComponent<Text>();
        if (text != null) {
            line += $" text \"{text.text}\" size {text.fontSize} {text.color}";
        }
        var audio = o.GetComponent<AudioSource>();
        if (audio != null) {
            line += " mute " + audio.mute;
        }
        var animator = o.GetComponent<Animator>();
        if (animator != null) {
            line += " triggers [" + string.Join(", ", animator.triggers) + "]";
        }
        Console.WriteLine(line);
    }
}
