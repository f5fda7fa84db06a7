/*
 * Each time it is enabled, sets the label on this object to the current machine's number of lines.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class MachineLinesLabel : MonoBehaviour {

	// Use this for initialization
	void OnEnable ()
	{
		UILabel label = transform.GetComponent<UILabel>();
		label.text = MonoSingletonSelfGenerating<SlotsEngine>.Instance.machine.numberOfLines.ToString();
	}
}
