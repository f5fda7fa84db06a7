/*
 * Drives the daily goals popup. On enable it refreshes DailyGoalsManager and hides itself if the
 * manager is not initialized; otherwise it sets the collect button from the completed goal count.
 * Collecting pays out through the manager, posts UpdatePlayerStats, plays a coin count-down and
 * closes the window three seconds later. Update shows the manager's remaining time every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DailyGoalsWindow : MonoBehaviour 
{
		public int creditAnimValue { get; set; }

		public UILabel collectButtonLabel;
		public UILabel collectButtonLabelAmount;
		public UILabel timerLabel;
		public UIButton collectButton;
		public GameObject waitingGroup;
		DailyGoalsManager DGManager;
		bool collected;
		public ParticleSystem coinSystem;
		public ParticleSystem flashSparkle;
		
		public AudioClip goalCheckedOffSound;
		public AudioClip goalColllectedSound;
  
		/// <summary>
		/// The refresh runs before isInitialized is checked, so the check sees the refreshed state.
		/// </summary>
		void OnEnable()
		{
			//Singleton Banner Manager For Daily Goals
			DGManager = MonoSingletonSelfGenerating<DailyGoalsManager>.Instance;
			DGManager.RefreshDailyGoals();
			
			if (!DGManager.isInitialized)
			{
				NGUITools.SetActive(gameObject, false);
				return;
			}
			
			collected = DGManager.RewardCollected;
			collectButtonLabelAmount.text = DGManager.TotalReward.ToString();
			collectButtonCheck();
		}

		/// <summary>
		/// The reward needs exactly three completed goals. With fewer, the button reads "continue"
		/// and stays enabled, and pressing it just closes the window through collectReward. Any
		/// completed goal schedules the check-off sound 1.4 s later, cancelling one still pending
		/// so it plays only once.
		/// </summary>
		bool collectButtonCheck()
		{
			int completedGoals = DGManager.completedGoals; 
			bool allComplete =  completedGoals == 3;
			
			if (collected)
			{
				collectButtonLabel.text = Localization.Localize("collected");
				collectButton.isEnabled = false;
			}
			else if (!collected &&  allComplete )
			{
				collectButtonLabel.text =  Localization.Localize("collect_lower");
				collectButton.isEnabled = true;
			}
			else if(!collected &&  !allComplete )
			{
				collectButtonLabel.text = Localization.Localize("continue");
				collectButton.isEnabled = true;
			}
			
			if(completedGoals > 0)
			{
				CancelInvoke("PlayGoalCompleteSound");
				Invoke("PlayGoalCompleteSound",1.4f);
			}
			return allComplete;
		}
		
		void OnDisable ()
		{
			CancelInvoke("PlayGoalCompleteSound");
		}
		
		private void PlayGoalCompleteSound()
		{
			SoundManager.PlaySFX(goalCheckedOffSound);
		}
		
		void collectReward ()
		{
			// This call to collectButtonCheck schedules the sound again. The later call, made
			// after collected is set, relabels the button "collected" and disables it.
			if (!collected && collectButtonCheck() )
			{
				DGManager.collectReward();
				NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
				collected = true;
				CollectEffect();
				collectButtonCheck();
				StartCoroutine(waitForTimeout(3f));
				SoundManager.PlaySFX(goalColllectedSound);
			}
			else
			{
				NGUITools.SetActive(gameObject, false);
			}
		}
		
		IEnumerator waitForTimeout(float seconds)
		{
			yield return new WaitForSeconds(seconds);
			NGUITools.SetActive(gameObject, false);
		}

		void CollectEffect()
		{
			flashSparkle.Play(true);
			
			creditAnimValue = (int)DGManager.TotalReward;
			
			// Tweens creditAnimValue from the reward down to 0 over one second. Each update emits
			// one coin particle and writes the current value, so the amount label counts down.
			var config = new GoTweenConfig().intProp("creditAnimValue", 0).onUpdate(animUpdate =>  {
			 	EmitCoin(creditAnimValue);
			});
			Go.to(this, 1.0f, config);
		}
		
		void EmitCoin (int val)
		{
			coinSystem.Emit(1);
			collectButtonLabelAmount.text = val.ToString();
		}

		void Update ()
		{
			TimeSpan dt = DGManager.remainTime();
			// Formats as H:MM:SS; for example, 5 h 7 min 3 s shows as 5:07:03.
			timerLabel.text = dt.Hours.ToString() + ":" + dt.Minutes.ToString("00") + ":" + dt.Seconds.ToString("00");
		}
		
}
