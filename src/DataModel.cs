/*
 * Declares the contract for a server-backed data model. It reports a version string and takes new
 * server data, either through update or through a full rebuild with forceClean. It hands back the
 * data to persist and gets a hook once the player has been created.
 */
using System.Collections;
using System.Collections.Generic;

public interface DataModel
{
	/// <summary>
	/// Returns a string (x.y.z where x is full upgrade (incompatible), y is partial upgrade (minor, backward compatible), z).
	/// </summary>
	string getVersion();

	/// <summary>
	/// Update data based on server's new data
	/// </summary>
    void update(IDictionary newData, int version);

	/// <summary>
	/// Force a cleanup in order to rebuild all the Data from the server's newData
	/// </summary>
    void forceClean(IDictionary newData, int version);

	/// <summary>
	/// Returns the persisted data
	/// </summary>
    IDictionary getPersistentData();
	
	/// <summary>
	/// Post player creation in order to get initial data from SocialManager, etc.
	/// </summary>
    void PostPlayerCreation(Player player);
}
