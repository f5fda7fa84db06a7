using UnityEngine;

public class SaveRotation : MonoBehaviour
{
	public HingeJoint			hinge;
	public float				springForce = 10.0f;
	private string				uniqueKey = "levelIndex";

	public int SavedIndex      { get { return PlayerPrefs.GetInt(uniqueKey, -1); } }

	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelLoadingSoon");
	}

	/// <summary>
	///\brief Call whenever a level is loading soon. 
	///
	///\details This allows us an opportunity
	/// to save off the current level's index, 
	/// so that later we can go back to it. 
	/// </summary>
	private void OnLevelLoadingSoon()
	{
		Save();
	}

	private void Save()
	{
		// get the current level's index
		int levelIndex = LevelManager.Instance.GetLevelIndex(LevelManager.currentLevelName);

		// store it in Unity's built-in
		// persistent store, with a key of uniqueKey
		PlayerPrefs.SetInt(uniqueKey, levelIndex);
	}

	public void RotateHinge(float desiredAngle)
	{
		// assumes a hinge that is already defined in the inspector OR
		// from a prefab
		hinge.useSpring = true;
		JointSpring retainer = hinge.spring;
		retainer.spring = springForce;
		retainer.targetPosition = desiredAngle;
		hinge.spring = retainer;
	}
}
