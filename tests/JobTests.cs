/*
 * Runs each menu job end to end. Start wipes the static saved progress, saves the given keys and
 * boots the example host through its Preload and StageMenu scenes. The test then clicks through
 * Host.Click and inspects the current scene's objects with the lookup helpers. PlayerPrefs,
 * Host.Scene, Host.Roots and AudioManager.instance are static and outlive a test, so every test
 * begins with Start, and the tests must not run in parallel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// PlayerPrefs, the scene and the singletons are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job the menus offer, through the example's scenes and clicks.</summary>
public class JobTests {
    /// <summary>Saves each key as 1, then starts as the example does.</summary>
    internal static void Start(params string[] saved) {
        // Keys saved by an earlier test would otherwise still unlock stages and levels here.
        PlayerPrefs.DeleteAll();
        foreach (var key in saved) {
            PlayerPrefs.SetInt(key, 1);
        }
        // The AudioManager kept by an earlier test survives the reboot, because the Preload
        // scene's new one destroys itself in Awake. Its sources would still report isPlaying from
        // earlier plays, so they are replaced before Boot. On the first test no instance exists
        // yet.
        if (AudioManager.instance != null) {
            Silence();
        }
        Host.Boot();
    }

    /// <summary>Gives the AudioManager new sources, so that what plays next shows.</summary>
    internal static void Silence() {
        // The old sources stay on the object as components, but the manager no longer points at
        // them, so Music and Effect only show clips played from here on.
        var audio = AudioManager.instance;
        audio.MusicSource = audio.gameObject.AddComponent<AudioSource>();
        audio.SfxSource = audio.gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Searches only Host.Roots and their children, so the kept AudioManager and the level-button
    /// prefab are never found. First throws when no object has the name.
    /// </summary>
    internal static GameObject Find(string name) => Host.All().First(g => g.name == name);
    internal static Button ButtonOf(string name) => Find(name).GetComponent<Button>();
    internal static string State(string name) => Find(name).GetComponent<Animator>().state;
    /// <summary>
    /// Matches a level button by the number its LevelText shows, the same text Host.Click accepts.
    /// Clones are named "LevelButton(Clone)", so their names can't tell them apart.
    /// </summary>
    internal static ButtonLevel Level(string number) =>
        Host.All().Select(g => g.GetComponent<ButtonLevel>()).First(b => b != null && b.LevelText.text == number);
    internal static string Music => Playing(AudioManager.instance.MusicSource);
    internal static string Effect => Playing(AudioManager.instance.SfxSource);
    /// <summary>
    /// Null for a source that was never played, else the name of its current clip.
    /// </summary>
    static string Playing(AudioSource source) => source.isPlaying ? source.clip.name : null;

    [Fact]
    public void StageMenuOpensWithSavedStagesUnlocked() {
        // Only stage 3's first level is saved. The assertions expect Stage03 to be interactable
        // while Stage02, the stage before it, stays locked.
        Start("Level3_1Unlocked");
        Assert.Equal("StageMenu", Host.Scene);
        Assert.Equal("Music0", Music);
        Assert.False(ButtonOf("Stage02").interactable);
        Assert.True(ButtonOf("Stage03").interactable);
        Assert.False(ButtonOf("Stage04").interactable);
    }

    [Fact]
    public void CarouselMovesBetweenStages() {
        Start();
        // Stage02's button and Previus are built hidden, so the checks below test that Next shows
        // them.
        Assert.Equal("clicked Next", Host.Click("Next"));
        Assert.Equal(2, Find("StageMenu").GetComponent<StageMenuManager>().StageOn);
        Assert.Equal(("ExitLeft", "EntryRight"), (State("Stage01Panel"), State("Stage02Panel")));
        Assert.True(Find("Stage02").activeSelf);
        Assert.True(Find("Previus").activeSelf);
        Assert.Equal("Click0", Effect);
        Host.Click("Previus");
        Assert.Equal(1, Find("StageMenu").GetComponent<StageMenuManager>().StageOn);
        Assert.Equal(("EntryLeft", "ExitRight"), (State("Stage01Panel"), State("Stage02Panel")));
    }

    [Fact]
    public void StageClickLoadsTheStageOnView() {
        Start("Level2_1Unlocked");
        Host.Click("Next");
        // Stage02 is built locked, so the saved Level2_1Unlocked is what lets this click through.
        Host.Click("Stage02");
        Assert.Equal("Stage02", Host.Scene);
    }

    [Fact]
    public void HomeGoesBackAMenu() {
        Start();
        Host.Click("Stage01");
        // The Home button of a stage goes back to StageMenu, and the StageMenu one goes to
        // MainMenu. Build has no branch for MainMenu, so Roots stays empty and only Host.Scene
        // changes.
        Host.Click("Home");
        Assert.Equal("StageMenu", Host.Scene);
        Host.Click("Home");
        Assert.Equal("MainMenu", Host.Scene);
    }

    [Fact]
    public void StageScreenShowsLevelsOnTwoPages() {
        Start("Level1_2Unlocked", "Level1_2Star");
        // Boot already played Music0 in StageMenu. Silencing here makes the music check show that
        // loading Stage01 plays music itself.
        Silence();
        Host.Click("Stage01");
        Assert.Equal("Stage01", Host.Scene);
        Assert.Equal("Music0", Music);
        // SetLevels gives levels 1 to 4 and levels 5 to 8, four per page.
        Assert.Equal(4, Find("Page1").transform.childCount);
        Assert.Equal(4, Find("Page2").transform.childCount);
        var level = Level("2");
        Assert.True(level.GetComponent<Button>().interactable);
        Assert.True(level.LevelText.gameObject.activeSelf);
        // The prefab's Star starts hidden, so this checks that the saved Level1_2Star shows it.
        Assert.True(level.Star.gameObject.activeSelf);
    }

    [Fact]
    public void LevelButtonLoadsItsLevel() {
        Start();
        Host.Click("Stage01");
        Assert.Equal("clicked 1", Host.Click("1"));
        Assert.Equal("Level1_1", Host.Scene);
    }

    [Fact]
    public void LevelPagesSlideAndSwapNextAndBack() {
        Start();
        Host.Click("Stage01");
        Host.Click("next");
        Assert.Equal("PanelUpLeft", State("Panel"));
        Assert.Equal((false, true), (Find("next").activeSelf, Find("back").activeSelf));
        Host.Click("back");
        Assert.Equal("PanelUpRigth", State("Panel"));
        Assert.Equal((true, false), (Find("next").activeSelf, Find("back").activeSelf));
    }

    [Fact]
    public void LevelSettingsAreTheFirstOfTheSceneAndThenTheNextScenes() {
        Start("Level1_2Unlocked");
        Host.Click("Stage01");
        ThisLevelManager second = null;
        SceneManager.LoadScene("Level1_1");
        // The extra ThisLevelManager is made after the scene's own one, so it gets Awake second.
        SceneManager.LoadPending(scene => {
            Host.Build(scene);
            second = new GameObject("Second").AddComponent<ThisLevelManager>();
        });
        Assert.Equal("Level1_1", ThisLevelManager.instance.ThisLevel);
        Assert.Same(Find("LevelManager"), ThisLevelManager.instance.gameObject);
        // Uses the engine's ==, under which a destroyed object equals null. Assert.Null would
        // fail, since the reference itself is not null.
        Assert.True(second == null);
        SceneManager.LoadScene("Level1_2");
        SceneManager.LoadPending(Host.Build);
        // After the next load, the new scene's manager is expected to hold the instance, not the
        // one from Level1_1.
        Assert.Equal("Level1_2", ThisLevelManager.instance.ThisLevel);
    }

    [Fact]
    public void CloseHidesTheTutorial() {
        Start();
        Host.Click("Stage01");
        Host.Click("1");
        Host.Click("Close");
        Assert.False(Find("TutorialPanel").activeSelf);
    }

    [Fact]
    public void OneAudioManagerServesEveryScene() {
        Start();
        var audio = AudioManager.instance;
        // The second boot must keep the first instance. The second Start also silenced its
        // sources, so the Effect and Music checks see only what this test's click and load played.
        Start();
        Host.Click("Stage01");
        Assert.Same(audio, AudioManager.instance);
        Assert.Equal("Click0", Effect);
        Assert.Equal("Music0", Music);
    }
}
