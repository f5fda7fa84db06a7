/*
 * The closing animation of the bonus wheel's winnings tally, set on the BonusWheelWindow. The
 * window reads nothing from it.
 */
using UnityEngine;

public class BonusWheelTallyCloseAnimation : MonoBehaviour
{
}
