/*
 * Ties the icon rotation to this object's active state: enabling starts it and disabling stops its
 * coroutines.
 */
using UnityEngine.UI;
using UnityEngine;
public class Icons : MonoBehaviour {

    /// <summary>
    /// RandomIconsHandling.Awake assigns this, not the Inspector.
    /// </summary>
    [HideInInspector]
    public RandomIconsHandling random_icons;

    void Start () {
	    
	}
	
	void OnEnable () {
        random_icons.StartUpdateIcon();



    }

    void OnDisable()
    {
        random_icons.StopUpdateIcon();
    }
}
