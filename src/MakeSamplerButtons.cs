/*
 * Adds debug buttons to a collapsable section on start: bet increment and decrement, a reset of
 * the sample data, and four buttons that each run a given number of sampled spins. Each button is
 * a clone of a prefab loaded from Resources and is made draggable within its panel.
 */
using UnityEngine;

[RequireComponent(typeof(CollapsableSection))]
public class MakeSamplerButtons : MonoBehaviour 
{	
	CollapsableSection collapsableSection;
	GameObject buttonPrefab;

	void Start () 
	{
		collapsableSection = GetComponent<CollapsableSection>();

		buttonPrefab = (GameObject)Resources.Load<GameObject>("prefabs/Generic Button");
		if (buttonPrefab == null)
		{
			Debug.LogError("Couldn't find prefabs/Generic Button.");
		}

		NiceButton button = MakeButton("Increment", "Increment Bet");
		button.SetColor(0.85f);
		UIEventListener.Get (button.gameObject).onClick += OnIncrementBet;

		NiceButton button2 = MakeButton("Decrement", "Decrement Bet");
		button2.SetColor(0.85f);
		UIEventListener.Get (button2.gameObject).onClick += OnDecrementBet;

		NiceButton button3 = MakeButton("0 Reset", "Clear Sample Data");
		button3.SetColor(Color.white);
		UIEventListener.Get (button3.gameObject).onClick += OnResetClick;

		MakeSamplerButton("Sample 1k Plays", 1000);
		MakeSamplerButton("Sample 10k Plays", 10000);
		MakeSamplerButton("Sample 100k Plays", 100000);
		MakeSamplerButton("Sample 1M Plays", 1000000);
	}

	NiceButton MakeButton(string name, string labelText)
	{
		GameObject clone = collapsableSection.AddChildToContents(buttonPrefab);
		NiceButton button = clone.GetComponent<NiceButton>();
		button.name = name;
		button.label.text = labelText;

		button.gameObject.AddComponent<UIDragPanelContents>();
		return button;
	}

	void MakeSamplerButton(string title, int sampleCount)
	{
		GameObject clone = collapsableSection.AddChildToContents(buttonPrefab);
		NiceButton button = clone.GetComponent<NiceButton>();
		// The sample count is stored in the button's name and parsed back on click, so the name
		// must stay a plain integer.
		button.name = sampleCount.ToString();
		button.label.text = title;

		UIEventListener.Get (button.gameObject).onClick += OnSamplerButtonClick;

		button.gameObject.AddComponent<UIDragPanelContents>();
	}

	void OnResetClick(GameObject sender)
	{
		SlotsEngine.Instance.machine.ResetSampling();
	}

	/// <summary>
	/// Holds the sample count between the click and the delayed RunSamples call.
	/// </summary>
	int samplesToRun;
	void OnSamplerButtonClick(GameObject sender)
	{
		DebugTweakPanel.Instance.ShowDebugTweakPanel(false);
		samplesToRun = int.Parse(sender.name);
		// Cancelling first means rapid clicks run only the last request, 0.2 s after it and after
		// the debug panel has been hidden.
		CancelInvoke();
		Invoke("RunSamples", 0.2f);
	}

	void OnIncrementBet(GameObject sender)
	{
		SlotsEngine.Instance.IncrementBet();
	}

	void OnDecrementBet(GameObject sender)
	{
		SlotsEngine.Instance.DecrementBet();
	}

	void RunSamples()
	{
		SlotsEngine.Instance.SampleSpins(samplesToRun);
	}
}
