/*
 * Drives a four-option bonus picker. Each button handler plays the previously chosen button's
 * tween forward, plays the new one backward and writes that option's free-game text into
 * infoLabel. Collect only logs and checks that the GameControlUI singleton exists.
 */
using System;
using UnityEngine;

public class BPartyBonusScreen : MonoBehaviour
{
    /// <summary>
    /// Holds 1 to 4, one-based: buttonAlphas[currentSelection - 1] is the chosen button's tween, so
    /// the array needs at least four entries.
    /// </summary>
    [HideInInspector]
    public int currentSelection = 1;

    public UILabel infoLabel;

    //the button tweens
    public TweenAlpha[] buttonAlphas;

    void Start()
    {
        currentSelection = 1;
        buttonAlphas[0].Play(false);
        buttonAlphas[1].Play(true);
        buttonAlphas[2].Play(true);
        buttonAlphas[3].Play(true);


        infoLabel.text = "10 free games\nChance to win\n[x2,x3,x4]";
    }

    //button actions
    void onButton1()
    {
        if (currentSelection != 1)
        {
            // The tween is re-enabled before it is replayed. For example, going from option 3 to
            // option 1 plays buttonAlphas[2] forward and buttonAlphas[0] backward, while picking
            // the current option again does nothing.
            buttonAlphas[currentSelection - 1].enabled = true;
            buttonAlphas[currentSelection - 1].Play(true);
            currentSelection = 1;
            buttonAlphas[0].Play(false);

            infoLabel.text = "10 free games\nChance to win\n[x2,x3,x4]";
        }
    }

    void onButton2()
    {
        if (currentSelection != 2)
        {
            buttonAlphas[currentSelection - 1].enabled = true;
            buttonAlphas[currentSelection - 1].Play(true);
            currentSelection = 2;
            buttonAlphas[1].Play(false);

            infoLabel.text = "7 free games\nChance to win\n[x3,x4,x6]";
        }
    }

    void onButton3()
    {
        if (currentSelection != 3)
        {
            buttonAlphas[currentSelection - 1].enabled = true;
            buttonAlphas[currentSelection - 1].Play(true);
            currentSelection = 3;
            buttonAlphas[2].Play(false);

            infoLabel.text = "5 free games\nChance to win\n[x4,x6,x10]";
        }
    }

    void onButtonRand()
    {
        // Selection 4 is the option whose text offers a random pick among the other three.
        if (currentSelection != 4)
        {
            buttonAlphas[currentSelection - 1].enabled = true;
            buttonAlphas[currentSelection - 1].Play(true);
            currentSelection = 4;
            buttonAlphas[3].Play(false);

            infoLabel.text = "Random between\nthe 3 choices";
        }
    }

    void onCollectButton()
    {
        Debug.Log("Collect");
        if (MonoSingleton<GameControlUI>.Instance)
        {

        }
        else
        {
            Debug.LogError("Could not find GameControlUI GameObject");
        }
    }
}
