using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen's script: opens the scene named in PlayerPrefs "sceneToLoad".
/// </summary>
public class LoadingScreen : MonoBehaviour
{
	void Start()
	{
		SceneManager.LoadScene(PlayerPrefs.GetString("sceneToLoad", "MainMenu"));
	}
}
