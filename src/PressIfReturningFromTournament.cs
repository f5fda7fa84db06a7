using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class PressIfReturningFromTournament : MonoBehaviour {
	UIButton button;

	// Use this for initialization
	void Start () {
		button = gameObject.GetComponent<UIButton>();
		
		if(Game.wasPlayingTournamentMode)
		{
			button.gameObject.SendMessage("OnClick");
			Game.wasPlayingTournamentMode = false;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
