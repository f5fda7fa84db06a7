/*
 * Reel effect of the Starburst and Woman Deluxe machines: a wild grows over its whole reel. The
 * growing picture is fullSymbolGrowEffect, which ExpandingWildHandler sets up; Play/Stop show and
 * hide this effect.
 */
using UnityEngine;


namespace ReelFX
{
    public class ReelFXTypeExpandingSymbol : ReelFXType
    {
        public FullSymbolGrowEffect fullSymbolGrowEffect;
    }
}
