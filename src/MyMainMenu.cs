/*
 * Runs the main menu. Start keeps the screen awake and hides the ad banner. Play loads the next
 * scene by build index behind a loading screen whose bar follows the async load progress, stopping
 * at 0.9 before the load completes. More and RateUs open store pages in the system browser or
 * store, and Exit quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MyMainMenu : MonoBehaviour {
    AsyncOperation ao;
    public GameObject loadingScreenBG;
    public Image fillImage;

    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GameObject.FindGameObjectWithTag("Admob").GetComponent<AdmobAds>().HideBanner();
    }
	
	public void Play()
    {
        // The scene after the menu in build order must be the next screen to show.
        LoadTheLevel(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Garvatia+Games+Studio");
    }

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.valralor.Modern.Action.commando.fps");
    }

    public void Exit()
    {
        // Application.Quit does nothing inside the Unity Editor.
        Application.Quit();
    }

    public void LoadTheLevel(int a)
    {
        loadingScreenBG.SetActive(true);
        fillImage.gameObject.SetActive(true);
        StartCoroutine(LoadLevelWithRealProgressBar(a));
    }

    IEnumerator LoadLevelWithRealProgressBar(int a)
    {
        ao = SceneManager.LoadSceneAsync(a);
        ao.allowSceneActivation = true;

        while (!ao.isDone)
        {
            fillImage.fillAmount = ao.progress;
            // The bar is shown as full once progress reaches 0.9, the point where Unity's loading
            // stage ends.
            if (ao.progress == 0.9f)
            {
                fillImage.fillAmount = 1;
            }
            yield return null;
        }
    }
}
