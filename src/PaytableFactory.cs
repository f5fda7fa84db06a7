/*
 * Fills its UIGrid with one PaytableSpriteCluster per line symbol from the slots machine, limited
 * by a range and an item cap, then repositions the grid. When there are more than 8 symbols and a
 * target transform is set, it first moves and rescales itself to match that target.
 */
using UnityEngine;


[RequireComponent(typeof(UIGrid))]
public class PaytableFactory : MonoBehaviour {

	public PaytableSpriteCluster prefab;
	public Transform over8ItemsMatchTranform;
	public int startRange;
	public int endRange = 32;
	public bool reverseSort;
	[Tooltip("Maximum number of items to show. Starts from the highest value, so for example '4' will only show the 4 top value line symbols")]
	public float maxItemsToShow=32;
	
	void Start (){
		UIGrid grid = gameObject.GetComponent<UIGrid>();
		int numSymbols = SlotsEngine.Instance.machine.lineSymbols.Count;
		if(over8ItemsMatchTranform != null && numSymbols > 8)
		{
			Vector3 targetPosition = over8ItemsMatchTranform.position;
			transform.position = targetPosition;			
			transform.localScale = over8ItemsMatchTranform.localScale;
		}
		
		//clamp
		if(endRange >= numSymbols)
			endRange = numSymbols-1;
		
		// endRange counts down from the top of the symbol list; with 10 symbols and endRange
		// clamped to 9, the loop starts at index 0.
		int invertedEndRange = numSymbols-endRange-1;
			
		//ie 0->8
		for (int m=numSymbols-startRange, i=invertedEndRange; i<m; i++) {

			// The loop runs up to numSymbols minus startRange. With 10 symbols and maxItemsToShow
			// 4, indices 0 to 4 are skipped and 5 to 9 are added.
			if(i+1 < numSymbols - maxItemsToShow){
				continue;
			}								
			GameObject child = NGUITools.AddChild(gameObject, prefab.gameObject);
			if(!reverseSort){
				// Names are padded by the 00# format, so with 10 symbols index 9 becomes 001 and
				// index 5 becomes 005.
				child.name = (numSymbols - i).ToString("00#"); // highest or first is first in the list
			}
			else{
				child.name = i.ToString("00#"); // highest is last (useful for stacking effect)				
			}
			PaytableSpriteCluster temp = child.GetComponent<PaytableSpriteCluster>();			
			temp.symbolName = SlotsEngine.Instance.machine.lineSymbols[i];
		}

		grid.Reposition(false);
	}
}
