/*
 * When enabled, sets the sibling UITable's padding from Area. It subtracts the summed half-extents
 * of table.children from Area, floors the result at zero, divides it by the child count and
 * repositions the table.
 */
using UnityEngine;

[RequireComponent(typeof(UITable))]
[ExecuteInEditMode]
public class UITableFillArea : MonoBehaviour {

    [SerializeField] Vector2 Area;

    UITable table;
	// Use this for initialization
	void Awake () {
        table = GetComponent<UITable>();
	}
	
	void OnEnable () {
        table.children.Clear();
        float widthSum = 0;
        float heightSum = 0;
        for (int i = 0, imax = table.children.Count; i < imax; ++i)
        {
            Transform tr = table.children[i];

            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(tr);
            Vector3 scale = tr.localScale;
            b.min = Vector3.Scale(b.min, scale);
            b.max = Vector3.Scale(b.max, scale);
            // Extents are half-sizes. For example, with Area.x 400 and two children of extent 50
            // each, the width is 300 and the padding becomes 150.
            widthSum  += b.extents.x;
            heightSum += b.extents.y;
            
        }
        float width = Area.x - widthSum;
        width = Mathf.Max(0, width);

        float height = Area.y - heightSum;
        height = Mathf.Max(0, height);

        // The count is floored at one, so an empty child list divides by 1 rather than 0.
        int count = Mathf.Max(1, table.children.Count);
        float padWidth = width / count;
        float padHeight = height / count;
        table.padding = new Vector2(padWidth, padHeight);
        table.Reposition();
	}
}
