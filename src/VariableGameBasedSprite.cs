/*
 * Picks the sprite or texture that shows a currency icon from an icon type and a size number. It
 * applies the result to a UISprite, or to a UITexture when there is no UISprite. ChangeSprite caps
 * and stores the inputs, and builds the name in selectIcon. It can point the sprite at a reference
 * atlas redirected to the theme's atlas before setting the name. Start sets the icon once, and
 * later enables set it again only when setSpriteOnEnable is on. The script also runs in the
 * editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class VariableGameBasedSprite : MonoBehaviour
{
    public enum VariableSpriteType
    {
        credits,
        keys,
        eggs,
        powerups,
        flat,
        face,
    }

    [SerializeField]
    VariableSpriteType iconType;

    /// <summary>
    /// ChangeSprite caps this number at 6, and 0 makes selectIcon return the bare type name.
    /// </summary>
    [SerializeField]
    int spriteSuffixNumber = 1;

    private UISprite _icon;
    UISprite icon
    {
        get
        {
            if (!_icon)
            {
                _icon = GetComponent<UISprite>();
            }
            return _icon;
        }
    }

    private UITexture _texture;
    UITexture texture
    {
        get
        {
            if (!_texture)
            {
                _texture = GetComponent<UITexture>();
            }
            return _texture;
        }
    }

    [Tooltip("Sets sprite on enable (every time), if off it will only be set once on Start()")]
    public bool setSpriteOnEnable = true;

    public bool makePixelPerfect = true;

    public bool useCurrencyAtlas = true;

    /// <summary>
    /// Stops OnEnable from setting the sprite before Start has set it the first time.
    /// </summary>
    bool firstEnable = true;


    void OnEnable()
    {
        if (setSpriteOnEnable && !firstEnable)
        {
            ChangeSprite(iconType, spriteSuffixNumber);
        }
    }

    void Start()
    {
        ChangeSprite(iconType, spriteSuffixNumber);
        firstEnable = false;
    }

    string selectIcon()
    {
        string name = iconType.ToString();
        string val = string.Empty;
        // 0 skips the naming rules below and returns the enum name itself, such as "keys".
        if (spriteSuffixNumber == 0)
        {
            // custom currency hack
            val = iconType.ToString();
        }
        else
        {
            switch (name)
            {
                case "credits":
                    if (!useCurrencyAtlas)
                    {
                        // Example: credits with number 3 and theme suffix "_gold" give
                        // "sprite_store_credits_3_gold". With the currency atlas the name is
                        // "credits_3".
                        val = "sprite_store_credits_" + spriteSuffixNumber.ToString() + App.StoreConfig.CurrencyTheme.GetCurrencySpriteSuffix();
                    }
                    else
                    {
                        val = "credits_"+spriteSuffixNumber;
                    }
                    break;
                case "keys":
                    // There are only two key sprites. Numbers below 5 give "sprite_store_keys_1",
                    // and 5 or 6 give "sprite_store_keys_6".
                    val = "sprite_store_keys_" + (spriteSuffixNumber < 5 ? "1" : "6");
                    break;
                case "eggs":
                    val = "sprite_store_eggs_1";
                    break;
                case "powerups":
                    val = "sprite_store_powerups_1";
                    break;
                case "flat":
                    if (!useCurrencyAtlas)
                    {
                        // Example: suffix "_gold" gives "Sprite_coinLayingFlat". A suffix with no
                        // mapping is used unchanged.
                        string ssfx = FlatCurrencyNameFromSuffix(App.StoreConfig.CurrencyTheme.GetCurrencySpriteSuffix());
                        val = "Sprite" + ssfx + "LayingFlat";
                    }
                    else
                    {
                        val = "stackable";
                    }
                    break;
                case "face":
                    val = "sprite_face_credits"+App.StoreConfig.CurrencyTheme.GetCurrencySpriteSuffix();
                    break;
            }
        }
        return val;
    }

    string FlatCurrencyNameFromSuffix(string suffix)
    {
        switch (suffix)
        {
            case "":
                return "_credit";
            case "_gold":
                return "_coin";
        }
        return suffix;
    }

    /// <summary>
    /// Any consumable without a matching sprite type falls back to credits.
    /// </summary>
    public static VariableSpriteType ConvertConsumableToSpriteType(Consumable c)
    {
        switch (c)
        {
            case Consumable.credits:
                return VariableSpriteType.credits;
            case Consumable.keys:
                return VariableSpriteType.keys;
            case Consumable.eggs:
                return VariableSpriteType.eggs;
            case Consumable.powerups:
                return VariableSpriteType.powerups;
        }
        return VariableSpriteType.credits;
    }

    public void ChangeSprite(Consumable currency, int suffixNumber = 1)
    {
        VariableSpriteType spriteType = ConvertConsumableToSpriteType(currency);
        ChangeSprite(spriteType, suffixNumber);
    }
    public void ChangeSprite(VariableSpriteType currency, int suffixNumber = 1)
    {
        // The number is capped at 6 with no lower bound, and eggs always use number 1.
        spriteSuffixNumber = Mathf.Min(suffixNumber, 6);
        iconType = currency;
        if (currency == VariableSpriteType.eggs)
        {
            spriteSuffixNumber = 1;
        }
        string newSprite = selectIcon();
        // The UISprite path wins when both components exist. The texture path runs only when there
        // is no UISprite.
        if (icon && !string.IsNullOrEmpty(newSprite))
        {
            if (useCurrencyAtlas && App.StoreConfig.CurrencyTheme.atlas)
            {
                icon.transform.localPosition = new Vector3(icon.transform.localPosition.x, icon.transform.localPosition.y, -20);
                SetReferenceAtlas(App.StoreConfig.CurrencyTheme.atlas);
            }

            icon.spriteName = newSprite;
            // A sprite with no atlas, or an atlas with no replacement, stops here and is never
            // made pixel perfect.
            if (icon.atlas == null || icon.atlas.replacement == null)
            {
                return;
            }
            // Eggs on the currency atlas are resized even when makePixelPerfect is off.
            if (makePixelPerfect || (currency == VariableSpriteType.eggs && useCurrencyAtlas))
            {
                icon.MakePixelPerfect();
            }
        }
        else if (texture && !string.IsNullOrEmpty(newSprite))
        {
            Texture newTexture = GetTexture(iconType, spriteSuffixNumber);
            if (newTexture)
            {
                texture.mainTexture = newTexture;
                if (makePixelPerfect)
                {
                    texture.MakePixelPerfect();
                }
            }
        }
    }

    Texture GetTexture(VariableSpriteType currencyType, int packageScale)
    {
        // Credits come from the theme by package number, and face returns a new empty Texture.
        // Other types load "currencies/<type>" from Resources; a null result leaves the current
        // texture in place.
        if (currencyType == VariableSpriteType.credits)
        {
            return App.StoreConfig.CurrencyTheme.GetCurrencyTexture(packageScale);
        }
        else if (currencyType == VariableSpriteType.face)
        {
            return new Texture();
        }
        else
        {
            string path = "currencies/" + currencyType.ToString();
            Texture Ctexture = Resources.Load(path) as Texture;
            return Ctexture;
        }
    }

    /// <summary>
    /// Allows single sprites to be interchanged with a new atlas, but still behave like an atlas-referencing sprite.
    /// Currency type sprite will need their own entry in the replacement lookup dictionary on the currency_reference_atlas.
    /// </summary>
    void SetReferenceAtlas(UIAtlas currencyAtlas)
    {
        if (icon == null) { return; }

        // If the sprite is not already on the reference atlas, the prefab is loaded from Resources
        // and its UIAtlas assigned. The theme atlas then becomes that atlas's replacement, so the
        // sprite name resolves in the theme atlas.
        if (icon.atlas == null || icon.atlas.name != "Currency_Reference_Atlas")
        {
            GameObject ca = Resources.Load("prefabs/Currency_Reference_Atlas") as GameObject;
            if (ca)
            {
                icon.atlas = ca.GetComponent<UIAtlas>();
            }
            if (icon.atlas == null && Application.isPlaying)
            {
                icon.atlas = new UIAtlas();
            }
        }
        icon.atlas.replacement = currencyAtlas;
    }
}
