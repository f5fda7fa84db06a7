/*
 * Scrolls the texture of this object's renderer at scrollSpeed UV units per second.
 * SynchronizeUVs sets the offset from the game clock, so that every scroller synchronised at any
 * time shows the same offset and they move in step.
 */
using UnityEngine;

public class TextureScrollUV : MonoBehaviour
{
	public Vector2 scrollSpeed;
	public string shaderProperty = "_MainTex";

	private Vector2 uvOffset = Vector2.zero;

	private void LateUpdate()
	{
		uvOffset += scrollSpeed * Time.deltaTime;
		uvOffset = new Vector2(uvOffset.x % 1f, uvOffset.y % 1f);
		Apply();
	}

	public void SynchronizeUVs()
	{
		uvOffset = new Vector2((Time.time * scrollSpeed.x) % 1f, (Time.time * scrollSpeed.y) % 1f);
		Apply();
	}

	private void Apply()
	{
		Renderer target = GetComponent<Renderer>();
		if (target != null && target.sharedMaterial != null)
		{
			target.sharedMaterial.SetTextureOffset(shaderProperty, uvOffset);
		}
	}
}
