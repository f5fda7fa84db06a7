/*
 * Lets a game plug its own rules into the daily goal manager: whether the feature and each goal
 * are available, values for goal parameters, task text, parameter matching, showing the goal
 * window and paying the reward. Every method has a working default, so a game subclass overrides
 * only what it needs.
 */
using UnityEngine;

public abstract class DailyGoalHelper {

	public virtual bool availableConditions(string goalId, string[] conditions) {
		// Calculate available condition and return based on a specific, per-game config.
		return true;
	}

	/// <summary>
	/// Called once per parameter key while a new set is drawn, and the returned value is stored in
	/// the goal's parameters for later matching. The default null leaves every key unset.
	/// </summary>
	public virtual object getParameter(string parameter) {
		return null;
	}
	// Caution that this is called before player is connected. 
	// Only use Local login to determine availability
	public virtual bool isDailyGoalsAvailable() {
		// Calculate availability based on a per-game scenario.
		return false;
	}

	// getTaskLocalization returns a string based on the goal itself and any data
	// that's been set in its parameters. You can look at the existing values
	// 1. The default is goal.identifier.
	// 2. Localizations should be in per-game language files, not in Plugin language files
	// 3. Example: hog_goal_eat_x_candies={0} Candies to eat;0
	// 4. Note. Just like other UI strings, use coresponding Game Ids to call Localization.instance without missing the _TABLE suffix.
	public virtual string getTaskLocalization(ref GoalInfo goal)
	{
		return Localization.Localize(goal.identifier, goal.defaultDescription);	
	}
	
	// The game is responsible of listening to the event sent by the action.
	public virtual void dispatchAction(string goalId) {
	}

	// The game should update any goals' info.
	public virtual void UpdateGoal(ref GoalInfo goal) {

	}

	/// <summary>
	/// The goal value comes by ref so an override can change it, and the manager writes it back
	/// into the goal after each call. The default cast needs both values to be strings or null.
	/// </summary>
	public virtual bool compareParameter(string parameterName, ref object goalValue, object eventValue) {
		return (string)goalValue == (string)eventValue;
	}

	public virtual void showDailyGoalWindow() {

	}

	/// <summary>
	/// Receives the summed reward of all three goals at once.
	/// </summary>
	public virtual void collectReward(decimal reward) {
		App.Player.AddCredits(reward);
	}

}
