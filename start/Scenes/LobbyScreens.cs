// The lobby's own screens, built into the main menu scene: the 3-D carousel that shows the machine buttons
// (CarouselRecycler takes MachineStateManager's buttons from the Machines object once they are created and hands
// them to its nodes, turned to the machine last played, PlayerPrefs "levelIndex"); the VIP early access window.
using UnityEngine;

namespace Start
{
	public static class LobbyScreens
	{
		public static void Build(GameObject machines, GameObject windows)
		{
			GameObject prefabs = new GameObject("LobbyPrefabs");
			prefabs.SetActive(false);
			Camera camera = new GameObject("LobbyCamera").AddComponent<Camera>();
			BuildCarousel(machines, prefabs, camera);
			VIPEarlyAccessWindow(windows);
		}

		// Tells a player below the VIP level that a coming-soon machine opens early for VIPs.
		static void VIPEarlyAccessWindow(GameObject windows)
		{
			GameObject go = Child(windows, "VIPEarlyAccessInfoWindow");
			go.AddComponent<QueuedWindow>().DarkenBackgroundType = WindowDarkenType.Full;
			VIPEarlyAccessInfoWindow window = go.AddComponent<VIPEarlyAccessInfoWindow>();
			window.borderColor = Child(go, "Border").AddComponent<UISprite>();
			window.machineSprite = Child(go, "Machine").AddComponent<UISprite>();
			window.logoSprite = Child(go, "Logo").AddComponent<UISprite>();
			Child(go, "Message").AddComponent<UILabel>().text = "VIP early access";
			GameObject close = Child(go, "Close");
			close.AddComponent<BoxCollider>();
			UIButtonMessage message = close.AddComponent<UIButtonMessage>();
			message.target = go;
			message.functionName = "OnClosePressed";
			go.SetActive(false);
		}

		// One carousel node per machine, so that every machine stays on show; GameControlUI starts the recycler
		// once the machine buttons exist (OnMachinesCreated).
		static void BuildCarousel(GameObject machines, GameObject prefabs, Camera camera)
		{
			GameObject hingeObject = new GameObject("CarouselHinge");
			hingeObject.AddComponent<Rigidbody>();
			HingeJoint hinge = hingeObject.AddComponent<HingeJoint>();
			SaveRotation save = hingeObject.AddComponent<SaveRotation>();
			save.hinge = hinge;
			hingeObject.AddComponent<DragRigidbodyCarousel>();
			GameObject carouselObject = Child(hingeObject, "Carousel");
			UICarousel carousel = carouselObject.AddComponent<UICarousel>();
			carousel.hingeJoint = hinge;
			carousel.savedRotation = save;

			GameObject node = Child(prefabs, "CarouselNode");
			node.AddComponent<CarouselNode>().pivot = Child(node, "Pivot").transform;

			CarouselRecycler recycler = machines.AddComponent<CarouselRecycler>();
			recycler.carousel = carousel;
			recycler.displayNodeDumpObject = machines;
			recycler.templateCarouselNode = node;
			recycler.viewingCamera = camera;
			recycler.numNodes = LevelManager.Instance.levels.Length;
			recycler.doNotInitAutomatically = true;
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}
	}
}
