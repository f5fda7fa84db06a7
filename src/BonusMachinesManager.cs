/*
 * Fills a grid of machine entries from LevelManager and MachineLeveling: each index gets its
 * level's sprite name or logo texture, its machine level and its extra bonus, plus a shared total.
 * Activate runs on enable when activateOnEnable is set, or on demand. Collect closes the credits
 * window, shows the gain message with the total bonus, may show an upsell window depending on
 * player level, and opens the bonus spin window. Materials created for the textures are kept so
 * they can be reused and destroyed with the component.
 */
using UnityEngine;



public class BonusMachinesManager : MonoBehaviour {
	
	const float DELAY_COLLECT = 0.1f;
	const float DELAY = 4f;
	
	private LevelManager levelManager; 
	public UISprite[] machinesSprite;
	public UITexture[] machinesTexture;
	public UILabel[] machinesLevel;
	public UILabel[] machinesBonus;
	public UILabel totalBonus;
	
	public GameObject bonusCreditsWindow;
	public GameObject bonusSpinWindow;

	public CreditsGainMessage creditsGainMessage;
	
	[SerializeField] GameObject postBonusUpsellWindow;
	
	public bool activateOnEnable = false;
	
	private Material[] createdMaterials;
	
	void Start () {
	}
	
	void OnDestroy()
	{
		// Holds only materials created by Activate, never ones assigned in the scene.
		if (createdMaterials == null) return;
		for (int i = 0; i < createdMaterials.Length; i++)
		{
			if (createdMaterials[i] != null) Destroy(createdMaterials[i]);
		}
	}
	
	void OnEnable()
	{
		if (activateOnEnable)
		{
			Activate();
		}
	}
	
	public void Activate()
	{
		levelManager = FindObjectOfType(typeof(LevelManager)) as LevelManager;
		MachineLeveling ml = InstantiatorManager.GetInstanceOfType("MachineLeveling", false, null) as MachineLeveling;
		
		if (levelManager && ml != null)
		{
			// Reallocated only when the texture count changes, so repeated activations reuse the
			// same array.
			if (createdMaterials == null || createdMaterials.Length != machinesTexture.Length)
			{
				createdMaterials = new Material[machinesTexture.Length];
			}
			
			// Loops over the length of machinesLevel but indexes every array with l, so the other
			// arrays need at least as many entries; the sprite and texture arrays may be empty.
			for (int l = 0; l < machinesLevel.Length; l++) 
			{
				if(machinesSprite.Length > 0 && machinesSprite[l])
				{
					machinesSprite[l].spriteName = levelManager.levels[l].levelName;
				}
				if (machinesTexture.Length > 0 && machinesTexture[l])
				{
					Material mat;
					// Reuses the material from an earlier activation if it is still assigned;
					// otherwise copies the current material, or builds one from the
					// Unlit/Transparent Colored shader.
					if (createdMaterials[l] != null && machinesTexture[l].material == createdMaterials[l])
					{
						mat = createdMaterials[l];
					}
					else if (machinesTexture[l].material == null)
					{
                        mat = new Material(Shader.Find("Unlit/Transparent Colored"));
					}
					else
					{
					   mat = new Material(machinesTexture[l].material);
					}
					createdMaterials[l] = mat;
					machinesTexture[l].material = mat;
					machinesTexture[l].mainTexture = loadTexture(levelManager.levels[l].levelName);
				}
				if(machinesLevel[l])
				{
					machinesLevel[l].text = ml.getMachineLevel(levelManager.levels[l].levelName).ToString();
				}
				if(machinesBonus[l])
				{
					machinesBonus[l].text = "+" + ml.getExtraBonus(levelManager.levels[l].levelName).ToString();
				}
			}
			
			totalBonus.text = "+" + ml.getTotalBonus().ToString();
		}
	}
	
	public void Close()
	{
		NGUITools.SetActive(this.gameObject, false);
	}
	

	public void Collect()
	{	
		
		NGUITools.SetActive(bonusCreditsWindow, false);

        DelayCollect();

        // Defaults to level 5 unless a PURCHASE BUNDLES feature is registered with its own unlock
        // level.
        int unlockLevel = 5;
        if(FeatureLocker.Instance != null)
        {
            FeatureLocker.LockedFeature lf = FeatureLocker.Instance.GetFeatureFromName("PURCHASE BUNDLES");
            if (lf != null) unlockLevel = lf.unlockLevel;
        }

        if (App.Player.level >= unlockLevel)
        {
            OtherWindowsManager.Instance.ShowWindow(postBonusUpsellWindow);
            GameControlUI.Instance.HideMainMenuUI();
        }

        bonusSpin();
	}

    void bonusSpin()
    {
        OtherWindowsManager.Instance.ShowWindow(bonusSpinWindow);
        GameControlUI.Instance.HideMainMenuUI();

        Game.InitBonusSpins();
    }

	void showCreditsGainMessage()
	{
		OtherWindowsManager.Instance.ShowWindow(creditsGainMessage.gameObject);
	}
	
	void DelayCollect()
	{
		showCreditsGainMessage();
		MachineLeveling ml = InstantiatorManager.GetInstanceOfType("MachineLeveling", false, onMachineLeveling) as MachineLeveling;
		if (ml != null)
		{
			creditsGainMessage.SetValue(ml.getTotalBonus());
		}
	}

	void onMachineLeveling (Component comp)
	{
		creditsGainMessage.SetValue((comp as MachineLeveling).getTotalBonus());
	}

	Texture loadTexture(string machineName)
	{
		Debug.Log("loadTexture " + machineName);
		string game = SlotsApp.getGame().ToString();
		// For example, game X and machine Y load atlas/X/GameLogos/Y from a Resources folder; a
		// missing texture logs an error and returns null.
		string texturePath = "atlas/"+game+"/GameLogos/"+machineName;
		Texture t = Resources.Load(texturePath) as Texture;
		if(t == null) {
			Debug.LogError("could not find: " + texturePath);
		}
		return t;
	}
}
