/*
 * Shows the economy's ruby-per-symbol value in metric currency form, refreshed whenever the object
 * is enabled or Refresh is called.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class SetLabelToRubyExpValue : MonoBehaviour
{

	private UILabel label;
	
	void Awake ()
	{
		label = gameObject.GetComponent<UILabel>();
	}
	
	void OnEnable ()
	{
		Refresh();
	}
	
	public void Refresh()
	{
		if (label == null)
		{
			return;
		}	
		label.text = MetricSystem.ConvertCurrencyToMetric( Economy.rubyPerSymbol, 3, 0, 1, 10 );
	}
}
