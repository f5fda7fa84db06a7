/*
 * Asset describing how the store's main currency looks: display name, number format, stack prefab,
 * atlas sprite names, sprite suffix, particle materials, mesh, textures and colour. Getters return
 * what is configured and log an error when a needed asset is unset, still handing back null.
 */
using UnityEngine;


[System.Serializable]
public class GameCurrencyTheme : ScriptableObject {
	[Header("Currency:")]
	[SerializeField]
	
	private string NumberFormat = "#,##0.00";

	public StoreCurrencySprites mainCurrencyType = StoreCurrencySprites.Coins;

	
	[SerializeField]
	private string mainCurrencyPrettyName = string.Empty;
	public string MainCurrencyPrettyName {
		get { 
			// An empty name falls back to the enum name, so Coins gives "Coins", and that value is
			// cached into the field.
			if(string.IsNullOrEmpty(mainCurrencyPrettyName))
				mainCurrencyPrettyName = mainCurrencyType.ToString();
			
			return mainCurrencyPrettyName;
		}
	}


	[SerializeField]
	[Tooltip("Plug the prefab you would like to see used by GeneralCoinStacks (coinFlat/creditFlat/etc)")]
	private UISprite currencyFlatPrefab;
	public UIAtlas atlas;
	
	[SerializeField]
	private UnityEngine.Material currencyParticleMaterial2D;
	[SerializeField]
	private UnityEngine.Material currencyParticleMaterial3D;
	

	[SerializeField]
	private UnityEngine.Mesh currencyParticleMesh;
	[SerializeField]
	private UnityEngine.Texture2D[] currencyTextures;
	
	[SerializeField]
	private UnityEngine.Color currencyColor = UnityEngine.Color.white;

	[SerializeField]
	private string atlasSpriteNameFormat = "sprite_store_credits_{0}_something";

	public UISprite GetCurrencyStackPrefab(){
		if(currencyFlatPrefab == null){
			Debug.LogError("Did not find " + App.StoreConfig.CurrencyTheme.mainCurrencyType + " Prefab defined in GameCurrencyTheme", this);
		}
		return currencyFlatPrefab;
	}
	
	public UnityEngine.Material GetParticleMaterial2D(){
		if(currencyParticleMaterial2D == null){
			Debug.LogError("No currency 2D material found for " + App.StoreConfig.CurrencyTheme.mainCurrencyType + " - check the GameCurrencyTheme", this);
		}
		return currencyParticleMaterial2D;
	}
	
	public UnityEngine.Material GetParticleMaterial3D(){
		if(currencyParticleMaterial3D == null){
			Debug.LogError("No currency 3D material found for " + App.StoreConfig.CurrencyTheme.mainCurrencyType + " - check the GameCurrencyTheme", this);
		}
		return currencyParticleMaterial3D;
	}
	
	public UnityEngine.Mesh GetParticleMesh(){
		if(currencyParticleMesh == null){
			Debug.LogError("No currency mesh found for " + App.StoreConfig.CurrencyTheme.mainCurrencyType + " - check the GameCurrencyTheme", this);
		}
		return currencyParticleMesh;
	}
	
	public UnityEngine.Color GetCurrencyColor(){
		return currencyColor;
	}
	
	public UnityEngine.Texture2D GetCurrencyTexture(int scale){
		if(currencyTextures.Length < 1){
			Debug.LogWarning("No Currency Textures defined in " + name + " - check GameCurrencyTheme", this);
			return null;
		}
		
		// scale is 1-based and clamped: with three textures, scale 2 uses index 1, scale 5 uses
		// the last texture and scale 0 or below uses the first.
		int index = scale - 1;
		if(index >= currencyTextures.Length) return currencyTextures[currencyTextures.Length - 1];
		if(index < 0) return currencyTextures[0];
		
		return currencyTextures[index];
	}
	
	public string GetCurrencySpriteName(int scale){
		// scale fills the {0} placeholder, so scale 3 inserts "3" into atlasSpriteNameFormat.
		return string.Format(atlasSpriteNameFormat, scale.ToString());
	}

	public string GetCurrencySpriteSuffix() {
		// Credits and any currency not listed get an empty suffix; the others get a fixed
		// underscore suffix.
		switch (mainCurrencyType) {
		case StoreCurrencySprites.Credits:
			return string.Empty;
		case StoreCurrencySprites.Coins:
			return "_gold";
		case StoreCurrencySprites.Chips:
			return "_chips";
		case StoreCurrencySprites.Cash:
			return "_cash";
		case StoreCurrencySprites.GoldChips:
			return "_goldChips";
		}
		return string.Empty;
	}

	public string GetNumberFormat() {
		return NumberFormat;
	}
}
