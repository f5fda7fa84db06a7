// Stand-in for NGUI's UIDragPanelContents: a marker component; drags nothing.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
}
