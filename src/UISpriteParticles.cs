/*
 * Rebuilds a sprite out of particles. At Start it reads the sprite's rectangle in the atlas
 * texture and emits one motionless particle for each pixel with nonzero alpha, colored like that
 * pixel.
 */
using UnityEngine;

public class UISpriteParticles : MonoBehaviour
{
    public UISprite        sprite;
    public ParticleSystem  particles;

    void Start()
    {
        UIAtlas.Sprite spriteData = sprite.GetAtlasSprite();
        Texture2D tex = sprite.atlas.texture as Texture2D;

        SpawnParticles(sprite, tex);
    }   

    void SpawnParticles(UISprite sprite, Texture2D tex)
    {
        int count = 0;
        Rect rect = sprite.GetAtlasSprite().outer;
        int xMin = Mathf.RoundToInt(rect.xMin);
        // The y start is flipped against the texture height because GetPixel counts rows from the
        // bottom: a 512-high texture with a rect yMax of 100 starts at row 412.
        int yMin = tex.height - Mathf.RoundToInt(rect.yMax);
        int w = Mathf.RoundToInt(rect.width);
        int h = Mathf.RoundToInt(rect.height);
        for (int x = 0; x < w; x++)
        {
            for (int y = 0; y < h; y++) 
            {
                Color color = tex.GetPixel(xMin + x, yMin + y);

                if (color.a > 0)
                {
                    // Each pixel is offset one world unit from the particle system's position, so
                    // a 32x32 sprite spans 32 units on each axis.
                    Vector3 emitPosition =  new Vector3 (   particles.transform.position.x + x, 
                                                            particles.transform.position.y + y, 
                                                            particles.transform.position.z);

                    // Each particle uses the system's start size and lifetime with zero velocity.
                    particles.Emit(emitPosition, Vector3.zero, particles.startSize, particles.startLifetime, color);
                    count ++;
                }

            }
        }
        Debug.LogError("spawned " + count + " particles");
    }

}
