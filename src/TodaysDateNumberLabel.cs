/*
 * Sets the sibling UILabel to today's day of the month, in local time, once at Start.
 */
using System;
using UnityEngine;

public class TodaysDateNumberLabel : MonoBehaviour {
	
	UILabel label;
	// Use this for initialization
	void Start () {
		label = gameObject.GetComponent<UILabel>();
		label.text = DateTime.Now.Day.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
