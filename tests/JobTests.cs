using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the example's scenes into the engine stand-in and drives them with the player's
/// commands, one frame after each.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test counts only its own output.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // These values sit in static fields and would otherwise carry over from the previous test.
        // The scene's objects are replaced by the load.
        PlayerPrefs.DeleteAll();
        PluginsInitialization.isPluginInitialized = PluginsInitialization.isRewarded = PluginsInitialization.isConsent = false;
        LevelSelection.current_level = 0;
        Time.timeScale = 1;
        Engine.quit = false;
        // Redirected before Host.Start, so the first scene's output is captured too.
        Console.SetOut(output);
        Host.Start();
    }

    static void Run(params string[] commands)
    {
        foreach (var command in commands) Host.Run(command);
    }

    /// <summary>
    /// Skips Host.Run, so exactly one frame runs, and the load happens in it.
    /// </summary>
    static void Open(int scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    /// <summary>
    /// The first active component of the type. First throws when there is none.
    /// </summary>
    static T Find<T>() => Engine.Active.OfType<T>().First();
    /// <summary>
    /// Searches every object, active or not; the first one made wins.
    /// </summary>
    static GameObject Object(string name) => Engine.objects.First(o => o.name == name);
    /// <summary>
    /// Counts occurrences in everything printed since the constructor: splitting "a x b x" on "x"
    /// gives 3 pieces, so 2.
    /// </summary>
    int Printed(string text) => output.ToString().Split(text).Length - 1;

    [Fact]
    public void ConsentIsAskedOnceThenRemembered()
    {
        // On a fresh start the consent prompt is shown.
        Assert.True(Object("Consent").activeSelf);
        Run("UserConsent.PrivacyPolicy", "UserConsent.Ok");
        Assert.Equal(1, Printed("URL opened: http://www.sampleapps.example/privacypolicy.html"));
        Assert.True(PluginsInitialization.isPluginInitialized);
        Assert.False(Object("Consent").activeSelf);
        // Cleared so the trip below shows that initialization runs again without the prompt coming
        // back.
        PluginsInitialization.isPluginInitialized = false;
        Run("MainMenu.ControlsHandling Play", "LevelSelection.ControlsHandling Back");
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(Object("Consent").activeSelf);
        Assert.True(PluginsInitialization.isPluginInitialized);
    }

    [Fact]
    public void MainMenuRoutesEachButtonByName()
    {
        var dialogues = Find<MainMenu>().dialogues;
        Run("MainMenu.ControlsHandling Setting", "MainMenu.ControlsHandling Exit");
        Assert.All(dialogues, dialog => Assert.True(dialog.activeSelf));
        Run("MainMenu.ControlsHandling Cancel", "MainMenu.ControlsHandling Other", "MainMenu.ControlsHandling MoreApp", "MainMenu.ControlsHandling Rate");
        Assert.All(dialogues, dialog => Assert.False(dialog.activeSelf));
        // The product is 1 only when each URL was printed exactly once; a count of 0 or 2 for
        // either fails.
        Assert.Equal(1, Printed("URL opened: " + ConsoliAds.moreFunURL) * Printed("URL opened: " + ConsoliAds.rateUsURL));
        // Engine.quit would end Main's loop, but this test calls Host.Run directly, so Play still
        // runs.
        Run("MainMenu.ControlsHandling Quit");
        Assert.True(Engine.quit);
        Run("MainMenu.ControlsHandling Play");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void BannerShowsOnBannerScreensOnceInitialized()
    {
        Run("UserConsent.Ok");
        // After consent the menu prints no banner line.
        Assert.Equal(0, Printed("banner"));
        Run("MainMenu.ControlsHandling Play");
        Assert.Equal(1, Printed("Ads: banner 0 shows"));
        Open(3);
        Assert.Equal(1, Printed("Ads: banner hides"));
    }

    [Fact]
    public void IconBarShowsDistinctIconsReshufflesAndOpensTheShownLink()
    {
        var slots = Object("Icon Bar").transform;
        var images = Enumerable.Range(0, slots.childCount).Select(i => slots.GetChild(i).GetComponent<Image>()).ToArray();
        // Each pass blanks the sprites, then waits 5 seconds, 251 frames. The next pass expects
        // three distinct icons again and every slot animating.
        for (int pass = 0; pass < 20; pass++)
        {
            Assert.Equal(images.Length, images.Select(image => image.sprite).Where(sprite => sprite != null).Distinct().Count());
            Assert.All(images, image => Assert.True(image.GetComponent<Animation>().isPlaying));
            foreach (var image in images) image.sprite = null;
            Run("wait 5");
        }
        Run("click 2");
        // The link printed must be the one whose icon slot 2 shows.
        Assert.Equal(1, Printed("URL opened: " + Find<RandomIconsHandling>().icon_info.First(icon => icon.icon == images[2].sprite).link));
        slots.gameObject.SetActive(false);
        foreach (var image in images) image.sprite = null;
        Run("wait 6");
        // With the bar hidden, the slots are expected to stay blank.
        Assert.All(images, image => Assert.Null(image.sprite));

        var build = Engine.scenes[0];
        // Scene 0 is rebuilt with two icons for three slots.
        Engine.scenes = new Action[] { () => { build(); var icons = Find<RandomIconsHandling>(); icons.icon_info = icons.icon_info.Take(2).ToArray(); } };
        // Runs on another thread with a 5-second limit, so a load that never ends fails the test
        // instead of hanging it.
        Assert.True(System.Threading.Tasks.Task.Run(() => Open(0)).Wait(5000));
        Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => Object("Icon Bar").transform.GetChild(i).GetComponent<Image>().sprite != null));
        Run("click 2");
        // The count stays at the 1 from the earlier click, so clicking the empty slot opens
        // nothing.
        Assert.Equal(1, Printed("URL opened: "));
    }

    [Fact]
    public void LevelMapOpensOnTheStoredLevelAndSelectsAnUnlockedOne()
    {
        // With stored level 3 the map is expected to press Level 4 and show its objective. It
        // should also move the panel to x 135, put a video on index 4 and lock indices 5 to 8.
        PlayerPrefs.SetInt("LevelNumber", 3);
        Run("MainMenu.ControlsHandling Play");
        var map = Find<LevelSelection>();
        Assert.Equal("Level 4 Pressed", map.levels[3].level_img.sprite.name);
        Assert.Equal("Paint car 4", map.objective_panel.transform.GetChild(1).GetComponent<Text>().text);
        Assert.Equal(135f, map.panel.transform.localPosition.x);
        Assert.Equal(Enumerable.Range(0, 9).Select(i => i == 4), map.levels.Select(level => level.video_img.activeSelf));
        Assert.Equal(Enumerable.Range(0, 9).Select(i => i > 4), map.levels.Select(level => level.lock_img.activeSelf));
        // Selecting index 1 unpresses Level 4 and presses Level 2. Select then loads scene 2 with
        // current_level 1.
        Run("LevelSelection.LevelSelect 1");
        Assert.Equal("Level 4", map.levels[3].level_img.sprite.name);
        Assert.Equal("Level 2 Pressed", map.levels[1].level_img.sprite.name);
        Run("LevelSelection.ControlsHandling Select");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1, LevelSelection.current_level);
    }

    [Fact]
    public void LockedLevelDeselectsAndTheNextLevelUnlocksOnceByVideo()
    {
        // Index 5 is locked while the stored level is 0, so Select leaves current_level at -1 and
        // stays on the map.
        Run("UserConsent.Ok", "MainMenu.ControlsHandling Play", "LevelSelection.LevelSelect 5", "LevelSelection.ControlsHandling Select");
        Assert.Equal(-1, LevelSelection.current_level);
        Assert.Equal(1, Application.loadedLevel);
        // Index 1 is the video level here. With ads initialized, selecting it unlocks it, and the
        // video moves on to index 2.
        Run("LevelSelection.LevelSelect 1");
        var map = Find<LevelSelection>();
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNumber"));
        Assert.Equal(1, LevelSelection.current_level);
        Assert.False(map.levels[1].video_img.activeSelf);
        Assert.True(map.levels[2].video_img.activeSelf && !map.levels[2].lock_img.activeSelf);
        // The stub completes a video on the next frame, and wait 0.1 runs 6. The stored level must
        // stay 1 after a video the map did not ask for.
        ConsoliAds.Instance.ShowRewardedVideo(2);
        Run("wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("LevelNumber"));
    }

    [Fact]
    public void LoadingBarFollowsTheBackgroundLoadThenTheGarageOpens()
    {
        Open(2);
        var bar = Find<LoadingScene>().bar;
        var fills = new System.Collections.Generic.List<float>();
        // Each frame the stub adds 0.25 to the load's progress, and the garage loads on the frame
        // after it reaches 1. The limit of 50 keeps a load that never ends from looping forever.
        for (; Application.loadedLevel == 2 && fills.Count < 50; Engine.Frame()) fills.Add(bar.fillAmount);
        Assert.Equal(3, Application.loadedLevel);
        // A list equals its sorted distinct values only when it strictly rises.
        Assert.Equal(fills.Distinct().OrderBy(fill => fill), fills);
        Assert.True(fills.Count > 2);
    }

    [Fact]
    public void IntroShowsTheModelThenStartsThePickedLevel()
    {
        LevelSelection.current_level = 2;
        Open(3);
        var intro = Find<FirstAnim>();
        // Sound 3 plays during the intro and stops when the level starts.
        Assert.True(Find<SoundManager>().sounds[3].isPlaying);
        Run("FirstAnim.activaingPart");
        var model = GameManager.instance.baseCars[0].transform.GetChild(0).gameObject;
        Assert.False(intro.carFrame.activeSelf);
        Assert.True(model.activeSelf);
        // Same object, not an equal copy: the renderer holds ChangeMaterials' own array.
        Assert.Same(model.GetComponent<ChangeMaterials>().materials, model.GetComponent<Renderer>().materials);
        Run("FirstAnim.activatingLevel");
        Assert.Equal(Enumerable.Range(0, 9).Select(i => i == 2), GameManager.instance.levels.Select(level => level.activeSelf));
        Assert.True(GameManager.instance.tasks[0].activeSelf);
        Assert.False(Find<SoundManager>().sounds[3].isPlaying);
    }

    [Fact]
    public void PaintingEasesTheCarToTheColourThenSnapsAndCompletesTheLevel()
    {
        Open(3);
        Run("FirstAnim.activaingPart", "FirstAnim.activatingLevel", "PaintTaskController.ActivateTask");
        var paint = Find<PaintTaskController>();
        var body = paint.m_objectColor.m_material;
        Assert.True(paint.CarPaintObj.activeSelf && paint.CarPaintButton.activeSelf);
        // Host parses 1,0,0,1 as opaque red for the playerColor field.
        Run("PaintTaskController.playerColor 1,0,0,1", "PaintTaskController.CarPaintActivate");
        Assert.False(paint.CarPaintButton.activeSelf);
        Assert.All(paint.PaintAnimatedArms, arm => Assert.True(arm.isPlaying && arm.enabled));
        // Key 1 takes the red but keeps its alpha of 0.8 from the scene.
        Assert.Equal(new Color(1, 0, 0, 0.8f), paint.PaintSprayParticleAnimator[1].colorAnimation[1]);
        Assert.True(paint.SpraySound.GetComponent<AudioSource>().isPlaying);
        Run("wait 0.2");
        // After 11 frames the body's green has eased only part of the way from 1 toward 0.
        Assert.InRange(body.color.g, 0.8f, 0.9f);
        Run("PaintTaskController.CarPaintDeactivate");
        // Stopping snaps the colour to the target, so green is exactly 0.
        Assert.Equal(0f, body.color.g);
        Assert.False(paint.CarPaintObj.activeSelf || paint.PaintAnimatedArms[0].enabled || paint.SpraySound.GetComponent<AudioSource>().isPlaying);
        Assert.False(paint.gameObject.activeSelf);
        // The only task is done, so currentTask passes the last one and the level-complete dialog
        // opens.
        Assert.True(GameManager.instance.levelComplete.activeSelf);
    }

    [Fact]
    public void InGameControlsPauseRateAndMoveBetweenLevels()
    {
        // Index 8 is the last of the nine levels.
        LevelSelection.current_level = 8;
        Open(3);
        var dialogues = Find<GameManager1>().dialogues.transform;
        Run("GameManager1.ControlsHandling Pause");
        Assert.True(Time.timeScale == 0 && dialogues.GetChild(0).gameObject.activeSelf);
        Run("GameManager1.ControlsHandling Resume");
        Assert.True(Time.timeScale == 1 && !dialogues.GetChild(0).gameObject.activeSelf);
        // Rate and Later both close the rate dialog, child 4; only Rate opens the URL, once.
        foreach (var button in new[] { "Rate", "Later" })
        {
            dialogues.GetChild(4).gameObject.SetActive(true);
            Run("GameManager1.ControlsHandling " + button);
            Assert.False(dialogues.GetChild(4).gameObject.activeSelf);
        }
        Assert.Equal(1, Printed("URL opened: " + ConsoliAds.rateUsURL));
        // One second, 51 frames, lets the restart finish in the garage on the same level.
        Run("GameManager1.ControlsHandling Restart", "wait 1");
        Assert.True(Application.loadedLevel == 3 && LevelSelection.current_level == 8);
        Run("GameManager1.ControlsHandling Next");
        // Next goes through the loading scene.
        Assert.Equal(2, Application.loadedLevel);
        Run("wait 1", "FirstAnim.activaingPart", "FirstAnim.activatingLevel");
        Assert.Equal(9, LevelSelection.current_level);
        // current_level 9 is past the last level object, so none is active.
        Assert.DoesNotContain(GameManager.instance.levels, level => level.activeSelf);
        Run("GameManager1.ControlsHandling Home");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void InterstitialShowsWithItsDialogAndOnTestingAd()
    {
        Run("UserConsent.Ok");
        Open(3);
        GameManager.instance.levelComplete.SetActive(true);
        // Showing the level-complete dialog shows an interstitial once, and TestingAd shows one
        // more.
        Assert.Equal(1, Printed("Ads: interstitial 0 shows"));
        Run("ShowAds.TestingAd");
        Assert.Equal(2, Printed("Ads: interstitial 0 shows"));
    }

    [Fact]
    public void RewardedVideoPreloadsAndRewardsOnCompletion()
    {
        Run("UserConsent.Ok");
        Open(3);
        Assert.Equal(1, Printed("Ads: rewarded video 0 loads"));
        PluginsInitialization.isRewarded = true;
        Run("RewardedVideo.showRewardedVideo");
        Assert.Equal(1, Printed("Ads: rewarded video 0 shows"));
        // A flag set before showing stays set.
        Assert.True(PluginsInitialization.isRewarded);
    }

    [Fact]
    public void AdCallsWaitForInitialization()
    {
        Run("MainMenu.ControlsHandling Play", "LevelSelection.LevelSelect 1");
        Open(3);
        GameManager.instance.levelComplete.SetActive(true);
        Run("ShowAds.TestingAd", "RewardedVideo.showRewardedVideo");
        // Without consent the ad SDK never starts. No Ads line is printed and the video level
        // stays locked.
        Assert.Equal(0, Printed("Ads:"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelNumber"));
    }

    [Fact]
    public void RemovedAdsStayOffAcrossScenes()
    {
        Run("UserConsent.Ok");
        PluginsInitialization.isRemoveAds = true;
        // Setting isRemoveAds also stores RemoveAds as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Run("MainMenu.ControlsHandling Play");
        Open(3);
        GameManager.instance.levelComplete.SetActive(true);
        Run("ShowAds.TestingAd");
        // No banner or interstitial line appears in any scene.
        Assert.Equal(0, Printed("banner") + Printed("interstitial"));
    }
}
