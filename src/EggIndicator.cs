/*
 * Shows the player's egg state on the attached UISprite, refreshing on enable and on each
 * UpdatePlayerStats notification. The cracked sprite wins if any egg's time has passed, and
 * otherwise the ready sprite shows. With no eggs it shows the empty sprite, or turns fully
 * transparent when that name is empty.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class EggIndicator : MonoBehaviour {

	private UISprite sprite;

	public string spriteCracked = "sprite_egg_cracked";
	public string spriteReady = "sprite_egg_ready";
	public string spriteEmpty = "sprite_egg_empty";
	// Use this for initialization
	void Awake () {
		sprite = GetComponent<UISprite>();
		sprite.spriteName = spriteEmpty;
		sprite.MakePixelPerfect();

        NotificationCenter.DefaultCenter.AddObserver(this, "UpdatePlayerStats");
	}

	void OnEnable() {
		updateEggIndicator();
	}

    void UpdatePlayerStats(Notification notification) {
		updateEggIndicator();
	}

	private void updateEggIndicator() {
		if (App.Player == null) {
			return;
		}

		if (App.Player.Properties.Eggs.Count > 0) {
			sprite.alpha = 1f;
			foreach (KeyValuePair<int, DateTime> entry in App.Player.Properties.Eggs) {
				// An entry counts as cracked once the current UTC time is strictly after its
				// stored DateTime, and the first such entry ends the method.
				if (DateTime.Compare(DateTime.UtcNow, entry.Value) > 0) {
					sprite.spriteName = spriteCracked;
					sprite.MakePixelPerfect();
					return;
				}
			}
			sprite.spriteName = spriteReady;
			sprite.MakePixelPerfect();
		} else {
			if (spriteEmpty != string.Empty) {
				sprite.spriteName = spriteEmpty;
				sprite.MakePixelPerfect();
			} else {
				sprite.alpha = 0f;
			}
		}
	}
}
