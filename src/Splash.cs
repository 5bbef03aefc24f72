/*
 * Sets time scale back to 1 so the three-second scaled Invoke delay can run, then loads the next
 * scene by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {
    public float time;

	void Start () {
        Time.timeScale = 1;
        Invoke("LoadNextScene", 3);
	}

    void LoadNextScene() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
