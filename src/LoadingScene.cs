/*
 * On Start, begins loading the next scene by build index asynchronously, and each frame mirrors
 * that load's progress in the bar's fill.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

using UnityEngine.Events;
public class LoadingScene :MonoBehaviour{

    public Image bar;

    AsyncOperation async;

    IEnumerator Start()
    {
            async = Application.LoadLevelAsync(Application.loadedLevel+1);
            yield return async;
    }

    void Update()
    {
        bar.fillAmount = async.progress;
    }


}
