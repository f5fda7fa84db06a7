/*
 * Clubs variant of the level-up banner: when the CLUBS feature exists and is unlocked, it shows
 * club points, skips the glow, and contributes the points to ClubManager instead of crediting
 * coins.
 */
using UnityEngine;

public class ClubsLevelUpFrictionless : LevelupFrictionless
{
	protected override void SetUp()
	{
		if(!FeatureLocker.FeatureExists("CLUBS") 
			|| !FeatureLocker.IsFeatureUnlocked("CLUBS", 12))
		{
			// Hides the banner and leaves rewardAmount unchanged.
			NGUITools.SetActive( tweenPos.gameObject, false );
			return;
		}
		
		NGUITools.SetActive( tweenPos.gameObject, true );
		rewardAmount = ClubManager.ClubPointsEarned_LevelUp;
        amountLabel.text = "+"+rewardAmount.ToString(Game.numberFormatInt);
	}
	
	protected override void PlayCompleteAnimation()
	{
		SlideOut();
		StartCoroutine( CountUp(rewardAmount) ); 
	}
	
	protected override void RewardPlayer()
	{
		if(FeatureLocker.FeatureExists("CLUBS") 
			&& FeatureLocker.IsFeatureUnlocked("CLUBS", 12))
		{
			ClubManager.contribute(ClubManager.ClubPointsEarned_LevelUp, ContributionCondition.LEVEL_UP, false);
		}
	}
}
