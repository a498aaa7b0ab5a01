// The start: does the Unity engine's part and no more. It builds each scene's objects in code with the
// values their Inspector would hold, lets the stand-in engine start them, clicks the buttons named on
// standard input and prints the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {
    /// <summary>Arguments are saved progress as Key=Value; each input line clicks a button.</summary>
    public static void Main(string[] args) {
        foreach (var arg in args) {
            var pair = arg.Split('=');
            PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
        }
        Host.Boot();
        Console.Write(Host.Screen());
        string line;
        while ((line = Console.ReadLine()) != null) {
            Console.WriteLine("> " + Host.Click(line.Trim()));
            Console.Write(Host.Screen());
        }
    }
}

/// <summary>The engine's part: the scenes, the clicks and the screen.</summary>
public static class Host {
    public static string Scene;
    /// <summary>The scene's root objects; a prefab is an asset and is not among them.</summary>
    public static readonly List<GameObject> Roots = new List<GameObject>();

    /// <summary>A first scene holds the AudioManager; then the stage menu loads.</summary>
    public static void Boot() {
        SceneManager.LoadScene("Preload");
        SceneManager.LoadPending(_ => {
            var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
            audio.MusicSource = audio.gameObject.AddComponent<AudioSource>();
            audio.SfxSource = audio.gameObject.AddComponent<AudioSource>();
            audio.MusicClips = new[] { new AudioClip { name = "Music0" } };
            audio.SfxClips = new[] { new AudioClip { name = "Click0" } };
        });
        SceneManager.LoadScene("StageMenu");
        SceneManager.LoadPending(Build);
    }

    /// <summary>
    /// Clicks a button on the screen, named by its object or, for a level button, by its number, as
    /// the event system would: only when active and interactable. Then loads any scene asked for.
    /// </summary>
    public static string Click(string name) {
        var target = All().FirstOrDefault(g => g.GetComponent<Button>() != null &&
            (g.name == name || g.GetComponent<ButtonLevel>()?.LevelText.text == name));
        if (target == null) {
            return "no button " + name;
        }
        var button = target.GetComponent<Button>();
        if (!target.activeInHierarchy || !button.interactable) {
            return name + " can't be clicked";
        }
        button.onClick.Invoke();
        SceneManager.LoadPending(Build);
        return "clicked " + name;
    }

    public static IEnumerable<GameObject> All() => Roots.SelectMany(Tree);

    static IEnumerable<GameObject> Tree(GameObject g) =>
        Enumerable.Range(0, g.transform.childCount).SelectMany(i => Tree(g.transform.GetChild(i).gameObject)).Prepend(g);

    public static string Screen() {
        var audio = AudioManager.instance;
        var screen = new StringBuilder($"[{Scene}] music: {(audio.MusicSource.isPlaying ? audio.MusicSource.clip.name : "none")}," +
                                       $" effect: {audio.SfxSource.clip?.name ?? "none"}\n");
        foreach (var root in Roots) {
            Print(root, 1, screen);
        }
        var settings = ThisLevelManager.instance;
        if (Scene.StartsWith("Level") && settings != null) {
            screen.Append($"ThisLevelManager.instance: ThisLevel {settings.ThisLevel}\n");
        }
        return screen.ToString();
    }

    static void Print(GameObject g, int depth, StringBuilder screen) {
        screen.Append(new string(' ', 2 * depth)).Append(g.name).Append(g.activeSelf ? "" : " (hidden)");
        var button = g.GetComponent<Button>();
        if (button != null) {
            screen.Append(button.interactable ? " [button]" : " [locked]");
        }
        var text = g.GetComponent<Text>();
        if (text != null) {
            screen.Append($" \"{text.text}\"");
        }
        var animator = g.GetComponent<Animator>();
        if (animator != null) {
            screen.Append($" <{animator.state}>");
        }
        screen.Append('\n');
        for (int i = 0; i < g.transform.childCount; i++) {
            Print(g.transform.GetChild(i).gameObject, depth + 1, screen);
        }
    }

    /// <summary>Builds a scene's objects and sets their Inspector fields; the stand-in starts them.</summary>
    public static void Build(string scene) {
        Scene = scene;
        Roots.Clear();
        if (scene == "StageMenu") {
            var menu = Make("StageMenu", null).AddComponent<StageMenuManager>();
            for (int stage = 1; stage <= 4; stage++) {
                var panel = Make($"Stage0{stage}Panel", menu.transform);
                Set(menu, $"Stage0{stage}Anim", panel.AddComponent<Animator>());
                Set(menu, $"Stage0{stage}Button", MakeButton($"Stage0{stage}", panel.transform, menu, "StageClick", stage == 1, stage == 1));
            }
            menu.NextButton = MakeButton("Next", menu.transform, menu, "NextButtonClick");
            menu.PreviusButton = MakeButton("Previus", menu.transform, menu, "PreviusButtonClick", false);
            MakeButton("Home", menu.transform, menu, "HomeButtonClick");
        } else if (scene.StartsWith("Stage0")) {
            var stage = Make(scene, null);
            var manager = scene switch {
                "Stage01" => (MonoBehaviour)stage.AddComponent<Stage01Manager>(),
                "Stage02" => stage.AddComponent<Stage02Manager>(),
                "Stage03" => stage.AddComponent<Stage03Manager>(),
                _ => stage.AddComponent<Stage04Manager>(),
            };
            var panel = Make("Panel", stage.transform);
            Set(manager, "PanelUp", panel.AddComponent<Animator>());
            Set(manager, "ButtonParent", Make("Page1", panel.transform).transform);
            Set(manager, "ButtonParent02", Make("Page2", panel.transform).transform);
            Set(manager, "next", MakeButton("next", stage.transform, manager, "MoreLevelsClick"));
            Set(manager, "back", MakeButton("back", stage.transform, manager, "MoreLevelsBackClick", false));
            MakeButton("Home", stage.transform, manager, "HomeButtonClick");
            var prefab = new GameObject("LevelButton");
            prefab.AddComponent<Button>();
            var logics = prefab.AddComponent<ButtonLevel>();
            logics.LevelText = Make("Text", prefab.transform).AddComponent<Text>();
            logics.Star = Make("Star", prefab.transform).AddComponent<Image>();
            logics.Star.gameObject.SetActive(false);
            Set(manager, "Button", prefab);
            SetLevels(manager, "levels", 1, 2, 3, 4);
            SetLevels(manager, "levels02", 5, 6, 7, 8);
        } else if (scene.StartsWith("Level")) {
            Make("LevelManager", null).AddComponent<ThisLevelManager>().ThisLevel = scene;
            var tutorial = Make("Tutorial", null).AddComponent<TutorialManage>();
            tutorial.TutorialPanel = Make("TutorialPanel", tutorial.transform);
            MakeButton("Close", tutorial.TutorialPanel.transform, tutorial, "CloseButtonClick");
        }
    }

    static GameObject Make(string name, Transform parent) {
        var g = new GameObject(name);
        if (parent == null) {
            Roots.Add(g);
        } else {
            g.transform.SetParent(parent, false);
        }
        return g;
    }

    /// <summary>A button whose click calls the named method, as a scene's On Click list does.</summary>
    static Button MakeButton(string name, Transform parent, MonoBehaviour target, string method, bool shown = true, bool interactable = true) {
        var g = Make(name, parent);
        g.SetActive(shown);
        var button = g.AddComponent<Button>();
        button.interactable = interactable;
        button.onClick.AddListener(() => target.GetType().GetMethod(method).Invoke(target, null));
        return button;
    }

    static void Set(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);

    /// <summary>The Inspector's level list: only the first level has Unlocked ticked.</summary>
    static void SetLevels(object manager, string field, params int[] numbers) {
        var type = manager.GetType().GetField(field).FieldType;
        var list = (IList)Activator.CreateInstance(type);
        foreach (var number in numbers) {
            var level = Activator.CreateInstance(type.GetGenericArguments()[0]);
            Set(level, "Level", number);
            Set(level, "Unlocked", number == 1);
            list.Add(level);
        }
        Set(manager, field, list);
    }
}
