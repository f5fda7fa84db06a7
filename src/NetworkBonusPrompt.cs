/*
 * A click on the more-games option sets a static flag, cancels the OOC flow and fires the
 * back-to-menu button. The flag resets on each enable, and disabling the prompt shows an OOCFlow
 * ad when that flow exists.
 */
using UnityEngine;

public class NetworkBonusPrompt:MonoBehaviour {

    public static bool TransportingToNetworkBonus = false; 

    void OnEnable()
    {
        TransportingToNetworkBonus = false;
    }

    void OnDisable()
    {
        if(OOCFlow.Instance != null)
            OOCFlow.Instance.DisplayAd();
    }

    void onMoreGamesClicked()
    {
        TransportingToNetworkBonus = true;
        if (OOCFlow.Instance != null)
            OOCFlow.Instance.CancelFlow();
        // A ButtonBackToMenu must exist in the scene; its OnClick runs by message rather than by a
        // direct call.
        ButtonBackToMenu button = FindObjectOfType(typeof(ButtonBackToMenu)) as ButtonBackToMenu;
        button.gameObject.SendMessage("OnClick");
    }
}
