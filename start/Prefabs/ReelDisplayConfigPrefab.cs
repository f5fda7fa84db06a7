// The game's ReelDisplayConfig asset that ReelDisplayConfig.GetReelDisplayConfig loads from Resources
// "game/<gamePathName>/ReelDisplayConfig": the class's default look, no background tile.
using EngineHost;
using UnityEngine;

namespace Start
{
	public static class ReelDisplayConfigPrefab
	{
		public const string Path = "game/Slots/ReelDisplayConfig";

		public static void Register()
		{
			Host.RegisterPrefab(Path, () => ScriptableObject.CreateInstance<ReelDisplayConfig>());
		}
	}
}
