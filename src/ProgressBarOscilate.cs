using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class ProgressBarOscilate : MonoBehaviour {
	
	UISlider progressBar;
	
	// Use this for initialization
	public void Start () {
		progressBar = gameObject.GetComponent<UISlider>();
	}
	
	// Update is called once per frame
	public void Update () {
		progressBar.sliderValue = Mathf.Abs(Mathf.Sin(Time.time));
	}
}
