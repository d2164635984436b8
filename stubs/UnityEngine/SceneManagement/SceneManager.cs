// Stand-in for Unity's UnityEngine.SceneManagement: a scene named here is loaded at the start of the next frame
// by the host's builder for that name (Engine.RegisterScene).
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.RequestScene(sceneName);
		}
	}
}
