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
        for (int x = 0; x < tex.width; x++)
        {
            for (int y = 0; y < tex.height; y++) 
            {
                Color color = tex.GetPixel(x, y);

                if (color.a > 0)
                {
                    Vector3 emitPosition =  new Vector3 (   particles.transform.position.x + x, 
                                                            particles.transform.position.y + y, 
                                                            particles.transform.position.z);

                    particles.Emit(emitPosition, Vector3.zero, particles.startSize, particles.startLifetime, color);
                    count ++;
                }

            }
        }
        Debug.LogError("spawned " + count + " particles");
    }

}
