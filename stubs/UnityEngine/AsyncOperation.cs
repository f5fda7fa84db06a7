// Stand-in for Unity's UnityEngine.AsyncOperation: work that is already done when handed out.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone
		{
			get { return true; }
		}
	}
}
