/*
 * Shows a self-hiding credit banner. SetQuantity must run before the object is enabled, because
 * OnEnable reads the stored amount into the label and schedules its own deactivation three seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class SubscriptionBanner : MonoSingleton<SubscriptionBanner> {
    [SerializeField]
    private UILabel quantityLabel;

    private decimal quantity;

    public void SetQuantity(decimal quantity)
    {
        this.quantity = quantity;
    }

    private void OnEnable()
    {
        // The "##,##0" format turns 1234567 into 1,234,567 and 0 into 0.
        quantityLabel.text = Localization.Localize("subscription_exclamation_upper", "SUBSCRIPTION!") + "\n+" + quantity.ToString("##,##0") + " " + Localization.Localize(App.StoreConfig.CurrencyTheme.MainCurrencyPrettyName, string.Empty);
        StartCoroutine(Deactivate());
    }

    IEnumerator Deactivate()
    {
        yield return new WaitForSeconds(3f);
        NGUITools.SetActive(gameObject, false);
    }
}
