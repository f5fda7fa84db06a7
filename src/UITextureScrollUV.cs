/*
 * Scrolls the sibling UITexture's UV rectangle every frame, at scrollSpeed UV units per second.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class UITextureScrollUV : MonoBehaviour {
    public Vector2 scrollSpeed;
    UITexture texture;
	void Start()
	{
		texture = gameObject.GetComponent(typeof(UITexture)) as UITexture;
	}
    public void Update()
    {
        Rect theRect = texture.uvRect;
        theRect.x += Time.deltaTime * scrollSpeed.x;
        theRect.y += Time.deltaTime * scrollSpeed.y;
        // Offsets snap back to 0 at plus or minus 1, one whole texture repeat, so the values stay
        // small.
        if (theRect.x <= -1 || theRect.x >= 1)
        {
            theRect.x = 0;
        }
        if (theRect.y <= -1 || theRect.y >= 1)
        {
            theRect.y = 0;
        }
        texture.uvRect = theRect;
    }
}
