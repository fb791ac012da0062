// Does the Unity player's part: builds the two levels that the editor's scenes would hold and runs
// the stand-in's player loop on typed lines: `key Escape`, `click X Y`, `wait SECONDS`.
using System;
using System.Linq;
using UnityEngine;

public static class Player {
    /// <summary>
    /// These hold the objects of the last level built, so status can read them; each build of that
    /// level replaces them.
    /// </summary>
    public static Menu menu;
    public static GameObject heli, cam1, cam2, playermobile;

    /// <summary>
    /// Level 0 builds the menu; any other number builds the helicopter level. The menu gets an
    /// AudioSource because status and the tests read its music through Component.audio.
    /// </summary>
    public static void build(int level) {
        if (level == 0) {
            var go = new GameObject("menu");
            go.AddComponent<Rigidbody>();
            go.AddComponent<AudioSource>();
            menu = go.AddComponent<Menu>();
            menu.mySkin = new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle() } };
            menu.buttonClick = new AudioClip();
            return;
        }
        heli = new GameObject("heli");
        heli.AddComponent<Rigidbody>();
        heli.AddComponent<aforc>().hoverForce = 2;
        cam1 = new GameObject("cam1");
        cam2 = new GameObject("cam2");
        playermobile = new GameObject("playermobile");
        var intro = new GameObject("intro").AddComponent<heliwait>();
        intro.heli = heli;
        intro.cam1 = cam1;
        intro.cam2 = cam2;
        intro.playermobile = playermobile;
    }

    /// <summary>
    /// On level 0 it reports the stored flags and the menu's state. On any other level it lists the
    /// active objects in a fixed order, followed by the helicopter's velocity.
    /// </summary>
    public static string status() {
        if (Application.loadedLevel == 0) {
            return $"MusicOn={PlayerPrefs.GetString("MusicOn")} SoundOn={PlayerPrefs.GetString("SoundOn")}, music {(menu.audio.enabled ? "playing" : "off")}, "
                + $"quit dialog {(Menu.isQuit ? "open" : "closed")}, close button {(menu.closeDialog ? "shown" : "gone")}";
        }
        var active = new[] { heli, cam1, cam2, playermobile }.Where(o => o.activeSelf).Select(o => o.name);
        return "active: " + string.Join(" ", active) + ", heli velocity " + heli.GetComponent<Rigidbody>().velocity;
    }

    public static void Main() {
        // The player loop calls this after it clears every object on a pending LoadLevel.
        Application.levelBuilder = build;
        // loadedLevel already starts at 0, so level 0 is built directly and no load is queued.
        build(0);
        string line;
        // Quit only sets a flag, so the loop stops before it reads the next line. End of input
        // also stops it.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
            // The appended empty word keeps words[0] valid on a blank line, which then just runs
            // one frame.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
            var frames = 1;
            // The frame clears key and click, so each one lasts for only the first frame.
            if (words[0] == "key") Input.key = Enum.Parse<KeyCode>(words[1]);
            if (words[0] == "click") Input.click = (float.Parse(words[1]), float.Parse(words[2]));
            // For example, wait 2.5 gives 25 frames of 0.1 s. wait 0.01 rounds to 0 and is raised
            // to 1.
            if (words[0] == "wait") frames = Math.Max(1, (int)Math.Round(float.Parse(words[1]) * 10));
            for (var i = 0; i < frames; i++) PlayerLoop.frame(0.1f);
            Console.WriteLine(status());
        }
    }
}
