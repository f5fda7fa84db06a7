using UnityEngine;


[RequireComponent(typeof(UIPanel))]
public class MachineStatsCluster : MonoBehaviour
{
	public Transform logoTweenToTransform;
	public Transform machineLogoRoot;		// The grandparent object for the machine logo.

	public MachineFeatureInfo machineFeatureInfo;
	public UIJackpot jackpotObject;
	public GameObject[] lineInfoObjects = new GameObject[0];
	public GameObject exitButton;
	public GameObject loadingGraphic;

	void OnEnable()
	{
		if (lineInfoObjects.Length > 0)
		{
			for (int i = 0; i < lineInfoObjects.Length; i++)
			{
				if (lineInfoObjects[i] != null)
				{
					NGUITools.SetActive(lineInfoObjects[i], true);
				}
			}
		}
		
		if (jackpotObject)
		{
			NGUITools.SetActive(jackpotObject.gameObject, true);
		}
	}

	/// <summary>
	/// Remove the standard logo, and make the machine cluster ready for the logo tween.
	/// </summary>
	public void SetupForTweenedLogo()
	{
		if (machineLogoRoot)
		{
			NGUITools.SetActive(machineLogoRoot.gameObject, false);
		}
	}

	/// <summary>
	/// Put the standard logo back in.
	/// </summary>
	public void SetupForMachineToMachine()
	{
		if (machineLogoRoot)
		{
			NGUITools.SetActive(machineLogoRoot.gameObject, true);
		}
	}
	
	public void ShowExitButton(bool isShowing)
	{
		if(exitButton == null)
		{
			return;
		}
		
		NGUITools.SetActive(exitButton, isShowing);
		
		if(loadingGraphic == null)
		{
			return;
		}
		NGUITools.SetActive(loadingGraphic, !isShowing);
	}
	
	public void ExitOnClick()
	{
		if (! exitButton)
		{
			return;
		}
		
		TransitionUI.Instance.DeactivateAllTransitions();
	}
}
