using MiniJSON;
using PririTo.Localization;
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
