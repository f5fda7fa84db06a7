// Stand-in for Unity's UnityEngine.SocialPlatforms.ISocialPlatform.
namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
	}
}
