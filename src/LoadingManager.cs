/*
 * Additively loads the GameplayAR scene at start, keeping this scene loaded.
 */
using UnityEngine;

public class LoadingManager : MonoBehaviour
{
	void Start ()
	{
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("GameplayAR", UnityEngine.SceneManagement.LoadSceneMode.Additive);
    }
}
