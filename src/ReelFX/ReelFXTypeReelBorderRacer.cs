/*
 * Anticipation effect: a light races round the border of a reel that is spinning longer because a
 * feature may land. Play shows it on that reel, Stop hides it.
 */

namespace ReelFX
{
    public class ReelFXTypeReelBorderRacer : ReelFXType
    {
    }
}
