/*
 * A tournament machine button that shows the machine's game, shadow and optional title sprites. It
 * launches that machine through its panel on a click that was not a drag.
 */
using UnityEngine;

public class LaunchTournamentButton : MonoBehaviour 
{
    [SerializeField] private UISprite gameSprite;
    [SerializeField] private UISprite shadowSprite;
    [SerializeField] private UISprite titleSprite;
    [SerializeField] private UIAtlas gameLogosAtlas;
    [SerializeField] private float accidentalDragMagnitude = 16f;
    
    private string machineName;    
    private Vector2 draggedAmountSincePressed;
    private TournamentGamePanel tournamentGamePanel;

    public void init(TournamentGamePanel tournamentGamePanel, int index)
    {
        this.tournamentGamePanel = tournamentGamePanel;
        
        // Each button takes three depths counting down from 200: index 0 uses 200, 199, 198 and
        // index 1 uses 197, 196, 195. This keeps the title above the game sprite and the game
        // sprite above the shadow.
        int depthStart = 200 - index*3;
        
        titleSprite.depth = (int)(depthStart);
        gameSprite.depth = --depthStart;
        shadowSprite.depth = --depthStart;
    }

    public void setLevel(string machineName)
    {
        this.machineName = machineName;

        gameSprite.spriteName = machineName;
        gameSprite.MakePixelPerfect();

        shadowSprite.spriteName = machineName;
        shadowSprite.MakePixelPerfect();
        
		// The title sprite appears only when the logos atlas holds a sprite named machineName plus
		// "_title".
		if(atlasContains(machineName + "_title"))
        {
            titleSprite.spriteName = machineName + "_title";
            titleSprite.MakePixelPerfect();
            NGUITools.SetActive(titleSprite.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(titleSprite.gameObject, false);
        }
    }

    private bool atlasContains(string spriteName)
    {
        if (gameLogosAtlas == null)
        {
            return false;
        }

        return gameLogosAtlas.GetListOfSprites(spriteName).size > 0;
    }

    public void OnClick()
    {
		// Drag since the last press over the threshold, 16 by default, means the touch was a
		// scroll, so nothing launches.
		if(draggedAmountSincePressed.magnitude > accidentalDragMagnitude)
		{
			return;
		}

        tournamentGamePanel.LaunchMachine(machineName);
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            draggedAmountSincePressed = Vector2.zero;
        }
    }

    private void OnDrag(Vector2 delta)
    {
        draggedAmountSincePressed += delta;
    }
}
