// Stand-in for Unity's UnityEngine.RuntimePlatform.
namespace UnityEngine
{
	/// <summary>
	/// Only seven of Unity's platform values exist here.
	/// </summary>
	public enum RuntimePlatform
	{
		WindowsEditor = 7,
		IPhonePlayer = 8,
		XBOX360 = 10,
		Android = 11,
		LinuxPlayer = 13,
		WindowsPlayer = 2,
		WindowsWebPlayer = 5
	}
}
