// The lobby's small offers: the free item offered once (FreeItemOffer; the game scene's GeneralFreeItemOffer shares
// its saved flag), the e-mail collection popup, the welcome message of the first lobby of a session (it holds the
// window queue through a WindowQueueOccupier), the eggs indicator and the Valentine's gift, shown on its date only.
// Art is blank.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class SmallOffersPrefab
	{
		public static void Lobby(GameObject windows)
		{
			GameObject offers = new GameObject("Offers");
			GameObject offer = Child(offers, "FreeItemOffer");
			FreeItemOffer freeItem = offer.AddComponent<FreeItemOffer>();
			freeItem.freeItem = Button(offer, "Free");
			Message(freeItem.freeItem, offer, "ActivatedFreeItem");
			freeItem.normalItem = Child(offer, "Normal");

			GameObject email = Window(windows, "EmailCollection");
			EmailCollectionPopUp popup = email.AddComponent<EmailCollectionPopUp>();
			UILabel error = Label(email, "Error");
			error.text = "Please enter a valid e-mail address.";
			Inspector.Set(popup, "errorMessageLabel", error);
			GameObject input = Button(email, "Input");
			UIInput field = input.AddComponent<UIInput>();
			field.label = Label(input, "Text");
			field.eventReceiver = email;
			field.functionName = "OnEmailLabelInput";
			Inspector.Set(popup, "emailInputLabel", field.label);
			OnClickDispatchEvent submit = Button(email, "Submit").AddComponent<OnClickDispatchEvent>();
			Inspector.Set(submit, "eventName", "OnClickUpdateMail");
			Inspector.Set(submit, "local", false);
			Button(offers, "EmailButton").AddComponent<UIButtonActivate>().target = email;

			Window(windows, "WindowQueueOccupier").AddComponent<WindowQueueOccupier>();
			GameObject welcomeRoot = Child(offers, "Welcome");
			Welcome welcome = welcomeRoot.AddComponent<Welcome>();
			welcome.welcomeObject = Child(welcomeRoot, "Message");
			welcome.welcomeLabel = Label(welcome.welcomeObject, "Text");
			welcome.welcomeObject.SetActive(false);

			Child(offers, "Eggs").AddComponent<UISprite>().gameObject.AddComponent<EggIndicator>();

			GameObject valentine = Child(offers, "ValentinesDay");
			valentine.SetActive(false);
			SpecialValentinesDayManager manager = valentine.AddComponent<SpecialValentinesDayManager>();
			manager.valentinesDayPopup = Window(windows, "ValentinesDayPopup");
			manager.collectButton = Button(manager.valentinesDayPopup, "Collect").GetComponent<UIButton>();
			GameObject gift = Child(manager.valentinesDayPopup, "Gift");
			manager.giftPanel = gift.AddComponent<UIPanel>();
			gift.SetActive(false);
			valentine.SetActive(true);
		}

		// The game scene's free item, which shares the lobby offer's saved flag.
		public static void Game(GameObject parent)
		{
			GameObject offer = Child(parent, "GeneralFreeItemOffer");
			GeneralFreeItemOffer freeItem = offer.AddComponent<GeneralFreeItemOffer>();
			freeItem.freeItem = Button(offer, "Free");
			Message(freeItem.freeItem, offer, "ActivatedFreeItem");
			freeItem.normalItem = Child(offer, "Normal");
		}

		static void Message(GameObject button, GameObject target, string function)
		{
			UIButtonMessage message = button.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
		}
	}
}
