/*
 * The event library's event, under the name some callers use; it is the game's IEventObject.
 */
namespace Com.QuanoVan.Util.Events.EpixEvents
{
	public interface IEventObject : global::IEventObject
	{
	}
}
