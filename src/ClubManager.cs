/*
 * Holds the client-side state for the player's club. contribute queues points and calls sync,
 * which sends a throttled PUT to /api/clubs/{player id} carrying profile data, queued points and
 * queued commendation ids. The response handler rebuilds the club, member, milestone and
 * commendation data and compares the server's ranked day with the one stored in PlayerPrefs to
 * roll the collected-bonus records over. It then works out each available bonus as the server
 * total minus the amount recorded locally as collected, and the collected* methods record a total
 * as paid. GetLeaderboards sends a separate GET that fills both leaderboard lists, and UI objects
 * learn of every result through the stored callbacks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public static class ClubManager
{
	/// <summary>
	/// Filled from the member entry flagged "me" in each successful sync response, and empty until
	/// then.
	/// </summary>
	public static string ServerUserFbid = string.Empty;

	// points gained for each contribution type
	public static int ClubPointsEarned_CollectBonus = 10;
	public static int ClubPointsEarned_LevelUp = 50;
	public static int ClubPointsEarned_DalneVex = 100;
	public static int ClubPointsEarned_PurchaseMultiplier = 50;

	// query the server at most every 20 seconds, perform all queued local lookups
	private static DateTime syncTime = new DateTime();

	// RESPONSE DATA: basic club data
	private static string _clubName;
	private static int _clubUserCount;
	private static decimal _clubScore;

	// RESPONSE DATA: bonus info
	private static decimal _totalClubRankBonus;
	private static decimal _availableClubRankBonus;
	private static decimal _totalClubMilestoneBonus;
	private static decimal _availableClubMilestoneBonus;
	private static decimal _totalYesterdayClubMilestoneBonus;
	private static decimal _availableYesterdayClubMilestoneBonus;

	/// <summary>
	/// Set by rollover and reset at the start of every response, so it only reports whether the
	/// latest response crossed into a new ranked day.
	/// </summary>
	public static bool hasRolledOver = false;

	// RESPONSE DATA: user info
	private static int _clubUserRank;
	private static decimal _clubUserContribution;
	private static decimal _totalClubMvpBonus;
	private static decimal _availableClubMvpBonus;
	/// <summary>
	/// Member dictionaries in the server's order; a member's rank is its 1-based position in this
	/// list.
	/// </summary>
	private static List<Dictionary<string, object>> _rankedClubUsers;

	// RESPONSE DATA: milestone info
	private static List<int> _milestoneThresholds;
	private static List<int> _milestoneRewards;

	// RESPONSE DATA: leaderboard info
	private static int _clubRank;
	private static List<ClubStat> _leaderboard;
	private static List<ClubStat> _leaderboardTop;
	/// <summary>
	/// Returns at most limit entries from the start of the top list, so a list of 4 with the
	/// default 10 yields all 4; the list is null until a leaderboard response has arrived.
	/// </summary>
	public static List<ClubStat> getLeaderboardTop(int limit = 10)
	{
		return leaderboardTop.GetRange(0, Math.Min(leaderboardTop.Count, limit));
	}

	// RESPONSE DATA: commendation info
	private static List<Commendable> _commendables;
	private static List<Commendation> _commendations;
	/// <summary>
	/// Ids queued by commend; they are sent with each sync and cleared only after a successful sync
	/// response.
	/// </summary>
	private static List<string> _commendedIdsToSync;

	// reactive
	private static UIClubButton _uiClubButton;
	private static Action<bool> _uiCallback;
	private static Action<bool> _uiLeaderboardCallback;

	/// <summary>
	/// True from the moment a request is sent until any response arrives, and sync throttles while
	/// it is true; a scene change forces it back to false.
	/// </summary>
	private static bool synching = false;
	/// <summary>
	/// Points added by contribute since the last request that carried them; they are sent as
	/// "contribution" whenever above zero.
	/// </summary>
	private static int contributionToSync = 0;
	// number of queued commendation ids carried by the latest request that included any
	private static int commendationsInFlight = 0;

	// sever clock, differs from client clock
	private static TimeSpan _serverOffsetTime = new TimeSpan(0, 0, 0);

	// hard-disable switch, to stop the clubs game until the startup can get its act together
	private static bool ClubsReadyForLive = true;

	// accessors
	public static string clubName {
		get{ return _clubName; }
	}
	public static int clubUserCount {
		get{ return _clubUserCount; }
	}
	public static decimal clubScore {
		get{ return _clubScore; }
	}
	public static decimal availableClubRankBonus {
		get{ return _availableClubRankBonus; }
	}
	public static decimal availableClubMilestoneBonus {
		get{
			return _availableClubMilestoneBonus;
		}
	}
	public static decimal availableYesterdayClubMilestoneBonus {
		get{
			return _availableYesterdayClubMilestoneBonus;
		}
	}
	public static int clubUserRank {
		get{ return _clubUserRank; }
	}
	public static decimal clubUserContribution {
		get{ return _clubUserContribution; }
	}
	public static decimal availableClubMvpBonus {
		get{ return _availableClubMvpBonus; }
	}
	public static List<Dictionary<string, object>> rankedClubUsers {
		get{ return _rankedClubUsers; }
	}
	/// <summary>
	/// Highest milestone at or below the club score, found by scanning a reversed copy so the list
	/// itself stays ascending; a score of 1500 gives 1000 and anything below 500 gives 0. The
	/// threshold list is only built by a successful sync response, so this needs one first.
	/// </summary>
	public static int lastThreshold {
		get{
			List<int> tIt = new List<int>(_milestoneThresholds);
			tIt.Reverse();
			foreach (int threshold in tIt) {
				if (threshold <= clubScore) {
					return threshold;
				}
			}
			return 0;
		}
	}
	/// <summary>
	/// First milestone above the score, for example 2000 for a score of 1500; once the score
	/// reaches the last milestone, the last milestone is returned.
	/// </summary>
	public static int nextThreshold {
		get{
			foreach (int threshold in _milestoneThresholds) {
				if (threshold > clubScore) {
					return threshold;
				}
			}
			return _milestoneThresholds[_milestoneThresholds.Count - 1];
		}
	}
	/// <summary>
	/// Reward at the same index as nextThreshold, so a score of 1500 maps to threshold 2000 at
	/// index 2 and a reward of 50 times the economy multiplier; the guard falls back to the last
	/// reward if the thresholds outnumber the rewards.
	/// </summary>
	public static int nextReward {
		get{
			int _nextThreshold = nextThreshold;
			if (_milestoneThresholds.IndexOf(_nextThreshold) + 1 > _milestoneRewards.Count) {
				return _milestoneRewards[_milestoneRewards.Count - 1];
			}
			return _milestoneRewards[_milestoneThresholds.IndexOf(_nextThreshold)];
		}
	}
	public static int clubRank {
		get{ return _clubRank; }
	}
	public static List<ClubStat> leaderboard {
		get{ return _leaderboard; }
	}
	public static List<ClubStat> leaderboardTop {
		get{ return _leaderboardTop; }
	}
	public static List<Commendable> commendables {
		get{ return _commendables; }
	}
	public static List<Commendation> commendations {
		get{ return _commendations; }
	}
	public static List<string> commendedIdsToSync {
		get{ return _commendedIdsToSync; }
	}

	// Debug Method
	public static void FalsifyCommendables()
	{
		_commendables = new List<Commendable>();
		_commendables.Add(new Commendable("0909","bogus",99,5));
	}

	/// <summary>
	/// Gated by the CLUBS unlock level from FeatureLocker, falling back to 14 when there is no
	/// locker or no such feature; players below that level have their points dropped, not queued.
	/// </summary>
	public static void contribute(int contribution, ContributionCondition condition, bool showBannerImmediately = true)
	{
		// Clubs are not implemented client side in a completely stable way, so this will protect all requests
		// to the stubbed server code.
		int minimumLevel = 14;
		if ( FeatureLocker.Instance != null ) 
		{
			FeatureLocker.LockedFeature levelGatedBonanza = FeatureLocker.Instance.GetFeatureFromName("CLUBS");
			if (levelGatedBonanza != null)
				minimumLevel = levelGatedBonanza.unlockLevel;
		}
		
		if (App.Player.level < minimumLevel)
			return;

		// queue the contribution; sync sends it unless throttled
		contributionToSync += contribution;
		// The caller can defer the banner, but the points are queued and synced either way.
		if (showBannerImmediately)
			ClubScoreNotificationManager.ClubContribution(contribution, condition);
		// If sync is throttled, the points stay in contributionToSync and go out with a later
		// request.
		sync();
	}

	/// <summary>
	/// Sends one PUT with the player's profile, any queued contribution and any queued commendation
	/// ids; the response handler depends on whether points were included, so the contribution queue
	/// is only zeroed when it was sent.
	/// </summary>
	public static void sync(Action<bool> uiCallback = null, UIClubButton uiClubButton = null, bool sceneChanged = false)
	{
		if (!ClubsReadyForLive) {
			return;
		}

		// Kept across calls so later responses, including ones started by contribute without a
		// button, still reach the club button.
		if (uiClubButton != null) {
			_uiClubButton = uiClubButton;
		}
		if (uiCallback != null) {
			_uiCallback = uiCallback;
		}

		// scene just changed, always sync
		if (sceneChanged) {
			synching = false;
		}
		// limit request frequency
		else if (synching) {
			TimeSpan diffTime = DateTime.UtcNow - syncTime;
			if (diffTime.TotalSeconds < 20) {
				return;
			}
		}
		
		// Unlike the guarded assignment above, this replaces the stored callback even with null,
		// so only the caller whose request actually goes out is notified.
		_uiCallback = uiCallback;
		
		// An unreachable network returns before the send time and the synching flag are touched,
		// so the next call can try again at once.
		if ( App.ApiRequester == null || !App.ApiRequester.Reachable() ) {
			return;
		}
		
		// From here on, synching is true, so calls within the next 20 seconds return early until a
		// response clears it.
		syncTime = DateTime.UtcNow;
		synching = true;
		
		Player player = App.Player;
		
		// A missing or single-space id returns with synching already set, so further calls are
		// throttled for 20 seconds.
		if (string.IsNullOrEmpty(player.id) || player.id == " ") {
			return;
		}
		
		string url = "/api/clubs/" + player.id;
		
		Dictionary<string,object> options = new Dictionary<string, object>();
		options.Add("name", player.Properties.profile_name);
		options.Add("avatar", player.Properties.profile_avatar_id);
		if (!string.IsNullOrEmpty(FacebookPlugin.userFbid)) {
			options.Add("fbid", FacebookPlugin.userFbid);
		}
		
		Action<string, Dictionary<string, object>> responseCallback = onRequestResponse;
		
		// Including a contribution also swaps the response handler, so only requests that carried
		// the points deduct them from the queue.
		if (contributionToSync > 0) {
			int contributionSent = contributionToSync;
			options.Add("contribution", contributionSent);
			responseCallback = (m, d) => onContributedWithServer(m, d, contributionSent);
		}
		
		if (_commendedIdsToSync != null && _commendedIdsToSync.Count > 0) {
			commendationsInFlight = _commendedIdsToSync.Count;
			options.Add("commendable_ids", new List<string>(_commendedIdsToSync));
		}
		
		App.ApiRequester.DoPut(url, options, responseCallback, 10, true, false);
	}

	/// <summary>
	/// The points carried by the request are removed from the queue only when the response succeeded.
	/// </summary>
	static void onContributedWithServer(string method, Dictionary<string, object> clubData, int contributionSent)
	{
		if (clubData != null && clubData.ContainsKey("success") && (bool)clubData["success"]) {
			contributionToSync = Math.Max(contributionToSync - contributionSent, 0);
		}
		onRequestResponse(method, clubData);
	}

	/// <summary>
	/// On failure, both UI hooks get false and all cached data stays as it was. On success, it
	/// overwrites club, member and milestone data, handles a day rollover, recomputes the bonuses,
	/// merges commendations and then notifies the UI with true.
	/// </summary>
	static void onRequestResponse(string method, Dictionary<string, object> clubData)
	{
		// Cleared first, so every response, even a failed one, ends the throttle window and resets
		// the rollover flag.
		hasRolledOver = false;
		synching = false;
		
		if ( clubData == null || !clubData.ContainsKey("success") ) 
		{
			if (_uiCallback != null) {
				_uiCallback(false);
			}
			if (_uiClubButton != null) {
				_uiClubButton.callback(false, false);
			}
			return;
		}
		
		bool success = (bool)clubData["success"];
		if ( !success ) {
			if (_uiCallback != null) {
				_uiCallback(false);
			}
			if (_uiClubButton != null) {
				_uiClubButton.callback(false, false);
			}
			return;
		}
		
		// Basic Club Data
		_clubName = (string)clubData["name"];
		// Numbers pass through ToString and decimal.Parse, so whatever numeric type the JSON layer
		// produces is accepted.
		_clubScore = decimal.Parse(clubData["score"].ToString());
		
		// Bonus Data
		_totalClubRankBonus = decimal.Parse(clubData["rank_bonus"].ToString());
		_totalClubMilestoneBonus = decimal.Parse(clubData["current_bonus"].ToString());
		_totalYesterdayClubMilestoneBonus = decimal.Parse(clubData["previous_bonus"].ToString());
		
		// User Data
		List<object> users = clubData["members"] as List<object>;
		_rankedClubUsers = new List<Dictionary<string, object>>();
		int r = 0;
		foreach (object user in users) {
			r++;
			Dictionary<string,object> userData = (Dictionary<string,object>)user;
			_rankedClubUsers.Add(userData);
			
			// Only the entry flagged "me" updates the user's rank, contribution and MVP total; if
			// there is no such entry, they keep their values from the previous response.
			if ((bool)userData["me"]) {
				ServerUserFbid = userData["fbid"].ToString();
				_clubUserRank = r;
				_clubUserContribution = decimal.Parse(userData["contribution"].ToString());
				_totalClubMvpBonus = decimal.Parse(userData["mvp_bonus"].ToString());
			}
		}
		_clubUserCount = _rankedClubUsers.Count;
		
		// Milestone Data
		_milestoneThresholds = new List<int>();
		_milestoneRewards = new List<int>();
		_milestoneThresholds.Add(500);
		_milestoneThresholds.Add(1000);
		_milestoneThresholds.Add(2000);
		_milestoneThresholds.Add(5000);
		_milestoneThresholds.Add(10000);
		_milestoneThresholds.Add(20000);
		_milestoneThresholds.Add(50000);
		_milestoneThresholds.Add(100000);
		_milestoneThresholds.Add(200000);
		_milestoneThresholds.Add(500000);
		_milestoneThresholds.Add(1000000);
		_milestoneThresholds.Add(2000000);
		_milestoneRewards.Add(15 * Economy.clubIncentiveMultiplier);
		_milestoneRewards.Add(25 * Economy.clubIncentiveMultiplier);
		_milestoneRewards.Add(50 * Economy.clubIncentiveMultiplier);
		_milestoneRewards.Add(75 * Economy.clubIncentiveMultiplier);
		_milestoneRewards.Add(125 * Economy.clubIncentiveMultiplier);
		_milestoneRewards.Add(250 * Economy.clubIncentiveMultiplier);
		_milestoneRewards.Add(750 * Economy.clubIncentiveMultiplier);
		_milestoneRewards.Add(1250 * Economy.clubIncentiveMultiplier);
		_milestoneRewards.Add(2500 * Economy.clubIncentiveMultiplier);
		_milestoneRewards.Add(7500 * Economy.clubIncentiveMultiplier);
		_milestoneRewards.Add(12500 * Economy.clubIncentiveMultiplier);
		_milestoneRewards.Add(25000 * Economy.clubIncentiveMultiplier);
		
		// check if ranked day has rolled over since last query, so that we can immediately set bonuses to overwrite local cache (for instability reasons)
		string[] rankedOnArgs = clubData["ranked_on"].ToString().Split("-".ToCharArray());
		int rankedOnYear = int.Parse(rankedOnArgs[0]);
		int rankedOnMonth = int.Parse(rankedOnArgs[1]);
		int rankedOnDay = int.Parse(rankedOnArgs[2]);
		
		string[] lastRankedOnArgs = PlayerPrefs.GetString("lastClubRankedOn", "0-0-0").Split("-".ToCharArray());
		int lastRankedOnYear = int.Parse(lastRankedOnArgs[0]);
		int lastRankedOnMonth = int.Parse(lastRankedOnArgs[1]);
		int lastRankedOnDay = int.Parse(lastRankedOnArgs[2]);
		
		if (rankedOnYear != lastRankedOnYear || rankedOnMonth != lastRankedOnMonth || rankedOnDay != lastRankedOnDay) {
			// Yesterday is only recognised when the new date is exactly one calendar day after the
			// stored date; any other change counts as a gap, which resets yesterday's
			// collected record.
			bool lastDateWasYesterday = lastRankedOnYear > 0 && new DateTime(rankedOnYear, rankedOnMonth, rankedOnDay) == new DateTime(lastRankedOnYear, lastRankedOnMonth, lastRankedOnDay).AddDays(1);
			// The totals parsed above must already be set here, because rollover seeds the
			// collected rank and MVP records from them.
			rollover(lastDateWasYesterday);
		}
		
		// On a first sync, rollover has just written 0 as the collected milestone bonus;
		// overwriting it with the current total keeps the whole day's milestone bonus from showing
		// as available.
		if (lastRankedOnYear == 0) { // this is the first time this user has stored a ranked_on time in their device, so write current
			PlayerPrefs.SetString("collectedClubMilestoneBonus", _totalClubMilestoneBonus.ToString());
		}
		
		// Stored only after the comparison, so the next response is compared against this one.
		PlayerPrefs.SetString("lastClubRankedOn", clubData["ranked_on"].ToString());
		
		// calculate bonuses and whether they're collected
		calculateRewards();
		
		// calculate server offset time
		if (clubData.ContainsKey("server_epoch")) {
			calculateServerOffsetTime((int)clubData["server_epoch"]);
		}
		
		// reset commendations
		if (_commendedIdsToSync != null && _commendedIdsToSync.Count > 0) {
			_commendedIdsToSync.RemoveRange(0, Math.Min(commendationsInFlight, _commendedIdsToSync.Count));
		}
		commendationsInFlight = 0;
		
		// Leaderboard Data
		_clubRank = int.Parse(clubData["leaderboard_rank"].ToString());
		
		// Commendations
		if (_commendables == null) {
			_commendables = new List<Commendable>();
		}
		if (_commendations == null) {
			_commendations = new List<Commendation>();
		}
		// Each entry needs id, player_name, contribution and avatar_id; a missing key throws and
		// stops the rest of this handler, including the UI callbacks.
		List<object> commendablesList = (List<object>)clubData["commendables"];
		foreach (object commendable in commendablesList) {
			string commendableId = ((Dictionary<string,object>)commendable)["id"].ToString();
			string commendableName = ((Dictionary<string,object>)commendable)["player_name"].ToString();
			int commendableContribution = int.Parse(((Dictionary<string, object>)commendable)["contribution"].ToString());
			int commendableAvatar = int.Parse(((Dictionary<string, object>)commendable)["avatar_id"].ToString());
			Commendable thisCommendable = new Commendable(commendableId, commendableName, commendableContribution, commendableAvatar);
			
			// check if this isn't a duplicate
			if (!checkDupCommendable(commendableId)) {
				_commendables.Add(thisCommendable);
			}
		}
		List<object> commendationsList = (List<object>)clubData["commendations"];
		foreach (object commendation in commendationsList) {
			string commendationName = ((Dictionary<string,object>)commendation)["player_name"].ToString();
			int commendationContribution = int.Parse(((Dictionary<string,object>)commendation)["contribution"].ToString());
			int commendationNum = int.Parse(((Dictionary<string, object>)commendation)["group"].ToString());
			Commendation thisCommendation = new Commendation(commendationName, commendationContribution, commendationNum);
			_commendations.Add(thisCommendation);
		}
		// make sure the commendations are ordered by group
		_commendations.Sort(new SortByGroupNums());
		
		// Notify UI Elements that the data has been refreshed
		if (_uiCallback != null) {
			_uiCallback(true);
		}
		// The button's notification flag is raised for a new clubs user, or when any of the four
		// bonuses has something left to collect.
		if (_uiClubButton != null) {
			bool thrownNotification = (UIClub.UserIsClubsNoob
			                           || availableYesterdayClubMilestoneBonus > 0
			                           || availableClubRankBonus > 0
			                           || availableClubMilestoneBonus > 0
			                           || availableClubMvpBonus > 0);
			_uiClubButton.callback(true, thrownNotification);
		}
	}

	/// <summary>
	/// Starts a new ranked day in PlayerPrefs. Today's collected milestone record moves to
	/// yesterday's only when the days are consecutive; otherwise yesterday's record becomes 0, and
	/// today's becomes 0 in both cases. The rank and MVP records keep their stored values and are
	/// only seeded from the current totals when absent, so on a first sync those two bonuses show
	/// nothing available.
	/// </summary>
	static void rollover(bool lastDateWasYesterday)
	{
		hasRolledOver = true;
		
		// invalidate all local cache
		// yesterday's bonus is also collected if the last ranked date was at the end of yesterday...
		if (lastDateWasYesterday) {
			PlayerPrefs.SetString("collectedYesterdayMilestoneBonus", PlayerPrefs.GetString("collectedClubMilestoneBonus", "0"));
		}
		else {
			PlayerPrefs.SetString("collectedYesterdayMilestoneBonus", "0");
		}
		PlayerPrefs.SetString("collectedClubMilestoneBonus", "0");
		PlayerPrefs.SetString("collectedClubRankBonus", PlayerPrefs.GetString("collectedClubRankBonus", _totalClubRankBonus.ToString()));
		PlayerPrefs.SetString("collectedClubMvpBonus", PlayerPrefs.GetString("collectedClubMvpBonus", _totalClubMvpBonus.ToString()));
	}

	/// <summary>
	/// Each available amount is the server total minus what PlayerPrefs records as already
	/// collected, with missing keys counting as 0; a milestone total of 300 with 200 recorded gives
	/// 100.
	/// </summary>
	static void calculateRewards()
	{
		//Bonuses
		decimal collectedClubRankBonus = decimal.Parse(PlayerPrefs.GetString("collectedClubRankBonus", "0"));
		decimal collectedClubMilestoneBonus = decimal.Parse(PlayerPrefs.GetString("collectedClubMilestoneBonus", "0"));
		decimal collectedClubMvpBonus = decimal.Parse(PlayerPrefs.GetString("collectedClubMvpBonus", "0"));
		decimal collectedYesterdayClubMilestoneBonus = decimal.Parse(PlayerPrefs.GetString("collectedYesterdayMilestoneBonus", "0"));
		
		_availableClubRankBonus = _totalClubRankBonus - collectedClubRankBonus;
		_availableClubMilestoneBonus = _totalClubMilestoneBonus - collectedClubMilestoneBonus;
		_availableClubMvpBonus = _totalClubMvpBonus - collectedClubMvpBonus;
		_availableYesterdayClubMilestoneBonus = _totalYesterdayClubMilestoneBonus - collectedYesterdayClubMilestoneBonus;
	}

	/// <summary>
	/// Records the whole current total as collected, so the next calculateRewards yields 0 until
	/// the server total grows past it.
	/// </summary>
	public static void collectedClubRankBonus()
	{
		_availableClubRankBonus = 0;
		PlayerPrefs.SetString("collectedClubRankBonus", _totalClubRankBonus.ToString());
	}

	public static void collectedClubMilestoneBonus()
	{
		_availableClubMilestoneBonus = 0;
		PlayerPrefs.SetString("collectedClubMilestoneBonus", _totalClubMilestoneBonus.ToString());
	}

	public static void collectedClubMvpBonus()
	{
		_availableClubMvpBonus = 0;
		PlayerPrefs.SetString("collectedClubMvpBonus", _totalClubMvpBonus.ToString());
	}

	public static void collectedYesterdayClubMilestoneBonus()
	{
		_availableYesterdayClubMilestoneBonus = 0;
		PlayerPrefs.SetString("collectedYesterdayMilestoneBonus", _totalYesterdayClubMilestoneBonus.ToString());
	}

	/// <summary>
	/// The offset is server time minus the client's UTC time when the response is handled, so
	/// adding it to DateTime.UtcNow estimates server time.
	/// </summary>
	static void calculateServerOffsetTime(int serverEpoch)
	{
		DateTime serverTime = new DateTime(1970,01,01,0,0,0,DateTimeKind.Utc).AddSeconds(serverEpoch);
		_serverOffsetTime = serverTime - DateTime.UtcNow;
	}

	/// <summary>
	/// Time until the next midnight of the estimated server day, so a server time of 23:30 returns
	/// 30 minutes. Until a response carries server_epoch, the offset is zero and the client clock
	/// is used.
	/// </summary>
	public static TimeSpan clubDayCountdown {
		get{
			DateTime serverNow = DateTime.UtcNow + _serverOffsetTime;
			DateTime tomorrow = new DateTime(serverNow.Year, serverNow.Month, serverNow.Day, 0,0,0).AddDays(1);
			return tomorrow - serverNow;
		}
	}


	/*
	 * LEADERBOARD QUERIES
	 */

	public static void GetLeaderboards(Action<bool> uiLeaderboardCallback = null)
	{
		// Stored before the request so the handler can report the result; a missing player id
		// returns without ever calling it.
		_uiLeaderboardCallback = uiLeaderboardCallback;
		
		Player player = App.Player;
		
		// preliminary onboarding, when player doesnt exist server side yet
		if (string.IsNullOrEmpty(player.id) || player.id == " ") {
			return;
		}
		
		string url = "/api/clubs/" + player.id;
		
		// response
		App.ApiRequester.DoGet(url, onLeaderboardRequestResponse, true, false);
	}

	/// <summary>
	/// Fills the club rank and both leaderboards; on failure, only the callback runs, with false,
	/// and the previous lists stay.
	/// </summary>
	static void onLeaderboardRequestResponse(string method, Dictionary<string, object> leaderboardData)
	{
		if ( leaderboardData == null || !leaderboardData.ContainsKey("success") ) {
			if (_uiLeaderboardCallback != null) {
				_uiLeaderboardCallback(false);
			}
			return;
		}
		
		bool success = (bool)leaderboardData["success"];
		if ( !success ) {
			if (_uiLeaderboardCallback != null) {
				_uiLeaderboardCallback(false);
			}
			return;
		}
		
		// overall ranking
		_clubRank = (int)leaderboardData["leaderboard_rank"];
		
		// leaderboard
		List<int> bonuses = new List<int>();
		bonuses.Add(100000);
		bonuses.Add(50000);
		bonuses.Add(25000);
		bonuses.Add(15000);
		bonuses.Add(10000);
		bonuses.Add(5000);
		bonuses.Add(5000);
		bonuses.Add(5000);
		bonuses.Add(5000);
		bonuses.Add(5000);
		
		// this one will be the global leaderboard around us...
		List<object> leaderboardRaw = (List<object>)leaderboardData["leaderboard"];
		
		_leaderboard = new List<ClubStat>();
		// Numbering starts 51 places above the club's own rank, and the bonus is looked up before
		// the increment. For example, rank 60 gives a start of 9, so the first entry shows rank 10
		// with bonuses[9] and later entries get 0. The club's own row is the one whose counted
		// rank equals _clubRank.
		int rank = Math.Max(_clubRank - 51, 0);
		foreach (object club in leaderboardRaw) {
			int bonus = rank <= 9 ? bonuses[rank] : 0;
			rank ++;
			
			Dictionary<string, object> clubInfo = (Dictionary<string, object>)club;
			
			ClubStat stat = new ClubStat(rank,
			                             (string)clubInfo["name"],
			                             (int)clubInfo["score"],
			                             rank == _clubRank,
			                             bonus);
			_leaderboard.Add(stat);
		}
		
		//this one will be the global leaderboard top...
		List<object> leaderboardTopData = (List<object>)leaderboardData["leaderboard_top"];
		_leaderboardTop = new List<ClubStat>();
		// The top list is numbered from 1, so its first club gets bonuses[0] and is flagged as the
		// player's club only when _clubRank is 1.
		rank = 0;
		foreach (object club in leaderboardTopData) {
			int bonus = rank <= 9 ? bonuses[rank] : 0;
			rank ++;
			
			Dictionary<string, object> clubInfo = (Dictionary<string, object>)club;
			
			ClubStat stat = new ClubStat(rank,
			                             (string)clubInfo["name"],
			                             (int)clubInfo["score"],
			                             rank == _clubRank,
			                             bonus);
			_leaderboardTop.Add(stat);
		}
		
		// show leaderboard if it did not show before (e.g. at login)
		if (_uiLeaderboardCallback != null) {
			_uiLeaderboardCallback(true);
		}
	}

	/*
	 * COMMENDATIONS QUERIES
	 */

	public static void commend(Commendable commendable)
	{
		commend(commendable.id);
	}
	/// <summary>
	/// Queues an id for the next sync; the same id can be queued more than once.
	/// </summary>
	public static void commend(string commendableId)
	{
		if (_commendedIdsToSync == null) {
			_commendedIdsToSync = new List<string>();
		}
		_commendedIdsToSync.Add(commendableId);
	}
	/// <summary>
	/// Linear scan of the commendables by id; the list must already exist, which the response
	/// handler ensures.
	/// </summary>
	static bool checkDupCommendable(string id)
	{
		for (int d = 0; d < _commendables.Count; d++) {
			if (id == _commendables[d].id) {
				return true;
			}
		}
		return false;
	}

	// Small class to help 3rd grouping assignment of REST data
	private class SortByGroupNums : IComparer<Commendation> {

		/// <summary>
		/// Ascending by group number; List.Sort is not stable, so the order within a group is not
		/// kept.
		/// </summary>
		public int Compare(Commendation x, Commendation y)
		{
			return x.groupNum.CompareTo(y.groupNum);
		}
	}
	/*
	 * WALL POST QUERIES
	 */

	public static  void FetchWallPosts(string membershipId = "me", Action<string, Dictionary<string, object>> callback = null)
	{
		// membership_id defaults to "me", and a callback supplied by the caller replaces the
		// built-in handler entirely.
		string url = "/api/wall_posts?user_id=" + App.Player.id + "&membership_id="+membershipId;
		
		if (callback != null) {
			App.ApiRequester.DoGet(url, callback, false, false);
		}
		else {
			App.ApiRequester.DoGet(url, WallPostsResponse, false, false);
		}
	}

	static void WallPostsResponse(string method, Dictionary<string, object> wallPostData)
	{
		if ( wallPostData == null || !wallPostData.ContainsKey("success") || !wallPostData.ContainsKey("wall_posts") ) {
			return;
		}
		
		bool success = (bool)wallPostData["success"];
		if ( !success ) {
			return;
		}
		
		List<WallPost> wallPosts = new List<WallPost>();
		
		List<Dictionary<string,object>> rawWallPosts = wallPostData["wall_posts"] as List<Dictionary<string,object>>;
	}
}

public class WallPost {
	
	public string WallPostId;
	public string PosterId;
	public string PosterName;
	public int PosterAvatarId;
	public string PosterFbid;
	public string Message;
	
	public WallPost (string wallPostId, string posterId, string posterName, int posterAvatarId, string posterFbid, string message)
	{
		WallPostId = wallPostId;
		PosterId = posterId;
		PosterName = posterName;
		PosterAvatarId = posterAvatarId;
		PosterFbid = posterFbid;
		Message = message;
	}
}
