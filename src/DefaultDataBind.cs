/*
 * Keeps an NGUI label in sync with UIDataBinding.BindData for the chosen Type. The label is filled
 * when the object is enabled and, if constantRefresh is set, again every 15th frame. Both updates
 * are skipped while App.Storage is null.
 */
using UnityEngine;
using System;

public class DefaultDataBind : MonoBehaviour
{
	public DefaultDataType Type;
	public bool constantRefresh = false;
	UILabel label;

	private int currentFrame = 0;
	private int frameSkipper = 15;

	void OnEnable() {
		label = gameObject.GetComponent<UILabel>();
        if (App.Storage != null)
            label.text = UIDataBinding.BindData(Type);
	}

	void Update() {
		if(constantRefresh) {
            if (App.Storage != null)
            {
                currentFrame++;
                // The counter resets to 0 after each refresh, so with frameSkipper 15 the label
                // updates on frames 15, 30 and so on.
                if (currentFrame % frameSkipper == 0)
                {
                    label.text = UIDataBinding.BindData(Type);
                    currentFrame = 0;
                }
            }
		}
	}
}
