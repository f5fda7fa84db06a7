/*
 * Drives one node on the level-progress map: it shows the node's number, one of three state
 * visuals (empty, current, complete) or an idol visual for milestone levels, and plays star
 * particles, a punch-scale tween and a timed centering effect. SetLabel stores the number that the
 * idol logic reads, so it should be called before SetState. For idol nodes, checkCurrIdol
 * classifies a level by its number. getIdolBonus replays every level up to this node to total the
 * bonus of that type. setIdolSprite and getIdolDetails turn the result into a sprite and a
 * localized text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIMapNode : MonoBehaviour {
	
	public NodeState nodeState;			// State of current node
	public UILabel nodeNumberLabel;		// Node level number

	public float punchDelay = 0;							// Scale tween Delay
	public Vector3 punchScalar = new Vector3 (1.3f, 1.3f, 1.3f);		// Scale tween size
	public float time = 0.8f;								// Scale tween time
	public bool ignoreTimeScale = true;			

	public ParticleSystem particleSystem;	// Particle System do do stars
	public UICenterOnChild centerOnChild;
	public GameObject idolGroup;		// Group that contains idol and bg
	public UISprite idolSprite;			// Sprite idol that displays node type
	public bool isIdol;					// Flag that determines if a node is an idol or not
	private GoTweenConfig punchConfig; 	// Tween config for punch scaling nodes
	/// <summary>
	/// Indexed by GetNodeFromState: element 0 is the EMPTY visual, 1 is CURRENT and 2 is COMPLETE,
	/// so the array needs at least three entries.
	/// </summary>
	public GameObject[] stages = new GameObject[3];	// 3 stages of a node contained in one object

	private enum IdolType {
		RUBY_MULT,
		DECR_BONUS_TIMER,
		INCR_BONUS,
		BONUS_PURCHASE,
		NONE
	};

	private int nodeNum = 0;			// Current Node

	// Node State (first set by calling initNodeColors)
	public enum NodeState {
		EMPTY,
		CURRENT,
		COMPLETE
	}

	public int NodeNumber
	{
		get {return nodeNum;}
		set {nodeNum = value;}
	}

	// Use this for initialization
	void Awake () 
	{
		// Replaces any value assigned in the inspector with the UICenterOnChild on this same
		// GameObject.
		centerOnChild = GetComponent<UICenterOnChild> ();
	}
	
	//Killall tweens when destroying this object
	void OnDestroy ()
	{
		// Stops a running punch tween, which targets this transform, from updating after the
		// object is gone.
		Go.killAllTweensWithTarget (transform);
	}
	
	// Set node state color
	public void SetState(NodeState state)
	{
		nodeState = state;
		ChangeStages (nodeState);
	}
	
	// Set node state label
	public void SetLabel(int num)
	{
		nodeNum = num;
		nodeNumberLabel.text = nodeNum.ToString ();

	}
	
	// Play particle system (stars)
	public void PlayParticles()
	{
		particleSystem.Play ();
	}
	
	// Punch scale this node widget
	public void PunchScale()
	{
		// The config is built on the first call and reused by later punches; the false argument
		// makes punchScalar an absolute target scale rather than an offset.
		if (punchConfig == null) punchConfig = new GoTweenConfig () 
										.scale (punchScalar, false)
										.setEaseType (GoEaseType.Punch)
										.onComplete ((punchComplete) => {PunchScaleComplete();});
		
		Go.to (transform, time, punchConfig);
	}
	
	// Toggle center to child script
	public IEnumerator ToggleCenterOnChild (float delay)
	{
		// Must be started with StartCoroutine; centering stays on only for the given number of
		// seconds, then switches off again.
		centerOnChild.enabled = true;
		yield return new WaitForSeconds (delay);
		centerOnChild.enabled = false;
	}
	
	// Fires when punch tween complete
	void PunchScaleComplete()
	{
	}

	#region Node State Coloring beta
	
	// Chang node state, by setting it to the appropriate stage
	void ChangeStages(NodeState state)
	{
		// Idol nodes ignore the state: all three stage objects are hidden and the idol group is
		// shown instead, but only when both the group and the sprite are assigned.
		if (!isIdol) {
			GameObject nodeState = GetNodeFromState (state);
			for (int i = 0; i < stages.Length; i++) {
				if (nodeState == stages [i]) {
					NGUITools.SetActive (stages [i], true);
				} else {
					NGUITools.SetActive (stages [i], false);
				}
			}
			if (idolGroup) {
				NGUITools.SetActive (idolGroup, false);
			}
		} else {
			for (int i = 0; i < stages.Length; i++) {
				NGUITools.SetActive (stages [i], false);
			}
			
			if (idolGroup && idolSprite) {
				setIdolSprite(idolSprite);
				NGUITools.SetActive (idolGroup, true);
			}
		}
	}
	
	// Change node state depending on its enum state
	GameObject GetNodeFromState(NodeState state)
	{
		GameObject node = null;
		// A state outside the three cases leaves node null, so ChangeStages then hides every
		// stage.
		switch (state) {
		case NodeState.EMPTY: 
			node = stages[0];
			break;
		case NodeState.CURRENT:
			node = stages[1];
			break;
		case NodeState.COMPLETE:
			node = stages[2];
			break;
		}
		return node;
	}

	/// <summary>
	/// Checks the type of the idols.
	/// </summary>
	/// <returns>The idol type if levelNum is that idol bonus</returns>
	private IdolType checkCurrIdol(int levelNum) {
		bool isRubyMult = false;
		bool isTimeDecrement = false;
		bool isBonusIncrement = false;
		bool isPurchaseIncrement = false;
		// Idol's exist every 10 nodes
		if (levelNum % 10 == 0) {
			switch (levelNum) {
			case 30:
			case 150:
			case 300:
			case 450:
			case 600:
			case 750:
			case 900:
				isTimeDecrement = true;
				break;
			case 70:
			case 200:
			case 350:
			case 500:
			case 650:
			case 800:
			case 950:
				isBonusIncrement = true;
				break;
			case 100:
			case 250:
			case 400:
			case 550:
			case 700:
			case 850:
			case 1000:
				isPurchaseIncrement = true;
				break;
			}

			isRubyMult = !(isTimeDecrement || isBonusIncrement || isPurchaseIncrement);

			if (isTimeDecrement) {
				return IdolType.DECR_BONUS_TIMER;
			} else if (isBonusIncrement) {
				return IdolType.INCR_BONUS;
			} else if (isPurchaseIncrement) {
				return IdolType.BONUS_PURCHASE;
			} else {
				return IdolType.RUBY_MULT;
			}
		} else {
			return IdolType.NONE;
		}
	}

	/// <summary>
	/// Gets the total idol bonus the player is entitled to after passing a certain threshold
	/// </summary>
	/// <returns>The idol bonus.</returns>
	private decimal getIdolBonus() {
		int tempNodeNumber = 0;

		//Starting times for each bonus
		decimal tempTimeDecrement = new decimal (14400); // 4 hours
		decimal tempBonusIncrement = new decimal (1);
		decimal tempPurchaseIncrement = new decimal (0);
		decimal tempRubyMult = new decimal (1);

		// Steps through every level from 1 to NodeNumber so that each earlier milestone of a type
		// adds to that type's running total. Only the total matching this node's own type is
		// returned, and a non-milestone node gets 0.
		while ( tempNodeNumber < NodeNumber ) {
			tempNodeNumber++;

			switch (checkCurrIdol(tempNodeNumber)) {
			case IdolType.DECR_BONUS_TIMER:
				// Traced over the timer levels, the value goes 30 to 12600, 150 to 12000, 300 to
				// 11400, 450 to 10200, 600 to 9600, 750 to 9300 and 900 to 9000 seconds.
				if (tempTimeDecrement > new decimal(12600)) { // 3.5 Hours
					tempTimeDecrement -= new decimal(1800); // 30 minutes
				} else if (tempTimeDecrement > new decimal(11400)) { // 3.1666 Hours
					tempTimeDecrement -= new decimal(600); // 10 minutes
				} else if (tempTimeDecrement > new decimal(10200)) { // 2.8O Hours
					tempTimeDecrement -= new decimal(1200); // 20 minutes
				} else if (tempTimeDecrement > new decimal(9600)) { // 2.666 Hours
					tempTimeDecrement -= new decimal(600); // 10 minutes
				} else {
					tempTimeDecrement -= new decimal(300); // 5 minutes
				}
				break;
			case IdolType.INCR_BONUS:
				// Grows in steps of 0.5 until it reaches 4, then by 1: level 70 gives 1.5, 800
				// gives 4.0 and 950 gives 5.0.
				if (tempBonusIncrement < new decimal(4)) {
					tempBonusIncrement += new decimal(0.5);
				} else {
					tempBonusIncrement += new decimal(1);
				}
				break;
			case IdolType.BONUS_PURCHASE:
				// The first purchase milestone lifts the value to 0.1 before the 0.05 step, so
				// level 100 gives 0.15 and level 250 gives 0.20.
				if (tempPurchaseIncrement < new decimal(0.1)) {
					tempPurchaseIncrement = new decimal(0.1);
				}
				tempPurchaseIncrement += new decimal(0.05);
				break;
			case IdolType.RUBY_MULT:
				// Counts ruby milestones on top of a base of 1: level 10 gives 2, 20 gives 3 and
				// 40 gives 4, because 30 is a timer level.
				tempRubyMult += 1;
				break;
			}
		}

		switch (checkCurrIdol(NodeNumber)) {
		case IdolType.DECR_BONUS_TIMER:
			return tempTimeDecrement;
		case IdolType.INCR_BONUS:
			return tempBonusIncrement;
		case IdolType.BONUS_PURCHASE:
			return tempPurchaseIncrement;
		case IdolType.RUBY_MULT:
			return tempRubyMult;
		default:
			return new decimal (0);
		}
	}

	/// <summary>
	/// Sets the idol sprite.
	/// </summary>
	/// <param name="idolSpriteToSet">Idol sprite.</param>
	public void setIdolSprite(UISprite idolSpriteToSet) {
		switch (checkCurrIdol (NodeNumber)) {
		case IdolType.DECR_BONUS_TIMER:
			idolSpriteToSet.spriteName = "idol_bonus_timer_decr";
			break;
		case IdolType.INCR_BONUS:
			idolSpriteToSet.spriteName = "idol_bonus_incr";
			break;
		case IdolType.BONUS_PURCHASE:
			idolSpriteToSet.spriteName = "idol_purchase_bonus";
			break;
		case IdolType.RUBY_MULT:
			int tempNodeNum = NodeNumber;
			// Reduces the number to its leading digit to pick one of four sprites: 40 becomes 4
			// and gives idol_ruby_mult_1, while 120 becomes 1 and gives idol_ruby_mult_2. A NONE
			// node keeps its current sprite name.
			while (tempNodeNum >= 10) {
				tempNodeNum = tempNodeNum / 10;
			}
			idolSpriteToSet.spriteName = "idol_ruby_mult_" + (tempNodeNum % 4 + 1);
			break;
		}
		
		idolSpriteToSet.MakePixelPerfect ();
	}

	/// <summary>
	/// Gets the idol bonus description.
	/// </summary>
	/// <returns>The idol details.</returns>
	public string getIdolDetails() {
		switch (checkCurrIdol (NodeNumber)) {
		case IdolType.DECR_BONUS_TIMER:
			double tempTimerAmount = (double)getIdolBonus ();
			// The Hours component is enough here because the timer starts at 14400 seconds and
			// only decreases; for example, level 900 shows 02:30:00.
			return Localization.Localize ("idol_decr_bonus_timer") + ": " + TimeSpan.FromSeconds (tempTimerAmount).Hours.ToString("D2") + ":" + TimeSpan.FromSeconds (tempTimerAmount).Minutes.ToString("D2")  + ":" + TimeSpan.FromSeconds (tempTimerAmount).Seconds.ToString("D2");
		case IdolType.INCR_BONUS:
			return Localization.Localize ("idol_incr_bonus") + ": " + getIdolBonus() + "x";
		case IdolType.BONUS_PURCHASE:
			// The bonus is stored as a fraction, so 0.15 is shown as 15 percent.
			return Localization.Localize ("idol_bonus_purchase") + ": +" + (getIdolBonus() * 100) + "%";
		case IdolType.RUBY_MULT:
			return Localization.Localize ("idol_ruby_mult") + ": " + getIdolBonus() + "x";
		default:
			return string.Empty;
		}
	}
	#endregion
}
