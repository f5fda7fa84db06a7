/*
 * Supplies slot-game rules to DailyGoalsManager. It decides whether goals and individual goals may
 * appear, fills goal parameters, builds localized task text, runs each goal's action when chosen,
 * and tracks distinct machines for "machine_diff" goals. It also opens the goals window and adds
 * collected rewards to the player's credits.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using pririto.plugins;
using UnityEngine;

public class SlotsDailyGoalsHelper : DailyGoalHelper
  {
      public override bool isDailyGoalsAvailable()
      {
          // Availability depends only on FeatureLocker unlocking "DAILY_GOALS" with the argument
          // 8.
          return FeatureLocker.IsFeatureUnlocked("DAILY_GOALS", 8); 
      }

      public override bool availableConditions(string goalId, string[] conditions)
      {
          if (conditions != null)
          {
              // The first "email" or "twitter" entry decides the result and returns at once; other
              // conditions are skipped. For example, ["x","email"] depends only on whether the
              // player's email is empty.
              foreach (string condition in conditions)
              {
                  if (condition == "email")
                  {
                      //Email option must only exist with user hasn't provide one yet
                      return App.Player.Email == string.Empty; 
                  }

                  if (condition == "twitter")
                  {
                      //Goal only exists if Twitter is installed in this device
                      return IntentPlugin.isAppInstalledInDevice(IntentPlugin.Network.TWITTER); 
                  }
              }
          }

          // A null array, an empty array, or one with no recognised entry allows the goal.
          return true; // By default all goals are allowed to show
      }

      public override object getParameter(string parameter)
      {
          // "machine" yields a random currently available level name, or an empty string if none
          // is available. "machine_diff" starts as an empty list that compareParameter appends to.
          // Unknown names return null.
          if (parameter == "machine")
          {
              //Select a random Machines  
              return this.getRandomMachine();
          }
          else if(parameter == "machine_diff")
          {
              return string.Empty;
          }
          else if (parameter == "FacebookAvailableTask")
          {
              return FacebookPlugin.AvailableTask;
          }

          return null;
      }

      public override string getTaskLocalization(ref GoalInfo goal)
      {
           // If the goal lacks a "machine" parameter, an empty name is looked up. An empty
           // displayName falls back to the spaced-out level name from defaultMachineName.
           if (goal.identifier == "goal_play_10_times")
          {
              string machine =string.Empty;
              if (goal.parameters.ContainsKey("machine") )
              {
                   machine = (string) goal.parameters["machine"];
              }
              string displayName = LevelManager.Instance.GetLevelDefinition(machine).displayName;
              if (string.IsNullOrEmpty(displayName))
              {
                  displayName = defaultMachineName(machine);
              }

              return string.Format(Localization.Localize(goal.identifier), displayName); 
          }
          else if(goal.identifier == "goal_win_over_limit" || goal.identifier == "goal_make_bet_over")
          {
              // Inserts the goal's current target value into the localized template.
              return string.Format(Localization.Localize(goal.identifier), goal.currentGoalValue); 
          }
          else if (goal.identifier == "goal_facebook_action")
          {
              // A Facebook goal without the task parameter falls through to the generic
              // localization at the end.
              if( goal.parameters != null && goal.parameters.ContainsKey("FacebookAvailableTask"))
              {
                  string availableTask = (string)goal.parameters["FacebookAvailableTask"];
                  if (availableTask == "task_invite")
                  {
                      return Localization.Localize("goal_facebook_invite", goal.defaultDescription);
                  }
                  else if (availableTask == "task_login")
                  {
                      return Localization.Localize("goal_facebook_connect",goal.defaultDescription);
                  }
                  return Localization.Localize("goal_facebook_loading",goal.defaultDescription);
              }
          }
          
          return Localization.Localize(goal.identifier, goal.defaultDescription);
      }

      public override void dispatchAction(string goalId)
      {
          // The tweet goal reports itself complete right after the share intent is shown. The SMS
          // invite sends no event here.
          if (goalId == "goal_post_tweet")
          {
              string twText = App.Config.twitterViralText + " " + App.Config.recommenderUrl;
              string twImgPath = SlotsGameplayGoalSet.TwitterPathToImage;

              IntentPlugin.showIntent(IntentPlugin.Network.TWITTER, twText, twImgPath);
              DailyGoalsManager.sendEvent(GoalType.Action, 0, 0, "goal_post_tweet", true,null);
          }
          else if (goalId == "goal_sms_invite")
          {
              ContactsPlugin.SelectContacts(true,0,0,
                                            "Chips",
                                            string.Empty,
                                            App.Config.smsViralText + " " + App.Config.recommenderUrl,
                                            App.Config.emailSubjectViralText,
                                            App.Config.emailBodyViralText + " " + App.Config.recommenderUrl
                                           );
          }
          else if (goalId == "goal_play_10_times")
          {
              if (MonoSingleton<MachineStateManager>.Instance != null)
              {
                  return;
              }
          }
          else if (goalId == "goal_purchase")
          {
              // Opens the credits store and records a buy-button tracking event.
              StoreController.GetInstance().ShowBuyWindow(Consumable.credits, "none");
              App.Tracker.track(Events.BUY_BUTTON);
          }
          else if(goalId == "goal_subscribe_by_email")
          {
              ConnectionlessPopupManager.EnableWindow<EmailCollectionPopUp>(128, true);
          }
          else if(goalId == "goal_facebook_action")
          {
              FacebookPlugin.PerformTask();
          }
      }

      public override bool compareParameter(string parameterName, ref object goalValue, object eventValue)
      {
          // goalValue holds a comma-separated list of machines already counted. An event for a
          // listed machine returns false and changes nothing; a new machine is appended and
          // returns true. For example, "A,B" with "C" becomes "A,B,C". Starting from the empty
          // string, the first machine gives ",A", because "".Split yields one empty entry.
          if (parameterName == "machine_diff")
          {
              string machine = (string)eventValue;
              string[] machines = ((string)goalValue).Split(',');

              if (machines != null)
              {
                  for (int i = 0; i < machines.Length; i++)
                  {
                      if (machines[i] == machine)
                      {
                          return false; // It is the same machine isn't a new different one
                      }
                  }

                  string[] newMachines = new string[machines.Length + 1];
                  machines.CopyTo(newMachines, 0);
                  newMachines[machines.Length] = machine;
                  goalValue = string.Join(",", newMachines);
                  return true;
              }

              goalValue = machine;
              return true;
          }

          // Every parameter other than "machine_diff" uses the base comparison.
          return base.compareParameter(parameterName, ref goalValue, eventValue);
      }

      public override void UpdateGoal(ref GoalInfo goal)
      {
          //Make sure all parameters are up to date
          if (goal.identifier == "goal_facebook_action" && !goal.completed)
          {
              foreach (string param in goal.ParameterKeys)
              {
                  // The stored task is refreshed to the plugin's current one, so
                  // getTaskLocalization, which runs after the loop and rewrites the description,
                  // picks the matching text.
                  if (param == "FacebookAvailableTask" && goal.parameters[param] != FacebookPlugin.AvailableTask)
                  {
                      goal.parameters[param] = FacebookPlugin.AvailableTask;
                      if(FacebookPlugin.AvailableTask == "task_invite"){
                        goal.description = Localization.Localize("goal_facebook_invite" ,goal.defaultDescription);}
                      else if(FacebookPlugin.AvailableTask == "task_login"){
                        goal.description = Localization.Localize("goal_facebook_connect",goal.defaultDescription);}
                    else{
                        goal.description = Localization.Localize("goal_facebook_loading",goal.defaultDescription);}
                  }
              }
          }

          //Update task description using available parameters
          goal.description = getTaskLocalization(ref goal);
      }
	  
	//Calls to C# - this is essentially our glue code    
		#region CalledByCS


		public override void showDailyGoalWindow()
		{
			// Opens the DailyGoalsWindow popup through ConnectionlessPopupManager, passing 122 and
			// true.
			ConnectionlessPopupManager.EnableWindow<DailyGoalsWindow>(122, true); 
		}
		public override void collectReward(decimal reward)
		{       
			  // The reward goes straight to the player's credits.
			  PlayerScore.Instance.AddCredits(reward,0f);   
		}
		#endregion   


        #region Private Methods
        /// <summary>
        /// Only levels whose IsAvailableRightNow is true are candidates. Random.Range with ints
        /// excludes its upper bound, so the index always falls within the list; an empty list
        /// returns an empty string.
        /// </summary>
        private string getRandomMachine()
      {
          System.Collections.Generic.List<LevelDefinition> levels = new System.Collections.Generic.List<LevelDefinition>();
          foreach (LevelDefinition definition in LevelManager.Instance.levels)
          {
              if (definition.IsAvailableRightNow == true)
              {
                  levels.Add(definition);
              }
          }
          if (levels.Count == 0)
          {
              return string.Empty;
          }
          int index = UnityEngine.Random.Range(0, levels.Count);
          string machineName = levels[index].levelName;
		  
		  return machineName;
      }

      /// <summary>
      /// Puts a space before each capital letter that does not start a word, so "SuperReels"
      /// becomes "Super Reels" and "ABC" becomes "A B C".
      /// </summary>
      private static string defaultMachineName(string key)
      {
          //Basic regex to show a readible machine name (Not localize yet)
          return Regex.Replace(key, @"(\B[A-Z])", " $1");
      }
        #endregion
  }
