/*
 * Picks one goal per tier each day, counts progress from game events and keeps the day's state in
 * PlayerPrefs as one JSON string. A game calls InitDailyGoals with its GoalSet and
 * DailyGoalHelper. Once the helper reports the feature available, LoadDefinition fills the
 * per-tier definition lists through AddGoal, and then the saved goals are restored or a new set is
 * drawn. Events come in through sendEvent or ProcessPurchase, mark matching goals and save. The
 * day's goals are the definition objects themselves, carrying their rolled targets and progress.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;

public class DailyGoalsManager : MonoSingletonSelfGenerating<DailyGoalsManager> {
	
	/// <summary>
	/// All state lives under this one PlayerPrefs key, and the four keys below name its fields
	/// inside the JSON.
	/// </summary>
	private const string dg_dailyGoals_data_key = "dg_dailyGoals_data";

	private const string dg_currentgoals_key = "dg_currentgoals";
	private const string dg_firstSetCompleted_key = "dg_firstsetcompleted";
	private const string dg_timecreated_key = "dg_timecreated";
	private const string dg_rewardcollected_key = "dg_rewardcollected";

	// Definitions
	public const int NUM_OF_TIERS = 3;
	/// <summary>
	/// Refresh period in seconds: 24 * 60 * 60 = 86400.
	/// </summary>
	private static int goalRefreshTimer = 24 * 60 * 60;
	/// <summary>
	/// One definition list per tier, where index = tier - 1, as AddGoal maps it.
	/// </summary>
	private List<GoalInfo>[] goalInfoList;

	/// <summary>
	/// Entries point at the same objects held in goalInfoList, so drawing or restoring a goal
	/// writes its state into the definition.
	/// </summary>
	private GoalInfo[] currentGoals; // Instances of definitions for each day. 
	private GoalSet gameGoalSet;
	private DailyGoalHelper dailyGoalHelper;

	/// <summary>
	/// Sum of currentReward over the drawn tiers. It is rebuilt in both setUpTasks and LoadGoals.
	/// </summary>
	private decimal _totalReward;
	public decimal TotalReward {
		get {return _totalReward;}
	}

	private bool loadedGoalSet = false;
	private bool initialized = false;
	/// <summary>
	/// While false, goals marked firstGoal take priority when a set is drawn. It is saved, and it
	/// survives refreshes.
	/// </summary>
	private bool firstSetCompleted = false;

	private DateTime timeCreated;

	private bool _rewardCollected = false;
	public bool RewardCollected {
		get {return _rewardCollected;}
	}

	/// <summary>
	/// Set when a goal completes without showing the window. setUpTasks and RefreshDailyGoals clear
	/// it.
	/// </summary>
	private bool _pendingCompleted = false;
	public bool PendingShowCompleted {
		get {return _pendingCompleted;}
	}

	public bool isInitialized {
		get { return initialized;}
	}

	public static bool created = false;

	void Awake ()
	{
		// When created is false, the object moves to the scene root and is kept across scene
		// loads. Otherwise it destroys itself.
		if (!created) {
			DontDestroyOnLoad(gameObject);
			transform.parent = null;
			Init ();
		} else {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Loading waits until the helper reports the feature available. sEvent and RefreshDailyGoals
	/// retry it, so the feature can be switched on later.
	/// </summary>
	public void InitDailyGoals(GoalSet gameGoalSet, DailyGoalHelper dailyGoalHelper) {
		this.gameGoalSet = gameGoalSet;
		this.dailyGoalHelper = dailyGoalHelper;
		LoadOnFeatureAvailable();
	}

	private void Init() 
	{
		goalInfoList = new List<GoalInfo>[DailyGoalsManager.NUM_OF_TIERS];
		for (int i = 0; i < DailyGoalsManager.NUM_OF_TIERS; i++) {
			goalInfoList[i] = new List<GoalInfo>();
		}
		currentGoals = new GoalInfo[DailyGoalsManager.NUM_OF_TIERS];
	}

	/// <summary>
	/// Runs the load at most once, because LoadGoals and setUpTasks set initialized.
	/// </summary>
	private void LoadOnFeatureAvailable() {
		if (dailyGoalHelper == null || gameGoalSet == null) {
			return;
		}

		if (!initialized && dailyGoalHelper.isDailyGoalsAvailable()) {
			LoadGoalSet();
			LoadGoals();
		}
	}

	private void LoadGoalSet() 
	{
		if (loadedGoalSet) {
			return;
		}

		if (dailyGoalHelper == null) {
			return;
		}

		if (gameGoalSet == null) {
			return;
		}

		// Definitions reach goalInfoList through GoalSet.AddGoal, which forwards to AddGoal here.
		gameGoalSet.LoadDefinition();
		loadedGoalSet = true;
	}

	/// <summary>
	/// Draws a fresh set for all tiers and clears reward and pending flags. A tier with no
	/// definitions stays null and adds nothing to the total.
	/// </summary>
	private void setUpTasks() 
	{
		if (!loadedGoalSet) {
			return ;
		}
		
		if (dailyGoalHelper == null) {
			return ;
		}

		_totalReward =0;

		_rewardCollected = false;
		_pendingCompleted = false;

		// The next refresh falls 86400 seconds after this moment.
		timeCreated = DateTime.UtcNow;
		for (int i = 0; i < DailyGoalsManager.NUM_OF_TIERS; i++) 
		{
			currentGoals[i] = getRandomGoalForTier(goalInfoList[i]);
			if (currentGoals[i] == null) {
				continue;
			}
			// Rolls the target and reward and clears progress before the parameters and
			// description are filled in.
			currentGoals[i].setUp();

			if (currentGoals[i].parameters != null) {
				foreach (string parameter in currentGoals[i].ParameterKeys) {	
					object parameterValue = dailyGoalHelper.getParameter(parameter);
					currentGoals[i].parameters[parameter] = parameterValue;	
				}
			}

			// The description is built after the parameters are filled, so getTaskLocalization can
			// read them.
			currentGoals[i].description  = dailyGoalHelper.getTaskLocalization(ref currentGoals[i]);
			_totalReward += currentGoals[i].currentReward;
		}

		initialized = true;
		SaveGoals();
	}

	/// <summary>
	/// Writes every tier's serialized goal together with the flags and creation time, then
	/// PlayerPrefs.Save flushes them to storage.
	/// </summary>
	private void SaveGoals() {
		Dictionary<string, object> objectLocalCache = new Dictionary<string, object>(); 

		Dictionary<string, object>[] objectSerializableGoalInfo = new Dictionary<string, object>[DailyGoalsManager.NUM_OF_TIERS];
		for (int i = 0; i < DailyGoalsManager.NUM_OF_TIERS; i++) {
			objectSerializableGoalInfo[i] = currentGoals[i] != null ? currentGoals[i].getSerializableObject() : null;
		}
		objectLocalCache.Add(dg_currentgoals_key, objectSerializableGoalInfo);
		objectLocalCache.Add(dg_firstSetCompleted_key, firstSetCompleted);
		objectLocalCache.Add(dg_timecreated_key, timeCreated.ToString());
		objectLocalCache.Add(dg_rewardcollected_key, _rewardCollected);

		string data = Json.Serialize(objectLocalCache);
		PlayerPrefs.SetString(dg_dailyGoals_data_key, data);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Restores the saved state. With no data, expired data, missing goals or an id that matches no
	/// definition, it draws a whole new set.
	/// </summary>
	private void LoadGoals() {
		if (!loadedGoalSet) {
			return;
		}

		string data = PlayerPrefs.GetString(dg_dailyGoals_data_key, string.Empty);
		if (data == string.Empty) {
			setUpTasks();
			return;
		}

		Dictionary<string,object> rawData;
		rawData = Json.Deserialize(data) as Dictionary<string,object>;

		List<object> currentGoalsData = null;

		if (rawData.ContainsKey(dg_timecreated_key)) {
			// The time was written with DateTime.ToString in SaveGoals and is read back here with
			// DateTime.Parse.
			timeCreated = DateTime.Parse(rawData[dg_timecreated_key].ToString());
		}

		if (rawData.ContainsKey(dg_currentgoals_key)) {
			// MiniJSON gives arrays back as List<object> and objects as Dictionary<string,
			// object>.
			currentGoalsData = rawData[dg_currentgoals_key] as List<object>;
		}

		if (rawData.ContainsKey(dg_firstSetCompleted_key)) {
			firstSetCompleted = (bool)rawData[dg_firstSetCompleted_key];
		}

		if (rawData.ContainsKey(dg_rewardcollected_key)) {
			_rewardCollected = (bool)rawData[dg_rewardcollected_key];
		}

		// The expiry check runs after firstSetCompleted has been read, so that flag carries over
		// into the new set.
		if (RefreshTasks()) {
			setUpTasks();
			return;
		}

		if (currentGoalsData == null) {
			setUpTasks();
			return;
		}

		_totalReward = 0;

		for (int i = 0; i < DailyGoalsManager.NUM_OF_TIERS; i++) {
			if (currentGoalsData[i] == null) {
				setUpTasks();
				return;
			}

			Dictionary<string,object> rawData2 = currentGoalsData[i] as Dictionary<string,object>;
			if (rawData2.ContainsKey(GoalInfo.goal_id_key)) {
				string goalId  = rawData2[GoalInfo.goal_id_key].ToString();
				// The id is looked up in every tier, and the saved progress is written into the
				// matching definition object.
				GoalInfo goalInfo  = getGoalInfoDefinition(goalId);
				if (goalInfo != null) {
					goalInfo.parseSerializableObject(rawData2);
					currentGoals[i] = goalInfo;
					currentGoals[i].description = dailyGoalHelper.getTaskLocalization(ref currentGoals[i]);

					_totalReward += currentGoals[i].currentReward;
				}
			}

			// An unknown id leaves this slot null when nothing was drawn before, which forces a
			// new set.
			if (currentGoals[i] == null) {
				setUpTasks();
				return;
			}
		}

		initialized = true;
	}

	/// <summary>
	/// True once more than 86400 seconds have passed since timeCreated. For example, a set created
	/// at 10:00 UTC expires just after 10:00 the next day. A timeCreated never set holds the
	/// default DateTime, so this also returns true.
	/// </summary>
	private bool RefreshTasks() {
		if ((DateTime.UtcNow - timeCreated).TotalSeconds > goalRefreshTimer) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Checks _Instance rather than Instance, so with no manager present the purchase is dropped
	/// and no manager is created. It always sends item 0.
	/// </summary>
	public static void ProcessPurchase(ref PurchaseModel currentPurchase, bool showOnCompleted = false ) {
		if (MonoSingletonSelfGenerating<DailyGoalsManager>._Instance == null) {
			return;
		}

		DailyGoalsManager dgm = DailyGoalsManager.Instance;
		decimal eventAmount =  (decimal)currentPurchase.SalePrice;
		dgm.sEvent(GoalType.Purchase, 0, eventAmount, null, showOnCompleted);
	}

	public static void sendEvent(GoalType type, int item = 0, decimal amount = 0, string actionName = null, bool showOnCompleted = false, 
	                             Dictionary<string, object> parameters = null) {
		if (MonoSingletonSelfGenerating<DailyGoalsManager>._Instance == null) {
			return;
		}
		DailyGoalsManager dgm = DailyGoalsManager.Instance;
		dgm.sEvent(type, item, amount, actionName, showOnCompleted, parameters);
	}
	
	/// <summary>
	/// The expiry check runs before matching, so an event that arrives after expiry counts toward
	/// the new set.
	/// </summary>
	public void sEvent(GoalType type, int item = 0, decimal amount = 0, string actionName = null, bool showOnCompleted = false, Dictionary<string, object> parameters = null) {
		LoadOnFeatureAvailable();
		if (!initialized) {
			return;
		}

		if (RefreshTasks()) {
			setUpTasks();
		}

		for ( int i = 0; i < DailyGoalsManager.NUM_OF_TIERS; i++) {
			GoalInfo currentGoal = currentGoals[i];
			// Goals already completed are skipped, so each goal completes at most once per set.
			if (currentGoal != null 
			    && currentGoal.type == type
			    && ! currentGoal.completed) 
			{
				switch (type) {
				// An Action goal completes in one event whose actionName equals the goal's
				// identifier.
				case GoalType.Action:
					if (currentGoal.identifier == actionName 
					    && compareParameters(ref currentGoal, parameters)) {
						currentGoal.completed = true;
					}

					break;

				// These types add up across events. For example, with target 5, amounts 2 and then
				// 3 bring currentValue to 5 and complete the goal.
				case GoalType.Collect:
				case GoalType.Play:
				case GoalType.Use:
					// An item of 0 only logs an error and is still compared against the goal's
					// item.
					if (item == 0) {
						Debug.LogError("EV item definition needed");
					}


					if (item == currentGoal.item
					    && compareParameters(ref currentGoal, parameters)) {

						currentGoal.currentValue += amount;

						if (currentGoal.currentValue >= currentGoal.currentGoalValue) {
							currentGoal.completed = true;
						}
					}
					break;

				// Get does not add up: one event must reach the target. For example, with target
				// 10, amounts 7 and then 8 never complete it.
				case GoalType.Get:
					if (item == currentGoal.item 
					    && amount >= currentGoal.currentGoalValue 
					    && compareParameters(ref currentGoal, parameters)) {
						currentGoal.completed = true;
					}
					break;

				// A goal with item 0 accepts any item. The single purchase amount must reach the
				// target.
				case GoalType.Purchase:
					if (item == currentGoal.item || currentGoal.item == 0) {
						if (amount >= currentGoal.currentGoalValue
						    && compareParameters(ref currentGoal, parameters)) {
							currentGoal.completed = true;
						}
					}
					break;
				default:
					break;
				} // End of Switch
				// Only a goal that has just completed gets here. It either shows the window now or
				// leaves the pending flag for later.
				if (currentGoal.completed) {
					if (showOnCompleted) {
						dailyGoalHelper.showDailyGoalWindow();
					} else {
						_pendingCompleted = true;
					}
				}
			} // End if current goal
		} // End for looping currentGoals
		// Saves after every event, even when nothing matched.
		SaveGoals();
	}

	public void DispatchAction(string goalId) {
		if (dailyGoalHelper == null) {
			return;
		}
		dailyGoalHelper.dispatchAction(goalId);
	}

	/// <summary>
	/// A goal without parameters always matches. Otherwise every goal key must appear in the event
	/// and pass the helper's compareParameter, and extra event keys are ignored.
	/// </summary>
	private bool compareParameters(ref GoalInfo goal, Dictionary<string, object> eventParameters) {
		if (goal.parameters == null) {
			return true;
		}

		if (goal.parameters.Count > 0) {
			if (eventParameters == null) {
				return false;
			}
		}

		foreach (string key in goal.ParameterKeys) {
			if (eventParameters.ContainsKey(key)) {
				object goalValue = goal.parameters[key];
				object eventValue = eventParameters[key];
				bool result = dailyGoalHelper.compareParameter(key, ref goalValue, eventValue);
				// Keeps any change the helper made through ref, even when the comparison fails.
				goal.parameters[key] = goalValue;
				if (!result) {
					return false;
				}
			} else {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Sets isAvailable on every definition it scans. Until the first set is collected, the first
	/// firstGoal in list order is returned at once without checking availability. The remaining
	/// available non-first goals are weighted by weight, and each is added under its list index, so
	/// the rolled index selects from tierList.
	/// </summary>
	private GoalInfo getRandomGoalForTier(List<GoalInfo> tierList) {
		if (tierList == null || tierList.Count == 0) {
			return null;
		}
		List<GoalInfo> allGoals = null;
		if (_resetGoalsHack) {
			allGoals = new List<GoalInfo>();
		}


		RandomSet rs = new RandomSet();

		for (int i = 0; i < tierList.Count; i++) {

			GoalInfo goalInfo = tierList[i];
			bool available = dailyGoalHelper.availableConditions(goalInfo.identifier, goalInfo.conditions);
			bool levelAvailable = App.Player.level >= goalInfo.levelReq;
			goalInfo.isAvailable = levelAvailable && available;

			if (! firstSetCompleted) {
				if (goalInfo.firstGoal) {
					return goalInfo;
				}
			}

			// A forceTest goal is returned at once when AllowedDevices.CompanyDevice() holds.
			if (goalInfo.forceTest && AllowedDevices.CompanyDevice()) {
				return goalInfo;
			}

			if (goalInfo.isAvailable && ! goalInfo.firstGoal) {
				rs.add(i, goalInfo.weight);

				if (_resetGoalsHack) {
					allGoals.Add(goalInfo);
				}
			}
		}

		if (_resetGoalsHack) {
			// On the QA path the goals cycle in list order. For example, with 4 candidates and
			// _counter 5, index 5 % 4 = 1 is taken.
			return allGoals[_counter % allGoals.Count];
		}else {
			int selectedIndex = rs.roll(false);
			return tierList[selectedIndex];
		}
	}

	/// <summary>
	/// A null tier causes a whole new set to be drawn. The helper's UpdateGoal then gets a chance
	/// to change the goal before it is returned.
	/// </summary>
	public GoalInfo getCurrentGoalInfo(int tierIndex) {
		if (tierIndex >= NUM_OF_TIERS) {
			return null;
		}
		if (currentGoals[tierIndex] == null) {
			setUpTasks();
		}
		dailyGoalHelper.UpdateGoal(ref currentGoals[tierIndex]);
		return currentGoals[tierIndex];
	}

	/// <summary>
	/// The first definition with this id wins, searching from tier 1 upward.
	/// </summary>
	private GoalInfo getGoalInfoDefinition(string id) {
		for (int i = 0; i < DailyGoalsManager.NUM_OF_TIERS; i++) {
			List<GoalInfo> tierList = goalInfoList[i];
			foreach(GoalInfo def in tierList) {
				if (def.identifier == id) {
					return def;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Turns negative once the set expires. The refresh itself waits for the next event, load or
	/// RefreshDailyGoals.
	/// </summary>
	public TimeSpan remainTime() {
		DateTime future = timeCreated.AddSeconds(DailyGoalsManager.goalRefreshTimer);
		return future - DateTime.UtcNow;
	}

	/// <summary>
	/// Pays only when all three tiers are complete. firstSetCompleted is set when the tier-1 goal
	/// was a first goal, which ends the first-goal priority.
	/// </summary>
	public void collectReward() {
		if (completedGoals != NUM_OF_TIERS) {
			return;
		}
		if (currentGoals[0].firstGoal) {
			firstSetCompleted = true;
		}

		dailyGoalHelper.collectReward(_totalReward);

		_rewardCollected = true;
		SaveGoals();
	}

	/// <summary>
	/// Any null tier returns 0, so a set with an empty tier never counts as complete.
	/// </summary>
	public int completedGoals {
		get {
			int count = 0;
			for (int i = 0; i < DailyGoalsManager.NUM_OF_TIERS; i++) {
				if (currentGoals[i] == null) {
					return 0;
				}
				if (currentGoals[i].completed) {
					count ++;
				}
			}
			return count;
		}
	}

	public void AddGoal(GoalInfo goal) {
		// Tiers 1–3 map to indices 0–2. For example, tier 3 goes to index 2, while tier 0 or 4 is
		// dropped.
		int index = goal.tier - 1;
		if (index < 0 || index >= DailyGoalsManager.NUM_OF_TIERS) {
			return;
		}
		
		goalInfoList[index].Add(goal);
	}

	public void RefreshDailyGoals() {
		LoadOnFeatureAvailable();
		if (RefreshTasks()) {
			setUpTasks();
		}
		// The pending flag is cleared even when no refresh happens.
		_pendingCompleted = false;
	}
	#region QAHACK
	private bool _resetGoalsHack = false;
	private int _counter = 0;

	//This resets all daily Goals and keeps cycling through all goals
	public void QAHACKResetDailyGoals() {
		// The flag is on only while setUpTasks runs, so each tier takes the goal at _counter. The
		// counter then advances for the next call.
		_resetGoalsHack = true;
		LoadOnFeatureAvailable ();
		setUpTasks ();
		_counter++;
		_resetGoalsHack = false;
	}
	//This resets daily goals randomly
	public void QAHACKResetRandomDailyGoals()
	{
		_resetGoalsHack = false;
		LoadOnFeatureAvailable ();
		setUpTasks ();
	}
	
	//This completes all daily goals
	public void QAHACKCompleteAllGoals()
	{
		// Completion is not saved here. It is written at the next SaveGoals.
		for ( int i = 0; i < DailyGoalsManager.NUM_OF_TIERS; i++) 
		{
			if(currentGoals[i]!=null)
				currentGoals[i].completed = true;
		}
	}
	#endregion QAHACK
}

/// <summary>
/// Holds a goal definition together with the state of the day's goal drawn from it: the rolled
/// target, the rolled reward, progress, completion and parameter values. setUp rolls the state, and
/// getSerializableObject and parseSerializableObject store and restore it.
/// </summary>
public class GoalInfo {

	/// <summary>
	/// setUp picks one of these rewards each time a set is drawn.
	/// </summary>
	public int[] rewards;
	private GoalType _type;
	private int _item;
	private int _tier;
	private int _weight;
	
	/// <summary>
	/// A target spec, rolled by setUp.
	/// </summary>
	private string range;

	private GoalUIType _uiType;
	
	private bool _firstGoal;

	private int _levelReq;

	private string[] _conditions;

	private string _description;
	
	private string _defaultDescription;
	
	private Dictionary<string, object> _parameters;
	private List<string> _parameterKeys;
	
	private decimal _goalValue;
	private decimal _currentValue;
	private decimal _currentReward;

	/// <summary>
	/// With no rewards array, the single reward becomes a one-element list. Null or empty parameter
	/// names are skipped, and the values start null until setUpTasks fills them.
	/// </summary>
	public GoalInfo(
	            string id,
	            GoalType type,
	            int tier,
	            int weight,
	            int item = 0, 
	            int reward = 0,
	            int[] rewards = null,
	            string range = "1",
	            int levelReq = 1,
	            bool firstGoal = false,
	            GoalUIType uiType = GoalUIType.Text, 
	            string[] parameters = null, 
	            string[] conditions = null, 
	            string defaultDescription = "",
	            bool forceTest = false) 
	{
		identifier = id;
		_type = type;
		_item = item;
		_tier = tier;
		_weight = weight;
		if (rewards != null && rewards.Length > 0) {
			this.rewards = rewards;
		} else {
			this.rewards = new int[]{reward};
		}

		this.range = range;

		_levelReq = levelReq;

		_firstGoal = firstGoal;
		_uiType = uiType;
		_defaultDescription = defaultDescription;
		_conditions = conditions;

		if (parameters != null && parameters.Length > 0) {
			_parameters = new Dictionary<string, object>();
			_parameterKeys = new List<string>();
			for (int i = 0; i < parameters.Length; i++) {
				if (parameters[i] != null && parameters[i].Length > 0) {
					_parameters.Add(parameters[i], null);
					_parameterKeys.Add(parameters[i]);
				}
			}
		}
		
		this.forceTest = forceTest;
	}

	public string identifier{get; set;}
	public bool isAvailable {get; set;}
	
	public bool completed {get; set;}
	
	public int weight {
		get { return _weight;}
	}
	
	public string description {
		get{ return _description;}
		set { _description = value;}
	}
	
	public GoalType type {
		get { return _type;}
	}
	
	public int item {
		get { return _item;}
	}
	
	public int tier {
		get { return _tier;}
	}
	
	public int levelReq {
		get { return _levelReq;}
	}
	
	public bool firstGoal {
		get {return _firstGoal;}
	}
	
	public GoalUIType uiType {
		get {return _uiType;}
	}
	
	public string defaultDescription {
		get {return _defaultDescription;}
	}
	
	public string[] conditions {
		get {return _conditions;}
	}
	
	public Dictionary<string, object> parameters {
		get {return _parameters;}
	}
	
	public decimal currentReward {
		get { return _currentReward;}
	}
	
	public decimal currentGoalValue {
		get{return _goalValue;}
	}
	
	public decimal currentValue {
		get{return _currentValue;}
		set{_currentValue = value;}
	}
	
	public List<string> ParameterKeys {
		get{return _parameterKeys;}
	}

	public bool forceTest{get; set;}
	
	/// <summary>
	/// "3-5" gives an integer from 3 to 5 inclusive, "5,10,20" picks one listed value, and anything
	/// else parses as a single number. Because IndexOf must be greater than 0, "-5" is not a range
	/// and becomes -5.
	/// </summary>
	public void setUp() {
		if (range.IndexOf('-') > 0) {
			string[] rangeNumber = range.Split(new char[]{'-'}, 2);
			if (rangeNumber.Length == 2) {
				_goalValue = UnityEngine.Random.Range(int.Parse(rangeNumber[0]), int.Parse(rangeNumber[1]) + 1);
			}
		}else if (range.IndexOf(',') > 0){
			string[] rangeNumber = range.Split(',');
			if (rangeNumber.Length > 0) {
				int randomIndex = UnityEngine.Random.Range(0, rangeNumber.Length);
				_goalValue = decimal.Parse(rangeNumber[randomIndex]);
			}
		} else {
			_goalValue = decimal.Parse(range);
		}
		_currentValue = 0;
		completed = false;
		// The int Random.Range excludes its upper bound, so any index in rewards can be picked.
		_currentReward = rewards[UnityEngine.Random.Range(0, rewards.Length)];
	}

	public const string goal_id_key = "goal_id";
	public const string goal_goalvalue_key = "goal_goalvalue";
	public const string goal_reward_key = "goal_reward";
	public const string goal_currvalue_key = "goal_currvalue";
	public const string goal_parameters_key = "goal_parameters";
	public const string goal_completed_key = "goal_completed";

	/// <summary>
	/// Decimals are stored as strings and read back with decimal.Parse. Parameter values are nested
	/// as a dictionary.
	/// </summary>
	public Dictionary<string, object> getSerializableObject() {
		Dictionary<string, object> serializableGoalInfo = new Dictionary<string, object>();
		serializableGoalInfo.Add(GoalInfo.goal_id_key, identifier);
		serializableGoalInfo.Add(GoalInfo.goal_goalvalue_key, _goalValue.ToString());
		serializableGoalInfo.Add(GoalInfo.goal_currvalue_key, _currentValue.ToString());
		serializableGoalInfo.Add(GoalInfo.goal_reward_key, _currentReward.ToString());
		serializableGoalInfo.Add(GoalInfo.goal_completed_key, completed);

		if (_parameters != null) {
			serializableGoalInfo.Add(GoalInfo.goal_parameters_key, _parameters);
		}
		
		return serializableGoalInfo;
	}

	/// <summary>
	/// Stops on an id mismatch, and fields missing from the data keep their current values.
	/// </summary>
	public void parseSerializableObject(Dictionary<string, object> objectGoalInfo) {

		if (objectGoalInfo.ContainsKey(GoalInfo.goal_id_key)) {
			if (objectGoalInfo[GoalInfo.goal_id_key].ToString() != identifier) {
				Debug.LogWarning("EV: SerializableObjectInfo does not coincide with GoalInfo Definition");
				return;
			}
		}

		if (objectGoalInfo.ContainsKey(GoalInfo.goal_goalvalue_key)) {
			_goalValue = decimal.Parse(objectGoalInfo[GoalInfo.goal_goalvalue_key].ToString());
		}

		if (objectGoalInfo.ContainsKey(GoalInfo.goal_currvalue_key)) {
			_currentValue = decimal.Parse(objectGoalInfo[GoalInfo.goal_currvalue_key].ToString());
		}

		if (objectGoalInfo.ContainsKey(GoalInfo.goal_reward_key)) {
			_currentReward = decimal.Parse(objectGoalInfo[GoalInfo.goal_reward_key].ToString());
		}

		if (objectGoalInfo.ContainsKey(GoalInfo.goal_parameters_key)) {
			Dictionary<string, object> paramData = objectGoalInfo[GoalInfo.goal_parameters_key] as Dictionary<string, object>;

			if (paramData != null) {
				_parameters = new Dictionary<string, object>();

				foreach (KeyValuePair<string, object> param in paramData) {
					_parameters.Add(param.Key, param.Value);
				}
			}
		}

		if (objectGoalInfo.ContainsKey(GoalInfo.goal_completed_key)) {
			completed = (bool) objectGoalInfo[GoalInfo.goal_completed_key];
		}
	}

	public override string ToString() {
		return "Id:" + identifier + " type:" + type + " tier:" + tier + " item:" + item;
	}
}

/// <summary>
/// A game subclass implements LoadDefinition and calls AddGoal for each goal. The manager is
/// fetched on the first AddGoal call.
/// </summary>
public abstract class GoalSet {

	private DailyGoalsManager dgm;
	
	public abstract void LoadDefinition();
	protected void AddGoal(GoalInfo goalInfo) {
		if (dgm == null) {
			dgm = DailyGoalsManager.Instance;
		}
		dgm.AddGoal(goalInfo);
	}

}
