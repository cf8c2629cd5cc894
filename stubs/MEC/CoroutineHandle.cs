// Stand-in for MEC's CoroutineHandle: names one coroutine run by Timing; the default handle names none.
namespace MovementEffects
{
	public struct CoroutineHandle
	{
		internal readonly int Key;

		internal CoroutineHandle(int _key)
		{
			Key = _key;
		}
	}
}
