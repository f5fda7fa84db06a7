/*
 * Flames round the reels while a hot streak lasts (Werewolf, Pits). Play shows it, Stop hides it.
 */

namespace ReelFX
{
    public class ReelFXTypeFlamingReelBorder : ReelFXType
    {
    }
}
