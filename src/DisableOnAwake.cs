using UnityEngine;

/// <summary>
/// Deactivates its own object in Awake or in Start, depending on which popup string is selected.
/// </summary>
public class DisableOnAwake : MonoBehaviour {
	
	bool onStart;
	[PopupAttribute(new System.Object[]{"On Start()", "On Awake()"})][SerializeField]
	string doWhen = "On Awake()";
	
	void Awake () {
		// The comparison must match the popup text exactly; any other value never deactivates the
		// object.
		if(doWhen == "On Awake()"){
			NGUITools.SetActive(this.gameObject, false);	
		}
	}
	
	void Start(){
		if(doWhen == "On Start()"){
			NGUITools.SetActive(this.gameObject, false);	
		}
	}
}
