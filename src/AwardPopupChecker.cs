/*
 * Declares a component with no fields or behaviour, so attaching it does nothing.
 */
using UnityEngine;

public class AwardPopupChecker : MonoBehaviour {
}
