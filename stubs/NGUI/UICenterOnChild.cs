// Stand-in for NGUI's UICenterOnChild: nothing is laid out, so recentring moves nothing.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public void Recenter() { }
}
