/*
 * On start, shrinks and repositions the lines help grid when the current machine has more than 45
 * lines; otherwise the grid is left as laid out.
 */
using UnityEngine;

public class LinesGridHelpScaler : MonoBehaviour
{
	void Start()
	{
		UIGrid grid = this.gameObject.GetComponent<UIGrid>();
		if(SlotsEngine.Instance.machine.numberOfLines > 45) {
			transform.localScale = new Vector3(0.88f, 0.63f, 1);
			transform.localPosition = new Vector3(-480, -350, transform.localPosition.z);
		}
	}

	void Update()
	{
		
	}
}
