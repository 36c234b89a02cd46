/*
 * Plays the game's scenes end to end under xunit. Each test loads a scene with Host.Load, takes
 * its script with FindObjectOfType and feeds command strings (button names, timed waits, driving
 * moves) to Scenes.Command in order. It then asserts on the loaded level, the active screens,
 * Time.timeScale, PlayerPrefs and StaticVariables. The asserted moves show scene 0 as the splash,
 * 1 the main menu, 2 vehicle selection, 3 level selection and 4 the game. Advertisement.result
 * decides how a rewarded ad ends, so the ad tests set it before pressing YesBtn.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The scenes are built as the start builds them and played with its commands. Static state lasts from test to test,
// so the tests are in one class, which xunit runs one at a time, and each sets what it relies on.
public class GameTests
{
    /// <summary>
    /// Runs once, before the first test is created, so Scenes.Register has run before any
    /// Host.Load.
    /// </summary>
    static GameTests()
    {
        Scenes.Register();
    }

    /// <summary>
    /// Commands run in the given order and each sees the state the earlier ones left, so
    /// "SelectBtn", "YesBtn" first opens the ad offer and then answers it.
    /// </summary>
    static void Play(params string[] commands)
    {
        foreach (string command in commands)
            Scenes.Command(command);
    }

    /// <summary>
    /// FindObjectOfType returns one object, so callers rely on the loaded scene holding the script
    /// of type T.
    /// </summary>
    static T Open<T>(int scene)
    {
        Host.Load(scene);
        return GameObject.FindObjectOfType<T>();
    }

    /// <summary>
    /// The car is looked up by tag on each access because loading a scene replaces it; in scene 4
    /// it is the vehicle that SelectionIndex activates.
    /// </summary>
    static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    [Fact]
    public void SplashOpensTheMainMenuAfterTwoSeconds()
    {
        // The switch happens at two seconds: after 1.9 scene 0 is still loaded, and the further
        // 0.1 brings it to 2.0, when scene 1 loads.
        Host.Load(0);
        Play("wait 1.9");
        Assert.Equal(0, Application.loadedLevel);
        Play("wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void MainMenuLoadsSoundsLinksExitsAndPlays()
    {
        // Capturing console output lets the test read the store addresses that RateUS and MoreApps
        // open.
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // audioMute is static and an earlier test may have left it true, so the sound toggle is
        // started from unmuted.
        StaticVariables.audioMute = false;
        MainMenuScript menu = Open<MainMenuScript>(1);
        // The loading screen lasts four seconds: it is still shown at 3.9 and hidden at 4.0.
        Play("wait 3.9");
        Assert.True(menu.LoadingScreen.activeSelf);
        Play("wait 0.1");
        Assert.False(menu.LoadingScreen.activeSelf);

        Play("SoundBtn");
        Assert.True(menu.GetComponent<AudioSource>().mute);
        Assert.Equal("SoundOff", menu.Sound.GetComponent<Image>().sprite.name);
        Play("SoundBtn");
        Assert.False(menu.GetComponent<AudioSource>().mute);
        Assert.Equal("SoundOn", menu.Sound.GetComponent<Image>().sprite.name);

        Play("RateUS", "MoreApps");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.examplemaker.", output.ToString());
        Assert.Contains("open https://play.google.com/store/apps/developer?id=Example+Maker", output.ToString());

        Play("ExitBtn");
        Assert.True(menu.ExitDialog.activeSelf);
        Play("NoBtn");
        Assert.False(menu.ExitDialog.activeSelf);
        // quit is cleared so the next assertion proves YesBtn set it; NoBtn above only closed the
        // dialog.
        Host.quit = false;
        Play("ExitBtn", "YesBtn");
        Assert.True(Host.quit);

        Play("Play");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void VehicleScreenWrapsSelectsAndGoesBack()
    {
        AutoSelectionScript select = Open<AutoSelectionScript>(2);
        // BackBtn gives index 5 with only that vehicle shown, and ForwardBtn from 5 gives 0, so
        // the selection wraps both ways.
        Play("BackBtn");
        Assert.Equal(5, StaticVariables.SelectionIndex);
        Assert.True(select.Vehicles[5].activeSelf);
        Assert.False(select.Vehicles[0].activeSelf);
        Play("ForwardBtn");
        Assert.Equal(0, StaticVariables.SelectionIndex);
        Play("SelectBtn");
        Assert.Equal(3, Application.loadedLevel);

        Open<AutoSelectionScript>(2);
        Play("MainMenuBtn");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void LockedVehicleIsUnlockedOnlyByAFinishedAd()
    {
        // A value of 1 keeps vehicle 1 locked, so SelectBtn opens the ad offer; the test ends at
        // 2, which lets SelectBtn go on to scene 3.
        PlayerPrefs.SetInt("RewardAd1", 1);
        AdManager ads = Open<AdManager>(2);
        AutoSelectionScript select = ads.GetComponent<AutoSelectionScript>();
        Play("ForwardBtn", "SelectBtn");
        Assert.True(select.RewardAdScreen.activeSelf);
        Assert.False(select.Vehicles[1].activeSelf);
        // NoBtn closes the offer and shows vehicle 1 again without unlocking it.
        Play("NoBtn");
        Assert.False(select.RewardAdScreen.activeSelf);
        Assert.True(select.Vehicles[1].activeSelf);

        // A failed ad shows videoFail for less than 2.5 seconds and leaves the key at 1.
        Advertisement.result = ShowResult.Failed;
        Play("SelectBtn", "YesBtn");
        Assert.True(ads.videoFail.activeSelf);
        Play("wait 2.5");
        Assert.False(ads.videoFail.activeSelf);
        Assert.True(select.Vehicles[1].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("RewardAd1"));

        // Only a Finished ad writes 2, and the next SelectBtn then loads scene 3 instead of the
        // offer.
        Advertisement.result = ShowResult.Finished;
        Play("SelectBtn", "YesBtn");
        Assert.Equal(2, PlayerPrefs.GetInt("RewardAd1"));
        Assert.True(select.Vehicles[1].activeSelf);
        Play("SelectBtn");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void LevelScreenOpensLevelsUpToTheUnlockedOne()
    {
        // With 3 unlocked, indices 0 to 2 are open, while index 3 keeps its lock and a disabled
        // button.
        PlayerPrefs.SetInt("UnlockedLevels", 3);
        LevelSelection levels = Open<LevelSelection>(3);
        Assert.False(levels.Locks[2].activeSelf);
        Assert.True(levels.Locks[3].activeSelf);
        Assert.True(levels.LevelButtons[2].GetComponent<Button>().enabled);
        Assert.False(levels.LevelButtons[3].GetComponent<Button>().enabled);

        // Pressing the locked LevelFour shows no loading image even after four seconds; LevelThree
        // loads scene 4 at 4.0 seconds and sets levelId to 3.
        Play("LevelFour", "wait 4");
        Assert.False(levels.loadingIMG.activeSelf);
        Play("LevelThree");
        Assert.True(levels.loadingIMG.activeSelf);
        Play("wait 3.9");
        Assert.Equal(3, Application.loadedLevel);
        Play("wait 0.1");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal(3, StaticVariables.levelId);

        Open<LevelSelection>(3);
        Play("backbtnfun");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void LevelScreenOpensEveryLevelAfterTheLast()
    {
        // A value of 21 opens every level on the screen, so each lock is hidden and each button
        // enabled.
        PlayerPrefs.SetInt("UnlockedLevels", 21);
        LevelSelection levels = Open<LevelSelection>(3);
        Assert.All(levels.Locks, l => Assert.False(l.activeSelf));
        Assert.All(levels.LevelButtons, b => Assert.True(b.GetComponent<Button>().enabled));
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(3, 3)]
    public void ParkingInLevelOneCompletesIt(int unlocked, int unlockedAfter)
    {
        // Completing level 1 raises UnlockedLevels from 1 to 2 but leaves 3 at 3.
        PlayerPrefs.SetInt("UnlockedLevels", unlocked);
        StaticVariables.levelId = 1;
        // SelectionIndex 2 makes the camera activate Vehicle[2], which must be the car tagged
        // Player.
        StaticVariables.SelectionIndex = 2;
        GameManager manager = Open<GameManager>(4);
        Assert.Same(manager.RccCamera.GetComponent<RCCCarCamera>().Vehicle[2], Player);
        Play("drive 0 20");
        // Child 4 of the car turns on after the drive; the success screen follows at ten seconds
        // with time stopped (timeScale 0).
        Assert.True(Player.transform.GetChild(4).gameObject.activeSelf);
        Play("wait 9.9");
        Assert.False(manager.SuccessScreen.activeSelf);
        Play("wait 0.1");
        Assert.True(manager.SuccessScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("UnlockedLevels"));
    }

    [Fact]
    public void LevelSixNeedsBothBays()
    {
        // Level 6 starts the car at x 6. Reaching the first bay pauses play with TargetPanel, and
        // TargetYes hides child 0 of ParkingPoint[5] and shows child 1. Success comes only after
        // driving on to that second bay.
        StaticVariables.levelId = 6;
        StaticVariables.SelectionIndex = 0;
        GameManager manager = Open<GameManager>(4);
        Assert.Equal(6, Player.transform.position.x);
        Play("drive 0 20", "wait 2");
        Assert.True(manager.TargetPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Play("TargetYes", "wait 0.5");
        Transform bays = Player.GetComponent<CarCollisionManager>().ParkingPoint[5].transform;
        Assert.False(bays.GetChild(0).gameObject.activeSelf);
        Assert.True(bays.GetChild(1).gameObject.activeSelf);
        Assert.False(manager.SuccessScreen.activeSelf);
        Play("drive 10 20", "wait 10");
        Assert.True(manager.SuccessScreen.activeSelf);
    }

    /// <summary>
    /// Shared setup: a crash in level 1 shows the reward offer two seconds later with time stopped.
    /// Advertisement.result is set first so that a later YesBtn gets that outcome.
    /// </summary>
    static GameManager Crash(ShowResult result)
    {
        StaticVariables.levelId = 1;
        Advertisement.result = result;
        GameManager manager = Open<GameManager>(4);
        Play("crash", "wait 2");
        Assert.True(manager.RewardAdScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
        return manager;
    }

    [Fact]
    public void CrashOffersAnAdToGoOn()
    {
        // Declining the offer leads to the fail screen within a second.
        GameManager manager = Crash(ShowResult.Finished);
        Play("NoBtn", "wait 1");
        Assert.True(manager.FailScreen.activeSelf);

        // A finished ad resumes play: time runs, the Rigidbody constraints are cleared, controls
        // are interactable again, and no fail screen comes within five seconds.
        manager = Crash(ShowResult.Finished);
        Play("YesBtn");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(RigidbodyConstraints.None, Player.GetComponent<Rigidbody>().constraints);
        Assert.True(manager.GameControls[0].GetComponent<Button>().interactable);
        Play("wait 5");
        Assert.False(manager.FailScreen.activeSelf);
    }

    [Theory]
    [InlineData(ShowResult.Failed)]
    [InlineData(ShowResult.Skipped)]
    public void CrashWithAnUnfinishedAdFails(ShowResult result)
    {
        // Failed and Skipped ads both lead to the fail screen within 3.5 seconds of YesBtn.
        GameManager manager = Crash(result);
        Play("YesBtn", "wait 3.5");
        Assert.True(manager.FailScreen.activeSelf);
    }

    [Fact]
    public void GamePausesSteersSoundsAndLeaves()
    {
        StaticVariables.levelId = 1;
        StaticVariables.audioMute = false;
        GameManager manager = Open<GameManager>(4);
        Play("PauseGame");
        Assert.Equal(0, Time.timeScale);
        Assert.True(manager.PauseScreen.activeSelf);
        Play("ResumeGame");
        Assert.Equal(1, Time.timeScale);

        RCCCarControllerV2 car = Player.GetComponent<RCCCarControllerV2>();
        // changeControl steps through three modes. Each tuple gives the expected button sprite and
        // the wheel and tilt switches, and SteerControlActive follows the wheel switch.
        foreach ((string sprite, bool wheel, bool tilt) in new[] { ("Tilt", false, false), ("Steering", false, true), ("Rightleft", true, false) })
        {
            Play("changeControl");
            Assert.Equal(sprite, manager.ControlBtn.GetComponent<Image>().sprite.name);
            Assert.Equal((wheel, tilt, wheel), (car.steeringWheelControl, car.useAccelerometerForSteer, StaticVariables.SteerControlActive));
        }

        // Muting in the game mutes the camera's AudioSource rather than one on the manager.
        Play("SoundBtn");
        Assert.True(manager.RccCamera.GetComponent<AudioSource>().mute);
        Assert.Equal("SoundOff", manager.Sound.GetComponent<Image>().sprite.name);

        // Each button is pressed on a freshly loaded scene; NotSame shows a new GameManager was
        // created, which for RestartGame proves scene 4 was reloaded.
        foreach ((string button, int scene) in new[] { ("RestartGame", 4), ("Next", 3), ("Home", 1) })
        {
            manager = Open<GameManager>(4);
            Play(button);
            Assert.Equal(scene, Application.loadedLevel);
            Assert.NotSame(manager, GameObject.FindObjectOfType<GameManager>());
        }
    }
}
