// Stand-in for the EasyFont asset's EasyFontTextMesh: keeps its text; draws nothing.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	public string Text { get; set; }
}
