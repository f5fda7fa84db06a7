/// <summary>
/// Lets a menu be told, by name, when a machine has finished downloading.
/// </summary>
public interface MenuInterface {
	void NotifyMachineDownloaded(string machineName);
}
