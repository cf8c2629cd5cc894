// Stand-in for Google Play Games' events client: counts kept in memory.
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEventsClient
	{
		void IncrementEvent(string _eventId, uint _stepsToIncrement);
	}

	internal class EventsClient : IEventsClient
	{
		internal readonly Dictionary<string, ulong> counts = new Dictionary<string, ulong>();

		public void IncrementEvent(string _eventId, uint _stepsToIncrement)
		{
			counts.TryGetValue(_eventId, out ulong count);
			counts[_eventId] = count + _stepsToIncrement;
		}
	}
}
