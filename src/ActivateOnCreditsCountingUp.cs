/*
 * Listens for the credits-counting-up notification from Awake and activates the assigned object
 * each time it fires, skipping an unassigned one.
 */
using UnityEngine;

public class ActivateOnCreditsCountingUp : MonoBehaviour
{
    public GameObject gameObjectToActivate;

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnPlayerCreditsCountingUp");
    }

    void Update()
    {

    }

    void OnPlayerCreditsCountingUp()
    {
        if (gameObjectToActivate)
            NGUITools.SetActive(gameObjectToActivate, true);
    }
}
