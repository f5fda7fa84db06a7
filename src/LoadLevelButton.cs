/*
 * On click with a level name set, posts LoadLevelClicked carrying that name, then loads the level
 * a tenth of a second later.
 */
using System.Collections;
using UnityEngine;

public class LoadLevelButton : MonoBehaviour {

	public string levelName;

	void OnClick() {
		if (!string.IsNullOrEmpty(this.levelName)) {
			Hashtable info = new Hashtable();
			info.Add ("loadingLevelName", this.levelName);
			NotificationCenter.DefaultCenter.PostNotification(this, "LoadLevelClicked", info);
			Invoke("LoadLevel", 0.1f);
		}
	}	
	
	void LoadLevel() {
		SLCWrapper.LoadLevel(this.levelName);
	}
}
