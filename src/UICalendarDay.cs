/*
 * Holds one calendar entry's day label, detail label and today marker.
 */
using UnityEngine;

public class UICalendarDay : MonoBehaviour {

	public UILabel dayLabel;
	public UILabel detailLabel;
	public GameObject marker;
}
