/*
 * Shows one of three rank decorations around a reel symbol. ReelSymbol.SetSprite picks the rank
 * from the symbol's place in the line symbols, and choosing any frame always turns the glow effect
 * off.
 */
using UnityEngine;

public class ReelSymbolFrame : MonoBehaviour
{
	public UISprite frame;
	public MeshRenderer glowEffect;
	public ParticleSystem particles;
	private int currentRank;

	public Transform rank1;
	public Transform rank2;
	public Transform rank3;

	public void Awake()
	{
		// Centres all three rank children on the frame, so whichever one is shown sits over the
		// symbol.
		rank1.transform.localPosition = Vector3.zero;
		rank2.transform.localPosition = Vector3.zero;
		rank3.transform.localPosition = Vector3.zero;
	}

	public void SetFrame(int rank)
	{
		// In these three levels every rank child and the glow stay hidden, whatever the rank.
		if (LevelManager.currentLevelName == "Elves" 
			|| LevelManager.currentLevelName == "SirenSong" 
			|| LevelManager.currentLevelName == "Beethoven")
		{
			NGUITools.SetActive(rank1.gameObject, false);
			NGUITools.SetActive(rank2.gameObject, false);
			NGUITools.SetActive(rank3.gameObject, false);
			NGUITools.SetActive(glowEffect.gameObject, false);
			return;
		}
		if (rank == currentRank)
			return;

		switch (rank)
		{
		case 1:
			NGUITools.SetActive(rank1.gameObject, true);
			NGUITools.SetActive(rank2.gameObject, false);
			NGUITools.SetActive(rank3.gameObject, false);
			NGUITools.SetActive(glowEffect.gameObject, false);
			break;
			
		case 2:
			NGUITools.SetActive(rank1.gameObject, false);
			NGUITools.SetActive(rank2.gameObject, true);
			NGUITools.SetActive(rank3.gameObject, false);
			NGUITools.SetActive(glowEffect.gameObject, false);
			break;
			
		case 3:
			NGUITools.SetActive(rank1.gameObject, false);
			NGUITools.SetActive(rank2.gameObject, false);
			NGUITools.SetActive(rank3.gameObject, true);
			NGUITools.SetActive(glowEffect.gameObject, false);
			break;

		default:
			// An unsupported rank only logs a warning and leaves the children as they were.
			Debug.LogWarning("Frame rank " + rank + " not supported");
			break;
		}
	}
}
