/*
 * Holds serializable tracking event tokens, one per action: launch, signup, game start, purchase
 * intent, buy button, level-up, and level-ups 2, 3, 5 and 10. Each field defaults to the literal
 * "token".
 */
using System;
using UnityEngine;


[Serializable]
public class AdjustProductConfig
{

    public string app_launched = "token";    // family CFS
    public string signup = "token";        // Account CFS
    public string game_initiated = "token";   // Game CFS
    public string purchase_intent = "token";   // Find a Number/Game CFS

    public string level_up_2 = "token";   // Level up event 2 FAN
    public string level_up_3 = "token";   // Level up event 3 NEW
    public string level_up_5 = "token";   // Level up event 5 FAV
    public string level_up_10 = "token";   // Level up event 10 VAL
    public string buy_button = "token";    // Shoppe/Account BUY

    public string level_up = "token";

    public void LinkTokens(AdjustTracking tracking)
    {
        tracking.Tokens[Events.APP_LAUNCHED] = app_launched;
        tracking.Tokens[Events.SIGNUP] = signup;
        tracking.Tokens[Events.GAME_INITIATED_FTUX] = game_initiated;
        tracking.Tokens[Events.PURCHASE_INTENT] = purchase_intent;
        tracking.Tokens[Events.BUY_BUTTON] = buy_button;
        tracking.Tokens[Events.CURRENT_LEVEL] = level_up;
    }
};
