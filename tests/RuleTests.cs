/*
 * Tests the rules the menu jobs depend on, using JobTests' Start and lookup helpers. Each stage
 * reads its own key prefix, and only a saved value of 1 unlocks or shows a star. Locked or hidden
 * buttons refuse clicks and ask for no scene. The stage carousel stops at stages 1 and 4.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static JobTests;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests {
    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void EachStageUsesItsOwnPrefix(int stage) {
        var prefix = $"Level{stage}_";
        // Level 1 is saved so that the stage's own button can be clicked. Level 3 sits on page 1
        // and level 6 on page 2, so both pages are checked.
        Start(prefix + "1Unlocked", prefix + "3Unlocked", prefix + "3Star", prefix + "6Unlocked", prefix + "6Star");
        // Reaches the stage through the carousel. For stage 3 this clicks Next twice, moving
        // StageOn from 1 to 3.
        for (int i = 1; i < stage; i++) {
            Host.Click("Next");
        }
        Host.Click($"Stage0{stage}");
        Assert.Equal($"Stage0{stage}", Host.Scene);
        foreach (var number in new[] { "3", "6" }) {
            Assert.True(Level(number).GetComponent<UnityEngine.UI.Button>().interactable);
            Assert.True(Level(number).Star.gameObject.activeSelf);
        }
        Assert.False(Level("2").GetComponent<UnityEngine.UI.Button>().interactable);
        // Level 6 comes from levels02, which holds levels 5 to 8, so its button is parented under
        // Page2.
        Assert.Same(Find("Page2").transform, Level("6").transform.parent);
        Host.Click("6");
        // The level scene name is the prefix plus the number, for example Level3_6.
        Assert.Equal(prefix + "6", Host.Scene);
    }

    [Fact]
    public void OnlyASaved1UnlocksElseTheInspectorDecides() {
        Start();
        // Saved after Start but before Stage01 loads, so the values are in place when its level
        // buttons are set up.
        PlayerPrefs.SetInt("Level1_2Unlocked", 2);
        PlayerPrefs.SetInt("Level1_5Unlocked", 1);
        PlayerPrefs.SetInt("Level1_3Star", 2);
        Host.Click("Stage01");
        Assert.True(Level("1").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.True(Level("1").LevelText.gameObject.activeSelf);
        // Level 2 has a saved 2 and level 7 has no key, and both are expected locked with hidden
        // text. Level 1 stays unlocked from its ticked Inspector box alone.
        foreach (var locked in new[] { "2", "7" }) {
            Assert.False(Level(locked).GetComponent<UnityEngine.UI.Button>().interactable);
            Assert.False(Level(locked).LevelText.gameObject.activeSelf);
        }
        Assert.True(Level("5").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.False(Level("3").Star.gameObject.activeSelf);
    }

    [Fact]
    public void LockedButtonsCantBeClickedAndLoadNothing() {
        Start();
        Host.Click("Next");
        // After Next, Stage02's button is shown but not interactable, so Host.Click refuses it
        // before invoking anything.
        Assert.Equal("Stage02 can't be clicked", Host.Click("Stage02"));
        Assert.Equal("StageMenu", Host.Scene);
        Host.Click("Previus");
        Host.Click("Stage01");
        Assert.Equal("2 can't be clicked", Host.Click("2"));
        Assert.Equal("Stage01", Host.Scene);
        // A refused click must not leave a scene load waiting for a later click.
        Assert.Null(SceneManager.pending);
    }

    [Fact]
    public void CarouselStopsAtBothEnds() {
        Start();
        var menu = Find("StageMenu").GetComponent<StageMenuManager>();
        for (int i = 0; i < 3; i++) {
            Host.Click("Next");
        }
        Assert.Equal(4, menu.StageOn);
        Assert.False(Find("Next").activeSelf);
        // Called directly because the hidden Next button can't be clicked through Host. This
        // checks that the method itself stops at stage 4.
        menu.NextButtonClick();
        Assert.Equal(4, menu.StageOn);
        for (int i = 0; i < 3; i++) {
            Host.Click("Previus");
        }
        Assert.Equal(1, menu.StageOn);
        Assert.False(Find("Previus").activeSelf);
    }
}
