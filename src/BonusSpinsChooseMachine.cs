/*
 * On enable, allows machines to launch and fills the prompt from the localized choose_a_machine
 * format, using the bonus spin count.
 */
using UnityEngine;

public class BonusSpinsChooseMachine : MonoSingleton<BonusSpinsChooseMachine> {

    public UILabel chooseAMachine = null; // Links.

    private void OnEnable()
    {
        MonoSingleton<MachineStateManager>.Instance.AllowMachineLaunching(true);
        OnLocalize();
    }

    private void OnLocalize()
    {
        if (!SpecialsManager.IsActive(SpecialsManager.extra_bonus_spins))
        {
            chooseAMachine.text = string.Format("[ffffff]" + Localization.Localize("choose_a_machine", string.Empty) + "[-]", Game.numberOfBonusSpins);
        }
        else
        {
            // During the extra bonus spins special, the count is wrapped in tags that end the
            // white colour around it, so the number shows in the label's own colour.
            chooseAMachine.text = string.Format("[ffffff]" + Localization.Localize("choose_a_machine", string.Empty) + "[-]", "[-]" + Game.numberOfBonusSpins + "[ffffff]");
        }
    }
}
