/*
 * The text a DefaultDataBind label shows for each DefaultDataType: the player's support id, the
 * client version, the player's e-mail, and the club points earned for a bonus collect, a level-up
 * or a big win.
 */
public static class UIDataBinding
{
	public static string BindData(DefaultDataType type)
	{
		switch (type)
		{
		case DefaultDataType.SUPPORT_ID:
			return App.Player.support;
		case DefaultDataType.VERSION:
			return DeviceIdPlugin.GetClientVersion();
		case DefaultDataType.EMAIL:
			return App.Player.Email;
		case DefaultDataType.CLUB_BONUS_CREDITS:
			return ClubManager.ClubPointsEarned_CollectBonus.ToString();
		case DefaultDataType.CLUB_LEVELUP:
			return ClubManager.ClubPointsEarned_LevelUp.ToString();
		case DefaultDataType.CLUB_DALNEVEX:
			return ClubManager.ClubPointsEarned_DalneVex.ToString();
		default:
			return string.Empty;
		}
	}
}
