// Stand-in for Unity's UnityEngine.ParticleSystemRenderMode: how particles are drawn (the values the game uses).
namespace UnityEngine
{
	public enum ParticleSystemRenderMode
	{
		Billboard = 0,
		Mesh = 4
	}
}
