/*
 * Runs the big reward cloud. On start it builds coin stacks sized from the row the player reached,
 * and it points each stack's collected-coin particle at a tagged scene object. A click stops the
 * background music, plays particles, fades and enlarges every cloud sprite, hides the collect
 * button, and then cashes out the stacks.
 */
using UnityEngine;

public class BigCloudRewardButton : MonoBehaviour {

	public ParticleSystem particles;
	public UISprite[] cloudSprite;
	public Color clickedCloudColor;
	public GeneralCoinStackManager coinStackManager;
	public GameObject collectButton;
	
	CloudManager cloudManager;
	Stairway_GameUI stairway_GameUI;
	
	// Use this for initialization
	public void Start () {
		stairway_GameUI = FindObjectOfType(typeof(Stairway_GameUI)) as Stairway_GameUI;
		cloudManager = FindObjectOfType(typeof(CloudManager)) as CloudManager;
		
		// Clamps the stack preset to the range 1..6. currentRow 0 or 1 gives 1, 4 gives 3, and 9
		// gives 6.
		coinStackManager.BuildStacksPreset(Mathf.Clamp(CloudManager.currentRow - 1, 1, 6));
		
		// If no object carries this tag, the stacks keep whatever particle system they already
		// had.
		GameObject cbutton = GameObject.FindGameObjectWithTag("CoinDestinationParticle");
		if (cbutton) {
			for (int i = 0; i < coinStackManager.coinStacks.Length; i++)
				coinStackManager.coinStacks[i].coinCollectedParticle = cbutton.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
		}
	}
	
	// Update is called once per frame
	public void Update () {
	}
	
	public void OnClick() {
		stairway_GameUI.StopBGMusic();
		particles.Play();
		
		HideCloud();
		
		coinStackManager.CashOutStacks();
	}
	
	public void HideCloud() {
		for (int i = 0; i < cloudSprite.Length; i++) {
			TweenColor.Begin(cloudSprite[i].gameObject, 0.25f, clickedCloudColor).method = UITweener.Method.Linear;
			TweenScale.Begin(cloudSprite[i].gameObject, 0.4f, cloudSprite[i].transform.localScale * 1.3f).method = UITweener.Method.EaseOut;
		}
		NGUITools.SetActive(collectButton, false);
	}
}
