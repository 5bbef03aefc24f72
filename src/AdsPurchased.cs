/*
 * Hides its own object at start once the stored ShowAds flag is above 0.
 */
using UnityEngine;

public class AdsPurchased : MonoBehaviour {

    public void Start()
    {
        if (PlayerPrefs.GetInt("ShowAds") > 0)
        {
            gameObject.SetActive(false);
        }
    }
}
