/*
 * The platform layer's name for the deeplink state (ShowSceneManager clears the requested scene
 * through it). It keeps no state of its own: Scene is the global DeeplinkComponent's.
 */
namespace Wellezo.Core.Platform
{
	public class DeeplinkComponent
	{
		public static string Scene
		{
			get { return global::DeeplinkComponent.Scene; }
			set { global::DeeplinkComponent.Scene = value; }
		}
	}
}
