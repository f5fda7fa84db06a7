/*
 * Moves the one scene object carrying ObjectTag under this object in Start, placing it at the set
 * local position and rotation. It records the tag in a static list that all instances share for
 * the rest of the session. Beacons with onlyBeckonOnce set skip tags already in that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Beacon : MonoBehaviour{

	[SerializeField]
	private string ObjectTag;
	[Tooltip("The beacon will only beckon this tag once per session, useful if you doing something with persistant beacons.")]
	public bool onlyBeckonOnce;
	/// <summary>
	/// Static, so the list lasts across scene loads. Every successful reparent adds its tag here,
	/// even when onlyBeckonOnce is false.
	/// </summary>
	private static List<string> tagsTheBeaconHasBeckoned = new List<string>();
	[SerializeField]
	private UnityEngine.Vector3 childPosition = UnityEngine.Vector3.zero;
	[SerializeField]
	private UnityEngine.Quaternion childRotation = UnityEngine.Quaternion.identity;

	void Awake(){
	}
	
	// Use this for initialization
	void Start () {
		if(onlyBeckonOnce && tagsTheBeaconHasBeckoned.Contains(ObjectTag)){
			return;
		}

		UnityEngine.GameObject[] objsWithTag = UnityEngine.GameObject.FindGameObjectsWithTag(ObjectTag);
		// Zero or several matches log an error and leave everything unchanged, and the tag is not
		// recorded.
		if(objsWithTag.Length > 1){
			UnityEngine.Debug.LogError("More than one object has " + ObjectTag + " cannot reparent");
			return;
		}
		if(objsWithTag == null || objsWithTag.Length == 0){
			UnityEngine.Debug.LogError("Could not find object type of " + ObjectTag);
			return;
		}

		Transform fairFolk = objsWithTag[0].transform;
		fairFolk.parent = this.gameObject.transform;
		fairFolk.localPosition = childPosition; //Offset the vertical
		fairFolk.localRotation = childRotation;
		tagsTheBeaconHasBeckoned.Add(ObjectTag);
	}
}
