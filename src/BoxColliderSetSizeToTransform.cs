using UnityEngine;

/// <summary>
/// Sets this object's BoxCollider size to another transform's local scale, either once at start or
/// every frame.
/// </summary>
public class BoxColliderSetSizeToTransform : MonoBehaviour {
	
	[Tooltip("True: only runs on start\nFalse: run every frame")]
	[SerializeField]
	private bool runOnce;
	
	[SerializeField]
	[Tooltip("The box collider will match the local scale of this object")]
	private Transform transformToMatch;
	
	private BoxCollider boxCollider;

	void Start () {
		boxCollider = gameObject.GetComponent<BoxCollider>();
		// Without a BoxCollider the component disables itself, so Update never calls Resize.
		if(boxCollider == null){
			this.enabled = false;
			return;
		}
		if(runOnce){
			Resize();
		}
	}
	
	void Update () {
		if(!runOnce){
			Resize();	
		}
	}

	void Resize(){
		// The size is copied directly, so a scale of (2, 1, 0.5) gives a collider size of (2, 1,
		// 0.5).
		boxCollider.size = transformToMatch.localScale;
	}
}
