using System;
using System.Collections.Generic;

/// <summary>
/// This class contains a list of window types that do not behave as most windows. 
/// It also has a static IsSpecialWindow<type> function. This lets outside classes check to see if 
/// the window is treated differently. This is to allow some limited exceptions to windows being 
/// required to be selected, not being able to be closed and activated on one matter.
/// </summary>
public class SpecialWindowExceptions
{
    static Dictionary<Type, List<GlobalGameNames.GameNames>> SpecialExceptions = new Dictionary<Type, List<GlobalGameNames.GameNames>>()
    {
        { typeof(LoginBonusPopup), new List<GlobalGameNames.GameNames>(){ GlobalGameNames.GameNames.ProgressiveSlotsExtremeGame } },
        { typeof(BonusWheelWindow), new List<GlobalGameNames.GameNames>(){ GlobalGameNames.GameNames.ProgressiveSlotsExtremeGame } },
    };

    public static bool IsSpecialWindow<T>()
    {
        return (SpecialExceptions.ContainsKey(typeof(T)) && SpecialExceptions[typeof(T)].Contains(SlotsApp.getGame()));
    }
}
