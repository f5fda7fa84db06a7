/*
 * Five Star machine: a rainbow scrolls over the reel that turns wild during free spins. Play shows
 * it on that reel, Stop hides it.
 */

namespace ReelFX
{
    public class ReelFXTypeScrollingRainbow : ReelFXType
    {
    }
}
