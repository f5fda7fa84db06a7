/*
 * Holds an Inspector label and a collected flag; its Start and Awake do nothing.
 */
using MiniJSON;
using UnityEngine;

public class DailyGoals : MonoBehaviour
{		
		public UILabel goalsCompletedLabel;
		public bool collected;
    
		void Start()
		{ 
		}
		void Awake()
		{
			
		}
}
