// The build's four scenes, made in code as their scene files would hold them (scene files are not
// written), with the fields wired as the inspector would and blank sprites for the art.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Indices match Application.LoadLevel numbers: 0 menu, 1 map, 2 loading, 3 garage. Each
    /// builder runs inside Engine's Load after the old scene's objects are cleared.
    /// </summary>
    public static readonly Action[] All = { Menu, Map, Loading, Garage };

    /// <summary>
    /// SetActive runs before any component is added, so it makes no lifecycle call. Load wakes the
    /// behaviours active in the hierarchy only after the whole builder has run.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name);
        if (parent != null) made.transform.SetParent(parent.transform);
        made.SetActive(active);
        return made;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Make(name, parent, active).AddComponent<T>();

    /// <summary>
    /// A blank sprite carries only its name, which the tests compare.
    /// </summary>
    static Sprite Blank(string name) => new Sprite { name = name };

    static SoundManager Sounds()
    {
        var manager = Add<SoundManager>("SoundManager");
        // GameObject.FindGameObjectWithTag matches this tag.
        manager.gameObject.tag = "SoundManager";
        // Seven children, Sound 0 to Sound 6, so playSound takes indices 0 to 6 and a higher one
        // throws.
        manager.sounds = Enumerable.Range(0, 7).Select(i => Add<AudioSource>("Sound " + i, manager.gameObject)).ToArray();
        return manager;
    }

    static void Menu()
    {
        var sound = Sounds();
        Add<PluginsInitialization>("PluginsInitialization");
        Add<UserConsent>("Consent");
        var menu = Add<MainMenu>("MainMenu");
        menu.sound_manager = sound;
        // Both dialogues start inactive under the menu.
        menu.dialogues = new[] { Make("Settings", menu.gameObject, false), Make("Exit", menu.gameObject, false) };
        Add<Banner>("Banner").isBanner = true;
        var bar = Add<Icons>("Icon Bar").gameObject;
        // Three slots, each with an Image, an Animation and a Button. The tests read them by child
        // index 0 to 2.
        for (int i = 0; i < 3; i++)
        {
            var slot = Make("Slot " + i, bar);
            slot.AddComponent<Image>();
            slot.AddComponent<Animation>();
            slot.AddComponent<Button>();
        }
        var icons = Add<RandomIconsHandling>("RandomIconsHandling");
        icons.button_parent = bar;
        // Five icons for three slots.
        icons.icon_info = Enumerable.Range(1, 5).Select(i => new IconInfo { icon = Blank("Icon " + i), link = "https://games.example.invalid/" + i }).ToArray();
    }

    static void Map()
    {
        var sound = Sounds();
        var selection = Add<LevelSelection>("LevelSelection");
        selection.sound_manager = sound;
        selection.panel = Make("Panel", selection.gameObject);
        selection.objective_panel = Make("Objective", selection.gameObject);
        // The Level Number image is child 0 and the Objective Text is child 1 of the objective
        // panel. The map test reads child 1.
        Add<Image>("Level Number", selection.objective_panel);
        Add<Text>("Objective Text", selection.objective_panel);
        // Nine level images under Panel, each with inactive Video and Lock children. Level i's
        // sprites are named Level i and Level i Pressed, the names the map test checks.
        selection.levels = Enumerable.Range(1, 9).Select(i =>
        {
            var image = Add<Image>("Level " + i, selection.panel);
            return new LevelsUI
            {
                level_img = image, video_img = Make("Video", image.gameObject, false), lock_img = Make("Lock", image.gameObject, false),
                level_no = Blank("Number " + i), unpressed_level = Blank("Level " + i), pressed_level = Blank("Level " + i + " Pressed"),
                objective = "Paint car " + i,
            };
        }).ToArray();
        Add<Banner>("Banner").isBanner = true;
    }

    static void Loading()
    {
        var loading = Add<LoadingScene>("Loading");
        // The bar's fillAmount starts at the Image default of 1.
        loading.bar = Add<Image>("Bar", loading.gameObject);
    }

    static void Garage()
    {
        var sound = Sounds();
        var manager = Add<GameManager>("GameManager");
        var car = Make("Car", manager.gameObject);
        // The inactive Model is child 0 of Car, which the intro test reads through baseCars[0].
        var model = Make("Model", car, false);
        // The renderer starts with a grey Primer material. ChangeMaterials holds Body and Glass,
        // and Body is the same object ObjectColor recolours, so painting changes the material the
        // renderer gets.
        model.AddComponent<Renderer>().materials = new[] { new Material { name = "Primer", color = new Color(0.5f, 0.5f, 0.5f, 1) } };
        var body = new Material { name = "Body", color = new Color(1, 1, 1, 1) };
        model.AddComponent<ChangeMaterials>().materials = new[] { body, new Material { name = "Glass" } };
        var painted = model.AddComponent<ObjectColor>();
        painted.m_material = body;
        manager.baseCars = new[] { car };
        // Nine level objects, all inactive, one per map level.
        manager.levels = Enumerable.Range(1, 9).Select(i => Make("Level " + i, manager.gameObject, false)).ToArray();

        var intro = Add<FirstAnim>("Intro");
        intro.carFrame = Make("Car Frame", intro.gameObject);

        // A root object made inactive: it stays off, with no lifecycle calls, until something
        // activates it.
        var task = Add<PaintTaskController>("Paint Task", null, false);
        manager.tasks = new[] { task.gameObject };
        task.sound_manager = sound;
        task.m_objectColor = painted;
        task.CarPaintObj = Make("Palette", task.gameObject, false);
        task.CarPaintButton = Make("Paint Button", task.gameObject, false);
        task.PaintAnimatedArms = new[] { Add<Animation>("Arm L", task.gameObject), Add<Animation>("Arm R", task.gameObject) };
        task.PaintSprayParticleAnimator = new[] { Add<ParticleAnimator>("Spray L", task.gameObject, false), Add<ParticleAnimator>("Spray R", task.gameObject, false) };
        // Each spray's five colour keys start white with alpha 1 - k * 0.2, so key 1 has alpha
        // 0.8. The paint test expects that alpha kept with the new colour.
        foreach (var spray in task.PaintSprayParticleAnimator)
            for (int k = 0; k < 5; k++) spray.colorAnimation[k] = new Color(1, 1, 1, 1 - k * 0.2f);
        var spraySound = Add<AudioSource>("Spray Sound", task.gameObject, false);
        // With playOnAwake, the AudioSource stub plays as soon as the object becomes active.
        spraySound.playOnAwake = true;
        task.SpraySound = spraySound.gameObject;

        var controls = Add<GameManager1>("GameManager1");
        controls.sound_manager = sound;
        controls.dialogues = Make("Dialogues", controls.gameObject);
        // Made in order, so child 0 is Pause, child 1 Level Complete and child 4 Rate. The tests
        // and the next line rely on these indices.
        foreach (var name in new[] { "Pause", "Level Complete", "Dialog 2", "Dialog 3", "Rate" }) Make(name, controls.dialogues, false);
        // ShowAds sits on the level-complete dialog, so its lifecycle calls run when that dialog
        // is shown.
        manager.levelComplete = controls.dialogues.transform.GetChild(1).gameObject;
        manager.levelComplete.AddComponent<ShowAds>();
        // Unlike the menu's and map's banners, this one leaves isBanner false.
        Add<Banner>("Banner");
        Add<RewardedVideo>("Rewarded Video");
    }
}
