// Stand-in for Unity's UnityEngine.ResourceRequest: Resources.LoadAsync's result, loaded at once.
namespace UnityEngine
{
	public class ResourceRequest : AsyncOperation
	{
		internal Object loaded;

		public Object asset
		{
			get { return loaded; }
		}
	}
}
