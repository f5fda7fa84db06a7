/*
 * Keeps one instance of effectPrefab under effectPos, and Reset replaces any previous instance.
 * Because Update calls Reset whenever reset is false, the effect is spawned on the first frame and
 * again on the frame after DestroyEffect.
 */
using UnityEngine;

public class MakeEffect : MonoBehaviour {

	public Transform effectPos;
	
	public GameObject effectPrefab;
	GameObject previousEffect;
	
	public bool reset;
	
	public void Start()
	{
	}
	public void Update()
	{
	if(!reset)Reset();
	}
	
	public void Reset()
	{	reset = true;
		if(previousEffect)NGUITools.Destroy(previousEffect);
		previousEffect = NGUITools.AddChild(effectPos.gameObject, effectPrefab);
	}
	
	public void DestroyEffect()
	{	print("destroy effect");
		reset = false;
		if(previousEffect)NGUITools.Destroy(previousEffect);
	}
	
}
