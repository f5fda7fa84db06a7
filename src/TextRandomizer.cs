/*
 * Sets the attached label to a random possibleText entry on Awake, or whenever RandomizeText is
 * called.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class TextRandomizer : MonoBehaviour {

	#region Inspector
	[SerializeField]
	private string[] possibleText;
	#endregion

	void Awake () {
		RandomizeText();
	}

	public void RandomizeText() {
		// The integer Range excludes the maximum, so every index fits the array.
		int randomIndex = Random.Range(0, possibleText.Length);

		gameObject.GetComponent<UILabel>().text = possibleText[randomIndex];
	}
}
