/*
 * The border racer's wild version, for a reel whose special symbol turns wild on the spin (Casino
 * machine). Play shows it on that reel, Stop hides it.
 */

namespace ReelFX
{
    public class ReelFXTypeReelBorderRacerWild : ReelFXType
    {
    }
}
