/*
 * Switches a group of UI objects between a standard and an alternative look. ShowAlternative
 * activates one object list and deactivates the other, applies the matching set of stored local
 * transforms, and recolors every listed widget. Both directions use the same widget list and
 * differ only in which transform set and color they apply.
 */
using UnityEngine;

[System.Serializable]
public class ObjectTransformPair : SerializableKeyValuePair<Transform, TransformSetting> {}

public class AlternativeDisplay: MonoBehaviour {

	[SerializeField]
	private GameObject[] ObjectsToShow;
	[SerializeField]
	private GameObject[] ObjectsToHide;
	[SerializeField]
	private ObjectTransformPair[] AlternativeTransforms;
	[SerializeField]
	private ObjectTransformPair[] StandardTransforms;
    [SerializeField]
    private Color AlternativeColor;
    [SerializeField]
    private Color StandardColor;
    [SerializeField]
    private UIWidget[] WidgetsToColor;

	public void ShowAlternative (bool show) {
        for(int i = 0; i < ObjectsToShow.Length; i++)
        {
            NGUITools.SetActive(ObjectsToShow[i], show);
		}

        for(int i = 0; i < ObjectsToHide.Length; i++)
        {
            // ObjectsToHide always gets the inverse state, so these objects become active when
            // show is false.
            NGUITools.SetActive(ObjectsToHide[i], !show);
        }
        
        if (show) // swap to alternative
        {
            for(int j = 0; j < AlternativeTransforms.Length; j++)
            {
				AlternativeTransforms[j].Key.localPosition = AlternativeTransforms[j].Value.position;
				// The stored rotation is in Euler degrees and is converted to a quaternion here.
				AlternativeTransforms[j].Key.localRotation = Quaternion.Euler(AlternativeTransforms[j].Value.rotation);
				AlternativeTransforms[j].Key.localScale = AlternativeTransforms[j].Value.scale;
            }

            for(int k = 0; k < WidgetsToColor.Length; k++)
            {
                WidgetsToColor[k].color = AlternativeColor;
            }
        }
        else
        {
            // Transforms listed only in the alternative set keep their current values here,
            // because only the standard set is applied.
            for (int j = 0; j < StandardTransforms.Length; j++)
            {
				StandardTransforms[j].Key.localPosition = StandardTransforms[j].Value.position;
				StandardTransforms[j].Key.localRotation = Quaternion.Euler(StandardTransforms[j].Value.rotation);
				StandardTransforms[j].Key.localScale = StandardTransforms[j].Value.scale;
            }

            for (int k = 0; k < WidgetsToColor.Length; k++)
            {
                WidgetsToColor[k].color = StandardColor;
            }
        }
	}
}
