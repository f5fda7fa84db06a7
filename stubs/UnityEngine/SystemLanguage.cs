// Stand-in for Unity's UnityEngine.SystemLanguage.
namespace UnityEngine
{
	public enum SystemLanguage
	{
		English = 10
	}
}
