/// <summary>
/// Describes an event: who sent it, its name and its indexed parameters.
/// </summary>
public interface IEventObject
{
	object Dispatcher
	{
		get;
	}

	string EventName
	{
		get;
	}
	
	object[] Params
	{
		get;
	}

	object GetParam (int aIndex);
	string ToString ();
}
