// Stand-in for Unity's SceneManager: scenes built by the host's registered builders (Engine.RegisterScene), loaded and unloaded on the next frame.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		readonly SceneData data;

		internal Scene(SceneData data) { this.data = data; }

		public string name { get { return data == null ? null : data.name; } }

	}

	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Engine.QueueSceneOperation(sceneName, false, mode); }

		public static AsyncOperation UnloadSceneAsync(string sceneName) { return Engine.QueueSceneOperation(sceneName, true, LoadSceneMode.Additive); }
	}
}
