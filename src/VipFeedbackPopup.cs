/*
 * Each enable shows the question and hides the thank-you. Either answer sets HasPromptedFeedback;
 * "no" closes the popup and "yes" switches to the thank-you view.
 */
using UnityEngine;

public class VipFeedbackPopup : MonoBehaviour
{
	[SerializeField]
	private GameObject feedbackPrompt;
	[SerializeField]
	private GameObject thankYouPrompt;

	void OnEnable()
	{
		NGUITools.SetActive(feedbackPrompt, true);
		NGUITools.SetActive(thankYouPrompt, false);
	}

	void noFeedback()
	{
		VipRecognitionFeedback.HasPromptedFeedback = true;
		NGUITools.SetActive(gameObject, false);
	}

	void yesFeedback()
	{
		VipRecognitionFeedback.HasPromptedFeedback = true;
		NGUITools.SetActive(thankYouPrompt, true);
		NGUITools.SetActive(feedbackPrompt, false);
	}
}
