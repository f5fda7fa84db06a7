// Stand-in for NGUI's UIFont: a font asset that is never dynamic here.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public UIFont replacement;

	public bool isDynamic { get { return false; } }
}
