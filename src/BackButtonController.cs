/*
 * Turns an Escape key release into a click on the first back-style button found in the scene,
 * unless a window, overlay or non-normal spin is active; the controller survives scene loads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class BackButtonController :MonoSingletonSelfGenerating<BackButtonController>{

	private List<Type> buttons;

	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	void Start() {
		// List order is priority: triggerTask clicks the first type found in the scene and stops
		// there.
		buttons = new List<Type>{
			typeof(MoreGamesReturnToLobbyButton),
			typeof(QuitConfirmButton),
			typeof(ButtonBackToMenu),
			typeof(LoadSceneButton)
		};
	}

	void Update() {
		if (backButtonPressed()) {
			triggerTask();
		}
	}

	private bool backButtonPressed() {
		return Input.GetKeyUp(KeyCode.Escape);
	}

	private void triggerTask() {
		if (buttons == null || buttons.Count <= 0) return;

		if (OtherWindowsManager.Instance.DebugGetActiveWindowsCount() > 0 ||
			SlotsEngine.Instance.GetOverlayCount() > 0)
			return;

		if (SlotsEngine.Instance.machine.NextToken() != SlotMachine.SpinType.NONE &&
			SlotsEngine.Instance.machine.NextToken() != SlotMachine.SpinType.NORMAL)
				return;

		foreach (Type type in buttons) {
			var component = FindObjectOfType(type) as Component;
			if (component != null) {
				var gob = component.gameObject;
				var btn = gob.GetComponent<UIButton>();
				// If the first match has a disabled UIButton, the press is dropped; later types
				// are not tried.
				if (btn != null && !btn.isEnabled) return;
				gob.SendMessage("OnClick");
				return;
			}
		}
	}

}
