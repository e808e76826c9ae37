/*
 * Fills each child of button_parent with a random icon from icon_info, with no icon repeated,
 * plays the child's animation, and reshuffles every five seconds until StopUpdateIcon stops the
 * coroutine. Awake gives the Icons component this reference, and that component starts and stops
 * the cycle as its object is enabled and disabled. link_index maps each slot to its icon, with -1
 * for an empty slot, and a click opens that icon's link.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class RandomIconsHandling : MonoBehaviour {

    public GameObject button_parent;
    public IconInfo[] icon_info;

    Image[] icon_positions;
    Animation[] anim;
    int[] link_index;
    int icons_count = 0;

  
    
 

   
    void Awake () {

       
        // Icons uses this reference in its OnEnable and OnDisable.
        button_parent.transform.GetComponent<Icons>().random_icons = this.GetComponent<RandomIconsHandling>();
        icon_positions = new Image[button_parent.transform.childCount ];
        anim = new Animation[icon_positions.Length];
        link_index = new int[icon_positions.Length];
        icons_count = icon_info.Length;

        for (int i = 0; i < icon_positions.Length; i++)
        {
            icon_positions[i] = button_parent.transform.GetChild(i).GetComponent<Image>();
            anim[i] = icon_positions[i].GetComponent<Animation>();

            Button btn = button_parent.transform.GetChild(i).GetComponent<Button>();
            // Each button's object is renamed to its slot index, and the listener parses that name
            // back when clicked to find the slot.
            btn.name = i.ToString();

            btn.onClick.AddListener(() => GameLinks(Convert.ToInt32(btn.name)));
        }
    }

    public void StartUpdateIcon()
    {
      

        if (icon_info.Length > 0) {
            UpdateIcons();
        }
    }

    public void StopUpdateIcon()
    {
        StopAllCoroutines();
    }

    IEnumerator waitForUpdate()
    {
        yield return new WaitForSeconds(5);
        UpdateIcons();
    }
    public void UpdateIcons()
    {
        for (int i = 0; i < icon_positions.Length; i++)
        {
            link_index[i] = -1;
            icon_positions[i].sprite = null;
            anim[i].Stop();
        }
        link_index[0] = -1;
        // Slots beyond the icon count stay empty, as no unused icon is left for them.
        for (int i = 0; i < icon_positions.Length && i < icons_count; i++)
        {
            link_index[i] = DuplicationCheck(i);
            icon_positions[i].sprite =icon_info [link_index[i]].icon;
            anim[i].Play();
        }
        // waitForUpdate calls back here after five seconds, so the cycle repeats until
        // StopAllCoroutines ends it.
        StartCoroutine(waitForUpdate());
    }

    /// <summary>
    /// Picks an icon index not used by earlier slots, retrying until one is free, so index must be
    /// below the icon count.
    /// </summary>
    public int DuplicationCheck(int index)
    {
        bool isDuplicate = true;
        int random_Number = 0;

        if (index == 0)
        {
            random_Number = UnityEngine.Random.Range(0, icons_count);
        }
        // Slot 0 takes any index, and each later slot redraws until its index matches none of
        // link_index[0..index-1].
        while (isDuplicate && index > 0)
        {
            random_Number = UnityEngine.Random.Range(0, icons_count);
            int i = index - 1;
            for (; i >= 0; i--)
            {
                if (random_Number == link_index[i])
                {
                    // Setting i to -1 lets the loop's decrement leave it at -2, so a match fails
                    // the i == -1 test and forces a redraw; a scan with no match ends at exactly
                    // -1.
                    i = -1;
                }
            }

            if (i == -1)
            {
                isDuplicate = false;

            }
        }
        
        return random_Number;
    }

    public void GameLinks(int index)
    {
        int k = link_index[index];
        // Empty slots hold -1, so clicking one does nothing.
        if (k < 0)
        {
            return;
        }
        Application.OpenURL(icon_info[k].link);
    }
}


[System.Serializable]
public class IconInfo{
    public Sprite icon;
    public string link;
}
