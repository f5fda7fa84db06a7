// The parts of the machine button prefab that show the machine's state from its level data: the logo darkened while
// locked (and tweened onto the transition screen when the machine opens), coming soon with its release date,
// downloading, new, the logo texture, the frame in the machine's button colour, the two-day
// trial of a new locked machine with its countdown, and VIP early access with its level and release date.
using UnityEngine;

namespace Start
{
	public static class MachineStateDisplays
	{
		public static MachineDisplay[] Build(GameObject go, MachineDisplayRoot root, GameObject logo)
		{
			DarkenOnLocked darken = Display<DarkenOnLocked>(logo, root);
			MachineTransitionTweenToPosition tween = Display<MachineTransitionTweenToPosition>(logo, root);
			Inspector.Set(tween, "onlyConditionsToUpdate", new UpdateCondition[] { UpdateCondition.OnClickedUnlocked });
			Inspector.Set(tween, "AdditionalTweensToPlay", new UITweener[0]);

			GameObject comingSoonObject = Child(go, "ComingSoon");
			MachineComingSoon comingSoon = Display<MachineComingSoon>(comingSoonObject, root);
			comingSoon.releaseDateLabel = Label(comingSoonObject, "ReleaseDate", null);
			GameObject downloading = Child(go, "Downloading");
			Label(downloading, "Label", "Downloading");
			GameObject newObject = Child(go, "New");
			Label(newObject, "Label", "NEW!");

			GameObject texture = Child(go, "Texture");
			texture.AddComponent<UITexture>();
			GameObject frame = Child(go, "Frame");
			frame.AddComponent<UISprite>();
			ColorMachineWidget color = Display<ColorMachineWidget>(frame, root);
			Inspector.Set(color, "colorToUse", ColorTheme.ButtonColor);
			Inspector.Set(color, "onlyConditionsToUpdate", new UpdateCondition[] { UpdateCondition.OnFirstCreated });

			GameObject trialObject = Child(go, "Trial");
			MachineNewTemporaryUnlock trial = Display<MachineNewTemporaryUnlock>(trialObject, root);
			trial.newUnlockedForLabel = Label(trialObject, "UnlockedFor", null);
			trial.unlockedTime = Label(trialObject, "Time", null);
			GameObject vipObject = Child(go, "VIPEarlyAccess");
			MachineVIPEarlyUnlock vip = Display<MachineVIPEarlyUnlock>(vipObject, root);
			vip.vipLevelRequirementLabel = Label(vipObject, "VIPLevel", null);
			vip.releaseDateLabel = Label(vipObject, "ReleaseDate", null);

			return new MachineDisplay[] { darken, comingSoon, Display<MachineDownloading>(downloading, root), Display<MachineNew>(newObject, root),
				Display<MachineTexture>(texture, root), color, vip, trial, tween };
		}

		static T Display<T>(GameObject go, MachineDisplayRoot root) where T : MachineDisplay
		{
			T display = go.AddComponent<T>();
			display.displayRoot = root;
			return display;
		}

		static UILabel Label(GameObject parent, string name, string text)
		{
			UILabel label = Child(parent, name).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = NGUITools.AddChild(parent);
			go.name = name;
			return go;
		}
	}
}
