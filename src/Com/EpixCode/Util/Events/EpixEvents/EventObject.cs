/*
 * The event EventExtension hands to listeners: the object that dispatched it, its name and its
 * parameters (none are passed by the game's dispatches).
 */
namespace Com.EpixCode.Util.Events.EpixEvents
{
	public class EventObject : Com.EpixCode.Util.Events.EpixEvents.IEventObject
	{
		private object dispatcher;
		private string eventName;
		private object[] parameters;

		public EventObject(object aDispatcher, string aEventName, params object[] aParams)
		{
			dispatcher = aDispatcher;
			eventName = aEventName;
			parameters = aParams ?? new object[0];
		}

		public object Dispatcher
		{
			get { return dispatcher; }
		}

		public string EventName
		{
			get { return eventName; }
		}

		public object[] Params
		{
			get { return parameters; }
		}

		public object GetParam(int aIndex)
		{
			return aIndex >= 0 && aIndex < parameters.Length ? parameters[aIndex] : null;
		}

		public override string ToString()
		{
			return "EventObject(" + eventName + ", " + dispatcher + ")";
		}
	}
}
