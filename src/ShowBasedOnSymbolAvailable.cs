/*
 * At startup, hides this object when the chosen feature is missing from the current machine: a
 * named symbol, keys, the bible jackpot or a progressive jackpot. It never activates anything, so
 * when the feature is present the object is left as it is.
 */
using UnityEngine;

public class ShowBasedOnSymbolAvailable : MonoBehaviour
{
    public enum AvailablityOptions
    {
        CustomSymbolName,
        Keys,
        BibleJackpot,
        ProgressiveJackpot
    }

    public AvailablityOptions checkAvailabilityOf = AvailablityOptions.CustomSymbolName;
    public string symbolName = "wi";

    public void Start()
    {
        switch (checkAvailabilityOf)
        {
            // Asks the engine's machine whether symbolName is available.
            case AvailablityOptions.CustomSymbolName:
                if (!MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.IsSymbolAvailable(symbolName))
                {
                    NGUITools.SetActive(gameObject, false);
                }
                break;
            case AvailablityOptions.Keys:
                if (!MonoSingletonSelfGenerating<SlotsEngine>.Instance.hasKeys)
                {
                    NGUITools.SetActive(gameObject, false);
                }
                break;
            case AvailablityOptions.BibleJackpot:
                if (!MonoSingletonSelfGenerating<SlotsEngine>.Instance.hasBibleJackpot)
                {
                    NGUITools.SetActive(gameObject, false);
                }
                break;
            case AvailablityOptions.ProgressiveJackpot:
                // This case reads the level definition instead of the engine.
                if (!LevelManager.CurrentLevel.progressiveJackPot)
                {
                    NGUITools.SetActive(gameObject, false);
                }
                break;
        }
    }
}
