/*
 * Uses the inherited tween-driven show and close with nothing added.
 */
using UnityEngine;

public class QueensFavorUnlockInfo : QueensFavorPopup {
}
