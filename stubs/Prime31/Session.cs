// Stand-in for Prime31's P31RestKit.Session: named by the game, never used.
namespace P31RestKit
{
	public class Session
	{
	}
}
