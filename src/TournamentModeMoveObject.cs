/*
 * Places this GameObject at a tournament-mode pose chosen by screen orientation, or back at the
 * pose it had in Awake. The pose is applied in Start and again whenever UISavedLayoutsManager
 * raises a layout change while the object is enabled.
 */
using UnityEngine;

/// <summary>
/// Class to move the objects for the tournament mode.
/// </summary>
public class TournamentModeMoveObject : MonoBehaviour
{
    public GameObject objectToMove;
    public Vector3 lPosition = Vector3.zero;
    public Vector3 lRotation = Vector3.zero;
    public Vector3 lScale = new Vector3(1, 1, 1);
    public Vector3 pPosition = Vector3.zero;
    public Vector3 pRotation = Vector3.zero;
    public Vector3 pScale = new Vector3(1, 1, 1);
    Vector3 originalPosition = Vector3.zero;
    Vector3 originalRotation = Vector3.zero;
    Vector3 originalScale = Vector3.zero;
    public bool saveLandscape = false;
    public bool savePortrait = false;

    #region Unity Standard Methods

    void Awake()
    {
        // Captured before any repositioning, so leaving tournament mode restores the pose the
        // scene started with.
        originalPosition = gameObject.transform.localPosition;
        originalRotation = gameObject.transform.localRotation.eulerAngles;
        originalScale = gameObject.transform.localScale;
        // Registers with NotificationCenter under TournamentMoveObject, the same name as the
        // method that applies the pose.
        NotificationCenter.DefaultCenter.AddObserver(this, "TournamentMoveObject");
    }

    void Start()
    {
        TournamentMoveObject();
    }

    private void HandleOnLayoutChanged(IEventObject obj)
    {
        TournamentMoveObject();
    }

    private void TournamentMoveObject()
    {
        if (Game.tournamentMode)
        {
            // Landscape uses the l* fields; every other layout type uses the p* fields.
            gameObject.transform.localPosition = UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape ? lPosition : pPosition;
            gameObject.transform.localRotation = UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape ? Quaternion.Euler(lRotation) : Quaternion.Euler(pRotation);
            gameObject.transform.localScale = UISavedLayoutsManager.currentLayoutType == UISavedLayoutType.Landscape ? lScale : pScale;
        }
        else
        {
            gameObject.transform.localPosition = originalPosition;
            gameObject.transform.localRotation = Quaternion.Euler(originalRotation);
            gameObject.transform.localScale = originalScale;
        }
    }

    void OnEnable()
    {
        // The listener exists only while the object is enabled, so layout changes made while it is
        // disabled are not applied until the next change.
        gameObject.AddEventListener( "RaiseLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged, 1);
    }

    void OnDisable()
    {
        gameObject.RemoveEventListener( "RaiseLayoutChanged", UISavedLayoutsManager.Instance.gameObject, HandleOnLayoutChanged);
    }

    #endregion

}
