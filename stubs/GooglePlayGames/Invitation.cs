// Stand-in for Google Play Games' BasicApi.Multiplayer.Invitation: named by the game's callback delegate; none is ever received.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}
