// Stand-in for the UnityEngine.SceneManagement namespace, which OBMENOReadXML imports and does not use.
namespace UnityEngine.SceneManagement
{
	static class SceneManager
	{
	}
}
