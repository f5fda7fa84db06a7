/*
 * Lists the errors that can keep a Chartboost impression from showing.
 */
using System.Linq;

namespace ChartboostSDK
{
	/// <summary>
	/// CBImpressionError: Represents an error that prevented an impression from being shown to the user.
	/// </summary>
	public enum CBImpressionError
	{
		Internal = 0,
		InternetUnavailable,
		TooManyConnections,
		WrongOrientation,
		FirstSessionInterstitialsDisabled,
		NetworkFailure,
		NoAdFound,
		//ADD IN THE API
		ImpressionAlreadyVisible = 8,
		NoHostActivity,
		UserCancellation,
		//ADD IN THE IOS/ANDROID SDK
		InvalidLocation = 11, 
		VideoUnAvailable,
		VideoIdMissing,
		ErrorPlayingVideo,
		InvalidResponse,
		AssetsDownloadFailure,
		ErrorCreatingView,
		ErrorDisplayingView
	}
}
