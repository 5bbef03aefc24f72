/*
 * Shows each tutorial panel only once, across sessions. A missing key reads as 0, so the first
 * call shows the panel and stores 2, and every later call does nothing. These methods never hide
 * panels, so they rely on other code to close them.
 */
using UnityEngine;

public class TutorialLevelSelection : MonoBehaviour {

    public GameObject showInapp;
    public GameObject showStory;
    public GameObject showLevels;
    public GameObject showGun;
    public GameObject showLevelInfo;

    void Start () {

	}

    #region SHOW_TUTORIAL

    public void ShowInappPanel() {
        // Any nonzero stored value, not only 2, counts as already shown.
        if(PlayerPrefs.GetInt("ShowInappPanel") == 0) {
            PlayerPrefs.SetInt("ShowInappPanel", 2);
            showInapp.SetActive(true);
        }
    }
    public void ShowLevelsPanel()
    {
        if (PlayerPrefs.GetInt("ShowLevelsPanel") == 0)
        {
            PlayerPrefs.SetInt("ShowLevelsPanel", 2);
            showLevels.SetActive(true);
        }
    }

    public void ShowStoryPanel()
    {
        if (PlayerPrefs.GetInt("ShowStoryPanel") == 0)
        {
            PlayerPrefs.SetInt("ShowStoryPanel", 2);
            showStory.SetActive(true);
        }
    }

    public void ShowGunsPanel()
    {
        if (PlayerPrefs.GetInt("ShowGunsPanel") == 0)
        {
            PlayerPrefs.SetInt("ShowGunsPanel", 2);
            showGun.SetActive(true);
        }
    }

    public void ShowLevelsInfo()
    {
        if(PlayerPrefs.GetInt("ShowLevelsInfo") == 0)
        {
            PlayerPrefs.SetInt("ShowLevelsInfo", 2);
            showLevelInfo.SetActive(true);
        }      
    }
    #endregion
}
