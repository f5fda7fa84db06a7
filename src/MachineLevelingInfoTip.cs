/*
 * Shows an info tip listing machine levels and the extra bonus at each, one row per level. The
 * MachineLeveling instance comes either straight from InstantiatorManager in Awake or later
 * through the callback. The callback refreshes the rows on arrival, and OnEnable refreshes them
 * each time the tip is shown. While the tip is enabled, its opening button's collider is disabled.
 */
using UnityEngine;


public class MachineLevelingInfoTip : MonoBehaviour {

	[SerializeField]
	public MachineLevelingInfoTipRow[] rows;

	[SerializeField]
	public bool getMachineNoFromCurrentLevel;
	
	[SerializeField]
	public string machineName;	
	
	[SerializeField]
	public TweenPosition tweenPosition;

	[SerializeField]
	public Collider buttonCollider;

	int machineLvl;
	MachineLeveling machineLeveling;
	
	void Awake()
	{
		machineLeveling = InstantiatorManager.GetInstanceOfType("MachineLeveling", false, onMachineLeveling) as MachineLeveling;
	}
	
	void onMachineLeveling(Component comp)
	{
		machineLeveling = comp as MachineLeveling;
		doRefresh();
	}
	
	void doRefresh() {		
		if(machineLeveling == null){
			return;
		}
		
		// Rows show consecutive levels starting at the machine's current level, or at one below it
		// once AnimateInfoTip has set showPreviousLevels. For example, level 5 with three rows and
		// the flag set gives 4, 5 and 6.
		machineLvl = 
			showPreviousLevels ?
				machineLeveling.getMachineLevel(machineName) - 1 :
				machineLeveling.getMachineLevel(machineName) ;
		Debug.Log("machineLvl = "+ machineLvl);
		for(int i = 0; i < rows.Length; i++){
			rows[i].levelNumber.text = (machineLvl + i).ToString();	
			rows[i].levelCollectValue.text = machineLeveling.getExtraBonusAtLev(machineLvl + i).ToString(Game.numberFormatInt);		
			Debug.Log("machineLvl = "+ machineLeveling.getExtraBonusAtLev(machineLvl + i).ToString(Game.numberFormatInt));		
		}
	}

	bool showPreviousLevels = false;
	void OnDisable()
	{
		buttonCollider.enabled = true;
		showPreviousLevels = false;
	}
	
	void OnEnable () {
		buttonCollider.enabled = false;
		if ((bool)tweenPosition) {
			tweenPosition.Reset();
		}
		if(getMachineNoFromCurrentLevel)
			machineName = Game.levelName;
		doRefresh();
	}
	
	public void AnimateInfoTip(){	
		Debug.Log ("Animate info tip!");
		OtherWindowsManager.Instance.ShowWindow( this.gameObject );
		// Set only after ShowWindow returns, so any refresh run during that call still reads the
		// earlier value.
		showPreviousLevels = true;
		tweenPosition.Play(true);
	}
}
