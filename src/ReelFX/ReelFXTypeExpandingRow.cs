/*
 * Reel effect of the Pits machine: a bad or dash symbol grows over its whole row. The row pictures
 * are in fullRowGrowEffect, which ExpandingRowHandler places and switches; Play/Stop show and hide
 * this effect.
 */
using UnityEngine;


namespace ReelFX
{
    public class ReelFXTypeExpandingRow : ReelFXType
    {
        public FullRowGrowEffect fullRowGrowEffect;
    }
}
