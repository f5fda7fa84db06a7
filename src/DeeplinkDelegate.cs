using UnityEngine;
using System.Collections.Generic;

public class DeeplinkDelegate : MonoBehaviour
{
    void Awake()
    {
        Object.DontDestroyOnLoad(gameObject);
        gameObject.name = "DeeplinkDelegate";

        NotificationCenter.DefaultCenter.AddObserver(this, "OnDeeplinkNotification");
    }

    void OnDestroy()
    {
        if (Application.isPlaying)
        {
            NotificationCenter.DefaultCenter.RemoveObserver(this, "OnDeeplinkNotification");
        }
    }

    void Start()
    {
        QueryDeeplinkComponent();
    }

    void OnDeeplinkNotification()
    {
        QueryDeeplinkComponent();
    }

    void QueryDeeplinkComponent()
    {
        if (DeeplinkComponent.MustUpdate)
        {
            DeeplinkComponent.MustUpdate = false;
            UpdateAppPrompt.Show(Localization.Localize("update_to_claim_gift", string.Empty), Localization.Localize("OK", string.Empty), GetStoreURL(), false);
        }
        else
        {
            if (DeeplinkComponent.CurrentReward != null && DeeplinkComponent.CurrentReward.Count > 0)
            {
                ShowRewards();
            }
            if (DeeplinkComponent.Promo != null)
            {
                ShowPromo();
            }
            if (DeeplinkComponent.Scene != null)
            {
                ShowScene();
            }
            if (DeeplinkComponent.Modifier != null)
            {
                ApplyInGameModifier();
            }
        }
    }

    void ShowRewards()
    {
        if (StoreViewUI.GetInstance() != null)
        {
            Invoke("ShowRewardsDelayed", 1);
        }
        else
        {
            Invoke("ShowRewards", 3);
        }
    }

    void ShowPromo()
    {
        if (MonoSingleton<SaleWindowManager>.Instance != null)
        {
            Invoke("ShowPromoDelayed", 1);
        }
        else
        {
            Invoke("ShowPromo", 3);
        }
    }

    void ShowScene()
    {
        if (ShowSceneManager.ShowScene(DeeplinkComponent.Scene))
        {
            Invoke("ShowSceneCallback", 1);
        }
        else
        {
            Invoke("ShowScene", 3);
        }
    }

    void ShowRewardsDelayed()
    {
        StoreViewUI.GetInstance().ShowReceipts(DeeplinkComponent.CurrentReward, false);
        DeeplinkComponent.CurrentReward = null;
    }

    void ShowPromoDelayed()
    {
        MonoSingleton<SaleWindowManager>.Instance.SetSaleAndShow(DeeplinkComponent.Promo);
        DeeplinkComponent.Promo = null;
    }

    void ShowSceneCallback()
    {
        DeeplinkComponent.Scene = null;
    }

    void ApplyInGameModifier()
    {
        switch (DeeplinkComponent.Modifier)
        {
            case "tournaments":
                MonoSingletonSelfGenerating<GameplayModifiers>.Instance.SetModifier(string.Empty, 24);
                break;
            case "house_prize":
                MonoSingletonSelfGenerating<GameplayModifiers>.Instance.SetModifier("mod_2x_house_prize", 24);
                break;
            case "unlock":
                MonoSingletonSelfGenerating<GameplayModifiers>.Instance.SetModifier("mod_unlock_all_machines", 24);
                break;
        }
        DeeplinkComponent.Modifier = null;
    }

    #region P31Backend
    private static Dictionary<string, int> lg;

    static string GetStoreURL()
    {
		string storeKeyName = "android_url";
#if UNITY_ANDROID
		storeKeyName = "android_url";
#elif UNITY_IPHONE
		storeKeyName = "iphone_url";
#endif
		// Get the knob for this object
        return App.Storage.getKnobs().getUpdatePromptConfiguration().getString(storeKeyName, string.Empty);
    }
    #endregion
}
