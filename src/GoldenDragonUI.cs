/*
 * Drives the bonus-round orb display: when a spin starts, the grid orbs are labelled from the
 * machine's multiplier list and the orb matching the current multiplier is animated out of the
 * grid. OnFocusComplete then hides that orb in the grid, shows the center orb and plays a flame
 * blast tinted with the orb's color. When the spin ends or the object is disabled, UnFocusOrb
 * reverses those steps. focusedOrb is the shared state between these steps, and the grid is
 * repositioned after every change in which orbs are shown.
 */
using System;
using System.Linq;
using UnityEngine;

public class GoldenDragonUI : MonoSingleton<GoldenDragonUI>
{
    public UIRadialGrid radialGrid;
    /// <summary>
    /// Grid orbs; only the first freegameLineMultList.Count of them are shown, and the rest are
    /// hidden.
    /// </summary>
    public GoldenDragonOrb[] dragonOrbs = new GoldenDragonOrb[6];
    public GoldenDragonOrb centerOrb;

    public ParticleSystem flameBlast;
    public GameObject fireLight;
    public ParticleSystem flameTails;
    public ParticleSystem flameBody;
    public ParticleSystem flameArea;

    public UILabel infoLabel;

    /// <summary>
    /// The one orb currently lifted out of the grid, or null when none is; UnFocusOrb does nothing
    /// while it is null.
    /// </summary>
    private GoldenDragonOrb focusedOrb;
    private GoldenDragonSlotMachine goldenDragonMachine;            // reference to machine

    void Awake()
    {
        // cached reference for easy access
        Initialize();
    }

    void OnEnable()
    {
        OnSpinStarted();
    }

    void OnDisable()
    {
        UnFocusOrb();
    }

    private void Initialize()
    {
        // The `as` cast yields null when the engine's machine is another type; because Awake runs
        // before OnEnable, this is set before the first OnSpinStarted.
        goldenDragonMachine = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine as GoldenDragonSlotMachine;
        
        // Observers are registered by method name, so renaming OnSpinStarted or OnSpinEnded stops
        // these notifications from arriving.
        NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
        
        CenterOrbActive(false);
    }

    //Check for orb focus within the array makes sure that the orb isn't duplicated if the user
    //spins orbs and before the spin is done, the user taps on it
    //NOTE: Only to be called within FreeSpins playState, will create unintended effects if otherwise
    // arg: GoldenDragonOrb orb - the orb we want to make focused
    public void FocusOrb(GoldenDragonOrb orb)
    {
        // Clears the animation on every grid orb first, so at most one orb animates at a time.
        UnFocusAll();

        // When no orb matches the multiplier, nothing is focused and the info label stays as it
        // is.
        if (orb == null) return;

        focusedOrb = orb;
        focusedOrb.Animate(true);

        centerOrb.SetUpLabel(goldenDragonMachine.freegameLineMult);

        // Invoke looks the method up by its string name after 0.2 seconds; a rename would silently
        // stop the label from hiding.
        Invoke("yieldInfoOff", .2f);
    }

    // Since we only have one focus orb at any given moment, we can always use the focusedOrb as the UnFocused orb
    // any other orbs that were bumped while animated need to be taken out of the grid, hence the UnFocusAll
    // Also make sure this is not called for a MaybeGetFreeSpinsState State, as that might make multiple orb figures
    public void UnFocusOrb()
    {
        if (focusedOrb == null) return;

        // The orb is restored to the grid before the center orb is hidden and all orbs are
        // unanimated; focusedOrb is cleared before the reposition, so the grid lays out the full
        // set again.
        focusedOrb.SetActive(true); // return focused orb to grid
        Invoke("yieldInfoOn", .2f);
        
        CenterOrbActive(false); // hide the center orb

        UnFocusAll();           // force unanimate orbs within grid

        BlastEffect(false);     // clean up effect

        focusedOrb = null;      // clean up

        RepositionGrid();       // move orbs that were displaced
    }

    /// <summary>
    /// Needs focusedOrb to be set, because BlastEffect reads its effectColor through
    /// SetEffectColors.
    /// </summary>
    public void OnFocusComplete()
    {
        CenterOrbActive(true);
        focusedOrb.SetActive(false);

        BlastEffect(true);
        RepositionGrid();
    }

    private void UnFocusAll()
    {
        for (int i = 0; i < dragonOrbs.Length; i++)
        {
            dragonOrbs[i].Animate(false);
        }
    }
    

    public void ShowWindow()
    {
        NGUITools.SetActive(gameObject, true);
    }

    public void CloseWindow()
    {
        NGUITools.SetActive(gameObject, false);
    }

    // Updating Orbs with the amount of mutlipliers we have, done at beginning of the freeSpins session since the array
    // Will not exceed 6
    // Also sets the number patch for each orb
    private void UpdateOrbs()
    {
        for (int i = 0; i < dragonOrbs.Length; i++)
        {
            // if the index is greater than the items in the multiplierArray do not update and do not activate the orbs
            if (i < goldenDragonMachine.freegameLineMultList.Count)
            {
                dragonOrbs[i].SetUpLabel(goldenDragonMachine.freegameLineMultList[i]);
                dragonOrbs[i].SetActive(true);
            }
            else dragonOrbs[i].SetActive(false);

        }

        centerOrb.SetUpLabel(goldenDragonMachine.freegameLineMult);

        RepositionGrid();
    }

    private void ResetOrbs()
    {
        CenterOrbActive(false);
        for (int i = 0; i < dragonOrbs.Length; i++)
        {
            dragonOrbs[i].SetActive(false);
        }

        RepositionGrid();
    }

    // effect color changes based on current multiplier of the orbs
    private void SetEffectColors()
    {
        flameBody.startColor = focusedOrb.effectColor;
        flameBlast.startColor = focusedOrb.effectColor;
        flameTails.startColor = focusedOrb.effectColor;
        flameArea.startColor = focusedOrb.effectColor;
    }

    // notifications functions
    private void OnSpinStarted()
    {
        UpdateOrbs();

        FocusOrb(FindOrbFromMultiplier(goldenDragonMachine.freegameLineMult));
    }

    private void OnSpinEnded()
    {
        UnFocusOrb();
    }

    //looks for the matching orb bas ed on multiplier, since it should be unique, it'll be properly represented
    private GoldenDragonOrb FindOrbFromMultiplier(int multi)
    {
        for (int i = 0; i < dragonOrbs.Length; i++)
        {
            // Returns the first orb with this multiplier, or null, which FocusOrb treats as
            // nothing to focus.
            if (dragonOrbs[i].multiplier == multi) return dragonOrbs[i];
        }
        return null;
    }

    #region Effects
    private void RepositionGrid()
    {
        radialGrid.Reposition();
    }

    private void BlastEffect(bool isActive)
    {
        // if turning on blast effect, gets the effect color and plays particles, call oneshot sound
        if (isActive)
        {
            SetEffectColors();

            flameBlast.Play();
            flameArea.Play();

            MonoSingleton<SlotsSounds>.Instance.PlaySound(MonoSingleton<SlotsSounds>.Instance.rewards.multiplierChange,
                                                        "UI",
                                                        false);
        }
        else flameArea.Stop();

        NGUITools.SetActive(fireLight, isActive);
    }

    private void InfoLabelVisbility(bool isActive)
    {
        NGUITools.SetActive(infoLabel.gameObject, isActive);
    }
    private void yieldInfoOff() { InfoLabelVisbility(false); }
    private void yieldInfoOn() {InfoLabelVisbility(true); }

    private void CenterOrbActive(bool isActive)
    {
        centerOrb.SetActive(isActive);
    }

    #endregion
}
