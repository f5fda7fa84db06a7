/*
 * On an NGUI click, shows the quit confirmation popup with the serialized state flag.
 */
using UnityEngine;

public class QuitConfirmButton : MonoBehaviour {

	[SerializeField]
	private bool state = true;

    void OnClick() {
		QuitConfirmPopup.Show(state);
	}
}
