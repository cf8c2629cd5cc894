// Stand-in for Unity's AsyncOperation: done once the stand-in has run the scene operation on a later frame.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool done;

		public bool isDone { get { return done; } }

		public float progress { get { return done ? 1f : 0f; } }
	}
}
