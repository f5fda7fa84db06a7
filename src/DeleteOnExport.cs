/*
 * Inspector flag marking this node and its children for deletion on export.
 */
using UnityEngine;

public class DeleteOnExport : MonoBehaviour {
	[Space(20)]
    [Header("Warning: This node & children will be deleted when exporting through the Root Export system")]
	public bool deleteOnExport = true;
}
