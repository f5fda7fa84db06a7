/*
 * Adds nothing to the inherited popup show, close and deactivate behavior.
 */
using UnityEngine;

public class QueensFavorHelp : QueensFavorPopup {

}
