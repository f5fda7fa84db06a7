// The answers of the rate-us and recommend prompts (the parts of the game scene's RatingsFlow window): each button sends
// the flow its answer or opens the next part.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static partial class ServiceUI
	{
		static void Ratings(GameObject windows)
		{
			Transform flow = windows.transform.Find("RatingsFlow");
			GameObject enjoying = flow.Find("AreYouEnjoyingWindow").gameObject;
			GameObject rateUs = flow.Find("RateUsPrompt").gameObject;
			GameObject improvement = flow.Find("ImprovementWindow").gameObject;
			Next(enjoying, "Yes", rateUs);
			Next(enjoying, "No", improvement);
			Answer(rateUs, "Rate", flow, "openStore");
			Answer(rateUs, "Later", flow, "cancel");
			Answer(improvement, "Send", flow, "submittedFeedback");
			Answer(flow.Find("ImprovementReceipt").gameObject, "Collect", flow, "collectedReceipt");
			GameObject wouldYou = flow.Find("WouldYouRecommendWindow").gameObject;
			Next(wouldYou, "Yes", flow.Find("RecommendWindow").gameObject);
			Answer(wouldYou, "No", flow, "cancel");
			Answer(flow.Find("RecommendWindow").gameObject, "Recommend", flow, "clickedRecommend");
		}

		// A button that hides its part and shows the next.
		static void Next(GameObject part, string name, GameObject next)
		{
			GameObject button = Button(part, name, name);
			button.AddComponent<UIButtonActivate>().target = next;
			UIButtonActivate hide = button.AddComponent<UIButtonActivate>();
			hide.target = part;
			hide.state = false;
		}

		static void Answer(GameObject part, string name, Transform flow, string function)
		{
			Message(Button(part, name, name), flow.gameObject, function);
		}
	}
}
