using UnityEngine;

/// <summary>
/// Anchors a screen space transform to a world space transform every frame
/// </summary>
public class WorldToScreenSpaceAnchor : MonoBehaviour
{
    public Transform anchorTo; //The transform we will anchor to
    public bool doOnce = true; //Do this once then die
    bool done = false; //We are done
    bool lateUpdateOnce = false; //Do it at late update as opposed to the Start function
    public Camera screenCamera; //The screen camera
    public Camera worldCamera; //The world space camera

    public bool ignoreZ = false;

    /// <summary>
    /// Get the screen camera in the hierarchy
    /// </summary>
    /// <value>
    /// The screen camera.
    /// </value>
    Camera ScreenCamera
    {
        get {
            if (screenCamera == null) {
                screenCamera = this.FindCameraInHierarchy(this.transform);
            }
            if (screenCamera == null) {
                Debug.LogError("screenCamera is null", this.gameObject);
            }
            return screenCamera;
        }
    }

    /// <summary>Get the world camera in the hierarchy of the anchor</summary>
    /// <value>
    /// The world space camera.
    /// </value>
    Camera WorldCamera
    {
        get {
            if (worldCamera == null) {
                worldCamera = this.FindCameraInHierarchy(anchorTo);
            }
            if (worldCamera == null) {
                Debug.LogError("worldCamera is null", this.gameObject);
            }
            return worldCamera;
        }
    }

    void Start()
    {
        if (anchorTo == null) {
            Debug.LogError("anchorTo is null", this.gameObject);
        }
        if (!screenCamera) {
            screenCamera = this.FindCameraInHierarchy(this.transform);
        }
        if (!worldCamera) {
            worldCamera = this.FindCameraInHierarchy(anchorTo);
        }
    }

    void LateUpdate()
    {
        //If we are doing this once, set the done flag to true and anchor
        if (doOnce) {
            doOnce = false;
            done = true;
            Anchor();
        }
        //Otherwise if we haven't done it once anchor to the point
        else if (!doOnce && !done) {
            Anchor();
        }
        //If this is a late update
        if (lateUpdateOnce) {
            lateUpdateOnce = false;
            //Invoke anchor to allow the UI system to setup
            Invoke("Anchor", 0.2f);
        }
    }

    /// <summary>
    /// Anchor the 3d game object to the screen object
    /// </summary>
    public void Anchor()
    {
        //First convert the world space position into a camera space coordinate
        Vector3 screenSpacePoint = WorldCamera.WorldToScreenPoint(anchorTo.position);
        //Now convert it to a world point relative to the screen camera
        float ourZ = 0;

        if (ignoreZ) {
            ourZ = this.transform.localPosition.z;
        }

        transform.position = ScreenCamera.ScreenToWorldPoint(screenSpacePoint);

        if (ignoreZ) {
            this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, ourZ);
        }
    }

    /// <summary>Finds the camera.</summary>
    /// <param name="t">The transform.</param>
    private Camera FindCameraInHierarchy(Transform t)
    {
        Camera con = t != null ? t.GetComponentInParent<Camera>() : null;
        if (con == null) {
            Debug.LogError("Could not find camera");
        }
        return con;
    }

    /// <summary>Raises the draw gizmos selected event.</summary>
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, 0.05f);
    }
}
