/*
 * In Awake, detaches this transform to the scene root or moves it up one level, as unparentType
 * selects.
 */
using UnityEngine;

public class UnparentOnAwake : MonoBehaviour {
	[EnumLabelAttribute("Unparent type:")]
	public UnparentType unparentType;
    /// <summary>
    /// This allows unparenting of objects at runtime. Useful when you have tweens or animations expected to work in parent space,
    /// but you don't want them to be ugly when the game starts up.
    /// </summary>
	void Awake () {
		switch( unparentType ) {
		case UnparentType.UnparentToRoot:
			transform.parent = null;
			break;
		case UnparentType.MoveUpOneLevel:
			// This case needs an existing parent, or reading that parent's parent throws; if the
			// parent sits at the root, this object goes to the root.
			transform.parent = transform.parent.parent;
			break;
		}
	}
	public enum UnparentType {
		[EnumLabelAttribute("Unparent to root (set parent to null)")]
		UnparentToRoot,
		[EnumLabelAttribute("Move up one level (set parent to parent of parent)")]
		MoveUpOneLevel
	}
}
