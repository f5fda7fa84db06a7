// Stand-in for Unity's UnityEngine.Behaviour: a component that can be enabled and disabled.
using System;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if ((object)mb != null)
					Engine.EnabledChanged(mb);
			}
		}
	}
}
