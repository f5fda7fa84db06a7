/*
 * Declares a component with no fields and no callbacks of its own.
 */
using UnityEngine;

public class OnDisableShowLevelUnlocked : MonoBehaviour
{
}
