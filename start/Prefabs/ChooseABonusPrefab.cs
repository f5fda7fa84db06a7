// Five Star's pick at the end of its free spins (ChooseABonus under FreeSpinUI): what the free spins won, three
// cards to pick from (ChooseBonusButton), each turning over its multiplier, and the total they count up to.
using UnityEngine;
using static Start.Parts;

namespace Start
{
	public static class ChooseABonusPrefab
	{
		public static ChooseABonus Build(GameObject freeSpinUI)
		{
			GameObject go = Child(freeSpinUI, "ChooseABonus");
			go.SetActive(false);
			ChooseABonus choose = go.AddComponent<ChooseABonus>();
			choose.winAmount = Label(go, "WinAmount");
			choose.resultTweenTo = Child(go, "ResultTweenTo").transform;
			UILabel total = Label(go, "Total");
			choose.resultCountUpTotal = total.gameObject.AddComponent<CountUpLabel>();
			choose.resultCountUpTotal.uiLabel = total;
			choose.chooseButtons = new ChooseBonusButton[3];
			for (int i = 0; i < choose.chooseButtons.Length; i++)
			{
				GameObject pick = Child(go, "Pick" + i);
				ChooseBonusButton card = pick.AddComponent<ChooseBonusButton>();
				card.button = Button(pick, "Card").GetComponent<UIButton>();
				card.resultRoot = Child(pick, "Result").transform;
				card.resultLabel = Label(card.resultRoot.gameObject, "Multiplier");
				card.fallAnimationTween = Child(pick, "Fall").transform;
				card.fallFrom = Child(pick, "FallFrom").transform;
				card.fallTo = Child(pick, "FallTo").transform;
				choose.chooseButtons[i] = card;
			}
			return choose;
		}
	}
}
