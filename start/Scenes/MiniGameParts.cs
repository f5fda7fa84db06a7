// The slots game scene's mini-game parts: the window that starts a triggered mini-game (WaitForMiniGameComplete)
// and the bet controls suspended while one plays.
using UnityEngine;

namespace Start
{
	public static class MiniGameParts
	{
		public static void Build(GameObject cameraObject)
		{
			Transform controls = cameraObject.transform.Find("GameControlUI");
			GameObject wait = new GameObject("WaitForMiniGameComplete");
			wait.transform.parent = cameraObject.transform.Find("Windows");
			wait.AddComponent<WaitForMiniGameComplete>();
			wait.AddComponent<QueuedWindow>().DarkenBackgroundType = WindowDarkenType.None;
			wait.SetActive(false);

			GameControlUI ui = controls.GetComponent<GameControlUI>();
			ui.deactivateDuringMiniGame = new GameObject[] { controls.Find("BetPlus").gameObject, controls.Find("BetMinus").gameObject, controls.Find("BetList").gameObject, controls.Find("MaxBet").gameObject, controls.Find("Lines").gameObject };
		}
	}
}
