/*
 * Puts the current level's background texture on this object's renderer and UITexture, at Awake,
 * at Start or one frame after Start as chosen, and clears both again on destroy. The texture comes
 * from the level definition when it is set there, and otherwise from the level's bundle by
 * background set name.
 */
using UnityEngine;
using System.Collections;

public class SetTextureBasedOnLevel : MonoBehaviour
{
    public enum WhenToApply
    {
        OnAwake,
        OnStart,
        After1stFrame
    }

    public bool applyCustomOffset = false;
    public WhenToApply whenToApply = WhenToApply.OnAwake;
	public Vector2 textureUVOffset = new Vector2(0, 0);
	public Vector2 textureUVScale = new Vector2(1, 1);
	private Material instanceMaterial;
	
	void Awake()
	{
		if(whenToApply == WhenToApply.OnAwake)
		{
			Apply();
		}
	}
	void Start () 
    {
        if (whenToApply == WhenToApply.OnStart)
        {
            Apply();
        }
        else if (whenToApply == WhenToApply.After1stFrame)
        {
            StartCoroutine(ApplyAfter1Frame());
        }	
	}

    private IEnumerator ApplyAfter1Frame()
    {
        // Yielding null waits one frame before applying.
        yield return null;
        Apply();
    }

	
	private void Apply()
	{
		Texture tex = LevelManager.CurrentLevel.backgroundTexture;
		string backgroundName = string.Empty;
		if(!tex)
		{
			backgroundName = LevelManager.CurrentLevel.backgroundSetName;
            tex = LevelAtlasLoader.Instance.LoadTextureFromBundle(LevelManager.CurrentLevel.levelName, backgroundName, LevelManager.CurrentLevel.downloadOnly);
		}
		
		if (tex)
		{
			if (renderer != null && renderer.sharedMaterial != null)
			{
				// The shared material is copied first. After the copy is assigned, sharedMaterial
				// returns that copy, so the texture change does not touch the original material
				// asset.
				Material newInstanceMaterial = Instantiate(renderer.sharedMaterial) as Material;
				instanceMaterial = newInstanceMaterial;
				renderer.material = newInstanceMaterial;
				renderer.sharedMaterial.mainTexture = tex;
			}
			
			UITexture nguiTexture = gameObject.GetComponent<UITexture>();
			
			if (nguiTexture != null)
			{
				nguiTexture.mainTexture = tex;
				if(applyCustomOffset)
				{
					// Offset and scale form the UV rect: offset (0.25, 0) with scale (0.5, 1)
					// shows the middle half horizontally.
					nguiTexture.uvRect = new Rect(textureUVOffset.x, textureUVOffset.y, textureUVScale.x, textureUVScale.y);
				}
			}
		}
		else if(tex == null)
		{
			Debug.LogError ( "Did not load " + LevelManager.CurrentLevel.name + "'s background texture (" + backgroundName+")", gameObject);
		}
	}
	
	void OnDestroy()
	{
		UITexture nguiTexture = gameObject.GetComponent<UITexture>();
			
		if (nguiTexture != null)
		{
			nguiTexture.mainTexture = null;
		}
		if (renderer != null)
		{
			renderer.sharedMaterial.mainTexture = null;
			renderer.material = null;
		}
		if (instanceMaterial != null)
		{
			Destroy(instanceMaterial);
			instanceMaterial = null;
		}
		// Forces a garbage collection after the texture references are released.
		System.GC.Collect();  
	}
}
