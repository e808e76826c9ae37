/*
 * Drives the level picker. The saved LevelNumber is the highest unlocked level, and LevelUpdate
 * marks each tile as selected, unlockable by video, or locked. Picking the tile just past the
 * range shows a rewarded video. Its completion event, handled only while enabled, calls
 * VideoComplete when the static isRewarded flag is clear; that call saves the larger range and
 * reselects it. The static current_level carries the chosen level to the next scene, or -1 when
 * the chosen tile cannot be played.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class LevelsUI
{

    public Image level_img;
    public GameObject video_img;
    public GameObject lock_img;
    public Sprite level_no;
    public Sprite unpressed_level;
    public Sprite pressed_level;
    public string objective;
}
public class LevelSelection : MonoBehaviour
{

    public GameObject panel;
    public GameObject objective_panel;
    public SoundManager sound_manager;
    public LevelsUI[] levels;
    public static int current_level = 0;
    /// <summary>
    /// The highest unlocked index. The tile after it can be unlocked by video, and every later tile
    /// is locked.
    /// </summary>
    int level_range = 0;


    void Awake()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.LoadRewarded(2);        //For Preloading the Reward Type Ad on Awake of the scene
        }
    }
    void Start()
    {
        level_range = PlayerPrefs.GetInt("LevelNumber");

        current_level = level_range;

        LevelUpdate();

        // Each level moves the panel 200 units left from x = 735; level 2, for example, gives 735
        // - 400 = 335.
        panel.transform.localPosition = new Vector3(735f - (current_level * 200), -20, 0);
    }

    public void LevelUpdate()
    {
        // This loop only switches the video and lock markers on and never clears them.
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i].level_img.sprite = levels[i].unpressed_level;
            if (i == level_range)
            {
                levels[i].level_img.sprite = levels[i].pressed_level;
                ObjectiveSet(i);
            }
            else if (i == level_range + 1)
            {
                levels[i].video_img.SetActive(true);
            }
            else if (i > level_range + 1)
            {
                levels[i].lock_img.SetActive(true);
            }
        }
    }

    public void LevelSelect(int value)
    {
		sound_manager.ButtonClickSound ();
        ObjectiveSet(value);
        // -1 means no playable tile is highlighted, and indexing with it would throw, so the reset
        // is skipped.
        if (current_level != -1)
        {
            levels[current_level].level_img.sprite = levels[current_level].unpressed_level;
        }

        // The objective text updates for any tile, but only unlocked tiles become current; a
        // higher tile leaves current_level at -1, and Select then ignores it.
        if (value <= level_range)
        {
            current_level = value;
            levels[current_level].level_img.sprite = levels[current_level].pressed_level;
        }
        else
        {
            current_level = -1;
            if (value == level_range + 1)
            {
                if (PluginsInitialization.isPluginInitialized)
                {
                    ConsoliAds.Instance.ShowRewardedVideo(2);        //For showing the Rewarded Video Ad
                    // Cleared so the next completion callback counts as a new reward.
                    PluginsInitialization.isRewarded = false;
                }
            }

        }
    }

    void ObjectiveSet(int index)
    {
        objective_panel.transform.GetChild(0).GetComponent<Image>().sprite = levels[index].level_no;
        objective_panel.transform.GetChild(1).GetComponent<Text>().text = levels[index].objective;
    }

    public void VideoComplete()
    {
        PlayerPrefs.SetInt("LevelNumber", PlayerPrefs.GetInt("LevelNumber") + 1);

        level_range++;

        levels[level_range].video_img.SetActive(false);
        // With level_range now at 7, tile 8 gets the video marker; with 8, the check fails and
        // tile 9 is never touched.
        if (level_range + 1 != 9) {
            
            levels[level_range + 1].video_img.SetActive(true);
            levels[level_range + 1].lock_img.SetActive(false);
        }

        // Reselecting highlights the newly unlocked level and makes it current, so Select can load
        // it.
        LevelSelect(level_range);
    }

    public void ControlsHandling(string name)
    {
		sound_manager.ButtonClickSound ();
        if (name == "Select" &&  current_level != -1)
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }

        else if (name == "Back")
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }

    }

    void OnEnable()
    {
        
        ConsoliAds.onRewardedVideoAdCompletedEvent += onRewardedVideoCompleted;

    }

    void OnDisable()
    {

        ConsoliAds.onRewardedVideoAdCompletedEvent -= onRewardedVideoCompleted;
    }

    void onRewardedVideoCompleted()
    {
        // Acts only on the first completion after isRewarded was cleared; later callbacks do
        // nothing until another video is shown.
        if (!PluginsInitialization.isRewarded)
        {
            VideoComplete();
            PluginsInitialization.isRewarded = true;
        }

    }
}
