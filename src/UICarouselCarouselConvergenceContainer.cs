/*
 * Marks the NGUI object over which a press may start dragging the lobby carousel
 * (DragRigidbodyCarousel ignores presses elsewhere).
 */
using UnityEngine;

public class UICarouselCarouselConvergenceContainer : MonoBehaviour
{
}
