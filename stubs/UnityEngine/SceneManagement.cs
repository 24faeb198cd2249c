// Stands in for the Unity engine's scene manager: it loads nothing itself, but raises sceneLoaded
// at once, so that the host builds the scene asked for.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static event System.Action<Scene, LoadSceneMode> sceneLoaded;

		public static void LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			sceneLoaded?.Invoke(new Scene { name = sceneName }, mode);
		}
	}
}
