// Stand-in for NGUI's UISlicedSprite: a UISprite of the sliced kind.
using UnityEngine;

public class UISlicedSprite : UISprite
{
}
