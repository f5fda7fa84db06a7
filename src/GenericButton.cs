/*
 * Holds inspector references to a label and a button, both required on this object.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
[RequireComponent(typeof(UIButton))]
public class GenericButton : MonoBehaviour {

	public UILabel label = null;
	public UIButton button = null;
}
