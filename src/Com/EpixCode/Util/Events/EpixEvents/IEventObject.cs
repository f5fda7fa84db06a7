/*
 * The event library's event, under the name some callers use; it is the game's IEventObject.
 */
namespace Com.EpixCode.Util.Events.EpixEvents
{
	public interface IEventObject : global::IEventObject
	{
	}
}
