/*
 * Runs a carousel with a fixed pool of slots while many more display items wait, deactivated, in a
 * dump list. Setup clones the slots, collects the dump object's children, rotates the hinge, fills
 * each active slot and only then sets isReady. After that, slots report becoming active or
 * inactive, and LateUpdate handles each frame's batch. It returns items from hidden slots to the
 * dump and hands dump items to newly shown slots. Centering springs the hinge to a shown item, or
 * spins a motor until the item shows.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CarouselRecycler : MonoBehaviour {
	public string carouselID = "default";
	/// <summary>
	/// The number of slots cloned at init. GrabActiveNodes reads exactly this many, so
	/// InitStartingObjects must have run first.
	/// </summary>
	public int numNodes = 20;
	public float autoInitWaitTime = 0.2f;

	public float onCenterStrength = 20f;

	public GameObject displayNodeDumpObject;
	public GameObject templateCarouselNode;

	public UICarousel carousel;
	public Camera viewingCamera; // used to see how close the centers of the nodes is to the center of the camera

	public bool autoCenterOnStart = true;
	public bool doNotInitAutomatically = false;
	public bool autoInitImmediately = false;
	public bool randomizeDisplayNodesOnStart = false;
	public bool randomizeEveryRecycle = false;

	public int autoCenterOnStartIndex = 0;

	bool isReady = false;
	int hingeStepCount = 0;


	List<CarouselNode> carouselNodeList = new List<CarouselNode>();
	List<GameObject> 	dumpObjects		 = new List<GameObject>();

	public bool IsReady {
		get {
			return isReady;
		}
	}

/// <summary>
/// Both delegates start empty, so invoking them with no subscribers does not throw.
/// RegisterForCarousel fires at the end of the frame after Awake.
/// </summary>
public static Action<string> OnRecyclerReady = delegate(string a) {
	};

public static Action<CarouselRecycler> RegisterForCarousel = delegate(CarouselRecycler a) {
	};

	public static CarouselRecycler NamedInstance(string id) {
		foreach(CarouselRecycler item in recyclerInstances) {
			if(item.carouselID == id) {
				return item;
			}
		}
		return null;
	}

	public static CarouselRecycler Instance() {
		return NamedInstance("default");
	}

	public static List<CarouselRecycler> recyclerInstances = new List<CarouselRecycler>();

	/// <summary>
	/// Registers itself, then initialises now, after autoInitWaitTime, or not at all, leaving
	/// InitStartingObjects to the caller.
	/// </summary>
	void Awake() {
		recyclerInstances.Add(this);
		StartCoroutine(waitThenBroadcastRecyclers());
		if (doNotInitAutomatically == false) {
			if(autoInitImmediately) {
				InitStartingObjects();
			} else {
				Invoke("InitStartingObjects", autoInitWaitTime);
			}
		}
	}

	IEnumerator waitThenBroadcastRecyclers() {
		yield return new WaitForEndOfFrame();
		RegisterForCarousel(this);
	}

	/// <summary>
	/// The order matters. Slots must exist before Reposition lays them out, and the dump must be
	/// filled before SetInitialPositions hands items out.
	/// </summary>
	public void InitStartingObjects() {
		CreateCarouselNodes();
		carousel.Reposition();
		SetupDumpObjects();
		StartCoroutine(SetInitialPositions());
	}

	void OnDestroy() {
		recyclerInstances.Remove(this);
	}
	
	IEnumerator SetInitialPositions()
	{
		yield return new WaitForEndOfFrame();

		List<CarouselNode> activeNodes = GrabActiveNodes();
		// Half the active slots, rounded down. For example, 7 slots give 3 steps, so with a
		// StopAngle of 30 the hinge starts at 90 degrees.
		hingeStepCount = Mathf.FloorToInt(activeNodes.Count/2);
		//force start setup rotation
		carousel.hingeJoint.transform.localRotation = Quaternion.Euler(0f, hingeStepCount * carousel.StopAngle, 0f);
		//setup the carousel rotation
		carousel.transform.localRotation = Quaternion.identity;

		yield return new WaitForEndOfFrame(); // need to wait for local rotation change to propagate; otherwise first node will jump.

		activeNodes = GrabActiveNodes();
		hingeStepCount = Mathf.FloorToInt(activeNodes.Count/2);

		if (randomizeDisplayNodesOnStart) { 
			shuffleList<GameObject>(dumpObjects);
		} else if (carousel.savedRotation != null) {
			if (carousel.savedRotation.SavedIndex != -1) {
				if (carousel.savedRotation.SavedIndex < dumpObjects.Count) {
					// Rotates the dump so the saved item comes first. For example, items 0..4 with
					// SavedIndex 2 become 2, 3, 4, 0, 1.
					List<GameObject> backEnd = dumpObjects.GetRange(carousel.savedRotation.SavedIndex, dumpObjects.Count - carousel.savedRotation.SavedIndex);
					List<GameObject> frontEnd = dumpObjects.GetRange(0, carousel.savedRotation.SavedIndex);
					dumpObjects.Clear();
					dumpObjects.AddRange(backEnd);
					dumpObjects.AddRange(frontEnd);
					carousel.SpringHingeAtPosition(GetClosestCarouselAngle(carousel.HingeAngle + -hingeStepCount * carousel.StopAngle), onCenterStrength);
				}
			}
		}
		
		// Each active slot, in creation order, takes the item at the front of the dump.
		foreach (CarouselNode node in activeNodes)
		{
			if (dumpObjects.Count == 0) break;
			doActualAddNode(node, 0);

		}
		// time to auto-center on a pre-determined object
		if ((carousel.savedRotation == null || carousel.savedRotation.SavedIndex == -1) && autoCenterOnStart)
		{
			centerOnNode	(originalDumpObjectIndex[autoCenterOnStartIndex]);
		}

		// Slot events are ignored until this point, so the activations made during setup are never
		// queued.
		isReady = true;
		NotificationCenter.DefaultCenter.PostNotification(this, "OnCarouselRecyclerReady");
	}

	/// <summary>
	/// Snaps an angle to the nearest multiple of StopAngle, with ties going up. With StopAngle 30
	/// and an angle of 70: step 3, a 90, b 60, deltas 10 and 20, result 60. An angle of -10 gives
	/// 0.
	/// </summary>
	float GetClosestCarouselAngle(float desiredAngle)
	{
		float step = Mathf.Floor(desiredAngle / carousel.StopAngle) + 1;
		float a = step * carousel.StopAngle;
		float b = carousel.StopAngle * (step - 1);
		float deltaA = Mathf.Abs(desiredAngle - b);
		float deltaB = Mathf.Abs(a - desiredAngle);
		float returnValue;

		if (deltaA < deltaB) {
			 returnValue = desiredAngle - deltaA;
		} else {
			 returnValue = desiredAngle + deltaB;
		}
		return returnValue;
	}

	// centerOnNode can have multiple actions asynchronously depending on how the node is placed in the recycler, or placed in the dump object.
	// if it is currently on the side, it will snap it back to the center with a spring.
	// if it is in the node dump still, it will apply some force to the motor until it gets the node visible, then snap it with the target spring.
	public void centerOnNode(GameObject target) {
		// Centering does nothing when every recycle picks a random item.
		if (randomizeEveryRecycle) return;
		List<CarouselNode> activeNodes = GrabActiveNodes();
		CarouselNode targetNode = FindTargetInActiveNodes(activeNodes, target);
		if (targetNode) {
			int rel = FindRelativePositionInActiveNodes(activeNodes, target);
			// The current angle is snapped to a stop, then moved one stop per slot between the
			// target and the middle. For example, 62 degrees with rel 1 and StopAngle 30 gives 60
			// + 30 = 90.
			float finalAngle = GetClosestCarouselAngle(carousel.HingeAngle) + (carousel.StopAngle * rel);
			carousel.hingeJoint.useSpring = true;
			JointSpring s = carousel.hingeJoint.spring;
			s.targetPosition = finalAngle;
			s.spring = carousel.nonDragSpringStrength;
			carousel.hingeJoint.spring = s;
			carousel.SpringHingeAtPosition(finalAngle, onCenterStrength);
		} else {
			if (dumpObjects.IndexOf(target) > -1) {  // Not visible; spin the carousel with a motor until it becomes visible, then center it.
				isCenteringOnTarget = true;
				StartCoroutine(CenterOnRecycleTarget(target));
			}
		}
	}
	bool checkingCentered;
		
	/// <summary>
	/// Polls every 0.2 s until the hinge speed drops below 2, then centres on the target.
	/// </summary>
	IEnumerator WaitCheckCentered(GameObject target)
	{
		checkingCentered = true;
		while(checkingCentered) { 
			yield return new WaitForSeconds(.2f);
			if (carousel.HingeVelocity < 2f) { 
				checkingCentered = false;
				centerOnNode(target);
			}
		}
	}
	

	/// <summary>
	/// Checks only the first child of each pivot, and returns null when no slot shows the target.
	/// </summary>
	CarouselNode FindTargetInActiveNodes(List<CarouselNode> activeNodes, GameObject target) {
		CarouselNode result = null;
		foreach (CarouselNode node in activeNodes) {
			if (node.pivot.childCount == 0) {
				continue;
			} else if (node.pivot.GetChild(0).gameObject == target) {
				result = node;
				break;
			}
		}
		return result;
	}


	bool isCenteringOnTarget = false;

	/// <summary>
	/// Replaces the spring with a motor (force 0.5, target speed 400) and checks every 0.25 s. Once
	/// a slot shows the target, the motor stops and centerOnNode takes its shown-item path.
	/// </summary>
	IEnumerator CenterOnRecycleTarget(GameObject target) {
		carousel.hingeJoint.useSpring = false;
		JointMotor m = carousel.hingeJoint.motor;
		m.force = .5f;
		m.targetVelocity = maxCenteringVelocity;
		m.freeSpin = false;
		carousel.hingeJoint.motor = m;
		carousel.hingeJoint.useMotor = true;
		while (isCenteringOnTarget) { 
			yield return new WaitForSeconds(.25f);
			List<CarouselNode> activeNodes = GrabActiveNodes();
			if (FindTargetInActiveNodes(activeNodes, target) != null) {
				isCenteringOnTarget = false;
				carousel.hingeJoint.useMotor = false; // turn off the motor
				centerOnNode(target);
			}
		}
	}

float maxCenteringVelocity = 400f;


	List<CarouselNode> GrabActiveNodes() {
		List<CarouselNode> activeNodes = new List<CarouselNode>();
		for (int i = 0; i < numNodes; i++) {
			if (carouselNodeList[i].gameObject.activeSelf) {
				activeNodes.Add(carouselNodeList[i]);
			}
		}
		return activeNodes;
	}


	/// <summary>
	/// Sorts the passed list in place, left to right on screen, then counts up from minus half the
	/// count. For example, with 5 slots and the target fourth from the left, the result is -2 + 3 =
	/// 1. If no slot shows the target, the result is the count minus half, e.g. 3 for 5 slots.
	/// </summary>
	int FindRelativePositionInActiveNodes(List<CarouselNode> activeNodes, GameObject target) {
		activeNodes.Sort(delegate(CarouselNode a, CarouselNode b) {
			return compareXScreenSpace(a,b);
		});
		int result = -Mathf.FloorToInt(activeNodes.Count/2);
		foreach (CarouselNode i in activeNodes) {
			if (i.pivot.transform.childCount > 0 && i.pivot.GetChild(0).gameObject == target) {
				break;
			} 
			result++;
		}
		return result;
	}

	Vector3 screenA;
	Vector3 screenB;

	int compareXScreenSpace(CarouselNode A, CarouselNode B) {
		screenA = viewingCamera.WorldToScreenPoint(A.pivot.transform.position);
		screenB = viewingCamera.WorldToScreenPoint(B.pivot.transform.position);
		if (screenA.x < screenB.x) return -1;
		if (screenA.x == screenB.x) return 0;
		return 1;
	}
	
	void CreateCarouselNodes() {
		for (int i = 0; i < numNodes; i++) {
			GameObject node = NGUITools.AddChild(carousel.gameObject, templateCarouselNode); 
			CarouselNode reference = node.GetComponent<CarouselNode>();
			reference.SetUpNode(carousel, this);
			node.name = "node" + i.ToString("000");
			carouselNodeList.Add(reference);
		}
	}

	Dictionary<int, GameObject> originalDumpObjectIndex = new Dictionary<int, GameObject>();
	/// <summary>
	/// Items stay children of the dump object, so GetChild(i) still returns the i-th item when its
	/// index is recorded.
	/// </summary>
	void SetupDumpObjects() {
		dumpObjects.Clear();
		originalDumpObjectIndex.Clear();
		for (int i = 0; i < displayNodeDumpObject.transform.childCount; i++)
		{
			SetupIndividualDumpObject(displayNodeDumpObject.transform.GetChild(i).gameObject);
			originalDumpObjectIndex.Add(i, displayNodeDumpObject.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Every dump item gets a UICarouselDraggableItem tied to this carousel and starts deactivated.
	/// </summary>
	void SetupIndividualDumpObject(GameObject target) {
		dumpObjects.Add(target);
		UICarouselDraggableItem item = target.GetComponent<UICarouselDraggableItem>();
		if (item == null) {
			item = target.AddComponent<UICarouselDraggableItem>();
		}
		item.SetCarousel(carousel);
		target.SetActive(false);
	}

	public void DoAddVisibleNodeToCarouselNode(CarouselNode carouselNode) 
	{ 
		// woah new node to show!
		if (dumpObjects.Count == 0) {
			return;
		}
		
		// Make sure it's not already attached to something
		if (carouselNode.snappedGameObject != null) {
			return;
		}
		
		// find a new carousel object to attach it to
		if (randomizeEveryRecycle) { 
			doActualAddNode(carouselNode, UnityEngine.Random.Range(0, dumpObjects.Count));
		} else if (carouselNode.pivot.transform.position.x < this.transform.position.x) {
			doActualAddNode(carouselNode, dumpObjects.Count-1);
		} else {
			doActualAddNode(carouselNode, 0);
		}
	}

	GameObject targetDumpNode = null;

	/// <summary>
	/// Takes the item out of the dump and parents it, active, under the slot's pivot.
	/// </summary>
	void doActualAddNode(CarouselNode node, int dumpToRemoveIndex) { 
		targetDumpNode = dumpObjects[dumpToRemoveIndex];
		dumpObjects.RemoveAt(dumpToRemoveIndex);
		node.parentVisualNodeToPivotAndMakeActive(targetDumpNode);
	}

	//list of added or removed stuff - store them and one per frame get rid of them if we need to
	int added = 0;
	int removed = 0;

	//   --------------- here to do the actual adding/removing of objects

	int[] indexOrder;
	float[] sortByDistScratchArray;

	void LateUpdate()
	{
		// Removals run first, so items freed this frame are back in the dump for this frame's
		// additions. indexOrder lists queue positions nearest to the camera first. Removals walk
		// it backwards, farthest first, and additions walk it forwards.
		if (removed > 0)
		{
			sortByDistanceToCamera(nodeRemovedList, removed);
			for (int i = removed - 1; i >= 0; i--)
			{
				DoRemoveVisibleNode(nodeRemovedList[indexOrder[i]]);
			}
			removed = 0;
			nodeRemovedList.Clear();
		}
		
		if (added > 0)
		{
			// This allows adjacent objects on rebound, rebound from the opposite direction to be sucked in first and overwritten by the outer nodes
			sortByDistanceToCamera(nodeAddedList, added);
			
			for (int i = 0; i < added; i++)
			{   
				DoAddVisibleNodeToCarouselNode(nodeAddedList[indexOrder[i]]);
			}
			added = 0;
			nodeAddedList.Clear();
		}
	}

	List<CarouselNode> nodeAddedList = new List<CarouselNode>();
	List<CarouselNode> nodeRemovedList = new List<CarouselNode>();
	public void OnNodeBecameVisible(CarouselNode carouselNode) 
	{ 
		// Queues the slot for the next LateUpdate; events before isReady are dropped.
		if (isReady)
		{
			added++;
			nodeAddedList.Add(carouselNode);
		}
	}
	
	public void OnNodeBecameHidden(CarouselNode carouselNode) 
	{ 
		if (isReady)
		{
			removed++;
			nodeRemovedList.Add(carouselNode);
		}
	}
	
	void DoRemoveVisibleNode(CarouselNode carouselNode) 
	{ 
		// dude, a node was removed.
		if (carouselNode.snappedGameObject == null) {
			return;
		}
		carouselNode.snappedGameObject.transform.parent = displayNodeDumpObject.transform;
		carouselNode.snappedGameObject.transform.localPosition = Vector3.zero;
		carouselNode.snappedGameObject.gameObject.SetActive(false);
		if (carouselNode.pivot.transform.position.x < this.transform.position.x) {
			dumpObjects.Insert(dumpObjects.Count, carouselNode.snappedGameObject);
		} else {
			dumpObjects.Insert(0, carouselNode.snappedGameObject);
		}
		carouselNode.snappedGameObject = null;
	}
	
	/// <summary>
	/// Fills indexOrder with 0..count-1, sorted by squared distance to the viewing camera, nearest
	/// first. For example, distances 9, 1, 4 give 1, 2, 0. Callers read indexOrder straight after.
	/// </summary>
	void sortByDistanceToCamera(List<CarouselNode> nodeList, int count) {
		sortByDistScratchArray = new float[count];
		indexOrder = new int[count];
		for (int i = 0; i < count; i++) {
			indexOrder[i] = i;
			sortByDistScratchArray[i] = (viewingCamera.transform.position - nodeList[i].transform.position).sqrMagnitude;
		}
		Array.Sort<float,int>(sortByDistScratchArray, indexOrder);
	}
	
	// Fisher-Yates shuffle below
	
	private void shuffleList<T>(List<T> list) {
		int n = list.Count;
		while (n > 1) {
			n--;
			// Random.Range with ints excludes the maximum, so k runs from 0 to n.
			int k = UnityEngine.Random.Range(0, n + 1);
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}
	
	
	// ---------------------------- use below to add during runtime

	public void AddNewVisualNodesToDump(List<GameObject> newNodes) {
		foreach (GameObject node in newNodes) {
			SetupIndividualDumpObject(node);
		}
	}

	public void RemoveNodeFromDump(GameObject target, bool destroy = true) {
		dumpObjects.Remove(target);
		if (destroy) GameObject.Destroy(target);
	}

	/// <summary>
	/// If the target is shown, gathers the shown items in reverse slot order, moves the target to
	/// the front and re-parents them, so the first active slot holds the target, then centres. If
	/// the target is in the dump, it moves to the end, which feeds slots appearing on the left,
	/// then centres. Otherwise nothing happens.
	/// </summary>
	public void ForceExistingNodeToLeftSideSpot(GameObject target) {
		List<CarouselNode> activeNodes = GrabActiveNodes();
		CarouselNode temp = FindTargetInActiveNodes(activeNodes, target);
		if (temp) {
			sortByDistanceToCamera(activeNodes, activeNodes.Count);
			
			int count = activeNodes.Count;
			List<GameObject> reordered = new List<GameObject>();
			for (int i = count - 1; i >= 0;i--) {
				reordered.Add(activeNodes[i].snappedGameObject);
			}
			
			reordered.Remove(target);
			reordered.Insert(0, target);
			
			for (int i = 0; i < count;i++) {
				activeNodes[i].parentVisualNodeToPivotAndMakeActive(reordered[i]);
			}
			centerOnNode(target);
			
		} else {
			bool removed = dumpObjects.Remove(target);
			if (!removed) 
				return;
			dumpObjects.Add(target);
			centerOnNode(target);
		}
	}
}
