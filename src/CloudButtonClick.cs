/*
 * Handles a click on one cloud. It reads the value from the parent CloudButton and adds it to the
 * win total. A zero value flags game over and opens results. It shows the win or lost panel, then
 * sends "CloudPicked" plus the parent's name up the hierarchy. Finally it plays particles and,
 * after 0.25 s, fades and enlarges the sprite.
 */
using UnityEngine;

public class CloudButtonClick : MonoBehaviour {

	public ParticleSystem particles;
	public UISprite cloudSprite;
	public Color clickedCloudColor;
	CloudButton cloudButton;
	Stairway_GameUI stairway_GameUI;
	
	// Use this for initialization
	public void Start () {
		stairway_GameUI = FindObjectOfType(typeof(Stairway_GameUI)) as Stairway_GameUI;
		// The CloudButton must sit on the direct parent, because OnClick reads its creditValue.
		cloudButton = transform.parent.GetComponent(typeof(CloudButton)) as CloudButton;
		if (!cloudButton) {
			Debug.LogError("Could not find button parent...");
		}
	}
	
	// Update is called once per frame
	public void Update () { }	
	
	/// on button pressed
	public void OnClick () {
		
		string buttonName = transform.parent.gameObject.name;
		
		stairway_GameUI.AddWin(cloudButton.creditValue);
		
		// GameOver is set before the CloudPicked message goes out, so CloudManager sees a losing
		// pick as game over and takes neither of its scroll branches.
		if (cloudButton.creditValue == 0) {
			CloudManager.GameOver = true;
		}
		
		if (cloudButton.creditValue == 0) //Lost
	    	stairway_GameUI.ShowResults();
		
		stairway_GameUI.PlayResult(cloudButton.creditValue);
		
		// CloudRow.Init names clouds "1".."4", so this sends CloudPicked1..CloudPicked4.
		// SendMessageUpwards reaches the matching methods on this object and on every ancestor,
		// including CloudRow and CloudManager.
		gameObject.SendMessageUpwards("CloudPicked"+buttonName);
 		
		particles.Play();
		cloudSprite.depth = 0;
		
		Invoke("HideCloud",0.25f);
	}
	
	public void HideCloud() {
		TweenColor.Begin(cloudSprite.gameObject, 0.25f, clickedCloudColor).method = UITweener.Method.Linear;
		TweenScale.Begin(cloudSprite.gameObject, 0.4f, cloudSprite.transform.localScale * 1.3f).method = UITweener.Method.EaseOut;
	}
}
